// Starts the replacement server: FenvalorServer.exe --key BASE64KEY [--port 5058] [--data FOLDER]
using System;
using System.IO;
using System.Threading;

namespace FenvalorServer
{
    static class Program
    {
        static int Main(string[] args)
        {
            string key = null, data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FenvalorData");
            int port = 5058;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--key") key = args[i + 1];
                else if (args[i] == "--port") port = int.Parse(args[i + 1]);
                else if (args[i] == "--data") data = args[i + 1];
            }
            if (key == null)
            {
                Console.Error.WriteLine("usage: FenvalorServer.exe --key BASE64KEY [--port 5058] [--data FOLDER]");
                return 2;
            }
            new Server(port, key, data).Start();
            Console.WriteLine("Fenvalor services listening on http://localhost:" + port + "/");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
