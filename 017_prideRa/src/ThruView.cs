/*
 * Turns picked symbol blocks into see-through copies and can later remove those copies and bring
 * the originals back. For each pick, thruViewMethod hides the reference, builds or reuses a
 * definition named after the block plus cloneSuffix with points, attribute definitions, polyface
 * meshes and some nested inserts left out, and gives its plain entities the shared material named
 * by materialName. It then inserts a reference to that copy at the same spot. The material is
 * created once per drawing, before any entity is given it. thruViewRestoreMethod erases every
 * top-level reference whose name ends with the suffix and makes all hidden entities visible again;
 * the copied definitions stay in the block table and are reused on the next run.
 */
using System;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.GraphicsInterface;

using AE = Autodesk.AutoCAD.ApplicationServices.Core.Application;


namespace prideRa {
    public class ThruView {

        /// <summary>
        /// Entities take this material by name, so creation, lookup and assignment all use this one
        /// key.
        /// </summary>
        static string materialName = "psClear";
        /// <summary>
        /// Appended to a block name to name its copy, for example PUMP becomes
        /// PUMP-PsWoAttsAndPnts; the restore command finds copies only by this ending.
        /// </summary>
        static string cloneSuffix = "-PsWoAttsAndPnts";
        /// <summary>
        /// Read only when the material is first created, so changing it later has no effect on a
        /// drawing that already has the material.
        /// </summary>
        public static double materialOpacity = 0.1;
        public static double materialReflectivity = 0.8;


        // 1) SE SCEGLIE UN BLOCCO
        // 2) SI OPERA SUL DEFINIZIONE BLOCK -> CREAZIONE DI UN CLONE (IN QUESTO MODO SI HA IL LINK SUI RIFERIMENTI)
        // 3) OGNI ENTITA' NEL DEF BLOCK VIENE IMPOSTATA CON PSCLEAR

        public static void thruViewMethod() {
            // The material must be in the material dictionary before any entity below is given its
            // name, so it is created here, outside the pick loop.
            if (!zzExistMaterial(materialName)) createMaterialPsClear(materialOpacity, materialReflectivity);

            Editor ed = AE.DocumentManager.MdiActiveDocument.Editor;
            Database db = AE.DocumentManager.MdiActiveDocument.Database;
            Document doc = AE.DocumentManager.MdiActiveDocument;
            Autodesk.AutoCAD.ApplicationServices.TransactionManager transactionManager = doc.TransactionManager;

            // Switches the current viewport to the realistic visual style so the see-through
            // material shows.
            nordeTix.CommandLine.Command(new object[] { "VSCURRENT", "REALISTIC" });

            // Keeps asking for symbols until a prompt ends with anything but OK, such as Esc or an
            // empty Enter.
            bool loop = true;
            while (loop) {
                PromptEntityOptions pEntOpts = new PromptEntityOptions("\nSelect ProjectSymbol: ");
                PromptEntityResult per = ed.GetEntity(pEntOpts);
                if (per.Status == PromptStatus.OK) {
                    // All changes for one pick happen under one document lock and one transaction,
                    // so each pick is committed on its own.
                    using (DocumentLock dm = doc.LockDocument()) {
                        using (Transaction trans = transactionManager.StartTransaction()) { //QUESTA E' LA TRANSAZIONE ESTERNA
                            // Opened for write because zzBlockClone adds new definitions to this
                            // table.
                            BlockTable acBlkTbl = trans.GetObject(db.BlockTableId, OpenMode.ForWrite) as BlockTable;

                            BlockReference block = trans.GetObject(per.ObjectId, OpenMode.ForWrite) as BlockReference;
                            if (block != null) {
                                // The original is hidden, not erased, so the restore command can
                                // show it again.
                                if (block.Visible) block.Visible = false;

                                string blkCloneName = block.Name + cloneSuffix;
                                // A copy is built only once per block name; on later picks of the
                                // same block the existing definition is reused and processed
                                // again.
                                if (!zzExistBlockClone(block, cloneSuffix)) zzBlockClone(db, acBlkTbl, trans, block, blkCloneName);

                                if (acBlkTbl.Has(blkCloneName)) {
                                    BlockTableRecord blkClone = trans.GetObject(acBlkTbl[blkCloneName], OpenMode.ForWrite) as BlockTableRecord;
                                    // The ids are collected before the loop, so references added
                                    // to the copy inside the loop are not visited in this pass.
                                    ObjectIdCollection ids = GetAllObjectIdsInBlockDef(blkClone.ObjectId);
                                    foreach (ObjectId id in ids) {
                                        Entity ent = trans.GetObject(id, OpenMode.ForRead) as Entity;
                                        // Nested block references get their own copy, so the
                                        // material is never written into the original nested
                                        // definition.
                                        if (ent.GetRXClass().DxfName == "INSERT") {
                                            BlockReference blkRef = trans.GetObject(id, OpenMode.ForWrite) as BlockReference;
                                            string blkRefCloneName = blkRef.Name + cloneSuffix;
                                            string blkRefclone_name_InBlockTable;
                                            // A nested reference that already ends with the suffix
                                            // comes from an earlier pick of this block and already
                                            // points to a copy, so that copy is used as it is.
                                            if (blkRef.Name.EndsWith(cloneSuffix) == false) {                    
                                                blkRefclone_name_InBlockTable = blkRefCloneName;
                                                if (!zzExistBlockClone(blkRef, cloneSuffix)) zzBlockClone(db, acBlkTbl, trans, blkRef, blkRefCloneName);
                                            }
                                            else {
                                                blkRefclone_name_InBlockTable = blkRef.Name;
                                            }

                                            // Only one nesting level is handled: plain entities of
                                            // this nested copy get the material, and its own
                                            // inserts are left unchanged.
                                            BlockTableRecord bcNested = trans.GetObject(acBlkTbl[blkRefclone_name_InBlockTable], OpenMode.ForRead) as BlockTableRecord;

                                            ObjectIdCollection idsNested = GetAllObjectIdsInBlockDef(bcNested.ObjectId);
                                            foreach (ObjectId idN in idsNested) {
                                                Entity entN = trans.GetObject(idN, OpenMode.ForRead) as Entity;
                                                if (entN.GetRXClass().DxfName != "INSERT") {
                                                    if (entN.Material != materialName) {
                                                        try {
                                                            entN.UpgradeOpen();
                                                            entN.Material = materialName;
                                                        }
                                                        finally {
                                                        }
                                                    }
                                                }
                                            }

                                            // The old reference's position is in the parent copy's
                                            // coordinates, so the new reference lands where the
                                            // old one was; only position, rotation and scale are
                                            // carried over.
                                            BlockReference nestedRef = new BlockReference(blkRef.Position, bcNested.ObjectId);
                                            blkClone.AppendEntity(nestedRef);
                                            trans.AddNewlyCreatedDBObject(nestedRef, true);
                                            nestedRef.Rotation = blkRef.Rotation;
                                            nestedRef.ScaleFactors = blkRef.ScaleFactors;
                                            // Erasing the old reference means the copy no longer
                                            // uses the original nested definition. On a repeat
                                            // pick the old reference is already a copy, so this
                                            // step only swaps one reference to the copy for
                                            // another.
                                            blkRef.Erase(); //ERASE IL BLOCCO

                                        }
                                        else {
                                            // Entities that already have the material are left
                                            // unopened for write.
                                            if (ent.Material != materialName) {
                                                try {
                                                    ent.UpgradeOpen();
                                                    ent.Material = materialName;
                                                }
                                                finally {
                                                }
                                            }
                                        }
                                    }

                                    // The new reference goes into the current space at the hidden
                                    // block's position, rotation and scale, so it takes the
                                    // original's place on screen.
                                    BlockTableRecord curBlock2 = trans.GetObject(acBlkTbl[blkCloneName], OpenMode.ForRead) as BlockTableRecord;//curBlock
                                    BlockTableRecord currspace2 = trans.GetObject(db.CurrentSpaceId, OpenMode.ForWrite) as BlockTableRecord;
                                    BlockReference b2 = new BlockReference(block.Position, curBlock2.ObjectId);
                                    currspace2.AppendEntity(b2);
                                    trans.AddNewlyCreatedDBObject(b2, true);
                                    b2.Rotation = block.Rotation;
                                    b2.ScaleFactors = block.ScaleFactors;
                                }
                            }

                            // Commits even when the picked entity was not a block reference, in
                            // which case nothing was changed.
                            trans.Commit(); // CHIUSURA DELLA TRANSAZIONE ESTERNA

                        }
                    }
                }
                else {
                    loop = false;
                }
            }



        }

        /// <summary>
        /// Builds a material from opacity and reflectivity values and adds it to the drawing's
        /// material dictionary under materialName.
        /// </summary>
        public static void createMaterialPsClear(double mocValue, double rflValue) {
            Document doc = AE.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;

            Mapper material2DMapper = new Mapper(
                Projection.Planar,
                Tiling.Clip,
                Tiling.Clip,
                AutoTransform.Fit,
                Autodesk.AutoCAD.Geometry.Matrix3d.Identity
                );
            ImageFileTexture material2DTexture = new ImageFileTexture();
            MaterialMap material2DMap = new MaterialMap();

            // A near-white RGB color, used for the diffuse, specular and ambient parts.
            EntityColor color = new EntityColor(250, 250, 250);
            // Override with factor 1.0 makes this color replace the object's own color in those
            // parts.
            MaterialColor materialColor = new MaterialColor(Method.Override, 1.0, color);
            MaterialDiffuseComponent diffuse = new MaterialDiffuseComponent(
              materialColor, material2DMap
            );
            MaterialSpecularComponent specular =
              new MaterialSpecularComponent(
                materialColor, material2DMap, 1.0
                );

            // With the default opacity of 0.1 the material is mostly see-through.
            MaterialOpacityComponent opacity = createPsClearMaterialMap(mocValue);
            MaterialRefractionComponent refraction = new MaterialRefractionComponent(1.5, material2DMap);

            Material materialClear = new Material();
            materialClear.Name = materialName;
            materialClear.Description = "LanleVel PS material";
            materialClear.Diffuse = diffuse;
            materialClear.Specular = specular;
            materialClear.Refraction = refraction;
            materialClear.Reflectivity = rflValue;
            materialClear.Reflection = material2DMap;
            materialClear.Opacity = opacity;
            materialClear.Ambient = materialColor;
            materialClear.Bump = material2DMap;
            materialClear.SelfIllumination = 0.0;
            materialClear.Translucence = 0.1;

            ObjectId materialId = ObjectId.Null;
            using (Transaction trans = doc.TransactionManager.StartTransaction()) {
                materialId = ObjectId.Null;
                // If the name is already taken, the method returns before writing, and the
                // transaction is disposed without a commit.
                if (zzExistMaterial(materialClear.Name)) return; //sei nei guai!
                using (DBDictionary materialDictionary =
                  (DBDictionary)trans.GetObject(
                    db.MaterialDictionaryId,
                    OpenMode.ForWrite
                  )) {
                    // The dictionary key and the material name are the same string, which is what
                    // entities refer to.
                    materialId =
                      materialDictionary.SetAt(materialClear.Name, materialClear);

                    trans.AddNewlyCreatedDBObject(materialClear, true);
                }
                trans.Commit();
            }
        }

        /// <summary>
        /// Wraps the opacity value with an empty map, so opacity is uniform and not texture-driven.
        /// </summary>
        public static MaterialOpacityComponent createPsClearMaterialMap(double mocValue) {
            MaterialMap material2DMap = new MaterialMap();
            MaterialOpacityComponent matOpacity = new MaterialOpacityComponent(mocValue, material2DMap);
            return matOpacity;
        }



        //COMMON
        public static bool zzExistMaterial(string matname) {
            // Runs in its own transaction and only reads the dictionary.
            Document doc = AE.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            bool ret = false;
            ObjectId materialId = ObjectId.Null;
            using (Transaction trans = doc.TransactionManager.StartTransaction()) {
                using (DBDictionary materialDictionary = (DBDictionary)trans.GetObject(db.MaterialDictionaryId, OpenMode.ForRead)) {
                    // Only an id that is found and not Null counts as existing.
                    if (materialDictionary.Contains(matname)) materialId = materialDictionary.GetAt(matname);
                    if (materialId != ObjectId.Null) ret = true;
                }
                trans.Commit();
            }
            return ret;

        }
        /// <summary>
        /// Returns ObjectId.Null when no material has that name.
        /// </summary>
        public static ObjectId zzGetMaterialID(string matname) {
            Document doc = AE.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;

            ObjectId materialId = ObjectId.Null;

            using (Transaction trans = doc.TransactionManager.StartTransaction()) {
                using (DBDictionary materialDictionary = (DBDictionary)trans.GetObject(db.MaterialDictionaryId, OpenMode.ForRead)) {
                    if (materialDictionary.Contains(matname)) materialId = materialDictionary.GetAt(matname);
                }
                trans.Commit();
            }
            return materialId;
        }

        /// <summary>
        /// Checks whether a non-layout definition named blr's name plus the suffix exists. Called
        /// while the outer transaction is open, so its transaction is nested in it and sees copies
        /// added earlier in the same pick. A null reference gives false.
        /// </summary>
        public static bool zzExistBlockClone(BlockReference blr, string cloneSuffix) {
            Document doc = AE.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            bool ret = false;
            using (Transaction trans = doc.TransactionManager.StartTransaction()) {
                if (blr != null) {
                    BlockTable acBlkTbl = (BlockTable)trans.GetObject(db.BlockTableId, OpenMode.ForWrite);

                    // Walks every record in the table, so the cost grows with the number of
                    // definitions.
                    foreach (ObjectId id in (SymbolTable)acBlkTbl) {
                        BlockTableRecord curBlock = (BlockTableRecord)trans.GetObject(id, OpenMode.ForRead, false);
                        if (curBlock.IsLayout == false && (blr.Name + cloneSuffix) == curBlock.Name) ret = true;
                    }
                }
                trans.Commit();
            }
            return ret;
        }
        /// <summary>
        /// Needs the caller's open transaction and a block table opened for write. It adds an empty
        /// definition named cloneName and fills it with copies of the source definition's entities.
        /// </summary>
        public static void zzBlockClone(Database acCurDb, BlockTable acBlkTbl, Transaction tr, BlockReference blockToBeCloned, string cloneName) {
            BlockTableRecord curBlock = tr.GetObject(blockToBeCloned.BlockTableRecord, OpenMode.ForRead) as BlockTableRecord;//curBlock
            BlockTableRecord bcOut = new BlockTableRecord();
            bcOut.Name = cloneName;
            bcOut.Origin = new Autodesk.AutoCAD.Geometry.Point3d(0, 0, 0);
            acBlkTbl.Add(bcOut);
            tr.AddNewlyCreatedDBObject(bcOut, true);

            ObjectIdCollection entityIdsCollection = new ObjectIdCollection();
            foreach (ObjectId id in curBlock) {
                Entity ent = tr.GetObject(id, OpenMode.ForRead) as Entity;
                string dxfName = ent.GetRXClass().DxfName;
                // Points and attribute definitions are never copied, so the copy has no attributes
                // or points.
                if (dxfName != "POINT" && dxfName != "ATTDEF") {
                    if (dxfName == "INSERT") {
                        BlockReference br = (BlockReference)tr.GetObject(id, OpenMode.ForWrite);
                        if (br != null) {
                            string bName = br.Name;
                            // A nested insert is kept only if its name is longer than two
                            // characters and does not end in 2D, case ignored: VALVE is kept,
                            // while VALVE2D and AB are skipped.
                            if (bName.Length > 2 && string.Compare(bName.Substring(bName.Length - 2), "2D", true) != 0) entityIdsCollection.Add(id);
                        }
                    }
                    else {
                        PolyFaceMesh pfm = ent as PolyFaceMesh;
                        // Polyface meshes are skipped as well; every other entity type is kept.
                        if (pfm == null) entityIdsCollection.Add(id);
                    }
                }

            }
            IdMapping iMap = new IdMapping();
            // The entities are first deep-cloned into the current space, because they are moved
            // into the new definition below.
            acCurDb.DeepCloneObjects(entityIdsCollection, acCurDb.CurrentSpaceId, iMap, false);

            ObjectIdCollection entityIdsClonedCollection = new ObjectIdCollection();
            // Only primary pairs are the direct copies of the listed entities. Value is the new
            // copy's id, which is the one that must change owner.
            foreach (IdPair item in iMap) {
                if (item.IsPrimary) {
                    Entity sourceEnt = (Entity)tr.GetObject(item.Value, OpenMode.ForRead);
                    if (sourceEnt != null) entityIdsClonedCollection.Add(sourceEnt.ObjectId);
                }
            }
            // Moves the copies from the current space into the new definition, so they do not stay
            // in the drawing as loose entities.
            bcOut.AssumeOwnershipOf(entityIdsClonedCollection);
        }

        /// <summary>
        /// Returns the ids of all entities contained in the block definition.
        /// </summary>
        public static ObjectIdCollection GetAllObjectIdsInBlockDef(ObjectId idBlockDef) {
            ObjectIdCollection ids = new ObjectIdCollection();
            // Uses the id's own database, not the active document, so this works on any database
            // the id belongs to.
            Database db = idBlockDef.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction()) {
                BlockTableRecord btr = (BlockTableRecord)tr.GetObject(idBlockDef, OpenMode.ForRead);
                foreach (ObjectId id in btr)
                    ids.Add(id);
                tr.Commit();
            }
            return ids;
        }
        /// <summary>
        /// Returns the id of the dictionary entry keyed Realistic, whichever style is current, or
        /// ObjectId.Null if that key is absent.
        /// </summary>
        public static ObjectId zzGetCurrentVisualStyleID() {
            Document doc = AE.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            ObjectId visualStyleId = ObjectId.Null;
            using (Transaction trans = doc.TransactionManager.StartTransaction()) {
                using (DBDictionary visualStyleDictionary = (DBDictionary)trans.GetObject(db.VisualStyleDictionaryId, OpenMode.ForRead)) {
                    foreach (DBDictionaryEntry item in visualStyleDictionary) {
                        string key = item.Key;
                    }
                    if (visualStyleDictionary.Contains("Realistic")) visualStyleId = visualStyleDictionary.GetAt("Realistic");
                }
                trans.Commit();
            }
            return visualStyleId;
        }


        /// <summary>
        /// Undoes thruViewMethod for the whole drawing in two passes: first it erases the
        /// see-through references, then it shows every hidden entity.
        /// </summary>
        public static void thruViewRestoreMethod() {
            Document doc = AE.DocumentManager.MdiActiveDocument;
            Editor ed = AE.DocumentManager.MdiActiveDocument.Editor;
            Database db = doc.Database;

            // Filtering on INSERT returns only block references, so the name check below runs only
            // on those.
            TypedValue[] tv = new TypedValue[1] { new TypedValue((int)DxfCode.Start, "INSERT") }; // Solo blocchi inseriti (piu' comodi da identificare tramite suffix clone)
            SelectionFilter filter = new SelectionFilter(tv);
            // SelectAll returns top-level entities in the drawing's layouts, not entities inside
            // block definitions, so nested copies are left alone.
            PromptSelectionResult res = ed.SelectAll(filter);
            if (res.Status == PromptStatus.OK) {
                if (res.Value.Count > 0) {
                    using (Transaction trans = db.TransactionManager.StartTransaction()) {
                        ObjectId[] idArray = res.Value.GetObjectIds();
                        foreach (ObjectId id in idArray) {
                            Entity ent = trans.GetObject(id, OpenMode.ForWrite, false, true) as Entity;
                            BlockReference blk = ent as BlockReference;
                            if (blk != null) {
                                // A name counts as a copy only if it is longer than the suffix and
                                // ends with it: PUMP-PsWoAttsAndPnts, 20 characters, keeps its
                                // last 16 and matches.
                                if (blk.Name.ToString().Length > cloneSuffix.Length && blk.Name.Substring(blk.Name.ToString().Length - cloneSuffix.Length) == cloneSuffix) {
                                    // Only the references are erased; the copied definitions stay
                                    // and are reused by the next thruViewMethod run.
                                    blk.Erase(true);
                                }
                            }
                        }
                        trans.Commit();
                    }
                }
            }

            //CAMBIA INVISIBLE ENTITY -> VISIBLE
            res = ed.SelectAll();
            // The second pass selects everything with no filter, because the hidden originals can
            // be of any type.
            if (res.Status == PromptStatus.OK) {
                if (res.Value.Count > 0) {
                    using (Transaction trans = db.TransactionManager.StartTransaction()) {
                        ObjectId[] idArray = res.Value.GetObjectIds();
                        foreach (ObjectId id in idArray) {
                            Entity ent = trans.GetObject(id, OpenMode.ForWrite, false, true) as Entity;
                            // Every hidden entity is made visible, including ones that were not
                            // hidden by thruViewMethod.
                            if (ent.Visible == false) { //rendiamo visibili anche le blocks reference di PRINT-PLC!
                                ent.Visible = true;
                            }
                        }
                        trans.Commit();
                    }
                }
            }
        }
    }
}
