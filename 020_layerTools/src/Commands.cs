/*
 * Registers AutoCAD commands that change layer states across the whole drawing or for a selection,
 * list layers and their entities, and exercise layer helpers. Each command is a thin wrapper that
 * forwards to static methods of Methods or ListEntitiesOnLayer, which do the actual work. The
 * three static properties look up the active document again on every access, so they follow
 * whichever drawing is current. A nested extension-application class runs when the assembly loads.
 * In unoptimized builds it prints every public static method name of Commands and flags names that
 * clash once uppercased.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using Application = Autodesk.AutoCAD.ApplicationServices.Application;
using nordeTix;

namespace layerTools
{
    public class Commands
    {
        #region var

        public static Document acActiveDoc { get { return Application.DocumentManager.MdiActiveDocument; } }
        public static Editor acDocEd { get { return acActiveDoc.Editor; } }
        public static Database acCurDb { get { return acActiveDoc.Database; } }

        #endregion

        [CommandMethod("layersAllOn")]
        public static void layersAllOn()
        {
            // The first argument selects the operation inside Methods.layersAllDoIt, numbered 0
            // through 5 across these six commands. The two flags are passed as given: true for on
            // and thaw, false for the other four.
            Methods.layersAllDoIt(0, true, true);
        }

        [CommandMethod("layersAllOff")]
        public static void layersAllOff()
        {
            Methods.layersAllDoIt(1, false, false);
        }

        [CommandMethod("layersAllThaw")]
        public static void layersAllThaw()
        {
            Methods.layersAllDoIt(2, true, true);
        }

        [CommandMethod("layersAllFreeze")]
        public static void layersAllFreeze()
        {
            Methods.layersAllDoIt(3, false, false);
        }

        [CommandMethod("layersAllFreezeXref")]
        public static void layersAllFreezeXref()
        {
            Methods.layersAllDoIt(4, false, false);
        }

        [CommandMethod("layersAllUnlock")]
        public static void layersAllUnlock()
        {
            Methods.layersAllDoIt(5, false, false);
        }

        [CommandMethod("layersOffSelected")]
        public static void layersOffSelected()
        {
            // The string names the state change that selectedLyrOnFrzOrLck applies, here Off, and
            // below Freeze and Lock.
            Methods.selectedLyrOnFrzOrLck("Off");
        }

        [CommandMethod("layersFreezeSelected")]
        public static void layersFreezeSelected()
        {
            Methods.selectedLyrOnFrzOrLck("Freeze");
        }

        [CommandMethod("layersLockSelected")]
        public static void layersLockSelected()
        {
            Methods.selectedLyrOnFrzOrLck("Lock");
        }

        [CommandMethod("listAllLayers")]
        public static void listAllLayer()
        {
            // Runs the -LAYER command's ? option with * as the pattern, so every layer is listed;
            // the trailing empty string answers the next prompt like Enter.
            CommandLine.Command("_-layer", "?", "*", "");
        }

        [CommandMethod("listEntitiesOnLayer")]
        public static void listEntitiesOnLayer()
        {
            ListEntitiesOnLayer.listEntitiesOnLayerMethod();
        }

        [CommandMethod("testCurrentLayer")]
        public static void testCurrentLayer()
        {
            MessageBox.Show(Methods.currentLayer());
        }

        [CommandMethod("testAllLayers")]
        public static void testAllLayers()
        {
            string[] list = Methods.allLayerNames(true, null);
            foreach (string str in list)
                acDocEd.WriteMessage("\n" + str);
        }

        [CommandMethod("testAllBlocksWithLayer")]
        public static void testAllBlocksWithLayer()
        {
            // Only layer 0 is queried; edit the literal to test another layer.
            string[] list = Methods.listBlocksWithThisLayer("0");
            foreach (string str in list)
                acDocEd.WriteMessage("\n" + str);
            acDocEd.WriteMessage("\n");
        }

        [CommandMethod("testBlockAllLayers")]
        public static void testBlockAllLayers()
        {
            Methods.blockAllLayers();
        }

        [CommandMethod("testCreateLayer")]
        public static void testCreateLayer()
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;

            Editor ed = acDoc.Editor;

            PromptResult getStirng;
            string lyrName = null;

            // Repeats until the user cancels or a layer is created, since lyrName is set only on
            // creation. For example, entering an existing name, then a new one, loops twice and
            // creates the second.
            do
            {
                PromptStringOptions pSop = new PromptStringOptions("Enter name of new layer to be created: ");
                pSop.AllowSpaces = true;
                getStirng = ed.GetString(pSop);
                // Any status other than OK skips the check; only Cancel leaves the loop, so other
                // statuses prompt again.
                if (getStirng.Status == PromptStatus.OK)
                {
                    if (Methods.existLayer(getStirng.StringResult) == false)
                    {
                        // The assignment inside the argument sets lyrName, which is what ends the
                        // loop.
                        Methods.createLayer(lyrName = getStirng.StringResult);
                    }
                    else if (Methods.existLayer(getStirng.StringResult) == true)
                    {
                        // lyrName stays null here, so the loop asks for another name.
                        MessageBox.Show("The layer name you entered already exists in this drawing.\nPlease enter a new layer name.", "Create Layer", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            } while (getStirng.Status != PromptStatus.Cancel && lyrName == null);
        }

        /// <summary>
        /// AutoCAD calls Initialize when the assembly loads and Terminate when it unloads.
        /// </summary>
        public class layerToolsPrintCommands : IExtensionApplication
        {
            public void Initialize()
            {
                Assembly assem = Assembly.GetExecutingAssembly();
                object[] attributes = assem.GetCustomAttributes(typeof(DebuggableAttribute), false);
                if (attributes.Length > 0 && attributes[0] is DebuggableAttribute)
                {
                    DebuggableAttribute debuggableAttribute = attributes[0] as DebuggableAttribute;
                    // The JIT optimizer is disabled in debug builds, so the listing appears only
                    // there.
                    if (debuggableAttribute.IsJITOptimizerDisabled)
                    {
                        Type type = typeof(Commands);
                        // DeclaredOnly keeps this to members of Commands itself. Because
                        // Initialize is an instance method of the nested class, it is not
                        // included.
                        MethodInfo[] methods = type.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly);
                        List<string> methodNames = new List<string>();
                        for (int i = 0; i < methods.Length; ++i)
                        {
                            MethodInfo method = methods[i];
                            // Skips compiler-named members such as the property getters behind
                            // acActiveDoc, acDocEd and acCurDb.
                            if (method.IsSpecialName) continue;
                            // These are C# method names, not command names: listAllLayer is
                            // printed although its command is listAllLayers.
                            string name = method.Name;
                            Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\n\t{0}", name);
                            // Names are compared in uppercase, so two methods differing only by
                            // case get the second flagged.
                            if (methodNames.IndexOf(name.ToUpper()) >= 0)
                                Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\tDUPLICATE!");
                            methodNames.Add(name.ToUpper());
                        }
                    }
                }
            }

            public void Terminate()
            { }
        }
    }
}
