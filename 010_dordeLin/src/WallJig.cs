/*
 * A drag jig that previews one wall segment in AutoCAD. Sampler asks for the next point, drawing a
 * rubber band from basePoint. It offers Undo once cPoints is above zero and Close once it is above
 * two, and it records a chosen keyword in bUndo or bClose. WorldDraw turns basePoint and
 * cursorPoint into two edge lines through Methods.getPoints, labels the left edge with its length,
 * and marks the cursor with a circle. The fields are public so calling code can set and read them
 * between drags.
 */
using System.Windows.Forms;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.GraphicsInterface;

using nordeTix;

namespace dordeLin {
    public class WallJig : DrawJig {

        private static Plane planeXY = new Plane(new Point3d(0, 0, 0), Vector3d.ZAxis);
        /// <summary>
        /// Static initializers run once, on first use of the class, so these fields keep the
        /// document that was active at that moment.
        /// </summary>
        private static Autodesk.AutoCAD.ApplicationServices.Document acActiveDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
        private static Autodesk.AutoCAD.DatabaseServices.Database acCurDb = acActiveDoc.Database;
        private static Autodesk.AutoCAD.EditorInput.Editor acActiveDocEd = acActiveDoc.Editor;

        public Point3d basePoint = Point3d.Origin;
        public Point3d cursorPoint;
        public Line lineLeft;
        public Line lineRight;
        DBText text;
        public int cPoints = 0;
        public bool bUndo = false;
        public bool bClose = false;

        public WallJig() {
        }

        /// <summary>
        /// PreFilterMessage returns true for key-down messages of Space (0x20) and Tab (0x09),
        /// which stops those keys from being passed on.
        /// </summary>
        class JigMessageFilter : IMessageFilter {
            int WM_KEYDOWN = 0x100;

            public bool PreFilterMessage(ref Message m) {
                if (m.Msg == WM_KEYDOWN) {
                    if (m.WParam == (System.IntPtr)0x20 || m.WParam == (System.IntPtr)0x09) {
                        return true;//Consume Space or Tab key
                    }
                }
                return false;
            }
        }

        protected override SamplerStatus Sampler(JigPrompts prompts) {
            JigPromptPointOptions jigOpts = new JigPromptPointOptions("\nSelect a wall point: ");
            jigOpts.UserInputControls = UserInputControls.GovernedByOrthoMode
                | UserInputControls.NullResponseAccepted
                | UserInputControls.NoZeroResponseAccepted
                | UserInputControls.Accept3dCoordinates
                | UserInputControls.GovernedByUCSDetect;
            jigOpts.AppendKeywordsToMessage = true;
            // Keywords depend on progress. For example, with cPoints = 3 the prompt offers both
            // Undo and Close.
            if (cPoints > 0)
                jigOpts.Keywords.Add("Undo");
            if (cPoints > 2)
                jigOpts.Keywords.Add("Close");
            jigOpts.BasePoint = basePoint;
            jigOpts.UseBasePoint = true;
            jigOpts.Cursor = CursorType.RubberBand;

            PromptPointResult res = prompts.AcquirePoint(jigOpts);

            if (res.Status == PromptStatus.Cancel) return SamplerStatus.Cancel;

            if (res.Status == PromptStatus.Keyword) {

                if (res.StringResult.Equals("Undo")) {
                    bUndo = true;
                    return SamplerStatus.OK;
                }
                if (res.StringResult.Equals("Close")) {
                    bClose = true;
                    return SamplerStatus.OK;
                }
            }

            // Reporting NoChange when the cursor has not moved avoids a redraw. A keyword other
            // than Undo or Close also reaches this check.
            if (res.Value.IsEqualTo(cursorPoint)) {
                return SamplerStatus.NoChange;
            } else {
                cursorPoint = res.Value;
                return SamplerStatus.OK;
            }
        }

        protected override bool WorldDraw(WorldDraw draw) {
            // This is the angle of the vector from the cursor back to the base. For base (0,0) and
            // cursor (10,0), the vector is (-10,0) and the angle is π.
            double angle = (basePoint.Convert2d(planeXY) - cursorPoint.Convert2d(planeXY)).Angle;  // Angle in radians
            Point3dCollection p3d = Methods.getPoints(Wall.wallJustification, basePoint, cursorPoint, angle, Wall.halfWallWidth());
            // Nothing is drawn unless exactly four points come back, but true is still returned.
            if (p3d != null && p3d.Count == 4) {
                // A new set of preview entities is built on every redraw, so the previous set is
                // disposed first.
                if (lineLeft != null) lineLeft.Dispose();
                if (lineRight != null) lineRight.Dispose();
                if (text != null) text.Dispose();
                lineLeft = new Line(p3d[0], p3d[1]);
                lineRight = new Line(p3d[2], p3d[3]);

                text = new DBText();
                text.SetDatabaseDefaults();
                text.Height = nordeTix.Methods.screenAspectRatio10();  
                text.Justify = AttachmentPoint.MiddleCenter;
                text.Rotation = angle + Common.Angles.Degrees_Radians_Conversion(180, false);
                text.TextString = nordeTix.Methods.ToDistance(lineLeft.Length); ;
                // The label starts at the midpoint of the left edge and is then moved sideways by
                // a quarter of the wall width.
                Point3d pNew = lineLeft.StartPoint.Polar(lineLeft.Angle, lineLeft.Length / 2);
                pNew = pNew.Polar(lineLeft.Angle + Common.Angles.Degrees_Radians_Conversion(270, false), Wall.wallWidth / 4);
                text.Position = pNew;
                // With MiddleCenter justification the alignment point places the text, so both
                // points are set to the same location.
                text.AlignmentPoint = pNew;

                draw.Geometry.Draw(lineLeft);
                draw.Geometry.Draw(lineRight);
                draw.Geometry.Draw(text);
                // The cursor circle is disposed right after drawing, unlike the lines and text,
                // which stay in fields.
                using (Circle circle = new Circle(cursorPoint, Vector3d.ZAxis, 1.5)) draw.Geometry.Draw(circle);
            }
            return true;
        }
        public void Cleanup() {
        }
    }
}
