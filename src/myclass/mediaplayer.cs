/*
 * Implements the player base class by sending commands to a video form that wraps Windows Media
 * Player and polling that form for its state. A static mutex, shared by every instance, serializes
 * play and status polling; each waits with a timeout and skips its work if the lock is not gained.
 * fillStatusVariables turns the form's play state, duration and position into the playing, paused
 * and last-media fields that the rest of the class reads. stop, next and forceNext only send
 * "stop", so a track ends when a later poll sees the stopped state or the position reaching the
 * duration. Volume is kept as a percentage that the up and down calls clamp to 0–100.
 */
using System;
using System.Drawing;
using WMPLib;
using partydj.forms;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace partydj.myclass
{
    public class mediaplayer : player
    {
        /// <summary>
        /// SetErrorMode returns the previous mode; play discards it.
        /// </summary>
        [DllImport("kernel32.dll")]
        static extern ErrorModes SetErrorMode(ErrorModes uMode);

        [DllImport("kernel32.dll")]
        static extern ErrorModes GetErrorMode();

        /// <summary>
        /// Values mirror the Win32 SEM_* flags and can be combined with |.
        /// </summary>
        [Flags]
        public enum ErrorModes : uint
        {
            SYSTEM_DEFAULT = 0x0,
            SEM_FAILCRITICALERRORS = 0x0001,
            SEM_NOALIGNMENTFAULTEXCEPT = 0x0004,
            SEM_NOGPFAULTERRORBOX = 0x0002,
            SEM_NOOPENFILEERRORBOX = 0x8000
        }

        /// <summary>
        /// A mutex can only be released by the thread that acquired it, so each method releases it
        /// in the finally of the same call that waited.
        /// </summary>
        protected static Mutex m_PlayerMutex = new Mutex(false);
        /// <summary>
        /// Toggled between 0 and 1 by switchPlayers.
        /// </summary>
        private int m_nCurrentPlayerIndex;
        DateTime dtm = DateTime.Now;

        /// <summary>
        /// The volume bounds are set on base fields; the starting percentage comes from settings.
        /// </summary>
        public mediaplayer()
        {
            m_nMinVolume = -4250;
            m_nMaxVolume = 0;
            m_nVolumePercent = settings.getVolume();
        }

        /// <summary>
        /// If the lock is not gained within one second, every field keeps its old value. Exceptions
        /// are swallowed, so a failure partway through can leave the fields only partly updated.
        /// </summary>
        public override void fillStatusVariables()
        {
            bool bLocked = false;
            try
            {
                bLocked = m_PlayerMutex.WaitOne(1000, true);
                if (bLocked)
                {
                    if (m_LastPlayedMedia != null)
                    {
                        // Radio streams have no length, so duration is fixed at 3600 with
                        // position 0; only the play state is read from the player.
                        if (m_LastPlayedMedia.m_bIsRadioStation)
                        {
                            m_lDuration = 3600;
                            m_lPosition = 0;
                        }
                    }

                    // States other than stopped and paused count as playing and not paused. The
                    // default case covers values with no case of their own, such as
                    // wmppsMediaEnded or wmppsReady.
                    WMPPlayState playstate = m_VideoForm.getPlayState();


                    switch (playstate)
                    {

                        case WMPPlayState.wmppsStopped:

                            m_bPlaying = false;
                            m_bPaused = false;
                            // Clearing the last media also ends the radio special case, so the
                            // next poll reads the duration from the form.
                            m_LastPlayedMedia = null;
                            break;

                        case WMPPlayState.wmppsPlaying:

                            m_bPlaying = true;
                            m_bPaused = false;

                            break;

                        case WMPPlayState.wmppsPaused:

                            m_bPlaying = true;
                            m_bPaused = true;

                            break;

                        case WMPPlayState.wmppsBuffering:

                            m_bPlaying = true;
                            m_bPaused = false;

                            break;

                        case WMPPlayState.wmppsReconnecting:


                            m_bPlaying = true;
                            m_bPaused = false;

                            break;

                        case WMPPlayState.wmppsTransitioning:

                            m_bPlaying = true;
                            m_bPaused = false;

                            break;

                        case WMPPlayState.wmppsUndefined:

                            m_bPlaying = true;
                            m_bPaused = false;

                            break;

                        default:

                            m_bPlaying = false;
                            m_bPaused = false;

                            break;

                    }

                    // The return still runs the finally block, so the mutex is released.
                    if (m_LastPlayedMedia != null && m_LastPlayedMedia.m_bIsRadioStation)
                    {
                        return;
                    }
                    // A cast from a fractional value drops the fraction.
                    m_lDuration = (long)m_VideoForm.getDuration();

                    m_lPosition = (long)m_VideoForm.getPosition();

                    // A track whose position has reached its duration counts as finished even if
                    // the form still reports playing. Both values must be positive, so 0/0 from an
                    // unloaded item changes nothing. Example: duration 240, position 240 clears
                    // both flags.
                    if (m_lPosition >= m_lDuration)
                    {
                        if (m_lPosition > 0 && m_lDuration > 0)
                        {
                            m_bPlaying = false;
                            m_bPaused = false;
                        }
                    }

                }
            }
            catch
            {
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
        /// The next status poll sees wmppsStopped and clears the playing flags and the last media.
        /// </summary>
        public override void forceNext()
        {
            m_VideoForm.executeCommand("stop");
        }

        private void switchPlayers()
        {
            // Any value other than 0 becomes 0, so 0→1, 1→0 and 5→0.
            m_nCurrentPlayerIndex = (m_nCurrentPlayerIndex == 0 ? 1 : 0);

        }

        /// <summary>
        /// Returns true on success; false on null media, on a lock timeout or on an error, except
        /// that errors report true while isLooping() holds. The previously played media is recorded
        /// before the null check, so a null call also overwrites it.
        /// </summary>
        public override bool play(media m)
        {
            bool bLocked = false;
            try
            {
                // Makes Windows return critical errors, such as an unreachable drive, to the
                // process instead of showing a message box. This replaces the whole process error
                // mode. Without kernel32 (Mono off Windows) the call throws and is skipped.
                try { SetErrorMode(ErrorModes.SEM_FAILCRITICALERRORS); } catch { }

                // This waits 1.5 s, longer than the one-second wait in the status poll.
                bLocked = m_PlayerMutex.WaitOne(1500, true);
                if (bLocked)
                {
                    try
                    {
                        m_PreviouslyPlayedMedia = m;

                        if (m == null)
                        {
                            return false;
                        }

                        m_VideoForm.play(m, m_nVolumePercent);

                        // Only the file name without its directory is used, as the window text. An
                        // invalid path throws after play was already sent and is handled as a
                        // failure below.
                        FileInfo fi = new FileInfo(m.m_strPath);

                        m_VideoForm.setText(fi.Name);

                        if (m_VideoForm.Visible == false)
                        {
                            m_VideoForm.Show();
                        }

                        m_bPlaying = true;
                        m_LastPlayedMedia = m;

                        // The playlist view is optional. When present it is redrawn, and it
                        // scrolls to the current item if the option is set.
                        if (m.m_Medias.m_PlaylistControl != null)
                        {
                            m.m_Medias.m_PlaylistControl.invalidateListView();

                            if (main.m_Options.ShowNextToPlayAutomatically)
                            {
                                m_LastPlayedMedia.m_Medias.m_PlaylistControl.ensureVisible(m_LastPlayedMedia);
                            }

                        }
                        return true;
                    }
                    catch (Exception)
                    {
                        m_bPlaying = false;

                        if (isLooping())
                        {
                            return true;
                        }
                        return false;
                    }

                }

                return false;
            }
            catch
            {
                // Reached for errors outside the inner try, such as from the wait. This returns
                // the same values as the inner catch.
                try
                {

                    m_bPlaying = false;

                    if (isLooping())
                    {
                        return true;
                    }
                    return false;
                }
                catch
                {
                    return false;
                }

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
        /// This player does nothing for fullscreen, cleanup, event processing or window placement.
        /// </summary>
        public override void setFullscreen(bool bFullscreen)
        {
        }

        public override void restoreVideoSize(video f)
        {
            f.restoreOriginalSize();
        }

        public override void cleanAudioVideo()
        {

        }

        public override void processEvents()
        {

        }

        public override void stop()
        {
            m_VideoForm.executeCommand("stop");


        }

        public override string getStatusInfo()
        {
            if (m_LastPlayedMedia != null)
            {
                return m_LastPlayedMedia.getDisplayString();
            }
            else
            {
                // An empty string means nothing is playing.
                return "";
            }

        }

        public override void next()
        {


            // Unlike forceNext, this clears the playing flag at once instead of waiting for the
            // next poll.
            m_bPlaying = false;

            m_VideoForm.executeCommand("stop");
        }

        public override void pause()
        {
            // m_bPaused changes only in a status poll, so two calls before the next poll send the
            // same command twice.
            if (m_bPaused == true)
            {
                m_VideoForm.executeCommand("play");
            }
            else
            {
                m_VideoForm.executeCommand("pause");
            }

        }

        /// <summary>
        /// The percentage is stored only if the form accepts it. The result is true even when the
        /// call fails.
        /// </summary>
        public override bool setVolume(int nPercent)
        {
            try
            {
                m_VideoForm.setVolume(nPercent);

                m_nVolumePercent = nPercent;
            }
            catch
            {
            }
            return true;

        }

        public override bool upVolume()
        {
            // Example: with a step of 10, 95 becomes 105 and is clamped to 100.
            m_nVolumePercent += m_nVolumeStepPercent;
            if (m_nVolumePercent > 100)
            {
                m_nVolumePercent = 100;
            }

            setVolume(m_nVolumePercent);

            return true;
        }

        public override bool downVolume()
        {
            m_nVolumePercent -= m_nVolumeStepPercent;
            if (m_nVolumePercent < 0)
            {
                m_nVolumePercent = 0;
            }
            setVolume(m_nVolumePercent);

            return true;
        }

        public override void setPosition(double lPosition)
        {
            // The check uses the duration read by the last poll; for a radio stream that is 3600.
            if (lPosition > m_lDuration)
            {
                return;
            }

            m_VideoForm.setPosition(lPosition);

        }

        /// <summary>
        /// The full given area is returned with no aspect correction.
        /// </summary>
        public override Rectangle getAspectRatio(int lx, int ly)
        {
            return new Rectangle(0, 0, lx, ly);
        }

        public override void fadeStop()
        {
            // Stops at once, without fading.
            stop();
        }

        private void fader_DoWork(object sender, DoWorkEventArgs e)
        {

            int nVolPercentTemp = m_nVolumePercent;
            try
            {
                // The volume steps down by 20 every 350 ms. From 70 it goes 70, 50, 30, 10 and
                // then stops at -10, so it reaches 0 only from a multiple of 20.
                for (int i = m_nVolumePercent; i >= 0; i -= 20)
                {
                    setVolume(i);
                    Thread.Sleep(350);
                }
            }
            catch
            {
            }

            try
            {
                myutility.log("directshow->fader_dowork - before stop");
                stop();
            }
            catch
            {
            }

            // Only the field is restored, not the form's volume. The form stays low until the next
            // play passes this percentage.
            m_nVolumePercent = nVolPercentTemp;
        }

        public override void setWindowPosition(int X, int Y, int Width, int Height)
        {
        }

    }


}
