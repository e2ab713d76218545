using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;
using Fenvalor;

namespace Fenvalor
{
    public class CatalogDetail
    {
        public string CatalogCode { get; set; }
        public string CatalogVersion { get; set; }
        public string CatalogType { get; set; }
        public string CatalogName { get; set; }
        public CatalogDetail()
        {
            CatalogCode = "";
            CatalogVersion = "";
            CatalogType = "";
            CatalogName = "";
        }
        public static CatalogDetail GetCatalogDetail(string xmlFileName)
        {
            CatalogDetail catalogDetail = new CatalogDetail();
            if (File.Exists(xmlFileName))
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(xmlFileName);
                XmlNodeList xmlCatalog = xmlDoc.GetElementsByTagName("Catalog");
                if (xmlCatalog.Count > 0)
                {
                    foreach (XmlElement node in xmlCatalog)
                    {
                        foreach (XmlNode item in node.ChildNodes)
                        {
                            switch (item.Name)
                            {
                                case "Code":
                                    catalogDetail.CatalogCode = item.InnerText;
                                    break;

                                case "Version":
                                    catalogDetail.CatalogVersion = item.InnerText;
                                    break;

                                case "Type":
                                    catalogDetail.CatalogType = item.InnerText;
                                    break;

                                case "Name":
                                    catalogDetail.CatalogName = item.FirstChild.InnerText;
                                    break;
                            }
                        }
                    }
                }
            }
            return catalogDetail;
        }

        public static List<Product> GetProductDetail()
        {
            string startUpPath = AppDomain.CurrentDomain.BaseDirectory;
            string xmlFileName = startUpPath + @"\CatalogContents.xml";
            List<Product> productList = new List<Product>();
            if (File.Exists(xmlFileName))
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(xmlFileName);
                XmlNodeList xmlProducts = xmlDoc.GetElementsByTagName("Product");
                if (xmlProducts.Count > 0)
                {
                    foreach (XmlElement xmlProduct in xmlProducts)
                    {
                        Product product = new Product();
                        foreach (XmlNode node in xmlProduct.ChildNodes)
                        {
                            switch (node.Name)
                            {
                                case "Name":
                                    product.Name = node.InnerText;
                                    break;

                                case "Description":
                                    product.Description = node.InnerText;
                                    break;

                                case "Code":
                                    product.Code = node.InnerText;
                                    break;
                                case "Configuration":
                                    product.Configuration = node.InnerText;
                                    break;
                                case "PriceInfo":
                                    product.PriceInfoList.Add(node.InnerText);
                                    break;
                                case "Feature":
                                    product.FeatureList.Add(node.InnerText);
                                    break;

                            }

                        }
                        productList.Add(product);
                    }
                }

            }
            return productList;
        }
        public static List<PriceList> GetPriceList()
        {
            string startUpPath = AppDomain.CurrentDomain.BaseDirectory;
            string xmlFileName = startUpPath + @"\PriceList.xml";
            List<PriceList> priceLists = new List<PriceList>();
            if (File.Exists(xmlFileName))
            {
                using (XmlReader reader = XmlReader.Create(xmlFileName))
                {

                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.Load(reader);
                    XmlNodeList xmlPriceLists = xmlDoc.GetElementsByTagName("PriceList");
                    if (xmlPriceLists.Count > 0)
                    {
                        foreach (XmlElement xmlPriceList in xmlPriceLists)
                        {
                            string status = xmlPriceList.GetAttribute("Status");
                            if ((status != "Current") && (status != "Past"))
                                continue;

                            PriceList priceList = new PriceList();
                            priceList.Status = status;
                            foreach (XmlNode node in xmlPriceList.ChildNodes)
                            {
                                switch (node.Name)
                                {
                                    case "Region":
                                        priceList.Region = node.InnerText;
                                        break;
                                    case "PriceListCode":
                                        priceList.PriceListCode = node.InnerText;
                                        priceList.SpecPriceZone = PriceList.mapPriceZone(priceList.PriceListCode);
                                        break;
                                    case "SAPPriceList":
                                        priceList.SAPPriceList = node.InnerText;
                                        break;
                                    case "SAPPriceGroup":
                                        priceList.SAPPriceGroup = node.InnerText;
                                        break;
                                    case "Currency":
                                        priceList.Currency = node.InnerText;
                                        break;
                                    case "BeginDate":
                                        priceList.BeginDate = node.InnerText;
                                        break;
                                    case "EndDate":
                                        priceList.EndDate = node.InnerText;
                                        break;
                                }
                            }
                            priceLists.Add(priceList);
                        }
                        if (priceLists.Count > 0)
                        {
                            priceLists = priceLists.Where(x => x.PriceListCode == "204" ||
                                                        x.PriceListCode == "202" ||
                                                        x.PriceListCode == "200" ||
                                                        x.PriceListCode == "158" ||
                                                        x.PriceListCode == "157" ||
                                                        x.PriceListCode == "156")
                                                        .OrderByDescending(x => x.PriceListCode).ToList();
                        }
                    }
                }
            }
            return priceLists;
        }
        public static void SaveSCS0File(string xmlFilePath, string ascFilePath)
        {

            CatalogDetail catalogDetail = GetCatalogDetail(xmlFilePath);
            List<PriceList> priceLists = GetPriceList();
            PriceList newPriceList = new PriceList();
            string directoryPath = Path.GetDirectoryName(ascFilePath);

            if (!Directory.Exists(directoryPath))
            {
                Directory.CreateDirectory(directoryPath);
            }
            using (StreamWriter writer = new StreamWriter(ascFilePath))
            {
                // write to file SCS0.ASC
                writer.WriteLine("MC=" + catalogDetail.CatalogCode);
                writer.WriteLine("MN=" + "VERSION " + catalogDetail.CatalogVersion + " - " + catalogDetail.CatalogName);
                writer.WriteLine("CR=" + catalogDetail.CatalogVersion);
                writer.WriteLine("TY=1");
                writer.WriteLine("XX=" + "The above value is related to Fenvalor and indicates an OCD catalog which is Web based.");
                List<string> priceZoneCodeList = new List<string>();
                List<string> priceZone_PriceCode = new List<string>();
                List<string> currencyZone = new List<string>();

                if (catalogDetail.CatalogCode == "SM1" && catalogDetail.CatalogName.Contains("Smith System"))
                {
                    priceLists.Clear();
                    newPriceList = new PriceList();
                    newPriceList.Region = "AMER";
                    newPriceList.PriceListCode = "SMS007";
                    newPriceList.SAPPriceList = "SMS007";
                    newPriceList.SAPPriceGroup = "SMS007";
                    newPriceList.Currency = "USD";
                    newPriceList.BeginDate = "2025-06-18";
                    newPriceList.EndDate = "2025-06-18";
                    newPriceList.Status = "Current";
                    priceLists.Add(newPriceList);

                }
                for (int i = 0; i < priceLists.Count; i++)
                {
                    newPriceList = priceLists[i];
                    string priceZone = PriceList.mapPriceZone(newPriceList.PriceListCode);
                    priceZone = priceZone.Replace("P", "Z");
                    string codeValue = priceZone.Substring(1);
                    priceZoneCodeList.Add(priceZone + "=" + newPriceList.PriceListCode);
                    priceZone_PriceCode.Add("ZD" + codeValue + "=" + newPriceList.PriceListCode + " " + newPriceList.Currency + " " + "EFFECTIVE" + " " + newPriceList.BeginDate);
                    currencyZone.Add("CU" + codeValue + "=" + newPriceList.Currency);

                }
                priceZoneCodeList.Sort();
                priceZone_PriceCode.Sort();
                currencyZone.Sort();
                for (int i = 0; i < priceZoneCodeList.Count; i++)
                    writer.WriteLine(priceZoneCodeList[i]);
                for (int i = 0; i < priceZone_PriceCode.Count; i++)
                    writer.WriteLine(priceZone_PriceCode[i]);
                for (int i = 0; i < currencyZone.Count; i++)
                    writer.WriteLine(currencyZone[i]);

            }
        }
    }

}
