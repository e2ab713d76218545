/*
 * Provides static helpers for a CAD add-in that pairs two parallel lines into a wall, tests how
 * such lines overlap, remembers recent combo-box entries in the registry, and looks up a part
 * described by an exported XML file. ReadXmlFile fills the static part fields and starts the 2D
 * and 3D block downloads. OpenBlockFinished stores the two resulting file paths in turn.
 * XMLFileToCrossRef packs the part fields into an array, which runPartNumber checks before
 * searchingPartnumber records the entry in history and in insertPn. The static fields are shared
 * by all callers. setAngles must run before the rad properties are read, and addSysVarAppEvent
 * should be paired with removeSysVarAppEvent.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Xml;

using Microsoft.Win32;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using acColor = Autodesk.AutoCAD.Colors;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;

using Common;
using nordeTix;

using psCommon;
using psArch = dordeLin;
using acPsC = psAcCommon;

using utils = nordeTix.Methods;
using blkTool = blockTools.Methods;
using dictTool = dictionaryTools.Methods;
using static EnterpriseManagerControl.v8.CatalogReaderControl;
using layerTools;
using Mitavan.Lib;
using EnterpriseManagerControl.v8;
using ssTools = selectionSetTools.Methods;
using Color = System.Drawing.Color;
using prideRa.Properties;

namespace prideRa
{
    /// <summary>
    /// Nearly every member is static and works on shared static fields. The exceptions are temp,
    /// BlockDownload and OpenBlockFinished, which belong to an instance, so the 2D/3D toggle starts
    /// over for each new Methods object.
    /// </summary>
    public class Methods
    {
        /// <summary>
        /// ReadXmlFile sets this to the full path of the exported XML file, file name included, so
        /// despite its name it holds a file path rather than a folder.
        /// </summary>
        public static string folderPath;
        public static string psPlacementOptionsValue;
        /// <summary>
        /// runPartNumber sets this after searching all active manufactures; it holds the index one
        /// past the last one tried.
        /// </summary>
        public static int _currentActiveManufactureIndex = 0;
        /// <summary>
        /// Set by the all-manufactures branch of runPartNumber to slot 0 of the cross-reference
        /// array, which is the enterprise code read from the XML file.
        /// </summary>
        public static string? _currentActiveManufacture = "";
        /// <summary>
        /// The literal offered in wall-width combo boxes as a choice that is not a number. Load,
        /// save and validate methods compare the control text with it, and the save methods store
        /// it as 2147483647 so the load method can turn that number back into this label.
        /// </summary>
        public static string wallWidth = "Wall Width";

        /// <summary>
        /// These four strings are read from application settings once, when the type is first
        /// initialized.
        /// </summary>
        private static string sLnSlctd = Settings.Default.sLineSelected;
        private static string sY = Settings.Default.sYes;
        private static string sN = Settings.Default.sNo;
        private static string sNot = Settings.Default.sNot;

        /// <summary>
        /// Read from the registry once, at type initialization, so a change to the registry value
        /// takes effect only after the add-in reloads. It gates every diagnostic print in this
        /// class.
        /// </summary>
        public static bool dev = registry.pmDebugMessagesValueGet();
        
        /// <summary>
        /// These part fields are filled by ReadXmlFile from the exported XML. XMLFileToCrossRef and
        /// the ListBox overload of runPartNumber read them back.
        /// </summary>
        public static string PartNumber = "";
        public static string ManufactureID = "";
        public static string Symbol2D = "";
        public static string Symbol3D = "";
        public static string EnterpriseCode = "";
        public static string CatalogCode = "";
        public static string Quantity = "";
        /// <summary>
        /// Starts as the two separators backslash, comma, backslash. ReadXmlFile resets it to that
        /// value and then appends each option code followed by a backslash, so option codes A and B
        /// give \,\A\B\.
        /// </summary>
        public static string? Options = "\\,\\";
        public static string PartDescription = "";
        /// <summary>
        /// These fields are written by OpenBlockFinished: the first finished download fills the 2D
        /// path and the second fills the 3D path.
        /// </summary>
        public static bool checkError = false;
        public static string tempPartNumber = "";
        public static string? Dxf2DFilePath = "";
        public static string? Dxf3DFilePath = "";

        /// <summary>
        /// Every rad property stays 0 until setAngles assigns it; each holds the conversion result
        /// for the degree value in its name.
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
        /// Recursion guard for loadManufactures: it lets the configuration dialog open once per
        /// call before the method retries, and it is reset to 0 on exit.
        /// </summary>
        public static int counter = 0;
        public static FileInfo? dxf2dFileInfo;
        public static FileInfo? dxf3dFileInfo;
        /// <summary>
        /// Per-instance toggle used by OpenBlockFinished. False sends the next finished file to the
        /// 2D slot, and true sends it to the 3D slot.
        /// </summary>
        private bool temp = false;

        /// <summary>
        /// Returns true only when a file named DEBUG exists in a fixed folder under the user's
        /// local application data.
        /// </summary>
        public static bool IsDebugModeFromMarker()
        {
            try
            {
                // Path.Combine joins the local application data root with two more path parts,
                // giving a file path whose last part is DEBUG.
                string markerFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Configura", "DEBUG");
                return File.Exists(markerFile);
            }
            catch (System.Exception ex)
            {
                // Any exception from resolving the folder or checking the file is logged and
                // treated as debug mode being off.
                Global.logger?.Error(ex, "IsDebugModeFromMarker", true, "Error");
                return false;
            }
        }

        /******************************************************************
         * 
         * Start - System Variable Changed Event Management
         * 
         ******************************************************************/

        /// <summary>
        ///     Adds the system variable changed event
        /// to the catalog.
        /// </summary>
        public static void addSysVarAppEvent()
        {
            // Each call adds one more subscription, so calling it twice makes appSysVarChanged run
            // twice for every change until removeSysVarAppEvent is called the same number of
            // times.
            Application.SystemVariableChanged +=
                new SystemVariableChangedEventHandler(appSysVarChanged);
        }

        /// <summary>
        ///     Main method called when
        /// system variable change event
        /// is triggered.
        /// </summary>
        /// <param name="senderObj"></param>
        /// <param name="sysVarChEvtArgs"></param>
        public static void appSysVarChanged(
            object senderObj,
            SystemVariableChangedEventArgs sysVarChEvtArgs)
        {
            // DBMOD changes with each edit that marks the drawing modified, so it is matched first
            // and ignored. VIEWDIR is handled only when the workspace check or the 2D/3D placement
            // option is true.
            if (sysVarChEvtArgs.Name == "DBMOD")
            {
                // do nothing.
            }
            else if(sysVarChEvtArgs.Name == "VIEWDIR" &&
                (nordeTix.Methods.isWorkSpace() || registry.isPsPlacementOption2D3D()))
            {
                // The layer swap runs only when the view mode value read from the system variables
                // is 0; any other value leaves the layers as they are.
                if(SysVarsGet.getViewMode() == 0)
                    managePs2dPs3dLayers();

                // The style check keeps this from repeating: once the style is 2D wireframe, a
                // later VIEWDIR change in plan view skips this block.
                if (nordeTix.Methods.isPlanView() &&
                    "2dWireframe" != nordeTix.VisualStyles.getVisualStyle())
                {
                    nordeTix.VisualStyles.setVisualStyleTo2dWireframe();
                    // SendStringToExecute queues the command text, so PLAN W runs after this
                    // handler returns, and the trailing space acts as Enter to end the command.
                    Application.DocumentManager.MdiActiveDocument.Editor.Document.
                        SendStringToExecute("PLAN W ", false, false, false);
                }
            }
        }

        /******************************************************************
         *
         * End - System Variable Changed Event Management
         *
         ******************************************************************/

        /******************************************************************
         *
         * Start - Are the Lines Within Each Other's Endpoints
         *
         ******************************************************************/

        /// <summary>
        ///     Determines if lines are within
        /// the endpoints of each other.
        /// </summary>
        public static void areLinesWithinEachOthersEndpointsMethod()
        {
            // Lets the user pick one wall line, finds its partner through the handle stored with
            // the line, and prints True or False from areLinesWithinEachOthersEndpoints with an
            // opening width of 36.
            Document acDoc =
                Autodesk.AutoCAD.ApplicationServices.
                Core.Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;

            SelectionSet intersectionSS =
                dordeLin.Methods.ssGetWallLine();

            if (intersectionSS != null)
            {
                // Only the first selected id is used, even if the selection set holds more.
                ObjectId intersectionId = 
                    intersectionSS.GetObjectIds()[0];

                // These new Line objects are replaced by the objects opened in the transaction
                // below. They are never added to the database.
                Autodesk.AutoCAD.DatabaseServices.Line 
                    line01 = new Autodesk.AutoCAD.DatabaseServices.Line();
                Autodesk.AutoCAD.DatabaseServices.Line
                    line02 = new Autodesk.AutoCAD.DatabaseServices.Line();

                ObjectId wallLineId = 
                    utils.objectIDFromHandle(acCurDb, 
                    dordeLin.Methods.getOtherWallLineHandle(intersectionId));

                // If the stored partner handle does not resolve to an object, nothing is printed.
                if (!wallLineId.IsNull)
                {
                    using (
                            Transaction acTrans =
                            acDoc.TransactionManager.StartTransaction()
                        )
                    {
                        // The direct cast throws InvalidCastException if either id refers to an
                        // object that is not a Line.
                        line01 = (Autodesk.AutoCAD.DatabaseServices.Line)
                            acTrans.GetObject(
                                intersectionId,
                                OpenMode.ForRead);
                        line02 = (Autodesk.AutoCAD.DatabaseServices.Line)
                            acTrans.GetObject(
                                wallLineId,
                                OpenMode.ForRead);

                        if (Methods.areLinesWithinEachOthersEndpoints(
                            acTrans, line01, line02, 36))
                            utils.pln(true.ToString());
                        else
                            utils.pln(false.ToString());

                        // The lines are only read, so the commit writes no changes; it just closes
                        // the transaction normally.
                        acTrans.Commit();
                    }
                }
            }
        }

        /// <summary>
        ///     Target method to determine
        /// if two lines are within each 
        /// other's endpoints.
        /// </summary>
        /// <param name="acTrans"></param>
        /// <param name="line01"></param>
        /// <param name="line02"></param>
        /// <param name="openingWidth"></param>
        /// <returns></returns>
        public static bool areLinesWithinEachOthersEndpoints(
            Transaction acTrans,
            Autodesk.AutoCAD.DatabaseServices.Line line01,
            Autodesk.AutoCAD.DatabaseServices.Line line02,
            double openingWidth)
        {
            // Returns true when the two lines share enough length along the wall: either one line
            // lies wholly within the other's span, or their overlap is at least openingWidth. Each
            // end of one line is projected onto the other line through utils.inters, and the first
            // returned point is used as the intercept.
            Point3d vertex01 = line01.StartPoint;
            Point3d vertex02 = line01.EndPoint;
            Point3d vertex03 = line02.StartPoint;
            Point3d vertex04 = line02.EndPoint;

            bool vertex01WithinLine02 = false;
            bool vertex02WithinLine02 = false;
            bool vertex03WithinLine01 = false;
            bool vertex04WithinLine01 = false;

            // Despite its name, the flag vertex01WithinLine02 is set from the intercept of
            // vertex03 on line01, that is, from line02's start point. An intercept equal to either
            // end of line01 also counts as within it.
            Point3d[] interceptOfVertex03 = utils.inters(line01, vertex03);
            if (interceptOfVertex03 != null &&
                interceptOfVertex03.Length > 0)
            {
                if ((interceptOfVertex03[0].isBetween(vertex01, vertex02) ||
                    interceptOfVertex03[0] == vertex01) ||
                    interceptOfVertex03[0] == vertex02)
                    vertex01WithinLine02 = true;
            }

            // Same test for line02's end point against line01; the result goes into
            // vertex02WithinLine02.
            Point3d[] interceptOfVertex04 = utils.inters(line01, vertex04);
            if (interceptOfVertex04 != null &&
                interceptOfVertex04.Length > 0)
            {
                if ((interceptOfVertex04[0].isBetween(vertex01, vertex02) ||
                    interceptOfVertex04[0] == vertex01) ||
                    interceptOfVertex04[0] == vertex02)
                    vertex02WithinLine02 = true;
            }

            // Both ends of line02 lie within line01's span, so line02 is wholly covered. The
            // method returns true without comparing anything to openingWidth.
            if (vertex01WithinLine02 && vertex02WithinLine02)
                return true;

            // Now the reverse direction: line01's ends are projected onto line02. A null or empty
            // intercept array leaves the flag false.
            Point3d[] interceptOfVertex01 = utils.inters(line02, vertex01);
            if (interceptOfVertex01 != null &&
                interceptOfVertex01.Length > 0)
            {
                if ((interceptOfVertex01[0].isBetween(vertex03, vertex04) ||
                    interceptOfVertex01[0] == vertex03) ||
                    interceptOfVertex01[0] == vertex04)
                    vertex03WithinLine01 = true;
            }

            Point3d[] interceptOfVertex02 = utils.inters(line02, vertex02);
            if(interceptOfVertex02 != null &&
                interceptOfVertex02.Length > 0)
            {
                if ((interceptOfVertex02[0].isBetween(vertex03, vertex04) ||
                    interceptOfVertex02[0] == vertex03) ||
                    interceptOfVertex02[0] == vertex04)
                    vertex04WithinLine01 = true;
            }

            // Both ends of line01 lie within line02, so line01 is wholly covered by line02 and the
            // method returns true.
            if (vertex03WithinLine01 && vertex04WithinLine01)
                return true;

            // Partial overlap: one end of each line falls within the other. The else-if chain
            // takes the first pair of flags that are both set and measures the distance between
            // those two intercepts, which runs diagonally across the wall.
            if ((vertex01WithinLine02 || vertex02WithinLine02) &&
                (vertex03WithinLine01 || vertex04WithinLine01))
            {
                double distanceBetweenIntercepts = 0;
                if (vertex01WithinLine02 && vertex03WithinLine01)
                    distanceBetweenIntercepts = 
                        interceptOfVertex03[0].DistanceTo(
                            interceptOfVertex01[0]);
                else if (vertex01WithinLine02 && vertex04WithinLine01)
                    distanceBetweenIntercepts =
                        interceptOfVertex03[0].DistanceTo(
                            interceptOfVertex02[0]);
                else if (vertex02WithinLine02 && vertex03WithinLine01)
                    distanceBetweenIntercepts =
                        interceptOfVertex04[0].DistanceTo(
                            interceptOfVertex01[0]);
                else if (vertex02WithinLine02 && vertex04WithinLine01)
                    distanceBetweenIntercepts =
                        interceptOfVertex04[0].DistanceTo(
                            interceptOfVertex02[0]);

                // A distance of 0 means no pair matched or the two intercepts coincide, so the
                // method falls through to false.
                if (distanceBetweenIntercepts > 0)
                {
                    double wallWidth =
                        dordeLin.Methods.getWallWidth(
                            line01, line02);

                    // Pythagoras removes the wall thickness from the diagonal, leaving the overlap
                    // measured along the wall. For intercepts 40 apart and a wall width of 24,
                    // this gives 1600 - 576 = 1024, whose root is 32, so an opening width of 36
                    // returns false.
                    double distanceSquared =
                        (distanceBetweenIntercepts *
                            distanceBetweenIntercepts) -
                            (wallWidth * wallWidth);

                    // If the wall width is larger than the diagonal, the square is negative and
                    // Math.Sqrt returns NaN. NaN compared with >= is false, so the method returns
                    // false.
                    double distance = Math.Sqrt(distanceSquared);

                    if (distance >= openingWidth)
                        return true;
                }
            }

            return false;
        }

        /******************************************************************
        * 
        * End - Are the Lines Within Each Other's Endpoints
        * 
        ******************************************************************/

        /******************************************************************
        * 
        * Start - Break wall line into two wall lines
        * 
        ******************************************************************/

        /// <summary>
        ///     Breaks a wall line into two 
        /// wall lines.
        /// </summary>
        /// <param name="acTrans"></param>
        /// <param name="acSpace"></param>
        /// <param name="line"></param>
        /// <param name="intersectionPoint0"></param>
        /// <param name="intersectionPoint1"></param>
        public static void breakWallLine(
            Transaction acTrans, 
            BlockTableRecord acSpace,
            Autodesk.AutoCAD.DatabaseServices.Line line,
            Point3d intersectionPoint0,
            Point3d intersectionPoint1)
        {
            // Splits the line at the gap between the two intersection points. The original line
            // keeps the part nearer its start, and a new line covers the rest out to the original
            // end. The caller must have the line open for write, because EndPoint is assigned
            // here.
            Autodesk.AutoCAD.DatabaseServices.Line wallLine1 = 
                new Autodesk.AutoCAD.DatabaseServices.Line();

            // The midpoint tells which intersection point is nearer the start, whatever order they
            // were passed in. For a line from (0,0) to (100,0) with points at 60 and 40, the
            // midpoint 50 lies between the start and 60, so the first branch runs.
            Point3d midPoint =
                nordeTix.GeomExt.midPoint(
                    intersectionPoint0, intersectionPoint1);

            if (nordeTix.GeomExt.isBetween(midPoint,
                line.StartPoint, intersectionPoint0))
            {
                // The new line is built from the original EndPoint before that EndPoint is
                // shortened on the next line; swapping these two steps would make the new line
                // start and end at the same intersection point.
                wallLine1 = new Autodesk.AutoCAD.DatabaseServices.Line(
                    intersectionPoint0,
                    line.EndPoint);

                line.EndPoint = intersectionPoint1;
            }
            else
            {
                // Here intersectionPoint0 is the one nearer the start. For points at 40 and 60,
                // the result is the same as in the other branch: the original line runs from 0 to
                // 40 and the new line from 60 to 100.
                wallLine1 = new Autodesk.AutoCAD.DatabaseServices.Line(
                    intersectionPoint1,
                    line.EndPoint);

                line.EndPoint = intersectionPoint0;
            }

            // The new line is not added to the database in this method; it is handed to
            // setWallLineProperties together with the original line, the transaction and the
            // space.
            dordeLin.Methods.setWallLineProperties(
                acTrans, acSpace, wallLine1, line);
        }
        /******************************************************************
        * 
        * End - Break wall line into two wall lines
        * 
        ******************************************************************/

        /******************************************************************
        * 
        * Start - Error Checking
        * 
        ******************************************************************/

        /// <summary>
        /// Displays a message box to the user
        /// regarding the error and requires/offers
        /// the user the option to select the 
        /// other wall line.
        /// </summary>
        /// <param name="selectedWallId"></param>
        /// <returns></returns>
        public static bool errorOtherWallNotFound(
            ObjectId selectedWallId)
        {
            // Returns true only if the user clicks OK and then matchWallLines succeeds in pairing
            // the lines.
            bool foundItem = false;
            // Starts as 0, which is DialogResult.None. If showing the message box throws, the
            // exception is swallowed, the value stays None, and the method returns false.
            DialogResult action = 0;

            try
            {
                action = System.Windows.Forms.MessageBox.Show(
                    // Center text.
                    string.Format(
                        "{0}" + "\n" + "\n" +
                        "{1}",
                        "The other wall line for the wall line selected could not" +
                        "\n" +
                        "automatically be found.",
                        "Please select the other wall line."
                    ),
                    "Error",
                    MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Warning
                );
            }
            catch
            { }

            // OK goes on to matchWallLines with worryAboutHeight set to true, which highlights the
            // selected line and asks for the other one.
            if(action == DialogResult.OK)
                foundItem = matchWallLines(selectedWallId, true);

            return foundItem;
        }

        /******************************************************************
        * 
        * End - Error Checking
        * 
        ******************************************************************/

        /***************************
         * 
         * Start - fromPoint
         * 
         ***************************/

        public static Point3d fromPoint()
        {
            // Asks for a base point, then an angle and a distance from it, and returns the base
            // point offset by that distance along that angle. A cancel at any prompt returns
            // Point3d.Origin, so a cancel cannot be told apart from a real result at the origin.
            Document acDoc =
                Autodesk.AutoCAD.ApplicationServices.
                Core.Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            Editor acActDocEd =
                acDoc.Editor;

            PromptPointOptions promptForFromPointOptions =
                new PromptPointOptions(
                    "Enter from point: ");

            PromptPointResult promptForFromPointResult =
                acActDocEd.GetPoint(
                    promptForFromPointOptions);

            if (promptForFromPointResult.Status ==
                PromptStatus.OK)
            {
                PromptAngleOptions promptForAngleOptions =
                    new PromptAngleOptions(
                        "Enter angle from point: ");

                // Setting a base point with a dashed line draws a rubber band from the picked
                // point while the angle is entered. AllowZero accepts an angle of 0.
                promptForAngleOptions.UseBasePoint = true;
                promptForAngleOptions.BasePoint =
                    promptForFromPointResult.Value;
                promptForAngleOptions.UseDashedLine = true;
                promptForAngleOptions.AllowZero = true;

                PromptDoubleResult promptForAngleResult =
                    acActDocEd.GetAngle(
                        promptForAngleOptions);

                if (promptForAngleResult.Status ==
                    PromptStatus.OK)
                {
                    // Object snap is turned off only while the distance is picked, so a snap
                    // cannot pull the distance to a nearby object.
                    int OSMODE = SysVarsGet.getOsMode();
                    SysVarsSet.setOsMode(0);

                    PromptDistanceOptions promptForDistanceOptions =
                        new PromptDistanceOptions(
                            "Enter distance from point: ");

                    promptForDistanceOptions.UseBasePoint = true;
                    promptForDistanceOptions.BasePoint =
                        promptForFromPointResult.Value;
                    promptForDistanceOptions.UseDashedLine = true;
                    promptForDistanceOptions.AllowZero = true;

                    PromptDoubleResult promptForDistanceResult =
                        acActDocEd.GetDistance(
                            promptForDistanceOptions);

                    // OSMODE is restored before the status is checked, so the user's setting comes
                    // back whether the distance prompt succeeded or was cancelled.
                    SysVarsSet.setOsMode(OSMODE);

                    if (promptForDistanceResult.Status ==
                        PromptStatus.OK)
                    {
                        return promptForFromPointResult.Value.Polar(
                            promptForAngleResult.Value,
                            promptForDistanceResult.Value);
                    }
                }

                return Point3d.Origin;
            }
            else
                return Point3d.Origin;
        }

        /***************************
         * 
         * End - fromPoint
         * 
         ***************************/

        /******************************************************************
         * 
         * Start - Dictionaries and XData
         * 
         ******************************************************************/

        public static Dictionary<ObjectId, AttInfo> getDictionaryAttributeInformation(
            Transaction acTrans,
            BlockTableRecord btr,
            BlockReference br)
        {
            // if the btr has tags.
            if (btr.HasAttributeDefinitions)
            {
                // Creates a new attribute reference on br for each non-constant attribute
                // definition in btr. It returns a map from each new reference id to the
                // definition's untransformed position, alignment point, and whether the alignment
                // point applies. It returns null when the block has no attribute definitions, and
                // an empty map when all of them are constant. br must be open for write inside
                // acTrans.
                Dictionary<ObjectId, AttInfo>
                    attInfo = new Dictionary<ObjectId, AttInfo>();

                foreach (ObjectId id in btr)
                {
                    DBObject obj = acTrans.GetObject(id, OpenMode.ForRead);

                    // if it is an attribute definition.
                    if (obj is AttributeDefinition ad)
                    {
                        // If it is a constant, skip and continue.
                        if (!ad.Constant)
                        {
                            AttributeReference ar = new AttributeReference();
                            // The reference copies the definition through the block transform, and
                            // the position is then set from the definition's position carried by
                            // the same transform.
                            ar.SetAttributeFromBlock(ad, br.BlockTransform);
                            ar.Position = ad.Position.TransformBy(br.BlockTransform);
                            // The alignment point is set only for justifications other than
                            // BaseLeft, matching the flag stored in AttInfo below.
                            if (ad.Justify != AttachmentPoint.BaseLeft)
                            {
                                ar.AlignmentPoint = ad.AlignmentPoint.TransformBy(br.BlockTransform);
                            }
                            // Multiline attributes need UpdateMTextAttribute after they are moved
                            // so that their text layout follows the new position.
                            if (ar.IsMTextAttribute)
                            {
                                ar.UpdateMTextAttribute();
                            }

                            // Appends the attribute reference to the block reference, and draws it.
                            ObjectId arId =
                                br.AttributeCollection.AppendAttribute(ar);
                            // AddNewlyCreatedDBObject with true registers the appended reference
                            // with the transaction. Calling this method twice on the same
                            // reference adds a second set of attributes.
                            acTrans.AddNewlyCreatedDBObject(ar, true);

                            if (dev)
                            {
                                utils.pln(
                                string.Format(
                                    "{0}" +
                                    "List item: {1}",
                                    utils.newLine,
                                    attInfo.Count.ToString()
                                ));
                                utils.pln(
                                    string.Format(
                                        "{0}" +
                                        "\t" + "arId: {1}: ",
                                        utils.newLine,
                                        arId
                                    ));
                                utils.pln(
                                    string.Format(
                                        "{0}" +
                                        "\t" + "ad.Position: {1}: ",
                                        utils.newLine,
                                        ad.Position.ToString()
                                    ));
                                utils.pln(
                                    string.Format(
                                        "{0}" +
                                        "\t" + "ad.AlignmentPoint: {1}: ",
                                        utils.newLine,
                                        ad.AlignmentPoint.ToString()
                                    ));
                                utils.pln(
                                    string.Format(
                                        "{0}" +
                                        "\t" + "ad.Justify != AttachmentPoint.BaseLeft: {1}: ",
                                        utils.newLine,
                                        (ad.Justify != AttachmentPoint.BaseLeft).ToString()
                                    ));
                            }

                            // The stored points are in block space, not the transformed world
                            // points that were just assigned to the reference.
                            attInfo.Add(arId,
                                new AttInfo(ad.Position, ad.AlignmentPoint, 
                                    ad.Justify != AttachmentPoint.BaseLeft));
                        }
                    }
                }

                return attInfo;
            }
            else
                return null;
        }

        public static Dictionary<ObjectId, AttInfo> 
            getDictionaryAttributeInformationNonNew(
            Transaction acTrans,
            BlockTableRecord btr,
            BlockReference br)
        {
            // if the btr has tags.
            if (btr.HasAttributeDefinitions)
            {
                // Does the same job as getDictionaryAttributeInformation, but it updates attribute
                // references that already exist on br instead of creating new ones. Each
                // definition is matched to an existing reference, and a definition with no
                // matching reference is left out of the map. Returns null when the block has no
                // attribute definitions.
                Dictionary<ObjectId, AttInfo>
                    attInfo = new Dictionary<ObjectId, AttInfo>();

                // aridList records which references are already claimed. If several definitions
                // share a tag, they are matched in order to different references, never twice to
                // the same one.
                List<ObjectId> aridList = new List<ObjectId>();

                foreach (ObjectId id in btr)
                {
                    DBObject obj =
                        acTrans.GetObject(id, OpenMode.ForRead);

                    // if it is an attribute definition.
                    if (obj is AttributeDefinition ad)
                    {
                        // If it is a constant, skip and continue.
                        if (!ad.Constant)
                        {
                            if (dev)
                                utils.pln(
                                    string.Format(
                                        "{0}" + "ad.Tag: {1}",
                                        utils.newLine,
                                        ad.Tag.ToString()
                                    ));

                            AttributeReference arFound = null;
                            foreach (ObjectId arid in br.AttributeCollection)
                            {
                                AttributeReference ar =
                                    (AttributeReference)acTrans.GetObject(
                                        arid, OpenMode.ForRead);

                                if (dev)
                                    utils.pln(
                                        string.Format(
                                            "{0}" + "aR.Tag: {1}",
                                            utils.newLine,
                                            ar.Tag.ToString()
                                        ));

                                // Tags are compared ignoring case, and the first unclaimed match
                                // wins.
                                if (ar != null && string.Compare(
                                    ar.Tag, ad.Tag, true) == 0 &&
                                    !aridList.Contains(ar.ObjectId))
                                {
                                    arFound = ar;
                                    aridList.Add(ar.ObjectId);
                                    break;
                                }
                            }

                            if (arFound != null)
                            {
                                // The reference was opened for read while searching, so it is
                                // upgraded to write before its attributes and positions are
                                // changed.
                                arFound.UpgradeOpen();

                                // cast and store.
                                arFound.SetAttributeFromBlock(ad, br.BlockTransform);
                                arFound.Position = ad.Position.TransformBy(br.BlockTransform);
                                if (ad.Justify != AttachmentPoint.BaseLeft)
                                {
                                    arFound.AlignmentPoint = ad.AlignmentPoint.TransformBy(br.BlockTransform);
                                }
                                if (arFound.IsMTextAttribute)
                                {
                                    arFound.UpdateMTextAttribute();
                                }

                                if (dev)
                                {
                                    utils.pln(
                                        string.Format(
                                            "{0}" +
                                            "List item: {1}",
                                            utils.newLine,
                                            attInfo.Count.ToString()
                                        ));
                                    utils.pln(
                                        string.Format(
                                            "{0}" +
                                            "\t" + "ar.ObjectId: {1}: ",
                                            utils.newLine,
                                            arFound.ObjectId
                                        ));
                                    utils.pln(
                                        string.Format(
                                            "{0}" +
                                            "\t" + "ad.Position: {1}: ",
                                            utils.newLine,
                                            ad.Position.ToString()
                                        ));
                                    utils.pln(
                                        string.Format(
                                            "{0}" +
                                            "\t" + "ad.AlignmentPoint: {1}: ",
                                            utils.newLine,
                                            ad.AlignmentPoint.ToString()
                                        ));
                                    utils.pln(
                                        string.Format(
                                            "{0}" +
                                            "\t" + "ad.Justify != AttachmentPoint.BaseLeft: {1}: ",
                                            utils.newLine,
                                            (ad.Justify != AttachmentPoint.BaseLeft).ToString()
                                        ));
                                }

                                // Keyed by the existing reference id. The value again holds the
                                // definition's untransformed points.
                                attInfo.Add(arFound.ObjectId,
                                    new AttInfo(
                                        ad.Position, ad.AlignmentPoint, 
                                        ad.Justify != AttachmentPoint.BaseLeft)
                                    );
                            }
                        }
                    }
                }

                return attInfo;
            }
            else
                return null;
        }

        /******************************************************************
         * 
         * End - Dictionaries and XData
         * 
         ******************************************************************/

        /*********************************************
        * 
        * Start - Number Conversion and Manipulation
        * 
        *********************************************/

        /// <summary>
        /// Determines if the string value,
        /// which has been trimmed, entered
        /// is a valid double and if so return
        /// the value.
        /// </summary>
        /// <param name="z"></param>
        /// <returns></returns>
        public static double isValidDouble(string z)
        {
            // Despite its name, returns the parsed distance rather than a yes-or-no answer.
            // Whatever DistanceStringTo does with text it cannot read happens here too.
            double returnValue;

            returnValue = utils.DistanceStringTo(z);
            return returnValue;
        }

        /// <summary>
        /// Determines if the string value,
        /// which has been trimmed, entered
        /// is a valid integer and if so
        /// returns the value.
        /// </summary>
        /// <param name="z"></param>
        /// <returns></returns>
        public static int isValidInteger(string z)
        {
            int returnValue;

            // Convert.ToInt16 throws FormatException for text that is not a number and
            // OverflowException outside -32768 to 32767. It returns 0 for a null string.
            returnValue = Convert.ToInt16(z);
            return returnValue;
        }

        /*********************************************************
        * 
        * Start - Load the combo box 
        * elements from registry.
        * 
        *********************************************************/

        /// <summary>
        /// Loads the last five value on the control.
        /// </summary>
        /// <param name="regFolder"></param>
        /// <param name="cntrl"></param>
        /// <param name="defaultValues"></param>
        public static void loadLastFive(
            string regFolder,
            System.Windows.Forms.ComboBox cntrl,
            double[] defaultValues)
        {
            // Reads the saved history stored under the control's name, converts each entry to a
            // number, adds any default value not already present, and fills the combo box in that
            // order as formatted distances. For history 48, 36 and defaults 36, 24, the items are
            // 48, 36, 24.
            string[]? values = Common.Methods.readLast05(
                regFolder,
                cntrl.Name);

            double[] readValues = new double[0];
            double[] intValues = new double[0];
            if (values.Length > 0)
            {
                readValues = new double[values.Length];

                for (int i = 0; i < values.Length; i++)
                    readValues[i] = Convert.ToDouble(values[i]);

                for (int n = 0; n < readValues.Length; n++)
                {
                    // Entries are copied one at a time through ResizeArray, keeping the history
                    // order.
                    intValues = (double[])Common.Methods.ResizeArray(
                        intValues, intValues.Length + 1);

                    intValues[intValues.Length - 1] =
                            readValues[n];
                }
            }

            for (int i = 0; i < defaultValues.Length; i++)
                if (!intValues.Contains(defaultValues[i]))
                {
                    intValues = (double[])Common.Methods.ResizeArray(
                        intValues, intValues.Length + 1);
                    intValues[intValues.Length - 1] = defaultValues[i];
                }

            string[] newValues = new string[intValues.Length];
            for (int i = 0; i < intValues.Length; i++)
                newValues[i] = utils.ToDistance(intValues[i]);

            // Items are appended without clearing first, so calling this twice on the same control
            // lists every entry twice.
            cntrl.Items.AddRange(newValues);
            // Setting SelectedIndex to 0 on an empty combo box throws ArgumentOutOfRangeException,
            // so at least one history entry or default value is needed.
            cntrl.SelectedIndex = 0;
        }

        public static void
            loadLastFiveWithWallWidth(
                string regFolder,
                System.Windows.Forms.ComboBox cntrl,
                double[] defaultValues)
        {
            // Works like loadLastFive for doubles, but also handles the wall-width label. History
            // entries equal to the label text, and numbers not above 0, are left out. The stored
            // value 2147483647 is shown as the label, and the label is added at the end if nothing
            // produced it.
            string[]? values = Common.Methods.readLast05(
                regFolder,
                cntrl.Name);

            double[] readValues = new double[0];
            double[] intValues = new double[0];
            if(values.Length > 0)
            {
                for (int i = 0; i < values.Length; i++)
                    if (values[i] != Methods.wallWidth)
                    {
                        // A stored 2147483647, written by saveLastFiveWithWallWidth for the label,
                        // is positive and so passes this filter.
                        double doubleValue =
                            Convert.ToDouble(values[i]);
                        if (doubleValue > 0)
                        {
                            readValues = (double[])Common.Methods.ResizeArray(
                                readValues, readValues.Length + 1);
                            readValues[readValues.Length - 1] =
                                doubleValue;
                        }
                    }

                for (int n = 0; n < readValues.Length; n++)
                {
                    if (readValues[n] != 0)
                    {
                        intValues = (double[])Common.Methods.ResizeArray(
                            intValues, intValues.Length + 1);

                        intValues[intValues.Length - 1] =
                                readValues[n];
                    }
                }
            }

            for (int i = 0; i < defaultValues.Length; i++)
                if (!intValues.Contains(defaultValues[i]))
                {
                    intValues = (double[])Common.Methods.ResizeArray(
                        intValues, intValues.Length + 1);
                    intValues[intValues.Length - 1] = defaultValues[i];
                }

            string[] newValues = new string[intValues.Length];

            // For history 2147483647, 6 and defaults 4, 6, the items become the label, then 6 and
            // 4 formatted as distances. Because the label is already present, it is not added
            // again.
            for (int i = 0; i < intValues.Length; i++)
                if (intValues[i] != 2147483647)
                    newValues[i] = utils.ToDistance(intValues[i]);
                else
                    newValues[i] = wallWidth;

            if (!newValues.Contains(wallWidth))
            {
                newValues = (string[])Common.Methods.ResizeArray(
                    newValues, newValues.Length + 1);

                newValues[newValues.Length - 1] = wallWidth;
            }

            cntrl.Items.AddRange(newValues);
            cntrl.SelectedIndex = 0;
        }

        public static void loadLastFive(
            string regFolder,
            System.Windows.Forms.ComboBox cntrl,
            int[] defaultValues)
        {
            // The integer overload reads the history the same way, but it converts through Int16,
            // so the range limits of isValidInteger apply. Values are shown with ToString rather
            // than distance formatting.
            string[]? values = Common.Methods.readLast05(
                regFolder, cntrl.Name);

            int[] readValues = new int[0];
            int[] intValues = new int[0];
            if (values.Length > 0)
            {
                readValues = new int[values.Length];

                for (int i = 0; i < values.Length; i++)
                    readValues[i] = Convert.ToInt16(values[i]);

                for (int n = 0; n < readValues.Length; n++)
                {
                    intValues = (int[])Common.Methods.ResizeArray(
                        intValues, intValues.Length + 1);

                    intValues[intValues.Length - 1] = readValues[n];
                }
            }

            for (int i = 0; i < defaultValues.Length; i++)
                if (!intValues.Contains(defaultValues[i]))
                {
                    intValues = (int[])Common.Methods.ResizeArray(
                        intValues, intValues.Length + 1);
                    intValues[intValues.Length - 1] = defaultValues[i];
                }

            string[] newValues = new string[intValues.Length];
            for (int i = 0; i < intValues.Length; i++)
                newValues[i] = intValues[i].ToString();

            cntrl.Items.AddRange(newValues);
            cntrl.SelectedIndex = 0;
        }

        /// <summary>
        ///     Only called for intersection boxes.
        /// </summary>
        /// <param name="cmboxPartNumber"></param>
        public static void loadPartNumbers(
            System.Windows.Forms.ComboBox cmboxPartNumber)
        {
            // Fills the combo box from up to 50 stored part numbers. Existing items are cleared
            // only when the history is not empty; otherwise the current items stay as they are.
            string[]? values = Common.Methods.readLast50(
				OemPn.regFolder,
                "lstPartNumber");

            if (values.Length > 0)
            {
                cmboxPartNumber.Items.Clear();

                cmboxPartNumber.Items.AddRange(values);
            }

            if (cmboxPartNumber.Items.Count > 0)
                cmboxPartNumber.SelectedIndex = 0;
        }

        /// <summary>
        ///     Only called for non intersection parts.
        /// </summary>
        /// <param name="lstPartNumber"></param>
        public static void loadPartNumbers(
            System.Windows.Forms.ListBox lstPartNumber)
        {
            // The ListBox version reads the same registry value and follows the same rules, and it
            // also refreshes the list after adding the entries.
            string[]? values = Common.Methods.readLast50(
				OemPn.regFolder,
                "lstPartNumber");

            if (values.Length > 0)
            {
                lstPartNumber.Items.Clear();

                lstPartNumber.Items.AddRange(values);

                lstPartNumber.Refresh();
            }

            if (lstPartNumber.Items.Count > 0)
                lstPartNumber.SelectedIndex = 0;
        }

        public static void loadManufactures(
            ComboBox cmboxManufactures)
        {
            // Fills the box with "ALL ACTIVE MANUFACTURES" at index 0, followed by the active
            // manufacture names.
            string[]? values = psCommon.Methods.getActiveManufactureName();

            if (values.Length > 0)
            {
                cmboxManufactures.Items.Clear();

                cmboxManufactures.
                    Items.Add("ALL ACTIVE MANUFACTURES");
                cmboxManufactures.Items.AddRange(values);
            }

            // If there are no names, the configuration form opens once as a dialog and the method
            // calls itself to try again. counter stops that retry from opening a second dialog.
            if (cmboxManufactures.Items.Count == 0 && counter < 1)
            {
                oemPnForm sysConfg = new oemPnForm();
                DialogResult a = DialogResult.None;
                a = sysConfg.ShowDialog();
                counter = counter + 1;
                Methods.loadManufactures(cmboxManufactures);
            }

            if (cmboxManufactures.Items.Count > 0)
                cmboxManufactures.SelectedIndex = 0;
            // Reset on every exit, including the exit of the inner retry call, so the next outside
            // call may open the dialog again.
            counter = 0;
        }

        public static void loadWallHeights(
            string regFolder,
            System.Windows.Forms.ComboBox cmbbxHeight,
            double[] passedWallHeights)
        {
            // The list is built in priority order with duplicates left out: positive passed
            // heights first, then saved heights, then the default wall heights. For passed 96,
            // history 120, 96 and defaults 96, 132, the list is 96, 120, 132.
            double[] values = new double[0];

            if (passedWallHeights != null &&
                passedWallHeights.Count() > 0)
            {
                // Duplicates among the passed heights themselves are not filtered; only later
                // sources are checked against the list.
                for (int i = 0; i < passedWallHeights.Length; i++)
                    if (passedWallHeights[i] > 0)
                    {
                        values = (double[])Common.Methods.ResizeArray(
                            values, values.Length + 1);

                        values[values.Length - 1] = passedWallHeights[i];
                    }
            }

            double[] intValues = new double[0];
            string[]? readLastValues =
                Common.Methods.readLast05(
                    regFolder,
                    "cmbbxHeight");

            if (readLastValues.Length > 0)
            {
                intValues =
                    new double[readLastValues.Length];

                for (int i = 0; i < readLastValues.Length; i++)
                    intValues[i] =
                        Convert.ToDouble(readLastValues[i]);
            }

            if (intValues.Length > 0)
                for (int i = 0; i < intValues.Length; i++)
                    if (!values.Contains(intValues[i]))
                    {
                        values = (double[])Common.Methods.ResizeArray(
                            values, values.Length + 1);

                        values[values.Length - 1] = intValues[i];
                    }

            for (int i = 0; i < dordeLin.Wall.defaultWallHeights.Length; i++)
                if (!values.Contains(
                    dordeLin.Wall.defaultWallHeights[i]))
                {
                    values = (double[])Common.Methods.ResizeArray(
                        values, values.Length + 1);

                    values[values.Length - 1] =
                        dordeLin.Wall.defaultWallHeights[i];
                }

            string[] newValues = new string[values.Length];
            for (int i = 0; i < values.Length; i++)
                newValues[i] = utils.ToDistance(values[i]);

            cmbbxHeight.Items.AddRange(newValues);

            // The value 132 is preselected when present, otherwise the first item; in the example
            // it is index 2. The index matches the item only if the combo box was empty before
            // AddRange.
            if (values.Contains(132))
                cmbbxHeight.SelectedIndex =
                    Array.IndexOf(values,
                        132);
            else
                cmbbxHeight.SelectedIndex = 0;
        }
        /*********************************************************
        * 
        * End - Load the combo box 
        * elements from registry.
        * 
        *********************************************************/

        public static void managePs2dPs3dLayers()
        {
            // manage 2d and 3d floor ids
            string ps2dLayer = acPsC.Layers.ps2dLayerName;
            // Shows one of the 2D and 3D layers and freezes the other to match the view. Plan view
            // thaws the 2D layer and freezes the 3D layer, and any other view does the reverse.
            // Each layer is touched only if it exists.
            string ps3dLayer = acPsC.Layers.ps3dLayerName;

            bool ps2dLayerExists =
                layerTools.Methods.existLayer(ps2dLayer);
            bool ps3dLayerExists =
                layerTools.Methods.existLayer(ps3dLayer);

            if (nordeTix.Methods.isPlanView())
            {
                if (ps2dLayerExists)
                    acPsC.Layers.thawPs2dLayer();

                if (ps3dLayerExists)
                    acPsC.Layers.freezePs3dLayer();

                // The attribute display mode follows the same switch: normal in plan view and off
                // otherwise.
                SysVarsSet.setAttModeNormal();
            }
            else
            {
                if (ps2dLayerExists)
                    acPsC.Layers.freezePs2dLayer();

                if (ps3dLayerExists)
                    acPsC.Layers.thawPs3dLayer();

                SysVarsSet.setAttModeOff();
            }
        }

        /******************************************************************
         * 
         * Start - matchWallLines
         * 
         ******************************************************************/

        /// <summary>
        /// Handles the process of the user 
        /// making two wall lines into a wall
        /// as part of the catalog.
        /// </summary>
        /// <returns></returns>
        public static bool matchWallLines()
        {
            // Asks for one line and passes it to the two-argument overload with worryAboutHeight
            // set to true. It returns false if the selection does not hold exactly one object.
            SelectionSet matchWallSegmentsSS =
                selectionSetTools.Methods.ssGetSingleLine(
                    "Select a line: ");

            if (matchWallSegmentsSS != null &&
                matchWallSegmentsSS.Count == 1)
            {
                ObjectId wallSeg01Id =
                    matchWallSegmentsSS.GetObjectIds()[0];

                return matchWallLines(wallSeg01Id, true);                
            }

            return false;
        }

        /// <summary>
        /// Handles the process of the user 
        /// making two wall lines into a wall
        /// as part of the catalog.
        /// </summary>
        /// <param name="selectedWallId"></param>
        /// <param name="worryAboutHeight"></param>
        /// <returns></returns>
        public static bool matchWallLines(
            ObjectId selectedWallId,
            bool worryAboutHeight)
        {
            // Pairs the selected line with a second line the user picks, settles a shared height,
            // and writes wall xdata on each line that refers to the other. It returns true only
            // when the transaction is committed. Every other path disposes the transaction without
            // committing, which discards its changes.
            using (Transaction acTrans =
                Application.
                    DocumentManager.MdiActiveDocument.
                        TransactionManager.StartTransaction())
            {
                // The direct cast throws InvalidCastException if the id is not a Line.
                Autodesk.AutoCAD.DatabaseServices.Line wallSeg01 = (Autodesk.AutoCAD.DatabaseServices.Line)acTrans.GetObject(
                    selectedWallId,
                    OpenMode.ForRead);

                if (wallSeg01 != null)
                {
                    // The highlight shows which line is being paired while the second prompt is
                    // open. It is removed on both the success and the failure paths.
                    wallSeg01.Highlight();

                    SelectionSet matchWallSegment02SS =
                        selectionSetTools.Methods.ssGetSingleLine(
                            "Select the other line: ");

                    if (matchWallSegment02SS != null && matchWallSegment02SS.Count == 1)
                    {
                        ObjectId wallSeg02Id =
                            matchWallSegment02SS.GetObjectIds()[0];

                        // Picking the same line twice skips pairing and returns false.
                        if (wallSeg02Id != wallSeg01.ObjectId)
                        {
                            Autodesk.AutoCAD.DatabaseServices.Line wallSeg02 = (Autodesk.AutoCAD.DatabaseServices.Line)acTrans.GetObject(
                                wallSeg02Id,
                                OpenMode.ForRead);

                            // Returns the shared height, the height chosen in the dialog, or 0 if
                            // the dialog was cancelled.
                            double wallHeight = resolveWallHeightDifferences(
                                selectedWallId, wallSeg02Id);

                            double wallWidth =
                                dordeLin.Methods.getWallWidth(
                                    wallSeg01, wallSeg02);

                            double angleRad =
                                dordeLin.Methods.getAngleBetweenWallLines(
                                    wallSeg01, wallSeg02);

                            double angleDeg = Angles.Degrees_Radians_Conversion(angleRad, true);

                            // lets just do this a bit newer. no need to ask. they can always delete and redo the wall xdata.
                            if (!worryAboutHeight && wallHeight < 0)
                                wallHeight = 96;
                            else if (wallHeight < 0)
                                wallHeight = dordeLin.WallHeight.WallHeightMethod(
                                    selectedWallId, wallSeg02Id);

                            if (wallSeg01 != null &&
                                wallSeg02 != null &&
                                wallHeight > 0)
                            {
                                // Each line gets xdata holding its own handle string, the height
                                // and the other line's id, so the link can be found from either
                                // line.
                                dordeLin.Wall.applyWallXData(
                                    dordeLin.Wall.xDataWallSeg,
                                    wallSeg01.Handle.ToString(),
                                    wallHeight,
                                    wallSeg02.ObjectId);

                                dordeLin.Wall.applyWallXData(
                                    dordeLin.Wall.xDataWallSeg,
                                    wallSeg02.Handle.ToString(),
                                    wallHeight,
                                    wallSeg01.ObjectId); 

                                wallSeg01.Unhighlight();

                                acTrans.Commit();

                                return true;
                            }
                            else if (wallSeg01 != null &&
                                wallSeg02 != null &&
                                wallHeight < 0)
                                utils.pln("The lines were unsuccessful made into wall lines" +
                                    " because neither line has a wall height.  A future version" +
                                    " of this command will allow you to select a wall height.  " +
                                    " It is suggested you redraw the wall with the psDrawWall" +
                                    " command.");
                            else if (wallSeg01 != null || wallSeg02 != null)
                                utils.pln("The lines were unsuccessful made into wall lines.  " +
                                    "It is suggested you redraw the wall with the psDrawWall" +
                                    " command.");
                        }
                    }

                    wallSeg01.Unhighlight();
                }
            }

            return false;
        }
        /******************************************************************
         * 
         * End - matchWallLines
         * 
         ******************************************************************/

        /******************************************************************
        * 
        * Start - Generate Objects
        * 
        ******************************************************************/

        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void obj_SubObjectModified(
            object sender, ObjectEventArgs e)
        {
        }

        /******************************************************************
        * 
        * End - Generate Objects
        * 
        ******************************************************************/

        /******************************************************************
         * 
         * Start - Point Monitor Events
         * 
         ******************************************************************/

        /// <summary>
        ///     Catalog function that handles the 
        /// process of managing the mouse
        /// movements and highlights the wall 
        /// when the mouse is over top of it
        /// and also highlights the other
        /// wall line when it is known.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void pointMonitor_WallLine(
            object sender, PointMonitorEventArgs e)
        {
            // Runs on every cursor move. When the cursor is over a wall line whose partner can be
            // found, it draws both lines as wide, highlighted transient polylines. The polylines
            // are never added to the database.
            FullSubentityPath[] selectEntFullSubEntPath =
                                e.Context.GetPickedEntities();

            // if the mouse is hovering over an element.
            if (selectEntFullSubEntPath.Length > 0)
            {
                // Only the first picked entity is considered.
                FullSubentityPath fullSubEntPath =
                    selectEntFullSubEntPath[0];

                using (Transaction acTrans =
                    Application.
                    DocumentManager.MdiActiveDocument.
                        TransactionManager.StartTransaction())
                {
                    Entity entity = (Entity)acTrans.GetObject(
                        fullSubEntPath.GetObjectIds()[0],
                        OpenMode.ForRead);

                    // if it's a wall line.
                    if (dordeLin.Methods.isWallSegment(
                        fullSubEntPath.GetObjectIds()[0]))
                    {
                        Plane plane = new Plane(
                            new Point3d(0, 0, 0),
                                Vector3d.ZAxis);

                        // Width is 4 divided by the number of pixels per drawing unit, so the band
                        // stays about 4 pixels wide at any zoom. At 2 pixels per unit, the width
                        // is 2 units.
                        Point2d coordinates = 
                            e.Context.DrawContext.Viewport.
                                GetNumPixelsInUnitSquare(e.Context.RawPoint);

                        double width = 4 / coordinates.X;
                        double widthHighlight = (width / 40);
                        // creates a non-writable
                        // entity of the wall line
                        Autodesk.AutoCAD.DatabaseServices.Line line = (Autodesk.AutoCAD.DatabaseServices.Line)acTrans.GetObject(
                            entity.ObjectId,
                            OpenMode.ForRead);

                        ObjectId otherLineId =
                            utils.objectIDFromHandle(
                                Application.
                                    DocumentManager.MdiActiveDocument.
                                        Database,
                                dordeLin.Methods.getOtherWallLineHandle(
                                    line.ObjectId));

                        if (!otherLineId.IsNull)
                        {
                            // creates a non-writable
                            // entity of the other wall line
                            Autodesk.AutoCAD.DatabaseServices.Line line02 = 
                                (Autodesk.AutoCAD.DatabaseServices.Line)
                                    acTrans.GetObject(
                                        otherLineId,
                                        OpenMode.ForRead);

                            if (line != null &&
                                line02 != null)
                            {
                                // Convert2d projects the ends onto the XY plane, so any Z height
                                // on the wall line is not shown in the band.
                                Polyline polyLine01 =
                                    new Polyline(2);
                                polyLine01.AddVertexAt(0,
                                    line.StartPoint.Convert2d(
                                        plane), 0, width, width);
                                polyLine01.AddVertexAt(1,
                                    line.EndPoint.Convert2d(
                                        plane), 0, width, width);

                                polyLine01.Highlight();

                                // Drawing goes into the monitor's transient geometry. The polyline
                                // is disposed right afterwards because it is not kept anywhere.
                                e.Context.DrawContext.Geometry.Draw(
                                    polyLine01);
                                polyLine01.Dispose();

                                Polyline polyLine02 =
                                    new Polyline(2);
                                polyLine02.AddVertexAt(0,
                                    line02.StartPoint.Convert2d(
                                        plane), 0, width, width);
                                polyLine02.AddVertexAt(1,
                                    line02.EndPoint.Convert2d(
                                        plane), 0, width, width);
                                polyLine02.Highlight();
                                e.Context.DrawContext.Geometry.Draw(
                                    polyLine02);
                                polyLine02.Dispose();
                            }
                        }
                    }

                    // A transaction is opened and committed on every cursor move. It only reads
                    // objects, so the commit writes nothing.
                    acTrans.Commit();
                }
            }
        }

        /******************************************************************
         * 
         * End - Point Monitor Events
         * 
         ******************************************************************/

        /******************************************************************
         *
         * Start - Remove the system variable changed event
         * from the catalog.
         *
         ******************************************************************/

        /// <summary>
        ///     Removes the system variable changed
        /// event from the catalog.
        /// </summary>
        public static void removeSysVarAppEvent()
        {
            // A new delegate removes the earlier subscription because delegates to the same static
            // method compare equal.
            Application.SystemVariableChanged -=
                new SystemVariableChangedEventHandler(appSysVarChanged);
        }

        /******************************************************************
         *
         * End - System Variable Changed Event Management
         *
         ******************************************************************/

        /******************************************************************
         *
         * Start - resolveWallHeightDifferences
         * 
         ******************************************************************/

        public static double resolveWallHeightDifferences(
            ObjectId selectedWallId,
            ObjectId otherWallId)
        {
            // Returns the shared height when both lines report the same value, even if that value
            // is not positive. Otherwise it asks the user to choose and returns the chosen height,
            // or 0 if the dialog is cancelled or returns a height that is not positive.
            double returnValue = 0;

            double a =
                dordeLin.Methods.getWallHeight(selectedWallId);

            double b =
                dordeLin.Methods.getWallHeight(otherWallId);

            if (a != b)
            {
                double[] values = new double[0];

                // Only positive heights are offered in the form. Heights 96 and 108 give both
                // choices, while -1 and 96 give only 96.
                if (a > 0)
                {
                    values = (double[])Common.Methods.ResizeArray(
                        values, values.Length + 1);

                    values[values.Length - 1] = a;
                }

                if (b > 0)
                {
                    values = (double[])Common.Methods.ResizeArray(
                        values, values.Length + 1);

                    values[values.Length - 1] = b;
                }

                dordeLin.WallHeightForm wallHeightForm =
                    new dordeLin.WallHeightForm(values);

                // The alert shows both raw heights before the selection form opens, so the user
                // sees why a choice is needed.
                Application.ShowAlertDialog(
                    string.Format(
                        "{0}{1}{2}{3}{4}{5}",
                        "The wall height of the two wall lines selected to match." + utils.newLine + "\t",
                        "First selected wall height: ", a, utils.newLine + "\t" +
                        "Second selected wall height: ", b,
                        utils.newLine + "Please select a wall height on the following dialog."
                    ));

                wallHeightForm.StartPosition =
                    FormStartPosition.CenterParent;

                // ShowModalDialog makes the form modal to the main CAD window; the form is read
                // and then disposed after it closes.
                Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(
                    Application.MainWindow.Handle,
                    wallHeightForm, false);

                if (wallHeightForm.DialogResult == System.Windows.Forms.DialogResult.OK &&
                    wallHeightForm.wallHeight > 0)
                    returnValue = wallHeightForm.wallHeight;

                wallHeightForm.Dispose();
            }
            else
                returnValue = a;

            return returnValue;
        }
        /******************************************************************
         *
         * End - resolveWallHeightDifferences
         * 
         ******************************************************************/


        private static void searchingPartnumber(string partNumber, Editor acActiveDocEd, string[] crossRefValues, System.Windows.Forms.ComboBox cmboxPartNumber)
        {
            // Copies the cross-reference values into insertPn and saves up to ten recent part
            // numbers under the cmboxPartNumber value. If the typed number differs from the found
            // one, the typed number goes first, followed by the existing combo items.
            if (dev)
                acActiveDocEd.WriteMessage(
                    "\n" + "\n" +
                    "The string arrry variable " +
                    "\"" + "crossRefValues" + "\"" +
                    " has been validated.");

            // fPartNum comes from slot 1 and fCatalogCode from slot 4 of the array that
            // XMLFileToCrossRef builds.
            insertPn.crossRefValues = crossRefValues;
            insertPn.fPartNum = crossRefValues[1].ToString();
            insertPn.fCatalogCode = crossRefValues[4].ToString();

            if (dev)
                acActiveDocEd.WriteMessage(
                    "\n" + "\n" +
                    "The fPartNum and fCatalogCode string " +
                    "variables have been set in prideRa.inserPn.");

            if (dev)
                acActiveDocEd.WriteMessage(
                    "\n" + "\n" + "\t" +
                    "***" + "\t" +
                    "Started collecting part numbers entered." +
                    "\t" + "***");

            if (dev)
                acActiveDocEd.WriteMessage(
                    "\n" + "\n" + "\t" + "\t" +
                    "**" + "\t" +
                    "Start collecting the wildcard part number" +
                    " entered, if necessary." + "\t" + "**");

            int n = 0;
            string[] partNumberList = new string[10];
            partNumberList[0] = crossRefValues[1].ToString();

            if (partNumber.Contains("*") &&
                Common.valid.str(
                crossRefValues[1].ToString()))
            {
                partNumberList[1] = partNumber;
                n = 2;
            }
            else
                n = 1;

            if (dev)
                acActiveDocEd.WriteMessage(
                    "\n" + "\n" + "\t" + "\t" +
                    "**" + "\t" +
                    "End collecting the wildcard part" +
                    " number entered, if necessary." +
                    "\t" + "**");

            if (dev)
                acActiveDocEd.WriteMessage(
                    "\n" + "\n" + "\t" + "\t" +
                    "**" + "\t" +
                    "Start collecting all other part number" +
                    " entered." + "\t" + "**");

            // One extra slot is made for the typed number only when there are fewer than ten items
            // and it differs from the found number.
            int s = cmboxPartNumber.Items.Count;
            if (s < 10 && partNumber != insertPn.fPartNum)
                s = s + 1;

            string[] lstPartNumber = new string[s];
            n = 0;
            // For found number A-1, typed A*, and items B and C, the array has 3 slots and becomes
            // A*, B, C. Items already in the array are skipped, and their slots stay null.
            if (insertPn.fPartNum != partNumber)
            {
                lstPartNumber[n] = partNumber;
                n = n + 1;
            }

            foreach (string pnItem in cmboxPartNumber.Items)
            {
                if (!lstPartNumber.Contains(pnItem))
                {
                    lstPartNumber[n] = pnItem;
                    n = n + 1;
                }

                // Collecting stops at ten entries, the size that saveLast10 stores.
                if (n == 10)
                    break;
            }

            if (dev)
                acActiveDocEd.WriteMessage(
                    "\n" + "\n" + "\t" + "\t" +
                    "**" + "\t" +
                    "Ended collecting all other part" +
                    " number entered." +
                    "\t" + "**");

            if (dev)
                acActiveDocEd.WriteMessage(
                    "\n" + "\n" + "\t" +
                    "***" + "\t" +
                    "Ended collecting part numbers entered." +
                    "\t" + "***");

            if (dev)
                acActiveDocEd.WriteMessage(
                    "\n" + "\n" + "\t" +
                    "***" + "\t" +
                    "Started saving part numbers entered." +
                    "\t" + "***");

            // fPartNum is passed as the current value, with the collected list as history.
            Common.Methods.saveLast10(
			    OemPn.regFolder,
                "cmboxPartNumber",
                insertPn.fPartNum,
                lstPartNumber);

            if (dev)
                acActiveDocEd.WriteMessage(
                    "\n" + "\n" + "\t" +
                    "***" + "\t" +
                    "Ended saving part numbers entered." +
                    "\t" + "***");
        }

		/// <summary>
		/// Follows the same steps as the ComboBox overload, taking the existing entries from a list
		/// box. It saves them under the same cmboxPartNumber registry value.
		/// </summary>
		private static void searchingPartnumber(string partNumber, Editor acActiveDocEd, string[] crossRefValues, System.Windows.Forms.ListBox lstPartNumber)
		{
			if (dev)
				acActiveDocEd.WriteMessage(
					"\n" + "\n" +
					"The string arrry variable " +
					"\"" + "crossRefValues" + "\"" +
					" has been validated.");

			insertPn.crossRefValues = crossRefValues;
			insertPn.fPartNum = crossRefValues[1].ToString();
			insertPn.fCatalogCode = crossRefValues[4].ToString();

			if (dev)
				acActiveDocEd.WriteMessage(
					"\n" + "\n" +
					"The fPartNum and fCatalogCode string " +
					"variables have been set in prideRa.inserPn.");

			if (dev)
				acActiveDocEd.WriteMessage(
					"\n" + "\n" + "\t" +
					"***" + "\t" +
					"Started collecting part numbers entered." +
					"\t" + "***");

			if (dev)
				acActiveDocEd.WriteMessage(
					"\n" + "\n" + "\t" + "\t" +
					"**" + "\t" +
					"Start collecting the wildcard part number" +
					" entered, if necessary." + "\t" + "**");

			int n = 0;
			string[] partNumberList = new string[10];
			partNumberList[0] = crossRefValues[1].ToString();

			if (partNumber.Contains("*") &&
				Common.valid.str(
				crossRefValues[1].ToString()))
			{
				partNumberList[1] = partNumber;
				n = 2;
			}
			else
				n = 1;

			if (dev)
				acActiveDocEd.WriteMessage(
					"\n" + "\n" + "\t" + "\t" +
					"**" + "\t" +
					"End collecting the wildcard part" +
					" number entered, if necessary." +
					"\t" + "**");

			if (dev)
				acActiveDocEd.WriteMessage(
					"\n" + "\n" + "\t" + "\t" +
					"**" + "\t" +
					"Start collecting all other part number" +
					" entered." + "\t" + "**");

			// The slot count is built by the same rule: the item count, plus one when under ten
			// and the typed number differs from the found one.
			int s = lstPartNumber.Items.Count;
			if (s < 10 && partNumber != insertPn.fPartNum)
				s = s + 1;

			string[] partNum = new string[s];
			n = 0;
			if (insertPn.fPartNum != partNumber)
			{
				partNum[n] = partNumber;
				n = n + 1;
			}

			foreach (string pnItem in lstPartNumber.Items)
			{
				if (!partNum.Contains(pnItem))
				{
					partNum[n] = pnItem;
					n = n + 1;
				}

				if (n == 10)
					break;
			}

			if (dev)
				acActiveDocEd.WriteMessage(
					"\n" + "\n" + "\t" + "\t" +
					"**" + "\t" +
					"Ended collecting all other part" +
					" number entered." +
					"\t" + "**");

			if (dev)
				acActiveDocEd.WriteMessage(
					"\n" + "\n" + "\t" +
					"***" + "\t" +
					"Ended collecting part numbers entered." +
					"\t" + "***");

			if (dev)
				acActiveDocEd.WriteMessage(
					"\n" + "\n" + "\t" +
					"***" + "\t" +
					"Started saving part numbers entered." +
					"\t" + "***");

			Common.Methods.saveLast10(
				OemPn.regFolder,
				"cmboxPartNumber",
				insertPn.fPartNum,
				partNum);

			if (dev)
				acActiveDocEd.WriteMessage(
					"\n" + "\n" + "\t" +
					"***" + "\t" +
					"Ended saving part numbers entered." +
					"\t" + "***");
		}

		/// <summary>
		///     Only called for intersection boxes.
		/// </summary>
		/// <param name="cmboxPartNumber"></param>
		public static string[] runPartNumber(
            System.Windows.Forms.ComboBox cmboxPartNumber)
        {
            // Checks the part number typed in the combo box against the cross-reference array
            // built from the static XML fields. It returns that array after searchingPartnumber
            // records the entry, returns null after any failure message or declined wildcard
            // search, and returns an empty array when the text is blank.
            string[]? crossRefValues = new string[0];

            Document acDoc =
                Autodesk.AutoCAD.ApplicationServices.
                    Core.Application.DocumentManager.MdiActiveDocument;
            Editor acActiveDocEd = acDoc.Editor;

                string partNumber = cmboxPartNumber.Text.Trim();
                if (Common.valid.str(partNumber))
                {
                    string[]? activeMfrCode = psCommon.Methods.getActiveManufactureCode();
                    int activeManufactureIndex = oemPnForm.indexActiveManuf;
                    int activemCodeCount = activeMfrCode.Count();
                    bool is64Bit = Windows.Is64BitOperatingSystem;
                    string activeCode = "";
                    // The array comes from the fields ReadXmlFile loaded, not from the combo text
                    // or the active manufacture, so ReadXmlFile must run first.
                    crossRefValues = XMLFileToCrossRef(crossRefValues);

                    // search at all active manufactures
                    if (activeManufactureIndex == -1)
                    {
                        bool partFound = false;
                        activeManufactureIndex = 0;

                        do
                        {
                            // activeCode is set from the list on each pass. The three-field test
                            // on crossRefValues decides whether searchingPartnumber runs and the
                            // loop stops.
                            activeCode = activeMfrCode[activeManufactureIndex];
                            if (Common.valid.str(crossRefValues[0]) &&
                            Common.valid.str(crossRefValues[1]) &&
                            Common.valid.str(crossRefValues[4]))  // EC, PN, and CC must be on a legit item. was crossRefValues[5] but too filtered
                            {
                                searchingPartnumber(partNumber,
                                acActiveDocEd,
                                crossRefValues,
                                cmboxPartNumber);

                                partFound = true;
                            }

                            activeManufactureIndex = activeManufactureIndex + 1;
                        } while ((activemCodeCount > activeManufactureIndex) && (partFound == false));

                        // The index is recorded after the increment, so a part found on the first
                        // pass stores 1.
                        _currentActiveManufactureIndex = activeManufactureIndex;
                        _currentActiveManufacture = crossRefValues[0]; // saving the CrossRef enterprise code

                        if (partFound == false)
                        {
                            System.Windows.Forms.DialogResult resultValue =
                                System.Windows.Forms.MessageBox.Show(
                                    "Part Number " + partNumber + " was not found in " +
                                    "all active manufactures. " +
                                    "Would you like to perform a wild card search " +
                                    "on this part number?",
                                    "CI Library",
                                    System.Windows.Forms.MessageBoxButtons.YesNo,
                                    System.Windows.Forms.MessageBoxIcon.Error);

                            if (resultValue == System.Windows.Forms.DialogResult.Yes)
                            {
                                partFound = false;
                                activeManufactureIndex = 0;
                                // The wildcard retry appends an asterisk to the typed number, then
                                // runs the same three-field test. Only the history entry shows the
                                // asterisk.
                                partNumber = partNumber + "*";
                                do
                                {
                                    // try at all active manufactures
                                    activeCode = activeMfrCode[activeManufactureIndex];

                                    if (Common.valid.str(crossRefValues[0]) &&
                                        Common.valid.str(crossRefValues[1]) &&
                                        Common.valid.str(crossRefValues[4]))  // EC, PN, and CC must be on a legit item. was crossRefValues[5] but too filtered
                                    {
                                        searchingPartnumber(partNumber,
                                            acActiveDocEd,
                                            crossRefValues,
                                            cmboxPartNumber);
                                        partFound = true;
                                    }

                                    activeManufactureIndex = activeManufactureIndex + 1;
                                } while ((activemCodeCount > activeManufactureIndex) && (partFound == false));

                                _currentActiveManufactureIndex = activeManufactureIndex;

                                if (partFound == false)
                                {
                                    System.Windows.Forms.MessageBox.Show(
                                        "Performing a wild card search on the Part Number " +
                                        partNumber + " was not found in " +
                                        "all active manufactures ",
                                        "CI Library",
                                        System.Windows.Forms.MessageBoxButtons.OK,
                                        System.Windows.Forms.MessageBoxIcon.Information);

                                    return null;
                                }
                            }
                            else {  return null; }
                        }
                    }
                    else
                    {  // if there is an ideal selected.
                        // A specific manufacture is selected: its code is used in the diagnostics
                        // and messages.
                        activeCode = activeMfrCode[activeManufactureIndex];

                        if (dev)
                        {
                            acActiveDocEd.WriteMessage(
                                utils.newLine +
                                "ActiveEnterpriseCode string variable " +
                                "(from psCommon.Methods.getPsActiveEnterpriseCode()) " +
                                "value:" + utils.newLine +
                                "\t");

                            if (activeCode != null)
                                acActiveDocEd.WriteMessage(
                                    activeCode);
                            else
                                acActiveDocEd.WriteMessage(
                                    "NULL");

                            acActiveDocEd.WriteMessage(
                                utils.newLine +
                                "partNumber string variable " +
                                "(from form) value:" + utils.newLine +
                                "\t");

                            if (partNumber != null)
                                acActiveDocEd.WriteMessage(
                                    partNumber);
                            else
                                acActiveDocEd.WriteMessage(
                                    "NULL");
                        }

                        is64Bit = Windows.Is64BitOperatingSystem;

                        if (dev)
                        {
                            if (activeCode != null)
                            {
                                acActiveDocEd.WriteMessage(
                                    utils.newLine +
                                    "Total number of strings in " +
                                    "\"" + "crossRefValues" + "\"" +
                                    " string array variable:" + utils.newLine +
                                    "\t" + crossRefValues.Length);

                                acActiveDocEd.WriteMessage(
                                    utils.newLine +
                                    "Individual string value in " +
                                    "\"" + "crossRefValues" + "\"" +
                                    " string array variable " +
                                    "(from psCommon.LookupCrossRef.CrossRef()) value:");

                                for (int i = 0; i < crossRefValues.Length; i++)
                                    acActiveDocEd.WriteMessage(
                                        utils.newLine +
                                        "\t" +
                                        i + ":" + "\t" +
                                        crossRefValues[i]);
                                }
                            else
                                acActiveDocEd.WriteMessage(
                                    "NULL");

                            acActiveDocEd.WriteMessage(
                                utils.newLine +
                                "partNumber string variable " +
                                "(from form) value:" + utils.newLine +
                                "\t");

                            if (partNumber != null)
                                acActiveDocEd.WriteMessage(
                                    partNumber);
                            else
                                acActiveDocEd.WriteMessage(
                                    "NULL");
                        }

                        // A part number in slot 1 that already contains an asterisk is reported as
                        // a lookup problem and returns null.
                        if (crossRefValues != null &&
                            !crossRefValues[1].ToString().Contains("*"))
                        {
                            if (Common.valid.str(crossRefValues[0]) &&
                            Common.valid.str(crossRefValues[1]) &&
                            Common.valid.str(crossRefValues[4]))  // EC, PN, and CC must be on a legit item. was crossRefValues[5] but too filtered
                                searchingPartnumber(partNumber,
                                acActiveDocEd,
                                crossRefValues,
                                cmboxPartNumber);
                            else
                            {
                                // The names list is read again only to put a readable manufacture
                                // name in the message; activeCode still holds the code.
                                activeMfrCode = psCommon.Methods.getActiveManufactureName();
                                activeManufactureIndex = oemPnForm.indexActiveManuf;
                                string currentActiveManuf =
                                    activeMfrCode[activeManufactureIndex];

                                System.Windows.Forms.DialogResult resultValue =
                                    System.Windows.Forms.MessageBox.Show(
                                        "Part Number " + partNumber + " was not found in " +
                                        currentActiveManuf + " (" + activeCode + ") Enterprise Catalogs. Would you like to " +
                                        "perform a wild card search " +
                                        "on this part number?",
                                        "CI Library",
                                        System.Windows.Forms.MessageBoxButtons.YesNo,
                                        System.Windows.Forms.MessageBoxIcon.Error);

                                if (resultValue == System.Windows.Forms.DialogResult.Yes)
                                {
                                    partNumber = partNumber + "*";

                                    if (crossRefValues != null &&
                                        !crossRefValues[1].ToString().Contains("*"))
                                    {
                                        if (Common.valid.str(crossRefValues[0]) &&
                                            Common.valid.str(crossRefValues[1]) &&
                                        Common.valid.str(crossRefValues[4]))  // EC, PN, and CC must be on a legit item. was crossRefValues[5] but too filtered
                                        {
                                            searchingPartnumber(partNumber,
                                                acActiveDocEd,
                                                crossRefValues,
                                                cmboxPartNumber);
                                        }
                                        else
                                        {
                                            System.Windows.Forms.MessageBox.Show(
                                                "Part Number " +
                                                partNumber + " was not found in " +
                                                currentActiveManuf + " (" + activeCode + ") Enterprise Catalogs.",
                                                "CI Library",
                                                System.Windows.Forms.MessageBoxButtons.OK,
                                                System.Windows.Forms.MessageBoxIcon.Information);

                                            return null;
                                        }
                                    }
                                    else
                                    {
                                        System.Windows.Forms.MessageBox.Show(
                                            "Performing a wild card search on the Part Number " +
                                            partNumber + " was not found in " +
                                            currentActiveManuf + " (" + activeCode + ") Enterprise Catalogs.",
                                            "CI Library",
                                            System.Windows.Forms.MessageBoxButtons.OK,
                                            System.Windows.Forms.MessageBoxIcon.Information);

                                        return null;
                                    }
                                }
                                else
                                {
                                    return null;
                                }
                            }
                        }
                        else
                        {
                            System.Windows.Forms.MessageBox.Show(
                                "There was an issue with the call to CrossRef with the Enterprise Code " +
                                "of " + activeCode + " the part number " + 
                                partNumber + " and no catalog code",
                                "CI Library",
                                System.Windows.Forms.MessageBoxButtons.OK,
                                System.Windows.Forms.MessageBoxIcon.Error);

                            return null;
                        }
                    }
                }

            return crossRefValues;
        }

        /// <summary>
        ///     Only called for non intersection parts.
        /// </summary>
        /// <param name="lstPartNumber"></param>
		public static string[] runPartNumber(
            System.Windows.Forms.ListBox lstPartNumber)
        {
            // The ListBox overload takes the part number from the static PartNumber field, not
            // from the list box. When the check fails it shows no message and returns the array as
            // it is.
            string[]? crossRefValues = new string[0];

            Document acDoc =
                Autodesk.AutoCAD.ApplicationServices.
                    Core.Application.DocumentManager.MdiActiveDocument;
            Editor acActiveDocEd = acDoc.Editor;

            string partNumber = PartNumber.ToString();
			Debug.WriteLine("partNumber: " + PartNumber);
			if (Common.valid.str(partNumber))
            {
                string[]? activeMfrCode = psCommon.Methods.getActiveManufactureCode();
                int activeManufactureIndex = oemPnForm.indexActiveManuf;
                int activemCodeCount = activeMfrCode.Count();
                string activeCode = "";

                // An index below 0 leaves activeCode empty instead of indexing the code list.
                if (activeManufactureIndex >= 0)
                    activeCode = activeMfrCode[activeManufactureIndex];

                Debug.WriteLine("EnterpriseCode: " + EnterpriseCode);
				Debug.WriteLine("CatalogCode: " + CatalogCode);
				Debug.WriteLine("PartNumber: " + PartNumber);
				Debug.WriteLine("PartDescription: " + PartDescription);
				Debug.WriteLine("Symbol2D: " + Symbol2D);
				Debug.WriteLine("Symbol3D: " + Symbol3D);
				Debug.WriteLine("Quantity: " + Quantity);
				crossRefValues = XMLFileToCrossRef(crossRefValues);

                if (crossRefValues != null &&
                            !crossRefValues[1].ToString().Contains("*"))
                {
                    if (Common.valid.str(crossRefValues[0]) &&
                    Common.valid.str(crossRefValues[1]) &&
                    Common.valid.str(crossRefValues[4]))  // EC, PN, and CC must be on a legit item. was crossRefValues[5] but too filtered
                        searchingPartnumber(partNumber,
                        acActiveDocEd,
                        crossRefValues,
                        lstPartNumber);
                }
            }

            return crossRefValues;
        }

        public static string[]? XMLFileToCrossRef(string[] values)
        {
            // Ignores the array passed in and returns a new 18-slot array. The filled slots are 0
            // enterprise code, 1 part number, 2 and 3 the 2D and 3D symbols, 4 catalog code, 5
            // options and 12 quantity; every other slot is null. Callers check slots 0, 1 and 4.
            values = new string[18];
			values[0] = EnterpriseCode.ToString();
			values[1] = PartNumber.ToString();
			values[2] = Symbol2D.ToString();
			values[3] = Symbol3D.ToString();
			values[4] = CatalogCode.ToString();
			values[5] = Options.ToString();
            values[12] = Quantity.ToString();
			return values;
		}

        /*****************************************
        * 
        * Start - Catalog Information Excluisve
        *         Methods.
        * 
        *****************************************/
        public static void MfcInformationDataChanged(
        object sender, EventArgs args)
            {
            // The direct cast throws InvalidCastException for any other EventArgs type. A null
            // args gives null, which skips the block.
            MfcInformationDataChangedEventArgs eHandler =
                (MfcInformationDataChangedEventArgs)args;

            if (eHandler != null)
            {
                ManufactureInformation mfgInformation =
                    eHandler.mfgInformation;

                System.Windows.Forms.MessageBox.Show(
                    "Processing the information. Generated XML is now available. Also by event. ");

                string mfgId = mfgInformation.Code;
                string catalog = mfgInformation.CatalogInfo.Code;
                string partNumber =
                    mfgInformation.PartInformation.Name;
                string partDescription =
                    mfgInformation.PartInformation.Description;
                List<PartOptions> options =
                    mfgInformation.PartInformation.PartOptions;

                System.Windows.Forms.MessageBox.Show("Data from this call is returned via an event trigger. See MfcInformationDataChanged in the sample code.");

                // This is the same exported file that ReadXmlFile loads. Here its values and text
                // go into local variables, and no static field changes.
                var generatedXMLPath = System.Environment.GetFolderPath(
                    System.Environment.SpecialFolder.ApplicationData
                ) + "\\LanleVel\\CatalogReader\\ManufacturerExport_AutoCAD.xml"; ;

                // File.ReadAllText throws FileNotFoundException if the export has not been
                // written.
                string xml = File.ReadAllText(generatedXMLPath);
            }
        }

        public static void ReadXmlFile() {
            // Options is reset first so that repeated loads do not keep appending option codes.
            Options = @"\,\";
            XmlDocument doc = new XmlDocument();
            folderPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            folderPath += "\\LanleVel\\CatalogReader\\ManufacturerExport_AutoCAD.xml";
            string xmlFile = folderPath;
            if (File.Exists(xmlFile))
            {
                doc.Load(xmlFile);
                // SelectSingleNode returns null for a missing element, so a missing node ends the
                // load with a NullReferenceException before the downloads start.
                EnterpriseCode = doc.SelectSingleNode("Manufacturer/Code").InnerText;
                CatalogCode = doc.SelectSingleNode("Manufacturer/Catalog/Code").InnerText;
                PartNumber = doc.SelectSingleNode("Manufacturer/Catalog/Part/Name").InnerText;
                PartDescription = doc.SelectSingleNode("Manufacturer/Catalog/Part/Description").InnerText;
                ManufactureID = doc.SelectSingleNode("Manufacturer/Id").InnerText;
                Symbol2D = doc.SelectSingleNode("Manufacturer/Catalog/Part/Drawing2D").InnerText;
                Symbol3D = doc.SelectSingleNode("Manufacturer/Catalog/Part/Drawing3D").InnerText;
                Quantity = doc.SelectSingleNode("Manufacturer/Catalog/Part/Quantity").InnerText;
                // An empty or zero quantity becomes 1. Text that is not a number throws
                // FormatException from Convert.ToInt32.
                if (string.IsNullOrEmpty(Quantity) || Convert.ToInt32(Quantity) == 0)
                {
                    Quantity = "1";
                }
                XmlNodeList nodes = doc.SelectNodes("Manufacturer/Catalog/Part/Option/Code");
                foreach (XmlNode node in nodes)
                {
                    // LastChild of each Code element is normally its text node, whose InnerText is
                    // the code.
                    Options += node.LastChild.InnerText + @"\";
                }
                // The downloads run on a fresh instance, so its temp toggle starts at false.
                Methods methods = new Methods();
                methods.BlockDownload();
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("XML File not finded", "Warning");
            }
        }
        public void BlockDownload() {
            // Requests the 2D symbol first and the 3D symbol second. The last argument differs
            // between the two calls.
            BlockDownloader downloader = new BlockDownloader();
            downloader.GetBlock(ManufactureID, Symbol2D, false, false);
            downloader.GetBlock(ManufactureID, Symbol3D, false, true);
        }
        public void OpenBlockFinished(String dxf_file)
        {
            // OpenBlockFinished treats the first finished file on an instance as the 2D one and
            // the next as the 3D one, then flips back. This holds only if the files finish in that
            // order on the same instance.
            if (!temp)
            {
                dxf2dFileInfo = new FileInfo(dxf_file);
                Dxf2DFilePath = dxf_file;
                temp = true;
            } else
            {
                dxf3dFileInfo = new FileInfo(dxf_file);
                Dxf3DFilePath = dxf_file;
                temp = false;
            }
        }
        /*****************************************
        * 
        * End - Catalog Information Excluisve
        *       Methods.
        * 
        *****************************************/

        /******************************************
         *
         * Start - Draw Jamb methods.
         *
         ******************************************/
        /// <summary>
        ///     Sets the value to save based on
        /// the control value.
        /// </summary>
        /// <param name="chkbxDrawJambs"></param>
        /// <param name="valueToSave"></param>
        /// <param name="regFolder"></param>
        /// <returns></returns>
        public static bool saveDrawJambs(System.Windows.Forms.CheckBox chkbxDrawJambs,
                bool valueToSave,
                string regFolder)
        {
            // The incoming valueToSave is replaced by the check box state, and that state is what
            // gets returned.
            if (chkbxDrawJambs.Checked)
                valueToSave = true;
            else
                valueToSave = false;

            // The key is opened writable and created if it is missing, so the first save works on
            // a new profile.
            RegistryKey?
                regKey = Microsoft.Win32.Registry.
                    CurrentUser.OpenSubKey(
                        regFolder, true);
            if (regKey == null)
                regKey = 
                    Microsoft.Win32.Registry.
                        CurrentUser.CreateSubKey(regFolder);

            if (regKey != null)
            {
                // Any subkey named after the check box is removed first, and then the state is
                // written as the string 1 or 0 under that same name.
                Common.Methods.deleteRegistrySubKeys(
                    regKey,
                    chkbxDrawJambs.Name);
                if (valueToSave)
                    regKey.SetValue(
                        chkbxDrawJambs.Name, 1.ToString());
                else
                    regKey.SetValue(
                        chkbxDrawJambs.Name, 0.ToString());

                regKey.Close();
            }

            return valueToSave;
        }
        /******************************************
         *
         * End - Draw Jamb methods.
         *
         ******************************************/

        /******************************************
     *
     * Start - Save those combo box controls and
     * return the saved value.
     *
     ******************************************/
        /// <summary>
        /// Saves the last five double control value.
        /// </summary>
        /// <param name="cntrl"></param>
        /// <param name="defaultValues"></param>
        /// <param name="regFolder"></param>
        /// <returns></returns>
        public static double saveLastFive(
            System.Windows.Forms.ComboBox cntrl,
            double[] defaultValues,
            string regFolder)
        {
            // Saves the current text as the first history entry, followed by combo items that are
            // neither defaults nor already listed. Defaults are left out because the load methods
            // add them back. For text 48, items 48, 36, 24 and defaults 36, 24, only 48 is saved.
            // The method returns the parsed text, or 0 if it is not above 0.
            double value;
            string valueStr;
            double[] values = new double[0];

            valueStr = cntrl.Text;

            // The finally block is empty and there is no catch, so a parse exception from
            // DistanceStringTo reaches the caller.
            try
            {
                value =
                    utils.DistanceStringTo(valueStr);
            }
            finally
            {
            }

            double returnValue = 0;
            if (value > 0)
            {
                returnValue = value;

                values = (double[])Common.Methods.ResizeArray(
                    values, values.Length + 1);

                values[values.Length - 1] = value;
            }

            for (int i = 0; i < cntrl.Items.Count; i++)
            {
                valueStr = cntrl.Items[i].ToString();
                value =
                    utils.DistanceStringTo(valueStr);

                if (!defaultValues.Contains(value) &&
                    !values.Contains(value))
                {
                    values = (double[])Common.Methods.ResizeArray(
                        values, values.Length + 1);

                    values[values.Length - 1] = value;
                }
            }

            string[] newValues = 
                new string[values.Length];

            for (int i = 0; i < values.Length; i++)
                newValues[i] = values[i].ToString();

            if (newValues != null &&
                newValues.Count() > 0)
                Common.Methods.saveLast05(
                    regFolder,
                    cntrl.Name,
                    newValues[0], // get our own handling of this.
                    newValues);

            return returnValue;
        }

        public static double saveLastFiveWithWallWidth(
            System.Windows.Forms.ComboBox cntrl,
            double[] defaultValues,
            string regFolder)
        {
            // Works like saveLastFive for doubles, but stores the wall-width label as 2147483647
            // so that loadLastFiveWithWallWidth shows it as the label again. Items equal to the
            // label are skipped.
            double value;
            string valueStr;
            double[] values = new double[0];

            valueStr = cntrl.Text;

            if (valueStr != Methods.wallWidth)
            {
                try
                {
                    value =
                        utils.DistanceStringTo(valueStr);
                }
                finally
                {
                }
            }
            else
                value = 2147483647;

            double returnValue = 0;
            if (value > 0)
            {
                returnValue = value;

                values = (double[])Common.Methods.ResizeArray(
                    values, values.Length + 1);

                values[values.Length - 1] = value;
            }

            for (int i = 0; i < cntrl.Items.Count; i++)
            {
                valueStr = cntrl.Items[i].ToString();

                if (valueStr != Methods.wallWidth)
                {
                    value =
                        utils.DistanceStringTo(valueStr);

                    if (!defaultValues.Contains(value) &&
                        !values.Contains(value))
                    {
                        values = (double[])Common.Methods.ResizeArray(
                            values, values.Length + 1);

                        values[values.Length - 1] = value;
                    }
                }
                else
                    value = 2147483647;
            }

            string[] newValues =
                new string[values.Length];

            for (int i = 0; i < values.Length; i++)
                newValues[i] = values[i].ToString();

            if (newValues != null &&
                newValues.Count() > 0)
                Common.Methods.saveLast05(
                    regFolder,
                    cntrl.Name,
                    newValues[0], // get our own handling of this.
                    newValues);

            return returnValue;
        }

        /// <summary>
        /// Saves the last five integer control value.
        /// </summary>
        /// <param name="cntrl"></param>
        /// <param name="defaultValues"></param>
        /// <param name="regFolder"></param>
        /// <returns></returns>
        public static int saveLastFive(
            System.Windows.Forms.ComboBox cntrl,
            int[] defaultValues,
            string regFolder)
        {
            // The integer overload parses through isValidInteger, so the Int16 limits apply.
            // Unlike the double overload, items are checked only against the defaults.
            int value;
            string valueStr;
            int[] values = new int[0];

            valueStr = cntrl.Text;
            value = isValidInteger(valueStr);

            int returnValue = 0;
            if (value > 0)
            {
                returnValue = value;

                values = (int[])Common.Methods.ResizeArray(
                    values, values.Length + 1);

                values[values.Length - 1] = value;
            }

            for (int i = 0; i < cntrl.Items.Count; i++)
            {
                valueStr = cntrl.Items[i].ToString();
                value =
                    Convert.ToInt16(valueStr);

                if (!defaultValues.Contains(value))
                {
                    values = (int[])Common.Methods.ResizeArray(
                        values, values.Length + 1);

                    values[values.Length - 1] = value;
                }
            }

            string[] newValues =
                new string[values.Length];

            for (int i = 0; i < values.Length; i++)
                newValues[i] = values[i].ToString();

            if (newValues != null &&
                newValues.Count() > 0)
                Common.Methods.saveLast05(
                    regFolder,
                    cntrl.Name,
                    newValues[0], // get our own handling of this.
                    newValues);

            return returnValue;
        }

        public static double saveWallHeights(
            string regFolder,
            System.Windows.Forms.ComboBox cmbbxHeight)
        {
            // Saves the typed height and every positive combo item under the cmbbxHeight value in
            // dordeLin.Wall.regFolder rather than the regFolder argument. It returns the parsed
            // text even when that is not positive.
            double value = 0;
            double borderValue = 0;
            string valueStr;
            double[] values = new double[0];

            valueStr = cmbbxHeight.Text;

            try
            {
                value =
                    utils.DistanceStringTo(valueStr);

                borderValue = value;
            }
            finally
            {
            }

            if (value > 0)
            {
                // A positive typed height also becomes the current dordeLin.Wall.wallHeight.
                dordeLin.Wall.wallHeight = value;

                values = (double[])Common.Methods.ResizeArray(
                    values, values.Length + 1);

                values[values.Length - 1] = value;
            }

            for (int i = 0; i < cmbbxHeight.Items.Count; i++)
            {
                valueStr = cmbbxHeight.Items[i].ToString();

                try
                {
                    value =
                        utils.DistanceStringTo(valueStr);
                }
                finally
                {
                }

                // Items are filtered only by being positive; loadWallHeights drops any duplicates
                // when it reads them back.
                if (value > 0)
                {
                    values = (double[])Common.Methods.ResizeArray(
                        values, values.Length + 1);

                    values[values.Length - 1] = value;
                }
            }

            string[] newValues = 
                new string[values.Length];

            for (int i = 0; i < values.Length; i++)
                newValues[i] = values[i].ToString();

            if (newValues != null &&
                newValues.Count() > 0)
                Common.Methods.saveLast05(
                    dordeLin.Wall.regFolder,
                    "cmbbxHeight",
                    newValues[0], // get our own handling of this.
                    newValues);

            return borderValue;
        }
        /******************************************
         *
         * End - Save those combo box controls and
         * return the saved value.
         *
         ******************************************/


        /******************************************
         *
         * Start - setAngles methods
         *
         ******************************************/
        /// <summary>
        /// Sets the commonly used angles with
        /// the method call.
        /// </summary>
        public static void setAngles()
        {
            // Each property receives the one-argument conversion of its degree value. The
            // two-argument form with true, used in matchWallLines, converts in the other
            // direction.
            rad045 = Angles.Degrees_Radians_Conversion(45);
            rad135 = Angles.Degrees_Radians_Conversion(135);
            rad225 = Angles.Degrees_Radians_Conversion(225);
            rad315 = Angles.Degrees_Radians_Conversion(315);
            rad090 = Angles.Degrees_Radians_Conversion(90);
            rad180 = Angles.Degrees_Radians_Conversion(180);
            rad270 = Angles.Degrees_Radians_Conversion(270);

            rad010 = Angles.Degrees_Radians_Conversion(10);
            rad080 = Angles.Degrees_Radians_Conversion(80);
            rad100 = Angles.Degrees_Radians_Conversion(100);
            rad170 = Angles.Degrees_Radians_Conversion(170);
            rad190 = Angles.Degrees_Radians_Conversion(190);
            rad260 = Angles.Degrees_Radians_Conversion(260);
            rad280 = Angles.Degrees_Radians_Conversion(280);
            rad350 = Angles.Degrees_Radians_Conversion(350);
        }
        /******************************************
         *
         * End - setAngles methods
         *
         ******************************************/

        /******************************************
         *
         * Start - setDrawJambs methods
         *
         ******************************************/
        /// <summary>
        /// Sets the values of the controls based
        /// on the value saved for draw jamb.
        /// </summary>
        /// <param name="regFolder"></param>
        /// <param name="chkbxDrawJambs"></param>
        /// <param name="cmbbxJambWidth"></param>
        /// <param name="cmbbxJambDepth"></param>
        public static void setDrawJambs(string regFolder,
                System.Windows.Forms.CheckBox chkbxDrawJambs,
                System.Windows.Forms.ComboBox cmbbxJambWidth,
                System.Windows.Forms.ComboBox cmbbxJambDepth)
        {
            // Leaves the check box and both jamb boxes enabled unless a value of 0 is read under
            // the check box name. If the key exists but the value is missing, Convert.ToInt16 of
            // null gives 0, which also disables them.
            RegistryKey?
                regJamb = Microsoft.Win32.Registry.
                    CurrentUser.OpenSubKey(regFolder);

            if (regJamb != null)
            {
                try
                {
                    int n =
                        Convert.ToInt16(
                            regJamb.GetValue(chkbxDrawJambs.Name));

                    if (n == 0)
                    {
                        chkbxDrawJambs.Checked = false;
                        cmbbxJambWidth.Enabled = false;
                        cmbbxJambDepth.Enabled = false;

                        return;
                    }
                }
                catch
                { }
                finally
                { regJamb.Close(); }
            }

            chkbxDrawJambs.Checked = true;
            cmbbxJambWidth.Enabled = true;
            cmbbxJambDepth.Enabled = true;
        }
        /******************************************
         *
         * End - setDrawJambs methods
         *
         ******************************************/

        public static void updateLinePoint(
            Point3d point,
            Autodesk.AutoCAD.DatabaseServices.Line line)
        {
            // Moves whichever end is nearer the point; a tie moves the end point. For a line from
            // 0 to 10 and a point at 4, the start moves to 4. The line must be open for write.
            if (point.DistanceTo(line.StartPoint) <
                point.DistanceTo(line.EndPoint))
                line.StartPoint = point;
            else
                line.EndPoint = point;
        }

        /// <summary>
        /// Updates one of the end points of the 
        /// line by figuring out the angle of 
        /// the other endpoint of the line.
        /// </summary>
        /// <param name="pointToMeasureFrom"></param>
        /// <param name="line"></param>
        /// <param name="newPoint"></param>
        public static void updateLinePoint(
            Point3d pointToMeasureFrom,
            Autodesk.AutoCAD.DatabaseServices.Line line,
            Point3d newPoint)
        {
            // A point inside the span moves the end lying in the same direction from
            // pointToMeasureFrom. A point outside the span moves the nearer end instead.
            if(newPoint.isBetween(
                line.StartPoint,
                line.EndPoint))
            {
                Plane plane = new Plane(
                            new Point3d(0, 0, 0),
                                Vector3d.ZAxis);

                // The angles are compared with exact equality, so any tiny floating difference
                // falls to the else branch and moves the end point. For a line from (0,0) to
                // (10,0), measured from (-5,0), with new point (4,0), both angles are 0 and the
                // line becomes (4,0) to (10,0).
                if(pointToMeasureFrom.GetVectorTo(newPoint).
                    AngleOnPlane(plane) ==
                    pointToMeasureFrom.GetVectorTo(line.StartPoint).
                    AngleOnPlane(plane))
                    line.StartPoint = newPoint;
                else
                    line.EndPoint = newPoint;
            }
            else if (newPoint.DistanceTo(line.StartPoint) <
                newPoint.DistanceTo(line.EndPoint))
                line.StartPoint = newPoint;
            else
                line.EndPoint = newPoint;
        }

        /// <summary>
        /// Determines if the given string is valid in 
        /// Imperial or Metric distances.
        /// </summary>
        /// <param name="v"></param>
        /// <param name="errorMessage"></param>
        /// <returns></returns>
        public static bool validateValue(string v, string errorMessage)
        {
            // The wall-width label always counts as valid. Any other text has the suffix removed,
            // is trimmed, and is valid only if it parses to a distance above 0. Empty text or a
            // value of 0 or less shows an alert naming errorMessage and returns false.
            if (v != Methods.wallWidth)
            {
                v = dordeLin.WallForm.removeWallWidthSuffix(v);
                v = v.Trim();
                if (v.Length > 0)
                {
                    double value = 0;
                    // With no catch, a parse exception from DistanceStringTo reaches the caller
                    // instead of producing the alert.
                    try
                    {
                        value = utils.DistanceStringTo(v);
                    }
                    finally
                    { }

                    if (value > 0)
                        return true;
                }
            }
            else
                return true;

            Application.ShowAlertDialog(string.Format(
                "The {0} is not a valid value.",
                errorMessage));

            return false;
        }
    }
}
