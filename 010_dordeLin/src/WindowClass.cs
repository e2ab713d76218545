/*
 * Builds a new AutoCAD block definition that draws a window opening in 2D: two wall lines across
 * the wall thickness, optional jambs with glass lines between them, and inner and outer sill
 * lines. Every setting lives in static fields, so each constructor first resets them through
 * setDefaults, overwrites the ones it takes, and then calls makeWindow. makeWindow stamps a new
 * block name and runs makeWindow2d inside one transaction on the active drawing. The point helpers
 * all derive from startPoint, openingWidth, wallWidth and the jamb sizes. Each drawn entity is
 * tagged with XData naming its role.
 */
using System;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.DatabaseServices;
using nordeTix;
#pragma warning disable CS8629
#pragma warning disable CS0169
#pragma warning disable CS0219
#pragma warning disable CS0168
#pragma warning disable CS1696
namespace dordeLin
{
    /// <summary>
    /// Instances hold no state of their own: getBlockName2d reads the static blockName2d, so
    /// constructing a second window changes the name an earlier instance reports.
    /// </summary>
    public class WindowClass
    {
        #region Variables, Properties, and Enumerations
        public static Autodesk.AutoCAD.DatabaseServices.Entity[] entities2D; //All the entities to be drawn
        public static Point3dCollection cornerPoints { get; set; } //A Collecion of Points
        public static Point3d startPoint { get; set; } //The center point of the wall building the window and the base of that wall
        static double wallHeight { get; set; } //The height of the wall
        static double headerHeight { get; set; } //The distance from the top of the wall the header stops
        static double windowHeight { get; set; } //The length of the vertical jambs of the window
        static double openingWidth { get; set; } //The length of the horizontal opening of the window
        static int panes { get; set; } //The number of panes in the window
        static bool jambsOnOff { get; set; } //Does the window have jambs?
        static double jambWidth { get; set; } //How wide are the jambs that bound each pane of the window
        static double jambDepth { get; set; } //How deep are the jambs that bound each pane of the window
        /// <summary>
        /// Any layer may stay null, in which case the entity it governs goes on layer "0".
        /// setDefaults does not reset these, so a constructor that takes no layers reuses whatever
        /// the previous window set.
        /// </summary>
        static LayerTableRecord windowLayer {get;set;}
        static LayerTableRecord windowJambLayer {get;set;}
        static LayerTableRecord windowGlassLayer {get;set;}
        static LayerTableRecord windowSillLayer {get;set;}
        static LayerTableRecord wallLayer {get;set;}
        /// <summary>
        /// Name of the block definition most recently created by makeWindow; makeWindow2d reads it
        /// when it creates the BlockTableRecord.
        /// </summary>
        public static string blockName2d {get;set;}
        static double wallWidth {get;set;}
        public static WindowClass.InsideWallJustification wallJustification{get;set;}

        /// <summary>
        /// Role tags that applyWindowXData writes after the application name on each window entity.
        /// </summary>
        public static string xDataWindowLine = "WindowLine";
        public static string xDataWindowJamb = "WindowJamb";
        public static string xDataWindowGlass = "WindowGlass";
        public static string xDataWindowSill = "WindowSill";

        public enum InsideWallJustification
        {
            Inset,
            Center,
            Offset
        }
        #endregion
        /// <summary>
        /// Defaults describe a 60-wide opening with 48-high jambs, 3 panes and 4 x 6 jambs in a
        /// 12-thick wall. Methods.setAngles is called here so it runs before makeWindow2d reads
        /// Methods.rad090 and Methods.rad270.
        /// </summary>
        private void setDefaults()
        {
            startPoint = new Point3d(0, 0, 0);
            wallHeight = 96;
            headerHeight = 96;
            windowHeight = 48;
            openingWidth = 60;
            panes = 3;
            jambsOnOff = true;
            jambWidth = 4;
            jambDepth = 6;
            wallJustification = WindowClass.InsideWallJustification.Center;
            wallWidth = 12;
            Methods.setAngles();
        }
        /// <summary>
        /// Takes no wall width, so the default wallWidth of 12 from setDefaults is used.
        /// </summary>
        public WindowClass(double _wallHeight, double _headerHeight, double _windowHeight, double _openingWidth,
            int _panes, bool _jambsOnOff, double _jambWidth, double _jambDepth,
            LayerTableRecord _windowLayer, LayerTableRecord _windowJambLayer, LayerTableRecord _windowGlassLayer, LayerTableRecord _windowSillLayer, LayerTableRecord _wallLayer)
        {
            setDefaults();
            wallHeight = _wallHeight;
            headerHeight = _headerHeight;
            windowHeight = _windowHeight;
            openingWidth = _openingWidth;
            panes = _panes;
            jambsOnOff = _jambsOnOff;
            jambWidth = _jambWidth;
            jambDepth = _jambDepth;
            windowLayer = _windowLayer;
            windowJambLayer = _windowJambLayer;
            windowGlassLayer = _windowGlassLayer;
            windowSillLayer = _windowSillLayer;
            wallLayer = _wallLayer;
            makeWindow();
        }
        /// <summary>
        /// Same as the previous constructor, but also sets wallWidth, which drives jamb centring,
        /// sill spacing and the wall-line length.
        /// </summary>
        public WindowClass(double _wallHeight, double _wallWidth, double _headerHeight, double _windowHeight, double _openingWidth,
            int _panes, bool _jambsOnOff, double _jambWidth, double _jambDepth,
            LayerTableRecord _windowLayer, LayerTableRecord _windowJambLayer, LayerTableRecord _windowGlassLayer, LayerTableRecord _windowSillLayer, LayerTableRecord _wallLayer)
        {
            setDefaults();
            wallHeight = _wallHeight;
            wallWidth = _wallWidth;
            headerHeight = _headerHeight;
            windowHeight = _windowHeight;
            openingWidth = _openingWidth;
            panes = _panes;
            jambsOnOff = _jambsOnOff;
            jambWidth = _jambWidth;
            jambDepth = _jambDepth;
            windowLayer = _windowLayer;
            windowJambLayer = _windowJambLayer;
            windowGlassLayer = _windowGlassLayer;
            windowSillLayer = _windowSillLayer;
            wallLayer = _wallLayer;
            makeWindow();
        }
        /// <summary>
        /// Forces one pane with no jambs, so makeWindow2d takes the branch that draws a single
        /// mid-wall glass line; the layers keep their earlier values.
        /// </summary>
        public WindowClass(double _wallHeight, double _headerHeight, double _windowHeight, double _openingWidth)
        {
            setDefaults();
            wallHeight = _wallHeight;
            headerHeight = _headerHeight;
            windowHeight = _windowHeight;
            openingWidth = _openingWidth;
            panes = 1;
            jambsOnOff = false;
            jambWidth = 0;
            jambDepth = 0;
            makeWindow();
        }
        public WindowClass()
        {
            setDefaults();
            makeWindow();
        }
        public void makeWindow()
        {
            // The name joins the software name and a formatted date-time with a dot, so every call
            // defines a fresh block rather than redrawing an existing one.
            blockName2d = String.Format("{0}.{1}", Commands.psDrawWindowsSoftwareName, Common.Methods.dateTimeFormatted());
            makeWindow2d();
        }
        #region Methods
        public string getBlockName2d()
        {
            return blockName2d;
        }
        public static void makeWindow2d()
        {
            Database acCurDb = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
            // All drawing happens in this one transaction; nothing reaches the drawing unless
            // Commit at the end runs, and an exception disposes the transaction without
            // committing.
            using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
            {
                // The block table is opened for write because the new record must be added and
                // registered with the transaction before any entity can be appended to it.
                BlockTable blockTable = (BlockTable)acTrans.GetObject(acCurDb.BlockTableId, OpenMode.ForWrite);
                BlockTableRecord btr = new BlockTableRecord();
                btr.Name = blockName2d;
                btr.Origin = new Point3d(0, 0, 0);
                blockTable.Add(btr);

                acTrans.AddNewlyCreatedDBObject(btr, true);
                if (jambsOnOff)//Draw in jambs
                {
                    // The first end jamb sits at the opening's start, moved jambY() into the wall
                    // along Methods.rad090 so it is centred in the wall depth.
                    Point3d insertPointOne = jambOneStartPoint();

                    JambClass jambClassOne = new JambClass(insertPointOne, jambWidth, jambDepth, windowJambLayer);
                    if (jambClassOne.jamb2d != null)
                    {
                        addEntityToBlockDefinition(acTrans, btr, jambClassOne.jamb2d);
                        applyWindowXData(xDataWindowJamb, jambClassOne.jamb2d.ObjectId);
                    }
                    Point3d insertPointTwo = jambTwoStartPoint();

                    JambClass jambClassTwo = new JambClass(insertPointTwo, jambWidth, jambDepth, windowJambLayer);
                    if (jambClassTwo.jamb2d != null)
                    {
                        addEntityToBlockDefinition(acTrans, btr, jambClassTwo.jamb2d);
                        applyWindowXData(xDataWindowJamb, jambClassTwo.jamb2d.ObjectId);
                    }

                    // These two lines join the inner bottom and top corners of the end jambs,
                    // closing the frame across the opening.
                    Autodesk.AutoCAD.DatabaseServices.Line bottomLine = new Line(jambClassOne.rightBotPoint, jambClassTwo.leftBotPoint);
                    if (bottomLine != null)
                    {
                        bottomLine.Layer = windowLayer?.Name ?? "0";
                        addEntityToBlockDefinition(acTrans, btr, bottomLine);
                        applyWindowXData(xDataWindowLine, bottomLine.ObjectId);
                    }
                    Autodesk.AutoCAD.DatabaseServices.Line topLine = new Line(jambClassOne.rightTopPoint, jambClassTwo.leftTopPoint);
                    if (topLine != null)
                    {
                        topLine.Layer = windowLayer?.Name ?? "0";
                        addEntityToBlockDefinition(acTrans, btr, topLine);
                        applyWindowXData(xDataWindowLine, topLine.ObjectId);
                    }
                    // With 0 or 1 pane a single glass line spans between the end jambs; this
                    // branch also keeps getPaneLength from dividing by zero.
                    if (panes == 0 || panes == 1)
                    {
                        Autodesk.AutoCAD.DatabaseServices.Line glassLine = new Line(jambClassOne.rightMidPoint, jambClassTwo.leftMidPoint);
                        if (glassLine != null)
                        {
                            glassLine.Layer = windowGlassLayer?.Name ?? "0";
                            addEntityToBlockDefinition(acTrans, btr, glassLine);
                            applyWindowXData(xDataWindowGlass, glassLine.ObjectId);
                        }
                    }
                    else
                    {
                        // Defaults: (60 - 4 * 4) / 3 = 14.67 per pane, measured from the first
                        // jamb's right mid point.
                        double paneLength = getPaneLength(openingWidth, jambWidth, panes);
                        Point3d paneStartPoint = jambClassOne.rightMidPoint;
                        Point3d paneEndPoint = paneStartPoint.Polar(0, paneLength);

                        // Each pass draws one glass line, then moves both ends by jambWidth +
                        // paneLength. With defaults: 3 panes of 14.67, 2 inner jambs of 4 and 2
                        // end jambs of 4 add up to 60.
                        for (int i = 0; i < panes; i++)
                        {
                            Autodesk.AutoCAD.DatabaseServices.Line windowPaneLine = new Line(paneStartPoint, paneEndPoint);
                            if (windowPaneLine != null)
                            {
                                windowPaneLine.Layer = windowGlassLayer?.Name ?? "0";
                                addEntityToBlockDefinition(acTrans, btr, windowPaneLine);
                                applyWindowXData(xDataWindowGlass, windowPaneLine.ObjectId);
                            }

                            // Inner jambs go only between panes; the last pane ends at the second
                            // end jamb, which is already drawn.
                            if (i + 1 < panes)
                            {
                                // From the pane's end point the jamb insertion point is stepped
                                // half the jamb depth along Methods.rad270 off the glass line.
                                Point3d jambPoint = paneEndPoint.Polar(Methods.rad270, jambDepth / 2);
                                JambClass jambClass = new JambClass(jambPoint, jambWidth, jambDepth, windowJambLayer);
                                if (jambClass.jamb2d != null)
                                {
                                    addEntityToBlockDefinition(acTrans, btr, jambClass.jamb2d);
                                    applyWindowXData(xDataWindowJamb, jambClass.jamb2d.ObjectId);
                                }
                            }
                            paneStartPoint = paneStartPoint.Polar(0, jambWidth + paneLength);
                            paneEndPoint = paneEndPoint.Polar(0, jambWidth + paneLength);
                        }
                    }
                }
                else//If No Jambs, just draw single glass line
                {
                    // Without jambs the glass line runs along the middle of the wall, half the
                    // wall width from startPoint, for the full opening width.
                    Point3d glassLineStart = startPoint.Polar(Methods.rad090, wallWidth / 2);
                    Autodesk.AutoCAD.DatabaseServices.Line windowLine = new Line(glassLineStart, glassLineStart.Polar(0, openingWidth));
                    if (windowLine != null)
                    {
                        windowLine.Layer = windowGlassLayer?.Name ?? "0";
                        addEntityToBlockDefinition(acTrans, btr, windowLine);
                        applyWindowXData(xDataWindowGlass, windowLine.ObjectId);
                    }
                }
                // Now draw the sill
                if (!jambsOnOff || jambDepth < wallWidth) //If there are no jambs or the jambs are not as wide as the wall, then draw the sill.
                {
                    // The outer sill line runs along startPoint's wall face and the inner one runs
                    // wallWidth away. Both are skipped only when jambs exist and are at least as
                    // deep as the wall.
                    Autodesk.AutoCAD.DatabaseServices.Line sillOutsideLine = new Line(sill01StartPoint(), sill01EndPoint());
                    if (sillOutsideLine != null)
                    {
                        sillOutsideLine.Layer = windowSillLayer?.Name ?? "0";
                        addEntityToBlockDefinition(acTrans, btr, sillOutsideLine);
                        applyWindowXData(xDataWindowSill, sillOutsideLine.ObjectId);
                    }
                    Autodesk.AutoCAD.DatabaseServices.Line sillInsideLine = new Line(sill02StartPoint(), sill02EndPoint());
                    if (sillInsideLine != null)
                    {
                        sillInsideLine.Layer = windowSillLayer?.Name ?? "0";
                        addEntityToBlockDefinition(acTrans, btr, sillInsideLine);
                        applyWindowXData(xDataWindowSill, sillInsideLine.ObjectId);
                    }
                }
                // Now draw the wall
                Autodesk.AutoCAD.DatabaseServices.Line sideOneWallLine = new Line(sill01StartPoint(), sill02StartPoint());
                Autodesk.AutoCAD.DatabaseServices.Line sideTwoWallLine = new Line(sill01EndPoint(), sill02EndPoint());
                // Both wall lines are appended before either gets XData, so each line's handle
                // exists when it is written into the other line's XData. The last value is the
                // window's bottom height: with defaults 96 - 48 = 48.
                if (sideOneWallLine != null && sideTwoWallLine != null)
                {
                    sideOneWallLine.Layer = wallLayer?.Name ?? "0";
                    addEntityToBlockDefinition(acTrans, btr, sideOneWallLine);
                    sideTwoWallLine.Layer = wallLayer?.Name ?? "0";
                    addEntityToBlockDefinition(acTrans, btr, sideTwoWallLine);
                    Wall2.applyWallXData(Wall2.xDataWallWindowJamb, sideTwoWallLine.Handle.ToString(), wallHeight, headerHeight, headerHeight - windowHeight, sideOneWallLine.ObjectId);
                    Wall2.applyWallXData(Wall2.xDataWallWindowJamb, sideOneWallLine.Handle.ToString(), wallHeight, headerHeight, headerHeight - windowHeight, sideTwoWallLine.ObjectId);
                }

                //Commit Everything to the Database
                acTrans.Commit();
            }
        }//End Make Window
        #endregion
        #region Helpers
        /// <summary>
        /// The entity gets its ObjectId when appended, so applyWindowXData, which needs that id,
        /// must be called only after this.
        /// </summary>
        private static void addEntityToBlockDefinition(Transaction acTrans, BlockTableRecord btr, Entity ent)
        {
            btr.AppendEntity(ent);
            acTrans.AddNewlyCreatedDBObject(ent, true);
        }
        /// <summary>
        /// Falls back to the drawing origin, ignoring startPoint, when the wall width or jamb depth
        /// is not positive.
        /// </summary>
        static Point3d jambOneStartPoint()
        {
            if (wallWidth > 0 && jambDepth > 0)
                return startPoint.Polar(Methods.rad090, jambY());

            return Point3d.Origin;
        }
        /// <summary>
        /// Puts the second end jamb openingWidth - jambWidth along from the first, so its far side
        /// ends at the opening's end. The fallback point is measured from the origin, not from
        /// startPoint.
        /// </summary>
        static Point3d jambTwoStartPoint()
        {
            if (wallWidth > 0 && jambWidth > 0 && jambDepth > 0)
                return jambOneStartPoint().Polar(0, (openingWidth - jambWidth));

            return new Point3d(openingWidth - jambWidth, 0, 0);
        }
        /// <summary>
        /// These four points are the corners of the opening across the wall: startPoint and the
        /// point openingWidth along angle 0 on one face, and the same pair moved wallWidth along
        /// Methods.rad090 on the other.
        /// </summary>
        static Point3d sill01StartPoint()
        {
            return startPoint;
        }
        static Point3d sill01EndPoint()
        {
            return startPoint.Polar(0, openingWidth);
        }
        static Point3d sill02StartPoint()
        {
            return startPoint.Polar(Methods.rad090, wallWidth);
        }
        static Point3d sill02EndPoint()
        {
            return sill02StartPoint().Polar(0, openingWidth);
        }
        static double jambXRight()
        {
            return openingWidth - jambWidth;
        }
        /// <summary>
        /// Centres a jamb in the wall depth: (12 - 6) / 2 = 3 with defaults.
        /// </summary>
        static double jambY()
        {
            return (wallWidth - jambDepth) / 2;
        }
        /// <summary>
        /// The buffer holds the application name followed by the role string. The using declaration
        /// disposes the buffer when the method returns, after AddXData has used it.
        /// </summary>
        static void applyWindowXData(string xDataTitle, ObjectId id)
        {
            // Add the window XData to the entity we have just drawn
            using ResultBuffer rb = new ResultBuffer();

            rb.Add(new TypedValue((int)DxfCode.ExtendedDataRegAppName, Commands.psDrawWindowsSoftwareName));
            rb.Add(new TypedValue((int)DxfCode.ExtendedDataAsciiString, xDataTitle));
            dictionaryTools.Methods.AddXData(id, rb);
        }
        /// <summary>
        /// One jamb sits on each side of every pane, so panes + 1 jamb widths are taken from the
        /// opening before dividing. For example, 2 panes in 40 with 4-wide jambs give (40 - 12) / 2
        /// = 14.
        /// </summary>
        public static double getPaneLength(double openingWidth, double jambWidth, int panes)
        {
            return (openingWidth - jambWidth * (panes + 1))/panes;
        }
        #endregion
    }//End Class
}//End Namespace
