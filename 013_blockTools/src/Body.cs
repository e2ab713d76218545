/*
 * Registers AutoCAD commands and builds symbol block definitions in the active drawing. Most
 * commands in Commands hand the work to Methods, Symbols, wblockAllBlocks or makeSymbols. The
 * nested extension application prints the public static method names of Commands when the assembly
 * loads. makeSymbols first checks by name with Methods.existBlock and skips any block that already
 * exists. It builds a callout block directly; the two arrow shapes are computed as closed
 * polylines and passed to makeBlockWithPlineAndHatch, which stores the outline with a solid hatch
 * as a new block.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Windows;

using nordeTix;

namespace blockTools {
    public class Commands {
        /// <summary>
        /// These properties re-read the active document on every access, so they follow whichever
        /// drawing is current at call time.
        /// </summary>
        public static Document acActiveDoc { get { return Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument; } }
        public static Editor acDocEd { get { return acActiveDoc.Editor; } }
        public static Database acCurDb { get { return acActiveDoc.Database; } }

        [CommandMethod("listAllBlockNames")]
        public static void testAllBlocks() {
            // Each name goes on its own line; the final WriteMessage ends the output with a
            // newline so the next prompt starts cleanly.
            string[] names = Methods.allBlocks(true);
            foreach (string name in names)
                acDocEd.WriteMessage("\n" + name);
            acDocEd.WriteMessage("\n");
        }

        [CommandMethod("makeDetailCut")]
        public static void makeDetailCut() {
            Symbols.makeDetailCut();
        }

        /**************************************************************************/

        [CommandMethod("testGetLayout")]
        public static void testGetLayout() {
            // Only reports whether the lookup returns a non-null ObjectId for this name; the
            // layout itself is not used.
            string name1 = "*Model_Space";
            if (!Methods.getLayout(null, name1).IsNull)
                nordeTix.Methods.pln($"\n{name1} ObjectId is found.");
            else
                nordeTix.Methods.pln($"\n{name1} ObjectId is NOT found.");
        }

        [CommandMethod("testGetLayoutNames")]
        public static void testGetLayoutNames() {
            // Prints each layout name with its zero-based index, separated by a tab.
            string[] names = Methods.getLayoutNames(null);
            for (int i = 0; i < names.Count(); i++)
                nordeTix.Methods.pln($"\n{i.ToString()}\t{names[i]}");
        }

        [CommandMethod("testSelectAllInserts")]
        public static void testSelectAllInserts() {
            Methods.getTypeAttributePaths();
        }

        [CommandMethod("testMakeSymbolsBlocks")]
        public static void testMakeCallout() {
            // The callout circle and its arrow use the same radius, so the arrow's half-circle
            // edge matches the circle.
            makeSymbols.makeCallout("callout", 0.1875);
            makeSymbols.makeCalloutArrow("calloutArrow", 0.1875);
            makeSymbols.makeDetailCutArrow("detailCutArrow");
        }

        /****************************************************************************
         ******************* write all blocks ***************************************
         ****************************************************************************/
        [CommandMethod("wblockAllBlocks")]
        public static void wblockAllBlocks() {
            blockTools.wblockAllBlocks.wblockAllBlocksMethod();
        }

        // Print all commands when debug (optimizations turned OFF)
        public class blockToolsPrintCommands : IExtensionApplication {
            public void Initialize() {
                Assembly assm = Assembly.GetExecutingAssembly();
                object[] atts = assm.GetCustomAttributes(typeof(DebuggableAttribute), false);
                // The DebuggableAttribute has the JIT optimizer disabled in debug builds, so the
                // list prints only when debugging.
                if ((atts.Length > 0) && (atts[0] is DebuggableAttribute debuggableAttribute)) {
                    if (debuggableAttribute.IsJITOptimizerDisabled) {
                        Type commands = typeof(Commands);
                        // Public static property getters such as get_acActiveDoc also count as
                        // methods here. The names printed are C# method names, not the
                        // CommandMethod names.
                        MethodInfo[] publicMethods = commands.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly);

                        string[] methodNames = new string[publicMethods.Length];
                        for (int count = 0; count < publicMethods.Length; count += 1) {
                            MethodInfo method = publicMethods[count];
                            string name = method.Name;

                            Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\n\t{0}", name);

                            //chk for duplicate names
                            if (Array.IndexOf(methodNames, name.ToUpper()) >= 0)
                                Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\tDUPLICATE!");

                            methodNames[count] = name.ToUpper(); //save methodName to array of methodNames
                        }
                    }
                }
            }

            public void Terminate() {
            }
        }
    }

    public class makeSymbols {
        /// <summary>
        /// The fields are initialized in textual order, so basePoint2d can use basePoint and
        /// planeXY; it comes out as (0,0). The angles are in radians.
        /// </summary>
        public static Point3d basePoint = new Point3d(0, 0, 0);
        public static Plane planeXY = new Plane(new Point3d(0, 0, 0), Vector3d.ZAxis);
        public static Point2d basePoint2d = basePoint.Convert2d(planeXY);
        public static double a045 = Common.Angles.Degrees_Radians_Conversion(45);
        public static double a090 = Common.Angles.Degrees_Radians_Conversion(90);
        public static double a270 = Common.Angles.Degrees_Radians_Conversion(270);
        public static double a315 = Common.Angles.Degrees_Radians_Conversion(315);

        public static void makeCallout(string blockName, double radius) {
            if (!Methods.existBlock(blockName)) {
                //get active document and editor; AutoCAD required variables
                Document acDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
                Editor acDocEd = acDoc.Editor;
                Database acCurDb = acDoc.Database;


                // Start transaction
                using (var acTrans = acCurDb.TransactionManager.StartTransaction()) {
                    // Open block table for write
                    BlockTable acBlkTbl = acTrans.GetObject(acCurDb.BlockTableId, OpenMode.ForWrite) as BlockTable;

                    // Create BlockTableRecord
                    BlockTableRecord newBTR = new BlockTableRecord();
                    newBTR.Name = blockName;
                    newBTR.Origin = basePoint;

                    acBlkTbl.Add(newBTR);
                    acTrans.AddNewlyCreatedDBObject(newBTR, true);

                    ObjectIdCollection IDs = new ObjectIdCollection();
                    ObjectIdCollection idcols = new ObjectIdCollection();

                    Circle circle = new Circle(basePoint, Vector3d.ZAxis, radius);
                    newBTR.AppendEntity(circle);
                    acTrans.AddNewlyCreatedDBObject(circle, true);

                    // The line runs across the full diameter and splits the circle into an upper
                    // and a lower half for the two attributes.
                    Line line = new Line(new Point3d(-radius, 0, 0), new Point3d(radius, 0, 0));
                    newBTR.AppendEntity(line);
                    acTrans.AddNewlyCreatedDBObject(line, true);

                    string sn = "Simplex";
                    // Both attributes use the text style id returned here.
                    ObjectId txtStyleId = textTools.Methods.assertOrMakeTextStyle(sn, $"{sn}.shx");

                    Point3d locNum = new Point3d(0, radius / 2, 0);
                    // With MiddleCenter justification, AutoCAD places the text at AlignmentPoint.
                    // Setting it to the same point centers "number" at radius/2 above the base
                    // point and "drawing" at radius/2 below it.
                    AttributeDefinition attDef1 = new AttributeDefinition(locNum, "", "number", "Enter number", txtStyleId);
                    attDef1.Justify = AttachmentPoint.MiddleCenter;
                    attDef1.AlignmentPoint = locNum;
                    newBTR.AppendEntity(attDef1);
                    acTrans.AddNewlyCreatedDBObject(attDef1, true);

                    Point3d locDrawing = new Point3d(0, -radius / 2, 0);
                    AttributeDefinition attDef2 = new AttributeDefinition(locDrawing, "", "drawing", "Enter drawing number", txtStyleId);
                    attDef2.Justify = AttachmentPoint.MiddleCenter;
                    attDef2.AlignmentPoint = locDrawing;
                    newBTR.AppendEntity(attDef2);
                    acTrans.AddNewlyCreatedDBObject(attDef2, true);

                    // Disposing the transaction without Commit would discard the new block.
                    acTrans.Commit(); // Save changes
                }
            }
        }

        public static void makeCalloutArrow(string blockName, double radius) {
            if (!Methods.existBlock(blockName)) {
                // p is the point on the circle at 315°. The line through it at 45° is tangent to
                // the circle there. It meets the vertical line through the base point at len =
                // √2·radius; for radius 0.1875 that is about 0.265.
                Point3d p = basePoint.Polar(a315, radius);

                Point3d[] inters = nordeTix.Methods.inters(basePoint, basePoint.Polar(a270, 1), p, p.Polar(a045, 1), false);
                double len;
                // Only the XY of the intersection is used for the distance. If no intersection is
                // found, the method returns without creating a block.
                if (inters != null)
                    len = basePoint.DistanceTo(new Point3d(inters[0].X, inters[0].Y, 0));
                else return;

                Point2dCollection vertices = new Point2dCollection();
                // Traced points for radius r: (0,-r), (0,-len), (len,0), (0,len), (0,r). The two
                // slanted sides are the tangents at 315° and 45°.
                vertices.Add(basePoint2d.Polar(a270, radius));
                vertices.Add(basePoint2d.Polar(a270, len));
                vertices.Add(basePoint2d.Polar(0, len));
                vertices.Add(basePoint2d.Polar(a090, len));
                vertices.Add(basePoint2d.Polar(a090, radius));

                Polyline pline = new Polyline(vertices.Count);
                pline.SetDatabaseDefaults();
                for (int i = 0; i < vertices.Count; i++) {
                    Point2d vertex = vertices[i];
                    double bo = 0;
                    if (i == 0)
                        bo = 1;
                    // Inserting at index 0 reverses the order, so (0,-r) becomes the last vertex.
                    // Its bulge of 1 turns the closing segment back to (0,r) into a half circle of
                    // radius r centered on the base point.
                    pline.AddVertexAt(0, vertex, bo, 0, 0);
                }
                pline.Closed = true;

                makeBlockWithPlineAndHatch(blockName, basePoint, pline);
            }
        }

        public static void makeDetailCutArrow(string blockName) {
            if (!Methods.existBlock(blockName)) {
                // Traced: p0 = (0.03125,0), p1 = (0.03125,-0.125), p2 = (0.03125,0.125). The 45°
                // line from p1 meets the horizontal through p0 at p3 = (0.15625,0), giving a
                // triangle 0.25 tall whose tip is on the X axis.
                double tl = 0.03125;
                double vl = 0.25;
                double angle = 45;
                double a045 = Common.Angles.Degrees_Radians_Conversion(angle);

                Point3d p0 = basePoint.Polar(0, tl);
                Point3d p1 = p0.Polar(a270, vl / 2);
                Point3d[] inters = nordeTix.Methods.inters(p0, p0.Polar(0, 1), p1, p1.Polar(a045, 1), false);

                Point3d p3 = Point3d.Origin;
                // p3 is set to Origin only so it has a value; with no intersection the method
                // returns and builds nothing.
                if (inters != null)
                    p3 = inters[0];
                else return;
                Point3d p2 = p0.Polar(a090, vl / 2);

                Point2dCollection vertices = new Point2dCollection();
                vertices.Add(p1.Convert2d());
                vertices.Add(p3.Convert2d());
                vertices.Add(p2.Convert2d());

                Polyline pline = new Polyline(vertices.Count);
                pline.SetDatabaseDefaults();
                for (int i = 0; i < vertices.Count; i++) {
                    Point2d vertex = vertices[i];
                    double bo = 0;
                    // All bulges are 0, so every side of the triangle is straight. Inserting at
                    // index 0 only reverses the vertex order.
                    pline.AddVertexAt(0, vertex, bo, 0, 0);
                }
                pline.Closed = true;

                makeBlockWithPlineAndHatch(blockName, basePoint, pline);
            }
        }

        /// <summary>
        /// The basePoint parameter hides the static field and becomes the block origin. The
        /// polyline must not already be in a database, because it is appended to the new block. If
        /// the block name already exists, nothing is added.
        /// </summary>
        public static void makeBlockWithPlineAndHatch(string blockName, Point3d basePoint, Polyline pLine) {
            if (!Methods.existBlock(blockName)) {
                //get active document and editor; AutoCAD required variables
                Document acDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
                Editor acDocEd = acDoc.Editor;
                Database acCurDb = acDoc.Database;


                // Start transaction
                using (var acTrans = acCurDb.TransactionManager.StartTransaction()) {
                    // Open block table for write
                    BlockTable acBlkTbl = acTrans.GetObject(acCurDb.BlockTableId, OpenMode.ForWrite) as BlockTable;

                    // Create BlockTableRecord
                    BlockTableRecord newBTR = new BlockTableRecord();
                    newBTR.Name = blockName;
                    newBTR.Origin = basePoint;

                    acBlkTbl.Add(newBTR);
                    acTrans.AddNewlyCreatedDBObject(newBTR, true);

                    //draw arrow outline
                    newBTR.AppendEntity(pLine);
                    acTrans.AddNewlyCreatedDBObject(pLine, true);

                    ObjectIdCollection IDs = new ObjectIdCollection();

                    // Solid hatch bounded by the outline
                    IDs.Clear();
                    Hatch hat = new Hatch();
                    hat.SetDatabaseDefaults();
                    hat.SetHatchPattern(HatchPatternType.PreDefined, "Solid");
                    IDs.Add(pLine.ObjectId);
                    // The hatch is also stored in the block before AppendLoop. With Associative
                    // off, the loop is copied from the outline, and the hatch does not stay linked
                    // to it.
                    newBTR.AppendEntity(hat);
                    acTrans.AddNewlyCreatedDBObject(hat, true);
                    hat.Associative = false;
                    hat.AppendLoop(HatchLoopTypes.External, IDs);

                    acTrans.Commit(); // Save changes
                }
            }
        }
    }
}
