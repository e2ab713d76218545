/*
 * Builds a new AutoCAD block definition holding a 2D plan symbol of a door opening in a wall: door
 * leaves with swing arcs, optional jambs, and two lines closing the wall ends. Each constructor
 * resets shared values in setDefaults, overwrites some of them with its arguments, then calls
 * makeDoor, which names the block and runs makeDoor2d inside one transaction on the active
 * document's database. All state is static, so every DoorClass instance reads and overwrites the
 * same values, and blockName2d always holds the block made by the most recent construction.
 * makeDoorPolyline2d builds each leaf's geometry, and applyDoorXData tags every leaf and jamb.
 */
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

using nordeTix;
using dictionaryTools;
using layerTools;

namespace dordeLin {
    public class DoorClass {

        #region Properties
        public static Point3dCollection cornerPoints { get; set; }
        /// <summary>
        /// Base point that all geometry is measured from; setDefaults resets it to the origin
        /// before every drawing, matching the block origin.
        /// </summary>
        public static Point3d startPoint { get; set; }
        /// <summary>
        /// Not used for geometry; it is only written into the opening lines' xdata. setDefaults
        /// does not reset it, so the shorter constructors keep whatever value was last assigned.
        /// </summary>
        static double wallHeight { get; set; }
        // Door Properties
        static bool drawDoor { get; set; }
        /// <summary>
        /// Also used only for the opening lines' xdata, not for drawing.
        /// </summary>
        static double doorHeight { get; set; }
        /// <summary>
        /// Length of one door leaf: each leaf's long sides, and the radius of its swing arc.
        /// </summary>
        static double doorSize { get; set; }
        /// <summary>
        /// Leaf thickness in plan, the short side of each leaf rectangle; no constructor sets it,
        /// so it stays at the default of 2.
        /// </summary>
        static double doorWidth { get; set; }
        static bool drawDoubleDoors { get; set; }
        // Jamb Properties
        static bool jambsOnOff { get; set; }
        /// <summary>
        /// Size of a jamb along the wall; it offsets the hinge points and widens the opening by two
        /// jambs.
        /// </summary>
        static double jambWidth { get; set; }
        /// <summary>
        /// Size of a jamb across the wall thickness; the jamb sits centred in the wall, (wallWidth
        /// - jambDepth) / 2 in from each face.
        /// </summary>
        static double jambDepth { get; set; }
        // Layer Properties
        static LayerTableRecord doorLayer { get; set; }
        static LayerTableRecord doorJambLayer { get; set; }
        static LayerTableRecord wallLayer { get; set; }

        public static string blockName2d { get; set; }

        /// <summary>
        /// Wall thickness, measured along +Y from startPoint.
        /// </summary>
        static double wallWidth { get; set; }
        public enum InsideWallJustification {
            Inset, Center, Offset
        };
        public static InsideWallJustification wallJustification { get; set; }
        /// <summary>
        /// Writes the baseline values that the constructors then partly overwrite. It also calls
        /// Methods.setAngles, which runs before makeDoor2d reads the Methods.radNNN angles.
        /// </summary>
        private void setDefaults() {
            startPoint = Point3d.Origin;

            wallWidth = 12;

            drawDoor = true;
            doorHeight = 48;
            doorSize = 60;
            doorWidth = 2;
            drawDoubleDoors = true;

            jambsOnOff = true;
            jambWidth = 4;
            jambDepth = 6;

            wallJustification = InsideWallJustification.Center;
            wallWidth = 12;
            Methods.setAngles();
        }

        #endregion
        #region constructors
        /// <summary>
        /// setDefaults runs first so that every argument overrides its default; the constructor
        /// ends by drawing the block.
        /// </summary>
        public DoorClass(
            double _wallHeight
            , double _wallWidth
            , bool _drawDoor
            , double _doorHeight
            , double _doorSize
            , bool _drawDoubleDoors
            , bool _jambsOnOff
            , double _jambWidth
            , double _jambDepth
            , LayerTableRecord _doorLayer
            , LayerTableRecord _doorJambLayer
            , LayerTableRecord _wallLayer
            ) {
            setDefaults();
            wallHeight = _wallHeight;
            wallWidth = _wallWidth;
            drawDoor = _drawDoor;
            doorHeight = _doorHeight;
            doorSize = _doorSize;
            drawDoubleDoors = _drawDoubleDoors;
            jambsOnOff = _jambsOnOff;
            jambWidth = _jambWidth;
            jambDepth = _jambDepth;
            doorLayer = _doorLayer;
            doorJambLayer = _doorJambLayer;
            wallLayer = _wallLayer;

            makeDoor();
        }
        /// <summary>
        /// Draws a single door with no jambs. wallWidth is not a parameter, so it stays at the
        /// default 12, and jamb sizes of 0 put the leaves on the wall faces (see
        /// makeDoorPolyline2d).
        /// </summary>
        public DoorClass(double _wallHeight, bool _drawDoor, double _doorHeight, double _doorSize) {
            setDefaults();
            wallHeight = _wallHeight;
            drawDoor = _drawDoor;
            doorHeight = _doorHeight;
            doorSize = _doorSize;
            drawDoubleDoors = false;
            jambsOnOff = false;
            jambWidth = 0;
            jambDepth = 0;
            makeDoor();
        }
        /// <summary>
        /// Draws with defaults only: double doors of 60 in a 12 wall with 4 x 6 jambs, on whatever
        /// layers were last assigned.
        /// </summary>
        public DoorClass() {
            setDefaults();
            makeDoor();
        }
        #endregion
        /// <summary>
        /// The block name is the software name plus a formatted timestamp, joined by a dot, so it
        /// changes with the time of creation.
        /// </summary>
        private void makeDoor() {
            blockName2d = string.Format("{0}.{1}", Commands.psDrawDoorsSoftwareName, Common.Methods.dateTimeFormatted());
            makeDoor2d();
        }
        public string getBlockName2d() {
            return blockName2d;
        }
        #region Xdata
        /// <summary>
        /// Tags written by applyDoorXData under the software's registered app name; each one marks
        /// a leaf as upper/lower and left/right, and the last one marks a jamb.
        /// </summary>
        public static string xDataDoorUL = "DoorUL";
        public static string xDataDoorUR = "DoorUR";
        public static string xDataDoorLL = "DoorLL";
        public static string xDataDoorLR = "DoorLR";
        public static string xDataDoorJamb = "DoorJamb";
        #endregion
        #region 2d DRAWING
        /// <summary>
        /// Creates the block record, adds the leaves and jambs when drawDoor is set, always adds
        /// the two opening lines, then commits. The block is only defined here and not inserted
        /// into any space.
        /// </summary>
        static void makeDoor2d() {
            Database acCurDb = Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction()) {
                BlockTable acBlkTbl;
                // Opened for write because a new record is added to the table.
                acBlkTbl = acTrans.GetObject(acCurDb.BlockTableId, OpenMode.ForWrite) as BlockTable;

                BlockTableRecord acBlkTblRec;
                acBlkTblRec = new BlockTableRecord();
                // The name is set before the record is added to the table and registered with the
                // transaction.
                acBlkTblRec.Name = blockName2d;

                acBlkTblRec.Origin = new Point3d(0.0, 0.0, 0.0);
                acBlkTbl.Add(acBlkTblRec);
                acTrans.AddNewlyCreatedDBObject(acBlkTblRec, true);

                if (drawDoor) {
                    Polyline2d doorUpLeft = null;
                    Polyline2d doorUpRight = null;

                    Polyline2d doorLowLeft = null;
                    Polyline2d doorLowRight = null;
                    // The swing angle is chosen by string. With any value other than "170", "090"
                    // or "045", all four leaves stay null and are skipped, but jambs are still
                    // drawn.
                    if (OpeningDraw.doorOpenAngle == "170") {

                        // Each call passes the leaf's open tip as the start point. Defaults: 9 up
                        // ((12 - 6) / 2 + 6, the top of the jamb), 4 right (jambWidth), then 60 at
                        // 170°. angleA of 350° leads back to the hinge at (4, 9). The bulge values
                        // are tan(arc angle / 4) as AutoCAD defines it: tan(42.5°) ≈ 0.916331
                        // here. The sign sets the arc direction.
                        doorUpLeft = makeDoorPolyline2d(
                            drawDoubleDoors
                            , jambsOnOff
                            , wallWidth
                            , Methods.rad090
                            , startPoint
                                .Polar(Methods.rad090, (wallWidth - jambDepth) / 2 + jambDepth)
                                .Polar(0, jambWidth)
                                .Polar(Methods.rad170, doorSize)
                            , Methods.rad350
                            , Methods.rad080
                            , Methods.rad170
                            , 0
                            , Methods.rad010
                            , Methods.rad100
                            , Methods.rad190
                            , Methods.rad280
                            , -0.916331
                            );
                        // The right-hand leaves are measured from jambWidth + doorOpening(); with
                        // defaults that is 4 + 120 = 124, the inner edge of the second jamb.
                        doorUpRight = makeDoorPolyline2d(
                            drawDoubleDoors
                            , jambsOnOff
                            , wallWidth
                            , Methods.rad090
                            , startPoint
                                .Polar(Methods.rad090, (wallWidth - jambDepth) / 2 + jambDepth)
                                .Polar(0, jambWidth + doorOpening())
                                .Polar(Methods.rad010, doorSize)
                            , Methods.rad190
                            , Methods.rad100
                            , Methods.rad010
                            , Methods.rad180
                            , Methods.rad170
                            , Methods.rad080
                            , Methods.rad350
                            , Methods.rad260
                            , 0.916331
                            );

                        // The lower leaves start from the bottom of the jamb, (wallWidth -
                        // jambDepth) / 2 = 3 with defaults, and swing below the wall.
                        doorLowLeft = makeDoorPolyline2d(
                            drawDoubleDoors
                            , jambsOnOff
                            , wallWidth
                            , Methods.rad270
                            , startPoint
                                .Polar(Methods.rad090, (wallWidth - jambDepth) / 2)
                                .Polar(0, jambWidth)
                                .Polar(Methods.rad190, doorSize)
                            , Methods.rad010
                            , Methods.rad280
                            , Methods.rad190
                            , 0
                            , Methods.rad350
                            , Methods.rad260
                            , Methods.rad170
                            , Methods.rad080
                            , 0.916331
                            );

                        doorLowRight = makeDoorPolyline2d(
                            drawDoubleDoors
                            , jambsOnOff
                            , wallWidth
                            , Methods.rad270
                            , startPoint
                                .Polar(Methods.rad090, (wallWidth - jambDepth) / 2)
                                .Polar(0, jambWidth + doorOpening())
                                .Polar(Methods.rad350, doorSize)
                            , Methods.rad170
                            , Methods.rad260
                            , Methods.rad350
                            , Methods.rad180
                            , Methods.rad190
                            , Methods.rad280
                            , Methods.rad010
                            , Methods.rad100
                            , -0.916331
                            );
                    } else if (OpeningDraw.doorOpenAngle == "090") {
                        // For 90° the tip is straight above the hinge: 4 right, then 60 + 9 = 69
                        // up. The bulge 0.414214 is tan(22.5°).
                        doorUpLeft = makeDoorPolyline2d(
                            drawDoubleDoors
                            , jambsOnOff
                            , wallWidth
                            , Methods.rad090
                            , startPoint
                                .Polar(0, jambWidth)
                                .Polar(Methods.rad090, doorSize + (wallWidth - jambDepth) / 2 + jambDepth)
                            , Methods.rad270
                            , 0
                            , Methods.rad090
                            , 0
                            , Methods.rad090
                            , Methods.rad180
                            , Methods.rad270
                            , 0
                            , -0.414214
                            );

                        doorUpRight = makeDoorPolyline2d(
                            drawDoubleDoors
                            , jambsOnOff
                            , wallWidth
                            , Methods.rad090
                            , startPoint
                                .Polar(0, jambWidth + doorOpening())
                                .Polar(Methods.rad090, doorSize + (wallWidth - jambDepth) / 2 + jambDepth)
                            , Methods.rad270
                            , Methods.rad180
                            , Methods.rad090
                            , Methods.rad180
                            , Methods.rad090
                            , 0
                            , Methods.rad270
                            , Methods.rad180
                            , 0.414214
                            );

                        // The lower 90° tip is 60 below the jamb bottom: 3 - 60 = -57 with
                        // defaults.
                        doorLowLeft = makeDoorPolyline2d(
                            drawDoubleDoors
                            , jambsOnOff
                            , wallWidth
                            , Methods.rad270
                            , startPoint
                                .Polar(0, jambWidth)
                                .Polar(Methods.rad090, (wallWidth - jambDepth) / 2 - doorSize)
                            , Methods.rad090
                            , 0
                            , Methods.rad270
                            , 0
                            , Methods.rad270
                            , Methods.rad180
                            , Methods.rad090
                            , 0
                            , 0.414214
                            );

                        doorLowRight = makeDoorPolyline2d(
                            drawDoubleDoors
                            , jambsOnOff
                            , wallWidth
                            , Methods.rad270
                            , startPoint
                                .Polar(0, jambWidth + doorOpening())
                                .Polar(Methods.rad090, (wallWidth - jambDepth) / 2 - doorSize)
                            , Methods.rad090
                            , Methods.rad180
                            , Methods.rad270
                            , Methods.rad180
                            , Methods.rad270
                            , 0
                            , Methods.rad090
                            , Methods.rad180
                            , -0.414214
                            );
                    } else if (OpeningDraw.doorOpenAngle == "045") {
                        // For 45° the leaf is drawn at 45° from the wall line, and the bulge
                        // 0.198912 is tan(11.25°).
                        doorUpLeft = makeDoorPolyline2d(
                            drawDoubleDoors
                            , jambsOnOff
                            , wallWidth
                            , Methods.rad090
                            , startPoint
                                .Polar(Methods.rad090, (wallWidth - jambDepth) / 2 + jambDepth)
                                .Polar(0, jambWidth)
                                .Polar(Methods.rad045, doorSize)
                            , Methods.rad225
                            , Methods.rad315
                            , Methods.rad045
                            , 0
                            , Methods.rad135
                            , Methods.rad225
                            , Methods.rad315
                            , Methods.rad045
                            , -0.198912
                            );
                        doorUpRight = makeDoorPolyline2d(
                            drawDoubleDoors
                            , jambsOnOff
                            , wallWidth
                            , Methods.rad090
                            , startPoint
                                .Polar(Methods.rad090, (wallWidth - jambDepth) / 2 + jambDepth)
                                .Polar(0, jambWidth + doorOpening())
                                .Polar(Methods.rad135, doorSize)
                            , Methods.rad315
                            , Methods.rad225
                            , Methods.rad135
                            , Methods.rad180
                            , Methods.rad045
                            , Methods.rad315
                            , Methods.rad225
                            , Methods.rad135
                            , 0.198912
                            );

                        doorLowLeft = makeDoorPolyline2d(
                            drawDoubleDoors
                            , jambsOnOff
                            , wallWidth
                            , Methods.rad270
                            , startPoint
                                .Polar(Methods.rad090, (wallWidth - jambDepth) / 2)
                                .Polar(0, jambWidth)
                                .Polar(Methods.rad315, doorSize)
                            , Methods.rad135
                            , Methods.rad045
                            , Methods.rad315
                            , 0
                            , Methods.rad225
                            , Methods.rad135
                            , Methods.rad045
                            , Methods.rad315
                            , 0.198912
                            );

                        doorLowRight = makeDoorPolyline2d(
                            drawDoubleDoors
                            , jambsOnOff
                            , wallWidth
                            , Methods.rad270
                            , startPoint
                                .Polar(Methods.rad090, (wallWidth - jambDepth) / 2)
                                .Polar(0, jambWidth + doorOpening())
                                .Polar(Methods.rad225, doorSize)
                            , Methods.rad045
                            , Methods.rad135
                            , Methods.rad225
                            , Methods.rad180
                            , Methods.rad315
                            , Methods.rad045
                            , Methods.rad135
                            , Methods.rad225
                            , -0.198912
                            );
                    }
                    // Each leaf is appended before applyDoorXData reads its ObjectId, because the
                    // id only exists once the entity is in the database.
                    if (doorUpLeft != null) {
                        doorUpLeft.Layer = doorLayer?.Name ?? "0";
                        addEntityToBlockDefinition(acTrans, acBlkTblRec, doorUpLeft);
                        applyDoorXData(xDataDoorUL, doorUpLeft.ObjectId);
                    }
                    if (doorUpRight != null) {
                        doorUpRight.Layer = doorLayer?.Name ?? "0";
                        addEntityToBlockDefinition(acTrans, acBlkTblRec, doorUpRight);
                        applyDoorXData(xDataDoorUR, doorUpRight.ObjectId);
                    }
                    if (doorLowLeft != null) {
                        doorLowLeft.Layer = doorLayer?.Name ?? "0";
                        addEntityToBlockDefinition(acTrans, acBlkTblRec, doorLowLeft);
                        applyDoorXData(xDataDoorLL, doorLowLeft.ObjectId);
                    }
                    if (doorLowRight != null) {
                        doorLowRight.Layer = doorLayer?.Name ?? "0";
                        addEntityToBlockDefinition(acTrans, acBlkTblRec, doorLowRight);
                        applyDoorXData(xDataDoorLR, doorLowRight.ObjectId);
                    }
                    // Jambs are drawn only when door leaves are enabled. The JambClass result is
                    // added only when it produced a polyline.
                    if (jambsOnOff) {
                        Point3d jamb01Start = jambOneStartPoint();
                        JambClass jamb01 = new JambClass(jamb01Start, jambWidth, jambDepth, doorJambLayer);
                        if (jamb01.jamb2d != null) {
                            addEntityToBlockDefinition(acTrans, acBlkTblRec, jamb01.jamb2d);
                            applyDoorXData(xDataDoorJamb, jamb01.jamb2d.ObjectId);
                        }

                        Point3d jamb02Start = jambTwoStartPoint();
                        JambClass jamb02 = new JambClass(jamb02Start, jambWidth, jambDepth, doorJambLayer);
                        if (jamb02.jamb2d != null) {
                            addEntityToBlockDefinition(acTrans, acBlkTblRec, jamb02.jamb2d);
                            applyDoorXData(xDataDoorJamb, jamb02.jamb2d.ObjectId);
                        }
                    }
                }

                // The opening lines are drawn even when drawDoor is false. They cross the wall
                // thickness at each end of the opening.
                Line opening01 = new Line(openingLine01StartPoint(), openingLine01EndPoint());
                Line opening02 = new Line(openingLine02StartPoint(), openingLine02EndPoint());
                if (opening01 != null) {
                    opening01.Layer = wallLayer?.Name ?? "0";
                    addEntityToBlockDefinition(acTrans, acBlkTblRec, opening01);
                    opening02.Layer = wallLayer?.Name ?? "0";
                    addEntityToBlockDefinition(acTrans, acBlkTblRec, opening02);
                    // Both lines are appended first so that their handles exist. Each line's xdata
                    // then stores the handle of the other line, which links the pair, along with
                    // wallHeight and doorHeight.
                    Wall2.applyWallXData(Wall.xDataWallOpeningJamb, opening02.Handle.ToString(), wallHeight, doorHeight, opening01.ObjectId);
                    Wall2.applyWallXData(Wall.xDataWallOpeningJamb, opening01.Handle.ToString(), wallHeight, doorHeight, opening02.ObjectId);
                }
                // The block and everything appended to it are kept only once the transaction
                // commits; disposing it without a commit discards them.
                acTrans.Commit();
            }
        }
        /// <summary>
        /// Appends the entity to the block record and registers it with the transaction. Callers
        /// rely on this happening before they read ObjectId or Handle.
        /// </summary>
        static void addEntityToBlockDefinition(Transaction acTrans, BlockTableRecord btr, Entity ent) {
            btr.AppendEntity(ent);
            acTrans.AddNewlyCreatedDBObject(ent, true);
        }
        /// <summary>
        /// Bottom-left corner of the first jamb, centred in the wall: (0, 3) with defaults. If the
        /// wall width or jamb depth is not positive, the origin is returned instead.
        /// </summary>
        static Point3d jambOneStartPoint() {
            if (wallWidth > 0 && jambDepth > 0)
                return startPoint.Polar(Methods.rad090, jambY());
            else
                return Point3d.Origin;
        }
        /// <summary>
        /// The second jamb sits one opening plus one jamb further along X: 120 + 4 = 124 with
        /// defaults, giving (124, 3). The fallback (x, 0, 0) matches startPoint only because the
        /// constructors always reset startPoint to the origin.
        /// </summary>
        static Point3d jambTwoStartPoint() {
            double x = doorOpening() + jambWidth;
            if (wallWidth > 0 && jambWidth > 0 && jambDepth > 0)
                return jambOneStartPoint().Polar(0, x);
            else
                return new Point3d(x, 0, 0);
        }
        /// <summary>
        /// Clear width between the jambs: two leaves for double doors (2 × 60 = 120), otherwise one
        /// leaf.
        /// </summary>
        static double doorOpening() {
            return drawDoubleDoors ? doorSize * 2 : doorSize;
        }
        static Point3d openingLine01StartPoint() {
            return startPoint;
        }
        static Point3d openingLine01EndPoint() {
            return startPoint.Polar(Methods.rad090, wallWidth);
        }
        /// <summary>
        /// With doors the opening includes both jambs: 120 + 2 × 4 = 128 with defaults. Without
        /// doors it is only doorOpening().
        /// </summary>
        static Point3d openingLine02StartPoint() {
            if (drawDoor)
                return startPoint.Polar(0, doorOpening() + 2 * jambWidth);
            else
                return startPoint.Polar(0, doorOpening());
        }
        static Point3d openingLine02EndPoint() {
            return openingLine02StartPoint().Polar(Methods.rad090, wallWidth);
        }
        static double jambXRight() {
            return doorSize - jambWidth;
        }
        /// <summary>
        /// Distance from the wall face to the jamb edge; the jamb depth is centred in the wall
        /// thickness.
        /// </summary>
        static double jambY() {
            return (wallWidth - jambDepth) / 2;
        }
        /// <summary>
        /// Builds one leaf as an open polyline. Points 0 to 4 trace the leaf rectangle: tip, hinge
        /// (angleA), thickness (angleB), back along angleC, and return to the tip. Point 5 is the
        /// closed position, doorSize from the hinge along angleD. The parameters hide the static
        /// drawDoubleDoors, wallWidth and startPoint, but doorSize and doorWidth come from the
        /// statics.
        /// </summary>
        static Polyline2d makeDoorPolyline2d(
            bool drawDoubleDoors
            , bool drawJambs
            , double wallWidth
            , double wallAngle
            , Point3d startPoint
            , double angleA
            , double angleB
            , double angleC
            , double angleD
            , double angleE
            , double angleF
            , double angleG
            , double angleH
            , double bulge) {

            Point3dCollection pts = new Point3dCollection();
            // Without jambs, the tip is pushed half a wall width outward along wallAngle. With the
            // short constructor the upper start moves from 6 to 12, the outer face, and the lower
            // start moves from 6 to 0, the inner face.
            if (!drawJambs)
                startPoint = startPoint.Polar(wallAngle, wallWidth / 2);
            pts.Add(startPoint);
            pts.Add(pts[0].Polar(angleA, doorSize));
            pts.Add(pts[1].Polar(angleB, doorWidth));
            pts.Add(pts[2].Polar(angleC, doorSize));

            pts.Add(pts[0]);
            pts.Add(pts[1].Polar(angleD, doorSize));

            // Double doors add the second leaf from the far hinge, 2 × doorSize along angleD: its
            // open tip (angleE), then its rectangle through angleF, angleG and angleH, and a last
            // point back along angleE. That makes 11 points.
            if (drawDoubleDoors) {
                Point3d tempPoint = pts[1].Polar(angleD, doorSize * 2);
                pts.Add(tempPoint.Polar(angleE, doorSize));
                pts.Add(pts[6].Polar(angleF, doorWidth));
                pts.Add(pts[7].Polar(angleG, doorSize));
                pts.Add(pts[8].Polar(angleH, doorWidth));
                pts.Add(pts[9].Polar(angleE, doorSize));

            }
            DoubleCollection bulges = new DoubleCollection();

            // A bulge applies to the segment from vertex i to the next vertex. Single door (6
            // points): vertices 4 and 5 get the bulge, so only 4→5 is an arc; vertex 5 is last and
            // has no segment. Double door (11 points): 11 / 2 = 5, so vertices 4 and 5 arc from
            // the first tip to the shared closed point and on to the second tip.
            for (int i = 0; i < pts.Count; i++) {
                if (!drawDoubleDoors) {
                    if (i < pts.Count - 2)
                        bulges.Add(0);
                    else
                        bulges.Add(bulge);
                } else {
                    if (i == pts.Count / 2 - 1 || i == pts.Count / 2)
                        bulges.Add(bulge);
                    else
                        bulges.Add(0);
                }
            }

            // The polyline is open, with zero widths and elevation 0, and is built from the
            // collected points and bulges.
            return new Polyline2d(Poly2dType.SimplePoly, pts, 0, false, 0, 0, bulges);

        }

        /// <summary>
        /// The xdata holds the app name first and then the tag string; the app name must come first
        /// for AutoCAD to attach the data.
        /// </summary>
        private static void applyDoorXData(string xDataTitle, ObjectId id) {
            ResultBuffer rb = new ResultBuffer();
            rb.Add(new TypedValue((int)DxfCode.ExtendedDataRegAppName, Commands.psDrawDoorsSoftwareName));
            rb.Add(new TypedValue((int)DxfCode.ExtendedDataAsciiString, xDataTitle));
            dictionaryTools.Methods.AddXData(id, rb);
        }
        #endregion
    }
}
