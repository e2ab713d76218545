/*
 * Collects the TYPE attribute paths through blockTools and opens a modal main form over the
 * AutoCAD window, passing those paths and a two-column table of the same length. After the form
 * closes, the table is written back through blockTools only when cont is true. The static fields
 * carry this state between the method and the forms.
 */
using System;
using System.Windows;
using ad = Autodesk.AutoCAD.DatabaseServices;
using blockTools;
using System.Windows.Forms;
using Common;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Internal;
using psCommon;

namespace prideRa
{
    class UpdateTypePaths
    {
        static public bool dev = psCommon.registry.pmDebugMessagesValueGet(); // Display debug messages.
        static public string title = "Update Type Paths";
        static public string version = "Version 0.90";
        static public string softwareName = "updateTypePaths";

        public static string[] paths;
        public static string[,] oldNewPaths;
        public static bool cont = false;

        // Open main window.
        static public void updateTypePathsMethod()
        {
            paths = blockTools.Methods.getTypeAttributePaths();
            // The table has one row per path, and the form receives this same array instance.
            oldNewPaths = new string[paths.Length, 2];

            if (paths != null && paths.Length > 0 && paths[0] != null)
            {
                updateTypePathsMainForm mf = new updateTypePathsMainForm(paths, oldNewPaths);
                mf.StartPosition = FormStartPosition.CenterParent;

                Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(Autodesk.AutoCAD.ApplicationServices.Core.Application.MainWindow.Handle, mf, true);

                // cont is static, so it keeps whatever value it held at the end of the previous
                // run.
                if (cont == true)
                    blockTools.Methods.setTypeAttributePaths(oldNewPaths);
            }
            else
            {
                Autodesk.AutoCAD.ApplicationServices.Core.Application.ShowAlertDialog("There are 0 attributes with the tag name: TYPE.");
            }
        }
    }
}
