/*
 * Implements the scaleBlocks command. It takes block references from the pickfirst selection, or
 * else from a prompt filtered to INSERT entities. It then asks once for a scale factor or keyword
 * and passes each reference to scaleTools.Methods.scaleBlock. A typed number is an absolute target
 * X scale, so each block's current X scale is read in its own transaction and divided into that
 * target. A keyword applies a fixed relative multiplier instead. When the assembly was built with
 * JIT optimisation disabled, the nested extension application prints the public instance methods
 * of Commands on load and flags names that repeat case-insensitively.
 */
using System.Reflection;
using System.Diagnostics;
using System;

using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;

using selectionSetTools;

namespace scaleTools
{
    public class Commands
    {
        public static bool dev;

        /// <summary>
        /// UsePickSet lets SelectImplied below see objects the user selected before starting the
        /// command.
        /// </summary>
        [CommandMethod("scaleBlocks", CommandFlags.UsePickSet)]
        public void scaleBlocks()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            // Starts empty so that the Length check further down skips all prompting when neither
            // selection succeeds.
            ObjectId[] ids = new ObjectId[] { };

            // Get the implied selectionSet. If there isn't one, then ask for one.
            PromptSelectionResult resSel = ed.SelectImplied();
            if (resSel.Status == PromptStatus.OK)
            {
                SelectionSet sS = resSel.Value;
                ids = sS.GetObjectIds();
            }
            else
            {
                // Restricts the prompt to block references; the pickfirst set above is taken as
                // is, without this filter.
                TypedValue[] filterList = new TypedValue[]
                {
                    new TypedValue((int)DxfCode.Start, "INSERT"),
                };

                PromptSelectionResult resSelection = selectionSetTools.Methods.ssGetWithFilter(filterList, "Select a block to scale");
                if (resSelection.Status == PromptStatus.OK)
                {
                    SelectionSet sS = resSelection.Value;
                    ids = sS.GetObjectIds();
                }
            }

            if (ids.Length != 0)
            {
                PromptDoubleOptions prDO = new PromptDoubleOptions("Enter new scale factor");
                prDO.AllowNegative = false;
                prDO.AllowZero = false;
                prDO.DefaultValue = 2;
                prDO.Keywords.Add("Half");
                prDO.Keywords.Add("Double");
                prDO.Keywords.Add("Quarter");

                // Asked only once; the same answer is applied to every selected object.
                PromptDoubleResult prDR = ed.GetDouble(prDO);

                for (int i = 0; i < ids.Length; i++)
                {
                    ObjectId id = ids[i];
                    // Zero means "do not scale", which the final positive check relies on.
                    double scaleFactor = 0;
                    double origScaleFactor = 0;
                    using (Transaction tr = doc.TransactionManager.StartTransaction())
                    {
                        // Only the X factor is read. If the object is not a block reference, the
                        // exception is swallowed and origScaleFactor stays 0.
                        try { BlockReference br = (BlockReference)tr.GetObject(id, OpenMode.ForRead); origScaleFactor = br.ScaleFactors.X; } catch { }
                        tr.Commit();
                    }

                    if (prDR.Status == PromptStatus.OK)
                    {
                        // The ratio turns the typed value into a relative factor: for example, a
                        // current X scale of 4 and an input of 2 give 0.5, and the uniform scaling
                        // then leaves X at 2. A non-positive original leaves scaleFactor at 0.
                        if (origScaleFactor > 0) scaleFactor = (prDR.Value / origScaleFactor); // To get to prDR.Value
                    }
                    else if (prDR.Status == PromptStatus.Keyword)
                    {
                        // Keywords are relative to the current scale: Half on a block at X scale 4
                        // gives 2.
                        if (prDR.StringResult == "Half") scaleFactor = 0.5;
                        else if (prDR.StringResult == "Double") scaleFactor = 2;
                        else if (prDR.StringResult == "Quarter") scaleFactor = 0.25;
                    }
                    // Cancel, an empty response, or an unreadable original scale all leave 0, so
                    // that object is left untouched.
                    if (scaleFactor > 0)
                    {
                        scaleTools.Methods.scaleBlock(db, id, scaleFactor);
                    }
                }
            }
        }



        /// -----------------------------------------------------------------------------
        /// Autodesk will call this when it loads the module/dll/whatever.
        /// -----------------------------------------------------------------------------
        public class scaleToolsPrintCommands : IExtensionApplication
        {
            public void Initialize()
            {
                Assembly asm = Assembly.GetExecutingAssembly();

                // Turn on/off printing of the command list used for debugging
                object[] atts = asm.GetCustomAttributes(typeof(DebuggableAttribute), false);
                // Debug builds normally carry this attribute with the JIT optimiser disabled, so
                // the listing appears only in such builds.
                if (atts.Length > 0 && atts[0] is DebuggableAttribute)
                {
                    DebuggableAttribute debugAtt = atts[0] as DebuggableAttribute;
                    if (debugAtt.IsJITOptimizerDisabled)
                    {
                        Type type = typeof(Commands);
                        // DeclaredOnly keeps out methods inherited from object, leaving the public
                        // instance methods Commands declares itself.
                        MethodInfo[] methods = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);

                        string[] commStrs = new string[methods.Length];
                        for (int m = 0; m < methods.Length; m++)
                        {
                            MethodInfo info = methods[m];
                            string methodName = info.Name;
                            // Checked before storing so a name never matches itself; the
                            // upper-case comparison treats names differing only in case as
                            // duplicates.
                            bool duplicate = Array.IndexOf(commStrs, methodName.ToUpper()) >= 0;
                            commStrs[m] = methodName.ToUpper();
                            Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\n\t{0}", methodName);
                            if (duplicate) Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\tDUPLICATE!");
                        }
                    }
                }
            }

            public void Terminate()
            {

            }
        }
    }
}
