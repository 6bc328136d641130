using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

using QuartzTypeLib;

using System.Threading;
using syvovio.myclass;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace partydj.myclass
{
    public class directshowplayer2 : player
    {

        // do stuff from quartztypelib
        // this is required to play video and audio files
        // and do video rendering into the video form window
        FilgraphManager m_FilterGraph = null;
        IBasicAudio m_BasicAudio = null;
        IBasicVideo m_BasicVideo = null;
        IVideoWindow m_VideoWindow = null;
        IMediaEvent m_MediaEvent = null;
        IMediaEventEx m_MediaEventEx = null;
        IMediaPosition m_MediaPosition = null;
        IMediaControl m_MediaControl = null;

        // these private variables are defined for bass player
        // (radio stations) are played using this "bass" audio player lib
        private bassplayer m_Bassplayer = new bassplayer();
        DateTime dtm = DateTime.Now;

        public int OAFALSE = 0;
        public UInt32 INFINITE = 0xFFFFFFFF;
        public int EC_COMPLETE = 0x01;
        public int WS_CHILD = 0x40000000;	//child window
        public int WS_CLIPCHILDREN = 0x02000000;
        public int WS_CLIPSIBILINGS = 0x04000000;
        public int OATRUE = -1;

        public directshowplayer2()
        {
            //Note: used in volume calculation (Adjust Volume Level Proportional to its position on slider)
            //      Volume level in Microsoft Multimedia Interfaces = Ranges between -10000(min) and 0(max)
            m_nMinVolume = -4250;
            m_nMaxVolume = 0;
            m_nVolumePercent = settings.getVolume();
        }

        public override void fillStatusVariables()
        {
            // if radiostation let me say 3600 seconds duration
            // set position to 0 as we just started, dont need any more info
            if (m_LastPlayedMedia != null)
                if (m_LastPlayedMedia.m_bIsRadioStation)
                {
                    // Radio streams have no length, so a fixed 3600 s with position 0 is reported
                    // and the graph is never queried.
                    m_lDuration = 3600;
                    m_lPosition = 0;
                    return;
                }

            // if the graph is null...
            if (m_MediaControl == null)
            {
                m_lDuration = 0;
                m_lPosition = 0;
                m_bPaused = false;
                m_bPlaying = false;
                // Callers poll this method, so the 250 ms sleep keeps that polling slow while
                // nothing is loaded.
                Thread.Sleep(250);
                m_LastPlayedMedia = null;
                return;
            }

            // if the media position is not available, exit
            if (m_MediaPosition == null)
            {
                m_bPaused = false;
                m_bPlaying = false;
                m_LastPlayedMedia = null;
                return;
            }

            // check status(playing/nonplaying/paused) from media control
            setPlayPauseStatusFromMediaControl();

            m_lDuration = m_MediaPosition.Duration;
            m_lPosition = m_MediaPosition.CurrentPosition;
        }

        public override void forceNext()
        {
            // The graph is stopped at once, without waiting for the media to end.
            myutility.log("directshow->forcenext() - before stop");
            m_FilterGraph.Stop();
        }

        // this function will check status(playing/nonplaying/paused) from media control
        private void setPlayPauseStatusFromMediaControl()
        {
            // validate
            if (m_MediaPosition == null)
                return;

            // get status
            int status = 0;
            // A timeout of 0 returns the current state without waiting for a transition to finish.
            m_MediaControl.GetState(0, out status);

            // check and set the status using my own variables
            switch (status)
            {
                // GetState values: 0 stopped, 1 paused, 2 running, 3 still changing state. Paused
                // still counts as playing, and only stopped or unknown states drop the last played
                // media.
                case 0: // stopped
                    m_bPlaying = false;
                    m_bPaused = false;
                    m_LastPlayedMedia = null;
                    break;

                case 1: // paused
                    m_bPlaying = true;
                    m_bPaused = true;
                    break;

                case 2: // playing
                    m_bPlaying = true;
                    m_bPaused = false;
                    break;

                case 3: // intransition
                    m_bPlaying = true;
                    m_bPaused = false;
                    break;

                default:
                    m_bPaused = false;
                    m_bPlaying = false;
                    m_LastPlayedMedia = null;
                    break;
            }
        }

        // plays a file like/wma/mp3/ogg/radio station
        // like: c:\\music\\aaa.mp3
        //       http://203.0.113.10:5042
        public override bool play(media m)
        {
            try
            {
                // This is set before the null check, so a null media also overwrites the previous
                // one.
                m_PreviouslyPlayedMedia = m;

                // if parameter is null, clean the media
                if (m == null)
                    return false;

                // clean, to clear out any previous references
                myutility.log("directshowplayer->stop() - before cleanaudiovideo");
                // All COM references to the previous graph are released first; otherwise two
                // graphs would play at once and the old one would still post messages to the video
                // form.
                cleanAudioVideo();

                // RenderFile method of QuartzTypeLib. this will do all the stuff
                // for playing the media file (like: c:\\music\\aaa.mp3 or radiostation (http://....))
                // like: creating graph, video, window, audio, etc.
                // following will play mp3 file in graph, not windows mp3 aceess control
                m_FilterGraph = new FilgraphManagerClass();
                m_FilterGraph.RenderFile(m.m_strPath);

                // get audio control
                m_BasicAudio = m_FilterGraph as IBasicAudio;
                m_BasicVideo = m_FilterGraph as IBasicVideo;

                // handling windows video rendering to the form window
                // frm is our *partydj.forms.video form
                //
                forms.video frm = m_VideoForm;
                m_MediaEventEx = m_FilterGraph as IMediaEventEx;
                // Graph events are posted to the video form as WM_GRAPHNOTIFY; that form's message
                // handling is expected to call processEvents().
                m_MediaEventEx.SetNotifyWindow((int)this.m_VideoForm.Handle, WM_GRAPHNOTIFY, 0);
                m_MediaPosition = m_FilterGraph as IMediaPosition;
                m_MediaControl = (IMediaControl)m_FilterGraph;

                // check if its a video or an audio
                // video if m_BasicVideo.SourceTop is read successfully w/o exception
                bool bVideo = false;
                try
                {
                    int h = m_BasicVideo.SourceTop;
                    bVideo = true;
                }
                catch
                {
                }

                // if its a video file, render video in our form's window
                // this will be visible.
                if(bVideo)
                {
                    try
                    {
                        m_VideoWindow = m_FilterGraph as IVideoWindow;
                        m_VideoWindow.AutoShow = OAFALSE;
                        m_VideoWindow.Owner = m_VideoForm.Handle.ToInt32(); // set the video window to be a child of the main window
                        m_VideoWindow.WindowStyle = WS_CHILD | WS_CLIPSIBILINGS; // Use WS_CHILD | WS_CLIPCHILDREN for loogs
                        m_VideoWindow.SetWindowPosition(frm.ClientRectangle.Left, frm.ClientRectangle.Top,
                                                        frm.ClientRectangle.Width, frm.ClientRectangle.Height); // Make the video window occupy the whole of the form
                        frm.resize();

                        if (frm.Visible == false)
                            frm.Show();

                        // get file name of the currently playing audio/video
                        FileInfo fi = new FileInfo(m.m_strPath);
                        frm.setText(fi.Name);
                    }
                    catch (Exception ex)
                    {
                        string msg = ex.Message;
                        // When setting up the video window fails, the media still plays; only the
                        // window reference is dropped, so later calls that check m_VideoWindow for
                        // null skip the window.
                        try
                        {
                            if (m_VideoWindow != null)
                            {
                                m_VideoWindow = null;
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                
                // keep last played media and set the volume for the new file to play
                m_LastPlayedMedia = m;
                setVolume(m_nVolumePercent);

                // play the media
                if (m.m_bIsVideo)
                {
                    // Video is paused first and given 500 ms to cue before the seek, so the first
                    // frame shown is at 0.39 s and not the very start.
                    m_MediaControl.Pause();
                    Thread.Sleep(500);
                    if (m_MediaPosition.CanSeekForward() == OATRUE)
                    {
                        m_MediaPosition.CurrentPosition = 0.39;
                    }
                    m_MediaControl.Run();
                }
                else // songs are playing from this block, becuase they must be "Audio" type for playing on m_FilterGraph object
                {
                    m_bPlaying = true;
                    m_MediaControl.Run();
                    if (m_MediaPosition.CanSeekForward() == OATRUE)
                    {
                        // Audio is started first and then moved to 0.49 s; the seek only happens
                        // when the graph reports that it can seek forward.
                        m_MediaPosition.CurrentPosition = 0.49;
                    }
                    Thread.Sleep(250);
                }

                // remember when playing started
                dtm = DateTime.Now;

                try
                {
                    if (m_VideoWindow != null)
                    {
                        m_VideoWindow.Visible = OATRUE;
                    }
                }
                catch
                {
                }
                // was the media (audio or video) started properly? check for 5 seconds
                m_bPlaying = false;
                // 50 checks with a 150 ms sleep poll for at least 7.5 s for the graph to leave the
                // stopped state. The loop ends early once GetState reports paused, running or in
                // transition.
                for (int i = 0; i < 50; i++)
                {
                    // check the status if playing or stopped
                    fillStatusVariables();
                    setPlayPauseStatusFromMediaControl();
                    if (m_bPlaying)
                        break;
                    Thread.Sleep(150);
                }

                // make sure its visible and refresh the visual status on playlist
                if (m.m_Medias.m_PlaylistControl != null)
                {
                    m.m_Medias.m_PlaylistControl.invalidateListView();
                    if (main.m_Options.ShowNextToPlayAutomatically)
                        m_LastPlayedMedia.m_Medias.m_PlaylistControl.ensureVisible(m_LastPlayedMedia);
                }

                myutility.log("directshowplayer->play()->all ok, playing... " + m.m_strDisplay);
                return true;
            }
            catch (Exception)
            {
                myutility.log("directshowplayer->play()->exception");
                m_bPlaying = false;
                // While looping, a file that fails to play still reports success.
                if (isLooping())
                    return true;
                return false;
            }
            catch 
            {
                try
                {
                     myutility.log("directshowplayer->play()->exception2");
                     m_bPlaying = false;
                     if (isLooping())
                         return true;
                     return false;
                }
                catch
                {
                    return false;
                }
            }
        }

        public override void setFullscreen(bool bFullscreen)
        {
            try
            {
                if (m_VideoWindow != null)
                {
                    m_VideoWindow.FullScreenMode = (bFullscreen ? OATRUE : OAFALSE);
                }
            }
            catch
            {
            }
        }

        public override void restoreVideoSize(forms.video f)
        {
            try
            {
                if (m_BasicVideo != null)
                {
                    // The 8 and 31 pixels are added to the source size for the form's border and
                    // title bar.
                    f.setWidthHeight(m_BasicVideo.SourceWidth + 8, m_BasicVideo.SourceHeight + 31);
                    f.Refresh();
                }
            }
            catch 
            {
            }
        }

        // cleans audio/video references, and some temporary files
        public override void cleanAudioVideo()
        {
            try
            {
                m_bPlaying = false;
                if (m_LastPlayedMedia != null)
                {
                    m_LastPlayedMedia.m_strStatus = "";

                    if(m_LastPlayedMedia.m_bIsRadioStation)
                    { 
                        myutility.log("directshow->cleanaudiovideo - before bass stop");
                        m_Bassplayer.stop();
                    }
                }

                if (m_MediaEventEx != null)
                {
                    // The notify window is cleared before the release loop, so no further
                    // WM_GRAPHNOTIFY arrives for a graph that is being torn down.
                    m_MediaEventEx.SetNotifyWindow(0, 0, 0);
                }
                if (m_VideoWindow != null)
                {
                    // The video window is hidden and detached from the form before release, so the
                    // form does not keep a child window belonging to a released graph.
                    m_VideoWindow.Visible = OAFALSE;
                    m_VideoWindow.Owner = 0;
                }
            }
            catch
            { 
            }
            finally
            {
                // Each interface is released until its count reaches zero, because the casts in
                // play() share one runtime wrapper; the graph is released last. The GC.Collect
                // afterwards frees wrappers that are no longer referenced.
                try
                {
                    // clean references
                    if (m_MediaControl != null)
                    {
                        while (Marshal.ReleaseComObject(m_MediaControl) > 0) ;
                        m_MediaControl = null;
                    }
                    if (m_MediaPosition != null)
                    {
                        while (Marshal.ReleaseComObject(m_MediaPosition) > 0) ;
                        m_MediaPosition = null;
                    }
                    if (m_MediaEventEx != null)
                    {
                        while (Marshal.ReleaseComObject(m_MediaEventEx) > 0) ;
                        m_MediaEventEx = null;
                    }
                    if (m_VideoWindow != null)
                    {
                        while (Marshal.ReleaseComObject(m_VideoWindow) > 0) ;
                        m_VideoWindow = null;
                    }
                    if (m_BasicVideo != null)
                    {
                        while (Marshal.ReleaseComObject(m_BasicVideo) > 0) ;
                        m_BasicVideo = null;
                    }
                    if (m_BasicAudio != null)
                    {
                        while (Marshal.ReleaseComObject(m_BasicAudio) > 0) ;
                        m_BasicAudio = null;
                    }
                    if (m_FilterGraph != null)
                    {
                        while (Marshal.ReleaseComObject(m_FilterGraph) > 0) ;
                        m_FilterGraph = null;
                    }
                    GC.Collect();
                }
                catch
                {
                }
                myutility.log("directshowplayer->cleanaudiovideo");
            }    
        }

        // process events sent from media control
        public override void processEvents()
        {
            int lEventCode;
            int lParam1;
            int lParam2;

            // get events sent from MediaControl
            try
            {
                while (true)
                {
                    // A timeout of 0 means GetEvent does not wait; it throws as soon as no event
                    // is queued, and that is how this loop exits. If m_MediaEventEx is null it
                    // throws at once and nothing is processed.
                    m_MediaEventEx.GetEvent(out lEventCode, out lParam1, out lParam2, 0);
                    // Every event taken from the queue must have its parameters freed, including
                    // the ones skipped by the continue below.
                    m_MediaEventEx.FreeEventParams(lEventCode, lParam1, lParam2);

                    if (lEventCode == EC_COMPLETE)
                    {

                        DateTime dt = DateTime.Now;
                        TimeSpan ts = dt - dtm;
                        // An EC_COMPLETE less than 500 ms after play() started, or after the last
                        // handled completion, is ignored, so a completion from the graph that was
                        // just replaced cannot stop the new media. The loop only ends when
                        // GetEvent throws once the queue is empty, which the catch swallows.
                        if (ts.TotalMilliseconds < 500)
                        {
                            continue;
                        }
                        dtm = dt;
                        myutility.log("directshow->process events stop");
                        stop();
                    }
                }
            }
            catch(Exception ex)
            {
                string m= ex.Message;
            }
        }

        // stop current playing audio/video
        public override void stop()
        {
            // for radio stations
            if (m_LastPlayedMedia != null)
            {
                if (m_LastPlayedMedia.m_bIsRadioStation)
                {
                    m_Bassplayer.stop();
                    m_bPlaying = false;
                }
            }

            // validate
            if (m_MediaControl == null)
                return;

            // stop; a radio station is rendered through the graph too, so it is stopped here
            m_MediaControl.Stop();

            // revert or start the media from the beginning
            if (m_MediaPosition.CanSeekBackward() == OATRUE)
            {
                m_MediaPosition.CurrentPosition = 0;
            }


            myutility.log("directshowplayer->stop() - before cleanaudiovideo");
            // clean, to clear out any previous references
            cleanAudioVideo();
        }

        // override getStatusInfo
        public override string getStatusInfo()
        {
            if (m_LastPlayedMedia != null)
            {
                if (m_LastPlayedMedia.m_bIsRadioStation)
                {
                    return m_Bassplayer.getStatusInfo();
                }
            }
            return base.getStatusInfo();
        }

        // go to next stream of song or video
        public override void next()
        {
            try
            {
                 // for radio stations
                if (m_LastPlayedMedia != null)
                {
                    if (m_LastPlayedMedia.m_bIsRadioStation)
                    {
                        myutility.log("directshow->next - before bass stop");
                        m_Bassplayer.stop();
                        m_bPlaying = false;
                    }
                }
            }
            catch
            {
            }

            // validate
            m_bPlaying = false;
            if (m_MediaControl == null)
                return;

            // stop
            forceNext();

            // revert or start the media from the beginning
            if (m_MediaPosition.CanSeekBackward() == OATRUE)
            {
                m_MediaPosition.CurrentPosition = 0;
            }

            myutility.log("directshowplayer->next() - before cleanaudiovideo");
            // clean, to clear out any previous references
            cleanAudioVideo();
        }

        // pause the current audio or video
        public override void pause()
        {
            // set paused for radio stations
            if (m_LastPlayedMedia != null && m_LastPlayedMedia.m_bIsRadioStation)
            {
                // Radio streams cannot be paused in the graph, so pause toggles the stream's
                // volume between 0 and the saved percentage while the stream keeps playing.
                if (m_bPaused == true)
                {
                    m_Bassplayer.setVolume(m_nVolumePercent);
                    m_bPaused = false;
                }
                else
                {
                    m_Bassplayer.setVolume(0);
                    m_bPaused = true;
                }

                return;
            }

            // validate
            if (m_MediaControl == null)
                return;

            // pause
            if (m_bPaused == true)
            {
                m_MediaControl.Run();
            }
            else
            {
                m_MediaControl.Pause();
            }
        }

        // set volume percentage
        public override bool setVolume(int  nPercent)
        {
            try
            {
                if (m_LastPlayedMedia != null)
                {
                    // The integer division runs first: (-4250 - 0) / 100 is -42, so 50% gives -42
                    // * 50 = -2100, then -4250 - (-2100) = -2150. 100% gives -4250 + 4200 = -50,
                    // not 0, and 0% gives -4250.
                    int nVol = (m_nMinVolume - m_nMaxVolume) / 100 * nPercent;
                    nVol = m_nMinVolume - nVol;
                    // if near the minimum one can hardly hear anything at all, so
                    // the volume is muted completely when its near the minimum
                    if (nVol <= -4000)
                        nVol = -10000;
                    if (m_BasicAudio != null)
                    {
                        m_BasicAudio.Volume = nVol;
                    }
                }
            }
            catch
            {
            }
            return true;
        }

        public override bool upVolume()
        {
            m_nVolumePercent = m_nVolumePercent + m_nVolumeStepPercent;
            if (m_nVolumePercent > 100)
                m_nVolumePercent = 100;
            this.setVolume(m_nVolumePercent);
            return true;
        }

        public override bool downVolume()
        {
            m_nVolumePercent = m_nVolumePercent - m_nVolumeStepPercent;
            if (m_nVolumePercent < 0)
                m_nVolumePercent = 0;
            this.setVolume(m_nVolumePercent);
            return true;
        }

        public override void setPosition(double lPosition)
        {
            // validate
            if (m_MediaControl == null)
                return;

            // Positions past the duration are ignored, and a seek is done only when the media can
            // seek in both directions.
            if (lPosition > m_MediaPosition.Duration)
                return;

            if (m_MediaPosition.CanSeekBackward() == OATRUE && m_MediaPosition.CanSeekForward() == OATRUE)
            {
                m_MediaPosition.CurrentPosition = lPosition;
                m_lPosition = m_MediaPosition.CurrentPosition;
            }
        }

        public override Rectangle getAspectRatio(int lx, int ly)
        {
            Rectangle rct = new Rectangle(0, 0, lx, ly);
            try
            {
                // validate
                if (m_VideoWindow == null)
                    return rct;

                // calc
                long iw = lx;
                long ih = ly;

                long nw = 0;
                long nh = 0;
                float p = 1f;
                float p2 = 1f;
                nw = m_BasicVideo.VideoWidth;
                nh = m_BasicVideo.VideoHeight;
                // p2 is height/width for wide video and p is width/height for tall video; the
                // other stays 1. For 640x480 in a 800x600 area: p2 = 0.75, off1 = 0.75, iw = 800 *
                // 0.75 / 0.75 = 800, no clamp, so the rectangle fills the whole area. For 240x320
                // there: p = 0.75, iw = 800 * 0.75 * 0.75 = 450 and the height stays 600.
                if (nw > nh)
                {
                    p2 = (float)(nh) / (float)(nw);
                }
                else if (nw < nh)
                {
                    p = (float)(nw) / (float)(nh);
                }

                float off1, off2;
                if (lx > ly || nw > nh)
                {
                    off1 = (float)(ly) / (float)(lx);
                    iw = (long)(iw * off1);
                    iw = (long)(iw * p / p2);
                    if (iw > lx)
                    {
                        iw = lx;
                        ih = (long)(iw * p2);
                    }

                }
                else
                {
                    off2 = (float)(lx) / (float)(ly);
                    ih = (long)(ih * off2);
                    ih = (long)(ih / p);
                    if (ih > ly)
                    {
                        ih = ly;
                        iw = (long)(ih * p);
                    }
                }

                // The offsets center the picture. Subtracting them from each side, after X and Y
                // were already moved, trims the size by twice the offset.
                int left = (int)((rct.Width - iw)/2);
                int top  = (int)((rct.Height - ih)/2);

                // adjust
                rct.X = rct.X + left;
                rct.Y = rct.Y + top;
                rct.Width = rct.Width - left - rct.X;
                rct.Height = rct.Height - top - rct.Y;

                // return
                return rct;
            }
            catch
            {
                return rct;
            }
        }

        public override void fadeStop()
        {
            // The fade runs on a background thread, so stop() and the COM calls run off the UI
            // thread while the UI stays responsive.
            BackgroundWorker bgWorker = new BackgroundWorker();
            bgWorker.DoWork += new DoWorkEventHandler(fader_DoWork);
            bgWorker.RunWorkerAsync();
        }

        private void fader_DoWork(object sender, DoWorkEventArgs e)
        {
            // fading out the audio
            int nLastVolume = m_nVolumePercent;
            try
            {
                // The volume drops by 20 points every 350 ms, so fading from 100 takes 6 steps,
                // about 2.1 s, before the stop.
                for (int i = m_nVolumePercent; i >= 0; i -= 20)
                {
                    setVolume(i);
                    Thread.Sleep(350);
                }
            }
            catch
            {
            }

            // stop
            try
            {
                myutility.log("directshow->fader_dowork - before stop");
                stop();
            }
            catch
            {
            }

            // again reset original volume
            m_nVolumePercent = nLastVolume;
        }

        public override void setWindowPosition(int X, int Y, int Width, int Height)
        {
            if (m_VideoWindow != null)
            {
                m_VideoWindow.SetWindowPosition(X, Y, Width, Height);
            }
        }
    }
}
