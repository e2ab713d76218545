using System;
using System.Diagnostics;
using System.IO;
using Autodesk.AutoCAD.ApplicationServices;
using Xunit;

namespace BraviTecSplash.Tests
{
    // BraviTecSplash loaded into the stand-in host with NETLOAD, then ABOUTPS: each shows the splash and seeds PSPlaceA.ini
    // where psCommon reads it (the setup program it starts afterwards is not installed beside the tests, so that start fails;
    // the last test installs it as the setup lays it out).
    [Collection("AutoCAD host")]
    public class SplashTests
    {
        static readonly string Plugin = Path.Combine(Path.GetDirectoryName(typeof(SplashTests).Assembly.Location), "BraviTecSplash.dll");
        static readonly string Ini = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "LanleVel", "PSPlaceA.ini");

        static void Stale()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Ini));
            File.WriteAllText(Ini, "[PSPlace]\nPSInsertionScale=2.5\n[2Dto3D Connectors]\nNumCon=3\n[RECURSE2 - DO NOT ALTER!]\nx=1\n");
        }

        static void AssertSeeded()
        {
            string ini = File.ReadAllText(Ini);
            Assert.Contains("PSInsertionScale=2.5", ini);         // a value already set stays
            Assert.Contains("RememberPos=1", ini);                // a missing one gets its default
            Assert.Contains("NumCon=10", ini);                    // the connector list is written anew
            Assert.Contains("10=HFT", ini);
            Assert.DoesNotContain("RECURSE2", ini);               // and the recursion sections are dropped
        }

        [Fact]
        public void LoadingAndAboutPsSeedPsPlaceA()
        {
            Stale();
            ScriptHost.Run(null, new[] { "NETLOAD", Plugin });
            AssertSeeded();
            Stale();
            ScriptHost.Run(null, new[] { "ABOUTPS" });
            AssertSeeded();
        }

        // The installed layout (025): <root>\Update.exe, <root>\current\ with the setup program, its files and SquirrelVer,
        // and the plug-ins in current\R25 (the folder the setup puts on AutoCAD's search path). Loaded from there, the plug-in
        // starts the setup program from current\ with /s, which checks the local release folder for an update.
        [Fact]
        public void LoadingFromTheInstallStartsTheSetupProgramSilently()
        {
            string bin = Path.GetDirectoryName(Plugin), repo = Path.GetFullPath(Path.Combine(bin, "../../../.."));
            string dir = Path.Combine(Path.GetTempPath(), "ci019-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            string current = Path.Combine(dir, "CILibraryforAutoCAD", "current"), feed = Path.Combine(dir, "feed");
            Directory.CreateDirectory(Path.Combine(current, "R25"));
            Directory.CreateDirectory(feed);
            foreach (var f in Directory.GetFiles(Path.Combine(repo, "025_CILibraryforAutoCADSetup/bin", Path.GetFileName(bin))))
                File.Copy(f, Path.Combine(current, Path.GetFileName(f)));
            File.Copy(Path.Combine(repo, "stubs/Velopack/bin", Path.GetFileName(bin), "Update.exe"), Path.Combine(dir, "CILibraryforAutoCAD", "Update.exe"));
            File.WriteAllText(Path.Combine(current, "sq.version"), "<?xml version=\"1.0\"?><package xmlns=\"http://schemas.microsoft.com/packaging/2010/07/nuspec.xsd\"><metadata>"
                + "<id>CILibraryforAutoCAD</id><version>8.0.0</version><channel>win</channel><mainExe>CI Library for AutoCAD.exe</mainExe></metadata></package>");
            File.WriteAllText(Path.Combine(current, "SquirrelURL"), feed);
            File.WriteAllText(Path.Combine(current, "SquirrelVer"), "8.0.0");
            File.Copy(Plugin, Path.Combine(current, "R25", "BraviTecSplash.dll"));
            File.WriteAllText(Path.Combine(dir, "load.scr"), "NETLOAD\n" + Path.Combine(current, "R25", "BraviTecSplash.dll") + "\nQUIT\n");

            var psi = new ProcessStartInfo("mono", "\"" + Path.Combine(repo, "stubs/AutoCAD/bin/acad.exe") + "\" /b \"" + Path.Combine(dir, "load.scr") + "\"") { UseShellExecute = false };
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            psi.EnvironmentVariables["TMPDIR"] = dir;
            using (var p = Process.Start(psi))
                Assert.True(p.WaitForExit(60000) && p.ExitCode == 0);
            string log = Path.Combine(dir, "Mitavan Library Platform", "VelopackLog.txt");
            for (int i = 0; i < 60 && !(File.Exists(log) && File.ReadAllText(log).Contains("releases found")); i++)
                System.Threading.Thread.Sleep(500);
            Assert.Contains("Located valid manifest file at: " + Path.Combine(current, "sq.version"), File.ReadAllText(log));
            Assert.Contains("No remote full releases found", File.ReadAllText(log));
        }
    }
}
