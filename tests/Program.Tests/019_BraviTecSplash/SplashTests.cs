using System;
using System.IO;
using Autodesk.AutoCAD.ApplicationServices;
using Xunit;

namespace BraviTecSplash.Tests
{
    // BraviTecSplash loaded into the stand-in host with NETLOAD, then ABOUTPS: each shows the splash and seeds PSPlaceA.ini
    // where psCommon reads it (the setup program it starts afterwards is not installed beside the tests, so that start fails).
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
    }
}
