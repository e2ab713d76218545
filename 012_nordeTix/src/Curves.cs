/*
 * Tests whether a point lies on a curve in two ways. One treats any exception from GetDistAtPoint
 * as off the curve. The other compares the distance to the closest point with the global
 * EqualPoint tolerance.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace nordeTix {
	public class Curves {
		public bool isPointOnCurveGDAP(Curve cv, Point3d pt) {
			try {
				double distAtPnt = cv.GetDistAtPoint(pt);
				return true;
			} catch {
				return false;
			}
		}
		public bool isPointOnCurveGCP(Curve cv, Point3d pt) {
			try {
				Point3d ptOn = cv.GetClosestPointTo(pt, false);
				return (((pt - ptOn).Length) <= Tolerance.Global.EqualPoint);
			} catch {
				return false;
			}
		}
	}
}
