using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;

namespace blockTools {
    public class Symbols {
        /// <summary>
        /// Draws a detail cut: the cut line between two picked points, a detailCutArrow at each end
        /// pointing to the side picked, and a callout (number and drawing) beyond the first end.
        /// The three blocks are made first when the drawing lacks them.
        /// </summary>
        public static void makeDetailCut() {
            Document acDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor acDocEd = acDoc.Editor;
            Database acCurDb = acDoc.Database;
            double radius = 0.1875;

            PromptPointResult ppr1 = acDocEd.GetPoint("\nFirst point of the cut line: ");
            if (ppr1.Status != PromptStatus.OK) return;
            PromptPointOptions ppo2 = new PromptPointOptions("\nSecond point of the cut line: ");
            ppo2.UseBasePoint = true;
            ppo2.BasePoint = ppr1.Value;
            PromptPointResult ppr2 = acDocEd.GetPoint(ppo2);
            if (ppr2.Status != PromptStatus.OK || ppr2.Value.IsEqualTo(ppr1.Value)) return;
            PromptPointResult ppr3 = acDocEd.GetPoint("\nSide to look toward: ");
            if (ppr3.Status != PromptStatus.OK) return;
            PromptResult prNumber = acDocEd.GetString("\nEnter number: ");
            if (prNumber.Status != PromptStatus.OK) return;
            PromptResult prDrawing = acDocEd.GetString("\nEnter drawing number: ");
            if (prDrawing.Status != PromptStatus.OK) return;

            makeSymbols.makeCallout("callout", radius);
            makeSymbols.makeDetailCutArrow("detailCutArrow");

            Point3d p1 = ppr1.Value;
            Point3d p2 = ppr2.Value;
            Vector3d along = (p2 - p1).GetNormal();
            Vector3d look = along.GetPerpendicularVector();
            if ((ppr3.Value - p1).DotProduct(look) < 0) look = -look;
            double lookAngle = Vector3d.XAxis.GetAngleTo(look, Vector3d.ZAxis);

            using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction()) {
                BlockTableRecord space = (BlockTableRecord)acTrans.GetObject(acCurDb.CurrentSpaceId, OpenMode.ForWrite);
                Line cut = new Line(p1, p2);
                cut.SetDatabaseDefaults();
                space.AppendEntity(cut);
                acTrans.AddNewlyCreatedDBObject(cut, true);
                acTrans.Commit();
            }

            string layoutName = (string)Autodesk.AutoCAD.ApplicationServices.Core.Application.GetSystemVariable("CTAB");
            Methods.insertBlock(acCurDb, layoutName, "detailCutArrow", p1, lookAngle);
            Methods.insertBlock(acCurDb, layoutName, "detailCutArrow", p2, lookAngle);
            ObjectId calloutId = Methods.insertBlock(acCurDb, layoutName, "callout", p1 - along * radius, 0);
            if (calloutId.IsNull) return;

            using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction()) {
                BlockReference br = (BlockReference)acTrans.GetObject(calloutId, OpenMode.ForRead);
                foreach (ObjectId attId in br.AttributeCollection) {
                    AttributeReference ar = (AttributeReference)acTrans.GetObject(attId, OpenMode.ForWrite);
                    if (ar.Tag.ToUpper() == "NUMBER") ar.TextString = prNumber.StringResult;
                    else if (ar.Tag.ToUpper() == "DRAWING") ar.TextString = prDrawing.StringResult;
                }
                acTrans.Commit();
            }
        }
    }
}
