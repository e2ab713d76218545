/*
 * Loads a catalog export XML file from the roaming application-data folder and copies its
 * manufacturer, catalog, part, option, multi-graphic, layer/material and tag values into one
 * shared static BlockInfoXML instance. ReadXMLFile reads single elements with SelectSingleNode,
 * joins repeated Option values into delimited strings, and writes some results straight into
 * static members of CatalogPaletteControl. When a MultiGraphicInformation element exists, it then
 * calls Multigraphics2D and Multigraphics3D. Those helpers split the collected drawing names and
 * offset lists into BlockData entries with insertion points and angles, and append them to the
 * palette's 2D and 3D block lists. The helpers read fields that ReadXMLFile fills earlier in the
 * same call, so they must run after those reads.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.AutoCAD.Geometry;
using System.Linq;

namespace prideRa
{
    /// <summary>
    /// Every field and method here is static, so each call to ReadXMLFile overwrites the values
    /// that other classes read through blockInfoXML.
    /// </summary>
    class ReadXML
    {
        /// <summary>
        /// A plain string container for one exported part. Numbers such as quantity, sizes and
        /// prices stay as text. Option, multi-graphic and layer/material properties hold several
        /// XML values joined into one string, so callers must split them with the delimiter that
        /// ReadXMLFile used for that property.
        /// </summary>
        public class BlockInfoXML
        {
            /// <summary>
            /// Read from the Id, Code and Name children of the root Manufacturer element.
            /// </summary>
            public string ManufacturerId { get; set; }
            public string ManufacturerCode { get; set; }
            public string ManufacturerName { get; set; }

            /// <summary>
            /// Direct children of Manufacturer/Catalog; CatalogTableOfContents is filled from the
            /// TableOfContentsPath element.
            /// </summary>
            public string CatalogId { get; set; }
            public string CatalogCode { get; set; }
            public string CatalogName { get; set; }
            public string CatalogDescription { get; set; }
            public string CatalogVersion { get; set; }
            public string CatalogStartDate { get; set; }
            public string CatalogEndDate { get; set; }
            public string CatalogTableOfContents { get; set; }

            /// <summary>
            /// Scalar children of Manufacturer/Catalog/Part. PartQuantity is forced to "1" when it
            /// is empty or zero, PartIT is also split into the palette's six text fields, and
            /// PartMediafile comes from the MediaFile element.
            /// </summary>
            public string PartPriceLine { get; set; }
            public string PartReoption { get; set; }
            public string PartRegenerateImage { get; set; }
            public string PartId { get; set; }
            public string PartQuantity { get; set; }
            public string PartName { get; set; }
            public string PartDescription { get; set; }
            public string PartListPrice { get; set; }
            public string PartPriceZone { get; set; }
            public string PartVendorCode { get; set; }
            public string PartGenericCode { get; set; }
            public string PartPartType { get; set; }
            public string PartWeight { get; set; }
            public string PartVolume { get; set; }
            public string PartHeight { get; set; }
            public string PartWidth { get; set; }
            public string PartDepth { get; set; }
            public string PartPackageCount { get; set; }
            public string PartDefaultHeight { get; set; }
            public string PartCustomerTag { get; set; }
            public string PartInstallHeight { get; set; }
            public string PartMediafile { get; set; }
            public string PartLockCount { get; set; }
            public string PartDimensions { get; set; }
            public string PartPackageType { get; set; }
            public string PartImageFile { get; set; }
            public string PartDXFFile { get; set; }
            public string PartDrawing2D { get; set; }
            public string PartDrawing3D { get; set; }
            public string PartAON { get; set; }
            public string PartPON { get; set; }
            public string PartPOD { get; set; }
            public string PartQT { get; set; }
            public string PartIT { get; set; }
            public string PartT { get; set; }
            public string PartDH { get; set; }
            public string PartCONN { get; set; }
            public string PartOptionGroups { get; set; }
            public string PartOptionCount { get; set; }
            public string PartOptioningComplete { get; set; }

            /// <summary>
            /// Each Option property gathers the matching child of every
            /// Manufacturer/Catalog/Part/Option element, with a comma after each value. OptionCode
            /// differs: it puts a backslash before each value.
            /// </summary>
            public string OptionSwatch { get; set; }
            public string OptionOptionGroup { get; set; }
            public string OptionSubOption { get; set; }
            public string OptionId { get; set; }
            public string OptionPrompt { get; set; }
            public string OptionCode { get; set; }
            public string OptionDescription { get; set; }
            public string OptionPrice { get; set; }
            public string OptionLayer { get; set; }
            public string OptionMaterial { get; set; }
            public string OptionUserEnteredText { get; set; }

            /// <summary>
            /// Values under Option/MultiGraphicInformation, read only when that element exists.
            /// Most are comma-joined. Drawing2D and Drawing3D are '|'-joined file names, and the
            /// two Offset properties are '|'-joined number groups that the Multigraphics helpers
            /// consume four at a time.
            /// </summary>
            public string MultiGraphicInformationID { get; set; }
            public string MultiGraphicInformationPartNumber { get; set; }
            public string MultiGraphicInformationMGT { get; set; }
            public string MultiGraphicInformationMGTI { get; set; }
            public string MultiGraphicInformationMGTN { get; set; }
            public string MultiGraphicInformationMGType { get; set; }
            public string MultiGraphicInformationMGV { get; set; }
            public string MultiGraphicInformationDrawing2D { get; set; }
            public string MultiGraphicInformationDrawing2DOffset { get; set; }
            public string MultiGraphicInformationDrawing3D { get; set; }
            public string MultiGraphicInformationDrawing3DOffset { get; set; }

            public string DXFBlockInformationFile { get; set; }
            public string DXFBlockInformationBlockName_GUID_Offset { get; set; }

            /// <summary>
            /// Layer and Material are joined from every Part/LayerMaterialInformation element with
            /// no separator. Tag1 to Tag5 come from Catalog/TagInformation, not from Part.
            /// </summary>
            public string LayerMaterialInformationLayer { get; set; }
            public string LayerMaterialInformationMaterial { get; set; }
            public string TagInformationTag1 { get; set; }
            public string TagInformationTag2 { get; set; }
            public string TagInformationTag3 { get; set; }
            public string TagInformationTag4 { get; set; }
            public string TagInformationTag5 { get; set; }
        }

        /// <summary>
        /// Rebuilt on each ReadXMLFile call as the full path of the export file under the
        /// application-data folder.
        /// </summary>
        public static string folderPath;

        /// <summary>
        /// The single shared record that ReadXMLFile refills. It is created once and reused, which
        /// is why each list property is reset before new values are appended.
        /// </summary>
        public static BlockInfoXML blockInfoXML = new BlockInfoXML();

        public static string[] mgSymbol2D = new string[] { };
        public static string[] mgSymbol3D = new string[] { };

        //Reads the info from the XML file.
        public static void ReadXMLFile()
        {
            XmlDocument xml = new XmlDocument();
            folderPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            // Subfolder and file name are fixed, and no other location is searched.
            folderPath = folderPath + @"\LanleVel\CatalogReader\ManufacturerExport_AutoCAD.xml";
            XmlNodeList MultiGraphics = null;
            string strPath = folderPath;
            List<string> tempMGlist = new List<string>();

            //Reads the XML file of the active catalog.
            if (File.Exists(strPath))
            {
                // Load parses the whole document; malformed XML throws here, and this method has
                // no catch.
                xml.Load(strPath);

                // Every path starts at the document element, which must be named Manufacturer. If
                // an element is missing, SelectSingleNode returns null and the InnerText access
                // throws. The method then stops, and the later fields keep the previous file's
                // values.
                blockInfoXML.ManufacturerId = xml.SelectSingleNode("Manufacturer/Id").InnerText;
                blockInfoXML.ManufacturerCode = xml.SelectSingleNode("Manufacturer/Code").InnerText;
                blockInfoXML.ManufacturerName = xml.SelectSingleNode("Manufacturer/Name").InnerText;
                blockInfoXML.CatalogId = xml.SelectSingleNode("Manufacturer/Catalog/Id").InnerText;
                blockInfoXML.CatalogCode = xml.SelectSingleNode("Manufacturer/Catalog/Code").InnerText;
                blockInfoXML.CatalogName = xml.SelectSingleNode("Manufacturer/Catalog/Name").InnerText;
                blockInfoXML.CatalogDescription = xml.SelectSingleNode("Manufacturer/Catalog/Description").InnerText;
                blockInfoXML.CatalogVersion = xml.SelectSingleNode("Manufacturer/Catalog/Version").InnerText;
                blockInfoXML.CatalogStartDate = xml.SelectSingleNode("Manufacturer/Catalog/StartDate").InnerText;
                blockInfoXML.CatalogEndDate = xml.SelectSingleNode("Manufacturer/Catalog/EndDate").InnerText;
                blockInfoXML.CatalogTableOfContents = xml.SelectSingleNode("Manufacturer/Catalog/TableOfContentsPath").InnerText;
                blockInfoXML.PartPriceLine = xml.SelectSingleNode("Manufacturer/Catalog/Part/PriceLine").InnerText;
                blockInfoXML.PartReoption = xml.SelectSingleNode("Manufacturer/Catalog/Part/Reoption").InnerText;
                blockInfoXML.PartRegenerateImage = xml.SelectSingleNode("Manufacturer/Catalog/Part/RegenerateImage").InnerText;
                blockInfoXML.PartId = xml.SelectSingleNode("Manufacturer/Catalog/Part/Id").InnerText;
                blockInfoXML.PartQuantity = xml.SelectSingleNode("Manufacturer/Catalog/Part/Quantity").InnerText;
                // Quantity falls back to "1" when empty or zero: "" and "0" become "1", while "3"
                // stays "3". Text that is not an integer makes Convert.ToInt32 throw.
                if (string.IsNullOrEmpty(blockInfoXML.PartQuantity) || Convert.ToInt32(blockInfoXML.PartQuantity) == 0) { blockInfoXML.PartQuantity = "1"; }
                blockInfoXML.PartName = xml.SelectSingleNode("Manufacturer/Catalog/Part/Name").InnerText;
                blockInfoXML.PartDescription = xml.SelectSingleNode("Manufacturer/Catalog/Part/Description").InnerText;
                blockInfoXML.PartListPrice = xml.SelectSingleNode("Manufacturer/Catalog/Part/ListPrice").InnerText;
                blockInfoXML.PartPriceZone = xml.SelectSingleNode("Manufacturer/Catalog/Part/PriceZone").InnerText;
                blockInfoXML.PartVendorCode = xml.SelectSingleNode("Manufacturer/Catalog/Part/VendorCode").InnerText;
                blockInfoXML.PartGenericCode = xml.SelectSingleNode("Manufacturer/Catalog/Part/GenericCode").InnerText;
                blockInfoXML.PartPartType = xml.SelectSingleNode("Manufacturer/Catalog/Part/PartType").InnerText;
                blockInfoXML.PartWeight = xml.SelectSingleNode("Manufacturer/Catalog/Part/Weight").InnerText;
                blockInfoXML.PartVolume = xml.SelectSingleNode("Manufacturer/Catalog/Part/Volume").InnerText;
                blockInfoXML.PartHeight = xml.SelectSingleNode("Manufacturer/Catalog/Part/Height").InnerText;
                blockInfoXML.PartWidth = xml.SelectSingleNode("Manufacturer/Catalog/Part/Width").InnerText;
                blockInfoXML.PartDepth = xml.SelectSingleNode("Manufacturer/Catalog/Part/Depth").InnerText;
                blockInfoXML.PartPackageCount = xml.SelectSingleNode("Manufacturer/Catalog/Part/PackageCount").InnerText;
                blockInfoXML.PartDefaultHeight = xml.SelectSingleNode("Manufacturer/Catalog/Part/DefaultHeight").InnerText;
                blockInfoXML.PartCustomerTag = xml.SelectSingleNode("Manufacturer/Catalog/Part/CustomerTag").InnerText;
                blockInfoXML.PartInstallHeight = xml.SelectSingleNode("Manufacturer/Catalog/Part/InstallHeight").InnerText;
                blockInfoXML.PartMediafile = xml.SelectSingleNode("Manufacturer/Catalog/Part/MediaFile").InnerText;
                blockInfoXML.PartLockCount = xml.SelectSingleNode("Manufacturer/Catalog/Part/LockCount").InnerText;
                blockInfoXML.PartDimensions = xml.SelectSingleNode("Manufacturer/Catalog/Part/Dimensions").InnerText;
                blockInfoXML.PartImageFile = xml.SelectSingleNode("Manufacturer/Catalog/Part/ImageFile").InnerText;
                blockInfoXML.PartDXFFile = xml.SelectSingleNode("Manufacturer/Catalog/Part/DXFFile").InnerText;
                blockInfoXML.PartDrawing2D = xml.SelectSingleNode("Manufacturer/Catalog/Part/Drawing2D").InnerText;
                blockInfoXML.PartDrawing3D = xml.SelectSingleNode("Manufacturer/Catalog/Part/Drawing3D").InnerText;
                blockInfoXML.PartAON = xml.SelectSingleNode("Manufacturer/Catalog/Part/AON").InnerText;
                blockInfoXML.PartPON = xml.SelectSingleNode("Manufacturer/Catalog/Part/PON").InnerText;
                blockInfoXML.PartPOD = xml.SelectSingleNode("Manufacturer/Catalog/Part/POD").InnerText;
                blockInfoXML.PartQT = xml.SelectSingleNode("Manufacturer/Catalog/Part/QT").InnerText;
                blockInfoXML.PartIT = xml.SelectSingleNode("Manufacturer/Catalog/Part/IT").InnerText;

                // Used further down only to test whether any MultiGraphicInformation element is
                // present.
                XmlNode connCreator;

                // IT is '|'-separated. With at least six fields, the first six go to iText through
                // iText6 and any extras are ignored, so "a|b|c|d|e|f|g" sets a to f. One to five
                // fields assign nothing, so the palette keeps its earlier texts. An empty IT
                // clears all six.
                if (!string.IsNullOrEmpty(blockInfoXML.PartIT))
                {
                    string[] itData = blockInfoXML.PartIT.Split('|');
                    if (itData.Length > 5)
                    {
                        CatalogPaletteControl.iText = itData[0].ToString();
                        CatalogPaletteControl.iText2 = itData[1].ToString();
                        CatalogPaletteControl.iText3 = itData[2].ToString();
                        CatalogPaletteControl.iText4 = itData[3].ToString();
                        CatalogPaletteControl.iText5 = itData[4].ToString();
                        CatalogPaletteControl.iText6 = itData[5].ToString();
                    }
                }
                else
                {
                    CatalogPaletteControl.iText = ""; CatalogPaletteControl.iText2 = ""; CatalogPaletteControl.iText3 = ""; CatalogPaletteControl.iText4 = ""; CatalogPaletteControl.iText5 = ""; CatalogPaletteControl.iText6 = "";
                }

                blockInfoXML.PartT = xml.SelectSingleNode("Manufacturer/Catalog/Part/T").InnerText;
                blockInfoXML.PartDH = xml.SelectSingleNode("Manufacturer/Catalog/Part/DH").InnerText;
                blockInfoXML.PartCONN = xml.SelectSingleNode("Manufacturer/Catalog/Part/CONN").InnerText;

                blockInfoXML.PartOptionGroups = xml.SelectSingleNode("Manufacturer/Catalog/Part/OptionGroups").InnerText;
                blockInfoXML.PartOptionCount = xml.SelectSingleNode("Manufacturer/Catalog/Part/OptionCount").InnerText;
                blockInfoXML.PartOptioningComplete = xml.SelectSingleNode("Manufacturer/Catalog/Part/OptioningComplete").InnerText;
                // The reset is needed because blockInfoXML persists between calls; without it, the
                // previous file's values would stay in front. A null value is left null, which
                // concatenation treats as empty. Two Swatch elements A and B give "A,B," with a
                // trailing comma.
                if (!string.IsNullOrEmpty(blockInfoXML.OptionSwatch)) { blockInfoXML.OptionSwatch = ""; }
                // SelectNodes returns the matching child of every Option in document order. If
                // none match, the property stays as just reset.
                MultiGraphics = xml.SelectNodes("Manufacturer/Catalog/Part/Option/Swatch");
                foreach (XmlNode chidrenNode in MultiGraphics)
                {
                    // LastChild is the element's final child node, normally its text. An empty
                    // element has none and is skipped, so it leaves no empty slot, and list
                    // positions can then differ from those of other Option properties.
                    if (chidrenNode.LastChild is not null)
                        blockInfoXML.OptionSwatch = blockInfoXML.OptionSwatch + chidrenNode.LastChild.InnerText + ",";
                }

                if (!string.IsNullOrEmpty(blockInfoXML.OptionOptionGroup)) { blockInfoXML.OptionOptionGroup = ""; }
                MultiGraphics = xml.SelectNodes("Manufacturer/Catalog/Part/Option/OptionGroup");
                foreach (XmlNode chidrenNode in MultiGraphics)
                {
                    if (chidrenNode.LastChild is not null)
                        blockInfoXML.OptionOptionGroup = blockInfoXML.OptionOptionGroup + chidrenNode.LastChild.InnerText + ",";
                }

                if (!string.IsNullOrEmpty(blockInfoXML.OptionSubOption)) { blockInfoXML.OptionSubOption = ""; }
                MultiGraphics = xml.SelectNodes("Manufacturer/Catalog/Part/Option/SubOption");
                foreach (XmlNode chidrenNode in MultiGraphics)
                {
                    if (chidrenNode.LastChild is not null)
                        blockInfoXML.OptionSubOption = blockInfoXML.OptionSubOption + chidrenNode.LastChild.InnerText + ",";
                }

                if (!string.IsNullOrEmpty(blockInfoXML.OptionId)) { blockInfoXML.OptionId = ""; }
                MultiGraphics = xml.SelectNodes("Manufacturer/Catalog/Part/Option/Id");
                foreach (XmlNode chidrenNode in MultiGraphics)
                {
                    if (chidrenNode.LastChild is not null)
                        blockInfoXML.OptionId = blockInfoXML.OptionId + chidrenNode.LastChild.InnerText + ",";
                }

                if (!string.IsNullOrEmpty(blockInfoXML.OptionPrompt)) { blockInfoXML.OptionPrompt = ""; }
                MultiGraphics = xml.SelectNodes("Manufacturer/Catalog/Part/Option/Prompt");
                foreach (XmlNode chidrenNode in MultiGraphics)
                {
                    if (chidrenNode.LastChild is not null)
                        blockInfoXML.OptionPrompt = blockInfoXML.OptionPrompt + chidrenNode.LastChild.InnerText + ",";
                }

                // optionsMG is cleared only when OptionCode already held a value from an earlier
                // call. Otherwise it keeps whatever value CatalogPaletteControl had.
                if (!string.IsNullOrEmpty(blockInfoXML.OptionCode)) { blockInfoXML.OptionCode = ""; CatalogPaletteControl.optionsMG = ""; }
                MultiGraphics = xml.SelectNodes("Manufacturer/Catalog/Part/Option/Code");
                foreach (XmlNode chidrenNode in MultiGraphics)
                {
                    if (chidrenNode.LastChild is not null)
                    {
                        // Codes get a leading backslash instead of a trailing comma, so codes X
                        // and Y give "\X\Y".
                        blockInfoXML.OptionCode = blockInfoXML.OptionCode + @"\" + chidrenNode.LastChild.InnerText;
                        // A code whose first child node has the value "??" still goes into
                        // OptionCode but is left out of optionsMG.
                        if (chidrenNode.FirstChild.Value.ToString() != "??")
                        {
                            // Appending "_" and then removing the last character leaves just the
                            // code added, with no separator, so codes X and Y give optionsMG "XY".
                            CatalogPaletteControl.optionsMG = CatalogPaletteControl.optionsMG + chidrenNode.LastChild.InnerText + "_";
                            if (CatalogPaletteControl.optionsMG.Length > 0)
                                CatalogPaletteControl.optionsMG = CatalogPaletteControl.optionsMG.Remove(CatalogPaletteControl.optionsMG.Length - 1);
                        }
                    }
                }

                if (!string.IsNullOrEmpty(blockInfoXML.OptionDescription)) { blockInfoXML.OptionDescription = ""; }
                MultiGraphics = xml.SelectNodes("Manufacturer/Catalog/Part/Option/Description");
                foreach (XmlNode chidrenNode in MultiGraphics)
                {
                    if (chidrenNode.LastChild is not null)
                        blockInfoXML.OptionDescription = blockInfoXML.OptionDescription + chidrenNode.LastChild.InnerText + ",";
                }

                if (!string.IsNullOrEmpty(blockInfoXML.OptionPrice)) { blockInfoXML.OptionPrice = ""; }
                MultiGraphics = xml.SelectNodes("Manufacturer/Catalog/Part/Option/Price");
                foreach (XmlNode chidrenNode in MultiGraphics)
                {
                    if (chidrenNode.LastChild is not null)
                        blockInfoXML.OptionPrice = blockInfoXML.OptionPrice + chidrenNode.LastChild.InnerText + ",";
                }

                if (!string.IsNullOrEmpty(blockInfoXML.OptionLayer)) { blockInfoXML.OptionLayer = ""; }
                MultiGraphics = xml.SelectNodes("Manufacturer/Catalog/Part/Option/Layer");
                foreach (XmlNode chidrenNode in MultiGraphics)
                {
                    if (chidrenNode.LastChild is not null)
                        blockInfoXML.OptionLayer = blockInfoXML.OptionLayer + chidrenNode.LastChild.InnerText + ",";
                }

                if (!string.IsNullOrEmpty(blockInfoXML.OptionMaterial)) { blockInfoXML.OptionMaterial = ""; }
                MultiGraphics = xml.SelectNodes("Manufacturer/Catalog/Part/Option/Material");
                foreach (XmlNode chidrenNode in MultiGraphics)
                {
                    if (chidrenNode.LastChild is not null)
                        blockInfoXML.OptionMaterial = blockInfoXML.OptionMaterial + chidrenNode.LastChild.InnerText + ",";
                }

                if (!string.IsNullOrEmpty(blockInfoXML.OptionUserEnteredText)) { blockInfoXML.OptionUserEnteredText = ""; }
                MultiGraphics = xml.SelectNodes("Manufacturer/Catalog/Part/Option/UserEnteredText");
                foreach (XmlNode chidrenNode in MultiGraphics)
                {
                    if (chidrenNode.LastChild is not null)
                        blockInfoXML.OptionUserEnteredText = blockInfoXML.OptionUserEnteredText + chidrenNode.LastChild.InnerText + ",";
                }

                // Multi-graphic handling runs only if at least one Option has a
                // MultiGraphicInformation child; SelectSingleNode returns the first match or null.
                connCreator = xml.SelectSingleNode("Manufacturer/Catalog/Part/Option/MultiGraphicInformation");
                if (connCreator != null)
                {
                    // Same reset-and-append pattern as the option properties, across all Options.
                    // For example, MGType values "2" then "1" become "2,1,".
                    if (!string.IsNullOrEmpty(blockInfoXML.MultiGraphicInformationID)) { blockInfoXML.MultiGraphicInformationID = ""; }
                    MultiGraphics = xml.SelectNodes("Manufacturer/Catalog/Part/Option/MultiGraphicInformation/ID");
                    foreach (XmlNode chidrenNode in MultiGraphics)
                    {
                        if (chidrenNode.LastChild is not null)
                            blockInfoXML.MultiGraphicInformationID = blockInfoXML.MultiGraphicInformationID + chidrenNode.LastChild.InnerText + ",";
                    }

                    if (!string.IsNullOrEmpty(blockInfoXML.MultiGraphicInformationPartNumber)) { blockInfoXML.MultiGraphicInformationPartNumber = ""; }
                    MultiGraphics = xml.SelectNodes("Manufacturer/Catalog/Part/Option/MultiGraphicInformation/PartNumber");
                    foreach (XmlNode chidrenNode in MultiGraphics)
                    {
                        if (chidrenNode.LastChild is not null)
                            blockInfoXML.MultiGraphicInformationPartNumber = blockInfoXML.MultiGraphicInformationPartNumber + chidrenNode.LastChild.InnerText + ",";
                    }

                    if (!string.IsNullOrEmpty(blockInfoXML.MultiGraphicInformationMGT)) { blockInfoXML.MultiGraphicInformationMGT = ""; }
                    MultiGraphics = xml.SelectNodes("Manufacturer/Catalog/Part/Option/MultiGraphicInformation/MGT");
                    foreach (XmlNode chidrenNode in MultiGraphics)
                    {
                        if (chidrenNode.LastChild is not null)
                            blockInfoXML.MultiGraphicInformationMGT = blockInfoXML.MultiGraphicInformationMGT + chidrenNode.LastChild.InnerText + ",";
                    }

                    if (!string.IsNullOrEmpty(blockInfoXML.MultiGraphicInformationMGTI)) { blockInfoXML.MultiGraphicInformationMGTI = ""; }
                    MultiGraphics = xml.SelectNodes("Manufacturer/Catalog/Part/Option/MultiGraphicInformation/MGTI");
                    foreach (XmlNode chidrenNode in MultiGraphics)
                    {
                        if (chidrenNode.LastChild is not null)
                            blockInfoXML.MultiGraphicInformationMGTI = blockInfoXML.MultiGraphicInformationMGTI + chidrenNode.LastChild.InnerText + ",";
                    }

                    if (!string.IsNullOrEmpty(blockInfoXML.MultiGraphicInformationMGTN)) { blockInfoXML.MultiGraphicInformationMGTN = ""; }
                    MultiGraphics = xml.SelectNodes("Manufacturer/Catalog/Part/Option/MultiGraphicInformation/MGTN");
                    foreach (XmlNode chidrenNode in MultiGraphics)
                    {
                        if (chidrenNode.LastChild is not null)
                            blockInfoXML.MultiGraphicInformationMGTN = blockInfoXML.MultiGraphicInformationMGTN + chidrenNode.LastChild.InnerText + ",";
                    }

                    if (!string.IsNullOrEmpty(blockInfoXML.MultiGraphicInformationMGType)) { blockInfoXML.MultiGraphicInformationMGType = ""; }
                    MultiGraphics = xml.SelectNodes("Manufacturer/Catalog/Part/Option/MultiGraphicInformation/MGType");
                    foreach (XmlNode chidrenNode in MultiGraphics)
                    {
                        if (chidrenNode.LastChild is not null)
                            blockInfoXML.MultiGraphicInformationMGType = blockInfoXML.MultiGraphicInformationMGType + chidrenNode.LastChild.InnerText + ",";
                    }

                    if (!string.IsNullOrEmpty(blockInfoXML.MultiGraphicInformationMGV)) { blockInfoXML.MultiGraphicInformationMGV = ""; }
                    MultiGraphics = xml.SelectNodes("Manufacturer/Catalog/Part/Option/MultiGraphicInformation/MGV");
                    foreach (XmlNode chidrenNode in MultiGraphics)
                    {
                        if (chidrenNode.LastChild is not null)
                            blockInfoXML.MultiGraphicInformationMGV = blockInfoXML.MultiGraphicInformationMGV + chidrenNode.LastChild.InnerText + ",";
                    }

                    // Drawing names are joined with '|' rather than commas. Multigraphics2D strips
                    // the last '|' and splits on it, so this list must be built before that call.
                    if (!string.IsNullOrEmpty(blockInfoXML.MultiGraphicInformationDrawing2D)) { blockInfoXML.MultiGraphicInformationDrawing2D = ""; }
                    MultiGraphics = xml.SelectNodes("Manufacturer/Catalog/Part/Option/MultiGraphicInformation/Drawing2D");
                    foreach (XmlNode chidrenNode in MultiGraphics)
                    {
                        if (chidrenNode.LastChild is not null)
                            blockInfoXML.MultiGraphicInformationDrawing2D = blockInfoXML.MultiGraphicInformationDrawing2D + chidrenNode.LastChild.InnerText + "|";
                    }
                    // Multigraphics2D must run after Drawing2D is collected above. Multigraphics3D
                    // collects its own Drawing3D list. Both read ManufacturerCode, MGType and the
                    // Part drawing names, which this method sets earlier.
                    Multigraphics2D(xml);
                    Multigraphics3D(xml);
                }
                else
                {
                    // Without multi-graphic data, the palette's symbol arrays are emptied so an
                    // earlier part's symbols do not linger. The block-data lists are not touched
                    // here.
                    CatalogPaletteControl.mgSymbol2D = new string[] { };
                    CatalogPaletteControl.mgSymbol3D = new string[] { };
                }

                // Values are joined with no separator, so Layer elements L1 and L2 give "L1L2".
                if (!string.IsNullOrEmpty(blockInfoXML.LayerMaterialInformationLayer)) { blockInfoXML.LayerMaterialInformationLayer = ""; }
                MultiGraphics = xml.SelectNodes("Manufacturer/Catalog/Part/LayerMaterialInformation/Layer");
                foreach (XmlNode chidrenNode in MultiGraphics)
                {
                    if (chidrenNode.LastChild is not null)
                        blockInfoXML.LayerMaterialInformationLayer += chidrenNode.LastChild.InnerText;
                }

                if (!string.IsNullOrEmpty(blockInfoXML.LayerMaterialInformationMaterial)) { blockInfoXML.LayerMaterialInformationMaterial = ""; }
                MultiGraphics = xml.SelectNodes("Manufacturer/Catalog/Part/LayerMaterialInformation/Material");
                foreach (XmlNode chidrenNode in MultiGraphics)
                {
                    if (chidrenNode.LastChild is not null)
                        blockInfoXML.LayerMaterialInformationMaterial += chidrenNode.LastChild.InnerText;
                }

                // Tags come from Catalog/TagInformation, a sibling of Part, and all five elements
                // must exist or InnerText throws.
                blockInfoXML.TagInformationTag1 = xml.SelectSingleNode("Manufacturer/Catalog/TagInformation/Tag1").InnerText;
                blockInfoXML.TagInformationTag2 = xml.SelectSingleNode("Manufacturer/Catalog/TagInformation/Tag2").InnerText;
                blockInfoXML.TagInformationTag3 = xml.SelectSingleNode("Manufacturer/Catalog/TagInformation/Tag3").InnerText;
                blockInfoXML.TagInformationTag4 = xml.SelectSingleNode("Manufacturer/Catalog/TagInformation/Tag4").InnerText;
                blockInfoXML.TagInformationTag5 = xml.SelectSingleNode("Manufacturer/Catalog/TagInformation/Tag5").InnerText;

            }
            else
            {
                // When the file is missing, only a warning is shown. blockInfoXML and the palette
                // fields keep the values from the last successful read.
                MessageBox.Show("XML File not found", "Warning");
            }
        }

        /// <summary>
        /// Turns the '|'-joined Drawing2D names into 2D BlockData entries. Name i takes X, Y, Z and
        /// angle from positions 4i to 4i+3 of the flattened Drawing2DOffset list, and the names
        /// also become CatalogPaletteControl.mgSymbol2D. Entries are appended to mgBlocksData2D,
        /// which this method does not clear first.
        /// </summary>
        private static void Multigraphics2D(XmlDocument xml)
        {
            try
            {
                List<string> tempMGlist = new List<string>();

                if (!string.IsNullOrEmpty(blockInfoXML.MultiGraphicInformationDrawing2D))
                {
                    // Removes the trailing '|' left by ReadXMLFile so Split yields no empty last
                    // entry: "a|b|" becomes "a|b" and then ["a","b"].
                    blockInfoXML.MultiGraphicInformationDrawing2D = blockInfoXML.MultiGraphicInformationDrawing2D.Remove(blockInfoXML.MultiGraphicInformationDrawing2D.Length - 1, 1);
                    XmlNodeList MultiGraphics = null;
                    tempMGlist = blockInfoXML.MultiGraphicInformationDrawing2D.Split('|').ToList();
                    // The same split becomes the palette's 2D symbol list, so mgSymbol2D and the
                    // per-name blocks share the same order.
                    CatalogPaletteControl.mgSymbol2D = blockInfoXML.MultiGraphicInformationDrawing2D.Split('|');

                    // The offset string is rebuilt from the XML on each call, after clearing any
                    // value from the previous file.
                    if (!string.IsNullOrEmpty(blockInfoXML.MultiGraphicInformationDrawing2DOffset)) blockInfoXML.MultiGraphicInformationDrawing2DOffset = "";
                    MultiGraphics = xml.SelectNodes("Manufacturer/Catalog/Part/Option/MultiGraphicInformation/Drawing2DOffset");
                    foreach (XmlNode chidrenNode in MultiGraphics)
                    {
                        if (chidrenNode.LastChild is not null)
                        {
                            // Strips leading '|' from each node's text, writes the trimmed text
                            // back into the loaded XmlDocument, then appends it with a '|'
                            // separator.
                            chidrenNode.LastChild.InnerText = chidrenNode.LastChild.InnerText.TrimStart('|');
                            blockInfoXML.MultiGraphicInformationDrawing2DOffset = blockInfoXML.MultiGraphicInformationDrawing2DOffset + chidrenNode.LastChild.InnerText + "|";
                        }
                    }

                    // After the outer separators are trimmed, '|' between nodes and ';' inside a
                    // node both act as separators. Nodes "1;2;0;90" and "|5;0;0;0" therefore
                    // flatten to eight values: 1,2,0,90,5,0,0,0.
                    blockInfoXML.MultiGraphicInformationDrawing2DOffset = blockInfoXML.MultiGraphicInformationDrawing2DOffset?.TrimStart('|') ?? "";
                    blockInfoXML.MultiGraphicInformationDrawing2DOffset = blockInfoXML.MultiGraphicInformationDrawing2DOffset?.TrimEnd('|') ?? "";
                    string offset = blockInfoXML.MultiGraphicInformationDrawing2DOffset?.Replace("|", ";") ?? "";
                    string[] offsetValue = { };
                    List<string> tempMGlist1 = offset.Split(';').ToList();
                    // For manufacturer code HON, or when the first comma-separated MGType value is
                    // "2", the part's own Drawing2D file is added first at the origin with angle
                    // 0, ahead of the per-symbol blocks. MGType "2,1," splits to "2","1","" and
                    // matches.
                    if (blockInfoXML.ManufacturerCode == "HON" || blockInfoXML.MultiGraphicInformationMGType.Split(',')[0] == "2")
                    {
                        CatalogPaletteControl.BlockData blockData = new CatalogPaletteControl.BlockData();
                        // The part drawing name gets ".dxf" appended, just like the symbol names
                        // below.
                        blockData.BlockName = blockInfoXML.PartDrawing2D + ".dxf";
                        blockData.InsertionPoint = new Point3d(0, 0, 0);
                        blockData.Angle = 0;
                        CatalogPaletteControl.mgBlocksData2D.Add(blockData);
                    }

                    offsetValue = tempMGlist1.ToArray();

                    // offsetIndex advances by four per name, so name i reads slots 4i to 4i+3.
                    int offsetIndex = 0;
                    for (int i = 0; i < tempMGlist.Count(); i++)
                    {
                        CatalogPaletteControl.BlockData blockData = new CatalogPaletteControl.BlockData();
                        blockData.BlockName = tempMGlist[i] + ".dxf";
                        List<string> tempArray = new List<string>();
                        // If the list is too short for this name, the whole offset array is
                        // replaced by 4i+4 zeros, so this name and every later one sit at (0,0,0)
                        // with angle 0. With two names and six values, the first name uses values
                        // 0 to 3 and the second gets the origin. An empty offset string splits to
                        // one empty entry, so even the first name lands here.
                        if ((offsetIndex + 4) > offsetValue.Length)
                        {
                            int totalCount = offsetIndex + 4;
                            tempArray = offsetValue.ToList();
                            tempArray.Clear();
                            for (int j = 0; j < totalCount; j++)
                            {
                                tempArray.Add("0");
                            }
                        }
                        if (tempArray.Count > 0)
                        {
                            offsetValue = tempArray.ToArray();
                        }
                        blockData.InsertionPoint = new Point3d(Convert.ToDouble(offsetValue[offsetIndex]),
                            Convert.ToDouble(offsetValue[(1 + offsetIndex)]), Convert.ToDouble(offsetValue[(2 + offsetIndex)]));
                        blockData.Angle = Convert.ToDouble(offsetValue[(3 + offsetIndex)]);
                        offsetIndex = offsetIndex + 4;

                        CatalogPaletteControl.mgBlocksData2D.Add(blockData);
                    }
                    Array.Clear(offsetValue, 0, offsetValue.Length);
                }
                else
                {
                    // With no drawing names, only the 2D symbol array is emptied and no blocks are
                    // added.
                    CatalogPaletteControl.mgSymbol2D = new string[] { };
                }
                tempMGlist.Clear();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Builds 3D BlockData entries the same way Multigraphics2D builds 2D ones. It collects the
        /// Drawing3D names from the XML itself and gives each per-symbol block a default height
        /// from PartDefaultHeight. Names go to mgSymbol3D, and blocks are appended to
        /// mgBlocksData3D, which is not cleared here.
        /// </summary>
        private static void Multigraphics3D(XmlDocument xml)
        {
            try
            {
                List<string> tempMGlist = new List<string>();
                XmlNodeList MultiGraphics = null;
                // Drawing3D is gathered here rather than in ReadXMLFile. Names are joined with
                // '|', and the trailing one is removed below.
                if (!string.IsNullOrEmpty(blockInfoXML.MultiGraphicInformationDrawing3D)) blockInfoXML.MultiGraphicInformationDrawing3D = "";
                MultiGraphics = xml.SelectNodes("Manufacturer/Catalog/Part/Option/MultiGraphicInformation/Drawing3D");
                foreach (XmlNode chidrenNode in MultiGraphics)
                {
                    if (chidrenNode.LastChild is not null)
                        blockInfoXML.MultiGraphicInformationDrawing3D = blockInfoXML.MultiGraphicInformationDrawing3D + chidrenNode.LastChild.InnerText + "|";
                }

                if (!string.IsNullOrEmpty(blockInfoXML.MultiGraphicInformationDrawing3D))
                {
                    // "a|b|" becomes "a|b", so the split yields exactly one entry per Drawing3D
                    // element that had content.
                    blockInfoXML.MultiGraphicInformationDrawing3D = blockInfoXML.MultiGraphicInformationDrawing3D.Remove(blockInfoXML.MultiGraphicInformationDrawing3D.Length - 1, 1);
                    tempMGlist = blockInfoXML.MultiGraphicInformationDrawing3D.Split('|').ToList();
                    // Shares order with the per-name 3D blocks built below.
                    CatalogPaletteControl.mgSymbol3D = blockInfoXML.MultiGraphicInformationDrawing3D.Split('|');

                    if (!string.IsNullOrEmpty(blockInfoXML.MultiGraphicInformationDrawing3DOffset)) blockInfoXML.MultiGraphicInformationDrawing3DOffset = "";
                    MultiGraphics = xml.SelectNodes("Manufacturer/Catalog/Part/Option/MultiGraphicInformation/Drawing3DOffset");
                    foreach (XmlNode chidrenNode in MultiGraphics)
                    {
                        if (chidrenNode.LastChild is not null)
                        {
                            // As in 2D, leading '|' is stripped from each node's text, the text is
                            // written back into the document, and it is joined with '|'.
                            chidrenNode.LastChild.InnerText = chidrenNode.LastChild.InnerText.TrimStart('|');
                            blockInfoXML.MultiGraphicInformationDrawing3DOffset = blockInfoXML.MultiGraphicInformationDrawing3DOffset + chidrenNode.LastChild.InnerText + "|";
                        }
                    }

                    // Flattening follows the 2D rule: node separators and ';' inside a node both
                    // split values.
                    blockInfoXML.MultiGraphicInformationDrawing3DOffset = blockInfoXML.MultiGraphicInformationDrawing3DOffset?.TrimStart('|') ?? "";
                    blockInfoXML.MultiGraphicInformationDrawing3DOffset = blockInfoXML.MultiGraphicInformationDrawing3DOffset?.TrimEnd('|') ?? "";
                    string offset = blockInfoXML.MultiGraphicInformationDrawing3DOffset?.Replace("|", ";") ?? "";
                    string[] offsetValue = { };
                    List<string> tempMGlist1 = offset.Split(';').ToList();

                    // Same rule as in 2D: HON or a first MGType of "2" adds the part's Drawing3D
                    // file at the origin first. That extra block gets no Default3DHt assignment.
                    if (blockInfoXML.ManufacturerCode == "HON" || blockInfoXML.MultiGraphicInformationMGType.Split(',')[0] == "2")
                    {
                        CatalogPaletteControl.BlockData blockData = new CatalogPaletteControl.BlockData();
                        blockData.BlockName = blockInfoXML.PartDrawing3D + ".dxf";
                        blockData.InsertionPoint = new Point3d(0, 0, 0);
                        blockData.Angle = 0;
                        CatalogPaletteControl.mgBlocksData3D.Add(blockData);
                    }

                    offsetValue = tempMGlist1.ToArray();

                    int offsetIndex = 0;
                    for (int i = 0; i < tempMGlist.Count(); i++)
                    {
                        CatalogPaletteControl.BlockData blockData = new CatalogPaletteControl.BlockData();
                        blockData.BlockName = tempMGlist[i] + ".dxf";
                        List<string> tempArray = new List<string>();
                        // Same zero-fill as in 2D: once the offsets run out, this block and all
                        // later 3D blocks sit at the origin with angle 0.
                        if ((offsetIndex + 4) > offsetValue.Length)
                        {
                            int totalCount = offsetIndex + 4;
                            tempArray = offsetValue.ToList();
                            tempArray.Clear();
                            for (int j = 0; j < totalCount; j++)
                            {
                                tempArray.Add("0");
                            }
                        }
                        if (tempArray.Count > 0)
                        {
                            offsetValue = tempArray.ToArray();
                        }
                        blockData.InsertionPoint = new Point3d(Convert.ToDouble(offsetValue[offsetIndex]),
                            Convert.ToDouble(offsetValue[(1 + offsetIndex)]), Convert.ToDouble(offsetValue[(2 + offsetIndex)]));
                        blockData.Angle = Convert.ToDouble(offsetValue[(3 + offsetIndex)]);
                        // Every per-symbol block gets the same default height. An empty
                        // PartDefaultHeight gives 0, and non-numeric text throws into the catch
                        // below.
                        if (blockInfoXML.PartDefaultHeight != "")
                            blockData.Default3DHt = Convert.ToDouble(blockInfoXML.PartDefaultHeight);
                        else
                            blockData.Default3DHt = 0;
                        offsetIndex = offsetIndex + 4;

                        CatalogPaletteControl.mgBlocksData3D.Add(blockData);
                    }
                    Array.Clear(offsetValue, 0, offsetValue.Length);
                }
                else
                {
                    // No Drawing3D names were found, so the 3D symbol array is emptied and no 3D
                    // blocks are added.
                    CatalogPaletteControl.mgSymbol3D = new string[] { };
                }
                tempMGlist.Clear();
            }
            catch (System.Exception ex)
            {
                // As in 2D, the message is shown and blocks already appended remain in
                // mgBlocksData3D.
                MessageBox.Show(ex.Message);
            }
        }
    }
}
