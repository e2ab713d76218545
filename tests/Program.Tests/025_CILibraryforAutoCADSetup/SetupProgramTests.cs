using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using Xunit;

namespace CILibraryforAutoCADSetup.Tests
{
    // The setup program run as a person starts it (mono, Xvfb), in a Velopack-style install made for each test:
    // <root>\Update.exe (stand-in), <root>\current\ (the program, sq.version, SquirrelURL, Roaming\), and a local feed folder.
    public class SetupProgramTests : IDisposable
    {
        const string Product = @"SOFTWARE\Autodesk\AutoCAD\R25.0\ACAD-8101:409";
        const string Profile = Product + @"\Profiles\<<Unnamed Profile>>";
        static readonly string Bin = Path.GetDirectoryName(typeof(SetupProgramTests).Assembly.Location);
        static readonly string Repo = Path.GetFullPath(Path.Combine(Bin, "../../../.."));
        static readonly string Config = Path.GetFileName(Bin);
        readonly string dir = Path.Combine(Path.GetTempPath(), "ci025-" + Guid.NewGuid().ToString("N").Substring(0, 8));
        string Root => Path.Combine(dir, "CILibraryforAutoCAD");
        string Current => Path.Combine(Root, "current");
        string Feed => Path.Combine(dir, "feed");

        static string Nuspec(string version) =>
            "<?xml version=\"1.0\"?><package xmlns=\"http://schemas.microsoft.com/packaging/2010/07/nuspec.xsd\"><metadata><id>CILibraryforAutoCAD</id>" +
            $"<version>{version}</version><channel>win</channel><mainExe>CI Library for AutoCAD.exe</mainExe></metadata></package>";

        void Install(bool withUpdateExe = true)
        {
            Directory.CreateDirectory(Path.Combine(Current, "Roaming"));
            Directory.CreateDirectory(Feed);
            foreach (var f in Directory.GetFiles(Path.Combine(Repo, "025_CILibraryforAutoCADSetup/bin", Config)))
                File.Copy(f, Path.Combine(Current, Path.GetFileName(f)));
            if (withUpdateExe)
                File.Copy(Path.Combine(Repo, "stubs/Velopack/bin", Config, "Update.exe"), Path.Combine(Root, "Update.exe"));
            File.WriteAllText(Path.Combine(Current, "sq.version"), Nuspec("8.0.0"));
            File.WriteAllText(Path.Combine(Current, "SquirrelURL"), Feed);
            File.WriteAllText(Path.Combine(Current, "Roaming/CATLIST.dat"), "catalogs");
            File.WriteAllText(Path.Combine(Current, "Roaming/ATT.ini"), "[att]");
        }

        // Runs the program; while it runs, presses Enter now and then (the default button of each dialog it shows).
        int Run(params string[] args)
        {
            var psi = new ProcessStartInfo("mono", "\"" + Path.Combine(Current, "CI Library for AutoCAD.exe") + "\" " + string.Join(" ", args))
            { UseShellExecute = false, WorkingDirectory = Current };
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            psi.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(dir, "config");
            psi.EnvironmentVariables["XDG_DATA_HOME"] = Path.Combine(dir, "data");
            psi.EnvironmentVariables["TMPDIR"] = dir;
            if (args.Length == 0) psi.EnvironmentVariables["VELOPACK_FIRSTRUN"] = "true";
            using (var p = Process.Start(psi))
            {
                for (int i = 0; i < 60 && !p.WaitForExit(1000); i++)
                    if (i % 3 == 2) PressEnter();
                if (!p.HasExited) { p.Kill(); Assert.Fail("the program did not end"); }
                return p.ExitCode;
            }
        }

        [DllImport("libX11.so.6")] static extern IntPtr XOpenDisplay(string name);
        [DllImport("libX11.so.6")] static extern byte XKeysymToKeycode(IntPtr d, IntPtr keysym);
        [DllImport("libX11.so.6")] static extern int XFlush(IntPtr d);
        [DllImport("libX11.so.6")] static extern int XCloseDisplay(IntPtr d);
        [DllImport("libXtst.so.6")] static extern int XTestFakeKeyEvent(IntPtr d, uint keycode, bool press, IntPtr delay);

        static void PressEnter()
        {
            var d = XOpenDisplay(null);
            var key = XKeysymToKeycode(d, (IntPtr)0xff0d);
            XTestFakeKeyEvent(d, key, true, IntPtr.Zero);
            XTestFakeKeyEvent(d, key, false, IntPtr.Zero);
            XFlush(d);
            XCloseDisplay(d);
        }

        // Closed at once: Mono keeps an open key's values in memory and would not see what the program wrote later.
        static object Value(string key, string name)
        {
            using (var k = Registry.CurrentUser.OpenSubKey(Profile + @"\" + key))
                return k.GetValue(name);
        }

        public void Dispose()
        {
            Registry.CurrentUser.DeleteSubKeyTree(Product, false);
            Registry.LocalMachine.DeleteSubKeyTree(Product, false);
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        [Fact]
        public void VersionSwitchWritesTheDllFileVersion()
        {
            Install();
            string dll = Path.Combine(Current, "Velopack.dll"), outfile = Path.Combine(dir, "ver.txt");
            Assert.Equal(0, Run("/v", "\"" + dll + "\"", "\"" + outfile + "\""));
            Assert.Equal(FileVersionInfo.GetVersionInfo(dll).FileVersion, File.ReadAllText(outfile));
        }

        [Fact]
        public void FirstRunRepairsProfilePathsAndCopiesFiles_UninstallRemovesThem()
        {
            Install();
            Registry.LocalMachine.CreateSubKey(Product).Close();
            using (var k = Registry.CurrentUser.CreateSubKey(Profile + @"\General"))
                k.SetValue("ACAD", @"C:\Keep;C:\Users\u\AppData\Local\CILibraryforAutoCAD\app-7.0.0\R25;D:\BraviTecforAutoCAD\R25");
            using (var k = Registry.CurrentUser.CreateSubKey(Profile + @"\Variables"))
                k.SetValue("TRUSTEDPATHS", @"C:\Trusted\");

            Assert.Equal(0, Run());
            string target = Path.Combine(Current, "R25").ToLowerInvariant();
            Assert.Equal(@"c:\keep;" + target + ";", Value("General", "ACAD"));
            Assert.Equal(@"c:\trusted\;" + target + @"\", Value("Variables", "TRUSTEDPATHS"));
            Assert.Equal("catalogs", File.ReadAllText(Path.Combine(dir, "config/LanleVel/CATLIST.dat")));
            Assert.True(File.Exists(Path.Combine(dir, "config/LanleVel/ATT.ini")));

            Assert.Equal(0, Run("--veloapp-uninstall", "8.0.0"));
            Assert.Equal(@"c:\keep;", Value("General", "ACAD"));
            Assert.False(File.Exists(Path.Combine(dir, "config/LanleVel/CATLIST.dat")));
        }

        [Fact]
        public void SilentUpdateDownloadsAndAppliesTheNewerRelease()
        {
            Install();
            using (var zip = ZipFile.Open(Path.Combine(Feed, "CILibraryforAutoCAD-8.1.0-full.nupkg"), ZipArchiveMode.Create))
            {
                using (var w = new StreamWriter(zip.CreateEntry("CILibraryforAutoCAD.nuspec").Open())) w.Write(Nuspec("8.1.0"));
                foreach (var f in Directory.GetFiles(Current).Where(f => !f.EndsWith("sq.version")))
                    zip.CreateEntryFromFile(f, "lib/app/" + Path.GetFileName(f));
            }

            Assert.Equal(0, Run("/s"));
            Assert.True(File.Exists(Path.Combine(Root, "packages/CILibraryforAutoCAD-8.1.0-full.nupkg")));
            string version = Path.Combine(Current, "sq.version");
            for (int i = 0; i < 30 && !(File.Exists(version) && File.ReadAllText(version).Contains("8.1.0")); i++)
                System.Threading.Thread.Sleep(500);
            Assert.Contains("<version>8.1.0</version>", File.ReadAllText(version));
        }

        [Fact]
        public void SilentUpdateEndsWhenNotInstalled()
        {
            Install(withUpdateExe: false);
            Assert.Equal(0, Run("/s"));
            Assert.Contains("8.0.0", File.ReadAllText(Path.Combine(Current, "sq.version")));
        }
    }
}
