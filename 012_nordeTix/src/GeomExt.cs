/*
 * Point helpers, callable as static methods or as extensions: the point at an angle and distance
 * (polar), 2D/3D conversion in the XY plane, the midpoint, whether a point lies on the segment
 * between two others, and the angle from one point to another in the XY plane.
 */
using System;
using Autodesk.AutoCAD.Geometry;

namespace nordeTix
{
    public static class GeomExt
    {
        public static Point3d Polar(this Point3d org, double angle, double distance)
        {
            return new Point3d(org.X + distance * Math.Cos(angle), org.Y + distance * Math.Sin(angle), org.Z);
        }

        public static Point2d Polar(this Point2d org, double angle, double distance)
        {
            return new Point2d(org.X + distance * Math.Cos(angle), org.Y + distance * Math.Sin(angle));
        }

        public static Point2d Convert2d(this Point3d pt)
        {
            return new Point2d(pt.X, pt.Y);
        }

        public static Point3d Convert3d(this Point2d pt)
        {
            return new Point3d(pt.X, pt.Y, 0.0);
        }

        public static Point3d midPoint(this Point3d p1, Point3d p2)
        {
            return new Point3d((p1.X + p2.X) / 2.0, (p1.Y + p2.Y) / 2.0, (p1.Z + p2.Z) / 2.0);
        }

        /// <summary>
        /// True when pt lies on the segment p1-p2 (its ends included), within Comparer's tolerance.
        /// </summary>
        public static bool isBetween(this Point3d pt, Point3d p1, Point3d p2)
        {
            return Comparer.Equals(p1.DistanceTo(pt) + pt.DistanceTo(p2), p1.DistanceTo(p2));
        }

        /// <summary>
        /// The angle of the direction from p1 to p2 in the XY plane, from 0 to 2 pi.
        /// </summary>
        public static double getAngle(this Point3d p1, Point3d p2)
        {
            double angle = Math.Atan2(p2.Y - p1.Y, p2.X - p1.X);
            return angle < 0 ? angle + 2 * Math.PI : angle;
        }
    }
}
