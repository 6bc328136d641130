// Stand-in for the BASS.NET add-ons (Un4seen.Bass.AddOn.*: Wma, Flac, Ape, Mpc, Wv, Alac, Enc,
// Fx, Mix, Tags). A plain stand-in: the format add-ons hand on to the stand-in's stream code,
// the mixer plays its sources on the stand-in's clock, the effects keep their parameters per
// handle.
using System;
using System.Collections.Generic;
using Un4seen.Bass;

namespace Un4seen.Bass.AddOn.Wma
{
    public static class BassWma
    {
        public static bool LoadMe()
        {
            return true;
        }

        public static bool FreeMe()
        {
            return true;
        }

        public static int BASS_WMA_StreamCreateFile(string file, long offset, long length, BASSStream flags)
        {
            return Bass.createFile(file, flags);
        }
    }
}

namespace Un4seen.Bass.AddOn.Flac
{
    public static class BassFlac
    {
        public static bool LoadMe()
        {
            return true;
        }

        public static bool FreeMe()
        {
            return true;
        }

        public static int BASS_FLAC_StreamCreateFile(string file, long offset, long length, BASSStream flags)
        {
            return Bass.createFile(file, flags);
        }
    }
}

namespace Un4seen.Bass.AddOn.Ape
{
    public static class BassApe
    {
        public static bool LoadMe()
        {
            return true;
        }

        public static bool FreeMe()
        {
            return true;
        }

        public static int BASS_APE_StreamCreateFile(string file, long offset, long length, BASSStream flags)
        {
            return Bass.createFile(file, flags);
        }
    }
}

namespace Un4seen.Bass.AddOn.Mpc
{
    public static class BassMpc
    {
        public static bool LoadMe()
        {
            return true;
        }

        public static bool FreeMe()
        {
            return true;
        }

        public static int BASS_MPC_StreamCreateFile(string file, long offset, long length, BASSStream flags)
        {
            return Bass.createFile(file, flags);
        }
    }
}

namespace Un4seen.Bass.AddOn.Wv
{
    public static class BassWv
    {
        public static bool LoadMe()
        {
            return true;
        }

        public static bool FreeMe()
        {
            return true;
        }

        public static int BASS_WV_StreamCreateFile(string file, long offset, long length, BASSStream flags)
        {
            return Bass.createFile(file, flags);
        }
    }
}

namespace Un4seen.Bass.AddOn.Alac
{
    public static class BassAlac
    {
        public static bool LoadMe()
        {
            return true;
        }

        public static bool FreeMe()
        {
            return true;
        }
    }
}

namespace Un4seen.Bass.AddOn.Enc
{
    public static class BassEnc
    {
        public static bool LoadMe()
        {
            return true;
        }

        public static bool FreeMe()
        {
            return true;
        }
    }
}

namespace Un4seen.Bass.AddOn.Mix
{
    /// <summary>
    /// Mixer streams: a mixer is a channel that plays; its sources are decoding channels whose
    /// clock runs while the mixer plays.
    /// </summary>
    public static class BassMix
    {
        public static bool LoadMe()
        {
            return true;
        }

        public static bool FreeMe()
        {
            return true;
        }

        public static int BASS_Mixer_StreamCreate(int freq, int chans, BASSStream flags)
        {
            lock (Bass.m_Lock)
            {
                if (!Bass.m_bInit)
                {
                    Bass.error(BASSErrorCode.BASS_ERROR_INIT);
                    return 0;
                }
                channel ch = new channel();
                ch.m_nFreq = freq;
                ch.m_nChans = chans;
                ch.m_bMixer = true;
                return Bass.add(ch, flags).m_nHandle;
            }
        }

        public static bool BASS_Mixer_StreamAddChannel(int handle, int channel, BASSStream flags)
        {
            lock (Bass.m_Lock)
            {
                channel mixer = Bass.tick(handle);
                if (mixer == null || !mixer.m_bMixer)
                    return Bass.error(BASSErrorCode.BASS_ERROR_HANDLE);
                channel source = Bass.tick(channel);
                if (source == null)
                    return false;
                if (!source.m_bDecode)
                    return Bass.error(BASSErrorCode.BASS_ERROR_DECODE);
                if (source.m_Mixer != null)
                    return Bass.error(BASSErrorCode.BASS_ERROR_ALREADY);
                source.m_Mixer = mixer;
                return true;
            }
        }

        public static bool BASS_Mixer_ChannelRemove(int handle)
        {
            lock (Bass.m_Lock)
            {
                channel source = Bass.tick(handle);
                if (source == null)
                    return false;
                if (source.m_Mixer == null)
                    return Bass.error(BASSErrorCode.BASS_ERROR_NOTAVAIL);
                source.m_Mixer = null;
                return true;
            }
        }
    }
}

namespace Un4seen.Bass.AddOn.Fx
{
    /// <summary>
    /// The built-in effects of BASS_FX.
    /// </summary>
    public enum BASSFXDsp
    {
        BASS_FX_DSP_DAMP = 6,
        BASS_FX_DSP_COMPRESSOR = 8,
        BASS_FX_DSP_PEAKEQ = 11
    }

    /// <summary>
    /// One band of the peak equalizer.
    /// </summary>
    public class BASS_FX_DSPPEAKEQ
    {
        public int lBand;
        public float fBandwidth;
        public float fQ;
        public float fCenter;
        public float fGain;
        public int lFreq;
    }

    /// <summary>
    /// Dynamic amplification parameters.
    /// </summary>
    public class BASS_FX_DSPDAMP
    {
        public float fTarget;
        public float fQuiet;
        public float fRate;
        public float fGain;
        public float fDelay;
    }

    /// <summary>
    /// Compressor parameters.
    /// </summary>
    public class BASS_FX_DSPCOMPRESSOR
    {
        public float fThreshold;
        public float fAttacktime;
        public float fReleasetime;
    }

    /// <summary>
    /// Effects set on a channel keep their parameters per handle, so the getters return what
    /// the setters set.
    /// </summary>
    public static class BassFx
    {
        private static Dictionary<int, List<BASSFXDsp>> m_Set = new Dictionary<int, List<BASSFXDsp>>();
        private static Dictionary<int, Dictionary<int, BASS_FX_DSPPEAKEQ>> m_PeakEQ = new Dictionary<int, Dictionary<int, BASS_FX_DSPPEAKEQ>>();
        private static Dictionary<int, BASS_FX_DSPDAMP> m_Damp = new Dictionary<int, BASS_FX_DSPDAMP>();
        private static Dictionary<int, BASS_FX_DSPCOMPRESSOR> m_Compressor = new Dictionary<int, BASS_FX_DSPCOMPRESSOR>();

        public static bool LoadMe()
        {
            return true;
        }

        public static bool FreeMe()
        {
            return true;
        }

        /// <summary>
        /// True when the handle is a channel of the stand-in and has the effect set.
        /// </summary>
        private static bool isSet(int handle, BASSFXDsp dsp)
        {
            lock (Bass.m_Lock)
            {
                if (Bass.tick(handle) == null)
                {
                    m_Set.Remove(handle);
                    m_PeakEQ.Remove(handle);
                    m_Damp.Remove(handle);
                    m_Compressor.Remove(handle);
                    return false;
                }
                List<BASSFXDsp> arr;
                if (!m_Set.TryGetValue(handle, out arr) || !arr.Contains(dsp))
                    return Bass.error(BASSErrorCode.BASS_ERROR_HANDLE);
                return true;
            }
        }

        public static bool BASS_FX_DSP_Set(int handle, BASSFXDsp dsp, int priority)
        {
            lock (Bass.m_Lock)
            {
                if (Bass.tick(handle) == null)
                    return false;
                List<BASSFXDsp> arr;
                if (!m_Set.TryGetValue(handle, out arr))
                {
                    arr = new List<BASSFXDsp>();
                    m_Set[handle] = arr;
                }
                if (!arr.Contains(dsp))
                    arr.Add(dsp);
                return true;
            }
        }

        public static bool BASS_FX_DSP_Remove(int handle, BASSFXDsp dsp)
        {
            lock (Bass.m_Lock)
            {
                if (!isSet(handle, dsp))
                    return false;
                m_Set[handle].Remove(dsp);
                return true;
            }
        }

        public static bool BASS_FX_DSP_SetParameters(int handle, BASS_FX_DSPPEAKEQ par)
        {
            lock (Bass.m_Lock)
            {
                if (!isSet(handle, BASSFXDsp.BASS_FX_DSP_PEAKEQ))
                    return false;
                Dictionary<int, BASS_FX_DSPPEAKEQ> bands;
                if (!m_PeakEQ.TryGetValue(handle, out bands))
                {
                    bands = new Dictionary<int, BASS_FX_DSPPEAKEQ>();
                    m_PeakEQ[handle] = bands;
                }
                BASS_FX_DSPPEAKEQ copy = new BASS_FX_DSPPEAKEQ();
                copy.lBand = par.lBand;
                copy.fBandwidth = par.fBandwidth;
                copy.fQ = par.fQ;
                copy.fCenter = par.fCenter;
                copy.fGain = par.fGain;
                copy.lFreq = par.lFreq;
                bands[par.lBand] = copy;
                return true;
            }
        }

        /// <summary>
        /// Fills par with the band par.lBand as last set.
        /// </summary>
        public static bool BASS_FX_DSP_GetParameters(int handle, BASS_FX_DSPPEAKEQ par)
        {
            lock (Bass.m_Lock)
            {
                if (!isSet(handle, BASSFXDsp.BASS_FX_DSP_PEAKEQ))
                    return false;
                Dictionary<int, BASS_FX_DSPPEAKEQ> bands;
                BASS_FX_DSPPEAKEQ band;
                if (!m_PeakEQ.TryGetValue(handle, out bands) || !bands.TryGetValue(par.lBand, out band))
                    return Bass.error(BASSErrorCode.BASS_ERROR_NOTAVAIL);
                par.fBandwidth = band.fBandwidth;
                par.fQ = band.fQ;
                par.fCenter = band.fCenter;
                par.fGain = band.fGain;
                par.lFreq = band.lFreq;
                return true;
            }
        }

        public static bool BASS_FX_DSP_SetParameters(int handle, BASS_FX_DSPDAMP par)
        {
            lock (Bass.m_Lock)
            {
                if (!isSet(handle, BASSFXDsp.BASS_FX_DSP_DAMP))
                    return false;
                BASS_FX_DSPDAMP copy = new BASS_FX_DSPDAMP();
                copy.fTarget = par.fTarget;
                copy.fQuiet = par.fQuiet;
                copy.fRate = par.fRate;
                copy.fGain = par.fGain;
                copy.fDelay = par.fDelay;
                m_Damp[handle] = copy;
                return true;
            }
        }

        public static bool BASS_FX_DSP_GetParameters(int handle, BASS_FX_DSPDAMP par)
        {
            lock (Bass.m_Lock)
            {
                BASS_FX_DSPDAMP v;
                if (!isSet(handle, BASSFXDsp.BASS_FX_DSP_DAMP) || !m_Damp.TryGetValue(handle, out v))
                    return false;
                par.fTarget = v.fTarget;
                par.fQuiet = v.fQuiet;
                par.fRate = v.fRate;
                par.fGain = v.fGain;
                par.fDelay = v.fDelay;
                return true;
            }
        }

        public static bool BASS_FX_DSP_SetParameters(int handle, BASS_FX_DSPCOMPRESSOR par)
        {
            lock (Bass.m_Lock)
            {
                if (!isSet(handle, BASSFXDsp.BASS_FX_DSP_COMPRESSOR))
                    return false;
                BASS_FX_DSPCOMPRESSOR copy = new BASS_FX_DSPCOMPRESSOR();
                copy.fThreshold = par.fThreshold;
                copy.fAttacktime = par.fAttacktime;
                copy.fReleasetime = par.fReleasetime;
                m_Compressor[handle] = copy;
                return true;
            }
        }

        public static bool BASS_FX_DSP_GetParameters(int handle, BASS_FX_DSPCOMPRESSOR par)
        {
            lock (Bass.m_Lock)
            {
                BASS_FX_DSPCOMPRESSOR v;
                if (!isSet(handle, BASSFXDsp.BASS_FX_DSP_COMPRESSOR) || !m_Compressor.TryGetValue(handle, out v))
                    return false;
                par.fThreshold = v.fThreshold;
                par.fAttacktime = v.fAttacktime;
                par.fReleasetime = v.fReleasetime;
                return true;
            }
        }
    }
}

namespace Un4seen.Bass.AddOn.Tags
{
    /// <summary>
    /// The tags of a media.
    /// </summary>
    public class TAG_INFO
    {
        public string filename = string.Empty;
        public string title = string.Empty;
        public string artist = string.Empty;
        public string album = string.Empty;
        public string year = string.Empty;
        public string comment = string.Empty;
        public string genre = string.Empty;
        public string track = string.Empty;

        public TAG_INFO()
        {
        }

        public TAG_INFO(string FileName)
        {
            filename = FileName;
            title = FileName;
        }

        /// <summary>
        /// Reads a Shoutcast meta text ("StreamTitle='Artist - Title';...") into the tags.
        /// </summary>
        public bool UpdateFromMETA(IntPtr data, bool utf8)
        {
            if (data == IntPtr.Zero)
                return false;
            string strMeta = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(data);
            int nStart = strMeta.IndexOf("StreamTitle='");
            if (nStart < 0)
                return false;
            nStart += "StreamTitle='".Length;
            int nEnd = strMeta.IndexOf("';", nStart);
            string strTitle = nEnd < 0 ? strMeta.Substring(nStart) : strMeta.Substring(nStart, nEnd - nStart);
            int nDash = strTitle.IndexOf(" - ");
            if (nDash > 0)
            {
                artist = strTitle.Substring(0, nDash);
                title = strTitle.Substring(nDash + 3);
            }
            else
            {
                title = strTitle;
            }
            return true;
        }
    }

    public static class BassTags
    {
        /// <summary>
        /// Fills tags from an internet stream's ICY/HTTP headers (icy-name, icy-genre, ...).
        /// </summary>
        public static bool BASS_TAG_GetFromURL(int stream, TAG_INFO tags)
        {
            if (tags == null)
                return false;
            string[] arrTags = Bass.BASS_ChannelGetTagsICY(stream);
            if (arrTags == null)
                arrTags = Bass.BASS_ChannelGetTagsHTTP(stream);
            if (arrTags == null)
                return false;
            bool bFound = false;
            foreach (string strTag in arrTags)
            {
                int n = strTag.IndexOf(':');
                if (n < 0)
                    continue;
                string strKey = strTag.Substring(0, n).Trim().ToLower();
                string strValue = strTag.Substring(n + 1).Trim();
                switch (strKey)
                {
                    case "icy-name":
                        tags.album = strValue;
                        bFound = true;
                        break;
                    case "icy-genre":
                        tags.genre = strValue;
                        bFound = true;
                        break;
                    case "icy-url":
                        tags.comment = strValue;
                        bFound = true;
                        break;
                }
            }
            return bFound;
        }
    }
}
