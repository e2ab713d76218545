/*
 * Registers AutoCAD command-line commands. Several of them start Windows utilities through
 * Process.Start, the layer commands hand off to Layers, and two test commands print or highlight
 * data taken from Methods and Selection. A nested extension application runs when the assembly
 * loads. In builds with the JIT optimizer disabled, it lists the public instance command methods
 * and flags names that clash when upper-cased.
 */
using System;
using System.Diagnostics;
using System.Reflection;

using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;

namespace psAcCommon
{
	public class Commands
	{
		public static bool dev = psCommon.registry.pmDebugMessagesValueGet();

		[CommandMethod("cleanmgr")]
		public void cleanmgr()
		{
			System.Diagnostics.Process.Start("cleanmgr.exe");
		}
		[CommandMethod("cmd")]
		public void cmd()
		{
			System.Diagnostics.Process.Start("cmd.exe");
		}
		[CommandMethod("createPs2dLayer")]
		public static void createPs2dLayer()
		{
			Layers.createPs2dLayer();
		}
		[CommandMethod("createPs3dLayer")]
		public static void createPs3dLayer()
		{
			Layers.createPs3dLayer();
		}
		[CommandMethod("dfrgui")]
		public void dfrgui()
		{
			System.Diagnostics.Process.Start("dfrgui.exe");
		}
		[CommandMethod("freezePs2dLayer")]
		public static void freezePs2dLayer()
		{
		    Layers.freezePs2dLayer();
		}
		[CommandMethod("freezePs3dLayer")]
		public static void freezePs3dLayer()
		{
		    Layers.freezePs3dLayer();
		}
		[CommandMethod("msinfo32")]
		public void msinfo32()
		{
			System.Diagnostics.Process.Start("msinfo32.exe");
		}
		[CommandMethod("mycomputer")]
		public void mycomputer()
		{
			System.Diagnostics.Process.Start("explorer.exe");
		}
		[CommandMethod("makeTypicalsFolder")]
		public void makeTypicalsFolder()
		{
			Methods.makeTypicalsFolder();
		}
		[CommandMethod("testAttDefsPartNum")]
		public void testAttDefsPartNum()
		{
			// Prints each entry of Methods.attDefsPartNum on its own line, then a final newline so
			// the next prompt starts on a fresh line.
			foreach (string i in Methods.attDefsPartNum) {
				Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage(string.Format("\n{0}", i));
			}
			Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\n");
		}
		[CommandMethod("testSsGetPsInserts")]
		public void testSsGetPsInserts()
		{
			ObjectIdCollection coll = Selection.ssGetPsInserts("Pick some f-ing inserts with attributes:");
			// A null or empty selection ends the command without starting a transaction.
			if (coll != null && coll.Count > 0) {
				Autodesk.AutoCAD.ApplicationServices.Document AcDocument = Application.DocumentManager.MdiActiveDocument;
				Transaction AcTrans = AcDocument.TransactionManager.StartTransaction();
				using (AcTrans) {
					foreach (ObjectId id in coll) {
						// The as-cast yields null for objects that are not block references, and
						// those are skipped; UpgradeOpen switches the remaining ones from read to
						// write before highlighting.
						BlockReference blkRef = AcTrans.GetObject(id, OpenMode.ForRead) as BlockReference;
						if (blkRef != null) {
							blkRef.UpgradeOpen();
							blkRef.Highlight();
						}
					}
					AcTrans.Commit();
					AcTrans.Dispose();
				}
			}
		}
		[CommandMethod("thawPs2dLayer")]
		public static void thawPs2dLayer()
		{
		    Layers.thawPs2dLayer();
		}
		[CommandMethod("thawPs3dLayer")]
		public static void thawPs3dLayer()
		{
		    Layers.thawPs3dLayer();
		}

		public class psAcCommonPrintCommands : Autodesk.AutoCAD.Runtime.IExtensionApplication
		{
			public void Initialize()
			{
				object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(DebuggableAttribute), false);
				// Only debug builds carry a DebuggableAttribute with IsJITOptimizerDisabled, so
				// release builds skip the listing entirely.
				if (attributes.Length > 0 && attributes[0] is DebuggableAttribute && (attributes[0] as DebuggableAttribute).IsJITOptimizerDisabled) {

					// Static commands such as createPs2dLayer are not returned, because only
					// instance methods are requested.
					MethodInfo[] m = typeof(Commands).GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance);

					string[] n = new string[m.Length];
					for (int i = 0; i < m.Length; i++) {
						string s = m[i].Name;
						n[i] = s.ToUpper();
						Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\n\t{0}", s);
						// n is filled up to index i before the lookup, and Array.IndexOf returns
						// the first match. An index below i therefore means an earlier method had
						// the same upper-cased name, so "cmd" followed by "CMD" prints DUPLICATE
						// on the second.
						if (Array.IndexOf(n, s.ToUpper()) < i) {
							Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\tDUPLICATE!");
						}
					}
				}
			}

			public void Terminate() { }
		}
	}
}
