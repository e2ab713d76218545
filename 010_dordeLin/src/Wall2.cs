#region DirectReferences
using System;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Com = Common; using Common;
using psRegy = psCommon.registry;
using dictionaryTools;
#endregion

namespace dordeLin
{
    public class Wall2
    {
        #region Properties

        //DEVELOPMENT
        public static bool dev = psRegy.pmDebugMessagesValueGet();

        //REGISTRY
        public static string regFolder = string.Format(@"Software\{0}\{1}", psCommon.Methods.companyName, Commands.psDrawWallsSoftwareName);
        public static string[] prevWallWidthValuesAsStrings;
        public static string[] prevWallHeightValuesAsStrings;

        //WALL GLOBALS
        public static double wallWidth = 0.0;
        public static double wallHeight = 96.0;
        public static int wallJustification = 0;
        public static int wallEndCap = 0;
        public static bool wallIntersections = true;
        public static int wallPickSize = 0;

        //WALL DEFAULTS
        //Default Values for walls
        public static double[] defaultWallWidths = new double[] { 4.5, 6.5, 8.25, 4.75, 6.75, 9.5, 3.625, 5.625, 7.625 };

        //Default Values for drywall description
        public static double[] halfInchDrywall = new double[] { 4.5, 6.5, 8.25 };
        public static double[] fiveEighthDrywall = new double[] { 4.75, 6.75, 9.5 };
        public static double[] fourInchBlock = new double[] { 3.625 };
        public static double[] sixInchBlock = new double[] { 5.625 };
        public static double[] eightInchBlock = new double[] { 7.625 };

        //Descriptive label for drywall
        public static string halfInchDrywallLabel = " (1/2 Drywall)";
        public static string fiveEighthDrywallLabel = " (5/8 Drywall)";
        public static string fourInchBlockLabel = " (4\" Block)";
        public static string sixInchBlockLabel = " (6\" Block)";
        public static string eightInchBlockLabel = " (8\" Block)";

        //Xdata Strings
        public static string xDataWallSeg = "wallSegment";
        public static string xDataWallOpeningJamb = "openingJamb";
        public static string xDataWallWindowJamb = "wallWindowJamb";
        public static string xDataEndCap = "endCap";

        //String Keywords
        private static string sSettings = dordeLin.Properties.Settings.Default.sSettings;
        private static string sJustifcation = dordeLin.Properties.Settings.Default.sJustification;

        //Defaults
        public static double[] defaultWallHeights = new double[] { 96.0, 102.0, 108.0, 114.0, 120.0, 126.0, 132.0 };

        //Existing Selection Sets
        public static SelectionSet startPointSelectionSetCursor = null;
        public static SelectionSet startPointSelectionSetLeft = null;
        public static SelectionSet startPointSelectionSetRight = null;
        public static SelectionSet endPointSelectionSetCursor = null;
        public static SelectionSet endPointSelectionSetLeft = null;
        public static SelectionSet endPointSelectionSetRight = null;

        //Object Ids of objects at start/end points of wall
        public static ObjectId[] idsStartCursor = null;
        public static ObjectId[] idsStartLeft = null;
        public static ObjectId[] idsStartRight = null;
        public static ObjectId[] idsEndCursor = null;
        public static ObjectId[] idsEndLeft = null;
        public static ObjectId[] idsEndRight = null;

        //Intersection points on other walls
        public static Point3d[] intersStartLeft = null;
        public static Point3d[] intersStartRight = null;
        public static Point3d[] intersEndLeft = null;
        public static Point3d[] intersEndRight = null;

        //Alignment Wall
        public static Point3d rightEndPoint = new Point3d();
        public static double alignWallLineAngle = 0;

        //Corners
        public static bool bCorners = false;

        //Wall Ends
        public static bool bRightEnd = false;
        public static double endWallLineAngle = 0;

        //Storage
        private static Line[] leftLines = new Line[0];
        private static Line[] rightLines = new Line[0];
        private static Point3dCollection cursorPoints = new Point3dCollection();
        private static LayerTableRecord wallLayer = null;
        private static int colorIndx = 0;
        #endregion Properties



        #region Main

        /// <summary>
        /// The main method.
        /// This method is used for creation of walls. It allows the user to create the wall. Upon completion, you can hit escape
        /// and the method will then catch this act and call addWallsToModel method based on the points placed.
        /// </summary>
        public static void WallMethod()
        {
            try
            {
                //AutoCAD Context
                Document acActiveDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
                Editor acEditor = acActiveDoc.Editor;
                Database acCurDb = acActiveDoc.Database;

                //Prevent distance input form from popping up
                nordeTix.DistanceInput.bDistanceInputForm = true;

                //Clear points and lines
                leftLines = new Line[0];
                rightLines = new Line[0];
                cursorPoints = new Point3dCollection();
                wallLayer = null;
                colorIndx = 0;

                //Alignment values
                rightEndPoint = new Point3d();
                alignWallLineAngle = 0;
                bRightEnd = false;
                endWallLineAngle = 0;
                bCorners = false;

                //Reset Selection Sets
                startPointSelectionSetCursor = null;
                startPointSelectionSetLeft = null;
                startPointSelectionSetRight = null;
                endPointSelectionSetCursor = null;
                endPointSelectionSetLeft = null;
                endPointSelectionSetRight = null;

                //Entity being used for intersection objects
                BlockTableRecord acBlkTblRec;

                //Reset objectIds array
                ObjectId[] idsStarts = null;
                idsStartLeft = null;
                idsStartRight = null;
                ObjectId[] idsEnds = null;
                idsEndLeft = null;
                idsEndRight = null;

                //Clear points
                Point3d[] iStarts = null;
                Point3d[] iStartR = null;
                Point3d[] iEnds = null;
                Point3d[] iEndR = null;

                //Clear booleans
                bool bUndo = false;
                bool bEscape = false;
                bool bSettings = false;

                //RETRIEVE PREVIOUS WALL WIDTH/HEIGHT VALUES FROM REGISTRY
                //Get Wall Width Default Value
                if (dev == true) acEditor.WriteMessage("\n **** Start getting previous wall width values ****");
                prevWallWidthValuesAsStrings = Com.Methods.readLast05(regFolder, "cmbbxWidth");

                //If there are no values, put the default wall width into the global and registry.
                if (prevWallWidthValuesAsStrings.Length == 0) prevWallWidthValuesAsStrings = new string[1] { defaultWallWidthValue().ToString() }; //currently 7.625"; 
                
                wallWidth = Convert.ToDouble(prevWallWidthValuesAsStrings[0]);
                if (dev == true) acEditor.WriteMessage("\n **** Done getting previous wall width values ****");

                //Get Wall Height Default Value
                if (dev == true) acEditor.WriteMessage("\n **** Start getting previous wall height values ****");
                prevWallHeightValuesAsStrings = Com.Methods.readLast05(regFolder, "cmbbxHeight");
                if (prevWallHeightValuesAsStrings.Length == 0) prevWallHeightValuesAsStrings = new string[1] { defaultWallHeightValue().ToString() };
                wallHeight = Convert.ToDouble(prevWallHeightValuesAsStrings[0]);
                if (dev == true) acEditor.WriteMessage("\n **** Done getting previous wall height values ****");

                //Get Wall Justification
                if (dev == true) acEditor.WriteMessage("\n **** Start getting previous Justify value ****");
                string just = Com.Methods.readLast(regFolder, "rdBtnJustify");
                if (just != null)
                {
                    wallJustification = Convert.ToInt16(just);
                    if (isValidWallJustificationValue() == false) wallJustification = defaultWallJustificationValue();
                }
                else wallJustification = defaultWallJustificationValue();
                if (dev == true) acEditor.WriteMessage("\n **** End getting previous Justify value ****");

                //Get Wall End Cap
                if (dev == true) acEditor.WriteMessage("\n **** Start getting previous EndCap value ****");
                string endCap = Com.Methods.readLast(regFolder, "rdBtnEndCaps");
                if (endCap != null)
                {
                    wallEndCap = Convert.ToInt16(endCap);
                    if (isValidWallEndCapValue() == false) wallEndCap = defaultWallEndCapValue();
                }
                else wallEndCap = defaultWallEndCapValue();
                if (dev == true) acEditor.WriteMessage("\n **** End getting previous EndCap value ****");

                //Get Wall Intersection Break Value
                if (dev == true) acEditor.WriteMessage("\n **** Start getting previous Wall Intersection Break value ****");
                string intersBreak = Com.Methods.readLast(regFolder, "chkbxBreak");
                if (intersBreak != null)
                {
                    if (intersBreak == "1") wallIntersections = true;
                    else wallIntersections = false;
                    if (isValidWallJustificationValue() == false) wallIntersections = defaultWallIntersectionValue();
                }
                else wallIntersections = defaultWallIntersectionValue();
                if (dev == true) acEditor.WriteMessage("\n **** End getting previous Wall Intersection Break value ****");

                //Get Wall Pick Size
                if (dev == true) acEditor.WriteMessage("\n **** Start getting previous Wall Pick Size value ****");
                string pickSize = Com.Methods.readLast(regFolder, "trkBrPickSize");
                if (pickSize != null)
                {
                    wallPickSize = Convert.ToInt16(pickSize);
                    if (isValidWallEndCapValue() == false) wallPickSize = defaultWallEndCapValue();
                }
                else wallPickSize = defaultWallEndCapValue();
                if (dev == true) acEditor.WriteMessage("\n **** End getting previous Wall Pick Size value ****");

                //Get Wall Layer value
                if (dev == true) acEditor.WriteMessage("\n **** Start getting previous Wall Layer value ****");
                wallLayer = layers.wallLayer();
                if (wallLayer == null) wallLayer = layerTools.Methods.getLayer(nordeTix.SysVarsGet.getCLayer());
                if (dev == true) acEditor.WriteMessage("\n **** End getting previous Wall Layer value ****");

                PromptResult ppr = null;

                //Set Wall Colors integer array
                colorIndx = 1;

                //Default selection 
                SelectionSet ss = null;

                //BEGIN -- WALL WIDTH/HEIGHT INPUT WITH REGISTRY
                System.Windows.Forms.DialogResult res = showForm(); ;
                if (!res.Equals(System.Windows.Forms.DialogResult.OK)) return;
                //END -- WALL WIDTH/HEIGHT INPUT WITH REGISTRY  

                PromptPointOptions pPtOpts = new PromptPointOptions("Enter wall start point: ");
                pPtOpts.Keywords.Add(settingsString()); //Settings keyword
                pPtOpts.Keywords.Add(justificationString()); //Abbreviation for keyword
                pPtOpts.Keywords.Add("Corners"); //Corners option
                pPtOpts.Keywords.Add("From"); //From option
                pPtOpts.AllowNone = false;
                pPtOpts.AllowArbitraryInput = false;
                pPtOpts.AppendKeywordsToMessage = true;

                if (dev == true) acEditor.WriteMessage("\n **** Start Do/While Loop ****");

                bool bLoop = true;

                do
                {

                    if (bUndo == true) bUndo = false;

                    if (cursorPoints.Count == 0)
                    {
                        PromptPointResult tempPoint = acEditor.GetPoint(pPtOpts);

                        if (tempPoint.Status == PromptStatus.OK)
                        {
                            cursorPoints.Add(tempPoint.Value);
                            bLoop = true;
                        }
                        else if (tempPoint.Status == PromptStatus.Cancel || tempPoint.Status == PromptStatus.Error) //on cancel
                        {
                            bLoop = false;
                            bEscape = true;
                        }
                        else if (tempPoint.Status == PromptStatus.Keyword && tempPoint.StringResult == "Corners") //Starting Corner options.
                        {
                            bCorners = true;
                        }
                        else if (tempPoint.Status == PromptStatus.Keyword && tempPoint.StringResult.Substring(0, sSettings.Length) == sSettings) //on settings
                        {
                            bSettings = true;
                        }
                        else if (tempPoint.StringResult.Equals(justificationString())) //on tab
                        {
                            incrementJustification();
                        }
                        else if (tempPoint.Status == PromptStatus.Keyword && tempPoint.StringResult == "From")
                        {
                            //Calling From function to utilize it.
                            Point3d fromPoint = Methods.fromPoint();
                            if (fromPoint != Point3d.Origin)
                                cursorPoints.Add(fromPoint);
                            bLoop = true;
                        }
                    }

                    if (bEscape == false)
                    {
                        //Check if needs to get setting before beginning. 
                        if ((prevWallWidthValuesAsStrings == null && prevWallHeightValuesAsStrings == null) || bSettings == true)
                        {
                            //Get wall width and height from user
                            showForm();
                            bSettings = false;
                        }
                        else
                        {
                            WallJig2 wallJig = new WallJig2();

                            try
                            {
                                wallJig.bCorners = bCorners;
                                wallJig.cPoints = cursorPoints.Count;
                                wallJig.bSettings = false;
                                wallJig.bRightEnd = bRightEnd;
                                ppr = null;

                                if (cursorPoints.Count > 0)
                                    wallJig.basePoint = cursorPoints[cursorPoints.Count - 1];

                                ppr = acEditor.Drag(wallJig); //--BULK OF THE WORK-//
                                if (ppr.Status == PromptStatus.OK || ppr.Status == PromptStatus.Keyword)  //Normal condition
                                {
                                    if (ppr.Status == PromptStatus.Keyword && ppr.StringResult == "Undo" && cursorPoints.Count > 0 && bRightEnd == false) //Undo
                                    {

                                        bUndo = wallJig.bUndo;
                                        bLoop = true;

                                        //Remove cursor Point
                                        cursorPoints.Remove(cursorPoints[cursorPoints.Count - 1]);

                                        if (cursorPoints.Count > 0)
                                        {
                                            using (Transaction acTrans = acActiveDoc.TransactionManager.StartTransaction())
                                            {
                                                //Open the Block table record for read
                                                acBlkTblRec = (BlockTableRecord)acTrans.GetObject(acCurDb.CurrentSpaceId, OpenMode.ForWrite);

                                                if (leftLines.Length != 0 && rightLines.Length != 0)
                                                {
                                                    Line acLineLeft = (Line)acTrans.GetObject(leftLines[(leftLines.Length - 1)].ObjectId, OpenMode.ForWrite);
                                                    Line acLineRight = (Line)acTrans.GetObject(rightLines[(rightLines.Length - 1)].ObjectId, OpenMode.ForWrite);

                                                    acLineLeft.Erase();
                                                    acLineRight.Erase();

                                                    leftLines[(leftLines.Length - 1)] = null;
                                                    rightLines[(rightLines.Length - 1)] = null;

                                                    leftLines = (Line[])Com.Methods.ResizeArray((Array)leftLines, (leftLines.Length - 1));
                                                    rightLines = (Line[])Com.Methods.ResizeArray((Array)rightLines, (rightLines.Length - 1));
                                                }
                                                //End process 
                                                acTrans.Commit();
                                            }
                                        }
                                    }

                                    else if (ppr.Status == PromptStatus.Keyword && ppr.StringResult == "Undo" && cursorPoints.Count > 0 && bRightEnd == true) //Undo Right End
                                    {
                                        bRightEnd = false;
                                        rightEndPoint = new Point3d();
                                    }

                                    else if (ppr.Status == PromptStatus.Keyword && ppr.StringResult == sSettings) //on Settings, bSettings will be printed with Width, Height, and Justify
                                    {
                                        bSettings = wallJig.bSettings;
                                    }

                                    else if (ppr.Status == PromptStatus.Keyword && ppr.StringResult == "End") //On "End" of endless drawing methods
                                    {
                                        bLoop = false; //User wants to leave
                                    }

                                    else if (ppr.Status == PromptStatus.Keyword && ppr.StringResult == "COrners") //on "Corners" true for corner option
                                    {
                                        bCorners = true;
                                        bLoop = true; //keep going for drawing -- go through do/while loop again.
                                    }
                                    else if (ppr.Status == PromptStatus.Keyword && ppr.StringResult == justificationString()) //on Justification, bLoop = true so it can continue drawing
                                    {
                                        bLoop = true;
                                    }
                                    else if (ppr.Status == PromptStatus.Keyword && ppr.StringResult == "RightEnd") //on "RightEnd" true for drawing wall to the right ending point
                                    {
                                        bRightEnd = true;

                                        //Asks user for second point if they pressed keyword rightEnd but didn't specifiy a point. 
                                        PromptPointOptions pPtOpts2 = new PromptPointOptions("Enter wall end point to align with: ");
                                        pPtOpts2.Keywords.Add("From");
                                        pPtOpts2.Keywords.Add("Undo");

                                        PromptPointResult tempPoint = acEditor.GetPoint(pPtOpts2);

                                        if (tempPoint.Status == PromptStatus.OK)
                                            rightEndPoint = tempPoint.Value;
                                        else if (tempPoint.Status == PromptStatus.Keyword && tempPoint.StringResult == "From")
                                        {
                                            Point3d fromPoint = Methods.fromPoint();
                                            if (fromPoint != Point3d.Origin)
                                                rightEndPoint = fromPoint;
                                        }
                                        else if (tempPoint.Status == PromptStatus.Keyword && tempPoint.StringResult == "Undo")
                                        {
                                            bRightEnd = false;
                                        }

                                        if (bRightEnd == true)
                                        {
                                            ss = Methods.ssGetWallSegmentLineAtPoint(rightEndPoint, 9);
                                            ObjectId rightEndPointId = ObjectId.Null;

                                            if (ss != null && ss.Count > 0)
                                            {
                                                bool isOneWall = (ss.Count == 1 && Methods.isWallSegment(ss.GetObjectIds()[0]) == true);
                                                if (ss.Count > 1 || (ss.Count > 0 && isOneWall == false))
                                                {
                                                    //Select one specific wall is more than one wall is noted within the pointing space.
                                                    PromptEntityResult per = Methods.getWallLine("Select line end wall is to be perpendicular to: ");
                                                    if (per.Status == PromptStatus.OK)
                                                        rightEndPointId = per.ObjectId;
                                                }
                                                else //only 1 wall; use that one.
                                                {
                                                    rightEndPointId = ss.GetObjectIds()[0];
                                                }
                                            }

                                            if (rightEndPointId != ObjectId.Null)
                                            {
                                                using (Transaction acTrans = acActiveDoc.TransactionManager.StartTransaction())
                                                {
                                                    Line acLine = (Line)acTrans.GetObject(rightEndPointId, OpenMode.ForRead);
                                                    endWallLineAngle = acLine.Angle;

                                                    acTrans.Commit();
                                                }
                                            }

                                        }

                                        bLoop = true;
                                    }
                                    else if (bRightEnd == true && wallJig.intersectionPoint != null && wallJig.linePoints != null && wallJig.linePoints.Count == 8) //Add Right Wall End
                                    {
                                        cursorPoints.Add(wallJig.intersectionPoint[0]);
                                        createAndAddWalls(acActiveDoc, acCurDb);
                                        cursorPoints.Add(rightEndPoint);
                                        createAndAddWalls(acActiveDoc, acCurDb);
                                        bLoop = false;
                                    }
                                    else if (bCorners == true && wallJig.linePoints != null && wallJig.linePoints.Count == 16) //Add corner walls
                                    {
                                        createBoxWalls(acActiveDoc, acCurDb, wallJig);
                                        bLoop = false;
                                    }
                                    else
                                    {
                                        if (wallJig.bClose == true) //closing wall
                                        {
                                            cursorPoints.Add(cursorPoints[0]);
                                            ss = null;
                                            bLoop = false;
                                        }
                                        else
                                        {
                                            cursorPoints.Add(wallJig.cursorPoint);
                                        }

                                        createAndAddWalls(acActiveDoc, acCurDb);
                                    }
                                }
                                else
                                {
                                    bLoop = false;
                                } //trying to exit do/while loop

                                wallJig.Cleanup();
                                wallJig = null;

                            }
                            catch (Autodesk.AutoCAD.Runtime.Exception ex)
                            {
                                System.Windows.Forms.MessageBox.Show(ex.ToString() + " " + ex.Message, "Debug - WallMethod Drag Jig");
                            }
                            catch (System.Exception ex)
                            {
                                System.Windows.Forms.MessageBox.Show(ex.ToString() + Environment.NewLine + ex.Message, "Debug - WallMethod Drag Jig");
                            }
                        }
                    }

                } while (bLoop == true);

                //Part 2

                if (bUndo == false && bEscape == false && bCorners == false)
                {

                    //Check if there is more than 1 point in the left and right lines
                    if (leftLines.Length != 0 && rightLines.Length != 0 && cursorPoints[0] != cursorPoints[cursorPoints.Count - 1])
                    {
                        //Establish new line variables
                        Line startLeftWallLine = null;
                        Line endLeftWallLine = null;

                        //Get the first line start point
                        Line leftLine = leftLines[0];
                        Line rightLine = rightLines[0];
                        Point3d tempPnt = cursorPoints[0];
                        Point3d leftLSPnt = leftLine.StartPoint;
                        Point3d rightLSPnt = rightLine.StartPoint;

                        //TEST TO SEE IF FIRST POINT IS ON THE INSIDE OF AN EXISTING WALL
                        if (isStartedOnWall(tempPnt, leftLine, rightLine) == true && wallIntersections == true)
                        {
                            //Set the idsStartCursor Objects to Lines
                            for (int x = 0; x < idsStartCursor.Length; x++)
                            {
                                Line acWalLineSeg;

                                using (Transaction acTrans = acActiveDoc.TransactionManager.StartTransaction())
                                {
                                    //Open the Block table record for read
                                    acWalLineSeg = acTrans.GetObject(idsStartCursor[x], OpenMode.ForRead) as Line;

                                    acTrans.Commit();
                                }

                                if (acWalLineSeg == null) continue;

                                //Set the iStarts, and iStartR intersects to Point3d coordinates
                                iStarts = nordeTix.Methods.inters(acWalLineSeg.StartPoint, acWalLineSeg.EndPoint, leftLine.StartPoint, leftLine.EndPoint, false);
                                iStartR = nordeTix.Methods.inters(acWalLineSeg.StartPoint, acWalLineSeg.EndPoint, rightLine.StartPoint, rightLine.EndPoint, false);

                                //Run through the multiple lines existing and matching to the iStart(s) and iStartr(s) coordinates to break the lines
                                if (acWalLineSeg != null && iStarts != null && iStartR != null)
                                {
                                    breakLine(acWalLineSeg, iStarts[0], iStartR[0], wallLayer);

                                    //Add break to the Left end of the wall
                                    using (Transaction acTrans = acActiveDoc.TransactionManager.StartTransaction())
                                    {
                                        Line tempLeftWallLine = (Line)acTrans.GetObject(leftLine.ObjectId, OpenMode.ForWrite);
                                        tempLeftWallLine.StartPoint = iStarts[0];
                                        Line tempRightWallLine = (Line)acTrans.GetObject(rightLine.ObjectId, OpenMode.ForWrite);
                                        tempRightWallLine.StartPoint = iStartR[0];

                                        acTrans.Commit();
                                    }
                                }
                            }

                            //Check and add the endcap that is flush with the WCS if needed
                        }
                        else if (wallEndCap == 1 || wallEndCap == 3 || wallEndCap == 4) //Create a line where Start Left and Start Right Line coordinates meet
                        {
                            startLeftWallLine = new Line(leftLSPnt, rightLSPnt);
                        }

                        //Get the second line start point
                        Line leftLineLast = leftLines[leftLines.Length - 1];
                        Line rightLineLast = rightLines[(leftLines.Length - 1)];

                        //TEST TO SEE IF LAST POINT IS ON THE INSIDE OF AN EXISTING WALL
                        Point3d tempPntLast = cursorPoints[(cursorPoints.Count - 1)];
                        Point3d leftLSPntLast = leftLineLast.EndPoint;
                        Point3d rightLSPntLast = rightLineLast.EndPoint;

                        if (isEndedOnWall(tempPntLast, leftLineLast, rightLineLast) == true && wallIntersections == true)
                        {
                            //Set the idsEndCursor Objects to Lines
                            Line acWalLineSeg;

                            using (Transaction acTrans = acActiveDoc.TransactionManager.StartTransaction())
                            {
                                //Open the Block table record for read
                                acWalLineSeg = (Line)acTrans.GetObject(idsEndCursor[0], OpenMode.ForRead);

                                acTrans.Commit();
                            }

                            //Set the iEnds, and iEndR intersects to Point3d coordinates
                            iEnds = nordeTix.Methods.inters(acWalLineSeg.StartPoint, acWalLineSeg.EndPoint, leftLineLast.StartPoint, leftLineLast.EndPoint, false);
                            iEndR = nordeTix.Methods.inters(acWalLineSeg.StartPoint, acWalLineSeg.EndPoint, rightLineLast.StartPoint, rightLineLast.EndPoint, false);

                            //Run through the multiple lines existing and matching to the iEnd(s) and iEndr(s) coordinates to break the lines
                            if (acWalLineSeg != null && iEnds.Length != 0 && iEndR.Length != 0)
                            {
                                breakLine(acWalLineSeg, iEnds[0], iEndR[0], wallLayer);

                                //Add break to the Left end of the wall
                                using (Transaction acTrans = acActiveDoc.TransactionManager.StartTransaction())
                                {
                                    Line tempLeftWallLine = (Line)acTrans.GetObject(leftLineLast.ObjectId, OpenMode.ForWrite);
                                    tempLeftWallLine.EndPoint = iEnds[0];
                                    Line tempRightWallLine = (Line)acTrans.GetObject(rightLineLast.ObjectId, OpenMode.ForWrite);
                                    tempRightWallLine.EndPoint = iEndR[0];

                                    acTrans.Commit();
                                }
                            }

                            //Check and add the endcap that is flush with the WCS if needed
                        }
                        else if (wallEndCap == 2 || wallEndCap == 3 || wallEndCap == 4) //Create a line where End Left and End Right Line coordinates meet
                        {
                            endLeftWallLine = new Line(leftLSPntLast, rightLSPntLast);
                        }

                        //Process the end cap lines added depending on if they were recorded or not.
                        if (startLeftWallLine != null || endLeftWallLine != null)
                        {
                            if (startLeftWallLine != null) startLeftWallLine.Layer = wallLayer.Name;
                            if (endLeftWallLine != null) endLeftWallLine.Layer = wallLayer.Name;

                            using (Transaction acTrans = acActiveDoc.TransactionManager.StartTransaction())
                            {
                                //Open the Block table record for read
                                acBlkTblRec = (BlockTableRecord)acTrans.GetObject(acCurDb.CurrentSpaceId, OpenMode.ForWrite);

                                if (startLeftWallLine != null)
                                {
                                    acBlkTblRec.AppendEntity(startLeftWallLine);
                                    acTrans.AddNewlyCreatedDBObject(startLeftWallLine, true);

                                    applyWallXData(xDataEndCap, startLeftWallLine.Handle.ToString(), wallHeight, startLeftWallLine.ObjectId);
                                }

                                if (endLeftWallLine != null)
                                {
                                    acBlkTblRec.AppendEntity(endLeftWallLine);
                                    acTrans.AddNewlyCreatedDBObject(endLeftWallLine, true);

                                    applyWallXData(xDataEndCap, endLeftWallLine.Handle.ToString(), wallHeight, endLeftWallLine.ObjectId);
                                }

                                acTrans.Commit();
                            }
                        }
                    }
                    else if (cursorPoints.Count > 1 && cursorPoints[0] == cursorPoints[cursorPoints.Count - 1])
                    {
                        //Combining exterior and interior lines together.
                        Line startLineLeft = leftLines[0];
                        Line startLineRight = rightLines[0];
                        Line endLineLeft = leftLines[leftLines.Length - 1];
                        Line endLineRight = rightLines[rightLines.Length - 1];
                        Point3d[] iStart = nordeTix.Methods.inters(startLineLeft.StartPoint, startLineLeft.EndPoint, endLineLeft.StartPoint, endLineLeft.EndPoint, false);
                        Point3d[] iEnd = nordeTix.Methods.inters(startLineRight.StartPoint, startLineRight.EndPoint, endLineRight.StartPoint, endLineRight.EndPoint, false);

                        //Modifying the StartPoint and EndPoints of the objects to be even
                        if (iStart != null && iEnd != null)
                        {
                            using (Transaction acTrans = acActiveDoc.TransactionManager.StartTransaction())
                            {
                                Line tempLeftWallLine = (Line)acTrans.GetObject(startLineLeft.ObjectId, OpenMode.ForWrite);
                                tempLeftWallLine.StartPoint = iStart[0];
                                Line tempDoorLayerLeft = (Line)acTrans.GetObject(endLineLeft.ObjectId, OpenMode.ForWrite);
                                tempDoorLayerLeft.EndPoint = iStart[0];

                                Line tempRightWallLine = (Line)acTrans.GetObject(startLineRight.ObjectId, OpenMode.ForWrite);
                                tempRightWallLine.StartPoint = iEnd[0];
                                Line tempDoorLayerRight = (Line)acTrans.GetObject(endLineRight.ObjectId, OpenMode.ForWrite);
                                tempDoorLayerRight.EndPoint = iEnd[0];

                                acTrans.Commit();
                            }
                        }

                    }

                }
            }
            catch (Autodesk.AutoCAD.Runtime.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.ToString() + Environment.NewLine + ex.Message, "Debug - WallMethod");
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.ToString() + Environment.NewLine + ex.Message, "Debug - WallMethod");
            }
            finally
            {
                //Set back to false
                nordeTix.DistanceInput.bDistanceInputForm = false;
            }
        }
        #endregion Main



        #region Functions

        public static double halfWallWidth()
        {
            return wallWidth / 2;
        }

        /// <summary>
        /// Function to add XDATA to the wall baselines
        /// </summary>
        /// <param name="xDataTitle"></param>
        /// <param name="otherWallLineHandle"></param>
        /// <param name="wallHeight"></param>
        /// <param name="objectIdToAddXdataTo"></param>
        public static void applyWallXData(string xDataTitle, string otherWallLineHandle, double wallHeight, ObjectId objectIdToAddXdataTo)
        {
            //Validate
            if (Com.valid.str(xDataTitle) && Com.valid.str(otherWallLineHandle) && Com.valid.dbl(wallHeight) && objectIdToAddXdataTo.IsNull == false)
            {
                //Create results buffer
                ResultBuffer rb = new ResultBuffer();
                rb.Add(new TypedValue((int)DxfCode.ExtendedDataRegAppName, Commands.psDrawWallsSoftwareName));
                rb.Add(new TypedValue((int)DxfCode.ExtendedDataAsciiString, xDataTitle));
                if (xDataTitle == xDataWallSeg || xDataTitle == xDataWallOpeningJamb || xDataTitle == xDataWallWindowJamb) rb.Add(new TypedValue((int)DxfCode.ExtendedDataHandle, otherWallLineHandle)); //Description: The object handle of the other wall line for other two
                rb.Add(new TypedValue((int)DxfCode.ExtendedDataReal, wallHeight));

                //Add the XData -- Each have their own WallLine ending point as index
                dictionaryTools.Methods.AddXData(objectIdToAddXdataTo, rb);
            }
        }

        /// <summary>
        /// Function to add XDATA to the wall baselines
        /// </summary>
        /// <param name="xDataTitle"></param>
        /// <param name="otherWallLineHandle"></param>
        /// <param name="wallHeight"></param>
        /// <param name="doorHeight"></param>
        /// <param name="objectIdToAddXdataTo"></param>
        public static void applyWallXData(string xDataTitle, string otherWallLineHandle, double wallHeight, double doorHeight, ObjectId objectIdToAddXdataTo)
        {
            //Validate
            if (Com.valid.str(xDataTitle) && Com.valid.str(otherWallLineHandle) && Com.valid.dbl(wallHeight) && Com.valid.dbl(doorHeight) && objectIdToAddXdataTo.IsNull == false)
            {
                //Create results buffer
                ResultBuffer rb = new ResultBuffer();
                rb.Add(new TypedValue((int)DxfCode.ExtendedDataRegAppName, Commands.psDrawWallsSoftwareName));
                rb.Add(new TypedValue((int)DxfCode.ExtendedDataAsciiString, xDataTitle));
                if (xDataTitle == xDataWallSeg || xDataTitle == xDataWallOpeningJamb || xDataTitle == xDataWallWindowJamb) rb.Add(new TypedValue((int)DxfCode.ExtendedDataHandle, otherWallLineHandle)); //Description: The object handle of the other wall line for other two
                rb.Add(new TypedValue((int)DxfCode.ExtendedDataReal, wallHeight));
                rb.Add(new TypedValue((int)DxfCode.ExtendedDataReal, doorHeight));

                //Add the XData -- Each have their own WallLine ending point as index
                dictionaryTools.Methods.AddXData(objectIdToAddXdataTo, rb);
            }
        }

        /// <summary>
        /// Function to add XDATA to the wall baselines
        /// </summary>
        /// <param name="xDataTitle"></param>
        /// <param name="otherWallLineHandle"></param>
        /// <param name="wallHeight"></param>
        /// <param name="windowHeadHeight"></param>
        /// <param name="windowSillHeight"></param>
        /// <param name="objectIdToAddXdataTo"></param>
        public static void applyWallXData(string xDataTitle, string otherWallLineHandle, double wallHeight, double windowHeadHeight, double windowSillHeight, ObjectId objectIdToAddXdataTo)
        {
            //Validate
            if (Com.valid.str(xDataTitle) && Com.valid.str(otherWallLineHandle) && Com.valid.dbl(wallHeight) && Com.valid.dbl(windowHeadHeight) && Com.valid.dbl(windowSillHeight) && objectIdToAddXdataTo.IsNull == false)
            {
                //Create results buffer
                ResultBuffer rb = new ResultBuffer();
                rb.Add(new TypedValue((int)DxfCode.ExtendedDataRegAppName, Commands.psDrawWallsSoftwareName));
                rb.Add(new TypedValue((int)DxfCode.ExtendedDataAsciiString, xDataTitle));
                if (xDataTitle == xDataWallSeg || xDataTitle == xDataWallOpeningJamb || xDataTitle == xDataWallWindowJamb) rb.Add(new TypedValue((int)DxfCode.ExtendedDataHandle, otherWallLineHandle)); //Description: The object handle of the other wall line for other two
                rb.Add(new TypedValue((int)DxfCode.ExtendedDataReal, wallHeight));
                rb.Add(new TypedValue((int)DxfCode.ExtendedDataReal, windowHeadHeight));
                rb.Add(new TypedValue((int)DxfCode.ExtendedDataReal, windowSillHeight));

                //Add the XData -- Each have their own WallLine ending point as index
                dictionaryTools.Methods.AddXData(objectIdToAddXdataTo, rb);
            }
        }

        /// <summary>
        /// The createWalls method.
        /// This method creates walls and appends cursorPoints.
        /// </summary>
        /// <param name="acActiveDoc"></param>
        /// <param name="acCurDb"></param>
        public static void createAndAddWalls(Autodesk.AutoCAD.ApplicationServices.Document acActiveDoc, Database acCurDb)
        {
            BlockTableRecord acBlkTblRec;
            Line leftWallLine = null;
            Line rightWallLine = null;

            try
            {
                WallClass wall;

                if (leftLines.Length == 0 && rightLines.Length == 0 && cursorPoints.Count >= 2)
                {
                    //First run only (start wall)
                    wall = new WallClass(cursorPoints[(cursorPoints.Count - 2)], cursorPoints[(cursorPoints.Count - 1)], wallWidth);
                }
                else if (leftLines.Length != 0 && rightLines.Length != 0)
                {
                    //This runs for new leftLines and rightLines but adapts to the previous for matching angles.
                    leftWallLine = leftLines[(leftLines.Length - 1)];
                    rightWallLine = rightLines[(rightLines.Length - 1)];

                    wall = new WallClass(cursorPoints[(cursorPoints.Count - 2)], cursorPoints[(cursorPoints.Count - 1)], wallWidth, leftWallLine, rightWallLine);
                }
                else
                {
                    wall = null;
                }

                if (wall != null && wall.leftLength > 0.0 && wall.rightLength > 0.0)
                {
                    Line wall_Left = wall.leftLine;
                    Line wall_Right = wall.rightLine;

                    wall_Left.Layer = wallLayer.Name;
                    wall_Right.Layer = wallLayer.Name;

                    //Add the wall lines to the wallLines array using Com.Methods.ResizeArray to increment bounds of array by 1 for Left and Right lines.
                    leftLines = (Line[])Com.Methods.ResizeArray((Array)leftLines, (leftLines.Length + 1));
                    leftLines[(leftLines.Length - 1)] = wall_Left; //Put in last index of leftLines

                    rightLines = (Line[])Com.Methods.ResizeArray((Array)rightLines, (rightLines.Length + 1));
                    rightLines[(rightLines.Length - 1)] = wall_Right; //Put in last index of rightLines

                    //Development colors
                    if (dev == true) //Set the colors
                    {
                        wall_Left.ColorIndex = colorIndx;
                        colorIndx++; //By incrementing the colors at the start of the file every iteration, the wall borders get different colors changing every iteration. This is to see what the last iteration was so the next one can match up.

                        wall_Right.ColorIndex = colorIndx;
                        colorIndx++;
                    }

                    if (wall_Left != null && wall_Right != null)
                    {
                        using (Transaction acTrans = acActiveDoc.TransactionManager.StartTransaction())
                        {
                            //Open the Block table record for read
                            acBlkTblRec = (BlockTableRecord)acTrans.GetObject(acCurDb.CurrentSpaceId, OpenMode.ForWrite);

                            //Add them
                            acBlkTblRec.AppendEntity(wall_Left);
                            acTrans.AddNewlyCreatedDBObject(wall_Left, true);
                            acBlkTblRec.AppendEntity(wall_Right);
                            acTrans.AddNewlyCreatedDBObject(wall_Right, true);

                            applyWallXData(xDataWallSeg, wall_Right.Handle.ToString(), wallHeight, wall_Left.ObjectId);
                            applyWallXData(xDataWallSeg, wall_Left.Handle.ToString(), wallHeight, wall_Right.ObjectId);


                            if (leftWallLine != null && rightWallLine != null)
                            {
                                Line start_LeftWallLine = null;
                                Line start_RightWallLine = null;

                                if (leftLines.Length - 3 >= 0 && rightLines.Length - 3 >= 0 && cursorPoints.Count - 3 >= 0)
                                {
                                    start_LeftWallLine = leftLines[(leftLines.Length - 2)];
                                    start_RightWallLine = rightLines[(rightLines.Length - 2)];
                                }
                                WallClass wall2;
                                Point3d p1 = cursorPoints[(cursorPoints.Count - 3)];
                                Point3d p2 = cursorPoints[(cursorPoints.Count - 2)];

                                //Main code to determine based off of prior points when new point has been placed.
                                wall2 = new WallClass(p1, p2, wallWidth, wall_Left, wall_Right, start_LeftWallLine, start_RightWallLine);
                                Line leftLine = wall2.leftLine;
                                Line rightLine = wall2.rightLine;

                                if (leftLine != null && rightLine != null)
                                {
                                    leftWallLine = (Line)acTrans.GetObject(leftWallLine.ObjectId, OpenMode.ForWrite);
                                    rightWallLine = (Line)acTrans.GetObject(rightWallLine.ObjectId, OpenMode.ForWrite);
                                    leftWallLine.EndPoint = wall_Left.StartPoint;
                                    rightWallLine.EndPoint = wall_Right.StartPoint;
                                }
                            }

                            acTrans.Commit();
                        }
                    }
                }

            } catch (Autodesk.AutoCAD.Runtime.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.ToString() + Environment.NewLine + ex.Message, "createAndAddWalls");
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.ToString() + Environment.NewLine + ex.Message, "createAndAddWalls");
            }
        }

        public static void createBoxWalls(Autodesk.AutoCAD.ApplicationServices.Document acActiveDoc, Database acCurDb, WallJig2 wallJig)
        {

            try
            {
                using (Transaction acTrans = acActiveDoc.TransactionManager.StartTransaction())
                {

                    Line leftLine1 = new Line(wallJig.linePoints[0], wallJig.linePoints[1]);
                    Line rightLine1 = new Line(wallJig.linePoints[2], wallJig.linePoints[3]);
                    leftLine1.Layer = wallLayer.Name;
                    rightLine1.Layer = wallLayer.Name;

                    Line leftLine2 = new Line(wallJig.linePoints[4], wallJig.linePoints[5]);
                    Line rightLine2 = new Line(wallJig.linePoints[6], wallJig.linePoints[7]);
                    leftLine2.Layer = wallLayer.Name;
                    rightLine2.Layer = wallLayer.Name;

                    Line leftLine3 = new Line(wallJig.linePoints[8], wallJig.linePoints[9]);
                    Line rightLine3 = new Line(wallJig.linePoints[10], wallJig.linePoints[11]);
                    leftLine3.Layer = wallLayer.Name;
                    rightLine3.Layer = wallLayer.Name;

                    Line leftLine4 = new Line(wallJig.linePoints[12], wallJig.linePoints[13]);
                    Line rightLine4 = new Line(wallJig.linePoints[14], wallJig.linePoints[15]);
                    leftLine4.Layer = wallLayer.Name;
                    rightLine4.Layer = wallLayer.Name;

                    //Open the Block table record for read
                    BlockTableRecord acBlkTblRec;
                    acBlkTblRec = (BlockTableRecord)acTrans.GetObject(acCurDb.CurrentSpaceId, OpenMode.ForWrite);

                    //Add them
                    acBlkTblRec.AppendEntity(leftLine1);
                    acTrans.AddNewlyCreatedDBObject(leftLine1, true);
                    acBlkTblRec.AppendEntity(rightLine1);
                    acTrans.AddNewlyCreatedDBObject(rightLine1, true);

                    applyWallXData(xDataWallSeg, rightLine1.Handle.ToString(), wallHeight, leftLine1.ObjectId);
                    applyWallXData(xDataWallSeg, leftLine1.Handle.ToString(), wallHeight, rightLine1.ObjectId);

                    acBlkTblRec.AppendEntity(leftLine2);
                    acTrans.AddNewlyCreatedDBObject(leftLine2, true);
                    acBlkTblRec.AppendEntity(rightLine2);
                    acTrans.AddNewlyCreatedDBObject(rightLine2, true);

                    applyWallXData(xDataWallSeg, rightLine2.Handle.ToString(), wallHeight, leftLine2.ObjectId);
                    applyWallXData(xDataWallSeg, leftLine2.Handle.ToString(), wallHeight, rightLine2.ObjectId);

                    acBlkTblRec.AppendEntity(leftLine3);
                    acTrans.AddNewlyCreatedDBObject(leftLine3, true);
                    acBlkTblRec.AppendEntity(rightLine3);
                    acTrans.AddNewlyCreatedDBObject(rightLine3, true);

                    applyWallXData(xDataWallSeg, rightLine3.Handle.ToString(), wallHeight, leftLine3.ObjectId);
                    applyWallXData(xDataWallSeg, leftLine3.Handle.ToString(), wallHeight, rightLine3.ObjectId);

                    acBlkTblRec.AppendEntity(leftLine4);
                    acTrans.AddNewlyCreatedDBObject(leftLine4, true);
                    acBlkTblRec.AppendEntity(rightLine4);
                    acTrans.AddNewlyCreatedDBObject(rightLine4, true);

                    applyWallXData(xDataWallSeg, rightLine4.Handle.ToString(), wallHeight, leftLine4.ObjectId);
                    applyWallXData(xDataWallSeg, leftLine4.Handle.ToString(), wallHeight, rightLine4.ObjectId);

                    acTrans.Commit();
                }

            }
            catch (Autodesk.AutoCAD.Runtime.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.ToString() + Environment.NewLine + ex.Message, "createBoxWalls");
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.ToString() + Environment.NewLine + ex.Message, "createBoxWalls");
            }

        }


        /// <summary>
        /// The incrementJustification method.
        /// It just increments the global var "wallJustification" by 1 so that way the wall jig can change values between the left justify, center justify, and right justify.
        /// </summary>
        public static void incrementJustification()
        {
            if (wallJustification == 0) wallJustification = 1;
            else if (wallJustification == 1) wallJustification = 2;
            else wallJustification = 0;

            //Record value to registry
            Com.Methods.saveLast(regFolder, "rdBtnJustify", wallJustification.ToString());
        }


        #region Is on wall, XData, and Break wall methods
        /// <summary>
        /// The isStartedOnWall method.
        /// It indicates if the start point placed by the user is on an existing wall.
        /// A selection set is created at the cursor point and the two new wall lines are removed from it.
        /// If anything is left and the first remaining object is a wall, it returns true.
        /// </summary>
        /// <param name="startCursorPoint"></param>
        /// <param name="startLineLeft"></param>
        /// <param name="startLineRight"></param>
        /// <returns></returns>
        private static bool isStartedOnWall(Point3d startCursorPoint, Line startLineLeft, Line startLineRight)
        {
            //Start point set
            startPointSelectionSetCursor = selectionSetTools.Methods.ssGetAtPoint(startCursorPoint);

            if (startPointSelectionSetCursor != null)
            {
                idsStartCursor = selectionSetTools.Methods.ssRemoveEntityFromSS(startPointSelectionSetCursor, startLineLeft.ObjectId);
                if (idsStartCursor.Length != 0)
                {
                    idsStartCursor = selectionSetTools.Methods.ssRemoveEntityFromSS(idsStartCursor, startLineRight.ObjectId);

                    if (idsStartCursor != null && idsStartCursor.Length != 0 && Methods.isWall(idsStartCursor[0]) == true) return true;
                }
            }
            return false;
        }


        /// <summary>
        /// The isEndedOnWall method.
        /// It indicates if the end point placed by the user is on an existing wall.
        /// A selection set is created at the cursor point and the two new wall lines are removed from it.
        /// If anything is left and the first remaining object is a wall, it returns true.
        /// </summary>
        /// <param name="endCursorPoint"></param>
        /// <param name="endLineLeft"></param>
        /// <param name="endLineRight"></param>
        /// <returns></returns>
        private static bool isEndedOnWall(Point3d endCursorPoint, Line endLineLeft, Line endLineRight)
        {
            //End point set
            endPointSelectionSetCursor = selectionSetTools.Methods.ssGetAtPoint(endCursorPoint);

            if (endPointSelectionSetCursor != null)
            {
                idsEndCursor = selectionSetTools.Methods.ssRemoveEntityFromSS(endPointSelectionSetCursor, endLineLeft.ObjectId);
                idsEndCursor = selectionSetTools.Methods.ssRemoveEntityFromSS(idsEndCursor, endLineRight.ObjectId);

                if (idsEndCursor != null && idsEndCursor.Length != 0 && Methods.isWall(idsEndCursor[0]) == true) return true;
            }

            return false;
        }

        /// <summary>
        /// The breakLine method.
        /// This method is used to try and break the lines where possible
        /// having prior lines break their intersection
        /// and having the new line create another section
        /// by modifying their start and end points to the intersections
        /// as well as having a other line to create between them
        /// to acknowledge it in xData.
        /// </summary>
        /// <param name="onWall"></param>
        /// <param name="intersLeft"></param>
        /// <param name="intersRight"></param>
        /// <param name="wallLayer"></param>
        private static void breakLine(Line onWall, Point3d intersLeft, Point3d intersRight, LayerTableRecord wallLayer)
        {
            Document document = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database database = document.Database; //Current document and database

            using (Transaction acTrans = document.TransactionManager.StartTransaction())
            {
                //Used to indicate active line and end of line
                Line startWallLine = (Line)acTrans.GetObject(onWall.ObjectId, OpenMode.ForWrite);

                if (startWallLine != null)
                {
                    Point3d sPnt = startWallLine.StartPoint; Point2d startP = nordeTix.GeomExt.Convert2d(sPnt);
                    Point3d ePnt = startWallLine.EndPoint; Point2d endP = nordeTix.GeomExt.Convert2d(ePnt);
                    Point2d iL = nordeTix.GeomExt.Convert2d(intersLeft);
                    Point2d iR = nordeTix.GeomExt.Convert2d(intersRight);

                    //Conditions that evaluate which point (intersLeft or intersRight) becomes the endPoint
                    Line extraLine;
                    if (startP.GetDistanceTo(iL) < startP.GetDistanceTo(iR))
                    {
                        startWallLine.EndPoint = intersLeft;
                        extraLine = new Line(intersRight, ePnt);
                    }
                    else
                    {
                        startWallLine.EndPoint = intersRight;
                        extraLine = new Line(intersLeft, ePnt);
                    }

                    if (extraLine != null)
                    {
                        extraLine.Layer = wallLayer.Name; //Set the wall layer from configuration
                        BlockTableRecord acBlkTblRec = (BlockTableRecord)acTrans.GetObject(database.CurrentSpaceId, OpenMode.ForWrite); //Open the Block table record for read
                        acBlkTblRec.AppendEntity(extraLine);
                        acTrans.AddNewlyCreatedDBObject(extraLine, true); //To close the object

                        applyWallXData(xDataWallSeg, Methods.getOtherWallLineHandle(startWallLine.ObjectId), wallHeight, extraLine.ObjectId);
                    }

                }

                acTrans.Commit();
            }
        }

        #endregion
        #region Gets and Defaults
        /// <summary>
        /// The defaultWallEndCapValue methods.
        /// It returns the default value for wall end caps.
        /// </summary>
        /// <returns></returns>
        public static int defaultWallEndCapValue()
        {
            int defaultWallEndCapValue = 2;
            return defaultWallEndCapValue;
        }


        /// <summary>
        /// The defaultWallHeightValue method.
        /// It returns the default wall height value.
        /// </summary>
        /// <returns></returns>
        public static double defaultWallHeightValue()
        {
            double defaultWallHeightValue = 132.0;
            return defaultWallHeightValue;
        }


        /// <summary>
        /// The defaultWallWidthValue method.
        /// It returns the default wall width value.
        /// </summary>
        /// <returns></returns>
        public static double defaultWallWidthValue()
        {
            double defaultWallWidthValue = 7.625;
            return defaultWallWidthValue;
        }


        /// <summary>
        /// The defaultWallIntersectionValue method.
        /// It returns the default wall intersection value.
        /// </summary>
        /// <returns></returns>
        public static bool defaultWallIntersectionValue()
        {
            bool defaultWallIntersectionValue = true;
            return defaultWallIntersectionValue;
        }


        /// <summary>
        /// The defaultWallJustificationValue method.
        /// It returns the default wall justification integer value.
        /// </summary>
        /// <returns></returns>
        public static int defaultWallJustificationValue()
        {
            int defaultWallJustificationValue = 4;
            return defaultWallJustificationValue;
        }


        /// <summary>
        /// The isValidPickSizeValue method.
        /// It indicates if a valid wall pick size was specified. 
        /// </summary>
        /// <returns></returns>
        public static bool isValidPickSizeValue()
        {
            if (wallJustification < 0 || wallJustification > 2) return false;
            else return true;
        }


        /// <summary>
        /// The isValidWallEndCapValue method.
        /// It indicates if a valid wall end cap integer was specified. 
        /// </summary>
        /// <returns></returns>
        public static bool isValidWallEndCapValue()
        {
            if (wallJustification < 0 || wallJustification > 2) return false;
            else return true;
        }


        /// <summary>
        /// The isValidWallJustificationValue method.
        /// It indicates if a valid wall justification value was specified. 
        /// </summary>
        /// <returns></returns>
        public static bool isValidWallJustificationValue()
        {
            if (wallEndCap < 0 || wallEndCap > 4) return false;
            else return true;
        }


        /// <summary>
        /// The justificationIntegerToString method.
        /// It returns the standard string keyword from the global int wallJustification.
        /// </summary>
        /// <returns></returns>
        public static string justificationIntegerToString()
        {
            switch (wallJustification)
            {
                case 0: return "Right";
                case 1: return "Center";
                default: return "Left";
            }
        }


        /// <summary>
        /// The getJustificationString method.
        /// It returns the string to be inserted into any promptMethod. 
        /// </summary>
        /// <returns></returns>
        public static string justificationString()
        {
            return string.Format("Toggle{0}(TabKey)",sJustifcation);
        }


        /// <summary>
        /// The settingsString method.
        /// It returns the string concatenated to be inserted into any promptMethod.
        /// This keyword will call the showForm Winform method.
        /// </summary>
        /// <returns></returns>
        public static string settingsString()
        {
            //Turns distance to string
            return string.Format("{0}:W={1}H={2}J={3}", sSettings, nordeTix.Methods.ToDistance(wallWidth), nordeTix.Methods.ToDistance(wallHeight), justificationIntegerToString()); //Turns distance to string   
        }


        /// <summary>
        /// The showForm method.
        /// It allows the user to type in information into the from then return it
        /// after clicking okay at the end of it.
        /// </summary>
        /// <returns></returns>
        private static System.Windows.Forms.DialogResult showForm()
        {
            WallForm form = new WallForm();
            form.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            return Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(Autodesk.AutoCAD.ApplicationServices.Core.Application.MainWindow.Handle, form, true);
        }

        #endregion
        #endregion Functions
    }
}
