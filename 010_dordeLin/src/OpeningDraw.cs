/*
 * Places a door or window block into a wall drawn as a pair of parallel lines, then splits both
 * wall lines around the placed opening. OpeningMethod shows a modal dialog and goes on only if the
 * door or window size fields are positive. It then resolves the layers, takes the first selected
 * wall line and its paired line, and drags a reference to an existing 2D block with OpeningJig. A
 * placement that spans both wall lines is exploded, its two jamb lines are linked to each other in
 * XData, and each wall line is shortened to one jamb with a new segment from the other jamb. The
 * public static fields are the state shared between the dialogs, the jig and this method, and they
 * keep their values between calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Windows;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.Internal;
using dordeLin.Properties;
using layerTools;
using nordeTix;
using psCommon;
using Application_ = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using Document_ = Autodesk.AutoCAD.ApplicationServices.Document;
using Database_ = Autodesk.AutoCAD.DatabaseServices.Database;
using Common;
using dictionaryTools;
using selectionSetTools;
using Comparer = nordeTix.Comparer;
using TransactionManager = Autodesk.AutoCAD.DatabaseServices.TransactionManager;
using textTools;
using Line = Autodesk.AutoCAD.DatabaseServices.Line;

namespace dordeLin
{
    /// <summary>
    /// Holds the opening parameters as process-wide static fields alongside the single command
    /// method, so a value set in one call is still there in the next one.
    /// </summary>
    class OpeningDraw
    {        
        /// <summary>
        /// Set each time a door or window placement reaches the block lookup, and left set after
        /// the method returns.
        /// </summary>
        public static DoorClass newDoor;
        public static WindowClass newWindow;

        /// <summary>
        /// Passed to DoorClass, and also part of the width rule: jamb widths are added to
        /// openingWidth only when both this and drawJambs are true.
        /// </summary>
        public static bool drawDoor = true;

        /// <summary>
        /// Derived in OpeningMethod. For a door, double doors of 36 with 2-wide jambs give 36*2 +
        /// 2*2 = 76, and a single 36 door without jambs gives 36. For a window it is windowWidth.
        /// </summary>
        public static double openingWidth = 0;

        public static double doorWidth = 0.0;
        public static double doorHeight = 0.0;
        public static string doorOpenAngle = "090";
        /// <summary>
        /// When true, the door contribution to openingWidth is doubled; the single doorWidth is
        /// still what DoorClass receives.
        /// </summary>
        public static bool drawDoubleDoors = true;

        public static double[] defaultDoorHeigths = new double[] { 80.0, 82.0, 84.0, 86.0, 88.0, 90.0 };
        public static double[] defaultDoorWidths = new double[] { 36.0, 48.0, 46.0, 44.0, 42.0, 40.0, 38.0, 34.0, 32.0, 30.0, 28.0, 26.0, 24.0, 22.0 };

        public static double windowHeader = 0.0;
        public static double windowWidth = 0.0;
        public static double windowHeight = 0.0;        
        /// <summary>
        /// When true and the type is window, windowPanes is overwritten with 1 before WindowClass
        /// is built, whatever pane count was set.
        /// </summary>
        public static bool windowOnePane = true;
        /// <summary>
        /// Converted with Convert.ToByte for WindowClass, so it must lie in 0..255 or the
        /// conversion throws OverflowException.
        /// </summary>
        public static int windowPanes = 0;
        public static double[] defaultWindowHeaders = new double[] { 80.0, 82.0, 84.0, 86.0, 88.0, 90.0, 92.0 };
        public static double[] defaultWindowHeigths = new double[] { 68.0, 66.0, 64.0, 62.0, 60.0, 58.0, 56.0, 54.0, 52.0, 50.0, 48.0, 46.0, 44.0, 42.0, 40.0, 38.0, 36.0, 34.0, 32.0, 30.0, 28.0, 26.0, 24.0, 22.0 };
        public static double[] defaultWindowWidths = new double[] { 36.0, 144.0, 132.0, 120.0, 108.0, 96.0, 84.0, 72.0, 60.0, 48.0, 24.0 };
        public static int[] defaultWindowPanes = new int[] { 2, 3, 4, 5, 6 };

        public static bool drawJambs = true;
        public static double jambWidth = 0.0;        
        /// <summary>
        /// Int32.MaxValue acts as a marker meaning "use the wall width". The replacement is written
        /// back to this static field, so later calls see that wall width instead of the marker.
        /// </summary>
        public static double jambDepth = 0.0;
        
        /// <summary>
        /// The layer records are resolved again on each call for the chosen opening type. Any
        /// lookup that returns null falls back to the record of the current layer.
        /// </summary>
        public static LayerTableRecord doorLayer = null;
        public static LayerTableRecord doorJambsLayer = null;
        public static LayerTableRecord windowLayer = null;
        public static LayerTableRecord windowJambsLayer = null;
        public static LayerTableRecord windowGlasssLayer = null;
        public static LayerTableRecord windowSillsLayer = null;        

        /// <summary>
        /// openingType is compared case-insensitively with "door" and "window". Any other value
        /// shows no dialog and resolves no opening layers.
        /// </summary>
        public static void OpeningMethod(string openingType)
        {            
            Document_ doc = Application_.DocumentManager.MdiActiveDocument;
            Database_ db = doc.Database;
            Editor ed = doc.Editor;

            // Raised for the whole command and lowered again before each of the two early returns
            // and at the end.
            DistanceInput.bDistanceInputForm = true;

            if (openingType.ToLower() == "door") 
            {
                DoorForm openingParams = new DoorForm();
                Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(openingParams);
            }
            else if (openingType.ToLower() == "window")
            {
                WindowForm openingParams = new WindowForm();
                Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(openingParams);
            }

            // The door test (width and height) and the window test (header, width and height) are
            // joined with OR, so either set of positive static fields lets the method continue.
            if ((doorWidth > 0.0 && doorHeight > 0.0) || (windowHeader > 0.0 && windowWidth > 0.0 && windowHeight > 0.0))
            {
                if (openingType.ToLower() == "door")
                {                    
                    doorLayer = dordeLin.layers.doorLayer();
                    // Falls back to the record of the layer named by CLAYER, the current layer.
                    if (doorLayer == null) doorLayer = layerTools.Methods.getLayer(SysVarsGet.getCLayer());                    
                    doorJambsLayer = dordeLin.layers.doorJambsLayer();
                    if (doorJambsLayer == null) doorJambsLayer = layerTools.Methods.getLayer(SysVarsGet.getCLayer());                    
                }
                else if (openingType.ToLower() == "window")
                {
                    windowLayer = dordeLin.layers.windowLayer();
                    if (windowLayer == null) windowLayer = layerTools.Methods.getLayer(SysVarsGet.getCLayer());                    
                    windowJambsLayer = dordeLin.layers.windowJambsLayer();
                    if (windowJambsLayer == null) windowJambsLayer = layerTools.Methods.getLayer(SysVarsGet.getCLayer());                    
                    windowGlasssLayer = dordeLin.layers.windowGlassLayer();
                    if (windowGlasssLayer == null) windowGlasssLayer = layerTools.Methods.getLayer(SysVarsGet.getCLayer());                    
                    windowSillsLayer = dordeLin.layers.windowSillLayer();
                    if (windowSillsLayer == null) windowSillsLayer = layerTools.Methods.getLayer(SysVarsGet.getCLayer());                    
                }

                // The wall layer is resolved for both opening types and handed to DoorClass or
                // WindowClass.
                LayerTableRecord wallLayer = dordeLin.layers.wallLayer();
                if (wallLayer == null)
                    wallLayer = layerTools.Methods.getLayer(SysVarsGet.getCLayer());

                // The origin serves as the reference point for the perpendicular probe built
                // further down.
                Point3d intPt = Point3d.Origin;
                Point3d centrePointToBoundBlock = new Point3d();
                Point3d intPt1 = new Point3d();
                
                Methods.setAngles();

                // A null selection skips the whole placement, and the flag reset at the end still
                // runs.
                SelectionSet ss = Methods.ssGetWallLine();                

                if (ss != null)
                {
                    // Only the first selected object is used as the wall line.
                    ObjectId idWallLineFirst = ss.GetObjectIds()[0];

                    bool blnReturn = false;
                    // Repeats only while blnReturn is true. It becomes false after a placement is
                    // handled and takes the result of errorOtherWallNotFound when the two lines
                    // fail the parallel test.
                    do
                    {
                        // These empty lines are replaced by the database objects read inside the
                        // transaction.
                        Line lineFirst = new Line();
                        Line lineOther = new Line();

                        // Resolves the paired wall line from the handle that
                        // getOtherWallLineHandle returns for the first line. A null id ends the
                        // loop here without any message from this method.
                        ObjectId idWallLineOther = nordeTix.Methods.objectIDFromHandle(db, Methods.getOtherWallLineHandle(idWallLineFirst));

                        if (!idWallLineOther.IsNull)
                        {
                            // Every edit below belongs to this transaction. The early returns
                            // leave it without a commit, so disposing it aborts the changes.
                            using (Transaction acTrans = doc.TransactionManager.StartTransaction())
                            {
                                lineFirst = (Line)acTrans.GetObject(idWallLineFirst, OpenMode.ForRead);
                                lineOther = (Line)acTrans.GetObject(idWallLineOther, OpenMode.ForRead);

                                // Requires positive sizes, two lines of nonzero length, and all
                                // four endpoints at one elevation, compared with exact equality.
                                // If this check fails, nothing is drawn, but the transaction is
                                // still committed.
                                if (((doorWidth > 0.0 && doorHeight > 0.0) || (windowHeader > 0.0 && windowWidth > 0.0 && windowHeight > 0.0)) &&
                                    (lineFirst.Length > 0.0 && lineOther.Length > 0.0) && (lineFirst.StartPoint.Z == lineOther.StartPoint.Z && lineFirst.EndPoint.Z == lineOther.EndPoint.Z && lineFirst.StartPoint.Z == lineFirst.EndPoint.Z))
                                {                                    
                                    // The wall width and the angle theta between the lines are
                                    // handed to the jig and to the opening classes.
                                    double wallWidth = Methods.getWallWidth(lineFirst, lineOther);
                                    double theta = Methods.getAngleBetweenWallLines(lineFirst, lineOther);
                                    double thetaInDegrees = Angles.Degrees_Radians_Conversion(theta, true);

                                    if (openingType.ToLower() == "door")
                                    {
                                        if (drawDoor && drawJambs)
                                            openingWidth = ((drawDoubleDoors ? doorWidth * 2 : doorWidth) + (jambWidth * 2));
                                        else
                                            openingWidth = (drawDoubleDoors ? doorWidth * 2 : doorWidth);
                                    }
                                    else
                                        if (openingType.ToLower() == "window")
                                        openingWidth = windowWidth;

                                    // Corner offsets of a rectangle openingWidth long toward -X
                                    // and wallWidth deep toward -Y, given to the jig. With width
                                    // 76 and wall 6 the corners are (0,0), (-76,0), (-76,-6) and
                                    // (0,-6).
                                    Vector3d[] polylineVctr = new Vector3d[4] {
                                        new Vector3d(0.0, 0.0, 0.0),
                                        new Vector3d(-openingWidth, 0.0, 0.0),
                                        new Vector3d(-openingWidth, -wallWidth, 0.0),
                                        new Vector3d(0.0, -wallWidth, 0.0) };

                                    double blockAngleInRadians = Angles.Degrees_Radians_Conversion(lineFirst.Angle, true);
                                    double blockAngleInDegrees = Angles.Degrees_Radians_Conversion(lineOther.Angle, true);

                                    // Needs a positive width and equal Line.Angle values as judged
                                    // by Comparer.Equals. Two lines drawn in opposite directions
                                    // differ by pi and go to the else branch.
                                    if (wallWidth > 0.0 && Comparer.Equals(lineFirst.Angle, lineOther.Angle))
                                    {
                                        // Half-length of the probe line. A wall 6 wide puts each
                                        // probe end 18 from the origin, which makes a 36-long
                                        // probe.
                                        double distanceToLine = wallWidth * 3.0;

                                        // linha de parede primeiro ponto do self!
                                        double leftWallAngle = (lineOther.Angle + Angles.Degrees_Radians_Conversion(090.0));
                                        double leftWallAngleInDegrees = Angles.Degrees_Radians_Conversion(leftWallAngle, true);
                                        if (leftWallAngleInDegrees > 360.0) leftWallAngleInDegrees = leftWallAngleInDegrees - 360.0;

                                        double rightWallAngle = (lineOther.Angle + Angles.Degrees_Radians_Conversion(270.0));
                                        double rightWallAngleInDegrees = Angles.Degrees_Radians_Conversion(rightWallAngle, true);
                                        if (rightWallAngleInDegrees > 360.0) rightWallAngleInDegrees = rightWallAngleInDegrees - 360.0;

                                        // The two probe ends lie on the 90 and 270 degree sides of
                                        // lineOther's direction, so the probe runs across the
                                        // wall.
                                        Point3d LeftReferencePoint = intPt.Polar(leftWallAngle, distanceToLine);
                                        Point3d RightReferencePoint = intPt.Polar(rightWallAngle, distanceToLine);

                                        // If inters returns at least one point, the first one is
                                        // kept; on null or empty output the origin is used.
                                        Point3d[] interPts = nordeTix.Methods.inters(lineFirst.StartPoint, lineFirst.EndPoint, LeftReferencePoint, RightReferencePoint, false);

                                        if (interPts != null && interPts.Length > 0)
                                            centrePointToBoundBlock = interPts[0];
                                        else
                                            centrePointToBoundBlock = intPt;

                                        // Records the last entity in the drawing before the block
                                        // is inserted. The model space scan below treats this id
                                        // and everything after it as candidates for the exploded
                                        // pieces.
                                        ObjectId lastObject = Autodesk.AutoCAD.Internal.Utils.EntLast();

                                        BlockTable blockTable = acTrans.GetObject(db.BlockTableId, OpenMode.ForWrite) as BlockTable;                                        

                                        if (openingType.ToLower() == "window" && windowOnePane)
                                            windowPanes = 1;
                                        
                                        // The wall height resolved from both lines goes to the
                                        // opening class and later into the wall XData of the new
                                        // segments.
                                        double wheight = dordeLin.Methods.resolveWallHeightDifferences(idWallLineFirst, idWallLineOther);

                                        if (jambDepth == Int32.MaxValue)
                                            jambDepth = wallWidth;

                                        if (openingType.ToLower() == "door")
                                        {
                                            //criar aqui para ter os atributos novos
                                            newDoor = new DoorClass(wheight, wallWidth, drawDoor, doorHeight, doorWidth, drawDoubleDoors, drawJambs, jambWidth, jambDepth, doorLayer, doorJambsLayer, wallLayer);

                                            // The named 2D block must already be defined in the
                                            // drawing. This method never creates it; it only
                                            // reports and returns.
                                            if (!blockTable.Has(newDoor.getBlockName2d()))
                                            {
                                                doc.Editor.WriteMessage("\nBlock not found.");
                                                DistanceInput.bDistanceInputForm = false;
                                                return;
                                            }
                                        }
                                        else
                                            if (openingType.ToLower() == "window")
                                        {
                                            // The window gets openingWidth, which here equals
                                            // windowWidth, and the pane count as a byte.
                                            newWindow = new WindowClass(wheight, wallWidth, windowHeader, windowHeight, openingWidth, Convert.ToByte(windowPanes), drawJambs, jambWidth, jambDepth, windowLayer, windowJambsLayer, windowGlasssLayer, windowSillsLayer, wallLayer);

                                            if (!blockTable.Has(newWindow.getBlockName2d()))
                                            {
                                                doc.Editor.WriteMessage("\nBlock not found.");
                                                DistanceInput.bDistanceInputForm = false;
                                                return;
                                            }
                                        }

                                        // CurrentSpaceId can be model space or paper space. The
                                        // name modelspace is used for whichever one is current.
                                        BlockTableRecord modelspace = acTrans.GetObject(db.CurrentSpaceId, OpenMode.ForWrite) as BlockTableRecord;

                                        BlockTableRecord blockDef;

                                        if (openingType.ToLower() == "door")
                                            blockDef = acTrans.GetObject(blockTable[newDoor.getBlockName2d()], OpenMode.ForRead) as BlockTableRecord;
                                        else
                                            blockDef = acTrans.GetObject(blockTable[newWindow.getBlockName2d()], OpenMode.ForRead) as BlockTableRecord;
                                        
                                        // Inserted at the origin. The jig moves it, and its
                                        // Rotation is set from lineFirst so the block's X axis
                                        // runs along the wall.
                                        BlockReference blockReference = new BlockReference(new Point3d(0.0, 0.0, 0.0), blockDef.ObjectId);
                                        
                                        blockReference.Rotation = lineFirst.Angle;

                                        // The reference is added to the database before the jig
                                        // runs, so the jig drags a resident entity. Any result
                                        // other than OK erases it afterwards.
                                        modelspace.AppendEntity(blockReference);

                                        acTrans.AddNewlyCreatedDBObject(blockReference, true);

                                        // ORTHOMODE is saved here and restored after the jig,
                                        // whatever the jig returns.
                                        var oldOrtho = SysVarsGet.getOrthoMode();

                                        //criar o openingJig com o bloco
                                        OpeningJig jig = new OpeningJig(doc, blockReference, openingWidth, wallWidth, theta, lineFirst, lineOther, polylineVctr, (openingType.ToLower() == "door" ? true : false));
                                        PromptStatus pt;
                                        // A keyword result reruns the jig; any other status ends
                                        // the loop.
                                        do { pt = jig.Run(); } while (pt == PromptStatus.Keyword);
                                        
                                        if (pt != PromptStatus.OK) blockReference.Erase(); //apagar o bloco caso não for Ok         
                                        
                                        // Cleanup runs after the erase decision, whatever the
                                        // result.
                                        jig.Cleanup();

                                        SysVarsSet.setOrthoMode(oldOrtho);

                                        if (pt == PromptStatus.OK)
                                        {
                                            intPt1 = blockReference.Position;   //A ponto de inserção está dentro o block reference, que é a mesma coisa que esta propriedade!

                                            // Builds the other three corners of the opening
                                            // footprint from the accepted position. With rotation
                                            // 0, insertion (10,0), width 36 and wall 6: point1 is
                                            // (46,0), point2 is (46,6), and point3 is (10,6).
                                            double xrot = blockReference.Rotation;
                                            Point3d point1Pt = intPt1.Polar(xrot, openingWidth);
                                            Point3d point2 = point1Pt.Polar(xrot + Methods.rad090, wallWidth);
                                            Point3d point3Pt = intPt1.Polar(xrot + Methods.rad090, wallWidth);

                                            // Accepted only when the near edge lies on one wall
                                            // line and the far edge lies on the other, in either
                                            // order, as tested by isBetween for all four corners.
                                            if (
                                                (     //point1 está entre o lineFirst 
                                                    intPt1.isBetween(lineFirst.StartPoint, lineFirst.EndPoint) &&
                                                    point1Pt.isBetween(lineFirst.StartPoint, lineFirst.EndPoint) &&
                                                    point2.isBetween(lineOther.StartPoint, lineOther.EndPoint) &&
                                                    point3Pt.isBetween(lineOther.StartPoint, lineOther.EndPoint)
                                                ) ||
                                                (    //point1 está entre o lineOther 
                                                    intPt1.isBetween(lineOther.StartPoint, lineOther.EndPoint) &&
                                                    point1Pt.isBetween(lineOther.StartPoint, lineOther.EndPoint) &&
                                                    point2.isBetween(lineFirst.StartPoint, lineFirst.EndPoint) &&
                                                    point3Pt.isBetween(lineFirst.StartPoint, lineFirst.EndPoint)
                                                )
                                               )
                                            {
                                                // Explosion adds the block's parts to the
                                                // reference's owner space; the parent reference is
                                                // removed afterwards.
                                                blockReference.ExplodeToOwnerSpace();
                                                blockReference.Erase(); //apagar o bloco parent                                                 
                                                bool isBlockLine = false;
                                                Line jambLine1 = null;
                                                Line jambLine2 = null;

                                                //Ciclo de ModelSpace                
                                                foreach (ObjectId objIdBlk in modelspace)
                                                {
                                                    if (!isBlockLine && objIdBlk == lastObject)
                                                        isBlockLine = true;

                                                    if (isBlockLine)
                                                    {
                                                        string typeObj = objIdBlk.ObjectClass.DxfName;
                                                        // The first jamb match goes into jambLine1. Any
                                                        // later match overwrites jambLine2, so only two
                                                        // jambs are kept.
                                                        if (Methods.isWallOpeningJamb(objIdBlk) || Methods.isWallWindowJamb(objIdBlk))
                                                        {
                                                            if (jambLine1 == null)
                                                                jambLine1 = (Line)acTrans.GetObject(objIdBlk, OpenMode.ForRead);
                                                            else
                                                                jambLine2 = (Line)acTrans.GetObject(objIdBlk, OpenMode.ForRead);
                                                        }
                                                        else
                                                        {
                                                            //apagar o bloco da porta ou janela para não dar erro na geração a quarta vez
                                                            if (Methods.isDoorLL(objIdBlk) || Methods.isDoorLR(objIdBlk) || Methods.isDoorUL(objIdBlk) || Methods.isDoorUR(objIdBlk))
                                                            {
                                                                // The cast means every match of the four door tests
                                                                // must be a Polyline2d, or an InvalidCastException
                                                                // is thrown. Only invisible ones are erased.
                                                                Polyline2d pol2d = (Polyline2d)acTrans.GetObject(objIdBlk, OpenMode.ForWrite);

                                                                if (!pol2d.Visible)
                                                                    pol2d.Erase();
                                                            }
                                                        }
                                                    }
                                                }

                                                //podem ter sido gerados jamb lines nos extremos e, nese caso é que terei que dividir as DL do label

                                                if (jambLine1 != null && jambLine2 != null)
                                                {
                                                    // In each jamb's XData under the software name,
                                                    // entry 2 is replaced with the handle of the other
                                                    // jamb, so the two jambs refer to each other. The
                                                    // array must have at least three entries.
                                                    foreach (Line jambLine in new[] { jambLine1, jambLine2 })
                                                    {
                                                        TypedValue[] jambXData = dictionaryTools.Methods.GetXData(jambLine.ObjectId, Commands.psDrawWallsSoftwareName).AsArray();
                                                        jambXData[2] = new TypedValue((int)DxfCode.ExtendedDataHandle, (jambLine == jambLine1 ? jambLine2 : jambLine1).Handle.ToString());
                                                        dictionaryTools.Methods.AddXData(jambLine.ObjectId, new ResultBuffer(jambXData));
                                                    }
                                                    // Projects onto the XY plane, so the angle and
                                                    // distance tests below ignore Z. Although named
                                                    // fEndPoint and fEndPoint2, these hold the start
                                                    // points of lineFirst and lineOther.
                                                    Plane plane = new Plane(new Point3d(0, 0, 0), Vector3d.ZAxis);

                                                    var fEndPoint = lineFirst.StartPoint.Convert2d(plane);
                                                    var fEndPoint2 = lineOther.StartPoint.Convert2d(plane);
                                                    var jamb1StPt = jambLine1.StartPoint.Convert2d(plane);
                                                    var jamb1EndPt = jambLine1.EndPoint.Convert2d(plane);
                                                    var jamb2StPt = jambLine2.StartPoint.Convert2d(plane);
                                                    var jamb2EndPt = jambLine2.EndPoint.Convert2d(plane);

                                                    Line newFirstLineSegment = null;

                                                    // lineFirst was opened ForRead, so it is upgraded
                                                    // before its EndPoint is changed.
                                                    lineFirst.UpgradeOpen();

                                                    // Checks whether the jamb start points lie ahead of
                                                    // lineFirst's start along its direction; if not, the
                                                    // end points are tried next. The jamb closer to the
                                                    // start becomes the new end, and the farther jamb
                                                    // starts a new segment running to the old end.
                                                    if (Comparer.Equals(fEndPoint.GetVectorTo(jamb1StPt).Angle, lineFirst.Angle))
                                                    {
                                                        if (fEndPoint.GetDistanceTo(jamb1StPt) < fEndPoint.GetDistanceTo(jamb2StPt))
                                                        {
                                                            // The new segment is built before EndPoint is
                                                            // overwritten, so it captures the original end. For
                                                            // (0,0)-(100,0) with jambs at x=40 and x=76,
                                                            // lineFirst becomes (0,0)-(40,0) and the new segment
                                                            // is (76,0)-(100,0).
                                                            newFirstLineSegment = new Line(jambLine2.StartPoint, lineFirst.EndPoint);
                                                            lineFirst.EndPoint = jambLine1.StartPoint;
                                                        }
                                                        else
                                                        {
                                                            // If the two distances are equal, neither branch
                                                            // runs and lineFirst is left whole.
                                                            if (fEndPoint.GetDistanceTo(jamb2StPt) < fEndPoint.GetDistanceTo(jamb1StPt))
                                                            {
                                                                newFirstLineSegment = new Line(jambLine1.StartPoint, lineFirst.EndPoint);
                                                                lineFirst.EndPoint = jambLine2.StartPoint;
                                                            }
                                                        }
                                                    }
                                                    else
                                                        if (Comparer.Equals(fEndPoint.GetVectorTo(jamb1EndPt).Angle, lineFirst.Angle))
                                                    {
                                                        if (fEndPoint.GetDistanceTo(jamb1EndPt) < fEndPoint.GetDistanceTo(jamb2EndPt))
                                                        {
                                                            newFirstLineSegment = new Line(jambLine2.EndPoint, lineFirst.EndPoint);
                                                            lineFirst.EndPoint = jambLine1.EndPoint;
                                                        }
                                                        else
                                                        {
                                                            if (fEndPoint.GetDistanceTo(jamb2EndPt) < fEndPoint.GetDistanceTo(jamb1EndPt))
                                                            {
                                                                newFirstLineSegment = new Line(jambLine1.EndPoint, lineFirst.EndPoint);
                                                                lineFirst.EndPoint = jambLine2.EndPoint;
                                                            }
                                                        }
                                                    }

                                                    if (newFirstLineSegment != null)
                                                    {
                                                        // The new segment takes the wall line's layer before
                                                        // it is added to the current space.
                                                        newFirstLineSegment.Layer = lineFirst.Layer;

                                                        modelspace.AppendEntity(newFirstLineSegment);
                                                        acTrans.AddNewlyCreatedDBObject(newFirstLineSegment, true);
                                                    }

                                                    Line newSecondLineSegment = null;
                                                    
                                                    lineOther.UpgradeOpen();
                                                    
                                                    // The same split rule applied to lineOther, except
                                                    // the direction test uses jamb2's start point, and
                                                    // then its end point, rather than jamb1's.
                                                    if (Comparer.Equals(fEndPoint2.GetVectorTo(jamb2StPt).Angle, lineOther.Angle))
                                                    {
                                                        if (fEndPoint2.GetDistanceTo(jamb1StPt) < fEndPoint2.GetDistanceTo(jamb2StPt))
                                                        {
                                                            // As with the first line, the new segment reads the
                                                            // old EndPoint before lineOther is shortened to the
                                                            // nearer jamb.
                                                            newSecondLineSegment = new Line(jambLine2.StartPoint, lineOther.EndPoint);
                                                            lineOther.EndPoint = jambLine1.StartPoint;
                                                        }
                                                        else
                                                        {
                                                            if (fEndPoint2.GetDistanceTo(jamb2StPt) < fEndPoint2.GetDistanceTo(jamb1StPt))
                                                            {
                                                                newSecondLineSegment = new Line(jambLine1.StartPoint, lineOther.EndPoint);
                                                                lineOther.EndPoint = jambLine2.StartPoint;
                                                            }
                                                        }
                                                    }
                                                    else
                                                        if (Comparer.Equals(fEndPoint2.GetVectorTo(jamb2EndPt).Angle, lineOther.Angle))
                                                    {
                                                        if (fEndPoint2.GetDistanceTo(jamb1EndPt) < fEndPoint2.GetDistanceTo(jamb2EndPt))
                                                        {
                                                            newSecondLineSegment = new Line(jambLine2.EndPoint, lineOther.EndPoint);
                                                            lineOther.EndPoint = jambLine1.EndPoint;
                                                        }
                                                        else
                                                        {
                                                            if (fEndPoint2.GetDistanceTo(jamb2EndPt) < fEndPoint2.GetDistanceTo(jamb1EndPt))
                                                            {
                                                                newSecondLineSegment = new Line(jambLine1.EndPoint, lineOther.EndPoint);
                                                                lineOther.EndPoint = jambLine2.EndPoint;
                                                            }
                                                        }
                                                    }

                                                    // The second new segment also inherits its source
                                                    // line's layer and joins the same space and
                                                    // transaction.
                                                    if (newSecondLineSegment != null)
                                                    {
                                                        newSecondLineSegment.Layer = lineOther.Layer;
                                                        modelspace.AppendEntity(newSecondLineSegment);
                                                        acTrans.AddNewlyCreatedDBObject(newSecondLineSegment, true);
                                                    }

                                                    //aqui as novas propriedades das linhas

                                                    if ((newFirstLineSegment != null) && (newSecondLineSegment != null))
                                                    {
                                                        // Runs only when both wall lines were split.
                                                        // applyWallXData is called once for each ordering of
                                                        // the two new segments, passing the wall height,
                                                        // which links the pair in their wall XData.
                                                        Wall.applyWallXData(Wall.xDataWallSeg, newFirstLineSegment.Handle.ToString(), wheight, newSecondLineSegment.ObjectId);
                                                        Wall.applyWallXData(Wall.xDataWallSeg, newSecondLineSegment.Handle.ToString(), wheight, newFirstLineSegment.ObjectId);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // The placed reference is removed, and the message
                                                // names the opening type in lower case.
                                                blockReference.Erase();
                                                nordeTix.Methods.pln(String.Format("\nThe {0} cannot be inserted outside of the wall.", openingType.ToLower()));
                                            }
                                        }
                                        else
                                            if (!blockReference.IsErased) blockReference.Erase();

                                        // A handled placement, whether kept, refused or cancelled,
                                        // ends the loop, so each call places at most one opening.
                                        blnReturn = false;
                                    }
                                    else
                                    {
                                        // The lines are not parallel or have no width, and
                                        // errorOtherWallNotFound decides whether the selection
                                        // loop runs again.
                                        blnReturn = Methods.errorOtherWallNotFound(idWallLineFirst);
                                    }
                                }

                                // The commit also saves the erasures made on refusal or
                                // cancellation.
                                acTrans.Commit();
                            }
                        }
                    } while (blnReturn);                                  
                }
            }

            // Lowered on the normal exit path, including when no wall was selected or the size
            // test failed.
            DistanceInput.bDistanceInputForm = false;
        }
    }
}
