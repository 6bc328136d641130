// Shared by the stand-in web service servers: an HttpListener on 127.0.0.1:port, each request
// answered on a pool thread by the server's own answer method.
using System.Net;
using System.Threading;

namespace stubs.servers
{
    public abstract class httpserver
    {
        protected HttpListener m_Listener;

        protected void start(int nPort)
        {
            m_Listener = new HttpListener();
            m_Listener.Prefixes.Add("http://127.0.0.1:" + nPort + "/");
            m_Listener.Start();
            Thread t = new Thread(run);
            t.IsBackground = true;
            t.Start();
        }

        public void stop()
        {
            m_Listener.Close();
        }

        void run()
        {
            while (m_Listener.IsListening)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = m_Listener.GetContext();
                }
                catch
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(delegate { answer(ctx); });
            }
        }

        protected abstract void answer(HttpListenerContext ctx);
    }
}
