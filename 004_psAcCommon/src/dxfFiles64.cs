/*
 * Loads a 2D symbol, a 3D symbol or both into the current drawing as block definitions, taking
 * each symbol's DXF out of a .psm archive through the native PSClient7z routine. getDxfFiles first
 * works out the .psm file names and full paths for the sides the placement option asks for. When
 * the first .psm path is not on disk, it falls back to a shortened catalog code. Each side then
 * extracts its DXF into the user temp folder, reads it into a side database, inserts that into
 * acCurDb as a block, runs BLOCKICON on the block and deletes the temp DXF. The 2D side finishes
 * before the 3D side starts, and when Commands.dev is set every step is timed and traced on the
 * command line.
 */
using System;
using System.Runtime.InteropServices;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;

using ac = nordeTix.Methods;
using valid = Common.valid;

using ps = psCommon.Methods;

namespace psAcCommon
{
    /// <summary>
    /// The class holds no state; its one public method does all the work on each call.
    /// </summary>
    public class dxfFiles64
    {
        //DLL psClient7z64.dll import statement

        [DllImport("psClient7z64.dll", EntryPoint = "PSClient7zDotNET")]

        //PASS BACK TO THE CALLING ROUTINE - int PSClient7z
        //PASS INTO THE C++ ROUTINE - string FullPathArchive, string dxf2dFileName, string sevenZipDllFullPath, string ExportPath
        static extern int PSClient7z(string FullPathArchive, string dxf2dFileName, string sevenZipDllFullPath, string ExportPath);
        
        /// <summary>
        /// psPlacementOptionsValue picks 2D, 3D or both. symbol2d names both the 2D DXF and the 2D
        /// block, while the 3D block is named uniqueSpSymbol3D rather than symbol3d.
        /// updateBlockDefinition forces extraction even when a DXF of that name already sits in the
        /// temp folder, and it is also passed on to Database.Insert. An active document must exist,
        /// because the editor is read from MdiActiveDocument.
        /// </summary>
        public static void getDxfFiles(string psPlacementOptionsValue, Database acCurDb, string psActiveEnterpriseCode, string psCatalog, string psSyladsSymbols, string symbol2d, string symbol3d, string uniqueSpSymbol3D, bool updateBlockDefinition)
        {
            //get temporary folder path
            if (Commands.dev)
            {
                ac.pln("\nstart of getting temp folder path\n\t");
                nordeTix.Timer.startTimer();
            }
            // GetTempPath returns a path ending in a directory separator, which is why later paths
            // are built by plain "{0}{1}" concatenation.
            string tempFolderPath = System.IO.Path.GetTempPath();
            if (Commands.dev)
            {
                nordeTix.Timer.stopTimer();
            }
            // Used only for the dev trace output below.
            Editor acDocEd = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor;


            #region declare values
            //filename for 2d and 3Dm without path info

            //get psm filenames
            if (Commands.dev)
            {
                ac.pln("\nstart of getting 2d and 3d psm filename\n\t");
                nordeTix.Timer.startTimer();
            }
            string psm2dFilename = null;
            string psm3dFilename = null;

            // Without a valid enterprise code both .psm names stay null here, but the fallback in
            // the path step below can still supply them.
            if (valid.str(psActiveEnterpriseCode))
            {
                if (psCommon.registry.isPsPlacementOption2D(psPlacementOptionsValue) || psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue))
                {
                    if (valid.str(symbol2d))
                    {
                        // This call passes false; the fallback below passes true together with a
                        // two-character catalog code.
                        psm2dFilename = ps.getPsm2dFilename(psCatalog, symbol2d, false);
                    }
                }
                if (psCommon.registry.isPsPlacementOption3D(psPlacementOptionsValue) || psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue))
                {
                    if (valid.str(symbol3d))
                    {
                        psm3dFilename = ps.getPsm3dFilename(psCatalog, symbol3d, false);
                    }
                }
            }
            // In dev mode each resolved name is echoed, with NULL when that side was skipped or
            // had no symbol.
            if (Commands.dev)
            {
                nordeTix.Timer.stopTimer();

                acDocEd.WriteMessage("\npsm2dFilename:\t");
                if (psm2dFilename != null)
                {
                    acDocEd.WriteMessage(psm2dFilename);
                }
                else
                {
                    acDocEd.WriteMessage("NULL");
                }

                acDocEd.WriteMessage("\npsm3dFilename:\t");
                if (psm3dFilename != null)
                {
                    acDocEd.WriteMessage(psm3dFilename);
                }
                else
                {
                    acDocEd.WriteMessage("NULL");
                }
            }

            //complete path and file name
            if (Commands.dev)
            {
                ac.pln("\nstart of creating psm folder/file path\n\t");
                nordeTix.Timer.startTimer();
            }
            string psm2dPathFile = null;
            string dxf2dFile = null;

            string psm3dPathFile = null;
            string dxf3dFile = null;

            // psSyladsSymbols is the symbol folder and is joined to the file name with no
            // separator added, so it has to end with one; a folder "sym\" and a name "A1" give
            // "sym\A1.psm".
            if (valid.str(psSyladsSymbols))
            {
                if (psCommon.registry.isPsPlacementOption2D(psPlacementOptionsValue) || psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue))
                {
                    if (valid.str(psm2dFilename))
                    {
                        psm2dPathFile = string.Format("{0}{1}.psm", psSyladsSymbols, psm2dFilename);
                    }
                    // Runs when the primary .psm is absent, and also when psm2dPathFile is still
                    // null, because File.Exists returns false for null. The fallback catalog code
                    // keeps the first and third characters, so "ABCD" becomes "AC". psCatalog
                    // therefore needs at least three characters here, or Substring throws.
                    if (!System.IO.File.Exists(psm2dPathFile))
                    {
                        psm2dFilename = psCommon.Methods.getPsm2dFilename(psCatalog.Substring(0,1) + psCatalog.Substring(2,1), symbol2d, true);
                        psm2dPathFile = string.Format("{0}{1}.psm", psSyladsSymbols, psm2dFilename);
                    }
                    if (valid.str(symbol2d))
                    {
                        // The symbol plus ".dxf" is both the name passed to PSClient7z and the
                        // file name looked for in the temp folder; "S100" gives "S100.dxf".
                        dxf2dFile = string.Format("{0}.dxf", symbol2d);
                    }
                }
                if (psCommon.registry.isPsPlacementOption3D(psPlacementOptionsValue) || psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue))
                {
                    if (valid.str(psm3dFilename))
                    {
                        psm3dPathFile = string.Format("{0}{1}.psm", psSyladsSymbols, psm3dFilename);
                    }
                    // Same fallback as the 2D side, using the 3D name lookup and symbol3d.
                    if (!System.IO.File.Exists(psm3dPathFile))
                    {
                        psm3dFilename = psCommon.Methods.getPsm3dFilename(psCatalog.Substring(0, 1) + psCatalog.Substring(2, 1), symbol3d, true);
                        psm3dPathFile = string.Format("{0}{1}.psm", psSyladsSymbols, psm3dFilename);
                    }
                    if (valid.str(symbol3d))
                    {
                        dxf3dFile = string.Format("{0}.dxf", symbol3d);
                    }
                }
            }

            if (Commands.dev)
            {
                nordeTix.Timer.stopTimer();

                acDocEd.WriteMessage("\npsm2dPathFile:\t");
                if (psm2dPathFile != null)
                {
                    acDocEd.WriteMessage(psm2dPathFile);
                }
                else
                {
                    acDocEd.WriteMessage("NULL");
                }

                acDocEd.WriteMessage("\ndxf2dFile:\t");
                if (dxf2dFile != null)
                {
                    acDocEd.WriteMessage(dxf2dFile);
                }
                else
                {
                    acDocEd.WriteMessage("NULL");
                }

                acDocEd.WriteMessage("\npsm3dPathFile:\t");
                if (psm3dPathFile != null)
                {
                    acDocEd.WriteMessage(psm3dPathFile);
                }
                else
                {
                    acDocEd.WriteMessage("NULL");
                }
                
                acDocEd.WriteMessage("\ndxf3dFile:\t");
                if (dxf3dFile != null)
                {
                    acDocEd.WriteMessage(dxf3dFile);
                }
                else
                {
                    acDocEd.WriteMessage("NULL");
                }
            }
            #endregion

            #region 7z DLL
            if (Commands.dev)
            {
                ac.pln("\nstart of setting 7Zip path\n\t");
                nordeTix.Timer.startTimer();
            }
            // 7z.dll is expected in the same folder as this assembly, and its full path is handed
            // to PSClient7z on both sides.
            string sevenZipDllFullPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(dxfFiles64).Assembly.Location), "7z.dll");

            if (Commands.dev)
            {
                nordeTix.Timer.stopTimer();
            }
            #endregion

            #region 2d
            /****
             * 
             * 2D LOAD
             ***/
            if (Commands.dev)
            {
                ac.pln("\nstart of 2d dxf file extraction from psm file\n\t");
                nordeTix.Timer.startTimer();
            }

            // When dxf2dFile is null, the path is just the temp folder itself. FileInfo.Exists is
            // false for a directory and the guard below fails on dxf2dFile, so nothing is
            // extracted, imported or deleted for 2D.
            string path = string.Format("{0}{1}",tempFolderPath, dxf2dFile);
            System.IO.FileInfo fi = new System.IO.FileInfo(path);
            // Extraction is skipped when a DXF of that name is already in the temp folder, unless
            // updateBlockDefinition is set. It also requires the archive path, the DXF name and
            // the temp folder to be valid.
            if ((!fi.Exists || updateBlockDefinition) && valid.str(psm2dPathFile) && valid.str(dxf2dFile) && valid.str(tempFolderPath))
            {
                if (Commands.dev)
                {
                    nordeTix.Timer.stopTimer();
                    ac.pln("\nstart of 2d dxf file extraction from psm file - if statement entered\n\t");
                    nordeTix.Timer.startTimer();
                }
                // The returned int is not examined; success is judged only by whether the DXF
                // shows up at path afterwards.
                PSClient7z(psm2dPathFile, dxf2dFile, sevenZipDllFullPath, tempFolderPath);
                if (Commands.dev)
                {
                    nordeTix.Timer.stopTimer();
                    ac.pln("\nstart of 2d dxf file extraction from psm file - ExtractFiles extraction complete\n\t");
                    nordeTix.Timer.startTimer();
                }

                // A new FileInfo is needed because FileInfo caches its Exists state, and the old
                // instance was already checked before extraction.
                fi = new System.IO.FileInfo(path);
            }
            if (Commands.dev)
            {
                ac.pln("\nend of 2d dxf file extracation from psm file\n\t");
                nordeTix.Timer.stopTimer();
            }



            //******insert to database
            if (fi != null && fi.Exists)
            {
                if (Commands.dev)
                {
                    nordeTix.Timer.stopTimer();
                    ac.pln("\n2d dxf file import - if statement entered\n\t");
                    nordeTix.Timer.startTimer();
                }
                Autodesk.AutoCAD.DatabaseServices.Database d = null;
                if (Commands.dev)
                {
                    nordeTix.Timer.stopTimer();
                    ac.pln("\n2d dxf file import - Database established\n\t");
                    nordeTix.Timer.startTimer();
                }
                // The side database is built with no default drawing and no document, so DxfIn can
                // fill it from the file. The try/finally disposes it even if DxfIn or Insert
                // throws.
                d = new Database(false, true);
                try {
                if (Commands.dev)
                {
                    nordeTix.Timer.stopTimer();
                    ac.pln("\n2d dxf file import - new Database defined\n\t");
                    nordeTix.Timer.startTimer();
                }
                // DxfIn writes its log to log.txt in the temp folder, and the 3D import below
                // writes to the same file.
                d.DxfIn(fi.FullName, string.Format("{0}{1}", tempFolderPath, "log.txt"));
                if (Commands.dev)
                {
                    nordeTix.Timer.stopTimer();
                    ac.pln("\n2d dxf file import - DxfIn run\n\t");
                    nordeTix.Timer.startTimer();
                }
                // Database.Insert turns the DXF drawing into a block definition named symbol2d in
                // the current drawing.
                acCurDb.Insert(symbol2d, d, updateBlockDefinition);
                if (Commands.dev)
                {
                    nordeTix.Timer.stopTimer();
                    ac.pln("\n2d dxf file import - inserted into current database\n\t");
                    nordeTix.Timer.startTimer();
                }
                } finally { d.Dispose(); }

                if (Commands.dev)
                {
                    nordeTix.Timer.stopTimer();
                    ac.pln("\n2d dxf file import - database disposed\n\t");
                    nordeTix.Timer.startTimer();
                }

                // Runs the BLOCKICON command on the new block by handing a text argument list to
                // ac.acedCmd. The leading "._" asks for the built-in, English-named command
                // whatever the language or any redefinition.
                using (ResultBuffer rbFrom = new ResultBuffer())
                {
                    rbFrom.Add(new TypedValue((int)LispDataType.Text, "._BLOCKICON"));
                    rbFrom.Add(new TypedValue((int)LispDataType.Text, symbol2d));

                    ac.acedCmd(rbFrom.UnmanagedObject);
                }

                if (Commands.dev)
                {
                    nordeTix.Timer.stopTimer();
                    ac.pln("\n2d dxf file import - block icon created\n\t");
                    nordeTix.Timer.startTimer();
                }
            }
            if (Commands.dev)
            {
                ac.pln("\nend of 2d dxf import\n\t");
                nordeTix.Timer.stopTimer();
            }
            // fi reflects the state after extraction, so a DXF that was found or extracted here is
            // removed once the import is done.
            if (fi.Exists)
            {
                System.IO.File.Delete(path);
            }
            #endregion

            #region 3d
            /*
             * 
             * 3D LOAD
             */
            if (Commands.dev)
            {
                ac.pln("\nstart of 3d dxf file extraction from psm file\n\t");
                nordeTix.Timer.startTimer();
            }
            // Same null-name behaviour as the 2D path above.
            string path2 = string.Format("{0}{1}", tempFolderPath, dxf3dFile);
            System.IO.FileInfo fileInfo3d = new System.IO.FileInfo(path2);
            if ((!fileInfo3d.Exists || updateBlockDefinition) && valid.str(psm3dPathFile) && valid.str(dxf3dFile) && valid.str(tempFolderPath))
            {
                if (Commands.dev)
                {
                    nordeTix.Timer.stopTimer();
                    ac.pln("\nstart of 3d dxf file extraction from psm file - ExtractFile if statement entered\n\t");
                    nordeTix.Timer.startTimer();
                }
                PSClient7z(psm3dPathFile, dxf3dFile, sevenZipDllFullPath, tempFolderPath);
                if (Commands.dev)
                {
                    nordeTix.Timer.stopTimer();
                    ac.pln("\nstart of 3d dxf file extraction from psm file - ExtractFiles extraction complete\n\t");
                    nordeTix.Timer.startTimer();
                }
                fileInfo3d = new System.IO.FileInfo(path2);
            }
            if (Commands.dev)
            {
                ac.pln("\nend of 3d dxf file extraction from psm file\n\t");
                nordeTix.Timer.stopTimer();
            }

            //******insert to database
            if (Commands.dev)
            {
                ac.pln("\nstart of 3d dxf import\n\t");
                nordeTix.Timer.startTimer();
            }
            if (fileInfo3d != null && fileInfo3d.Exists)
            {
                if (Commands.dev)
                {
                    nordeTix.Timer.stopTimer();
                    ac.pln("\n3d dxf file import - if statement entered\n\t");
                    nordeTix.Timer.startTimer();
                }
                Autodesk.AutoCAD.DatabaseServices.Database d = null;
                if (Commands.dev)
                {
                    nordeTix.Timer.stopTimer();
                    ac.pln("\n3d dxf file import - Database established\n\t");
                    nordeTix.Timer.startTimer();
                }

                // The 3D DXF is renamed to uniqueSpSymbol3D plus ".dxf" before import. Any earlier
                // file with that name is deleted first, because File.Move throws when the
                // destination already exists.
                string uniqueDxf3dPathFile = string.Format("{0}{1}.dxf", tempFolderPath, uniqueSpSymbol3D);
                if (Commands.dev)
                {
                    nordeTix.Timer.stopTimer();
                    ac.pln("\n3d dxf file import - string uniqueDxf3dPathFile defined\n\t");
                    nordeTix.Timer.startTimer();
                }
                System.IO.FileInfo fileInfoDxf3D = new System.IO.FileInfo(uniqueDxf3dPathFile);
                if (Commands.dev)
                {
                    nordeTix.Timer.stopTimer();
                    ac.pln("\n3d dxf file import - FileInfo uniqueDxf3dPathFile defined\n\t");
                    nordeTix.Timer.startTimer();
                }
                if (fileInfoDxf3D.Exists)
                {
                    System.IO.File.Delete(uniqueDxf3dPathFile);
                }
                if (Commands.dev)
                {
                    nordeTix.Timer.stopTimer();
                    ac.pln("\n3d dxf file import - uniqueDxf3dPathFile deleted, if needed\n\t");
                    nordeTix.Timer.startTimer();
                }
                System.IO.File.Move(fileInfo3d.FullName, uniqueDxf3dPathFile);
                if (Commands.dev)
                {
                    nordeTix.Timer.stopTimer();
                    ac.pln("\n3d dxf file import - uniqueDxf3dPathFile moved\n\t");
                    nordeTix.Timer.startTimer();
                }
                // Re-created so that Exists reflects the file after the move, not the cached
                // result from before it.
                fileInfoDxf3D = new System.IO.FileInfo(uniqueDxf3dPathFile);
                if (Commands.dev)
                {
                    nordeTix.Timer.stopTimer();
                    ac.pln("\n3d dxf file import - uniqueDxf3dPathFile redefined for confirmation\n\t");
                    nordeTix.Timer.startTimer();
                }
                if (fileInfoDxf3D.Exists)
                {
                    if (Commands.dev)
                    {
                        nordeTix.Timer.stopTimer();
                        ac.pln("\n3d dxf file import - uniqueDxf3dPathFile exists\n\t");
                        nordeTix.Timer.startTimer();
                    }
                    d = new Database(false, true);
                    try {
                    if (Commands.dev)
                    {
                        nordeTix.Timer.stopTimer();
                        ac.pln("\n3d dxf file import - uniqueDxf3dPathFile redefined for confirmation\n\t");
                        nordeTix.Timer.startTimer();
                    }
                    d.DxfIn(fileInfoDxf3D.FullName, string.Format("{0}{1}", tempFolderPath, "log.txt"));
                    if (Commands.dev)
                    {
                        nordeTix.Timer.stopTimer();
                        ac.pln("\n3d dxf file import - DxfIn run\n\t");
                        nordeTix.Timer.startTimer();
                    }
                    // The 3D block is named uniqueSpSymbol3D, not symbol3d, matching the renamed
                    // file.
                    acCurDb.Insert(uniqueSpSymbol3D, d, updateBlockDefinition);
                    if (Commands.dev)
                    {
                        nordeTix.Timer.stopTimer();
                        ac.pln("\n3d dxf file import - inserted into current database\n\t");
                        nordeTix.Timer.startTimer();
                    }
                    } finally { d.Dispose(); }
                    if (Commands.dev)
                    {
                        nordeTix.Timer.stopTimer();
                        ac.pln("\n3d dxf file import - database disposed\n\t");
                        nordeTix.Timer.startTimer();
                    }
                }

                // Unlike on the 2D side, this sits outside the inner existence check. It runs
                // whenever the extracted 3D DXF was found, even if the renamed file was not
                // confirmed.
                using (ResultBuffer rbFrom = new ResultBuffer())
                {
                    rbFrom.Add(new TypedValue((int)LispDataType.Text, "._BLOCKICON"));
                    rbFrom.Add(new TypedValue((int)LispDataType.Text, uniqueSpSymbol3D));

                    ac.acedCmd(rbFrom.UnmanagedObject);
                }
                if (Commands.dev)
                {
                    nordeTix.Timer.stopTimer();
                    ac.pln("\n3d dxf file import - block icon created\n\t");
                    nordeTix.Timer.startTimer();
                }
            }
            // Removes the extracted 3D DXF at its original temp name.
            if (fileInfo3d.Exists)
            {
                System.IO.File.Delete(path2);
            }
            #endregion

            // Reports at most one failure, so a missing 2D DXF hides any 3D failure. A side counts
            // as failed only when it had a DXF name but the file never appeared in the temp
            // folder.
            if (valid.str(dxf2dFile) && !fi.Exists)
            {
                ac.pln(string.Format("Failed to find the 2D DXF file:  {0} in {1}.psm", symbol2d, psm2dFilename));
            }
            else if (valid.str(dxf3dFile) && !fileInfo3d.Exists)
            {
                ac.pln(string.Format("Failed to find the 3D DXF file:  {0} in {1}.psm", symbol3d, psm3dFilename));
            }

            // Forces a full collection and then waits for pending finalizers, so objects left from
            // the imports are finalized before the method returns.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
    }
}
