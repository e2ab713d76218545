using System.IO;
using System.Xml;

namespace Fenvalor
{
    //Writes the specification XML sent to the catalog services: Header, Product and the FeatureList
    //of selected features, in the layout of GetProcessXML and HeaderData.ToXmlString.
    public class XMLProcessor
    {
        private XmlWriter xmlWriter = null;

        //Used only for AppendingSelectedFeature.
        public XMLProcessor()
        {
        }

        public XMLProcessor(string xmlFileName)
        {
            XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
            xmlWriterSettings.Indent = true;
            xmlWriter = XmlWriter.Create(xmlFileName, xmlWriterSettings);
        }

        public void WriteStartDocument(string rootElement)
        {
            xmlWriter.WriteStartDocument();
            xmlWriter.WriteStartElement(rootElement);
        }

        public void WriteHeaderData(HeaderData headerData)
        {
            xmlWriter.WriteStartElement("Header");
            xmlWriter.WriteElementString("Currency", headerData.Currency);
            xmlWriter.WriteElementString("Language", headerData.Language);
            xmlWriter.WriteElementString("PriceList", headerData.PriceList.ToString());
            xmlWriter.WriteElementString("PriceDate", headerData.PriceDate);
            xmlWriter.WriteEndElement();
        }

        public void WriteProductDetails(ProductDetails productDetails)
        {
            xmlWriter.WriteStartElement("Product");
            xmlWriter.WriteElementString("Code", productDetails.ProductCode);
            xmlWriter.WriteStartElement("Catalog");
            xmlWriter.WriteElementString("VendorCode", productDetails.CatalogInfo.VendorCode);
            xmlWriter.WriteElementString("Type", productDetails.CatalogInfo.Type);
            xmlWriter.WriteElementString("Code", productDetails.CatalogInfo.Code);
            if (!string.IsNullOrEmpty(productDetails.CatalogInfo.SubCode))
                xmlWriter.WriteElementString("SubCode", productDetails.CatalogInfo.SubCode);
            xmlWriter.WriteElementString("Version", productDetails.CatalogInfo.Version);
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndElement();
        }

        public void WriteStartElement(string elementName)
        {
            xmlWriter.WriteStartElement(elementName);
        }

        public void WriteEndElement()
        {
            xmlWriter.WriteEndElement();
        }

        //<Feature Origin="User"><Code/><ValueList><Value/></ValueList></Feature>; no value gives an empty ValueList.
        public void WriteFeatureValue(string featureCode, string valueCode)
        {
            xmlWriter.WriteStartElement("Feature");
            xmlWriter.WriteAttributeString("Origin", "User");
            xmlWriter.WriteElementString("Code", featureCode);
            xmlWriter.WriteStartElement("ValueList");
            if (!string.IsNullOrEmpty(valueCode))
                xmlWriter.WriteElementString("Value", valueCode);
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndElement();
        }

        public void WriteEndDocument()
        {
            xmlWriter.WriteEndDocument();
        }

        public void Close()
        {
            xmlWriter.Close();
        }

        //Adds the selected value of a feature to the FeatureList of an existing specification file,
        //replacing the feature's earlier selection.
        public void AppendingSelectedFeature(string xmlFileName, string featureCode, string valueCode)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(xmlFileName);

            XmlElement featureList = xmlDoc.DocumentElement["FeatureList"];
            if (featureList == null)
                featureList = (XmlElement)xmlDoc.DocumentElement.AppendChild(xmlDoc.CreateElement("FeatureList"));

            foreach (XmlElement feature in featureList.SelectNodes("Feature"))
            {
                if (feature["Code"] != null && feature["Code"].InnerText == featureCode)
                {
                    featureList.RemoveChild(feature);
                    break;
                }
            }

            XmlElement newFeature = xmlDoc.CreateElement("Feature");
            newFeature.SetAttribute("Origin", "User");
            newFeature.AppendChild(xmlDoc.CreateElement("Code")).InnerText = featureCode;
            XmlNode valueList = newFeature.AppendChild(xmlDoc.CreateElement("ValueList"));
            if (!string.IsNullOrEmpty(valueCode))
                valueList.AppendChild(xmlDoc.CreateElement("Value")).InnerText = valueCode;
            featureList.AppendChild(newFeature);

            xmlDoc.Save(xmlFileName);
        }
    }
}
