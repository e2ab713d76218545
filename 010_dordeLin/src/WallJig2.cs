/*
 * Previews walls interactively in AutoCAD while points are picked. Sampler takes either the cursor
 * position or a keyword on each cycle, and WorldDraw turns basePoint and cursorPoint into
 * transient double-line geometry. Keywords only set public flags or step the justification held by
 * Wall2, and nothing in this class clears those flags. WorldDraw draws one of three previews: a
 * rectangle in COrners mode, an L-shaped pair of walls toward Wall2.rightEndPoint, or a single
 * straight wall. Each preview is built by a getPoints overload from the justification and half the
 * wall width. The constructor installs a Windows message filter so that Tab cycles the
 * justification during the drag, and Cleanup must remove that filter afterwards.
 */
using System;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.GraphicsInterface;
using Common;
using static nordeTix.GeomExt;

namespace dordeLin
{
    /// <summary>
    /// Sampler and WorldDraw share cursorPoint, basePoint and the mode flags. This class only reads
    /// cPoints and basePoint, so they must already hold the current pick count and the last picked
    /// point before each prompt.
    /// </summary>
    public class WallJig2 : DrawJig
    {
        private static WallJig2 currentJig;
        /// <summary>
        /// Holds the last cursor sample that was accepted. Sampler compares each new sample against
        /// it to decide whether a redraw is needed, and the From keyword can also set it.
        /// </summary>
        public Point3d cursorPoint;												// Point variables
        /// <summary>
        /// Serves as both the rubber-band anchor and the start of the wall being previewed. It
        /// stays at the origin until it is assigned from outside this class.
        /// </summary>
        public Point3d basePoint = Point3d.Origin;								// Point variables
        private bool update;
        private JigMessageFilter messageFilter;

        /// <summary>
        /// Controls which keywords are offered: above 0 adds Undo and COrners and sets a base
        /// point, above 1 adds End and RightEnd, and above 2 adds CLose.
        /// </summary>
        public int cPoints = 0;                                                 // Count of acquired points
        /// <summary>
        /// Sampler sets these flags to true when their keyword is picked. Nothing in this class
        /// ever sets them back to false.
        /// </summary>
        public bool bClose = false;                                             // Close wall geometry
        public bool bCorners = false;                                           // Corners/Walls prompt keyword
        public bool bEnd = false;                                               // End wall at Right End
        public bool bSettings = false;                                          // Wall settings
        public bool bUndo = false;                                              // Undo last
        public bool bRightEnd = false;                                          // Prompt keyword to select wall line for end type

        /// <summary>
        /// Both lines are rebuilt on every WorldDraw pass, and the previous pair is disposed first.
        /// The newest pair stays in these fields after the frame, while the divider lines and text
        /// are disposed at once.
        /// </summary>
        public Line lineLeft;													// Line geometry for the length of the left Wall line
        public Line lineRight;													// Line geometry for the length of the right Wall line
        /// <summary>
        /// Receives the result of inters in right-end mode. Only the first entry is used as the
        /// corner of the L.
        /// </summary>
        public Point3d[] intersectionPoint;                                     // Intersection Points
        /// <summary>
        /// Keeps the last collection built in corners mode (16 points) or right-end mode (8
        /// points). The single-wall result is held only in a local variable.
        /// </summary>
        public Point3dCollection linePoints;                                    // Point3dCollection entities for Lines

        /// <summary>
        /// Points are flattened onto this XY plane before their angles are measured, so Z has no
        /// effect on direction.
        /// </summary>
        private static Plane planeXY = new Plane(new Point3d(0, 0, 0), Vector3d.ZAxis);
        /// <summary>
        /// Read once, when the type is initialised. The same string serves as the keyword's global
        /// and local name, so the keyword result is compared against it.
        /// </summary>
        private static string sSettings = Properties.Settings.Default.sSettings;
        private static string sJustifcation = Properties.Settings.Default.sJustification;

        /// <summary>
        /// Registers the message filter for the application. Call Cleanup once the jig is finished,
        /// or Tab will go on changing the justification after the drag ends.
        /// </summary>
        public WallJig2()                                                           // Constructor
        {
            currentJig = this;
            messageFilter = new JigMessageFilter();
            System.Windows.Forms.Application.AddMessageFilter(messageFilter);
        }
        /// <summary>
        /// Returns OK when a new point or any keyword arrives, and NoChange when the sample has not
        /// moved. Any exception is shown in a message box and the jig is cancelled.
        /// </summary>
        protected override SamplerStatus Sampler(JigPrompts prompts)                //Jig Sampler
        {
            try {
                // Create a PromptPointOptions object and set its properties
                JigPromptPointOptions jigOpts = new JigPromptPointOptions("\nEnter wall point: ");
                {
                    // Ortho mode can constrain the point, Enter is accepted as an empty response,
                    // and 3D input and dynamic UCS are allowed.
                    jigOpts.UserInputControls = UserInputControls.GovernedByOrthoMode |
                                                UserInputControls.NullResponseAccepted |
                                                UserInputControls.NoZeroResponseAccepted |
                                                UserInputControls.Accept3dCoordinates |
                                                UserInputControls.GovernedByUCSDetect;
                    jigOpts.AppendKeywordsToMessage = true;
                    // The keyword is shown to the user as the text from Wall2.settingsString(),
                    // but the result is matched by sSettings.
                    jigOpts.Keywords.Add(sSettings, sSettings, Wall2.settingsString());

                    // Once a point exists, the prompt is anchored at basePoint. The rubber band is
                    // dropped in corners mode because WorldDraw draws the whole rectangle itself.
                    if (cPoints > 0) {
                        jigOpts.Keywords.Add("Undo");
                        jigOpts.Keywords.Add("COrners");
                        jigOpts.BasePoint = basePoint;
                        jigOpts.UseBasePoint = true;
                        if (!bCorners) jigOpts.Cursor = CursorType.RubberBand;
                    }
                    // The keyword text comes from Wall2's current justification, and the result
                    // branch compares against a fresh call to justificationString.
                    jigOpts.Keywords.Add(Wall2.justificationString());

                    // From and the wall-ending keywords are withheld while the right end is being
                    // chosen.
                    if (!bRightEnd) jigOpts.Keywords.Add("From");

                    // Add close wall keyword
                    if (cPoints > 1 && !bRightEnd)  {
                        jigOpts.Keywords.Add("End");
                        jigOpts.Keywords.Add("RightEnd");
                    }
                    // CLose needs at least three points already picked.
                    if (cPoints > 2 && !bRightEnd)  jigOpts.Keywords.Add("CLose");
                }

                // Get the result & handle interaction with function, keyboard, mouse

                PromptPointResult res = prompts.AcquirePoint(jigOpts);
                // Cancelling here ends the whole jig.
                if (res.Status == PromptStatus.Cancel) {
                    return SamplerStatus.Cancel;
                } else if (res.Status == PromptStatus.Keyword) {
                    // The comparisons are exact, case-sensitive matches against the global keyword
                    // names. After setting its flag or state, each keyword falls through to return
                    // OK.
                    if (res.StringResult.Equals("COrners")) bCorners = true;
                    else if (res.StringResult.Equals("CLose"))  bClose = true;
                    else if (res.StringResult.Equals("End"))    bEnd = true;
                    else if (res.StringResult.Equals(Wall2.justificationString()))
                        Wall2.incrementJustification();
                    else if (res.StringResult.Equals("From")) {
                        // A From result equal to the origin counts as no point: cursorPoint is
                        // reset and NoChange is returned. As a result, a From point placed exactly
                        // at the origin cannot be used.
                        Point3d pt = Methods.fromPoint();
                        if (pt != Point3d.Origin) cursorPoint = pt;
                        else {
                            cursorPoint = Point3d.Origin;
                            return SamplerStatus.NoChange;
                        }
                    } else if (res.StringResult.Equals("RightEnd")) bRightEnd = true;
                    else if (res.StringResult.Equals(sSettings)) bSettings = true;
                    else if (res.StringResult.Equals("Undo")) bUndo = true;
                } else {
                    if (update) {
                        Wall2.incrementJustification();
                        update = false;
                        return SamplerStatus.NoChange;
                    }
                    // IsEqualTo applies the default geometry tolerance. An unchanged sample
                    // reports NoChange, so the preview is not redrawn.
                    if (res.Value.IsEqualTo(cursorPoint))
                        return SamplerStatus.NoChange;
                    else cursorPoint = res.Value;
                }
                // OK asks AutoCAD to call WorldDraw again with the updated state.
                return SamplerStatus.OK;
            } catch (Autodesk.AutoCAD.Runtime.Exception ex) {
                MessageBox.Show(ex.ToString() + Environment.NewLine + ex.Message, "CAD Debug - Sampler");
                return SamplerStatus.Cancel;
            } catch (System.Exception ex) {
                MessageBox.Show(ex.ToString() + Environment.NewLine + ex.Message, "System Debug - Sampler");
                return SamplerStatus.Cancel;
            }
        }
        /// <summary>
        /// The branches are tried in order: corners mode first, then right-end mode whenever
        /// Wall2.rightEndPoint is not the origin, then a single wall once cPoints is above 0.
        /// Nothing is drawn before the first point is picked.
        /// </summary>
        protected override bool WorldDraw(WorldDraw draw)							// Worlddraw method
        {
            try {
                if (bCorners) {
                    Point3d p1, p2, p3, p4;
                    Plane plane = new Plane(new Point3d(0, 0, 0), Vector3d.ZAxis);
                    // AngleOnPlane gives the drag direction in the range 0 to 2π from the X axis.
                    // The quadrant tests always leave p1 at the lower left, p2 at the lower right,
                    // p3 at the upper left and p4 at the upper right, whichever way the user
                    // drags. For example, base (0,0) and cursor (-10,5) give about 153°, which
                    // yields p3=(-10,5), p2=(0,0), p1=(-10,0) and p4=(0,5).
                    double xAngle = basePoint.GetVectorTo(cursorPoint).AngleOnPlane(plane);
                    if (xAngle >= 0 && xAngle < Angles.radians090) {
                        p1 = basePoint;
                        p4 = cursorPoint;
                        p2 = new Point3d(p4.X, p1.Y, p1.Z);
                        p3 = new Point3d(p1.X, p4.Y, p1.Z);
                    } else if (xAngle >= Angles.radians090 && xAngle < Angles.radians180) {
                        p3 = cursorPoint;
                        p2 = basePoint;
                        p1 = new Point3d(p3.X, p2.Y, p2.Z);
                        p4 = new Point3d(p2.X, p3.Y, p2.Z);
                    } else if (xAngle >= Angles.radians180 && xAngle < Angles.radians270) {
                        p1 = cursorPoint;
                        p4 = basePoint;
                        p2 = new Point3d(p4.X, p1.Y, p1.Z);
                        p3 = new Point3d(p1.X, p4.Y, p1.Z);
                    } else {
                        p3 = basePoint;
                        p2 = cursorPoint;
                        p1 = new Point3d(p3.X, p2.Y, p2.Z);
                        p4 = new Point3d(p2.X, p3.Y, p2.Z);
                    }
                    // new Point3d() is the origin, so the whole preview is skipped when any corner
                    // lies exactly at the origin.
                    if (p1 != new Point3d() && p2 != new Point3d() && p3 != new Point3d() && p4 != new Point3d()) {
                        // The points are consumed as 8 consecutive pairs, and each pair becomes
                        // one line. Any other count skips the preview.
                        linePoints = getPoints(Wall2.wallJustification, p1, p2, p3, p4, Wall2.halfWallWidth());
                        if (linePoints != null && linePoints.Count == 16) {
                            // Disposes the previous frame's lines before they are replaced.
                            if (lineLeft != null) lineLeft.Dispose();
                            if (lineRight != null) lineRight.Dispose();
                            lineLeft =  new Line(linePoints[0], linePoints[1]);
                            lineRight = new Line(linePoints[2], linePoints[3]);
                            // The dividers are the remaining sides of the two closed loops that
                            // getPoints builds; lineLeft and lineRight are each loop's first side.
                            Line divider1 = new Line(linePoints[4], linePoints[5]);
                            Line divider2 = new Line(linePoints[6], linePoints[7]);
                            Line divider3 = new Line(linePoints[8], linePoints[9]);
                            Line divider4 = new Line(linePoints[10], linePoints[11]);
                            Line divider5 = new Line(linePoints[12], linePoints[13]);
                            Line divider6 = new Line(linePoints[14], linePoints[15]);

                            draw.Geometry.Draw(lineLeft);
                            draw.Geometry.Draw(lineRight);
                            draw.Geometry.Draw(divider1);
                            draw.Geometry.Draw(divider2);
                            draw.Geometry.Draw(divider3);
                            draw.Geometry.Draw(divider4);
                            draw.Geometry.Draw(divider5);
                            draw.Geometry.Draw(divider6);

                            // Text
                            MText mtx = new MText();
                            mtx.SetDatabaseDefaults();
                            mtx.TextHeight = nordeTix.Methods.screenAspectRatio10();
                            mtx.TextStyleId = textTools.Methods.getTextStyleId("Standard");
                            mtx.Attachment = AttachmentPoint.MiddleCenter;
                            // Each justification labels different measurements: outside uses the
                            // lengths of lineRight and divider2, center uses the corner distances
                            // p1 to p2 and p1 to p3, and inside uses the lengths of lineLeft and
                            // divider1.
                            switch (Wall2.wallJustification) {
                                case 0:     // Outside        
                                    mtx.Contents = string.Format("{0} x {1}\nOutside to Outside",
                                        nordeTix.Methods.ToDistance(lineRight.Length), nordeTix.Methods.ToDistance(divider2.Length));
                                    break;
                                case 1:		// Center
                                    double dLength01 = p1.DistanceTo(p2);
                                    double dLength02 = p1.DistanceTo(p3);
                                    mtx.Contents = string.Format("{0} x {1}\nCenter to Center",
                                        nordeTix.Methods.ToDistance(dLength01), nordeTix.Methods.ToDistance(dLength02));
                                    break;
                                default:		// Inside
                                    mtx.Contents = string.Format("{0} x {1}\nInside to Inside",
                                        nordeTix.Methods.ToDistance(lineLeft.Length), nordeTix.Methods.ToDistance(divider1.Length));
                                    break;
                            }
                            Point3d ptText = p1.midPoint(p3);
                            mtx.Location = ptText;
                            draw.Geometry.Draw(mtx);
                            // The dividers and text exist only for this frame, so they are
                            // disposed right after drawing.
                            divider1.Dispose();
                            divider2.Dispose();
                            divider3.Dispose();
                            divider4.Dispose();
                            divider5.Dispose();
                            divider6.Dispose();
                            mtx.Dispose();
                        }
                    }
                } else {
                    // Right-end mode is active whenever Wall2.rightEndPoint is not the origin.
                    if (Wall2.rightEndPoint != new Point3d()) {
                        // These are the angles of the rays from the right end to the cursor and to
                        // the base point, each in the range 0 to 2π.
                        double angle1 = (cursorPoint.Convert2d(planeXY) - Wall2.rightEndPoint.Convert2d(planeXY)).Angle;
                        double angle2 = (basePoint.Convert2d(planeXY) - Wall2.rightEndPoint.Convert2d(planeXY)).Angle;
                        double angle3 = Angles.Degrees_Radians_Conversion(angle1, true);
                        double angle4 = Angles.Degrees_Radians_Conversion(angle2, true);

                        // The test is true when the cursor lies counterclockwise of the base ray,
                        // within half a turn of it. The second clause handles wrap-around: with
                        // the base ray at 350° and the cursor at 20°, 20° is below 170°, so this
                        // branch is taken.
                        if (((angle1 > angle2) && angle1 < angle2 + Angles.radians180) || angle1 < angle2 - Angles.radians180) {
                            // This pairs a line through the right end, perpendicular to
                            // endWallLineAngle, with a line through the base point along
                            // endWallLineAngle. Their crossing is the corner of the L.
                            Point3d pt1 = Wall2.rightEndPoint.Polar(Wall2.endWallLineAngle + Angles.radians090, 1);
                            Point3d pt2 = basePoint.Polar(Wall2.endWallLineAngle + Angles.radians180, 1);
                            intersectionPoint = nordeTix.Methods.inters(Wall2.rightEndPoint, pt1, basePoint, pt2, false);
                        } else {
                            // The roles are swapped here, which gives the other of the two
                            // possible corners on the opposite side.
                            Point3d pt1 = Wall2.rightEndPoint.Polar(Wall2.endWallLineAngle, 1);
                            Point3d pt2 = basePoint.Polar(Wall2.endWallLineAngle + Angles.radians090, 1);
                            intersectionPoint = nordeTix.Methods.inters(Wall2.rightEndPoint, pt1, basePoint, pt2, false);
                        }
                        // No preview is drawn when inters returns no point.
                        if (intersectionPoint != null && intersectionPoint.Length > 0) {
                            // The result holds two lines offset along the leg from base to corner,
                            // then two along the leg from corner to end.
                            linePoints = getPoints(Wall2.wallJustification, basePoint, intersectionPoint[0], Wall2.rightEndPoint, Wall2.halfWallWidth());
                            if (linePoints != null && linePoints.Count == 8) {
                                if (lineLeft != null) lineLeft.Dispose();
                                if (lineRight != null) lineRight.Dispose();
                                lineLeft  = new Line(linePoints[0], linePoints[1]);
                                lineRight = new Line(linePoints[2], linePoints[3]);
                                Line divider1 = new Line(linePoints[4], linePoints[5]);
                                Line divider2 = new Line(linePoints[6], linePoints[7]);

                                draw.Geometry.Draw(lineLeft);
                                draw.Geometry.Draw(lineRight);
                                draw.Geometry.Draw(divider1);
                                draw.Geometry.Draw(divider2);
                                divider1.Dispose();
                                divider2.Dispose();
                            }
                        }
                    } else if (cPoints > 0) {
                        // ang points from the cursor back to the base point. The offsets that
                        // getPoints applies at +90° and +270° are measured from this direction.
                        double ang = (basePoint.Convert2d(planeXY) - cursorPoint.Convert2d(planeXY)).Angle;
                        Point3dCollection pts = getPoints(Wall2.wallJustification, basePoint, cursorPoint, ang, Wall2.halfWallWidth());
                        // The preview is drawn only when exactly four points come back, which
                        // gives one line per wall face.
                        if (pts != null && pts.Count > 0 && pts.Count == 4) {
                            if (lineLeft != null) lineLeft.Dispose();
                            if (lineRight != null) lineRight.Dispose();
                            lineLeft =  new Line(pts[0], pts[1]);
                            lineRight = new Line(pts[2], pts[3]);

                            DBText txt = new DBText();
                            txt.SetDatabaseDefaults();
                            txt.Height = nordeTix.Methods.screenAspectRatio10();
                            txt.Justify = AttachmentPoint.MiddleCenter;
                            // Adding a half turn makes the text run from the base point toward the
                            // cursor.
                            txt.Rotation = ang + Angles.Degrees_Radians_Conversion(180);
                            txt.TextString = nordeTix.Methods.ToDistance(lineLeft.Length);
                            // pts[0] and pts[3] are on opposite faces at opposite ends, so their
                            // midpoint falls halfway along the wall and centred between its two
                            // faces.
                            Point3d temp02 = pts[0].midPoint(pts[3]);
                            txt.Position = temp02;

                            draw.Geometry.Draw(lineLeft);
                            draw.Geometry.Draw(lineRight);
                            draw.Geometry.Draw(txt);
                            txt.Dispose();
                        }
                    }
                }
            } catch (Autodesk.AutoCAD.Runtime.Exception ex) {
                // Returning false after showing the error leaves this frame undrawn.
                MessageBox.Show(ex.ToString() + Environment.NewLine + ex.Message, "CAD Debug - WorldDraw");
                return false;
            } catch (System.Exception ex) {
                MessageBox.Show(ex.Message, "SYS Debug - WorldDraw");
                return false;
            }
            return true;
        }

        //jig01 +++
        [System.Security.Permissions.SecurityPermission(
            System.Security.Permissions.SecurityAction.LinkDemand,
            Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
        private class JigMessageFilter : System.Windows.Forms.IMessageFilter
        {
            /// <summary>
            /// These are the Win32 values for a key-down message and the Tab key.
            /// </summary>
            private int WM_KEYDOWN = 0x0100;
            private int VK_TAB = 0x0009;
            /// <summary>
            /// On a Tab key-down, the filter steps the justification and nudges the cursor one
            /// pixel down, so the jig samples a new point and redraws with the new justification.
            /// Returning true swallows the Tab, while every other message passes through untouched.
            /// </summary>
            public bool PreFilterMessage(ref System.Windows.Forms.Message m)
            {
                if (m.Msg == WM_KEYDOWN) {
                    if (m.WParam == (IntPtr)VK_TAB) {
                        Wall2.incrementJustification();
                        int mx = System.Windows.Forms.Cursor.Position.X;
                        int my = System.Windows.Forms.Cursor.Position.Y;
                        System.Windows.Forms.Cursor.Position = new System.Drawing.Point(mx, my + 1);
                        return true;
                    }
                }
                return false;
            }
        } //jig01---

        /// <summary>
        /// Must be called after the jig ends to match the filter added in the constructor.
        /// </summary>
        public void Cleanup()
        {
            System.Windows.Forms.Application.RemoveMessageFilter(messageFilter);
        }

        //gp01+++
        public static Point3dCollection getPoints(int justification, Point3d pointOne, Point3d pointTwo, double angle, double halfWallWidth)
        {
            // Builds the two faces of a straight wall from pointOne to pointTwo. The centre line
            // is first shifted according to the justification, and then each face is placed half
            // the wall width on either side of it. With ang=π, points (0,0) and (10,0), and h=2,
            // justification 0 gives (0,0)–(10,0) and (0,4)–(10,4).
            try {
                Point3d lineOne, lineTwo;
                // Justification 0 moves the reference line to the 270° side, so one face lies on
                // the picked points. Justification 1 keeps the points as the centre. Any other
                // value moves the line to the 90° side.
                switch (justification) {
                    case 0:
                        lineOne = pointOne.Polar(angle + Angles.Degrees_Radians_Conversion(270), halfWallWidth);
                        lineTwo = pointTwo.Polar(angle + Angles.Degrees_Radians_Conversion(270), halfWallWidth);
                        break;
                    case 1:
                        lineOne = pointOne;
                        lineTwo = pointTwo;
                        break;
                    default:
                        lineOne = pointOne.Polar(angle + Angles.Degrees_Radians_Conversion(090), halfWallWidth);
                        lineTwo = pointTwo.Polar(angle + Angles.Degrees_Radians_Conversion(090), halfWallWidth);
                        break;
                }

                // Entries 0 and 1 form the face on the 90° side, and entries 2 and 3 the face on
                // the 270° side.
                Point3dCollection pts = new Point3dCollection();
                pts.Add(lineOne.Polar(angle + Angles.Degrees_Radians_Conversion(090), halfWallWidth));
                pts.Add(lineTwo.Polar(angle + Angles.Degrees_Radians_Conversion(090), halfWallWidth));
                pts.Add(lineOne.Polar(angle + Angles.Degrees_Radians_Conversion(270), halfWallWidth));
                pts.Add(lineTwo.Polar(angle + Angles.Degrees_Radians_Conversion(270), halfWallWidth));
                return pts;
            } catch (Autodesk.AutoCAD.Runtime.Exception ex) {
                // Errors yield null, and every caller checks for null before use.
                MessageBox.Show(ex.ToString() + Environment.NewLine + ex.Message, "Debug - getPoints 1");
                return null;
            } catch (System.Exception ex) {
                MessageBox.Show(ex.ToString() + Environment.NewLine + ex.Message, "Debug - getPoints 1");
                return null;
            }
        }
        //gp01---

        //gp02+++
        public static Point3dCollection getPoints(int justification, Point3d basePoint, Point3d intersectionPoint, Point3d endPoint, double halfWallWidth)
        {
            // Builds an L-shaped pair of walls from basePoint through the corner to endPoint. It
            // returns eight points: faces of the first leg at entries 0 to 3 and faces of the
            // second leg at entries 4 to 7.
            try {
                Plane plane = new Plane(new Point3d(0, 0, 0), Vector3d.ZAxis);
                Point3d p1, p2, p3, p4;
                // angle3a points from the corner back to the base point, and angle6a points from
                // the corner toward the end point. The +90° and +270° variants of each give the
                // sides used for offsets.
                double angle3a = (basePoint.Convert2d(plane) - intersectionPoint.Convert2d(plane)).Angle;
                double angle3 = angle3a + Angles.Degrees_Radians_Conversion(090);
                double angle4 = angle3a + Angles.Degrees_Radians_Conversion(180);
                double angle5 = angle3a + Angles.Degrees_Radians_Conversion(270);
                double angle6a = (endPoint.Convert2d(plane) - intersectionPoint.Convert2d(plane)).Angle;
                double angle6 = angle6a + Angles.Degrees_Radians_Conversion(090);
                double angle7 = angle6a + Angles.Degrees_Radians_Conversion(180);
                double angle8 = angle6a + Angles.Degrees_Radians_Conversion(270);

                // As in the straight-wall overload, the justification decides whether each leg's
                // reference line is shifted to one side, kept at the centre, or shifted to the
                // other side before the faces are offset by the half width.
                switch (justification) {
                    case 0:
                        p1 = basePoint.Polar(angle5, halfWallWidth);
                        p2 = intersectionPoint.Polar(angle5, halfWallWidth);
                        p3 = p2.Polar(angle3a, halfWallWidth);
                        p4 = endPoint.Polar(angle3a, halfWallWidth);
                        break;
                    case 1:
                        p1 = basePoint;
                        p2 = intersectionPoint;
                        p3 = p2;
                        p4 = endPoint;
                        break;
                    default:
                        p1 = basePoint.Polar(angle3, halfWallWidth);
                        p2 = intersectionPoint.Polar(angle3, halfWallWidth);
                        p3 = intersectionPoint.Polar(angle8, halfWallWidth);
                        p4 = endPoint.Polar(angle8, halfWallWidth);
                        break;
                }
                Point3d pt;
                Point3dCollection pts = new Point3dCollection();

                // The first leg's faces lie at ±h, perpendicular to p1–p2. With center
                // justification, base (0,0), corner (10,0) and h=1, they are (0,-1)–(10,-1) and
                // (0,1)–(10,1).
                pt = p1.Polar(angle3, halfWallWidth);
                pts.Add(pt);
                pt = p2.Polar(angle3, halfWallWidth);
                pts.Add(pt);

                pt = p1.Polar(angle5, halfWallWidth);
                pts.Add(pt);
                pt = p2.Polar(angle5, halfWallWidth);
                pts.Add(pt);

                // The second leg's faces lie at ±h, perpendicular to p3–p4, using the end leg's
                // own angles.
                pt = p3.Polar(angle6, halfWallWidth);
                pts.Add(pt);
                pt = p4.Polar(angle6, halfWallWidth);
                pts.Add(pt);

                pt = p3.Polar(angle8, halfWallWidth);
                pts.Add(pt);
                pt = p4.Polar(angle8, halfWallWidth);
                pts.Add(pt);

                return pts;
            } catch (Autodesk.AutoCAD.Runtime.Exception ex) {
                MessageBox.Show(ex.ToString() + Environment.NewLine + ex.Message, "Debug - getPoints 2");
                return null;
            } catch (System.Exception ex) {
                MessageBox.Show(ex.ToString() + Environment.NewLine + ex.Message, "Debut - getPoints 2");
                return null;
            }
        }
        //gp02---

        //gp03 +++
        public static Point3dCollection getPoints(int justification, Point3d intersectionPoint01, Point3d intersectionPoint02, Point3d intersectionPoint03, Point3d intersectionPoint04, double halfWallWidth)
        {
            // Builds the rectangle for corners mode from four corner points. Each corner is
            // shifted diagonally by one half width on both X and Y according to the justification.
            // Sixteen points are then produced, which are used as eight lines.
            try {
                Plane planeXY = new Plane(new Point3d(0, 0, 0), Vector3d.ZAxis);
                Point3d pt1, pt2, pt3, pt4;
                // Justification 1 uses the corners unchanged. Justifications 0 and the default
                // apply opposite diagonal shifts to each corner.
                switch (justification) {
                    case 0:
                        pt1 = intersectionPoint01.Polar(Angles.radians090, halfWallWidth);
                        pt1 = pt1.Polar(00, halfWallWidth);
                        pt2 = intersectionPoint02.Polar(Angles.radians090, halfWallWidth);
                        pt2 = pt2.Polar(Angles.radians180, halfWallWidth);
                        pt3 = intersectionPoint03.Polar(Angles.radians270, halfWallWidth);
                        pt3 = pt3.Polar(Angles.radians180, halfWallWidth);
                        pt4 = intersectionPoint04.Polar(Angles.radians270, halfWallWidth);
                        pt4 = pt4.Polar(00, halfWallWidth);
                        break;
                    case 1:
                        pt1 = intersectionPoint01;
                        pt2 = intersectionPoint02;
                        pt3 = intersectionPoint03;
                        pt4 = intersectionPoint04;
                        break;
                    default:
                        pt1 = intersectionPoint01.Polar(Angles.radians270, halfWallWidth);
                        pt1 = pt1.Polar(Angles.radians180, halfWallWidth);
                        pt2 = intersectionPoint02.Polar(Angles.radians270, halfWallWidth);
                        pt2 = pt2.Polar(00, halfWallWidth);
                        pt3 = intersectionPoint03.Polar(Angles.radians090, halfWallWidth);
                        pt3 = pt3.Polar(00, halfWallWidth);
                        pt4 = intersectionPoint04.Polar(Angles.radians090, halfWallWidth);
                        pt4 = pt4.Polar(Angles.radians180, halfWallWidth);
                        break;
                }
                Point3d pt;
                Point3dCollection pts = new Point3dCollection();
                // Every output point is an adjusted corner moved another half width on both axes,
                // which puts the two faces one full wall width apart. Because of the repeated
                // entries below, the pairs trace two closed loops: 0→1→5→9→0 and 2→3→7→11→2.
                pt = pt1.Polar(Angles.radians090, halfWallWidth);
                pt = pt.Polar(00, halfWallWidth);
                pts.Add(pt);
                pt = pt2.Polar(Angles.radians090, halfWallWidth);
                pt = pt.Polar(Angles.radians180, halfWallWidth);
                pts.Add(pt);
                pt = pt1.Polar(Angles.radians270, halfWallWidth);
                pt = pt.Polar(Angles.radians180, halfWallWidth);
                pts.Add(pt);
                pt = pt2.Polar(Angles.radians270, halfWallWidth);
                pt = pt.Polar(00, halfWallWidth);
                pts.Add(pt);
                // A re-added entry starts the next segment where the previous segment of the same
                // loop ended. This keeps the pairs contiguous.
                pts.Add(pts[1]);
                pt = pt3.Polar(Angles.radians270, halfWallWidth);
                pt = pt.Polar(Angles.radians180, halfWallWidth);
                pts.Add(pt);
                pts.Add(pts[3]);
                pt = pt3.Polar(Angles.radians090, halfWallWidth);
                pt = pt.Polar(00, halfWallWidth);
                pts.Add(pt);
                pts.Add(pts[5]);
                pt = pt4.Polar(Angles.radians270, halfWallWidth);
                pt = pt.Polar(00, halfWallWidth);
                pts.Add(pt);
                pts.Add(pts[7]);
                pt = pt4.Polar(Angles.radians090, halfWallWidth);
                pt = pt.Polar(Angles.radians180, halfWallWidth);
                pts.Add(pt);
                pts.Add(pts[9]);

                // Add a closing point to the geometry
                pts.Add(pts[0]);
                pts.Add(pts[11]);
                pts.Add(pts[2]);
                return pts;
            } catch (Autodesk.AutoCAD.Runtime.Exception ex) {
                // As in the other overloads, a failure shows the error and returns null.
                MessageBox.Show(ex.ToString() + Environment.NewLine + ex.Message, "Debug - getPoints 3");
                return null;
            } catch (System.Exception ex) {
                MessageBox.Show(ex.ToString() + Environment.NewLine + ex.Message, "Debug - getPoints 3");
                return null;
            }
        }
        //gp03---
    }
}
