/*
 * Displays a caller-supplied polyline as a transient highlight. Any transient already shown for
 * the same object is erased first, so repeated calls do not stack it.
 */
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.GraphicsInterface;
using Autodesk.AutoCAD.Colors;

namespace nordeTix {
    public class highlightPolyline {

        public static void highlightPline(Polyline tgPolyline) {
            ClearTGPolyline(tgPolyline);
            IntegerCollection flags = new IntegerCollection();
            // The caller keeps ownership: nothing here erases this transient later or disposes the
            // polyline.
            TransientManager.CurrentTransientManager.AddTransient(tgPolyline, TransientDrawingMode.DirectShortTerm, 128, flags);
        }

        private static void ClearTGPolyline(Polyline tgPolyline) {
            // A null polyline skips the erase, but highlightPline still passes it on to
            // AddTransient.
            if (tgPolyline != null) {
                IntegerCollection flags = new IntegerCollection();
                TransientManager.CurrentTransientManager.EraseTransient(tgPolyline, flags);
            }
        }
    }
}
