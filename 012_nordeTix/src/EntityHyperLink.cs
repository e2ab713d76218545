/*
 * Registers an AutoCAD command that asks the user to pick an entity and attaches one fixed
 * hyperlink to it. The change is made inside a transaction, and any exception's message is written
 * to the command line.
 */
using System;

using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.GraphicsInterface;
using Autodesk.AutoCAD.Colors;

namespace nordeTix {
    public class EntityHyperLink {
        [CommandMethod("createHLink")]
        public static void CmdCreateHyperLink() {
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
            Database db = Application.DocumentManager.MdiActiveDocument.Database;
            //prompt user to select an entity
            PromptEntityResult entSelectionResult = ed.GetEntity("Please Select an Entity: ");
            ObjectId entityId = entSelectionResult.ObjectId;

            try {
                using (Transaction tr = db.TransactionManager.StartTransaction()) {
                    //open the selected entity for write
                    Entity ent = tr.GetObject(entityId, OpenMode.ForWrite) as Entity;

                    //Create a hyperlink insert it to HyperLinkColletion
                    HyperLinkCollection _hLinkCollection = ent.Hyperlinks;
                    HyperLink _newhLink = new HyperLink();
                    _newhLink.Description = "ADN DevBlog";
                    _newhLink.Name = "ADN DevBlog";
                    _newhLink.SubLocation = "http://adndevblog.typepad.com/autocad/";
                    // The hyperlink is added to the collection of an entity opened for write, so
                    // it is saved only when the transaction commits.
                    _hLinkCollection.Add(_newhLink);
                    // Without Commit, disposing the transaction at the end of the using block
                    // aborts it and the hyperlink is discarded.
                    tr.Commit();
                }
            } catch (System.Exception ex) {
                // Only the message is reported, and the uncommitted transaction has already been
                // rolled back by its using block.
                ed.WriteMessage(ex.Message);
            }
        }
    }
}
