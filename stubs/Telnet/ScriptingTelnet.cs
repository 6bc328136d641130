// Stand-in for objActiveSolutions.ScriptingTelnet (a scripting telnet client): a working TCP line
// client. Each message is sent as written and one reply line is read back, ending with its "\n"
// as a line-oriented server (e.g. the SlimServer command-line interface) sends it.
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace objActiveSolutions
{
    /// <summary>
    /// One TCP connection to host:port; the timeout (seconds) bounds connecting and each reply.
    /// </summary>
    public class ScriptingTelnet
    {
        private string m_strHost;
        private int m_nPort;
        private int m_nTimeout;
        private TcpClient m_Client = null;
        private NetworkStream m_Stream = null;

        public ScriptingTelnet(string strHost, int nPort, int nTimeoutSeconds)
        {
            m_strHost = strHost;
            m_nPort = nPort;
            m_nTimeout = nTimeoutSeconds;
        }

        /// <summary>
        /// Opens the connection; false when the server can't be reached within the timeout.
        /// </summary>
        public bool Connect()
        {
            try
            {
                m_Client = new TcpClient();
                IAsyncResult ar = m_Client.BeginConnect(m_strHost, m_nPort, null, null);
                if (!ar.AsyncWaitHandle.WaitOne(m_nTimeout * 1000) || !m_Client.Connected)
                {
                    m_Client.Close();
                    m_Client = null;
                    return false;
                }
                m_Client.EndConnect(ar);
                m_Client.ReceiveTimeout = m_nTimeout * 1000;
                m_Client.SendTimeout = m_nTimeout * 1000;
                m_Stream = m_Client.GetStream();
                return true;
            }
            catch
            {
                m_Client = null;
                return false;
            }
        }

        /// <summary>
        /// Sends the message and returns the reply line with its "\n", or what came before the
        /// timeout or the end of the connection ("" when nothing came).
        /// </summary>
        public string SendMessageAndGetResponse(string strMessage)
        {
            if (m_Stream == null)
            {
                return "";
            }
            byte[] arrOut = Encoding.UTF8.GetBytes(strMessage);
            m_Stream.Write(arrOut, 0, arrOut.Length);
            m_Stream.Flush();

            MemoryStream reply = new MemoryStream();
            try
            {
                int b;
                while ((b = m_Stream.ReadByte()) >= 0)
                {
                    reply.WriteByte((byte)b);
                    if (b == '\n')
                    {
                        break;
                    }
                }
            }
            catch (IOException)
            {
                // timeout: keep what arrived
            }
            return Encoding.UTF8.GetString(reply.ToArray());
        }

        /// <summary>
        /// Closes the connection.
        /// </summary>
        public void Disconnect()
        {
            if (m_Stream != null)
            {
                m_Stream.Close();
                m_Stream = null;
            }
            if (m_Client != null)
            {
                m_Client.Close();
                m_Client = null;
            }
        }
    }
}
