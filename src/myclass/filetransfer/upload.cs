namespace partydj.myclass.filetransfer
{
    using System;
    using System.IO;

    /// <summary>
    /// A shared media sent to a peer that asked for it (GET). The bytes go through the connection
    /// as FILE mediauid bytes, DATA base64 lines and END mediauid.
    /// </summary>
    internal class upload
    {
        public connection m_Connection;
        public media m_Media;
        public long m_lUploadedBytes;
        /// <summary>
        /// Each upload gets its own id when constructed, apart from connection and media.
        /// </summary>
        public Guid m_uid = Guid.NewGuid();
        public string m_strStatus;

        /// <summary>
        /// Bytes read from the file for one DATA line.
        /// </summary>
        private const int CHUNK = 32768;

        public upload(connection Connection, media Media)
        {
            this.m_Connection = Connection;
            this.m_Media = Media;
        }

        /// <summary>
        /// Sends the whole file; the connection is locked meanwhile so no other line gets between.
        /// A failure ends the upload as "Failed".
        /// </summary>
        public void send()
        {
            string strUID = m_Media.m_uid.ToString();
            m_strStatus = "In Progress";
            m_lUploadedBytes = 0;
            bool bStarted = false;
            try
            {
                lock (m_Connection)
                {
                    using (FileStream fs = new FileStream(m_Media.m_strPath, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        m_Connection.send("FILE\t" + strUID + "\t" + fs.Length.ToString());
                        bStarted = true;
                        byte[] buffer = new byte[CHUNK];
                        int n;
                        while ((n = fs.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            m_Connection.send("DATA\t" + Convert.ToBase64String(buffer, 0, n));
                            m_lUploadedBytes += n;
                        }
                    }
                    m_Connection.send("END\t" + strUID);
                }
                m_strStatus = "Done";
            }
            catch
            {
                m_strStatus = "Failed";
                // A file that could not be opened still gets an answer, so the peer stops waiting.
                if (!bStarted)
                {
                    try
                    {
                        m_Connection.send("NOFILE\t" + strUID);
                    }
                    catch
                    {
                    }
                }
            }
        }
    }
}
