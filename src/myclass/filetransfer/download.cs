/*
 * Holds one transfer's state: its connection and media, bytes received so far, a status text and a
 * unique id.
 */
namespace partydj.myclass.filetransfer
{
    using System;

    internal class download
    {
        public connection m_Connection;
        public media m_Media;
        public long m_lDownloadedBytes;
        public Guid m_uid = Guid.NewGuid();
        public string m_strStatus;

        public download(connection Connection, media Media)
        {
            this.m_Connection = Connection;
            this.m_Media = Media;
        }
    }
}
