/*
 * The entityType command: asks for an entity and shows its type (the .NET class and the DXF
 * name).
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;

namespace nordeTix
{
    public class EntityType
    {
        public static void showEntityTypeMethod()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            PromptEntityResult per = ed.GetEntity("\nSelect an entity: ");
            if (per.Status != PromptStatus.OK) return;

            using (Transaction tr = doc.TransactionManager.StartTransaction())
            {
                Entity ent = (Entity)tr.GetObject(per.ObjectId, OpenMode.ForRead);
                string msg = string.Format("Entity type: {0} ({1})", ent.GetType().Name, per.ObjectId.ObjectClass.DxfName);
                Methods.pln("\n" + msg);
                Application.ShowAlertDialog(msg);
                tr.Commit();
            }
        }
    }
}
