/*
 * Registers the add-in's commands, each of which forwards straight to a static routine in another
 * class. Each CommandMethod-marked instance method maps the typed command name one-to-one to that
 * routine. The nested PrintCommands class implements IExtensionApplication, so AutoCAD calls its
 * Initialize once when the assembly loads. When the assembly was built with the JIT optimizer
 * disabled, Initialize sets the shared dev flag and echoes this class's public instance method
 * names to the active editor. Public static strings pair commands with a display title and a
 * software name.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;

namespace dordeLin {
	public class Commands {

        /// <summary>
        /// Set to true only by PrintCommands.Initialize in an unoptimized build and otherwise stays
        /// false; nothing in this class reads it.
        /// </summary>
        public static bool dev = false;
        /// <summary>
        /// The software names match the CommandMethod names except for doors, walls and windows,
        /// where they are singular (psDrawDoor against psDrawDoors), so code matching names must
        /// use each as written.
        /// </summary>
        public static string psChangeWallHeightTitle = "Change Wall Height";
        public static string psChangeWallHeightSoftwareName = "psChangeWallHeight";
        public static string psDrawDoorsTitle = "BraviTec Draw Door";
        public static string psDrawDoorsSoftwareName = "psDrawDoor";
        public static string psDrawWallsTitle = "BraviTec Draw Wall";
        public static string psDrawWallsSoftwareName = "psDrawWall";
        public static string psDrawWindowsTitle = "BraviTec Draw Window";
        public static string psDrawWindowsSoftwareName = "psDrawWindow";
        public static string psSetLayersTitle = "Set Architectural Layers";
        public static string psSetLayersSoftwareName = "psSetLayers";

		public class PrintCommands : IExtensionApplication {
			public void Initialize() {
                Assembly assem = Assembly.GetExecutingAssembly();
                // Passing false for inherit returns only attributes on the assembly itself, and an
                // empty array leaves dev false.
                object[] CustAttributes = assem.GetCustomAttributes(typeof(DebuggableAttribute), false);
                if (CustAttributes.Length != 0)
                {
                    if (CustAttributes[0] is DebuggableAttribute)
                    {
                        DebuggableAttribute debuggableAttribute = CustAttributes[0] as DebuggableAttribute;
                        // A typical Debug build sets IsJITOptimizerDisabled, which is the only
                        // signal used here to switch development mode on.
                        if (debuggableAttribute.IsJITOptimizerDisabled == true)
                        {
                            dev = true;
                            Type classType = typeof(Commands);
                            // DeclaredOnly, Public and Instance together return just the command
                            // methods written in Commands, excluding inherited Object members such
                            // as ToString; the static strings and nested PrintCommands are not
                            // methods, so they never appear.
                            MethodInfo[] commands = classType.GetMethods(BindingFlags.DeclaredOnly |  BindingFlags.Public | BindingFlags.Instance);
                            MethodInfo method;
                            for (int i = 0; i < commands.Length; i++)
                            {
                                method = commands[i];
                                // Each name goes on its own tab-indented line of the editor
                                // belonging to whichever drawing is current at load time.
                                Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\n\t{0}", method.Name);
                            }
                        }
                    }
                }
			}
			/// <summary>
			/// Nothing is held between load and unload, so there is nothing to release.
			/// </summary>
			public void Terminate() { }
		}
		/// <summary>
		/// These are instance methods, so AutoCAD creates a Commands object to call them; the
		/// trailing return statements have no effect.
		/// </summary>
		[CommandMethod("psChangeWallHeight")]
		public void psChangeWallHeight() {
			WallHeight.WallHeightMethod();
			return;
		}
		[CommandMethod("psDrawDoors")]
		public void psDrawDoors() {
			// One routine draws both doors and windows, and the lowercase string argument selects
			// which.
			OpeningDraw.OpeningMethod("door");
			return;
		}
		[CommandMethod("psDrawWalls")]
		public void psDrawWalls() {
			Wall.WallMethod();
			return;
		}
		[CommandMethod("psDrawWindows")]
		public void psDrawWindows() {
			OpeningDraw.OpeningMethod("window");
			return;
		}
		[CommandMethod("psFindOtherWallLine")]
		public void psFindOtherWallLine() {
			otherWall.highlightOtherWall();
			return;
		}
		[CommandMethod("psGetWallHeight")]
		public void psGetWallHeight() {
			dordeLin.Methods.getWallHeight();
			return;
		}
		[CommandMethod("psIsDoor")]
		public void psIsDoor() {
			dordeLin.Methods.isDoor();
			return;
		}
		[CommandMethod("psIsDoorLL")]
		public void psIsDoorLL() {
			dordeLin.Methods.isDoorLL();
			return;
		}
		[CommandMethod("psIsDoorLR")]
		public void psIsDoorLR() {
			dordeLin.Methods.isDoorLR();
			return;
		}
		[CommandMethod("psIsDoorUL")]
		public void psIsDoorUL() {
			dordeLin.Methods.isDoorUL();
			return;
		}
		[CommandMethod("psIsDoorUR")]
		public void psIsDoorUR() {
			dordeLin.Methods.isDoorUR();
			return;
		}
		[CommandMethod("psIsWindow")]
		public void psIsWindow() {
			dordeLin.Methods.isWindow();
			return;
		}
		[CommandMethod("psIsWindowGlass")]
		public void psIsWindowGlass() {
			dordeLin.Methods.isWindowGlass();
			return;
		}
		[CommandMethod("psIsWindowJamb")]
		public void psIsWindowJamb() {
			dordeLin.Methods.isWindowJamb();
			return;
		}
		[CommandMethod("psIsWindowLine")]
		public void psIsWindowLine() {
			dordeLin.Methods.isWindowLine();
			return;
		}
		[CommandMethod("psIsWall")]
		public void psIsWall() {
			dordeLin.Methods.isWall();
			return;
		}
		[CommandMethod("psIsWallEndCap")]
		public void psIsWallEndCap() {
			dordeLin.Methods.isWallEndCap();
			return;
		}
		[CommandMethod("psIsWallOpeningJamb")]
		public void psIsWallOpeningJamb() {
			dordeLin.Methods.isWallOpeningJamb();
			return;
		}
		[CommandMethod("psIsWallSegment")]
		public void psIsWallSegment() {
			dordeLin.Methods.isWallSegment();
			return;
		}
		[CommandMethod("psIsWindowSill")]
		public void psIsWindowSill() {
			dordeLin.Methods.isWindowSill();
			return;
		}
		[CommandMethod("psGetWallWidth")]
		public void psGetWallWidth() {
			dordeLin.Methods.getWallWidth();
			return;
		}
		[CommandMethod("psListWallHeights")]
		public void psListWallHeights() {
			dordeLin.Methods.listWallHeights();
			return;
		}
		[CommandMethod("psMatchWallLines")]
		public void psMatchWallLines() {
			dordeLin.Methods.matchWallLines();
			return;
		}
		[CommandMethod("psSetLayers")]
		public void psSetLayers() {
			LayersSetArchForm frm = new LayersSetArchForm();
			// Application.ShowModalDialog blocks the command until the form closes and parents the
			// form to the AutoCAD main window.
			Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(frm);
			frm.Dispose();
		}
        [CommandMethod("psSetLayersClearRegistry")]
        public void psSetLayersClearRegistry() {
			dordeLin.Methods.clearRegistryPsSetLayers();
			return;
		}
		/// <summary>
		/// The command names say "Closed" while the called methods say "Close", so a search by name
		/// must use each spelling as it stands.
		/// </summary>
		[CommandMethod("psWallTrimClosedL")]
		public void psWallTrimClosedL() {
			dordeLin.WallTrim.wallTrimCloseL();
			return;
		}
		[CommandMethod("psWallTrimClosedT")]
		public void psWallTrimClosedT() {
			dordeLin.WallTrim.wallTrimCloseT();
			return;
		}
		[CommandMethod("psWallTrimL")]
		public void psWallTrimL() {
			dordeLin.WallTrim.wallTrimL();
			return;
		}
		[CommandMethod("psWallTrimOpenT")]
		public void psWallTrimOpenT() {
			dordeLin.WallTrim.wallTrimOpenT();
			return;
		}
		[CommandMethod("psWallTrimX")]
		public void psWallTrimX() {
			dordeLin.WallTrim.wallTrimX();
			return;
		}
		[CommandMethod("psWallTrimY")]
		public void psWallTrimY() {
			dordeLin.WallTrim.wallTrimY();
			return;
		}
	}//End class
}//End namespace
