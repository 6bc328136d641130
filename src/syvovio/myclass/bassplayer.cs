/*
 * Plays audio through the BASS library and its add-ons: local files and internet radio streams, a
 * recording input mixed into the output, and a WMA network broadcast of that output. Every source
 * is opened as a decoding stream and added to one mixer stream, and pause, stop and volume act on
 * that mixer. Two stream slots take turns as current, so a new track can fade in while the
 * previous one fades out. Channels still fading are queued and freed later by fillStatusVariables
 * once their volume slide has ended. Each public entry point calls initialize first, which sets up
 * the library only once per process.
 */
using System;
using Un4seen.Bass;
using Un4seen.Bass.AddOn.Fx;
using Un4seen.Bass.AddOn.Mix;
using Un4seen.Bass.AddOn.Wma;
using Un4seen.Bass.AddOn.Flac;
using Un4seen.Bass.AddOn.Ape;
using Un4seen.Bass.AddOn.Mpc;
using Un4seen.Bass.AddOn.Wv;
using Un4seen.Bass.AddOn.Alac;
using Un4seen.Bass.AddOn.Enc;

using Un4seen.Bass.AddOn.Tags;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using System.Collections;
using Un4seen.Bass.Misc;
using Un4seen.Bass.AddOn.Cd;





using System.Xml;
using System.Net;
using System.Threading;
using System.Media;
using WMPLib;
using partydj;
using partydj.myclass;



namespace syvovio.myclass
{
    /// <summary>
    /// Player backend built on BASS that derives from player and fills the base class state flags
    /// (playing, paused, position, duration, volume, equalizer list) from channel queries.
    /// </summary>
    class bassplayer : player
    {

        /// <summary>
        /// Static, so every instance shares it; fillStatusVariables waits up to 2000 ms and
        /// cleanAudioVideo up to 1500 ms, and each skips its whole body when the wait fails.
        /// </summary>
        protected static Mutex m_PlayerMutex = new Mutex(false);
        /// <summary>
        /// Kept in a field so the delegate stays reachable for as long as the native library may
        /// still call it; a delegate held only by a local could be collected while in use.
        /// </summary>
        static STREAMPROC monProc = null;
        /// <summary>
        /// Created once in initialize and passed to BASS_StreamCreateURL in connect.
        /// </summary>
        private DOWNLOADPROC myStreamCreateURL;

        /// <summary>
        /// Replaced on each successful connect; MetaSync and UpdateTagDisplay read from it.
        /// </summary>
        private TAG_INFO _tagInfo = null;
        /// <summary>
        /// Created on the first connect and reused for both the META and the OGG_CHANGE syncs on
        /// each new network stream.
        /// </summary>
        private SYNCPROC mySync;
        /// <summary>
        /// Passed to BASS_PluginFree in cleanAudioVideo.
        /// </summary>
        private int _wmaPlugIn;
        /// <summary>
        /// Created by startBroadcasting and dropped by stopBroadcasting; play reads its Server to
        /// push track titles to listeners.
        /// </summary>
        public BroadCast _broadCast;
        /// <summary>
        /// Recording channel returned by BASS_RecordStart; 0 when recording could not start.
        /// </summary>
        private int _recHandle;
        private int _recStream;
        /// <summary>
        /// Static for the same reason as monProc: the recording callback must stay reachable while
        /// capture runs.
        /// </summary>
        private static RECORDPROC _recProc;

        /// <summary>
        /// Decoding stream that MonitoringStream fills from monBuffer; startRecording adds it to
        /// the mixer so the input is heard and broadcast.
        /// </summary>
        private int monStream;

        /// <summary>
        /// Becomes true only after AutoConnect succeeds; play reads it to choose the fade-in path
        /// and to update broadcast titles.
        /// </summary>
        private bool m_bIsBroadcasting;
        

        
        /// <summary>
        /// Sent as the HTTP user agent for network streams; initialize sets it before BASS_Init.
        /// </summary>
        private string _myUserAgent = "SYVOVIO";
        /// <summary>
        /// Last URL passed to connect; also used to build the TAG_INFO for that stream.
        /// </summary>
        private string _url= string.Empty;

        private Visuals m_Visuals = new Visuals();
        /// <summary>
        /// Shared by all instances; once true, initialize returns at once without touching the
        /// library again.
        /// </summary>
        private static bool m_bInitialized = false;

        /// <summary>
        /// Handles waiting to be released: play adds the slot it left behind and fadeStop adds the
        /// current one; fillStatusVariables frees each once its volume slide is over.
        /// </summary>
        private System.Collections.ArrayList m_arrChannelsToRemove = new System.Collections.ArrayList();

        /// <summary>
        /// Buffer between the capture callback and the monitoring stream; RecordingHandler writes
        /// into it and MonitoringStream reads from it, both with the 44100 Hz stereo format used in
        /// startRecording.
        /// </summary>
        private BASSBuffer monBuffer = new BASSBuffer(2, 44100, 2, 16);

       /// <summary>
       /// -1 means no mixer exists yet; startRecording, startBroadcasting, play and connect each
       /// create it on demand, play and connect with AUTOFREE, the other two with default flags.
       /// </summary>
       public int m_nMixerStream = -1;
        //----------------
        // the usual suspects ;-)

        public DSP_Stacker m_DSPStacker = null;

        public DSP_Mono m_DSPMono = null;
        /// <summary>
        /// Built once, when play first creates the DSP stacker, and added to it as the first stage.
        /// </summary>
        public DSP_Gain m_DSPGain = null;

        /// <summary>
        /// Added to the stacker after the gain stage; the delay and soft saturation below follow in
        /// that order.
        /// </summary>
        public DSP_StereoEnhancer m_DSPStereoEnhancer = null;
        public DSP_IIRDelay m_DSPDelay = null;
        public DSP_SoftSaturation m_DSPSoftSaturation = null;
        public BASS_FX_DSPDAMP m_FXDamp = new BASS_FX_DSPDAMP();


        public BASS_FX_DSPCOMPRESSOR m_FXComp = new BASS_FX_DSPCOMPRESSOR();


        public DSP_StreamCopy m_DSPStreamCopy = null;

        /// <summary>
        /// Wraps one stream handle in a reference type so the two slots can be swapped by reference
        /// while code writes through getNextStream().nHandle.
        /// </summary>
        public class streamholder
        {
            /// <summary>
            /// 0 means the slot holds no open stream.
            /// </summary>
            public int nHandle = 0;
          

        }


        /// <summary>
        /// Two slots take turns: while one fades out the other can already fade in through the
        /// mixer.
        /// </summary>
        private streamholder m_StreamA = new streamholder();
        private streamholder m_StreamB = new streamholder();
        //-------

        private streamholder m_CurrentStream = null;
        //==============================================================
        //==============================================================
        // constructor
        
        public bassplayer()
        {

        }
        //==============================================================
        //==============================================================
        // public functions
        public bool initialize()
        {
            // Once set, later calls return straight away, so the version check, configuration and
            // plugin loading run only on the first success.
            if (m_bInitialized == true)
            {
                return true;
            }
            // check the correct BASS.NET version!     
            if (Utils.HighWord(Bass.BASS_GetVersion()) != Bass.BASSVERSION)
                return false;

            // Set before BASS_Init so that every later network request carries this agent.
            Bass.BASS_SetConfig(BASSConfig.BASS_CONFIG_NET_AGENT, _myUserAgent);


            

            // no pre-buffering of internet streams
            Bass.BASS_SetConfig(BASSConfig.BASS_CONFIG_NET_PREBUF, 0);
           
           
            // here we go => init Bass.NET
            if (!Bass.BASS_Init(-1, 44100, BASSInit.BASS_DEVICE_DEFAULT, Program.m_MainForm.Handle,null))
                return false;

          

            // other plugins ------------------------------------------------------------
            BassWma.LoadMe();
            // Each add-on is loaded after BASS_Init succeeds; cleanAudioVideo releases most of
            // them with FreeMe.
            BassFlac.LoadMe();
            BassApe.LoadMe();
            BassCd.LoadMe();
            BassMpc.LoadMe();
            BassWv.LoadMe();
            BassFx.LoadMe();
            BassAlac.LoadMe();
            BassEnc.LoadMe();
            BassMix.LoadMe();

            // prepare the streaming
            if (Bass.BASS_SetConfig(BASSConfig.BASS_CONFIG_WMA_PREBUF, 0) < 0)
                return false;

            // Stored in a field so the same delegate instance stays alive for every connect.
            myStreamCreateURL = new DOWNLOADPROC(MyDownloadProc);

            // Set only after every step above succeeded; any earlier failure returns false and the
            // next call tries again from the start.
            m_bInitialized = true;

            return true;


        }

        #region recording

        /// <summary>
        /// Capture callback: copies each non-empty block of recorded samples into monBuffer;
        /// returning true keeps the recording running.
        /// </summary>
        private bool RecordingHandler(int handle, IntPtr buffer, int length, int user)
        {
            if (length > 0 && buffer != IntPtr.Zero)
                monBuffer.Write(buffer, length);
            return true;
        }
        /// <summary>
        /// Starts capture and routes it into the mixer: recording device, callback, ring buffer,
        /// decoding stream, then mixer. Returns false at the first step that fails.
        /// </summary>
        public  bool startRecording()
        {
            initialize();

            // A mixer made here uses default flags, unlike the AUTOFREE mixer created in play and
            // connect.
            if (m_nMixerStream == -1)
            {
                m_nMixerStream = BassMix.BASS_Mixer_StreamCreate(44100, 2, BASSStream.BASS_DEFAULT);


                
            }


            // Stops any earlier monitoring and capture and frees the recording device first, so a
            // second call starts from a clean state; on the first call both handles are still 0.
            stopRecording();

            // -1 selects the default recording device.
            if (!Bass.BASS_RecordInit(-1))
                return false;

            // Kept in the static field so the callback stays reachable while capture runs.
            _recProc = new RECORDPROC(RecordingHandler);
            // 44100 Hz stereo matches the format of monBuffer and of the monitoring stream below.
            _recHandle = Bass.BASS_RecordStart(44100, 2, BASSRecord.BASS_DEFAULT, _recProc, 0);
            // 0 means capture did not start; the recording device stays initialised in that case.
            if (_recHandle == 0)
            {
                return false;
            }



            // Assigned to the static monProc so the stream callback stays reachable.
            monProc = new STREAMPROC(MonitoringStream);


            // A decoding stream is not played on its own; the mixer pulls data from it through
            // MonitoringStream, and AUTOFREE lets the library release it when it ends.
            monStream = Bass.BASS_StreamCreate(44100, 2, BASSStream.BASS_STREAM_DECODE | BASSStream.BASS_STREAM_AUTOFREE, monProc, 0);


            Bass.BASS_ChannelPlay(monStream, false);



            // From here on the captured input is mixed with whatever tracks are playing, and so
            // also reaches any broadcast that encodes the mixer.
            BassMix.BASS_Mixer_StreamAddChannel(m_nMixerStream, monStream, BASSStream.BASS_DEFAULT);
            // Passing false keeps the mixer going from its current position when it is already
            // playing.
            if (!Bass.BASS_ChannelPlay(m_nMixerStream, false))
            {
               return false;
            }


            return true;
        }


        /// <summary>
        /// Stops the monitoring stream and the capture channel, then frees the recording device so
        /// a later BASS_RecordInit can succeed.
        /// </summary>
        public void stopRecording()
        {
            // stop it
            Bass.BASS_ChannelStop(monStream);
            Bass.BASS_ChannelStop(_recHandle);

            Bass.BASS_RecordFree();
        }
        #endregion;











        /// <summary>
        /// Stream callback for monStream: hands the request to monBuffer.Read and returns the byte
        /// count it reports; user is the 0 given at stream creation.
        /// </summary>
        private int MonitoringStream(int handle, IntPtr buffer, int length, int user)
        {
            return monBuffer.Read(buffer, length, user);
        }



        // start
        public bool startBroadcasting()
        {
            // Fallback bitrate, also the lowest value accepted below.
            int nBitrate = 64;

            initialize();

            // The encoder reads from the mixer, so a mixer must exist before it is built.
            if (m_nMixerStream == -1)
            {
                m_nMixerStream = BassMix.BASS_Mixer_StreamCreate(44100, 2, BASSStream.BASS_DEFAULT);
            }
 
            // Any text Convert.ToInt32 cannot parse falls back to 64; for example "abc" gives 64
            // and "128" gives 128.
            try
            {
                nBitrate =  System.Convert.ToInt32(main.m_Broadcasting.comboBoxKbps.Text);
            }
            catch
            {
                nBitrate = 64;
            }

            // Values under 64 are raised to 64, so "32" ends up as 64.
            if (nBitrate < 64)
                nBitrate = 64;
            IBaseEncoder _encoder = null;
            IStreamingServer _server = null;


            // The encoder takes its input from the mixer, so listeners hear the same mix as the
            // local output, including any recording input.
            EncoderWMA wma = new EncoderWMA(m_nMixerStream);

            wma.InputFile = null; // STDIN
            wma.OutputFile = null; // STDOUT

            // Bitrate as parsed and clamped above, e.g. 128 when the combo box reads "128".
            wma.WMA_Bitrate = nBitrate;

            _encoder = wma;




            // WMAcast serves the encoded stream itself; author comes from settings and publisher
            // from the broadcasting form.
            WMAcast _wma = new WMAcast(_encoder); 
           _wma.StreamAuthor = settings.m_strRadioStationPublisher;
           _wma.StreamPublisher = main.m_Broadcasting.textBoxPublisher.Text;
               // The remaining descriptive fields are fixed text and do not change per track.
               _wma.StreamCopyright = "This is a personal use radio";
               _wma.StreamDescription = "Enjoy the personal radio show";
               _wma.StreamGenre = "5 star music";
               _wma.StreamRating = "Eclectic";
               _wma.StreamUrl = "www.radio.example";
               // The client limit is the program-wide connection count cast to int.
               _wma.NetworkClients = (int) Program.m_lNumberOfConnections;
               // Convert.ToInt32 throws FormatException on non-numeric port text; this line is
               // outside the try blocks of this method.
               _wma.NetworkPort = System.Convert.ToInt32(main.m_Broadcasting.textBoxPort.Text);
            _server = _wma;

            // Starts with the station name; play replaces it with each track's display text while
            // broadcasting.
            _server.SongTitle = settings.m_strRadioStationName;




            // Any running broadcast is disconnected and dropped before the new one is built, so
            // only one BroadCast exists at a time.
            if (_broadCast != null && _broadCast.IsConnected)
            {
                _broadCast.Disconnect();
            }
            _broadCast = null;
            GC.Collect();

            try
            {
                // init and connect to the server
                _broadCast = new BroadCast(_server);
                // The broadcast reconnects by itself when its connection drops, using the timeout
                // set on the next line.
                _broadCast.AutoReconnect = true;
                _broadCast.ReconnectTimeout = 1;

                // On failure m_bIsBroadcasting keeps its previous value.
                if (!_broadCast.AutoConnect())
                    return false;

                try
                {
                    // Reports the broadcast state and port under this program's UID; any exception
                    // here is ignored so the broadcast keeps running.
                    Program.m_MainForm.m_pc.setIsBroadcasting(Program.m_UID.ToString(),true);
                    Program.m_MainForm.m_pc.setRadioStationPort(Program.m_UID.ToString(), settings.m_strRadioStationPort);
                }
                catch
                {

                }

            }
            catch (Exception)
            {

                // Any exception from building or connecting the broadcast ends with false and
                // leaves m_bIsBroadcasting unchanged.
                return false;
            }

            // Set only on the success path; play reads it.
            m_bIsBroadcasting = true;
            return true;
        }

        private void _broadCast_Notification(object sender, BroadCastEventArgs e)
        {

        }



        /// <summary>
        /// Reflects the last start or stop call, not a live connection check.
        /// </summary>
        public bool isBroadcasting()
        {
            return m_bIsBroadcasting;
        }


        // stop
        public void stopBroadcasting()
        {
            // Without a broadcast only the flag below is cleared.
            if (_broadCast != null)
            {
                _broadCast.Disconnect();
                _broadCast = null;
                GC.Collect();

                try
                {
                    Program.m_MainForm.m_pc.setIsBroadcasting(Program.m_UID.ToString(), false);
                }
                catch
                {

                }
            }

            // Cleared whether or not a broadcast existed.
            m_bIsBroadcasting = false;
          
        }

        /// <summary>
        /// Opens the file only to measure its length in seconds and frees the stream at once;
        /// strQuality is not touched. Returns false for extensions not listed and for files the
        /// library cannot open.
        /// </summary>
        public bool getInfo(string strPath,ref double lDuration,ref string strQuality,ref bool bIsVideo)
        {
            initialize();

            try
            {
                // Set before anything can throw, so callers always see false here.
                bIsVideo = false;

                FileInfo fileinfo = new FileInfo(strPath);
                // check file extension
                int nStream = 0;
                // The match is case-sensitive: ".MP3" falls to the default case and the method
                // returns false.
                switch (fileinfo.Extension)
                {
                    case ".flac":
                        // Float samples and AUTOFREE as in play, but without DECODE, since the
                        // stream is never added to the mixer.
                        nStream = BassFlac.BASS_FLAC_StreamCreateFile(strPath, 0, 0, BASSStream.BASS_SAMPLE_FLOAT | BASSStream.BASS_STREAM_AUTOFREE);
                        break;
                    case ".ape":
                        nStream = BassApe.BASS_APE_StreamCreateFile(strPath, 0, 0, BASSStream.BASS_SAMPLE_FLOAT | BASSStream.BASS_STREAM_AUTOFREE);
                        break;
                    case ".cda":
                        nStream = BassCd.BASS_CD_StreamCreateFile(strPath, BASSStream.BASS_SAMPLE_FLOAT | BASSStream.BASS_STREAM_AUTOFREE);
                        break;
                    case ".mpc":
                        nStream = BassMpc.BASS_MPC_StreamCreateFile(strPath, 0, 0, BASSStream.BASS_SAMPLE_FLOAT | BASSStream.BASS_STREAM_AUTOFREE);
                        break;
                    case ".wma":
                        nStream = BassWma.BASS_WMA_StreamCreateFile(strPath, 0, 0, BASSStream.BASS_SAMPLE_FLOAT | BASSStream.BASS_STREAM_AUTOFREE);
                        break;
                    case ".wv":
                        nStream = BassWv.BASS_WV_StreamCreateFile(strPath, 0, 0, BASSStream.BASS_SAMPLE_FLOAT | BASSStream.BASS_STREAM_AUTOFREE);
                        break;
                  
                    case ".mp3":
                        nStream = Bass.BASS_StreamCreateFile(strPath, 0, 0, BASSStream.BASS_SAMPLE_FLOAT | BASSStream.BASS_STREAM_AUTOFREE);
                        break;
                    default:
                        return false;


                }


                // 0 means the file could not be opened. Otherwise the length in bytes is converted
                // to seconds; for a 44100 Hz stereo float stream (352800 bytes per second) a
                // length of 10584000 bytes gives 30 seconds.
                if (nStream == 0)
                    return false;

                // file info
                lDuration =
                         Bass.BASS_ChannelBytes2Seconds(nStream,
                             Bass.BASS_ChannelGetLength(nStream));

                // Stopped and freed straight away; only the duration was needed.
                Bass.BASS_ChannelStop(nStream);
               


                Bass.BASS_StreamFree(nStream);
                
               
            }
            catch (Exception e)
            {
                string ss = e.Message;
                return false;

                
            }
            // Reached only after the stream opened and its duration was read.
            return true;


        }
        

       
      
        //====================================================

        public override void fillStatusVariables()
        {
            // Refreshes the base class flags and times and, on the way, frees queued channels; if
            // the mutex cannot be taken within 2000 ms nothing is updated.
            bool bLocked = false;
            try
            {
                // The second argument exits the synchronisation context before waiting.
                bLocked = m_PlayerMutex.WaitOne(2000, true);
                if (bLocked)
                {
                    // Walks the queue backwards so RemoveAt does not shift entries that are still
                    // to be visited.
                    int nArraySize = m_arrChannelsToRemove.Count;
                    for (int nInc = nArraySize - 1; nInc >= 0; nInc--)
                    {
                        // Entries are boxed ints, converted back before use.
                        int nChannelToFree = Convert.ToInt32(m_arrChannelsToRemove[nInc]);

                        // stop the channel when fade out is done
                        if ((Bass.BASS_ChannelIsSliding(nChannelToFree) & BASSSlide.BASS_SLIDE_VOL) == 0)
                        {
                            // Once a channel is no longer sliding its volume, it is positioned
                            // from its length, stopped, taken off the mixer and freed; channels
                            // still fading stay queued for a later pass.
                            Bass.BASS_ChannelSetPosition(nChannelToFree, Bass.BASS_ChannelSeconds2Bytes(nChannelToFree, (float)Bass.BASS_ChannelGetLength(nChannelToFree)));
                            Bass.BASS_ChannelStop(nChannelToFree);
                            BassMix.BASS_Mixer_ChannelRemove(nChannelToFree);
                            Bass.BASS_StreamFree(nChannelToFree);

                            // Only released channels leave the queue.
                            m_arrChannelsToRemove.RemoveAt(nInc);
                        }
                    }

                    // State of the track in the current slot.
                    BASSActive bassChannelIsActive = (BASSActive)Bass.BASS_ChannelIsActive(getCurrentStream().nHandle);
                    // State of the mixer that all tracks play through.
                    BASSActive mixerChannelIsActive = (BASSActive)Bass.BASS_ChannelIsActive(m_nMixerStream);

                    

                    // A stopped, stalled or paused mixer replaces the track's own state, since
                    // nothing reaches the output then; for example a playing track under a paused
                    // mixer gives playing true and paused true.
                    switch (mixerChannelIsActive)
                    {
                        case BASSActive.BASS_ACTIVE_STOPPED:
                        case BASSActive.BASS_ACTIVE_STALLED:
                        
                        case BASSActive.BASS_ACTIVE_PAUSED:
                            {
                                bassChannelIsActive = mixerChannelIsActive;
                                break;
                            }
                    }
                      

                    // Playing maps to playing and not paused.
                    if (bassChannelIsActive == BASSActive.BASS_ACTIVE_PLAYING)
                    {
                        m_bPlaying = true;
                        m_bPaused = false;
                    }
                    // Paused still counts as playing, with the paused flag set.
                    if (bassChannelIsActive == BASSActive.BASS_ACTIVE_PAUSED)
                    {
                        m_bPlaying = true;
                        m_bPaused = true;
                    }

                    // Stopped and stalled both clear both flags; any other state leaves them as
                    // they were.
                    if (bassChannelIsActive == BASSActive.BASS_ACTIVE_STOPPED || bassChannelIsActive == BASSActive.BASS_ACTIVE_STALLED)
                    {
                        m_bPlaying = false;
                        m_bPaused = false;
                    }

                    // Radio streams have no fixed length: the duration is fixed at 3600 seconds
                    // and the position at 0.
                    if (m_LastPlayedMedia != null && m_LastPlayedMedia.m_bIsRadioStation == true)
                    {
                        m_lDuration = 3600;
                        m_lPosition = 0;
                        return;
                    }

                    // Cue-sheet tracks share a file with other tracks: the position is measured
                    // from the track's start. With a start of 120 s and the channel at 150 s the
                    // position is 30 s; at or past the track duration the channel is stopped.
                    if (m_LastPlayedMedia != null && m_LastPlayedMedia.m_strCuePath != "")
                    {
                        m_lPosition = Bass.BASS_ChannelBytes2Seconds(getCurrentStream().nHandle, Bass.BASS_ChannelGetPosition(getCurrentStream().nHandle)) - m_LastPlayedMedia.m_lStartPosition;
                        m_lDuration = m_LastPlayedMedia.m_lDuration;

                        // Stops the track at its cue end so it does not run into the next track in
                        // the same file.
                        if (m_lPosition >= m_lDuration)
                        {
                            Bass.BASS_ChannelStop(getCurrentStream().nHandle);
                            m_bPlaying = false;

                            
                        }
                        

                        return;
                    }
                    // Plain files take length and position straight from the channel.
                    m_lDuration = Bass.BASS_ChannelBytes2Seconds(getCurrentStream().nHandle, Bass.BASS_ChannelGetLength(getCurrentStream().nHandle));
                    m_lPosition = Bass.BASS_ChannelBytes2Seconds(getCurrentStream().nHandle, Bass.BASS_ChannelGetPosition(getCurrentStream().nHandle));

                }
            }
            catch
            {
            }
            finally
            {
                // Released only when the wait above succeeded.
                if (bLocked)
                {
                    m_PlayerMutex.ReleaseMutex();
                }
            }
        }


        public override void updateVisuals()
        {
        }

        /// <summary>
        /// Stream tags joined with "&lt;br&gt;"; rebuilt by connect and MetaSync and returned by
        /// getStatusInfo.
        /// </summary>
        private string m_strStatusInfo = "";

        //==============================================================
        // play
        
        public override bool play(media m)
        {
            // Plays a media item: fades or stops the current track, opens the new file into the
            // other slot, swaps slots, fades it in, applies equalizer and DSPs, and adds it to the
            // mixer. Any exception returns false.
            try
            {
                if (initialize() == false)
                {
                    return false;
                }
               
                // Radio stations take their own path, which also records the media as last played.
                if (m.m_bIsRadioStation)
                {
                    return playRadioStation(m);
                }


                // Set before the file opens, so fillStatusVariables uses this item's cue data even
                // if opening fails below.
                m_LastPlayedMedia = m;


                // A mixer made here has AUTOFREE.
                if (m_nMixerStream == -1)
                {
                    m_nMixerStream = BassMix.BASS_Mixer_StreamCreate(44100, 2, BASSStream.BASS_STREAM_AUTOFREE);
                }


                // A handle of 0 means nothing has been opened into the current slot yet, so there
                // is nothing to fade or stop.
                if (getCurrentStream().nHandle != 0)
                {
                    if (settings.m_bUseCrossfade)
                    {
                        // start fading of current stream
                        if (isPlaying())
                        {
                            // Fades the old track over 1000 ms per crossfade second, e.g. 4000 ms
                            // for 4 seconds; fillStatusVariables frees it once the slide ends.
                            Bass.BASS_ChannelSlideAttributes(getCurrentStream().nHandle, -1, -2, -101, settings.m_nCrossFadeSeconds * 1000);
                        }
                    }
                    else
                    {
                        // Without crossfade the old track stops at once.
                        Bass.BASS_ChannelStop(getCurrentStream().nHandle);
                    }
                }

                // open file - as floating-poing for 32bit-float-processing + all effects!

                System.IO.FileInfo fileinfo = new System.IO.FileInfo(m.m_strPath);
                // check file extension
                switch (fileinfo.Extension)
                {
                    // The new file opens into the slot that is not current, as a float decoding
                    // stream so the mixer can pull it; extensions not listed go to the core
                    // library's generic opener.
                    case ".flac":
                        getNextStream().nHandle = BassFlac.BASS_FLAC_StreamCreateFile(m.m_strPath, 0, 0, BASSStream.BASS_SAMPLE_FLOAT | BASSStream.BASS_STREAM_DECODE | BASSStream.BASS_STREAM_AUTOFREE) ;
                        break;
                    case ".ape":
                        getNextStream().nHandle = BassApe.BASS_APE_StreamCreateFile(m.m_strPath, 0, 0, BASSStream.BASS_SAMPLE_FLOAT | BASSStream.BASS_STREAM_DECODE | BASSStream.BASS_STREAM_AUTOFREE);
                        break;
                    case ".cda":
                        getNextStream().nHandle = BassCd.BASS_CD_StreamCreateFile(m.m_strPath, BASSStream.BASS_SAMPLE_FLOAT | BASSStream.BASS_STREAM_DECODE | BASSStream.BASS_STREAM_AUTOFREE); 
                        break;
                    case ".mpc":
                        getNextStream().nHandle = BassMpc.BASS_MPC_StreamCreateFile(m.m_strPath, 0, 0, BASSStream.BASS_SAMPLE_FLOAT | BASSStream.BASS_STREAM_DECODE | BASSStream.BASS_STREAM_AUTOFREE);
                        break;
                    case ".wma":
                        getNextStream().nHandle = BassWma.BASS_WMA_StreamCreateFile(m.m_strPath, 0, 0, BASSStream.BASS_SAMPLE_FLOAT | BASSStream.BASS_STREAM_DECODE | BASSStream.BASS_STREAM_AUTOFREE);
                        break;
                    case ".wv":
                        getNextStream().nHandle = BassWv.BASS_WV_StreamCreateFile(m.m_strPath, 0, 0, BASSStream.BASS_SAMPLE_FLOAT | BASSStream.BASS_STREAM_DECODE | BASSStream.BASS_STREAM_AUTOFREE);
                        break;
                    default:
                        getNextStream().nHandle = Bass.BASS_StreamCreateFile(m.m_strPath, 0, 0, BASSStream.BASS_SAMPLE_FLOAT | BASSStream.BASS_STREAM_DECODE | BASSStream.BASS_STREAM_AUTOFREE);
                        break;
                }
               

                // On failure the previous track has already been faded or stopped at this point.
                if (getNextStream().nHandle == 0)
                    return false;


                // After the swap the new stream is current and getLastStream returns the one just
                // left.
                switchStreams();



               
                // The fade-in takes 200 ms per crossfade second, e.g. 800 ms for 4 seconds, much
                // shorter than the fade-out of the old track.
                if (settings.m_bUseCrossfade)
                {
                    if (m_bIsBroadcasting == true)
                    {
                        Bass.BASS_ChannelSlideAttributes(getCurrentStream().nHandle, -1, 100, -101, settings.m_nCrossFadeSeconds * 200);
                    }
                    else
                    {
                        // The new track starts silent and then slides up.
                        Bass.BASS_ChannelSetAttributes(getCurrentStream().nHandle, -1, 0, -101);
                        // The new track is not sliding yet, so setVolume passes its check and sets
                        // the mixer to the stored volume.
                        setVolume(m_nVolumePercent);
                        Bass.BASS_ChannelSlideAttributes(getCurrentStream().nHandle, -1, 100, -101, settings.m_nCrossFadeSeconds * 200);
                                               
                    }
                }
                else
                {
                    // Without crossfade the track plays at full channel volume in both branches;
                    // the listening level is set on the mixer.
                    if (m_bIsBroadcasting == true)
                    {
                        Bass.BASS_ChannelSetAttributes(getCurrentStream().nHandle, 0, 100, -101);
                    }
                    else
                    {
                        Bass.BASS_ChannelSetAttributes(getCurrentStream().nHandle, 0, 100, -101);
                    }
                }


                // Sets up the peak equalizer on the new stream first, because setEqualizer reads
                // each band's parameters back before changing them.
                initializeEqualizer();

                // Reapplies the stored gains, so the equalizer carries over from track to track.
                setEqualizer(m_arrEq);

                // The stacker sits on the mixer, so it is built only once and serves every later
                // track; it is made with 5 slots.
                if (m_DSPStacker == null)
                {
                    // prepare the DSP-stacker
                    int n = 5;
                    m_DSPStacker = new DSP_Stacker(m_nMixerStream, n);

                    m_DSPGain = new DSP_Gain();
                    m_DSPStacker.Add(m_DSPGain);
                    // The DSP panel handlers are called right after each effect is created so its
                    // current control settings reach the new object.
                    syvovio.mycontrol.statusbar.m_dsp.buttonSetGain_Click(this, EventArgs.Empty);
                    syvovio.mycontrol.statusbar.m_dsp.trackBarGain_ValueChanged(this, EventArgs.Empty);



                    m_DSPStereoEnhancer = new DSP_StereoEnhancer();
                    m_DSPStacker.Add(m_DSPStereoEnhancer);

                    syvovio.mycontrol.statusbar.m_dsp.checkBoxStereoEnhancer_CheckedChanged(this, EventArgs.Empty);
                    syvovio.mycontrol.statusbar.m_dsp.trackBarStereoEnhancerWetDry_ValueChanged(this, EventArgs.Empty);
                    syvovio.mycontrol.statusbar.m_dsp.trackBarStereoEnhancerWide_ValueChanged(this, EventArgs.Empty);

                    m_DSPDelay = new DSP_IIRDelay(2.0f);
                    m_DSPStacker.Add(m_DSPDelay);

                    syvovio.mycontrol.statusbar.m_dsp.checkBoxIIRDelay_CheckedChanged(this, EventArgs.Empty);
                    syvovio.mycontrol.statusbar.m_dsp.trackBarIIRDelay_ValueChanged(this, EventArgs.Empty);
                    syvovio.mycontrol.statusbar.m_dsp.trackBarIIRDelayWetDry_ValueChanged(this, EventArgs.Empty);
                    syvovio.mycontrol.statusbar.m_dsp.trackBarIIRDelayFeedbackWet_ValueChanged(this, EventArgs.Empty);
                    syvovio.mycontrol.statusbar.m_dsp.trackBarIIRDelayFeedbackDry_ValueChanged(this, EventArgs.Empty);
                    

                    m_DSPSoftSaturation = new DSP_SoftSaturation();
                    m_DSPStacker.Add(m_DSPSoftSaturation);
                    syvovio.mycontrol.statusbar.m_dsp.checkBoxSoftSat_CheckedChanged(this, EventArgs.Empty);
                    syvovio.mycontrol.statusbar.m_dsp.trackBarSoftSat_ValueChanged(this, EventArgs.Empty);
                    syvovio.mycontrol.statusbar.m_dsp.trackBarSoftSatDepth_ValueChanged(this, EventArgs.Empty);

                    // The damp and compressor settings are reapplied from the panel as well,
                    // though no new object is created for them here.
                    syvovio.mycontrol.statusbar.m_dsp.checkBoxDAmp_CheckedChanged(this, EventArgs.Empty);


                    syvovio.mycontrol.statusbar.m_dsp.checkBoxCompressor_CheckedChanged(this, EventArgs.Empty);
                    syvovio.mycontrol.statusbar.m_dsp.trackBarCompressor_ValueChanged(this, EventArgs.Empty);
                }
                // Captured before the stream is added, for the title update below.
                bool bIsBroadcasting = m_bIsBroadcasting;
                // Seeks to the item's start position, e.g. 120 s for a cue track starting there; 0
                // starts at the beginning.
                Bass.BASS_ChannelSetPosition(getCurrentStream().nHandle, Bass.BASS_ChannelSeconds2Bytes(getCurrentStream().nHandle, (float)m.m_lStartPosition));
                // AUTOFREE here lets the library free the source once it has ended in the mixer.
                BassMix.BASS_Mixer_StreamAddChannel(m_nMixerStream, getCurrentStream().nHandle, BASSStream.BASS_STREAM_AUTOFREE);
                
                // The slot left behind is queued for release; on the very first play it is slot B
                // with handle 0.
                m_arrChannelsToRemove.Add(getLastStream().nHandle);
                // When isPlaying() reports false the mixer restarts from the beginning; while it
                // plays it keeps going so the two tracks overlap.
                if (!Bass.BASS_ChannelPlay(m_nMixerStream, !isPlaying()))
                {
                    return false;
                }
                // Refreshes flags, duration and position for the new track.
                fillStatusVariables();



                if (bIsBroadcasting)
                {
                    // startBroadcasting only creates WMAcast servers, so the cast gives the server
                    // built there.
                    WMAcast wma = _broadCast.Server as WMAcast;
                    wma.StreamAuthor = m.m_strArtist;
                    wma.StreamDescription =  m.m_strTitle;
                    wma.SongTitle =  m.m_strDisplay;
                    _broadCast.UpdateTitle(m.m_strDisplay);
                    _broadCast.Server.UpdateTitle(m.m_strDisplay);
                    _broadCast.Server.SongTitle = m.m_strDisplay;
                }




            }
            catch(Exception ee)
            {
                string ssx = ee.Message;
                return false;
                
            }

            return true;
        }
        //==============================================================
        //==============================================================
        // events
        private void m_UpdateTimer_Tick(object sender, EventArgs e)
        {
            updateVisuals();
        }
        //==============================================================
        //==============================================================
        // private functions

        private bool playRadioStation(media m)
        {
            // Resolves a station URL to stream links and tries each with connect until one opens.
            m_LastPlayedMedia = m;

            string strUrl = m.m_strPath;

            // Candidate stream URLs; stays empty when the URL is no playlist.
            System.Collections.ArrayList arrLinks = new System.Collections.ArrayList();

            // Any URL containing ".pls", case aside, is fetched as a PLS playlist.
            if (strUrl.ToLower().IndexOf(".pls") >= 0)
            {

                // its a playlist
                WebClient wc = new WebClient();
                // Downloads synchronously on the calling thread.
                string strFile = wc.DownloadString(strUrl);

                string[] strLines = strFile.Split('\n');

                // Uses the first line for which getValue returns text for this key.
                string strKeyvalue = "";
                foreach (string strKey in strLines)
                {
                    strKeyvalue = myutility.getValue(strKey, "numberofentries=");
                    if (strKeyvalue != "")
                    {
                        break;
                    }
                }

                if (strKeyvalue != "")
                {


                    // Throws when the value is not a number; play catches that and returns false.
                    int nNumberOfMaxEntries = Convert.ToInt32(strKeyvalue);



                    // Looks up "File1=" to "FileN=", taking the first matching line for each; with
                    // 2 entries it looks for "File1=" and "File2=". Keys with no match add
                    // nothing.
                    for (int nInc = 1; nInc <= nNumberOfMaxEntries; nInc++)
                    {

                        string strSearchForKey = "File" + nInc + "=";
                        foreach (string strKey in strLines)
                        {
                            string strLink = myutility.getValue(strKey, strSearchForKey);
                            if (strLink != "")
                            {
                                arrLinks.Add(strLink);
                                break;
                            }
                        }


                    }
                }

                wc.Dispose();



            }

            // Checked independently of the PLS test, so links from both kinds would be gathered.
            if (strUrl.ToLower().IndexOf(".asx") >= 0)
            {

                // its a playlist
                WebClient wc = new WebClient();
                string strFile = wc.DownloadString(strUrl);

                XmlDocument xmlDoc = new XmlDocument();
                // No resolver, so loading does not fetch external resources.
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(strFile);
                // XPath names are case-sensitive: only a lowercase root "asx" and "entry" children
                // match, and Title, Author and ref must have exactly this casing.
                XmlNode xmlNode = xmlDoc.SelectSingleNode("asx");

                XmlNodeList xmlNodeList = xmlNode.SelectNodes("entry");
                foreach (XmlNode xmlNodeMedia in xmlNodeList)
                {
                    // Title and Author are optional in an entry.
                    if (xmlNodeMedia.SelectSingleNode("Title") != null)
                        m.m_strTitle = xmlNodeMedia.SelectSingleNode("Title").InnerText;
                    if (xmlNodeMedia.SelectSingleNode("Author") != null)
                        m.m_strArtist = xmlNodeMedia.SelectSingleNode("Author").InnerText;

                    // Each entry must have a ref with an href; Title and Author of later entries
                    // overwrite earlier ones on the media.
                    arrLinks.Add(xmlNodeMedia.SelectSingleNode("ref").Attributes["href"].Value);
                }

                wc.Dispose();
            }


            // No playlist links, so the URL is tried directly as a stream.
            if (arrLinks.Count == 0)
            {
                arrLinks.Add(strUrl);
            }




            // Links are tried in order; the first that connects wins.
            foreach (string strLink in arrLinks)
            {
                if (connect(strLink) == true)
                {

                    // connect to shoutcast


                    m.m_Medias.m_PlaylistControl.invalidateListView();
                    // Scrolls the playlist to the station only when the option is on.
                    if (main.m_Options.ShowNextToPlayAutomatically)
                    {
                        m_LastPlayedMedia.m_Medias.m_PlaylistControl.ensureVisible(m_LastPlayedMedia);
                    }
                    fillStatusVariables();

                    return true;
                }
            }


            // Every link failed to connect.
            return false;
        }


        //==============================================================
        // fading & volume stuff
        public override void fadeStop()
        {
            // Fades over 300 ms per crossfade second, e.g. 1200 ms for 4 seconds, and queues the
            // channel so fillStatusVariables frees it after the fade.
            Bass.BASS_ChannelSlideAttributes(getCurrentStream().nHandle, -1, -2, -101, settings.m_nCrossFadeSeconds * 300);
            m_arrChannelsToRemove.Add(getCurrentStream().nHandle);
        }
        //--------------------------------------------------
        public override bool upVolume()
        {
            // Steps up and clamps at 100, e.g. 95 plus 10 gives 100.
            int nVolume = m_nVolumePercent + m_nVolumeStepPercent;
            if (nVolume > 100)
            {
                nVolume = 100;
            }

            

            // setVolume refuses while the current track's volume is sliding; the stored volume
            // then stays unchanged.
            if (!setVolume(nVolume))
            {
                return false;
            }
            m_nVolumePercent = nVolume;


            return true;
        }
        //--------------------------------------------------
        public override bool downVolume()
        {
            // Steps down and clamps at 0, e.g. 5 minus 10 gives 0.
            int nVolume = m_nVolumePercent - m_nVolumeStepPercent;
            if (nVolume < 0)
            {
                nVolume = 0;
            }

            

            if (!setVolume(nVolume))
            {
                return false;
            }
            m_nVolumePercent = nVolume;


            return true;
        }
        //--------------------------------------------------
        public override void stop()
        {
            // Cleared at once, before any fade ends.
            m_bPlaying = false;



            // With crossfade the current track fades out and is freed later; otherwise the whole
            // mixer stops at once, including any recording input.
            if (settings.m_bUseCrossfade)
            {
                fadeStop();
            }
            else
            {
                Bass.BASS_ChannelStop(m_nMixerStream);
            }
        }
        //--------------------------------------------------
        public override bool setVolume(int nPercent)
        {
            // While the current track is fading, volume changes are refused so they do not fight
            // with the slide.
            if ((Bass.BASS_ChannelIsSliding(getCurrentStream().nHandle) & BASSSlide.BASS_SLIDE_VOL) != 0)
            {
                return false;
            }

            m_nVolumePercent = nPercent;

            // Volume applies to the mixer, so it covers every source mixed in; this method does
            // not clamp, upVolume and downVolume keep it in 0 to 100.
            Bass.BASS_ChannelSetAttributes(m_nMixerStream, -1, nPercent, -101);
            return true;
        }
        
        //--------------------------------------------------
        public override void setPosition(double lPosition)
        {
      
            // For cue tracks the requested position is relative to the track start: start 120 s
            // plus 30 s seeks to 150 s in the file.
            if (m_LastPlayedMedia != null && m_LastPlayedMedia.m_strCuePath != "")
            {
                lPosition = m_LastPlayedMedia.m_lStartPosition + lPosition;
            }



            // Seconds are converted to a byte offset of the current channel before seeking.
            Bass.BASS_ChannelSetPosition(getCurrentStream().nHandle, Bass.BASS_ChannelSeconds2Bytes(getCurrentStream().nHandle, (float)lPosition));
        }

        //--------------------------------------------------
        public override void cleanAudioVideo()
        {



            // Shuts the library down and unloads the add-ons; if the mutex is not taken within
            // 1500 ms nothing is torn down and base.cleanAudioVideo is not called.
            bool bLocked = false;
            try
            {
                bLocked = m_PlayerMutex.WaitOne(1500, true);
                if (bLocked)
                {
                    Bass.BASS_PluginFree(_wmaPlugIn);



                    Bass.BASS_Stop();
                    Bass.BASS_Free();

                    Bass.BASS_StreamFree(getCurrentStream().nHandle);
                        Bass.BASS_StreamFree(m_nMixerStream);

                    BassWma.FreeMe();
                    BassFlac.FreeMe();
                    BassApe.FreeMe();
                    BassCd.FreeMe();
                    BassMpc.FreeMe();
                    BassWv.FreeMe();
                    BassFx.FreeMe();
                    BassAlac.FreeMe();

                    // Base cleanup runs only after the library teardown above.
                    base.cleanAudioVideo();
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
        /// Opens a network stream into the next slot, waits for buffering, collects tags, puts the
        /// stream on the mixer and plays it. An empty URL returns true without doing anything.
        /// </summary>
        private bool connect(string strUrl)
        {
            _url = strUrl;
            bool bIsWmaStream = false;

            if (_url != String.Empty)
            {
                // The current track and mixer stop before the new stream opens, so radio switches
                // without a crossfade.
                Bass.BASS_ChannelStop(getCurrentStream().nHandle);
                Bass.BASS_ChannelStop(m_nMixerStream);


                // try bass first
             getNextStream().nHandle = Bass.BASS_StreamCreateURL(_url, 0,
                     BASSStream.BASS_STREAM_STATUS | BASSStream.BASS_STREAM_DECODE |
                     BASSStream.BASS_STREAM_AUTOFREE,
                     myStreamCreateURL, 0);
                // now try wma
                if (getNextStream().nHandle == 0)
                {

                    // try WMA
                    getNextStream().nHandle = BassWma.BASS_WMA_StreamCreateFile(_url, 0, 0, BASSStream.BASS_STREAM_STATUS | BASSStream.BASS_STREAM_DECODE | BASSStream.BASS_STREAM_AUTOFREE);
                    // The WMA add-on is tried only after the core library fails to open the URL;
                    // if that fails too, false is returned with playback already stopped.
                    if (getNextStream().nHandle != 0)
                    {
                        bIsWmaStream = true;
                    }
                    else
                    {
                        return false;
                    }
                }

                // The new stream becomes current; the old slot is dealt with further down.
                switchStreams();




                // get tag
                try
                {
                    // Failures are ignored, and _tagInfo then keeps its earlier value.
                    _tagInfo = new TAG_INFO(_url);

                }
                catch
                {

                }

                // Busy-waits until more than 75% of the download buffer is ahead of the play
                // position: with a length of 100000, 80000 downloaded and position 0 the progress
                // is 80 and the loop ends. -1 from the library also ends it.
                if (bIsWmaStream == false)
                {
                    while (true)
                    {
                        int fileLen = Bass.BASS_StreamGetFilePosition(getCurrentStream().nHandle, BASSStreamFilePosition.BASS_FILEPOS_END);
                        if (fileLen == -1) break; // stream crashed
                        int progress = (Bass.BASS_StreamGetFilePosition(getCurrentStream().nHandle, BASSStreamFilePosition.BASS_FILEPOS_DOWNLOAD) -
                            Bass.BASS_StreamGetFilePosition(getCurrentStream().nHandle, BASSStreamFilePosition.BASS_FILEPOS_CURRENT)) * 100 / fileLen;
                        if (progress > 75) break;
                        Thread.Sleep(0);
                    }
                }
                else
                {
                    // WMA streams report their buffer through WMA_BUFFER; the loop ends above 75
                    // or on -1.
                    while (true)
                    {
                        int fileLen = Bass.BASS_StreamGetFilePosition(getCurrentStream().nHandle, BASSStreamFilePosition.BASS_FILEPOS_WMA_BUFFER);
                        if (fileLen == -1 || fileLen > 75) break;
                        Thread.Sleep(0);
                    }
                }

                // shoutcast info
                string[] data = Bass.BASS_ChannelGetTagsICY(getCurrentStream().nHandle);
                // Status text is rebuilt: ICY tags first, HTTP headers when there are none, each
                // joined with "<br>".
                m_strStatusInfo = "";
                if (data == null) // check for WMA meta tags
                    data = Bass.BASS_ChannelGetTagsHTTP(getCurrentStream().nHandle);
                if (data != null)
                {
                    foreach (var tag in data)
                    {

                        if (m_strStatusInfo != "")
                        {
                            m_strStatusInfo += "<br>";
                        }

                        m_strStatusInfo += tag;

                    }
                }

                // META tags are appended; only when there are none are OGG comments used instead.
                data = Bass.BASS_ChannelGetTagsMETA(getCurrentStream().nHandle);
                if (data != null)
                {
                    foreach (var tag in data)
                    {
                        if (m_strStatusInfo != "")
                        {
                            m_strStatusInfo += "<br>";
                        }

                        m_strStatusInfo += tag;
                    }
                }
                else
                {
                    data = Bass.BASS_ChannelGetTagsOGG(getCurrentStream().nHandle);
                    if (data != null)
                    {
                        foreach (var tag in data)
                        {
                            if (m_strStatusInfo != "")
                            {
                                m_strStatusInfo += "<br>";
                            }

                            m_strStatusInfo += tag;
                        }
                    }


                }



                //==========
                // short details
                if (Un4seen.Bass.AddOn.Tags.BassTags.BASS_TAG_GetFromURL(getCurrentStream().nHandle, _tagInfo))
                {
                    // The tag library filled _tagInfo; its album, artist and title are copied onto
                    // the media.
                    UpdateTagDisplay();
                }


                // A mixer made here has AUTOFREE, as in play.
                if (m_nMixerStream == -1)
                {
                    m_nMixerStream = BassMix.BASS_Mixer_StreamCreate(44100, 2, BASSStream.BASS_STREAM_AUTOFREE);
                }
                // Unlike play, the stream is added without AUTOFREE.
                BassMix.BASS_Mixer_StreamAddChannel(m_nMixerStream, getCurrentStream().nHandle, BASSStream.BASS_DEFAULT);



                // The previous slot is stopped and taken off the mixer right away rather than
                // queued, since radio does not crossfade.
                Bass.BASS_ChannelStop(getLastStream().nHandle);
                BassMix.BASS_Mixer_ChannelRemove(getLastStream().nHandle);

                // set sync for stream titles, on the network stream (new at each connect), since
                // the mixer receives no meta data
                if (mySync == null)
                {
                    // Created once and kept in a field so it stays reachable for every sync set
                    // below.
                    mySync = new SYNCPROC(MetaSync);
                }
                // Both syncs go to MetaSync, which refreshes tags and status text when the
                // stream's metadata changes.
                Bass.BASS_ChannelSetSync(getCurrentStream().nHandle, BASSSync.BASS_SYNC_META, 0, mySync, 0); // Shoutcast
                Bass.BASS_ChannelSetSync(getCurrentStream().nHandle, BASSSync.BASS_SYNC_OGG_CHANGE, 0, mySync, 0); // Icecast/OGG

                // play it!
                if (!Bass.BASS_ChannelPlay(m_nMixerStream, false))
                {
                    return false;
                }
                

                // Reapplies the stored volume to the mixer; refused only if the new stream is
                // sliding its volume.
                setVolume(m_nVolumePercent);
                // Set directly, as radio playback does not go through play.
                m_bPlaying = true;
            }

            
            return true;
        }


        /// <summary>
        /// Download callback registered for URL streams in connect.
        /// </summary>
        private void MyDownloadProc(IntPtr buffer, int length, int user)
        {
            if (buffer != IntPtr.Zero && length == 0)
            {
                // we reached the end of the file
                String txt = Marshal.PtrToStringAnsi(buffer);
            }
        }
        //--------------------------------------------------
        private void MetaSync(int handle, int channel, int data, int user)
        {
            // Sync callback for stream title changes: passes a non-zero data pointer as ANSI text
            // to UpdateStatusDisplay, updates _tagInfo from it, and rebuilds the status text as
            // connect does.
            string newmeta;
            if (data != 0)
            { 
                // got Ogg comment
                newmeta = Marshal.PtrToStringAnsi(new IntPtr(data));
                UpdateStatusDisplay(newmeta);
            }
            // A true result means tags changed, so they are copied to the current media.
            if (_tagInfo.UpdateFromMETA((IntPtr)data, false))
            {
                UpdateTagDisplay();

            }

            // Same order as connect: ICY tags, HTTP headers when there are none.
            string[] arrTags = Bass.BASS_ChannelGetTagsICY(getCurrentStream().nHandle);
            m_strStatusInfo = "";
            if (arrTags == null) // check for WMA meta tags
                arrTags = Bass.BASS_ChannelGetTagsHTTP(getCurrentStream().nHandle);
            if (arrTags != null)
            {
                foreach (var tag in arrTags)
                {

                    if (m_strStatusInfo != "")
                    {
                        m_strStatusInfo += "<br>";
                    }

                    m_strStatusInfo += tag;

                }
            }

            arrTags = Bass.BASS_ChannelGetTagsMETA(getCurrentStream().nHandle);
            if (arrTags != null)
            {
                foreach (var tag in arrTags)
                {
                    if (m_strStatusInfo != "")
                    {
                        m_strStatusInfo += "<br>";
                    }

                    m_strStatusInfo += tag;
                }
                // When META tags exist the OGG comments are skipped, matching the else branch in
                // connect.
                return;
            }
            arrTags = Bass.BASS_ChannelGetTagsOGG(getCurrentStream().nHandle);
            if (arrTags != null)
            {
                foreach (var tag in arrTags)
                {
                    if (m_strStatusInfo != "")
                    {
                        m_strStatusInfo += "<br>";
                    }

                    m_strStatusInfo += tag;
                }
            }

        }
        //--------------------------------------------------

       public override string getStatusInfo()
        {
            // Empty until a network stream has been connected.
            return m_strStatusInfo;

        }
        //--------------------------------------------------
        private void UpdateTagDisplay()
        {
           // Exceptions while copying the tags are ignored.
           try
            {
                if (m_LastPlayedMedia != null)
                {
                    m_LastPlayedMedia.m_strAlbum = _tagInfo.album;
                    m_LastPlayedMedia.m_strArtist = _tagInfo.artist;
                    m_LastPlayedMedia.m_strTitle = _tagInfo.title;
                }
            }
            catch
            {
            }
        }

        private void UpdateStatusDisplay(string txt)
        {
        }




        private void UpdateMessageDisplay(string txt)
        {
        }

        //==============================================================
        //==============================================================
        public streamholder getCurrentStream()
        {
            // Before the first swap slot A counts as current, so the first stream opened into A is
            // found here.
            if (m_CurrentStream == null)
            {
                return m_StreamA;
            }
            return m_CurrentStream;
        }

        //------------------------------------------------------------------------------------------------------
        private void switchStreams()
        {
            // switch over the streams to be able to overlap (fade in/out)
            if (m_CurrentStream == null)
            {
                // First swap: the first stream is always opened into slot A.
                m_CurrentStream = m_StreamA;
                return;
            }
            // Later swaps alternate A, B, A, B.
            if (m_CurrentStream == m_StreamA)
            {
                m_CurrentStream = m_StreamB;
                return;
            }
            m_CurrentStream = m_StreamA;
            return;
         
        }
        //------------------------------------------------------------------------------------------------------
        private streamholder getNextStream()
        {
            // Mirrors switchStreams: the slot returned here becomes current after the next swap,
            // so a handle written here is found by getCurrentStream afterwards.
            if (m_CurrentStream == null)
            {
                return m_StreamA;
            }

            if (m_CurrentStream == m_StreamA)
            {
                return m_StreamB;
            }
            return m_StreamA;
        }

        /// <summary>
        /// Toggles the mixer between paused and playing, then lets base.pause update its own state.
        /// </summary>
        public override void pause()
        {
            if (this.isPaused())
            {
                // Passing false resumes from where the mixer paused.
                Bass.BASS_ChannelPlay(m_nMixerStream, false);
            }
            else
            {
                Bass.BASS_ChannelPause(m_nMixerStream);
            }
            base.pause();
        }



        

        /// <summary>
        /// Before the first swap this returns slot A, the same as getNextStream; after it, the slot
        /// that is not current.
        /// </summary>
        private streamholder getLastStream()
        {
            if (m_CurrentStream == m_StreamA)
                return m_StreamB;
            return m_StreamA;
        }
        //------------------------------------------------------------------------------------------------------
        // setEqualizer
      
public void initializeEqualizer()
    {
        
        // Installs the peak equalizer DSP on the current stream and sets up 11 bands at 0 gain,
        // centred from 35 Hz to 20000 Hz.
        int freq = 0;
        int pan = 0;
        int volume= 0;
        bool bResult = false;
        BASS_FX_DSPPEAKEQ _peakEQParams = new BASS_FX_DSPPEAKEQ();

        // Reads the stream's sample rate into freq, used below as the equalizer's lFreq.
        bResult = Bass.BASS_ChannelGetAttributes(getCurrentStream().nHandle, ref freq, ref volume, ref pan);
        bResult &= BassFx.BASS_FX_DSP_Set(getCurrentStream().nHandle, BASSFXDsp.BASS_FX_DSP_PEAKEQ, 0);



        // Sets the DSP and parameters 11 times before the per-band setup below.
        for (int i = 0; i < 11; i++)
        {
            bResult &= BassFx.BASS_FX_DSP_Set(getCurrentStream().nHandle, BASSFXDsp.BASS_FX_DSP_PEAKEQ, 0);
            bResult &= BassFx.BASS_FX_DSP_SetParameters(getCurrentStream().nHandle, _peakEQParams);
        }
        
        

        // set parameters
        _peakEQParams.lFreq = freq; // frequency
        // All bands start at 0 gain; setEqualizer applies the real values next.
        _peakEQParams.fGain = 0; // this is gain (the boost)
        _peakEQParams.lBand = 0;
        _peakEQParams.fCenter = 35; // central frequency, 35Hz

        bResult &= BassFx.BASS_FX_DSP_SetParameters(getCurrentStream().nHandle, _peakEQParams);

        _peakEQParams.lBand = 1;
        _peakEQParams.fCenter = 60; // central frequency, 60Hz
        bResult &= BassFx.BASS_FX_DSP_SetParameters(getCurrentStream().nHandle, _peakEQParams);

        _peakEQParams.lBand = 2;
        _peakEQParams.fCenter = 170; // central frequency, 170Hz
        bResult &= BassFx.BASS_FX_DSP_SetParameters(getCurrentStream().nHandle, _peakEQParams);

        _peakEQParams.lBand = 3;
        _peakEQParams.fCenter = 310; // central frequency, 310Hz
        bResult &= BassFx.BASS_FX_DSP_SetParameters(getCurrentStream().nHandle, _peakEQParams);

        _peakEQParams.lBand = 4;
        _peakEQParams.fCenter = 600; // central frequency, 600Hz
        bResult &= BassFx.BASS_FX_DSP_SetParameters(getCurrentStream().nHandle, _peakEQParams);

        _peakEQParams.lBand = 5;
        _peakEQParams.fCenter = 1000; // central frequency, 1000Hz
        bResult &= BassFx.BASS_FX_DSP_SetParameters(getCurrentStream().nHandle, _peakEQParams);

        _peakEQParams.lBand = 6;
        _peakEQParams.fCenter = 3000; // central frequency, 3000Hz
        bResult &= BassFx.BASS_FX_DSP_SetParameters(getCurrentStream().nHandle, _peakEQParams);

        _peakEQParams.lBand = 7;
        _peakEQParams.fCenter = 6000; // central frequency, 6000Hz
        bResult &= BassFx.BASS_FX_DSP_SetParameters(getCurrentStream().nHandle, _peakEQParams);

        _peakEQParams.lBand = 8;
        _peakEQParams.fCenter = 12000; // central frequency, 12000Hz
        bResult &= BassFx.BASS_FX_DSP_SetParameters(getCurrentStream().nHandle, _peakEQParams);

        _peakEQParams.lBand = 9;
        _peakEQParams.fCenter = 16000; // central frequency, 16000Hz
        bResult &= BassFx.BASS_FX_DSP_SetParameters(getCurrentStream().nHandle, _peakEQParams);

        _peakEQParams.lBand = 10;
        _peakEQParams.fCenter = 20000; // central frequency, 20000Hz
        bResult &= BassFx.BASS_FX_DSP_SetParameters(getCurrentStream().nHandle, _peakEQParams);
    }

    /// <summary>
    /// Stores the gains and applies them: for each of bands 0 to 10 it reads the band's parameters,
    /// sets bandwidth 1, a centre from 60 Hz to 20000 Hz, and the gain from the list.
    /// </summary>
    public override void setEqualizer(System.Collections.ArrayList arrEqValues)
    {
        // Kept so play can reapply the gains to each new track and getEqualizerValues can return
        // them.
        m_arrEq = arrEqValues;

        bool bResult = true;
        BASS_FX_DSPPEAKEQ _peakEQParams = new BASS_FX_DSPPEAKEQ();
        float fGain = 0;

        int nBandInc = 0;
        for (nBandInc = 0; nBandInc < 11; nBandInc++)
        {

            // The band index must be set before reading, so GetParameters fetches that band.
            _peakEQParams.lBand = nBandInc;
            _peakEQParams.fBandwidth = 1;

            bResult &= BassFx.BASS_FX_DSP_GetParameters(getCurrentStream().nHandle, _peakEQParams);

            switch (nBandInc)
            {
                case 0:
                    _peakEQParams.fCenter = 60; // central frequency, 60Hz
                    // Needs at least 11 boxed ints: a shorter list or another type throws. For
                    // example, a value of 3 at index 0 gives a gain of 3 on the band centred at 60
                    // Hz.
                    fGain = (int)arrEqValues[0]; // 60Hz
                    break;
                case 1:
                    _peakEQParams.fCenter = 170; // central frequency, 170Hz
                    fGain = (int)arrEqValues[1]; // 170Hz
                    break;
                case 2:
                    _peakEQParams.fCenter = 310; // central frequency, 310Hz
                    fGain = (int)arrEqValues[2]; // 310Hz
                    break;
                case 3:
                    _peakEQParams.fCenter = 600; // central frequency, 600Hz
                    fGain = (int)arrEqValues[3]; // 600Hz
                    break;
                case 4:
                    _peakEQParams.fCenter = 1000; // central frequency, 1000Hz
                    fGain = (int)arrEqValues[4]; // 1000Hz
                    break;
                case 5:
                    _peakEQParams.fCenter = 3000; // central frequency, 3000Hz
                    fGain = (int)arrEqValues[5]; // 3000Hz
                    break;
                case 6:
                    _peakEQParams.fCenter = 6000; // central frequency, 6000Hz
                    fGain = (int)arrEqValues[6]; // 6000Hz
                    break;
                case 7:
                    _peakEQParams.fCenter = 12000; // central frequency, 12000Hz
                    fGain = (int)arrEqValues[7]; // 12000Hz
                    break;
                case 8:
                    _peakEQParams.fCenter = 14000; // central frequency, 14000Hz
                    fGain = (int)arrEqValues[8]; // 14000Hz
                    break;
                case 9:
                    _peakEQParams.fCenter = 16000; // central frequency, 16000Hz
                    fGain = (int)arrEqValues[9]; // 16000Hz
                    break;
                case 10:
                    _peakEQParams.fCenter = 20000; // central frequency, 20000Hz
                    fGain = (int)arrEqValues[10]; // 20000Hz
                    break;
            }

        
            // The gain chosen in the switch is written together with the new centre.
            _peakEQParams.fGain = fGain;
            bResult &= BassFx.BASS_FX_DSP_SetParameters(getCurrentStream().nHandle, _peakEQParams);

        }
    }

    /// <summary>
    /// Returns the same list object passed to setEqualizer, not a copy.
    /// </summary>
    public override System.Collections.ArrayList getEqualizerValues()
    {
        return m_arrEq;
    }

        public delegate void UpdateMessageDelegate(string txt);
        public delegate void UpdateStatusDelegate(string txt);
        public delegate void UpdateTagDelegate();

}

}
