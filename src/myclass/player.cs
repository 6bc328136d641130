/*
 * Base class for the playback back ends. It holds the shared playback state (position, duration,
 * play and pause flags, volume, equalizer values, last played media) and implements the playlist
 * loop; subclasses override play, stop, pause, the volume calls and fillStatusVariables to drive a
 * real output. Two background loops work on that state: worker_DoWork polls fillStatusVariables,
 * and looper_DoWork steps through the playlist, calling the overridden play(media) whenever the
 * current item has stopped. play(medias, int) and stopLoop coordinate with the looper through
 * m_bLooperShouldDie and m_bLooperDead, so a new playlist is handed over only after the old looper
 * has finished. getInfo stands apart: it opens a file in a DirectShow graph only to read its
 * duration and, for video, its frame size.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Threading;
using System.Runtime.InteropServices;
using QuartzTypeLib;
using objActiveSolutions;
using System.Collections;
using TagLib;
using Microsoft.Samples.MediaCatalog;
using System.Drawing;

namespace partydj.myclass
{
    public class player
    {
        #region Protected members

        protected partydj.forms.video m_VideoForm = null;
        protected double m_lPosition = 0;
        protected double m_lDuration = 0;
        protected bool m_bPaused = false;
        protected bool m_bPlaying = false;
        /// <summary>
        /// Set by delete or setThreadsShouldDie; worker_DoWork exits when it sees it.
        /// </summary>
        protected bool m_bThreadsShouldDie = false;
        /// <summary>
        /// Asks looper_DoWork to leave its loop; play(medias, int) and stopLoop set it.
        /// </summary>
        protected bool m_bLooperShouldDie = false;
        /// <summary>
        /// True while no looper runs. looper_DoWork sets it false when it starts and true as its
        /// very last step, after the loop state has been cleared.
        /// </summary>
        protected bool m_bLooperDead = true;
        /// <summary>
        /// The playlist requested by play(medias, int). The looper copies it into m_LastLoopMedias,
        /// the playlist it actually steps through, and clears it on exit.
        /// </summary>
        protected medias m_LoopMedias = null;
        protected medias m_LastLoopMedias = null;
        protected media m_LastPlayedMedia = null;
        /// <summary>
        /// Read through getPreviouslyPlayedMedia; clearMedia drops it when the cleared playlist
        /// contains it.
        /// </summary>
        protected media m_PreviouslyPlayedMedia = null;
        protected int m_nMinVolume = 0;
        protected int m_nMaxVolume = 100;
        protected int m_nVolumePercent = 100;
        /// <summary>
        /// slimplayer's upVolume and downVolume move the volume by this many percent.
        /// </summary>
        protected int m_nVolumeStepPercent = 2;

        #endregion

        #region Public members

        /// <summary>
        /// Index of the item that was already playing when the looper started, else -1; reset to -1
        /// whenever the looper plays a new item.
        /// </summary>
        public int m_nPossibleLoopIndex = -1;
        /// <summary>
        /// m_nLoopIndex is the requested item and m_nLastLoopIndex the item the looper last played;
        /// the looper plays whenever the two differ. Both are -1 when no loop runs.
        /// </summary>
        public int m_nLoopIndex = -1;
        public int m_nLastLoopIndex = -1;
        public static int WM_APP = 0x8000;
        /// <summary>
        /// WM_APP (0x8000) starts the Windows range for application-defined messages, so this value
        /// is 0x8001.
        /// </summary>
        public static int WM_GRAPHNOTIFY = WM_APP + 1;
        public ArrayList m_arrEq = new ArrayList();

        #endregion

        /// <summary>
        /// Volume starts from the saved settings. The equalizer starts with eleven bands, all 0.
        /// </summary>
        public player()
        {
            m_nVolumePercent = settings.getVolume();
            m_arrEq.Add(0);
            m_arrEq.Add(0);
            m_arrEq.Add(0);
            m_arrEq.Add(0);
            m_arrEq.Add(0);
            m_arrEq.Add(0);
            m_arrEq.Add(0);
            m_arrEq.Add(0);
            m_arrEq.Add(0);
            m_arrEq.Add(0);
            m_arrEq.Add(0);
        }

        #region Overrideables
        public virtual void delete()
        {
            m_bThreadsShouldDie = true;
        }
        #endregion

        #region Accessors
        public medias getLoopMedias()
        {
            return m_LoopMedias;
        }

        public void setThreadsShouldDie(bool bShouldDie)
        {
            m_bThreadsShouldDie = bShouldDie;
        }

        public media getLastPlayedMedia()
        {
            return m_LastPlayedMedia;
        }

        public medias getLastLoopMedias()
        {
            return m_LastLoopMedias;
        }

        /// <summary>
        /// Called with a playlist being cleared. If it is the playlist the looper walks, the
        /// requested playlist is dropped; the previously played media is forgotten if it belongs to
        /// it.
        /// </summary>
        public void clearMedia(medias SourceMedia)
        {
            if (SourceMedia == m_LastLoopMedias)
                m_LoopMedias = null;
            if (SourceMedia.IndexOf(m_PreviouslyPlayedMedia) >= 0)
                m_PreviouslyPlayedMedia = null;
        }
        #endregion

        public virtual void processEvents()
        {
        }

        #region Audio/video related functions
        /// <summary>
        /// Returns true if DirectShow could render the file, with lDuration then set to its length
        /// in seconds. bIsVideo and strQuality (width x height, e.g. 640x480) are set only when the
        /// graph reports a video size; for audio strQuality is left as passed.
        /// </summary>
        public bool getInfo(string strPath, ref double lDuration, ref string strQuality, ref bool bIsVideo)
        {
            FilgraphManager fm = null;
            IBasicVideo bv = null;
            IMediaPosition mp = null;
            try
            {
                bIsVideo = false;
                fm = new FilgraphManagerClass();
                fm.RenderFile(strPath);
                bv = fm as IBasicVideo;
                mp = fm as IMediaPosition;
                lDuration = mp.Duration;

                // The cast can succeed for audio files too. Reading the source size then throws,
                // and the inner catch leaves the file counted as audio.
                if (bv != null)
                {
                    try
                    {
                        strQuality = String.Format("{0}x{1}", bv.SourceWidth, bv.SourceHeight);
                        bIsVideo = true;
                    }
                    catch
                    {
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                string r = ex.Message;
                return false;
            }
            finally
            {
                // ReleaseComObject is repeated until the count reaches zero, so the runtime
                // wrappers release the graph now instead of at finalization.
                if (mp != null && Marshal.IsComObject(mp))
                {
                    while (Marshal.ReleaseComObject(mp) > 0) ;
                    mp = null;
                }
                if (bv != null && Marshal.IsComObject(bv))
                {
                    while (Marshal.ReleaseComObject(bv) > 0) ;
                    bv = null;
                }
                if (fm != null && Marshal.IsComObject(fm))
                {
                    while (Marshal.ReleaseComObject(fm) > 0) ;
                    fm = null;
                }
            }
        }

        /// <summary>
        /// Hands a playlist to the looper. It waits, polling every 10 ms, until any running looper
        /// has ended, then stores the playlist and start index and clears the stop flag. Nothing
        /// plays here: the next looper_DoWork run sees the playlist differ from m_LastLoopMedias,
        /// or the index differ from m_nLastLoopIndex (reset to -1 on exit), and plays that item.
        /// </summary>
        public void play(medias Medias, int nIndex)
        {
            m_bLooperShouldDie = true;
            while (m_bLooperDead == false)
                Thread.Sleep(10);
            m_LoopMedias = Medias;
            m_LoopMedias.m_PlaylistControl.invalidateListView();
            m_nLoopIndex = nIndex;
            m_bLooperShouldDie = false;
        }

        /// <summary>
        /// Runs as a DoWork handler. It first waits out the media already playing, then every 450
        /// ms it adopts a new playlist, plays a new index, or, once playback has stopped, moves to
        /// the next index. It ends when told to, when the playlist is null or empty, or when
        /// play(media) fails.
        /// </summary>
        protected void looper_DoWork(object sender, DoWorkEventArgs e)
        {
            m_bLooperDead = false;
            if (isPlaying() == true)
                m_nPossibleLoopIndex = m_nLoopIndex;
            else
                m_nPossibleLoopIndex = -1;
            while (m_bLooperShouldDie == false && isPlaying() == true)
                Thread.Sleep(50);

            while (m_bLooperShouldDie == false)
            {
                Thread.Sleep(450);
                try
                {
                    // A different playlist was requested: make it current and play the requested
                    // index.
                    if (m_LoopMedias != m_LastLoopMedias)
                    {
                        m_LastLoopMedias = m_LoopMedias;
                        m_nLastLoopIndex = m_nLoopIndex;
                        m_nPossibleLoopIndex = -1;
                        if (
                            m_LastLoopMedias != null &&
                            play(m_LastLoopMedias[m_nLastLoopIndex] as media)
                            )
                            continue;
                        else
                            break;
                    }
                    if (m_nLoopIndex != m_nLastLoopIndex)
                    {
                        if (m_LastLoopMedias.Count == 0)
                            break;
                        m_nLastLoopIndex = m_nLoopIndex;
                        m_nPossibleLoopIndex = -1;
                        if (
                            play(m_LastLoopMedias[m_nLastLoopIndex] as media)
                            )
                            continue;
                        else
                            break;
                    }
                    if (m_LastLoopMedias.Count == 0)
                        break;
                    // Playback ended, so advance and let the next pass play the item. With three
                    // items, last index 2 gives 3, which wraps to 0; since 0 differs from 2, item
                    // 0 plays. With one item the wrap gives 0 again, so m_nLastLoopIndex is set to
                    // -1 to make the next pass see a change and replay it.
                    if (isPlaying() == false)
                    {
                        m_nLoopIndex = m_nLastLoopIndex + 1;
                        if (m_nLoopIndex >= m_LastLoopMedias.Count)
                        {
                            m_nLoopIndex = 0;
                            if (m_LastLoopMedias.Count == 0)
                                break;
                            else
                                if (m_LastLoopMedias.Count == 1)
                                m_nLastLoopIndex = -1;
                        }
                    }
                }
                catch
                {
                }
            }
            // Clears the loop state before m_bLooperDead is set, so callers waiting in play and
            // stopLoop find it already reset.
            m_LoopMedias = null;
            m_nLastLoopIndex = -1;
            m_nLoopIndex = -1;
            m_bLooperDead = true;
        }

        public virtual void updateVisuals()
        {
        }

        #region Timer proc
        /// <summary>
        /// Refreshes the status about every 300 ms (two 150 ms sleeps) until m_bThreadsShouldDie is
        /// set; errors from fillStatusVariables are ignored.
        /// </summary>
        protected void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            while (m_bThreadsShouldDie == false)
            {
                Thread.Sleep(150);
                try
                {
                    if (m_bThreadsShouldDie == true)
                        break;
                    fillStatusVariables();
                }
                catch (Exception ex)
                {
                    string r = ex.Message;
                }
                Thread.Sleep(150);
            }
        }
        #endregion

        #region Virtual functions
        public virtual void forceNext()
        { }

        public virtual void fillStatusVariables()
        { }

        /// <summary>
        /// Blocks until the looper has ended, checking every 100 ms; it always sleeps at least
        /// once, even when no looper runs.
        /// </summary>
        public void stopLoop()
        {
            m_bLooperShouldDie = true;
            do
                Thread.Sleep(100);
            while (m_bLooperDead == false);
        }

        public virtual bool play(media m)
        { return false; }

        public virtual void setFullscreen(bool bFullscreen)
        { }

        public virtual void restoreVideoSize(partydj.forms.video f)
        {
        }

        public virtual void cleanAudioVideo()
        {
        }

        public virtual void stop()
        {
        }

        public virtual void fadeStop()
        {
            stop();
        }

        public virtual void next()
        {
        }

        public virtual void pause()
        {
        }

        public virtual bool setVolume(int nPercent)
        { return false;}

        public virtual bool upVolume()
        { return false; }

        public virtual bool downVolume()
        { return false; }

        public int getVolume()
        {
            return m_nVolumePercent;
        }

        public bool isPaused()
        {
            return m_bPaused;
        }

        public bool isPlaying()
        {
            return m_bPlaying;
        }

        /// <summary>
        /// Formats seconds as minutes and seconds: 245.7 gives 04:05. Minutes are not capped, so
        /// 6000 s gives 100:00. Radio streams show "radio" instead.
        /// </summary>
        public string getDurationString()
        {
            if (m_LastPlayedMedia != null && m_LastPlayedMedia.m_bIsRadioStation)
                return "radio";
            return String.Format("{0:00}:{1:00}", Math.Floor(m_lDuration / 60), Math.Floor(m_lDuration % 60));
        }

        public string getPositionString()
        {
            if (m_LastPlayedMedia != null && m_LastPlayedMedia.m_bIsRadioStation)
                return "internet";
            return String.Format("{0:00}:{1:00}", Math.Floor(m_lPosition / 60), Math.Floor(m_lPosition % 60));
        }

        public double getPosition()
        {
            return m_lPosition;
        }

        public virtual void setPosition(double lPosition)
        { }

        public double getDuration()
        {
            return m_lDuration;
        }

        /// <summary>
        /// Builds the status line from the flags and the last played media, e.g. "Looping Title by
        /// Artist", adding " @ " and the station for radio. Paused is checked first because a
        /// paused player may also report playing. Any exception gives "Ready.".
        /// </summary>
        public string getStatus()
        {
            try
            {
                if (isPlaying() == false && isPaused() == false)
                    return "Ready.";

                if (m_LastPlayedMedia != null)
                {
                    string strStatus = "";
                    if (isPaused() == true)
                    {
                        if (isLooping() == true)
                            strStatus = String.Format("Paused loop {0} by {1}", m_LastPlayedMedia.m_strTitle, m_LastPlayedMedia.m_strArtist);
                        else
                            strStatus = String.Format("Paused {0} by {1}", m_LastPlayedMedia.m_strTitle, m_LastPlayedMedia.m_strArtist);
                    }
                    else if (isPlaying() == true)
                    {
                        if (isLooping() == true)
                            strStatus = String.Format("Looping {0} by {1}", m_LastPlayedMedia.m_strTitle, m_LastPlayedMedia.m_strArtist);
                        else
                            strStatus = String.Format("Playing {0} by {1}", m_LastPlayedMedia.m_strTitle, m_LastPlayedMedia.m_strArtist);
                    }
                    if (m_LastPlayedMedia.m_bIsRadioStation)
                        strStatus = strStatus + " @ " + m_LastPlayedMedia.m_strRadioStation;
                    return strStatus;
                }
                else
                {
                    if (isPlaying() == true)
                        return "Playing...";
                    if (isPaused() == true)
                        return "Paused...";
                }
            }
            catch
            {
            }

            return "Ready.";
        }

        /// <summary>
        /// 0 shows "muted"; any other value shows the whole percent, e.g. 80 gives "80%".
        /// </summary>
        public virtual string getVolumePercentString()
        {
            if (m_nVolumePercent == 0)
                return "muted";
            return String.Format("{0:0}%", m_nVolumePercent);
        }

        /// <summary>
        /// True while the program's loop (staticplayer's looper) runs.
        /// </summary>
        public bool isLooping()
        {
            return staticplayer.isLooping();
        }

        public virtual void setWindowPosition(int X, int Y, int Width, int Height)
        {
        }

        public virtual void setVideoOwner(partydj.forms.video VideoForm)
        {
            m_VideoForm = VideoForm;
        }

        public void showNextToPlayMedia()
        {
            try
            {
                if (getLoopMedias() != null)
                {
                    getLoopMedias().m_PlaylistControl.Focus();
                    getLoopMedias().m_PlaylistControl.showNextToPlay();
                }
            }
            catch
            {
            }
        }

        public media getPreviouslyPlayedMedia()
        {
            return m_PreviouslyPlayedMedia;
        }

        public void showLastPlayedMedia()
        {
            try
            {
                if (m_LastPlayedMedia != null)
                {
                    m_LastPlayedMedia.m_Medias.m_PlaylistControl.Focus();
                    m_LastPlayedMedia.m_Medias.m_PlaylistControl.ensureVisible(m_LastPlayedMedia);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Moves the requested index back by one and marks it as already played, so the looper does
        /// not replay it and its next advance goes to the following item. For example, 3 becomes 2
        /// and the next item after playback ends is 3; 0 stays 0, or becomes -1 if the playlist is
        /// empty.
        /// </summary>
        public void decLastLoopIndex()
        {
            m_nLoopIndex--;
            if (m_nLoopIndex < 0)
            {
                m_nLoopIndex = 0;
                if (m_LastLoopMedias.Count == 0)
                    m_nLoopIndex = -1;
            }
            m_nLastLoopIndex = m_nLoopIndex;
        }

        public virtual Rectangle getAspectRatio(int lx, int ly)
        {
            return new Rectangle();
        }

        public virtual string getStatusInfo()
        {
            return "";
        }
        public virtual void setEqualizer(ArrayList arrEqValues)
        {
        }
        public virtual ArrayList getEqualizerValues()
        {
            return m_arrEq;
        }
        #endregion
        #endregion
    }
}
