/*
 * Copies the option codes of one chosen placed symbol onto other placed symbols. The first
 * optionCopyMethod picks the source symbol and asks the catalog palette to price it with the
 * options read from its options attribute, keeping the returned manufacturer data. It then hands
 * the symbol to the overload. The overload loops on optionCopyCaseSwitch, showing the options
 * dialog and running the selection or apply step it names, until the apply step runs or the switch
 * stays 0. Filters and choices are shared through static fields.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using static psAcCommon.getPsSymbolMethods;
using System.Text.RegularExpressions;
using Common;
using EnterpriseManagerControl.v8;
using psAcCommon;

namespace prideRa
{
  public class OptionCopy
  {
    public static bool dev = psCommon.registry.pmDebugMessagesValueGet();
    public static string title = "OptionCopy";
    public static string softwareName = "OptionCopy";
    public static string regFolder = @"Software\" + psCommon.Methods.companyName + @"\" + softwareName;
    /// <summary>
    /// Each filter flag is 1 when its pattern must match and 0 when that field is ignored.
    /// </summary>
    public static int chkBxPartNumberToValue = 0;
    public static int chkBxCatalogCodeToValue = 0;
    public static int chkBxTag1ToValue = 0;
    public static int chkBxTag2ToValue = 0;
    public static int chkBxTag3ToValue = 0;
    public static int chkBxTag4ToValue = 0;
    public static int chkBxTag5ToValue = 0;
    /// <summary>
    /// 1 applies the options to every symbol gathered at the start; any other value applies them
    /// only to the symbols picked in step 2.
    /// </summary>
    public static int rdBtnEntireDrawingValue = 1;

    public static psSymbol psToCopy = new psSymbol();

    public static psSymbol[] applyToSelectedParts;
    public static string[] attCatalogCodeValues;
    public static string[] attTag1Values;
    public static string[] attTag2Values;
    public static string[] attTag3Values;
    public static string[] attTag4Values;
    public static string[] attTag5Values;
    public static string selectedPartPn;
    public static string applyPn;
    public static string applyCatalogCode;
    public static string applyTag1;
    public static string applyTag2;
    public static string applyTag3;
    public static string applyTag4;
    public static string applyTag5;

    /// <summary>
    /// Loop state for the overload: optionCopyCaseSwitch names the next step (0 shows the dialog, 1
    /// picks one symbol, 2 picks several, 3 applies), and keepGoing ends the loop.
    /// </summary>
    public static bool keepGoing = true;
    public static bool bApply = false;
    public static int optionCopyCaseSwitch = 0;
    public static bool runOptionCopy = false;

    public static ManufactureInformation returnedMfg;

    public static void optionCopyMethod()
    {
      Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
      Editor ed = doc.Editor;
      Database db = doc.Database;

      // Creates the catalog palette if its reader control doesn't exist yet and keeps it hidden,
      // since the request below goes through that control.
      if (CatalogPaletteControl.catalogReaderControl1 == null)
      {
        CatalogPalette.CreateCatalogPalette();
        CatalogPalette.psPaletteSet.Visible = false;
      }

      dev = psCommon.registry.pmDebugMessagesValueGet();

      psToCopy = selectPsSymbol("Select a ProjectSymbol");
      // A null pick or a symbol without an enterprise code ends the command; if the part number or
      // catalog code is missing, the catalog request is skipped but the copy dialog still opens.
      if (psToCopy != null && psToCopy.enterpriseCodeSet)
      {
        if (!string.IsNullOrEmpty(psToCopy.partNumber) && !string.IsNullOrEmpty(psToCopy.catalogCode))
        {


          using (Transaction trans = doc.TransactionManager.StartTransaction())
          {

            runOptionCopy = true;


            BlockReference br = (BlockReference)trans.GetObject(psToCopy.id, OpenMode.ForRead);
            // Hooks the palette's handler to the reader control before PriceLine so that
            // data-changed events raised during the request reach it.
            CatalogPaletteControl.catalogReaderControl1.MfcInformationDataChanged -= CatalogPaletteControl.MfcInformationDataChanged;
            CatalogPaletteControl.catalogReaderControl1.MfcInformationDataChanged += CatalogPaletteControl.MfcInformationDataChanged;
            EnterpriseManagerControl.v8.ManufactureInformation manufactureInformationRequest = new EnterpriseManagerControl.v8.ManufactureInformation();
            // Only the enterprise code, catalog code and part number identify the part; the other
            // fields are set to empty or zero.
            manufactureInformationRequest.Code = psToCopy.enterpriseCode;
            manufactureInformationRequest.CatalogInfo.Code = psToCopy.catalogCode;
            manufactureInformationRequest.CatalogInfo.Name = "";
            manufactureInformationRequest.CatalogInfo.Version = "";
            manufactureInformationRequest.PartInformation.ID = 0;
            manufactureInformationRequest.PartInformation.Name = psToCopy.partNumber;
            manufactureInformationRequest.PartInformation.Description = "";

            //Set Part Options
            var attributeTagsAndValues = blockTools.Methods.getAllAttributeTagsAndValues(br, db);

            var partOptionsString = psAcCommon.Methods.getOptionsAttributeValue(attributeTagsAndValues, false);
            // Empty options and the bare separators "\,", "," and "." mean no options, so no
            // option list is sent.
            if (!string.IsNullOrEmpty(partOptionsString) && partOptionsString != @"\," && partOptionsString != "," && partOptionsString != ".")
            {
              //Remove starting characters
              var tempPartOptionString = partOptionsString.Remove(0, 3);

              //Set options
              string[] partOptionsStringArray = tempPartOptionString.Split('\\');
              manufactureInformationRequest.PartInformation.PartOptions = new List<PartOptions>();
              for (var i = 0; i < partOptionsStringArray.Count(); i++)
              {
                var partOption = new EnterpriseManagerControl.v8.PartOptions();
                partOption.OptionGroup = "";
                partOption.SubOption = "";
                partOption.OptionID = 0;
                partOption.Code = partOptionsStringArray[i];
                partOption.Description = "";
                partOption.Prompt = "";
                partOption.Price = "";
                partOption.Layer = "";
                partOption.Material = "";
                manufactureInformationRequest.PartInformation.PartOptions.Add(partOption);
              }

            }

            CatalogPaletteControl.catalogReaderControl1.PriceLine(manufactureInformationRequest, true, false);


            returnedMfg = CatalogPaletteControl.mfgInfoReturned;

                CatalogPaletteControl.ReadXMLFile();
            CatalogPaletteControl.blockData = CatalogPaletteControl.XMLFileToCrossRef(CatalogPaletteControl.blockData);

            trans.Commit();
            runOptionCopy = false;


          }

        }


          optionCopyMethod(psToCopy);

      }
    }
        public static void optionCopyMethod(psSymbol psToCopy)
    {
      OptionCopy.psToCopy = psToCopy;
      // All symbols and their catalog codes and tag values are gathered once before the loop and
      // are not refreshed while it runs.
      psSymbol[] allPsBlocks = getAllPsBlockReferencesInModelSpace_Lite(false);
      attCatalogCodeValues = psAcCommon.Methods.getAllCatalogCodeValues(allPsBlocks);
      attTag1Values = psAcCommon.Methods.getAllTagNumberValues(allPsBlocks, 1);
      attTag2Values = psAcCommon.Methods.getAllTagNumberValues(allPsBlocks, 2);
      attTag3Values = psAcCommon.Methods.getAllTagNumberValues(allPsBlocks, 3);
      attTag4Values = psAcCommon.Methods.getAllTagNumberValues(allPsBlocks, 4);
      attTag5Values = psAcCommon.Methods.getAllTagNumberValues(allPsBlocks, 5);

      optionCopyCaseSwitch = 0;
      keepGoing = true;
      do
      {
        switch (optionCopyCaseSwitch)
        {
          case 1:
            // Picking one symbol only records its part number in selectedPartPn; a cancelled pick
            // leaves the previous value.
            psSymbol psToApply = selectPsSymbol("Select a Symbol");
            if (psToApply != null) selectedPartPn = psToApply.partNumber;
            optionCopyCaseSwitch = 0;
            break;
          case 2:
            // The picked set replaces any earlier one and is used by step 3 only when
            // rdBtnEntireDrawingValue isn't 1.
            applyToSelectedParts = selectPsSymbols("Select Symbols");
            optionCopyCaseSwitch = 0;
            break;
          case 3:
            psSymbol[] partsToApply;
            if (rdBtnEntireDrawingValue == 1) partsToApply = allPsBlocks;
            else partsToApply = applyToSelectedParts ?? new psSymbol[0];
            for (int i = 0; i < partsToApply.Count(); i++)
            {
              psSymbol p = partsToApply[i];
              // Patterns are case-insensitive regular expressions searched anywhere in the field;
              // e.g. with the part number filter on, the pattern "^ab" matches "AB-100" but not
              // "XAB-100".
              Regex rPn = new Regex(applyPn, RegexOptions.IgnoreCase);
              Regex rCat = new Regex(applyCatalogCode, RegexOptions.IgnoreCase);
              Regex rTag1 = new Regex(applyTag1, RegexOptions.IgnoreCase);
              Regex rTag2 = new Regex(applyTag2, RegexOptions.IgnoreCase);
              Regex rTag3 = new Regex(applyTag3, RegexOptions.IgnoreCase);
              Regex rTag4 = new Regex(applyTag4, RegexOptions.IgnoreCase);
              Regex rTag5 = new Regex(applyTag5, RegexOptions.IgnoreCase);

              // A flag passes when its filter is off. A part gets the source options only when all
              // seven flags pass, so with every filter off every part in the set is changed.
              bool partNumberMatches = ((chkBxPartNumberToValue == 1) && rPn.IsMatch(p.partNumber)) || (chkBxPartNumberToValue == 0);
              bool catalogCodeMatches = ((chkBxCatalogCodeToValue == 1) && rCat.IsMatch(p.catalogCode)) || (chkBxCatalogCodeToValue == 0);
              bool tag1Matches = ((chkBxTag1ToValue == 1) && rTag1.IsMatch(p.tag1)) || (chkBxTag1ToValue == 0);
              bool tag2Matches = ((chkBxTag2ToValue == 1) && rTag2.IsMatch(p.tag2)) || (chkBxTag2ToValue == 0);
              bool tag3Matches = ((chkBxTag3ToValue == 1) && rTag3.IsMatch(p.tag3)) || (chkBxTag3ToValue == 0);
              bool tag4Matches = ((chkBxTag4ToValue == 1) && rTag4.IsMatch(p.tag4)) || (chkBxTag4ToValue == 0);
              bool tag5Matches = ((chkBxTag5ToValue == 1) && rTag5.IsMatch(p.tag5)) || (chkBxTag5ToValue == 0);
              if (partNumberMatches && catalogCodeMatches && tag1Matches && tag2Matches && tag3Matches && tag4Matches && tag5Matches) psAcCommon.Methods.setOptionAttributeValues(null, p.id, psToCopy.options);
            }
            optionCopyCaseSwitch = 0;
            // Applying ends the loop without showing the dialog again.
            keepGoing = false;
            break;
          default:

            optionCopyForm optionsForm = new optionCopyForm();
            Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(Autodesk.AutoCAD.ApplicationServices.Core.Application.MainWindow.Handle, optionsForm, false);
            // If the switch is still 0 after the dialog closes, no step was requested and the loop
            // ends; otherwise the named step runs on the next pass.
            if (optionCopyCaseSwitch == 0) keepGoing = false;
            break;
        }
      } while (keepGoing);
    }
    //end OptionCopy method
    public static void clearRegistry()
    {
      //clear all registry settings
      var psKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regFolder);
      // Values are deleted only when the settings folder opens; their names are the filter fields'
      // names without the Value suffix.
      if (psKey != null)
      {
        Common.Methods.deleteRegistryKey(regFolder, "chkBxPartNumberTo");
        Common.Methods.deleteRegistryKey(regFolder, "chkBxCatalogCodeTo");
        Common.Methods.deleteRegistryKey(regFolder, "chkBxTag1To");
        Common.Methods.deleteRegistryKey(regFolder, "chkBxTag2To");
        Common.Methods.deleteRegistryKey(regFolder, "chkBxTag3To");
        Common.Methods.deleteRegistryKey(regFolder, "chkBxTag4To");
        Common.Methods.deleteRegistryKey(regFolder, "chkBxTag5To");
        Common.Methods.deleteRegistryKey(regFolder, "rdBtnEntireDrawing");
        psKey.Close();
      }
    }
  }
}
