/*
 * AutoCAD commands and helpers that change a view so it frames drawing geometry. The
 * ModelZoomExtents command hands off to Methods.ModelZoomExtents, which writes the on-screen tiled
 * viewports into the database, reshapes the active viewport record with SetViewportToExtents, then
 * pushes the record back to the display. PaperZoomExtents runs the same fitting arithmetic on a
 * layout viewport that the user picks. ZoomToObject centres the editor's current view on one
 * entity's extents, scaled by a factor.
 */
using System;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace zoomTools
{
    public class Commands
    {
        /// <summary>
        /// Registers the command; the instance method only forwards to the static implementation.
        /// </summary>
        [CommandMethod("ModelZoomExtents")]
        public void ModelZoomExtents()
        {
           zoomTools.Methods.ModelZoomExtents();
        }
    }
    
    public class Methods
    {
       public static void ZoomToObject(ObjectId idToSelect, Document DocumentToZoom, double scaleFactor)
        {
            using (Transaction trans = idToSelect.Database.TransactionManager.StartTransaction())
            {
                // The explicit cast throws if the id does not refer to an Entity; read access is
                // enough because only its extents are used.
                Entity ent = (Entity)idToSelect.GetObject(OpenMode.ForRead);
                int activeView = Convert.ToInt16(
                Autodesk.AutoCAD.ApplicationServices.Core.Application.GetSystemVariable("CVPORT"));

                using (Autodesk.AutoCAD.GraphicsSystem.Manager gm = DocumentToZoom.GraphicsManager)
                {
                    // The view takes the object's extents, enlarged by scaleFactor, about their centre.
                    Extents3d ext = ent.GeometricExtents;
                    ViewTableRecord view = DocumentToZoom.Editor.GetCurrentView();
                    // Example: extents (0,0)-(10,4) with scaleFactor 1.2 give centre (5,2), height
                    // 4.8 and width 12.
                    view.CenterPoint = new Point2d((ext.MinPoint.X + ext.MaxPoint.X) * 0.5, (ext.MinPoint.Y + ext.MaxPoint.Y) * 0.5);
                    view.Height = (ext.MaxPoint.Y - ext.MinPoint.Y) * scaleFactor;
                    view.Width = (ext.MaxPoint.X - ext.MinPoint.X) * scaleFactor;
                    DocumentToZoom.Editor.SetCurrentView(view);
                }
                // Commit ends the transaction that holds the entity open for read.
                trans.Commit();
            }
        }

        public static void SetViewportToExtents(Database db, ViewportTableRecord viewportTableRec)
        {
            // Recomputes Extmin/Extmax so the extents read below match the current geometry.
            db.UpdateExt(true);

            // Calculate PSPACE factors
            double rf = viewportTableRec.Width / viewportTableRec.Height;

            // Transform database extents into view
            Matrix3d vm = Matrix3d.PlaneToWorld(viewportTableRec.ViewDirection);

            // The matrix is built as view-to-world: plane of the view direction, moved to the
            // target, turned by the twist. It is then inverted, so it maps world points into view
            // coordinates whose X and Y run across the screen.
            vm = Matrix3d.Displacement(viewportTableRec.Target - Point3d.Origin) * vm;
            vm = Matrix3d.Rotation(-viewportTableRec.ViewTwist, viewportTableRec.ViewDirection, viewportTableRec.Target) * vm;
            vm = vm.Inverse();

            // Get the extents in view co-ordinates and work out width/height
            Extents3d ext = new Extents3d(db.Extmin, db.Extmax);
            // After this transform, the width and height below are measured along the view's own
            // axes, not world X and Y.
            ext.TransformBy(vm);
            double dbWidth = ext.MaxPoint.X - ext.MinPoint.X;
            double dbHeight = ext.MaxPoint.Y - ext.MinPoint.Y;

            // Calculate view center
            Point2d viewCenter = new Point2d(
                (ext.MaxPoint.X + ext.MinPoint.X) * 0.5,
                (ext.MaxPoint.Y + ext.MinPoint.Y) * 0.5);

            // modify view dimensions to fill database extents

            if (dbWidth > dbHeight * rf) dbHeight = dbWidth / rf;

            // Now we need to update the view characteristics
            viewportTableRec.Height = dbHeight;
            // Width follows from height so the viewport's aspect ratio is kept. Example: for a
            // 200x100 viewport (rf 2) and extents 300 wide by 100 tall, 300 > 200, so height
            // becomes 150 and width 300. For extents 100 by 100, height stays 100 and width
            // becomes 200.
            viewportTableRec.Width = dbHeight * rf;
            viewportTableRec.CenterPoint = viewCenter;
        }

        public static void ModelZoomExtents()
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database; 
            Editor ed = doc.Editor;
            using(Transaction tr = db.TransactionManager.StartTransaction())
            {
                // The viewport's on-screen state must be in the database before its record is
                // read. The later UpdateTiledViewportsFromDatabase call is what makes the changed
                // record appear on screen.
                ed.UpdateTiledViewportsInDatabase();
                // The record is opened for write because SetViewportToExtents assigns its Height,
                // Width and CenterPoint.
                ViewportTableRecord vtr = tr.GetObject(ed.ActiveViewportId, OpenMode.ForWrite) as ViewportTableRecord;
                SetViewportToExtents(db, vtr);
                ed.UpdateTiledViewportsFromDatabase();
                tr.Commit();
            }
        }

        [CommandMethod("PaperZoomExtents")]
        public static void PaperZoomExtents()
        {
            // Make scope-focused references to database and editor
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            // prompt for viewport
            PromptEntityOptions opts = new PromptEntityOptions("\nSelect a viewport: ");
            opts.SetRejectMessage("\nMust be a viewport...");
            // Passing true requires an exact class match, so only Viewport entities are accepted.
            opts.AddAllowedClass(typeof(Viewport), true);
            PromptEntityResult selection = ed.GetEntity(opts);

            //exit if not valid viewport
            if (selection.Status != PromptStatus.OK) return;

            // create new transaction
            using (Transaction vpTrans = db.TransactionManager.StartTransaction())
            {
                // open the selected viewport
                Viewport vp = vpTrans.GetObject(selection.ObjectId, OpenMode.ForWrite) as Viewport;

                // Same fitting steps as SetViewportToExtents, but using the Viewport entity's
                // ViewTarget and TwistAngle.
                db.UpdateExt(true);

                // Calculate PSPACE factors
                double rf = vp.Width / vp.Height;

                // Transform database extents into view
                Matrix3d vm = Matrix3d.PlaneToWorld(vp.ViewDirection);

                vm = Matrix3d.Displacement(vp.ViewTarget - Point3d.Origin) * vm;
                vm = Matrix3d.Rotation(-vp.TwistAngle, vp.ViewDirection, vp.ViewTarget) * vm;
                vm = vm.Inverse();

                // Get the extents in view co-ordinates and work out width/height
                Extents3d ext = new Extents3d(db.Extmin, db.Extmax);
                ext.TransformBy(vm);
                double dbWidth = ext.MaxPoint.X - ext.MinPoint.X;
                double dbHeight = ext.MaxPoint.Y - ext.MinPoint.Y;

                // Calculate view center
                Point2d viewCenter = new Point2d(
                    (ext.MaxPoint.X + ext.MinPoint.X) * 0.5,
                    (ext.MaxPoint.Y + ext.MinPoint.Y) * 0.5);

                // modify view dimensions to fill database extents
                if (dbWidth > dbHeight * rf) dbHeight = dbWidth / rf;

                // Now we need to update the view characteristics
                vp.ViewHeight = dbHeight;
                // Only ViewHeight is assigned. The visible width follows from it and the entity's
                // own Width/Height ratio.
                vp.ViewCenter = viewCenter;

                // commit the transaction
                vpTrans.Commit();
            }
        }

    }
}
