/*
 * Opens the Make Typicals palette. The typicals folder comes from a base folder stored in the
 * registry, or from a created default when none is stored or the stored folder is missing; the
 * specials folder is always ensured. The palette set is built once and kept in static fields, and
 * later calls reload the tree instead. The cursor part-info display is off while this runs.
 */
using psAcCommon;
using System;
using System.Windows.Forms;
using System.IO;
using reg = psCommon.registry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Windows;
using System.Runtime.InteropServices;
using Autodesk.AutoCAD.DatabaseServices;

using static nordeTix.Methods;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using Base64 = System.Convert;
using IOPath = System.IO.Path;
using psCommon;
using nordeTix;

namespace prideRa
{
  public class makeTypical
  {
    public static string softwareName = "psMakeTypical";
    /// <summary>
    /// Registry key under which the last chosen base folder is read.
    /// </summary>
    public static string regFolder = $@"Software\{psCommon.Methods.companyName}\{softwareName}";

    /// <summary>
    /// Kept static so that one palette set and one control live for the whole session.
    /// </summary>
    public static PaletteSet psPaletteSet;
    public static makeTypicalUserControl psPalette;
    public static DirectoryInfo diBraviTecTypicals;
    public static DirectoryInfo diBraviTecSpecials;
    public static ImageList imageList = new ImageList();
    static bool dev = reg.pmDebugMessagesValueGet();

    public static void psMakeTypicalMethod(bool isSpecial = false)
    {
      psCursorPartInfo.psCursorInfoOff();

      string baseFolder = Common.Methods.readLast(regFolder, "baseFolder");

      if (Common.valid.str(baseFolder))
      {
        diBraviTecTypicals = new DirectoryInfo(baseFolder);
        // A stored base folder that no longer exists falls back to the default typicals folder.
        if (!diBraviTecTypicals.Exists)
          diBraviTecTypicals = psAcCommon.Methods.makeTypicalsFolder();

        diBraviTecSpecials = psAcCommon.Methods.makeSpecialsFolder();
      }
      else
      {
        diBraviTecTypicals = psAcCommon.Methods.makeTypicalsFolder();
        diBraviTecSpecials = psAcCommon.Methods.makeSpecialsFolder();
      }

      // Nothing is shown unless at least one of the two folders exists.
      if (diBraviTecTypicals.Exists || diBraviTecSpecials.Exists)
      {
        if (psPaletteSet == null)
        {
          string prdctKey = pInvoke.GetProductKey();
          if (dev) pln(string.Format("\n prdctKey = {0}", prdctKey));
          // A fixed GUID lets AutoCAD recognize this palette set and restore its saved layout
          // across sessions.
          psPaletteSet = new PaletteSet("Typical", new Guid("DB57E55D-CAE0-451a-B364-4482EAF00567"));
          string name = string.Format("{0} Make Typicals", psCommon.Methods.psName);
          psPaletteSet.Name = name;

          psPalette = new makeTypicalUserControl(isSpecial);
          psPaletteSet.Add(name, psPalette); //don't change
        }
        else psPalette.loadTreeView(isSpecial);
        // The palette is made visible on every call, including calls that only reloaded the tree.
        psPaletteSet.Visible = true;
      }
      psCursorPartInfo.psCursorInfoOn();
    }

  }
}
