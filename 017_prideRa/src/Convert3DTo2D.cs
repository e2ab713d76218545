/*
 * Converts selected catalog symbol blocks in the active drawing to their 2D form, either on moved
 * copies or in place. Converting3DTo2D asks for the selection and the mode. In copy mode, CopyMove
 * clones and displaces the entities and records the clones in newobjectIds, and ConvertTo2D then
 * replaces each clone; in place mode walks the selection itself. Both paths read part data from
 * each block's "xData" extended data, look the part up through the catalog palette control, erase
 * the block being replaced and call insertOutPnGuts, which finds or builds the definition, inserts
 * a reference and fills its attributes. Static fields carry state between these calls, and
 * VPointNet separately turns the current view into a plan view fitted to the drawing extents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Windows;
using System.Windows.Forms;
using MACD = Autodesk.AutoCAD.DatabaseServices;

using acad = Autodesk.AutoCAD.ApplicationServices.Application;
using aint = Autodesk.AutoCAD.Internal;
using psSym = psAcCommon.psSymbolMethods;
using psAcCommon;

namespace prideRa
{
    /// <summary>
    /// All working state lives in public static fields, so each run shares it with other callers
    /// and with whatever earlier runs left behind.
    /// </summary>
    class Convert3DTo2D
    {
        /// <summary>
        /// Ids of the clones made by CopyMove. ConvertTo2D walks this collection, and
        /// Converting3DTo2D clears it once ConvertTo2D returns.
        /// </summary>
        public static ObjectIdCollection newobjectIds = new ObjectIdCollection();
        /// <summary>
        /// Scratch collection that passes a single id to the ObjectIdCollection overload of
        /// RemoveBlock; it is cleared right after each use.
        /// </summary>
        public static ObjectIdCollection idCollection = new ObjectIdCollection();
        public static Point3d positionBlock = new Point3d();
        public static double rotationBlock = 0;
        /// <summary>
        /// Scale that insertOutPnGuts gives to every reference it creates. Callers set it from the
        /// block being replaced before they insert, and otherwise the last value stays.
        /// </summary>
        public static Scale3d scale3D = new Scale3d();
        /// <summary>
        /// _lstPn and the six lists below are parallel, so index i of each describes one looked-up
        /// part. The cache loops compare PartNumber only against _lstPn, and every conversion run
        /// clears all seven lists at its end.
        /// </summary>
        public static List<string> _lstPn = new List<string>();
        public static List<string> _lstEc = new List<string>();
        public static List<string> _lstCc = new List<string>();
        public static List<string> _lst2d = new List<string>();
        public static List<string> _lst3d = new List<string>();
        public static List<string> _lstBlockname = new List<string>();
        public static List<string[]> _lstBlockData = new List<string[]>();
        /// <summary>
        /// Codes read from the current block's xData at positions 2, 1 and 5 and used to build the
        /// catalog request.
        /// </summary>
        public static string PartNumber = "";
        public static string EnterpriceCode = "";
        public static string ManufactureCode = "";
        /// <summary>
        /// Raised together with Convert2DTo3D.convert2DTO3D while Converting3DTo2D runs, and
        /// lowered again in its finally block.
        /// </summary>
        public static bool convert3DTO2D = false;

        /// <summary>
        /// Entry point of the conversion: it asks for objects and a mode, then converts moved
        /// copies (Yes) or the selection itself (No), and Cancel does nothing. Both flags are
        /// raised before the try so that the finally lowers them on every exit, including the early
        /// returns.
        /// </summary>
        public static void Converting3DTo2D()
        {
            // The catalog lookups below go through catalogReaderControl1, so the palette is
            // created when that control is missing and then kept hidden.
            if (CatalogPaletteControl.catalogReaderControl1 == null)
            {
                CatalogPalette.CreateCatalogPalette();
                CatalogPalette.psPaletteSet.Visible = false;
            }
            
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = HostApplicationServices.WorkingDatabase;
            string psPlacementOptionsValue = psCommon.registry.psPlacementOptionGet();
            // Current UCS matrix, used to turn the picked base and destination points into world
            // coordinates.
            Autodesk.AutoCAD.Geometry.Matrix3d UCS = ed.CurrentUserCoordinateSystem;
            // Select entities to filter
            PromptSelectionOptions pso = new PromptSelectionOptions();
            pso.MessageForAdding = "Select the itmes to convert to 2D ";
            PromptSelectionResult psr = ed.GetSelection(pso);
            convert3DTO2D = true;
            Convert2DTo3D.convert2DTO3D = true;
            try
            {
            // A cancelled or empty selection ends here, and the finally still clears both flags.
            if (psr.Status != PromptStatus.OK)
                return;
            
            // Yes converts displaced copies and leaves the originals untouched, No converts the
            // selected blocks themselves after a second confirmation, and Cancel returns.
            DialogResult result = MessageBox.Show("Make a copy of drawing before converting?",
                "Warning", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
            {
                //Prompt for the base point
                PromptPointResult ppr;
                ppr = ed.GetPoint("\nBase point (lower left): ");
                if (ppr.Status != PromptStatus.OK)
                    return;
                Point3d ptBase = ppr.Value;
             
                //Prompt for the destination point
                PromptPointOptions pro = new PromptPointOptions("\nSelect the destination point: ");
                // The base point makes the prompt draw a rubber band from it while the destination
                // is picked.
                pro.BasePoint = ptBase;
                pro.UseBasePoint = true;
                ppr = ed.GetPoint(pro);
                if (ppr.Status != PromptStatus.OK)
                    return;

                // Picked points are in UCS coordinates, so both are transformed to WCS before the
                // difference is taken. With the UCS equal to the WCS, base (0,0,0) and destination
                // (100,50,0) give a displacement of (100,50,0).
                Vector3d disp = ptBase.TransformBy(UCS).GetVectorTo(ppr.Value.TransformBy(UCS));

                // The ids come straight from the selection, so CopyMove clones exactly what was
                // picked, including objects that are not blocks.
                ObjectId[] objectIds = psr.Value.GetObjectIds();
                try
                {
                    
                    // CopyMove must run first because it fills newobjectIds, which ConvertTo2D
                    // walks. The clear afterwards keeps the next run from seeing these ids.
                    CopyMove(objectIds, disp);
                    ConvertTo2D();
                    newobjectIds.Clear();
                }
                catch (System.Exception ex)
                {
                    ed.WriteMessage("Error: " + ex.Message);
                }
            }
            if (result == DialogResult.No)
            {
               DialogResult dr = MessageBox.Show("Saving this drawing after converting to 2D MAY result in the loss of your 3D drawing. Continue?",
                        "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                // The in-place path changes the selected blocks themselves, so it runs only after
                // this second Yes.
                if (dr == DialogResult.Yes)
                {
                    bool flg = false;

                    // The meter counts every selected object, including those skipped later for
                    // lacking xData.
                    ProgressMeter progressMeter = new ProgressMeter();
                    int count = psr.Value.Count;
                    progressMeter.Start("Converting to 2D");
                    progressMeter.SetLimit(count);

                    using (Transaction tr = db.TransactionManager.StartTransaction())
                    {
                        if (psr.Status != PromptStatus.OK)
                            return;
                        SelectionSet acSSet = psr.Value;
                        ObjectId[] objectIds = acSSet.GetObjectIds();
                         
                        
                        foreach (ObjectId objectId in objectIds)
                        {
                            // The 1 ms pause and DoEvents let the progress meter repaint while the
                            // loop runs inside the transaction.
                            System.Threading.Thread.Sleep(1);
                            progressMeter.MeterProgress();
                            System.Windows.Forms.Application.DoEvents();
                            // Both calls fetch the same object. blk is null for anything that is
                            // not a block reference, and the null-conditional call then yields
                            // null xData, so that object is skipped.
                            Entity entity = tr.GetObject(objectId, OpenMode.ForWrite) as Entity;
                            BlockReference blk = tr.GetObject(objectId, OpenMode.ForRead) as BlockReference;
                            ResultBuffer xData = blk?.GetXDataForApplication("xData");
                            if (xData == null) continue;
                            TypedValue[] values = xData.AsArray();
                            // Values are read by fixed position: 2 is taken as part number, 1 as
                            // enterprise code, 5 as manufacture code, 8 as insertion point and 9
                            // as rotation. These reads sit outside the inner try, so a shorter
                            // buffer or an unparsable number throws out of the loop, and tr is
                            // then disposed without commit.
                            PartNumber = values[2].Value.ToString();
                            EnterpriceCode = values[1].Value.ToString();
                            ManufactureCode = values[5].Value.ToString();
                            // The point is stored as text such as "(10.5,20,0)". Trimming the
                            // parentheses and splitting on commas gives three parts, and these are
                            // parsed into Point3d(10.5,20,0).
                            string[] dd = values[8].Value.ToString().Trim('(', ')').Split(',');
                            CatalogPaletteControl.point3D = new Point3d(double.Parse(dd[0]), double.Parse(dd[1]), double.Parse(dd[2]));
                            
                            CatalogPaletteControl.insertingDegrees = Convert.ToDouble(values[9].Value.ToString());
                            try
                            {
                                    // Only project symbols update scale3D here. For other blocks,
                                    // insertOutPnGuts uses whatever scale the field already holds.
                                    if (entity != null && psAcCommon.Methods.isThisAProjectSymbol(entity.Id))
                                    {
                                        scale3D = blk.ScaleFactors;
                                        flg = false;
                                    }
                                
                                // Cached lookup: a part number found in _lstPn whose 2D and 3D
                                // drawings are both recorded is inserted from the stored block
                                // name and block data, and flg then keeps the catalog request
                                // below from running.
                                if (_lstPn.Count() > 0)
                                {
                                    for (int i = 0; i < _lstPn.Count(); i++)
                                    {
                                        if (_lstPn[i].ToString() == PartNumber)
                                        {
                                            if (!string.IsNullOrEmpty(_lst2d[i]) && !string.IsNullOrEmpty(_lst3d[i]))
                                            {
                                                // The freshly built name is only checked for
                                                // emptiness, while the insert itself uses the name
                                                // stored in _lstBlockname[i].
                                                string blockName2D3D = psSym.make2d3dBlockName(_lstEc[i], _lstCc[i], _lst2d[i], _lst3d[i]);
                                                if (!string.IsNullOrEmpty(blockName2D3D))
                                                {
                                                    insertPn.brPnId = insertOutPnGuts("2D", _lstBlockname[i], _lstEc[i], _lstBlockData[i], CatalogPaletteControl.point3D, CatalogPaletteControl.insertingDegrees);
                                                }
                                                flg = true;
                                            }
                                        }
                                    }
                                   
                                }
                                // Catalog request for a part not served from the cache. A block
                                // with an empty part number is left as it is.
                                if (!string.IsNullOrEmpty(PartNumber) && !flg)
                                {

                                    dd = values[8].Value.ToString().Trim('(', ')').Split(',');
                                    CatalogPaletteControl.point3D = new Point3d(double.Parse(dd[0]), double.Parse(dd[1]), double.Parse(dd[2]));

                                    CatalogPaletteControl.insertingDegrees = Convert.ToDouble(values[9].Value.ToString());

                                    // Removing the handler before adding it keeps repeated passes
                                    // through this loop from adding one more subscription each
                                    // time.
                                    CatalogPaletteControl.catalogReaderControl1.MfcInformationDataChanged -= CatalogPaletteControl.MfcInformationDataChanged;
                                    CatalogPaletteControl.catalogReaderControl1.MfcInformationDataChanged +=
                                        new EventHandler<EnterpriseManagerControl.v8.CatalogReaderControl.MfcInformationDataChangedEventArgs>(CatalogPaletteControl.MfcInformationDataChanged);
                                    // The request carries only the enterprise code, catalog code
                                    // and part name. The other text fields are blanked and the ID
                                    // is set to zero.
                                    EnterpriseManagerControl.v8.ManufactureInformation mfcInformation = new EnterpriseManagerControl.v8.ManufactureInformation();
                                    mfcInformation.Code = EnterpriceCode;
                                    mfcInformation.CatalogInfo.Code = ManufactureCode;
                                    mfcInformation.CatalogInfo.Name = "";
                                    mfcInformation.CatalogInfo.Version = "";
                                    mfcInformation.PartInformation.ID = 0L;
                                    mfcInformation.PartInformation.Name = PartNumber;
                                    mfcInformation.PartInformation.Description = "";
                                    EnterpriseManagerControl.v8.ManufactureInformation mfcinfo = CatalogPaletteControl.catalogReaderControl1.GetPartInformation(mfcInformation);
                                    // A part reported as inactive or unavailable is skipped before
                                    // anything is erased, so its original block stays in the
                                    // drawing.
                                    if (mfcInformation.ErrorInformation.Message.Contains("is not active or not available"))
                                    {
                                        continue;
                                    }
                                    // RemoveBlock runs its own transaction nested inside tr, so
                                    // the erase is committed or rolled back together with tr. The
                                    // original is erased here, before mfcinfo is checked.
                                    RemoveBlock(new[] { objectId });            //remove the old block
                                    // ReadXMLFile and XMLFileToCrossRef refill
                                    // CatalogPaletteControl.blockData, the string array whose
                                    // positions insertOutPnGuts maps to part numbers and attribute
                                    // texts.
                                    CatalogPaletteControl.ReadXMLFile();
                                    CatalogPaletteControl.blockData = CatalogPaletteControl.XMLFileToCrossRef(CatalogPaletteControl.blockData);
                                    if (mfcinfo != null)
                                    {
                                        if (!String.IsNullOrEmpty(mfcinfo.PartInformation.Drawing2D) && !String.IsNullOrEmpty(mfcinfo.PartInformation.Drawing3D))
                                        {
                                            
                                            string PartNumber2D3D = psAcCommon.psSymbolMethods.make2d3dBlockName(mfcInformation.Code, mfcinfo.CatalogInfo.Code, mfcinfo.PartInformation.Drawing2D, mfcinfo.PartInformation.Drawing3D);

                                            // The results are appended to six of the parallel
                                            // lists in the same order, so index i stays aligned
                                            // across them.
                                            _lstEc.Add(EnterpriceCode);
                                            _lstCc.Add(ManufactureCode);
                                            _lst2d.Add(mfcinfo.PartInformation.Drawing2D);
                                            _lst3d.Add(mfcinfo.PartInformation.Drawing3D);
                                            _lstBlockData.Add(CatalogPaletteControl.blockData);
                                            _lstBlockname.Add(PartNumber2D3D);
                                            // Inserts at the point and rotation read from xData,
                                            // using scale3D. The returned id is stored in
                                            // insertPn.brPnId, which insertOutPnGuts also sets
                                            // itself.
                                            if (!string.IsNullOrEmpty(PartNumber2D3D))
                                                insertPn.brPnId = insertOutPnGuts("2D", PartNumber2D3D, mfcInformation.Code, CatalogPaletteControl.blockData, CatalogPaletteControl.point3D, CatalogPaletteControl.insertingDegrees);
   
                                           
                                        }

                                    }
                                }


                            }
                            catch (System.Exception ex)
                            {
                                // A failure in one block is reported and the loop moves on. Work
                                // already done stays in tr and is committed below.
                                ed.WriteMessage("Error: " + ex.Message);
                            }
                        }
                        // A single commit covers all in-place changes, including the erases done
                        // in the nested RemoveBlock transactions.
                        tr.Commit();
                    }

                    // The lookup cache lives only for one run. Clearing it here means a later run
                    // starts with empty lists.
                    _lstEc.Clear();
                    _lstCc.Clear();
                    _lstPn.Clear();
                    _lst2d.Clear();
                    _lst3d.Clear();
                    _lstBlockData.Clear();
                    _lstBlockname.Clear();
                    progressMeter.Stop();
                }
                if (dr == DialogResult.No)
                {
                    return;
                }
                    
            }
            if (result == DialogResult.Cancel)
            {
                return;
            }
            }
            finally { convert3DTO2D = false; Convert2DTo3D.convert2DTO3D = false; }
        }



        /// <summary>
        /// Clones each entity, adds the clone to the current space, moves it by disp and records
        /// its id in newobjectIds. The originals are opened for write but left unchanged. A clone
        /// gets its id only once AppendEntity has run, which is why the id is read at the end of
        /// each pass.
        /// </summary>
        public static void CopyMove(ObjectId[] objectIds, Vector3d disp)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                BlockTableRecord btr = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);
                foreach (ObjectId objectId in objectIds)
                {
                    Entity fromEdge = (Entity)tr.GetObject(objectId, OpenMode.ForWrite, false);
                    Entity e = (Entity)fromEdge.Clone();
                    btr.AppendEntity(e);
                    tr.AddNewlyCreatedDBObject(e, true);
                    
                    e.TransformBy(Matrix3d.Displacement(disp));
                    newobjectIds.Add(e.Id);
                }
                tr.Commit();
            }
        }

        /// <summary>
        /// Erases every id in one transaction and commits. Ids are opened without openErased, so an
        /// id that is already erased throws and the whole transaction is abandoned.
        /// </summary>
        public static void RemoveBlock(ObjectId[] objectIds)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                BlockTableRecord btr = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);
                foreach (ObjectId objectId in objectIds)
                {
                    Entity fromEdge = (Entity)tr.GetObject(objectId, OpenMode.ForWrite, false);
                    fromEdge.Erase();
                }
                tr.Commit();
            }
        }

        /// <summary>
        /// Same as the array overload but takes an ObjectIdCollection; ConvertTo2D passes one id at
        /// a time through idCollection.
        /// </summary>
        public static void RemoveBlock(ObjectIdCollection objectIds)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                BlockTableRecord btr = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);
                foreach (ObjectId objectId in objectIds)
                {
                    Entity fromEdge = (Entity)tr.GetObject(objectId, OpenMode.ForWrite, false);
                    fromEdge.Erase();
                }
                tr.Commit();
            }
        }

        /// <summary>
        /// Converts the clones recorded in newobjectIds. Only block references that carry "xData"
        /// are handled. The insertion point comes from the clone's own Position, which already
        /// includes the CopyMove displacement, while the rotation still comes from xData position
        /// 9.
        /// </summary>
        public static void ConvertTo2D()
        {
           
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;
            bool flg = false;

            ProgressMeter progressMeter = new ProgressMeter();
            // Progress counts every clone, not only the block references.
            int count = newobjectIds.Count;
            progressMeter.Start("Converting to 2D");
            progressMeter.SetLimit(count);
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                foreach (ObjectId objectId in newobjectIds)
                {
                    System.Threading.Thread.Sleep(1);
                    progressMeter.MeterProgress();
                    System.Windows.Forms.Application.DoEvents();
                    // openErased is false, so a clone erased since CopyMove makes this call throw
                    // outside the inner try.
                    DBObject obj = tr.GetObject(objectId, OpenMode.ForRead, false);
                    if (obj is BlockReference)
                     {
                        BlockReference blk = tr.GetObject(objectId, OpenMode.ForRead) as BlockReference;
                        Point3d point_3D = blk.Position;
                        ResultBuffer xData = blk.GetXDataForApplication("xData");
                        if (xData == null) continue;
                        TypedValue[] values = xData.AsArray();
                        PartNumber = values[2].Value.ToString();
                        EnterpriceCode = values[1].Value.ToString();
                        ManufactureCode = values[5].Value.ToString();
                        try
                        {
                                Entity entity = tr.GetObject(objectId, OpenMode.ForWrite) as Entity;

                                // scale3D is taken from every clone, so each replacement keeps its
                                // clone's scale.
                                scale3D = blk.ScaleFactors;
                                flg = false;

                                CatalogPaletteControl.point3D = point_3D;
                                CatalogPaletteControl.insertingDegrees = Convert.ToDouble(values[9].Value.ToString());

                                    // On a cache hit, the clone is erased through idCollection
                                    // before its replacement is inserted from the stored name and
                                    // block data.
                                    if (_lstPn.Count() > 0)
                                {
                                    for (int i = 0; i < _lstPn.Count(); i++)
                                    {
                                        if (_lstPn[i].ToString() == PartNumber)
                                        {
                                            if (!string.IsNullOrEmpty(_lst2d[i]) && !string.IsNullOrEmpty(_lst3d[i]))
                                            {
                                                string blockName2D3D = psSym.make2d3dBlockName(_lstEc[i], _lstCc[i], _lst2d[i], _lst3d[i]);
                                                if (!string.IsNullOrEmpty(blockName2D3D))
                                                {
                                                    // The erase runs in a nested transaction while tr
                                                    // still holds this clone open.
                                                    idCollection.Add(entity.Id);
                                                    RemoveBlock(idCollection);
                                                    idCollection.Clear(); 

                                                        insertPn.brPnId = insertOutPnGuts("2D", _lstBlockname[i], _lstEc[i], _lstBlockData[i], CatalogPaletteControl.point3D, CatalogPaletteControl.insertingDegrees);
                                                }
                                            }
                                        }
                                    }  
                                }
                                // Any block with a non-empty part number goes on to a catalog
                                // request, which is built the same way as in the in-place path.
                                if (!string.IsNullOrEmpty(PartNumber) && !flg)
                                {

                                    CatalogPaletteControl.catalogReaderControl1.MfcInformationDataChanged -= CatalogPaletteControl.MfcInformationDataChanged;
                                    CatalogPaletteControl.catalogReaderControl1.MfcInformationDataChanged +=
                                        new EventHandler<EnterpriseManagerControl.v8.CatalogReaderControl.MfcInformationDataChangedEventArgs>(CatalogPaletteControl.MfcInformationDataChanged);
                                    EnterpriseManagerControl.v8.ManufactureInformation mfcInformation = new EnterpriseManagerControl.v8.ManufactureInformation();
                                    mfcInformation.Code = EnterpriceCode;
                                    mfcInformation.CatalogInfo.Code = ManufactureCode;
                                    mfcInformation.CatalogInfo.Name = "";
                                    mfcInformation.CatalogInfo.Version = "";
                                    mfcInformation.PartInformation.ID = 0L;
                                    mfcInformation.PartInformation.Name = PartNumber;
                                    mfcInformation.PartInformation.Description = "";
                                    EnterpriseManagerControl.v8.ManufactureInformation mfcinfo = CatalogPaletteControl.catalogReaderControl1.GetPartInformation(mfcInformation);
                                    CatalogPaletteControl.ReadXMLFile();
                                    CatalogPaletteControl.blockData = CatalogPaletteControl.XMLFileToCrossRef(CatalogPaletteControl.blockData);
                                    if (mfcinfo != null)
                                    {
                                        // Here the insert condition reads positions 2 and 3 of the
                                        // refreshed blockData, and the clone is erased only when
                                        // both are set, so a clone that fails the check stays as
                                        // it is.
                                        if (!String.IsNullOrEmpty(CatalogPaletteControl.blockData[2]) && !String.IsNullOrEmpty(CatalogPaletteControl.blockData[3]))
                                        {
                                            idCollection.Add(entity.Id);
                                            RemoveBlock(idCollection);
                                            idCollection.Clear();
                                            // The name built from the codes and both drawings
                                            // returned by the catalog is cached and also used as
                                            // the block name for the insert.
                                            string PartNumber2D3D = psAcCommon.psSymbolMethods.make2d3dBlockName(mfcInformation.Code, mfcinfo.CatalogInfo.Code, mfcinfo.PartInformation.Drawing2D, mfcinfo.PartInformation.Drawing3D);

                                            _lstEc.Add(EnterpriceCode);
                                            _lstCc.Add(ManufactureCode);
                                            _lst2d.Add(mfcinfo.PartInformation.Drawing2D);
                                            _lst3d.Add(mfcinfo.PartInformation.Drawing3D);
                                            _lstBlockData.Add(CatalogPaletteControl.blockData);
                                            _lstBlockname.Add(PartNumber2D3D);

                                            if (!string.IsNullOrEmpty(PartNumber2D3D))
                                                insertPn.brPnId = insertOutPnGuts("2D", PartNumber2D3D, mfcInformation.Code, CatalogPaletteControl.blockData, CatalogPaletteControl.point3D, CatalogPaletteControl.insertingDegrees);
                                        
                                        } 

                                    }
                                }

                            

                        }
                        catch (System.Exception ex)
                        {
                            // Errors are reported per clone, the loop continues, and the commit
                            // keeps whatever succeeded.
                            ed.WriteMessage("Error: " + ex.Message);
                        }
                    }
                }
                tr.Commit();
            } 
            // Clearing after the commit means a lookup cached for one clone serves only the later
            // clones of the same run.
            _lstEc.Clear();
            _lstCc.Clear();
            _lstPn.Clear();
            _lst2d.Clear();
            _lst3d.Clear();
            _lstBlockData.Clear();
            _lstBlockname.Clear();
            progressMeter.Stop();
        }



        /// <summary>
        /// Inserts one catalog symbol as a block reference in the current space and returns its id,
        /// or ObjectId.Null when no definition can be found or made. values must hold at least 18
        /// strings, read by fixed position. point, degrees and the static scale3D set the
        /// placement.
        /// </summary>
        public static ObjectId insertOutPnGuts(string psPlacementOptionsValue, string blockName, string psEnterpriseCode, string[] values, Point3d point, double degrees)
        {
            Document doc = acad.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = acad.DocumentManager.MdiActiveDocument.Database;
            BlockTable acBlkTbl;
            BlockTableRecord acBlkTblRec;
            BlockReference acBlkRef;

            #region "copy value s to strings"
            // Positions in values: 0 is the catalog item, 1 the part number, 2 and 3 the 2D and 3D
            // part numbers, 4 the manufacture code, 5 the option, and 6 to 17 the texts assigned
            // to attributes below.
            string manufactureCode = values[4];
            string partNumber = values[1];
            string partNumber2d = values[2];
            string partNumber3d = values[3];
            string blockCatalogItem = values[0];
            string psOption = values[5];
            string psText = values[6];
            string psText2 = values[7];
            string psText3 = values[8];
            string psText4 = values[9];
            string psText5 = values[10];
            string psText6 = values[11];
            string psText7 = values[12];
            string psText8 = values[13];
            string psText9 = values[14];
            string psText10 = values[15];
            string psText11 = values[16];
            string psText12 = values[17];

            // Each attDefs array lists tag names, and an attribute whose tag appears in one of
            // them receives the matching value.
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
            string[] attDefsDescrip = psAcCommon.Methods.attDefsDescrip;	//  description
            string[] attDefsIText = psAcCommon.Methods.attDefsIText;	// 1st
            string[] attDefsIText2 = psAcCommon.Methods.attDefsIText2;	// 2nd
            string[] attDefsIText3 = psAcCommon.Methods.attDefsIText3;	// 3rd
            string[] attDefsIText4 = psAcCommon.Methods.attDefsIText4;	// 4th
            string[] attDefsIText5 = psAcCommon.Methods.attDefsIText5;	// 5th
            string[] attDefsIText6 = psAcCommon.Methods.attDefsIText6;	// 6th
            string[] attDefsConn1 = psAcCommon.Methods.attDefsConn1;
            string[] attDefsConn2 = psAcCommon.Methods.attDefsConn2;
            string[] attDefsConn3 = psAcCommon.Methods.attDefsConn3;
            string[] attDefsConn4 = psAcCommon.Methods.attDefsConn4;

            #endregion
            // In 2D/3D mode a missing 2D or 3D part number is taken from the other one

            if (psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue))
            {
                // Example: a 2D number "P100" with an empty 3D number leaves both set to "P100".
                if (partNumber3d == "") { partNumber3d = partNumber2d; }
                if (partNumber2d == "") { partNumber2d = partNumber3d; }
            }

            // blockName3d stays null unless the option is 3D or 2D3D and a valid 3D part number
            // exists.
            string blockName3d = null;
            if (psCommon.registry.isPsPlacementOption3D(psPlacementOptionsValue) || psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue))
            {

                if (Common.valid.str(partNumber3d)) // 3D part number given
                {
                    // A 3D part number not ending in "-3" goes through makeUniqueSymbol3d, while
                    // one such as "P100-3" is used unchanged. A value shorter than two characters
                    // makes Substring throw.
                    if (partNumber3d.Substring(partNumber3d.Length - 2) != "-3") { blockName3d = psAcCommon.Methods.makeUniqueSymbol3d(partNumber3d); }
                    else { blockName3d = partNumber3d; } // does already contain "-3"
                }
            }

            // 2D mode uses the 2D part number as the block name and drops the 3D one. 3D mode uses
            // the derived 3D name and drops the 2D one. In 2D3D mode, blockName keeps the caller's
            // value.
            if (psCommon.registry.isPsPlacementOption2D(psPlacementOptionsValue)) { blockName = partNumber2d; partNumber3d = null; }

            else if (psCommon.registry.isPsPlacementOption3D(psPlacementOptionsValue)) { blockName = blockName3d; partNumber2d = null; }


            // The transaction comes from the active document's manager, so while a caller's
            // transaction is open this one is nested in it.
            using (Transaction trans = acad.DocumentManager.MdiActiveDocument.TransactionManager.StartTransaction())
            {
                // Open the Block table for read
                acBlkTbl = trans.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
                acBlkTblRec = trans.GetObject(db.CurrentSpaceId, OpenMode.ForWrite) as BlockTableRecord;

                // A missing definition is built by makePnBlockDefMethod with the block table
                // upgraded to write.
                if (acBlkTbl.Has(blockName) == false)
                {
                    #region "process block definition not found"

                    acBlkTbl.UpgradeOpen();

                    MakePnBlockDefNew.makePnBlockDefMethod(psPlacementOptionsValue, doc, db, trans, acBlkTbl, blockCatalogItem, psEnterpriseCode, insertPn.psSyladsSymbols, partNumber2d, partNumber3d, blockName3d, blockName, false);
                    // If still doesn't exist...
                    if (acBlkTbl.Has(blockName) == false)
                    {
                        // Returning inside the using disposes the transaction without Commit,
                        // which aborts everything done in it, including any partial definition.
                        // values[1] plus a comma is appended to outPN.tempPartNumber, and
                        // checkError flags the failure.
                        acad.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\nBlock not found.");
                        // Also need to add the none existing part number and return that at the end of command.
                        outPN.tempPartNumber = outPN.tempPartNumber + values[1] + "," + "";
                        outPN.checkError = true;
                        return ObjectId.Null;

                    }
                    #endregion
                }

                BlockTableRecord referenceBlock;

                Vector3d[] vectors = null;

                // In 2D mode the node vectors are taken from the definition named by partNumber2d,
                // measured from its origin.
                if (psCommon.registry.isPsPlacementOption2D(psPlacementOptionsValue))
                {
                    referenceBlock = trans.GetObject(acBlkTbl[partNumber2d], OpenMode.ForRead) as BlockTableRecord;
                    Vector3d insPt = new Vector3d(referenceBlock.Origin.X, referenceBlock.Origin.Y, referenceBlock.Origin.Z);
                    vectors = blockTools.Methods.getBlockReferenceNodeVectors(referenceBlock, trans, insPt);
                }
                else
                {
                    referenceBlock = trans.GetObject(acBlkTbl[blockName], OpenMode.ForRead) as BlockTableRecord;

                    Vector3d insPt = new Vector3d(referenceBlock.Origin.X, referenceBlock.Origin.Y, referenceBlock.Origin.Z);

                    // If there is a 2D for this 3D, use the 2D block to determine connector locations
                    if (psCommon.registry.isPsPlacementOption2D3D(psPlacementOptionsValue) && blockTools.Methods.existBlock(partNumber2d))
                    {
                        BlockTableRecord referenceBlock2d = trans.GetObject(acBlkTbl[partNumber2d], OpenMode.ForRead) as BlockTableRecord;
                        vectors = blockTools.Methods.getBlockReferenceNodeVectors(referenceBlock2d, trans, insPt);
                    }
                    else
                    {
                        vectors = new Vector3d[1];
                        vectors[0] = insPt;
                    }
                }

                 // The reference is created at the origin, then moved to point, turned by degrees
                 // and scaled by scale3D.
                 acBlkRef = new BlockReference(new Point3d(), referenceBlock.ObjectId);
                 acBlkRef.Position = point; // point still represents x, y
                acBlkRef.Rotation = degrees;
                acBlkRef.ScaleFactors = scale3D;

                // The reference must be appended and added to the transaction before the attribute
                // data and the jig can use its id.
                acBlkTblRec.AppendEntity(acBlkRef);
                trans.AddNewlyCreatedDBObject(acBlkRef, true);
                insertPn.brPnId = acBlkRef.ObjectId; // to pass it to autocad

                // Attribute information is read from the definition together with the new
                // reference and handed to the jig.
                Dictionary<ObjectId, AttInfo> dicAttInfo = null;
                if (!acBlkRef.ObjectId.IsNull)
                {
                    dicAttInfo = Methods.getDictionaryAttributeInformation(trans, referenceBlock, acBlkRef);
                }
                // Snap is set before the jig is built and reset after it, inside a system variable
                // cache scope. The jig gets the transaction, reference, attribute info and node
                // vectors, and it is cleaned up straight away.
                using (new nordeTix.SysVarCache())
                {
                    insertPn.SetSnap();

                    BlockJig myJig = new BlockJig(trans, acBlkRef, dicAttInfo, vectors);
                    
                    myJig.Cleanup();
                    insertPn.ResetSnap();
                }

                // Attributes are filled by tag. The checks form an else-if chain, so a tag listed
                // in several arrays gets only the first matching value. A value is written only
                // when Common.valid.str accepts it, and otherwise the attribute keeps its text.
                foreach (ObjectId attId in acBlkRef.AttributeCollection)
                {
                    AttributeReference attRef = trans.GetObject(attId, OpenMode.ForWrite) as AttributeReference;

                    if (attRef != null)
                    {
                        if (attDefsPartNum.Contains(attRef.Tag) == true) //Part number
                        {
                            // part number only
                            if (Common.valid.str(partNumber)) { attRef.TextString = partNumber; }
                        }
                        else if (attDefsEnterpriseCode.Contains(attRef.Tag) == true) // Enterprise code
                        {
                            if (Common.valid.str(psEnterpriseCode)) { attRef.TextString = psEnterpriseCode; }
                        }
                        else if (attDefsCatalogCode.Contains(attRef.Tag) == true) // Manufacture code
                        {
                            if (Common.valid.str(manufactureCode)) { attRef.TextString = manufactureCode; }
                        }
                        else if (attDefsQty.Contains(attRef.Tag) == true)
                        {
                            // Quantity takes values[12].
                            if (Common.valid.str(psText7)) { attRef.TextString = psText7; }
                        }
                        else if (attDefsOptions.Contains(attRef.Tag) == true)
                        {
                            // outPN.opt is applied after psOption and wins when it is non-empty:
                            // psOption "A" with outPN.opt "B" leaves "B".
                            if (Common.valid.str(psOption)) { attRef.TextString = psOption; }

                            if (!String.IsNullOrEmpty(outPN.opt)) { attRef.TextString = outPN.opt; }
                        }
                        else if (attDefsDescrip.Contains(attRef.Tag) == true) // Main Description
                        {
                            // The main description takes values[13], and information texts 1 to 6
                            // take values[6] to values[11].
                            if (Common.valid.str(psText8)) { attRef.TextString = psText8; }
                        }
                        else if (attDefsIText.Contains(attRef.Tag) == true) //  information 1
                        {
                            if (Common.valid.str(psText)) { attRef.TextString = psText; }
                        }
                        else if (attDefsIText2.Contains(attRef.Tag) == true) // information 2
                        {
                            if (Common.valid.str(psText2)) { attRef.TextString = psText2; }
                        }
                        else if (attDefsIText3.Contains(attRef.Tag) == true) // information 3
                        {
                            if (Common.valid.str(psText3)) { attRef.TextString = psText3; }
                        }
                        else if (attDefsIText4.Contains(attRef.Tag) == true) // information 4
                        {
                            if (Common.valid.str(psText4)) { attRef.TextString = psText4; }
                        }
                        else if (attDefsIText5.Contains(attRef.Tag) == true) // information 5
                        {
                            if (Common.valid.str(psText5)) { attRef.TextString = psText5; }
                        }
                        else if (attDefsIText6.Contains(attRef.Tag) == true) // information 6
                        {
                            if (Common.valid.str(psText6)) { attRef.TextString = psText6; }
                        }
                        else if (attDefsConn1.Contains(attRef.Tag) == true) // connector 1
                        {
                            // Connector texts 1 to 4 come from values[14] to values[17].
                            if (Common.valid.str(psText9)) { attRef.TextString = psText9; }
                        }
                        else if (attDefsConn2.Contains(attRef.Tag) == true) // connector 2
                        {
                            if (Common.valid.str(psText10)) { attRef.TextString = psText10; }
                        }
                        else if (attDefsConn3.Contains(attRef.Tag) == true) // connector 3
                        {
                            if (Common.valid.str(psText11)) { attRef.TextString = psText11; }
                        }
                        else if (attDefsConn4.Contains(attRef.Tag) == true) // connector 4
                        {
                            if (Common.valid.str(psText12)) { attRef.TextString = psText12; }
                        }
                        else if (attDefsTag1.Contains(attRef.Tag) == true) // Start of PLC codes
                        {
                            // The insertPn tag value is written first and is replaced by the
                            // matching outPN tag when that is non-empty. The same order holds for
                            // tags 2 to 5.
                            if (Common.valid.str(prideRa.insertPn.t1)) { attRef.TextString = prideRa.insertPn.t1; }

                            if (!String.IsNullOrEmpty(outPN.tag1)) { attRef.TextString = outPN.tag1; }
                        }
                        else if (attDefsTag2.Contains(attRef.Tag) == true)
                        {
                            if (Common.valid.str(prideRa.insertPn.t2)) { attRef.TextString = prideRa.insertPn.t2; }

                            if (!String.IsNullOrEmpty(outPN.tag2)) { attRef.TextString = outPN.tag2; }

                        }
                        else if (attDefsTag3.Contains(attRef.Tag) == true)
                        {
                            if (Common.valid.str(prideRa.insertPn.t3)) { attRef.TextString = prideRa.insertPn.t3; }

                            if (!String.IsNullOrEmpty(outPN.tag3)) { attRef.TextString = outPN.tag3; }
                        }
                        else if (attDefsTag4.Contains(attRef.Tag) == true)
                        {
                            if (Common.valid.str(prideRa.insertPn.t4)) { attRef.TextString = prideRa.insertPn.t4; }

                            if (!String.IsNullOrEmpty(outPN.tag4)) { attRef.TextString = outPN.tag4; }

                        }
                        else if (attDefsTag5.Contains(attRef.Tag) == true) // PLC Codes 1 thru 5
                        {
                            if (Common.valid.str(prideRa.insertPn.t5)) { attRef.TextString = prideRa.insertPn.t5; }

                            if (!String.IsNullOrEmpty(outPN.tag5)) { attRef.TextString = outPN.tag5; }
                        }
                    }
                }

                // Commit makes the new reference and the attribute changes part of the caller's
                // transaction.
                trans.Commit();
            }

            // Callers store this id in insertPn.brPnId, which was already set above.
            return acBlkRef.ObjectId;
        }


        /// <summary>
        /// Turns the current view into a plan view looking down the Z axis, fitted to the drawing
        /// extents, and stores it in the view table as "VPNetView". Nothing changes when the
        /// current view already reports TopView.
        /// </summary>
        public static void VPointNet()
        {
            Document acDoc = acad.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            Editor acDocEd = acDoc.Editor;

            // Get the current view, change it, save it under a temporary name, and
            // set the view.

            try
            {
                ViewTableRecord acView;
                acView = acDocEd.GetCurrentView();
                // ViewOrthographic is compared through its enum name, so only the exact "TopView"
                // value skips the change.
                string viewOrtho = acView.ViewOrthographic.ToString();

                if (viewOrtho != "TopView")
                {
                    using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
                    {
                        ViewTable acViewTbl;
                        acViewTbl = acTrans.GetObject(acCurDb.ViewTableId, OpenMode.ForRead) as ViewTable;

                        // Change the view direction
                        // and name it for temporary purpose
                        acView.ViewDirection = ComputeViewDirection(
                                                    DegToRad(270),
                                                    DegToRad(90)
                                                  );
                        // The direction set just above works out to (0,0,1), so the view looks
                        // straight down the Z axis.
                        acView.Name = "VPNetView";
                        // UpdateExt(true) recomputes Extmin and Extmax so the fit uses the current
                        // geometry.
                        acCurDb.UpdateExt(true);

                        // Create 3D extents and call the SetToView method
                        Extents3d ext = new Extents3d(acCurDb.Extmin, acCurDb.Extmax);
                        SetViewToExtents(ext, acView);

                        // Add to the View table of the database
                        if (!acViewTbl.Has(acView.Name))
                        {
                            // The record is added only when no view of that name exists, but the
                            // view shown is set from the copy below either way.
                            acViewTbl.UpgradeOpen();
                            acViewTbl.Add(acView);
                            acTrans.AddNewlyCreatedDBObject(acView, true);
                        }

                        // Make a copy of the ViewTableRecord that will become
                        // invalid after tranasaction
                        using (ViewTableRecord acView1 = new ViewTableRecord())
                        {
                            // SetCurrentView receives a copy made by CopyFrom, and the copy is
                            // disposed when the using block ends.
                            acView1.CopyFrom(acView);
                            acDocEd.SetCurrentView(acView1);
                        }
                        // Commit the changes
                        acTrans.Commit();
                    }
                }
            }
            catch (System.Exception ex)
            {
                acDocEd.WriteMessage("Error: " + ex.Message);

            }
        }

        // Change the view properties to cover current drawing extents
        private static void SetViewToExtents(Extents3d extents, AbstractViewTableRecord view)
        {
            double modelWidth, modelHeight, maxModelCoord;
            double viewRatio;

            // The current aspect ratio is kept when resizing: a width of 400 with a height of 200
            // gives 2.
            viewRatio = view.Width / view.Height;
            // Build the WCS to DCS matrix of the view
            Matrix3d matWCS2DCS;
            // These three steps build the view's DCS-to-WCS transform from its direction, target
            // and twist. The inverse maps world extents into view coordinates, whose XY plane is
            // the screen plane.
            matWCS2DCS = Matrix3d.PlaneToWorld(view.ViewDirection);
            matWCS2DCS = Matrix3d.Displacement(view.Target - Point3d.Origin) * matWCS2DCS;
            matWCS2DCS = Matrix3d.Rotation(-view.ViewTwist, view.ViewDirection, view.Target) * matWCS2DCS;
            matWCS2DCS = matWCS2DCS.Inverse();
            // and transform the extents to this DCS whose XY plane is this same as the viewing plane
            extents.TransformBy(matWCS2DCS);

            // Size the view to cover the entire extents
            modelWidth = extents.MaxPoint.X - extents.MinPoint.X;
            modelHeight = extents.MaxPoint.Y - extents.MinPoint.Y;
            Point2d center = new Point2d((extents.MaxPoint.X + extents.MinPoint.X) * 0.5, (extents.MaxPoint.Y + extents.MinPoint.Y) * 0.5);

            // The height grows when the extents are wider than the ratio allows. Extents 200 wide
            // and 50 high with ratio 2 give height 100 and width 200, while 100 by 80 keeps height
            // 80 and gives width 160.
            if (modelWidth > (modelHeight * viewRatio))
                modelHeight = modelWidth / viewRatio;

            view.Height = modelHeight;
            view.Width = modelHeight * viewRatio;
            // The centre is the midpoint of the transformed extents in view coordinates.
            view.CenterPoint = center;
        }

        // Compute the viewing direction from subsequent rotations
        private static Vector3d ComputeViewDirection(double angleInXyPlane, double angleFromXyPlane)
        {
            // Rotates the X axis by angleInXyPlane about Z, then tilts it by angleFromXyPlane
            // about the horizontal axis perpendicular to it. For 270° and 90°, v is (0,-1,0), the
            // axis v × Z is (-1,0,0), and turning v 90° about that axis gives (0,0,1).
            Vector3d v = Vector3d.XAxis.RotateBy(angleInXyPlane, Vector3d.ZAxis);
            Vector3d axis = v.CrossProduct(Vector3d.ZAxis);
            Vector3d v1 = v.RotateBy(angleFromXyPlane, axis);
            return v1;
        }

        private static double DegToRad(double deg)
        {
            // Example: 270 gives 3π/2, about 4.712, and 90 gives about 1.571.
            return (deg * System.Math.PI / 180.0);
        }
    } // End Class
} // End Namespace
