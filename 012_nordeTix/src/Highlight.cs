/*
 * Shows a moving dashed highlight over one or two wall lines as transient graphics until the user
 * clicks. A public entry method stores the lines and angle in static fields and calls highlight.
 * highlight turns object snap off, hooks a PointMonitor handler and blocks on GetPoint. On each
 * cursor move the handler erases the previous transients, redraws dash segments along each line
 * and places two legend texts near the cursor. After the click everything is erased, the handler
 * is unhooked and OSMODE is restored.
 */
using System;

using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.GraphicsInterface;
using Autodesk.AutoCAD.Colors;

using DwgDoc = Autodesk.AutoCAD.ApplicationServices.Document;

namespace nordeTix {
    public class Highlight {
        /// <summary>
        /// Chooses whether the monitor draws selectedLine and otherLine, or only targetLine.
        /// </summary>
        static bool twoLines = false;
        /// <summary>
        /// Dash polylines currently shown as transients. ClearTG erases and disposes them, then
        /// resets this to empty.
        /// </summary>
        static Polyline[] tgPolylines = new Polyline[0];
        static MText txt = new MText();
        static DBText txt01 = new DBText();
        static DBText txt02 = new DBText();
        /// <summary>
        /// Cycles from 1 to 8, and a segment is drawn only when it equals 8. It is never reset
        /// between redraws or between the two lines, so the drawn segments shift. With 12 segments,
        /// the first pass draws segment 7 and ends at 5, so the next pass draws segments 3 and 11.
        /// </summary>
        static int widthIndex = 1;
        /// <summary>
        /// Projection plane used to turn 3D points into the 2D vertices a lightweight Polyline
        /// needs.
        /// </summary>
        static Plane planeXY = new Plane(new Point3d(0, 0, 0), Vector3d.ZAxis);

        public static void highlightLineWithTG(DwgDoc doc, Line _targetLine) {
            // Reset here because the flag is static and may still be true from an earlier two-line
            // call.
            twoLines = false;
            targetLine = _targetLine;
            lineAngle = targetLine.Angle;
            highlight(doc);
        }

        public static void highlightLinesWithTG(DwgDoc doc, Line _selectedLine, Line _otherLine) {
            twoLines = true;
            selectedLine = _selectedLine;
            otherLine = _otherLine;
            // Dashes on both lines are stepped along the selected line's angle.
            lineAngle = selectedLine.Angle;
            highlight(doc);
        }

        public static void highlight(DwgDoc doc) {
            acActiveDocEd = doc.Editor;
            acCurDb = doc.Database;
            int osMode = SysVarsGet.getOsMode();
            // With object snap off, the computed point used for the legend stays on the raw
            // cursor.
            SysVarsSet.setOsMode(0);

            PromptPointOptions ppo = new PromptPointOptions("\nClick anywhere to exit:");
            ppo.AllowArbitraryInput = true;

            acActiveDocEd.PointMonitor += new PointMonitorEventHandler(mEditor_PointMonitor);

            // Blocks until the user clicks or types, while the monitor fires on cursor moves. The
            // returned point is ignored.
            acActiveDocEd.GetPoint(ppo);
            // Runs before the handler is removed so the last frame's transients do not stay on
            // screen.
            ClearTG();
            // A new delegate for the same static method compares equal, so this removes the
            // handler added above.
            acActiveDocEd.PointMonitor -= new PointMonitorEventHandler(mEditor_PointMonitor);
            SysVarsSet.setOsMode(osMode);
        }

        private static void mEditor_PointMonitor(object sender, PointMonitorEventArgs e) {
            // Each cursor event rebuilds every transient from scratch.
            ClearTG();
            tgPolylines = new Polyline[0];
            screenRatio = Methods.screenAspectRatio();

            if (twoLines) {
                DrawTGPolyline(e.Context.RawPoint, selectedLine, 1);
                DrawTGPolyline(e.Context.RawPoint, otherLine, 2);
            } else DrawTGPolyline(e.Context.RawPoint, targetLine, 0);

            Point3d pt = e.Context.ComputedPoint;
            // The text height is twice the screen-relative size used as the dash width.
            double txtSz = Methods.screenAspectRatio(5) * 2;
            IntegerCollection flags = new IntegerCollection();

            txt01 = new DBText(); txt01.Height = txtSz;
            // The legend starts txtSz to the right of and txtSz above the cursor, and the second
            // line sits 1.5 times txtSz higher.
            Point3d pos01 = GeomExt.Polar(pt, 0, txtSz);
            pos01 = GeomExt.Polar(pos01, Common.Angles.radians090, txtSz);
            txt01.Position = pos01;
            txt01.Justify = AttachmentPoint.BottomLeft;
            txt01.ColorIndex = 2;
            txt01.TextString = "Yellow is Other Wall Line";
            TransientManager.CurrentTransientManager.AddTransient(txt01, TransientDrawingMode.DirectShortTerm, 128, flags);

            txt02 = new DBText(); txt02.Height = txtSz;
            txt02.Position = GeomExt.Polar(txt01.Position, Common.Angles.radians090, txtSz * 1.5);
            txt02.Justify = AttachmentPoint.BottomLeft;
            txt02.ColorIndex = 1;
            txt02.TextString = "Red = Selected Wall Line";
            TransientManager.CurrentTransientManager.AddTransient(txt02, TransientDrawingMode.DirectShortTerm, 128, flags);
        }

        private static void DrawTGPolyline(Point3d movePoint, Line targetLine, int colorIndex) {
            // Segment count is the truncated ratio of length to screenRatio, divided by 4 using
            // integer division. For a length of 100 and a ratio of 2, that gives 12 segments of
            // about 8.33 each. If the count is 0, the loop never runs and nothing is drawn.
            nPlines = (int)(Math.Truncate(targetLine.Length / screenRatio)) / 4;
            plineLength = targetLine.Length / nPlines;

            Point3d pt1 = targetLine.StartPoint;
            Point3d pt2 = GeomExt.Polar(pt1, lineAngle, plineLength);
            for (int i = 0; i < nPlines; i++) {
                if (widthIndex % 8 == 0) {
                    Polyline flyPolyline = new Polyline(2);
                    flyPolyline.AddVertexAt(0, pt1.Convert2d(planeXY), 0.0, 1.00, 1.00);
                    flyPolyline.AddVertexAt(0, pt2.Convert2d(planeXY), 0.0, 1.00, 1.00);
                    flyPolyline.SetDatabaseDefaults();
                    // The single-line case passes 0, which keeps the database default colour.
                    if (colorIndex > 0 && colorIndex < 256) flyPolyline.ColorIndex = colorIndex;
                    flyPolyline.ConstantWidth = Methods.screenAspectRatio(5);
                    IntegerCollection flags = new IntegerCollection();
                    TransientManager.CurrentTransientManager.AddTransient(flyPolyline, TransientDrawingMode.DirectShortTerm, 128, flags);
                    // The array grows by one for each dash so that ClearTG can find every
                    // transient.
                    tgPolylines = (Polyline[])Common.Methods.ResizeArray(tgPolylines, tgPolylines.Length + 1);
                    tgPolylines[tgPolylines.Length - 1] = flyPolyline;
                }
                pt1 = GeomExt.Polar(pt1, lineAngle, plineLength);
                pt2 = GeomExt.Polar(pt2, lineAngle, plineLength);
                widthIndex++;
                if (widthIndex > 8) widthIndex = 1;
            }
        }

        private static void ClearTG() {
            IntegerCollection flags = new IntegerCollection();
            if (tgPolylines.Length > 0) {
                for (int i = 0; i < tgPolylines.Length; i++) {
                    TransientManager.CurrentTransientManager.EraseTransient(tgPolylines[i], flags);
                    tgPolylines[i].Dispose();
                }
            }
            tgPolylines = new Polyline[0];
            // ClearTG runs at each monitor event and again after GetPoint. The IsDisposed checks
            // keep the same text from being erased and disposed twice.
            if (!txt01.IsDisposed) {
                TransientManager.CurrentTransientManager.EraseTransient(txt01, flags);
                txt01.Dispose();
            }
            if (!txt02.IsDisposed) {
                TransientManager.CurrentTransientManager.EraseTransient(txt02, flags);
                txt02.Dispose();
            }
        }

        static Line targetLine;

        static Line selectedLine;
        static Line otherLine;
        static double screenRatio;
        static double nPlines;
        static double plineLength;
        static double lineAngle;
        static Editor acActiveDocEd;
        static Database acCurDb;
    }
}
