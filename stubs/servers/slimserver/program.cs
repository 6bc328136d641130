// Starts the SlimServer stand-in (see server.cs): slimserver.exe PORT
using System;
using System.Threading;

namespace slimserver
{
    class program
    {
        static int Main(string[] args)
        {
            int nPort;
            if (args.Length < 1 || !int.TryParse(args[0], out nPort))
            {
                Console.Error.WriteLine("usage: slimserver PORT   (listens on 127.0.0.1:PORT)");
                return 2;
            }
            server s = new server();
            s.start(nPort);
            Console.WriteLine("SlimServer stand-in listening on 127.0.0.1:" + s.getPort());
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
