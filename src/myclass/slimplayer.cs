/*
 * Plays audio through a SlimServer controlled over its telnet command line. Each call opens a new
 * ScriptingTelnet connection to settings.m_strSlimServer and m_strSlimPort, sends one or a few
 * text commands, and disconnects. The commands themselves mostly leave local state alone;
 * fillStatusVariables reads time, duration, mode and mixer volume back from the server and sets
 * position, duration, the play and pause flags and the volume. Video media is not sent to the
 * server.
 */
using System;
using System.Globalization;
using objActiveSolutions;
using System.Threading;
using System.Windows.Forms;

namespace partydj.myclass
{
    class slimplayer : player
    {
        /// <summary>
        /// Takes a last status reading from the server before the base clean-up.
        /// </summary>
        public override void cleanAudioVideo()
        {
            fillStatusVariables();
            base.cleanAudioVideo();
        }

        public override bool play(media m)
        {
            // Videos are skipped: the flags are cleared and true is returned. The looper counts
            // the video as played and, with playback stopped, advances to the next item.
            if (m.m_bIsVideo == true)
            {
                m_bPlaying = false;
                m_bPaused = false;
                return true;
            }

            ScriptingTelnet telnet;

            // connect to SlimServer
            telnet = new ScriptingTelnet(settings.m_strSlimServer, Convert.ToInt32(settings.m_strSlimPort), 5);

            // If the server cannot be reached, an error box is shown and false is returned, which
            // ends the looper.
            if (telnet.Connect() == false)
            {
                MessageBox.Show("Failed to connect to Slimserver at " + settings.m_strSlimServer + ":" +settings.m_strSlimPort, "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // clear the playlist
            string w = "playlist clear\n";
            telnet.SendMessageAndGetResponse(w);

            // play song
            w = "playlist play " + Uri.EscapeDataString(m.m_strPath) + "\n";
            // The path is percent-encoded so that spaces and other reserved characters survive the
            // space-separated command; a space, for example, becomes %20.
            telnet.SendMessageAndGetResponse(w);

            telnet.Disconnect();

            // m_bPlaying is set first, so the loop below keeps waiting only while a fresh status
            // query reports the server not playing, for at most five queries one second apart. A
            // query skipped by the 400 ms throttle leaves the flag true and ends the wait at once.
            m_bPlaying = true;
            for (int i = 0; i < 5; i++)
            {
                fillStatusVariables();
                if (isPlaying() == true)
                    break;
                Thread.Sleep(1000);
            }

            // Recorded only after the wait; getStatus and the duration strings read it.
            m_LastPlayedMedia = m;
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            return true;
        }

        /// <summary>
        /// Time of the last real status query, starting at construction.
        /// </summary>
        DateTime m_dtmLastFillStatusVariables = DateTime.Now;
        #region Timer proc
        public override void fillStatusVariables()
        {
            try
            {
                DateTime dtmNow = DateTime.Now;
                TimeSpan span = dtmNow - m_dtmLastFillStatusVariables;
                // Throttle: calls within 400 ms of the last query keep the old values. With
                // worker_DoWork calling about every 300 ms, every second call reaches the server,
                // roughly every 600 ms.
                if (span.TotalMilliseconds < 400)
                    return;
                m_dtmLastFillStatusVariables = dtmNow;

                ScriptingTelnet telnet;

                // connect to SlimServer
                telnet = new ScriptingTelnet(settings.m_strSlimServer, Convert.ToInt32(settings.m_strSlimPort), 1);
                if (telnet.Connect() == false)
                {
                    Thread.Sleep(100);
                    return;
                }

                // #get the time
                string w = "time ?\n";
                string r = telnet.SendMessageAndGetResponse(w);
                // An empty answer to the time query is taken as no playback.
                if (r == "")
                {
                    m_bPlaying = false;
                    m_bPaused = false;
                    telnet.Disconnect();
                    return;
                }
                // The answer echoes the command, e.g. "time 12.5", so the value is the text after
                // "time ".
                r = r.Substring(r.IndexOf("time ") + 5);
                // The server writes seconds with a dot, whatever the user's locale.
                m_lPosition = Convert.ToDouble(r, CultureInfo.InvariantCulture);

                // #get the duration
                w = "duration ?\n";
                r = telnet.SendMessageAndGetResponse(w);
                r = r.Substring(r.IndexOf("duration ") + 9);
                try
                {
                    // A duration that does not parse becomes 0.
                    m_lDuration = Convert.ToDouble(r, CultureInfo.InvariantCulture);
                }
                catch
                {
                    m_lDuration = 0;
                }

                w = "mode ?\n";
                r = telnet.SendMessageAndGetResponse(w);
                r = r.Substring(r.IndexOf("mode ") + 5);
                // Line breaks are stripped because the mode is compared as a whole string. "play"
                // sets playing, "pause" sets both playing and paused, "stop" clears both, and any
                // other answer clears both and skips the volume query.
                r = r.Replace("\r", "").Replace("\n", "");
                if (r.ToLower() == "play")
                {
                    m_bPlaying = true;
                    m_bPaused = false;
                }
                else
                    if (r.ToLower() == "pause")
                    {
                        m_bPlaying = true;
                        m_bPaused = true;
                    }
                    else
                        if (r.ToLower() == "stop")
                        {
                            m_bPlaying = false;
                            m_bPaused = false;
                        }
                        else
                        {
                            m_bPlaying = false;
                            m_bPaused = false;
                            telnet.Disconnect();
                            return;
                        }

                // #get volume
                w = "mixer volume ?\n";
                r = telnet.SendMessageAndGetResponse(w);
                r = r.Substring(r.IndexOf("mixer volume ") + 13);
                int nVolume = Convert.ToInt32(r);
                // The server's volume is copied into staticplayer (which stores the settings) only
                // when it changed.
                if (nVolume != m_nVolumePercent)
                {
                    m_nVolumePercent = nVolume;
                    staticplayer.setVolume(m_nVolumePercent);
                }
                telnet.Disconnect();
                base.fillStatusVariables();
                telnet = null;
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();
            }
            catch
            {
            }
        }
        #endregion

        #region Implementations of base class
        /// <summary>
        /// Sends the new level but leaves m_nVolumePercent alone; the next status query reads it
        /// back from the server. Returns false only if the server cannot be reached.
        /// </summary>
        public override bool setVolume(int nPercent)
        {
            ScriptingTelnet telnet;

            // connect to SlimServer
            telnet = new ScriptingTelnet(settings.m_strSlimServer, Convert.ToInt32(settings.m_strSlimPort), 5);

            if (telnet.Connect() == false)
            {
                return false;
            }

            // set the volume
            string w = "mixer volume " + nPercent + "\n";
            telnet.SendMessageAndGetResponse(w);
            telnet.Disconnect();

            base.setVolume(nPercent);
            return true;
        }

        public override bool upVolume()
        {
            // Example: at 99 the step of 2 gives 101, which is clamped to 100. The local value
            // changes only on the next status query, so rapid calls all step from the same
            // starting value.
            int u = m_nVolumePercent + m_nVolumeStepPercent;
            if (u > 100)
                u = 100;
            ScriptingTelnet telnet;
            // connect to SlimServer
            telnet = new ScriptingTelnet(settings.m_strSlimServer, Convert.ToInt32(settings.m_strSlimPort), 5);

            if (telnet.Connect() == false)
            {
                return false;
            }
            string w = "mixer volume " + u + "\n";
            telnet.SendMessageAndGetResponse(w);
            telnet.Disconnect();
            return true;
         }

        public override bool downVolume()
        {
            // Clamped at 0: at 1, the step gives -1, which becomes 0.
            int d = m_nVolumePercent - m_nVolumeStepPercent;
            if (d < 0)
                d = 0;
            ScriptingTelnet telnet;
            // connect to SlimServer
            telnet = new ScriptingTelnet(settings.m_strSlimServer, Convert.ToInt32(settings.m_strSlimPort), 5);

            if (telnet.Connect() == false)
            {
                return false;
            }
            string w = "mixer volume " + d + "\n";
            telnet.SendMessageAndGetResponse(w);
            telnet.Disconnect();

            return true;
        }

        /// <summary>
        /// Stopping clears m_bPlaying, so the looper advances to the following item on its next
        /// pass.
        /// </summary>
        public override void next()
        {
            stop();
            base.next();
        }

        /// <summary>
        /// Clearing the server playlist stops playback; local state is reset only when the server
        /// was reached.
        /// </summary>
        public override void stop()
        {
            ScriptingTelnet telnet;

            // connect to SlimServer
            telnet = new ScriptingTelnet(settings.m_strSlimServer, Convert.ToInt32(settings.m_strSlimPort), 5);
            if (telnet.Connect() == false)
                return;

            // clear the playlist
            string w = "playlist clear\n";
            telnet.SendMessageAndGetResponse(w);
            telnet.Disconnect();

            m_bPlaying = false;
            m_bPaused = false;
            m_lDuration = 0;
            m_lPosition = 0;
            base.stop();
        }

        public override void pause()
        {
            ScriptingTelnet telnet;

            // connect to SlimServer
            telnet = new ScriptingTelnet(settings.m_strSlimServer, Convert.ToInt32(settings.m_strSlimPort), 5);

            if (telnet.Connect() == false)
                return;

            // toggle pause
            string w = "pause\n";
            // The local paused flag follows on the next status query.
            telnet.SendMessageAndGetResponse(w);

            telnet.Disconnect();
            base.pause();
        }

        public override void setPosition(double lPosition)
        {
            ScriptingTelnet telnet;

            // connect to SlimServer
            telnet = new ScriptingTelnet(settings.m_strSlimServer, Convert.ToInt32(settings.m_strSlimPort), 5);

            if (telnet.Connect() == false)
                return;

            // seek to the position
            string w = "time " + lPosition.ToString(CultureInfo.InvariantCulture) + "\n";
            // The seconds are written with the invariant culture (12.5, never 12,5), matching how
            // the server's time is parsed.
            telnet.SendMessageAndGetResponse(w);

            telnet.Disconnect();
            base.setPosition(lPosition);
        }
        #endregion
    }
}
