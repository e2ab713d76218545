/*
 * Serializes one manufacturer, catalog and part selection to an indented XML file, together with
 * the part's options, layer-material pairs, tags, swatches and error details. It also writes a
 * separate file listing the option groups available for a part, and reads the manufacturer format
 * back into a ManufactureInformation. Both export methods stream elements through an XmlTextWriter
 * in a fixed nesting order, and both write to the shared m_outputFile field. Import loads the
 * whole file into an XmlDocument and pulls out each section by tag name, filling the result in the
 * order manufacturer, catalog, part, options, tags. Import catches system exceptions and returns
 * what it has built, while both export methods close the writer and rethrow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;


namespace EnterpriseManagerControl.v8
{
    /// <summary>
    /// Holds only the two file paths between calls, so one instance can export and import
    /// repeatedly; the export methods may replace the output path as they run.
    /// </summary>
    public class XMLGenerator
    {
        /// <summary>
        /// Destination of the next export. An empty string makes Export look up a default path and
        /// keep it here, so later Export calls reuse that path instead of looking it up again.
        /// </summary>
        private string m_outputFile = "";
        /// <summary>
        /// Only stored and exposed through InputFile; Import takes its path as an argument and does
        /// not read this field.
        /// </summary>
        private string m_inputFile = "";

        /// <summary>
        /// Either path may be empty; an empty output path is resolved by Export when it first needs
        /// it. No validation or file access happens here.
        /// </summary>
        public XMLGenerator(string in_inputFile, string in_outputFile)
        {
            m_inputFile = in_inputFile;
            m_outputFile = in_outputFile;
        }

        public delegate void ErrorEventHandler(object sender, EventArgs e);
        public event ErrorEventHandler ErrorChanged;
        /// <summary>
        /// Raises ErrorChanged with this instance as sender; when no handler is attached the event
        /// field is null and nothing happens. Because the method is protected virtual, a derived
        /// class can raise the event or add behaviour around the notification.
        /// </summary>
        protected virtual void OnError(EventArgs e)
        {
            if (ErrorChanged != null)
                ErrorChanged(this, e);
        }

        /// <summary>
        /// Writes the file in one pass, so element order matters. Manufacturer holds Id, Code, Name
        /// and Catalog; Catalog holds its own fields, Part, then TagInformation and the swatch
        /// list; ErrorInformation follows Catalog inside Manufacturer. CETbasePartPrice only adds a
        /// BasePrice element when it is non-empty. CatalogInfo, PartInformation, SwatchCollection
        /// and ErrorInformation are dereferenced without null checks, while a null
        /// LayerandMaterialInformation or TagInformation just omits its block.
        /// </summary>
        public void Export(ManufactureInformation MfgInformation, string CETbasePartPrice = "")
        {
            XmlTextWriter xmlTW = null;
            try
            {
                // The default is resolved here rather than in the constructor, and the result is
                // cached in m_outputFile, so only the first export without a path asks Utilities
                // for one.
                if(m_outputFile == "")
                {
                    m_outputFile = Utilities.GetMFGExportFile(CatalogReaderControl.theMainControl.CallingApplication);
                }
                

                // A null encoding makes XmlTextWriter write UTF-8 and leave the encoding attribute
                // out of the declaration. The file is created or overwritten at once, so a failure
                // later in this method leaves a partially written file behind.
                xmlTW = new XmlTextWriter(m_outputFile, null);
                xmlTW.WriteStartDocument();
                // Formatting is switched to Indented after the declaration is written; it still
                // applies to every element written afterwards.
                xmlTW.Formatting = Formatting.Indented;
                // These two leading comment nodes record the local export time and the destination
                // path. Import skips comment nodes, so they carry no data.
                xmlTW.WriteComment(DateTime.Now.ToString());
                xmlTW.WriteComment(m_outputFile);
                xmlTW.WriteStartElement("Manufacturer");
                xmlTW.WriteElementString("Id", MfgInformation.ID.ToString());
                xmlTW.WriteElementString("Code", MfgInformation.Code);
                xmlTW.WriteElementString("Name", MfgInformation.Name);
                xmlTW.WriteStartElement("Catalog");
                xmlTW.WriteElementString("Id", MfgInformation.CatalogInfo.ID.ToString());
                xmlTW.WriteElementString("Code", MfgInformation.CatalogInfo.Code);
                xmlTW.WriteElementString("Name", MfgInformation.CatalogInfo.Name);
                xmlTW.WriteElementString("Description", MfgInformation.CatalogInfo.Description);
                xmlTW.WriteElementString("Version", MfgInformation.CatalogInfo.Version);
                xmlTW.WriteElementString("StartDate", MfgInformation.CatalogInfo.StartDate);
                xmlTW.WriteElementString("EndDate", MfgInformation.CatalogInfo.EndDate);
                xmlTW.WriteElementString("TableOfContentsPath", MfgInformation.CatalogInfo.TOCPath);
                xmlTW.WriteElementString("Notes", MfgInformation.CatalogInfo.Notes);
                // Part stays open until after OptioningComplete and the optional
                // LayerMaterialInformation block, so every Option element is a child of Part.
                xmlTW.WriteStartElement("Part");
                xmlTW.WriteElementString("PriceLine", MfgInformation.PartInformation.PriceLine.ToString());
                xmlTW.WriteElementString("Reoption", MfgInformation.PartInformation.Reoption.ToString());
                xmlTW.WriteElementString("RegenerateImage", MfgInformation.PartInformation.RegenerateImage.ToString());
                xmlTW.WriteElementString("Id", MfgInformation.PartInformation.ID.ToString());
                // This comment node lands inside Part between Id and Quantity. Any reader that
                // walks Part's children has to skip non-element nodes, as Import does.
                xmlTW.WriteComment("Calling application is responsible for handling the quantity value. ");
                xmlTW.WriteElementString("Quantity", MfgInformation.PartInformation.Quantity.ToString());
                xmlTW.WriteElementString("Name", MfgInformation.PartInformation.Name);
                xmlTW.WriteElementString("Description", MfgInformation.PartInformation.Description);
                string strListPrice = string.Format("{0:0.00}", MfgInformation.PartInformation.ListPrice);
                xmlTW.WriteElementString("ListPrice", strListPrice);
                //CET SPECIFIC 
                if(CETbasePartPrice != "")
                {
                    // BasePrice goes right after ListPrice and is written exactly as the caller
                    // passed it, without the 0.00 formatting applied to ListPrice.
                    xmlTW.WriteComment("CET Specific information here because ListPrice contains option pricing also.");
                    xmlTW.WriteElementString("BasePrice", CETbasePartPrice);
                }
                xmlTW.WriteElementString("PriceZone", MfgInformation.PartInformation.PriceZone.ToString());
                xmlTW.WriteElementString("PriceZoneDescription", MfgInformation.PartInformation.PriceZoneDescription.ToString());
                xmlTW.WriteElementString("VendorCode", MfgInformation.PartInformation.VendorCode);
                xmlTW.WriteElementString("GenericCode", MfgInformation.PartInformation.GenericCode);
                xmlTW.WriteElementString("PartType", MfgInformation.PartInformation.PartType.ToString());
                xmlTW.WriteElementString("Weight", MfgInformation.PartInformation.Weight);
                xmlTW.WriteElementString("Volume", MfgInformation.PartInformation.Volume);
                xmlTW.WriteElementString("Height", MfgInformation.PartInformation.Height);
                xmlTW.WriteElementString("Width", MfgInformation.PartInformation.Width);
                xmlTW.WriteElementString("Depth", MfgInformation.PartInformation.Depth);
                xmlTW.WriteElementString("PackageCount", MfgInformation.PartInformation.PackageCount);
                xmlTW.WriteElementString("DefaultHeight", MfgInformation.PartInformation.DefaultHeight);
                xmlTW.WriteElementString("CustomerTag", MfgInformation.PartInformation.CustomerTag);
                xmlTW.WriteElementString("InstallHeight", MfgInformation.PartInformation.InstallHeight);
                // MediaFiles is written through ToString, so the element text is whatever that
                // member's type produces.
                xmlTW.WriteElementString("MediaFile", MfgInformation.PartInformation.MediaFiles.ToString());
                xmlTW.WriteElementString("LockCount", MfgInformation.PartInformation.LockCount);
                xmlTW.WriteElementString("Dimensions", MfgInformation.PartInformation.Dimensions);
                xmlTW.WriteElementString("PackageType", MfgInformation.PartInformation.PackageType);
                // Only the image name is exported; Import puts it back into
                // ImageInformation.ImageName.
                xmlTW.WriteElementString("ImageFile", MfgInformation.PartInformation.ImageInformation.ImageName);
                xmlTW.WriteElementString("DXFFile", MfgInformation.PartInformation.DXFFile);
                xmlTW.WriteElementString("Drawing2D", MfgInformation.PartInformation.Drawing2D);
                xmlTW.WriteElementString("Drawing3D", MfgInformation.PartInformation.Drawing3D);
                // These short-named fields are copied verbatim as strings, and Import reads each
                // one back under the same element name.
                xmlTW.WriteElementString("AON", MfgInformation.PartInformation.AON);
                xmlTW.WriteElementString("PON", MfgInformation.PartInformation.PON);
                xmlTW.WriteElementString("POD", MfgInformation.PartInformation.POD);
                xmlTW.WriteElementString("QT", MfgInformation.PartInformation.QT);
                xmlTW.WriteElementString("IT", MfgInformation.PartInformation.IT);
                xmlTW.WriteElementString("T", MfgInformation.PartInformation.T);
                xmlTW.WriteElementString("DH", MfgInformation.PartInformation.DH);
                xmlTW.WriteElementString("CONN", MfgInformation.PartInformation.CONN);
                xmlTW.WriteElementString("OptionGroups", MfgInformation.PartInformation.OptionGroups);
                // Each option becomes one Option element under Part.
                // ExportOptionGroupCollectionInformation uses the same child names, but only this
                // loop adds MaterialRotation, UserEnteredText and the MultiGraphicInformation
                // block.
                foreach (PartOptions po in MfgInformation.PartInformation.PartOptions)
                {
                    xmlTW.WriteStartElement("Option");
                    // Swatch appears only when the option has a swatch image name. SwatchImage,
                    // which holds the file path, appears only when SwatchAvailable also returns
                    // true. An option with an empty name gets neither element, even if it has a
                    // path.
                    if (po.SwatchData.ImageName != "")
                    {
                        xmlTW.WriteElementString("Swatch", po.SwatchData.ImageName);
                        if (po.SwatchAvailable())
                        {
                            xmlTW.WriteElementString("SwatchImage", po.SwatchData.FilePath);
                        }
                    }
                    xmlTW.WriteElementString("OptionGroup", po.OptionGroup);
                    xmlTW.WriteElementString("SubOption", po.SubOption);
                    xmlTW.WriteElementString("Id", po.OptionID.ToString());
                    xmlTW.WriteElementString("Prompt", po.Prompt);
                    xmlTW.WriteElementString("Code", po.Code);
                    xmlTW.WriteElementString("Description", po.Description);
                    xmlTW.WriteElementString("Price", po.Price);
                    xmlTW.WriteElementString("Layer", po.Layer);
                    xmlTW.WriteElementString("Material", po.Material);
                    xmlTW.WriteElementString("MaterialRotation", po.MaterialRotation.ToString());
                    xmlTW.WriteElementString("UserEnteredText", po.UserEnteredText);
                    // The drawing block is written only when DrawingInformation reports itself
                    // non-empty. It nests the ID, part number, type and the 2D and 3D drawing
                    // paths with their offsets inside MultiGraphicInformation.
                    if (po.DrawingInformation.isEmpty() == false)
                    {
                        xmlTW.WriteStartElement("MultiGraphicInformation");
                        xmlTW.WriteElementString("ID", (po.DrawingInformation.ID.ToString()));
                        xmlTW.WriteElementString("PartNumber", po.DrawingInformation.PartNumber);
                        xmlTW.WriteElementString("MGT", po.DrawingInformation.MGT);
                        xmlTW.WriteElementString("MGRI", po.DrawingInformation.MGRI);
                        xmlTW.WriteElementString("MGTN", po.DrawingInformation.MGTN);
                        // This comment node documents the numeric meaning of MGType for anyone
                        // reading the file; the value itself follows as MGType's ToString text.
                        xmlTW.WriteComment("Knoll == 1 and HON == 2. ");
                        xmlTW.WriteElementString("MGType", po.DrawingInformation.MGType.ToString());
                        xmlTW.WriteElementString("MGV", po.DrawingInformation.MGV);
                        xmlTW.WriteElementString("Drawing2D", po.DrawingInformation.Drawing2D);
                        xmlTW.WriteElementString("Drawing2DOffset", po.DrawingInformation.Drawing2DOffset);
                        xmlTW.WriteElementString("Drawing3D", po.DrawingInformation.Drawing3D);
                        xmlTW.WriteElementString("Drawing3DOffset", po.DrawingInformation.Drawing3DOffset);
                        // DXFBlockInformation is skipped when the listing is empty, so its absence
                        // means zero entries.
                        if (po.DrawingInformation.MultiGraphicPartsListing.Count > 0)
                        {
                            xmlTW.WriteStartElement("DXFBlockInformation");
                            // Each key/value entry becomes a File and BlockName_GUID_Offset
                            // sibling pair with no wrapper per entry, so pairing is by order: two
                            // entries give File, BlockName_GUID_Offset, File,
                            // BlockName_GUID_Offset.
                            foreach (var content in po.DrawingInformation.MultiGraphicPartsListing)
                            {
                                xmlTW.WriteElementString("File", content.Key);
                                xmlTW.WriteElementString("BlockName_GUID_Offset", content.Value);
                            }
                            xmlTW.WriteEndElement();
                        }
                        xmlTW.WriteEndElement();
                    }
                    xmlTW.WriteEndElement();
                }
                // OptionCount is the number of options just written, so three Option elements give
                // OptionCount 3. This element and OptioningComplete come after the options, and
                // Import stops scanning Part when it reaches OptioningComplete.
                xmlTW.WriteElementString("OptionCount", MfgInformation.PartInformation.PartOptions.Count().ToString());
                xmlTW.WriteElementString("OptioningComplete", MfgInformation.PartInformation.OptionsComplete.ToString());
                if (MfgInformation.LayerandMaterialInformation != null)
                {
                    xmlTW.WriteStartElement("LayerMaterialInformation");
                    // Layers and Materials are treated as parallel lists only when their counts
                    // match; entry x of each is then written as an adjacent Layer and Material
                    // pair.
                    if (MfgInformation.LayerandMaterialInformation.Layers.Count == MfgInformation.LayerandMaterialInformation.Materials.Count)
                    {
                        for (int x = 0; x < MfgInformation.LayerandMaterialInformation.Layers.Count; x++)
                        {
                            string layer = MfgInformation.LayerandMaterialInformation.Layers[x];
                            string material = MfgInformation.LayerandMaterialInformation.Materials[x];
                            // In the paired case only the material's file name is kept, without
                            // directory or extension, so textures\oak.png becomes oak.
                            material = Path.GetFileNameWithoutExtension(material);
                            xmlTW.WriteElementString("Layer", layer);
                            xmlTW.WriteElementString("Material", material);
                        }
                    }
                    else
                    {
                        // With mismatched counts no pairing is attempted. All layers are written
                        // first, then all materials with their full values, so two layers and
                        // three materials give five elements.
                        foreach (string s in MfgInformation.LayerandMaterialInformation.Layers)
                        {
                            xmlTW.WriteElementString("Layer", s);
                        }
                        foreach (string s in MfgInformation.LayerandMaterialInformation.Materials)
                        {
                            xmlTW.WriteElementString("Material", s);
                        }
                    }
                    xmlTW.WriteEndElement();
                }
                // Closes Part, so the TagInformation and swatch entries that follow are children
                // of Catalog, not of Part.
                xmlTW.WriteEndElement();
                // Tag information is optional; a null value simply leaves the element out.
                if (MfgInformation.TagInformation != null)
                {
                    xmlTW.WriteStartElement("TagInformation");
                    xmlTW.WriteElementString("Tag1", MfgInformation.TagInformation.Tag1);
                    xmlTW.WriteElementString("Tag2", MfgInformation.TagInformation.Tag2);
                    xmlTW.WriteElementString("Tag3", MfgInformation.TagInformation.Tag3);
                    xmlTW.WriteElementString("Tag4", MfgInformation.TagInformation.Tag4);
                    xmlTW.WriteElementString("Tag5", MfgInformation.TagInformation.Tag5);
                    xmlTW.WriteEndElement();
                }
                // Each swatch entry gets its own Swatch element. The inner Swatch child carries
                // the dictionary key and is written only when the entry has an image name, while
                // EnterpriseID is always written.
                foreach (KeyValuePair<string, ImageData> kvp in MfgInformation.SwatchCollection)
                {
                    string key = kvp.Key;
                    ImageData value = kvp.Value;
                    xmlTW.WriteStartElement("Swatch");
                    if (value.ImageName != "")
                    {
                        xmlTW.WriteElementString("Swatch", key);
                    }
                    xmlTW.WriteElementString("EnterpriseID", value.EnterpriseId.ToString());
                    xmlTW.WriteEndElement();
                }
                // Closes Catalog and leaves Manufacturer open for ErrorInformation.
                xmlTW.WriteEndElement();
                // ErrorInformation is never ended explicitly; Close ends it together with
                // Manufacturer.
                xmlTW.WriteStartElement("ErrorInformation");
                xmlTW.WriteElementString("Code", MfgInformation.ErrorInformation.Code);
                xmlTW.WriteElementString("Message", MfgInformation.ErrorInformation.Message);
                // Close writes the end tags of every element still open and releases the file, so
                // it must remain the last call; any write after it would throw.
                xmlTW.Close();
            }
            catch (SystemException ex)
            {
                // xmlTW is still null if the path lookup or the writer constructor failed, which
                // is why it is checked here. Closing releases the file handle and keeps whatever
                // had been written before the failure.
                if (xmlTW != null)
                {
                    xmlTW.Close();
                }
                // The exception is passed on to the caller without logging, unlike in the
                // option-group export.
                throw ex; 
            }
        }

        /// <summary>
        /// Writes every option group of a part, with its options, to the option-collection export
        /// file. The root AvailablePartOptions carries the group count and the enterprise, catalog
        /// and part identifiers, followed by one OptionGroupCollection per group.
        /// </summary>
        public void ExportOptionGroupCollectionInformation(AvailableOptionCollection in_Collection)
        {
            XmlTextWriter xmlTW = null;
            try
            {
                // The path always comes from Utilities and replaces whatever m_outputFile held.
                // OutputFile then returns it, and a later Export on this instance writes there
                // because the field is no longer empty.
                m_outputFile = Utilities.GetOptionCollectionExportFile();
                xmlTW = new XmlTextWriter(m_outputFile, null);
                xmlTW.WriteStartDocument();
                xmlTW.Formatting = Formatting.Indented;
                xmlTW.WriteStartElement("AvailablePartOptions");
                // An attribute has to be written right after WriteStartElement, before any child
                // content; moving it below the first WriteElementString would make the writer
                // throw InvalidOperationException.
                xmlTW.WriteAttributeString("Count", in_Collection.GroupCollection.Count.ToString());
                xmlTW.WriteElementString("EnterpriseId", in_Collection.EnterpriseId.ToString());
                xmlTW.WriteElementString("EnterpriseCode", in_Collection.EnterpriseCode);
                xmlTW.WriteElementString("CatalogId", in_Collection.CatalogId.ToString());
                xmlTW.WriteElementString("CatalogCode", in_Collection.CatalogCode);
                xmlTW.WriteElementString("PartNumber", in_Collection.PartNumber);
                foreach (OptionGroupCollection coll in in_Collection.GroupCollection)
                {
                    xmlTW.WriteStartElement("OptionGroupCollection");
                    // GroupNumber appears twice, once as the ID attribute and once as a child
                    // element. The Count attribute is the number of options in this group, for
                    // example 4 for a group with four options.
                    xmlTW.WriteAttributeString("ID", coll.GroupNumber);
                    xmlTW.WriteAttributeString("Count", coll.OptionList.Count().ToString());
                    xmlTW.WriteElementString("GroupNumber", coll.GroupNumber);
                    xmlTW.WriteElementString("Prompt", coll.Prompt);
                    // These options carry only a subset of the fields Export writes, with no
                    // MaterialRotation, UserEnteredText or drawing block.
                    foreach (PartOptions po in coll.OptionList)
                    {
                        xmlTW.WriteStartElement("Option");
                        if (po.SwatchData.ImageName != "")
                        {
                            xmlTW.WriteElementString("Swatch", po.SwatchData.ImageName);
                            if (po.SwatchAvailable())
                            {
                                xmlTW.WriteElementString("SwatchImage", po.SwatchData.FilePath);
                            }
                        }
                        xmlTW.WriteElementString("OptionGroup", po.OptionGroup);
                        xmlTW.WriteElementString("SubOption", po.SubOption);
                        xmlTW.WriteElementString("Id", po.OptionID.ToString());
                        xmlTW.WriteElementString("Prompt", po.Prompt);
                        xmlTW.WriteElementString("Code", po.Code);
                        xmlTW.WriteElementString("Description", po.Description);
                        xmlTW.WriteElementString("Price", po.Price);
                        xmlTW.WriteElementString("Layer", po.Layer);
                        xmlTW.WriteElementString("Material", po.Material);
                        xmlTW.WriteEndElement();
                    }
                    // TimeStamp follows the group's options, so it is always the last child of
                    // each OptionGroupCollection, written in the TimeStamp member's ToString form.
                    xmlTW.WriteElementString("TimeStamp", coll.TimeStamp.ToString());
                    xmlTW.WriteEndElement();
                }
                // Ends the root element; Close then finishes the document.
                xmlTW.WriteEndElement();
                xmlTW.Close();
            }
            catch(Exception ex)
            {
                // Any exception type is caught here, not only SystemException. Its full text is
                // logged, the writer is closed, and the exception is rethrown unchanged.
                Global.logger.Error("Problems with exporting option group collection information. " + ex.ToString());
                if (xmlTW != null)
                {
                    xmlTW.Close();
                }
                throw;
            }
        }

        /// <summary>
        /// Rebuilds a ManufactureInformation from a file in Export's layout, finding each section
        /// by tag name anywhere in the document rather than walking the tree. Names are matched
        /// exactly and case-sensitively, and any element that is missing or not matched leaves its
        /// property at the new object's initial value. A SystemException such as a missing file,
        /// malformed XML or an unconvertible number is logged, and the partly filled result is
        /// returned.
        /// </summary>
        public ManufactureInformation Import(string in_inputFile)
        {
            // Created before the try so the catch can return it. Fields are assigned section by
            // section, so a failure in the part section still returns the manufacturer and catalog
            // data already set.
            ManufactureInformation output = new ManufactureInformation();
            try
            {
                string strTemporaryValue = "";
                XmlDocument doc = new XmlDocument();
                // Load reads and parses the whole file; a missing file or malformed XML throws
                // here, and the method then returns a freshly constructed object.
                doc.Load(in_inputFile);
                // GetElementsByTagName searches all descendants in document order; this variable
                // is reused as the node list for each later section.
                XmlNodeList Manufacturer = doc.GetElementsByTagName("Manufacturer");
                

                for (int i = 0; i < Manufacturer.Count; i++)
                {
                    XmlNode node = Manufacturer.Item(i);
                    XmlNodeList elementList = node.ChildNodes;
                    for (int j = 0; j < elementList.Count; j++)
                    {
                        // Only element children are considered, so comment nodes such as those
                        // Export writes inside Part are never matched against field names.
                        if (elementList[j].NodeType == XmlNodeType.Element)
                        {
                            if (elementList[j].Name == "Id")
                            {
                                // Id is read from its first child node's value rather than
                                // InnerText, so <Id>42</Id> yields 42. An empty <Id/> has no
                                // children, so ID keeps its initial value and only the local
                                // string is set to a marker.
                                if (elementList[j].ChildNodes.Count > 0)
                                {
                                    strTemporaryValue = elementList[j].ChildNodes[0].Value;
                                    output.ID = Convert.ToUInt64(strTemporaryValue);
                                }
                                else
                                {
                                    strTemporaryValue = "Missing Code !";
                                }

                            }
                            if (elementList[j].Name == "Code")
                            {
                                strTemporaryValue = elementList[j].InnerText;
                                output.Code = strTemporaryValue;
                            }
                            if (elementList[j].Name == "Name")
                            {
                                strTemporaryValue = elementList[j].InnerText;
                                output.Name = strTemporaryValue;
                            }
                            // Catalog is written after Id, Code and Name, so reaching it means the
                            // manufacturer fields are done. Pushing i and j past their counts ends
                            // both loops, so only the first Manufacturer element is read.
                            if (elementList[j].Name == "Catalog")
                            {
                                //go to the next element / catalog
                                i = Manufacturer.Count + 1;
                                j = elementList.Count + 1;
                            }
                        }
                    }

                }

                // The catalog section scans the first Catalog element's children the same way and
                // stops at the nested Part element; TagInformation and the swatches come after
                // Part and are never reached here.
                Manufacturer = doc.GetElementsByTagName("Catalog");
                CatalogInformation catalogInformation = new CatalogInformation();
                for (int i = 0; i < Manufacturer.Count; i++)
                {
                    XmlNode node = Manufacturer.Item(i);
                    XmlNodeList elementList = node.ChildNodes;
                    for (int j = 0; j < elementList.Count; j++)
                    {
                        if (elementList[j].NodeType == XmlNodeType.Element)
                        {
                            if (elementList[j].Name == "Id")
                            {
                                if (elementList[j].ChildNodes.Count > 0)
                                {
                                    strTemporaryValue = elementList[j].ChildNodes[0].Value;
                                    catalogInformation.ID = Convert.ToUInt64(strTemporaryValue);
                                }
                                else
                                {
                                    strTemporaryValue = "Missing Code !";
                                }

                            }
                            if (elementList[j].Name == "Code")
                            {
                                strTemporaryValue = elementList[j].InnerText;
                                catalogInformation.Code = strTemporaryValue;
                            }
                            if (elementList[j].Name == "Name")
                            {
                                strTemporaryValue = elementList[j].InnerText;
                                catalogInformation.Name = strTemporaryValue;
                            }
                            if (elementList[j].Name == "Description")
                            {
                                strTemporaryValue = elementList[j].InnerText;
                                catalogInformation.Description = strTemporaryValue;
                            }
                            if (elementList[j].Name == "Version")
                            {
                                strTemporaryValue = elementList[j].InnerText;
                                catalogInformation.Version = strTemporaryValue;
                            }
                            if (elementList[j].Name == "StartDate")
                            {
                                strTemporaryValue = elementList[j].InnerText;
                                catalogInformation.StartDate = strTemporaryValue;
                            }
                            if (elementList[j].Name == "EndDate")
                            {
                                strTemporaryValue = elementList[j].InnerText;
                                catalogInformation.EndDate = strTemporaryValue;
                            }
                            if (elementList[j].Name == "TableOfContentsPath")
                            {
                                strTemporaryValue = elementList[j].InnerText;
                                catalogInformation.TOCPath = strTemporaryValue;
                            }
                            if (elementList[j].Name == "Part")
                            {
                                //go to the next element / part section
                                j = elementList.Count + 1;
                                i = Manufacturer.Count + 1;
                            }
                        }
                    }

                }

                // Assigned only after the catalog loop completes, so if a catalog conversion
                // throws, CatalogInfo keeps the value it had when output was constructed.
                output.CatalogInfo = catalogInformation;

                // Children of the first Part element are matched by name. Option children have no
                // matching branch and comment nodes are not elements, so both are passed over
                // here.
                Manufacturer = doc.GetElementsByTagName("Part");
                PartInformation partInformation = new PartInformation();
                for (int i = 0; i < Manufacturer.Count; i++)
                {
                    XmlNode node = Manufacturer.Item(i);
                    XmlNodeList elementList = node.ChildNodes;
                    for (int j = 0; j < elementList.Count; j++)
                    {
                        if (elementList[j].NodeType == XmlNodeType.Element)
                        {
                            // Convert throws FormatException on empty text, or on text such as
                            // 12.50 for an integer field, and that ends the whole import through
                            // the catch below.
                            if (elementList[j].Name == "Id")
                            {
                                strTemporaryValue = elementList[j].InnerText;
                                partInformation.ID = Convert.ToUInt64(strTemporaryValue);
                            }
                            if (elementList[j].Name == "Quantity")
                            {
                                strTemporaryValue = elementList[j].InnerText;
                                partInformation.Quantity = Convert.ToInt32(strTemporaryValue);
                            }
                            if (elementList[j].Name == "Name")
                            {
                                strTemporaryValue = elementList[j].InnerText;
                                partInformation.Name = strTemporaryValue;
                            }
                            if (elementList[j].Name == "Description")
                            {
                                strTemporaryValue = elementList[j].InnerText;
                                partInformation.Description = strTemporaryValue;
                            }
                            if (elementList[j].Name == "ListPrice")
                            {
                                strTemporaryValue = elementList[j].InnerText;
                                // Parsed with the current culture, matching the 0.00 text written
                                // on export, so 12.50 becomes 12.5.
                                partInformation.ListPrice = Convert.ToDouble(strTemporaryValue);
                            }
                            if (elementList[j].Name == "PriceZone")
                            {
                                strTemporaryValue = elementList[j].InnerText;
                                partInformation.PriceZone = Convert.ToInt32(strTemporaryValue);
                            }
                            // This assumes a new PartInformation already has an ImageInformation
                            // object; if it did not, the NullReferenceException would end the
                            // import through the catch.
                            if (elementList[j].Name == "ImageFile")
                            {
                                strTemporaryValue = elementList[j].InnerText;
                                partInformation.ImageInformation.ImageName = strTemporaryValue;
                            }
                            if (elementList[j].Name == "VendorCode")
                            {
                                strTemporaryValue = elementList[j].InnerText;
                                partInformation.VendorCode = strTemporaryValue;
                            }
                            if (elementList[j].Name == "GenericCode")
                            {
                                strTemporaryValue = elementList[j].InnerText;
                                partInformation.GenericCode = strTemporaryValue;
                            }
                            if (elementList[j].Name == "PartType")
                            {
                                strTemporaryValue = elementList[j].InnerText;
                                partInformation.PartType = Convert.ToInt32(strTemporaryValue);
                            }
                            if (elementList[j].Name == "Weight")
                            {
                                strTemporaryValue = elementList[j].InnerText;
                                partInformation.Weight = strTemporaryValue;
                            }
                            if (elementList[j].Name == "Volume")
                            {
                                strTemporaryValue = elementList[j].InnerText;
                                partInformation.Volume = strTemporaryValue;
                            }
                            if (elementList[j].Name == "Height")
                            {
                                strTemporaryValue = elementList[j].InnerText;
                                partInformation.Height = strTemporaryValue;
                            }
                            if (elementList[j].Name == "Width")
                            {
                                strTemporaryValue = elementList[j].InnerText;
                                partInformation.Width = strTemporaryValue;
                            }
                            if (elementList[j].Name == "Depth")
                            {
                                strTemporaryValue = elementList[j].InnerText;
                                partInformation.Depth = strTemporaryValue;
                            }
                            if (elementList[j].Name == "PackageCount")
                            {
                                strTemporaryValue = elementList[j].InnerText;
                                partInformation.PackageCount = strTemporaryValue;
                            }
                            if (elementList[j].Name == "DefaultHeight")
                            {
                                strTemporaryValue = elementList[j].InnerText;
                                partInformation.DefaultHeight = strTemporaryValue;
                            }
                            if (elementList[j].Name == "CustomerTag")
                            {
                                strTemporaryValue = elementList[j].InnerText;
                                partInformation.CustomerTag = strTemporaryValue;
                            }
                            if (elementList[j].Name == "InstallHeight")
                            {
                                strTemporaryValue = elementList[j].InnerText;
                                partInformation.InstallHeight = strTemporaryValue;
                            }
                            if (elementList[j].Name == "MediaFile")
                            {
                                strTemporaryValue = elementList[j].InnerText;
                            }
                            if (elementList[j].Name == "LockCount")
                            {
                                strTemporaryValue = elementList[j].InnerText;
                                partInformation.LockCount = strTemporaryValue;
                            }
                            if (elementList[j].Name == "Dimensions")
                            {
                                strTemporaryValue = elementList[j].InnerText;
                                partInformation.Dimensions = strTemporaryValue;
                            }
                            if (elementList[j].Name == "PackageType")
                            {
                                strTemporaryValue = elementList[j].InnerText;
                                partInformation.PackageType = strTemporaryValue;
                            }
                            if (elementList[j].Name == "ImageFile")
                            {
                                strTemporaryValue = elementList[j].InnerText;
                            }
                            if (elementList[j].Name == "Drawing2D")
                            {
                                strTemporaryValue = elementList[j].InnerText;
                                partInformation.Drawing2D = strTemporaryValue;
                            }
                            if (elementList[j].Name == "Drawing3D")
                            {
                                strTemporaryValue = elementList[j].InnerText;
                                partInformation.Drawing3D = strTemporaryValue;
                            }
                            if (elementList[j].Name == "AON")
                            {
                                strTemporaryValue = elementList[j].InnerText;
                                partInformation.AON = strTemporaryValue;
                            }
                            if (elementList[j].Name == "PON")
                            {
                                strTemporaryValue = elementList[j].InnerText;
                                partInformation.PON = strTemporaryValue;
                            }
                            if (elementList[j].Name == "POD")
                            {
                                strTemporaryValue = elementList[j].InnerText;
                                partInformation.POD = strTemporaryValue;
                            }
                            if (elementList[j].Name == "QT")
                            {
                                strTemporaryValue = elementList[j].InnerText;
                                partInformation.QT = strTemporaryValue;
                            }
                            if (elementList[j].Name == "IT")
                            {
                                strTemporaryValue = elementList[j].InnerText;
                                partInformation.IT = strTemporaryValue;
                            }
                            if (elementList[j].Name == "T")
                            {
                                strTemporaryValue = elementList[j].InnerText;
                                partInformation.T = strTemporaryValue;
                            }
                            if (elementList[j].Name == "DH")
                            {
                                strTemporaryValue = elementList[j].InnerText;
                                partInformation.DH = strTemporaryValue;
                            }
                            if (elementList[j].Name == "CONN")
                            {
                                strTemporaryValue = elementList[j].InnerText;
                                partInformation.CONN = strTemporaryValue;
                            }
                            if (elementList[j].Name == "OptionGroups")
                            {
                                strTemporaryValue = elementList[j].InnerText;
                                partInformation.OptionGroups = strTemporaryValue;
                            }
                            // OptionsComplete is set here, and the later check on the same name
                            // ends the scan, so this assignment has to stay above that check.
                            if (elementList[j].Name == "OptioningComplete")
                            {
                                strTemporaryValue = elementList[j].InnerText;
                                partInformation.OptionsComplete = Convert.ToInt32(strTemporaryValue);
                            }
                            if (elementList[j].Name == "PriceLine")
                            {
                                strTemporaryValue = elementList[j].InnerText;
                                partInformation.PriceLine = Convert.ToInt32(strTemporaryValue);
                            }
                            if (elementList[j].Name == "Reoption")
                            {
                                strTemporaryValue = elementList[j].InnerText;
                                partInformation.Reoption = Convert.ToInt32(strTemporaryValue);
                            }
                            if (elementList[j].Name == "RegenerateImage")
                            {
                                strTemporaryValue = elementList[j].InnerText;
                                partInformation.RegenerateImage = Convert.ToInt32(strTemporaryValue);
                            }
                            // OptioningComplete follows every Option and OptionCount in Part, so
                            // the Part fields Export writes before it have already been visited
                            // when the loops end; only the first Part element is processed.
                            if (elementList[j].Name == "OptioningComplete")
                            {
                                //go to the next element / catalog
                                j = elementList.Count + 1;
                                i = Manufacturer.Count + 1;
                            }
                        }
                    }

                }
                // Links the part to the catalog parsed above, which relies on the catalog section
                // having run first.
                partInformation.CatalogId = catalogInformation.ID;
                output.PartInformation = partInformation;
                List<PartOptions> listPartOptions = new List<PartOptions>();
                // Every Option element in the document is collected in document order, regardless
                // of which Part contains it.
                Manufacturer = doc.GetElementsByTagName("Option");
                PartOptions partOption = new PartOptions();
                for (int i = 0; i < Manufacturer.Count; i++)
                {
                    // A fresh PartOptions is created for each Option element and added to the list
                    // even when none of its children matched, so the list length equals the number
                    // of Option elements found.
                    PartOptions partOptions = new PartOptions();
                    XmlNode node = Manufacturer.Item(i);
                    XmlNodeList elementList = node.ChildNodes;
                    for (int j = 0; j < elementList.Count; j++)
                    {
                        if (elementList[j].NodeType == XmlNodeType.Element)
                        {
                            if (elementList[j].Name == "Swatch")
                            {
                                if (elementList[j].ChildNodes.Count > 0)
                                {
                                    strTemporaryValue = elementList[j].InnerText;
                                }


                            }
                            if (elementList[j].Name == "OptionGroup")
                            {
                                strTemporaryValue = elementList[j].InnerText;
                                partOptions.OptionGroup = strTemporaryValue;
                            }
                            if (elementList[j].Name == "SubOption")
                            {
                                strTemporaryValue = elementList[j].InnerText;
                                partOptions.SubOption = strTemporaryValue;
                            }
                            if (elementList[j].Name == "Id")
                            {
                                strTemporaryValue = elementList[j].InnerText;
                                partOptions.OptionID = Convert.ToUInt64(strTemporaryValue);
                            }
                            if (elementList[j].Name == "Prompt")
                            {
                                strTemporaryValue = elementList[j].InnerText;
                                partOptions.Prompt = strTemporaryValue;
                            }
                            if (elementList[j].Name == "Code")
                            {
                                strTemporaryValue = elementList[j].InnerText;
                                partOptions.Code = strTemporaryValue;
                            }
                            if (elementList[j].Name == "Description")
                            {
                                strTemporaryValue = elementList[j].InnerText;
                                partOptions.Description = strTemporaryValue;
                            }
                            if (elementList[j].Name == "Price")
                            {
                                strTemporaryValue = elementList[j].InnerText;
                                partOptions.Price = strTemporaryValue;
                            }
                            if (elementList[j].Name == "Layer")
                            {
                                strTemporaryValue = elementList[j].InnerText;
                                partOptions.Layer = strTemporaryValue;
                            }
                            if (elementList[j].Name == "Material")
                            {
                                strTemporaryValue = elementList[j].InnerText;
                                partOptions.Material = strTemporaryValue;
                            }
                            // Swatch sets SwatchData.ImageName and SwatchImage sets its FilePath,
                            // mirroring the two conditional elements Export writes; an option
                            // without them keeps the SwatchData it was created with.
                            if (elementList[j].Name == "Swatch")
                            {
                                strTemporaryValue = elementList[j].InnerText;
                                partOptions.SwatchData.ImageName = strTemporaryValue;
                            }
                            if (elementList[j].Name == "SwatchImage")
                            {
                                strTemporaryValue = elementList[j].InnerText;
                                partOptions.SwatchData.FilePath = strTemporaryValue;
                            }
                            if (elementList[j].Name == "UserEnteredText")
                            {
                                strTemporaryValue = elementList[j].InnerText;
                                partOptions.UserEnteredText = strTemporaryValue;
                            }
                            if (elementList[j].Name == "OptionCount")
                            {
                                //go to the next option / catalog
                                j = elementList.Count + 1;
                                i = Manufacturer.Count + 1;
                            }

                        }

                    }
                    listPartOptions.Add(partOptions);


                }
                // Replaces the option list on the same PartInformation object that was assigned to
                // output above.
                output.PartInformation.PartOptions = listPartOptions;
                // Every TagInformation element is visited without an early exit, so with several
                // of them the later ones overwrite earlier tag values.
                Manufacturer = doc.GetElementsByTagName("TagInformation");
                TagInformation partTagInformation = new TagInformation();
                for (int i = 0; i < Manufacturer.Count; i++)
                {
                    XmlNode node = Manufacturer.Item(i);
                    XmlNodeList elementList = node.ChildNodes;
                    for (int j = 0; j < elementList.Count; j++)
                    {
                        if (elementList[j].NodeType == XmlNodeType.Element)
                        {
                            if (elementList[j].Name == "Tag1")
                            {
                                partTagInformation.Tag1 = elementList[j].InnerText;
                            }
                            if (elementList[j].Name == "Tag2")
                            {
                                strTemporaryValue = elementList[j].InnerText;
                                partTagInformation.Tag2 = strTemporaryValue;
                            }
                            if (elementList[j].Name == "Tag3")
                            {
                                strTemporaryValue = elementList[j].InnerText;
                                partTagInformation.Tag3 = strTemporaryValue;
                            }
                            if (elementList[j].Name == "Tag4")
                            {
                                strTemporaryValue = elementList[j].InnerText;
                                partTagInformation.Tag4 = strTemporaryValue;
                            }
                            if (elementList[j].Name == "Tag5")
                            {
                                strTemporaryValue = elementList[j].InnerText;
                                partTagInformation.Tag5 = strTemporaryValue;
                            }
                        }
                    }

                }
                // Always set to a new object, even when the file had no TagInformation element; in
                // that case its tags keep their initial values.
                output.TagInformation = partTagInformation;
                return output;
            }
            catch (SystemException ex)
            {
                // Only failures derived from SystemException are handled here; they are logged
                // with the exception text, and the caller gets the partially filled output and no
                // exception.
                Global.logger.Error("Problems with importing XML file: " + ex.ToString());
                return output;
            }
        }
        /// <summary>
        /// OutputFile exposes m_outputFile, so after either export it returns the path actually
        /// used; setting it to a non-empty value before Export skips the default lookup.
        /// </summary>
        public string OutputFile {  get { return m_outputFile; } set { m_outputFile = value; } }
        /// <summary>
        /// InputFile only stores and returns m_inputFile.
        /// </summary>
        public string InputFile {  get { return m_inputFile; } set { m_inputFile = value; } }
    }// End class

    
}
