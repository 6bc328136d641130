// Stand-in for BASS.NET's CD add-on (Un4seen.Bass.AddOn.Cd), the CD drive. A plain stand-in:
// the folder named by the environment variable PARTYDJ_CD_FOLDER is the disc in drive 0, its
// WAV files (in name order) are the tracks; the disc id follows the CDDB rule from the track
// lengths, a track's decode stream gives the track's PCM.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Un4seen.Bass;

namespace Un4seen.Bass.AddOn.Cd
{
    public enum BASSCDDoor
    {
        BASS_CD_DOOR_CLOSE = 0,
        BASS_CD_DOOR_OPEN = 1,
        BASS_CD_DOOR_LOCK = 2,
        BASS_CD_DOOR_UNLOCK = 3
    }

    public enum BASSCDId
    {
        BASS_CDID_UPC = 1,
        BASS_CDID_CDDB = 2,
        BASS_CDID_CDDB2 = 3
    }

    /// <summary>
    /// What a drive can do.
    /// </summary>
    public class BASS_CD_INFO
    {
        public string vendor = string.Empty;
        public string product = string.Empty;
        public string rev = string.Empty;
        public int maxspeed;
        public int cache;
        public bool canopen;
        public bool canlock;
        public bool cdtext;
    }

    public static class BassCd
    {
        /// <summary>
        /// Names the folder that stands for the disc in drive 0.
        /// </summary>
        public const string FOLDER_VARIABLE = "PARTYDJ_CD_FOLDER";

        /// <summary>Bytes of one CD frame (1/75 s of 44.1 kHz 16-bit stereo).</summary>
        private const int FRAME_BYTES = 2352;

        /// <summary>Reading speed of the stand-in drive in KB/s (1x is 176.4 KB/s).</summary>
        private const int MAX_SPEED = 7056;

        private static bool m_bDoorOpen;

        public static bool LoadMe()
        {
            return true;
        }

        public static bool FreeMe()
        {
            return true;
        }

        //==============================================================
        // the disc

        private static string getFolder()
        {
            return Environment.GetEnvironmentVariable(FOLDER_VARIABLE);
        }

        /// <summary>
        /// The track files on the disc in drive, in order; null (with an error code) when there
        /// is no such drive or no disc.
        /// </summary>
        private static string[] getTracks(int drive)
        {
            if (drive != 0 || string.IsNullOrEmpty(getFolder()))
            {
                Bass.error(BASSErrorCode.BASS_ERROR_HANDLE);
                return null;
            }
            if (m_bDoorOpen || !Directory.Exists(getFolder()))
            {
                Bass.error(BASSErrorCode.BASS_ERROR_NOCD);
                return null;
            }
            List<string> arr = new List<string>();
            foreach (string strFile in Directory.GetFiles(getFolder()))
            {
                if (strFile.EndsWith(".wav", StringComparison.OrdinalIgnoreCase))
                    arr.Add(strFile);
            }
            arr.Sort(StringComparer.Ordinal);
            if (arr.Count == 0)
            {
                Bass.error(BASSErrorCode.BASS_ERROR_NOCD);
                return null;
            }
            Bass.error(BASSErrorCode.BASS_OK);
            return arr.ToArray();
        }

        /// <summary>
        /// Opens a track's file as a 16-bit stream (null when the track isn't there).
        /// </summary>
        private static channel openTrack(int drive, int track)
        {
            string[] arrTracks = getTracks(drive);
            if (arrTracks == null)
                return null;
            if (track < 0 || track >= arrTracks.Length)
            {
                Bass.error(BASSErrorCode.BASS_ERROR_CDTRACK);
                return null;
            }
            channel ch = new channel();
            if (!Bass.readWave(arrTracks[track], ch, BASSStream.BASS_DEFAULT))
            {
                Bass.error(BASSErrorCode.BASS_ERROR_FILEFORM);
                return null;
            }
            return ch;
        }

        /// <summary>
        /// Length of each track in CD frames (a started frame counts).
        /// </summary>
        private static long[] getTrackFrames(int drive)
        {
            string[] arrTracks = getTracks(drive);
            if (arrTracks == null)
                return null;
            long[] arr = new long[arrTracks.Length];
            for (int i = 0; i < arrTracks.Length; i++)
            {
                int nLength = BASS_CD_GetTrackLength(drive, i);
                arr[i] = nLength < 0 ? 0 : (nLength + FRAME_BYTES - 1) / FRAME_BYTES;
            }
            return arr;
        }

        private static int digitSum(long n)
        {
            int nSum = 0;
            while (n > 0)
            {
                nSum += (int)(n % 10);
                n /= 10;
            }
            return nSum;
        }

        //==============================================================
        // drives

        /// <summary>
        /// One drive when the folder variable is set, else none.
        /// </summary>
        public static int BASS_CD_GetDriveCount()
        {
            return string.IsNullOrEmpty(getFolder()) ? 0 : 1;
        }

        /// <summary>
        /// The letter of the folder's drive on Windows, else the first CD letter, D.
        /// </summary>
        public static char BASS_CD_GetDriveLetterChar(int drive)
        {
            if (drive != 0 || string.IsNullOrEmpty(getFolder()))
                return ' ';
            string strRoot = Path.GetPathRoot(Path.GetFullPath(getFolder()));
            if (strRoot.Length >= 2 && strRoot[1] == ':')
                return char.ToUpper(strRoot[0]);
            return 'D';
        }

        public static string BASS_CD_GetDriveDescription(int drive)
        {
            if (drive != 0 || string.IsNullOrEmpty(getFolder()))
                return null;
            return "Folder drive " + getFolder();
        }

        public static bool BASS_CD_GetInfo(int drive, BASS_CD_INFO info)
        {
            if (drive != 0 || string.IsNullOrEmpty(getFolder()) || info == null)
                return Bass.error(BASSErrorCode.BASS_ERROR_HANDLE);
            info.vendor = "Folder";
            info.product = getFolder();
            info.rev = "1";
            info.maxspeed = MAX_SPEED;
            info.cache = 0;
            info.canopen = true;
            info.canlock = false;
            info.cdtext = false;
            return true;
        }

        /// <summary>
        /// The read speed as a multiple of 1x (176.4 KB/s), -1 for a drive that isn't there.
        /// </summary>
        public static float BASS_CD_GetSpeedFactor(int drive)
        {
            if (drive != 0 || string.IsNullOrEmpty(getFolder()))
            {
                Bass.error(BASSErrorCode.BASS_ERROR_HANDLE);
                return -1;
            }
            return (float)Math.Round(MAX_SPEED / 176.4);
        }

        public static bool BASS_CD_IsReady(int drive)
        {
            return getTracks(drive) != null;
        }

        public static bool BASS_CD_DoorIsOpen(int drive)
        {
            return drive == 0 && !string.IsNullOrEmpty(getFolder()) && m_bDoorOpen;
        }

        public static bool BASS_CD_Door(int drive, BASSCDDoor action)
        {
            if (drive != 0 || string.IsNullOrEmpty(getFolder()))
                return Bass.error(BASSErrorCode.BASS_ERROR_HANDLE);
            if (action == BASSCDDoor.BASS_CD_DOOR_OPEN)
                m_bDoorOpen = true;
            else if (action == BASSCDDoor.BASS_CD_DOOR_CLOSE)
                m_bDoorOpen = false;
            return true;
        }

        public static bool BASS_CD_Release(int drive)
        {
            if (drive != 0 || string.IsNullOrEmpty(getFolder()))
                return Bass.error(BASSErrorCode.BASS_ERROR_HANDLE);
            return true;
        }

        //==============================================================
        // tracks

        public static int BASS_CD_GetTracks(int drive)
        {
            string[] arr = getTracks(drive);
            return arr == null ? -1 : arr.Length;
        }

        /// <summary>
        /// The track's length in bytes of 16-bit PCM, -1 on error.
        /// </summary>
        public static int BASS_CD_GetTrackLength(int drive, int track)
        {
            channel ch = openTrack(drive, track);
            if (ch == null)
                return -1;
            return (int)ch.m_lLength;
        }

        public static float BASS_CD_GetTrackLengthSeconds(int drive, int track)
        {
            channel ch = openTrack(drive, track);
            if (ch == null)
                return -1;
            return (float)((double)ch.m_lLength / ch.bytesPerSecond());
        }

        /// <summary>
        /// For BASS_CDID_CDDB the CDDB query string of the disc: the 8-hex-digit disc id, the
        /// track count, each track's start frame and the disc length in seconds. The id is
        /// (digit sums of the start seconds mod 255) &lt;&lt; 24 | length in seconds &lt;&lt; 8 |
        /// track count, with the 150-frame lead-in before the first track.
        /// </summary>
        public static string BASS_CD_GetID(int drive, BASSCDId id)
        {
            long[] arrFrames = getTrackFrames(drive);
            if (arrFrames == null)
                return null;
            if (id != BASSCDId.BASS_CDID_CDDB)
            {
                Bass.error(BASSErrorCode.BASS_ERROR_NOTAVAIL);
                return null;
            }
            long[] arrStart = new long[arrFrames.Length];
            long lFrame = 150;
            int nSum = 0;
            for (int i = 0; i < arrFrames.Length; i++)
            {
                arrStart[i] = lFrame;
                nSum += digitSum(lFrame / 75);
                lFrame += arrFrames[i];
            }
            long lLeadOut = lFrame;
            long lTotal = lLeadOut / 75 - arrStart[0] / 75;
            uint nId = (uint)((nSum % 0xff) << 24) | (uint)(lTotal << 8) | (uint)arrFrames.Length;

            StringBuilder sb = new StringBuilder();
            sb.Append(nId.ToString("x8"));
            sb.Append(' ').Append(arrFrames.Length);
            foreach (long l in arrStart)
                sb.Append(' ').Append(l);
            sb.Append(' ').Append(lLeadOut / 75);
            return sb.ToString();
        }

        /// <summary>
        /// A stream of one track (0-based); with BASS_STREAM_DECODE its data is read with
        /// BASS_ChannelGetData.
        /// </summary>
        public static int BASS_CD_StreamCreate(int drive, int track, BASSStream flags)
        {
            lock (Bass.m_Lock)
            {
                if (!Bass.m_bInit)
                {
                    Bass.error(BASSErrorCode.BASS_ERROR_INIT);
                    return 0;
                }
            }
            channel ch = openTrack(drive, track);
            if (ch == null)
                return 0;
            if ((flags & BASSStream.BASS_SAMPLE_FLOAT) != 0)
                ch.m_lLength = ch.m_lLength * 2;
            lock (Bass.m_Lock)
            {
                return Bass.add(ch, flags).m_nHandle;
            }
        }

        /// <summary>
        /// A stream of a "TrackNN.cda" file of drive 0.
        /// </summary>
        public static int BASS_CD_StreamCreateFile(string file, BASSStream flags)
        {
            Match m = Regex.Match(Path.GetFileNameWithoutExtension(file ?? ""), @"(\d+)$");
            if (!m.Success)
            {
                Bass.error(BASSErrorCode.BASS_ERROR_FILEOPEN);
                return 0;
            }
            return BASS_CD_StreamCreate(0, int.Parse(m.Groups[1].Value) - 1, flags);
        }
    }
}
