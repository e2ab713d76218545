// Runs the stand-in host (stubs/AutoCAD/bin/acad.exe) on a script in a new drawing (OPEN in the script opens one), as
// AutoCAD runs a script, and answers what it printed.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace Program.Tests.nordeTix
{
    internal static class Host
    {
        internal static string Root
        {
            get
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                while (!File.Exists(Path.Combine(dir, "Directory.Build.props"))) dir = Path.GetDirectoryName(dir.TrimEnd('/'));
                return dir;
            }
        }

        // A plug-in as built beside the tests.
        internal static string Bin(string file) => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file);

        internal static string Run(params string[] script) => Run(null, script);

        // With the environment variables given set for the host, e.g. MONO_REGISTRY_PATH.
        internal static string Run(IDictionary<string, string> environment, params string[] script)
        {
            string scr = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".scr");
            File.WriteAllLines(scr, script);
            var psi = new ProcessStartInfo("mono", string.Format("\"{0}\" /b \"{1}\"", Path.Combine(Root, "stubs/AutoCAD/bin/acad.exe"), scr))
            { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            foreach (var v in environment ?? new Dictionary<string, string>()) psi.EnvironmentVariables[v.Key] = v.Value;
            using (Process p = Process.Start(psi))
            {
                p.ErrorDataReceived += (s, e) => { };
                p.BeginErrorReadLine();
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit(120000);
                File.Delete(scr);
                return output;
            }
        }
    }
}
