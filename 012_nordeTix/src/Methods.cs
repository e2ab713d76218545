/*
 * Static helpers for an AutoCAD plug-in: geometric tests on Line entities, signed area and
 * centroid formulas for triangles and polyline arc segments, queries of view and system variables,
 * user messages, conversion between handles and ObjectIds, and command calls. The Line tests open
 * their entities through a transaction on the active document, and the grouping methods call
 * isParallel or isPerpendicular, each of which starts a further transaction nested inside the
 * caller's. Text output goes from pln to streamMessage, then to the command line when a document
 * is open or to a message box when none is, and failures in that chain end in message's error
 * dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.ApplicationServices;

namespace nordeTix
{
    /// <summary>
    /// Stateless apart from its constants: every method works from its arguments, the active
    /// document or system variables.
    /// </summary>
    public static class Methods
    {
        /// <summary>
        /// Platform line separator, kept as a shared field so callers can build text with it.
        /// </summary>
        public static readonly string newLine = Environment.NewLine;

        /// <summary>
        /// Native acedCmd entry point in accore.dll, called with the unmanaged pointer of a
        /// ResultBuffer; runBlockIconCommand is its caller here.
        /// </summary>
        [DllImport("accore.dll", EntryPoint = "acedCmd", CallingConvention = CallingConvention.Cdecl)]
        public extern static int acedCmd(IntPtr resbuf); 

        /// <summary>
        /// Compared against the program name without regard to case in isAutoCAD.
        /// </summary>
        private const string ACAD = "acad";
        /// <summary>
        /// Compared against the program name without regard to case in isWorkSpace.
        /// </summary>
        private const string WORKSPACE = "prjwrksp";

        /// <summary>
        /// Passes to GeomExt.Polar the arc centre, the chord direction turned back by 90°, and the
        /// distance chord³/(12·area), the centre-to-centroid distance of a circular segment. For a
        /// semicircle of radius 1 the chord is 2 and the area is π/2, so the distance is 8/(6π) ≈
        /// 0.424. A negative area from a clockwise arc makes the distance negative, which moves the
        /// point to the other side of the centre.
        /// </summary>
        public static Point2d ArcCentroid(Point2d start, Point2d end, Point2d cen, double area)
        {
            double b = start.GetDistanceTo(end);
            double vAng = (end - start).Angle;
            return GeomExt.Polar(cen, vAng - Math.PI / 2, b * b * b / (12 * area));
        }
        /// <summary>
        /// Area of a circular segment, r²(θ − sin θ)/2. Because θ − sin θ is odd, a negative θ
        /// gives a negative area, so the sign records the direction of the arc. With r = 1 and θ =
        /// π the result is π/2.
        /// </summary>
        public static double ArcAlgebricArea(double rad, double ang)
        {
            return rad * rad * (ang - Math.Sin(ang))/2;
        }
        public static int acadVersion()
        {
            return Application.Version.Major;
        }
        public static string acadVersionStr()
        {
            return Application.Version.Major.ToString();
        }
        public static void alert(String alertMessage)
        {
            Application.ShowAlertDialog(alertMessage);
        }
        /// <summary>
        /// Returns −1 unless both objects are lines with equal angles. In that case it builds a
        /// helper line through l1's start point at l0's angle plus 90° and intersects it with l0,
        /// both taken as unbounded lines. It then returns the angle between the position vectors of
        /// l0's start point and the first intersection point, both measured from the origin.
        /// </summary>
        public static double angleBetweenLines(ObjectId id0, ObjectId id1)
        {
            double angle = -1;
            using (Transaction myT = Application.DocumentManager.MdiActiveDocument.TransactionManager.StartTransaction())
            {
                // A direct cast, so an ObjectId that does not refer to a Line throws
                // InvalidCastException rather than yielding null.
                Line l0 = (Line)myT.GetObject(id0, OpenMode.ForRead);
                Line l1 = (Line)myT.GetObject(id1, OpenMode.ForRead);
                if (l0 != null && l1 != null)
                {
                    if (isParallel(l0.Angle, l1.Angle))
                    {
                        Point3d[] ips = inters(l0.StartPoint, l0.EndPoint, l1.StartPoint, GeomExt.Polar(l1.StartPoint, l0.Angle + Common.Angles.Degrees_Radians_Conversion(90), 1), false);
                        if (ips != null && ips.Length > 0)
                        {
                            angle = l0.StartPoint.GetAsVector().GetAngleTo(ips[0].GetAsVector());
                        }
                    }
                }
                myT.Commit();
            }
            return angle;
        }
        /// <summary>
        /// Checks the pairs (0,1), (0,2) and (1,2) in that order and returns the first parallel
        /// pair. When no pair is parallel both slots stay ObjectId.Null, which callers can test
        /// with IsNull.
        /// </summary>
        public static ObjectId[] areParallel(ObjectId id0, ObjectId id1, ObjectId id2)
        {
            ObjectId[] ids = new ObjectId[2];
            using (Transaction myT = Application.DocumentManager.MdiActiveDocument.TransactionManager.StartTransaction())
            {
                Line l0 = (Line)myT.GetObject(id0, OpenMode.ForRead);
                Line l1 = (Line)myT.GetObject(id1, OpenMode.ForRead);
                Line l2 = (Line)myT.GetObject(id2, OpenMode.ForRead);
                if (l0 != null && l1 != null && l2 != null)
                {
                    if (isParallel(l0.ObjectId, l1.ObjectId))
                    {
                        ids[0] = id0;
                        ids[1] = id1;
                    }
                    else if (isParallel(l0.ObjectId, l2.ObjectId))
                    {
                        ids[0] = id0;
                        ids[1] = id2;
                    }
                    else if (isParallel(l1.ObjectId, l2.ObjectId))
                    {
                        ids[0] = id1;
                        ids[1] = id2;
                    }
                }
                myT.Commit();
            }
            return ids;
        }
        public static ObjectId[] areParallel(ObjectId id0, ObjectId id1, ObjectId id2, ObjectId id3)
        {
           return areParallel(id0, id1, id2, id3, false);
        }
        /// <summary>
        /// Splits four lines into two parallel pairs. On success, slots 0 and 1 hold id0 and its
        /// partner, and slots 2 and 3 hold the remaining pair. The three possible pairings are
        /// tried in order, and all four slots stay ObjectId.Null if none fits.
        /// </summary>
        public static ObjectId[] areParallel(ObjectId id0, ObjectId id1, ObjectId id2, ObjectId id3, bool colorLines)
        {
            ObjectId[] ids = new ObjectId[4];
            using (Transaction myT = Application.DocumentManager.MdiActiveDocument.TransactionManager.StartTransaction())
            {
                Line l0 = (Line)myT.GetObject(id0, OpenMode.ForRead);
                Line l1 = (Line)myT.GetObject(id1, OpenMode.ForRead);
                Line l2 = (Line)myT.GetObject(id2, OpenMode.ForRead);
                Line l3 = (Line)myT.GetObject(id3, OpenMode.ForRead);
                if (l0 != null && l1 != null && l2 != null && l3 != null)
                {
                    if (isParallel(l0.ObjectId, l1.ObjectId) && isParallel(l2.ObjectId, l3.ObjectId))
                    {
                        ids[0] = id0;
                        ids[1] = id1;
                        ids[2] = id2;
                        ids[3] = id3;
                    }
                    else if (isParallel(l0.ObjectId, l2.ObjectId) && isParallel(l1.ObjectId, l3.ObjectId))
                    {
                        ids[0] = id0;
                        ids[1] = id2;
                        ids[2] = id1;
                        ids[3] = id3;
                    }
                    else if (isParallel(l0.ObjectId, l3.ObjectId) && isParallel(l1.ObjectId, l2.ObjectId))
                    {
                        ids[0] = id0;
                        ids[1] = id3;
                        ids[2] = id1;
                        ids[3] = id2;
                    }
                    // Colouring follows the input order, not the paired order, and it happens
                    // whether or not a pairing was found. The lines are upgraded to write so that
                    // the Commit below stores colour indexes 100 to 103.
                    if (colorLines)
                    {
                        l0.UpgradeOpen();
                        l1.UpgradeOpen();
                        l2.UpgradeOpen();
                        l3.UpgradeOpen();
                        l0.ColorIndex = 100;
                        l1.ColorIndex = 101;
                        l2.ColorIndex = 102;
                        l3.ColorIndex = 103;
                    }
                }
                myT.Commit();
            }
            return ids;
        }
        public static ObjectId[] areParallel(ObjectId id0, ObjectId id1, ObjectId id2, ObjectId id3, ObjectId id4, ObjectId id5)
        {
            return areParallel(id0, id1, id2, id3, id4, id5, false);
        }
        /// <summary>
        /// Pairs six lines into three parallel pairs. It first finds id0's partner among the other
        /// five, then hands the remaining four to the four-line overload, which runs in its own
        /// nested transaction and does no colouring.
        /// </summary>
        public static ObjectId[] areParallel(ObjectId id0, ObjectId id1, ObjectId id2, ObjectId id3, ObjectId id4, ObjectId id5, bool colorLines)
        {
            ObjectId[] ids = new ObjectId[6];
            // Starts as four ObjectId.Null values, so if id0 has no partner the IsNull check below
            // fails and slots 2 to 5 stay null.
            ObjectId[] easyIds = new ObjectId[4];
            using (Transaction myT = Application.DocumentManager.MdiActiveDocument.TransactionManager.StartTransaction())
            {
                Line l0 = (Line)myT.GetObject(id0, OpenMode.ForRead);
                Line l1 = (Line)myT.GetObject(id1, OpenMode.ForRead);
                Line l2 = (Line)myT.GetObject(id2, OpenMode.ForRead);
                Line l3 = (Line)myT.GetObject(id3, OpenMode.ForRead);
                Line l4 = (Line)myT.GetObject(id4, OpenMode.ForRead);
                Line l5 = (Line)myT.GetObject(id5, OpenMode.ForRead);
                if (l0 != null && l1 != null && l2 != null && l3 != null && l4 != null && l5 != null)
                {
                    if (isParallel(l0.ObjectId, l1.ObjectId))
                    {
                        ids[0] = id0;
                        ids[1] = id1;
                        easyIds = Methods.areParallel(id2, id3, id4, id5);
                    }
                    else if (isParallel(l0.ObjectId, l2.ObjectId))
                    {
                        ids[0] = id0;
                        ids[1] = id2;
                        easyIds = Methods.areParallel(id1, id3, id4, id5);
                    }
                    else if (isParallel(l0.ObjectId, l3.ObjectId))
                    {
                        ids[0] = id0;
                        ids[1] = id3;
                        easyIds = Methods.areParallel(id1, id2, id4, id5);
                    }
                    else if (isParallel(l0.ObjectId, l4.ObjectId))
                    {
                        ids[0] = id0;
                        ids[1] = id4;
                        easyIds = Methods.areParallel(id1, id2, id3, id5);
                    }
                    else if (isParallel(l0.ObjectId, l5.ObjectId))
                    {
                        ids[0] = id0;
                        ids[1] = id5;
                        easyIds = Methods.areParallel(id1, id2, id3, id4);
                    }
                    // Slots 2 to 5 are filled only when the remaining four lines formed two pairs.
                    // Slots 0 and 1 can still hold id0's pair when they did not.
                    if (!easyIds[0].IsNull && !easyIds[1].IsNull && !easyIds[2].IsNull && !easyIds[3].IsNull)
                    {
                        ids[2] = easyIds[0];
                        ids[3] = easyIds[1];
                        ids[4] = easyIds[2];
                        ids[5] = easyIds[3];
                    }
                    if (colorLines)
                    {
                        l0.UpgradeOpen();
                        l1.UpgradeOpen();
                        l2.UpgradeOpen();
                        l3.UpgradeOpen();
                        l4.UpgradeOpen();
                        l5.UpgradeOpen();
                        l0.ColorIndex = 100;
                        l1.ColorIndex = 101;
                        l2.ColorIndex = 102;
                        l3.ColorIndex = 103;
                        l4.ColorIndex = 104;
                        l5.ColorIndex = 105;
                    }
                }
                myT.Commit();
            }
            return ids;
        }
        public static bool arePerpendicular(ObjectId id0, ObjectId id1, ObjectId id2, ObjectId id3)
        {
            return arePerpendicular(id0, id1, id2, id3, false);
        }
        /// <summary>
        /// True only for the given order: l0∥l1, l2∥l3, l0⊥l2 and l1⊥l3, which is the layout of a
        /// rectangle's sides. Other orderings are not tried, so the caller must pass opposite sides
        /// as (id0, id1) and (id2, id3).
        /// </summary>
        public static bool arePerpendicular(ObjectId id0, ObjectId id1, ObjectId id2, ObjectId id3, bool colorLines)
        {
            bool arePerpendicular = false;
            using (Transaction myT = Application.DocumentManager.MdiActiveDocument.TransactionManager.StartTransaction())
            {
                Line l0 = (Line)myT.GetObject(id0, OpenMode.ForRead);
                Line l1 = (Line)myT.GetObject(id1, OpenMode.ForRead);
                Line l2 = (Line)myT.GetObject(id2, OpenMode.ForRead);
                Line l3 = (Line)myT.GetObject(id3, OpenMode.ForRead);
                if (l0 != null && l1 != null && l2 != null && l3 != null)
                {
                    // Evaluation stops at the first false test, and each test opens its own nested
                    // transaction on the two lines.
                    if (isParallel(l0.ObjectId, l1.ObjectId) && isParallel(l2.ObjectId, l3.ObjectId) && isPerpendicular(l0.ObjectId, l2.ObjectId) && isPerpendicular(l1.ObjectId, l3.ObjectId)) arePerpendicular = true;
                    if (colorLines)
                    {
                        l0.UpgradeOpen();
                        l1.UpgradeOpen();
                        l2.UpgradeOpen();
                        l3.UpgradeOpen();
                        l0.ColorIndex = 100;
                        l1.ColorIndex = 101;
                        l2.ColorIndex = 102;
                        l3.ColorIndex = 103;
                    }
                }
                myT.Commit();
            }
            return arePerpendicular;
        }
        public static bool arePointsEqual(Point3d p0, Point3d p1)
        {
            return Comparer.Equals(p0, p1);
        }
        /// <summary>
        /// True when the angles match under Comparer.Equals or differ by a half turn, so lines
        /// running in opposite directions count as the same orientation. With angle1 = π/4 the
        /// shifted value is 5π/4, so angle0 = 5π/4 returns true.
        /// </summary>
        public static bool areSameAngle(double angle0, double angle1)
        {
            if (Comparer.Equals(angle0, angle1) || Comparer.Equals(angle0, (angle1 > Common.Angles.radians360) ? (angle1 - Common.Angles.radians180) : (angle1 + Common.Angles.radians180)))
                return true;
            return false;
        }
        /// <summary>
        /// True when the two lines have the same or opposite direction and the four
        /// endpoint-to-endpoint directions (start–start, start–end, end–start, end–end) all match
        /// that orientation. In plan this means both lines lie on one infinite line.
        /// </summary>
        public static bool areSamePlane(Line line0, Line line1)
        {
            bool areSame = false;

            Document doc = Application.DocumentManager.MdiActiveDocument;
            using (Transaction myT = doc.TransactionManager.StartTransaction())
            {
                Line l0 = (Line)myT.GetObject(line0.ObjectId, OpenMode.ForRead);
                Line l1 = (Line)myT.GetObject(line1.ObjectId, OpenMode.ForRead);
                // These directions come from the passed Line objects, not from the copies opened
                // below, and they are computed before the null check.
                double aa = getAngleBetween(line0.StartPoint, line1.StartPoint);
                double ab = getAngleBetween(line0.StartPoint, line1.EndPoint);
                double ba = getAngleBetween(line0.EndPoint, line1.StartPoint);
                double bb = getAngleBetween(line0.EndPoint, line1.EndPoint);
                if (l0 != null && l1 != null)
                    if (Comparer.Equals(l0.Angle, l1.Angle) || Comparer.Equals(l0.Angle, (l1.Angle > Common.Angles.radians360) ? (l1.Angle - Common.Angles.radians180) : (l1.Angle + Common.Angles.radians180)))
                        if (areSameAngle(aa, ab) && areSameAngle(aa, ba) && areSameAngle(aa, bb))
                            areSame = true;
                myT.Commit();
            }
            return areSame;
        }
        /// <summary>
        /// Keeps only the angles for which no other entry matches under areSameAngle. An angle that
        /// occurs twice is dropped altogether rather than kept once, so [π/2, π/2, π/4] gives
        /// [π/4].
        /// </summary>
        public static double[] baseAngles(double[] angles)
        {
            double[] baseAngles = new double[0];
            for (int i = 0; i < angles.Length; i++)
            {
                bool hasAngle = false;
                for (int j = 0; j < angles.Length; j++)
                    if (j != i && !hasAngle && areSameAngle(angles[i], angles[j]))
                        hasAngle = true;
                if (!hasAngle)
                {
                    // The result grows by one element per kept angle, so the array length always
                    // equals the number of angles kept.
                    baseAngles = (double[])Common.Methods.ResizeArray(baseAngles, baseAngles.Length + 1);
                    baseAngles[baseAngles.Length - 1] = angles[i];
                }
            }
            return baseAngles;
        }
        /// <summary>
        /// Writes three blank lines, which pushes earlier prompts up the command line.
        /// </summary>
        public static void clearCommandLine()
        {
            for (int i = 0; i < 3; i++)
                Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\n");
        }
        public static void commandLineMessage(String str)
        {
            try
            {
                // Writes only when an active document with an editor exists; otherwise the message
                // is dropped without any error.
                if ((Application.DocumentManager.MdiActiveDocument != null) && (Application.DocumentManager.Count > 0) && (Application.DocumentManager.MdiActiveDocument.Editor != null))
                {
                    Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage(str);
                }
                else
                    return;
            }
            catch (System.Exception ex)
            {
                Methods.message(ex);
            }
        }
        /// <summary>
        /// Returns two opposite corners, lower-left then upper-right, of a square around the view
        /// centre whose half-size is the pick box converted to drawing units.
        /// </summary>
        public static Point3dCollection CursorPts(Editor ed)
        {
            Editor doc;
            if (ed == null)
                doc = Application.DocumentManager.MdiActiveDocument.Editor;
            else
                doc = ed;

            // Scales the pick-box value by view height over screen height. For example, a pick box
            // of 3, a screen height of 600 and a view size of 100 give 3 / 600 × 100 = 0.5. The
            // cast to double keeps the division from becoming integer division.
            double radius = (double)SysVarsGet.getPickBox() / SysVarsGet.getScreenSize().Y * SysVarsGet.getViewSize();
            Matrix3d mat = doc.CurrentUserCoordinateSystem;
            // The centre is taken out of UCS space so the box can be offset along UCS X and Y, and
            // each corner is mapped back with the same matrix.
            Point3d cen = SysVarsGet.getViewCtr().TransformBy(mat.Inverse());
            Point3d smallBox = new Point3d(cen.X - radius, cen.Y - radius, cen.Z).TransformBy(mat);
            Point3d largeBox = new Point3d(cen.X + radius, cen.Y + radius, cen.Z).TransformBy(mat);
            Point3dCollection box = new Point3dCollection();
            box.Add(smallBox);
            box.Add(largeBox);
            return box;
        }
        /// <summary>
        /// Extension method on string, so it can be called as text.DistanceStringTo(); the parsing
        /// itself belongs to Converter.StringToDistance.
        /// </summary>
        public static double DistanceStringTo(this string value)
        {
            return Converter.StringToDistance(value);
        }
        /// <summary>
        /// Collects the distinct angles of the given lines in first-seen order, matching each
        /// line's angle against the angles already collected with Comparer.Equals. Lines are
        /// reopened by their ObjectId, so the input objects only need a valid ObjectId.
        /// </summary>
        public static double[] getAngles(Line[] lines)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            double[] angles = new double[0];
            using (Transaction myT = doc.TransactionManager.StartTransaction())
            {
                for (int i = 0; i < lines.Length; i++)
                {
                    Line l = (Line)myT.GetObject(lines[i].ObjectId, OpenMode.ForRead);
                    if (l != null)
                    {
                        double vAng = l.Angle;

                        // This sets 360 to 0
                        vAng = is360(vAng);

                        if (angles.Length == 0 || !Comparer.Equals(vAng, angles))
                        {
                            angles = (double[])Common.Methods.ResizeArray(angles, angles.Length + 1);
                            angles[angles.Length - 1] = vAng;
                        }
                    }
                }
                myT.Commit();
            }
            return angles;
        }
        /// <summary>
        /// Each of these methods builds a new array on every call, so a caller can modify the
        /// result without affecting later calls.
        /// </summary>
        public static int[] getAnglesAt15IncrementsInts()
        {
            int[] myInts = new int[] { 0, 15, 30, 45, 60, 75, 90, 105, 120, 135, 150, 165, 180, 195, 210, 225, 240, 255, 270, 285, 300, 315, 330, 345 };
            return myInts;
        }
        public static int[] getAnglesAt30IncrementsInts()
        {
            int[] myInts = new int[] { 0, 30, 60, 90, 120, 150, 180, 210, 240, 270, 300, 330 };
            return myInts;
        }
        public static int[] getAnglesAt45IncrementsInts()
        {
            int[] myInts = new int[] { 0, 45, 90, 135, 180, 225, 270, 315 };
            return myInts;
        }
        public static int[] getAnglesAt90IncrementsInts()
        {
            int[] myInts = new int[] { 0, 90, 180, 270 };
            return myInts;
        }
        /// <summary>
        /// Returns the unsigned angle, from 0 to π, between the two direction vectors, or
        /// double.MaxValue if either object is null. Disposing the transaction without Commit
        /// aborts it, which is harmless here because nothing is modified.
        /// </summary>
        public static double getAngleBetween(Line line0, Line line1)
        {
            double angle = double.MaxValue;
            using (Transaction myT = Application.DocumentManager.MdiActiveDocument.TransactionManager.StartTransaction())
            {
                Line l0 = (Line)myT.GetObject(line0.ObjectId, OpenMode.ForRead);
                Line l1 = (Line)myT.GetObject(line1.ObjectId, OpenMode.ForRead);
                if (l0 != null && l1 != null)
                {
                    angle = (l0.EndPoint - l0.StartPoint).GetAngleTo(l1.EndPoint - l1.StartPoint);
                }
            }
            return angle;
        }
        /// <summary>
        /// Direction of the vector from point0 to point1 measured in the WCS XY plane, from 0 up to
        /// 2π. From (0,0,0) to (0,1,0) the result is π/2.
        /// </summary>
        public static double getAngleBetween(Point3d point0, Point3d point1)
        {
            Plane plane = new Plane(new Point3d(0, 0, 0), Vector3d.ZAxis);
            return point0.GetVectorTo(point1).AngleOnPlane(plane);
        }
        /// <summary>
        /// Method for calculating the centroid and area of an arc segment
        /// </summary>
        /// <param name="pl">Polyline containing the bulge</param>
        /// <param name="bulge">The bulge of the segment</param>
        /// <param name="index1">The index of the segment's start point</param>
        /// <param name="index2">The index of the segment's end point</param>
        /// <returns>An array with the algebric area and the 2 centroid dimensions. x = area, y = centroid.X, z = centroid.Y</returns>
        public static double[] GetArcGeom(Polyline pl, double bulge, int index1, int index2)
        {
            // Rebuilds the segment from the polyline only to get its radius and centre; the arc
            // angle comes from the bulge argument.
            CircularArc2d arcSeg = pl.GetArcSegment2dAt(index1);
            double r = arcSeg.Radius;
            Point2d center = arcSeg.Center;
            // A bulge is tan(θ/4), so θ = 4·atan(bulge). A bulge of 1 gives θ = π, a semicircle,
            // and a negative bulge gives a negative θ and therefore a negative area.
            double theta = 4 * Math.Atan(bulge);
            double area = ArcAlgebricArea(r, theta);
            Point2d centroid = nordeTix.Methods.ArcCentroid(pl.GetPoint2dAt(index1), pl.GetPoint2dAt(index2), center, area);
            double[] pts = { area, centroid.X, centroid.Y };
            return pts;
        }
        /// <summary>
        /// Obtains the current precision of AUNITS from the command $(getvar, AUPREC)
        /// </summary>
        public static int getAUPrec()
        {
            Object var = Application.GetSystemVariable("auprec");
            // Converted to Int16 and then widened to int for the return value.
            return Convert.ToInt16(var);
        }
        /// <summary>
        /// A null editor means the active document's editor is used.
        /// </summary>
        public static ViewTableRecord getCurrentView(Editor ed)
        {
            Editor doc;
            if (ed == null)
                doc = Application.DocumentManager.MdiActiveDocument.Editor;
            else
                doc = ed;

            return doc.GetCurrentView();
        }
        /// <summary>
        /// Returns l0's start point if it coincides with either end of l1, and otherwise returns
        /// l0's end point without checking that point against l1. If either object is null the
        /// result stays at the origin, from new Point3d().
        /// </summary>
        public static Point3d getSharedPoint(Line line0, Line line1)
        {
            Point3d p;
            p = new Point3d();
            using (Transaction myT = Application.DocumentManager.MdiActiveDocument.TransactionManager.StartTransaction())
            {
                Line l0 = (Line)myT.GetObject(line0.ObjectId, OpenMode.ForRead);
                Line l1 = (Line)myT.GetObject(line1.ObjectId, OpenMode.ForRead);
                if (l0 != null && l1 != null)
                    if (arePointsEqual(l0.StartPoint, l1.StartPoint) || arePointsEqual(l0.StartPoint, l1.EndPoint))
                        p = l0.StartPoint;
                    else
                        p = l0.EndPoint;
            }
            return p;
        }
        public static Point3d getLastPoint()
        {
            // The system variable comes back as an object and is unboxed here, so it must hold a
            // Point3d.
            Point3d p = (Point3d)Application.GetSystemVariable("lastpoint");
            return p;
        }
        /// <summary>
        /// Upper-right corner of the current view: the view centre plus half the view width and
        /// half the height, where width = height × screen width / screen height. With a view size
        /// of 100 on a 1600 × 900 screen, the width is about 177.8 and the corner is the centre
        /// plus (88.9, 50).
        /// </summary>
        public static Point3d getCurrentViewMax(Editor ed)
        {
            Editor doc;
            if (ed == null)
                doc = Application.DocumentManager.MdiActiveDocument.Editor;
            else
                doc = ed;

            Matrix3d mat = doc.CurrentUserCoordinateSystem;
            Point3d pt1 = SysVarsGet.getViewCtr().TransformBy(mat.Inverse());
            Point2d size = SysVarsGet.getScreenSize();
            double h = SysVarsGet.getViewSize();
            double w = h * (size.X / size.Y);
            return GeomExt.Convert3d(new Point2d(pt1.X + (w / 2), pt1.Y + (h / 2)));
        }
        /// <summary>
        /// Lower-left counterpart of getCurrentViewMax, using the same width and height but
        /// subtracting the halves.
        /// </summary>
        public static Point3d getCurrentViewMin(Editor ed)
        {
            Editor doc;
            if (ed == null)
                doc = Application.DocumentManager.MdiActiveDocument.Editor;
            else
                doc = ed;

            Matrix3d mat = doc.CurrentUserCoordinateSystem;
            Point3d pt1 = SysVarsGet.getViewCtr().TransformBy(mat.Inverse());
            Point2d size = SysVarsGet.getScreenSize();
            double h = SysVarsGet.getViewSize();
            double w = h * (size.X / size.Y);
            return GeomExt.Convert3d(new Point2d(pt1.X - (w / 2), pt1.Y - (h / 2)));
        }
        /// <summary>
        /// Maps an angle equal to 2π under Comparer.Equals to 0 so that a full turn and zero
        /// compare as one direction; any other angle is returned unchanged.
        /// </summary>
        public static double is360(double angle)
        {
            if (Comparer.Equals(angle, Common.Angles.radians360))
                return 0d;
            return angle;
        }
        /// <summary>
        /// A null program name returns false.
        /// </summary>
        public static bool isAutoCAD()
        {
            string pr = SysVarsGet.getProgram();
            if (pr != null && pr.ToLower() == ACAD.ToLower())
                return true;
            return false;
        }
        /// <summary>
        /// Compares the angles only, so opposite directions (0 and π) are not parallel here, unlike
        /// the ObjectId overload below.
        /// </summary>
        public static bool isParallel(double angle0, double angle1)
        {
            if (angle0 == angle1 || Comparer.Equals(angle0, angle1))
                return true;
            return false;
        }
        /// <summary>
        /// Treats two lines as parallel when their angles match or differ by a half turn, after 2π
        /// has been mapped to 0. Both angles are read before the null check on the lines.
        /// </summary>
        public static bool isParallel(ObjectId id0, ObjectId id1)
        {
            bool isParallel = false;
            using (Transaction myT = Application.DocumentManager.MdiActiveDocument.TransactionManager.StartTransaction())
            {
                Line l0 = (Line)myT.GetObject(id0, OpenMode.ForRead);
                Line l1 = (Line)myT.GetObject(id1, OpenMode.ForRead);
                double angle0 = l0.Angle;
                double angle1 = l1.Angle;
                angle0 = is360(angle0);
                angle1 = is360(angle1);
                bool equals = Comparer.Equals(angle0, angle1);
                // Shifts by a half turn so that a line drawn in the opposite direction still
                // matches. For example, angle1 = π/2 becomes 3π/2.
                double angle2 = angle1 > Common.Angles.radians360 ? angle1 - Common.Angles.radians180 : angle1 + Common.Angles.radians180;
                bool inverse = Comparer.Equals(angle0, angle2);
                if (l0 != null && l1 != null && (equals || inverse))
                    isParallel = true;
                myT.Commit();
            }
            return isParallel;
        }
        /// <summary>
        /// Takes the absolute difference of the line angles and accepts 90° or 270°. For angles 0
        /// and 3π/2 the difference is 3π/2, so the lines are perpendicular.
        /// </summary>
        public static bool isPerpendicular(ObjectId id0, ObjectId id1)
        {
            bool flag = false;
            using (Transaction myT = Application.DocumentManager.MdiActiveDocument.TransactionManager.StartTransaction())
            {
                Line l0 = (Line)myT.GetObject(id0, OpenMode.ForRead);
                Line l1 = (Line)myT.GetObject(id1, OpenMode.ForRead);
                if (l0 != null && l1 != null)
                {
                    double d = l0.Angle - l1.Angle;
                    if (d < 0)
                        d *= -1;
                    if (Comparer.Equals(d, Common.Angles.radians090) || Comparer.Equals(d, Common.Angles.radians270))
                        flag = true;
                }
                myT.Commit();
            }
            return flag;
        }
        /// <summary>
        /// Compares only VIEWDIR's X and Y against zero, so any view direction along the Z axis
        /// counts as plan; Z is not checked.
        /// </summary>
        public static bool isPlanView()
        {
            Point3d vDir = (Point3d)Application.GetSystemVariable("VIEWDIR");
            Point3d vPt = new Point3d(0, 0, 1);
            if (Comparer.Equals(vDir.X, vPt.X) && Comparer.Equals(vDir.Y, vPt.Y))
                return true;
            else
            {
                return false;
            }
        }
        public static bool isWorkSpace()
        {
            string pr = SysVarsGet.getProgram();
            if (pr != null && pr.ToLower() == WORKSPACE.ToLower())
                return true;
            return false;
        }
        /// <summary>
        /// Returns the entity's handle as uppercase hexadecimal, the same form objectIDFromHandle
        /// parses. EntID.GetObject opens the entity through the top transaction, which is the one
        /// just started.
        /// </summary>
        public static string HandleFromObjectID(Database acCurDb, ObjectId EntID)
        {
            string SHandle = null;
            using (Transaction acCurDbTransaction = acCurDb.TransactionManager.StartTransaction())
            {
                // Entity object from ObjectId
                Entity xEnt = (Entity)EntID.GetObject(OpenMode.ForRead);
                SHandle = xEnt.Handle.Value.ToString("X");
                // Dispose the Transaction object
                acCurDbTransaction.Dispose();
            }
            return SHandle;
        }
        /// <summary>
        /// Shows the text in an information message box; if showing it throws, the exception goes
        /// to message instead.
        /// </summary>
        public static void infoMessageBox(String str)
        {
            try
            {
                System.Windows.Forms.MessageBox.Show(str, "Events Watcher", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
            }
            catch (System.Exception ex)
            {
                Methods.message(ex);
            }
        }
        /// <summary>
        /// Get intersection between two lines using autocad method Ray3d.IntersectWith
        /// </summary>
        /// <param name="p1">Start point first line</param>
        /// <param name="p2">End point first line</param>
        /// <param name="p3">Start point second line</param>
        /// <param name="p4">End point second line</param>
        /// <param name="onSeg">True: is segment, False: Is ray</param>
        /// <returns>Array of Point 3D of the intersections, empty if no intersections</returns>
        public static Point3d[] inters(Point3d p1, Point3d p2, Point3d p3, Point3d p4, bool onSeg)
        {
            // LineSegment3d limits hits to the two segments, while Line3d extends both lines
            // without bound.
            LinearEntity3d ray1, ray2; ;
            
            if (onSeg)
            {
                ray1 = new LineSegment3d(p1, p2);
                ray2 = new LineSegment3d(p3, p4);
            }
            else
            {
                ray1 = new Line3d(p1, p2);
                ray2 = new Line3d(p3, p4);
            }
            return ray1.IntersectWith(ray2);
        }

        /// <summary>
        /// Get intersection between a line and its perpendicular through a point
        /// </summary>
        /// <param name="line">Line0</param>
        /// <param name="point">Point1</param>
        /// <returns>Array of Point 3D of the intersection</returns>
        public static Point3d[] inters(Line line, Point3d point)
        {
            // Finds the foot of the perpendicular from a point to the line. For a line from (0,0)
            // to (10,0) and the point (3,4), the helper line runs vertically through (3,4) and
            // meets the line at (3,0).
            Point3d lp0 = line.StartPoint; Point3d lp1 = line.EndPoint;
            double angle = GeomExt.getAngle(lp0, lp1);
            double newAngle = angle + Common.Angles.Degrees_Radians_Conversion(90.0);

            Point3d P3 = GeomExt.Polar(point, newAngle, 1);
            return inters(lp0, lp1, point, P3, false);
        }
        /// <summary>
        /// Last-resort error display: any exception raised while showing the box is swallowed, so
        /// this method does not pass exceptions on to its callers.
        /// </summary>
        public static void message(System.Exception ex)
        {
            try
            {
                System.Windows.Forms.MessageBox.Show(ex.ToString(), "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Extension method on double that hands formatting to Converter.DistanceToString with its
        /// default settings.
        /// </summary>
        public static string ToDistance(this double value)
        {
            return Converter.DistanceToString(value);
        }
        public static string ToDistance(double value, DistanceUnitFormat format, int precision)
        {
            return Converter.DistanceToString(value, format, precision);
        }

        /// <summary>
        /// A null argument makes ToString throw, and that exception is reported through message.
        /// </summary>
        public static void pln(Object obj)
        {
            try
            {
                string str = obj.ToString();
                streamMessage(str);
            }
            catch (System.Exception ex)
            {
                Methods.message(ex);
            }
        }
        /// <summary>
        /// Places the handle string in a DXF handle TypedValue, reads it back and parses it as base
        /// 16. It then asks the database for the ObjectId without creating one. An empty string or
        /// a failed lookup returns ObjectId.Null.
        /// </summary>
        public static ObjectId objectIDFromHandle(Database dbIn, string HandleIn)
        {
            ResultBuffer rb = new ResultBuffer(new TypedValue((int)DxfCode.Handle, HandleIn));
            TypedValue[] TV = rb.AsArray();
            string h_test = TV[0].Value.ToString();
            if (h_test.Length > 0)
            {
                Int64 address = Convert.ToInt64(TV[0].Value.ToString(), 16);
                try
                {
                    ObjectId HandledObject = dbIn.GetObjectId(false, new Handle(address), 0);
                    return HandledObject;
                }
                catch { }
            }
            return ObjectId.Null;
        }
        /// <summary>
        /// Passes "._BLOCKICON" and the block name to native acedCmd as one command. The using
        /// block releases the buffer only after the call returns, so the pointer stays valid for
        /// the whole call.
        /// </summary>
        public static void runBlockIconCommand(string blockName)
        {
            using (ResultBuffer rb = new ResultBuffer())
            {
                rb.Add(new TypedValue((int)LispDataType.Text, "._BLOCKICON"));
                rb.Add(new TypedValue((int)LispDataType.Text, blockName));
                acedCmd(rb.UnmanagedObject);
            }
        }
        /// <summary>
        ///  Runs a command through Editor.Command with the given arguments
        /// </summary>
        /// <param name="acActiveDocEd">Editor that runs the command</param>
        /// <param name="args">Command name and its inputs</param>
        public static void RunCmd2015(Editor acActiveDocEd, params object[] args)
        {
            // args is passed on as the params array, so the command name and each input reach
            // Editor.Command as separate arguments.
            acActiveDocEd.Command(args);
        }

        /// <summary>
        /// These fixed multiples, 10 down to 1, all scale the same drawing-units-per-pixel factor
        /// from screenAspectRatio.
        /// </summary>
        public static double screenAspectRatio10()
        {
            return screenAspectRatio() * 10;
        }
        public static double screenAspectRatio09()
        {
            return screenAspectRatio() * 9;
        }
        public static double screenAspectRatio08()
        {
            return screenAspectRatio() * 8;
        }
        public static double screenAspectRatio07()
        {
            return screenAspectRatio() * 7;
        }
        public static double screenAspectRatio06()
        {
            return screenAspectRatio() * 6;
        }
        public static double screenAspectRatio05()
        {
            return screenAspectRatio() * 5;
        }
        public static double screenAspectRatio04()
        {
            return screenAspectRatio() * 4;
        }
        public static double screenAspectRatio03()
        {
            return screenAspectRatio() * 3;
        }
        public static double screenAspectRatio02()
        {
            return screenAspectRatio() * 2;
        }
        public static double screenAspectRatio01()
        {
            return screenAspectRatio();
        }
        /// <summary>
        /// Only values from 1 to 99 scale the factor; 0 and anything of 100 or more return it
        /// unscaled.
        /// </summary>
        public static double screenAspectRatio(byte value)
        {
            if (value > 0 && value < 100)
                return screenAspectRatio() * value;
            else return screenAspectRatio();
        }
        /// <summary>
        /// View height in drawing units divided by screen height in pixels, which gives drawing
        /// units per pixel. For example, 100 / 800 = 0.125.
        /// </summary>
        public static double screenAspectRatio()
        {
            Point2d _screenSize = SysVarsGet.getScreenSize();
            double _viewSize = SysVarsGet.getViewSize();
            return _viewSize / _screenSize.Y;
        }

        /// <summary>
        /// Chooses the output: the command line when a document is open, otherwise a message box.
        /// </summary>
        public static void streamMessage(String str)
        {
            try
            {
                if (Application.DocumentManager.MdiActiveDocument != null && Application.DocumentManager.Count > 0)
                    commandLineMessage(str);
                else
                    infoMessageBox(str);
            }
            catch (System.Exception ex)
            {
                message(ex);
            }
        }
        /// <summary>
        /// Triangle Centroid. Simple method with no arrays
        /// </summary>
        /// <param name="p0">Point 0</param>
        /// <param name="p1">Point 1</param>
        /// <param name="p2">Point 2</param>
        /// <returns>Point2d of centroid</returns>
        public static Point2d TriangleCentroid(Point2d p0, Point2d p1, Point2d p2)
        {
            // Mean of the three vertices. The second and third points are added as vectors to the
            // first before dividing by 3, so (0,0), (3,0) and (0,3) give (1,1).
            return (p0 + p1.GetAsVector() + p2.GetAsVector()) / 3;
        }
        /// <summary>
        /// Half the cross product of the edges from p0, which is positive for counterclockwise
        /// order. (0,0), (4,0), (0,3) give (4·3 − 0·0)/2 = 6, and swapping p1 and p2 gives −6.
        /// </summary>
        public static double TriangleAlgebricArea(Point2d p0, Point2d p1, Point2d p2)
        {
            return ((p1.X - p0.X) * (p2.Y - p0.Y) - (p2.X - p0.X) * (p1.Y - p0.Y)) / 2;
        }
    }
}
