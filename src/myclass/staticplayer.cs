/*
 * Routes playback commands to one of three player objects and runs the background loops that
 * advance through playlists and scheduled blocks. The static constructor starts a supervisor
 * worker that refreshes player status about every 50 ms under m_PlayerMutex and starts
 * scheduler_DoWork when scheduling is enabled and no scheduler is running. play(medias, int) stops
 * any running looper, stores the list and index, and starts looper_DoWork. The looper waits for
 * the current track to end, then plays entries through play(media) and advances with
 * incrementNextToPlayIndex. Threads coordinate through static flags polled with short sleeps and
 * through m_PlayerMutex, which the play, index and status paths each take with a timeout.
 */
namespace partydj.myclass
{
    using System;
    using syvovio.myclass;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Threading;
    using System.Windows.Forms;

    public class staticplayer
    {
        /// <summary>
        /// Cleared by cleanAudioVideo; while it is null, getCurrentPlayer falls back to m_Player
        /// for non-video media.
        /// </summary>
        private static player m_CurrentPlayer = null;
        /// <summary>
        /// Player that handled the latest play(media) call; play uses it to stop or fade out the
        /// previous engine when switching between video and audio.
        /// </summary>
        private static player m_LastPlayer = null;
        /// <summary>
        /// Engine used for every non-video media in play(media), and the fallback returned by
        /// getCurrentPlayer.
        /// </summary>
        public static player m_Player = null;
        /// <summary>
        /// Created unowned. A Mutex belongs to the thread that acquired it, so each ReleaseMutex
        /// must run on that same thread; waits here use timeouts instead of blocking forever.
        /// </summary>
        protected static Mutex m_PlayerMutex = new Mutex(false);
        /// <summary>
        /// Within this class only the looper acquires it, nested inside m_PlayerMutex.
        /// </summary>
        protected static Mutex m_MediasMutex = new Mutex(false);
        /// <summary>
        /// Ends worker_DoWork's loop; setThreadsShouldDie forwards to the current player and does
        /// not set this field.
        /// </summary>
        protected static bool m_bThreadsShouldDie = false;
        /// <summary>
        /// Stop request for looper_DoWork; play(medias, int) and stopLoop set it and then spin
        /// until m_bLooperDead turns true.
        /// </summary>
        protected static bool m_bLooperShouldDie = false;
        /// <summary>
        /// Starts true so the first play(medias, int) call does not wait for a looper that never
        /// ran.
        /// </summary>
        protected static bool m_bLooperDead = true;
        /// <summary>
        /// Entry the looper reports as already playing while it waits for a track it did not start;
        /// it is -1 once the looper starts its own entry and after it exits.
        /// </summary>
        public static int m_nPossibleLoopIndex = -1;
        /// <summary>
        /// Requested index; whenever it differs from m_nLastLoopIndex, the looper plays that entry
        /// on its next step.
        /// </summary>
        public static int m_nLoopIndex = -1;
        /// <summary>
        /// Index the looper last started; incrementNextToPlayIndex counts from it, and -1 forces
        /// the next request to count as a change.
        /// </summary>
        public static int m_nLastLoopIndex = -1;
        /// <summary>
        /// List chosen by play(medias, int); the looper compares it by reference with
        /// m_LastLoopMedias.
        /// </summary>
        protected static medias m_LoopMedias = null;
        /// <summary>
        /// List the looper is currently playing from; it keeps its value after the looper exits.
        /// </summary>
        protected static medias m_LastLoopMedias = null;
        /// <summary>
        /// Decides which engine getCurrentPlayer returns, because a video entry routes every call
        /// to the video player.
        /// </summary>
        protected static media m_LastPlayedMedia = null;
        protected static media m_PreviouslyPlayedMedia = null;
        /// <summary>
        /// Applied to whichever engine play(media) starts next; it changes only when an engine
        /// reports a successful volume change.
        /// </summary>
        protected static int m_nVolumePercent = 100;
        /// <summary>
        /// Set by forceNext to end the looper's initial wait early; the looper clears it at each
        /// main-loop step.
        /// </summary>
        private static bool m_bSkipNext = false;
        private static DateTime m_dtmLastPlay = DateTime.MinValue;
        /// <summary>
        /// True while the looper waits for a track it did not start; next() then requests a skip
        /// instead of advancing the index.
        /// </summary>
        private static bool m_bLooperWaitingForSongToStop = false;
        /// <summary>
        /// True while the scheduler plays a block; the looper and the scheduler's outer loop skip
        /// their steps while it is set, and getStatus prefixes its text.
        /// </summary>
        private static bool m_bSchedulerIsLooping = false;
        /// <summary>
        /// Starts true so the supervisor worker launches the scheduler on its first poll when
        /// scheduling is enabled.
        /// </summary>
        private static bool m_bSchedulerIsDead = true;
        public static medias m_SchedulerMedias = null;
        private static mediaplayer m_DirectShowPlayer = new mediaplayer();
        private static bassplayer m_BassPlayer = new bassplayer();
        /// <summary>
        /// Stored by setVideoOwner and handed to the video player on every video play.
        /// </summary>
        private static partydj.forms.video m_VideoForm = null;

        /// <summary>
        /// Runs once, before the class is first used: initializes the BASS engine and starts
        /// worker_DoWork on a thread-pool thread through BackgroundWorker.
        /// </summary>
        static staticplayer()
        {
            m_BassPlayer.initialize();
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(worker_DoWork);
            worker.RunWorkerAsync();
        }

        public static medias getLoopMedias()
        {
            return m_LoopMedias;
        }

        public static media getLastPlayedMedia()
        {
            return m_LastPlayedMedia;
        }

        public static int getPossibleLoopIndex()
        {
            return m_nPossibleLoopIndex;
        }

        public static void setThreadsShouldDie(bool bShouldDie)
        {
            getCurrentPlayer().setThreadsShouldDie(bShouldDie);
        }

        public static int getLoopIndex()
        {
            return m_nLoopIndex;
        }

        /// <summary>
        /// A null result means either that no list has been played yet or that the mutex could not
        /// be taken within one second.
        /// </summary>
        public static medias getLastLoopMedias()
        {
            bool bLocked = false;
            try
            {
                // If the 1000 ms wait fails, null is returned and the mutex is not released.
                bLocked = m_PlayerMutex.WaitOne(1000, true);
                if (!bLocked)
                {
                    return null;
                }
                return m_LastLoopMedias;
            }
            finally
            {
                if (bLocked)
                {
                    m_PlayerMutex.ReleaseMutex();
                }
            }
        }

        /// <summary>
        /// Precedence: a video as the last played media selects the video player; otherwise
        /// m_CurrentPlayer if set, else m_Player. For example, after an audio entry plays with
        /// m_CurrentPlayer null, calls reach m_Player.
        /// </summary>
        public static player getCurrentPlayer()
        {
            if ((m_LastPlayedMedia != null) && m_LastPlayedMedia.m_bIsVideo)
            {
                return m_DirectShowPlayer;
            }
            if (m_CurrentPlayer == null)
            {
                return m_Player;
            }
            return m_CurrentPlayer;
        }

        public static player getLastPlayer()
        {
            return m_LastPlayer;
        }

        /// <summary>
        /// The cleanup call reaches the engine chosen before the fields are cleared; clearing
        /// m_LastPlayedMedia afterwards makes later calls stop routing to the video player.
        /// </summary>
        public static void cleanAudioVideo()
        {
            getCurrentPlayer().cleanAudioVideo();
            m_LastPlayedMedia = null;
            m_CurrentPlayer = null;
        }

        public static void clearMedia(medias SourceMedia)
        {
            getCurrentPlayer().clearMedia(SourceMedia);
        }

        public static void processEvents()
        {
            getCurrentPlayer().processEvents();
        }

        /// <summary>
        /// The probe uses a fresh BASS engine first; because of the short-circuit, the current
        /// player is asked only when that probe returns false.
        /// </summary>
        public static bool getInfo(string strPath, ref double lDuration, ref string strQuality, ref bool bIsVideo)
        {
            bassplayer tplayer = new bassplayer();
            return (tplayer.getInfo(strPath, ref lDuration, ref strQuality, ref bIsVideo) || getCurrentPlayer().getInfo(strPath, ref lDuration, ref strQuality, ref bIsVideo));
        }

        /// <summary>
        /// Blocks the calling thread until any running looper exits, then starts a new looper on
        /// the given list and index. When the evaluation check reports expiry, it only shows a
        /// purchase prompt and plays nothing.
        /// </summary>
        public static void play(medias Medias, int nIndex)
        {
            if (myutility.isEvaluationExpired())
            {
                DialogResult result = MessageBox.Show("Evaluation version of PartyDJ expired.\r\n\r\nWould you like to purchase PartyDJ?", "PartyDJ", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                if (result == DialogResult.Yes)
                {
                    Program.m_MainForm.buyPartyDJ();
                }
            }
            else
            {
                // The wait must finish before the fields are set, because an exiting looper resets
                // the indices to -1 and would overwrite the new index.
                m_bLooperShouldDie = true;
                while (!m_bLooperDead)
                {
                    Thread.Sleep(10);
                }
                m_LoopMedias = Medias;
                m_LoopMedias.m_PlaylistControl.invalidateListView();
                m_nLoopIndex = nIndex;
                m_bLooperShouldDie = false;
                m_bSkipNext = false;
                // Marked running before the looper starts, so a second call made before it has
                // started waits for it instead of starting another.
                m_bLooperDead = false;
                BackgroundWorker worker = new BackgroundWorker();
                worker.DoWork += new DoWorkEventHandler(looper_DoWork);
                worker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Runs in two phases: first it waits for a track already playing to end, then every step
        /// it plays a new list or index, or advances when playback stops or the crossfade window is
        /// reached. On exit it resets the indices and marks itself dead.
        /// </summary>
        protected static void looper_DoWork(object sender, DoWorkEventArgs e)
        {
            m_bLooperDead = false;
            // A track still playing at start is treated as the entry at the requested index until
            // the looper plays something itself.
            if (isPlaying())
            {
                m_nPossibleLoopIndex = m_nLoopIndex;
            }
            else
            {
                m_nPossibleLoopIndex = -1;
            }
            m_bLooperWaitingForSongToStop = false;
            // Polls every 50 ms until the track ends, forceNext sets m_bSkipNext, a stop is
            // requested, or the list becomes empty.
            while (!m_bLooperShouldDie && (isPlaying() && !m_bSkipNext))
            {
                if (m_LoopMedias.Count == 0)
                {
                    break;
                }
                m_bLooperWaitingForSongToStop = true;
                Thread.Sleep(50);
            }
            m_bLooperWaitingForSongToStop = false;
            while (!m_bLooperShouldDie)
            {
                Thread.Sleep(20);
                // The scheduler owns playback while it loops, so the looper idles without taking
                // any lock.
                if (m_bSchedulerIsLooping)
                {
                    continue;
                }
                try
                {
                    // A timed-out wait restarts the step. Each release in the finally block sits
                    // in an empty catch because the block also runs when a wait timed out.
                    if (!m_PlayerMutex.WaitOne(1000, true))
                    {
                        continue;
                    }
                    m_bSkipNext = false;
                    if (!m_MediasMutex.WaitOne(1000, true))
                    {
                        continue;
                    }
                    if (m_LoopMedias.Count == 0)
                    {
                        break;
                    }
                    // A reference change means play(medias, int) supplied a new list. For example,
                    // moving from list A to play(B, 2) stores B and index 2, then plays B[2].
                    if (m_LoopMedias != m_LastLoopMedias)
                    {
                        m_LastLoopMedias = m_LoopMedias;
                        m_nLastLoopIndex = m_nLoopIndex;
                        m_nPossibleLoopIndex = -1;
                        if (m_LastLoopMedias == null)
                        {
                            break;
                        }
                        media NextMedia = m_LastLoopMedias[m_nLastLoopIndex] as media;
                        // A failed play ends the looper instead of retrying the same entry.
                        if (!play(NextMedia))
                        {
                            break;
                        }
                        continue;
                    }
                    // The index changes through incrementNextToPlayIndex or through a new
                    // play(medias, int) on the same list.
                    if (m_nLoopIndex != m_nLastLoopIndex)
                    {
                        if (m_LastLoopMedias.Count == 0)
                        {
                            break;
                        }
                        m_nLastLoopIndex = m_nLoopIndex;
                        m_nPossibleLoopIndex = -1;
                        media NextMedia = m_LastLoopMedias[m_nLastLoopIndex] as media;
                        if (!play(NextMedia))
                        {
                            break;
                        }
                        continue;
                    }
                    if (m_LastLoopMedias.Count == 0)
                    {
                        break;
                    }
                    // Advances when nothing plays or when crossfade is due: the player setting is
                    // not "slim", the duration is known, the remaining whole seconds are within
                    // m_nCrossFadeSeconds, crossfade is on and the media is not video. For
                    // example, with a duration of 200.7, position 195.2 and 5 crossfade seconds,
                    // 200 - 195 = 5 meets the limit, so the next entry starts about 5.5 s early.
                    if (!isPlaying() || ((settings.m_strPlayer != "slim") && (getCurrentPlayer().getDuration() > 0.0) && ((Math.Floor(getCurrentPlayer().getDuration()) - Math.Floor(getCurrentPlayer().getPosition())) <= settings.m_nCrossFadeSeconds) && settings.m_bUseCrossfade && !m_LastPlayedMedia.m_bIsVideo))
                    {
                        if (!isPlaying())
                        {
                            myutility.log(" SKIPPING NOT PLAYING");
                        }
                        // Logging only; this check uses a fixed 5 seconds rather than the
                        // crossfade setting.
                        if (((getCurrentPlayer().getDuration() > 0.0) && ((Math.Floor(getCurrentPlayer().getDuration()) - Math.Floor(getCurrentPlayer().getPosition())) <= 5.0)) && settings.m_bUseCrossfade)
                        {
                            myutility.log(" SKIPPING DUE TO POSITION/DURATION!");
                        }
                        // The new m_nLoopIndex differs from m_nLastLoopIndex, so the next step
                        // plays it; a false return ends the looper.
                        if (!incrementNextToPlayIndex())
                        {
                            break;
                        }
                    }
                }
                catch
                {
                }
                finally
                {
                    try
                    {
                        m_MediasMutex.ReleaseMutex();
                    }
                    catch
                    {
                    }
                    try
                    {
                        m_PlayerMutex.ReleaseMutex();
                    }
                    catch
                    {
                    }
                    // A continue inside the try still runs this finally block, so every step is
                    // followed by a 500 ms pause.
                    Thread.Sleep(500);
                }
            }
            // m_bLooperDead is set last, so threads waiting on it see the indices already reset.
            m_nLastLoopIndex = -1;
            m_nLoopIndex = -1;
            m_nPossibleLoopIndex = -1;
            m_bLooperDead = true;
        }

        /// <summary>
        /// Scans m_SchedulerMedias for enabled region entries whose start matches the current time
        /// to the second, ignoring milliseconds. It plays the entries after a matching region one
        /// at a time until the next region. It runs while scheduling stays enabled, and a region
        /// fires only if a scan reaches it during its start second.
        /// </summary>
        protected static void scheduler_DoWork(object sender, DoWorkEventArgs e)
        {
            m_bSchedulerIsDead = false;
            try
            {
                while (settings.m_bSchedulerEnabled)
                {
                    Thread.Sleep(20);
                    if (m_bSchedulerIsLooping)
                    {
                        continue;
                    }
                    try
                    {
                        if (m_SchedulerMedias == null)
                        {
                            continue;
                        }
                        if (m_SchedulerMedias.Count == 0)
                        {
                            continue;
                        }
                        DateTime now = DateTime.Now;
                        int index = 0;
                        foreach (media current in m_SchedulerMedias)
                        {
                            Thread.Sleep(5);
                            if (!settings.m_bSchedulerEnabled)
                            {
                                // Returning here still runs the outer finally, so the supervisor
                                // can start a new scheduler later.
                                return;
                            }
                            if (current.m_bIsRegion && current.m_bRegionEnabled)
                            {
                                if (current.m_dtmRegionStart.Day == now.Day && current.m_dtmRegionStart.Year == now.Year && current.m_dtmRegionStart.Month == now.Month && current.m_dtmRegionStart.Hour == now.Hour && current.m_dtmRegionStart.Minute == now.Minute && current.m_dtmRegionStart.Second == now.Second)
                                {
                                    try
                                    {
                                        m_bSchedulerIsLooping = true;
                                        // Each entry is played and then polled every 850 ms until
                                        // it stops; a region entry ends the block, so play(media)
                                        // never reaches its region branch from here.
                                        for (int i = index + 1; i < m_SchedulerMedias.Count; i++)
                                        {
                                            media NextMedia = m_SchedulerMedias[i] as media;
                                            if (NextMedia.m_bIsRegion)
                                            {
                                                break;
                                            }
                                            if (!play(NextMedia))
                                            {
                                                break;
                                            }
                                            while (isPlaying() && settings.m_bSchedulerEnabled)
                                            {
                                                Thread.Sleep(850);
                                            }
                                            if (!settings.m_bSchedulerEnabled)
                                            {
                                                return;
                                            }
                                        }
                                    }
                                    finally
                                    {
                                        m_bSchedulerIsLooping = false;
                                    }
                                }
                            }
                            // index is the list position of current, for the range above.
                            index++;
                        }
                    }
                    catch
                    {
                    }
                }
            }
            finally
            {
                // Lets worker_DoWork start a new scheduler once scheduling is enabled again.
                m_bSchedulerIsDead = true;
            }
        }

        /// <summary>
        /// Sets m_nLoopIndex to the entry after the one last started, wrapping to 0. For a list of
        /// 4 with last index 3, it gives 4, which wraps to 0. For a single-entry list,
        /// m_nLastLoopIndex becomes -1, so 0 still differs and the looper replays the entry. It
        /// returns false when the lock times out or the list is empty, which ends the looper; with
        /// no current list it returns true and changes nothing.
        /// </summary>
        private static bool incrementNextToPlayIndex()
        {
            if (m_LastLoopMedias == null)
            {
                return true;
            }
            try
            {
                if (!m_PlayerMutex.WaitOne(1000, true))
                {
                    return false;
                }
                m_nLoopIndex = m_nLastLoopIndex + 1;
                if (m_nLoopIndex >= m_LastLoopMedias.Count)
                {
                    m_nLoopIndex = 0;
                    if (m_LastLoopMedias.Count == 0)
                    {
                        return false;
                    }
                    if (m_LastLoopMedias.Count == 1)
                    {
                        m_nLastLoopIndex = -1;
                    }
                }
                myutility.log("incrementNextToPlayIndex");
                return true;
            }
            finally
            {
                try
                {
                    m_PlayerMutex.ReleaseMutex();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Blocks the caller, sleeping at least 100 ms, until the looper reports itself dead.
        /// </summary>
        public static void stopLoop()
        {
            m_bLooperShouldDie = true;
            do
            {
                Thread.Sleep(100);
            }
            while (!m_bLooperDead);
        }

        /// <summary>
        /// Plays a single media under m_PlayerMutex. Region entries are not played; they advance
        /// the loop instead. Video goes to the video player and everything else goes to m_Player.
        /// It returns false for null, a lock timeout or a failed engine play.
        /// </summary>
        public static bool play(media m)
        {
            if (m == null) return false;
            
            myutility.log("staticplayer->play() - ENTRY!" + m.m_strDisplay);
            
            m_dtmLastPlay = DateTime.Now;

            bool bLocked = false;
            try
            {
                // While the wait runs, m_LastPlayedMedia points at m, so getCurrentPlayer routes
                // by m's kind; it is restored afterwards and set again only on the video and audio
                // paths.
                media PreviouslyPlayMedia = m_LastPlayedMedia;

                m_LastPlayedMedia = m;
                // Waits up to 2500 ms; if the mutex is not taken nothing is played and the mutex
                // is not released.
                bLocked = m_PlayerMutex.WaitOne(2500, true);
                if (!bLocked)
                {
                    m_LastPlayedMedia = PreviouslyPlayMedia;
                    return false;
                }
                m_LastPlayedMedia = PreviouslyPlayMedia;
                
                if (m.m_bIsRegion)
                {
                    // Mutex ownership is recursive, so the nested wait in incrementNextToPlayIndex
                    // on this thread succeeds while this lock is held.
                    next();
                    return true;
                }
                if (m.m_bIsVideo)
                {
                    try
                    {
                        // The audio engine is stopped before video starts; any exception from it
                        // is ignored so the video still plays.
                        if (getLastPlayer() != null && getLastPlayer() != m_DirectShowPlayer)
                        {
                            getLastPlayer().stop();
                        }
                    }
                    catch
                    {
                    }

                    // Set before the video player is configured, so getCurrentPlayer now returns
                    // the video player.
                    m_LastPlayedMedia = m;

                    player NextPlayer = m_DirectShowPlayer;
                    NextPlayer.setVideoOwner(m_VideoForm);
                    NextPlayer.setVolume(m_nVolumePercent);

                    // Repaints the list of the previous entry so its display follows the change.
                    if (PreviouslyPlayMedia != null)
                    {
                        PreviouslyPlayMedia.m_Medias.m_PlaylistControl.invalidateListView();
                    }

                    bool result = NextPlayer.play(m);

                    m_LastPlayer = NextPlayer;

                    try
                    {
                        Program.m_MainForm.setTabPlayingControlIcon(m.m_Medias.m_PlaylistControl);
                    }
                    catch
                    {
                    }
                    
                    // The info panel is cleared for video and filled with the media for audio.
                    Program.m_MainForm.populateInfoPanel(null);
                    return result;
                }

                m_LastPlayedMedia = m;

                // Switching from video to audio fades out the video player first.
                if (getLastPlayer() == m_DirectShowPlayer)
                {
                    m_DirectShowPlayer.fadeStop();
                }
                myutility.log("staticplayer->play()->getNextPlayer().play() before");

                if (PreviouslyPlayMedia != null)
                {
                    try
                    {
                        PreviouslyPlayMedia.m_Medias.m_PlaylistControl.invalidateListView();
                    }
                    catch
                    {
                    }
                }
                m_Player.setVolume(m_nVolumePercent);
                bool bPlayed = m_Player.play(m);
                m_LastPlayer = m_Player;

                try
                {
                    Program.m_MainForm.setTabPlayingControlIcon(m.m_Medias.m_PlaylistControl);
                }
                catch
                {
                }
                
                Program.m_MainForm.populateInfoPanel(m);
                return bPlayed;
            }
            finally
            {
                // The mutex is released only when it was acquired, because releasing an unowned
                // Mutex throws.
                if (bLocked)
                {
                    m_PlayerMutex.ReleaseMutex();
                }
            }
        }

        public static void setFullscreen(bool bFullscreen)
        {
            getCurrentPlayer().setFullscreen(bFullscreen);
        }

        public static void restoreVideoSize(partydj.forms.video f)
        {
            getCurrentPlayer().restoreVideoSize(f);
        }

        /// <summary>
        /// Both branches call stop(); only the log text depends on the crossfade setting.
        /// </summary>
        public static void stop()
        {
            if (settings.m_bUseCrossfade)
            {
                myutility.log("staticplayer->stop()->.fadestop();");
                getCurrentPlayer().stop();
            }
            else
            {
                myutility.log("staticplayer->stop()->.stop();");
                getCurrentPlayer().stop();
            }
        }

        /// <summary>
        /// Sets the skip flag under the lock, which ends the looper's initial wait; nothing changes
        /// if the lock is not taken within 1200 ms.
        /// </summary>
        public static void forceNext()
        {
            bool bLocked = false;
            try
            {
                bLocked = m_PlayerMutex.WaitOne(1200, true);
                if (!bLocked)
                {
                    return;
                }
                myutility.log("staticplayer->forceNext();");
                m_bSkipNext = true;
            }
            finally
            {
                if (bLocked)
                {
                    m_PlayerMutex.ReleaseMutex();
                }
            }
        }

        /// <summary>
        /// During the looper's initial wait there is no started index to count from, so it requests
        /// a skip; otherwise it advances the index, which the looper plays on its next step.
        /// </summary>
        public static void next()
        {
            myutility.log("staticplayer->next();");
            if (!m_bLooperWaitingForSongToStop)
            {
                incrementNextToPlayIndex();
            }
            else
            {
                forceNext();
            }
        }

        public static void pause()
        {
            getCurrentPlayer().pause();
        }

        /// <summary>
        /// The stored and persisted volume changes only when the engine accepts the value.
        /// </summary>
        public static void setVolume(int nVolume)
        {
            if (getCurrentPlayer().setVolume(nVolume))
            {
                m_nVolumePercent = nVolume;
                settings.setVolume(nVolume);
            }
        }

        /// <summary>
        /// The new level is read back from the engine because the engine decides the step size.
        /// </summary>
        public static void upVolume()
        {
            if (getCurrentPlayer().upVolume())
            {
                m_nVolumePercent = getCurrentPlayer().getVolume();
                settings.setVolume(m_nVolumePercent);
            }
        }

        public static void downVolume()
        {
            if (getCurrentPlayer().downVolume())
            {
                m_nVolumePercent = getCurrentPlayer().getVolume();
                settings.setVolume(m_nVolumePercent);
            }
        }

        public static int getVolume()
        {
            return getCurrentPlayer().getVolume();
        }

        public static bool isPaused()
        {
            return getCurrentPlayer().isPaused();
        }

        public static bool isPlaying()
        {
            return getCurrentPlayer().isPlaying();
        }

        public static string getDurationString()
        {
            return getCurrentPlayer().getDurationString();
        }

        public static string getPositionString()
        {
            return getCurrentPlayer().getPositionString();
        }

        public static double getPosition()
        {
            return getCurrentPlayer().getPosition();
        }

        public static void setPosition(double lPosition)
        {
            getCurrentPlayer().setPosition(lPosition);
        }

        public static double getDuration()
        {
            return getCurrentPlayer().getDuration();
        }

        public static string getStatus()
        {
            string returnString = getCurrentPlayer().getStatus();
            if (m_bSchedulerIsLooping)
            {
                returnString = "Schedule " + returnString;
            }
            return returnString;
        }

        public static string getVolumePercentString()
        {
            return getCurrentPlayer().getVolumePercentString();
        }

        /// <summary>
        /// True from the moment play(medias, int) marks the looper running until the looper
        /// finishes its exit resets.
        /// </summary>
        public static bool isLooping()
        {
            return !m_bLooperDead;
        }

        public static void setWindowPosition(int X, int Y, int Width, int Height)
        {
            getCurrentPlayer().setWindowPosition(X, Y, Width, Height);
        }

        /// <summary>
        /// Also kept in m_VideoForm because play(media) sets the owner again on each video play.
        /// </summary>
        public static void setVideoOwner(partydj.forms.video VideoForm)
        {
            m_DirectShowPlayer.setVideoOwner(VideoForm);
            m_VideoForm = VideoForm;
            if (m_Player != null)
            {
                m_Player.setVideoOwner(VideoForm);
            }
        }

        /// <summary>
        /// Any exception from the playlist UI is swallowed, so this never throws.
        /// </summary>
        public static void showNextToPlayMedia()
        {
            try
            {
                if (getLoopMedias() != null)
                {
                    Program.m_MainForm.focusPlaylist(getLoopMedias().m_PlaylistControl);
                    getLoopMedias().m_PlaylistControl.showNextToPlay();
                    getLoopMedias().m_PlaylistControl.Focus();
                }
            }
            catch
            {
            }
        }

        public static void showLastPlayedMedia()
        {
            try
            {
                if (m_LastPlayedMedia != null)
                {
                    Program.m_MainForm.focusPlaylist(m_LastPlayedMedia.m_Medias.m_PlaylistControl);
                    m_LastPlayedMedia.m_Medias.m_PlaylistControl.ensureVisible(m_LastPlayedMedia);
                    m_LastPlayedMedia.m_Medias.m_PlaylistControl.Focus();
                }
            }
            catch
            {
            }
        }

        public static media getPreviouslyPlayedMedia()
        {
            return m_PreviouslyPlayedMedia;
        }

        /// <summary>
        /// Sets both indices to the same value, so the looper plays nothing now and the next
        /// advance counts from the new position. For example, with a last index of 5, it becomes 4,
        /// and the next advance plays entry 5. Below 0 it clamps to 0, or to -1 for an empty list.
        /// </summary>
        public static void decLastLoopIndex()
        {
            bool bLocked = false;
            try
            {
                bLocked = m_PlayerMutex.WaitOne(1200, true);
                if (!bLocked)
                {
                    return;
                }
                m_nLoopIndex--;
                if (m_nLoopIndex < 0)
                {
                    m_nLoopIndex = 0;
                    if (m_LastLoopMedias.Count == 0)
                    {
                        m_nLoopIndex = -1;
                    }
                }
                m_nLastLoopIndex = m_nLoopIndex;
            }
            finally
            {
                if (bLocked)
                {
                    m_PlayerMutex.ReleaseMutex();
                }
            }
        }

        /// <summary>
        /// Both indices are set equal, so the next advance counts from here. For example, in a list
        /// of 3, index 2 goes to 3, which wraps to 0; an empty list gives -1.
        /// </summary>
        public static void incLastLoopIndex()
        {
            bool bLocked = false;
            try
            {
                bLocked = m_PlayerMutex.WaitOne(1200, true);
                if (!bLocked)
                {
                    return;
                }
                m_nLoopIndex++;
                if (m_nLoopIndex == m_LastLoopMedias.Count)
                {
                    m_nLoopIndex = 0;
                    if (m_LastLoopMedias.Count == 0)
                    {
                        m_nLoopIndex = -1;
                    }
                }
                m_nLastLoopIndex = m_nLoopIndex;
            }
            finally
            {
                if (bLocked)
                {
                    m_PlayerMutex.ReleaseMutex();
                }
            }
        }

        public static void updateVisuals()
        {
            if (settings.m_bShowAnalyzerInVideo)
            {
                getCurrentPlayer().updateVisuals();
            }
        }

        public static Rectangle getAspectRatio(int lx, int ly)
        {
            return getCurrentPlayer().getAspectRatio(lx, ly);
        }

        public static string getStatusInfo()
        {
            return getCurrentPlayer().getStatusInfo();
        }

        /// <summary>
        /// Supervisor loop: every 50 ms it starts the scheduler when that is enabled and none is
        /// running, then refreshes the current player's status variables under m_PlayerMutex.
        /// </summary>
        protected static void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            while (!m_bThreadsShouldDie)
            {
                Thread.Sleep(50);
                if (m_bSchedulerIsDead && settings.m_bSchedulerEnabled)
                {
                    BackgroundWorker worker = new BackgroundWorker();
                    worker.DoWork += new DoWorkEventHandler(scheduler_DoWork);
                    worker.RunWorkerAsync();
                }
                try
                {
                    if (!m_PlayerMutex.WaitOne(1200, true))
                    {
                        continue;
                    }
                    if (m_bThreadsShouldDie)
                    {
                        // A break inside the try still runs the finally block, so the mutex is
                        // released before the loop exits.
                        break;
                    }
                    getCurrentPlayer().fillStatusVariables();
                }
                catch
                {
                }
                finally
                {
                    try
                    {
                        m_PlayerMutex.ReleaseMutex();
                    }
                    catch
                    {
                    }
                }
                // Gives up the rest of the time slice before the next poll.
                Thread.Sleep(0);
            }
        }

        public static ArrayList getEqualizerValues()
        {
            return getCurrentPlayer().getEqualizerValues();
        }

        public static void setEqualizer(ArrayList arrEqValues)
        {
            getCurrentPlayer().setEqualizer(arrEqValues);
        }
    }
}
