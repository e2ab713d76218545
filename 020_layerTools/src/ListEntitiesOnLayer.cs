/*
 * Opens the list-entities-on-layer form as a modal AutoCAD dialog owned by the main window, then
 * disposes it once the user closes it.
 */
using System.Windows.Forms;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Runtime;

using Microsoft.Win32;

namespace layerTools
{
    public class ListEntitiesOnLayer
    {
        //var
        public static string regFolder = @"Software\LayerTools\ListEntitiesOnLayer";

        public static void listEntitiesOnLayerMethod()
        {
            listEntitiesOnLayerForm form = new listEntitiesOnLayerForm();
            form.StartPosition = FormStartPosition.CenterParent;
            // The main window handle makes AutoCAD the owner, and true asks AutoCAD to remember
            // the dialog's size and position between uses.
            Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(
                  Autodesk.AutoCAD.ApplicationServices.Core.Application.MainWindow.Handle, form, true);
            // WinForms does not dispose a modally shown form when it closes, so it is released
            // here after the dialog returns.
            form.Dispose();
           
        }
    }
}
