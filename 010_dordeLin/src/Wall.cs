/*
 * Draws double-line walls in the active AutoCAD drawing. WallMethod shows a settings dialog, then
 * keeps dragging a WallJig from the last picked point, and WallClass turns each picked segment
 * into a pair of parallel Lines that get wall xdata naming their partner line. Settings such as
 * width, height, end caps and intersections live in static fields shared with the dialog and jig,
 * and the per-command selection results are static too. These are reset at the start of each
 * command and filled by isStartedOnWall and isEndedOnWall before the finishing code reads them.
 * Once picking stops, an open run is either trimmed into the existing walls it starts or ends on,
 * using breakLine, or capped, while a closed run has its first and last segments joined at their
 * intersections.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Colors;
using Common;
using selectionSetTools;
using nordeTix;
using layerTools;

namespace dordeLin
{
    /// <summary>
    /// Holds the wall-drawing settings and the command that uses them; every member is static, so
    /// the values carry over from one command to the next in the same session.
    /// </summary>
    public class Wall
    {
        /// <summary>
        /// When true, each new wall line gets its own colour index (1, 2, 3 and so on), which makes
        /// the order of segments visible.
        /// </summary>
        public static bool dev = false;
        /// <summary>
        /// Builds a backslash-separated path of the form Software\{company}\{software name} from
        /// the two shared names.
        /// </summary>
        public static string regFolder = string.Format("Software\\{0}\\{1}", psCommon.Methods.companyName, Commands.psDrawWallsSoftwareName);
        /// <summary>
        /// Starts at 0, and WallMethod draws nothing unless the dialog leaves both this and
        /// wallHeight above 0.
        /// </summary>
        public static double wallWidth = 0;
        /// <summary>
        /// Default height written into each line's xdata; it is the first entry of
        /// defaultWallHeights.
        /// </summary>
        public static double wallHeight = 96;
        public static int wallJustification = 0;
        /// <summary>
        /// Chooses end caps for open runs: 1 caps only the start, 2 caps only the end, and 3 or 4
        /// cap both ends; any other value adds no caps.
        /// </summary>
        public static int wallEndCap = 0;
        /// <summary>
        /// When true, an open run that starts or ends on an existing wall is trimmed into it
        /// instead of being capped.
        /// </summary>
        public static bool wallIntersections = true;
        public static int wallPickSize = 0;
        /// <summary>
        /// Set when the last jig action was an undo; it is cleared at the top of each loop pass,
        /// and while it is true the finishing trim, cap and close steps are skipped.
        /// </summary>
        public static bool bUndo = false;

        /// <summary>
        /// The five groups below in order: 1/2 drywall, 5/8 drywall, then the 4, 6 and 8 inch block
        /// widths.
        /// </summary>
        public static double[] defaultWallWidths = new double[] { 4.5, 6.5, 8.25, 4.75, 6.75, 9.5, 3.625, 5.625, 7.625 };
        public static double[] halfInchDrywall = new double[] { 4.5, 6.5, 8.25 };
        public static double[] fiveEighthDrywall = new double[] { 4.75, 6.75, 9.5 };
        public static double[] fourInchBlock = new double[] { 3.625 };
        public static double[] sixInchBlock = new double[] { 5.625 };
        public static double[] eightInchBlock = new double[] { 7.625 };
        public static string halfInchDrywallLabel = " (1/2 Drywall)";
        public static string fiveEighthDrywallLabel = " (5/8 Drywall)";
        public static string fourInchBlockLabel = " (4\" Block)";
        public static string sixInchBlockLabel = " (6\" Block)";
        public static string eightInchBlockLabel = " (8\" Block)";
        /// <summary>
        /// Strings written as the first text value of a line's xdata, so other code can tell wall
        /// segments, opening jambs and end caps apart.
        /// </summary>
        public static string xDataWallSeg = "wallSegment";
        public static string xDataWallOpeningJamb = "openingJamb";
        public static string xDataEndCap = "endCap";

        public static double[] defaultWallHeights = new double[] { 96, 102, 108, 114, 120, 126, 132 };

        /// <summary>
        /// Selection state for the two ends of the run. WallMethod resets all of it,
        /// isStartedOnWall and isEndedOnWall fill the cursor sets and id arrays, and the finishing
        /// code fills the intersection arrays.
        /// </summary>
        public static SelectionSet startPointSelectionSetCursor = null;
        public static SelectionSet startPointSelectionSetLeft = null;
        public static SelectionSet startPointSelectionSetRight = null;
        public static SelectionSet endPointSelectionSetCursor = null;
        public static SelectionSet endPointSelectionSetLeft = null;
        public static SelectionSet endPointSelectionSetRight = null;
        public static ObjectId[] idsStartCursor = null;
        public static ObjectId[] idsStartLeft = null;
        public static ObjectId[] idsStartRight = null;
        public static ObjectId[] idsEndCursor = null;
        public static ObjectId[] idsEndLeft = null;
        public static ObjectId[] idsEndRight = null;
        public static Point3d[] intersStartLeft = null;
        public static Point3d[] intersStartRight = null;
        public static Point3d[] intersEndLeft = null;
        public static Point3d[] intersEndRight = null;

        /// <summary>
        /// Runs the wall command. It shows the dialog, picks a start point, then drags one segment
        /// at a time. Picked points build up in ptColl, and leftLines and rightLines keep one line
        /// per segment at matching indexes. Picking ends when a picked point lands on existing
        /// geometry, or when the jig returns a status other than OK and no undo is pending. The
        /// finishing step then runs.
        /// </summary>
        public static void WallMethod()
        {
            Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;
            // Clears the results of any earlier run, so that values from a previous command are
            // not read by mistake.
            startPointSelectionSetCursor = null;
            startPointSelectionSetLeft = null;
            startPointSelectionSetRight = null;
            endPointSelectionSetCursor = null;
            endPointSelectionSetLeft = null;
            endPointSelectionSetRight = null;
            idsStartCursor = null;
            idsStartLeft = null;
            idsStartRight = null;
            idsEndCursor = null;
            idsEndLeft = null;
            idsEndRight = null;
            intersStartLeft = null;
            intersStartRight = null;
            intersEndLeft = null;
            intersEndRight = null;
            WallForm wForm = new WallForm();
            Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(wForm);

            // The dialog is expected to set the width and height; if it leaves either at 0 or
            // below, no drawing is done.
            if (wallWidth > 0 && wallHeight > 0)
            {
                LayerTableRecord ltrWall = layers.wallLayer();
                // Falls back to the current layer when no wall layer is available.
                if (ltrWall == null)
                    ltrWall = layerTools.Methods.getLayer(SysVarsGet.getCLayer());
                PromptResult pr = null;

                Point3dCollection ptColl = new Point3dCollection();

                BlockTableRecord btr;
                Line[] leftLines = new Line[0];
                Line[] rightLines = new Line[0];

                int colorIdx = 1;
                SelectionSet ss = null;
                bool bCont = true;

                do
                {
                    if (bUndo == true)
                    {
                        bUndo = false;
                    }
                    // Flag shared with the distance-input code. It is set for the whole picking
                    // loop and cleared on every way out: at the cancelled start pick and at the
                    // end of the method.
                    DistanceInput.bDistanceInputForm = true;


                    // A start point is asked for only while the list is empty, so after every
                    // point has been undone the user is asked for a new start point.
                    if (ptColl.Count == 0)
                    {
                        PromptPointOptions p2 = new PromptPointOptions("Wall start point: ");

                        PromptPointResult ppt = ed.GetPoint(p2);

                        if (ppt.Status != PromptStatus.OK)
                        {
                            DistanceInput.bDistanceInputForm = false;
                            return;
                        }
                        pr = null;

                        ptColl.Add(ppt.Value);
                    }

                    WallJig wJig = new WallJig();

                    // Tells the jig how many points are already fixed, and anchors its rubber band
                    // at the last one.
                    wJig.cPoints = ptColl.Count;
                    pr = null;

                    if (ptColl.Count > 0) { wJig.basePoint = ptColl[ptColl.Count - 1]; }
                    pr = ed.Drag(wJig);

                    // Undo and close arrive through Cancel or Keyword as well as OK, so all three
                    // are handled here.
                    if (pr.Status == PromptStatus.OK || pr.Status == PromptStatus.Cancel || pr.Status == PromptStatus.Keyword)
                    {
                        wJig.Cleanup();
                        
                        // Undo drops the last point and erases the newest left and right lines,
                        // keeping the point list and both line arrays in step.
                        if (wJig.bUndo == true && ptColl.Count > 0)
                        {
                            bUndo = wJig.bUndo;

                            ptColl.RemoveAt(ptColl.Count - 1);
                            using (Transaction tr = doc.TransactionManager.StartTransaction())
                            {
                                btr = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);

                                // Erasing happens only when both arrays still hold a segment;
                                // after undoing the start point alone there are no lines to
                                // remove.
                                if (leftLines.Length > 0 && rightLines.Length > 0)
                                {
                                    Line lineLeft = (Line)tr.GetObject(leftLines[leftLines.Length - 1].ObjectId, OpenMode.ForWrite);
                                    Line LineRight = (Line)tr.GetObject(rightLines[rightLines.Length - 1].ObjectId,OpenMode.ForWrite);

                                    lineLeft.Erase();
                                    LineRight.Erase();

                                    leftLines[leftLines.Length - 1] = null;
                                    rightLines[rightLines.Length - 1] = null;


                                    leftLines = (Line[])Common.Methods.ResizeArray(leftLines, leftLines.Length - 1);
                                    rightLines = (Line[])Common.Methods.ResizeArray(rightLines, rightLines.Length - 1);
                                }


                                tr.Commit();
                            }
                        }
                        else
                        {
                            // Closing repeats the first point, so ptColl[0] equals the last point;
                            // both the loop test and the finishing step check this to recognise a
                            // closed run.
                            if (wJig.bClose) { ptColl.Add(ptColl[0]); }
                            else { ptColl.Add(wJig.cursorPoint); }

                            // Saves what lies under the new point; a non-empty result later ends
                            // the loop, because the wall has reached existing geometry.
                            ss = selectionSetTools.Methods.ssGetAtPoint(ptColl[ptColl.Count - 1]);

                            Line lastLineLeft = null;
                            Line lastLineRight = null;

                            WallClass wc;

                            // The first segment has no previous lines to join; later segments pass
                            // the previous pair so that WallClass can fit the new lines to them.
                            if (leftLines.Length == 0 && rightLines.Length == 0)
                            {
                                wc = new WallClass(ptColl[ptColl.Count - 2], ptColl[ptColl.Count - 1], wallWidth);
                            }
                            else
                            {
                                lastLineLeft = leftLines[leftLines.Length - 1];
                                lastLineRight = rightLines[rightLines.Length - 1];

                                wc = new WallClass(ptColl[ptColl.Count - 2], ptColl[ptColl.Count - 1], wallWidth, lastLineLeft, lastLineRight);
                            }

                            // A segment is kept only when both sides have a non-zero length, so a
                            // pick on the previous point adds no lines.
                            if (Comparer.Equals(wc.leftLength, 0) == false && Comparer.Equals(wc.rightLength, 0) == false)
                            {
                                Line lineLeft = wc.leftLine;
                                Line lineRight = wc.rightLine;

                                lineLeft.Layer = ltrWall.Name;
                                lineRight.Layer = ltrWall.Name;

                                // Grows both arrays by one and puts the new pair at the end,
                                // keeping index i of each array on the same segment.
                                leftLines = (Line[])Common.Methods.ResizeArray(leftLines, leftLines.Length + 1);
                                leftLines[leftLines.Length - 1] = lineLeft;
                                rightLines = (Line[])Common.Methods.ResizeArray(rightLines, rightLines.Length + 1);
                                rightLines[rightLines.Length - 1] = lineRight;


                                if (dev == true)
                                {
                                    lineLeft.ColorIndex = colorIdx;
                                    colorIdx++;
                                    lineRight.ColorIndex = colorIdx;
                                    colorIdx++;
                                }

                                if (lineLeft != null && lineRight != null)
                                {
                                    using (Transaction tr = doc.TransactionManager.StartTransaction())
                                    {
                                        btr = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);

                                        // The lines must be appended first, because they only get
                                        // a handle and an ObjectId once they are in the database,
                                        // and the xdata calls below use both.
                                        btr.AppendEntity(lineLeft);
                                        tr.AddNewlyCreatedDBObject(lineLeft, true);
                                        btr.AppendEntity(lineRight);
                                        tr.AddNewlyCreatedDBObject(lineRight, true);

                                        // Each line's xdata stores its partner's handle: the left
                                        // line records the right line's handle, and the right line
                                        // records the left line's.
                                        applyWallXData(xDataWallSeg,
                                                       lineRight.Handle.ToString(),
                                                       wallHeight,
                                                       lineLeft.ObjectId
                                                       );
                                        applyWallXData(xDataWallSeg,
                                                       lineLeft.Handle.ToString(),
                                                       wallHeight,
                                                       lineRight.ObjectId
                                                       );

                                        // When a previous segment exists, its two lines are
                                        // rebuilt through WallClass with the new lines as
                                        // neighbours, and the old lines' end points are moved to
                                        // match. This makes the corner between the two segments
                                        // meet.
                                        if (lastLineLeft != null && lastLineRight != null)
                                        {
                                            Line lastlastLineLeft = null;
                                            Line lastlastLineRight = null;
                                            // Extra neighbour lines are passed to WallClass only
                                            // once at least three segments and three points exist;
                                            // before that they stay null.
                                            if (leftLines.Length - 3 >= 0 && rightLines.Length - 3 >= 0 && ptColl.Count - 3 >= 0)
                                            {
                                                lastlastLineLeft = leftLines[leftLines.Length - 2];
                                                lastlastLineRight = rightLines[rightLines.Length - 2];
                                            }
                                            WallClass wc2 = new WallClass(
                                                ptColl[ptColl.Count - 3],
                                                ptColl[ptColl.Count - 2],
                                                wallWidth,
                                                lineLeft,
                                                lineRight,
                                                lastlastLineLeft,
                                                lastlastLineRight
                                                );

                                            Line lineLeft2 = wc2.leftLine;
                                            Line lineRight2 = wc2.rightLine;

                                            if (lineLeft2 != null && lineRight2 != null)
                                            {
                                                Line slclLeft2 = (Line)tr.GetObject(lastLineLeft.ObjectId, OpenMode.ForWrite);
                                                Line slclRight2 = (Line)tr.GetObject(lastLineRight.ObjectId, OpenMode.ForWrite);

                                                slclLeft2.EndPoint = lineLeft2.EndPoint;
                                                slclRight2.EndPoint = lineRight2.EndPoint;

                                            }
                                        }

                                        tr.Commit();
                                    }
                                }
                            }
                        }
                    }

                    // Landing on any existing entity stops the run. If the selection is empty,
                    // none of the branches below run and bCont keeps its previous value.
                    if (ss != null)
                    {
                        if (ss.Count > 0)
                        {
                            bCont = false;
                        }
                    }
                    else if (bUndo == true && (pr.Status == PromptStatus.Cancel || pr.Status == PromptStatus.Keyword)) { bCont = true; }
                    else if (pr.Status != PromptStatus.OK) { bCont = false; }
                    else if (!(bUndo == false && pr.Status != PromptStatus.OK) || (bCont == false && ptColl[0] != ptColl[ptColl.Count - 1])) { bCont = true; }

                } while (bCont);

                // Trimming, capping and closing run only when the loop did not end on an undo.
                if (bUndo == false)
                {
                    // Open run: the first and last points differ, so each end is either trimmed
                    // into a wall it touches or capped.
                    if (leftLines.Length > 0 && rightLines.Length > 0 && ptColl[0] != ptColl[ptColl.Count - 1])
                    {
                        Line capLeft = null;
                        Line capRight = null;

                        Line startLineLeft = leftLines[0];
                        Line startLineRight = rightLines[0];

                        Point3d startCursorPoint = ptColl[0];
                        Point3d startLineLeftStartPoint = startLineLeft.StartPoint;
                        Point3d startLineRightStartPoint = startLineRight.StartPoint;


                        // isStartedOnWall is called first, even when intersections are off,
                        // because it is the call that fills idsStartCursor, which this loop then
                        // reads.
                        if (isStartedOnWall(startCursorPoint, startLineLeft, startLineRight) && wallIntersections == true)
                        {
                            for (int i = 0; i < idsStartCursor.Length; i++)
                            {
                                Line clsl;

                                using (Transaction tr = doc.TransactionManager.StartTransaction())
                                {
                                    clsl = tr.GetObject(idsStartCursor[i], OpenMode.ForRead) as Line;
                                    tr.Commit();
                                }

                                if (clsl == null) continue;

                                // Intersects the existing line with both new start lines. Only
                                // when both intersections exist is the existing line cut between
                                // them and the new lines pulled back to meet it.
                                intersStartLeft = nordeTix.Methods.inters(clsl.StartPoint, clsl.EndPoint, startLineLeft.StartPoint, startLineLeft.EndPoint, false);

                                intersStartRight = nordeTix.Methods.inters(clsl.StartPoint, clsl.EndPoint, startLineRight.StartPoint, startLineRight.EndPoint, false);

                                if (clsl != null && intersStartLeft != null && intersStartRight != null)
                                {
                                    breakLine(clsl, intersStartLeft[0], intersStartRight[0], ltrWall);

                                    using (Transaction tr = doc.TransactionManager.StartTransaction())
                                    {
                                        Line slsl = (Line)tr.GetObject(startLineLeft.ObjectId, OpenMode.ForWrite);
                                        slsl.StartPoint = intersStartLeft[0];

                                        Line slsr = (Line)tr.GetObject(startLineRight.ObjectId, OpenMode.ForWrite);
                                        slsr.StartPoint = intersStartRight[0];

                                        tr.Commit();
                                    }
                                }
                            }
                        }
                        else if (wallEndCap == 1 || wallEndCap == 3 || wallEndCap == 4)
                        {
                            // The start cap joins the start points of the two first lines across
                            // the wall's width.
                            capLeft = new Line(startLineLeftStartPoint, startLineRightStartPoint);
                        }

                        Line endLineLeft = leftLines[leftLines.Length - 1];
                        // The arrays always have the same length, so indexing the right array with
                        // the left array's length still picks the last right line.
                        Line endLineRight = rightLines[leftLines.Length - 1];

                        Point3d endCursorPoint = ptColl[ptColl.Count - 1];
                        Point3d endLineLeftEndPoint = endLineLeft.EndPoint;
                        Point3d endLineRightEndPoint = endLineRight.EndPoint;

                        if (isEndedOnWall(endCursorPoint, endLineLeft, endLineRight) && wallIntersections == true)
                        {
                            Line cele;

                            using (Transaction tr = doc.TransactionManager.StartTransaction())
                            {
                                // Only the first entity found at the end point is used to trim the
                                // end, while the start end tries every entity found there.
                                cele = (Line)tr.GetObject(idsEndCursor[0], OpenMode.ForRead);
                                tr.Commit();
                            }

                            intersEndLeft = nordeTix.Methods.inters(cele.StartPoint, cele.EndPoint, endLineLeft.StartPoint, endLineLeft.EndPoint, false);

                            intersEndRight = nordeTix.Methods.inters(cele.StartPoint, cele.EndPoint, endLineRight.StartPoint, endLineRight.EndPoint, false);

                            if (cele != null && intersEndLeft != null && intersEndRight != null && intersEndLeft.Length > 0 && intersEndRight.Length > 0)
                            {
                                breakLine(cele, intersEndLeft[0], intersEndRight[0], ltrWall);

                                using (Transaction tr = doc.TransactionManager.StartTransaction())
                                {
                                    Line elel = (Line)tr.GetObject(endLineLeft.ObjectId, OpenMode.ForWrite);
                                    elel.EndPoint = intersEndLeft[0];

                                    Line eler = (Line)tr.GetObject(endLineRight.ObjectId, OpenMode.ForWrite);
                                    eler.EndPoint = intersEndRight[0];

                                    tr.Commit();
                                }
                            }
                        }
                        else if (wallEndCap == 2 || wallEndCap == 3 || wallEndCap == 4)
                        {
                            // The end cap joins the end points of the two last lines.
                            capRight = new Line(endLineLeftEndPoint, endLineRightEndPoint);
                        }

                        if (capLeft != null || capRight != null)
                        {
                            if (capLeft != null)
                                capLeft.Layer = ltrWall.Name;
                            if (capRight != null)
                                capRight.Layer = ltrWall.Name;

                            using (Transaction tr = doc.TransactionManager.StartTransaction())
                            {
                                btr = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);

                                if (capLeft != null)
                                {
                                    btr.AppendEntity(capLeft);
                                    tr.AddNewlyCreatedDBObject(capLeft, true);

                                    // For end-cap xdata the handle argument is only checked for
                                    // being non-empty and is not stored, so the cap's own handle
                                    // is passed.
                                    applyWallXData(xDataEndCap,
                                                   capLeft.Handle.ToString(),
                                                   wallHeight,
                                                   capLeft.ObjectId);
                                }

                                if (capRight != null)
                                {
                                    btr.AppendEntity(capRight);
                                    tr.AddNewlyCreatedDBObject(capRight, true);

                                    applyWallXData(xDataEndCap,
                                                   capRight.Handle.ToString(),
                                                   wallHeight,
                                                   capRight.ObjectId);
                                }

                                tr.Commit();
                            }
                        }
                    }
                    else if (ptColl.Count > 1 && leftLines.Length > 0 && ptColl[0] == ptColl[ptColl.Count - 1])
                    {
                        Line initLL = leftLines[0];
                        Line initLR = rightLines[0];

                        Line termLL = leftLines[leftLines.Length - 1];
                        Line termLR = rightLines[rightLines.Length - 1];

                        // These locals hide the static fields with the same names, so the closing
                        // step leaves those fields unchanged.
                        Point3d[] intersEndLeft = nordeTix.Methods.inters(initLL.StartPoint, initLL.EndPoint, termLL.StartPoint, termLL.EndPoint, false);

                        Point3d[] intersEndRight = nordeTix.Methods.inters(initLR.StartPoint, initLR.EndPoint, termLR.StartPoint, termLR.EndPoint, false);


                        if (intersEndLeft != null && intersEndRight != null)
                        {
                            using (Transaction tr = doc.TransactionManager.StartTransaction())
                            {
                                Line sLL = (Line)tr.GetObject(initLL.ObjectId, OpenMode.ForWrite);
                                sLL.StartPoint = intersEndLeft[0];

                                Line sTL = (Line)tr.GetObject(termLL.ObjectId, OpenMode.ForWrite);
                                sTL.EndPoint = intersEndLeft[0];

                                Line sLR = (Line)tr.GetObject(initLR.ObjectId, OpenMode.ForWrite);
                                sLR.StartPoint = intersEndRight[0];

                                Line sTR = (Line)tr.GetObject(termLR.ObjectId, OpenMode.ForWrite);
                                sTR.EndPoint = intersEndRight[0];

                                tr.Commit();
                            }
                        }
                    }
                }
            }

            DistanceInput.bDistanceInputForm = false;
        }

        /// <summary>
        /// Half the current width, for example 4.5 gives 2.25.
        /// </summary>
        public static double halfWallWidth()
        {
            return (wallWidth / 2);
        }

        /// <summary>
        /// Writes wall xdata onto an existing object. The result buffer holds the application name,
        /// then the title, then the partner handle (only for wall segments), then the height; for
        /// example an end cap gets three values and a wall segment gets four. Nothing is written if
        /// any argument is rejected by the validators or the id is null.
        /// </summary>
        public static void applyWallXData(string xDataTitle, string otherWallLineHandle, double wallHeight, ObjectId objectIdToAddXdataTo)
        {
            if (valid.str(xDataTitle) && valid.str(otherWallLineHandle) && valid.dbl(wallHeight) && objectIdToAddXdataTo.IsNull == false)
            {
                ResultBuffer rb = new ResultBuffer();
                rb.Add(new TypedValue((int)DxfCode.ExtendedDataRegAppName, Commands.psDrawWallsSoftwareName));
                rb.Add(new TypedValue((int)DxfCode.ExtendedDataAsciiString, xDataTitle));
                if (xDataTitle == xDataWallSeg)
                    rb.Add(new TypedValue((int)DxfCode.ExtendedDataHandle, otherWallLineHandle));
                rb.Add(new TypedValue((int)DxfCode.ExtendedDataReal, wallHeight));

                dictionaryTools.Methods.AddXData(objectIdToAddXdataTo, rb);
            }
        }

        /// <summary>
        /// Returns true when something other than the run's own first left and right lines lies
        /// under the start point and the first such entity is a wall. As a side effect it stores
        /// the remaining ids in idsStartCursor for WallMethod to read.
        /// </summary>
        private static bool isStartedOnWall(Point3d startCursorPoint, Line startLineLeft, Line startLineRight)
        {
            startPointSelectionSetCursor = selectionSetTools.Methods.ssGetAtPoint(startCursorPoint);
            if (startPointSelectionSetCursor != null)
            {
                idsStartCursor = selectionSetTools.Methods.ssRemoveEntityFromSS(startPointSelectionSetCursor, startLineLeft.ObjectId);
                // The right line is removed only when something is left after removing the left
                // line; otherwise the start touches nothing else.
                if (idsStartCursor.Length > 0)
                {
                    idsStartCursor = selectionSetTools.Methods.ssRemoveEntityFromSS(idsStartCursor, startLineRight.ObjectId);
                    if (idsStartCursor != null && idsStartCursor.Length > 0 && Methods.isWall(idsStartCursor[0]))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Works like isStartedOnWall but for the end point: it removes the run's last left and
        /// right lines, leaves the remaining ids in idsEndCursor, and checks only the first one.
        /// </summary>
        private static bool isEndedOnWall(Point3d endCursorPoint, Line endLineLeft, Line endLineRight)
        {
            endPointSelectionSetCursor = selectionSetTools.Methods.ssGetAtPoint(endCursorPoint);
            if (endPointSelectionSetCursor != null)
            {
                idsEndCursor = selectionSetTools.Methods.ssRemoveEntityFromSS(endPointSelectionSetCursor, endLineLeft.ObjectId);
                idsEndCursor = selectionSetTools.Methods.ssRemoveEntityFromSS(idsEndCursor, endLineRight.ObjectId);
                if (idsEndCursor != null && idsEndCursor.Length > 0 && Methods.isWall(idsEndCursor[0]))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Cuts an existing wall line at the gap where a new wall meets it. The original keeps its
        /// start point and ends at whichever intersection is nearer to that start, while a new line
        /// runs from the other intersection to the old end point. For example, with a line from
        /// (0,0) to (100,0) and intersections at (40,0) and (46,0), the original becomes
        /// (0,0)-(40,0) and the new line runs (46,0)-(100,0).
        /// </summary>
        private static void breakLine(Line onWall, Point3d intersLeft, Point3d intersRight, LayerTableRecord wallLayer)
        {
            Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Line lineReplacement = null;

            Point3d ogStartPt;
            Point3d ogEndPt;
            Point2d ogStartPt2d;
            Point2d ogEndPt2d;
            // Distances are measured in 2D, so differences in Z do not affect which intersection
            // is treated as nearer.
            Point2d intersLeft2d = intersLeft.Convert2d();
            Point2d intersRight2d = intersRight.Convert2d();

            double distFromStartPtToLeft;
            double distFromStartPtToRight;


            BlockTableRecord btr;

            using (Transaction tr = doc.TransactionManager.StartTransaction())
            {
                // The end point must be read here, before it is overwritten below, because the new
                // piece still has to reach the old end.
                Line slsl = (Line)tr.GetObject(onWall.ObjectId, OpenMode.ForWrite);

                if (slsl != null)
                {
                    ogStartPt = slsl.StartPoint;
                    ogStartPt2d = ogStartPt.Convert2d();
                    ogEndPt = slsl.EndPoint;
                    ogEndPt2d = ogEndPt.Convert2d();

                    distFromStartPtToLeft = ogStartPt2d.GetDistanceTo(intersLeft2d);
                    distFromStartPtToRight = ogStartPt2d.GetDistanceTo(intersRight2d);

                    if (distFromStartPtToLeft < distFromStartPtToRight)
                    {
                        slsl.EndPoint = intersLeft;
                        lineReplacement = new Line(intersRight, ogEndPt);
                    }
                    else
                    {
                        slsl.EndPoint = intersRight;
                        lineReplacement = new Line(intersLeft, ogEndPt);
                    }

                    if (lineReplacement != null)
                    {
                        lineReplacement.Layer = wallLayer.Name;
                        btr = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);
                        btr.AppendEntity(lineReplacement);
                        tr.AddNewlyCreatedDBObject(lineReplacement, true);

                        // The new piece copies the original's partner handle and height, so it
                        // carries the same wall xdata as the line it was cut from.
                        applyWallXData(xDataWallSeg,
                                       Methods.getOtherWallLineHandle(slsl.ObjectId),
                                       Methods.getWallHeight(slsl.ObjectId),
                                       lineReplacement.ObjectId
                                       );
                    }
                }

                tr.Commit();
            }
        }
    }
}
