/*
 * Registers the add-in's AutoCAD entry points. A Lisp function returns the text entered in the
 * distance dialog. Commands clear its registry history, report background colors, support paths
 * and view or virtual-screen corners, or call other helpers. Each command only calls a helper in
 * Options, SysVarsGet, Methods, DistanceInput or EntityType and shows the result in the
 * editor or an alert. The nested IExtensionApplication runs once at load: in a non-optimized build
 * it lists Commands' methods and flags repeated names. Then, if the active .cuix exists and its
 * right-click group does not start with Distance Input, it rewrites that entry, saves and queues a
 * reload.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Customization;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Geometry;
using Common;

namespace nordeTix {
    public class Commands {
        public static bool dev = false;
        [LispFunction("c:DistanceInput")]
        public ResultBuffer distanceInput(ResultBuffer args) {
            string inputString = DistanceInput.distanceInputMethod();
            if (inputString != null) {
                ResultBuffer rbInput = new ResultBuffer();
                rbInput.Add(new TypedValue((int)LispDataType.Text, inputString));
                return rbInput;
            }
            return null;
        }

        [CommandMethod("distanceInputClearRegistry")]
        public void distanceInputClearRegistry() {
            DistanceInput.clearRegistry();
        }
        [CommandMethod("entityType")]
        public void entityType() {
            EntityType.showEntityTypeMethod();
        }
        [CommandMethod("getBackgroundColorModelSpace")]
        public void getBackgroundColorModelSpace() {
            Application.ShowAlertDialog(string.Format("Model Space Background Color: {0}", Options.getBackgroundColorModelSpace().ToString())); ;
        }
        [CommandMethod("getBackgroundColorLayoutSpace")]
        public void getBackgroundColorLayoutSpace() {
            Application.ShowAlertDialog(string.Format("Layout Background Color: {0}", Options.getBackgroundColorLayoutSpace().ToString())); ;
        }
        [CommandMethod("getBackgroundColorPaperSpace")]
        public void getBackgroundColorPaperSpace() {
            Application.ShowAlertDialog(string.Format("Layout (Paper Space) Background Color: {0}", Options.getBackgroundColorPaperSpace().ToString())); ;
        }
        [CommandMethod("getSupportPaths")]
        public void getSupportPaths() {
            // Options.getSupportPaths returns one ';'-separated string. A trailing ';' produces an
            // empty last entry, which prints as an empty tab-indented line.
            string supportPath = Options.getSupportPaths();
            var srchpth = supportPath.Split(';');

            Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("Support Paths:");
            for (int i = 0; i < srchpth.Length; i++) {
                Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage(string.Format("\n\t{0}", srchpth[i]));
            }

        }
        [CommandMethod("isBackgroundColorModelSpaceBlack")]
        public void isBackgroundColorModelSpaceBlack() {
            Application.ShowAlertDialog(string.Format("Is Model Space Background Color Black? {0}",Options.isBackgroundColorModelSpaceBlack() ? "Yes" : "No")); 
        }
        [CommandMethod("isBackgroundColorModelSpaceWhite")]
        public void isBackgroundColorModelSpaceWhite() {
            Application.ShowAlertDialog(string.Format("Is Model Space Background Color White? {0}", Options.isBackgroundColorModelSpaceWhite() ? "Yes" : "No")); 
        }
        [CommandMethod("getCurrentViewMax")]
        public void getCurrentViewMax() {
            // Printed twice, first as raw doubles and then through the ToDistance extension from
            // nordeTix.Methods; the alert shows only the second form.
            Autodesk.AutoCAD.Geometry.Point3d mxPoint = Methods.getCurrentViewMax(null);
            string msgTxt = string.Format("\nThe current view's upper-right corner:\n\t{0},{1},{2} (X, Y, Z)", mxPoint.X, mxPoint.Y, mxPoint.Z);
            Methods.pln(msgTxt);
            msgTxt = string.Format("\nThe current view's upper-right corner:\n\t{0}, {1}, {2} (X, Y, Z)", mxPoint.X.ToDistance(), mxPoint.Y.ToDistance(), mxPoint.Z.ToDistance());
            Methods.pln(msgTxt);
            Application.ShowAlertDialog(msgTxt);
        }
        [CommandMethod("getCurrentViewMin")]
        public void getCurrentViewMin() {
            // Same output pattern as getCurrentViewMax, using the lower-left corner.
            Autodesk.AutoCAD.Geometry.Point3d minPoint = Methods.getCurrentViewMin(null);
            string msgTxt = string.Format("\nThe current view's lower-left corner:\n\t{0},{1},{2} (X, Y, Z)", minPoint.X, minPoint.Y, minPoint.Z);
            Methods.pln(msgTxt);
            msgTxt = string.Format("\nThe current view's lower-left corner:\n\t{0}, {1}, {2} (X, Y, Z)", minPoint.X.ToDistance(), minPoint.Y.ToDistance(), minPoint.Z.ToDistance());
            Methods.pln(msgTxt);
            Application.ShowAlertDialog(msgTxt);
        }

        [CommandMethod("getVsMax")]
        public void getVsMax() {
            // Unlike the view commands, this point goes only to the alert, formatted with
            // ToDistance.
            Autodesk.AutoCAD.Geometry.Point3d pt = SysVarsGet.getVsMax();
            Application.ShowAlertDialog(string.Format("The current viewport's virtual screen upper-right corner:\n\t{0}, {1}, {2} (X, Y, Z)", pt.X.ToDistance(), pt.Y.ToDistance(), pt.Z.ToDistance())); ;
        }
        [CommandMethod("getVsMin")]
        public void getVsMin() {
            Autodesk.AutoCAD.Geometry.Point3d pt = SysVarsGet.getVsMin();
            Application.ShowAlertDialog(string.Format("The current viewport's virtual screen lower-left corner:\n\t{0}, {1}, {2} (X, Y, Z)", pt.X.ToDistance(), pt.Y.ToDistance(), pt.Z.ToDistance())); ;
        }
        [CommandMethod("aComm")]
        public void aComm() {
            System.Windows.Forms.MessageBox.Show("hello nordetix");
        }
        #region nordeTix Load - Initialize
        /// <summary>
        /// AutoCAD calls Initialize once when the assembly loads and Terminate on unload; Terminate
        /// does nothing here.
        /// </summary>
        public class nordeTixPrintCommands : Autodesk.AutoCAD.Runtime.IExtensionApplication {
            public void Initialize() {
                #region Check for Duplicate CommandMethods
                Assembly a = Assembly.GetExecutingAssembly();
                object[] result = a.GetCustomAttributes(typeof(DebuggableAttribute), false);
                // IsJITOptimizerDisabled is true for non-optimized builds, so the method listing
                // runs only there.
                if (result.Length > 0 && result[0] is DebuggableAttribute) {
                    DebuggableAttribute dattr = (DebuggableAttribute)result[0];
                    if (dattr.IsJITOptimizerDisabled) {
                        Type cType = typeof(Commands);
                        // Only public instance methods declared on Commands are listed, so the
                        // nested class and the static field are skipped. foundmethods has one slot
                        // per method, so i never runs past its end. Names are compared upper-cased
                        // because AutoCAD command names ignore case: getVsMax and GETVSMAX would
                        // be flagged as DUPLICATE!.
                        MethodInfo[] points = cType.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance);
                        String[] foundmethods = new String[points.Length];
                        int i = 0;
                        foreach (MethodInfo m in points) {
                            String method = m.Name;
                            Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\n\t{0}", method);
                            if (Array.IndexOf(foundmethods, method.ToUpper()) >= 0)
                                Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\tDUPLICATE!");
                            foundmethods[i] = method.ToUpper();
                            i++;

                        }
                    }
                }
                #endregion Check for Duplicate CommandMethods

                // MENUNAME holds the main customization file path without its extension, so
                // appending .cuix gives the file to edit.
                string cuiPath = (string)Autodesk.AutoCAD.ApplicationServices.Core.Application.GetSystemVariable("MENUNAME");
                cuiPath += ".cuix";
                FileInfo cuiInfo = new FileInfo(cuiPath);
                if (cuiInfo.Exists) {
                    // http://help.autodesk.com/view/ACDMAC/2017/ENU/?guid=GUID-66E9A1E4-6E35-4967-9FA5-A78DBFCF3F9C
                    // mouse button ribbon right-click
                    var cui = new CustomizationSection(cuiPath);
                    // Group index 2 is used as the right-click group. Only its first item is
                    // checked below, so later loads leave the file alone once Distance Input is in
                    // place.
                    ButtonGroup btngroup = cui.MenuGroup.MouseButtons[2];

                    if (btngroup.ButtonItems[0].MenuMacroReference.macro.Name != "Distance Input") {
                        int ribbonstate = Convert.ToInt16(Autodesk.AutoCAD.ApplicationServices.Core.Application.GetSystemVariable("RIBBONSTATE"));

                        var mg = cui.MenuGroup;
                        var macrogr = mg.MacroGroups[0];
                        // The leading apostrophe asks AutoCAD to run distanceInput transparently,
                        // during another command's prompt.
                        var mxno = new MenuMacro(macrogr, "Distance Input", "'distanceInput", "ID_INFO");
                        var btnitem = new ButtonItem(btngroup, mxno);
                        // Replaces the first item in place, so the group keeps its size and the
                        // earlier first entry is gone.
                        btngroup.ButtonItems[0].Replace(btnitem);

                        cui.Save(true);
                        string _CUIFile = cui.CUIFileBaseName;
                        // FILEDIA 0 makes cuiunload and cuiload read the file name from the
                        // command line; the queued load string sets filedia back to 1 when it
                        // finishes.
                        Autodesk.AutoCAD.ApplicationServices.Core.Application.SetSystemVariable("FILEDIA", 0);
                        // SendStringToExecute only queues input, so the unload, the load and any
                        // ribbon call run after Initialize returns, in the order queued. Each
                        // trailing space acts as Enter.
                        Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.SendStringToExecute("cuiunload " + _CUIFile + " ", false, false, false);
                        Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.SendStringToExecute("cuiload " + _CUIFile + " filedia 1 ", false, false, false);

                        // RIBBONSTATE 1 means the ribbon was open before the reload, so RIBBON is
                        // queued to show it again.
                        if (ribbonstate == 1)
                            Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.SendStringToExecute("ribbon ", false, false, false);

                    }
                }
            }

            public void Terminate() { }
        }
        #endregion nordeTix Load - Initialize
    }
}
