/*
 * Wraps the AutoCAD editor's selection calls for the active document: prompted picks with optional
 * DXF filters, filter-based select-all, crossing windows and polygons, a small rectangle around a
 * point, and removal of one id from a result. Most wrappers build a TypedValue filter and pass it
 * to a shared helper (ssGetWithFilter or ssGetSingleWithFilterPSR). The PSR variants hand back the
 * raw PromptSelectionResult, so the caller must check Status, while the other methods turn a
 * non-OK status into null. Every method reads MdiActiveDocument at call time, so results refer to
 * whichever drawing is active then. The point-based overloads size their rectangle from nordeTix
 * values chosen by pickSize, and one overload can also draw that rectangle into the current space.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using System.Collections.Generic;
using System;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.Geometry;
using Common;
using Document = Autodesk.AutoCAD.ApplicationServices.Document;


namespace selectionSetTools
{


    public class Methods
    {
        #region selectionSetMethods

        #region get selection of inserts with attributes only
        /// <summary>
        /// The filter pairs entity type INSERT with DXF group 66 set to 1, so only block references
        /// that carry attributes pass; the user may pick any number of them.
        /// </summary>
        public static PromptSelectionResult ssGetInsertsWithAttributes(string prompt)
        {

            TypedValue[] values = new TypedValue[]
            {
                new TypedValue((int)DxfCode.Start, "INSERT"),
                new TypedValue((int) DxfCode.AttributesFollow, 1)
            };

            return ssGetWithFilter(values, prompt);
        }
        /// <summary>
        /// Same as the overload above but also matches the block name; the name goes into the
        /// filter as a pattern, so wildcard characters in blockName act as wildcards.
        /// </summary>
        public static PromptSelectionResult ssGetInsertsWithAttributes(string prompt, string blockName)
        {

            TypedValue[] values = new TypedValue[]
            {
                new TypedValue((int) DxfCode.Start, "INSERT"),
                new TypedValue((int) DxfCode.BlockName, blockName),
                new TypedValue((int) DxfCode.AttributesFollow, 1)
            };

            return ssGetWithFilter(values, prompt);
        }
        #endregion


        #region get single selection sets

        #region get selection of selection set with filter values
        /// <summary>
        /// This selects a set of objects based on the filter values
        /// </summary>
        /// <param name="values">Typed values</param>
        /// <param name="prompt">Command line prompt</param>
        /// <returns></returns>
        public static PromptSelectionResult ssGetWithFilter(TypedValue[] values, string prompt)
        {
            // The filter is applied while the user picks, so entities that fail it are never
            // added; the result is returned unchecked, so a cancel arrives as a non-OK Status
            // rather than as null.
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
            SelectionFilter filter = new SelectionFilter(values);
            PromptSelectionOptions opt = new PromptSelectionOptions();
            opt.AllowDuplicates = true;
            opt.MessageForAdding = prompt;
            return ed.GetSelection(opt, filter);
        }
        #endregion

        #region select all with  filter values
        /// <summary>
        /// This selects all objects based on the filter values
        /// </summary>
        /// <param name="values">Typed values</param>
        /// <returns></returns>
        public static PromptSelectionResult selectAllWithFilter(TypedValue[] values)
        {
            // SelectAll runs without prompting and searches the whole drawing, including entities
            // outside the current view; when nothing matches, the result has a non-OK Status.
            SelectionFilter filter = new SelectionFilter(values);
            PromptSelectionResult psr = Application.DocumentManager.MdiActiveDocument.Editor.SelectAll(filter);
            return psr;
        }

        /// <summary>
        /// Walks the block table record of every layout and keeps the ids whose runtime class DXF
        /// name is in the comma-separated list. Entities are never opened; only their ObjectClass
        /// is read. Example: "line,circle" becomes ["LINE","CIRCLE"]. Spaces are not trimmed, so "
        /// CIRCLE" would not match. An empty string yields an empty collection.
        /// </summary>
        public static ObjectIdCollection selectAllWithFilter(string dxfNames)
        {
            // DXF class names are upper case, so the input is upper-cased before the exact,
            // case-sensitive List.Contains test below.
            dxfNames = dxfNames.ToUpper();
            List<string> names = new List<string>(dxfNames.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            ObjectIdCollection selectedObjects = new ObjectIdCollection();
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {

                BlockTable bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead, false);
                DBDictionary layoutDict = (DBDictionary)tr.GetObject(db.LayoutDictionaryId, OpenMode.ForRead, false);
                Layout lout = null;
                // Model space has its own layout entry, so this loop visits it along with every
                // paper space layout.
                foreach (DBDictionaryEntry item in layoutDict)
                {
                    lout = tr.GetObject(item.Value, OpenMode.ForRead) as Layout;
                    BlockTableRecord btr = (BlockTableRecord)tr.GetObject(lout.BlockTableRecordId, OpenMode.ForRead);
                    foreach (ObjectId id in btr)
                    {
                        if (names.Contains(id.ObjectClass.DxfName))
                        {
                            selectedObjects.Add(id);
                        }
                    }
                }
                // Nothing is modified; committing only ends the read-only transaction, and the
                // collected ids stay valid after it.
                tr.Commit();
            }
            return selectedObjects;
        }
        #endregion

        #region get selection of selection set 
        public static PromptSelectionResult ssGetPSR(string prompt)
        {
            // Unfiltered multi-pick prompt; the caller checks Status on the returned result.
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
            PromptSelectionOptions opt = new PromptSelectionOptions();
            opt.MessageForAdding = prompt;
            return ed.GetSelection(opt);
        }
        #endregion

        #region get selection of selection set by crossing window of viewport
        public static ObjectId[] ssGetAllInView()
        {
            // The two nordeTix.SysVarsGet points become the corners of a crossing window, so the
            // result depends on what those calls report; null means the selection found nothing or
            // failed.
            Point3d minPt = nordeTix.SysVarsGet.getVsMin();
            Point3d maxPt = nordeTix.SysVarsGet.getVsMax();
            return ssGetCrossWindow(minPt, maxPt);
        }
        #endregion

        #region get single selection set
        public static ObjectId[] ssGetSingle()
        {
            // SingleOnly ends the prompt after one selection action, but a window or crossing pick
            // in that action can still return several ids; null means the prompt was cancelled or
            // found nothing.
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
            PromptSelectionOptions opt = new PromptSelectionOptions();
            opt.SingleOnly = true;
            opt.MessageForAdding = "Select an entity";
            PromptSelectionResult psr = ed.GetSelection(opt);
            if (psr.Status != PromptStatus.OK) return null;
            SelectionSet ss = psr.Value;
            return ss.GetObjectIds();
        }
        #region get single insert selection set 

        public static SelectionSet ssGetSingleInsert(string prompt)
        {

            // Only the entity type is filtered here, so any block reference qualifies;
            // ssGetSingleInsertPSR below also requires attributes.
            TypedValue[] values = new TypedValue[]
            {
                new TypedValue((int)DxfCode.Start, "INSERT"),
            };

            return ssGetSingleWithFilter(values, prompt);
        }

        public static PromptSelectionResult ssGetSingleInsertPSR(string prompt)
        {

            // Unlike ssGetSingleInsert, this adds group 66 = 1, so block references without
            // attributes are rejected.
            TypedValue[] values = new TypedValue[]
            {
                new TypedValue((int)DxfCode.Start, "INSERT"),
                new TypedValue((int) DxfCode.AttributesFollow, 1)
            };

            return ssGetSingleWithFilterPSR(values, prompt);
        }
        #endregion

        #region get single line selection set 

        public static SelectionSet ssGetSingleLine(string prompt)
        {

            // Only LINE entities pass; polylines have other DXF types and are rejected.
            TypedValue[] values = new TypedValue[]
            {
                new TypedValue((int)DxfCode.Start, "LINE"),
            };

            return ssGetSingleWithFilter(values, prompt);
        }

        public static PromptSelectionResult ssGetSingleLinePSR(string prompt)
        {

            TypedValue[] values = new TypedValue[]
            {
                new TypedValue((int)DxfCode.Start, "LINE"),
            };

            return ssGetSingleWithFilterPSR(values, prompt);
        }
        #endregion

        #region get single lw polyline selection set
        public static SelectionSet ssGetSingleLwPolyline(string prompt)
        {

            // LWPOLYLINE matches lightweight polylines only; POLYLINE entities are rejected.
            TypedValue[] values = new TypedValue[]
            {
                new TypedValue((int)DxfCode.Start, "LWPOLYLINE"),
            };

            return ssGetSingleWithFilter(values, prompt);
        }
        #endregion

        #region get selection set with filter
        public static SelectionSet ssGetSingleWithFilter(TypedValue[] values, string prompt)
        {
            // Turns the prompt result into a SelectionSet, mapping cancel, empty selection and
            // errors alike to null.
            PromptSelectionResult psr = ssGetSingleWithFilterPSR(values, prompt);
            if (psr.Status != PromptStatus.OK) return null;
            return psr.Value;
        }

        public static PromptSelectionResult ssGetSingleWithFilterPSR(TypedValue[] values, string prompt)
        {
            // Shared by the single-pick wrappers; the filter applies during picking and the raw
            // result goes back to the caller.
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
            SelectionFilter filter = new SelectionFilter(values);
            PromptSelectionOptions opt = new PromptSelectionOptions();
            opt.SingleOnly = true;
            opt.MessageForAdding = prompt;
            return ed.GetSelection(opt, filter);
        }
        #endregion
        #endregion 



        #endregion
        #region get selection set by crossing window
        public static ObjectId[] ssGetCrossWindow(Point3d point01, Point3d point02)
        {
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
            // Picks entities inside or touching the rectangle; like other window selections, it
            // only sees what the current view displays.
            PromptSelectionResult psr = ed.SelectCrossingWindow(point01, point02);
            if (psr.Status != PromptStatus.OK) return null;
            SelectionSet ss = psr.Value;
            return ss.GetObjectIds();
        }

        #endregion

        #region get selection set by crossing polygon
        /// <summary>
        /// The points are copied in their given order and used as the polygon outline; a non-OK
        /// status yields null. This is an instance method, so it needs a Methods object, unlike the
        /// static helpers.
        /// </summary>
        public ObjectId[] ssGetCrossPlygon(Point3d[] points)
        {
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
            Point3dCollection points3d = new Point3dCollection(points);
            PromptSelectionResult psr = ed.SelectCrossingPolygon(points3d);
            if (psr.Status != PromptStatus.OK) return null;
            SelectionSet ss = psr.Value;
            return ss.GetObjectIds();
        }
        #endregion

        #region get selection at point
        /// <summary>
        /// Makes a rectangle around the point and runs a crossing-polygon selection with it. Two
        /// opposite corners come from nordeTix.GeomExt.Polar at 45 and 225 degrees, with the
        /// screenAspectRatio value as the distance; the other two corners take X from one of these
        /// and Y from the other.
        /// </summary>
        public static SelectionSet ssGetAtPoint(Point3d point)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            double aspectRatio = nordeTix.Methods.screenAspectRatio();

            Point3d pp1 = nordeTix.GeomExt.Polar(point, Angles.Degrees_Radians_Conversion(45, false), aspectRatio);
            Point3d pp2 = nordeTix.GeomExt.Polar(point, Angles.Degrees_Radians_Conversion(225, false), aspectRatio);
            Point3dCollection selBorder = new Point3dCollection();
            // Corners are added in ring order (lower left, lower right, upper right, upper left)
            // so the polygon edges do not cross; the two built corners take the input point's Z.
            selBorder.Add(pp2);//Lower Left
            selBorder.Add(new Point3d(pp1.X, pp2.Y, point.Z));//Lower Right
            selBorder.Add(pp1);//top right
            selBorder.Add(new Point3d(pp2.X, pp1.Y, point.Z));//top left

            PromptSelectionResult psr = ed.SelectCrossingPolygon(selBorder);
            // Null when nothing crosses the rectangle or the selection fails.
            if (psr.Status != PromptStatus.OK) return null;
            return psr.Value;
        }
        /// <summary>
        /// Same rectangle selection, with the distance chosen by pickSize: 0 uses
        /// screenAspectRatio, and 1 to 9 use screenAspectRatio02 to screenAspectRatio10. Any other
        /// value, negative included, falls back to screenAspectRatio04, the same as 3.
        /// </summary>
        public static SelectionSet ssGetAtPoint(Point3d point,int pickSize)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            // This first value is always replaced, because the switch has a default branch.
            double aspectRatio = nordeTix.Methods.screenAspectRatio();
            switch (pickSize)
            {
                case 0:
                    aspectRatio = nordeTix.Methods.screenAspectRatio();
                    break;
                case 1:
                    aspectRatio = nordeTix.Methods.screenAspectRatio02();
                    break;
                case 2:
                    aspectRatio = nordeTix.Methods.screenAspectRatio03();
                    break;
                case 3:
                    aspectRatio = nordeTix.Methods.screenAspectRatio04();
                    break;
                case 4:
                    aspectRatio = nordeTix.Methods.screenAspectRatio05();
                    break;
                case 5:
                    aspectRatio = nordeTix.Methods.screenAspectRatio06();
                    break;
                case 6:
                    aspectRatio = nordeTix.Methods.screenAspectRatio07();
                    break;
                case 7:
                    aspectRatio = nordeTix.Methods.screenAspectRatio08();
                    break;
                case 8:
                    aspectRatio = nordeTix.Methods.screenAspectRatio09();
                    break;
                case 9:
                    aspectRatio = nordeTix.Methods.screenAspectRatio10();
                    break;
                default:
                    aspectRatio = nordeTix.Methods.screenAspectRatio04();
                    break;
            }
            Point3d pp1 = nordeTix.GeomExt.Polar(point, Angles.Degrees_Radians_Conversion(45, false), aspectRatio);
            Point3d pp2 = nordeTix.GeomExt.Polar(point, Angles.Degrees_Radians_Conversion(225, false), aspectRatio);
            Point3dCollection selBorder = new Point3dCollection();
            selBorder.Add(pp2);//Lower Left
            selBorder.Add(new Point3d(pp1.X, pp2.Y, point.Z));//Lower Right
            selBorder.Add(pp1);//top right
            selBorder.Add(new Point3d(pp2.X, pp1.Y, point.Z));//top left

            PromptSelectionResult psr = ed.SelectCrossingPolygon(selBorder);
            if (psr.Status != PromptStatus.OK) return null;
            return psr.Value;
        }
        /// <summary>
        /// Adds leavePline: when true, the selection rectangle is also drawn as a closed polyline
        /// in the current space, and stays in the drawing after the call.
        /// </summary>
        public static SelectionSet ssGetAtPoint(Point3d point, int pickSize, bool leavePline)
        {
            Autodesk.AutoCAD.ApplicationServices.Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            
            double aspectRatio = nordeTix.Methods.screenAspectRatio();
            switch (pickSize)
            {
                case 0:
                    aspectRatio = nordeTix.Methods.screenAspectRatio();
                    break;
                case 1:
                    aspectRatio = nordeTix.Methods.screenAspectRatio02();
                    break;
                case 2:
                    aspectRatio = nordeTix.Methods.screenAspectRatio03();
                    break;
                case 3:
                    aspectRatio = nordeTix.Methods.screenAspectRatio04();
                    break;
                case 4:
                    aspectRatio = nordeTix.Methods.screenAspectRatio05();
                    break;
                case 5:
                    aspectRatio = nordeTix.Methods.screenAspectRatio06();
                    break;
                case 6:
                    aspectRatio = nordeTix.Methods.screenAspectRatio07();
                    break;
                case 7:
                    aspectRatio = nordeTix.Methods.screenAspectRatio08();
                    break;
                case 8:
                    aspectRatio = nordeTix.Methods.screenAspectRatio09();
                    break;
                case 9:
                    aspectRatio = nordeTix.Methods.screenAspectRatio10();
                    break;
                default:
                    aspectRatio = nordeTix.Methods.screenAspectRatio04();
                    break;
            }
            Point3d pp1 = nordeTix.GeomExt.Polar(point, Angles.Degrees_Radians_Conversion(45, false), aspectRatio);
            Point3d pp2 = nordeTix.GeomExt.Polar(point, Angles.Degrees_Radians_Conversion(225, false), aspectRatio);
            Point3dCollection selBorder = new Point3dCollection();
            selBorder.Add(pp2);//Lower Left
            selBorder.Add(new Point3d(pp1.X, pp2.Y, point.Z));//Lower Right
            selBorder.Add(pp1);//top right
            selBorder.Add(new Point3d(pp2.X, pp1.Y, point.Z));//top left
            // The selection runs before the polyline is drawn, so the new polyline is never part
            // of the returned set.
            PromptSelectionResult psr = ed.SelectCrossingPolygon(selBorder);
            if (leavePline == true)
            {
                // The document is locked for the write, because commands registered with
                // CommandFlags.Session, such as ssGetAtPoint2, run in application context where
                // database changes need this lock. The lock is released after the transaction
                // commits.
                var lck = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.LockDocument();
                using (var t = doc.TransactionManager.StartTransaction())
                {
                    //draws the selection border as a closed polyline in the current space
                    BlockTableRecord btr = (BlockTableRecord)t.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);
                    // The screenAspectRatio05 value is used as both start and end width on every
                    // segment.
                    double width = nordeTix.Methods.screenAspectRatio05();
                    // Convert2d onto the world XY plane keeps only X and Y, so the corners' Z
                    // values are not carried into the polyline.
                    Plane plane = new Plane(new Point3d(0, 0, 0), Vector3d.ZAxis);
                    if (selBorder.Count > 0 && width > 0)
                    {

                        // Each vertex is inserted at index 0, which pushes the earlier ones along.
                        // The final order is therefore corners 3, 2, 1, 0: the same closed
                        // outline, traced in reverse.
                        Polyline p2Base = new Polyline(selBorder.Count);
                        p2Base.AddVertexAt(0, selBorder[0].Convert2d(plane), 0, width, width);
                        p2Base.AddVertexAt(0, selBorder[1].Convert2d(plane), 0, width, width);
                        p2Base.AddVertexAt(0, selBorder[2].Convert2d(plane), 0, width, width);
                        p2Base.AddVertexAt(0, selBorder[3].Convert2d(plane), 0, width, width);
                        // SetDatabaseDefaults gives the polyline the current layer, color and
                        // other defaults; Closed adds the segment back to the first vertex.
                        p2Base.SetDatabaseDefaults();
                        p2Base.Closed = true;
                        btr.AppendEntity(p2Base);
                        // AppendEntity comes first, then AddNewlyCreatedDBObject, so that the
                        // transaction owns the new entity and commits it.
                        t.AddNewlyCreatedDBObject(p2Base, true);

                    }
                    t.Commit();
                }
                lck.Dispose();
            }

            // Status is checked only after the drawing step, so the polyline is added even when
            // the selection found nothing.
            if (psr.Status != PromptStatus.OK) return null;
            return psr.Value;
        }
        #endregion

        #region getting selets and removing specific elements
        /// <summary>
        /// Takes the ids out of the set and removes removeId if present; otherwise the ids come
        /// back unchanged.
        /// </summary>
        public static ObjectId[] ssRemoveEntityFromSS(SelectionSet ss, ObjectId removeId)
        {
            ObjectId[] ids = ss.GetObjectIds();
            if (ids.Contains(removeId))//do we need to remove the host wall? Some sets won't have the host wall
                return ssRemoveEntityFromSS(ids, removeId);


            return ids;
        }
        /// <summary>
        /// Returns a new array one element shorter, without the first occurrence of removeId; any
        /// later duplicates stay. Example: ids [A, B, C] with removeId B gives index 1 and the copy
        /// [A, C]. When the id is absent, the same array instance is returned, not a copy.
        /// </summary>
        public static ObjectId[] ssRemoveEntityFromSS(ObjectId[] ids, ObjectId removeId)
        {
            if (ids.Contains(removeId))//do we need to remove the host wall? Some sets won't have the host wall
            {
                int indexOfId = Array.IndexOf(ids, removeId);
                ObjectId[] newIds = new ObjectId[ids.Length - 1];
                int z = 0;
                // z is the next write position in newIds and advances only on kept items, so it
                // ends at ids.Length - 1.
                for (int i = 0; i < ids.Length; i++)
                    if (i != indexOfId)
                    {
                        newIds[z] = ids[i];
                        z = z + 1;
                    }
                return newIds;
            }
            return ids;
        }
        #endregion

        #endregion
    }
}
