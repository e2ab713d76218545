// nordeTix's geometry helpers that the other parts call.
using System;
using Autodesk.AutoCAD.Geometry;
using Xunit;
using nt = global::nordeTix;
using static nordeTix.GeomExt;

namespace Program.Tests.nordeTix
{
    public class LibraryTests
    {
        [Fact]
        public void Inters_FindsTheCrossing_AndOnSegmentNeedsBothSegmentsToReachIt()
        {
            Point3d[] ips = nt.Methods.inters(new Point3d(0, 0, 0), new Point3d(10, 0, 0), new Point3d(5, -5, 0), new Point3d(5, 5, 0), true);
            Assert.Single(ips);
            Assert.True(nt.Comparer.Equals(ips[0], new Point3d(5, 0, 0)));
            Assert.Null(nt.Methods.inters(new Point3d(0, 0, 0), new Point3d(10, 0, 0), new Point3d(5, 1, 0), new Point3d(5, 5, 0), true));
            Assert.Single(nt.Methods.inters(new Point3d(0, 0, 0), new Point3d(10, 0, 0), new Point3d(5, 1, 0), new Point3d(5, 5, 0), false));
        }

        [Fact]
        public void AngleChecks_AcceptTheRoundedAngleConstants()
        {
            // Common.Angles holds 8-digit radians, so opposite directions still count as one angle.
            Assert.True(nt.Methods.areSameAngle(Common.Angles.radians270, Math.PI / 2));
            Assert.True(nt.Methods.areSameAngle(Math.PI, 0.0));
            Assert.False(nt.Methods.areSameAngle(0.0, Common.Angles.radians090));
            Assert.Equal(0.0, nt.Methods.is360(2 * Math.PI));
        }

        [Fact]
        public void PolarAndIsBetween_WalkAlongALine()
        {
            Point3d start = new Point3d(1, 1, 0);
            Point3d end = start.Polar(Common.Angles.radians045, Math.Sqrt(8));
            Assert.True(nt.Comparer.Equals(end, new Point3d(3, 3, 0)));
            Assert.True(start.midPoint(end).isBetween(start, end));
            Assert.False(new Point3d(2, 2.1, 0).isBetween(start, end));
        }

        // A layer colour saved as RGB (Set Layers) comes back with its zero channels; a saved index that is no number falls back to ACI 1.
        [Fact]
        public void CreateColor_KeepsZeroRgbChannels_AndFallsBackOnText()
        {
            Assert.Equal(System.Drawing.Color.FromArgb(0, 128, 0).ToArgb(), nt.Colors.createColor("ByColor", "3", "0", "128", "0").ColorValue.ToArgb());
            Assert.Equal(1, nt.Colors.createColor("ByAci", "red", "", "", "").ColorIndex);
        }
    }
}
