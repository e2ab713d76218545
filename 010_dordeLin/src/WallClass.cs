/*
 * Builds the two parallel edge lines of one straight wall from a start point, an end point and a
 * width. Each constructor stores the endpoints, the width and any neighbouring edge lines, then
 * calls makeLines, which gets four raw points from Methods.getPoints using Wall.wallJustification.
 * The first two points form the left edge and the last two form the right edge. Each edge's ends
 * are then replaced by points from nordeTix.Methods.inters against the previous and next walls'
 * matching edges, when those are given. Width, endpoints and rawPoints are static, so each new
 * instance overwrites the values every other instance sees.
 */
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.DatabaseServices;
using AcApp = Autodesk.AutoCAD.ApplicationServices.Application;
using Autodesk.AutoCAD.EditorInput;
using nordeTix;
using Common;
using Autodesk.AutoCAD.Runtime;

namespace dordeLin
{
    public class WallClass
    {
        /// <summary>
        /// Static, so it holds the width of the most recently constructed wall, not of this
        /// instance.
        /// </summary>
        static double width { get; set; }
        public static Point3dCollection rawPoints { get; set; }
        public static Point3d startPoint { get; set; }
        public static Point3d endPoint { get; set; }

        // keep track of current, prev and next lines
        Point3d leftStartPoint { get; set; }
        Point3d leftEndPoint { get; set; }
        Point3d rightStartPoint { get; set; }
        Point3d rightEndPoint { get; set; }

        Line prevLeftLine { get; set; }
        Line prevRightLine { get; set; }
        public Line leftLine { get; set; }
        public Line rightLine { get; set; }
        Line nextLeftLine { get; set; }
        Line nextRightLine { get; set; }

        public double leftLength { get; set; }
        public double rightLength { get; set; }
        public WallClass(Point3d _startPoint, Point3d _endPoint, double _width)
        {
            startPoint = _startPoint;
            endPoint = _endPoint;
            width = _width;
            makeLines();
        }
        /// <summary>
        /// Used when only the preceding wall is known: its edges adjust this wall's start ends,
        /// while the far ends stay at the raw points.
        /// </summary>
        public WallClass(Point3d _startPoint, Point3d _endPoint, double _width, Line _prevLeftLine, Line _prevRightLine)
        {
            startPoint = _startPoint;
            endPoint = _endPoint;
            width = _width;
            prevLeftLine = _prevLeftLine;
            prevRightLine = _prevRightLine;
            makeLines();
        }
        /// <summary>
        /// The next lines come before the previous lines in this argument order.
        /// </summary>
        public WallClass(Point3d _startPoint, Point3d _endPoint, double _width, Line _nextLeftLine, Line _nextRightLine,  Line _prevLeftLine, Line _prevRightLine)
        {
            startPoint = _startPoint;
            endPoint = _endPoint;
            width = _width;
            nextLeftLine = _nextLeftLine;
            nextRightLine = _nextRightLine;
            prevLeftLine = _prevLeftLine;
            prevRightLine = _prevRightLine;
            makeLines();
        }
        void makeLines()
        {
            // The angle and half width both read the static fields assigned just before, so those
            // fields must be set before this call.
            rawPoints = Methods.getPoints(Wall.wallJustification, startPoint, endPoint, angleBtwPoints(), halfWallWidth());

            leftLine = lineLeft();
            rightLine = lineRight();

            // The lengths are taken after the ends have been adjusted by neighbouring lines, so
            // the left and right lengths can differ.
            leftLength = leftLine.Length;
            rightLength = rightLine.Length;
        }
        private double halfWallWidth()
        {
            return width / 2.0;
        }
        private double angleBtwPoints()
        {
            Plane plane = new Plane(new Point3d(0, 0, 0), Vector3d.ZAxis);
            // The vector runs from end to start, so for start (0,0) and end (10,0) it is (-10,0)
            // and the angle is π, not 0.
            double ang = (startPoint.Convert2d(plane) - endPoint.Convert2d(plane)).Angle;
            return ang;
        }
        private double angle090() // for... left
        {
            double fromDeg = Common.Angles.Degrees_Radians_Conversion(90);
            double ang1 = angleBtwPoints();
            double ang = ang1 + fromDeg;
            return ang;
        }
        double angle270() // for... right
        {
           double fromDeg =  Common.Angles.Degrees_Radians_Conversion(270);
            double ang1 = angleBtwPoints();
            double ang = ang1 + fromDeg;
            return ang;
        }
        private Line lineLeft()
        {
            Point3d cTestPointA = startPoint;
            Point3d cTestPointB = endPoint;
            // Only a four-point result is accepted. Otherwise, or if getLinePoints does not give
            // two points, null is returned.
            if (rawPoints != null && rawPoints.Count == 4)
            {
                Line leftLine = null;
                Point3dCollection points = new Point3dCollection();
                points.Add(rawPoints[0]);
                points.Add(rawPoints[1]);
                Point3dCollection cPoints = getLinePoints(points, prevLeftLine, nextLeftLine);
                if (cPoints != null && cPoints.Count == 2)
                {
                    leftLine = new Line(cPoints[0], cPoints[1]);
                    return leftLine;
                }
            }
            return null;
        }
     
        private Line lineRight()
        {
            Point3d cTestPointA = startPoint;
            Point3d cTestPointB = endPoint;
            if (rawPoints != null && rawPoints.Count == 4)
            {
                Line rightLine = null;
                Point3dCollection points = new Point3dCollection();
                // The right edge uses raw points 2 and 3, adjusted against the right lines of the
                // neighbouring walls.
                points.Add(rawPoints[2]);
                points.Add(rawPoints[3]);
                Point3dCollection cPoints = getLinePoints(points, prevRightLine, nextRightLine);
                if (cPoints != null && cPoints.Count == 2)
                {
                    rightLine = new Line(cPoints[0], cPoints[1]);
                    return rightLine;
                }
            }
            return null;
        }
        

        /// <summary>
        /// Returns the two input points, with the first replaced using prevLine and the second
        /// using nextLine. When a neighbour is null or inters returns null, the raw point is kept.
        /// The result is null unless exactly two points are passed in.
        /// </summary>
        private Point3dCollection getLinePoints(Point3dCollection points, Line prevLine, Line nextLine)
        {
            if (points != null && points.Count == 2)
            {
                Point3d a, b;
                a = points[0];
                if (prevLine != null)
                {
                    // Called with the raw segment, not with adjusted points, and only the first
                    // returned point is used.
                    Point3d[] atis = nordeTix.Methods.inters(prevLine.StartPoint, prevLine.EndPoint, points[0], points[1], false);
                   if(atis !=null) a = atis[0];
                }
                b = points[1];
                if (nextLine != null)
                {
                   // This also uses the raw segment, so the start adjustment above has no effect
                   // on this result.
                   Point3d[] b1 = nordeTix.Methods.inters(nextLine.StartPoint, nextLine.EndPoint, points[0], points[1], false);
                    if (b1 != null)b=b1[0];
                }

                bool use = true;
                
                    Point3dCollection ecuts = new Point3dCollection();
                    ecuts.Add(a);
                    ecuts.Add(b);
                   
                return ecuts;
            }
            return null;
        }
       
    }
}
