/*
 * Keeps a list of catalog entries in an XML file in the application's base directory, and reads,
 * filters and rewrites that file. GetCatalogList turns each Catalog element into a CatalogData,
 * drops restricted entries on request, and keeps only AMER entries of type OCD, optionally also
 * dropping those with Status "Future". GenerateCatalogListXml replaces the file with a filtered
 * copy of a given list. GetActiveCatalogList chains the two, so each call to it rewrites the file
 * with what was just read. GetCatalogByVersion reads through GetCatalogList and narrows the result
 * by version string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

namespace Fenvalor
{
    public class CatalogList
    {
        /// <summary>
        /// The only state the class shares: every method reads or writes this one path.
        /// </summary>
        static readonly string CatalogListFileName = AppDomain.CurrentDomain.BaseDirectory + @"CatalogActiveList.xml";

        /// <summary>
        /// Returns null when the file is missing, but an empty list when the file exists and has no
        /// matching Catalog elements, so callers must check for both. Both flags default to hiding,
        /// so restricted entries and Future-status entries are left out unless the caller asks for
        /// them.
        /// </summary>
        public static List<CatalogData> GetCatalogList(bool showRestrictedCatalog = false, bool showFeatureCatalog = false)
        {
            List<CatalogData> catalogDataList = new List<CatalogData>();
            if (File.Exists(CatalogListFileName))
            {
                XmlDocument xmlDocument = new XmlDocument();
                // Load throws on malformed XML, and nothing in this method catches it.
                xmlDocument.Load(CatalogListFileName);

                // Get elements
                XmlNodeList catalogList = xmlDocument.GetElementsByTagName("Catalog");

                // GetElementsByTagName matches Catalog elements at any depth, not only those
                // directly under the root.
                if (catalogList.Count > 0)
                {
                    foreach (XmlElement xmlElement in catalogList)
                    {
                        CatalogData catalogData = new CatalogData();
                        // Restricted keeps its default when the attribute is absent. Only the
                        // exact, case-sensitive text "true" counts as restricted, so values such
                        // as "True" or "1" are kept.
                        if (xmlElement.HasAttribute("Restricted"))
                        {
                            catalogData.Restricted = xmlElement.Attributes["Restricted"].Value;
                        }

                        // Restricted entries are skipped before their children are read, so they
                        // never reach the filters below.
                        if (!showRestrictedCatalog)
                            if (catalogData.Restricted == "true")
                                continue;


                        // Read the value of each child node.
                        foreach (XmlNode childNode in xmlElement.ChildNodes)
                        {
                            // Names are matched exactly. Unknown children, comments and text nodes
                            // fall to default and are ignored, and a repeated child overwrites the
                            // earlier value.
                            switch (childNode.Name)
                            {
                                case "FenvalorRegion":
                                    catalogData.FenvalorRegion = childNode.InnerText;
                                    break;
                                case "DistributionRegion":
                                    catalogData.DistributionRegion = childNode.InnerText;
                                    break;
                                case "Name":
                                    catalogData.Name = childNode.InnerText;
                                    break;
                                case "Description":
                                    catalogData.Description = childNode.InnerText;
                                    break;
                                case "Type":
                                    catalogData.Type = childNode.InnerText;
                                    break;
                                case "Version":
                                    catalogData.Version = childNode.InnerText;
                                    break;
                                case "Code":
                                    catalogData.Code = childNode.InnerText;
                                    break;
                                case "VendorCode":
                                    catalogData.VendorCode = childNode.InnerText;
                                    break;
                                case "VendorName":
                                    catalogData.VendorName = childNode.InnerText;
                                    break;
                                case "PublishDate":
                                    catalogData.PublishDate = childNode.InnerText;
                                    break;
                                // The XML name LastUpdateDate maps to the UpdateDate property, and
                                // GenerateCatalogListXml writes it back under the same XML name.
                                case "LastUpdateDate":
                                    catalogData.UpdateDate = childNode.InnerText;
                                    break;
                                case "Status":
                                    catalogData.Status = childNode.InnerText;
                                    break;
                                case "OrderType":
                                    catalogData.OrderType = childNode.InnerText;
                                    break;
                                default:
                                    break;
                            }

                        }

                        // An element adds one entry even if none of its children matched, leaving
                        // those fields unset.
                        catalogDataList.Add(catalogData);

                    }

                    // Filter Records
                    catalogDataList = catalogDataList.Where(cat => cat.FenvalorRegion == "AMER" && cat.Type == "OCD").ToList();
                    // The region and type filter above always applies; only the Future filter
                    // depends on the flag. Example: entries AMER/OCD/Active, AMER/OCD/Future and
                    // EMEA/OCD/Active give one entry by default and two with showFeatureCatalog
                    // set.
                    if (!showFeatureCatalog)
                        catalogDataList = catalogDataList.Where(cat => cat.Status != "Future").ToList();
                }

                return catalogDataList;
            }
            return null;
        }

        /// <summary>
        /// Rewrites the file only when it already exists and the input is non-empty. Otherwise
        /// nothing is written and an empty list is returned. The returned list is exactly what was
        /// written.
        /// </summary>
        public static List<CatalogData> GenerateCatalogListXml(List<CatalogData> catalogDataList)
        {
            List<CatalogData> catalogDataListFinal = new List<CatalogData>();
            try
            {
                // Create xml file
                if (File.Exists(CatalogListFileName))
                {
                    if (catalogDataList != null && catalogDataList.Count > 0)
                    {
                        // The old file is deleted before the writer creates a fresh one at the
                        // same path, so the new content fully replaces it.
                        File.Delete(CatalogListFileName);

                        XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
                        xmlWriterSettings.Indent = true;
                        XmlWriter xmlWriter = XmlWriter.Create(CatalogListFileName, xmlWriterSettings);

                        xmlWriter.WriteStartDocument();
                        xmlWriter.WriteStartElement("CatalogList");

                        // Filter Records
                        catalogDataListFinal = catalogDataList.Where(cat => cat.FenvalorRegion == "AMER" && cat.Type == "OCD" && cat.Status != "Future").ToList();
                        // When the filter leaves nothing, the whole unfiltered input is written
                        // instead, so a non-empty input never yields an empty file. Example: three
                        // entries that all have Status Future filter down to none, so all three
                        // are written.
                        if (!(catalogDataListFinal.Count > 0))
                            catalogDataListFinal = catalogDataList;

                        for (int i = 0; i < catalogDataListFinal.Count; i++)
                        {
                            xmlWriter.WriteStartElement("Catalog");
                            // The attribute is omitted when Restricted is null or empty, and
                            // GetCatalogList then leaves that field unset on the way back in.
                            if (!string.IsNullOrEmpty(catalogDataListFinal[i].Restricted))
                                xmlWriter.WriteAttributeString("Restricted", catalogDataListFinal[i].Restricted);

                            // FenvalorRegion
                            xmlWriter.WriteStartElement("FenvalorRegion");
                            // Child element names match the cases GetCatalogList switches on, so a
                            // written file reads back into the same fields.
                            xmlWriter.WriteString(catalogDataListFinal[i].FenvalorRegion);
                            xmlWriter.WriteEndElement();

                            // DistributionRegion
                            xmlWriter.WriteStartElement("DistributionRegion");
                            xmlWriter.WriteString(catalogDataListFinal[i].DistributionRegion);
                            xmlWriter.WriteEndElement();

                            // Name
                            xmlWriter.WriteStartElement("Name");
                            xmlWriter.WriteString(catalogDataListFinal[i].Name);
                            xmlWriter.WriteEndElement();

                            // Description
                            xmlWriter.WriteStartElement("Description");
                            xmlWriter.WriteString(catalogDataListFinal[i].Description);
                            xmlWriter.WriteEndElement();

                            // Type
                            xmlWriter.WriteStartElement("Type");
                            xmlWriter.WriteString(catalogDataListFinal[i].Type);
                            xmlWriter.WriteEndElement();

                            // Version
                            xmlWriter.WriteStartElement("Version");
                            xmlWriter.WriteString(catalogDataListFinal[i].Version);
                            xmlWriter.WriteEndElement();

                            // Code
                            xmlWriter.WriteStartElement("Code");
                            xmlWriter.WriteString(catalogDataListFinal[i].Code);
                            xmlWriter.WriteEndElement();

                            // VendorCode
                            xmlWriter.WriteStartElement("VendorCode");
                            xmlWriter.WriteString(catalogDataListFinal[i].VendorCode);
                            xmlWriter.WriteEndElement();

                            // VendorName
                            xmlWriter.WriteStartElement("VendorName");
                            xmlWriter.WriteString(catalogDataListFinal[i].VendorName);
                            xmlWriter.WriteEndElement();

                            // PublishDate
                            xmlWriter.WriteStartElement("PublishDate");
                            xmlWriter.WriteString(catalogDataListFinal[i].PublishDate);
                            xmlWriter.WriteEndElement();

                            // LastUpdateDate
                            xmlWriter.WriteStartElement("LastUpdateDate");
                            xmlWriter.WriteString(catalogDataListFinal[i].UpdateDate);
                            xmlWriter.WriteEndElement();

                            // Status
                            xmlWriter.WriteStartElement("Status");
                            xmlWriter.WriteString(catalogDataListFinal[i].Status);
                            xmlWriter.WriteEndElement();

                            // OrderType
                            xmlWriter.WriteStartElement("OrderType");
                            xmlWriter.WriteString(catalogDataListFinal[i].OrderType);
                            xmlWriter.WriteEndElement();

                            // Closes this Catalog element. The WriteEndElement after the loop
                            // closes CatalogList.
                            xmlWriter.WriteEndElement();

                        }

                        xmlWriter.WriteEndElement();
                        xmlWriter.WriteEndDocument();
                        // Close flushes the writer and releases the file before the list is
                        // returned.
                        xmlWriter.Close();

                    }

                }
            }
            catch (Exception)
            {
                throw;
            }
            return catalogDataListFinal;
        }
    
        /// <summary>
        /// Reads with restricted entries included so that they survive the rewrite, then hides them
        /// afterwards unless showRestrictedCatalog is set. Each call rewrites the file with only
        /// the entries that passed GetCatalogList's region and type filters.
        /// </summary>
        public static List<CatalogData> GetActiveCatalogList(bool showRestrictedCatalog = false, bool showFeatureCatalog = false)
        {
            List<CatalogData> catDataList = GetCatalogList(true, showFeatureCatalog);

            if (catDataList != null && catDataList.Count > 0)
            {
                // showFeatureCatalog only affects the read. Future entries that get through it are
                // still dropped by GenerateCatalogListXml, unless every entry is Future.
                return GenerateCatalogListXml(catDataList).Where(cat => showRestrictedCatalog || cat.Restricted != "true").ToList();
            }
            // Null here covers both a missing file and a file with no matching entries.
            return null;
        }

        /// <summary>
        /// Uses GetCatalogList's defaults, so restricted and Future entries are never returned. A
        /// null or empty version returns every remaining entry. Any other version must match as an
        /// exact string, so "1.0" does not match "1.00".
        /// </summary>
        public static List<CatalogData> GetCatalogByVersion(string catVersion)
        {
            List<CatalogData> catVersionList = new List<CatalogData>();
            if (File.Exists(CatalogListFileName))
            {
                List<CatalogData> catDataList = GetCatalogList();

                if (catDataList != null && catDataList.Count > 0)
                {
                    if (catVersion == null || catVersion == "")
                        catVersionList = catDataList;
                    else
                        catVersionList = catDataList.Where(cat => cat.Version == catVersion).ToList();

                }
            }
            // Unlike GetCatalogList, this returns an empty list rather than null when the file is
            // missing.
            return catVersionList;
        }

    }
}
