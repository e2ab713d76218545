/*
 * Replaces selected 2D block references in the active AutoCAD drawing with 3D block references,
 * optionally working on a displaced copy of the selection first. Converting2DTo3D drives the run
 * and tries three paths for each block reference in order. The first is a cache of catalog results
 * gathered earlier in the same run (Convert3DFromBlockAttributes). The second is the block's xdata
 * (Convert3DFromBlockXDATA, which builds a composite block through insertOutPnGutsMG). The last is
 * a catalog query ending in insertOutPnGuts. These methods share static state: insertPn.brPnId
 * records whether the current source was replaced, positionBlock, rotationBlock and scale3D carry
 * its placement, and the parallel _lst lists hold the cache until the run ends; the source is
 * erased only when a replacement id was recorded. VPointNet and its helpers separately turn a top
 * view into a fitted oblique named view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;

// Autodesk API
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices.Core;

using nordeTix;
using psAcCommon;
using psCommon;
using Mitavan.Lib;
using EnterpriseManagerControl.v8;

using Point3d = Autodesk.AutoCAD.Geometry.Point3d;
using Vector3d = Autodesk.AutoCAD.Geometry.Vector3d;
using blockTools;

namespace prideRa
{
    /// <summary>
    /// Every member is static, so values set while converting one block stay visible to the next
    /// block and the next run until the code clears them; Converting2DTo3D clears the xdata-related
    /// state after each block and the lookup cache after each run.
    /// </summary>
    class Convert2DTo3D
    {
        public static string[] XdataFromAttribute { get; set; }

        /// <summary>
        /// CopyMove appends the ids of the clones it moved here, and only Converting2DTo3D clears
        /// it, after the conversion loop.
        /// </summary>
        public static ObjectIdCollection newobjectIds = new ObjectIdCollection();
        public static ObjectIdCollection idCollection = new ObjectIdCollection();
        /// <summary>
        /// Placement of the source block reference being converted, set before any insert path
        /// runs; both insert methods give the new reference this position and rotation. The
        /// rotation is in radians, read from BlockReference.Rotation and assigned back unchanged.
        /// </summary>
        public static Point3d positionBlock = new Point3d();
        public static double rotationBlock = 0;
        /// <summary>
        /// Scale factors are copied from the source block only in Convert3DFromBlockAttributes and
        /// applied by both insert methods, so the other paths use whatever value was stored last.
        /// </summary>
        public static Scale3d scale3D = new Scale3d();
        // <summary>
        // All lists
        // </summary>
        public static List<string> _lstPn = new List<string>();
        /// <summary>
        /// These lists and _lstPn are parallel: each catalog hit appends one entry to all seven, so
        /// index i in every list describes the same part, and Convert3DFromBlockAttributes reads
        /// them by that shared index.
        /// </summary>
        public static List<string> _lstEc = new List<string>();
        public static List<string> _lstCc = new List<string>();
        public static List<string> _lst2d = new List<string>();
        public static List<string> _lst3d = new List<string>();
        public static List<string> _lstBlockname = new List<string>();
        public static List<string[]> _lstBlockData = new List<string[]>();

        /// <summary>
        /// insertOutPnGuts overwrites these from its values array on each call, so they hold the
        /// data of the last part it inserted.
        /// </summary>
        public static string _partNumber = "";
        public static string _catalogCode = "";
        public static string _enterpriseCode = "";
        public static string _symbol2D = "";
        public static string _symbol3D = "";
        public static string _options = "";
        public static string _quantity = "";

        /// <summary>
        /// Raised together with Convert3DTo2D.convert3DTO2D once the selection has been made; the
        /// finally block in Converting2DTo3D lowers both on every exit, including the early
        /// returns.
        /// </summary>
        public static bool convert2DTO3D = false;

        /// <summary>
        /// Pipe-separated offset text taken from xdata item 11; BlockDataFill turns it into
        /// insertion points and angles for the names in blkNameList3D, which are collected from the
        /// same xdata.
        /// </summary>
        public static string blockInfoXML3D = "";
        public static List<string> blkNameList3D = new List<string>();

        /// <summary>
        /// Runs the whole conversion: select, optionally copy and move, filter to block references,
        /// then per block try the cache, xdata and catalog paths, erase the source when a
        /// replacement was inserted, and finally clear the shared state. Cancel at the first
        /// question leaves the drawing unchanged.
        /// </summary>
        public static void Converting2DTo3D()
        {
            // The catalog reader used by the lookups below lives on the palette; when it has not
            // been built yet, the palette is created and immediately hidden so the lookups can run
            // without showing it.
            if (CatalogPaletteControl.catalogReaderControl1 == null)
            {
                CatalogPalette.CreateCatalogPalette();
                CatalogPalette.psPaletteSet.Visible = false;
            }
            var acDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Autodesk.AutoCAD.EditorInput.Editor ed = acDoc.Editor;
            Autodesk.AutoCAD.DatabaseServices.Database db = HostApplicationServices.WorkingDatabase;
            string psPlacementOptionValue = registry.psPlacementOptionGet();

            // Get the current view transformation matrix
            Matrix3d curViewTrans = ed.CurrentUserCoordinateSystem;


            // Ask the user to select the entities to convert
            PromptSelectionOptions opts = new PromptSelectionOptions();
            opts.MessageForAdding = "Select the items to convert to 3D ";

            PromptSelectionResult res = ed.GetSelection(opts);
            // Raised before the try so that the finally block resets both flags even when the
            // selection was cancelled and the method returns at once.
            convert2DTO3D = true;
            Convert3DTo2D.convert3DTO2D = true;
            try
            {

            // Stays null unless a copy is made; later a null value means the original selection is
            // converted.
            ObjectId[] objectIdBlockList = null;

            // If the prompt status is OK, objects were selected
            if (res.Status != PromptStatus.OK)
                return;

            // Yes converts a moved copy and leaves the originals, No converts the originals in
            // place after a second warning, and Cancel skips all of the work below.
            DialogResult question = System.Windows.Forms.MessageBox.Show("Make a copy of drawing before converting?", "Warning",
                                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
            if (question == System.Windows.Forms.DialogResult.Yes)
            {
                PromptPointResult pr = ed.GetPoint("\nBase point (lower left): ");

                if (pr.Status != PromptStatus.OK)
                    return;

                // Get the base point for a displacement
                Point3d basePoint = pr.Value;
                PromptPointOptions po = new PromptPointOptions("\nSelect the destination point: ");
                po.BasePoint = basePoint;
                po.UseBasePoint = true;
                pr = ed.GetPoint(po);

                if (pr.Status != PromptStatus.OK)
                    return;

                // Compute the displacement between the two points
                Vector3d displacement = basePoint.TransformBy(curViewTrans).GetVectorTo(pr.Value.TransformBy(curViewTrans));
                objectIdBlockList = res.Value.GetObjectIds();

                try
                {
                    // On success the run continues on the clones only, so the originals stay in
                    // place. Clones left on locked layers are not recorded in newobjectIds and so
                    // are not part of the list. If CopyMove throws, the list still holds the
                    // selected originals.
                    CopyMove(objectIdBlockList, displacement);
                    objectIdBlockList = new ObjectId[newobjectIds.Count];
                    for (int i = 0; i < newobjectIds.Count; i++)
                    {
                        objectIdBlockList[i] = newobjectIds[i];
                    }
                }
                catch (System.Exception e)
                {
                    ed.WriteMessage("Error: " + e.Message);
                }
            }

            if ((question == DialogResult.Yes) || (question == DialogResult.No))
            {
                // Insert blocks and set their attributes
                if (question == System.Windows.Forms.DialogResult.No)
                {
                    // Without a copy the originals themselves get replaced and erased, so
                    // answering No here leaves the method before anything changes.
                    DialogResult question2 = System.Windows.Forms.MessageBox.Show("Saving this drawing after converting to 3D MAY result in the loss of your 2D drawing. Continue?", "Warning",
                                            MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (question2 == DialogResult.No)
                    {
                        return;
                    }
                }

                ProgressMeter pm = new ProgressMeter();
                // The meter limit is taken before non-block objects are filtered out below.
                int objectCount = (objectIdBlockList != null) ? objectIdBlockList.Length : res.Value.Count;
                        
                // Start the meter    
                pm.Start("Converting to 3D");
                pm.SetLimit(objectCount);

                using (Transaction tm = db.TransactionManager.StartTransaction())
                {
                    if (res.Status != PromptStatus.OK)
                        return;

                    // Get the list of selected entity IDs from the selection set
                    SelectionSet ss = res.Value;

                    // Taken from the selection set only when no copy was made; otherwise the clone
                    // ids from above are kept.
                    if (objectIdBlockList == null)
                    {
                        objectIdBlockList = ss.GetObjectIds();
                    }

                    if(objectIdBlockList != null)
                    {
                        // Two lists are used so entries can be removed from tempArray while
                        // blkArray is walked by index; removing from the list being indexed would
                        // shift the later entries and skip some of them.
                        List<ObjectId> tempArray = objectIdBlockList.ToList<ObjectId>();
                        List<ObjectId> blkArray = objectIdBlockList.ToList<ObjectId>(); //conver to list to remove non block object
                        for (int i = 0; i < blkArray.Count(); i++)
                        {
                            DBObject obj1 = tm.GetObject(blkArray[i], Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead);
                            if (!(obj1 is BlockReference))
                            {
                                tempArray.Remove(blkArray[i]);
                            }
                        }
                        objectIdBlockList = tempArray.ToArray();
                    }

                    // For every entity we reuse the selection's transaction to open it
                    foreach (ObjectId obj in objectIdBlockList)
                    {
                        ObjectId objectId;
                        objectId = new ObjectId();
                        // insertPn.brPnId is shared with both insert methods, which store the new
                        // reference's id in it. Resetting it to a null id for each block lets the
                        // checks below tell whether an earlier path already replaced this block.
                        insertPn.brPnId = objectId;
                        var isSupported = false;

                        // DoEvents lets the progress meter and the window repaint during a long
                        // loop.
                        System.Threading.Thread.Sleep(1);
                        pm.MeterProgress();
                        System.Windows.Forms.Application.DoEvents();

                        DBObject obj1 = tm.GetObject(obj, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead);

                        if (obj1 is BlockReference)
                        {
                            psAcCommon.psSymbol ps = new psAcCommon.psSymbol();

                            try
                            {
                                // The same object is opened twice: as an Entity for the
                                // project-symbol test and the attribute path, and as a
                                // BlockReference for placement and attribute reading.
                                var psEntity = tm.GetObject(obj, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite) as Entity;
                                BlockReference br = (BlockReference)tm.GetObject(obj, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead);
                                BlockTable _bt = tm.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
                                // Stored in the static fields so the insert methods put the 3D
                                // block where the 2D one was, with the same rotation.
                                positionBlock = br.Position;
                                rotationBlock = br.Rotation;

                                // One tag/value table is read here and handed to both the
                                // attribute path and the xdata path.
                                string[,] allAttributeTagsAndValues = blockTools.Methods.getAllAttributeTagsAndValues(br, db);

                                  // Only project symbols try the cache first; a cache hit marks
                                  // the block as supported and skips the xdata path.
                                  if (psEntity != null && psAcCommon.Methods.isThisAProjectSymbol(psEntity.Id))
                                    {
                                        // Convert to 3d from block with attributes
                                        isSupported = Convert3DFromBlockAttributes(psEntity, br, db, ps, allAttributeTagsAndValues);
                                    }

                                // Convert to 3d from block with XData
                                if (!isSupported)
                                {
                                    // Runs for every block the cache did not handle, project
                                    // symbol or not; it returns false when the block carries no
                                    // usable 3D symbol names.
                                    Convert3DFromBlockXDATA(br, allAttributeTagsAndValues, obj);
                                }

                                // Catalog path: runs only when a part number was read from
                                // attributes and neither earlier path recorded a new reference id.
                                if (string.IsNullOrEmpty(ps.partNumber) == false && insertPn.brPnId.IsNull == true)
                                {
                                    CatalogPaletteControl.point3D = positionBlock;
                                    CatalogPaletteControl.insertingDegrees = rotationBlock;


                                    // Read the catalog blockname from the catalog file
                                    CatalogPaletteControl.catalogReaderControl1.MfcInformationDataChanged -= CatalogPaletteControl.MfcInformationDataChanged;
                                    // Removing the handler before adding it keeps a single
                                    // subscription no matter how many blocks pass through here.
                                    CatalogPaletteControl.catalogReaderControl1.MfcInformationDataChanged += new System.EventHandler<EnterpriseManagerControl.v8.CatalogReaderControl.MfcInformationDataChangedEventArgs>(CatalogPaletteControl.MfcInformationDataChanged);

                                    EnterpriseManagerControl.v8.ManufactureInformation manufactureInformation = new EnterpriseManagerControl.v8.ManufactureInformation();

                                    manufactureInformation.Code = ps.enterpriseCode;
                                    manufactureInformation.CatalogInfo.Code = ps.catalogCode;
                                    manufactureInformation.CatalogInfo.Name = string.Empty;
                                    manufactureInformation.CatalogInfo.Version = string.Empty;
                                    manufactureInformation.PartInformation.ID = 0;
                                    // A part number such as "ABC.SIF" is queried as "ABC"; the
                                    // untouched ps.partNumber still carries the suffix that
                                    // selects the branch below.
                                    manufactureInformation.PartInformation.Name = (ps.partNumber.Contains(".SIF")) ? ps.partNumber.Replace(".SIF", "") : ps.partNumber;
                                    manufactureInformation.PartInformation.Description = string.Empty;

                                    ManufactureInformation sizeDataProduct = CatalogPaletteControl.catalogReaderControl1.GetPartInformation(manufactureInformation);

                                    if (ps.partNumber.Contains(".SIF"))
                                    {

                                        BlockTable _bt1 = (BlockTable)tm.GetObject(db.BlockTableId, OpenMode.ForRead);

                                        // When make2d3dBlockName yields null, the name is derived
                                        // from the part number, e.g. "ABC.SIF" becomes "ABC-3".
                                        // Either way the block must already be defined in this
                                        // drawing; otherwise nothing is cached or inserted here.
                                        string blockName = psSymbolMethods.make2d3dBlockName(ps.enterpriseCode, ps.catalogCode, manufactureInformation.PartInformation.Drawing2D, manufactureInformation.PartInformation.Drawing3D);
                                        if (blockName == null)
                                        {
                                            string blockName3 = ps.partNumber.Replace(".SIF", "-3");
                                            blockName = blockName3;
                                        }
                                        if (blockName != null)
                                        {
                                            if (_bt1.Has(blockName))
                                            {
                                                CatalogPaletteControl.ReadXMLFile();
                                                // ReadXMLFile followed by XMLFileToCrossRef
                                                // refreshes CatalogPaletteControl.blockData, the
                                                // value array that insertOutPnGuts reads by fixed
                                                // index.
                                                CatalogPaletteControl.blockData = CatalogPaletteControl.XMLFileToCrossRef(CatalogPaletteControl.blockData);

                                                // Caching the hit lets later blocks with the same
                                                // part number in this run be served by
                                                // Convert3DFromBlockAttributes without another
                                                // catalog query.
                                                _lstEc.Add(ps.enterpriseCode);
                                                _lstCc.Add(ps.catalogCode);
                                                _lstPn.Add(ps.partNumber);
                                                _lst2d.Add(sizeDataProduct.PartInformation.Drawing2D);
                                                _lst3d.Add(sizeDataProduct.PartInformation.Drawing3D);
                                                _lstBlockData.Add(CatalogPaletteControl.blockData);
                                                _lstBlockname.Add(blockName);

                                                // insertOutPnGuts reads indexes 0 to 17 of the
                                                // array, so exactly 18 items are required before it
                                                // is called on this branch.
                                                if (!string.IsNullOrEmpty(blockName) && CatalogPaletteControl.blockData.Length == 18)
                                                {
                                                    insertPn.brPnId = insertOutPnGuts("3D",
                                                                    blockName,
                                                                    ps.enterpriseCode,
                                                                    CatalogPaletteControl.blockData,
                                                                    positionBlock,
                                                                    rotationBlock);
                                                }
                                            }
                                        }

                                    }
                                    else
                                    {

                                        // If the direct lookup returns nothing, a catalog search
                                        // is started instead; sizeDataProduct stays null, so the
                                        // insert below is skipped for this block.
                                        if (sizeDataProduct == null)
                                        {
                                            CatalogPaletteControl.catalogReaderControl1.SearchForParts(manufactureInformation, false);
                                        }

                                        CatalogPaletteControl.ReadXMLFile();
                                        CatalogPaletteControl.blockData = CatalogPaletteControl.XMLFileToCrossRef(CatalogPaletteControl.blockData);


                                        if (sizeDataProduct != null)
                                        {
                                            // Items 2 and 3 of blockData are the 2D and 3D symbol
                                            // names (see insertOutPnGuts); both must be present
                                            // before a combined block name is made and the part is
                                            // cached.
                                            if ((!string.IsNullOrEmpty(CatalogPaletteControl.blockData[2])) && (!string.IsNullOrEmpty(CatalogPaletteControl.blockData[3])))
                                            {
                                                string blockName = psSymbolMethods.make2d3dBlockName(ps.enterpriseCode, sizeDataProduct.CatalogInfo.Code, sizeDataProduct.PartInformation.Drawing2D, sizeDataProduct.PartInformation.Drawing3D);

                                                _lstEc.Add(ps.enterpriseCode);
                                                _lstCc.Add(ps.catalogCode);
                                                _lstPn.Add(ps.partNumber);
                                                _lst2d.Add(sizeDataProduct.PartInformation.Drawing2D);
                                                _lst3d.Add(sizeDataProduct.PartInformation.Drawing3D);
                                                _lstBlockData.Add(CatalogPaletteControl.blockData);
                                                _lstBlockname.Add(blockName);

                                                if (!string.IsNullOrEmpty(blockName))
                                                {
                                                    insertPn.brPnId = insertOutPnGuts("3D",
                                                    blockName,
                                                    ps.enterpriseCode,
                                                    CatalogPaletteControl.blockData,
                                                    positionBlock,
                                                    rotationBlock);
                                                }
                                            }
                                        }
                                    }

                                }

                            }
                            catch (System.Exception ex)
                            {
                                ed.WriteMessage("Error: " + ex.Message);
                            }
                            // A non-null id means some path inserted a replacement, so the source
                            // block, or its copy, is erased in its own nested transaction. A block
                            // that failed keeps its 2D source.
                            if (insertPn.brPnId.IsNull == false)
                            {
                                RemoveBlock(obj);
                            }

                            // clear variables
                            blkNameList3D.Clear();
                            // Array.Clear keeps the length of mgSymbol3D but nulls its items,
                            // which is why Convert3DFromBlockXDATA tests item 0 rather than the
                            // length; clearing after each block stops one block's xdata from
                            // driving the next.
                            CatalogPaletteControl.mgBlocksData3D.Clear();
                            CatalogPaletteControl.mgBlocksData2D.Clear();
                            Array.Clear(CatalogPaletteControl.mgSymbol3D, 0, CatalogPaletteControl.mgSymbol3D.Length);
                            ReadXML.blockInfoXML.MultiGraphicInformationDrawing3DOffset = "";
                            ReadXML.blockInfoXML.MultiGraphicInformationDrawing2DOffset = "";

                        }
                    }

                    // The helpers' nested transactions become permanent only when this outer
                    // transaction commits.
                    tm.Commit();
                }

                // clear global variables
                _lstEc.Clear();
                // The lookup cache is emptied only here, so it lasts for exactly one run.
                _lstCc.Clear();
                _lstPn.Clear();
                _lst2d.Clear();
                _lst3d.Clear();
                _lstBlockData.Clear();
                _lstBlockname.Clear();
                newobjectIds.Clear();

                // Stop the meter
                pm.Stop();
            }
            if (question == DialogResult.Cancel)
            {

            }
            }
            finally { convert2DTO3D = false; Convert3DTo2D.convert3DTO2D = false; }
        }

        /// <summary>
        /// Convert 3D from block xdata
        /// </summary>
        /// <param name="br"></param>
        /// <param name="allAttributeTagsAndValues"></param>
        /// <param name="objectIds"></param>
        /// <returns></returns>
        private static bool Convert3DFromBlockXDATA(BlockReference br, string[,] allAttributeTagsAndValues, ObjectId objectIds)
        {
            // Reads the block's xdata, and when it has exactly 12 items, copies the manufacturer,
            // codes, part number, symbol names and offset text into CatalogPaletteControl statics
            // and this class. It then builds the 3D composite with insertOutPnGutsMG when item 0
            // of mgSymbol3D is set, and returns whether that insert was attempted.
            bool isSupported = false;

            // Get block xdata
            ResultBuffer rb = br.GetXDataForApplication("xData");

            // Stays null when the block has no xdata under this application name; then only the
            // mgSymbol3D check below decides the result.
            TypedValue[] tvs = null;

            if (rb != null)
            {
                if (allAttributeTagsAndValues != null)
                {
                    if (psAcCommon.Methods.getOptionsAttributeValue(allAttributeTagsAndValues, false) != null)
                    {
                        // The options text is kept with backslashes and "??" removed;
                        // insertOutPnGutsMG puts it into the composite block name.
                        CatalogPaletteControl.optionsMG = psAcCommon.Methods.getOptionsAttributeValue(allAttributeTagsAndValues, false).Replace("\\", "").Replace("??", "");
                    }
                }

                tvs = rb.AsArray();

                // Only the 12-item layout is read. Items 1, 2, 5 and 6 give manufacture id,
                // enterprise code, catalog code and part number; 8 and 9 hold pipe-separated 2D
                // and 3D block names; 11 holds the offset text. Any other length leaves the
                // statics as they were.
                if (tvs.Length == 12)
                {
                    CatalogPaletteControl.ManufactureID = tvs[1].Value.ToString();
                    CatalogPaletteControl.EnterpriseCode = tvs[2].Value.ToString();
                    CatalogPaletteControl.CatalogCode = tvs[5].Value.ToString();
                    CatalogPaletteControl.PartNumber = tvs[6].Value.ToString();
                    CatalogPaletteControl.mgSymbol2D = tvs[8].Value.ToString().Split('|');
                    CatalogPaletteControl.mgSymbol3D = tvs[9].Value.ToString().Split('|');  // get the 3d blocks (should always target 3d Block)
                    blockInfoXML3D = tvs[11].Value.ToString();

                    // Each 3D name is queued in blkNameList3D, which BlockDataFill pairs with the
                    // offsets from blockInfoXML3D.
                    for (int j = 0; j < CatalogPaletteControl.mgSymbol3D.Length; j++)
                    {
                        blkNameList3D.Add(CatalogPaletteControl.mgSymbol3D[j]);
                    }
                }

                else
                {
                    rb = null;
                }
            }

            // Both null and empty item 0 count as no symbol; after Array.Clear between blocks, a
            // length above zero alone would not show whether fresh names were read.
            if (CatalogPaletteControl.mgSymbol3D.Length > 0)
            {
                if (CatalogPaletteControl.mgSymbol3D[0] != null && CatalogPaletteControl.mgSymbol3D[0] != "")
                {
                    // insertOutPnGutsMG takes its part data from the CatalogPaletteControl statics
                    // and blkNameList3D filled above, and only the placement from its arguments.
                    insertPn.brPnId = insertOutPnGutsMG("3D", positionBlock, rotationBlock);
                    isSupported = true;
                }
            }

            return isSupported;
        }

        /// <summary>
        /// Convert 3D from Block Attributes
        /// </summary>
        /// <param name="ent"></param>
        /// <param name="br"></param>
        /// <param name="db"></param>
        /// <param name="ps"></param>
        /// <param name="allAttributeTagsAndValues"></param>
        /// <returns></returns>
        private static bool Convert3DFromBlockAttributes(Entity ent, BlockReference br, Database db, psSymbol ps, string[,] allAttributeTagsAndValues)
        {
            // Fills ps with part number, enterprise code and catalog code from the attributes,
            // records the source scale, then looks the part number up in the run's cache and
            // inserts the cached block for each match. Returns true only when a cached entry with
            // both 2D and 3D names matched.
            bool isSupported = false;

            // Convert to 3d from block with attributes
            if (ent != null && psAcCommon.Methods.isThisAProjectSymbol(ent.Id))
            {
                if (allAttributeTagsAndValues != null)
                {
                    // These three values also feed the catalog query in Converting2DTo3D when the
                    // cache has no match.
                    ps.partNumber = psAcCommon.Methods.getPartNumAttributeValue(allAttributeTagsAndValues, true);
                    ps.enterpriseCode = psAcCommon.Methods.getEnterpriseCodeAttributeValue(allAttributeTagsAndValues, true);
                    ps.catalogCode = psAcCommon.Methods.getCatalogCodeAttributeValue(allAttributeTagsAndValues, true);
                    scale3D = br.ScaleFactors;
                }
            }

            // Matching is by part number alone and the loop does not stop at the first hit; a
            // match with both drawing names marks the block handled even when the rebuilt name
            // turns out empty.
            if (_lstPn.Count() > 0)
            {
                for (int i = 0; i < _lstPn.Count(); i++)
                {
                    if (_lstPn[i].ToString() == ps.partNumber)
                    {
                        if (!string.IsNullOrEmpty(_lst2d[i]) && !string.IsNullOrEmpty(_lst3d[i]))
                        {
                            string blockName = psSymbolMethods.make2d3dBlockName(_lstEc[i], _lstCc[i], _lst2d[i], _lst3d[i]);
                            if (!string.IsNullOrEmpty(blockName))
                            {
                                // The cached block name is used for the insert; the name rebuilt
                                // above only decides whether the insert happens.
                                insertPn.brPnId = insertOutPnGuts("3D",
                                        _lstBlockname[i],
                                        _lstEc[i],
                                        _lstBlockData[i],
                                        positionBlock,
                                        rotationBlock);
                            }
                            isSupported = true;
                        }
                    }
                }
            }

            return isSupported;
        }

        /// <summary>
        /// Copy and move the entities by a displacement
        /// </summary>
        /// <param name="objectIds"></param>
        /// <param name="disp"></param>
        public static void CopyMove(ObjectId[] objectIds, Vector3d disp)
        {
            // Copies each entity into its own owner with DeepCloneObjects and moves the copy by
            // disp in world space. Each call runs in one transaction, so an exception before
            // Commit discards all copies made by that call.
            var acDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Autodesk.AutoCAD.DatabaseServices.Database db = acDoc.Database;

            using (Transaction tm = db.TransactionManager.StartTransaction())
            {
                foreach (ObjectId id in objectIds)
                {
                    Entity ent = (Entity)tm.GetObject(id, OpenMode.ForRead);
                    // Get the original entity owner
                    ObjectId ownerId = ent.OwnerId;

                    // Use an IdMapping object to store the original/copied
                    // entity ID mappings
                    IdMapping mapping = new IdMapping();
                    ObjectIdCollection ids = new ObjectIdCollection(new ObjectId[] { id });

                    // Cloning into the original owner keeps the copy in the same space or block;
                    // the mapping then pairs the source id with the new id.
                    db.DeepCloneObjects(
                            ids, ownerId, mapping, false
                          );

                    DBObject obj = tm.GetObject(id, OpenMode.ForRead);
                    foreach (IdPair pair in mapping)
                    {
                        if (pair.IsPrimary)
                        {
                            // Opened with forceOpenOnLockedLayer so a clone on a locked layer can
                            // still be opened; the layer lock is then tested, and such a clone
                            // stays unmoved on top of its source and is not recorded.
                            Entity e =
                                tm.GetObject(
                                  pair.Value, OpenMode.ForWrite, false, true
                                ) as Entity;
                            if (e != null)
                            {
                                // Move the cloned object unless its layer is locked
                                LayerTable lt = tm.GetObject(db.LayerTableId, OpenMode.ForRead) as LayerTable;
                                LayerTableRecord ltr = tm.GetObject(lt[e.Layer], OpenMode.ForWrite) as LayerTableRecord;
                                if (!ltr.IsLocked)
                                {
                                    e.TransformBy(Matrix3d.Displacement(disp));
                                    // Only moved clones are recorded, so only they take part in
                                    // the conversion.
                                    newobjectIds.Add(e.Id);
                                }
                            }
                        }
                    }
                }

                tm.Commit();
            }
        }

        /// <summary>
        /// The delete function
        /// </summary>
        /// <param name="objectIds"></param>
        public static void RemoveBlock(ObjectId objectIds)
        {
            // Erases one entity in its own transaction; opening with openErased set to false means
            // an id that is already erased throws instead of being erased again.
            var acDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Autodesk.AutoCAD.DatabaseServices.Database db = acDoc.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                BlockTableRecord btr = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);
                var acBlkRef = (Entity)tr.GetObject(objectIds, OpenMode.ForWrite, false);
                // When called inside Converting2DTo3D's loop this transaction is nested, so the
                // erasure becomes final only when the outer transaction commits.
                acBlkRef.Erase(true);

                tr.Commit();
            }
        }

        /// <summary>
        /// The duplicate function
        /// </summary>
        /// <param name="objectIds"></param>
        public static void CopyBlock(ObjectId[] objectIds)
        {
            // Clones each entity with Clone() and appends the copy to the current space at the
            // same place, whatever space the source came from; unlike CopyMove it uses no
            // IdMapping and no displacement.
            var acDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Autodesk.AutoCAD.DatabaseServices.Database db = acDoc.Database;

            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                var btr = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);

                foreach (ObjectId objectId in objectIds)
                {
                    var blockRefFrom = (Entity)tr.GetObject(objectId, OpenMode.ForWrite, false);
                    var copyToBlockRef = (Entity)blockRefFrom.Clone();

                    btr.AppendEntity(copyToBlockRef);
                    tr.AddNewlyCreatedDBObject(copyToBlockRef, true);
                }
                tr.Commit();
            }
        }
        /// <summary>
        /// Delete blocks
        /// </summary>
        /// <param name="objectIds"></param>
        public static void RemoveBlock(ObjectIdCollection objectIds)
        {
            // All ids share one transaction: if any of them fails to open as an Entity, the
            // exception skips Commit and none are erased.
            var acDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Autodesk.AutoCAD.DatabaseServices.Database db = acDoc.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                BlockTableRecord btr = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);

                foreach (ObjectId objectId in objectIds)
                {
                    var acBlkRef = (Entity)
                    tr.GetObject(objectId, OpenMode.ForWrite, false);
                    acBlkRef.Erase(true);
                }
                tr.Commit();
            }
        }

        /// <summary>
        /// Fill the 3D block data from the stored block names and insertion data
        /// </summary>
        public static void BlockDataFill()
        {
            // Pairs each queued 3D name with four numbers (x, y, z, angle in degrees) from
            // blockInfoXML3D. The leading pipe is trimmed and pipes are turned into semicolons, so
            // both separators split values. Example: "|0;0;0;90|10;0;0;0" with names A and B gives
            // A.dxf at (0,0,0) turned 90 and B.dxf at (10,0,0) turned 0.
            if (blockInfoXML3D != null)
            {
                blockInfoXML3D = blockInfoXML3D.TrimStart('|');
                List<string> blockInfoXMLArray = blockInfoXML3D.Split('|').ToList();
                string xy = blockInfoXML3D.Replace("|", ";");
                string[] blockInfoXMLArray2 = xy.Split(';');
                int j = 0;
                for (int i = 0; i < blkNameList3D.Count(); i++)
                {
                    CatalogPaletteControl.BlockData d = new CatalogPaletteControl.BlockData();
                    d.BlockName = blkNameList3D[i] + ".dxf";
                    if (blockInfoXMLArray2.Length > (j + 3))
                    {
                        d.InsertionPoint = new Point3d(Convert.ToDouble(blockInfoXMLArray2[j + 0]), Convert.ToDouble(blockInfoXMLArray2[j + 1]), Convert.ToDouble(blockInfoXMLArray2[j + 2]));
                        d.Angle = Convert.ToDouble(blockInfoXMLArray2[j + 3]);
                        j = j + 4;  //4 attributes
                    }
                    CatalogPaletteControl.mgBlocksData3D.Add(d);
                }

            }
            blkNameList3D.Clear();
        }


        /// <summary>
        /// Builds one composite block from several 3D parts. The first transaction loads each
        /// part's DXF from the temporary folder, defines it as a block and places a temporary
        /// reference at its stored offset. The second gathers those references into a definition
        /// named from the part codes and erases them. The third inserts that definition at the
        /// source placement through a jig. Returns the new reference id, or a null id when none was
        /// made.
        /// </summary>
        public static ObjectId insertOutPnGutsMG(string psPlacementOptionsValue, Point3d point, double degrees)
        {
            var acDoc = 
                Autodesk.AutoCAD.ApplicationServices.Core.
                    Application.DocumentManager.MdiActiveDocument;
            Autodesk.AutoCAD.DatabaseServices.Database db = 
              acDoc.Database;
            Autodesk.AutoCAD.EditorInput.Editor ed = 
                acDoc.Editor;
            BlockReference br = null;
            CatalogPaletteControl.psPlacementOptionsValue = psPlacementOptionsValue;

            // The document stays locked for the three transactions and is unlocked in the finally
            // block on every exit.
            DocumentLock docLock = acDoc.LockDocument();
            List<string> blockPath = new List<string>();
            List<ObjectId> insertBlockRefence = new List<ObjectId>(); // save block id here
            string optionsSetting = "";
            string blockName = "";
            string oldBlockName = "";
            bool isSymbol = false;
            bool firstSymbol = false;
            Vector3d[] notchPtsForDims = null;

            // Must run before the part loop: it fills mgBlocksData3D from blkNameList3D and then
            // empties blkNameList3D.
            BlockDataFill();

            BlockDownloader downLoader = new BlockDownloader();
            downLoader.OpenBlockFinished += new BlockDownloader.OpenBlockFinishedEventHandler(CatalogPaletteControl.OpenBlockFinished);
            downLoader.OpenBlockError += new BlockDownloader.OpenBlockErrorEventHandler(CatalogPaletteControl.OpenBlockError);


            // Each 3D part name is fetched by manufacture id before its DXF is read below; when
            // item 0 is null, the single Symbol3D name is fetched instead.
            if (CatalogPaletteControl.mgSymbol3D.Length > 0)
            {
                if (CatalogPaletteControl.mgSymbol3D[0] != null)
                {
                    for (int i = 0; i < CatalogPaletteControl.mgSymbol3D.Length; i++)
                    {
                        CatalogPaletteControl.Symbol3D = CatalogPaletteControl.mgSymbol3D[i];
                        downLoader.GetBlock(CatalogPaletteControl.ManufactureID, CatalogPaletteControl.Symbol3D, false, true);
                    }
                }
                else
                {
                    downLoader.GetBlock(CatalogPaletteControl.ManufactureID, CatalogPaletteControl.Symbol3D, false, true);
                }
            }
            // The part files are read from a fixed subfolder of the system temporary path, each
            // under the block name that already ends in ".dxf".
            string temp3dFolder = Path.GetTempPath() + "LanleVel Temp\\3D";

            // Add block to block table and create blocks
            try
            {
                using (Transaction tr = db.TransactionManager.StartTransaction()) // first transaction
                {
                    firstSymbol = false;
                    // Get the table block table for the active database
                    BlockTable bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead);

                    // A failure on one part is reported and the loop goes on, so the composite may
                    // hold fewer parts than were listed.
                    foreach (CatalogPaletteControl.BlockData mg in CatalogPaletteControl.mgBlocksData3D)
                    {
                        // Create a full path to the file inc. the block name
                        // which will be the name when added to the block table
                        string blockFilePath = temp3dFolder + "\\" + mg.BlockName;

                        try
                        {
                            using (Database blkDb = new Database(false, true))
                            {
                                // The part file is read into a separate, document-less database,
                                // with DxfIn writing its log next to the part files.
                                blkDb.DxfIn(blockFilePath, temp3dFolder + "\\log.txt");

                                // The whole part database becomes a block definition whose name is
                                // the file name, ".dxf" included, and bt[mg.BlockName] below
                                // relies on that name.
                                db.Insert(mg.BlockName, blkDb, true);
                                // Add a reference to it (using its full path, if necessary),
                                // setting its position

                                // Add the _BLOCKICON command
                                using (ResultBuffer rb = new ResultBuffer())
                                {
                                    // Sends the BLOCKICON command for the new definition through
                                    // acedCmd.
                                    rb.Add(new TypedValue((int)LispDataType.Text, "._BLOCKICON"));
                                    rb.Add(new TypedValue((int)LispDataType.Text, mg.BlockName));
                                    nordeTix.Methods.acedCmd(rb.UnmanagedObject);
                                }

                                // Temporary reference at the part's offset in the current space;
                                // the second transaction copies these into the composite and
                                // erases them.
                                BlockReference dummy = new BlockReference(mg.InsertionPoint, bt[mg.BlockName]);

                                try
                                {
                                    // Stored angles are in degrees and Rotation takes radians, so
                                    // 90 becomes about 1.5708.
                                    dummy.Rotation = mg.Angle * (Math.PI / 180);

                                    BlockTableRecord bt1 = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);
                                    ObjectId newdummyId = bt1.AppendEntity(dummy);
                                    tr.AddNewlyCreatedDBObject(dummy, true);

                                    insertBlockRefence.Add(newdummyId);

                                    // Only the first part's definition supplies the notch vectors
                                    // handed to the jig, taken relative to that definition's
                                    // origin.
                                    if (firstSymbol == false)
                                    {
                                        BlockTableRecord bt11 = (BlockTableRecord)tr.GetObject(bt[mg.BlockName], OpenMode.ForRead);
                                        Point3d pointReference11 = bt11.Origin;

                                        Vector3d blockDeltaPoint = new Vector3d(pointReference11.X, pointReference11.Y, pointReference11.Z);
                                        notchPtsForDims = blockTools.Methods.getBlockReferenceNodeVectors(bt11, tr, blockDeltaPoint);
                                        firstSymbol = true;

                                        oldBlockName = CatalogPaletteControl.mgBlocksData3D[0].BlockName;
                                    }
                                }

                                finally
                                {
                                    if (dummy != null)
                                        dummy.Dispose();
                                }

                            }
                        }
                        catch (Autodesk.AutoCAD.Runtime.Exception er8)
                        {
                            // Only AutoCAD runtime exceptions are caught per part; other exception
                            // types leave the first transaction uncommitted.
                            ed.WriteMessage(er8.Message);
                        }
                    }

                    tr.Commit();
                } //end of first transaction

                // Create a new block with the references
                ObjectIdCollection objectIdsMG = new ObjectIdCollection();
                ObjectIdCollection objectIdsMG1 = new ObjectIdCollection();

                // Example: enterprise code "EC", catalog code "CC", part number "PN" and options
                // "OPT" give "EC_CC_PN_OPT_-3". For any other placement value the name stays
                // empty.
                if (psPlacementOptionsValue == "3D")
                {
                    blockName = CatalogPaletteControl.EnterpriseCode + "_" + CatalogPaletteControl.CatalogCode + "_" + CatalogPaletteControl.PartNumber + "_" + CatalogPaletteControl.optionsMG + "_-3";
                }
                using (Transaction tr1 = db.TransactionManager.StartTransaction()) // second transaction
                {

                    BlockTable bt = (BlockTable)tr1.GetObject(db.BlockTableId, OpenMode.ForWrite);
                    ObjectId[] idArray = insertBlockRefence.ToArray();
                    ObjectId btrId = ObjectId.Null;
                    BlockTableRecord btr = new BlockTableRecord();

                    // An existing definition with the same name is reused as it is, so the same
                    // part and options are built only once per drawing.
                    bool isNewBlock = !bt.Has(blockName);
                    if (isNewBlock)
                    {
                        btr.Name = blockName;
                        bt.Add(btr);
                        tr1.AddNewlyCreatedDBObject(btr, true);

                        // Find it in the block table, where it will now be present
                        btrId = bt[blockName];
                    }
                    else
                    {
                        btrId = bt[blockName];
                    }


                    ObjectIdCollection objIdCol2 = new ObjectIdCollection(idArray);
                    IdMapping map2 = new IdMapping();
                    if (isNewBlock)
                    {
                        // The temporary references are copied into the new definition, keeping
                        // their offsets relative to its origin.
                        db.DeepCloneObjects(objIdCol2, btrId, map2, false);
                    }

                    // The temporary references are erased in both cases, so only the composite's
                    // reference remains in the drawing.
                    foreach (ObjectId id1 in idArray)
                    {
                        Entity ent = tr1.GetObject(id1, OpenMode.ForWrite, false) as Entity;

                        ent.Erase();
                    }

                    tr1.Commit();

                } // end of second transaction

                using (Transaction trInsert = db.TransactionManager.StartTransaction()) // third transaction
                {
                    BlockTable bt = (BlockTable)trInsert.GetObject(db.BlockTableId, OpenMode.ForWrite);

                    if (!bt.Has(blockName))
                    {
                        acDoc.Editor.WriteMessage("\nBlock non found.");
                    }

                    BlockTableRecord btr = (BlockTableRecord)trInsert.GetObject(bt[blockName], OpenMode.ForWrite);
                    Point3d point2 = new Point3d();
                    br = new BlockReference(point2, btr.ObjectId);

                    br.Position = point;
                    br.Rotation = degrees;
                    // The composite gets the source block's position, rotation and the last stored
                    // scale.
                    br.ScaleFactors = scale3D;

                    // Add the reference to the current space
                    BlockTableRecord bt1 = (BlockTableRecord)trInsert.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);
                    bt1.AppendEntity(br);
                    trInsert.AddNewlyCreatedDBObject(br, true);

                    // Recorded in the shared id so Converting2DTo3D knows a replacement exists and
                    // erases the source.
                    insertPn.brPnId = br.ObjectId;

                    Dictionary<ObjectId, AttInfo> attInfoDictionary = null;

                    if (!br.ObjectId.IsNull)
                        attInfoDictionary = Methods.getDictionaryAttributeInformation(trInsert, btr, br);

                    DBObject obj1 = trInsert.GetObject(br.ObjectId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead);
                    xData.SetXDataCPC(obj1);

                    // SetSnap and ResetSnap are paired around the jig, and the SysVarCache is
                    // disposed when the using block ends.
                    using (new nordeTix.SysVarCache())
                    {
                        insertPn.SetSnap();
                        BlockJig blockJig = new BlockJig(trInsert, br, attInfoDictionary, notchPtsForDims);
                        blockJig.Cleanup();
                        insertPn.ResetSnap();
                    }

                    trInsert.Commit();
                } // end of third transaction
            }
            catch (Autodesk.AutoCAD.Runtime.Exception er)
            {
                ed.WriteMessage(er.Message);
            }
            finally
            {
                docLock.Dispose();
            }

            // br stays null if an exception stopped the work before the third transaction created
            // it.
            return br != null ? br.Id : ObjectId.Null;
        }

        /// <summary>
        /// Inserts one catalog part by name. values must hold at least 18 items: 0 enterprise code,
        /// 1 part number, 2 and 3 the 2D and 3D symbol names, 4 catalog code, 5 options, 12
        /// quantity, and the rest tag, text and connection values. A missing definition is built
        /// first; when it still cannot be found, the part number is reported and a null id is
        /// returned.
        /// </summary>
        public static ObjectId insertOutPnGuts(string psPlacementOptionsValue, string blockName, string psEnterpriseCode, string[] values, Point3d point, double degrees)
        {
            var acDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Autodesk.AutoCAD.EditorInput.Editor ed = acDoc.Editor;
            Autodesk.AutoCAD.DatabaseServices.Database db = acDoc.Database;
            BlockTable bt;
            BlockTableRecord ms;
            BlockReference br;

            string blockNameTemp = blockName;

            // The codes, symbol names, options and quantity are also stored in the class's static
            // fields, before the 2D/3D substitution below.
            string catalogCode = _catalogCode = values[4];
            string partNumber = _partNumber = values[1];
            string symbol2D = _symbol2D = values[2];
            string symbol3D = _symbol3D = values[3];
            string enterpriseCode = _enterpriseCode = values[0];
            string options = _options = values[5];
            string psIP = values[6];
            string psItext = values[7];
            string psItext2 = values[8];
            string psItext3 = values[9];
            string psItext4 = values[10];
            string psItext5 = values[11];
            string quantity = _quantity = values[12];
            string accessory = values[13];
            string psConn1 = values[14];
            string psConn2 = values[15];
            string psConn3 = values[16];
            string psConn4 = values[17];

            string[] attDefsPartnum = psAcCommon.Methods.attDefsPartNum;
            string[] attDefsEc = psAcCommon.Methods.attDefsEnterpriseCode;
            string[] attDefsCc = psAcCommon.Methods.attDefsCatalogCode;
            string[] attDefsQty = psAcCommon.Methods.attDefsQty;
            string[] attDefsOpt = psAcCommon.Methods.attDefsOptions;
            string[] attDefsIP = psAcCommon.Methods.attDefsTag1;
            string[] attDefsItext = psAcCommon.Methods.attDefsTag2;
            string[] attDefsItext2 = psAcCommon.Methods.attDefsTag3;
            string[] attDefsItext3 = psAcCommon.Methods.attDefsTag4;
            string[] attDefsItext4 = psAcCommon.Methods.attDefsTag5;
            string[] attDefsDescrip = psAcCommon.Methods.attDefsDescrip;
            string[] attDefsConn1 = psAcCommon.Methods.attDefsConn1;
            string[] attDefsConn2 = psAcCommon.Methods.attDefsConn2;
            string[] attDefsConn3 = psAcCommon.Methods.attDefsConn3;
            string[] attDefsConn4 = psAcCommon.Methods.attDefsConn4;
            string[] attDefsIText = psAcCommon.Methods.attDefsIText;
            string[] attDefsIText2 = psAcCommon.Methods.attDefsIText2;
            string[] attDefsIText3 = psAcCommon.Methods.attDefsIText3;
            string[] attDefsIText4 = psAcCommon.Methods.attDefsIText4;
            string[] attDefsIText5 = psAcCommon.Methods.attDefsIText5;
            string[] attDefsIText6 = psAcCommon.Methods.attDefsIText6;

            // In the combined 2D/3D mode a missing symbol name is filled from the other one, so
            // both names are set whenever one is.
            if (psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue))
            {
                if (symbol3D == "") symbol3D = symbol2D;
                if (symbol2D == "") symbol2D = symbol3D;
            }


            string decryptBlockName = null;
            // A 3D symbol name ending in "-3" is used as it is; any other name goes through
            // makeUniqueSymbol3d. Example: "PN-3" stays "PN-3", while "PN" is passed to
            // makeUniqueSymbol3d.
            if (psCommon.registry.isPsPlacementOption3D(psPlacementOptionsValue) || psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue))
            {
                if (Common.valid.str(symbol3D))
                {
                    if (symbol3D.Substring(symbol3D.Length - 2) != "-3") decryptBlockName = psAcCommon.Methods.makeUniqueSymbol3d(symbol3D);
                    else decryptBlockName = symbol3D;
                }
            }

            // 2D mode inserts the 2D symbol and drops the 3D name. 3D mode keeps a given name
            // ending in "-3" and otherwise uses decryptBlockName, dropping the 2D name. The
            // combined mode keeps the given name.
            if (psCommon.registry.isPsPlacementOption2D(psPlacementOptionsValue))
            {
                blockName = symbol2D;
                symbol3D = null;
            }
            else if (psCommon.registry.isPsPlacementOption3D(psPlacementOptionsValue))
            {

                if (Common.valid.str(blockName))
                {
                    if (blockName.Substring(blockName.Length - 2) != "-3")
                    {
                        blockName = decryptBlockName;
                        symbol2D = null;
                    }
                }

                else
                {
                    blockName = decryptBlockName;
                    symbol2D = null;
                }
            }

            // When the steps above produced no name, the caller's original block name is used.
            if (blockName == null)
            {
                blockName = blockNameTemp;
            }


            using (Transaction tr = acDoc.TransactionManager.StartTransaction())
            {
                // Get the current database
                bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead);

                // CurrentSpaceId means the reference lands in whichever space is current, model or
                // paper.
                ms = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);

                // Check the block name, to see whether it's
                // already in use
                if (!bt.Has(blockName))
                {
                    // The block table is opened for write only when a definition has to be built;
                    // makePnBlockDefMethod is expected to add it under blockName.
                    bt.UpgradeOpen();

                    MakePnBlockDefNew2D.makePnBlockDefMethod(psPlacementOptionsValue,
                                                   acDoc,
                                                   db,
                                                   tr,
                                                   bt,
                                                   enterpriseCode,
                                                   psEnterpriseCode,
                                                   insertPn.psSyladsSymbols,
                                                   symbol2D,
                                                   symbol3D,
                                                   decryptBlockName,
                                                   blockName,
                                                   false);




                    // Returning here disposes the transaction without Commit, so anything the
                    // definition builder added is discarded as well.
                    if (!bt.Has(blockName))
                    {
                        acDoc.Editor.WriteMessage("\nBlock not found.");
                        outPN.tempPartNumber = outPN.tempPartNumber + values[1] + ",";
                        outPN.checkError = true;

                        return ObjectId.Null;
                    }
                }

                Point3d point2 = new Point3d();
                Vector3d[] notchPtsForDims = null;
                BlockTableRecord bt1;


                // Notch vectors for the jig come from the 2D symbol's definition in 2D mode.
                if (psCommon.registry.isPsPlacementOption2D(psPlacementOptionsValue))
                {
                    // Get the block def & get the notches of an arbitrary block insert

                    bt1 = (BlockTableRecord)tr.GetObject(bt[symbol2D], OpenMode.ForRead);
                    Point3d pointReference1 = bt1.Origin;

                    Vector3d blockDeltaPoint = new Vector3d(pointReference1.X, pointReference1.Y, pointReference1.Z);
                    notchPtsForDims = blockTools.Methods.getBlockReferenceNodeVectors(bt1, tr, blockDeltaPoint);
                }
                else
                {
                    // Get the block def & get the notches of an arbitrary block insert
                    bt1 = (BlockTableRecord)tr.GetObject(bt[blockName], OpenMode.ForRead);
                    Point3d pointReference1 = bt1.Origin;

                    Vector3d blockDeltaPoint = new Vector3d(pointReference1.X, pointReference1.Y, pointReference1.Z);


                    // In the combined mode with a 2D block present, the notches come from the 2D
                    // definition but are offset by the 3D definition's origin.
                    if (psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue) && blockTools.Methods.existBlock(symbol2D))
                    {
                        BlockTableRecord bt2 = (BlockTableRecord)tr.GetObject(bt[symbol2D], OpenMode.ForRead);
                        notchPtsForDims = blockTools.Methods.getBlockReferenceNodeVectors(bt2, tr, blockDeltaPoint);
                    }
                    else
                    {
                        // if no 2D block, calculate the dim points from the 3D block
                        notchPtsForDims = new Vector3d[1];
                        Boolean oddrEvenNotches = true;
                        // Without a 2D block the only notch vector is the 3D definition's origin.
                        notchPtsForDims[0] = blockDeltaPoint;
                    }
                }

                // Create a block reference
                br = new BlockReference(point2, bt1.ObjectId);

                // Set the position, orientation and scale of the block
                br.Position = point;
                // The reference is created at the origin and then given the caller's position and
                // rotation and the last stored scale.
                br.Rotation = degrees;
                br.ScaleFactors = scale3D;

                // Add the block reference to the model space
                ms.AppendEntity(br);
                tr.AddNewlyCreatedDBObject(br, true);

                // Setting the shared id tells Converting2DTo3D that this source block was
                // replaced.
                insertPn.brPnId = br.ObjectId;

                Dictionary<ObjectId, AttInfo> attInfoDictionary = null;

                if (!br.ObjectId.IsNull)
                    attInfoDictionary = Methods.getDictionaryAttributeInformation(tr, bt1, br);

                DBObject obj1 = tr.GetObject(br.ObjectId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead);
                xData.SetXDataCPC(obj1);

                using (new nordeTix.SysVarCache())
                {
                    insertPn.SetSnap();
                    // The attribute information and notch vectors gathered above are handed to
                    // BlockJig, and Cleanup is called right after.
                    BlockJig blockJig = new BlockJig(tr, br, attInfoDictionary, notchPtsForDims);
                    blockJig.Cleanup();
                    insertPn.ResetSnap();
                }
                tr.Commit();
            }

            return br.Id;
        }

        /// <summary>
        /// Acts only when the current view is the orthographic top view: it aims the view from 222
        /// degrees in the XY plane and 30 degrees above it, fits it to the drawing extents, saves
        /// it as "VPNetView" if that name is free, and makes it current. Errors are reported on the
        /// command line.
        /// </summary>
        public static void VPointNet()
        {
            var acDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.
              DocumentManager.MdiActiveDocument;
            Autodesk.AutoCAD.DatabaseServices.Database db =
              acDoc.Database;
            Autodesk.AutoCAD.EditorInput.Editor ed =
              acDoc.Editor;

            try
            {
                ViewTableRecord view = ed.GetCurrentView();

                var ortho = view.ViewOrthographic.ToString();
                if (ortho == "TopView")
                {
                    using (Transaction tr = db.TransactionManager.StartTransaction())
                    {
                        ViewTable views = tr.GetObject(db.ViewTableId, OpenMode.ForRead) as ViewTable;

                        // ComputeViewDirection with these angles gives roughly (-0.643, -0.579,
                        // 0.5).
                        view.ViewDirection = ComputeViewDirection(DegToRad(222), DegToRad(30));
                        view.Name = "VPNetView";

                        // The fit uses the drawing's stored Extmin and Extmax.
                        Extents3d ext = new Extents3d(db.Extmin, db.Extmax);

                        SetViewToExtents(ext, view);

                        // A view already saved under this name is left unchanged in the table, but
                        // the new settings still become current below.
                        if (!views.Has(view.Name))
                        {
                            views.UpgradeOpen();
                            views.Add(view);
                            tr.AddNewlyCreatedDBObject(view, true);
                        }

                        using (ViewTableRecord vtr = new ViewTableRecord())
                        {
                            // SetCurrentView receives a fresh record copied from view.
                            vtr.CopyFrom(view);
                            ed.SetCurrentView(vtr);
                        }

                        tr.Commit();
                    }
                }
            }
            catch (System.Exception ex)
            {
                ed.WriteMessage("Error: " + ex.Message);
            }
        }

        /// <summary>
        /// Fits view to the extents by sizing it in display coordinates while keeping its
        /// width-to-height ratio.
        /// </summary>
        private static void SetViewToExtents(Extents3d extents, AbstractViewTableRecord view)
        {
            // Compute the aspect ratio of the view
            double aspect = view.Width / view.Height;

            // Compute view transformation matrix, given
            // view direction, target point, view twist angle
            Matrix3d matWorldToDCS;
            // Builds the display-to-world matrix from the view direction, target and twist, then
            // inverts it to map world points into display coordinates centred on the view target.
            matWorldToDCS = Matrix3d.PlaneToWorld(view.ViewDirection);
            matWorldToDCS = Matrix3d.Displacement(view.Target - Point3d.Origin) * matWorldToDCS;
            matWorldToDCS = Matrix3d.Rotation(-view.ViewTwist, view.ViewDirection, view.Target) * matWorldToDCS;
            matWorldToDCS = matWorldToDCS.Inverse();

            // Compute 1) a transformation matrix, 2) the view width and
            // 3) the view height such that we can completely view the
            // supplied extents of bodies of an array of entity ids
            //
            // The transformation matrix we can use to transform world
            // coordinates into a 2D coordinate system where the x axis runs
            // horizontally along the bottom screen edge, the y axis runs
            // vertically along the left screen edge, and the view center
            // point is at (0,0).

            extents.TransformBy(matWorldToDCS);

            // Width, height and centre are measured on the transformed box, in display units.
            double width = extents.MaxPoint.X - extents.MinPoint.X;
            double height = extents.MaxPoint.Y - extents.MinPoint.Y;
            Point2d center = new Point2d((extents.MaxPoint.X + extents.MinPoint.X) * 0.5,
                (extents.MaxPoint.Y + extents.MinPoint.Y) * 0.5);

            // If necessary, adjust the viewing width and viewing height of the view
            if (width > height * aspect)
                height = width / aspect;

            // Set the size and center point of the view
            view.Height = height;
            // Example with aspect 2: extents 300 wide and 100 high give height 150 and width 300,
            // while extents 100 by 100 keep height 100 and get width 200.
            view.Width = height * aspect;
            view.CenterPoint = center;
        }

        /// <summary>
        /// Turns the X axis by angleInXyPlane about Z, then tilts it by angleFromXyPlane about its
        /// cross product with Z, which lifts it toward +Z. Example: 222 and 30 degrees give about
        /// (-0.743, -0.669, 0) before the tilt and (-0.643, -0.579, 0.5) after it.
        /// </summary>
        private static Vector3d ComputeViewDirection(double angleInXyPlane,
                                                     double angleFromXyPlane)
        {
            Vector3d viewDir = Vector3d.XAxis.RotateBy(angleInXyPlane, Vector3d.ZAxis);
            Vector3d tmpVec = viewDir.CrossProduct(Vector3d.ZAxis);
            Vector3d ret = viewDir.RotateBy(angleFromXyPlane, tmpVec);
            return ret;
        }

        /// <summary>
        /// Example: 222 degrees gives about 3.8746 radians and 30 degrees about 0.5236.
        /// </summary>
        private static double DegToRad(double deg)
        {
            return deg * Math.PI / 180.0;
        }
    } //END project class
}
