/*
 * Queries and edits AutoCAD drawing databases: it lists block definitions and block references,
 * reads attribute tags and values, counts entities, finds layouts, imports a block definition from
 * a DWG file, inserts block references with their attributes, renames definitions and rewrites
 * path-valued "TYPE" attributes. Each public method that takes a Database falls back to the active
 * document's database when passed null. Each method opens its own transaction, so the methods can
 * be called independently, and several chain: the name lists build on allBlockTableRecords,
 * insertBlock expects insertBlockTable to have put the definition in place, and the TYPE path
 * methods walk getAllBlockReferences and use GetAttributePrompt to choose attributes.
 */
using System;
using System.Linq;

using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;

using Common;
namespace blockTools
{
    /// <summary>
    /// Stateless collection of static helpers; no fields are shared between calls, so all state
    /// lives in the drawing database that each call reads or writes.
    /// </summary>
    public class Methods
    {
        #region Methods5703 - Blocks
        /// <summary>
        /// Returns the names of every record in the active drawing's block table, layout blocks
        /// included, optionally sorted with the default string comparison.
        /// </summary>
        public static string [] allBlocks(
            bool sorted
        )
        {
            Database DB = Application.DocumentManager.MdiActiveDocument.Database;
            string[] result;
            using (Transaction tr = DB.TransactionManager.StartTransaction()) {
                // The records come from a separate call that opens and commits its own
                // transaction; only their Name is read here.
                BlockTableRecord [] innerBlocks = allBlockTableRecords();
                result = new string[innerBlocks.Length];
                for(int i=0; i<innerBlocks.Length; i++)
                {
                    result[i] = innerBlocks[i].Name;
                }
                tr.Commit();
            }
            // Sorting happens after the transaction ends because only the copied strings are
            // needed, not the database objects.
            if (sorted)
                Array.Sort(result);
            return result;
        }

        /// <summary>
        /// Shortcut for the three-argument overload on the active document's database.
        /// </summary>
        public static string [] allBlocks(
            bool sorted,
            bool removeMSL
        )
        {
            return allBlocks(sorted, removeMSL, null);
        }

        /// <summary>
        /// Returns only non-layout block names: records flagged IsLayout (model space and paper
        /// space layouts) are dropped, as is any record named "*ModelSpace*". A null db means the
        /// active document's database.
        /// </summary>
        public static string [] allBlocks(
            bool sorted,
            bool removeMSL,
            Database db
        )
        {
            Database DB;
            if (db == null)
                DB = Application.DocumentManager.MdiActiveDocument.Database;
            else
                DB = db;

            // Starts empty so a drawing with only layout blocks yields a zero-length array, not
            // null.
            string[] result = new string[0];
            using (Transaction tr = DB.TransactionManager.StartTransaction()) {
                BlockTableRecord [] innerBlocks = allBlockTableRecords(DB);
                for(int i=0; i<innerBlocks.Length; i++)
                {
                    // Both conditions must hold for a name to be kept; anonymous and xref block
                    // records that are not layouts still pass.
                    if(innerBlocks[i].IsLayout == false &&
                        innerBlocks[i].Name != "*ModelSpace*"){
                        // Grows the array by one per kept name; for n names that means n resizes.
                        result = (string[])Common.Methods.ResizeArray(result, result.Length + 1);
                        result[result.Length - 1] = innerBlocks[i].Name;
                    }
                }
                tr.Commit();
            }
            if (sorted)
                Array.Sort(result);
            return result;
        }

        /// <summary>
        /// Uses the active document's database.
        /// </summary>
        public static BlockTableRecord [] allBlockTableRecords()
        {
            return allBlockTableRecords(null);
        }

        /// <summary>
        /// Collects every BlockTableRecord in table order, opened for read in a transaction that is
        /// committed before return.
        /// </summary>
        public static BlockTableRecord [] allBlockTableRecords(Database db)
        {
            Database DB;
            if (db == null)
                DB = Application.DocumentManager.MdiActiveDocument.Database;
            else
                DB = db;

            // A drawing's block table always holds at least the model space record, so the result
            // is normally non-empty.
            BlockTableRecord[] result =
                new BlockTableRecord[0];
            using (Transaction tr = DB.TransactionManager.StartTransaction()) {
                BlockTable bt = tr.GetObject(DB.BlockTableId, OpenMode.ForRead) as BlockTable;
                int idx = 0;
                foreach(ObjectId btrId in bt)
                {
                    BlockTableRecord btr = tr.GetObject(btrId,
                        OpenMode.ForRead) as BlockTableRecord;
                    // idx tracks the count so far, so the array is resized to exactly idx + 1
                    // before the new record goes into the last slot.
                    result = (BlockTableRecord[])Common.Methods.ResizeArray(result,
                        idx + 1);
                    result[result.Length - 1] = btr;
                    idx++;
                }

                tr.Commit();
            }
            return result;
        }

        /// <summary>
        /// True when a record with this name exists in the active drawing, erased or not, since the
        /// block table indexer is used.
        /// </summary>
        public static bool existBlock(string blockName)
        {
            return getBlockTableRecordId(blockName, null) !=
                ObjectId.Null;
        }

        /// <summary>
        /// Returns the ObjectId of the named block record, or ObjectId.Null when it is missing; a
        /// default-constructed ObjectId equals ObjectId.Null, which is what existBlock and
        /// renameBlockTableRecord compare against.
        /// </summary>
        public static ObjectId getBlockTableRecordId(
            string blockName,
            Database db
        )
        {
            Database DB;
            if (db == null)
                DB = Application.DocumentManager.MdiActiveDocument.Database;
            else
                DB = db;

            ObjectId result = new ObjectId();
            using (Transaction tr = DB.TransactionManager.StartTransaction()) {
                try {
                    BlockTable bt = (BlockTable)
                        tr.GetObject(DB.BlockTableId,
                            OpenMode.ForRead);
                    // The block table indexer throws for an unknown name; that exception lands in
                    // the catch and leaves result at its null value.
                    BlockTableRecord btr = tr.GetObject(bt[blockName], OpenMode.ForRead)
                        as BlockTableRecord;
                    if(btr != null)
                        result = btr.ObjectId;
                    tr.Commit();
                }
                catch{
                    // Aborting after a failed lookup discards nothing of value because the
                    // transaction only read.
                    tr.Abort();
                }
            }
            return result;
        }

        /// <summary>
        /// Gathers block references drawn directly in layout blocks (model space, and paper spaces
        /// unless onlyMS is set), filtered by name and optionally by having attributes. Returns
        /// null, not an empty collection, when nothing matches, so callers must test for null.
        /// </summary>
        public static ObjectIdCollection getAllBlockReferences(
            Database db,
            bool onlyMS,
            bool onlyWithAttributes,
            string blockName
        )
        {
            Database DB;
            if (db == null)
                DB = Application.DocumentManager.MdiActiveDocument.Database;
            else
                DB = db;
            ObjectIdCollection result = new ObjectIdCollection();
            using (Transaction tr = DB.TransactionManager.StartTransaction()) {
                DBDictionary layoutDict = (DBDictionary)
                    tr.GetObject(DB.LayoutDictionaryId, OpenMode.ForRead);
                foreach (DBDictionaryEntry entry in layoutDict) {
                    Layout layout = (Layout)tr.GetObject(entry.Value, OpenMode.ForRead);
                    // Layout.ModelType is true only for the model layout, so onlyMS skips every
                    // paper space layout.
                    if (onlyMS && !layout.ModelType)
                        continue;
                    // Only entities owned directly by a layout block are visited; references
                    // nested inside other block definitions are not found.
                    BlockTableRecord btr = (BlockTableRecord)tr.GetObject(layout.BlockTableRecordId, OpenMode.ForRead, false);
                    foreach (ObjectId id in btr) {
                        BlockReference br = tr.GetObject(id, OpenMode.ForRead) as BlockReference;
                        // A null blockName matches any name; with onlyWithAttributes the reference
                        // also needs at least one attribute. Example: blockName null and
                        // onlyWithAttributes true keeps only references carrying one or more
                        // attributes, of any block. The name comparison is case-sensitive.
                        if (br != null && 
                            ((onlyWithAttributes && br.AttributeCollection.Count>0 && (blockName==null || blockName==br.Name)) ||
                            !onlyWithAttributes && (blockName==br.Name || blockName==null))
                        )
                            result.Add(br.ObjectId);
                    }
                }
                tr.Commit();
            }

            // An empty result is turned into null here.
            if (result.Count > 0)
                return result;
            else
                return null;
        }

        #region getAllBlockReferenceNames
        /// <summary>
        /// Returns the distinct names of the references found by getAllBlockReferences with the
        /// same filters, in order of first appearance. Unlike that method it returns an empty
        /// array, not null, when none are found.
        /// </summary>
        public static string[] getAllBlockReferenceNames(
            Database db,
            bool onlyMS,
            bool onlyWithAttributes,
            string blockName)
        {
            Database DB;
            if (db == null)
                DB = Application.DocumentManager.MdiActiveDocument.Database;
            else
                DB = db;

            // DB is passed down already resolved, so both calls work on the same database.
            ObjectIdCollection ids=getAllBlockReferences(DB,
                onlyMS,
                onlyWithAttributes,
                blockName);
            string[] result = new string[0];
            if (ids != null)
            {
                using (Transaction tr = DB.TransactionManager.StartTransaction())
                {
                    foreach (ObjectId id in ids)
                    {
                        BlockReference br = (BlockReference)tr.GetObject(id, OpenMode.ForRead);
                        if (br != null)
                        {
                            bool bTest = false;
                            // Linear duplicate check; with 3 references named A, B, A the result
                            // is [A, B].
                            for (int i = 0; i < result.Length; i++)
                            {
                                if (result[i] == br.Name) {
                                    bTest = true;
                                    break;
                                }
                            }
                            if (!bTest)
                            {
                                result = (string[])Common.Methods.ResizeArray(result,
                                            result.Length + 1);
                                result[result.Length - 1] = br.Name;
                            }
                        }
                    }
                    tr.Commit();
                }
            }
            return result;
        }
        #endregion
        #endregion

        /// <summary>
        /// Returns an N by 2 array of attribute tag (column 0) and text value (column 1) for an
        /// already opened reference, or null when br is null. A reference without attributes yields
        /// a 0 by 2 array.
        /// </summary>
        public static string[,] getAllAttributeTagsAndValues(
            BlockReference br,
            Database db
        )
        {
            Database DB;
            if (db == null)
                DB = Application.DocumentManager.MdiActiveDocument.Database;
            else
                DB = db;

            if(br != null)
            {
                using(Transaction tr = DB.TransactionManager.StartTransaction())
                {
                    // idx starts at the attribute count and is decremented before each write, so
                    // rows fill from the end: with attributes X, Y, Z, X goes to row 2, Y to row 1
                    // and Z to row 0.
                    int idx = br.AttributeCollection.Count;
                    string[,] result = new string[idx,2];
                    foreach(ObjectId id in br.AttributeCollection)
                    {
                        AttributeReference att = (AttributeReference)tr.GetObject(id,
                            OpenMode.ForRead);
                        // Decremented even when att is null, keeping rows aligned with positions
                        // in the collection; such a row stays null.
                        idx--;
                        if(att != null)
                        {
                            result[idx,0] = att.Tag;
                            result[idx,1] = att.TextString;
                        }
                    }
                    tr.Commit();
                    return result;
                }
            }
            return null;
        }

        /// <summary>
        /// Same as the BlockReference overload but opens the reference from its id first; returns
        /// null for a null id.
        /// </summary>
        public static string[,] getAllAttributeTagsAndValues(
            ObjectId id,
            Database db
        )
        {
            Database DB;
            if (db == null)
                DB = Application.DocumentManager.MdiActiveDocument.Database;
            else
                DB = db;

            // IsNull is checked first so a default ObjectId never reaches GetObject.
            if(id.IsNull == false)
            {
                using(Transaction tr = DB.TransactionManager.StartTransaction())
                {
                    BlockReference br = (BlockReference)tr.GetObject(id,
                        OpenMode.ForRead);
                    if(br != null)
                    {
                        // Rows fill in reverse order of the attribute collection, as in the other
                        // overload.
                        int idx = br.AttributeCollection.Count;
                        string[,] result = new string[idx,2];
                        foreach(ObjectId attId in br.AttributeCollection)
                        {
                            AttributeReference att = (AttributeReference)tr.GetObject(attId,
                                OpenMode.ForRead);
                            idx--;
                            if(att != null)
                            {
                                result[idx,0] = att.Tag;
                                result[idx,1] = att.TextString;
                            }
                        }
                        tr.Commit();
                        return result;
                    }
                    tr.Commit();
                }
            }
            return null;
        }

        /// <summary>
        /// Counts the entities owned by the non-layout block definition whose name exactly equals
        /// blockName (case-sensitive) in the active drawing; 0 when there is no such definition.
        /// </summary>
        public static int getBlockEntityCount(string blockName)
        {
            int iResult = 0;
            Database DB = Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tr = DB.TransactionManager.StartTransaction()) {
                BlockTableRecord[] btrs =
                    allBlockTableRecords(DB);
                string[] attKeys = new string[0];

                for(int i=0; i<btrs.Length; i++)
                {
                    // Layout blocks are excluded, so passing a layout's block name yields 0.
                    if(btrs[i].IsLayout == false)
                    {
                        if(btrs[i].Name==blockName)
                        {
                            foreach(ObjectId entId in btrs[i])
                            {
                                iResult ++;
                            }
                        }
                    }
                }
                tr.Commit();
            }
            return iResult;

        }

        /// <summary>
        /// Counts entities in the active drawing's model space by walking the layouts and keeping
        /// the one whose block record is named "*Model_Space"; paper space contents are not
        /// counted.
        /// </summary>
        public static int getBlockEntityCountModelSpace()
        {
            int iResult=0;
            Database DB = Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tr = DB.TransactionManager.StartTransaction()) {
                DBDictionary layoutDict = (DBDictionary)
                    tr.GetObject(DB.LayoutDictionaryId, OpenMode.ForRead);
                foreach (DBDictionaryEntry entry in layoutDict) {
                    Layout layout = (Layout)tr.GetObject(entry.Value, OpenMode.ForRead);
                    BlockTableRecord btr =
                        (BlockTableRecord)tr.GetObject(layout.BlockTableRecordId,
                            OpenMode.ForRead, false);
                    // Exact, case-sensitive name match; every other layout is skipped.
                    if(btr.Name!="*Model_Space")
                        continue;
                    foreach(ObjectId id in btr){
                        iResult++;
                    }
                }
                tr.Commit();
            }
            return iResult;

        }

        /// <summary>
        /// Returns firstPoint followed by the distinct positions of all POINT entities in the given
        /// block definition, read through the caller's transaction, which must be active.
        /// </summary>
        public static Point3d[] getBlockReferenceNodePoints(
            BlockTableRecord btr,
            Transaction acTrans,
            Point3d firstPoint)
        {
            Point3d[] result= new Point3d[0];
            bool bSkipFirst=true;
                // firstPoint is always element 0 and also takes part in the duplicate test, so a
                // POINT at the same position is not added again.
                result=(Point3d[])Common.Methods.ResizeArray(result, result.Length+1);
                result[0]=firstPoint;
            // Entity order in the block record decides the order of the added points.
            foreach (ObjectId objId in btr) {
                Entity ent = (Entity)acTrans.GetObject(objId, OpenMode.ForRead);
                // Only entities whose DXF class name is "POINT" count; all other types are
                // ignored.
                switch (ent.GetRXClass().DxfName) {
                    case "POINT":
                        DBPoint objDBP = ent as DBPoint;
                        if (objDBP != null && objDBP!=null){
                            // Array.IndexOf uses Point3d equality, so only positions equal to an
                            // existing entry are skipped. Example: firstPoint (0,0,0) with points
                            // at (1,0,0), (0,0,0), (1,0,0) gives [(0,0,0), (1,0,0)].
                            if(
                                Array.IndexOf<Point3d>(result,
                                    objDBP.Position)==-1 
                            )
                            {
                                result=(Point3d[])Common.Methods.ResizeArray(result,
                                    result.Count<Point3d>() + 1);
                                result[result.Count<Point3d>() - 1] = objDBP.Position;
                            }
                        }

                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// Like getBlockReferenceNodePoints but returns vectors that point from each POINT entity
        /// back to the block origin, after firstVector.
        /// </summary>
        public static Vector3d[] getBlockReferenceNodeVectors(
            BlockTableRecord btr,
            Transaction acTrans,
            Vector3d firstVector)
        {
            Vector3d[] result= new Vector3d[0];
            bool bSkipFirst=true;
            result=(Vector3d[])Common.Methods.ResizeArray(result, result.Length+1);
            result[0]=firstVector;
            foreach (ObjectId objId in btr) {
                Entity ent = (Entity)acTrans.GetObject(objId, OpenMode.ForRead);
                switch (ent.GetRXClass().DxfName) {
                    case "POINT":
                        DBPoint objDBP = ent as DBPoint;
                        if (objDBP != null && objDBP!=null){
                            // The vector is the negated position: a point at (2,3,0) gives
                            // (-2,-3,0), the offset that moves that node onto the origin.
                            Vector3d nodeVector =
                                new Vector3d(-objDBP.Position.X,
                                    -objDBP.Position.Y,
                                    -objDBP.Position.Z);
                            // Duplicates are tested on the negated vectors, firstVector included.
                            if(
                                Array.IndexOf<Vector3d>(result,
                                    nodeVector)==-1 
                            )
                            {
                                result=(Vector3d[])Common.Methods.ResizeArray(result,
                                    result.Count<Vector3d>() + 1);
                                result[result.Count<Vector3d>() - 1] =
                                    nodeVector;
                            }
                        }

                        break;
                }
            }

            return result;
        }
        #region Methods5702
        /// <summary>
        /// Returns the id of the Layout whose block table record is named layoutBTRName, or
        /// ObjectId.Null when none matches. The match is on the block record name (such as
        /// "*Model_Space"), not on the layout name shown on the tab.
        /// </summary>
        public static ObjectId getLayout(Database db, string layoutBTRName)
        {
            Database DB;
            if (db == null)
                DB = Application.DocumentManager.MdiActiveDocument.Database;
            else
                DB = db;

            ObjectId retId = new ObjectId();
            using (Transaction tr = DB.TransactionManager.StartTransaction()) {
                DBDictionary layoutDict = (DBDictionary)
                    tr.GetObject(DB.LayoutDictionaryId, OpenMode.ForRead);
                foreach (DBDictionaryEntry entry in layoutDict) {
                    Layout layout = (Layout)tr.GetObject(entry.Value, OpenMode.ForRead);
                    if (layout != null)
                    {
                        BlockTableRecord btr =
                            (BlockTableRecord)tr.GetObject(
                            layout.BlockTableRecordId, OpenMode.ForRead);
                        if(btr != null)
                        {
                            // Case-sensitive comparison; the first match ends the search.
                            if(layoutBTRName == btr.Name)
                            {
                                retId = layout.Id;
                                break;
                            }
                        }
                    }
                }
                tr.Commit();
            }
            return retId;
        }

        /// <summary>
        /// Returns the layout names in dictionary order, or null when none were read.
        /// </summary>
        public static string[] getLayoutNames(
            Database db)
        {
            Database DB;
            if (db == null)
                DB = Application.DocumentManager.MdiActiveDocument.Database;
            else
                DB = db;

            string[] rvAr = new string[0];

            using (Transaction tr = DB.TransactionManager.StartTransaction()) {
                DBDictionary layoutDict = (DBDictionary)
                    tr.GetObject(DB.LayoutDictionaryId, OpenMode.ForRead);
                foreach (DBDictionaryEntry entry in layoutDict) {
                    Layout layout = (Layout)tr.GetObject(entry.Value, OpenMode.ForRead);
                    if (layout != null)
                    {
                        rvAr = (string[])Common.Methods.ResizeArray(rvAr, rvAr.Length + 1);
                        rvAr[rvAr.Length-1] = layout.LayoutName;
                    }
                }
                tr.Commit();
            }
            // Null rather than an empty array when nothing was collected.
            if(rvAr.Length>0)return rvAr;
            return null;
        }

        /// <summary>
        /// Looks up a record by name in the symbol table TableId, preferring a record that is not
        /// erased. Returns the non-erased match when one exists, ObjectId.Null when the name is not
        /// present at all, and otherwise the erased id the indexer returned.
        /// </summary>
        public static ObjectId getNonErasedTableRecordId
        (
            ObjectId TableId,
            string Name
        )
        {
            ObjectId result = ObjectId.Null;

            using (Transaction acTrans = TableId.Database.TransactionManager.StartTransaction())
            {
                SymbolTable table = (SymbolTable)acTrans.GetObject(TableId, OpenMode.ForRead);
                // Has is tested first because the indexer throws for an unknown name.
                if (table.Has(Name))
                {
                    result = table[Name];
                    // The early returns leave the using block without Commit, which disposes the
                    // transaction; only reads were made, so nothing is lost.
                    if(result.IsErased == false) return result;
                    // The indexer can hand back an erased record even when a live one with the
                    // same name exists, so every non-erased record is scanned.
                    foreach (ObjectId id in table)
                    {
                        if(id.IsErased == false){
                            SymbolTableRecord record = (SymbolTableRecord)acTrans.GetObject(id, OpenMode.ForRead);
                            // Case-insensitive comparison, matching how table names are looked up.
                            if (string.Compare(record.Name, Name, true) == 0)
                                return id;
                        }
                    }
                }
                acTrans.Commit();
            }
            
            // Reached when the name is absent (Null) or when only erased records carry it (the
            // erased id).
            return result;
        }
        #endregion 

        #region getTypeAttributePaths
        /// <summary>
        /// Collects the distinct text values of model space attributes tagged "TYPE" whose matching
        /// attribute definition has the prompt "TYPE Path". Returns an empty array when there are
        /// none.
        /// </summary>
        public static string[] getTypeAttributePaths()
        {
            string[] rvAr = new string[0];
            // Model space only, any block name, attributes not required at this stage; the result
            // may be null and is tested below.
            ObjectIdCollection acObjIdColl =
                getAllBlockReferences(null, true, false, null);
            Document doc=
                Application.DocumentManager.MdiActiveDocument;
            Database db= doc.Database;
            Transaction acTrans = db.TransactionManager.StartTransaction();
            using (acTrans)
            {
                if (acObjIdColl != null)
                {
                    foreach (ObjectId id in acObjIdColl)
                    {
                        BlockReference br = (BlockReference)acTrans.GetObject(id, OpenMode.ForRead);
                        if (br != null)
                        {
                            if(br.AttributeCollection.Count>0)
                            {
                                foreach (ObjectId attId in br.AttributeCollection)
                                {
                                    AttributeReference ar =
                                        acTrans.GetObject(attId, OpenMode.ForRead, false)
                                            as AttributeReference;
                                    if(ar != null)
                                    {
                                        // Tag and prompt comparisons are exact and case-sensitive.
                                        if(ar.Tag.ToString() == "TYPE")
                                        {
                                            string attrPrompt=
                                                GetAttributePrompt(ref ar,
                                                    db, acTrans);
                                            // The prompt is stored on the definition, not on the
                                            // reference, so it is looked up through
                                            // GetAttributePrompt.
                                            if(attrPrompt == "TYPE Path")
                                            {
                                                string siPath=
                                                    ar.TextString.ToString();
                                                // Keeps first-seen order and drops repeated paths.
                                                if(!rvAr.Contains<string>(siPath))
                                                {
                                                    rvAr =
                                                        (string[])Common.Methods.ResizeArray(
                                                            rvAr, rvAr.Length + 1);
                                                    rvAr[rvAr.Length - 1] = siPath;
                                                }

                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    
                }
                acTrans.Commit();
            }

            return rvAr;
        }

        /// <summary>
        /// Returns the prompt of the attribute definition that corresponds to Att, or an empty
        /// string when Att is null or no definition matches. Definitions are matched by tag and by
        /// position among attributes sharing that tag, so repeated tags are paired in order.
        /// </summary>
        public static string GetAttributePrompt
        (
            ref AttributeReference Att,
            Database DB,
            Transaction Trans
        )
        {
            if (Att != null) {
                BlockReference myBlock = (BlockReference)Trans.GetObject(
                    Att.OwnerId, OpenMode.ForRead);

                // Determine index of the attribute in the BlockReference
                int idx = 0;
                // Counts the attributes with the same tag that come before Att. Example: tags A,
                // B, A with Att as the second A gives idx 1.
                foreach (ObjectId arId in myBlock.AttributeCollection) {
                    AttributeReference thisAtt = (AttributeReference)arId.GetObject(
                        OpenMode.ForRead);
                    if (thisAtt.Tag == Att.Tag) {
                        if (arId == Att.ObjectId)
                            break;
                        idx++;
                    }

                } // for each att

                // Get the AttributeDefinition that corresponds to the AttributeReference

                BlockTable bt = (BlockTable)Trans.GetObject(DB.BlockTableId, OpenMode.ForRead);
                // The definition is found by the reference's Name in the block table of DB.
                BlockTableRecord btr = (BlockTableRecord)Trans.GetObject(
                    bt[myBlock.Name], OpenMode.ForRead);

                // Walks the definition's entities, counting attribute definitions with the same
                // tag until the idx-th one; with definitions A, B, A and idx 1 the second A's
                // prompt is returned.
                int idx2 = 0;
                foreach (ObjectId id in btr) {
                    if (id.ObjectClass.Name == "AcDbAttributeDefinition") {
                        AttributeDefinition ad = (AttributeDefinition)id.GetObject(
                            OpenMode.ForRead);
                        if (ad.Tag == Att.Tag) {
                            if (idx2 == idx) {
                                return ad.Prompt;
                            }
                            idx2++;
                        }
                    }
                }
            }
            // Also returned when the block holds fewer same-tag definitions than the reference has
            // attributes.
            return "";
        }
        #endregion

        /// <summary>
        /// Ensures a block definition named blockName exists in the database and returns its id. An
        /// existing non-erased definition is returned as is; otherwise it first inserts the whole
        /// drawing filePath + blockName + ".dwg" as the block, and if that gives nothing, copies
        /// the block named blockName out of the drawing at filePath itself. Returns ObjectId.Null
        /// when no source supplies it.
        /// </summary>
        public static ObjectId insertBlockTable(
            Database db,
            string filePath,
            string blockName){
            Database DB;
            if (db == null)
                DB = Application.DocumentManager.MdiActiveDocument.Database;
            else
                DB = db;

            ObjectId result=ObjectId.Null;
            using(Transaction tr = DB.TransactionManager.StartTransaction()){
                BlockTable bt = tr.GetObject(DB.BlockTableId,
                        OpenMode.ForRead) as BlockTable;
                // The erased-aware lookup keeps an erased record from counting as present.
                result = getNonErasedTableRecordId(bt.Id, blockName);
                if(result.IsNull)
                {
                    // Plain concatenation, so filePath must end with a directory separator:
                    // "blocks\" and "door" give "blocks\door.dwg".
                    System.IO.FileInfo fi=new System.IO.FileInfo(
                        String.Format("{0}{1}.dwg",
                            filePath, blockName));
                    if(fi.Exists)
                    {
                        // The block table is opened for write before Insert adds a record to it.
                        bt.UpgradeOpen();
                        using(Database tempDB=new Database(false, true)){
                            tempDB.ReadDwgFile(fi.FullName,
                                FileOpenMode.OpenForReadAndAllShare, false, null);
                            try
                            {
                                // Database.Insert creates a block definition named blockName from
                                // the whole side database's model space.
                                DB.Insert(blockName, tempDB, false);
                            }
                            catch(System.Exception ex){
                                Application.ShowAlertDialog(ex.Message +
                                    System.Environment.NewLine +
                                    (ex.InnerException != null ? ex.InnerException.Message : ""));
                                // On failure the error and any inner error are shown to the user
                                // and Null is returned at once.
                                return ObjectId.Null;
                            }
                            tempDB.Dispose();
                        }
                        result = getNonErasedTableRecordId(bt.Id, blockName);
                    }
                    // Second source: filePath is treated as a drawing that contains a definition
                    // named blockName.
                    if(result.IsNull)
                    {
                        fi=new System.IO.FileInfo(filePath);
                        if(fi.Exists){
                            using(Database tempDB=new Database(false, true)){
                                tempDB.ReadDwgFile(filePath, 
                                    FileOpenMode.OpenForReadAndAllShare, true, "");

                                using (Transaction tempTr =
                                       tempDB.TransactionManager.StartTransaction()){
                                    BlockTable tempBt =
                                        tempDB.BlockTableId.GetObject(OpenMode.ForRead)
                                        as BlockTable;
                                    // Null is returned when the source drawing lacks the
                                    // definition.
                                    if(!tempBt.Has(blockName))
                                        return ObjectId.Null;
                                    BlockTableRecord tempBtr =
                                        tempTr.GetObject(tempBt[blockName],
                                            OpenMode.ForRead)
                                        as BlockTableRecord;
                                    IdMapping idMapping = new IdMapping();
                                    ObjectIdCollection ids = new ObjectIdCollection();
                                    ids.Add(tempBtr.ObjectId);
                                    // WblockCloneObjects copies the definition and what it depends
                                    // on into this database's block table; Replace overwrites
                                    // records with the same names there.
                                    DB.WblockCloneObjects(
                                        ids, 
                                        bt.ObjectId,
                                        idMapping,
                                        DuplicateRecordCloning.Replace,
                                        false);
                                    IdPair pair=idMapping[tempBtr.ObjectId];
                                    BlockTableRecord tempBtr2 =
                                        pair.Value.GetObject(OpenMode.ForRead) as BlockTableRecord;
                                    tempTr.Commit();
                                }
                                tempDB.Dispose();
                            }

                        }
                        // The definition is looked up again by name so the result reflects what
                        // the clone created.
                        result = getNonErasedTableRecordId(bt.Id, blockName);
                    }

                }
                tr.Commit();
            }
            return result;
        }

        #region insertBlock
        /// <summary>
        /// Inserts a reference to the existing definition blockName into the layout named
        /// layoutName (case-insensitive), at insPt with rotation rot in radians, and adds one
        /// attribute reference per attribute definition. Returns the new reference's id, or
        /// ObjectId.Null when the layout or the definition is not found; definitions are not loaded
        /// here, which insertBlockTable does.
        /// </summary>
        public static ObjectId insertBlock(
            Database db,
            string layoutName,
            string blockName,
            Point3d insPt,
            double rot){
            Database DB;
            if (db == null)
                DB = Application.DocumentManager.MdiActiveDocument.Database;
            else
                DB = db;

            ObjectId result=ObjectId.Null;
            using(Transaction tr = DB.TransactionManager.StartTransaction()){
                BlockTable bt = (BlockTable)
                    tr.GetObject(DB.BlockTableId, OpenMode.ForRead);
                DBDictionary layoutDict = tr.GetObject(DB.LayoutDictionaryId, OpenMode.ForRead)
                    as DBDictionary;
                foreach(DBDictionaryEntry entry in layoutDict){
                    System.Collections.DictionaryEntry de=
                        (System.Collections.DictionaryEntry)entry;
                    // Compares the dictionary key, the layout name, ignoring case.
                    if(string.Compare((string)de.Key, layoutName, true).Equals(0))
                    {
                        Layout lo = (Layout)tr.GetObject(
                            (ObjectId)de.Value,
                            OpenMode.ForWrite);

                        BlockTableRecord btr=(BlockTableRecord)
                            tr.GetObject(
                                    lo.BlockTableRecordId,
                                    OpenMode.ForRead);
                        // The definition is resolved with the erased-aware lookup so a live record
                        // is used.
                        ObjectId bReferenceId = 
                            getNonErasedTableRecordId(
                                bt.Id,
                                blockName);
                        // Without a definition nothing is created and the result stays Null.
                        if(bReferenceId != ObjectId.Null){
                            btr.UpgradeOpen();
                            // Rotation is set before any attribute is built, because
                            // BlockTransform below is derived from the reference's position and
                            // rotation.
                            BlockReference br = new BlockReference(insPt,
                                bReferenceId);
                            br.Rotation = rot;
                            
                            result=btr.AppendEntity(br);
                            tr.AddNewlyCreatedDBObject(br, true);
                            
                            BlockTableRecord blockTableRecord3 = 
                                tr.GetObject(bReferenceId,
                                    OpenMode.ForWrite) as BlockTableRecord;
                            ObjectContextManager objectContextManager = DB.ObjectContextManager;
                            // The annotation scale collection supplies the current scale context
                            // for annotative definitions.
                            ObjectContextCollection objectContextCollection = objectContextManager.GetContextCollection("ACDB_ANNOTATIONSCALES");

                            // References to annotative definitions receive the current annotation
                            // scale so they display at that scale.
                            if (blockTableRecord3.Annotative == AnnotativeStates.True)
                            {
                                DBObject dbObject = tr.GetObject(result, OpenMode.ForRead);
                                if (dbObject != null)
                                {
                                    Autodesk.AutoCAD.Internal.ObjectContexts.AddContext(dbObject, objectContextCollection.CurrentContext);
                                }
                            } 



                            // check if block has attributes
                            // and add them to the reference
                            if(blockTableRecord3.HasAttributeDefinitions)
                            {
                                // Every AttributeDefinition in the definition gets a matching
                                // reference; other entities fail the cast and are skipped.
                                foreach(ObjectId o in blockTableRecord3){
                                    AttributeDefinition attDef = tr.GetObject(o, OpenMode.ForRead)
                                        as AttributeDefinition;
                                    
                                    if(attDef!=null)
                                    {
                                        AttributeReference attRef = new AttributeReference();
                                        // Applying the block transform places the attribute
                                        // relative to the insertion point and rotation instead of
                                        // the definition's origin.
                                        attRef.SetAttributeFromBlock(attDef, br.BlockTransform);
                                        ObjectId attRefId=
                                            br.AttributeCollection.AppendAttribute(attRef);
                                        tr.AddNewlyCreatedDBObject(attRef, true);
                                        if (blockTableRecord3.Annotative == AnnotativeStates.True)
                                        {
                                            DBObject dbObject2 = tr.GetObject(attRefId, OpenMode.ForRead);
                                            if (dbObject2 != null) Autodesk.AutoCAD.Internal.ObjectContexts.AddContext(dbObject2, objectContextCollection.CurrentContext);
                                        }

                                    }
                                }
                            }     



                            // The reference's id, the same id AppendEntity returned.
                            result = br.ObjectId;
                        }
                    }
                }
                tr.Commit();
            }
            return result;
        }
        #endregion

        #region renameBlockTableRecord
        /// <summary>
        /// If no new block name is provided, it creates one and renames
        /// the existing block to the new block name.  When there are
        /// instances of the old block in the drawing, they will use the
        /// new block thus enabling the updating of a block in the drawing.
        /// </summary>
        /// <param name="blockName">The name of the block to rename.</param>
        /// <param name="newBlockName">The new name of the block</param>
        /// <param name="db">The database object in which we are working.</param>
        public static void renameBlockTableRecord(
            string blockName,
            string newBlockName,
            Database db
        ){
            // Nothing happens when blockName is not a record in the database.
            if(getBlockTableRecordId(blockName, db) != ObjectId.Null)
            {
                string newName=null;
                // newBlockName is used when valid.str accepts it; otherwise a free name is
                // generated.
                if(valid.str(newBlockName))
                    newName=newBlockName;
                else {
                    // Tries "<blockName>-ToBeDeleted0", then 1, 2 and so on until a name not in
                    // the table is found: for "door" with "door-ToBeDeleted0" taken, the name
                    // becomes "door-ToBeDeleted1".
                    int i=0;
                    do {
                        newName=string.Format("{0}-ToBeDeleted{1}",
                            blockName,
                            i.ToString());
                        i++;
                    }
                    while(getBlockTableRecordId(newName, db) != ObjectId.Null);

                }

                Database DB;
                if (db == null)
                    DB = Application.DocumentManager.MdiActiveDocument.Database;
                else
                    DB = db;
            
                ObjectId id=new ObjectId();
                // Any exception, including a failed lookup or a rename to a name already in use,
                // lands in the catch and aborts, leaving the name unchanged.
                using(Transaction tr=DB.TransactionManager.StartTransaction()){
                    try{
                        BlockTable bt=(BlockTable)tr.GetObject(DB.BlockTableId,
                            OpenMode.ForRead);
                        BlockTableRecord btr=(BlockTableRecord)
                            tr.GetObject(bt[blockName], OpenMode.ForWrite);
                        if(btr != null)
                        btr.Name = newName;
                        // References store the record's id, not its name, so existing references
                        // stay attached to the renamed record.
                        tr.Commit();
                    }
                    catch{
                        tr.Abort();
                    }
                }

            }
        }
        #endregion

        #region setTypeAttributePaths
        /// <summary>
        /// Rewrites the directory part of model space "TYPE" attributes whose definition prompt is
        /// "TYPE Path". Each row of oldNewPaths holds a complete old attribute value in column 0
        /// and the replacement directory in column 1.
        /// </summary>
        public static void setTypeAttributePaths(string[,] oldNewPaths)
        {
            Document doc=Application.DocumentManager.MdiActiveDocument;
            Database db= doc.Database;
            string[] ftr=new string[1];
            ObjectId[] attsFound=new ObjectId[1];
            ObjectIdCollection acObjIdColl=getAllBlockReferences(
                db, true,false,null);

            // GetUpperBound(0) + 1 is the row count, so both arrays hold one entry per row.
            string[] oldPaths=new string[oldNewPaths.GetUpperBound(0)+1];
            string[] newPaths=new string[oldNewPaths.GetUpperBound(0)+1];
            for(int i=0; i<oldNewPaths.GetUpperBound(0)+1; i++)
            {
                oldPaths[i] = oldNewPaths[i, 0];
                newPaths[i] = oldNewPaths[i, 1];
            }
            Transaction acTrans = db.TransactionManager.StartTransaction();
            using (acTrans) {
                // Proceeds only when references were found and the first has a database.
                if (acObjIdColl != null && acObjIdColl.Count > 0 &&
                    acObjIdColl[0].Database != null) {
                    foreach (ObjectId id in acObjIdColl) {
                        BlockReference br = acTrans.GetObject(id, OpenMode.ForRead)
                            as BlockReference;
                        if (br != null)
                        {

                            if(br.AttributeCollection.Count>0)
                            {
                                foreach (ObjectId attId in br.AttributeCollection)
                                {
                                    AttributeReference ar =
                                        acTrans.GetObject(attId, OpenMode.ForRead, false)
                                            as AttributeReference;
                                    if(ar != null)
                                    {
                                        if(ar.Tag == "TYPE")
                                        {
                                            string attrPrompt=
                                                GetAttributePrompt(ref ar,
                                                    db, acTrans);
                                            if(attrPrompt == "TYPE Path")
                                            {
                                                // Only values that exactly equal one of the old
                                                // paths and end in ".TYP" or ".SIF" (any case) are
                                                // changed.
                                                if(ar.TextString.Length>0 &&
                                                    oldPaths.Contains<string>(ar.TextString) &&
                                                    (ar.TextString.Substring(ar.TextString.Length-4).ToUpper() == ".TYP" ||
                                                    ar.TextString.Substring(ar.TextString.Length-4).ToUpper() == ".SIF")
                                                )
                                                {
                                                    ar.UpgradeOpen();
                                                    // When the same old path appears in several rows,
                                                    // the first row's new directory wins.
                                                    int idx=
                                                        Array.IndexOf(oldPaths, ar.TextString.ToString());
                                                    string newPath=newPaths[idx];
                                                    string oldPath=ar.TextString.ToString();
                                                    // The directory is everything before the last
                                                    // backslash.
                                                    int lastIndex=oldPath.LastIndexOf("\\");
                                                    string left=oldPath.Substring(0, lastIndex);
                                                    // The directory text is replaced by newPath:
                                                    // "a\b\x.typ" with new directory "c\d" gives left
                                                    // "a\b" and the result "c\d\x.typ". Replace swaps
                                                    // every occurrence of left in the value.
                                                    string right=oldPath.Replace(left,newPath);
                                                    ar.TextString = right;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    } // for each itemFound BlockReference
                } // if acObjColl != null
                acTrans.Commit();
            } //using
        }
        #endregion
    } // class
} // namespace
