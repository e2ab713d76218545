/*
 * Trims and joins wall lines in the active AutoCAD drawing where walls meet in T, L, X and Y
 * shapes, and in a closed L. Each public command gets an exact number of wall segments from
 * selectWallLines and sorts them into parallel groups with nordeTix.Methods.areParallel. It then
 * finds crossings with nordeTix.Methods.inters inside a transaction and moves line endpoints onto
 * those points. The L logic lives in wallTrimL(ObjectId[], bool), which the Y and closed-L
 * commands reuse. That overload reads the static insidePoint, so a point prompt must store the
 * user's pick there before it runs. filletLines snaps each pair of lines together in a transaction
 * of its own, started while the caller's transaction is still open.
 */
using nordeTix;
using System;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.ApplicationServices;
using System.Linq;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.GraphicsInterface;
using Autodesk.AutoCAD.Runtime;

namespace dordeLin
{
    /// <summary>
    /// Only static members: every command works on whichever document is MdiActiveDocument when it
    /// is called, and the only state kept between calls is insidePoint.
    /// </summary>
    public class WallTrim
    {
		/// <summary>
		/// Set from the user's pick in wallTrimL(ObjectId[]) and wallTrimCloseL, and read by
		/// wallTrimL(ObjectId[], bool) and wallTrimY. Being static, it keeps the last pick until
		/// the next prompt overwrites it, so the bool overload uses whatever point was stored last.
		/// </summary>
		public static Point3d insidePoint;
        /// <summary>
        /// The same prompt text is used by both places that ask for the inside point.
        /// </summary>
        private static string pickInsidePointPrompt = "Enter a point on the INSIDE of the perpendicular corner to trim: ";
        /// <summary>
        /// Joins two lines at their common intersection by moving one endpoint of each. Any array
        /// length other than 2 does nothing. For example, a line from (0,0) to (10,0) meeting
        /// another at (12,0): the start is 12 away and the end 2 away, so EndPoint becomes (12,0)
        /// and the line is extended. A line that runs past the point is shortened by the same rule.
        /// </summary>
        private static void filletLines(ObjectId[] ids)
        {
            if (ids.Length == 2)
            {
                ObjectId id1 = ids[0], id2 = ids[1];
                using (Transaction tx = Application.DocumentManager.MdiActiveDocument.TransactionManager.StartTransaction())
                {
                    var line1 = (Line)tx.GetObject(id1, OpenMode.ForRead);
                    var line2 = (Line)tx.GetObject(id2, OpenMode.ForRead);
                    if (line1 != null && line2 != null)
                    {
                        var intersection = nordeTix.Methods.inters(line1.StartPoint, line1.EndPoint, line2.StartPoint, line2.EndPoint, false);
                        // Only a single intersection point is acted on. With no point or several
                        // points both lines stay as they were, but the transaction is still
                        // committed.
                        if (intersection.Length == 1)
                        {
                            Point3d intersectionPoint = intersection[0];
                            // Both lines were opened for read, so they must be upgraded before
                            // their points can be set.
                            line1.UpgradeOpen();
                            line2.UpgradeOpen();
                            // The endpoint nearer the intersection is moved, so the far end stays
                            // fixed. On a tie StartPoint moves.
                            if (line1.StartPoint.DistanceTo(intersectionPoint) > line1.EndPoint.DistanceTo(intersectionPoint))
                            {
                                line1.EndPoint = intersectionPoint;
                            }
                            else
                            {
                                line1.StartPoint = intersectionPoint;
                            }
                            // The same rule is applied to the second line on its own, so each line
                            // keeps its own far end.
                            if (line2.StartPoint.DistanceTo(intersectionPoint) > line2.EndPoint.DistanceTo(intersectionPoint))
                            {
                                line2.EndPoint = intersectionPoint;
                            }
                            else
                            {
                                line2.StartPoint = intersectionPoint;
                            }
                        }
                    }
                    // Committed on every path inside the using block, even when no line was
                    // edited.
                    tx.Commit();
                }
            }
        }
        /// <summary>
        /// Closed T: the crossing line is kept whole and only the two parallel lines are brought
        /// onto it.
        /// </summary>
        public static
            void wallTrimCloseT()
        {
            wallTrimT(false);
        }
        /// <summary>
        /// Open T: the crossing line is also cut between the two parallel lines, leaving a gap
        /// where the branch wall opens.
        /// </summary>
        public static
            void wallTrimOpenT()
        {
            wallTrimT(true);
        }
        /// <summary>
        /// Expects three wall lines: two parallel and one crossing them. Both parallel lines are
        /// trimmed or extended to meet the crossing line. When open is true, the crossing line is
        /// split at the two crossings and the piece between them is dropped.
        /// </summary>
        public static
            void wallTrimT(bool open)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            // selectWallLines keeps asking until exactly three wall segments are picked or the
            // user cancels. A cancel returns an empty array, so the count check below fails and
            // nothing happens.
            ObjectId[] thisLine = selectWallLines(3);
			if (thisLine.Count() == 3)
			{
				// The first two entries are taken as the parallel pair, and a Null entry is
				// treated as "no parallel pair found".
				ObjectId[] parallelLines = nordeTix.Methods.areParallel(thisLine[0], thisLine[1], thisLine[2]);
				if (parallelLines[0] != ObjectId.Null && parallelLines[1] != ObjectId.Null)
				{
					ObjectId perpendicularLine = ObjectId.Null;
					// The three branches cover each pair in selection order. Whichever selected id
					// is not in the pair is the crossing line.
					if (parallelLines[0] == thisLine[0] && parallelLines[1] == thisLine[1])
						perpendicularLine = thisLine[2];
					else if (parallelLines[0] == thisLine[0] && parallelLines[1] == thisLine[2])
						perpendicularLine = thisLine[1];
					else if (parallelLines[0] == thisLine[1] && parallelLines[1] == thisLine[2])
						perpendicularLine = thisLine[0];
					using (Transaction tx = doc.TransactionManager.StartTransaction())
					{
                        // The casts assume every selected wall segment is a Line entity.
                        Line l1 = (Line)tx.GetObject(perpendicularLine, OpenMode.ForRead);
						Line l2 = (Line)tx.GetObject(parallelLines[0], OpenMode.ForRead);
						Line l3 = (Line)tx.GetObject(parallelLines[1], OpenMode.ForRead);
						if (l1 != null && l2 != null && l3 != null)
						{
							// i1 is where the crossing line meets the first parallel line, and i2
							// where it meets the second.
							Point3d[] i1 = nordeTix.Methods.inters(l1.StartPoint, l1.EndPoint, l2.StartPoint, l2.EndPoint, false);
							Point3d[] i2 = nordeTix.Methods.inters(l1.StartPoint, l1.EndPoint, l3.StartPoint, l3.EndPoint, false);
							// Both crossings are needed. Without them no line is edited, though
							// the transaction is still committed.
							if (i1.Count() > 0 && i2.Count() > 0)
							{
								Point3d trn1 = i1[0];
								Point3d trn2 = i2[0];
								Database dbObject = doc.Database;
								// Current space is opened for write only because open mode adds a
								// new line to it.
								BlockTableRecord cSpace = (BlockTableRecord)tx.GetObject(dbObject.CurrentSpaceId, OpenMode.ForWrite);
								if (open)
								{
									Line l4 = new Line();
									l1.UpgradeOpen();
									// Worked case: l1 runs from (0,0) to (0,10), with parallels at
									// y=3 (trn1) and y=5 (trn2). trn1 is nearer the start (3 < 5),
									// so l4 becomes (0,5)-(0,10) and l1 ends at (0,3). The part
									// between the two walls is removed.
									if (trn1.DistanceTo(l1.StartPoint) < trn2.DistanceTo(l1.StartPoint))
									{
										l4 = new Line(trn2, l1.EndPoint);
										l1.EndPoint = i1[0];
									}
									else
									{
										l4 = new Line(trn1, l1.EndPoint);
										l1.EndPoint = i2[0];
									}
									// l4 is not yet in the database at this point. It is handed
									// over together with the transaction, the current space and
									// l1, the line it was cut from.
									Methods.setWallLineProperties(tx, cSpace, l4, l1);
								}
								l2.UpgradeOpen();
								l3.UpgradeOpen();
								// Each parallel line moves its endpoint that is nearer its own
								// crossing, so its far end stays fixed. On a tie EndPoint moves.
								if (l2.StartPoint.DistanceTo(trn1) < l2.EndPoint.DistanceTo(trn1))
									l2.StartPoint = trn1;
								else
									l2.EndPoint = trn1;
								if (l3.StartPoint.DistanceTo(trn2) < l3.EndPoint.DistanceTo(trn2))
									l3.StartPoint = trn2;
								else
									l3.EndPoint = trn2;
							}
						}
						tx.Commit();
					}
				}
			}
		}
		/// <summary>
		/// Interactive L command: picks four lines and discards the returned ids.
		/// </summary>
		public static
            void wallTrimL()
        {
			ObjectId[] ids = selectWallLines(4);
			if (ids.Count() == 4)
				wallTrimL(ids);
		}
		/// <summary>
		/// Checks that the four ids form two parallel pairs, asks for the inside point and runs the
		/// L trim. On any failure or a cancelled prompt it returns two Null entries; wallTrimY uses
		/// this to stop early. On success it returns the outer pair chosen by the overload below.
		/// </summary>
		public static
			ObjectId[] wallTrimL(ObjectId[] ids)
		{
			Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
			ObjectId[] idsFinal = new ObjectId[2];
			if (ids.Count() == 4)
			{
				// A Null entry marks failure. The overload below treats [0],[1] as one parallel
				// pair and [2],[3] as the other, so this order must be kept.
				ObjectId[] idsParallel = nordeTix.Methods.areParallel(ids[0], ids[1], ids[2], ids[3]);
				if (idsParallel[0] != ObjectId.Null && idsParallel[1] != ObjectId.Null && idsParallel[2] != ObjectId.Null && idsParallel[3] != ObjectId.Null)
				{
					PromptPointOptions pp = new PromptPointOptions(pickInsidePointPrompt );
					PromptPointResult pr = ed.GetPoint(pp);

					if (pr.Status == PromptStatus.OK)
					{
						// Must be stored before the overload runs, because the overload reads the
						// static field and not a parameter.
						insidePoint = pr.Value;
						idsFinal = wallTrimL(idsParallel, true);
					}
				}
			}
			return idsFinal;
		}
		/// <summary>
		/// Forms an L corner from two parallel pairs using the stored insidePoint. In each pair,
		/// the line nearer the inside point is the inner face and the other is the outer face. The
		/// two inner faces are joined, and then the two outer faces. Returns the outer pair, or two
		/// Null entries if any check fails.
		/// </summary>
		public static
			ObjectId[] wallTrimL(ObjectId[] idsParallel, bool insidePointSet)
		{
			Document doc = Application.DocumentManager.MdiActiveDocument;
			ObjectId[] idsFinal = new ObjectId[2];
			ObjectId[] ids2 = new ObjectId[2];
			if (idsParallel.Count() == 4)
			{
				if (idsParallel[0] != ObjectId.Null && idsParallel[1] != ObjectId.Null && idsParallel[2] != ObjectId.Null && idsParallel[3] != ObjectId.Null)
				{
					using (Transaction tx = doc.TransactionManager.StartTransaction())
					{
						Line l1 = (Line)tx.GetObject(idsParallel[0], OpenMode.ForRead);
						Line l2 = (Line)tx.GetObject(idsParallel[1], OpenMode.ForRead);
						Line l3 = (Line)tx.GetObject(idsParallel[2], OpenMode.ForRead);
						Line l4 = (Line)tx.GetObject(idsParallel[3], OpenMode.ForRead);
						if (l1 != null && l2 != null && l3 != null && l4 != null)
						{
							// p1 and p2 are one unit from insidePoint at 90° to l1 and to l3.
							// Together with insidePoint they give a line crossing the first pair
							// and a line crossing the second.
							Point3d p1 = nordeTix.GeomExt.Polar(insidePoint, l1.Angle + Common.Angles.Degrees_Radians_Conversion(90), 1);
							Point3d p2 = nordeTix.GeomExt.Polar(insidePoint, l3.Angle + Common.Angles.Degrees_Radians_Conversion(90), 1);
							Point3d[] i1 = nordeTix.Methods.inters(insidePoint, p1, l1.StartPoint, l1.EndPoint, false);
							Point3d[] i2 = nordeTix.Methods.inters(insidePoint, p1, l2.StartPoint, l2.EndPoint, false);
							Point3d[] i3 = nordeTix.Methods.inters(insidePoint, p2, l3.StartPoint, l3.EndPoint, false);
							Point3d[] i4 = nordeTix.Methods.inters(insidePoint, p2, l4.StartPoint, l4.EndPoint, false);
							// All four crossings are needed to compare distances. Otherwise
							// nothing is trimmed and both arrays stay Null.
							if (i1 != null && i1.Count()>0 && i2 != null && i2.Count() > 0 && i3 != null && i3.Count() > 0 && i4 != null && i4.Count() > 0)
							{
								Point3d ip1 = i1[0];
								Point3d ip2 = i2[0];
								Point3d ip3 = i3[0];
								Point3d ip4 = i4[0];
								l1.UpgradeOpen();
								l2.UpgradeOpen();
								l3.UpgradeOpen();
								l4.UpgradeOpen();
								// Worked case: insidePoint (5,5), l1 on y=4 and l2 on y=0. The
								// distances are 1 and 5, so l1 is the inner face (idsFinal) and l2
								// the outer face (ids2).
								if (insidePoint.DistanceTo(ip1) < insidePoint.DistanceTo(ip2))
								{
									idsFinal[0] = l1.ObjectId;
									ids2[0] = l2.ObjectId;
								}
								else
								{
									idsFinal[0] = l2.ObjectId;
									ids2[0] = l1.ObjectId;
								}
								if (insidePoint.DistanceTo(ip3) < insidePoint.DistanceTo(ip4))
								{
									idsFinal[1] = l3.ObjectId;
									ids2[1] = l4.ObjectId;
								}
								else
								{
									idsFinal[1] = l4.ObjectId;
									ids2[1] = l3.ObjectId;
								}
								// Inner faces first, then outer faces. Each filletLines call
								// starts its own transaction while tx is still open.
								filletLines(idsFinal);
								filletLines(ids2);
							}
						}
						tx.Commit();
					}
				}
			}
			// Only the outer pair is returned. wallTrimY and wallTrimCloseL use it to join the
			// remaining walls on the outside.
			return ids2;
		}
		/// <summary>
		/// Expects two parallel pairs that cross each other. Each of the four lines is broken
		/// between its crossings with the other pair, opening the crossing area. The new pieces are
		/// then linked to each other through xdata.
		/// </summary>
		public static
			void wallTrimX()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
			ObjectId[] thisLine = selectWallLines(4);
            if (thisLine.Count() == 4)
            {
				ObjectId[] parallelLines = nordeTix.Methods.areParallel(thisLine[0], thisLine[1], thisLine[2], thisLine[3]);
				if (parallelLines[0] != ObjectId.Null && parallelLines[1] != ObjectId.Null && parallelLines[2] != ObjectId.Null && parallelLines[3] != ObjectId.Null)
                {
                    using (Transaction tx = doc.TransactionManager.StartTransaction())
                    {
                        Line l1 = (Line)tx.GetObject(parallelLines[0], OpenMode.ForRead);
                        Line l2 = (Line)tx.GetObject(parallelLines[1], OpenMode.ForRead);
                        Line l3 = (Line)tx.GetObject(parallelLines[2], OpenMode.ForRead);
                        Line l4 = (Line)tx.GetObject(parallelLines[3], OpenMode.ForRead);
                        if (l1 != null && l2 != null && l3 != null && l4 != null)
                        {
                            // i1–i4 are the crossings of the first pair with each line of the
                            // second pair. i5–i8 compute the same four points with the arguments
                            // swapped, giving each of l3 and l4 its own two break points.
                            Point3d[] i1 = nordeTix.Methods.inters(l1.StartPoint, l1.EndPoint, l3.StartPoint, l3.EndPoint, false);
                            Point3d[] i2 = nordeTix.Methods.inters(l1.StartPoint, l1.EndPoint, l4.StartPoint, l4.EndPoint, false);
                            Point3d[] i3 = nordeTix.Methods.inters(l2.StartPoint, l2.EndPoint, l3.StartPoint, l3.EndPoint, false);
                            Point3d[] i4 = nordeTix.Methods.inters(l2.StartPoint, l2.EndPoint, l4.StartPoint, l4.EndPoint, false);
                            Point3d[] i5 = nordeTix.Methods.inters(l3.StartPoint, l3.EndPoint, l1.StartPoint, l1.EndPoint, false);
                            Point3d[] i6 = nordeTix.Methods.inters(l3.StartPoint, l3.EndPoint, l2.StartPoint, l2.EndPoint, false);
                            Point3d[] i7 = nordeTix.Methods.inters(l4.StartPoint, l4.EndPoint, l1.StartPoint, l1.EndPoint, false);
                            Point3d[] i8 = nordeTix.Methods.inters(l4.StartPoint, l4.EndPoint, l2.StartPoint, l2.EndPoint, false);
                            // All eight crossings must exist. Otherwise no line is broken, though
                            // the transaction is still committed.
                            if (i1 != null && i1.Count() > 0 && i2 != null && i2.Count() > 0 && i3 != null && i3.Count() > 0 && i4 != null && i4.Count() > 0 && i5 != null && i5.Count() > 0 && i6 != null && i6.Count() > 0 && i7 != null && i7.Count() > 0 && i8 != null && i8.Count() > 0)
                            {
								Point3d ip1 = i1[0];
                                Point3d ip2 = i2[0];
                                Point3d ip3 = i3[0];
                                Point3d ip4 = i4[0];
                                Point3d ip5 = i5[0];
                                Point3d ip6 = i6[0];
                                Point3d ip7 = i7[0];
                                Point3d ip8 = i8[0];
                                l1.UpgradeOpen();
                                l2.UpgradeOpen();
                                l3.UpgradeOpen();
                                l4.UpgradeOpen();
                                Database dbObject = doc.Database;
                                BlockTableRecord cSpace = (BlockTableRecord)tx.GetObject(dbObject.CurrentSpaceId, OpenMode.ForWrite);
                                // OSMODE is read before it is set to 0, so the user's value can be
                                // put back once the four breaks are done. It is changed and
                                // restored only on this path.
                                int osmodeValue = nordeTix.SysVarsGet.getOsMode();
                                nordeTix.SysVarsSet.setOsMode(0);
								// Each line is broken between its two crossings. Each call returns
								// a Line, n1–n4, used below to link the pieces.
								Line n1 = Methods.breakWallLine(tx, cSpace, l1, ip1, ip2);
								Line n2 = Methods.breakWallLine(tx, cSpace, l2, ip3, ip4);
								Line n3 = Methods.breakWallLine(tx, cSpace, l3, ip5, ip6);
								Line n4 = Methods.breakWallLine(tx, cSpace, l4, ip7, ip8);
								// Each piece gets the handle of its partner in the same parallel
								// pair (n1↔n2, n3↔n4) and the wall height read from its source
								// line.
								Wall.applyWallXData(Wall.xDataWallSeg, n2.Handle.ToString(), Methods.getWallHeight(l1.ObjectId), n1.ObjectId);
								Wall.applyWallXData(Wall.xDataWallSeg, n1.Handle.ToString(), Methods.getWallHeight(l2.ObjectId), n2.ObjectId);
								Wall.applyWallXData(Wall.xDataWallSeg, n4.Handle.ToString(), Methods.getWallHeight(l3.ObjectId), n3.ObjectId);
								Wall.applyWallXData(Wall.xDataWallSeg, n3.Handle.ToString(), Methods.getWallHeight(l4.ObjectId), n4.ObjectId);
								nordeTix.SysVarsSet.setOsMode(osmodeValue);
                            }
                        }
                        tx.Commit();
                    }
                }
            }
        }
        /// <summary>
        /// Expects six wall lines in three parallel pairs. It finds two pairs that are
        /// perpendicular, trims them into an L, then joins the outer lines of that L to the third
        /// pair. This makes the inside corner and the two arms of a Y.
        /// </summary>
        public static
            void wallTrimY()
        {
			Document doc = Application.DocumentManager.MdiActiveDocument;
			ObjectId[] thisLine = selectWallLines(6);
			if (thisLine.Count() == 6)
			{
				// The code treats entries 0–1, 2–3 and 4–5 as the three parallel pairs. Any Null
				// entry stops the command.
				ObjectId[] parallelLines = nordeTix.Methods.areParallel(thisLine[0], thisLine[1], thisLine[2], thisLine[3], thisLine[4], thisLine[5]);
				if (parallelLines[0] != ObjectId.Null && parallelLines[1] != ObjectId.Null && parallelLines[2] != ObjectId.Null && parallelLines[3] != ObjectId.Null && parallelLines[4] != ObjectId.Null && parallelLines[5] != ObjectId.Null)
				{
					ObjectId[] perpendicularTo2Lines = new ObjectId[4];
					ObjectId[] parallelLinesTo2Lines = new ObjectId[2];
					// The three combinations of two pairs are tried in order. The first
					// perpendicular combination goes to the L trim, and the pair left over is kept
					// for joining afterwards. If none match, all ids stay Null and the check below
					// ends the command.
					if (nordeTix.Methods.arePerpendicular(parallelLines[0], parallelLines[1], parallelLines[2], parallelLines[3]))
					{
						perpendicularTo2Lines[0] = parallelLines[0];
						perpendicularTo2Lines[1] = parallelLines[1];
						perpendicularTo2Lines[2] = parallelLines[2];
						perpendicularTo2Lines[3] = parallelLines[3];
						parallelLinesTo2Lines[0] = parallelLines[4];
						parallelLinesTo2Lines[1] = parallelLines[5];
					}
					else if (nordeTix.Methods.arePerpendicular(parallelLines[0], parallelLines[1], parallelLines[4], parallelLines[5]))
					{
						perpendicularTo2Lines[0] = parallelLines[0];
						perpendicularTo2Lines[1] = parallelLines[1];
						perpendicularTo2Lines[2] = parallelLines[4];
						perpendicularTo2Lines[3] = parallelLines[5];
						parallelLinesTo2Lines[0] = parallelLines[2];
						parallelLinesTo2Lines[1] = parallelLines[3];
					}
					else if (nordeTix.Methods.arePerpendicular(parallelLines[2], parallelLines[3], parallelLines[4], parallelLines[5]))
					{
						perpendicularTo2Lines[0] = parallelLines[2];
						perpendicularTo2Lines[1] = parallelLines[3];
						perpendicularTo2Lines[2] = parallelLines[4];
						perpendicularTo2Lines[3] = parallelLines[5];
						parallelLinesTo2Lines[0] = parallelLines[0];
						parallelLinesTo2Lines[1] = parallelLines[1];
					}
					if (perpendicularTo2Lines[0] != ObjectId.Null && perpendicularTo2Lines[1] != ObjectId.Null && perpendicularTo2Lines[2] != ObjectId.Null && perpendicularTo2Lines[3] != ObjectId.Null && parallelLinesTo2Lines[0] != ObjectId.Null && parallelLinesTo2Lines[1] != ObjectId.Null)
					{
						using (Transaction tx = doc.TransactionManager.StartTransaction())
						{
							Line l1 = (Line)tx.GetObject(parallelLines[0], OpenMode.ForRead);
							Line l2 = (Line)tx.GetObject(parallelLines[1], OpenMode.ForRead);
							Line l3 = (Line)tx.GetObject(parallelLines[2], OpenMode.ForRead);
							Line l4 = (Line)tx.GetObject(parallelLines[3], OpenMode.ForRead);
							Line l5 = (Line)tx.GetObject(parallelLinesTo2Lines[0], OpenMode.ForRead);
							Line l6 = (Line)tx.GetObject(parallelLinesTo2Lines[1], OpenMode.ForRead);
							if (l1 != null && l2 != null && l3 != null && l4 != null && l5 != null && l6 != null)
							{
								// Prompts for the inside point and trims the L, returning its
								// outer pair. A Null first entry means a cancel or a failed check.
								// Returning then disposes tx without a commit, before anything in
								// it has been edited.
								ObjectId[] ids2 = wallTrimL(perpendicularTo2Lines);
								if (ids2[0] == ObjectId.Null)
									return;
								
								// Index 0 holds an outer line of the L (l7 or l8), and index 1 the
								// third-pair line to join to it.
								Line[] linesEnumerato1 = new Line[2];
								Line[] linesNonEnumerato1 = new Line[2];
								Line l7 = (Line)tx.GetObject(ids2[0], OpenMode.ForRead);
								Line l8 = (Line)tx.GetObject(ids2[1], OpenMode.ForRead);
								if (l7 != null && l8 != null && insidePoint!= null)
								{
									Database dbObject = doc.Database;
									BlockTableRecord btr = tx.GetObject(dbObject.CurrentSpaceId, OpenMode.ForWrite) as BlockTableRecord;
									// ip2 is the foot of the perpendicular from insidePoint onto
									// l7. p1 is insidePoint mirrored across l7, doubling the
									// distance. For example, insidePoint (0,0) with l7 on y=2
									// gives ip2 (0,2) and p1 (0,4). p2 then sets a line through p1
									// parallel to l7.
									Point3d[] ip1 = nordeTix.Methods.inters(l7.StartPoint, l7.EndPoint, insidePoint, nordeTix.GeomExt.Polar(insidePoint, l7.Angle + Common.Angles.Degrees_Radians_Conversion(90), 1), false);
									if (ip1.Count() > 0)
									{
										Point3d ip2 = ip1[0];
										Point3d p1 = nordeTix.GeomExt.Polar(insidePoint, nordeTix.Methods.getAngleBetween(insidePoint, ip2), insidePoint.DistanceTo(ip2) * 2);
										Point3d p2 = nordeTix.GeomExt.Polar(p1, l7.Angle, 1);
										Point3d[] i5 = nordeTix.Methods.inters(p1, p2, l5.StartPoint, l5.EndPoint, false);
										Point3d[] i6 = nordeTix.Methods.inters(p1, p2, l6.StartPoint, l6.EndPoint, false);
										if (i5.Count() > 0 && i6.Count()>0)
										{
											Point3d ip5 = i5[0];
											Point3d ip6 = i6[0];
											linesEnumerato1[0] = l7;
											linesNonEnumerato1[0] = l8;
											// The third-pair line whose crossing lies nearer p1 is
											// paired with l7, and the other with l8.
											if (p1.DistanceTo(ip5) < p1.DistanceTo(ip6))
											{
												linesEnumerato1[1] = l5;
												linesNonEnumerato1[1] = l6;
											}
											else
											{
												linesEnumerato1[1] = l6;
												linesNonEnumerato1[1] = l5;
											}
										}
									}
								}
								// Both arrays are filled only when every step of the pairing above
								// succeeded.
								if (linesEnumerato1[0] != null && linesEnumerato1[1] != null && linesNonEnumerato1[0] != null && linesNonEnumerato1[1] != null)
								{
									Point3d[] i1 = nordeTix.Methods.inters(linesEnumerato1[0].StartPoint, linesEnumerato1[0].EndPoint, linesEnumerato1[1].StartPoint, linesEnumerato1[1].EndPoint, false);
									// The join is skipped when the crossing already lies on an
									// endpoint of the L line, so a corner that is already closed
									// is left alone.
									if (i1.Count() > 0 && i1.Count() > 0 && !nordeTix.Methods.arePointsEqual(i1[0], linesEnumerato1[0].StartPoint) && !nordeTix.Methods.arePointsEqual(i1[0],linesEnumerato1[0].EndPoint))
									{
										Point3d ip3 = i1[0];
										linesEnumerato1[0].UpgradeOpen();
										linesEnumerato1[1].UpgradeOpen();
										Methods.updateLinePoint(ip3, linesEnumerato1[0]);
										Methods.updateLinePoint(ip3, linesEnumerato1[1]);
									}
									// The same join is made for l8 and the other third-pair line.
									Point3d[] i2 = nordeTix.Methods.inters(linesNonEnumerato1[0].StartPoint, linesNonEnumerato1[0].EndPoint, linesNonEnumerato1[1].StartPoint, linesNonEnumerato1[1].EndPoint, false);
									if (i2.Count() > 0 && i2.Count() > 0 && !nordeTix.Methods.arePointsEqual(i2[0], linesNonEnumerato1[0].StartPoint) && !nordeTix.Methods.arePointsEqual(i2[0], linesNonEnumerato1[0].EndPoint))
									{
										Point3d ip4 = i2[0];
										linesNonEnumerato1[0].UpgradeOpen();
										linesNonEnumerato1[1].UpgradeOpen();
										Methods.updateLinePoint(ip4, linesNonEnumerato1[0]);
										Methods.updateLinePoint(ip4, linesNonEnumerato1[1]);
									}
								}
							}
							tx.Commit();
					}
					}
				}
			}
		}
		/// <summary>
		/// Expects six lines: two at one angle and four at another. The four are split by distance
		/// from the inside point into two near lines and two far lines. The two-line group is
		/// L-trimmed with the near lines, and the far lines are then brought onto the outer line of
		/// that L that belongs to the two-line group.
		/// </summary>
		public static
			void wallTrimCloseL()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            ObjectId[] thisLine = selectWallLines(6);
            if (thisLine.Count() == 6)
            {
                ObjectId[] parallelLines = nordeTix.Methods.areParallel(thisLine[0], thisLine[1], thisLine[2], thisLine[3], thisLine[4], thisLine[5], false);
                if (parallelLines[0] != ObjectId.Null && parallelLines[1] != ObjectId.Null && parallelLines[2] != ObjectId.Null && parallelLines[3] != ObjectId.Null && parallelLines[4] != ObjectId.Null && parallelLines[5] != ObjectId.Null)
                {
                    using (Transaction tx = doc.TransactionManager.StartTransaction())
                    {
                        // The prompt runs inside the open transaction. Cancelling returns at once
                        // and disposes tx without a commit, before any line has been edited.
                        PromptPointOptions pp = new PromptPointOptions(pickInsidePointPrompt);
                        PromptPointResult pr = ed.GetPoint(pp);
                        if (pr.Status != PromptStatus.OK)
                            return;
                        insidePoint = pr.Value;
                        Line l1 = (Line)tx.GetObject(parallelLines[0], OpenMode.ForRead);
                        Line l2 = (Line)tx.GetObject(parallelLines[1], OpenMode.ForRead);
                        Line l3 = (Line)tx.GetObject(parallelLines[2], OpenMode.ForRead);
                        Line l4 = (Line)tx.GetObject(parallelLines[3], OpenMode.ForRead);
                        Line l5 = (Line)tx.GetObject(parallelLines[4], OpenMode.ForRead);
                        Line l6 = (Line)tx.GetObject(parallelLines[5], OpenMode.ForRead);
                        if (l1 != null && l2 != null && l3 != null && l4 != null && l5 != null && l6 != null)
                        {
                            Line[] allLines = {l1, l2, l3, l4, l5, l6 };
                            double[] angles = nordeTix.Methods.getAngles(allLines);
                            // When getAngles does not give exactly two values, only the angles
                            // held by exactly one entry are kept (see baseAngles). If that still
                            // does not leave two angles, nothing is edited.
                            if (angles.Length != 2)
                                angles = baseAngles(angles);
                            Line[] linesFor2Sides=new Line[2];
                            Line[] linesFor2Sides2 = new Line[4];
                            if (angles.Length == 2)
                            {
                                int count = 0;
                                for (int i2 = 0; i2 < allLines.Length; i2++)
                                {
                                    if (nordeTix.Methods.areSameAngle(allLines[i2].Angle, angles[0]))
                                        count++;
                                }
                                // The angle shared by exactly two lines marks the two-line group,
                                // and every other line goes to the four-line group. If angles[0]
                                // is not shared by two lines, angles[1] is assumed to be.
                                if (count == 2)
                                {
                                    int i2 = 0;
                                    int i3 = 0;
                                    for (int i4 = 0; i4 < allLines.Length; i4++)
                                    {
                                        if (nordeTix.Methods.areSameAngle(allLines[i4].Angle, angles[0]))
                                        {
                                            linesFor2Sides[i2] = allLines[i4];
                                            i2++;
                                        }
                                        else
                                        {
                                            linesFor2Sides2[i3] = allLines[i4];
                                            i3++;
                                        }
                                    }
                                }
                                else
                                {
                                    int i2 = 0;
                                    int i3 = 0;
                                    for (int i4 = 0; i4 < allLines.Length; i4++)
                                    {
                                        if (nordeTix.Methods.areSameAngle(allLines[i4].Angle, angles[1]))
                                        {
                                            linesFor2Sides[i2] = allLines[i4];
                                            i2++;
                                        }
                                        else
                                        {
                                            linesFor2Sides2[i3] = allLines[i4];
                                            i3++;
                                        }
                                    }
                                }
                                if (linesFor2Sides[0] != null && linesFor2Sides[1] != null && linesFor2Sides2[0] != null && linesFor2Sides2[1] != null && linesFor2Sides2[2] != null && linesFor2Sides2[3] != null)
                                {
                                    // p1 sets a line through insidePoint across
                                    // linesFor2Sides2[0], in the same way as the perpendicular
                                    // lines in the wallTrimL overload.
                                    Point3d p1 = nordeTix.GeomExt.Polar(insidePoint, linesFor2Sides2[0].Angle + Common.Angles.radians090, 1);
                                    Point3d[] i1 = nordeTix.Methods.inters(linesFor2Sides2[0].StartPoint, linesFor2Sides2[0].EndPoint, insidePoint, p1, false);
                                    Point3d[] i2 = nordeTix.Methods.inters(linesFor2Sides2[1].StartPoint, linesFor2Sides2[1].EndPoint, insidePoint, p1, false);
                                    Point3d[] i3 = nordeTix.Methods.inters(linesFor2Sides2[2].StartPoint, linesFor2Sides2[2].EndPoint, insidePoint, p1, false);
                                    Point3d[] i4 = nordeTix.Methods.inters(linesFor2Sides2[3].StartPoint, linesFor2Sides2[3].EndPoint, insidePoint, p1, false);
                                    if (i1 != null && i1.Count() > 0 && i2 != null && i2.Count() > 0 && i3 != null && i3.Count() > 0 && i4 != null && i4.Count() > 0)
                                    {
                                        Point3d p11 = i1[0];
                                        Point3d p12 = i2[0];
                                        Point3d p13 = i3[0];
                                        Point3d p14 = i4[0];
                                        // Each score is the sum of distances from p11, the point
                                        // found on the first of the four lines, to a line's two
                                        // endpoints. For a line on which p11 lies between the
                                        // ends, the score equals that line's length.
                                        double distance1 = linesFor2Sides2[0].StartPoint.DistanceTo(p11) + linesFor2Sides2[0].EndPoint.DistanceTo(p11);
                                        double distance2 = linesFor2Sides2[1].StartPoint.DistanceTo(p11) + linesFor2Sides2[1].EndPoint.DistanceTo(p11);
                                        double distance3 = linesFor2Sides2[2].StartPoint.DistanceTo(p11) + linesFor2Sides2[2].EndPoint.DistanceTo(p11);
                                        double distance4 = linesFor2Sides2[3].StartPoint.DistanceTo(p11) + linesFor2Sides2[3].EndPoint.DistanceTo(p11);
                                        Line[] lall1 = new Line[2];
                                        Line[] lall2 = new Line[2];
                                        double[] distances = {distance1, distance2, distance3, distance4 };
                                        // After sorting, the two lowest scores decide which two
                                        // lines go into lall1. The comparisons below use exact
                                        // equality against the sorted copies.
                                        Array.Sort(distances);
                                        int i5 = 0;
                                        int i6 = 0;
                                        if(distances[0]== distance1|| distances[1] == distance1)
                                        {
                                            lall1[i5] = linesFor2Sides2[0];
                                            i5++;
                                        }
                                        else
                                        {
                                            lall2[i6] = linesFor2Sides2[0];
                                            i6++;
                                        }
                                        if (distances[0] == distance2 || distances[1] == distance2)
                                        {
                                            lall1[i5] = linesFor2Sides2[1];
                                            i5++;
                                        }
                                        else
                                        {
                                            lall2[i6] = linesFor2Sides2[1];
                                            i6++;
                                        }
                                        if (distances[0] == distance3 || distances[1] == distance3)
                                        {
                                            lall1[i5] = linesFor2Sides2[2];
                                            i5++;
                                        }
                                        else
                                        {
                                            lall2[i6] = linesFor2Sides2[2];
                                            i6++;
                                        }
                                        if (distances[0] == distance4 || distances[1] == distance4)
                                        {
                                            lall1[i5] = linesFor2Sides2[3];
                                            i5++;
                                        }
                                        else
                                        {
                                            lall2[i6] = linesFor2Sides2[3];
                                            i6++;
                                        }
                                        if (linesFor2Sides.Count() == 2 && lall1.Count() == 2 && linesFor2Sides[0] != null && linesFor2Sides[1] != null && lall1[0] != null && lall1[1] != null)
                                        {
                                            // The two-line group and the two lines in lall1 are
                                            // grouped into parallel pairs for the L trim. That
                                            // trim uses the insidePoint stored above.
                                            ObjectId[] ids3 = nordeTix.Methods.areParallel(linesFor2Sides[0].ObjectId, linesFor2Sides[1].ObjectId, lall1[0].ObjectId, lall1[1].ObjectId,false);
                                            ObjectId[] ids4 = wallTrimL(ids3, true);
                                            ObjectId id = ObjectId.Null;
                                            // The outer line that belongs to the two-line group is
                                            // the one the far lines in lall2 are joined to.
                                            if (ids4[0] == linesFor2Sides[0].ObjectId || ids4[0] == linesFor2Sides[1].ObjectId)
                                                id = ids4[0];
                                            else if (ids4[1] == linesFor2Sides[0].ObjectId || ids4[1] == linesFor2Sides[1].ObjectId)
                                                id = ids4[1];
                                            if (id != ObjectId.Null)
                                            {
                                                Line l7 = (Line)tx.GetObject(id, OpenMode.ForRead);
                                                i1 = nordeTix.Methods.inters(l7.StartPoint, l7.EndPoint, lall2[0].StartPoint, lall2[0].EndPoint, false);
                                                i2 = nordeTix.Methods.inters(l7.StartPoint, l7.EndPoint, lall2[1].StartPoint, lall2[1].EndPoint, false);
                                                if (i1.Count() > 0 && i2.Count() > 0)
                                                {
                                                    p11 = i1[0];
                                                    p12 = i2[0];
                                                    // The points are moved only when neither crossing
                                                    // has a NaN coordinate.
                                                    if (!double.IsNaN(p11.X) && !double.IsNaN(p11.Y) && !double.IsNaN(p11.Z) && !double.IsNaN(p12.X) && !double.IsNaN(p12.Y) && !double.IsNaN(p12.Z))
                                                    {
                                                        lall2[0].UpgradeOpen();
                                                        lall2[1].UpgradeOpen();
                                                        Methods.updateLinePoint(p11, lall2[0]);
                                                        Methods.updateLinePoint(p12, lall2[1]);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        tx.Commit();
                    }
                }
            }
        }
        /// <summary>
        /// Keeps only the angles that match no other entry according to areSameAngle, in input
        /// order. For example, {0, 90, 0, 45} gives {90, 45}. Empty input gives an empty array. The
        /// result grows by one element for each angle kept.
        /// </summary>
        public static double[] baseAngles(double[] angles)
        {
            double[] retArray = new double[0];
			for (int i1 = 0; i1 < angles.Length; i1++)
			{
				bool b = false;
				for (int i2 = 0; i2 < angles.Length; i2++)
				{
					if (i2 != i1 && !b && nordeTix.Methods.areSameAngle(angles[i1], angles[i2]))
						b = true;
				}
				if (!b)
				{
					retArray = (double[])Common.Methods.ResizeArray(retArray, retArray.Length + 1);
					retArray[retArray.Length - 1] = angles[i1];
				}
			}
			return retArray;
		}
		/// <summary>
		/// Repeats the selection prompt until exactly the requested number of wall segments is
		/// picked. On a cancel or any non-OK status it returns an empty array, because the array is
		/// reset at the start of each pass. The point monitor is attached only while the prompt is
		/// active.
		/// </summary>
		private static ObjectId[] selectWallLines(int numberOfWallLinesToBeSelected)
		{
			ObjectId[] selectedLines = new ObjectId[0];
			Document doc = Application.DocumentManager.MdiActiveDocument;
			Editor ed = doc.Editor;
			ed.PointMonitor += new PointMonitorEventHandler(Methods.pointMonitor_WallLine);
			ed.TurnForcedPickOn();
			PromptSelectionOptions prSelOpts = new PromptSelectionOptions();
			prSelOpts.MessageForAdding = dordeLin.Properties.Settings.Default.pWallLines;
			prSelOpts.MessageForRemoval = dordeLin.Properties.Settings.Default.pWallLines;
			// b keeps the loop running. b2 is set only on a wrong count, to print the retry
			// message.
			bool b = true;
			bool b2 = false;
			PromptSelectionResult psr = null;
			do
			{
				selectedLines = new ObjectId[0];
				b2 = false;
				psr = ed.GetSelection(prSelOpts);
				if (psr.Status == PromptStatus.OK)
				{
					ObjectId[] ids = psr.Value.GetObjectIds();
					for (int i = 0; i < ids.Count(); i++)
					{
						// Objects that are not wall segments are silently dropped. Picking three
						// walls and a piece of text for a three-line command counts as three and
						// is accepted.
						if (Methods.isWallSegment(ids[i]))
						{
							selectedLines = (ObjectId[])Common.Methods.ResizeArray(selectedLines, selectedLines.Length + 1);
							selectedLines[selectedLines.Length - 1] = ids[i];
						}
					}
					if (selectedLines.Count() == numberOfWallLinesToBeSelected)
						b = false;
					else
					{
						b2 = true;
						b = true;
					}
				}
				else
					b = false;
				// For example, a four-line command given three walls prints "select 4 wall lines
				// and you selected 3" and prompts again.
				if (b2)
                    nordeTix.Methods.pln(string.Format("\nThis command needs you to select {0} wall lines and you selected {1}.\nPlease select again.", numberOfWallLinesToBeSelected, selectedLines.Count()));
			} while (b);
			// The handler is removed through a new delegate instance. This works because delegates
			// with the same static method compare equal.
			ed.PointMonitor -= new PointMonitorEventHandler(Methods.pointMonitor_WallLine);
			return selectedLines;
		}
	}
}
