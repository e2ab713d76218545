/*
 * Replaces project symbol block references in the active drawing with fresh inserts looked up
 * through the catalog palette, erasing each original once its replacement exists. It makes sure
 * the palette's reader control exists, checks that the drawing holds candidate inserts, then asks
 * the user which to upgrade. Inside a single transaction it makes "PM_CONVERTED" the current layer
 * so new inserts land there. For each selected id it loads the symbol's data into insertPn's
 * static fields, searches the catalog, rebuilds the cross-reference data and calls
 * insertPnForPsUpgrade. The original layer is restored before commit, and runPsUpgradeDWG is
 * raised for the whole run.
 */
using System;
using System.Linq;

using System.Runtime.CompilerServices;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

using psCommon;
using psAcCommon;
using nordeTix;

using Exception = System.Exception;
using Acad = Autodesk.AutoCAD.ApplicationServices.Core.Application;


namespace prideRa
{
    class PsUpgradeDwg
    {
        /// <summary>
        /// Read once from the registry when the class is first used; when true the first selection
        /// may be user-picked instead of taking every insert.
        /// </summary>
        public static bool dev = psCommon.registry.pmDebugMessagesValueGet();
        public static int activeManufIndex = -1;
        /// <summary>
        /// Set to true at the start of the method and back to false at its end, so other code can
        /// tell an upgrade is running.
        /// </summary>
        public static bool runPsUpgradeDWG = false;

        public static void psUpgradeDwgMethod()
        {
            ObjectIdCollection ids;
            string[] stNas = new string[0];
            string[] activeManufCodes = psCommon.Methods.getActiveManufactureCode();

            int activeManufCodesIndex = oemPnForm.indexActiveManuf;
            int pallateCount = activeManufCodes.Count();

            bool is64bit = Common.Windows.Is64BitOperatingSystem;

            runPsUpgradeDWG = true;

            // The loop calls methods on catalogReaderControl1, so the palette is built if that
            // control does not exist yet and then hidden from the user.
            if (CatalogPaletteControl.catalogReaderControl1 == null)
            {
                CatalogPalette.CreateCatalogPalette();
                CatalogPalette.psPaletteSet.Visible = false;
            }

            // This first set is only used to decide whether there is anything to upgrade; the ids
            // actually processed come from the next prompt.
            if (dev)
            {
                ids = psAcCommon.Selection.ssGetPsInsertsOrAll("Select BraviTec to upgrade: ");
            }
            else
            {
                ids = psAcCommon.Selection.ssGetAllPsInserts();
            }
            if (ids != null && ids.Count > 0)
            {
                ObjectIdCollection functionIds = psAcCommon.Selection.ssGetPsInserts("Select BraviTec to upgrade: ");
                if (functionIds.Count > 0)
                {
                    Document doc = Acad.DocumentManager.MdiActiveDocument;
                    Editor ed = doc.Editor;
                    Database db = doc.Database;

                    // One meter step per selected id, advanced at the top of each loop pass.
                    ProgressMeter meter = new ProgressMeter();
                    int meterCount = functionIds.Count;
                    meter.Start("Updating blocks");
                    meter.SetLimit(meterCount);

                    using (Transaction t = doc.TransactionManager.StartTransaction())
                    {
                        LayerTable lt = t.GetObject(db.LayerTableId, OpenMode.ForRead) as LayerTable;
                        // The current layer name is captured before switching so it can be
                        // restored once all inserts are done.
                        string currentLayer = Acad.GetSystemVariable("clayer").ToString();
                        string newLayer = "PM_CONVERTED";

                        // The layer table is opened for write only when the layer has to be
                        // created.
                        if (!lt.Has(newLayer))
                        {
                            // Create the required layer
                            using (LayerTableRecord newOne = new LayerTableRecord())
                            {
                                newOne.Name = newLayer;
                                lt.UpgradeOpen();
                                lt.Add(newOne);
                                t.AddNewlyCreatedDBObject(newOne, true);
                            }
                        }

                        // The layer is thawed before it is made current, since AutoCAD does not
                        // allow a frozen layer to be current.
                        if (lt.Has(newLayer))
                        {
                            // Change to required CLAYER
                            LayerTableRecord ltr = t.GetObject(lt[newLayer], OpenMode.ForWrite) as LayerTableRecord;
                            ltr.IsFrozen = false;  // if required ...
                            db.Clayer = lt[newLayer];
                        }

                        foreach (ObjectId objectId in functionIds)
                        {
                            // The short sleep and DoEvents give the progress meter a chance to
                            // repaint during a long loop.
                            System.Threading.Thread.Sleep(1);
                            meter.MeterProgress();
                            System.Windows.Forms.Application.DoEvents();

                            // Starts as an empty symbol rather than null, so a non-project entity
                            // still reaches the next check and is dropped by the part number and
                            // catalog code test.
                            psAcCommon.psSymbol psS = new psAcCommon.psSymbol();
                            // Any exception while upgrading one symbol is discarded and the loop
                            // moves on to the next id.
                            try
                            {
                                Entity entity = t.GetObject(objectId, OpenMode.ForWrite) as Entity;
                                if (entity != null)
                                {
                                    if (psAcCommon.Methods.isThisAProjectSymbol(entity.Id)) psS = getPsSymbolMethods.getPsSymbol(entity.Id, null);
                                }

                                if (psS != null && !entity.ObjectId.IsNull)
                                {
                                    insertPn.crossRefValues = null;
                                    insertPn.fPartNum = psS.partNumber;
                                    insertPn.fCatalogCode = psS.catalogCode;
                                    insertPn.fOptions = psS.options;
                                    insertPn.rotationBasePoint = psS.position;
                                    insertPn.rotationAngle = psS.rotation;

                                    // Missing tags are stored as "." so insertPn always receives a
                                    // non-null value.
                                    insertPn.t1 = psS.tag1 != null ? psS.tag1 : ".";
                                    insertPn.t2 = psS.tag2 != null ? psS.tag2 : ".";
                                    insertPn.t3 = psS.tag3 != null ? psS.tag3 : ".";
                                    insertPn.t4 = psS.tag4 != null ? psS.tag4 : ".";
                                    insertPn.t5 = psS.tag5 != null ? psS.tag5 : ".";

                                    if (Common.valid.str(insertPn.fPartNum) && Common.valid.str(insertPn.fCatalogCode))
                                    {
                                        // Removing and then adding the handler keeps exactly one
                                        // subscription no matter how many symbols are processed.
                                        CatalogPaletteControl.catalogReaderControl1.MfcInformationDataChanged -= CatalogPaletteControl.MfcInformationDataChanged;
                                        CatalogPaletteControl.catalogReaderControl1.MfcInformationDataChanged += CatalogPaletteControl.MfcInformationDataChanged;

                                        // The search is keyed on the symbol's enterprise code,
                                        // catalog code and part number; the other fields are left
                                        // blank or zero.
                                        EnterpriseManagerControl.v8.ManufactureInformation information = new EnterpriseManagerControl.v8.ManufactureInformation();
                                        information.Code = psS.enterpriseCode;
                                        information.CatalogInfo.Code = psS.catalogCode;
                                        information.CatalogInfo.Name = "";
                                        information.CatalogInfo.Version = "";
                                        information.PartInformation.ID = 0;
                                        information.PartInformation.Name = psS.partNumber;
                                        information.PartInformation.Description = "";

                                        bool results = CatalogPaletteControl.catalogReaderControl1.SearchForParts(information, false);

                                        // Called after the search and before blockData is rebuilt
                                        // from the XML into cross-reference form.
                                        CatalogPaletteControl.ReadXMLFile();

                                        CatalogPaletteControl.blockData = CatalogPaletteControl.XMLFileToCrossRef(CatalogPaletteControl.blockData);

                                        // These static flags are reset on every pass so
                                        // insertPnForPsUpgrade sees the same settings for each
                                        // symbol.
                                        insertPn.repeat = false;
                                        insertPn.skipInserting = true;
                                        insertPn.skipRotating = true;
                                        insertPn.insertPnForPsUpgrade(objectId, functionIds, true);

                                        // A non-null brPnId means a replacement was inserted; only
                                        // then is the original erased, so a failed lookup leaves
                                        // it untouched.
                                        if (!insertPn.brPnId.IsNull)
                                        {
                                            if (!entity.IsWriteEnabled) entity.UpgradeOpen();
                                            entity.Erase();
                                        }
                                    }
                                }
                            }
                            catch { }


                        }

                        //Change Layer CLAYER back
                        if (lt.Has(currentLayer))
                        {
                            // Restored only if the original layer name is still in the table.
                            db.Clayer = lt[currentLayer];
                        }

                        // One commit makes the new layer, every insert and every erasure permanent
                        // together; if it is not reached, disposing the transaction discards them.
                        t.Commit();
                    }
                    meter.Stop();
                }
            }
            // Cleared after the transaction and meter are finished.
            runPsUpgradeDWG = false;
        }
    }
}
