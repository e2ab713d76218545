/*
 * Shows a moving dash pattern along one line for a fixed time rather than following the cursor.
 * highlightLineWithTgTimer stores the line and angle, then redraws 100 times with a 500 ms sleep
 * between redraws, blocking the calling thread for about 50 seconds. Each redraw clears the
 * previous transients and draws every eighth segment, and the position comes from widthIndex
 * carried over from the last pass. Everything is cleared at the end.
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
using System.Threading;

namespace nordeTix {
    public class Highlight2 {
        static Polyline[] tgPolylines = new Polyline[0];
        /// <summary>
        /// Persists across redraws and across calls, so each pass starts where the last one stopped
        /// and the dashes appear to move.
        /// </summary>
        static int widthIndex = 1;
        static Plane planeXY = new Plane(new Point3d(0, 0, 0), Vector3d.ZAxis);

        public static void highlightLineWithTgTimer(DwgDoc doc, Line _targetLine) {
            acActiveDocEd = doc.Editor;
            acCurDb = doc.Database;

            targetLine = _targetLine;
            lineAngle = targetLine.Angle;
            for (int i = 0; i < 100; i++) {
                DrawTGPolylines();
                Thread.Sleep(500);
            }
            ClearTGPolyline();
        }

        private static void DrawTGPolylines() {
            ClearTGPolyline();
            tgPolylines = new Polyline[0];

            screenRatio = Methods.screenAspectRatio();
            // Example: a length of 100 with a ratio of 2 gives 12 segments. A count of 0 skips the
            // loop.
            nPlines = (int)(Math.Truncate(targetLine.Length / screenRatio)) / 4;
            plineLength = targetLine.Length / nPlines;

            Point3d pt1 = targetLine.StartPoint;
            Point3d pt2 = GeomExt.Polar(pt1, lineAngle, plineLength);
            for (int i = 0; i < nPlines; i++) {
                // No colour is set here, so dashes use the database default from
                // SetDatabaseDefaults.
                if (widthIndex % 8 == 0) {
                    Polyline flyPolyline = new Polyline(2);
                    flyPolyline.AddVertexAt(0, pt1.Convert2d(planeXY), 0.0, 1.00, 1.00);
                    flyPolyline.AddVertexAt(0, pt2.Convert2d(planeXY), 0.0, 1.00, 1.00);
                    flyPolyline.SetDatabaseDefaults();
                    flyPolyline.ConstantWidth = Methods.screenAspectRatio(5);
                    IntegerCollection flags = new IntegerCollection();
                    TransientManager.CurrentTransientManager.AddTransient(flyPolyline, TransientDrawingMode.DirectShortTerm, 128, flags);
                    tgPolylines = (Polyline[])Common.Methods.ResizeArray(tgPolylines, tgPolylines.Length + 1);
                    tgPolylines[tgPolylines.Length - 1] = flyPolyline;
                }
                pt1 = GeomExt.Polar(pt1, lineAngle, plineLength);
                pt2 = GeomExt.Polar(pt2, lineAngle, plineLength);
                widthIndex++;
                if (widthIndex > 8) widthIndex = 1;
            }
        }

        private static void ClearTGPolyline() {
            if (tgPolylines.Length > 0) {
                IntegerCollection flags = new IntegerCollection();
                for (int i = 0; i < tgPolylines.Length; i++) {
                    TransientManager.CurrentTransientManager.EraseTransient(tgPolylines[i], flags);
                    tgPolylines[i].Dispose();
                }
            }
            // Reset even when the array is already empty, so the next redraw always appends to a
            // fresh array.
            tgPolylines = new Polyline[0];
        }

        static Line targetLine;
        static double screenRatio;
        static double nPlines;
        static double plineLength;
        static double lineAngle;
        static Editor acActiveDocEd;
        static Database acCurDb;
    }
}
