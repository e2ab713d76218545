/*
 * Hides or shows AutoCAD entities given by object id in the active document. Each method runs one
 * transaction over the whole array and opens every object for read. It switches an object to write
 * mode only when its Visible flag must change. It commits once, after the loop.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.ApplicationServices;

namespace nordeTix
{
    public class Visibility
    {
        public static bool turnOffVisiblity(ObjectId[] ids)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = doc.Database;
            using (Transaction acTrans = doc.TransactionManager.StartTransaction())
            {
                for (int i = 0; i < ids.Length; i++)
                {
                    // The `as` cast gives null for objects that are not entities, so those ids are
                    // skipped rather than failing the loop.
                    Entity ent = acTrans.GetObject(ids[i], OpenMode.ForRead) as Entity;
                    if (ent != null)
                    {
                        if (ent.Visible == true)
                        {
                            // The object was opened for read, so it must be upgraded before
                            // Visible can be written. Objects already hidden are never opened for
                            // write.
                            ent.UpgradeOpen();
                            ent.Visible = false;
                        }
                    }
                }
                acTrans.Commit();
            }

            // Reaching this line always yields true. An exception inside the loop leaves the
            // transaction undisposed-uncommitted, so disposing it rolls back every change.
            return true;
        }

        public static bool turnOnVisiblity(ObjectId[] ids)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = doc.Database;
            using (Transaction acTrans = doc.TransactionManager.StartTransaction())
            {
                for (int i = 0; i < ids.Length; i++)
                {
                    Entity ent = acTrans.GetObject(ids[i], OpenMode.ForRead) as Entity;
                    if (ent != null)
                    {
                        if (ent.Visible == false)
                        {
                            // The mirror of the hide path: only objects currently hidden are
                            // upgraded and changed.
                            ent.UpgradeOpen();
                            ent.Visible = true;
                        }
                    }
                }
                acTrans.Commit();
            }

            return true;
        }
    }
}
