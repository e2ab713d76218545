/*
 * Shows a dockable catalogue palette and turns its block-insertion requests into an InsBlk command
 * on the active drawing. CreateCatalogPalette builds the palette set once, reuses it on later
 * calls, and subscribes to the control's static BeginBlockInserting event. When that event fires,
 * the block name goes into CurrentBlockName. If a command is running, the handler sets
 * _doInsertion, hooks CommandCancelled and sends two cancel characters, so insertion waits for the
 * cancel to arrive. Otherwise InsBlk is sent at once.
 */
using System;

using Autodesk.AutoCAD.ApplicationServices;
using System.Drawing;
using Autodesk.AutoCAD.Windows;
using psCommon;

namespace prideRa
{
    class CatalogPalette
    {

        public static PaletteSet psPaletteSet;
        public static CatalogPaletteControl psPalette;
        public static bool _doInsertion;

        public static string CurrentBlockName { get; private set; }
        public static void CreateCatalogPalette()
        {

           // Cursor part info is off while the palette is set up and turned back on at the end.
           psCursorPartInfo.psCursorInfoOff();
            string palName = "CI Library | Catalog Reader";
            // The palette set is made only once; later calls reapply its settings and show it
            // again.
            if (psPaletteSet == null)
            {
                // Create a new palette, using the specified GUID
                psPaletteSet = new PaletteSet("CatalogPalette",
                  new Guid("229E43DB-E76F-48F9-849A-CC8D726DF257"));
                psPaletteSet.Name = palName;


                psPalette = new CatalogPaletteControl();
                psPaletteSet.Add(palName, psPalette);

                IntPtr myIcon = Properties.Resources.CatalogReader.GetHicon();
                System.Drawing.Icon psicopallete = System.Drawing.Icon.FromHandle(myIcon);
                psPaletteSet.Icon = psicopallete;

            }

            psPaletteSet.Name = palName;
            psPaletteSet.DockEnabled = (DockSides.Top | DockSides.Left | DockSides.Right | DockSides.Bottom);
            psPaletteSet.MinimumSize = new Size(100, 100);
            psPaletteSet.Visible = true;

            // On first use the palette docks left at 350 pixels wide; otherwise its existing dock
            // and size are kept.
            if (Properties.Settings.Default.isFirstUse)
            {
                psPaletteSet.Dock = DockSides.Left;
                psPaletteSet.Size = new Size(350, 100);
            }

            // Removing before adding keeps a single subscription, so repeated calls never make one
            // request start two insertions.
            CatalogPaletteControl.BeginBlockInserting -= BlkPalette_BeginBlockInserting;
            CatalogPaletteControl.BeginBlockInserting += BlkPalette_BeginBlockInserting;
            psCursorPartInfo.psCursorInfoOn();
        }

        public static void BlkPalette_BeginBlockInserting(object sender, BeginBlockInsertingEventArgs e)
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            CurrentBlockName = e.BlockName;

            // CMDACTIVE is nonzero while any command, script or dialog is active.
            int cmdActive = Convert.ToInt32(Application.GetSystemVariable("CMDACTIVE"));

            if (cmdActive > 0)
            {
                //We're in an Autocad command
                //so to avoid causing crash or
                //multipart like situation we register the command canceled event
                acDoc.CommandCancelled += Dwg_CommandCancelled;
                // The flag lets the cancel handler act once and then unhook itself.
                _doInsertion = true;

                //Cancel all the commands
                acDoc.SendStringToExecute("\x03\x03", false, true, false);
            }
            else
            {
                DoBlockInsert(acDoc);
            }
        }
        public static void Dwg_CommandCancelled(object sender, CommandEventArgs e)
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            // The flag is cleared and the handler unhooked before inserting, so later cancels do
            // nothing.
            if (_doInsertion)
            {
                acDoc.CommandCancelled -= Dwg_CommandCancelled;
                _doInsertion = false;

                DoBlockInsert(acDoc);
            }
        }
        public static void DoBlockInsert(Document dwg)
        {
            // Focus returns to the main window so the queued command is taken by the drawing
            // rather than the palette.
            Application.MainWindow.Focus();
            // The trailing space ends the command name; activate is true so the document is made
            // current first.
            dwg.SendStringToExecute("InsBlk ", true, false, false);
        }


    }
    /// <summary>
    /// Carries the name of the block that the palette asks to insert.
    /// </summary>
    public class BeginBlockInsertingEventArgs : EventArgs
    {
        public string BlockName { get; private set; }

        public BeginBlockInsertingEventArgs(string blkName)
        {
            BlockName = blkName;
        }
    }
}
