/*
 * Places a run of auto-incremented text labels interactively in AutoCAD, each with an optional
 * border. ShowNumInc reads settings from a dialog into the static `no` and starts QuickText.
 * QuickText loops once per label: it builds the text and empty border entities in one transaction,
 * then hands them to GeometryJig so the user can position them. Every cursor move re-runs
 * WorldDraw, which moves the text, rotates it by the shared `reqAngle` and fits the border around
 * it. Confirming a point commits that label and starts the next one; any other result ends the
 * command and discards the uncommitted label.
 */
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.GraphicsInterface;
using Autodesk.AutoCAD.Runtime;
using prideRa.Numinc;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NumInc = prideRa.Numinc.NumInc;

namespace prideRa
{
    /// <summary>
    /// Holds the command entry point and the state shared between the placement loop and the jig.
    /// Both fields are static, so they are shared by every caller.
    /// </summary>
    public class NumIncrement
    {
        /// <summary>
        /// Settings from the last confirmed dialog. QuickText and the jig read them, so ShowNumInc
        /// must assign them before QuickText runs.
        /// </summary>
        public static NumIncObj no;
        /// <summary>
        /// Text rotation in radians. The jig's Tab keyword changes it and WorldDraw applies it.
        /// Because it is only reset when QuickText starts, a rotation carries over to every later
        /// label in the same command.
        /// </summary>
        public static double reqAngle;
        /// <summary>
        /// Opens the settings dialog modally and runs the placement loop only when the user
        /// confirms. Cancelling leaves `no` unchanged and places nothing.
        /// </summary>
        public static void ShowNumInc()
        {
            using (NumInc numInc = new NumInc())
            {
                DialogResult result = numInc.ShowDialog();
                if (result == DialogResult.OK)
                {
                    // The settings are read after ShowDialog returns but before the using block
                    // disposes the form.
                    no = numInc.GetFormData();
                    QuickText();
                }
            }
        }
        /// <summary>
        /// Repeats label placement until a drag ends with anything other than a picked point. Each
        /// label gets its own transaction, so labels that were already committed stay in the
        /// drawing when a later one is cancelled.
        /// </summary>
        public static void QuickText()
        {
            // Get the current database and start a transaction
            Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Autodesk.AutoCAD.DatabaseServices.Database db = doc.Database;
            Autodesk.AutoCAD.EditorInput.Editor editor = doc.Editor;
            reqAngle = 0;  // need const value here. can be changed while dragging with tab
            PromptStatus res = PromptStatus.OK;
            // Only the first label uses the dialog's text exactly as entered. Every later label is
            // derived from the one before it.
            bool IsFirst = true;
            string Prefix = "";
            string Middle = "";
            string Suffix = "";
            // The first pass always runs because `res` starts at OK. After a drag, `res` holds
            // that drag's final status.
            while(res== PromptStatus.Keyword || res == PromptStatus.OK)
            {
                using (Transaction tr = doc.TransactionManager.StartTransaction())
                {
                    // CurrentSpaceId refers to whichever space is active, model or paper, so the
                    // labels land where the user is working.
                    Autodesk.AutoCAD.DatabaseServices.BlockTableRecord btr = (Autodesk.AutoCAD.DatabaseServices.BlockTableRecord)tr.GetObject(db.CurrentSpaceId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite);
                    // checking if it is very first instance of text or not. depending on requirement, it will increment for next loop iteration

                    if (IsFirst) {
                        Prefix = no.Prefix;
                        Middle = no.Middle;
                        Suffix = no.Suffix;
                    }
                    else
                    {
                        // Each flagged part is incremented from its value on the previous label.
                        // Unflagged parts repeat unchanged, so with only Middle flagged the prefix
                        // and suffix stay fixed while the middle advances.
                        if (no.PrefixIncrement == true) Prefix = StandardFunctions.IncrementText(Prefix,no.Increment);
                        if (no.MiddleIncrement == true) Middle = StandardFunctions.IncrementText(Middle, no.Increment);
                        if (no.SuffixIncrement == true) Suffix = StandardFunctions.IncrementText(Suffix, no.Increment);
                    }
                    
                    // Create a dbText object
                    Autodesk.AutoCAD.DatabaseServices.DBText dbText = new Autodesk.AutoCAD.DatabaseServices.DBText();
                    // The visible label is just the three parts joined with no separator.
                    dbText.TextString = Prefix + Middle + Suffix;
                    // Setting the normal to the UCS Z axis lays the text in the current UCS plane
                    // rather than the world XY plane.
                    dbText.Normal = editor.CurrentUserCoordinateSystem.CoordinateSystem3d.Zaxis;
                    // A null style name keeps the database's default text style.
                    if (no.TextStyle != null)
                    {
                        Autodesk.AutoCAD.DatabaseServices.TextStyleTable textStyleTable = tr.GetObject(doc.Database.TextStyleTableId, OpenMode.ForRead) as Autodesk.AutoCAD.DatabaseServices.TextStyleTable;
                        dbText.TextStyleId = textStyleTable[no.TextStyle];
                    }
                    // A height of 0 means the entity's default height is kept.
                    if (no.TextHeight != 0)
                    {
                        dbText.Height = no.TextHeight;
                    }
                    if (no.TextLayer != null)
                    {
                        Autodesk.AutoCAD.DatabaseServices.LayerTable layerTable = tr.GetObject(db.LayerTableId, OpenMode.ForRead) as Autodesk.AutoCAD.DatabaseServices.LayerTable;
                        dbText.LayerId = layerTable[no.TextLayer];
                    }
                    // Add the dbText to the database
                    btr.AppendEntity(dbText);
                    // Registering the text with the transaction means committing keeps it and
                    // ending without a commit drops it, together with its border.
                    tr.AddNewlyCreatedDBObject(dbText, true);

                    // Create a Border on accodring to selected option 
                    List<Entity> borderEntities = new List<Entity>();
                    // With BorderType.None the entity list stays empty, and the jig draws only the
                    // text.
                    BorderType borderType = BorderType.None;
                    if (no.BorderOption == BorderType.Circle)
                    {
                        borderType = BorderType.Circle;
                        // Create and draw a Circle object with default properties to represent text box
                        Autodesk.AutoCAD.DatabaseServices.Circle dbcirle = new Autodesk.AutoCAD.DatabaseServices.Circle();
                        // Border entities are created with default geometry. WorldDraw sets their
                        // real shape on every cursor move.
                        btr.AppendEntity(dbcirle);
                        tr.AddNewlyCreatedDBObject(dbcirle, true);
                        borderEntities.Add(dbcirle);
                    }
                    else if (no.BorderOption == BorderType.Polygon)
                    {
                        borderType = BorderType.Polygon;
                        // One Line per side. WorldDraw indexes these by vertex number, so the
                        // count must equal PolygonSides.
                        for (int i = 0;i < no.PolygonSides; i++) {
                            Autodesk.AutoCAD.DatabaseServices.Line dbLine = new Autodesk.AutoCAD.DatabaseServices.Line();
                            btr.AppendEntity(dbLine);
                            tr.AddNewlyCreatedDBObject(dbLine, true);
                            borderEntities.Add(dbLine);
                        }
                    }
                    else if (no.BorderOption == BorderType.Rectangle)
                    {
                        borderType = BorderType.Rectangle;
                        Autodesk.AutoCAD.DatabaseServices.Line bottomSide = new Autodesk.AutoCAD.DatabaseServices.Line();
                        Autodesk.AutoCAD.DatabaseServices.Line rightSide = new Autodesk.AutoCAD.DatabaseServices.Line();
                        Autodesk.AutoCAD.DatabaseServices.Line topSide = new Autodesk.AutoCAD.DatabaseServices.Line();
                        Autodesk.AutoCAD.DatabaseServices.Line leftSide = new Autodesk.AutoCAD.DatabaseServices.Line();
                        // Rectangle sides are stored in the order bottom, right, top, left, and
                        // WorldDraw reads them back by those indices.
                        btr.AppendEntity(bottomSide);
                        tr.AddNewlyCreatedDBObject(bottomSide, true);
                        btr.AppendEntity(rightSide);
                        tr.AddNewlyCreatedDBObject(rightSide, true);
                        btr.AppendEntity(topSide);
                        tr.AddNewlyCreatedDBObject(topSide, true);
                        btr.AppendEntity(leftSide);
                        tr.AddNewlyCreatedDBObject(leftSide, true);
                        borderEntities.Add(bottomSide);
                        borderEntities.Add(rightSide);
                        borderEntities.Add(topSide);
                        borderEntities.Add(leftSide);
                    }
                    else if (no.BorderOption == BorderType.Slot)
                    {
                        borderType = BorderType.Slot;
                        Autodesk.AutoCAD.DatabaseServices.Line topSide = new Autodesk.AutoCAD.DatabaseServices.Line();
                        Autodesk.AutoCAD.DatabaseServices.Line bottomSide = new Autodesk.AutoCAD.DatabaseServices.Line();
                        Autodesk.AutoCAD.DatabaseServices.Arc leftSide = new Autodesk.AutoCAD.DatabaseServices.Arc();
                        Autodesk.AutoCAD.DatabaseServices.Arc rightSide = new Autodesk.AutoCAD.DatabaseServices.Arc();
                        // Slot parts are stored as top line, bottom line, left arc, right arc, and
                        // WorldDraw casts each index back to that type.
                        btr.AppendEntity(topSide);
                        tr.AddNewlyCreatedDBObject(topSide, true);
                        btr.AppendEntity(bottomSide);
                        tr.AddNewlyCreatedDBObject(bottomSide, true);
                        btr.AppendEntity(leftSide);
                        tr.AddNewlyCreatedDBObject(leftSide, true);
                        btr.AppendEntity(rightSide);
                        tr.AddNewlyCreatedDBObject(rightSide, true);
                        borderEntities.Add(topSide);
                        borderEntities.Add(bottomSide);
                        borderEntities.Add(leftSide);
                        borderEntities.Add(rightSide);
                    }
                    // The border layer is applied once here. Without a border layer, the entities
                    // keep their default layer.
                    foreach(Entity entity in borderEntities) {
                        if (no.BorderLayer != null)
                        {
                            Autodesk.AutoCAD.DatabaseServices.LayerTable layerTable = tr.GetObject(db.LayerTableId, OpenMode.ForRead) as Autodesk.AutoCAD.DatabaseServices.LayerTable;
                            entity.LayerId = layerTable[no.BorderLayer];
                        }
                    }
                    // drag with changing outlines
                    GeometryJig geometryJig = new GeometryJig(no, borderType, borderEntities, dbText);
                    // Drag repeats Sampler and WorldDraw until a point is confirmed or the prompt
                    // ends. A Tab keyword ends the call with Keyword status, and the next line
                    // starts a new drag on the same jig, keeping the new angle.
                    PromptResult promptResult = editor.Drag(geometryJig);
                    while (promptResult.Status == PromptStatus.Keyword) promptResult = editor.Drag(geometryJig);
                    // Because keyword results are consumed by the re-drag loop, `res` here is OK
                    // or a terminating status.
                    res = promptResult.Status;
                    // Returning disposes the transaction without a commit, so this label's text
                    // and border are rolled back, while earlier labels stay.
                    if ((res != PromptStatus.OK) && (res != PromptStatus.Keyword)) return;
                    // The jig edited the same database-resident text and border objects, so
                    // committing stores the last position, justification and rotation drawn.
                    tr.Commit();
                    // Clearing the flag after the first commit switches later passes to
                    // incrementing.
                    if (IsFirst == true) { IsFirst = false; }
                }
            }
        }
        
        /// <summary>
        /// Drag helper that moves one label and its border with the cursor. It edits the passed-in
        /// entities directly instead of drawing copies.
        /// </summary>
        private class GeometryJig : DrawJig
        {
            /// <summary>
            /// Reference to the shared dialog settings. It decides alignment, border sizing and
            /// polygon side count.
            /// </summary>
            private NumIncObj no = null;
            /// <summary>
            /// Last accepted cursor point. It starts at the origin until the first sample arrives.
            /// </summary>
            private Point3d currentPosition;
            private DBText dbText;
            /// <summary>
            /// Selects which shape WorldDraw builds. It must match how `borderEntities` was filled.
            /// </summary>
            private BorderType reqBorder;
            /// <summary>
            /// Border entities in the fixed per-shape order created by QuickText. It is empty for
            /// no border.
            /// </summary>
            private List<Entity> borderEntities;
            /// <summary>
            /// Stores references, so changes made while dragging land on the objects that QuickText
            /// commits.
            /// </summary>
            public GeometryJig(NumIncObj inputs,BorderType borderType,List<Entity> entities,DBText textObj)
            {
                dbText = textObj;
                reqBorder = borderType;
                borderEntities = entities;
                no = inputs;
            }

            /// <summary>
            /// Reads one cursor sample. A Tab keyword rotates the label, a new point moves it, and
            /// anything else cancels the drag.
            /// </summary>
            protected override SamplerStatus Sampler(JigPrompts prompts)
            {
                JigPromptPointOptions options = new JigPromptPointOptions("\nSpecify insertion point: ");
                // Ortho mode constrains the point, and a bare Enter is accepted as a response
                // instead of being rejected.
                options.UserInputControls = UserInputControls.GovernedByOrthoMode | UserInputControls.NullResponseAccepted | UserInputControls.NoNegativeResponseAccepted | UserInputControls.Accept3dCoordinates;
                // Offers Tab as the only keyword, shown in the prompt alongside the position
                // request.
                options.SetMessageAndKeywords("\nSpecify position of text or [Tab]", "Tab");
                PromptPointResult result = prompts.AcquirePoint(options);
                // Check the returned position
                if (result.Status == PromptStatus.Keyword)
                {
                    switch (result.StringResult)
                    {
                        case "Tab":
                            // Each Tab subtracts 90°. The loop then adds full turns until the
                            // value is at least 2π, so from 0: −π/2 → 3π/2 → 7π/2, which points
                            // the same way as −90°. The next Tab gives 3π, already ≥ 2π, which is
                            // the same direction as 180°.
                            reqAngle = reqAngle - Math.PI / 2;
                            while (NumIncrement.reqAngle < (2 * Math.PI)) NumIncrement.reqAngle = NumIncrement.reqAngle + (2 * Math.PI);
                            break;
                    }
                    // Returning OK lets Drag finish with Keyword status so the caller's loop can
                    // restart the drag with the new angle.
                    return SamplerStatus.OK;
                }
                else if (result.Status == PromptStatus.OK)
                {
                    // Returning NoChange for a point within the global tolerance skips a redraw
                    // when the cursor has not really moved.
                    if (currentPosition.DistanceTo(result.Value) < Tolerance.Global.EqualPoint) return SamplerStatus.NoChange;
                    currentPosition = result.Value;
                    return SamplerStatus.OK;
                }
                // Any status other than Keyword or OK ends the drag as cancelled.
                return SamplerStatus.Cancel;
            }

            /// <summary>
            /// Repositions the text at the cursor, then computes and draws the chosen border around
            /// the text's new extents. It returns true in every case.
            /// </summary>
            protected override bool WorldDraw(WorldDraw draw)
            {
                // Width and height come from the text's bounds before it is moved this pass. Only
                // their size is used, so the old position does not matter.
                double dx = System.Math.Abs(dbText.Bounds.Value.MaxPoint.X - dbText.Bounds.Value.MinPoint.X);
                double dy = System.Math.Abs(dbText.Bounds.Value.MaxPoint.Y - dbText.Bounds.Value.MinPoint.Y);
                // The larger of the two extents is a base size, used as the circle diameter and as
                // the polygon's circumscribed diameter. Example: a label 10 wide and 2.5 tall
                // gives 10.
                double characterHeight = Math.Max(dx, dy);
                Autodesk.AutoCAD.GraphicsInterface.WorldGeometry geometry = draw.Geometry;
                if (geometry != null)
                {
                    dbText.Position = currentPosition;
                    // With non-left justification the alignment point, not Position, anchors the
                    // text, so both are set to the cursor.
                    if(no.TextAlignment !="Left")
                    {
                        dbText.Justify = StandardFunctions.GetJustfication(no.TextAlignment);
                        dbText.AlignmentPoint = currentPosition;
                    }
                    // Recomputes the text's geometry from its justification before the extents are
                    // read.
                    dbText.AdjustAlignment(dbText.Database);
                    dbText.Rotation = reqAngle;
                    // The border is centred on the centre of the text's extents, so it follows
                    // justification and rotation rather than the raw cursor point.
                    Point3d MidPoint = StandardFunctions.GetEntityCenter(dbText.GeometricExtents);
                    geometry.Draw(dbText);

                    // Circle: the base size is scaled by BorderOffset as a factor. Example: base
                    // 10 with offset 1.5 gives diameter 15.
                    if (reqBorder == BorderType.Circle)
                    {
                        Autodesk.AutoCAD.DatabaseServices.Circle circle = borderEntities[0] as Autodesk.AutoCAD.DatabaseServices.Circle;
                        circle.Center = MidPoint;
                        if (no.IsBorderOffsetRequired == true)
                        {
                            characterHeight = no.BorderOffset * characterHeight;
                        }
                        // The fixed-width check runs second, so when both flags are set the fixed
                        // width replaces the scaled size as the diameter.
                        if (no.IsBorderOfFixedWidth == true)
                        {
                            characterHeight = no.BorderFixedWidth;
                        }
                        circle.Diameter = characterHeight;
                        geometry.Draw(circle);
                    }
                    if (reqBorder == BorderType.Rectangle)
                    {
                        // Offset mode grows each side by half of Height × BorderOffset. Example:
                        // height 2.5 and offset 1 give a margin of 1.25 on every side. The box
                        // follows the axis-aligned extents, so rotated text still gets an upright
                        // box.
                        Extents3d textBoxExtents = dbText.GeometricExtents;
                        // offset value
                        double x1offset = textBoxExtents.MinPoint.X - ((dbText.Height * no.BorderOffset) / 2);
                        double y1offset = textBoxExtents.MinPoint.Y - ((dbText.Height * no.BorderOffset) / 2);
                        double x2offset = textBoxExtents.MaxPoint.X + ((dbText.Height * no.BorderOffset) / 2);
                        double y2offset = textBoxExtents.MaxPoint.Y + ((dbText.Height * no.BorderOffset) / 2);
                        // fixed value
                        double x1fix = textBoxExtents.MinPoint.X - (no.BorderFixedWidth / 2);
                        // Fixed mode grows the extents by half the fixed width horizontally and
                        // half the fixed height vertically. Example: text 10×2.5 with width 4 and
                        // height 2 gives a 14×4.5 box, not a 4×2 one.
                        double y1fix = textBoxExtents.MinPoint.Y - (no.BorderFixedHeight / 2);
                        double x2fix = textBoxExtents.MaxPoint.X + (no.BorderFixedWidth / 2);
                        double y2fix = textBoxExtents.MaxPoint.Y + (no.BorderFixedHeight / 2);

                        // Indices follow the bottom, right, top, left order that QuickText added
                        // them in.
                        Autodesk.AutoCAD.DatabaseServices.Line bottomSide = borderEntities[0] as Autodesk.AutoCAD.DatabaseServices.Line;
                        Autodesk.AutoCAD.DatabaseServices.Line rightSide = borderEntities[1] as Autodesk.AutoCAD.DatabaseServices.Line;
                        Autodesk.AutoCAD.DatabaseServices.Line topSide = borderEntities[2] as Autodesk.AutoCAD.DatabaseServices.Line;
                        Autodesk.AutoCAD.DatabaseServices.Line leftSide = borderEntities[3] as Autodesk.AutoCAD.DatabaseServices.Line;
                        // Corners use z = 0, so the box lies in the world XY plane. The sides run
                        // counter-clockwise, each starting where the previous one ended.
                        if (no.IsBorderOffsetRequired == true)
                        {
                            bottomSide.StartPoint = new Point3d(x1offset, y1offset, 0);
                            bottomSide.EndPoint = new Point3d(x2offset, y1offset, 0);
                            rightSide.StartPoint = new Point3d(x2offset, y1offset, 0);
                            rightSide.EndPoint = new Point3d(x2offset, y2offset, 0);
                            topSide.StartPoint = new Point3d(x2offset, y2offset, 0);
                            topSide.EndPoint = new Point3d(x1offset, y2offset, 0);
                            leftSide.StartPoint = new Point3d(x1offset, y2offset, 0);
                            leftSide.EndPoint = new Point3d(x1offset, y1offset, 0);
                            geometry.Draw(bottomSide);
                            geometry.Draw(rightSide);
                            geometry.Draw(topSide);
                            geometry.Draw(leftSide);
                        }
                        // Evaluated after the offset branch, so with both flags set the lines end
                        // at the fixed-size coordinates, which are what gets committed. If neither
                        // flag is set, the sides are neither placed nor drawn.
                        if (no.IsBorderOfFixedWidth == true)
                        {
                            bottomSide.StartPoint = new Point3d(x1fix, y1fix, 0);
                            bottomSide.EndPoint = new Point3d(x2fix, y1fix, 0);
                            rightSide.StartPoint = new Point3d(x2fix, y1fix, 0);
                            rightSide.EndPoint = new Point3d(x2fix, y2fix, 0);
                            topSide.StartPoint = new Point3d(x2fix, y2fix, 0);
                            topSide.EndPoint = new Point3d(x1fix, y2fix, 0);
                            leftSide.StartPoint = new Point3d(x1fix, y2fix, 0);
                            leftSide.EndPoint = new Point3d(x1fix, y1fix, 0);
                            geometry.Draw(bottomSide);
                            geometry.Draw(rightSide);
                            geometry.Draw(topSide);
                            geometry.Draw(leftSide);
                        }
                    }
                    // Polygon: the vertices lie on a circle around the text centre, with the first
                    // vertex straight to its right at angle 0.
                    if (reqBorder == BorderType.Polygon)
                    {
                        Point2d MidPoint2d = new Point2d((dbText.GeometricExtents.MinPoint.X + dbText.GeometricExtents.MaxPoint.X) / 2, (dbText.GeometricExtents.MinPoint.Y + dbText.GeometricExtents.MaxPoint.Y) / 2);
                        double angle = (2 * Math.PI) / no.PolygonSides;
                        List<Point3d> points = new List<Point3d>();
                        // offset value
                        if (no.IsBorderOffsetRequired == true)
                        {
                            // The polygon's circle diameter is the scaled base size plus 0.5.
                            // Example: base 10 and offset 1.2 give 12.5, so radius 6.25. The
                            // fixed-width branch below overrides this when set.
                            characterHeight = no.BorderOffset * characterHeight + 0.5;
                        }
                        if (no.IsBorderOfFixedWidth == true)
                        {
                            characterHeight = no.BorderFixedWidth + 0.5;
                        }
                        // Example: 6 sides give a step of 60°, with vertices at 0°, 60°, …, 300°.
                        // With zero sides the loop makes no points, so no lines are touched.
                        for (int i = 0; i < no.PolygonSides; i++)
                        {
                            double x = MidPoint2d.X + (characterHeight / 2) * Math.Cos(i * angle);
                            double y = MidPoint2d.Y + (characterHeight / 2) * Math.Sin(i * angle);
                            Point3d p = new Point3d(x, y, 0);
                            points.Add(p);
                        }
                        // plot points
                        for (int i = 0; i <= points.Count - 1; i++)
                        {
                            // Side i joins vertex i to vertex i+1. The last side wraps back to
                            // vertex 0 to close the outline.
                            if (i != points.Count - 1)
                            {
                                Autodesk.AutoCAD.DatabaseServices.Line line = borderEntities[i] as Autodesk.AutoCAD.DatabaseServices.Line;
                                line.StartPoint = points[i];
                                line.EndPoint = points[i + 1];
                                geometry.Draw(line);
                            }
                            else
                            {
                                Autodesk.AutoCAD.DatabaseServices.Line line = borderEntities[i] as Autodesk.AutoCAD.DatabaseServices.Line;
                                line.StartPoint = points[i];
                                line.EndPoint = points[0];
                                geometry.Draw(line);
                            }
                        }
                    }
                    // Slot: two horizontal lines capped by semicircular arcs at their ends. The
                    // offset and fixed branches share the same layout and differ only in margin.
                    if (reqBorder == BorderType.Slot)
                    {
                        // offset
                        if (no.IsBorderOffsetRequired == true)
                        {
                            Autodesk.AutoCAD.DatabaseServices.Line topSide = borderEntities[0] as Autodesk.AutoCAD.DatabaseServices.Line;
                            Autodesk.AutoCAD.DatabaseServices.Line bottomSide = borderEntities[1] as Autodesk.AutoCAD.DatabaseServices.Line;
                            Autodesk.AutoCAD.DatabaseServices.Arc leftSide = borderEntities[2] as Autodesk.AutoCAD.DatabaseServices.Arc;
                            Autodesk.AutoCAD.DatabaseServices.Arc rightSide = borderEntities[3] as Autodesk.AutoCAD.DatabaseServices.Arc;
                            // Top runs left to right and bottom runs right to left, each pushed
                            // out by half of Height × BorderOffset.
                            topSide.StartPoint = new Point3d(dbText.GeometricExtents.MinPoint.X - (dbText.Height * no.BorderOffset) / 2, dbText.GeometricExtents.MaxPoint.Y + (dbText.Height * no.BorderOffset) / 2, 0);
                            topSide.EndPoint = new Point3d(dbText.GeometricExtents.MaxPoint.X + (dbText.Height * no.BorderOffset) / 2, dbText.GeometricExtents.MaxPoint.Y + (dbText.Height * no.BorderOffset) / 2, 0);
                            bottomSide.StartPoint = new Point3d(dbText.GeometricExtents.MaxPoint.X + (dbText.Height * no.BorderOffset) / 2, dbText.GeometricExtents.MinPoint.Y - (dbText.Height * no.BorderOffset) / 2, 0);
                            bottomSide.EndPoint = new Point3d(dbText.GeometricExtents.MinPoint.X - (dbText.Height * no.BorderOffset) / 2, dbText.GeometricExtents.MinPoint.Y - (dbText.Height * no.BorderOffset) / 2, 0);
                            leftSide.Center = new Point3d(dbText.GeometricExtents.MinPoint.X - (dbText.Height * no.BorderOffset) / 2, (dbText.GeometricExtents.MaxPoint.Y + dbText.GeometricExtents.MinPoint.Y) / 2, 0);
                            // The radius is half of (text extent height + Height × BorderOffset),
                            // which equals half the distance between the lines, so the arcs meet
                            // the line ends. Example: Y 0..2.5, height 2.5, offset 1: lines at
                            // 3.75 and −1.25, centre 1.25, radius 2.5.
                            leftSide.Radius = ((dbText.GeometricExtents.MaxPoint.Y + (dbText.Height * no.BorderOffset)) - dbText.GeometricExtents.MinPoint.Y) / 2;
                            // Arcs run counter-clockwise from start to end angle, so π/2→3π/2 is
                            // the left half-circle and 3π/2→π/2 is the right half.
                            leftSide.StartAngle = Math.PI / 2;
                            leftSide.EndAngle = (3 * Math.PI) / 2;
                            rightSide.Center = new Point3d(dbText.GeometricExtents.MaxPoint.X + (dbText.Height * no.BorderOffset) / 2, (dbText.GeometricExtents.MaxPoint.Y + dbText.GeometricExtents.MinPoint.Y) / 2, 0);
                            rightSide.Radius = ((dbText.GeometricExtents.MaxPoint.Y + (dbText.Height * no.BorderOffset)) - dbText.GeometricExtents.MinPoint.Y) / 2;
                            rightSide.StartAngle = (3 * Math.PI) / 2;
                            rightSide.EndAngle = Math.PI / 2;
                            geometry.Draw(topSide);
                            geometry.Draw(bottomSide);
                            geometry.Draw(leftSide);
                            geometry.Draw(rightSide);
                        }
                        if (no.IsBorderOfFixedWidth == true)
                        {
                            Autodesk.AutoCAD.DatabaseServices.Line topSide = borderEntities[0] as Autodesk.AutoCAD.DatabaseServices.Line;
                            Autodesk.AutoCAD.DatabaseServices.Line bottomSide = borderEntities[1] as Autodesk.AutoCAD.DatabaseServices.Line;
                            Autodesk.AutoCAD.DatabaseServices.Arc leftSide = borderEntities[2] as Autodesk.AutoCAD.DatabaseServices.Arc;
                            Autodesk.AutoCAD.DatabaseServices.Arc rightSide = borderEntities[3] as Autodesk.AutoCAD.DatabaseServices.Arc;
                            // Fixed mode: the lines extend BorderFixedWidth/2 past the text
                            // horizontally and sit BorderFixedHeight/2 beyond it vertically.
                            topSide.StartPoint = new Point3d(dbText.GeometricExtents.MinPoint.X - no.BorderFixedWidth / 2, dbText.GeometricExtents.MaxPoint.Y + no.BorderFixedHeight / 2, 0);
                            topSide.EndPoint = new Point3d(dbText.GeometricExtents.MaxPoint.X + no.BorderFixedWidth / 2, dbText.GeometricExtents.MaxPoint.Y + no.BorderFixedHeight / 2, 0);
                            bottomSide.StartPoint = new Point3d(dbText.GeometricExtents.MaxPoint.X + no.BorderFixedWidth / 2, dbText.GeometricExtents.MinPoint.Y - no.BorderFixedHeight / 2, 0);
                            bottomSide.EndPoint = new Point3d(dbText.GeometricExtents.MinPoint.X - no.BorderFixedWidth / 2, dbText.GeometricExtents.MinPoint.Y - no.BorderFixedHeight / 2, 0);
                            leftSide.Center = new Point3d(dbText.GeometricExtents.MinPoint.X - no.BorderFixedWidth / 2, (dbText.GeometricExtents.MaxPoint.Y + dbText.GeometricExtents.MinPoint.Y) / 2, 0);
                            // Half of (text height + fixed height), so the arc ends again coincide
                            // with the shifted line ends.
                            leftSide.Radius = ((dbText.GeometricExtents.MaxPoint.Y + no.BorderFixedHeight) - dbText.GeometricExtents.MinPoint.Y) / 2;
                            leftSide.StartAngle = Math.PI / 2;
                            leftSide.EndAngle = (3 * Math.PI) / 2;
                            rightSide.Center = new Point3d(dbText.GeometricExtents.MaxPoint.X + no.BorderFixedWidth / 2, (dbText.GeometricExtents.MaxPoint.Y + dbText.GeometricExtents.MinPoint.Y) / 2, 0);
                            rightSide.Radius = ((dbText.GeometricExtents.MaxPoint.Y + no.BorderFixedHeight) - dbText.GeometricExtents.MinPoint.Y) / 2;
                            rightSide.StartAngle = (3 * Math.PI) / 2;
                            rightSide.EndAngle = Math.PI / 2;
                            geometry.Draw(topSide);
                            geometry.Draw(bottomSide);
                            geometry.Draw(leftSide);
                            geometry.Draw(rightSide);
                        }
                    }
                }
                // Returning true tells the jig that drawing is complete for this pass.
                return true;
            }
        }
    }
}
