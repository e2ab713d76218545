/*
 * Prompts the user for block references and returns their ObjectIds, mostly limited to project
 * symbols as judged by Methods.isThisAProjectSymbol. The variants differ in how the set is chosen:
 * a window pick with an All keyword, a scan of the whole drawing, a plain pick of inserts with
 * attributes, a pick that expands non-symbols into the entities of their block definition, and a
 * single pick repeated until a symbol is chosen. No state is kept between calls.
 */
using acet = Autodesk.AutoCAD.EditorInput;
using adb = Autodesk.AutoCAD.DatabaseServices;

namespace psAcCommon
{
    public class Selection
    {
        /// <summary>
        /// Keyword offered in the selection prompt; typing it selects every project symbol in the
        /// drawing.
        /// </summary>
        public const string sAll = "All";
        /// <summary>
        /// Limits picks to INSERT entities whose attributes-follow flag (DXF 66) is 1, meaning
        /// blocks that carry attributes, and then keeps only bravitec. Typing All replaces
        /// the result with every project symbol through ssGetAllPsInserts. Any objects picked when
        /// the prompt ends with OK are added to that same collection, so an id can appear twice.
        /// </summary>
        public static adb.ObjectIdCollection ssGetPsInsertsOrAll(string prompt)
        {
            acet.Editor acDocEd = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
            adb.ObjectIdCollection retCollection = new adb.ObjectIdCollection();

            adb.TypedValue[] filList = new adb.TypedValue[] { new adb.TypedValue((int)adb.DxfCode.Start, "INSERT"),new adb.TypedValue((int)adb.DxfCode.HasSubentities,1)};
            acet.SelectionFilter filter = new acet.SelectionFilter(filList);
            acet.PromptSelectionOptions selOpts = new acet.PromptSelectionOptions();
            selOpts.AllowDuplicates = true;
            selOpts.MessageForAdding = prompt;
            selOpts.Keywords.Add(sAll);
            // The keyword display string is built once and appended to both the add prompt and the
            // remove prompt.
            string keywords = selOpts.Keywords.GetDisplayString(true);
            selOpts.MessageForAdding = "\nAdd objects to selection or " + keywords;
            selOpts.MessageForRemoval = "\nRemove objects from selection or " + keywords;
            selOpts.KeywordInput += (sender,e) => 
            {
                retCollection = ssGetAllPsInserts();
                return;
            };
            acet.PromptSelectionResult selRes = acDocEd.GetSelection(selOpts,filter);
            // When the status is not OK, the result is whatever the keyword handler set, or an
            // empty collection.
            if (selRes.Status == acet.PromptStatus.OK)
            {
                foreach (adb.ObjectId id in selRes.Value.GetObjectIds())
                {
                    if (Methods.isThisAProjectSymbol(id))
                    {
                        retCollection.Add(id);
                    }
                }
            }
            return retCollection;
        }
        /// <summary>
        /// Selects every INSERT in the drawing through the helper and keeps the bravitec,
        /// without prompting.
        /// </summary>
        public static adb.ObjectIdCollection ssGetAllPsInserts()
        {
            adb.ObjectIdCollection list = selectionSetTools.Methods.selectAllWithFilter("INSERT");
            adb.ObjectIdCollection retCollection = new adb.ObjectIdCollection();
            foreach(adb.ObjectId id in list)
            {
                if (Methods.isThisAProjectSymbol(id)) { retCollection.Add(id); }
            }
            return retCollection;
        }
        /// <summary>
        /// Returns every id from the prompt for inserts with attributes without checking whether
        /// each is a project symbol. A prompt that is not OK gives an empty collection.
        /// </summary>
        public static adb.ObjectIdCollection ssGetPsInserts(string prompt)
        {
            adb.ObjectIdCollection returnIdCol = new adb.ObjectIdCollection();
            acet.PromptSelectionResult selRes = selectionSetTools.Methods.ssGetInsertsWithAttributes(prompt);
            if (selRes.Status == acet.PromptStatus.OK)
            {
                foreach(adb.ObjectId objId in selRes.Value.GetObjectIds())
                { returnIdCol.Add(objId); }
            }
            return returnIdCol;
        }
        /// <summary>
        /// Bravitec are returned as picked. For every other picked block reference, the ids
        /// of the entities inside its block definition are appended after all the symbols, in place
        /// of the reference itself. These ids belong to the definition, so every insert of that
        /// block shares them.
        /// </summary>
        public static adb.ObjectIdCollection ssGetPsInserts2(string prompt)
        {
            adb.Database acDB = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
            acet.PromptSelectionResult selRes = selectionSetTools.Methods.ssGetInsertsWithAttributes(prompt);
            adb.ObjectIdCollection returnCollection = new adb.ObjectIdCollection();
            adb.ObjectIdCollection nonValidSymbolCollection = new adb.ObjectIdCollection();
            using (adb.Transaction trans = acDB.TransactionManager.StartTransaction())
            {
                if (selRes.Status == acet.PromptStatus.OK)
                {
                    foreach (adb.ObjectId id in selRes.Value.GetObjectIds())
                    {
                        if (Methods.isThisAProjectSymbol(id))
                        {
                            returnCollection.Add(id);
                        }
                        if (!Methods.isThisAProjectSymbol(id))
                        {
                            nonValidSymbolCollection.Add(id);
                        }
                    }
                    foreach (adb.ObjectId id in nonValidSymbolCollection)
                    {
                        adb.BlockReference br = (adb.BlockReference)trans.GetObject(id, adb.OpenMode.ForRead);
                        foreach (adb.ObjectId subId in (adb.BlockTableRecord)trans.GetObject(br.BlockTableRecord, adb.OpenMode.ForRead))
                        {
                            returnCollection.Add(subId);
                        }
                    }
                    trans.Commit();
                    trans.Dispose();
                }
            }
            return returnCollection;
        }
        /// <summary>
        /// Asks for one entity, accepting only an exact BlockReference (subclasses are rejected).
        /// It returns the ids of the entities inside that reference's block definition, not the
        /// picked reference.
        /// </summary>
        public static adb.ObjectIdCollection ssGetPsInserts1(string prompt)
        {
            adb.ObjectIdCollection returnIdCol = new adb.ObjectIdCollection();
            adb.Database acDB = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
            acet.Editor acDocEd = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
            acet.PromptEntityOptions promptInsert = new acet.PromptEntityOptions(prompt);
            promptInsert.SetRejectMessage("\nMust be block reference...");
            promptInsert.AddAllowedClass(typeof(adb.BlockReference), true);
            acet.PromptEntityResult res = acDocEd.GetEntity(promptInsert);
            if (res.Status != acet.PromptStatus.OK) { return returnIdCol; }
            adb.Transaction trans = acDB.TransactionManager.StartTransaction();
            using (trans)
            {
                adb.BlockReference br = (adb.BlockReference)trans.GetObject(res.ObjectId, adb.OpenMode.ForRead);
                foreach (adb.ObjectId id in (adb.BlockTableRecord)trans.GetObject(br.BlockTableRecord, adb.OpenMode.ForRead))
                {
                    returnIdCol.Add(id);
                }
                trans.Commit();
            }
            return returnIdCol;
        }
        /// <summary>
        /// Repeats the single-insert prompt until the picked object is a project symbol, then
        /// returns that selection set. A null set or a null id array ends the loop and returns
        /// null.
        /// </summary>
        public static acet.SelectionSet ssGetSinglePsInsert(string prompt)
        {
            acet.SelectionSet ss = null;
            do
            {
                ss = selectionSetTools.Methods.ssGetSingleInsert(prompt);
                if (ss == null) { return null; }
                adb.ObjectId[] objIds = ss.GetObjectIds();
                if (objIds == null) { return null; }

            } while (Methods.isThisAProjectSymbol(ss.GetObjectIds()[0]) == false);
            // ^^ this sends it back through unless it's a project symbol...
            return ss;
        }
    }
}
