/*
 * Shows part details in the cursor tooltip while the cursor hovers over the drawing.
 * psCursorInfoOn subscribes pointMonitor_PartInfo to the editor's PointMonitor event and turns
 * forced picking on, but only when the registry value isItOn under regFolder is "1".
 * psCursorInfoOff removes the handler and turns forced picking off. For each cursor sample, the
 * handler labels the first picked entity as a door, wall, window or demountable panel. If that
 * entity is a project symbol block, the handler then adds its enterprise, catalog, description,
 * part number and list price.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Common;
using psAcCommon;
using dordeLin;
using psCommon;
using System;
using static dordeLin.Methods;
using Exception = Autodesk.AutoCAD.Runtime.Exception;

namespace prideRa
{
	public class psCursorPartInfo
    {
        public static string softwareName = "psCursorPartInfo";
        /// <summary>
        /// Registry key path made of Software, the company name and softwareName; psCursorInfoOn
        /// reads the isItOn value from it.
        /// </summary>
        public static string regFolder = string.Concat("Software\\", psCommon.Methods.companyName, "\\", softwareName);
        public static void pointMonitor_PartInfo(object sender, PointMonitorEventArgs e)
        {
            // Forced picking lets this return the entities under the cursor even with no command
            // active; an empty array means nothing is under the cursor, so no tooltip is added.
            FullSubentityPath[] paths = e.Context.GetPickedEntities();
            if (paths.Length > 0)
            {
                FullSubentityPath path = paths[0];
                Document mdiActiveDoc = Application.DocumentManager.MdiActiveDocument;
                using (Transaction t = mdiActiveDoc.TransactionManager.StartTransaction())
                {
                    // Only the first object id of the first picked path is examined.
                    ObjectId entId = path.GetObjectIds()[0];
                    string toolTipText = "";
                    // A door gets only a side label: the LL or UL predicates give Left Door, LR or
                    // UR give Right Door, and any other door leaves the text empty.
                    if (isDoor(entId))
                    {
                        if (isDoorLL(entId) || isDoorUL(entId)) toolTipText = string.Format("{0}Left Door", toolTipText);
                        else if (isDoorLR(entId) || isDoorUR(entId)) toolTipText = string.Format("{0}Right Door", toolTipText);
                    }
                    else if (isWall(entId))
                    {
                        // Wall and window labels end in a space so the subtype reads as, for
                        // example, Wall End Cap; a wall matching no subtype becomes Wall Segment,
                        // and the first matching branch wins.
                        toolTipText = "Wall ";
                        if (isWallEndCap(entId)) toolTipText = string.Format("{0}End Cap", toolTipText);
                        else if (isWallOpeningJamb(entId)) toolTipText = string.Format("{0}Opening Jamb", toolTipText);
                        else if (isWallWindowJamb(entId)) toolTipText = string.Format("{0}Window Wall Jamb", toolTipText);
                        else toolTipText = string.Format("{0}Segment", toolTipText);
                    }
                    else if (isWindow(entId))
                    {
                        toolTipText = "Window ";
                        if (isDoorLL(entId) || isWindowGlass(entId)) toolTipText = toolTipText + "Glass";
                        else if (isDoorLR(entId) || isWindowJamb(entId)) toolTipText = toolTipText + "Jamb";
                        else if (isDoorLR(entId) || isWindowLine(entId)) toolTipText = toolTipText + "Line";
                        else if (isDoorLR(entId) || isWindowSill(entId)) toolTipText = toolTipText + "Sill";
                    }
                    else if (DemountableWall.isDemountablePanel(entId)) toolTipText = "Demountable Wall";

                    // The classification text has no trailing newline, so the first symbol field
                    // continues that line; each field passing Common.valid.str then ends with its
                    // own line break, and the price is prefixed with $. For example, Wall Segment
                    // with part number 100 gives "Wall Segment100" followed by a line break.
                    try
                    {
                        // The cast throws when the entity is not a block reference; the empty
                        // catch swallows that and any other failure, so the classification text
                        // alone is still shown.
                        BlockReference br1 = (BlockReference)t.GetObject(entId, OpenMode.ForRead);
                        if (psAcCommon.Methods.isThisAProjectSymbol(br1.Id))
                        {
                            psSymbol symbol = psAcCommon.getPsSymbolMethods.getPsSymbol(br1.Id, mdiActiveDoc.Database);
                            if (Common.valid.str(symbol.enterpriseName)) toolTipText = string.Format("{0}{1}\n", toolTipText, symbol.enterpriseName);
                            if (Common.valid.str(symbol.catalogName)) toolTipText = string.Format("{0}{1}\n", toolTipText, symbol.catalogName);
                            if (Common.valid.str(symbol.description)) toolTipText = string.Format("{0}{1}\n", toolTipText, symbol.description);
                            if (Common.valid.str(symbol.partNumber)) toolTipText = string.Format("{0}{1}\n", toolTipText, symbol.partNumber);
                            if (Common.valid.str(symbol.listPrice)) toolTipText = string.Format("{0}${1}\n", toolTipText, symbol.listPrice);
                        }
                    }
                    catch { }

                    // Nothing is appended when neither the classification nor any symbol field
                    // produced text.
                    if (toolTipText.Length > 0) e.AppendToolTipText(toolTipText);

                    // The transaction was used only for reading; committing it just closes it.
                    t.Commit();
                }
            }
        }

        public static void psCursorInfoOff()
        {
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
            // Removing a new delegate for the same static method detaches the handler that
            // psCursorInfoOn added.
            ed.PointMonitor -= new PointMonitorEventHandler(pointMonitor_PartInfo);
            ed.TurnForcedPickOff();
        }

        public static void psCursorInfoOn()
        {
            // The handler is subscribed and forced picking enabled only when the stored setting is
            // exactly "1"; any other value leaves the tooltip off.
            if (Common.Methods.readLast(psCursorPartInfo.regFolder, "isItOn") == "1")
            {
                Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
                ed.TurnForcedPickOn();
                ed.PointMonitor += new PointMonitorEventHandler(psCursorPartInfo.pointMonitor_PartInfo);
            }
        }
    }
}
