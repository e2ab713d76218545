/*
 * Tests whether a point lies on a lightweight polyline. It walks the vertex indices, builds 3D
 * geometry for each line or arc segment, and asks that segment whether the point is on it.
 */
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.ApplicationServices;

namespace nordeTix
{
    public class Polylines
    {
        public bool isPointOnPolyline(Polyline pl, Point3d pt)
        {
            bool boolPointOnPline = false;
            // On an open polyline the last index starts no segment, so its type is neither Arc nor
            // Line and it is skipped.
            for (int i = 0; i < pl.NumberOfVertices; i++)
            {
                Curve3d seg = null;
                SegmentType segType = pl.GetSegmentType(i);
                if (segType == SegmentType.Arc)
                    seg = pl.GetArcSegmentAt(i);
                else if (segType == SegmentType.Line)
                    seg = pl.GetLineSegmentAt(i);
                if (seg != null)
                {
                    // IsOn uses the default geometric tolerance, so a point a tiny distance off
                    // the curve still counts.
                    boolPointOnPline = seg.IsOn(pt);
                    if (boolPointOnPline)
                    {
                        // The first hit ends the loop, so later segments cannot reset the result
                        // to false.
                        break;
                    }
                }
            }
            return boolPointOnPline;
        }


    }
}
