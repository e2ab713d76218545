/*
 * Re-applies catalog options to a symbol block reference. PsReoptBlock reads the block's option
 * codes from its attributes and sends the part, the catalog and the options to the catalog palette
 * control for a price lookup. It keeps the returned manufacture information in the static
 * returnedMfg. Reoption feeds that information back to the control as a change and picks up the
 * refreshed result. UpdateOptions then writes the resulting option codes into the same block's
 * options attribute. The three methods share the static ps and returnedMfg, so they only work in
 * that order, with PsReoptBlock first.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using EnterpriseManagerControl.v8;
using Common;
using psAcCommon;

namespace prideRa
{
    class PsReopt
    {
        /// <summary>
        /// Symbol chosen in PsReoptBlock; UpdateOptions later reopens this same block by its id for
        /// writing.
        /// </summary>
        public static psSymbol ps = new psSymbol();
        public static String updatedOptionsValues = "";
        /// <summary>
        /// Manufacture information passed between the steps: PsReoptBlock sets it, Reoption
        /// replaces it, and UpdateOptions reads it.
        /// </summary>
        public static ManufactureInformation returnedMfg;
        /// <summary>
        /// Accumulator for UpdateOptions; it is cleared after each join so codes from an earlier
        /// run are not written again.
        /// </summary>
        public static List<String> newOptionsValues = new List<String>();
        /// <summary>
        /// Raised while PsReoptBlock works on a symbol and lowered after its try/catch, so it is
        /// reset even when an exception was caught.
        /// </summary>
        public static bool runPsReopt = false;
        public static void PsReoptBlock()
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            Editor acDocEd = acDoc.Editor;
            Database acCurDb = acDoc.Database;
            // The palette control is created on demand with its palette set hidden, because the
            // command needs the control but not a visible palette.
            if (CatalogPaletteControl.catalogReaderControl1 == null)
            {

                CatalogPalette.CreateCatalogPalette();
                CatalogPalette.psPaletteSet.Visible = false;
            }
            ps = new psSymbol();
            ObjectIdCollection objIdColl = Selection.ssGetAllPsInserts();
            if (objIdColl != null && objIdColl.Count > 0)
            {
                // The symbol was just reset above, so the user is prompted whenever it lacks an
                // id, block name, part number, enterprise code or catalog code.
                if (ps == null || ps.id.IsNull || !valid.str(ps.blockName) || !valid.str(ps.partNumber) || !valid.str(ps.enterpriseCode) || !valid.str(ps.catalogCode))
                {
                    ps = psAcCommon.getPsSymbolMethods.selectPsSymbol(prompt: "Select Symbols: ");
                }
                try
                {
                    runPsReopt = true;
                    // Without a part number and a catalog code there is nothing to look up, so the
                    // read, the lookup and both later steps are skipped.
                    if(!string.IsNullOrEmpty(ps.partNumber) && !string.IsNullOrEmpty(ps.catalogCode))
                    {
                        using (Transaction acTrans = acDoc.TransactionManager.StartTransaction())
                        {
                            BlockReference objAcBlockRef = (BlockReference)acTrans.GetObject(ps.id, OpenMode.ForRead);
                            
                            // Removing the handler before adding it keeps exactly one
                            // subscription, however many times the command runs.
                            CatalogPaletteControl.catalogReaderControl1.MfcInformationDataChanged -= CatalogPaletteControl.MfcInformationDataChanged;
                            CatalogPaletteControl.catalogReaderControl1.MfcInformationDataChanged += CatalogPaletteControl.MfcInformationDataChanged;
                            ManufactureInformation mfgInfo = new ManufactureInformation();
                            mfgInfo.Code = ps.enterpriseCode;
                            mfgInfo.CatalogInfo.Code = ps.catalogCode;
                            mfgInfo.CatalogInfo.Name = "";
                            mfgInfo.CatalogInfo.Version = "";
                            // Only the enterprise, catalog, part and option codes are filled in;
                            // the other fields are left empty or zero for the lookup.
                            mfgInfo.PartInformation.ID = 0;
                            mfgInfo.PartInformation.Name = ps.partNumber;
                            mfgInfo.PartInformation.Description = "";

                            String[,] blockAttributes = blockTools.Methods.getAllAttributeTagsAndValues(objAcBlockRef, acCurDb);
                            String optionsAttributeValues = psAcCommon.Methods.getOptionsAttributeValue(blockAttributes);
                            // The listed values count as an empty option list, so the part is then
                            // looked up without options.
                            if(!string.IsNullOrEmpty(optionsAttributeValues) && optionsAttributeValues != "\\," && optionsAttributeValues != "," && optionsAttributeValues != ".")
                            {
                                // The first three characters are the prefix that UpdateOptions
                                // writes, and the rest is split on backslashes; for example
                                // "\,\A\B" becomes "A\B", which gives the codes A and B.
                                string[] optionCodes = optionsAttributeValues.Remove(0, 3).Split(new[] { "\\" }, StringSplitOptions.None);
                                mfgInfo.PartInformation.PartOptions = new List<PartOptions>();
                                for (int i = 0; i < optionCodes.Count(); i++)
                                {
                                    EnterpriseManagerControl.v8.PartOptions po = new EnterpriseManagerControl.v8.PartOptions();
                                    po.OptionGroup = "";
                                    po.SubOption = "";
                                    po.OptionID = 0;
                                    po.Code = optionCodes[i];
                                    po.Description = "";
                                    po.Prompt = "";
                                    po.Price = "";
                                    po.Layer = "";
                                    po.Material = "";
                                    mfgInfo.PartInformation.PartOptions.Add(po);
                                }
                            }

                            // The lookup result is read afterwards from the control's
                            // mfgInfoReturned, not from mfgInfo.
                            CatalogPaletteControl.catalogReaderControl1.PriceLine(mfgInfo, true, false);



                            returnedMfg = CatalogPaletteControl.mfgInfoReturned;

                            // The XML file is read again and blockData is rebuilt from it, so the
                            // cross-reference data matches the lookup just made.
                            CatalogPaletteControl.ReadXMLFile();
                            CatalogPaletteControl.blockData = CatalogPaletteControl.XMLFileToCrossRef(CatalogPaletteControl.blockData);


                            acTrans.Commit();
                        }
                        Reoption();
                        UpdateOptions();
                    }

                }
                catch(System.Exception Ex)
                {
                    // Shows "No selected block" when no symbol is held, otherwise "Error" followed
                    // by the exception text.
                    acDocEd.WriteMessage(ps == null ? "No selected block" : "Error" + Ex.Message);
                }
                runPsReopt = false;

            }
        }

        /// <summary>
        /// Needs returnedMfg from PsReoptBlock. Builds a new request from it with UpdateDescription
        /// set, copying each option's code, description, prompt and price. It then calls the
        /// control's change handler directly with a count of 1, as if the control had raised the
        /// change itself, and the refreshed result replaces returnedMfg.
        /// </summary>
        public static void Reoption()
        {
            if (CatalogPaletteControl.catalogReaderControl1 == null)
            {
                CatalogPalette.CreateCatalogPalette();
                CatalogPalette.psPaletteSet.Visible = false;
            }

            ManufactureInformation mfgInfo = new ManufactureInformation();
            mfgInfo.Code = returnedMfg.Code;
            mfgInfo.CatalogInfo.Code = returnedMfg.CatalogInfo.Code;
            mfgInfo.PartInformation.Name = returnedMfg.PartInformation.Name;
            mfgInfo.PartInformation.UpdateDescription = true;
            mfgInfo.PartInformation.PartOptions = new List<EnterpriseManagerControl.v8.PartOptions>();
            for(int i = 0; i < returnedMfg.PartInformation.PartOptions.Count; i++)
            {
                EnterpriseManagerControl.v8.PartOptions po = new EnterpriseManagerControl.v8.PartOptions();
                po.OptionGroup = "";
                po.SubOption = "";
                po.OptionID = 0;
                po.Code = returnedMfg.PartInformation.PartOptions[i].Code;
                po.Description = returnedMfg.PartInformation.PartOptions[i].Description;
                po.Prompt = returnedMfg.PartInformation.PartOptions[i].Prompt;
                po.Price = returnedMfg.PartInformation.PartOptions[i].Price;
                po.Layer = "";
                po.Material = "";
                mfgInfo.PartInformation.PartOptions.Add(po);
            }
            CatalogReaderControl.MfcInformationDataChangedEventArgs mfcInfoDataChanged = new CatalogReaderControl.MfcInformationDataChangedEventArgs();
            mfcInfoDataChanged.Count = 1;
            mfcInfoDataChanged.mfgInformation = mfgInfo;

            CatalogPaletteControl.catalogReaderControl1.c_MfgInformationChanged(sender: null, e: mfcInfoDataChanged);
            CatalogPaletteControl.ReadXMLFile();
            returnedMfg = CatalogPaletteControl.mfgInfoReturned;
        }

        /// <summary>
        /// Collects each option code in returnedMfg that passes valid.str and joins the codes
        /// behind the prefix "\,\". It writes that string into the options attribute of the block
        /// that ps refers to; for codes A and B the value is "\,\A\B", the form PsReoptBlock parses
        /// on the next run.
        /// </summary>
        public static void UpdateOptions()
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            Editor acDocEd = acDoc.Editor;
            Database acCurDb = acDoc.Database;

            try
            {
                //New options
                for (int i = 0; i < returnedMfg.PartInformation.PartOptions.Count; i++)
                {
                    if (valid.str(returnedMfg.PartInformation.PartOptions[i].Code))
                    {
                        newOptionsValues.Add(returnedMfg.PartInformation.PartOptions[i].Code);



                    }
                }
                updatedOptionsValues = @"\,\" + string.Join(@"\", newOptionsValues.ToArray());
                newOptionsValues.Clear();

                using (Transaction acTrans = acDoc.TransactionManager.StartTransaction())
                {
                    BlockReference objAcBlockRef = (BlockReference)acTrans.GetObject(ps.id, OpenMode.ForWrite);
                    // A block without attributes is left unchanged, but the transaction is still
                    // committed.
                    if (objAcBlockRef != null && objAcBlockRef.AttributeCollection.Count > 0)
                    {
                        psAcCommon.Methods.setOptionAttributeValues(acTrans, objAcBlockRef, updatedOptionsValues);
                    }
                    acTrans.Commit();
                    updatedOptionsValues = "";
                }
            }
            catch (System.Exception Ex)
            {
                acDocEd.WriteMessage("Error" + Ex.Message);

            }
        }
    }
}
