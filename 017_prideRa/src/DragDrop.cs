/*
 * Opens a palette set that hosts the part-number drag-and-drop control, creating it once and
 * keeping it in static fields so later calls reuse the same instance. Each call switches the
 * cursor part-info display off, shows and positions the palette, puts the caret at the end of the
 * part-number box and switches the display back on. When the palette is shown its lists are
 * refreshed, and after a move it becomes dockable on every side.
 */
using System;
using System.Drawing;
using System.Linq;
using Autodesk.AutoCAD.Windows;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.EditorInput;
using Microsoft.Win32;

namespace prideRa
{
    class DragDrop
    {
        /// <summary>
        /// Created once by DragDropMethod and reused afterwards; psPalette is the control it hosts.
        /// </summary>
        public static PaletteSet psPaletteSet;
        public static DragDropControl psPalette;

        public static void DragDropMethod()
        {
            psCursorPartInfo.psCursorInfoOff();
            if (psPaletteSet == null)
            {
                // The fixed GUID lets AutoCAD recognise this palette set across sessions.
                psPaletteSet = new PaletteSet("Drag and Drop", new Guid("BB630092-E1A3-49D8-A0C0-410750E797F6"));
                string paletteName = $"{psCommon.Methods.psName} | Part #";
                psPaletteSet.Name = paletteName;
                psPalette = new DragDropControl();

                psPaletteSet.Add(paletteName, psPalette);
                psPaletteSet.Size = new Size(400, 400);
                psPaletteSet.Visible = true;

                // Subscribed only at creation, so the refresh handler is attached once.
                psPaletteSet.StateChanged += PsPaletteSet_StateChanged;
            }
            // Size and position are reapplied on every call, so a palette moved earlier returns to
            // (500, 100).
            psPaletteSet.Size = new Size(400, 400);
            psPaletteSet.SetLocation(new Point(500, 100));
            psPaletteSet.Visible = true;

            psPalette.txtPartNumber.Focus();
            psPalette.txtPartNumber.Select(psPalette.txtPartNumber.Text.Length, 0);

            // Subscribed on every call; the handler removes itself after it runs.
            psPaletteSet.PaletteSetMoved += psPaletteSet_Moved;
            psCursorPartInfo.psCursorInfoOn();
            if (psPaletteSet != null)
            {
                psPaletteSet.Name = $"{psCommon.Methods.psName} | Part #";
            }
        }

        private static void PsPaletteSet_StateChanged(object sender, PaletteSetStateEventArgs e)
        {
            // Only the Show transition refreshes: the box is filled first, then the list is
            // reloaded from the registry.
            if (e.NewState == StateEventIndex.Show)
            {
                psPalette.UpdatePartNumberTextBox();
                psPalette.UpdatePartNumbersListBox();
            }
        }

        public static void psPaletteSet_Moved(Object sender, PaletteSetMoveEventArgs e)
        {
            PaletteSet ps = sender as PaletteSet;
            // The handler detaches itself, so docking on all four sides is enabled on the first
            // move after each subscription.
            ps.PaletteSetMoved -= psPaletteSet_Moved;
            ps.DockEnabled = DockSides.Top | DockSides.Left | DockSides.Right | DockSides.Bottom;
        }
    }
}
