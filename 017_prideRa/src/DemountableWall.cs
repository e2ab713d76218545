/*
 * Lets the user draw a demountable wall as a chain of segments and fills each segment with closed
 * rectangular panel outlines tagged by extended data. DemountableWallMethod keeps the vertices
 * and, per segment, the ids of the panels it laid, so Undo from DemountableWallJig can erase
 * exactly the last segment. applyWallXData writes the tag that isDemountablePanel reads back.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Windows;

using ax = Autodesk.AutoCAD.Internal;

using System.Windows.Forms;



[assembly: CommandClass(typeof(prideRa.DemountableWall))]
namespace prideRa
{
    public partial class DemountableWall
    {
        /// <summary>
        /// Panel depth across the wall and width along it; DemountableWallJig reads the same
        /// fields, so the preview matches the placed panels.
        /// </summary>
        public static double panelDepth = 3;
        public static double panelWidth = 36;
        public static double panelHeight = 96;
        public static int wallJustification = 0;
        public static int wallEndCap = 0;

        /// <summary>
        /// Stored as the second extended-data value on each placed panel; isDemountablePanel
        /// compares against it.
        /// </summary>
        public static string xDataPanelSeg =
            "DemountableWallPanel";

        /// <summary>
        /// Set when a drag undid a segment and cleared at the start of each pass, so it describes
        /// only the current pass.
        /// </summary>
        public static bool bUndo = false;

        private static Plane planeXY = new Plane(new Point3d(0.0, 0.0, 0.0), Vector3d.ZAxis);

        private static string sLnSlctd =
            prideRa.Properties.Settings.Default.sLineSelected;
        private static string sY =
            prideRa.Properties.Settings.Default.sYes;
        private static string sN =
            prideRa.Properties.Settings.Default.sNo;
        private static string sNot =
            prideRa.Properties.Settings.Default.sNot;


        /// <summary>
        /// Runs the wall command with one loop pass per vertex: it drags a jig from the last
        /// vertex, then either undoes or draws one segment. Cancelling the start-point prompt
        /// leaves the command.
        /// </summary>
        public static void DemountableWallMethod()
        {
            Document activeDocument = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Editor editor = activeDocument.Editor;
            Database database = activeDocument.Database;

            

            PromptResult _pr = null;
            // Wall vertices in picking order; pts[0] is the start point, which Close reuses.
            Point3dCollection pts = new Point3dCollection();
            BlockTableRecord btr;
            SelectionSet ss = null;
            // Gets one entry per segment, so while any vertex exists its count is pts.Count minus
            // one, and undo pops both.
            List<ObjectIdCollection> segmentPanels = new List<ObjectIdCollection>(); // the panels each segment laid, for undo
            
            bool bkeepgoing = true;

            do
            {
                if (DemountableWall.bUndo) DemountableWall.bUndo = false;

                nordeTix.DistanceInput.bDistanceInputForm = true;

                // Asked only when no vertex exists: on the first pass, or after undoing the lone
                // start point.
                if (pts.Count == 0)
                {
                    PromptPointOptions ppo1 = new PromptPointOptions("Wall start point: ");
                    PromptPointResult PPR1 = editor.GetPoint(ppo1);
                    if (PPR1.Status != PromptStatus.OK) return;
                    _pr = null;

                    pts.Add(PPR1.Value);
                }

                // A fresh jig for each segment; cPoints lets it offer Undo from one vertex on and
                // Close from three.
                DemountableWallJig _jig = new DemountableWallJig();
                _jig.cPoints = pts.Count;
                
                _pr = null;

                if (pts.Count > 0) _jig.basePoint = pts[pts.Count-1];

                _pr = editor.Drag(_jig);

                _jig.Cleanup();

                if (_pr.Status == PromptStatus.OK || _pr.Status == PromptStatus.Keyword)
                {
                    if (_jig.bUndo && pts.Count > 0) //if undo, remove from pts collections and erase the last segment's panels
                    {
                        bUndo = _jig.bUndo;

                        // With only the start point left, pts empties and the next pass asks for a
                        // new start.
                        pts.Remove(pts[pts.Count - 1]);

                        using (Transaction tg = activeDocument.TransactionManager.StartTransaction())
                        {
                            btr = (BlockTableRecord)tg.GetObject(database.CurrentSpaceId, OpenMode.ForWrite, false);
                            if (segmentPanels.Count > 0)
                            {
                                foreach (ObjectId panelId in segmentPanels[segmentPanels.Count - 1]) tg.GetObject(panelId, OpenMode.ForWrite).Erase();
                                segmentPanels.RemoveAt(segmentPanels.Count - 1);
                            }

                            tg.Commit();
                        }
                    }
                    else
                    {
                        // Close repeats the start point as the new vertex, so the last segment
                        // runs back to pts[0].
                        if (_jig.bClose) pts.Add(pts[0]);
                        else pts.Add(_jig.cursorPoint);

                        ss = selectionSetTools.Methods.ssGetAtPoint(pts[pts.Count - 1]);
                        using (Transaction tr = activeDocument.TransactionManager.StartTransaction())
                        {
                            btr = (BlockTableRecord)tr.GetObject(database.CurrentSpaceId, OpenMode.ForWrite, false);
                            ObjectIdCollection panels = new ObjectIdCollection();
                            segmentPanels.Add(panels);

                            Point2d pt1;
                            Point2d pt2;
                            Point2d pt3;
                            Point2d pt3_1;
                            Polyline plinePanel;

                            // The segment runs from the previous vertex to the new one, flattened
                            // to XY, so Z plays no part in angle or length.
                            Point2d pt2d_1 = pts[pts.Count - 2].Convert2d(planeXY);
                            Point2d pt2d_2 = pts[pts.Count - 1].Convert2d(planeXY);

                            double tdpth = panelDepth;
                            double twdth = panelWidth;
                            // theta is the segment direction; +90 degrees points to its left side,
                            // +270 to its right and +180 back along it.
                            double theta = (pt2d_2 - pt2d_1).Angle;

                            double dirRun = theta;
                            double dirRise = theta + Common.Angles.radians090;
                            double dirRun_1 = theta + Common.Angles.radians180;
                            double dirRise_1 = theta + Common.Angles.radians270;

                            double dirRun_Angle = Common.Angles.Degrees_Radians_Conversion(dirRun, true);
                            double dirRise_Angle = Common.Angles.Degrees_Radians_Conversion(dirRise, true);
                            double dirRun_1_Angle = Common.Angles.Degrees_Radians_Conversion(dirRun_1, true);
                            double dirRise_1_Angle = Common.Angles.Degrees_Radians_Conversion(dirRise_1, true);

                            // Whole panels fill the length and the rest is split between two end
                            // pieces. For example, 100 long with width 36 gives 2 panels (72),
                            // leftover 28 and strtOffset 14. A segment shorter than one panel gets
                            // only the two end pieces.
                            double dist = pt2d_1.GetDistanceTo(pt2d_2);
                            double pnls = Math.Truncate(dist / twdth);
                            double actdist = pnls * twdth;
                            double lftovr = dist - actdist;

                            double strtOffset = lftovr / 2;

                            // Corners of the start piece: step half the depth to the right, run
                            // strtOffset along the wall, then cross the full depth. The outline is
                            // therefore centred on the wall line.
                            pt1 = nordeTix.GeomExt.Polar(pt2d_1, dirRise_1, tdpth / 2); //start
                            pt2 = nordeTix.GeomExt.Polar(pt1, dirRun, strtOffset); //half left over
                            pt3 = nordeTix.GeomExt.Polar(pt2, dirRise, tdpth); //panel depth
                            pt3_1 = nordeTix.GeomExt.Polar(pt3, dirRun_1, strtOffset);

                            plinePanel = new Polyline(4);
                            plinePanel.AddVertexAt(0, pt1, 0.0, 0.0, 0.0);
                            plinePanel.AddVertexAt(1, pt2, 0.0, 0.0, 0.0);
                            plinePanel.AddVertexAt(2, pt3, 0.0, 0.0, 0.0);
                            plinePanel.AddVertexAt(3, pt3_1, 0.0, 0.0, 0.0);
                            plinePanel.Closed = true;

                            btr.AppendEntity(plinePanel);
                            tr.AddNewlyCreatedDBObject(plinePanel, true);

                            // Tag the panel and record its id, so undo can erase it with the rest
                            // of this segment.
                            applyWallXData(xDataPanelSeg, plinePanel.ObjectId);
                            panels.Add(plinePanel.ObjectId);

                            // sp walks the wall line, starting where the first full panel begins.
                            Point2d sp = nordeTix.GeomExt.Polar(pt2d_1, dirRun, strtOffset);

                            for (int i = 0; i < pnls; i++)
                            {
                                pt1 = nordeTix.GeomExt.Polar(sp, dirRise_1, tdpth / 2); //start
                                pt2 = nordeTix.GeomExt.Polar(pt1, dirRun, twdth);
                                pt3 = nordeTix.GeomExt.Polar(pt2, dirRise, tdpth); //panel depth
                                pt3_1 = nordeTix.GeomExt.Polar(pt3, dirRun_1, twdth); //panel width

                                plinePanel = new Polyline(4);
                                plinePanel.AddVertexAt(0, pt1, 0.0, 0.0, 0.0);
                                plinePanel.AddVertexAt(1, pt2, 0.0, 0.0, 0.0);
                                plinePanel.AddVertexAt(2, pt3, 0.0, 0.0, 0.0);
                                plinePanel.AddVertexAt(3, pt3_1, 0.0, 0.0, 0.0);
                                plinePanel.Closed = true;

                                btr.AppendEntity(plinePanel);
                                tr.AddNewlyCreatedDBObject(plinePanel, true);

                                applyWallXData(xDataPanelSeg, plinePanel.ObjectId);
                                panels.Add(plinePanel.ObjectId);

                                sp = nordeTix.GeomExt.Polar(sp, dirRun, twdth);
                            }

                            // After the loop sp sits at strtOffset plus pnls widths, so this end
                            // piece reaches the vertex exactly: 14 + 72 + 14 = 100.
                            pt1 = nordeTix.GeomExt.Polar(sp, dirRise_1, tdpth / 2); //start
                            pt2 = nordeTix.GeomExt.Polar(pt1, dirRun, strtOffset); //half left over
                            pt3 = nordeTix.GeomExt.Polar(pt2, dirRise, tdpth); //panel depth
                            pt3_1 = nordeTix.GeomExt.Polar(pt3, dirRun_1, strtOffset);

                            plinePanel = new Polyline(4);
                            plinePanel.AddVertexAt(0, pt1, 0.0, 0.0, 0.0);
                            plinePanel.AddVertexAt(1, pt2, 0.0, 0.0, 0.0);
                            plinePanel.AddVertexAt(2, pt3, 0.0, 0.0, 0.0);
                            plinePanel.AddVertexAt(3, pt3_1, 0.0, 0.0, 0.0);
                            plinePanel.Closed = true;

                            btr.AppendEntity(plinePanel);
                            tr.AddNewlyCreatedDBObject(plinePanel, true);

                            applyWallXData(xDataPanelSeg, plinePanel.ObjectId);
                            panels.Add(plinePanel.ObjectId);

                            // A segment's panels are committed together; if anything throws first,
                            // disposing the transaction aborts them all.
                            tr.Commit();
                        }
                    }
                }

                // ss is replaced but never cleared. Once it is non-null it alone decides, and any
                // objects found at a vertex stop the command.
                if (ss != null)
                {
                    if (ss.Count > 0) bkeepgoing = false;
                }
                else
                {
                    // With no selection yet, Undo keeps going, any other non-OK result (Close,
                    // Enter or cancel) stops, and a picked point keeps going.
                    if (bUndo && _pr.Status == PromptStatus.Keyword) bkeepgoing = true;
                    else if (_pr.Status != PromptStatus.OK) bkeepgoing = false;
                    else if (!(!bUndo && _pr.Status != PromptStatus.OK) || !bkeepgoing && pts[0] != pts[pts.Count - 1]) bkeepgoing = true;
                }
            } while (bkeepgoing);
        }

        /// <summary>
        /// Writes the application name, then xDataTitle. isDemountablePanel reads index 1 of this
        /// buffer, so the order must stay.
        /// </summary>
        public static void applyWallXData(String xDataTitle, ObjectId objectIdToAddXdataTo)
        {
            if (Common.valid.str(xDataTitle) && !objectIdToAddXdataTo.IsNull)
            {
                ResultBuffer newEntityData = new ResultBuffer();

                newEntityData.Add(new TypedValue((int)DxfCode.ExtendedDataRegAppName, Commands.psDemountableWallSoftwareName)); //current software 
                newEntityData.Add(new TypedValue((int)DxfCode.ExtendedDataAsciiString, xDataTitle));

                dictionaryTools.Methods.AddXData(objectIdToAddXdataTo, newEntityData);
            }
        }

        public static ObjectId checkForDemountablePanelInSS(SelectionSet ss)
        {
            if (ss != null && ss.GetObjectIds().Length != 0 && isDemountablePanel(ss.GetObjectIds()[0])) return ss.GetObjectIds()[0];
            else return ObjectId.Null;
        }
        /// <summary>
        /// Prompts until a panel is picked or the pick comes back null or empty, then returns the
        /// panel id or ObjectId.Null.
        /// </summary>
        public static ObjectId getDemountablePanel() { return checkForDemountablePanelInSS(ssGetDemountablePanel()); }

        public static void isDemountablePanel()
        { bool isit = isDemountablePanel(getDemountablePanel()); Autodesk.AutoCAD.ApplicationServices.Application.ShowAlertDialog(string.Format("{0},{1}{2} a Demountable Panel.", (isit ? sY : sN), sLnSlctd, (isit ? "" : sNot))); }

        /// <summary>
        /// True only when the object has xdata under the software name whose second value equals
        /// xDataPanelSeg.
        /// </summary>
        public static bool isDemountablePanel(ObjectId id)
        { if (!id.IsNull) { ResultBuffer rb = dictionaryTools.Methods.GetXData(id, Commands.psDemountableWallSoftwareName); if (rb != null) if (rb.AsArray()[1].Value.ToString() == xDataPanelSeg) return true; } return false; }

        public static SelectionSet ssGetDemountablePanel() { return ssGetDemountablePanel("Select demountable wall panel: "); }
        /// <summary>
        /// Re-prompts while the user picks something that is not a panel. A null or empty result
        /// ends the loop and is returned as it is.
        /// </summary>
        public static SelectionSet ssGetDemountablePanel(string prompt)
        {
            SelectionSet ss;

            do { ss = selectionSetTools.Methods.ssGetSingleLine(prompt); }
            while (ss != null && ss.GetObjectIds().Length != 0 && !isDemountablePanel(ss.GetObjectIds()[0]));

            return ss;
        }

    }
}
