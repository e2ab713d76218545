/*
 * Compares numbers and points within a small tolerance, so that angles computed by the geometry
 * match the rounded constants of Common.Angles (which differ from the exact values by about 1e-8).
 */
using System;
using Autodesk.AutoCAD.Geometry;

namespace nordeTix
{
    public class Comparer
    {
        public static double tolerance = 1e-6;

        public static bool Equals(double d0, double d1)
        {
            return Math.Abs(d0 - d1) <= tolerance;
        }

        public static bool Equals(Point3d p0, Point3d p1)
        {
            return Equals(p0.X, p1.X) && Equals(p0.Y, p1.Y) && Equals(p0.Z, p1.Z);
        }

        /// <summary>
        /// True when d equals any of the values.
        /// </summary>
        public static bool Equals(double d, double[] values)
        {
            foreach (double value in values)
                if (Equals(d, value)) return true;
            return false;
        }
    }
}
