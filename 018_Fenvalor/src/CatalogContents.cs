using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Xml;

namespace Fenvalor
{
    public class CatalogContents
    {
        static int indent = 0;

        string xmlFilePath = AppDomain.CurrentDomain.BaseDirectory + "CatalogContents.xml";
        static string CSC1Filepath = AppDomain.CurrentDomain.BaseDirectory + "CSC1.ASC";

        public static TreeView LoadSectionLists(string xmlFilePath)
        {
            TreeView treeViewCatalogContents = new TreeView();
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(xmlFilePath);
            TreeNode CSC1Node = new TreeNode(xmlDoc.DocumentElement.Name);
            treeViewCatalogContents.Nodes.Add(CSC1Node);
            AddSectionListNode(xmlDoc.DocumentElement, CSC1Node);
            return treeViewCatalogContents;

        }

        public static void AddSectionListNode(XmlNode xmlNode, TreeNode treeNode)
        {
            foreach (XmlNode childNode in xmlNode.ChildNodes)
            {
                TreeNode childTreeNode = new TreeNode(childNode.Name);
                if (childNode.Name != "ProductList" && childNode.Name != "NoteList")
                {
                    treeNode.Nodes.Add(childTreeNode);
                }

                if (childNode.HasChildNodes)
                {

                    AddSectionListNode(childNode, childTreeNode);
                }
                else
                {
                    childTreeNode.Text = childNode.InnerText;
                }
            }
        }

        public static void SaveSCS1File(string xmlFilePath, string ascFilePath)
        {
            string directoryPath = Path.GetDirectoryName(ascFilePath);
            if (!Directory.Exists(directoryPath))
            {
                Directory.CreateDirectory(directoryPath);
            }

            TreeView treeViewCatalogContents = LoadSectionLists(xmlFilePath);
            TreeNode rootNode = treeViewCatalogContents.Nodes[0];
            using (StreamWriter writer = new StreamWriter(ascFilePath))
            {
                WriteToSCS1File(writer, rootNode);

            }
        }

        private static void WriteToSCS1File(StreamWriter writer, TreeNode treeNode)
        {
            string catalogVersion = "";
            if (treeNode.Text == "Version")
            {
                catalogVersion = treeNode.FirstNode.Text;
                writer.WriteLine("CR=" + catalogVersion);
            }
            if (treeNode.Text == "Section")
            {

                indent = (treeNode.Level / 2 - 1) * 3;
                string spaceIndent = new string(' ', indent);
                string outputLine = "SL=" + spaceIndent + treeNode.FirstNode.FirstNode.Text;
                writer.WriteLine(outputLine);

            }
            if (treeNode.Text == "ProductCode")
            {
                indent = 0;
                string outputLine = "PN=" + treeNode.FirstNode.Text;
                writer.WriteLine(outputLine);
            }
            foreach (TreeNode childNode in treeNode.Nodes)
            {
                WriteToSCS1File(writer, childNode);
            }
        }
        public class ProductList
        {
            public string ProductCode { get; set; }
            public string Description { get; set; }

            public string SpecPricezone { get; set; }
            public List<string> price { get; set; }
            public List<string> PriceListCode { get; set; }
            public string productName { get; set; }
            public ProductList()
            {
                ProductCode = "";
                Description = "";
                productName = "";
                PriceListCode = new List<string>();
                SpecPricezone = "";
                price = new List<string>();
            }
        }
        public static List<ProductList> GetProductList(string xmlFile)
        {
            List<ProductList> productLists = new List<ProductList>();
            if (File.Exists(xmlFile))
            {
                using (XmlReader reader = XmlReader.Create(xmlFile))
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.Load(reader);

                    XmlNodeList xmlProductList = xmlDoc.GetElementsByTagName("ProductList");
                    if (xmlProductList.Count > 0)
                    {
                        XmlNodeList xmlProducts = (xmlProductList.Item(0)).ChildNodes;
                        foreach (XmlElement xmlProduct in xmlProducts)
                        {
                            ProductList product = new ProductList();
                            foreach (XmlNode xmlProductNode in xmlProduct.ChildNodes)
                            {
                                switch (xmlProductNode.Name)
                                {

                                    case "Code":
                                        product.ProductCode = xmlProductNode.InnerText;
                                        break;

                                    case "Name":
                                        product.productName = xmlProductNode.InnerText;
                                        break;

                                    case "Description":
                                        if (xmlProductNode.HasChildNodes)
                                            if (xmlProductNode.FirstChild.InnerText != null)
                                                product.Description = xmlProductNode.FirstChild.InnerText;

                                        break;

                                    case "PriceInfoList":
                                        XmlNodeList priceList = xmlProductNode.ChildNodes;
                                        if (priceList.Count <= 0)
                                            continue;

                                        foreach (XmlNode pricenode in priceList)
                                        {
                                            string priceListCode = "";
                                            string productPrice = "";
                                            if (pricenode.Name == "PriceInfo")
                                            {
                                                priceListCode = pricenode.Attributes["PriceList"].Value;
                                                XmlNodeList priceNodes = pricenode.ChildNodes;
                                                if (priceNodes.Count > 0)
                                                {
                                                    foreach (XmlNode priceNode in priceNodes)
                                                    {
                                                        switch (priceNode.Name)
                                                        {

                                                            case "Price":
                                                                productPrice = priceNode.InnerText;
                                                                break;
                                                        }
                                                    }
                                                }
                                            }
                                            product.PriceListCode.Add(priceListCode);
                                            product.price.Add(productPrice);
                                        }
                                        break;


                                }
                            }
                            if (product.Description == "")
                            {
                                product.Description = product.productName;
                            }
                            productLists.Add(product);
                        }
                    }
                }
            }
            return productLists;
        }
        public static void SaveSCS2File(string xmlFilePath, string ascFilePath)
        {
            List<ProductList> productLists = GetProductList(xmlFilePath);
            if (productLists.Count > 0)
            {
                string directoryPath = Path.GetDirectoryName(ascFilePath);
                if (!Directory.Exists(directoryPath))
                {
                    Directory.CreateDirectory(directoryPath);
                }
                using (StreamWriter writer = new StreamWriter(ascFilePath))
                {
                    foreach (ProductList product in productLists)
                    {
                        writer.WriteLine("PN=" + product.ProductCode);
                        writer.WriteLine("PD=" + product.Description);
                        for (int i = 0; i < (product.PriceListCode.Count); i++)
                        {
                            product.SpecPricezone = PriceList.mapPriceZone(product.PriceListCode[i]);
                            if (product.SpecPricezone != "")
                                writer.WriteLine(product.SpecPricezone + "=" + product.price[i]);
                        }
                    }
                }
            }
        }
    }
}
