using System;
using System.IO;
using System.Linq;
using Xunit;
using ps = psCommon;

namespace Program.Tests.psCommon
{
    [Collection("AutoCAD host")]
    public class PsCommonTests
    {
        [Fact]
        public void SettingsAndPaths_AsTheCallersReadThem()
        {
            // The suite's folder in the roaming application data (made by its installer).
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\LanleVel");
            Acad.Run(null);
            string ini = ps.Methods.psPlaceAPathFilename;
            string saved = File.Exists(ini) ? File.ReadAllText(ini) : null;
            string placement = ps.registry.psPlacementOptionGet();
            try
            {
                File.Delete(ini);
                // A missing PSPlaceA.ini is made with the defaults, read by scaleTools and the enterprise readers.
                Assert.Equal("HMI", ps.Methods.getPsActiveEnterpriseCode());
                Assert.Equal(1.0, global::scaleTools.Methods.GetScaleFactor());
                ps.Methods.setRememberPosition(1);
                Assert.Equal(1, ps.Methods.getRememberPosition());
                ps.Methods.resetAllDialogPositions(7);
                Assert.Equal(7, new Common.IniFile(ini).GetInteger("Wild Dialog", "Bottom", 0));

                ps.registry.psPlacementOptionSet("2d3d");
                Assert.True(ps.registry.isPsPlacementOption2D3D());
                ps.registry.pmDebugMessagesValueSetOn();
                Assert.Equal("ON", ps.registry.pmDebugMessagesValueGetOnOff());
                ps.registry.pmDebugMessagesValueSetOff();
                Assert.False(ps.registry.pmDebugMessagesValueGet());
            }
            finally
            {
                if (saved != null) File.WriteAllText(ini, saved); else File.Delete(ini);
                ps.registry.psPlacementOptionSet(placement); // later tests place in the mode they found
            }
        }

        // The ATT.ini that the setup program puts in the roaming LanleVel folder is the one read for the attribute tags.
        [Fact]
        public void AttIni_IsReadFromTheFolderTheSetupFills()
        {
            Acad.Run(null);
            string ini = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "LanleVel", "ATT.ini");
            string saved = File.Exists(ini) ? File.ReadAllText(ini) : null;
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(ini));
                File.WriteAllText(ini, "[PartNum]\n1=MYPN\n2=PSPN\n");
                Assert.Equal(new[] { "MYPN", "PSPN" }, global::psAcCommon.Methods.getAttIniAttributes("PartNum").Take(2));
            }
            finally { if (saved != null) File.WriteAllText(ini, saved); else File.Delete(ini); }
        }
    }
}
