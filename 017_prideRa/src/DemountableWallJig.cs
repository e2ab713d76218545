/*
 * Previews one wall segment while the user drags from the last vertex. Sampler stores the cursor,
 * or the Undo and Close keywords, in public fields. WorldDraw redraws the outline and panel
 * divisions from basePoint to cursorPoint. DemountableWallMethod sets cPoints and basePoint before
 * dragging and reads the results afterwards.
 */
using System;
using System.Windows.Forms;

using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.GraphicsInterface;


using Autodesk.AutoCAD.Runtime;

namespace prideRa
{
    public class DemountableWallJig : DrawJig
    {
        private static DemountableWallJig currentJig;

        private static Plane planeXY = new Plane(new Point3d(0.0, 0.0, 0.0), Vector3d.ZAxis);
        /// <summary>
        /// Static, so these capture the document that is active when the class is first used.
        /// </summary>
        private static Document acActiveDoc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
        private static Database acCurDb = acActiveDoc.Database;
        private static Editor acActiveDocEd = acActiveDoc.Editor;

        public Point3d cursorPoint = new Point3d(); 

        public int justificationIndex = 0;

        public Point3d basePoint = Point3d.Origin;
        /// <summary>
        /// Number of vertices picked so far; it decides which keywords are offered.
        /// </summary>
        public int cPoints = 0;

        public bool bUndo = false;
        public bool bClose = false;

        private DBText text;

        /// <summary>
        /// An unmoved cursor returns NoChange and spares a redraw. A keyword returns OK with its
        /// flag set, and Drag then reports a Keyword status.
        /// </summary>
        protected override SamplerStatus Sampler(JigPrompts prompts)
        {
            JigPromptPointOptions ppo = new JigPromptPointOptions("\nSelect a wall point: ");

            // A bare Enter is accepted and comes back from Drag as a non-OK status.
            ppo.UserInputControls = UserInputControls.GovernedByOrthoMode | UserInputControls.NullResponseAccepted | UserInputControls.NoZeroResponseAccepted | UserInputControls.Accept3dCoordinates | UserInputControls.GovernedByUCSDetect;
            ppo.AppendKeywordsToMessage = true;
            if (cPoints > 0) ppo.Keywords.Add("Undo");
            // Close needs at least three vertices, so the closing segment makes a shape with area.
            if (cPoints > 2) ppo.Keywords.Add("Close");

            ppo.BasePoint = basePoint;
            ppo.UseBasePoint = true;

            PromptPointResult ppr = prompts.AcquirePoint(ppo);

            if (ppr.Status == PromptStatus.Cancel) return SamplerStatus.Cancel;
            else
            {
                if (ppr.Status == PromptStatus.Keyword)
                {
                    if (ppr.StringResult.Equals("Undo")) { bUndo = true; return SamplerStatus.OK; }
                    else if (ppr.StringResult.Equals("Close")) { bClose = true; return SamplerStatus.OK; }
                }

                if (ppr.Value.IsEqualTo(cursorPoint)) { return SamplerStatus.NoChange; }
                else 
                {
                     cursorPoint = ppr.Value; return SamplerStatus.OK; 
                }
            }

        }

        protected override bool WorldDraw(WorldDraw draw)
        {

            double tdpth = DemountableWall.panelDepth;
            double twdth = DemountableWall.panelWidth;

            // Same panel split as DemountableWallMethod, but dist here is measured in 3D while
            // theta is taken in XY. Preview and placed panels agree when both points share Z.
            double theta = (cursorPoint.Convert2d(planeXY) - basePoint.Convert2d(planeXY)).Angle;

            double dirRun = theta;
            double dirRise = theta + Common.Angles.radians090;
            double dirRun_1 = theta + Common.Angles.radians180;
            double dirRise_1 = theta + Common.Angles.radians270;

            double dirRun_Angle = Common.Angles.Degrees_Radians_Conversion(dirRun, true);
            double dirRise_Angle = Common.Angles.Degrees_Radians_Conversion(dirRise, true);
            double dirRun_1_Angle = Common.Angles.Degrees_Radians_Conversion(dirRun_1, true);
            double dirRise_1_Angle = Common.Angles.Degrees_Radians_Conversion(dirRise_1, true);

            double dist = basePoint.DistanceTo(cursorPoint);
            double pnls = Math.Truncate(dist / twdth);
            double actdist = pnls * twdth;
            double lftovr = dist - actdist;

            double strtOffset = lftovr / 2;

            // Two long edges, offset half the depth to the left and right of the base-to-cursor
            // line.
            Point3d pt1 = nordeTix.GeomExt.Polar(basePoint, dirRise, tdpth / 2);
            Point3d pt2 = nordeTix.GeomExt.Polar(cursorPoint, dirRise, tdpth / 2);
            Line centerLine1 = new Line(pt1, pt2);
            draw.Geometry.Draw(centerLine1);

            pt1 = nordeTix.GeomExt.Polar(basePoint, dirRise_1, tdpth / 2);
            pt2 = nordeTix.GeomExt.Polar(cursorPoint, dirRise_1, tdpth / 2);
            Line centerLine2 = new Line(pt1, pt2);
            draw.Geometry.Draw(centerLine2);

            Line topLine = new Line(centerLine1.StartPoint, centerLine2.StartPoint);
            draw.Geometry.Draw(topLine);
            topLine.Dispose();

            // First division line, strtOffset along the wall from the start end.
            pt1 = nordeTix.GeomExt.Polar(centerLine1.StartPoint, dirRun, strtOffset);

            pt2 = nordeTix.GeomExt.Polar(centerLine2.StartPoint, dirRun, strtOffset);

            topLine = new Line(pt1, pt2);
            draw.Geometry.Draw(topLine);
            topLine.Dispose();

            // Each pass steps one panel width and draws a line across the full depth. With length
            // 100 and width 36 the divisions fall at 14, 50 and 86.
            Point3d sp = pt1;
            for (int i =0; i< pnls;i++)
            {
                pt1 = nordeTix.GeomExt.Polar(sp, dirRun, twdth);
                pt2 = nordeTix.GeomExt.Polar(pt1, dirRise_1, tdpth);
                topLine = new Line(pt1, pt2);
                draw.Geometry.Draw(topLine);
                topLine.Dispose();

                sp = pt1;
            }

            // Closes the far end. These lines are never added to a database, so each is disposed
            // after drawing.
            topLine = new Line(centerLine1.EndPoint, centerLine2.EndPoint);
            draw.Geometry.Draw(topLine);
            topLine.Dispose();
            centerLine1.Dispose();
            centerLine2.Dispose();

            return true;
        }

        /// <summary>
        /// Flips justificationIndex between 0 and 1; any other value becomes 1 if it was 0, else 0.
        /// </summary>
        public void MoveOffsetIndex()
        {
            if (justificationIndex == 0)
                justificationIndex = 1;
            else
                justificationIndex = 0;
        }

        public void Cleanup()
        {
        }

        /// <summary>
        /// Watches key-down messages: Tab flips the current jig's justification and is consumed,
        /// while every other message passes on.
        /// </summary>
        class JigMessageFilter : IMessageFilter
        {
            int WM_KEYDOWN = 0x100;

            public bool PreFilterMessage(ref Message m)
            {
                if (m.Msg == this.WM_KEYDOWN)
                {

                    switch ((int)m.WParam)
                    {
                        case 9: //Tab Key.

                            currentJig.MoveOffsetIndex();
                            Cursor.Position = Cursor.Position;
                            return true;
                    }
                }
                return false;
            }
        }
    }
}
