/*
 * Reads the XML documents a product configurator returns and turns them into simple string-based
 * records. Utilities holds static helpers: a check that no required Feature still carries its
 * default, a parser for numeric range texts, and a poll that waits until a file can be opened
 * exclusively. ProductData carries the query fields and renders them as a URL parameter string. It
 * also parses responses into FeatureList, ProductDetails, HeaderData and lists of
 * ChargeInformation. Most parsers copy the input through OuterXml into a new XmlDocument before
 * reading it, and most turn an exception into a null result. Upcharge totals flow from
 * GetTotalUpCharges through GetUpchargeList into GetTotalUpcharges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Threading;
using System.IO;
using WinForms = System.Windows.Forms;
using System.Text.RegularExpressions;

using System.Configuration;

namespace Fenvalor
{
    /// <summary>
    /// Stateless helpers; nothing is kept between calls, so they can be called in any order.
    /// </summary>
    public static class Utilities
    {
        /// <summary>
        /// True when the document is null, has no root element, or has only whitespace as InnerXml.
        /// The checks short-circuit left to right, so the null test guards the two member accesses
        /// after it.
        /// </summary>
        private static bool IsXmlDocumentEmpty(XmlDocument doc)
        {
            return doc == null ||
                doc.DocumentElement == null ||
                string.IsNullOrWhiteSpace(doc.InnerXml);
        }

        /// <summary>
        /// Returns false for an empty document, and false as soon as one Feature has both
        /// Required="true" and Origin="Default", meaning a required feature still holds its default
        /// value. Otherwise it returns true, including for a document with no Feature elements at
        /// all. Attribute values are compared as exact, case-sensitive strings, so Required="True"
        /// does not count as required.
        /// </summary>
        public static bool isSelectionComplete(XmlDocument inXmlDocument)
        {
            bool retValue = true;

            try
            {
                if (IsXmlDocumentEmpty(inXmlDocument))
                {
                    return false;
                }

                // The "//" axis finds Feature elements at any depth, including features nested
                // inside other features.
                XmlNodeList nodeList = inXmlDocument.SelectNodes(@"//Feature");
                foreach (XmlNode node in nodeList)
                {
                    // A missing attribute yields null from the indexer, so each attribute is
                    // tested for null before its Value is read; a feature without the attribute is
                    // treated as not required.
                    if (node.Attributes["Required"] != null && node.Attributes["Required"].Value == "true")
                    {
                        if (node.Attributes["Origin"] != null && node.Attributes["Origin"].Value == "Default")
                        {
                            retValue = false;
                            // The first matching feature settles the result, so the scan stops
                            // here.
                            break;
                        }
                    }
                }
                return retValue;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Detects a range text such as "[start, end, increment]" and writes its parts into the ref
        /// arguments as strings. The ref arguments are written only on success; on a false result
        /// they keep whatever the caller passed in. Null, empty and text without "[" return false
        /// at once.
        /// </summary>
        public static bool isParametricFeature(string inValue, ref string startRange, ref string endRange, ref string increment)
        {
            bool retValue = false;

            if (inValue == null || inValue == "")
                return retValue;

            if (!inValue.Contains("["))
                return retValue;

            // Matches an optional minus sign, digits, then an optional dot and more digits.
            // Numbers are counted across the whole string, not only inside the brackets.
            string pattern = @"-?\d+\.?\d*";

            System.Text.RegularExpressions.MatchCollection matches = System.Text.RegularExpressions.Regex.Matches(inValue, pattern);

            // Exactly three numbers are read as start, end and increment. For example, "[1.5, 10,
            // 0.5]" gives start "1.5", end "10" and increment "0.5". Two or four numbers fall
            // through to the second pattern.
            if (matches.Count == 3)
            {
                startRange = matches[0].Value.Trim();
                endRange = matches[1].Value.Trim();
                increment = matches[2].Value.Trim();

                retValue = true;
            }

            if (!retValue)
            {
                // Fallback for a two-number range in brackets. Both numbers must be non-negative
                // integers, so "[2, 8]" gives start "2" and end "8", while "[1.5, 10]" matches
                // neither pattern and the method returns false.
                pattern = @"\[(\d+),\s*(\d+)\]";
                Match match = Regex.Match(inValue, pattern);

                if (match.Success)
                {
                    startRange = match.Groups[1].Value.Trim();
                    endRange = match.Groups[2].Value.Trim();

                    // With no increment in the text, a fixed step of "0.00001" is supplied.
                    increment = "0.00001";

                    retValue = true;
                }
            }

            return retValue;

        }

        /// <summary>
        /// Polls every 250 ms until IsFileReady succeeds, blocking the calling thread meanwhile.
        /// There is no upper bound on the loop: it returns true only once the file opens. A path
        /// that does not exist yet keeps the loop waiting, because FileNotFoundException and
        /// DirectoryNotFoundException derive from IOException.
        /// </summary>
        public static bool WaitForCompleteFile(string inFilePath)
        {
            while (true)
            {
                if (IsFileReady(inFilePath) == true)
                {
                    break;
                }

                // The sleep keeps the poll from spinning the CPU between open attempts.
                Thread.Sleep(250);
            }

            return true;
        }

        /// <summary>
        /// FileShare.None makes the open fail while any other handle on the file is open. The using
        /// block releases the handle at once, so the check itself does not keep the file locked.
        /// Exceptions that are not IOException, such as UnauthorizedAccessException or
        /// ArgumentException for a bad path, are not caught and reach the caller.
        /// </summary>
        private static bool IsFileReady(string filePath)
        {
            try
            {
                using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.None))
                {
                    // If we get here, the file is not locked
                    return true;
                }
            }
            catch (IOException)
            {
                // The file is currently locked or in use
                return false;
            }
        }

    }

    /// <summary>
    /// Holds one charge line with every field kept as text; nothing here parses numbers. The text
    /// values are summed elsewhere by GetTotalUpcharges.
    /// </summary>
    public class ChargeInformation
    {
        public string PriceList { get; set; }
        public string Type { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public string Base { get; set; }
        public string Factor { get; set; }
        public string Total { get; set; }

        /// <summary>
        /// PriceList and Total start as "TBD" and the other fields as empty strings, so toXmlString
        /// never formats a null from a default-built instance.
        /// </summary>
        public ChargeInformation()
        {
            PriceList = "TBD";
            Type = "";
            Code = "";
            Description = "";
            Base = "";
            Factor = "";
            Total = "TBD";
        }

        /// <summary>
        /// Stores the arguments as given, without validation; null arguments are kept as null.
        /// </summary>
        public ChargeInformation(string priceList, string type, string code,
            string description, string baseValue, string factor, string total)
        {
            this.PriceList = priceList;
            this.Type = type;
            this.Code = code;
            this.Description = description;
            this.Base = baseValue;
            this.Factor = factor;
            this.Total = total;
        }

        /// <summary>
        /// Builds a single Charge element with PriceList and Type as attributes and the other
        /// fields as child elements. Values are inserted verbatim, so they must already be
        /// XML-escaped; a Description containing "&lt;" or "&amp;" would otherwise produce
        /// malformed markup. A null property is rendered as an empty string by string.Format.
        /// </summary>
        public string toXmlString()
        {
            string xmlString =

                "<Charge PriceList=\"{0}\" Type=\"{1}\"><Code>{2}</Code>" +
                "<Description>{3}</Description><Base>{4}</Base>" +
                "<Factor>{5}</Factor><Total>{6}</Total></Charge>";


            string retValue = string.Format(xmlString, PriceList,
                Type, Code, Description, Base, Factor, Total);

            return retValue;

        }
    }

    /// <summary>
    /// Catalog identifiers of a product, all kept as strings; GetProductDetails fills it from a
    /// Catalog element.
    /// </summary>
    public class CatalogInformation
    {
        public string VendorCode { get; set; }
        public string Type { get; set; }
        public string Code { get; set; }
        public string SubCode { get; set; }
        public string Version { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// Sets every property to an empty string.
        /// </summary>
        public CatalogInformation()
        {
            VendorCode = "";
            Type = "";
            Code = "";
            SubCode = "";
            Version = "";
            Name = "";
        }

        /// <summary>
        /// The productCode argument is stored in Name. This constructor does not set SubCode, so
        /// SubCode stays null rather than empty.
        /// </summary>
        public CatalogInformation(string vendorCode, string catalogType, string catalogCode,
            string catalogVersion, string productCode)
        {
            VendorCode = vendorCode;
            Type = catalogType;
            Code = catalogCode;
            Version = catalogVersion;
            Name = productCode;
        }
    }

    /// <summary>
    /// Product summary built by GetProductDetails; IsSmartToolsOnly becomes true when a Note or
    /// Configuration text mentions "smarttools".
    /// </summary>
    public class ProductDetails
    {
        public string ProductCode { get; set; }
        public string Description { get; set; }
        public string Status { get; set; }
        public string PriceInfo { get; set; }
        public CatalogInformation CatalogInfo { get; set; }
        public bool IsSmartToolsOnly { get; set; }

        /// <summary>
        /// CatalogInfo is created up front so GetProductDetails can assign its properties directly
        /// without a null check.
        /// </summary>
        public ProductDetails()
        {
            ProductCode = "";
            Description = "";
            Status = "";
            PriceInfo = "";
            CatalogInfo = new CatalogInformation();

            IsSmartToolsOnly = false;
        }

        /// <summary>
        /// CatalogInfo again starts as a fresh empty instance, because this constructor takes no
        /// catalog data.
        /// </summary>
        public ProductDetails(string productCode, string description, string status, string priceInfo, bool smartToolOnly)
        {
            ProductCode = productCode;
            Description = description;
            Status = status;
            PriceInfo = priceInfo;
            CatalogInfo = new CatalogInformation();

            IsSmartToolsOnly = smartToolOnly;
        }
    }

    /// <summary>
    /// Holds the fields that identify a product query and owns the parsers for the XML returned for
    /// it.
    /// </summary>
    public class ProductData
    {
        public string VendorCode { get; set; }
        public string CatalogType { get; set; }
        public string CatalogCode { get; set; }
        public string CatalogVersion { get; set; }
        public string ProductCode { get; set; }
        public string Currency { get; set; }
        public string Language { get; set; }
        public int PriceList { get; set; }


        /// <summary>
        /// Strings start empty and PriceList starts at 200, the same price list value that
        /// GetAllCharges filters on.
        /// </summary>
        public ProductData()
        {
            VendorCode = "";
            CatalogType = "";
            CatalogCode = "";
            CatalogVersion = "";
            ProductCode = "";
            Currency = "";
            Language = "";
            this.PriceList = 200;
        }

        public ProductData(string vendorCode, string catalogType, string catalogCode,
            string catalogVersion, string productCode, string currency,
            string language, int priceList)
        {
            VendorCode = vendorCode;
            CatalogType = catalogType;
            CatalogCode = catalogCode;
            CatalogVersion = catalogVersion;
            ProductCode = productCode;
            Currency = currency;
            Language = language;
            this.PriceList = priceList;
        }

        /// <summary>
        /// Joins the fields as key=value pairs separated by "&amp;", with no leading "?". Values
        /// are not URL-encoded, so a value containing "&amp;", "=" or a space changes the query
        /// unless the caller encodes it first. With the defaults the result is
        /// "VendorCode=&amp;CatalogType=&amp;CatalogCode=&amp;CatalogVersion=&amp;ProductCode=&amp;Currency=&amp;Language=&amp;PriceList=200".
        /// </summary>
        public string toUrlParamString()
        {
            string retValue = string.Format("VendorCode={0}&CatalogType={1}&CatalogCode={2}&CatalogVersion={3}" +
                                    "&ProductCode={4}&Currency={5}&Language={6}&PriceList={7}",
                               VendorCode, CatalogType, CatalogCode, CatalogVersion,
                               ProductCode, Currency, Language, this.PriceList);

            return retValue;
        }

        /// <summary>
        /// Builds a FeatureList from the Feature elements that are required and not hidden.
        /// Features without a FeatureValueList are left out. The caller's document is left
        /// untouched because all work happens on a copy. Any failure, such as a missing Code, Name
        /// or ValueList element, makes the whole method return null instead of a partial list.
        /// </summary>
        public FeatureList GetFeatureList(XmlDocument in_XmlData, bool checkIsValid =true)
        {
            FeatureList featureList = new FeatureList();

            try
            {

                XmlDocument o_XmlDoc = new XmlDocument();
                XmlDocument copyOfInXML = new XmlDocument();
                copyOfInXML.LoadXml(in_XmlData.OuterXml);

                XmlNodeList featureNodes = null;
                // GetElementsByTagName searches all descendants, so nested Feature elements are
                // visited too.
                featureNodes = copyOfInXML.GetElementsByTagName("Feature");

                bool isValueRequired = false;

                foreach (XmlNode node in featureNodes)
                {

                    XmlElement featureNode = (XmlElement)node;

                    // Visible="false" skips a feature even when it is required, and this test runs
                    // before the Required test.
                    if (featureNode.HasAttribute("Visible") && featureNode.GetAttribute("Visible") == "false")
                    {
                        // do nothing
                    }
                    else if (featureNode.HasAttribute("Required") && featureNode.GetAttribute("Required") == "true")
                    {
                        // Item(0) is the first Code descendant in document order. The feature's
                        // own Code must therefore come before any Code inside its values, and a
                        // feature with no Code makes Item(0) null and ends the method with null.
                        XmlNodeList featureCodeNode = featureNode.GetElementsByTagName("Code");
                        string featureCode = featureCodeNode.Item(0).InnerText;

                        XmlNodeList featureNameNode = featureNode.GetElementsByTagName("Name");
                        string featureName = featureNameNode.Item(0).InnerText;

                        XmlNodeList o_ValidationMessageList = featureNode.GetElementsByTagName("ValidationMessageList");
                        // The flag is reset for each feature, so one feature's message does not
                        // carry over to the next.
                        isValueRequired = false;
                        if (o_ValidationMessageList!=null && o_ValidationMessageList.Count>0)
                        {
                            string validationMessage = o_ValidationMessageList.Item(0).InnerText;
                            // InnerText joins the text of every message in the first list. The
                            // substring test is case-sensitive.
                            if (validationMessage.Contains("Value is required"))
                            {
                                isValueRequired = true;
                            }
                        }

                        string preSelectedValue = "";

                        // The indexer returns the first child element named ValueList. If that
                        // element is missing, the null result throws and the method returns null.
                        if (featureNode["ValueList"].InnerText != "")
                        {
                            preSelectedValue = featureNode["ValueList"].InnerText;
                        }

                        XmlNodeList featureValuesNode = featureNode.GetElementsByTagName("FeatureValueList");
                        if (featureValuesNode.Count > 0)
                        {
                            // Each child node is later cast to XmlElement, so a comment inside
                            // FeatureValueList makes the cast throw and the method returns null.
                            XmlNodeList valueList = featureValuesNode.Item(0).ChildNodes;

                            Feature o_Feature = new Feature();
                            o_Feature.Code = featureCode;
                            o_Feature.Name = featureName;
                            o_Feature.PreSelectedValue = preSelectedValue;
                            o_Feature.IsSelectionRequired = isValueRequired; 

                            foreach (XmlNode valueNode in valueList)
                            {

                                XmlElement featureValue = (XmlElement)valueNode;

                                XmlNodeList valueNode1 = featureValue.GetElementsByTagName("Value");
                                XmlNodeList nameNode = featureValue.GetElementsByTagName("Name");
                                XmlNodeList chargeNode = featureValue.GetElementsByTagName("Charge");

                                // A value without a Valid attribute counts as valid. With
                                // checkIsValid false, values marked Valid="false" are kept as
                                // well.
                                if (featureValue.Attributes["Valid"] != null)
                                {
                                    if (checkIsValid && featureValue.Attributes["Valid"].Value == "false")
                                    {
                                        continue;
                                    }
                                }

                                FeatureValue featureVal = new FeatureValue(valueNode1.Item(0).InnerText, nameNode.Item(0).InnerText);

                                if (chargeNode.Count > 0)
                                {
                                    XmlNode charge = chargeNode.Item(0);

                                    string PriceList = "";

                                    if (charge.Attributes["PriceList"] != null)
                                        PriceList = charge.Attributes["PriceList"].Value;

                                    // The Type attribute and the Code, Description and Factor
                                    // children are required here. If one is missing, a null
                                    // dereference sends the method to its catch and it returns
                                    // null. Only PriceList is optional.
                                    string type = charge.Attributes["Type"].Value;
                                    string code = charge["Code"].InnerText;
                                    string description = charge["Description"].InnerText;
                                    string Factor = charge["Factor"].InnerText;
                                    // Base and Total are not read from the XML; they are set to
                                    // "TBD", so GetTotalUpcharges counts such charges as zero.
                                    string Base = "TBD";
                                    string Total = "TBD";

                                    ChargeInformation chargeInfo = new ChargeInformation(
                                        PriceList, type, code, description, Base, Factor, Total);

                                    featureVal.ChargeData = chargeInfo;
                                }
                                else
                                {
                                    // An explicit null marks a value with no charge, so consumers
                                    // can test ChargeData for absence.
                                    featureVal.ChargeData = null;
                                }

                                o_Feature.FeatureValues.Add(featureVal);
                            }

                            featureList.Features.Add(o_Feature);
                        }
                    }
                }

                return featureList;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Builds an XPath 1.0 string literal. XPath 1.0 has no escape sequences, so the quote
        /// character is chosen by content. "abc" becomes 'abc' and "it's" becomes "it's" in double
        /// quotes. A value with both quote kinds is split with concat, so a'b"c becomes
        /// concat('a',"'",'b"c'). Null becomes the empty literal ''.
        /// </summary>
        private static string ToXPathLiteral(string value)
        {
            if (value == null)
                return "''";
            if (!value.Contains("'"))
                return "'" + value + "'";
            if (!value.Contains("\""))
                return "\"" + value + "\"";
            return "concat('" + value.Replace("'", "',\"'\",'") + "')";
        }

        /// <summary>
        /// Returns the values of the feature whose child Code equals the given code, leaving out
        /// Valid="false" entries. Unlike GetFeatureList it reads no charge data and does not
        /// require the feature to be required or visible. An unknown code yields an empty list, and
        /// a null document or bad XML yields null.
        /// </summary>
        public static List<FeatureValue> GetFeatureValues(string in_featureCode, XmlDocument in_XmlData)
        {
            List<FeatureValue> valueList = new List<FeatureValue>();

            try
            {
                XmlDocument copyOfInXML = new XmlDocument();
                copyOfInXML.LoadXml(in_XmlData.OuterXml);

                // For the code COLOR the path is
                // //Feature[Code='COLOR']/FeatureValueList/FeatureValue; every matching Feature
                // contributes its values.
                string path = "//Feature[Code=" + ToXPathLiteral(in_featureCode) + "]/FeatureValueList/FeatureValue";

                XmlNodeList valueNodes = copyOfInXML.SelectNodes(path);

                foreach (XmlNode node in valueNodes)
                {
                    if (node.Attributes["Valid"] != null)
                    {
                        if (node.Attributes["Valid"].Value == "false")
                        {
                            continue;
                        }
                    }

                    FeatureValue value = new FeatureValue();

                    // The null-conditional reads leave Code or Name as null when the child element
                    // is missing, instead of throwing.
                    value.Code =  node["Value"]?.InnerText;
                    value.Name = node["Name"]?.InnerText;

                    valueList.Add(value);
                }

                return valueList;

            }
            catch (Exception ex)
            {
                return null;
            }

        }

        /// <summary>
        /// Reads the direct children of the first Product element found at any depth into a
        /// ProductDetails. Only ProductCode, Description, the CatalogInfo fields and
        /// IsSmartToolsOnly are assigned. Child names are matched case-sensitively, and a repeated
        /// child overwrites the earlier value. With no Product element, productTag[0] is null and
        /// the method returns null.
        /// </summary>
        public ProductDetails GetProductDetails(XmlDocument in_XmlData)
        {

            ProductDetails productInfo = new ProductDetails();

            try
            {
                XmlDocument workingXML = new XmlDocument();
                workingXML.LoadXml(in_XmlData.OuterXml);

                XmlNodeList productTag = workingXML.GetElementsByTagName("Product");

                foreach (XmlNode node in productTag[0].ChildNodes)
                {
                    switch (node.Name)
                    {
                        case "Code":
                            {
                                string productCode = node.InnerText;
                                productInfo.ProductCode = productCode;
                                break;
                            }
                        case "Description":
                            {
                                string prodDesc = node.InnerText;
                                productInfo.Description = prodDesc;
                                break;
                            }
                        case "Status":
                            {
                                string prodStatus = node.InnerText;
                                break;
                            }
                        case "PriceInfo":
                            {
                                var priceListAttr = (XmlElement)node;
                                if (priceListAttr.HasAttribute("Currency"))
                                {
                                    if (priceListAttr.GetAttribute("Currency") == "USD")
                                    {
                                        if (priceListAttr.HasAttribute("PriceList"))
                                        {
                                            if (priceListAttr.GetAttribute("PriceList") == "200")
                                            {
                                                XmlNodeList priceUSD200 = priceListAttr.GetElementsByTagName("Price");
                                                string prodPriceInfo = priceUSD200.Item(0).InnerText;
                                            }
                                        }
                                    }
                                }

                                string productPriceInfo = node.InnerText;
                                break;
                            }

                        // SelectSingleNode with a bare name looks only at direct children.
                        // VendorCode, Type, Code, Version and Name must all exist, or the null
                        // dereference makes the method return null; SubCode is the only optional
                        // one.
                        case "Catalog":
                            {
                                var productCatalog = (XmlElement)node;

                                XmlNode vendorCodeTag = productCatalog.SelectSingleNode("VendorCode");
                                productInfo.CatalogInfo.VendorCode = vendorCodeTag.InnerText;

                                XmlNode typeTag = productCatalog.SelectSingleNode("Type");
                                productInfo.CatalogInfo.Type = typeTag.InnerText;

                                XmlNode codeTag = productCatalog.SelectSingleNode("Code");
                                productInfo.CatalogInfo.Code = codeTag.InnerText;

                                XmlNode subCodeTag = productCatalog.SelectSingleNode("SubCode");
                                if (subCodeTag != null)
                                    productInfo.CatalogInfo.SubCode = subCodeTag.InnerText;

                                XmlNode versionTag = productCatalog.SelectSingleNode("Version");
                                productInfo.CatalogInfo.Version = versionTag.InnerText;

                                XmlNode nameTag = productCatalog.SelectSingleNode("Name");
                                productInfo.CatalogInfo.Name = nameTag.InnerText;

                                break;
                            }
                        case "Note":
                            {
                                var noteTag = (XmlElement)node;
                                var noteValue = noteTag.SelectSingleNode("Text");
                                string strNoteValue = noteValue.InnerText;
                                // The match is case-insensitive through ToLower. The flag is only
                                // ever set to true, so either a Note or a Configuration mention is
                                // enough, whichever comes first.
                                if (strNoteValue != "" && strNoteValue.ToLower().Contains("smarttools"))
                                    productInfo.IsSmartToolsOnly = true;

                                break;
                            }
                        case "Configuration":
                            {
                                var ConfigurationTag = (XmlElement)node;
                                var ConfigurationValue = ConfigurationTag.SelectSingleNode("Text");
                                string strConfigurationValue = ConfigurationValue.InnerText;
                                // Same rule as the Note case, applied to the Text child of
                                // Configuration.
                                if (strConfigurationValue != "" && strConfigurationValue.ToLower().Contains("smarttools"))
                                    productInfo.IsSmartToolsOnly = true;

                                break;
                            }
                        default:
                            break;
                    }
                }

                return productInfo;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns a copy of the whole input document, or null when one of the reads below throws.
        /// This happens with no Product element, or no Code descendant under it. It also happens
        /// when a USD, price-list-200 PriceInfo or Product lacks a Price element.
        /// </summary>
        public XmlDocument GetProductInformation(XmlDocument in_XmlData)
        {
            try
            {
                XmlDocument workingXML = new XmlDocument();
                workingXML.LoadXml(in_XmlData.OuterXml);

                XmlNodeList productTag = workingXML.GetElementsByTagName("Product");

                // Only direct children of the first Product are examined; the caller's document is
                // not modified.
                foreach (XmlNode node in productTag[0].ChildNodes)
                {
                    switch (node.Name)

                    {
                        case "Code":
                            {
                                string productCode = node.InnerText;
                                break;
                            }
                        case "Description":
                            {
                                string prodDesc = node.InnerText;
                                break;
                            }
                        case "PriceInfo":
                            {
                                var priceListAttr = (XmlElement)node;
                                if (priceListAttr.HasAttribute("Currency"))
                                {
                                    if (priceListAttr.GetAttribute("Currency") == "USD")
                                    {
                                        if (priceListAttr.HasAttribute("PriceList"))
                                        {
                                            if (priceListAttr.GetAttribute("PriceList") == "200")
                                            {
                                                XmlNodeList priceUSD200 = priceListAttr.GetElementsByTagName("Price");
                                                string prodPriceInfo = priceUSD200.Item(0).InnerText;
                                            }
                                        }
                                    }
                                }
                                string productPriceInfo = node.InnerText;
                                break;
                            }
                        default:
                            break;
                    }
                }

                // Code is looked up among all descendants of Product, so a Code inside Catalog
                // would also satisfy this read when no direct Code precedes it.
                var productElement = (XmlElement)productTag[0];
                XmlNodeList prodCodeValue = productElement.GetElementsByTagName("Code");
                string prodCode = prodCodeValue.Item(0).InnerText;

                XmlNodeList prodDescValue = productElement.GetElementsByTagName("Description");

                XmlNodeList prodPriceListValue = productElement.GetElementsByTagName("Price");
                if (productElement.HasAttribute("Currency"))
                {
                    if (productElement.GetAttribute("Currency") == "USD")
                    {
                        if (productElement.HasAttribute("PriceList"))
                        {
                            if (productElement.GetAttribute("PriceList") == "200")
                            {
                                string prodPriceValue = prodPriceListValue.Item(0).InnerText;
                            }
                        }
                    }
                }

                return workingXML;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Wraps the argument in a Specification element. The text is inserted verbatim, so it must
        /// already be well-formed markup; null yields
        /// "&lt;Specification&gt;&lt;/Specification&gt;".
        /// </summary>
        public string GenerateSpecificationXML(string in_HeaderInformation)
        {
            try
            {
                string retValue = string.Format("<Specification>{0}</Specification>", in_HeaderInformation);

                return retValue;
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        /// <summary>
        /// Returns the text of the first child of the first ValidationMessageList found anywhere in
        /// the response. The result is "" when there is no list, the list is empty, or the text
        /// contains Feature.selectionRequiredString; those messages are treated as pending
        /// selections rather than errors. Text that is not well-formed XML makes LoadXml throw, and
        /// the method returns null.
        /// </summary>
        public static string GetValidationMessage(string in_Repsonse)
        {
            try
            {
                string ret_ErrorMessage = "";

                XmlDocument xdoc = new XmlDocument();
                xdoc.LoadXml(in_Repsonse);

                XmlNodeList validationMsgList = xdoc.GetElementsByTagName("ValidationMessageList");
                if (validationMsgList.Count > 0)
                {
                    // The indexer returns null for an empty list instead of throwing, which is why
                    // the null check follows.
                    XmlNode node = validationMsgList.Item(0).ChildNodes[0];
                    if (node != null)
                    {

                        if (!node.InnerText.Contains(Feature.selectionRequiredString))
                        {
                            ret_ErrorMessage = node.InnerText;
                        }

                    }
                }

                return ret_ErrorMessage;

            }
            catch (Exception ex)
            {
                return null;
            }

        }

        /// <summary>
        /// Finds the first Feature, in document order, that has a direct
        /// ValidationMessageList/Message path. It returns that feature's Code and Name only when
        /// the message is not a selection-required message. Later features are never examined, even
        /// if they carry other errors, and the result is null when no feature has a message.
        /// </summary>
        public static Feature GetErrorMessageForFeature(string in_Repsonse)
        {
            Feature ret_Feature = null;

            try
            {
                XmlDocument xdoc = new XmlDocument();
                xdoc.LoadXml(in_Repsonse);

                XmlNodeList featureList = xdoc.SelectNodes("//Feature");

                foreach (XmlNode featureNode in featureList)
                {
                    XmlNode validationMsgNode = featureNode.SelectSingleNode("ValidationMessageList/Message");

                    if (validationMsgNode != null)
                    {
                        string featureValidationMessage = validationMsgNode.InnerText;
                        if (!featureValidationMessage.Contains(Feature.selectionRequiredString))
                        {
                            ret_Feature = new Feature();
                            ret_Feature.Code = featureNode.SelectSingleNode("Code").InnerText;
                            ret_Feature.Name = featureNode.SelectSingleNode("Name").InnerText;
                        }
                        // The break sits outside the inner test, so the first feature with any
                        // message ends the search.
                        break;
                    }
                }

                return ret_Feature;

            }
            catch (Exception ex)
            {
                return null;
            }

        }

        /// <summary>
        /// Mirrors GetErrorMessageForFeature and examines the same first feature with a message,
        /// but returns it only when the message is a selection-required one. For any response at
        /// most one of the two methods returns a feature.
        /// </summary>
        public static Feature GetNextFeatureRequired(string in_Repsonse)
        {
            Feature ret_Feature = null;
            try
            {
                XmlDocument xdoc = new XmlDocument();
                xdoc.LoadXml(in_Repsonse);

                XmlNodeList featureList = xdoc.SelectNodes("//Feature");

                foreach (XmlNode featureNode in featureList)
                {
                    XmlNode validationMsgNode = featureNode.SelectSingleNode("ValidationMessageList/Message");

                    if (validationMsgNode != null)
                    {
                        string featureValidationMessage = validationMsgNode.InnerText;
                        if (featureValidationMessage.Contains(Feature.selectionRequiredString))
                        {
                            ret_Feature = new Feature();
                            ret_Feature.Code = featureNode.SelectSingleNode("Code").InnerText;
                            ret_Feature.Name = featureNode.SelectSingleNode("Name").InnerText;
                        }

                        break;
                    }
                }
                return ret_Feature;

            }
            catch (Exception ex)
            {
                return null;
            }

        }

        /// <summary>
        /// Fills a HeaderData from the children of the first Header element. A response without
        /// Header returns a HeaderData whose properties were never assigned. Number and boolean
        /// conversions can throw, and then the method returns null.
        /// </summary>
        public HeaderData GetHeaderData(XmlDocument in_XmlData)
        {

            try
            {
                HeaderData headerInfo = new HeaderData();
                XmlDocument workingXML = new XmlDocument();
                workingXML.LoadXml(in_XmlData.OuterXml);

                XmlNodeList headerTag = workingXML.GetElementsByTagName("Header");

                if (headerTag.Count > 0)
                {

                    foreach (XmlNode childNode in headerTag[0].ChildNodes)
                    {

                        switch (childNode.Name)
                        {
                            case "Currency":
                                {
                                    string curVal = childNode.InnerText;
                                    headerInfo.Currency = curVal;
                                    break;
                                }
                            case "Language":
                                {
                                    string LangVal = childNode.InnerText;
                                    headerInfo.Language = LangVal;
                                    break;
                                }
                            case "PriceList":
                                {
                                    string priceListVal = childNode.InnerText;
                                    // Convert.ToInt32 throws FormatException for non-numeric text,
                                    // including an empty element, so "200" parses but "" or "abc"
                                    // makes the result null.
                                    headerInfo.PriceList = Convert.ToInt32(priceListVal);
                                    break;
                                }
                            case "PriceDate":
                                {
                                    string priceDateVal = childNode.InnerText;
                                    headerInfo.PriceDate = priceDateVal;
                                    break;
                                }
                            case "Complete":
                                {
                                    string completeVal = childNode.InnerText;
                                    // An empty element means false. Otherwise Convert.ToBoolean
                                    // accepts "true" or "false" in any letter case, while "1" or
                                    // "yes" throws and the result is null.
                                    headerInfo.Complete = completeVal != "" ? Convert.ToBoolean(completeVal) : false;
                                    break;
                                }
                        }

                    }

                    workingXML.LoadXml(headerTag[0].OuterXml);

                }

                return headerInfo;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns a document whose root is a copy of the first Header element. When no Header
        /// exists, it returns a copy of the whole input instead; on a parse failure it returns
        /// null.
        /// </summary>
        public XmlDocument GetXMLtHeaderData(XmlDocument in_XmlData)
        {

            try
            {
                XmlDocument workingXML = new XmlDocument();
                workingXML.LoadXml(in_XmlData.OuterXml);

                XmlNodeList headerTag = workingXML.GetElementsByTagName("Header");


                if (headerTag.Count > 0)
                {
                    foreach (XmlNode childNode in headerTag[0].ChildNodes)
                    {
                        switch (childNode.Name)
                        {
                            case "Currency":
                                {
                                    string curVal = childNode.InnerText;
                                    break;
                                }
                            case "Language":
                                {
                                    string LangVal = childNode.InnerText;
                                    break;
                                }
                            case "PriceDate":
                                {
                                    string priceDateVal = childNode.InnerText;
                                    break;
                                }
                        }
                    }
                    // LoadXml replaces the copy's whole content, so the Header element becomes the
                    // new root and everything else is dropped.
                    workingXML.LoadXml(headerTag[0].OuterXml);
                }

                return workingXML;
            }
            catch (Exception ex)
            {
                return null;
            }
        }


        /// <summary>
        /// Collects the Charge children of the first ChargeList found at any depth, keeping only
        /// those with PriceList="200". An empty ChargeList returns null rather than an empty list.
        /// Each child is cast to XmlElement, so a comment inside ChargeList throws. Code,
        /// Description, Base, Factor and Total are read from the first child node of the matching
        /// element. An empty element such as &lt;Base/&gt; has no child node, so that read throws
        /// too.
        /// </summary>
        public List<ChargeInformation> GetAllCharges(XmlDocument in_XmlData)
        {
            List<ChargeInformation> retCharges = new List<ChargeInformation>();

            try
            {
                XmlDocument copyOfInXML = new XmlDocument();
                copyOfInXML.LoadXml(in_XmlData.OuterXml);

                XmlNodeList chargeNode = copyOfInXML.GetElementsByTagName("ChargeList");

                XmlNode testNode = chargeNode.Item(0);
                if (testNode.Name == "ChargeList")
                {
                    if (testNode.ChildNodes.Count == 0)
                    {
                        return null;
                    }

                    foreach (XmlElement priceListAttrib1 in testNode.ChildNodes)
                    if (priceListAttrib1.HasAttribute("PriceList"))
                    {
                        if (priceListAttrib1.GetAttribute("PriceList") == "200")
                        {
                            XmlNodeList chargeNodeList = priceListAttrib1.ChildNodes;
                            // Fields missing from the charge keep their constructor defaults, so
                            // Total stays "TBD" and later sums as zero.
                            ChargeInformation chargeInfo = new ChargeInformation();
                            chargeInfo.PriceList = priceListAttrib1.GetAttribute("PriceList");
                            chargeInfo.Type = priceListAttrib1.GetAttribute("Type");

                            for (int x = 0; x < chargeNodeList.Count; x++)
                            {
                                XmlNode chargeNode2 = chargeNodeList.Item(x);
                                switch (chargeNode2.Name)
                                {
                                    case "Code":
                                        chargeInfo.Code = chargeNode2.ChildNodes[0].InnerText;
                                        break;
                                    case "Description":
                                        chargeInfo.Description = chargeNode2.ChildNodes[0].InnerText;
                                        break;
                                    case "Base":
                                        chargeInfo.Base = chargeNode2.ChildNodes[0].InnerText;
                                        break;
                                    case "Factor":
                                        chargeInfo.Factor = chargeNode2.ChildNodes[0].InnerText;
                                        break;
                                    case "Total":
                                        chargeInfo.Total = chargeNode2.ChildNodes[0].InnerText;
                                        break;
                                }
                            }
                            retCharges.Add(chargeInfo);
                        }
                    }
                }

                return retCharges;
            }
            catch (Exception ex)
            {
                throw null;
            }
        }

        /// <summary>
        /// Returns 0 for a null or empty path and for a file that does not exist. Otherwise it
        /// loads the file, extracts the charges and sums their Total values. It differs from
        /// GetTotalUpcharges only in letter case; this one takes a path, the other a list.
        /// </summary>
        public decimal GetTotalUpCharges(string inputFilename)
        {
            decimal retUpchargesTotal = 0;
            try
            {
                XmlDocument xmlDoc = new XmlDocument();

                if (string.IsNullOrEmpty(inputFilename))
                {
                    return retUpchargesTotal;
                }

                if (!File.Exists(inputFilename))
                {
                    return retUpchargesTotal;
                }

                xmlDoc.Load(inputFilename);

                List<ChargeInformation> upCharges = GetUpchargeList(xmlDoc);

                retUpchargesTotal = GetTotalUpcharges(upCharges);

                return retUpchargesTotal;
            }
            catch (Exception ex)
            {
                throw null;
            }
        }

        /// <summary>
        /// Sums the Total texts of the list; an empty list gives 0. decimal.TryParse uses the
        /// current culture's number format, and text it cannot parse, including null and "TBD",
        /// adds 0. For Totals "12.50", "TBD" and "3" under an invariant-style culture the sum is
        /// 15.50.
        /// </summary>
        public decimal GetTotalUpcharges(List<ChargeInformation> in_chargeList)
        {
            decimal retValue;

            try
            {
                    // Calculate the sum of all charges in the list
                    retValue = in_chargeList.Sum(charge =>
                    {
                        decimal parsedValue;
                        return decimal.TryParse(charge.Total, out parsedValue) ? parsedValue : 0;
                    });

            }
            catch (Exception ex)
            {
                throw null;
            }

            return retValue;
        }

        /// <summary>
        /// Unlike GetAllCharges, this reads only a ChargeList that is a direct child of the root,
        /// applies no PriceList filter and reads elements with LINQ to XML. If the root has no
        /// ChargeList child, the null dereference makes the method return null.
        /// </summary>
        public List<ChargeInformation> GetUpchargeList(XmlDocument in_Doc)
        {
            try
            {

                List<ChargeInformation> retValue = new List<ChargeInformation>();

                string xmlData = in_Doc.OuterXml;

                // A freshly created XmlDocument has an empty OuterXml, and XElement.Parse would
                // throw on it, so an empty list is returned instead.
                if (string.IsNullOrEmpty(xmlData))
                {
                    return retValue;
                }

                XElement xmlContent = XElement.Parse(xmlData);
                XElement chargeList = xmlContent.Element("ChargeList");

                retValue = (from c in chargeList.Elements("Charge")
                            select new ChargeInformation()
                            {
                                // Missing attributes and missing Code or Description become null.
                                // Missing Base, Factor or Total become "0", so such charges add
                                // nothing to the sum.
                                PriceList = c.Attribute("PriceList")?.Value,
                                Type = c.Attribute("Type")?.Value,
                                Code = c.Element("Code")?.Value,
                                Description = c.Element("Description")?.Value,
                                Base = c.Element("Base")?.Value ?? "0",
                                Factor = c.Element("Factor")?.Value ?? "0",
                                Total = c.Element("Total")?.Value ?? "0"
                            }).ToList();

                return retValue;
            }
            catch (Exception ex)
            {
                return null;
            }
        }
    }
}
