/*
 * Builds a closed four-vertex jamb outline as a Polyline from a base point, a width and a depth,
 * optionally on a given layer, and exposes six reference points read from it. Each constructor
 * stores the dimensions first, then createJamb2d builds the outline and setPoints reads from it,
 * so setPoints must come after createJamb2d.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using nordeTix;

namespace dordeLin
{
	public class JambClass
	{
		/// <summary>
		/// Preset sizes in steps of 0.5: widths 1 to 3, depths 1 to 6.
		/// </summary>
		public static double[] defaultJambWidths = new double[] { 1, 1.5, 2, 2.5, 3 };
		public static double[] defaultJambDepths = new double[] { 1, 1.5, 2, 2.5, 3, 3.5, 4, 4.5, 5, 5.5, 6 };
		public double jambWidth { get; set; }
		public double jambDepth { get; set; }
		public LayerTableRecord jambLayer { get; set; }
		private Point3d basePoint { get; set; }
		public Polyline jamb2d { get; set; }
		public Point3d leftBotPoint { get; set; }
		public Point3d leftMidPoint { get; set; }
		public Point3d leftTopPoint { get; set; }
		public Point3d rightBotPoint { get; set; }
		public Point3d rightMidPoint { get; set; }
		public Point3d rightTopPoint { get; set; }
		private Plane planeXY = new Plane(new Point3d(0, 0, 0), Vector3d.ZAxis);
		public JambClass(Point3d _basePoint, double _jambWidth, double _jambDepth, LayerTableRecord _jambLayer)
		{
			basePoint = _basePoint;
			jambWidth = _jambWidth;
			jambDepth = _jambDepth;
			jambLayer = _jambLayer;
			jamb2d = createJamb2d(basePoint);
			setPoints();
		}
		/// <summary>
		/// jambLayer stays null here, so no layer name is assigned to the outline, and it is
		/// anchored at the origin.
		/// </summary>
		public JambClass(double _jambWidth, double _jambDepth)
		{
			jambWidth = _jambWidth;
			jambDepth = _jambDepth;
			basePoint = Point3d.Origin;
			jamb2d = createJamb2d(basePoint);
			setPoints();
		}
		private Polyline createJamb2d(Point3d basePoint)
		{
			// Returns null when either dimension is zero or negative. Vertex 1 is offset jambWidth
			// from the base at angle 0, and vertices 2 and 3 are offset jambDepth from vertices 1
			// and 0 at the converted 90 angle. For example, base (0,0), width 2 and depth 4 give
			// (0,0), (2,0), (2,4), (0,4).
			if (jambWidth > 0 && jambDepth > 0)
			{
				Polyline jamb2d = new Polyline(4);
				jamb2d.AddVertexAt(0, basePoint.Convert2d(planeXY), 0.0, 0, 0);
				jamb2d.AddVertexAt(1, jamb2d.GetPoint2dAt(0).Polar(0.0, jambWidth), 0.0, 0, 0);
				jamb2d.AddVertexAt(2, jamb2d.GetPoint2dAt(1).Polar(Common.Angles.Degrees_Radians_Conversion(90, false), jambDepth), 0.0, 0, 0);
				jamb2d.AddVertexAt(3, jamb2d.GetPoint2dAt(0).Polar(Common.Angles.Degrees_Radians_Conversion(90, false), jambDepth), 0.0, 0, 0);
				jamb2d.Closed = true;
				if (jambLayer != null) jamb2d.Layer = jambLayer.Name;
				return (jamb2d);
			} else return null;
		}
		private void setPoints()
		{
			leftBotPoint = jamb2d.GetPoint3dAt(0);
			// Because the outline is closed, segment 3 runs from vertex 3 back to vertex 0 and
			// segment 1 runs from vertex 1 to vertex 2. Their midpoints are the left and right
			// side midpoints.
			leftMidPoint = jamb2d.GetLineSegmentAt(3).MidPoint;
			leftTopPoint = jamb2d.GetPoint3dAt(3);
			rightBotPoint = jamb2d.GetPoint3dAt(1);
			rightMidPoint = jamb2d.GetLineSegmentAt(1).MidPoint;
			rightTopPoint = jamb2d.GetPoint3dAt(2);
		}
	}
}
