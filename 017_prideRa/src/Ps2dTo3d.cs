/*
 * Builds 3D solids in model space from pairs of 2D wall lines. Each line that is a wall segment,
 * opening jamb or window jamb is paired with its partner line, and if both report the same wall
 * height, the four-sided outline they span is extruded between elevations chosen by the line's
 * kind. drawPoly builds the closed outline, and extrudePoly turns it into a region and then a
 * Solid3d that is appended to model space. All solids made in one run are finally united into the
 * first one inside a single transaction. Cursor part info is switched off for the whole run.
 */
using System;
using System.Linq;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;

using BlockTable = Autodesk.AutoCAD.DatabaseServices.BlockTable;
using BlockTableRecord = Autodesk.AutoCAD.DatabaseServices.BlockTableRecord;
using Solid3d = Autodesk.AutoCAD.DatabaseServices.Solid3d;

using nordeTix;

using Common;
using blockTools;
using psCommon;
using psAcCommon;
using dordeLin;

namespace prideRa
{
    public class Ps2dTo3d
    {
        public static void ps2dTo3dMethod()
        {
            // Switched off before the try so that the finally block restores it on every exit
            // path, including the early returns.
            psCursorPartInfo.psCursorInfoOff();
            try
            {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;

            Autodesk.AutoCAD.DatabaseServices.ObjectIdCollection wallLines;

            wallLines = dordeLin.Methods.ssGetAllWallLine(); //wallLines consists a entirely of Line items
            // Both lines of each handled pair are recorded here, so when the loop later reaches
            // the partner line it is skipped rather than producing a second solid for the same
            // wall.
            ObjectId[] doneWalls = new ObjectId[0];
            // Collects the id of every solid created, in creation order; the first entry becomes
            // the target of the final union.
            ObjectId[] doneSolid3ds = new ObjectId[0];
            using (Transaction acTrans = doc.TransactionManager.StartTransaction())
            {
                BlockTable acBlkTbl = acTrans.GetObject(db.BlockTableId,
                                                OpenMode.ForRead) as BlockTable;
                // Returning here, before anything is created, leaves the transaction uncommitted
                // and the drawing unchanged.
                if (acBlkTbl == null)
                    return;

                // Open the Block table record Model space for write
                BlockTableRecord acBlkTblRec = acTrans.GetObject(acBlkTbl[BlockTableRecord.ModelSpace],
                                                 OpenMode.ForWrite) as BlockTableRecord;
                if (acBlkTblRec == null)
                    return;
                foreach (ObjectId wallLine in wallLines)
                {
                    if (!doneWalls.Contains(wallLine))
                    {
                        if (dordeLin.Methods.isWallSegment(wallLine) ||
                        dordeLin.Methods.isWallOpeningJamb(wallLine) ||
                        dordeLin.Methods.isWallWindowJamb(wallLine))
                        {
                            ObjectId getOtherWallLineObjectId = dordeLin.Methods.getOtherWallLineObjectId(wallLine);
                            if (!getOtherWallLineObjectId.Equals(ObjectId.Null))
                            {
                                if (!doneWalls.Contains(getOtherWallLineObjectId))
                                {
                                    double wl1WallHt = dordeLin.Methods.getWallHeight(wallLine);
                                    double wl2WallHt = dordeLin.Methods.getWallHeight(getOtherWallLineObjectId);

                                    double wlwallWidth = 0;
                                    double wllength = 0;
                                    double wlwallHeight = 0;
                                    Point3d middle = new Point3d();
                                    // The heights are compared exactly. A pair whose heights
                                    // differ produces no solid, but it is still marked as done
                                    // below.
                                    if (wl1WallHt == wl2WallHt)
                                    {
                                        // For an ordinary wall segment this full height is the
                                        // extrusion height, running from elevation 0 to the wall
                                        // height.
                                        wlwallHeight = wl1WallHt;
                                        Line myWallLine1 = (Line)acTrans.GetObject(wallLine, OpenMode.ForRead);
                                        Line myWallLine2 = (Line)acTrans.GetObject(getOtherWallLineObjectId, OpenMode.ForRead);
                                        if (myWallLine1 != null && myWallLine2 != null)
                                        {
                                            wlwallWidth = dordeLin.Methods.getWallWidth(doc,wallLine,getOtherWallLineObjectId);
                                            if (myWallLine1.StartPoint.DistanceTo(myWallLine1.EndPoint) > myWallLine2.StartPoint.DistanceTo(myWallLine2.EndPoint))
                                                wllength = myWallLine1.StartPoint.DistanceTo(myWallLine1.EndPoint);
                                            else
                                                wllength = myWallLine2.StartPoint.DistanceTo(myWallLine2.EndPoint);
                                            if (myWallLine1.Length > myWallLine2.Length)
                                            {
                                                middle = myWallLine1.StartPoint.Polar(myWallLine1.Angle, wllength / 2);
                                                middle = middle.Polar(nordeTix.Methods.angleBetweenLines(myWallLine1.Id, myWallLine2.Id), wlwallWidth / 2);
                                            }
                                            else
                                            {
                                                middle = myWallLine2.StartPoint.Polar(myWallLine2.Angle, wllength / 2);
                                                middle = middle.Polar(nordeTix.Methods.angleBetweenLines(myWallLine1.Id, myWallLine2.Id) - Common.Angles.radians180, wlwallWidth / 2);
                                            }
                                            middle = new Point3d(middle.X, middle.Y, wlwallHeight / 2);
                                        }

                                        // Defaults for an ordinary wall segment: from 0 up to the
                                        // wall height of the first line.
                                        double bottomElevation = 0;
                                        double topElevation = wl1WallHt;
                                        ObjectId openId = ObjectId.Null;
                                        // Opening jamb: the solid fills only the part above the
                                        // door height. For example, wall 96 and door 80 give a
                                        // bottom of 80 and a height of 16.
                                        if (dordeLin.Methods.isWallOpeningJamb(wallLine))
                                        {
                                            bottomElevation = dordeLin.Methods.getDoorHeightFromWallOpeningLine(wallLine);
                                            wlwallHeight = topElevation - bottomElevation;
                                        }
                                        else if (dordeLin.Methods.isWallWindowJamb(wallLine))
                                        {
                                            // Window jamb: two solids are made. For example, with
                                            // wall 96, sill 30 and head 80, the first solid runs
                                            // from 0 to 30 (height 30) and the second from 80 to
                                            // 96 (height 16).
                                            topElevation = dordeLin.Methods.getWindowSillHeightFromWallOpeningLine(wallLine);
                                            wlwallHeight = topElevation - bottomElevation;
                                            openId = drawPoly(acTrans, acBlkTblRec, myWallLine1.StartPoint, myWallLine1.EndPoint, myWallLine2.EndPoint, myWallLine2.StartPoint, bottomElevation, topElevation, wlwallHeight);
                                            Array.Resize(ref doneSolid3ds, doneSolid3ds.Length + 1);
                                            doneSolid3ds[doneSolid3ds.Length - 1] = openId;
                                            bottomElevation = dordeLin.Methods.getWindowHeadHeightFromWallOpeningLine(wallLine);
                                            topElevation = wl1WallHt;
                                            wlwallHeight = topElevation - bottomElevation;
                                        }
                                        ObjectId newId = drawPoly(acTrans, acBlkTblRec, myWallLine1.StartPoint, myWallLine1.EndPoint, myWallLine2.EndPoint, myWallLine2.StartPoint, bottomElevation, topElevation, wlwallHeight);
                                        Array.Resize(ref doneSolid3ds, doneSolid3ds.Length + 1);
                                        doneSolid3ds[doneSolid3ds.Length - 1] = newId;
                                    }
                                    // Both ids are added together, growing the array by two,
                                    // whether or not a solid was built for this pair.
                                    Array.Resize(ref doneWalls, doneWalls.Length + 2);
                                    doneWalls[doneWalls.Length - 2] = wallLine;
                                    doneWalls[doneWalls.Length - 1] = getOtherWallLineObjectId;
                                }
                            }
                        }
                    }
                }
                // Each later solid is united into the first and then erased, so the run leaves one
                // combined solid for all the walls it built.
                if (Enumerable.Count(doneSolid3ds) > 0)
                {
                    Solid3d myCylinder1 = (Solid3d)acTrans.GetObject(doneSolid3ds[0], OpenMode.ForWrite);
                    for (int j = 1; j < doneSolid3ds.Length; j++)
                    {
                        Solid3d nextItem = (Solid3d)acTrans.GetObject(doneSolid3ds[j], OpenMode.ForWrite);

                        // Boolean unite the second solid with
                        // the first
                        myCylinder1.BooleanOperation(BooleanOperationType.BoolUnite, nextItem);
                        nextItem.Erase();
                    }
                }
                acTrans.Commit();
            }
            }
            finally
            {
                psCursorPartInfo.psCursorInfoOn();
            }
        }
        /// <summary>
        /// Extrudes the quadrilateral a-b-c-d upward by height and returns the new solid's id. A
        /// bottom above zero needs a Polyline3d with every vertex at that Z, so the solid starts at
        /// that elevation. A bottom of zero or below uses a 2D Polyline in the XY plane instead, so
        /// the solid starts at elevation 0 and the Z of the input points is ignored. When
        /// Commands.dev is set, the outline itself is also added to the drawing; otherwise it
        /// exists only in memory. topElevation is not read here, because the span is given entirely
        /// by bottomElevation and height.
        /// </summary>
        public static ObjectId drawPoly(Transaction acTrans, BlockTableRecord btr, Point3d a, Point3d b, Point3d c, Point3d d, double bottomElevation, double topElevation, double height)
        {
            ObjectId openId = ObjectId.Null;
            if (bottomElevation > 0)
            {
                Point3dCollection pts = new Point3dCollection();
                pts.Add(new Point3d(a.X, a.Y, bottomElevation));
                pts.Add(new Point3d(b.X, b.Y, bottomElevation));
                pts.Add(new Point3d(c.X, c.Y, bottomElevation));
                pts.Add(new Point3d(d.X, d.Y, bottomElevation));
                // Create a polyline from the points
                Polyline3d pline3d = new Polyline3d(Poly3dType.SimplePoly, pts, true);
                pline3d.Closed = true;
                if (Commands.dev)
                {
                    btr.AppendEntity(pline3d);
                    acTrans.AddNewlyCreatedDBObject(pline3d, true);
                }
                openId = extrudePoly(acTrans, btr, pline3d, null, height);
                pline3d.Dispose();
            }
            else
            {
                // Projecting onto the XY plane through the origin drops each point's Z value.
                Plane plane = new Plane(new Point3d(0, 0, 0), Vector3d.ZAxis);
                Polyline pline2d = new Polyline(4);
                // Each vertex is inserted at index 0, so the stored order is d, c, b, a. That is
                // the reverse of the arguments but traces the same closed outline.
                pline2d.AddVertexAt(0, a.Convert2d(plane), 0.0, 0, 0);
                pline2d.AddVertexAt(0, b.Convert2d(plane), 0.0, 0, 0);
                pline2d.AddVertexAt(0, c.Convert2d(plane), 0.0, 0, 0);
                pline2d.AddVertexAt(0, d.Convert2d(plane), 0.0, 0, 0);
                pline2d.Closed = true;
                if (Commands.dev)
                {
                    btr.AppendEntity(pline2d);
                    acTrans.AddNewlyCreatedDBObject(pline2d, true);
                }
                openId = extrudePoly(acTrans, btr, null, pline2d, height);
                pline2d.Dispose();
            }
            return openId;
        }

        /// <summary>
        /// Turns one closed polyline into a solid: the 3D polyline is used if given, otherwise the
        /// 2D one. Region.CreateFromCurves builds regions from the curve, and the first region is
        /// extruded by height with no taper. The new solid is appended to btr and registered with
        /// the transaction, and its id is returned.
        /// </summary>
        public static ObjectId extrudePoly(Transaction acTrans,BlockTableRecord btr, Polyline3d pline3d, Polyline pline2d, double height)
        {
            DBObjectCollection curves = new DBObjectCollection();
            DBObjectCollection objs = new DBObjectCollection();
            Region region = null;
            if (pline3d != null)
                objs.Add(pline3d);
            else if (pline2d != null)
                objs.Add(pline2d);
            curves = Region.CreateFromCurves(objs);
            region = (Region)curves[0];
            Solid3d sol = new Solid3d();
            sol.Extrude(region, height, 0.0);
            // The regions were never added to the database, so they are disposed here once the
            // solid has been built from them.
            foreach (DBObject curve in curves)
                curve.Dispose();
            btr.AppendEntity(sol);
            acTrans.AddNewlyCreatedDBObject(sol, true);

            return sol.ObjectId;
        }
    }
}
