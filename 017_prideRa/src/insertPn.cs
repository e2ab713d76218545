using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Windows;
using System.Windows.Forms;
using System.Linq;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using AcAp = Autodesk.AutoCAD.ApplicationServices.Application;
using MDA = Autodesk.AutoCAD.ApplicationServices;
using ACM = nordeTix.Methods;
using PCM = psCommon.Methods;
using PSM = psAcCommon.psSymbolMethods;
using DT = System.Data;
using Autodesk.AutoCAD.Internal;
using System.Security.Cryptography;
using Autodesk.AutoCAD.Runtime;
using Microsoft.Win32;
using IO = System.IO;

using Valid = Common.valid;


namespace prideRa
{
    /// <summary>
    /// Every member is static, so all callers share the same flags, cached system variables, rename
    /// counter and last inserted id, and a value set for one insertion stays in place for the next
    /// unless it is reassigned.
    /// </summary>
    public class insertPn
    {
        /// <summary>
        /// Read from the registry once, when the type is first used. When true, insertPnGuts prints
        /// every entry of its input array, and both guts methods write progress markers around node
        /// collection and around the jigs.
        /// </summary>
        private static bool dev = psCommon.registry.pmDebugMessagesValueGet();
        public static string[] crossRefValues = null;
        /// <summary>
        /// Passed unchanged to MakePnBlockDefNew.makePnBlockDefMethod each time a definition is
        /// built or rebuilt.
        /// </summary>
        public static string psSyladsSymbols = "aaa";

        /// <summary>
        /// Text for the attributes whose tags appear in attDefsTag1; t2 to t5 serve attDefsTag2 to
        /// attDefsTag5 in the same way. A value is written only when Valid.str accepts it, so null
        /// leaves the attribute text as it was.
        /// </summary>
        public static string t1 = null;
        public static string t2 = null;
        public static string t3 = null;
        public static string t4 = null;
        public static string t5 = null;

        /// <summary>
        /// Both guts methods overwrite this from values[1], and fCatalogCode from values[4], at
        /// their start. insertPnForPsUpgrade tests the two with Valid.str before that reassignment,
        /// so its test sees whatever they held beforehand.
        /// </summary>
        public static string fPartNum = "";
        public static string fCatalogCode = "";
        /// <summary>
        /// Written to the options attribute in place of values[5]. Both guts methods clear it to an
        /// empty string when the insert jig is cancelled, so a cancelled insertion does not carry
        /// its options into the next one.
        /// </summary>
        public static string fOptions = "";
        public static string fEnterpriseCatalog = "";
        /// <summary>
        /// Centre of the rotation applied after placement and, when skipInserting is set, the
        /// position given to the new reference. insertPnGuts also copies it into
        /// mgInsertionPoint3d.
        /// </summary>
        public static Point3d rotationBasePoint = new Point3d();
        public static Point3d mgInsertionPoint3d = new Point3d();
        /// <summary>
        /// Target angle in radians for the final turn of the reference; the angle actually applied
        /// is this value minus the angle stored in the reference's XData.
        /// </summary>
        public static double rotationAngle = 0;
        /// <summary>
        /// When true, BlockJig is not run and the reference goes straight to rotationBasePoint,
        /// with its attributes repositioned from dictAttInfo.
        /// </summary>
        public static bool skipInserting = false;
        /// <summary>
        /// When true, RotateJig is not shown, but the rotation built from rotationAngle is still
        /// applied to the reference.
        /// </summary>
        public static bool skipRotating = false;
        /// <summary>
        /// When true, each new reference is made invisible right after it is appended.
        /// </summary>
        public static bool hideBlock = false;
        /// <summary>
        /// The guts methods place another copy after each successful placement while this is true;
        /// cancelling the insert jig leaves the loop by returning.
        /// </summary>
        public static bool repeat = true;

        /// <summary>
        /// Id of the most recent reference. Both entry points reset it to a null id before doing
        /// anything, so every path that places nothing returns ObjectId.Null.
        /// </summary>
        public static ObjectId brPnId = new ObjectId();

        /// <summary>
        /// Caches filled by SetSnap and written back by ResetSnap and SaveSnap; until SetSnap runs,
        /// each of the three holds a boxed integer 0.
        /// </summary>
        public static object valueAUTOSNAP = 0;
        public static object valueORTHOMODE = 0;
        public static object valuePOLARMODE = 0;

        // RegApp-related constants
        const string kRegAppName = "PMPS_PN";
        /// <summary>
        /// Group code 1001 is the extended-data code that names the registered application; in the
        /// XData written here it comes directly before each rotation value.
        /// </summary>
        const int kAppCode = 1001;

        // XData codes we'll use:
        const int kRotCode = 1040;    // Custom real under RegApp
        /// <summary>
        /// Placement option read from the registry by the entry points. The guts methods take a
        /// parameter with the same name, which hides this field, so any change they make to the
        /// option stays inside that call.
        /// </summary>
        public static string psPlacementOptionsValue;
        /// <summary>
        /// Numeric suffix for the "Test" names given to renamed 2D definitions. Because it is
        /// static it keeps rising across calls, and the next search for a free name starts from the
        /// last number used.
        /// </summary>
        public static int counter = 0;

        /// <summary>
        /// Highlights the reference whose id equals id among ids, then places a fresh part through
        /// insertPnGutsForPsUpgrade. The null id comes back when the enterprise code, fPartNum or
        /// fCatalogCode fail Valid.str, when either symbol name in blockData is empty, when no
        /// block name can be built, or when the guts method itself returns it.
        /// </summary>
        public static ObjectId insertPnForPsUpgrade(ObjectId id, ObjectIdCollection ids, bool updateBlockDefinition)
        {
            brPnId = new ObjectId();
            psPlacementOptionsValue = psCommon.registry.psPlacementOptionGet();
            // The system-variable event is added when the workspace check passes or when the
            // option is 2D3D; with any other option this step is skipped.
            if ((ACM.isWorkSpace()) || (psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue)))
            {
                Methods.addSysVarAppEvent();
            }
            // Layout of blockData used by every method here: [0] enterprise code, [1] part number,
            // [2] 2D symbol, [3] 3D symbol, [4] catalog code, [5] options, [6] to [11] insertion
            // texts, [12] quantity, [13] description, [14] to [17] connection values.
            string enterpriseCode = CatalogPaletteControl.blockData[0];
            if ((Valid.str(enterpriseCode)) && (Valid.str(fPartNum)) && (Valid.str(fCatalogCode)))
            {
                if ((!string.IsNullOrEmpty(CatalogPaletteControl.blockData[2])) && (!string.IsNullOrEmpty(CatalogPaletteControl.blockData[3]))) // To make sure data is not null to process for deletion.
                {
                    var doc = AcAp.DocumentManager.MdiActiveDocument;
                    using (Transaction acTrans = doc.TransactionManager.StartTransaction())
                    {
                        // Each id is cast to a block reference. Only the one equal to id is
                        // upgraded to write and highlighted, and the loop ends there. An id that
                        // is not a block reference makes the cast throw, which the empty catch
                        // absorbs, so the loop moves on to the next id.
                        foreach (ObjectId ide in ids)
                        {
                            try
                            {
                                BlockReference blockRef = (BlockReference)acTrans.GetObject(ide, OpenMode.ForRead);
                                if (blockRef != null)
                                {
                                    if (ide == id)
                                    {
                                        blockRef.UpgradeOpen();
                                        blockRef.Highlight();
                                        break;
                                    }
                                }
                            }
                            catch
                            {
                            } // Do not remove this catch statement. This is required to stop the process.
                        }
                        // This transaction is committed before the guts method opens its own
                        // document lock and transaction.
                        acTrans.Commit();
                    }
                    if ((!string.IsNullOrEmpty(CatalogPaletteControl.blockData[2])) && (!string.IsNullOrEmpty(CatalogPaletteControl.blockData[3])))
                    {
                        // The block name is built from the enterprise code, the catalog code and
                        // both symbol names; an empty result skips placement, and the null id is
                        // returned.
                        string blockName = PSM.make2d3dBlockName(enterpriseCode, CatalogPaletteControl.blockData[4], CatalogPaletteControl.blockData[2], CatalogPaletteControl.blockData[3]);
                        if (!string.IsNullOrEmpty(blockName))
                        {
                            brPnId = insertPnGutsForPsUpgrade(psPlacementOptionsValue, blockName, enterpriseCode, CatalogPaletteControl.blockData, updateBlockDefinition);
                        }
                    }
                }
            }
            return brPnId;
        }

        /// <summary>
        /// Entry point for a plain insertion with no renaming of definitions. Unlike the upgrade
        /// path it tests blockData for null and does not check fPartNum or fCatalogCode, and it
        /// passes blockData[0] both inside the array and as the separate enterprise-code argument.
        /// </summary>
        public static ObjectId insertPnMethod(bool updateBlockDefinition)
        {
            brPnId = new ObjectId();
            psPlacementOptionsValue = psCommon.registry.psPlacementOptionGet();
            if ((ACM.isWorkSpace()) || (psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue)))
            {
                Methods.addSysVarAppEvent();
            }
            if (CatalogPaletteControl.blockData != null)
            {
                // Both the 2D and the 3D symbol names must be non-empty; otherwise nothing is
                // placed and the reset null id is returned.
                if ((!string.IsNullOrEmpty(CatalogPaletteControl.blockData[2])) && (!string.IsNullOrEmpty(CatalogPaletteControl.blockData[3]))) // To make sure data is not null to process for deletion.
                {
                    string blockName = PSM.make2d3dBlockName(CatalogPaletteControl.blockData[0], CatalogPaletteControl.blockData[4], CatalogPaletteControl.blockData[2], CatalogPaletteControl.blockData[3]);
                    if (!string.IsNullOrEmpty(blockName))
                    {
                        brPnId = insertPnGuts(psPlacementOptionsValue, blockName, CatalogPaletteControl.blockData[0], CatalogPaletteControl.blockData, updateBlockDefinition);
                    }
                }
            }
            return brPnId;
        }

        // This function registers the named RegApp if needed.
        //
        private static void AddRegAppTableRecord(string regAppName)
        {
            // Works in its own transaction on the active document. The table is upgraded to write
            // only when the name is absent, and the commit runs in both cases, so a second call
            // with the same name adds nothing.
            Document doc = AcAp.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;

            Transaction tr = doc.TransactionManager.StartTransaction();
            using (tr)
            {
                // Get the RegApp table in read mode
                RegAppTable rat =
                    (RegAppTable)tr.GetObject(
                                    db.RegAppTableId,
                                    OpenMode.ForRead,
                                    false
                                )
                    ;

                // The lookup is by name, so the record is created only on the first use of the
                // name in this drawing.
                if (!rat.Has(regAppName))
                {
                    rat.UpgradeOpen();

                    RegAppTableRecord ratr = new RegAppTableRecord();

                    ratr.Name = regAppName;

                    rat.Add(ratr);
                    // AddNewlyCreatedDBObject puts the new record under the transaction, so it is
                    // committed together with the table change or dropped if the transaction
                    // aborts.
                    tr.AddNewlyCreatedDBObject(ratr, true);
                }
                tr.Commit();
            }
        }

        // Store the specified rotation within the supplied entity
        //
        public static void SetStoredRotation(DBObject obj, double rotation)
        {
            // The application name is registered first because AutoCAD rejects XData that names an
            // unregistered application.
            AddRegAppTableRecord(kRegAppName);

            // Transactions cannot be used here, as this method
            // has to run within Jigs
            //
            ResultBuffer rb = obj.XData;
            // With no existing XData, a two-entry buffer is built: the name under code 1001, then
            // the angle under code 1040. Otherwise the same pair is added after the existing
            // entries before the buffer is assigned back.
            if (rb == null)
            {
                rb =
                    new ResultBuffer(
                        new TypedValue(kAppCode, kRegAppName),
                        new TypedValue(kRotCode, rotation)
                    );
            }
            else
            {
                rb.Add(new TypedValue(kAppCode, kRegAppName));
                rb.Add(new TypedValue(kRotCode, rotation));
            }
            // Assigning the buffer writes it into the object, and the local buffer is disposed
            // afterwards.
            obj.XData = rb;
            rb.Dispose();
        }

        // Retrieves the rotation stored in the supplied entity
        //
        public static double GetStoredRotation(DBObject obj)
        {
            // Returns 0.0 when the object has no XData or when no 1040 value comes directly after
            // a 1001 entry; 0.0 is then the starting angle used for RotateJig and in the final
            // rotation.
            double rot = 0.0;
            ResultBuffer rb = obj.XData;
            if (rb != null)
            {
                // The first value is the RegAppName object itself
                //
                bool skip = false;
                // Each 1001 entry arms the flag, and the entry right after it is taken as the
                // angle only if its code is 1040. Example: [1001 "PMPS_PN", 1040 0.5] yields 0.5,
                // while [1001 "PMPS_PN", 1000 "x"] leaves 0.0. The application name is not
                // compared, and when several pairs occur the last one wins.
                foreach (TypedValue tv in rb)
                {
                    // Skip the first one - it's the RegApp name
                    //
                    if (skip)
                    {
                        if (tv.TypeCode == kRotCode)
                            rot = (double)tv.Value;
                        skip = false;
                    }

                    // If it's our RegApp name, we want to skip the next
                    // one.
                    //
                    if (tv.TypeCode == kAppCode)
                        skip = true;
                }
                // The buffer returned by XData is disposed once the angle has been read.
                rb.Dispose();
            }
            return rot;
        }

        /// <summary>
        /// Writes the cached AUTOSNAP, ORTHOMODE and POLARMODE values back when the current ones
        /// compare unequal, so it relies on SetSnap having filled the caches first.
        /// </summary>
        public static void SaveSnap()
        {
            if (AcAp.GetSystemVariable("AUTOSNAP") != valueAUTOSNAP)
                AcAp.SetSystemVariable("AUTOSNAP", valueAUTOSNAP);
            if (AcAp.GetSystemVariable("ORTHOMODE") != valueORTHOMODE)
                AcAp.SetSystemVariable("ORTHOMODE", valueORTHOMODE);
            if (AcAp.GetSystemVariable("POLARMODE") != valuePOLARMODE)
                AcAp.SetSystemVariable("POLARMODE", valuePOLARMODE);
        }
        /// <summary>
        /// Saves each variable's current value in its static cache before changing it, so ResetSnap
        /// can put it back. ORTHOMODE 0 turns ortho mode off while the insert jig runs.
        /// </summary>
        public static void SetSnap()
        {
            // Store the AutoSnap value.
            valueAUTOSNAP = AcAp.GetSystemVariable("AUTOSNAP");
            if (Convert.ToInt16(valueAUTOSNAP) != 23) //23 is required to enable the polar tracking.
                AcAp.SetSystemVariable("AUTOSNAP", 23);

            // Store the OrthoMode value.
            valueORTHOMODE = AcAp.GetSystemVariable("ORTHOMODE");
            if (Convert.ToInt16(valueORTHOMODE) != 0)
                AcAp.SetSystemVariable("ORTHOMODE", 0);

            // Store the PolarMode value.
            valuePOLARMODE = AcAp.GetSystemVariable("POLARMODE");
            if (Convert.ToInt16(valuePOLARMODE) <= 0)
                AcAp.SetSystemVariable("POLARMODE", valuePOLARMODE);
        }
        /// <summary>
        /// Writes all three cached values back without comparing them to the current values;
        /// insertPnGuts calls it after BlockJig on both the OK and the cancel outcome.
        /// </summary>
        public static void ResetSnap()
        {
            AcAp.SetSystemVariable("AUTOSNAP", valueAUTOSNAP);
            AcAp.SetSystemVariable("ORTHOMODE", valueORTHOMODE);
            AcAp.SetSystemVariable("POLARMODE", valuePOLARMODE);
        }
        /// <summary>
        /// Places one or more references of the part. It returns the null id when the definition is
        /// still missing after a build attempt or when the insert jig is cancelled. Otherwise it
        /// loops while repeat is true and returns the id of the last reference placed. values must
        /// hold at least 18 entries, since indices up to 17 are read.
        /// </summary>
        public static ObjectId insertPnGuts(string psPlacementOptionsValue, string blockName, string psEnterpriseCode, string[] values, bool updateBlockDefinition)
        {
            var doc = AcAp.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;

            // Stored in the static fields so that the attribute step below writes this array's
            // part number and catalog code.
            fCatalogCode = values[4];
            fPartNum = values[1];

            if (dev)
            {
                // Debug output only: one line for each entry of values.
                for (int i = 0; i < values.Length; i++)
                    nordeTix.Methods.pln($"\n{values[i].ToString()}");
            }
            string symbol2d = values[2];
            string symbol3d = values[3];
            string enterpriseCode = values[0];
            string options = values[5];
            string iText = values[6];
            string iText2 = values[7];
            string iText3 = values[8];
            string iText4 = values[9];
            string iText5 = values[10];
            string iText6 = values[11];
            string quantity = values[12];
            string description = values[13];
            string conn1 = values[14];
            string conn2 = values[15];
            string conn3 = values[16];
            string conn4 = values[17];

            // Each array lists the attribute tags that receive one value; tags are matched with
            // Contains, which compares strings exactly and is case-sensitive.
            string[] attDefsPartNum = psAcCommon.Methods.attDefsPartNum;
            string[] attDefsEnterpriseCode = psAcCommon.Methods.attDefsEnterpriseCode;
            string[] attDefsCatalogCode = psAcCommon.Methods.attDefsCatalogCode;
            string[] attDefsQty = psAcCommon.Methods.attDefsQty;
            string[] attDefsOptions = psAcCommon.Methods.attDefsOptions;
            string[] attDefsTag1 = psAcCommon.Methods.attDefsTag1;
            string[] attDefsTag2 = psAcCommon.Methods.attDefsTag2;
            string[] attDefsTag3 = psAcCommon.Methods.attDefsTag3;
            string[] attDefsTag4 = psAcCommon.Methods.attDefsTag4;
            string[] attDefsTag5 = psAcCommon.Methods.attDefsTag5;
            string[] attDefsDescrip = psAcCommon.Methods.attDefsDescrip;
            string[] attDefsIText = psAcCommon.Methods.attDefsIText;
            string[] attDefsIText2 = psAcCommon.Methods.attDefsIText2;
            string[] attDefsIText3 = psAcCommon.Methods.attDefsIText3;
            string[] attDefsIText4 = psAcCommon.Methods.attDefsIText4;
            string[] attDefsIText5 = psAcCommon.Methods.attDefsIText5;
            string[] attDefsIText6 = psAcCommon.Methods.attDefsIText6;
            string[] attDefsConn1 = psAcCommon.Methods.attDefsConn1;
            string[] attDefsConn2 = psAcCommon.Methods.attDefsConn2;
            string[] attDefsConn3 = psAcCommon.Methods.attDefsConn3;
            string[] attDefsConn4 = psAcCommon.Methods.attDefsConn4;

            //23.08.17
            if (psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue))
            {
                // For 2D3D, an empty symbol name is filled from the other one. Example: symbol2d
                // "P1" and symbol3d "" become "P1" and "P1", so a part with a single symbol still
                // gets both.
                if (symbol3d == "")
                    symbol3d = symbol2d;

                if (symbol2d == "")
                    symbol2d = symbol3d;
            }
            string block3dName = null;
            if ((psCommon.registry.isPsPlacementOption3D(psPlacementOptionsValue)) || (psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue)))
            {
                // A 3D name that already ends in "-3" is used as is, and any other goes through
                // makeUniqueSymbol3d. Example: "P1-3" stays "P1-3", while "P1" is passed to
                // makeUniqueSymbol3d. With the 2D option, block3dName stays null.
                if (Valid.str(symbol3d))
                {
                    if (symbol3d.Substring(symbol3d.Length - 2) != "-3")
                    {
                        block3dName = psAcCommon.Methods.makeUniqueSymbol3d(symbol3d);
                    }
                    else
                    {
                        block3dName = symbol3d;
                    }
                }
            }

            //23.08.17
            if (psCommon.registry.isPsPlacementOption2D(psPlacementOptionsValue))
            {
                // With 2D the block name becomes the 2D symbol and the 3D symbol is dropped; with
                // 3D it becomes block3dName and the 2D symbol is dropped; 2D3D keeps the blockName
                // argument built by make2d3dBlockName, together with both symbols.
                blockName = symbol2d;
                symbol3d = null;
            }
            else if (psCommon.registry.isPsPlacementOption3D(psPlacementOptionsValue))
            {
                blockName = block3dName;
                symbol2d = null;
            }
            // Make sure the 2D and 3D layers are visible, even if they weren't the last time
            // this setting was used.
            if (
             psCommon.registry.isPsPlacementOption2D(psPlacementOptionsValue) ||
             (psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue) && ACM.isPlanView())
            )
            {
                // The 2D layer is thawed for the 2D option, or for 2D3D in plan view; the next
                // test thaws the 3D layer in the opposite cases, so 2D3D thaws exactly one of the
                // two layers.
                psAcCommon.Layers.thawPs2dLayer();
            }
            if (psCommon.registry.isPsPlacementOption3D(psPlacementOptionsValue) ||
             (psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue) && !ACM.isPlanView())
            )
            {
                psAcCommon.Layers.thawPs3dLayer();
            }
            BlockReference brPn;
            // Each pass takes a fresh document lock and transaction, so every placed copy is
            // committed on its own; a later cancel erases only the copy being placed at that
            // moment.
            do
            {
                DocumentLock docLock = doc.LockDocument();
                using (docLock)
                {
                    using (Transaction tr = doc.TransactionManager.StartTransaction())
                    {
                        // Get the block table
                        //
                        BlockTable bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead);
                        // Current space is opened for write because the new reference is appended
                        // to it.
                        BlockTableRecord btr = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);

                        // The definition is built when it is missing, or always when
                        // updateBlockDefinition is true; the single | evaluates both operands. If
                        // there is still no entry named blockName after the build, the method
                        // reports it and returns the null id.
                        if (!bt.Has(blockName) | updateBlockDefinition)
                        {
                            // The block table must be open for write before the builder can add
                            // records to it.
                            bt.UpgradeOpen();
                            MakePnBlockDefNew.makePnBlockDefMethod(psPlacementOptionsValue, doc, db, tr, bt, enterpriseCode, psEnterpriseCode, psSyladsSymbols, symbol2d, symbol3d, block3dName, blockName, updateBlockDefinition);
                            if (!bt.Has(blockName))
                            {
                                doc.Editor.WriteMessage("\nBlock not found.");
                                return ObjectId.Null;
                            }
                        }
                        // When the static flag makePnBlockDef.check2D is set, the rest of this
                        // pass and every later pass treat the placement as 2D. Only the local
                        // parameter changes.
                        if (makePnBlockDef.check2D)
                        {
                            psPlacementOptionsValue = "2D";
                        }

                        BlockTableRecord blockDef;
                        Vector3d[] nodeVectors = null;
                        Vector3d originVector;
                        // Node vectors are passed to BlockJig. For 2D they come from the 2D
                        // definition. For the other options they come from the 2D definition when
                        // the option is 2D3D and that block exists, measured against the origin of
                        // the definition being placed; otherwise the single vector is that origin.
                        if (psCommon.registry.isPsPlacementOption2D(psPlacementOptionsValue))
                        {
                            blockDef = (BlockTableRecord)tr.GetObject(bt[symbol2d], OpenMode.ForRead);
                            originVector = new Vector3d(blockDef.Origin.X, blockDef.Origin.Y, blockDef.Origin.Z);
                            nodeVectors = blockTools.Methods.getBlockReferenceNodeVectors(blockDef, tr, originVector);
                        }
                        else
                        {
                            blockDef = (BlockTableRecord)tr.GetObject(bt[blockName], OpenMode.ForRead);
                            originVector = new Vector3d(blockDef.Origin.X, blockDef.Origin.Y, blockDef.Origin.Z);
                            if (dev) ed.WriteMessage("\n **** Start getting Nodes ****");
                            if (psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue) && blockTools.Methods.existBlock(symbol2d))
                            {
                                BlockTableRecord block2dDef = (BlockTableRecord)tr.GetObject(bt[symbol2d], OpenMode.ForRead);
                                nodeVectors = blockTools.Methods.getBlockReferenceNodeVectors(block2dDef, tr, originVector);
                            }
                            else
                            {
                                nodeVectors = new Vector3d[1];
                                nodeVectors[0] = originVector;
                            }
                            if (dev) ed.WriteMessage("\n **** End getting Nodes ****");
                        }

                        // A temporary reference at the origin is created to measure the part. If
                        // reading GeometricExtents throws, the empty catch keeps the default
                        // Extents3d.
                        brPn = new BlockReference(new Point3d(), blockDef.ObjectId);
                        Extents3d extents = new Extents3d();
                        try
                        {
                            extents = brPn.GeometricExtents;
                        }
                        catch
                        {
                        }
                        // Example: extents from (0,0) to (10,4) give a width of 10 and a height of
                        // 4; with a view minimum of (100,50) the reference starts at (90,46),
                        // below and left of the view's lower-left corner. The move happens only
                        // when Valid.dbl accepts both sizes.
                        double height = Math.Abs(extents.MinPoint.Y - extents.MaxPoint.Y);
                        double width = Math.Abs(extents.MinPoint.X - extents.MaxPoint.X);
                        Point3d viewMin = ACM.getCurrentViewMin(ed);
                        if (Valid.dbl(height) && Valid.dbl(width))
                        {
                            brPn.Position = new Point3d(viewMin.X - width, viewMin.Y - height, brPn.Position.Z);
                        }
                        // After AddNewlyCreatedDBObject the reference has a database id, which
                        // brPnId keeps for the later opens by id.
                        btr.AppendEntity(brPn);
                        tr.AddNewlyCreatedDBObject(brPn, true);
                        brPnId = brPn.ObjectId;

                        // If the reference cannot be opened as an Entity, continue jumps to the
                        // repeat test and leaves the using blocks without a commit, so the
                        // transaction is disposed and the append is rolled back.
                        if (hideBlock)
                        {
                            Entity hiddenEnt = tr.GetObject(brPnId, OpenMode.ForWrite, false) as Entity;
                            if (hiddenEnt == null)
                            {
                                continue;
                            }
                            hiddenEnt.Visible = false;
                        }

                        // Maps each attribute reference id to its definition data; it is used for
                        // scaling, for repositioning when the jig is skipped, and by BlockJig.
                        Dictionary<ObjectId, AttInfo> dictAttInfo = null;
                        if (!brPn.ObjectId.IsNull)
                            dictAttInfo = Methods.getDictionaryAttributeInformation(tr, blockDef, brPn);
                        // Scaling happens before either positioning path, so the reference and its
                        // attributes already have their final size when they are moved.
                        scaleBlockWithAllAttributes(brPn, dictAttInfo, tr);

                        if (!skipInserting)
                        {
                            // The SysVarCache scope wraps the jig, with SetSnap run before
                            // BlockJig starts.
                            using (new nordeTix.SysVarCache())
                            {
                                SetSnap();
                                if (dev) ed.WriteMessage("\n **** Start Insert Jig 2D ****");
                                BlockJig jig = new BlockJig(tr, brPn, dictAttInfo, nodeVectors);
                                // On any status other than OK: snap values are restored, the jig
                                // is cleaned up, and the new reference is erased and the erase
                                // committed. fOptions is then cleared and the null id returned,
                                // which also ends any repeat loop.
                                if (jig.Run() != PromptStatus.OK)
                                {
                                    ResetSnap();
                                    jig.Cleanup();
                                    brPn.Erase();
                                    tr.Commit();
                                    fOptions = "";
                                    return ObjectId.Null;
                                }
                                jig.Cleanup();
                                if (dev) ed.WriteMessage("\n **** End Insert Jig 2D ****");
                                ResetSnap();
                            }
                        }
                        else
                        {
                            // Without the jig, the reference goes straight to rotationBasePoint.
                            // Each attribute's stored definition position, and its alignment point
                            // for aligned text, is mapped through the block transform, which now
                            // includes the scale and the new position. MText attributes are
                            // rebuilt after the move.
                            brPn.Position = rotationBasePoint;
                            if (brPn.AttributeCollection.Count != 0)
                            {
                                foreach (ObjectId placedAttId in brPn.AttributeCollection)
                                {
                                    AttributeReference placedAtt = (AttributeReference)tr.GetObject(placedAttId, OpenMode.ForRead);
                                    if (placedAtt != null)
                                    {
                                        placedAtt.UpgradeOpen();
                                        AttInfo attInfo = dictAttInfo[placedAtt.ObjectId];
                                        placedAtt.Position = attInfo.Position.TransformBy(brPn.BlockTransform);
                                        if (attInfo.IsAligned)
                                        {
                                            placedAtt.AlignmentPoint = attInfo.Alignment.TransformBy(brPn.BlockTransform);
                                        }
                                        if (placedAtt.IsMTextAttribute)
                                            placedAtt.UpdateMTextAttribute();
                                    }
                                }
                            }
                        }

                        // The 2D/3D layer handling runs here, inside the transaction, and again
                        // after the commit.
                        Methods.managePs2dPs3dLayers();

                        if (brPn != null)
                        {
                            if (dev) ed.WriteMessage("\n **** Start Rotate Jig 2D ****");
                            // The reference is reopened by id, and any angle already stored in its
                            // XData becomes the starting angle of RotateJig.
                            DBObject placedObj = tr.GetObject(brPnId, OpenMode.ForRead);
                            Entity rotEnt = placedObj as Entity;
                            mgInsertionPoint3d = rotationBasePoint;
                            Point3d basePoint = rotationBasePoint;
                            double storedRotation = GetStoredRotation(placedObj);
                            Matrix3d ucs = ed.CurrentUserCoordinateSystem;
                            if (rotEnt != null)
                            {
                                if (!skipRotating)
                                {
                                    // ORTHOMODE is set to the palette's saved user value for the
                                    // rotate drag only.
                                    AcAp.SetSystemVariable("ORTHOMODE", CatalogPaletteControl.UserOrtho);
                                    RotateJig rotateJig = new RotateJig(rotEnt, basePoint, storedRotation, ucs);
                                    PromptResult res = ed.Drag(rotateJig);
                                    // Only an OK drag cleans up the jig and disposes the entity it
                                    // returns; with any other status the rotation below is still
                                    // applied.
                                    if (res.Status == PromptStatus.OK)
                                    {
                                        rotateJig.Cleanup();
                                        rotateJig.GetEntity().Dispose();
                                    }
                                    if (dev) ed.WriteMessage("\n **** End Rotate Jig 2D ****");
                                }
                                // Turns the reference by rotationAngle minus the stored angle,
                                // about basePoint and around the UCS Z axis. Example:
                                // rotationAngle π/2 with a stored 0 turns it a quarter turn
                                // counterclockwise, and equal values leave it as it is. This also
                                // runs when skipRotating is set.
                                Matrix3d rotation = Matrix3d.Rotation(rotationAngle - storedRotation, ucs.CoordinateSystem3d.Zaxis, basePoint);
                                rotEnt.UpgradeOpen();
                                rotEnt.TransformBy(rotation);
                            }
                        }

                        // The first tag list that contains the tag decides which value is written,
                        // so the order of this chain matters if a tag appears in more than one
                        // list. A value that fails Valid.str leaves the attribute's current text.
                        foreach (ObjectId attId in brPn.AttributeCollection)
                        {
                            AttributeReference attRef = tr.GetObject(attId, OpenMode.ForWrite) as AttributeReference;
                            if (attRef != null)
                            {
                                if (attDefsPartNum.Contains(attRef.Tag))
                                {
                                    if (Valid.str(fPartNum)) attRef.TextString = fPartNum;
                                }
                                else if (attDefsEnterpriseCode.Contains(attRef.Tag))
                                {
                                    // The enterprise code attribute takes the psEnterpriseCode
                                    // argument, not values[0].
                                    if (Valid.str(psEnterpriseCode)) attRef.TextString = psEnterpriseCode;
                                }
                                else if (attDefsCatalogCode.Contains(attRef.Tag))
                                {
                                    if (Valid.str(fCatalogCode)) attRef.TextString = fCatalogCode;
                                }
                                else if (attDefsQty.Contains(attRef.Tag))
                                {
                                    if (Valid.str(quantity)) attRef.TextString = quantity;
                                }
                                else if (attDefsOptions.Contains(attRef.Tag))
                                {
                                    // The options attribute takes the static fOptions, not
                                    // values[5].
                                    if (Valid.str(fOptions)) attRef.TextString = fOptions;
                                }
                                else if (attDefsDescrip.Contains(attRef.Tag))
                                {
                                    if (Valid.str(description)) attRef.TextString = description;
                                }
                                else if (attDefsIText.Contains(attRef.Tag))
                                {
                                    if (Valid.str(iText)) attRef.TextString = iText;
                                }
                                else if (attDefsIText2.Contains(attRef.Tag))
                                {
                                    if (Valid.str(iText2)) attRef.TextString = iText2;
                                }
                                else if (attDefsIText3.Contains(attRef.Tag))
                                {
                                    if (Valid.str(iText3)) attRef.TextString = iText3;
                                }
                                else if (attDefsIText4.Contains(attRef.Tag))
                                {
                                    if (Valid.str(iText4)) attRef.TextString = iText4;
                                }
                                else if (attDefsIText5.Contains(attRef.Tag))
                                {
                                    if (Valid.str(iText5)) attRef.TextString = iText5;
                                }
                                else if (attDefsIText6.Contains(attRef.Tag))
                                {
                                    if (Valid.str(iText6)) attRef.TextString = iText6;
                                }
                                else if (attDefsConn1.Contains(attRef.Tag))
                                {
                                    if (Valid.str(conn1)) attRef.TextString = conn1;
                                }
                                else if (attDefsConn2.Contains(attRef.Tag))
                                {
                                    if (Valid.str(conn2)) attRef.TextString = conn2;
                                }
                                else if (attDefsConn3.Contains(attRef.Tag))
                                {
                                    if (Valid.str(conn3)) attRef.TextString = conn3;
                                }
                                else if (attDefsConn4.Contains(attRef.Tag))
                                {
                                    if (Valid.str(conn4)) attRef.TextString = conn4;
                                }
                                else if (attDefsTag1.Contains(attRef.Tag))
                                {
                                    if (Valid.str(t1)) attRef.TextString = t1;
                                }
                                else if (attDefsTag2.Contains(attRef.Tag))
                                {
                                    if (Valid.str(t2)) attRef.TextString = t2;
                                }
                                else if (attDefsTag3.Contains(attRef.Tag))
                                {
                                    if (Valid.str(t3)) attRef.TextString = t3;
                                }
                                else if (attDefsTag4.Contains(attRef.Tag))
                                {
                                    if (Valid.str(t4)) attRef.TextString = t4;
                                }
                                else if (attDefsTag5.Contains(attRef.Tag))
                                {
                                    if (Valid.str(t5)) attRef.TextString = t5;
                                }
                            }
                        }
                        // A graphics flush is queued before the commit so the placed reference is
                        // redrawn.
                        tr.TransactionManager.QueueForGraphicsFlush();
                        tr.Commit();
                    }
                    // Runs after the commit, outside the transaction but still under the document
                    // lock.
                    Methods.managePs2dPs3dLayers();
                }
            } while (repeat);
            // The id of the reference placed in the last pass, the same value held in brPnId.
            return brPn.Id;
        }

        /// <summary>
        /// Same placement pipeline as insertPnGuts, with the 2D rename step added. It reads the
        /// same 18 entries of values, does not print them in debug mode and does not update
        /// mgInsertionPoint3d. It returns the null id on a missing definition or a cancelled jig,
        /// and otherwise the id from the last pass.
        /// </summary>
        public static ObjectId insertPnGutsForPsUpgrade(string psPlacementOptionsValue, string blockName, string psEnterpriseCode, string[] values, bool updateBlockDefinition)
        {
            var doc = AcAp.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;

            // Stored in the static fields so that the attribute step writes this array's part
            // number and catalog code.
            fCatalogCode = values[4];
            fPartNum = values[1];

            string symbol2d = values[2];
            string symbol3d = values[3];
            string enterpriseCode = values[0];
            string options = values[5];
            string iText = values[6];
            string iText2 = values[7];
            string iText3 = values[8];
            string iText4 = values[9];
            string iText5 = values[10];
            string iText6 = values[11];
            string quantity = values[12];
            string description = values[13];
            string conn1 = values[14];
            string conn2 = values[15];
            string conn3 = values[16];
            string conn4 = values[17];

            // Same tag lists as in insertPnGuts; tags are matched exactly.
            string[] attDefsPartNum = psAcCommon.Methods.attDefsPartNum;
            string[] attDefsEnterpriseCode = psAcCommon.Methods.attDefsEnterpriseCode;
            string[] attDefsCatalogCode = psAcCommon.Methods.attDefsCatalogCode;
            string[] attDefsQty = psAcCommon.Methods.attDefsQty;
            string[] attDefsOptions = psAcCommon.Methods.attDefsOptions;
            string[] attDefsTag1 = psAcCommon.Methods.attDefsTag1;
            string[] attDefsTag2 = psAcCommon.Methods.attDefsTag2;
            string[] attDefsTag3 = psAcCommon.Methods.attDefsTag3;
            string[] attDefsTag4 = psAcCommon.Methods.attDefsTag4;
            string[] attDefsTag5 = psAcCommon.Methods.attDefsTag5;
            string[] attDefsDescrip = psAcCommon.Methods.attDefsDescrip;
            string[] attDefsIText = psAcCommon.Methods.attDefsIText;
            string[] attDefsIText2 = psAcCommon.Methods.attDefsIText2;
            string[] attDefsIText3 = psAcCommon.Methods.attDefsIText3;
            string[] attDefsIText4 = psAcCommon.Methods.attDefsIText4;
            string[] attDefsIText5 = psAcCommon.Methods.attDefsIText5;
            string[] attDefsIText6 = psAcCommon.Methods.attDefsIText6;
            string[] attDefsConn1 = psAcCommon.Methods.attDefsConn1;
            string[] attDefsConn2 = psAcCommon.Methods.attDefsConn2;
            string[] attDefsConn3 = psAcCommon.Methods.attDefsConn3;
            string[] attDefsConn4 = psAcCommon.Methods.attDefsConn4;

            if (psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue))
            {
                // For 2D3D, an empty symbol name is filled from the other one, as in insertPnGuts.
                if (symbol3d == "")
                    symbol3d = symbol2d;

                if (symbol2d == "")
                    symbol2d = symbol3d;
            }
            string block3dName = null;
            if ((psCommon.registry.isPsPlacementOption3D(psPlacementOptionsValue)) || (psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue)))
            {
                if (Valid.str(symbol3d))
                {
                    // A name ending in "-3" is kept as is, and any other is made unique; with the
                    // 2D option block3dName stays null.
                    if (symbol3d.Substring(symbol3d.Length - 2) != "-3")
                    {
                        block3dName = psAcCommon.Methods.makeUniqueSymbol3d(symbol3d);
                    }
                    else
                    {
                        block3dName = symbol3d;
                    }
                }
            }

            if (psCommon.registry.isPsPlacementOption2D(psPlacementOptionsValue))
            {
                // The block name is chosen per option exactly as in insertPnGuts, so with 2D it is
                // the 2D symbol name that gets renamed below.
                blockName = symbol2d;
                symbol3d = null;
            }
            else if (psCommon.registry.isPsPlacementOption3D(psPlacementOptionsValue))
            {
                blockName = block3dName;
                symbol2d = null;
            }
            // Make sure the 2D and 3D layers are visible, even if they weren't the last time
            // this setting was used.
            if (
             psCommon.registry.isPsPlacementOption2D(psPlacementOptionsValue) ||
             (psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue) && ACM.isPlanView())
            )
            {
                // The 2D layer is thawed for 2D or for 2D3D in plan view, and the 3D layer for 3D
                // or for 2D3D outside plan view.
                psAcCommon.Layers.thawPs2dLayer();
            }
            if (psCommon.registry.isPsPlacementOption3D(psPlacementOptionsValue) ||
             (psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue) && !ACM.isPlanView())
            )
            {
                psAcCommon.Layers.thawPs3dLayer();
            }
            BlockReference brPn;
            do
            {
                // As in insertPnGuts, each pass has its own lock and transaction and ends with a
                // commit.
                DocumentLock docLock = doc.LockDocument();
                using (docLock)
                {
                    using (Transaction tr = doc.TransactionManager.StartTransaction())
                    {
                        // Get the block table
                        //
                        BlockTable bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead);
                        BlockTableRecord btr = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);

                        // Rename the existing 2D definition so that it gets rebuilt
                        if (psCommon.registry.isPsPlacementOption2D(psPlacementOptionsValue))
                        {
                            if (bt.Has(blockName))
                            {
                                // Finds the first free "Test" name, starting from counter.
                                // Example: with Test0 and Test1 present and counter at 0, the loop
                                // stops at 2, the old definition becomes Test2 and counter moves
                                // to 3. References already in the drawing keep pointing to the
                                // renamed record, since they refer to it by id.
                                while (bt.Has("Test" + counter.ToString()))
                                    counter++;
                                BlockTableRecord oldDef = (BlockTableRecord)tr.GetObject(bt[blockName], OpenMode.ForWrite);
                                oldDef.Name = "Test" + counter.ToString();
                                counter++;
                            }
                        }

                        // After a rename in the 2D case the name is free, so this test is true and
                        // a new definition is built under blockName.
                        if (!bt.Has(blockName) | updateBlockDefinition)
                        {
                            bt.UpgradeOpen();
                            MakePnBlockDefNew.makePnBlockDefMethod(psPlacementOptionsValue, doc, db, tr, bt, enterpriseCode, psEnterpriseCode, psSyladsSymbols, symbol2d, symbol3d, block3dName, blockName, updateBlockDefinition);
                            if (!bt.Has(blockName))
                            {
                                doc.Editor.WriteMessage("\nBlock not found.");
                                return ObjectId.Null;
                            }
                        }
                        // When check2D is set, the local option becomes "2D" for the rest of this
                        // pass and for later passes.
                        if (makePnBlockDef.check2D)
                        {
                            psPlacementOptionsValue = "2D";
                        }

                        BlockTableRecord blockDef;
                        Vector3d[] nodeVectors = null;
                        Vector3d originVector;
                        if (psCommon.registry.isPsPlacementOption2D(psPlacementOptionsValue))
                        {
                            // Node vectors are chosen as in insertPnGuts: from the 2D definition,
                            // or the single origin vector when no 2D block applies.
                            blockDef = (BlockTableRecord)tr.GetObject(bt[symbol2d], OpenMode.ForRead);
                            originVector = new Vector3d(blockDef.Origin.X, blockDef.Origin.Y, blockDef.Origin.Z);
                            nodeVectors = blockTools.Methods.getBlockReferenceNodeVectors(blockDef, tr, originVector);
                        }
                        else
                        {
                            blockDef = (BlockTableRecord)tr.GetObject(bt[blockName], OpenMode.ForRead);
                            originVector = new Vector3d(blockDef.Origin.X, blockDef.Origin.Y, blockDef.Origin.Z);
                            if (dev) ed.WriteMessage("\n **** Start getting Nodes ****");
                            if (psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue) && blockTools.Methods.existBlock(symbol2d))
                            {
                                BlockTableRecord block2dDef = (BlockTableRecord)tr.GetObject(bt[symbol2d], OpenMode.ForRead);
                                nodeVectors = blockTools.Methods.getBlockReferenceNodeVectors(block2dDef, tr, originVector);
                            }
                            else
                            {
                                nodeVectors = new Vector3d[1];
                                nodeVectors[0] = originVector;
                            }
                            if (dev) ed.WriteMessage("\n **** End getting Nodes ****");
                        }

                        // A temporary reference at the origin is measured and moved below and left
                        // of the view's lower-left corner before it is appended.
                        brPn = new BlockReference(new Point3d(), blockDef.ObjectId);
                        Extents3d extents = new Extents3d();
                        try
                        {
                            extents = brPn.GeometricExtents;
                        }
                        catch
                        {
                        }
                        double height = Math.Abs(extents.MinPoint.Y - extents.MaxPoint.Y);
                        double width = Math.Abs(extents.MinPoint.X - extents.MaxPoint.X);
                        Point3d viewMin = ACM.getCurrentViewMin(ed);
                        if (Valid.dbl(height) && Valid.dbl(width))
                        {
                            brPn.Position = new Point3d(viewMin.X - width, viewMin.Y - height, brPn.Position.Z);
                        }
                        btr.AppendEntity(brPn);
                        tr.AddNewlyCreatedDBObject(brPn, true);
                        brPnId = brPn.ObjectId;

                        // An id that cannot be opened as an Entity sends control to the repeat
                        // test without a commit, so the append is rolled back.
                        if (hideBlock)
                        {
                            Entity hiddenEnt = tr.GetObject(brPnId, OpenMode.ForWrite, false) as Entity;
                            if (hiddenEnt == null)
                            {
                                continue;
                            }
                            hiddenEnt.Visible = false;
                        }

                        Dictionary<ObjectId, AttInfo> dictAttInfo = null;
                        if (!brPn.ObjectId.IsNull)
                            dictAttInfo = Methods.getDictionaryAttributeInformation(tr, blockDef, brPn);
                        // Scaling runs before positioning, so the jig and the direct placement
                        // both work with the final size.
                        scaleBlockWithAllAttributes(brPn, dictAttInfo, tr);

                        if (!skipInserting)
                        {
                            using (new nordeTix.SysVarCache())
                            {
                                SetSnap();
                                if (dev) ed.WriteMessage("\n **** Start Insert Jig 2D ****");
                                BlockJig jig = new BlockJig(tr, brPn, dictAttInfo, nodeVectors);
                                // On any status other than OK: the jig is cleaned up, the new
                                // reference is erased and the erase committed, fOptions is
                                // cleared, and the null id is returned.
                                if (jig.Run() != PromptStatus.OK)
                                {
                                    jig.Cleanup();
                                    brPn.Erase();
                                    tr.Commit();
                                    fOptions = "";
                                    return ObjectId.Null;
                                }
                                jig.Cleanup();
                                if (dev) ed.WriteMessage("\n **** End Insert Jig 2D ****");
                                ResetSnap();
                            }
                        }
                        else
                        {
                            // Without the jig, the reference goes to rotationBasePoint and each
                            // attribute is moved through the block transform from its stored
                            // definition position.
                            brPn.Position = rotationBasePoint;
                            if (brPn.AttributeCollection.Count != 0)
                            {
                                foreach (ObjectId placedAttId in brPn.AttributeCollection)
                                {
                                    AttributeReference placedAtt = (AttributeReference)tr.GetObject(placedAttId, OpenMode.ForRead);
                                    if (placedAtt != null)
                                    {
                                        placedAtt.UpgradeOpen();
                                        AttInfo attInfo = dictAttInfo[placedAtt.ObjectId];
                                        placedAtt.Position = attInfo.Position.TransformBy(brPn.BlockTransform);
                                        if (attInfo.IsAligned)
                                        {
                                            placedAtt.AlignmentPoint = attInfo.Alignment.TransformBy(brPn.BlockTransform);
                                        }
                                        if (placedAtt.IsMTextAttribute)
                                            placedAtt.UpdateMTextAttribute();
                                    }
                                }
                            }
                        }

                        Methods.managePs2dPs3dLayers();

                        if (brPn != null)
                        {
                            if (dev) ed.WriteMessage("\n **** Start Rotate Jig 2D ****");
                            // The angle stored in the reference's XData is read and becomes the
                            // starting angle of RotateJig.
                            DBObject placedObj = tr.GetObject(brPnId, OpenMode.ForRead);
                            Entity rotEnt = placedObj as Entity;
                            Point3d basePoint = rotationBasePoint;
                            double storedRotation = GetStoredRotation(placedObj);
                            Matrix3d ucs = ed.CurrentUserCoordinateSystem;
                            if (rotEnt != null)
                            {
                                if (!skipRotating)
                                {
                                    AcAp.SetSystemVariable("ORTHOMODE", CatalogPaletteControl.UserOrtho);
                                    RotateJig rotateJig = new RotateJig(rotEnt, basePoint, storedRotation, ucs);
                                    PromptResult res = ed.Drag(rotateJig);
                                    if (res.Status == PromptStatus.OK)
                                    {
                                        rotateJig.Cleanup();
                                        rotateJig.GetEntity().Dispose();
                                    }
                                    if (dev) ed.WriteMessage("\n **** End Rotate Jig 2D ****");
                                }
                                // The reference is turned by rotationAngle minus the stored angle
                                // about rotationBasePoint, whether or not the rotate drag was
                                // shown.
                                Matrix3d rotation = Matrix3d.Rotation(rotationAngle - storedRotation, ucs.CoordinateSystem3d.Zaxis, basePoint);
                                rotEnt.UpgradeOpen();
                                rotEnt.TransformBy(rotation);
                            }
                        }

                        // Attribute text is filled through the same ordered chain of tag lists; a
                        // value that fails Valid.str leaves the text as it was.
                        foreach (ObjectId attId in brPn.AttributeCollection)
                        {
                            AttributeReference attRef = tr.GetObject(attId, OpenMode.ForWrite) as AttributeReference;
                            if (attRef != null)
                            {
                                if (attDefsPartNum.Contains(attRef.Tag))
                                {
                                    if (Valid.str(fPartNum)) attRef.TextString = fPartNum;
                                }
                                else if (attDefsEnterpriseCode.Contains(attRef.Tag))
                                {
                                    if (Valid.str(psEnterpriseCode)) attRef.TextString = psEnterpriseCode;
                                }
                                else if (attDefsCatalogCode.Contains(attRef.Tag))
                                {
                                    if (Valid.str(fCatalogCode)) attRef.TextString = fCatalogCode;
                                }
                                else if (attDefsQty.Contains(attRef.Tag))
                                {
                                    if (Valid.str(quantity)) attRef.TextString = quantity;
                                }
                                else if (attDefsOptions.Contains(attRef.Tag))
                                {
                                    if (Valid.str(fOptions)) attRef.TextString = fOptions;
                                }
                                else if (attDefsDescrip.Contains(attRef.Tag))
                                {
                                    if (Valid.str(description)) attRef.TextString = description;
                                }
                                else if (attDefsIText.Contains(attRef.Tag))
                                {
                                    if (Valid.str(iText)) attRef.TextString = iText;
                                }
                                else if (attDefsIText2.Contains(attRef.Tag))
                                {
                                    if (Valid.str(iText2)) attRef.TextString = iText2;
                                }
                                else if (attDefsIText3.Contains(attRef.Tag))
                                {
                                    if (Valid.str(iText3)) attRef.TextString = iText3;
                                }
                                else if (attDefsIText4.Contains(attRef.Tag))
                                {
                                    if (Valid.str(iText4)) attRef.TextString = iText4;
                                }
                                else if (attDefsIText5.Contains(attRef.Tag))
                                {
                                    if (Valid.str(iText5)) attRef.TextString = iText5;
                                }
                                else if (attDefsIText6.Contains(attRef.Tag))
                                {
                                    if (Valid.str(iText6)) attRef.TextString = iText6;
                                }
                                else if (attDefsConn1.Contains(attRef.Tag))
                                {
                                    if (Valid.str(conn1)) attRef.TextString = conn1;
                                }
                                else if (attDefsConn2.Contains(attRef.Tag))
                                {
                                    if (Valid.str(conn2)) attRef.TextString = conn2;
                                }
                                else if (attDefsConn3.Contains(attRef.Tag))
                                {
                                    if (Valid.str(conn3)) attRef.TextString = conn3;
                                }
                                else if (attDefsConn4.Contains(attRef.Tag))
                                {
                                    if (Valid.str(conn4)) attRef.TextString = conn4;
                                }
                                else if (attDefsTag1.Contains(attRef.Tag))
                                {
                                    if (Valid.str(t1)) attRef.TextString = t1;
                                }
                                else if (attDefsTag2.Contains(attRef.Tag))
                                {
                                    if (Valid.str(t2)) attRef.TextString = t2;
                                }
                                else if (attDefsTag3.Contains(attRef.Tag))
                                {
                                    if (Valid.str(t3)) attRef.TextString = t3;
                                }
                                else if (attDefsTag4.Contains(attRef.Tag))
                                {
                                    if (Valid.str(t4)) attRef.TextString = t4;
                                }
                                else if (attDefsTag5.Contains(attRef.Tag))
                                {
                                    if (Valid.str(t5)) attRef.TextString = t5;
                                }
                            }
                        }
                        // The redraw is queued before the commit, and the layer handling runs
                        // again after it.
                        tr.TransactionManager.QueueForGraphicsFlush();
                        tr.Commit();
                    }
                    Methods.managePs2dPs3dLayers();
                }
            } while (repeat);
            // Returns the id of the reference placed in the final pass.
            return brPn.Id;
        }

        /// <summary>
        /// Applies one uniform factor from scaleTools to the reference, then scales each attribute
        /// found in dictAttInfo about its own position, so its text grows by the same factor while
        /// its insertion point stays in place. Example: a factor of 2 gives scale factors (2,2,2)
        /// and doubles an attribute's text height without moving its position. Attributes that are
        /// not in the dictionary are left as they are.
        /// </summary>
        public static void scaleBlockWithAllAttributes(BlockReference brPn, Dictionary<ObjectId, AttInfo> dictAttInfo, Transaction acTrans)
        {
            double scaleFactor = scaleTools.Methods.GetScaleFactor();
            brPn.ScaleFactors = new Scale3d(scaleFactor, scaleFactor, scaleFactor);
            if (brPn.AttributeCollection.Count != 0)
            {
                foreach (ObjectId attId in brPn.AttributeCollection)
                {
                    AttributeReference attRef = (AttributeReference)acTrans.GetObject(attId, OpenMode.ForRead);
                    if (attRef != null && dictAttInfo.ContainsKey(attRef.ObjectId))
                    {
                        attRef.TransformBy(Matrix3d.Scaling(scaleFactor, attRef.Position));
                    }
                }
            }
        }
    }
}
