// Stand-in for Velopack's native updater Update.exe (a Windows binary that no registry serves as a library):
// only the "apply" verb that UpdateManager.ApplyUpdatesAndExit/Restart starts. It waits for the app to exit,
// replaces <rootDir>\current with the package's lib/app files (the nuspec becomes sq.version) and, unless
// --norestart, starts the app's main exe again with VELOPACK_RESTART set.
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;

namespace VelopackUpdate
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            string Arg(string name) { int i = Array.IndexOf(args, name); return i >= 0 && i + 1 < args.Length ? args[i + 1] : null; }
            if (!args.Contains("apply")) { Console.Error.WriteLine("Update: only 'apply' is supported."); return 1; }
            string package = Arg("--package"), root = Arg("--rootDir"), pid = Arg("--waitPid");
            if (package == null || root == null) { Console.Error.WriteLine("Update: --package and --rootDir are required."); return 1; }
            if (pid != null)
                try { Process.GetProcessById(int.Parse(pid)).WaitForExit(60000); } catch (ArgumentException) { }

            string current = Path.Combine(root, "current");
            string staging = Path.Combine(root, "current.new");
            if (Directory.Exists(staging)) Directory.Delete(staging, true);
            Directory.CreateDirectory(staging);
            string mainExe = null;
            using (var zip = ZipFile.OpenRead(package))
            {
                foreach (var entry in zip.Entries)
                {
                    if (entry.FullName.EndsWith(".nuspec") && !entry.FullName.Contains("/"))
                    {
                        entry.ExtractToFile(Path.Combine(staging, "sq.version"), true);
                        using (var s = entry.Open())
                            mainExe = XDocument.Load(s).Descendants().FirstOrDefault(e => e.Name.LocalName == "mainExe")?.Value;
                    }
                    else if (entry.FullName.StartsWith("lib/app/") && entry.Name.Length > 0)
                    {
                        string target = Path.Combine(staging, entry.FullName.Substring("lib/app/".Length));
                        Directory.CreateDirectory(Path.GetDirectoryName(target));
                        entry.ExtractToFile(target, true);
                    }
                }
            }
            if (Directory.Exists(current)) Directory.Delete(current, true);
            Directory.Move(staging, current);
            Console.WriteLine("Update: applied " + Path.GetFileName(package) + " to " + current);

            if (!args.Contains("--norestart") && mainExe != null)
            {
                var psi = new ProcessStartInfo(Path.Combine(current, mainExe)) { UseShellExecute = false, WorkingDirectory = current };
                psi.EnvironmentVariables["VELOPACK_RESTART"] = "true";
                Process.Start(psi);
            }
            return 0;
        }
    }
}
