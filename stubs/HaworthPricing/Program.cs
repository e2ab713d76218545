// Starts the replacement pricing service: HaworthPricing.exe [--port 8391] [--data prices.xml]
using System;
using System.IO;
using System.Threading;

namespace HaworthDynamicPricingTool
{
    static class Program
    {
        static int Main(string[] args)
        {
            string data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "prices.xml");
            int port = 8391;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port") port = int.Parse(args[i + 1]);
                else if (args[i] == "--data") data = args[i + 1];
            }
            if (!File.Exists(data))
            {
                Console.Error.WriteLine("usage: HaworthPricing.exe [--port 8391] [--data prices.xml]");
                return 2;
            }
            new PricingServer(port, data).Start();
            Console.WriteLine("Haworth pricing service listening on http://localhost:" + port + "/");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
