using System;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Xunit;
using CoreApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace prideRa.Tests
{
    // prideRa loaded into the stand-in host with NETLOAD and run from scripts; the licence stand-in refuses every sign-in,
    // so the gated commands stop at the check and their work is reached through the method each calls past it.
    [Collection("AutoCAD host")]
    public class PrideRaTests
    {
        [Fact]
        public void LoadingSignsInRefusedAndListsTheCommands()
        {
            PrideRaHost.Load();
            Assert.False(psCommon.Methods.isValidAccessCode);
            Assert.False(MyPlugin.isAuthorized);
            Assert.Contains("Login Failed", PrideRaHost.LoadOutput);
            Assert.Contains("\tPSLOGOUT", PrideRaHost.LoadOutput);   // the print-commands class lists the command methods
            Assert.Contains("\tpsPreferences", PrideRaHost.LoadOutput);
        }

        // psPreferences keeps the placement option and the options-form flag;
        // turnOnDevComments/turnOffDevComments switch the debug messages; SETSCALE writes the insertion scale to PSPlaceA.ini;
        // PSLOGOUT, signed out, leaves the licence off.
        [Fact]
        public void PreferencesDevCommentsSetScaleAndLogout()
        {
            string placement = psCommon.registry.psPlacementOptionGet();
            PrideRaHost.Load();
            try
            {
                PrideRaHost.Run(null, "psPreferences", "set rdBtn3d True", "set chkDisplayOptionsForm True", "click btnApply",
                    "turnOnDevComments", "SETSCALE", "set numericUpDown1 2.5", "click btnSet", "PSLOGOUT");
                Assert.Equal("3D", psCommon.registry.psPlacementOptionGet());
                Assert.Equal("true", psCommon.registry.psDisplayOptionsFormGet());
                Assert.True(psCommon.registry.pmDebugMessagesValueGet());
                PrideRaHost.Run(null, "turnOffDevComments");
                Assert.False(psCommon.registry.pmDebugMessagesValueGet());
                Assert.Equal("2.5", Mitavan.Lib.INI.Read(psCommon.Methods.getPsPlaceAPathFilename(), "PSInsertionScale", "PSPlace"));
                Assert.False(psCommon.Methods.isValidAccessCode);
            }
            finally { psCommon.registry.psPlacementOptionSet(placement); }
        }
    }
}
