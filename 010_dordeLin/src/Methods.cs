/*
 * Static helpers for an AutoCAD add-in that draws walls as pairs of parallel lines, plus doors and
 * windows, each recognised by XData registered under an application name from Commands. A wall
 * line's XData links it to its partner line through a handle entry and stores its height as the
 * first real entry. The second entry of the buffer holds the role tag that the is* predicates
 * compare, and matchWallLines and setWallLineProperties write that same layout. The selection
 * helpers repeat editor prompts until the picked entity carries the expected XData, and several of
 * them hook pointMonitor_WallLine so hovering over a wall shows both of its lines. The combo-box
 * helpers keep short value histories in the current user's registry through Common.Methods, and
 * the "Wall Width" label makes a round trip there as int.MaxValue.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Microsoft.Win32;
using nordeTix;
using acApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using acDbMgd = Autodesk.AutoCAD.DatabaseServices;
using acGe = Autodesk.AutoCAD.Geometry;
using psSets = dordeLin.Properties.Settings;

namespace dordeLin
{
    /// <summary>
    /// Class methods
    /// </summary>
    public class Methods
    {
        /// <summary>
        /// Label offered in combo boxes in place of a number. The WithWallWidth save and load pair
        /// stores it as int.MaxValue and turns it back into this text, and validateValue accepts it
        /// unchanged.
        /// </summary>
        public static string wallWidth = "Wall Width";
        /// <summary>
        /// Text fragments from settings that the reporting is* methods join into "{yes or no},{line
        /// selected}{not} a ..." alerts; sNot is only inserted for a negative answer.
        /// </summary>
        private static string sLnSlctd = psSets.Default.sLineSelected;
        private static string sY = psSets.Default.sYes;
        private static string sN = psSets.Default.sNo;
        private static string sNot = psSets.Default.sNot;

        /// <summary>
        /// Angle values that stay 0 until setAngles fills them; they are public settable
        /// properties, so any caller can also overwrite them.
        /// </summary>
        public static double rad045 { get; set; }
        public static double rad135 { get; set; }
        public static double rad225 { get; set; }
        public static double rad315 { get; set; }
        public static double rad090 { get; set; }
        public static double rad180 { get; set; }
        public static double rad270 { get; set; }
        public static double rad010 { get; set; }
        public static double rad080 { get; set; }
        public static double rad100 { get; set; }
        public static double rad170 { get; set; }
        public static double rad190 { get; set; }
        public static double rad260 { get; set; }
        public static double rad280 { get; set; }
        public static double rad350 { get; set; }

        /// <summary>
        /// Opens a gap in a wall line between two points on it. The original line is shortened to
        /// end at the cut point nearer its start, and a new line from the farther cut point to the
        /// old end is returned, already in acSpace with the original's layer and XData. Example:
        /// line (0,0)-(10,0), intersectionPoint0 (6,0), intersectionPoint1 (4,0): the midpoint
        /// (5,0) lies between (0,0) and (6,0), so the new line is (6,0)-(10,0) and the original now
        /// ends at (4,0). The line must be open for write, because its EndPoint is changed.
        /// </summary>
        public static Line breakWallLine(acDbMgd.Transaction acTrans, acDbMgd.BlockTableRecord acSpace, Line line,
            Point3d intersectionPoint0, Point3d intersectionPoint1)
        {
            Line newline = new Line();
            // The midpoint lies between the start and intersectionPoint0 only when
            // intersectionPoint1 is the nearer cut, so one isBetween test settles the order of the
            // two points.
            Point3d ptMid = GeomExt.midPoint(intersectionPoint0, intersectionPoint1);
            if (GeomExt.isBetween(ptMid, line.StartPoint, intersectionPoint0))
            {
                newline = new Line(intersectionPoint0, line.EndPoint);
                line.EndPoint = intersectionPoint1;
            }
            else
            {
                newline = new Line(intersectionPoint1, line.EndPoint);
                line.EndPoint = intersectionPoint0;
            }
            // The new line goes first because setWallLineProperties appends it to the space, which
            // gives it an ObjectId. It then copies the original line's partner handle and height
            // into that id's XData.
            setWallLineProperties(acTrans, acSpace, newline, line);
            return newline;
        }

        /// <summary>
        /// Only the first entity of the set is examined. A null or empty set, or a first entity
        /// without door XData, gives ObjectId.Null. The wall and window versions below follow the
        /// same rule with their own XData test.
        /// </summary>
        public static ObjectId checkForDoorInSS(SelectionSet ss)
        {
            if (ss != null && ss.GetObjectIds().Length > 0 && isDoor(ss.GetObjectIds()[0]))

                return ss.GetObjectIds()[0];
            else
                return ObjectId.Null;
        }

        public static ObjectId checkForWallLineInSS(SelectionSet ss)
        {
            if (ss != null && ss.GetObjectIds().Length > 0 && isWall(ss.GetObjectIds()[0]))
                return ss.GetObjectIds()[0];
            else
                return ObjectId.Null;
        }

        public static ObjectId checkForWindowLineInSS(SelectionSet ss)
        {
            if (ss != null && ss.GetObjectIds().Length > 0 && isWindow(ss.GetObjectIds()[0]))
                return ss.GetObjectIds()[0];
            else
                return ObjectId.Null;
        }

        /// <summary>
        /// For every prefix in LayersSetArchForm.regSubKeys, deletes seven value names under
        /// LayersSetArchForm.regFolder: layer name, color method, color index, the R, G and B
        /// parts, and linetype. Each value name is the prefix followed by the suffix, so a prefix
        /// "X" gives "XLinesLayerName" and so on.
        /// </summary>
        public static void clearRegistryPsSetLayers()
        {
            string regFolder = dordeLin.LayersSetArchForm.regFolder;
            for (int i = 0; i < dordeLin.LayersSetArchForm.regSubKeys.Count(); i++)
            {
                string regSubKey = dordeLin.LayersSetArchForm.regSubKeys[i];
                Common.Methods.deleteRegistryKey(regFolder, string.Format("{0}LinesLayerName", regSubKey));
                Common.Methods.deleteRegistryKey(regFolder, string.Format("{0}LinesColorMethod", regSubKey));
                Common.Methods.deleteRegistryKey(regFolder, string.Format("{0}LinesColorIndex", regSubKey));
                Common.Methods.deleteRegistryKey(regFolder, string.Format("{0}LinesLayerColorR", regSubKey));
                Common.Methods.deleteRegistryKey(regFolder, string.Format("{0}LinesLayerColorG", regSubKey));
                Common.Methods.deleteRegistryKey(regFolder, string.Format("{0}LinesLayerColorB", regSubKey));
                Common.Methods.deleteRegistryKey(regFolder, string.Format("{0}LinesLinetypeName", regSubKey));
            }
        }

        /// <summary>
        /// Tells the user that the partner line could not be found automatically and offers a
        /// manual pick. Only OK continues into matchWallLines with the height check turned on.
        /// </summary>
        public static bool errorOtherWallNotFound(ObjectId selectedWallId)
        {
            bool ret = false;
            DialogResult dsltRst = DialogResult.None;
            try
            {
                // Any exception from the message box is swallowed, which leaves DialogResult.None
                // and so a false result.
                dsltRst = MessageBox.Show(string.Format("{0}\n\n{1}", "The other wall line for the wall line selected could not" + "\nautomatically be found.", "Please select the other wall line."), "Error", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
            }
            catch { }

            if (dsltRst == DialogResult.OK)
                ret = matchWallLines(selectedWallId, true);
            return ret;
        }

        /// <summary>
        /// Gets the angle between two wall lines
        /// </summary>
        /// <param name="line01"></param>
        /// <param name="line02"></param>
        /// <returns>wall angle inradians</returns>
        public static double getAngleBetweenWallLines(Line line01, Line line02)
        {
            // Finds the direction, starting at line01's start, that points across the wall toward
            // line02. A segment perpendicular to line01 is laid through its start, reaching three
            // wall widths to each side, and line02 is lengthened by the same amount at both ends.
            // The result is the angle from line01.StartPoint to the point where the two cross.
            // Example: line01 (0,0)-(10,0) and line02 (0,6)-(10,6) give width 6 and reach 18. The
            // segment (0,18)-(0,-18) meets (-18,6)-(28,6) at (0,6), so the angle is 90 degrees.
            double expandDistancesBy = (getWallWidth(line01, line02) * 3.0);
            // getWallWidth returns 0 unless both lines have the same Angle, and in that case the
            // reach here is also 0.
            double lineOneAngle90 = line01.Angle + Common.Angles.Degrees_Radians_Conversion(90);
            double lineOneAngle270 = line01.Angle + Common.Angles.Degrees_Radians_Conversion(270);
            Point3d points03 = GeomExt.Polar(line01.StartPoint
                , lineOneAngle90, expandDistancesBy);
            Point3d points04 = GeomExt.Polar(line01.StartPoint
                , lineOneAngle270, expandDistancesBy);
            Point3d points05 = GeomExt.Polar(line02.StartPoint
                , line02.Angle + Common.Angles.Degrees_Radians_Conversion(180), expandDistancesBy);
            Point3d points06 = GeomExt.Polar(line02.EndPoint
                , line02.Angle, expandDistancesBy);
            // If the two segments do not cross, line01's own angle is returned unchanged.
            double ret = line01.Angle;
            Point3d[] intersections0m = nordeTix.Methods.inters(points05, points06,
                points03, points04, false);
            if (intersections0m != null && intersections0m.Length > 0)
            {
                Point3d ptIntersection = intersections0m[0];
                Plane plane00 = new Plane(new Point3d(0.0, 0.0, 0.0),
                    Vector3d.ZAxis);

                // Convert2d onto the XY plane through the origin drops Z, so the angle is measured
                // in plan. Vector2d.Angle lies in [0, 2π), and a result that compares equal to 360
                // degrees is folded to 0.
                Point2d pt2d = ptIntersection.Convert2d(plane00);
                ret = (pt2d - line01.StartPoint.Convert2d(plane00)).Angle;
                if (nordeTix.Comparer.Equals(ret, Common.Angles.Degrees_Radians_Conversion(360))) ret = 0;
            }
            return ret;

        }

        /// <summary>
        /// allows the user to select a door line 
        /// </summary>
        /// <returns></returns>
        public static ObjectId getDoorLine()
        {
            // Picks with the polyline filter of ssGetDoorPLine. The overload that takes a prompt
            // uses ssGetDoorLine, which picks a plain Line, so the two overloads accept different
            // entity types.
            return checkForDoorInSS(ssGetDoorPLine());
        }

        /// <summary>
        /// allows the user to select a door line 
        /// </summary>
        /// <returns></returns>
        public static ObjectId getDoorLine(string prompt)
        {
            return checkForDoorInSS(ssGetDoorLine(prompt));
        }

        /// <summary>
        /// gets the handle of the matching wall line.
        /// </summary>
        /// <param name="id">the line with the software</param>
        /// <returns></returns>
        public static string getOtherWallLineHandle(ObjectId id)
        {
            // Returns the first ExtendedDataHandle entry of the wall XData as text. matchWallLines
            // and setWallLineProperties store the partner line's handle there. Returns null when
            // the entity has no wall XData or the buffer has no handle entry.
            ResultBuffer rb = dictionaryTools.Methods.GetXData(id, dordeLin.Commands.psDrawWallsSoftwareName);
            if (rb != null)
            {
                ResultBufferEnumerator ResBufEn = rb.GetEnumerator();
                while (ResBufEn.MoveNext())
                {
                    TypedValue rb2 = ResBufEn.Current;
                    if (rb2.TypeCode == (int)DxfCode.ExtendedDataHandle)
                        return rb2.Value.ToString();
                }
            }
            return null;
        }

        /// <summary>
        /// Resolves the stored handle in the active document's database; ObjectId.Null when no
        /// handle is stored.
        /// </summary>
        public static ObjectId getOtherWallLineObjectId(ObjectId id)
        {
            Database db = acApp.DocumentManager.MdiActiveDocument.Database;
            string handle = getOtherWallLineHandle(id);
            return handle == null ? ObjectId.Null : nordeTix.Methods.objectIDFromHandle(db, handle);
        }

        /// <summary>
        /// Picks at pnt within pickSize and keeps the set only if its first entity carries the
        /// wall-segment tag; otherwise returns null. ssGetWallLineAtPoint further down accepts any
        /// wall XData instead.
        /// </summary>
        public static SelectionSet ssGetWallSegmentLineAtPoint(Point3d pnt, int pickSize)
        {
            SelectionSet ret = selectionSetTools.Methods.ssGetAtPoint(pnt, pickSize);
            return ret != null && ret.GetObjectIds().Length > 0 && isWallSegment(ret.GetObjectIds()[0])
                ? ret
                : null;
        }

        /// <summary>
        /// Gets from point for line drawing command.
        /// </summary>
        /// <returns>from point</returns>
        public static Point3d fromPoint()
        {
            // Uses three prompts: a base point, then an angle and a distance measured from it.
            // Returns the polar point, so base (0,0) with angle 90° and distance 5 gives (0,5). A
            // cancelled or failed prompt at any of the three stages returns Point3d.Origin.
            Document acDoc = acApp.DocumentManager.MdiActiveDocument;

            Editor acEd = acDoc.Editor;

            PromptPointOptions ppo = new PromptPointOptions("Enter from point: ");

            PromptPointResult ppr = acEd.GetPoint(ppo);

            if (ppr.Status == PromptStatus.OK)
            {
                PromptAngleOptions pao = new PromptAngleOptions("Enter angle from point: ");
                // A base point with a dashed rubber-band line lets the angle be shown from the
                // picked point; AllowZero accepts 0 as an angle.
                pao.UseBasePoint = true;
                pao.BasePoint = ppr.Value;
                pao.UseDashedLine = true;
                pao.AllowZero = true;
                PromptDoubleResult pdr =
                  acEd.GetAngle(pao);
                if (pdr.Status == PromptStatus.OK)
                {
                    // Object snap is switched off only for the distance prompt. The saved OSMODE
                    // is restored right after GetDistance and before the status is checked, so a
                    // cancelled distance prompt still leaves the user's snap setting as it was.
                    int osmode = nordeTix.SysVarsGet.getOsMode();
                    nordeTix.SysVarsSet.setOsMode(0);
                    PromptDistanceOptions pdo = new PromptDistanceOptions("Enter distance from point: ");
                    pdo.UseBasePoint = true;
                    pdo.BasePoint = ppr.Value;
                    pdo.UseDashedLine = true;
                    pdo.AllowZero = true;
                    PromptDoubleResult pdr2 = acEd.GetDistance(pdo);
                    nordeTix.SysVarsSet.setOsMode(osmode);
                    if (pdr2.Status == PromptStatus.OK)
                    {
                        return GeomExt.Polar(ppr.Value, pdr.Value, pdr2.Value);
                    }
                }
                else
                {
                    return Point3d.Origin;
                }
            }
            else
            {
                return Point3d.Origin;
            }
            return Point3d.Origin;
        }

        /// <summary>
        /// Returns four corner points for a wall 2*halfWallWidth wide along pointOne to pointTwo.
        /// The base points are first shifted according to justification. Then come both ends offset
        /// to the +90° side, followed by both ends offset to the 270° side. Example with
        /// (0,0)-(10,0), angle 0 and half 3: center gives (0,6),(10,6),(0,0),(10,0); exterior gives
        /// (0,3),(10,3),(0,-3),(10,-3); any other value gives (0,0),(10,0),(0,-6),(10,-6).
        /// </summary>
        public static acGe.Point3dCollection getPoints(int justification, Point3d pointOne, Point3d pointTwo,
            double angle, double halfWallWidth)
        {
            Point3d ptOlOfst, ptOhOfst;
            switch (justification)
            {
                case 0://center
                    ptOlOfst = GeomExt.Polar(pointOne, angle + Common.Angles.Degrees_Radians_Conversion(90, false), halfWallWidth);
                    ptOhOfst = GeomExt.Polar(pointTwo, angle + Common.Angles.Degrees_Radians_Conversion(90, false), halfWallWidth);
                    break;
                case 1://exterior
                    ptOlOfst = pointOne;
                    ptOhOfst = pointTwo;
                    break;
                default://interior
                    ptOlOfst = GeomExt.Polar(pointOne, angle + Common.Angles.Degrees_Radians_Conversion(270, false), halfWallWidth);
                    ptOhOfst = GeomExt.Polar(pointTwo, angle + Common.Angles.Degrees_Radians_Conversion(270, false), halfWallWidth);
                    break;
            }
            // The collection order is: +90 side at pointOne, +90 side at pointTwo, 270 side at
            // pointOne, 270 side at pointTwo. Callers that index into the result rely on this
            // order.
            acGe.Point3dCollection ret = new acGe.Point3dCollection();
            ret.Add(GeomExt.Polar(ptOlOfst, angle + Common.Angles.Degrees_Radians_Conversion(90, false)
                                            , halfWallWidth));
            ret.Add(GeomExt.Polar(ptOhOfst, angle + Common.Angles.Degrees_Radians_Conversion(90, false)
                                            , halfWallWidth));
            ret.Add(GeomExt.Polar(ptOlOfst, angle + Common.Angles.Degrees_Radians_Conversion(270, false)
                                            , halfWallWidth));
            ret.Add(GeomExt.Polar(ptOhOfst, angle + Common.Angles.Degrees_Radians_Conversion(270, false)
                                            , halfWallWidth));
            return ret;
        }

        /// <summary>
        /// Prints the picked wall line's height, formatted with Converter.DistanceToString, or
        /// prints a not-found message when the stored height is not positive. A cancelled pick
        /// prints nothing.
        /// </summary>
        public static void getWallHeight()
        {
            ObjectId wallLineId = getWallLine();
            if (!wallLineId.IsNull)
            {
                double wallheight = getWallHeight(wallLineId);
                if (wallheight > 0)
                    nordeTix.Methods.pln(string.Format("\t{0}", Converter.DistanceToString(wallheight)));
                else
                    nordeTix.Methods.pln("Wall height not found.");
            }
        }

        /// <summary>
        /// The height is the first ExtendedDataReal entry of the wall XData. -1 means the entity
        /// has no wall XData or its buffer holds no real value.
        /// </summary>
        public static double getWallHeight(ObjectId id)
        {
            ResultBuffer rb = dictionaryTools.Methods.GetXData(id, dordeLin.Commands.psDrawWallsSoftwareName);
            if (rb != null)
            {
                ResultBufferEnumerator resBufEn = rb.GetEnumerator();
                while (resBufEn.MoveNext())
                {
                    TypedValue rb2 = resBufEn.Current;
                    if (rb2.TypeCode == (int)DxfCode.ExtendedDataReal)
                        return Convert.ToDouble(rb2.Value);
                }
            }
            return -1;
        }

        /// <summary>
        /// Collects the distinct positive heights of all wall lines, in the order getWallLines
        /// returns them. Returns null when the drawing has no wall lines, and an empty array when
        /// none of them has a positive height.
        /// </summary>
        public static double[] getWallHeights()
        {
            ObjectIdCollection wallIds = getWallLines();
            if (wallIds != null && wallIds.Count > 0)

            {
                double[] ret = new double[0];
                for (int i = 0; i < wallIds.Count; i++)
                {
                    double wallHeight = getWallHeight(wallIds[i]);
                    // Contains compares doubles exactly, so 96 and 96.0000001 count as two
                    // different heights.
                    if (wallHeight > 0 && !ret.Contains(wallHeight))
                    {
                        ret = (double[])Common.Methods.ResizeArray(ret, ret.Length + 1);
                        ret[ret.Length - 1] = wallHeight;
                    }
                }
                return ret;
            }
            else
                return null;
        }

        /// <summary>
        /// Selects every LINE in the drawing and keeps the ones tagged as wall segment, opening
        /// jamb or window jamb. Other wall-tagged lines, such as end caps, are not returned.
        /// Returns an empty collection when SelectAll fails or nothing matches.
        /// </summary>
        public static ObjectIdCollection ssGetAllWallLine()
        {
            ObjectIdCollection ret = new ObjectIdCollection();
            Document doc = acApp.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;
            TypedValue[] tvs = new TypedValue[] { new TypedValue((int)DxfCode.Start, "LINE") };

            SelectionFilter sf = new SelectionFilter(tvs);
            PromptSelectionResult ss = ed.SelectAll(sf);

            if (ss.Status == PromptStatus.OK)
            {
                if (ss.Value.Count > 0)
                {
                    foreach (ObjectId id in ss.Value.GetObjectIds())
                    {
                        // Each id gets its own short read-only transaction, which is disposed
                        // without Commit and so simply ends the read.
                        using (Transaction acTrans =
                                db.TransactionManager.StartTransaction())
                        {
                            DBObject acObj = acTrans.GetObject(id, OpenMode.ForRead);
                            if (acObj is Line)
                                if ((isWallSegment(acObj.ObjectId) || isWallOpeningJamb(acObj.ObjectId))
                                        || isWallWindowJamb(acObj.ObjectId))
                                    ret.Add(acObj.ObjectId);
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Uses the settings prompt. Returns ObjectId.Null on cancel or any other non-OK status;
        /// the picked entity is not checked for wall XData here.
        /// </summary>
        public static ObjectId getWallLine()
        {
            PromptEntityResult wallLine = getWallLine(psSets.Default.pWallLine);
            if (wallLine.Status == PromptStatus.OK)
                return wallLine.ObjectId;
            else
                return ObjectId.Null;
        }

        /// <summary>
        /// pointMonitor_WallLine is attached while GetEntity runs, so hovering over a wall segment
        /// highlights it together with its partner. TurnForcedPickOn makes the picked entities
        /// under the cursor available to that monitor.
        /// </summary>
        public static PromptEntityResult getWallLine(string prompt)
        {
            Editor ed = acApp.DocumentManager.MdiActiveDocument.Editor;

            ed.PointMonitor += new PointMonitorEventHandler(pointMonitor_WallLine);
            ed.TurnForcedPickOn();
            PromptEntityOptions peo = new PromptEntityOptions(prompt);
            PromptEntityResult per = ed.GetEntity(peo);
            // The handler is removed using a new delegate to the same static method. Such a
            // delegate compares equal to the one added, so the removal succeeds. GetEntity reports
            // a cancel through its status rather than by throwing, so this line also runs after a
            // cancel.
            ed.PointMonitor -= new PointMonitorEventHandler(pointMonitor_WallLine);

            return per;
        }

        /// <summary>
        /// Same prompt as getWallLine(), but returns the full result so the caller can read the
        /// status and the pick point.
        /// </summary>
        public static PromptEntityResult getWallLinePER()
        {
            return getWallLine(psSets.Default.pWallLine);
        }

        /// <summary>
        /// Keeps every LINE that has any wall XData. Returns null when the drawing has no LINE at
        /// all, and an empty collection when it has lines but none of them are wall lines.
        /// </summary>
        public static ObjectIdCollection getWallLines()
        {
            ObjectIdCollection allIds = selectionSetTools.Methods.selectAllWithFilter("LINE");
            if (allIds != null && allIds.Count > 0)
            {
                ObjectIdCollection wallIds = new ObjectIdCollection();
                for (int i = 0; i < allIds.Count; i++)
                    if (isWall(allIds[i]))
                        wallIds.Add(allIds[i]);
                return wallIds;
            }
            else
                return null;
        }

        /// <summary>
        /// gets wall lines with a maximum number of wall lines and returns PromptSelectionResult
        /// </summary>
        /// <param name="maxWallLines">maximum number of wall lines to get</param>
        /// <returns>promt selection result</returns>
        public static PromptSelectionResult getWallLinesPsrMax(int maxWallLines)
        {
            // Repeats GetSelection until the user cancels or selects exactly maxWallLines
            // entities, printing the required and actual counts after each wrong try. The count
            // includes every selected entity, whether it is wall-tagged or not. Example: with a
            // maximum of 2, picking 3 prints the message and prompts again. The hover preview
            // stays active for all attempts.
            Editor ed = acApp.DocumentManager.MdiActiveDocument.Editor;
            ed.PointMonitor += new PointMonitorEventHandler(pointMonitor_WallLine);
            ed.TurnForcedPickOn();
            PromptSelectionOptions pso = new PromptSelectionOptions();
            pso.MessageForAdding = psSets.Default.pWallLines;
            pso.MessageForRemoval = psSets.Default.pWallLines;
            bool redo = true;
            PromptSelectionResult psr = null;
            do
            {
                psr = ed.GetSelection(pso);
                if (psr.Status != PromptStatus.OK || psr.Value.Count == maxWallLines)
                    redo = false;
                else
                    nordeTix.Methods.pln(string.Format("\nThis command" + " needs you to select {0}" + " wall lines and" + " you selected {1}.\nPlease select"
                        + " again.", maxWallLines, psr.Value.Count));
            } while (redo);
            ed.PointMonitor -= new PointMonitorEventHandler(pointMonitor_WallLine);
            return psr;
        }

        /// <summary>
        /// Repeats a single-line pick. Cancel ends the loop at once, and so does an OK pick whose
        /// first entity has wall XData. Any other status, or an OK pick of a line without wall
        /// XData, asks again, because redo is still true from the start.
        /// </summary>
        public static PromptSelectionResult getWallLinePSR()
        {
            PromptSelectionResult psr = null;
            bool redo = true;
            do
            {
                psr = selectionSetTools.Methods.ssGetSingleLinePSR(psSets.Default.pWallLine);
                if (psr.Status == PromptStatus.Cancel)
                    redo = false;
                else if (!(psr.Status == PromptStatus.OK))
                    redo = true;
                else if (psr.Status == PromptStatus.OK && psr.Value.GetObjectIds().Length > 0
                        && isWall(psr.Value.GetObjectIds()[0]))
                        redo = false;
            } while (redo);
            return psr;
        }

        /// <summary>
        /// The width is the perpendicular distance from line01.StartPoint to line02, found where a
        /// one-unit perpendicular through that start meets line02. Both lines must have exactly the
        /// same Angle, so parallel lines drawn in opposite directions (0° and 180°) give 0.
        /// Example: (0,0)-(10,0) and (2,6)-(12,6) give 6.
        /// </summary>
        public static double getWallWidth(Line line01, Line line02)
        {
            double ret = 0.0;
            if (nordeTix.Comparer.Equals(line01.Angle, line02.Angle))
            {
                // This first intersection is line01 with its own perpendicular at its start, which
                // is the start point itself. It only serves as the base of the perpendicular used
                // in the next call.
                Point3d[] points0m = nordeTix.Methods.inters(line01.StartPoint, line01.EndPoint,
                    line01.StartPoint, GeomExt.Polar(line01.StartPoint, line01.Angle
                    + Common.Angles.Degrees_Radians_Conversion(90, false), 1), false);
                if (points0m != null && points0m.Length > 0)
                {
                    Point3d[] points0c = nordeTix.Methods.inters(line02.StartPoint, line02.EndPoint,
                        line01.StartPoint, GeomExt.Polar(points0m[0], line01.Angle
                        + Common.Angles.Degrees_Radians_Conversion(90, false), 1), false);
                    if (points0c != null && points0c.Length > 0)
                        ret = line01.StartPoint.DistanceTo(points0c[0]);
                }
            }
            return ret;
        }

        /// <summary>
        /// finds the wall width between two wall lines
        /// </summary>
        /// <param name="acActiveDoc">document</param>
        /// <param name="line01Id">wall line 01 object id</param>
        /// <param name="line02Id">wall line 02 object id</param>
        /// <returns></returns>
        public static double getWallWidth(Autodesk.AutoCAD.ApplicationServices.Document acActiveDoc, ObjectId line01Id
            , ObjectId line02Id)
        {
            // Opens both ids as Line in a transaction that only reads. An id that refers to
            // another entity type makes the cast throw an exception rather than produce null.
            double ret = 0.0;
            using (Transaction acTrans =
                        acActiveDoc.TransactionManager.
                        StartTransaction())
            {
                Line line01 = (Line)acTrans.GetObject(line01Id, OpenMode.ForRead);
                Line line02 = (Line)acTrans.GetObject(line02Id, OpenMode.ForRead);
                if (line01 != null && line02 != null)
                    ret = getWallWidth(line01, line02);
                acTrans.Commit();
            }
            return ret;
        }

        /// <summary>
        /// Lets the user pick a wall line, finds its partner through the stored handle and shows
        /// the width in an alert. Prints a message when no partner handle is stored, and shows
        /// nothing when the width is 0.
        /// </summary>
        public static void getWallWidth()
        {
            ObjectId wallLineId = getWallLine();
            if (wallLineId.IsNull)
                return;
            Document doc = acApp.DocumentManager.MdiActiveDocument;
            ObjectId wallLine02Id = getOtherWallLineObjectId(wallLineId);
            if (wallLine02Id.IsNull)
            {
                nordeTix.Methods.pln("The other wall line could not be found.");
                return;
            }
            // The document lock is taken first, and the transaction is started and committed
            // inside it.
            using (DocumentLock acLckDoc = acApp.DocumentManager.MdiActiveDocument.LockDocument())
            {
            using (Transaction acTrans =
                        doc.TransactionManager.
                        StartTransaction())
            {
                Line line01 = (Line)acTrans.GetObject(wallLineId, OpenMode.ForRead);
                Line line02 = (Line)acTrans.GetObject(wallLine02Id, OpenMode.ForRead);
                if (line01 != null && line02 != null)
                {
                    double wallWidth = getWallWidth(line01, line02);
                    if (wallWidth > 0.0)
                        acApp.ShowAlertDialog(string.Format("Wall width: {0}", nordeTix.Methods.ToDistance(wallWidth)));
                }
                acTrans.Commit();
            }
            }
        }

        /// <summary>
        /// Picks a plain Line through ssGetWindowLine. getWindowPLine below picks a lightweight
        /// polyline instead. Both keep the first id only when it has window XData.
        /// </summary>
        public static ObjectId getWindowLine()
        {
            return checkForWindowLineInSS(ssGetWindowLine());
        }

        public static ObjectId getWindowPLine()
        {
            return checkForWindowLineInSS(ssGetWindowPLine());
        }

        /// <summary>
        /// Shows whether the door picked as a polyline carries door XData. A cancelled pick yields
        /// ObjectId.Null and therefore a "No" answer.
        /// </summary>
        public static void isDoor()
        {
            bool doorBoo = isDoor(getDoorLine());
            acApp.ShowAlertDialog(string.Format("{0},{1}{2} a Door.", doorBoo ? sY : sN,
                sLnSlctd, doorBoo ? "" : sNot));
        }

        /// <summary>
        /// Any XData under the doors application name counts as a door; the door type is not
        /// checked.
        /// </summary>
        public static bool isDoor(ObjectId id)
        {
            if (!id.IsNull)
            {
                ResultBuffer rb = dictionaryTools.Methods.GetXData(id, dordeLin.Commands.psDrawDoorsSoftwareName);
                if (rb != null)
                    return true;
            }
            return false;
        }

        public static void isDoorLL()
        {
            bool returnBoo = isDoorLL(getDoorLine());
            acApp.ShowAlertDialog(string.Format("{0},{1}{2} a LowerLeft Door.", returnBoo ? sY : sN,
                sLnSlctd, returnBoo ? "" : sNot));
        }

        /// <summary>
        /// The door type sits in the second entry (index 1) of the door XData, and this returns
        /// true only when it equals DoorClass.xDataDoorLL. The LR, UL and UR versions below differ
        /// only in the tag they compare.
        /// </summary>
        public static bool isDoorLL(ObjectId id)
        {
            if (!id.IsNull)
            {
                ResultBuffer rb = dictionaryTools.Methods.GetXData(id, dordeLin.Commands.psDrawDoorsSoftwareName);
                if (rb != null)
                    if (rb.AsArray()[1].Value.ToString() == DoorClass.xDataDoorLL)
                        return true;
            }
            return false;
        }

        public static void isDoorLR()
        {
            bool returnBoo = isDoorLR(getDoorLine());
            acApp.ShowAlertDialog(string.Format("{0},{1}{2} a LowerRight Door.", returnBoo ? sY : sN,
                sLnSlctd, returnBoo ? "" : sNot));
        }

        public static bool isDoorLR(ObjectId id)
        {
            if (!id.IsNull)
            {
                ResultBuffer rb = dictionaryTools.Methods.GetXData(id, dordeLin.Commands.psDrawDoorsSoftwareName);
                if (rb != null)
                    if (rb.AsArray()[1].Value.ToString() == DoorClass.xDataDoorLR)
                        return true;
            }
            return false;
        }

        public static void isDoorUL()
        {
            bool returnBoo = isDoorUL(getDoorLine());
            acApp.ShowAlertDialog(string.Format("{0},{1}{2} an UpperLeft Door.", returnBoo ? sY : sN,
                sLnSlctd, returnBoo ? "" : sNot));
        }

        public static bool isDoorUL(ObjectId id)
        {
            if (!id.IsNull)
            {
                ResultBuffer rb = dictionaryTools.Methods.GetXData(id, dordeLin.Commands.psDrawDoorsSoftwareName);
                if (rb != null)
                    if (rb.AsArray()[1].Value.ToString() == DoorClass.xDataDoorUL)
                        return true;
            }
            return false;
        }

        public static void isDoorUR()
        {
            bool returnBoo = isDoorUR(getDoorLine());
            acApp.ShowAlertDialog(string.Format("{0},{1}{2} an UpperRight Door.", returnBoo ? sY : sN,
                sLnSlctd, returnBoo ? "" : sNot));
        }

        public static bool isDoorUR(ObjectId id)
        {
            if (!id.IsNull)
            {
                ResultBuffer rb = dictionaryTools.Methods.GetXData(id, dordeLin.Commands.psDrawDoorsSoftwareName);
                if (rb != null)
                    if (rb.AsArray()[1].Value.ToString() == DoorClass.xDataDoorUR)
                        return true;
            }
            return false;
        }

        /// <summary>
        /// Converts a distance string through DistanceStringTo and returns the value. AutoCAD
        /// exceptions from the conversion are rethrown as ValueOutOfRange; exceptions of other
        /// types pass through unchanged.
        /// </summary>
        public static double isValidDouble(string z)
        {
            double value;
            try
            {
                value = nordeTix.Methods.DistanceStringTo(z);
            }
            catch (Autodesk.AutoCAD.Runtime.Exception)
            {
                throw new Autodesk.AutoCAD.Runtime.Exception(ErrorStatus.ValueOutOfRange);
            }
            return value;
        }

        /// <summary>
        /// Parses with Convert.ToInt16, so only -32768..32767 succeed. "12" gives 12, while
        /// "40000", "" or "abc" all raise ValueOutOfRange. A null string converts to 0.
        /// </summary>
        public static int isValidInteger(string z)
        {
            int value;
            try
            {
                value = Convert.ToInt16(z);
            }
            catch (System.Exception)
            {
                throw new Autodesk.AutoCAD.Runtime.Exception(ErrorStatus.ValueOutOfRange);
            }
            return value;
        }

        public static void isWall()
        {
            bool wallBoo = isWall(getWallLine());
            acApp.ShowAlertDialog(string.Format("{0},{1}{2} a Wall line.", wallBoo ? sY : sN,
                sLnSlctd, wallBoo ? "" : sNot));
        }

        /// <summary>
        /// Any XData under the walls application name counts, whatever role tag it holds.
        /// </summary>
        public static bool isWall(ObjectId id)
        {
            if (!id.IsNull)
            {
                ResultBuffer rb = dictionaryTools.Methods.GetXData(id, dordeLin.Commands.psDrawWallsSoftwareName);
                if (rb != null)
                    return true;
            }
            return false;
        }

        public static void isWallEndCap()
        {
            bool returnBoo = isWallEndCap(getWallLine());
            acApp.ShowAlertDialog(string.Format("{0},{1}{2} a Wall End Cap.", returnBoo ? sY : sN,
                sLnSlctd, returnBoo ? "" : sNot));
        }

        /// <summary>
        /// True only when the role tag at index 1 equals Wall.xDataEndCap.
        /// </summary>
        public static bool isWallEndCap(ObjectId id)
        {
            if (!id.IsNull)
            {
                ResultBuffer rb = dictionaryTools.Methods.GetXData(id, dordeLin.Commands.psDrawWallsSoftwareName);
                if (rb != null)
                    if (rb.AsArray()[1].Value.ToString() == dordeLin.Wall.xDataEndCap)
                        return true;
            }
            return false;
        }

        public static void isWallWindowJamb()
        {
            bool returnBoo = isWallWindowJamb(getWallLine());
            acApp.ShowAlertDialog(string.Format("{0},{1}{2} a Wall Window Jamb.", returnBoo ? sY : sN,
                sLnSlctd, returnBoo ? "" : sNot));
        }

        /// <summary>
        /// The window-jamb tag used here comes from Wall2, not from Wall like the other wall tags.
        /// </summary>
        public static bool isWallWindowJamb(ObjectId id)
        {
            if (!id.IsNull)
            {
                ResultBuffer rb = dictionaryTools.Methods.GetXData(id, dordeLin.Commands.psDrawWallsSoftwareName);
                if (rb != null)
                    if (rb.AsArray()[1].Value.ToString() == dordeLin.Wall2.xDataWallWindowJamb)
                        return true;
            }
            return false;
        }

        public static void isWallOpeningJamb()
        {
            bool returnBoo = isWallOpeningJamb(getWallLine());
            acApp.ShowAlertDialog(string.Format("{0},{1}{2} a Wall Opening Jamb.", returnBoo ? sY : sN,
                sLnSlctd, returnBoo ? "" : sNot));
        }

        /// <summary>
        /// True only for the opening-jamb tag at index 1 of the wall XData.
        /// </summary>
        public static bool isWallOpeningJamb(ObjectId id)
        {

            if (!id.IsNull)
            {
                ResultBuffer rb = dictionaryTools.Methods.GetXData(id, dordeLin.Commands.psDrawWallsSoftwareName);
                if (rb != null)
                    if (rb.AsArray()[1].Value.ToString() == dordeLin.Wall.xDataWallOpeningJamb)
                        return true;
            }
            return false;
        }

        public static void isWallSegment()
        {
            bool returnBoo = isWallSegment(getWallLine());
            acApp.ShowAlertDialog(string.Format("{0},{1}{2} a Wall Segment.", returnBoo ? sY : sN,
                sLnSlctd, returnBoo ? "" : sNot));
        }

        /// <summary>
        /// will check to see if this id is a wall segment
        /// </summary>
        /// <param name="id">wall line object id</param>
        /// <returns>true if is wall segment</returns>
        public static bool isWallSegment(ObjectId id)
        {

            // True only for the wall-segment tag. This is the test that the hover preview and
            // ssGetWallSegmentLineAtPoint rely on.
            if (!id.IsNull)
            {
                ResultBuffer rb = dictionaryTools.Methods.GetXData(id, dordeLin.Commands.psDrawWallsSoftwareName);
                if (rb != null)
                    if (rb.AsArray()[1].Value.ToString() == dordeLin.Wall.xDataWallSeg)
                        return true;
            }
            return false;
        }

        public static void isWindow()
        {
            bool returnBoo = isWindow(getWindowLine());
            acApp.ShowAlertDialog(string.Format("{0},{1}{2} a part of a Window.", returnBoo ? sY : sN,
                sLnSlctd, returnBoo ? "" : sNot));
        }

        /// <summary>
        /// Any XData under the windows application name counts, whatever part of the window it
        /// marks.
        /// </summary>
        public static bool isWindow(ObjectId id)
        {
            {
                if (!id.IsNull)
                {
                    ResultBuffer rb = dictionaryTools.Methods.GetXData(id, dordeLin.Commands.psDrawWindowsSoftwareName);
                    if (rb != null)
                        return true;
                }
                return false;
            }
        }

        public static void isWindowGlass()
        {
            bool returnBoo = isWindowGlass(getWindowLine());
            acApp.ShowAlertDialog(string.Format("{0},{1}{2} a Window Glass.", returnBoo ? sY : sN,
                sLnSlctd, returnBoo ? "" : sNot));
        }

        /// <summary>
        /// The window part is read from index 1 of the buffer returned by isWindowLineRB. The jamb,
        /// line and sill versions below compare their own WindowClass tags.
        /// </summary>
        public static bool isWindowGlass(ObjectId id)
        {
            if (!id.IsNull)
            {
                ResultBuffer rb = isWindowLineRB(id);
                if (rb != null)
                    if (rb.AsArray()[1].Value.ToString() == WindowClass.xDataWindowGlass)
                        return true;
            }
            return false;
        }

        /// <summary>
        /// Unlike the other window checks, this picks a lightweight polyline through
        /// getWindowPLine.
        /// </summary>
        public static void isWindowJamb()
        {
            bool returnBoo = isWindowJamb(getWindowPLine());
            acApp.ShowAlertDialog(string.Format("{0},{1}{2} a Window Jamb.", returnBoo ? sY : sN,
                sLnSlctd, returnBoo ? "" : sNot));
        }

        public static bool isWindowJamb(ObjectId id)
        {
            if (!id.IsNull)
            {
                ResultBuffer rb = isWindowLineRB(id);
                if (rb != null)
                    if (rb.AsArray()[1].Value.ToString() == WindowClass.xDataWindowJamb)
                        return true;
            }
            return false;
        }

        public static void isWindowLine()
        {
            bool returnBoo = isWindowLine(getWindowLine());
            acApp.ShowAlertDialog(string.Format("{0},{1}{2} a Window Line.", returnBoo ? sY : sN,
                sLnSlctd, returnBoo ? "" : sNot));
        }

        public static bool isWindowLine(ObjectId id)
        {
            if (!id.IsNull)
            {
                ResultBuffer rb = isWindowLineRB(id);
                if (rb != null)
                    if (rb.AsArray()[1].Value.ToString() == WindowClass.xDataWindowLine)
                        return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the window XData buffer, or null for a null id or an entity without window
        /// XData.
        /// </summary>
        public static ResultBuffer isWindowLineRB(ObjectId id)
        {
            if (!id.IsNull)
            {
                ResultBuffer rb =
                    dictionaryTools.Methods.GetXData(id, dordeLin.Commands.psDrawWindowsSoftwareName);
                if (rb != null)
                    return rb;
            }
            return null;
        }

        public static void isWindowSill()
        {
            bool returnBoo = isWindowSill(getWindowLine());
            acApp.ShowAlertDialog(string.Format("{0},{1}{2} a Window Sill.", returnBoo ? sY : sN,
                sLnSlctd, returnBoo ? "" : sNot));
        }

        public static bool isWindowSill(ObjectId id)
        {
            if (!id.IsNull)
            {
                ResultBuffer rb = isWindowLineRB(id);
                if (rb != null)
                    if (rb.AsArray()[1].Value.ToString() == WindowClass.xDataWindowSill)
                        return true;
            }
            return false;
        }

        /// <summary>
        /// True as soon as any id in the set has wall XData; an empty set gives false.
        /// </summary>
        public static bool isWallInSelectionSet(SelectionSet ss)
        {
            foreach (ObjectId id in ss.GetObjectIds())
                if (isWall(id)) return true;
            return false;
        }

        /// <summary>
        /// Prints nothing when the drawing has no positive wall heights.
        /// </summary>
        public static void listWallHeights()
        {
            double[] idWallHeights = getWallHeights();
            if (idWallHeights != null && idWallHeights.Length > 0)
            {
                nordeTix.Methods.pln("\nWall heights set in this drawing:");
                for (int i = 0; i < idWallHeights.Length; i++)
                    nordeTix.Methods.pln(string.Format("\n\t{0}", Converter.DistanceToString(idWallHeights[i])));
            }
        }

        /// <summary>
        /// Fills a combo box from the registry history stored under the control's Name, converted
        /// to doubles. Each default not already present is appended, every value is formatted with
        /// ToDistance, and the first item is selected. Example: history 120,96 with defaults 96,108
        /// gives 120,96,108. Duplicates inside the history are kept; only the defaults are checked
        /// against existing entries. Items are appended to whatever the box already holds.
        /// </summary>
        public static void loadLastFive(string regFolder, ComboBox cntrl, double[] defaultValues)
        {
            string[] wallHeights = Common.Methods.readLast05(regFolder, cntrl.Name);
            double[] dWallHeights = new double[wallHeights.Length];
            for (int i = 0; i < wallHeights.Length; i++)
                dWallHeights[i] = Convert.ToDouble(wallHeights[i]);
            double[] dWallCmbbx = new double[0];
            for (int i = 0; i < dWallHeights.Length; i++)
            {
                dWallCmbbx = (double[])Common.Methods.ResizeArray(dWallCmbbx, dWallCmbbx.Length + 1);
                dWallCmbbx[dWallCmbbx.Length - 1] = dWallHeights[i];
            }
            for (int i = 0; i < defaultValues.Length; i++)
                if (!dWallCmbbx.Contains(defaultValues[i]))
                {
                    dWallCmbbx = (double[])Common.Methods.ResizeArray(dWallCmbbx, dWallCmbbx.Length + 1);
                    dWallCmbbx[dWallCmbbx.Length - 1] = defaultValues[i];
                }
            string[] cmbBx = new string[dWallCmbbx.Length];
            for (int i = 0; i < dWallCmbbx.Length; i++)
                cmbBx[i] = nordeTix.Methods.ToDistance(dWallCmbbx[i]);
            cntrl.Items.AddRange(cmbBx);
            cntrl.SelectedIndex = 0;
        }

        /// <summary>
        /// Variant for boxes that also offer the Wall Width label. History entries equal to the
        /// label, or not positive, are dropped. int.MaxValue, the stored form of the label, is
        /// shown as the label again, and the label is appended at the end if it is still missing.
        /// Example: history "2147483647","120" with default 96 gives the label, then 120 and 96
        /// formatted as distances.
        /// </summary>
        public static void loadLastFiveWithWallWidth(string regFolder, ComboBox cntrl
            , double[] defaultValues)
        {
            string[] wallHeights = Common.Methods.readLast05(regFolder, cntrl.Name);
            double[] dWallHeights = new double[0];
            for (int i = 0; i < wallHeights.Length; i++)
                if (wallHeights[i] != wallWidth)
                {
                    double wallHeight = Convert.ToDouble(wallHeights[i]);
                    if (wallHeight > 0)
                    {
                        dWallHeights = (double[])Common.Methods.ResizeArray(dWallHeights, dWallHeights.Length + 1);
                        dWallHeights[dWallHeights.Length - 1] = wallHeight;
                    }
                }
            double[] dWallCmbbx = new double[0];
            for (int i = 0; i < dWallHeights.Length; i++)
                if (!(dWallHeights[i] == 0))
                {
                    dWallCmbbx = (double[])Common.Methods.ResizeArray(dWallCmbbx, dWallCmbbx.Length + 1);
                    dWallCmbbx[i] = dWallHeights[i];
                }
            for (int i = 0; i < defaultValues.Length; i++)
                if (!dWallCmbbx.Contains(defaultValues[i]))
                {
                    dWallCmbbx = (double[])Common.Methods.ResizeArray(dWallCmbbx, dWallCmbbx.Length + 1);
                    dWallCmbbx[dWallCmbbx.Length - 1] = defaultValues[i];
                }
            string[] cmbBx = new string[dWallCmbbx.Length];
            for (int i = 0; i < dWallCmbbx.Length; i++)
                if (!(dWallCmbbx[i] == int.MaxValue))
                    cmbBx[i] = nordeTix.Methods.ToDistance(dWallCmbbx[i]);
                else
                    cmbBx[i] = wallWidth;
            // Ensures the label is always offered, even when no history entry represented it.
            if (!cmbBx.Contains(wallWidth))
            {
                cmbBx = (string[])Common.Methods.ResizeArray(cmbBx, cmbBx.Length + 1);
                cmbBx[cmbBx.Length - 1] = wallWidth;
            }
            cntrl.Items.AddRange(cmbBx);
            cntrl.SelectedIndex = 0;
        }

        /// <summary>
        /// Loads last five list if not already there
        /// </summary>
        /// <param name="regFolder"></param>
        /// <param name="cntrl"></param>
        /// <param name="defaultValues"></param>
        public static void loadLastFive(string regFolder, ComboBox cntrl, int[] defaultValues)
        {
            // Integer version: history entries are converted with Convert.ToInt16, so stored
            // values outside the Int16 range throw. Missing defaults are then appended, and every
            // value is shown with ToString.
            string[] wallHeights = Common.Methods.readLast05(regFolder, cntrl.Name);
            int[] dWallHeights = new int[wallHeights.Length];
            for (int i = 0; i < wallHeights.Length; i++)
                dWallHeights[i] = Convert.ToInt16(wallHeights[i]);
            int[] dWallCmbbx = new int[0];
            for (int i = 0; i < dWallHeights.Length; i++)
            {
                dWallCmbbx = (int[])Common.Methods.ResizeArray(dWallCmbbx, dWallCmbbx.Length + 1);
                dWallCmbbx[dWallCmbbx.Length - 1] = dWallHeights[i];
            }
            for (int i = 0; i < defaultValues.Length; i++)
                if (!dWallCmbbx.Contains(defaultValues[i]))
                {
                    dWallCmbbx = (int[])Common.Methods.ResizeArray(dWallCmbbx, dWallCmbbx.Length + 1);
                    dWallCmbbx[dWallCmbbx.Length - 1] = defaultValues[i];
                }
            string[] cmbBx = new string[dWallCmbbx.Length];
            for (int i = 0; i < dWallCmbbx.Length; i++)
                cmbBx[i] = dWallCmbbx[i].ToString();
            cntrl.Items.AddRange(cmbBx);
            cntrl.SelectedIndex = 0;
        }

        /// <summary>
        /// Loads wall heights combo box
        /// </summary>
        /// <param name="regFolder"></param>
        /// <param name="cmbbxHeight"></param>
        /// <param name="passedWallHeights"></param>
        public static void loadWallHeights(string regFolder, ComboBox cmbbxHeight, double[] passedWallHeights)
        {
            // Builds the height box in three passes: first the positive heights passed in
            // (duplicates kept), then the registry history, then Wall.defaultWallHeights. In the
            // later two passes, values already present are skipped.
            double[] dWallCmbbx = new double[0];
            if (passedWallHeights != null && passedWallHeights.Count() > 0)
                for (int i = 0; i < passedWallHeights.Length; i++)
                    if (passedWallHeights[i] > 0)
                    {
                        dWallCmbbx = (double[])Common.Methods.ResizeArray(dWallCmbbx, dWallCmbbx.Length + 1);
                        dWallCmbbx[dWallCmbbx.Length - 1] = passedWallHeights[i];
                    }
            // The fixed value name "cmbbxHeight" is the same name saveWallHeights writes, whatever
            // the control's own Name is.
            string[] wallHeights = Common.Methods.readLast05(regFolder, "cmbbxHeight");
            double[] dWallHeights = new double[wallHeights.Length];
            for (int i = 0; i < wallHeights.Length; i++)
                dWallHeights[i] = Convert.ToDouble(wallHeights[i]);
            for (int i = 0; i < dWallHeights.Length; i++)
                if (!dWallCmbbx.Contains(dWallHeights[i]))
                {
                    dWallCmbbx = (double[])Common.Methods.ResizeArray(dWallCmbbx, dWallCmbbx.Length + 1);
                    dWallCmbbx[dWallCmbbx.Length - 1] = dWallHeights[i];
                }
            for (int i = 0; i < Wall.defaultWallHeights.Length; i++)
                if (!dWallCmbbx.Contains(Wall.defaultWallHeights[i]))
                {
                    dWallCmbbx = (double[])Common.Methods.ResizeArray(dWallCmbbx, dWallCmbbx.Length + 1);
                    dWallCmbbx[dWallCmbbx.Length - 1] = Wall.defaultWallHeights[i];
                }
            string[] cmbBx = new string[dWallCmbbx.Length];
            for (int i = 0; i < dWallCmbbx.Length; i++)
                cmbBx[i] = nordeTix.Methods.ToDistance(dWallCmbbx[i]);
            cmbbxHeight.Items.AddRange(cmbBx);
            // Array.IndexOf finds the first 132 entry, and cmbBx was built in the same order, so
            // the selected item is the formatted text of that value.
            if (dWallCmbbx.Contains(132))//defaults to 11'
                cmbbxHeight.SelectedIndex = Array.IndexOf(dWallCmbbx, 132.0);
            else
                cmbbxHeight.SelectedIndex = 0;
        }

        /// <summary>
        /// Asks for any line, then pairs it with a second line through matchWallLines with the
        /// height check on. Returns false when the pick does not hold exactly one entity.
        /// </summary>
        public static bool matchWallLines()
        {
            SelectionSet ss = selectionSetTools.Methods.ssGetSingleLine("Select a line: ");
            if (ss != null && ss.Count == 1)
            {
                ObjectId idSelected = ss.GetObjectIds()[0];
                return matchWallLines(idSelected, true);
            }
            return false;
        }

        /// <summary>
        /// sets up wall lines for a selected wall line
        /// </summary>
        /// <param name="selectedWallId">A wall line has been selected and this is that objectid.</param>
        /// <param name="worryAboutHeight">if the wall heights don't match should they</param>
        /// <returns>true if passes.  false if fails.</returns>
        public static bool matchWallLines(ObjectId selectedWallId, bool worryAboutHeight)
        {
            // Pairs two lines into a wall. The selected line is highlighted, a second, different
            // line is picked, a common height is resolved, and each line gets wall-segment XData
            // that refers to the other line and carries that height. When both lines lack a height
            // (-1), 96 is used if worryAboutHeight is false; otherwise WallHeight.WallHeightMethod
            // supplies the height. Returns true only after the transaction commits.
            using (Transaction acTrans =
                        acApp.DocumentManager.MdiActiveDocument.TransactionManager.
                        StartTransaction())
            {
                Line selectedWallLine = (Line)acTrans.GetObject(selectedWallId, OpenMode.ForRead);
                if (selectedWallLine != null)
                {
                    selectedWallLine.Highlight();
                    SelectionSet otherWallss = selectionSetTools.Methods.ssGetSingleLine("Select the other line: ");
                    if (otherWallss != null && otherWallss.Count == 1)
                    {
                        ObjectId otherWallId = otherWallss.GetObjectIds()[0];
                        // Picking the same line again is rejected: the method unhighlights and
                        // returns false.
                        if (otherWallId != selectedWallLine.ObjectId)
                        {
                            Line otherWallLine = (Line)acTrans.GetObject(otherWallId, OpenMode.ForRead);
                            // Example: heights 96 and -1 differ, so the dialog offers only 96. A
                            // cancelled dialog gives 0, which triggers neither fallback below and
                            // leads to the generic failure message.
                            double wallHeight = resolveWallHeightDifferences(selectedWallId, otherWallId);
                            if (!worryAboutHeight && wallHeight < 0)
                                wallHeight = 96;
                            else
                            if (wallHeight < 0)
                                wallHeight = dordeLin.WallHeight.WallHeightMethod(selectedWallId, otherWallId);
                            if (selectedWallLine != null && otherWallLine != null && wallHeight > 0)
                            {
                                // The argument order matches setWallLineProperties. The first call
                                // pairs the selected line's handle with the other line's id, and
                                // the second does the reverse, so each line ends up linked to the
                                // other for getOtherWallLineHandle to read back.
                                Wall.applyWallXData(Wall.xDataWallSeg
                                    , selectedWallLine.Handle.ToString(), wallHeight, otherWallLine.ObjectId);
                                Wall.applyWallXData(Wall.xDataWallSeg
                                    , otherWallLine.Handle.ToString(), wallHeight, selectedWallLine.ObjectId);
                                selectedWallLine.Unhighlight();
                                acTrans.Commit();
                                return true;
                            }
                            else
                                if (selectedWallLine != null && otherWallLine != null && wallHeight < 0)
                                nordeTix.Methods.pln("The lines were unsuccessful made into wall lines because neither line has a wall height.  A future version of this command will allow you to select a wall height.  It is suggested you redraw the wall with the psDrawWall command.");
                            else
                                if (selectedWallLine != null || otherWallLine != null)
                                nordeTix.Methods.pln("The lines were unsuccessful made into wall lines.  It is suggested you redraw the wall with the psDrawWall command.");
                        }
                    }
                    // Reached on every failure path, so the highlight set at the start does not
                    // stay on screen.
                    selectedWallLine.Unhighlight();
                }
                acTrans.Dispose();
            }
            return false;
        }

        /// <summary>
        /// this is the event for the pointmonitor during a wall line selection
        /// </summary>
        /// <param name="sender">the sender object</param>
        /// <param name="e">event args</param>
        public static void pointMonitor_WallLine(object sender, PointMonitorEventArgs e)
        {
            // Point-monitor handler used during wall selection. When the entity under the cursor
            // is a wall segment whose partner handle resolves, it draws both lines as temporary
            // two-vertex polylines whose width equals four screen pixels at the cursor, so the
            // pair stands out at any zoom. The polylines are never added to the database and are
            // disposed right after being drawn.
            acDbMgd.FullSubentityPath[] pickedEntities = e.Context.GetPickedEntities();
            if (pickedEntities.Length > 0)
            {
                FullSubentityPath path = pickedEntities[0];
                using (Transaction acTrans = acApp.DocumentManager.MdiActiveDocument.TransactionManager.StartTransaction())
                {
                    Entity ent = (Entity)acTrans.GetObject(path.GetObjectIds()[0], OpenMode.ForRead);
                    // Only wall-segment lines are previewed; jambs, end caps and untagged entities
                    // draw nothing.
                    if (isWallSegment(path.GetObjectIds()[0]))
                    {
                        Plane plane00 = new Plane(new Point3d(0.0, 0.0, 0.0),
                            Vector3d.ZAxis);

                        // GetNumPixelsInUnitSquare gives pixels per drawing unit at the raw cursor
                        // point, so 4 / X is four pixels in drawing units. Example: 8 pixels per
                        // unit gives a width of 0.5.
                        Point2d ptNmPxInUntSqr = e.Context.DrawContext.Viewport.GetNumPixelsInUnitSquare(e.Context.RawPoint);
                        double dblCmpr = 4.00 / ptNmPxInUntSqr.X;
                        Line otherWallLine = (Line)acTrans.GetObject(ent.ObjectId, OpenMode.ForRead);
                        ObjectId otherWallId01 = nordeTix.Methods.objectIDFromHandle(acApp.DocumentManager.MdiActiveDocument.Database, getOtherWallLineHandle(otherWallLine.ObjectId));
                        // When the stored handle does not resolve, only the hovered line is known
                        // and nothing is drawn.
                        if (!otherWallId01.IsNull)
                        {
                            Line otherWallLine01 = (Line)acTrans.GetObject(otherWallId01, OpenMode.ForRead);
                            if (otherWallLine != null && otherWallLine01 != null)
                            {
                                using (Polyline pline1 = new Polyline(2))
                                {

                                    // The vertices are projected onto the XY plane, so the preview
                                    // is drawn at elevation 0 whatever the lines' Z is.
                                    pline1.AddVertexAt(0,
                                                       otherWallLine.StartPoint.Convert2d(plane00),
                                                       0.0,
                                                       dblCmpr,
                                                       dblCmpr);
                                    pline1.AddVertexAt(1,
                                                       otherWallLine.EndPoint.Convert2d(plane00),
                                                       0.0,
                                                       dblCmpr,
                                                       dblCmpr);
                                    pline1.Highlight();
                                    e.Context.DrawContext.Geometry.Draw(pline1);
                                }
                                using (Polyline pline1 = new Polyline(2))
                                {
                                    pline1.AddVertexAt(0,
                                                       otherWallLine01.StartPoint.Convert2d(plane00),
                                                       0.0,
                                                       dblCmpr,
                                                       dblCmpr);
                                    pline1.AddVertexAt(1,
                                                       otherWallLine01.EndPoint.Convert2d(plane00),
                                                       0.0,
                                                       dblCmpr,
                                                       dblCmpr);
                                    pline1.Highlight();
                                    e.Context.DrawContext.Geometry.Draw(pline1);
                                }
                            }
                        }
                    }
                    acTrans.Commit();
                }
            }
        }

        /// <summary>
        /// Returns the shared height when both stored heights are equal, including when both are
        /// -1, in which case -1 is returned. Otherwise it shows both values in an alert, opens
        /// WallHeightForm with the positive ones (96 and -1 offer just 96), and returns the form's
        /// wallHeight when the dialog ends with OK and a positive value. In every other case it
        /// returns 0.
        /// </summary>
        public static double resolveWallHeightDifferences(ObjectId selectedWallId, ObjectId otherWallId)
        {
            double wallHeight = 0;
            double wh01 = getWallHeight(selectedWallId);
            double wh02 = getWallHeight(otherWallId);
            if (!(wh01 == wh02))
            {
                double[] wallHts = new double[0];
                if (wh01 > 0)
                {
                    wallHts = (double[])Common.Methods.ResizeArray(wallHts, wallHts.Length + 1);
                    wallHts[wallHts.Length - 1] = wh01;
                }
                if (wh02 > 0)
                {
                    wallHts = (double[])Common.Methods.ResizeArray(wallHts, wallHts.Length + 1);
                    wallHts[wallHts.Length - 1] = wh02;
                }
                // The form receives only the positive heights, so it may get an empty array when
                // neither line has one.
                WallHeightForm whf = new WallHeightForm(wallHts);
                Autodesk.AutoCAD.ApplicationServices.Core.Application.ShowAlertDialog(string.Format("{0}{1}{2}{3}{4}{5}",
                    "The wall height of the two wall lines selected to match.\n\t",
                    "First selected wall height: ", wh01, "\n\tSecond selected wall height: ",
                    wh02, "\nPlease select a wall height on the following dialog."));
                Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(whf);
                if (whf.DialogResult == DialogResult.OK)
                    if (whf.wallHeight > 0)
                        wallHeight = whf.wallHeight;
                whf.Dispose();
            }
            else
                wallHeight = wh01;
            return wallHeight;
        }

        /// <summary>
        /// saves and retrieves draw jambs checkbox from registry
        /// </summary>
        /// <param name="chkbxDrawJambs">checkbox</param>
        /// <param name="valueToSave">if it is checked</param>
        /// <param name="regFolder">regfolder in registry</param>
        /// <returns></returns>
        public static bool saveDrawJambs(CheckBox chkbxDrawJambs, bool valueToSave, string regFolder)
        {
            // The valueToSave argument is overwritten by the checkbox state. The key under
            // HKEY_CURRENT_USER is opened for writing, or created if missing.
            // deleteRegistrySubKeys is called with the checkbox's name, and then the value named
            // after the checkbox is written as the string "1" or "0", which setDrawJambs reads
            // back.
            if (chkbxDrawJambs.Checked)
                valueToSave = true;
            else
                valueToSave = false;
            RegistryKey rkSubKey = Registry.CurrentUser.OpenSubKey(regFolder, true);
            if (rkSubKey == null)
                rkSubKey = Registry.CurrentUser.CreateSubKey(regFolder);
            if (rkSubKey != null)
            {
                Common.Methods.deleteRegistrySubKeys(rkSubKey, chkbxDrawJambs.Name);
                if (valueToSave)
                    rkSubKey.SetValue(chkbxDrawJambs.Name, 1.ToString());
                else
                    rkSubKey.SetValue(chkbxDrawJambs.Name, 0.ToString());
                rkSubKey.Close();
            }
            return valueToSave;
        }

        /// <summary>
        /// Saves a combo box's recent values. The typed text comes first if it is positive,
        /// followed by each listed item that is neither among defaultValues nor already added. The
        /// list is written through saveLast05 under the control's name, with its first entry passed
        /// as the current value. Example: text "120", items 96,120,144 and defaults 96 save 120,144
        /// and return 120.
        /// </summary>
        public static double saveLastFive(ComboBox cntrl, double[] defaultValues, string regFolder)
        {
            double dDb;
            string strng;
            double[] dWallCmbbx = new double[0];
            strng = cntrl.Text;
            try
            {
                // Text that fails to parse raises ValueOutOfRange. The listed items below are
                // parsed without this wrapping.
                dDb = nordeTix.Methods.DistanceStringTo(strng);
            }
            catch (Autodesk.AutoCAD.Runtime.Exception)
            {
                throw new Autodesk.AutoCAD.Runtime.Exception
                    (ErrorStatus.ValueOutOfRange);
            }
            double ret = 0;
            // Non-positive text returns 0, and only the listed items are saved.
            if (dDb > 0)
            {
                ret = dDb;
                dWallCmbbx = (double[])Common.Methods.ResizeArray(dWallCmbbx, dWallCmbbx.Length + 1);
                dWallCmbbx[dWallCmbbx.Length - 1] = dDb;
            }
            for (int i = 0; i < cntrl.Items.Count; i++)
            {
                strng = cntrl.Items[i].ToString();
                dDb = nordeTix.Methods.DistanceStringTo(strng);
                if (!defaultValues.Contains(dDb))

                    if (!dWallCmbbx.Contains(dDb))
                    {
                        dWallCmbbx = (double[])Common.Methods.ResizeArray(dWallCmbbx, dWallCmbbx.Length + 1);
                        dWallCmbbx[dWallCmbbx.Length - 1] = dDb;
                    }
            }
            string[] wallHeights = new string[dWallCmbbx.Length];
            for (int i = 0; i < dWallCmbbx.Length; i++)
                wallHeights[i] = dWallCmbbx[i].ToString();
            if (wallHeights != null && wallHeights.Count() > 0)
                Common.Methods.saveLast05(regFolder, cntrl.Name, wallHeights[0], wallHeights);
            return ret;
        }

        /// <summary>
        /// Same as saveLastFive, except that choosing the Wall Width label returns int.MaxValue and
        /// saves that number first. Items showing the label are skipped. loadLastFiveWithWallWidth
        /// turns the saved number back into the label.
        /// </summary>
        public static double saveLastFiveWithWallWidth(ComboBox cntrl, double[] defaultValues, string regFolder)
        {
            double dDb;
            string strng;
            double[] dWallCmbbx = new double[0];
            strng = cntrl.Text;
            if (!(strng == wallWidth))
                try
                {
                    dDb = nordeTix.Methods.DistanceStringTo(strng);
                }
                catch (Autodesk.AutoCAD.Runtime.Exception)
                {
                    throw new Autodesk.AutoCAD.Runtime.Exception
                        (ErrorStatus.ValueOutOfRange);
                }
            else
                dDb = int.MaxValue;
            double ret = 0;
            if (dDb > 0)
            {
                ret = dDb;
                dWallCmbbx = (double[])Common.Methods.ResizeArray(dWallCmbbx, dWallCmbbx.Length + 1);
                dWallCmbbx[dWallCmbbx.Length - 1] = dDb;
            }
            for (int i = 0; i < cntrl.Items.Count; i++)
            {
                strng = cntrl.Items[i].ToString();
                // List items showing the label are not parsed and are not saved a second time.
                if (!(strng == wallWidth))
                {
                    dDb = nordeTix.Methods.DistanceStringTo(strng);
                    if (!defaultValues.Contains(dDb))

                        if (!dWallCmbbx.Contains(dDb))
                        {
                            dWallCmbbx = (double[])Common.Methods.ResizeArray(dWallCmbbx, dWallCmbbx.Length + 1);
                            dWallCmbbx[dWallCmbbx.Length - 1] = dDb;
                        }
                }
                else
                    dDb = int.MaxValue;
            }
            string[] wallHeights = new string[dWallCmbbx.Length];
            for (int i = 0; i < dWallCmbbx.Length; i++)
                wallHeights[i] = dWallCmbbx[i].ToString();
            if (wallHeights != null && wallHeights.Count() > 0)
                Common.Methods.saveLast05(regFolder, cntrl.Name, wallHeights[0], wallHeights);
            return ret;
        }

        /// <summary>
        /// Saves last five list if not already there
        /// </summary>
        /// <param name="cntrl">combo box</param>
        /// <param name="defaultValues">default values</param>
        /// <param name="regFolder">reg folder</param>
        public static int saveLastFive(ComboBox cntrl, int[] defaultValues, string regFolder)
        {
            // Integer version: the typed text goes through isValidInteger (Int16 range,
            // ValueOutOfRange otherwise). Listed items go through Convert.ToInt16 without that
            // wrapping, and defaults and duplicates are skipped as in the double version.
            int dInt;
            string strng;
            int[] intWallCmbbx = new int[0];
            strng = cntrl.Text;
            dInt = isValidInteger(strng);
            int ret = 0;
            if (dInt > 0)
            {
                ret = dInt;
                intWallCmbbx = (int[])Common.Methods.ResizeArray(intWallCmbbx, intWallCmbbx.Length + 1);
                intWallCmbbx[intWallCmbbx.Length - 1] = dInt;
            }
            for (int i = 0; i < cntrl.Items.Count; i++)
            {
                strng = cntrl.Items[i].ToString();
                dInt = Convert.ToInt16(strng);
                if (!defaultValues.Contains(dInt) && !intWallCmbbx.Contains(dInt))

                {
                    intWallCmbbx = (int[])Common.Methods.ResizeArray(intWallCmbbx, intWallCmbbx.Length + 1);
                    intWallCmbbx[intWallCmbbx.Length - 1] = dInt;
                }
            }
            string[] wallHeights = new string[intWallCmbbx.Length];
            for (int i = 0; i < intWallCmbbx.Length; i++)
                wallHeights[i] = intWallCmbbx[i].ToString();
            if (wallHeights != null && wallHeights.Count() > 0)
                Common.Methods.saveLast05(regFolder, cntrl.Name, wallHeights[0], wallHeights);
            return ret;
        }

        /// <summary>
        /// Saves the wall height to the registry
        /// </summary>
        /// <param name="regFolder"></param>
        /// <param name="cmbbxHeight"></param>
        public static double saveWallHeights(string regFolder, ComboBox cmbbxHeight)
        {
            // Parses the height box text. A positive value is also assigned to the static
            // Wall.wallHeight and saved first, and every positive listed item follows. The list
            // goes to Wall.regFolder under "cmbbxHeight", the value name loadWallHeights reads.
            // The parsed text value is returned even when it is not positive.
            double dDb = 0.0;
            double ret = 0.0;
            string strng;
            double[] dWallCmbbx = new double[0];
            strng = cmbbxHeight.Text;
            try
            {
                dDb = nordeTix.Methods.DistanceStringTo(strng);
                ret = dDb;
            }
            catch (Autodesk.AutoCAD.Runtime.Exception)
            {
                throw new Autodesk.AutoCAD.Runtime.Exception
                    (ErrorStatus.ValueOutOfRange);
            }
            if (dDb > 0)
            {
                dordeLin.Wall.wallHeight = dDb;
                dWallCmbbx = (double[])Common.Methods.ResizeArray(dWallCmbbx, dWallCmbbx.Length + 1);
                dWallCmbbx[dWallCmbbx.Length - 1] = dDb;
            }
            for (int i = 0; i < cmbbxHeight.Items.Count; i++)
            {
                strng = cmbbxHeight.Items[i].ToString();
                try
                {
                    dDb = nordeTix.Methods.DistanceStringTo(strng);
                }
                catch (Autodesk.AutoCAD.Runtime.Exception)
                {
                    throw new Autodesk.AutoCAD.Runtime.Exception
                        (ErrorStatus.ValueOutOfRange);
                }
                if (dDb > 0)

                {
                    dWallCmbbx = (double[])Common.Methods.ResizeArray(dWallCmbbx, dWallCmbbx.Length + 1);
                    dWallCmbbx[dWallCmbbx.Length - 1] = dDb;
                }
            }
            string[] wallHeights = new string[dWallCmbbx.Length];
            for (int i = 0; i < dWallCmbbx.Length; i++)
                wallHeights[i] = dWallCmbbx[i].ToString();
            if (wallHeights != null && wallHeights.Count() > 0)
                Common.Methods.saveLast05(dordeLin.Wall.regFolder, "cmbbxHeight", wallHeights[0], wallHeights);
            return ret;
        }

        /// <summary>
        /// Fills all fifteen rad properties from their degree values. It must run before any code
        /// reads them, since they are 0 until then.
        /// </summary>
        public static void setAngles()
        {
            rad045 = Common.Angles.Degrees_Radians_Conversion(45);
            rad135 = Common.Angles.Degrees_Radians_Conversion(135);
            rad225 = Common.Angles.Degrees_Radians_Conversion(225);
            rad315 = Common.Angles.Degrees_Radians_Conversion(315);
            rad090 = Common.Angles.Degrees_Radians_Conversion(90);
            rad180 = Common.Angles.Degrees_Radians_Conversion(180);
            rad270 = Common.Angles.Degrees_Radians_Conversion(270);
            rad010 = Common.Angles.Degrees_Radians_Conversion(10);
            rad080 = Common.Angles.Degrees_Radians_Conversion(80);
            rad100 = Common.Angles.Degrees_Radians_Conversion(100);
            rad190 = Common.Angles.Degrees_Radians_Conversion(190);
            rad170 = Common.Angles.Degrees_Radians_Conversion(170);
            rad260 = Common.Angles.Degrees_Radians_Conversion(260);
            rad280 = Common.Angles.Degrees_Radians_Conversion(280);
            rad350 = Common.Angles.Degrees_Radians_Conversion(350);
        }

        /// <summary>
        /// Restores the draw-jambs checkbox and enables the two jamb combo boxes to match. A stored
        /// "0" unchecks the box and disables both combos. A missing value also reads as 0, because
        /// Convert.ToInt16 of null returns 0. A missing key, any non-zero value, or text that fails
        /// to convert (the exception is swallowed) leaves the box checked and both combos enabled.
        /// </summary>
        public static void setDrawJambs(string regFolder, CheckBox chkbxDrawJambs, ComboBox cmbbxJambWidth
            , ComboBox cmbbxJambDepth)
        {
            using (RegistryKey rkwRET = Registry.CurrentUser.OpenSubKey(regFolder))
            if (rkwRET != null)
            {
                try
                {
                    int totalCount = Convert.ToInt16(rkwRET.GetValue(chkbxDrawJambs.Name));
                    if (totalCount == 0)
                    {
                        chkbxDrawJambs.Checked = false;
                        cmbbxJambWidth.Enabled = false;
                        cmbbxJambDepth.Enabled = false;
                        return;
                    }
                }
                catch { }
            }
            chkbxDrawJambs.Checked = true;
            cmbbxJambWidth.Enabled = true;
            cmbbxJambDepth.Enabled = true;
        }

        /// <summary>
        /// Gives a newly made line the layer of otherWallLine, appends it to acSpace and registers
        /// it with the transaction. It then writes wall-segment XData holding otherWallLine's
        /// partner handle and height, so the new piece links to the same partner as the line it
        /// came from. Does nothing when any argument is null.
        /// </summary>
        public static void setWallLineProperties(acDbMgd.Transaction acTrans, acDbMgd.BlockTableRecord acSpace,
            Line wallLine, Line otherWallLine)
        {
            if (acTrans != null && acSpace != null && wallLine != null && otherWallLine != null)
            {
                wallLine.Layer = otherWallLine.Layer;
                // Appending must happen before applyWallXData, since a line outside the database
                // has no ObjectId to attach the XData to.
                acSpace.AppendEntity(wallLine);
                acTrans.AddNewlyCreatedDBObject(wallLine, true);
                Wall.applyWallXData(Wall.xDataWallSeg, getOtherWallLineHandle(otherWallLine.ObjectId)
                    , getWallHeight(otherWallLine.ObjectId)
                    , wallLine.ObjectId);
            }
        }

        public static SelectionSet ssGetWallLine()
        {
            return ssGetWallLine(psSets.Default.pWallLine);
        }

        /// <summary>
        /// Repeats the single-line pick while the picked line has no wall XData. Returns the set
        /// once a wall line is chosen, or the null or empty set a cancelled pick produces.
        /// </summary>
        public static SelectionSet ssGetWallLine(string prompt)
        {
            SelectionSet ss;
            bool fnd;
            do
            {
                ss = selectionSetTools.Methods.ssGetSingleLine(prompt);
                fnd = ss != null && ss.GetObjectIds().Length > 0 && !isWall(ss.GetObjectIds()[0]);
            }
            while (fnd);
            return ss;
        }

        /// <summary>
        /// Reuses the single-line picker of ssGetWallLine with a plural prompt.
        /// </summary>
        public static SelectionSet ssGetWallLines()
        {
            return ssGetWallLine("Select wall lines: ");
        }

        /// <summary>
        /// Multi-line wall selection filtered to LINE entities, with ids that have wall XData
        /// collected into IdIn. With max ≤ 0, any non-wall line in the set forces a new selection.
        /// With max &gt; 0 only the number of wall lines matters, and it must equal max. Example:
        /// max 2 with a set of two wall lines and one plain line is accepted and returns the two
        /// walls.
        /// </summary>
        public static ObjectIdCollection ssGetWallLines(string prompt, int max)
        {
            Document doc = acApp.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            ed.PointMonitor += new PointMonitorEventHandler(pointMonitor_WallLine);
            ObjectIdCollection IdIn = new ObjectIdCollection();
            acDbMgd.TypedValue[] tvs = new acDbMgd.TypedValue[1]
            {
                    new acDbMgd.TypedValue((int)acDbMgd.DxfCode.Start, "LINE")
            };

            bool retry = false;
            do
            {
                var result = selectionSetTools.Methods.ssGetWithFilter(tvs, prompt);

                // IdIn is renewed before the status check, so a cancel returns an empty
                // collection, not the ids of an earlier try.
                IdIn = new ObjectIdCollection();
                retry = false;
                if (result.Status == PromptStatus.OK)
                {
                    var selSet = result.Value;

                    for (int r = 0; r < selSet.Count; r++)
                    {
                        var id = selSet.GetObjectIds()[r];

                        if (!isWall(id))

                            retry = true;
                        else
                            IdIn.Add(id);
                    }
                    // This check overrides the retry set by a non-wall line above, so with max > 0
                    // only the wall count decides whether to ask again.
                    if (max > 0)
                        if (IdIn.Count == max)
                            retry = false;
                        else
                        {
                            retry = true;
                            nordeTix.Methods.pln(string.Format("\nThis command" + " needs you to select {0}" + " wall lines and" + " you selected {1}.\nPlease select"
                                + " again.", max, IdIn.Count));
                        }
                }
                else
                    retry = false;
            } while (retry);
            ed.PointMonitor -= new PointMonitorEventHandler(pointMonitor_WallLine);
            return IdIn;
        }

        /// <summary>
        /// Sets up wall line at point and gets selection set
        /// </summary>
        /// <param name="pnt"></param>
        /// <param name="pickSize"></param>
        /// <returns></returns>
        public static SelectionSet ssGetWallLineAtPoint(Point3d pnt, int pickSize)
        {
            // Accepts the set when its first entity has any wall XData; otherwise returns null.
            SelectionSet ret = selectionSetTools.Methods.ssGetAtPoint(pnt, pickSize);
            return ret != null && ret.GetObjectIds().Length > 0 && isWall(ret.GetObjectIds()[0])
                ? ret
                : null;
        }

        /// <summary>
        /// allows the user to select a window line via selection set and checks for it being a window line
        /// </summary>
        /// <returns></returns>
        public static SelectionSet ssGetWindowLine()
        {
            // Uses a fixed prompt; the overload below repeats the pick until a line with window
            // XData or a cancel is returned.
            return ssGetWindowLine("Select window line: ");
        }

        /// <summary>
        /// Repeats a single-line pick while the picked line lacks window XData; a null or empty set
        /// ends the loop and is returned as is.
        /// </summary>
        public static SelectionSet ssGetWindowLine(string prompt)
        {
            SelectionSet ss;
            bool fnd;
            do
            {
                ss = selectionSetTools.Methods.ssGetSingleLine(prompt);
                fnd = ss != null && ss.GetObjectIds().Length > 0 && !isWindow(ss.GetObjectIds()[0]);
            }
            while (fnd);
            return ss;
        }

        /// <summary>
        /// allows the user to select a window line via selection set and checks for it being a window line
        /// </summary>
        /// <returns></returns>
        public static SelectionSet ssGetWindowPLine()
        {
            // Same as ssGetWindowLine, but the pick is limited to a single lightweight polyline.
            return ssGetWindowPLine("Select window line: ");
        }

        /// <summary>
        /// allows the user to select a window line via selection set and checks for it being a window line
        /// </summary>
        /// <returns></returns>
        public static SelectionSet ssGetWindowPLine(string prompt)
        {
            // Repeats the polyline pick while the picked entity lacks window XData.
            SelectionSet ss;
            bool fnd;
            do
            {
                ss = selectionSetTools.Methods.ssGetSingleLwPolyline(prompt);
                fnd = ss != null && ss.GetObjectIds().Length > 0 && !isWindow(ss.GetObjectIds()[0]);
            }
            while (fnd);
            return ss;
        }

        /// <summary>
        /// allows the user to select a door line via selection set and checks for it being a door line.
        /// </summary>
        /// <returns></returns>
        public static SelectionSet ssGetDoorLine()
        {
            // Fixed-prompt door pick of a single Line.
            return ssGetDoorLine("Select door: ");
        }

        /// <summary>
        /// allows the user to select a door line via selection set and checks for it being a door line.
        /// </summary>
        /// <returns></returns>
        public static SelectionSet ssGetDoorLine(string prompt)
        {
            // Repeats the pick while the picked line has no door XData; a cancelled pick ends the
            // loop.
            SelectionSet ss;
            bool fnd;
            do
            {
                ss = selectionSetTools.Methods.ssGetSingleLine(prompt);
                fnd = ss != null && ss.GetObjectIds().Length > 0 && !isDoor(ss.GetObjectIds()[0]);
            }
            while (fnd);
            return ss;
        }

        /// <summary>
        /// allows the user to select a door line as a polyline via
        /// selection set and checks for it being a door line.
        /// </summary>
        /// <returns>selectionset</returns>
        public static SelectionSet ssGetDoorPLine()
        {
            // Fixed-prompt door pick of a polyline.
            return ssGetDoorPLine("Select door: ");
        }

        /// <summary>
        /// allows the user to select a door line as a polyline via
        /// selection set and checks for it being a door line.
        /// </summary>
        /// <returns>selectionset</returns>
        public static SelectionSet ssGetDoorPLine(string prompt)
        {
            // The filter accepts both lightweight and old-style polylines; the loop repeats until
            // the pick has door XData or is cancelled.
            SelectionSet ss;
            bool fnd;
            do
            {
                ss = selectionSetTools.Methods.ssGetSingleWithFilter(new TypedValue[] { new TypedValue((int)DxfCode.Start, "LWPOLYLINE,POLYLINE") }, prompt);
                fnd = ss != null && ss.GetObjectIds().Length > 0 && !isDoor(ss.GetObjectIds()[0]);
            }
            while (fnd);
            return ss;
        }

        /// <summary>
        /// Moves whichever endpoint is closer to point onto it; on a tie, EndPoint moves. Example:
        /// line (0,0)-(10,0) and point (2,1) make StartPoint (2,1).
        /// </summary>
        public static void updateLinePoint(Point3d point, Line line)
        {
            if (point.DistanceTo(line.StartPoint) < point.DistanceTo(line.EndPoint))
                line.StartPoint = point;
            else
                line.EndPoint = point;
        }

        /// <summary>
        /// When newPoint lies on the segment, the endpoint on the same side of pointToMeasureFrom
        /// as newPoint is replaced. The side is decided by an exact comparison of the two vectors'
        /// plan angles. When newPoint is off the segment, the nearer endpoint is replaced. Example:
        /// line (0,0)-(10,0), measuring from (5,0), newPoint (3,0): both vectors point at 180°, so
        /// StartPoint becomes (3,0).
        /// </summary>
        public static void updateLinePoint(Point3d pointToMeasureFrom, Line line, Point3d newPoint)
        {
            if (GeomExt.isBetween(newPoint, line.StartPoint, line.EndPoint))
            {
                Plane plane00 = new Plane(new Point3d(0.0, 0.0, 0.0),
                    Vector3d.ZAxis);
                if (pointToMeasureFrom.GetVectorTo(newPoint).AngleOnPlane(plane00)
                        == pointToMeasureFrom.GetVectorTo(line.StartPoint).AngleOnPlane(plane00))

                    line.StartPoint = newPoint;
                else
                    line.EndPoint = newPoint;
            }
            else
                if (newPoint.DistanceTo(line.StartPoint) < newPoint.DistanceTo(line.EndPoint))
                line.StartPoint = newPoint;
            else
                line.EndPoint = newPoint;
        }

        /// <summary>
        /// Accepts the Wall Width label unchanged. Other text has the label suffix removed through
        /// WallForm.removeWallWidthSuffix and is trimmed, and is accepted only if it parses to a
        /// positive distance.
        /// </summary>
        public static bool validateValue(string v, string errorMessage)
        {
            if (v != wallWidth)
            {
                v = dordeLin.WallForm.removeWallWidthSuffix(v);
                v = v.Trim();
                if (v.Length > 0)
                {
                    double amt = 0.0;
                    try
                    {
                        // A failed parse swallows the AutoCAD exception and leaves amt at 0, so it
                        // falls through to the alert like any non-positive value.
                        amt = nordeTix.Methods.DistanceStringTo(v);
                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception) { }
                    if (amt > 0.0) return true;
                }
            }
            else return true;
            // Reached for empty text, a failed parse or a non-positive value. The alert names the
            // field through errorMessage, and false is returned.
            acApp.ShowAlertDialog(string.Format("The {0} is not a valid value.", errorMessage));
            return false;
        }

        /// <summary>
        /// Collects the real entries of the wall XData in order and returns the second one when it
        /// is positive, otherwise -1. The first real entry is the wall height that getWallHeight
        /// reads. Example: reals 96 and 80 give 80.
        /// </summary>
        public static double getDoorHeightFromWallOpeningLine(ObjectId id)
        {
            ResultBuffer rb = dictionaryTools.Methods.GetXData(id, dordeLin.Commands.psDrawWallsSoftwareName);
            if (rb != null)
            {
                double[] retHeights = new double[2];
                int i = 0;
                ResultBufferEnumerator resBufEn = rb.GetEnumerator();
                while (resBufEn.MoveNext())
                {
                    TypedValue rb2 = resBufEn.Current;
                    if (rb2.TypeCode == (int)DxfCode.ExtendedDataReal)
                    {
                        retHeights[i] = Convert.ToDouble(rb2.Value);
                        i++;
                    }
                }
                if (retHeights != null && retHeights[1] > 0)
                    return retHeights[1];
            }
            return -1;
        }

        /// <summary>
        /// Collects up to three real entries and returns the third as the sill height. The result
        /// is returned only when the second real is positive; otherwise, or without wall XData, -1.
        /// Example: reals 96, 84, 36 give 36.
        /// </summary>
        public static double getWindowSillHeightFromWallOpeningLine(ObjectId id)
        {
            ResultBuffer rb = dictionaryTools.Methods.GetXData(id, dordeLin.Commands.psDrawWallsSoftwareName);
            if (rb != null)
            {
                double[] retHeights = new double[3];
                int i = 0;
                ResultBufferEnumerator resBufEn = rb.GetEnumerator();
                while (resBufEn.MoveNext())
                {
                    TypedValue rb2 = resBufEn.Current;
                    if (rb2.TypeCode == (int)DxfCode.ExtendedDataReal)
                    {
                        retHeights[i] = Convert.ToDouble(rb2.Value);
                        i++;
                    }
                }
                if (retHeights != null && retHeights[1] > 0)
                    return retHeights[2];
            }
            return -1;
        }

        /// <summary>
        /// Returns the second real entry, by the same rule as getDoorHeightFromWallOpeningLine;
        /// reals 96, 84, 36 give 84, and -1 when there is no wall XData or the second real is not
        /// positive.
        /// </summary>
        public static double getWindowHeadHeightFromWallOpeningLine(ObjectId id)
        {
            ResultBuffer rb = dictionaryTools.Methods.GetXData(id, dordeLin.Commands.psDrawWallsSoftwareName);
            if (rb != null)
            {
                double[] retHeights = new double[3];
                int i = 0;
                ResultBufferEnumerator resBufEn = rb.GetEnumerator();
                while (resBufEn.MoveNext())
                {
                    TypedValue rb2 = resBufEn.Current;
                    if (rb2.TypeCode == (int)DxfCode.ExtendedDataReal)
                    {
                        retHeights[i] = Convert.ToDouble(rb2.Value);
                        i++;
                    }
                }
                if (retHeights != null && retHeights[1] > 0)
                    return retHeights[1];
            }
            return -1;
        }
    }
}
