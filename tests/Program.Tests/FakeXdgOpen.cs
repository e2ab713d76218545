using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Program.Tests
{
    // xdg-open, to which the parts hand files and links on Linux, as a script in `bin` put first on the PATH while `run` runs
    // (then until `done`, for five seconds at the most): its one line notes what it is handed.
    static class FakeXdgOpen
    {
        internal static void Run(string bin, string line, Action run, Func<bool> done)
        {
            string path = Environment.GetEnvironmentVariable("PATH");
            Directory.CreateDirectory(bin);
            File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\n" + line + "\n");
            Process.Start("chmod", "+x \"" + Path.Combine(bin, "xdg-open") + "\"").WaitForExit();
            Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            try
            {
                run();
                for (int i = 0; i < 50 && !done(); i++) Thread.Sleep(100);
            }
            finally { Environment.SetEnvironmentVariable("PATH", path); }
        }
    }
}
