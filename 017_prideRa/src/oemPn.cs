/*
 * Shows the part number dialog modally over the main window with cursor part info switched off. If
 * the dialog left both a part number and a catalog code in insertPn, it resets the insert flags,
 * places the part and saves the snap settings, then switches cursor info back on.
 */
using Autodesk.AutoCAD.ApplicationServices.Core;
using psAcCommon;
using System;
using System.Windows.Forms;
using static psCommon.Methods;
using Autodesk.AutoCAD.ApplicationServices;

namespace prideRa
{
  public class OemPn
  {
    public static string version = "Version 0.95";
    public static string softwareName = "oemPn";
    public static string regFolder = @"Software\" + psCommon.Methods.companyName + @"\" + softwareName;

    public static void oemPnMethod()
    {
      //turn psCursorinfo off so they don't conflict
      psCursorPartInfo.psCursorInfoOff();
      // Cleared first so that a cancelled or failed dialog can't reuse values from an earlier run
      // and place a part.
      insertPn.fPartNum = null;
      insertPn.fCatalogCode = null;
      oemPnForm oemPnform = new oemPnForm();
      oemPnform.Text = "Enter Part Number ";
      oemPnform.StartPosition = FormStartPosition.CenterScreen;
      Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(Autodesk.AutoCAD.ApplicationServices.Core.Application.MainWindow.Handle, oemPnform, true);
      oemPnform.Dispose();
      if (!(string.IsNullOrEmpty(insertPn.fPartNum)) && (!(string.IsNullOrEmpty(insertPn.fCatalogCode))))
      {
        insertPn.repeat = true;
        insertPn.skipInserting = false;
        insertPn.skipRotating = false;
        insertPn.hideBlock = false;
        insertPn.insertPnMethod(false);
        insertPn.SaveSnap();
      }
      psCursorPartInfo.psCursorInfoOn();
    }
  }
}
