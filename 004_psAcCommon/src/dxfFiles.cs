/*
 * Brings a catalog symbol's 2D and 3D geometry into the current drawing as block definitions.
 * getDxfFiles works out the .psm archive names from the catalog and symbol names according to the
 * placement option, and falls back to a default archive when the named one is not on disk. It then
 * extracts the symbol's DXF into the temp folder through the native PSClient7z call, loads it into
 * a side database and inserts it into acCurDb. Finally it creates a block icon and deletes the
 * temp DXF. The 3D half repeats the 2D steps but renames the DXF and inserts it under
 * uniqueSpSymbol3D.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;

using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;

using nordeTix;
using Common;
using psCommon;

namespace psAcCommon
{
	public class dxfFiles
	{
		/// <summary>
		/// Called with the archive path, the DXF entry name, the 7z.dll path and the export folder;
		/// its int result is not checked, and success is judged only by whether the DXF file
		/// appears afterwards.
		/// </summary>
		[DllImport("psClient7z.dll", EntryPoint = "PSClient7zDotNET")]
		extern static int PSClient7z(      string FullPathArchive,       string dxf2dFileName,       string sevenZipDllFullPath,       string ExportPath);

		public static void getDxfFiles(
			string psPlacementOptionsValue,
			Database acCurDb,
			string psActiveEnterpriseCode,
			string psCatalog,
			string psSyladsSymbols,
			string symbol2d,
			string symbol3d,
			string uniqueSpSymbol3D,
			bool updateBlockDefinition)
		{
			if (Commands.dev) { nordeTix.Methods.pln("\nstart of getting temp folder path\n\t"); Timer.startTimer(); }
			// GetTempPath returns a path ending in a separator, so file names below are appended
			// with plain string formatting.
			string FullPathSavePointer = System.IO.Path.GetTempPath();
			if (Commands.dev) { Timer.stopTimer(); }

			Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;

			if (Commands.dev) { nordeTix.Methods.pln("\nstart of getting 2d and 3d psm filename\n\t"); Timer.startTimer(); }
			string psm2dFilename = null;
			string psm3dFilename = null;
			// Without an active enterprise code both names stay null, and the path step below then
			// falls back to the default lookups.
			if (valid.str(psActiveEnterpriseCode)) {
				if (registry.isPsPlacementOption2D(psPlacementOptionsValue) || registry.isPsPlacementOption2D3D(psPlacementOptionsValue)) {
					if (valid.str(symbol2d)) {
						psm2dFilename = psCommon.Methods.getPsm2dFilename(psCatalog, symbol2d, false);
					}
				}
				if (registry.isPsPlacementOption3D(psPlacementOptionsValue) || registry.isPsPlacementOption2D3D(psPlacementOptionsValue)) {
					if (valid.str(symbol3d)) {
						psm3dFilename = psCommon.Methods.getPsm3dFilename(psCatalog, symbol3d, false);
					}
				}
			}
			if (Commands.dev) {
				Timer.stopTimer();
				ed.WriteMessage("\npsm2dFilename:\t");
				if (psm2dFilename != null) { ed.WriteMessage(psm2dFilename); } else { ed.WriteMessage("NULL"); }
				ed.WriteMessage("\npsm3dFilename:\t");
				if (psm3dFilename != null) { ed.WriteMessage(psm3dFilename); } else { ed.WriteMessage("NULL"); }
			}

			if (Commands.dev) { nordeTix.Methods.pln("\nstart of creating psm folder/file path\n\t"); Timer.startTimer(); }
			string psm2dPathFile = null;
			string dxf2dFile     = null;
			string psm3dPathFile = null;
			string dxf3dFile     = null;
			// psSyladsSymbols is joined to the file name with no separator, so it has to end with
			// one.
			if (valid.str(psSyladsSymbols)) {
				if (registry.isPsPlacementOption2D(psPlacementOptionsValue) || registry.isPsPlacementOption2D3D(psPlacementOptionsValue)) {
					if (valid.str(psm2dFilename)) { psm2dPathFile = string.Format(@"{0}{1}.psm", psSyladsSymbols, psm2dFilename); }
					// psm2dPathFile is still null when no name was resolved, and File.Exists(null)
					// returns false, so that case also takes the fallback.
					if (!File.Exists(psm2dPathFile)) { // This will find the default 2d option if the one specified does not exist.
						// The fallback catalog key is the first and third characters of psCatalog,
						// so "ABCD" gives "AC"; psCatalog needs at least three characters here.
						psm2dFilename = psCommon.Methods.getPsm2dFilename(string.Format(@"{0}{1}", psCatalog.Substring(0, 1), psCatalog.Substring(2, 1)), symbol2d, true);
						psm2dPathFile = string.Format(@"{0}{1}.psm", psSyladsSymbols, psm2dFilename);
					}
					// The DXF inside the archive is looked up by the symbol name itself, so symbol
					// X1 is extracted as X1.dxf.
					if (valid.str(symbol2d))             { dxf2dFile     = string.Format(@"{0}.dxf", symbol2d); }
				}
				if (registry.isPsPlacementOption3D(psPlacementOptionsValue) || registry.isPsPlacementOption2D3D(psPlacementOptionsValue)) {
					if (valid.str(psm3dFilename)) { psm3dPathFile = string.Format(@"{0}{1}.psm", psSyladsSymbols, psm3dFilename); }
					if (!File.Exists(psm3dPathFile)) { // This will find the default 3d option if the one specified does not exist.
						psm3dFilename = psCommon.Methods.getPsm3dFilename(string.Format(@"{0}{1}", psCatalog.Substring(0, 1), psCatalog.Substring(2, 1)), symbol3d, true);
						psm3dPathFile = string.Format(@"{0}{1}.psm", psSyladsSymbols, psm3dFilename);
					}
					if (valid.str(symbol3d))             { dxf3dFile     = string.Format(@"{0}.dxf", symbol3d); }
				}
			}
			if (Commands.dev) {
				Timer.stopTimer();
				ed.WriteMessage("\npsm2dPathFile:\t");
				if (psm2dPathFile != null) { ed.WriteMessage(psm2dPathFile); } else { ed.WriteMessage("NULL"); }
				ed.WriteMessage("\ndxf2dFile:\t");
				if (dxf2dFile     != null) { ed.WriteMessage(dxf2dFile    ); } else { ed.WriteMessage("NULL"); }
				ed.WriteMessage("\npsm3dPathFile:\t");
				if (psm3dPathFile != null) { ed.WriteMessage(psm3dPathFile); } else { ed.WriteMessage("NULL"); }
				ed.WriteMessage("\ndxf3dFile:\t");
				if (dxf3dFile     != null) { ed.WriteMessage(dxf3dFile    ); } else { ed.WriteMessage("NULL"); }
			}

			if (Commands.dev) { nordeTix.Methods.pln("\nstart of setting 7Zip path\n\t"); Timer.startTimer(); }
			// 7z.dll is expected in the same folder as this assembly.
			string sevenZipDllFullPath = Path.Combine(Path.GetDirectoryName(typeof(dxfFiles).Assembly.Location), "7z.dll");
			if (Commands.dev) { Timer.stopTimer(); }

			if (Commands.dev) { nordeTix.Methods.pln("\nstart of 2d dxf file extracation from psm file\n\t"); Timer.startTimer(); }
			string dxf2dPathFile = string.Format("{0}{1}", FullPathSavePointer, dxf2dFile);
			FileInfo dxf2dFileInfo = new FileInfo(dxf2dPathFile);
			// Extraction is skipped when a DXF of that name is already in the temp folder, unless
			// updateBlockDefinition forces a fresh copy.
			if (
				(!dxf2dFileInfo.Exists || updateBlockDefinition) &&
				valid.str(psm2dPathFile) &&
				valid.str(dxf2dFile) &&
				valid.str(FullPathSavePointer)
			) {
				if (Commands.dev) { Timer.stopTimer(); nordeTix.Methods.pln("\nstart of 2d dxf file extracation from psm file - if statement entered\n\t"); Timer.startTimer(); }
				PSClient7z(psm2dPathFile, dxf2dFile, sevenZipDllFullPath, FullPathSavePointer);
				if (Commands.dev) { Timer.stopTimer(); nordeTix.Methods.pln("\nstart of 2d dxf file extracation from psm file - ExtractFiles extraction complete\n\t"); Timer.startTimer(); }
				// FileInfo caches the file's state, so a new instance is needed to see the file
				// the native call just wrote.
				dxf2dFileInfo = new FileInfo(dxf2dPathFile);
			}
			if (Commands.dev) { nordeTix.Methods.pln("\nend of 2d dxf file extracation from psm file\n\t"); Timer.stopTimer(); }
			
			if (Commands.dev) { nordeTix.Methods.pln("\nstart of 2d dxf import\n\t"); Timer.startTimer(); }
			if (dxf2dFileInfo != null && dxf2dFileInfo.Exists) {
				if (Commands.dev) { Timer.stopTimer(); nordeTix.Methods.pln("\n2d dxf file import - if statement entered\n\t"); Timer.startTimer(); }
				Database dxf2dDatabase = null;
				if (Commands.dev) { Timer.stopTimer(); nordeTix.Methods.pln("\n2d dxf file import - Database established\n\t"); Timer.startTimer(); }
				// DxfIn needs a database built without a default drawing. The import log goes to
				// log.txt in the temp folder.
				dxf2dDatabase = new Database(false, true);
				try {
				if (Commands.dev) { Timer.stopTimer(); nordeTix.Methods.pln("\n2d dxf file import - new Database defined\n\t"); Timer.startTimer(); }
				dxf2dDatabase.DxfIn(dxf2dFileInfo.FullName, string.Format(@"{0}{1}", FullPathSavePointer, "log.txt"));
				if (Commands.dev) { Timer.stopTimer(); nordeTix.Methods.pln("\n2d dxf file import - DxfIn run\n\t"); Timer.startTimer(); }
				// Copies the DXF's model space into acCurDb as a block definition named symbol2d;
				// the finally disposes the side database even if DxfIn or Insert throws.
				acCurDb.Insert(symbol2d, dxf2dDatabase, updateBlockDefinition);
				if (Commands.dev) { Timer.stopTimer(); nordeTix.Methods.pln("\n2d dxf file import - inserted into current database\n\t"); Timer.startTimer(); }
				} finally { dxf2dDatabase.Dispose(); }
				if (Commands.dev) { Timer.stopTimer(); nordeTix.Methods.pln("\n2d dxf file import - database disposed\n\t"); Timer.startTimer(); }
				nordeTix.Methods.runBlockIconCommand(symbol2d); // Generate a preview (thumbnail) image for the block.
				if (Commands.dev) { Timer.stopTimer(); nordeTix.Methods.pln("\n2d dxf file import - block icon created\n\t"); Timer.startTimer(); }
			}
			if (Commands.dev) { nordeTix.Methods.pln("\nend of 2d dxf import\n\t"); Timer.stopTimer(); }
			// Deleting the extracted DXF means a later call finds no copy in the temp folder and
			// extracts again.
			if (dxf2dFileInfo.Exists) { System.IO.File.Delete(dxf2dPathFile); }

			if (Commands.dev) { nordeTix.Methods.pln("\nstart of 3d dxf file extracation from psm file\n\t"); Timer.startTimer(); }
			string dxf3dPathFile = string.Format("{0}{1}", FullPathSavePointer, dxf3dFile);
			FileInfo dxf3dFileInfo = new FileInfo(dxf3dPathFile);
			if (
				(!dxf3dFileInfo.Exists || updateBlockDefinition) &&
				valid.str(psm3dPathFile) &&
				valid.str(dxf3dFile) &&
				valid.str(FullPathSavePointer)
			) {
				if (Commands.dev) { Timer.stopTimer(); nordeTix.Methods.pln("\nstart of 3d dxf file extracation from psm file - ExtractFile if statement entered\n\t"); Timer.startTimer(); }
				PSClient7z(psm3dPathFile, dxf3dFile, sevenZipDllFullPath, FullPathSavePointer);
				if (Commands.dev) { Timer.stopTimer(); nordeTix.Methods.pln("\nstart of 3d dxf file extracation from psm file - ExtractFiles extraction complete\n\t"); Timer.startTimer(); }
				dxf3dFileInfo = new FileInfo(dxf3dPathFile);
			}
			if (Commands.dev) { nordeTix.Methods.pln("\nend of 3d dxf file extracation from psm file\n\t"); Timer.stopTimer(); }

			if (Commands.dev) { nordeTix.Methods.pln("\nstart of 3d dxf import\n\t"); Timer.startTimer(); }
			if (dxf3dFileInfo != null && dxf3dFileInfo.Exists) {
				if (Commands.dev) { Timer.stopTimer(); nordeTix.Methods.pln("\n3d dxf file import - if statement entered\n\t"); Timer.startTimer(); }
				Database dxf3dDatabase = null;
				if (Commands.dev) { Timer.stopTimer(); nordeTix.Methods.pln("\n3d dxf file import - Database established\n\t"); Timer.startTimer(); }
				// The 3D DXF is moved to a file named after uniqueSpSymbol3D, matching the block
				// it becomes. A leftover file with that name is deleted first because File.Move
				// fails when the target exists.
				string uniqueDxf3dPathFile = string.Format(@"{0}{1}.dxf", FullPathSavePointer, uniqueSpSymbol3D);
				if (Commands.dev) { Timer.stopTimer(); nordeTix.Methods.pln("\n3d dxf file import - string uniqueDxf3dPathFile defined\n\t"); Timer.startTimer(); }
				FileInfo uniqueDxf3dPathFileInfo = new FileInfo(uniqueDxf3dPathFile);
				if (Commands.dev) { Timer.stopTimer(); nordeTix.Methods.pln("\n3d dxf file import - FileInfo uniqueDxf3dPathFile defined\n\t"); Timer.startTimer(); }
				if (uniqueDxf3dPathFileInfo.Exists) { File.Delete(uniqueDxf3dPathFile); }
				if (Commands.dev) { Timer.stopTimer(); nordeTix.Methods.pln("\n3d dxf file import - uniqueDxf3dPathFile deleted, if needed\n\t"); Timer.startTimer(); }
				File.Move(dxf3dFileInfo.FullName, uniqueDxf3dPathFile);
				if (Commands.dev) { Timer.stopTimer(); nordeTix.Methods.pln("\n3d dxf file import - uniqueDxf3dPathFile moved\n\t"); Timer.startTimer(); }
				// The renamed file stays in the temp folder after import and is only removed when
				// the same unique name is imported again.
				uniqueDxf3dPathFileInfo = new FileInfo(uniqueDxf3dPathFile);
				if (Commands.dev) { Timer.stopTimer(); nordeTix.Methods.pln("\n3d dxf file import - uniqueDxf3dPathFile redefined for confirmation\n\t"); Timer.startTimer(); }
				if (uniqueDxf3dPathFileInfo.Exists) {
					if (Commands.dev) { Timer.stopTimer(); nordeTix.Methods.pln("\n3d dxf file import - uniqueDxf3dPathFile exists\n\t"); Timer.startTimer(); }
					dxf3dDatabase = new Database(false, true);
					try {
					if (Commands.dev) { Timer.stopTimer(); nordeTix.Methods.pln("\n3d dxf file import - uniqueDxf3dPathFile redefined for confirmation\n\t"); Timer.startTimer(); }
					dxf3dDatabase.DxfIn(uniqueDxf3dPathFileInfo.FullName, string.Format(@"{0}{1}", FullPathSavePointer, "log.txt"));
					if (Commands.dev) { Timer.stopTimer(); nordeTix.Methods.pln("\n3d dxf file import - DxfIn run\n\t"); Timer.startTimer(); }
					acCurDb.Insert(uniqueSpSymbol3D, dxf3dDatabase, updateBlockDefinition);
					if (Commands.dev) { Timer.stopTimer(); nordeTix.Methods.pln("\n3d dxf file import - inserted into current database\n\t"); Timer.startTimer(); }
					} finally { dxf3dDatabase.Dispose(); }
					if (Commands.dev) { Timer.stopTimer(); nordeTix.Methods.pln("\n3d dxf file import - database disposed\n\t"); Timer.startTimer(); }
				}
				nordeTix.Methods.runBlockIconCommand(uniqueSpSymbol3D); // Generate a preview (thumbnail) image for the block.
				if (Commands.dev) { Timer.stopTimer(); nordeTix.Methods.pln("\n3d dxf file import - block icon created\n\t"); Timer.startTimer(); }
			}
			// dxf3dFileInfo still holds its state from before the move, and File.Delete does
			// nothing when the file is no longer at that path.
			if (dxf3dFileInfo.Exists) { System.IO.File.Delete(dxf3dPathFile); }

			// Only one message is printed: a missing 2D DXF is reported ahead of a missing 3D one,
			// and a side whose DXF name was never set reports nothing.
			if (valid.str(dxf2dFile) && !dxf2dFileInfo.Exists) { nordeTix.Methods.pln(string.Format("Failed to find the 2D DXF file:  {0} in {1}.psm", symbol2d, psm2dFilename)); }
			else if (valid.str(dxf3dFile) && !dxf3dFileInfo.Exists) { nordeTix.Methods.pln(string.Format("Failed to find the 3D DXF file:  {0} in {1}.psm", symbol3d, psm3dFilename)); }
			// Runs on every call, including calls where nothing was extracted or imported.
			GC.Collect();
			GC.WaitForPendingFinalizers();
		}
	}
}
