// Replacement of the Fenvalor catalog services (CatalogServices.PCE|ECAT /specification/create, /process,
// /validate) and of the Jalrelix services (generalInformationInquiry, InboundOrder), which cannot be
// reached from here. It listens on this machine, checks each request's X-Fenvalor-* signature headers
// (HMAC-SHA256 over the eleven-field pipe message) with the Base64 key it is given, and answers from
// the data files Catalog.xml and Setup.xml.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace FenvalorServer
{
    public class Server
    {
        readonly HttpListener listener = new HttpListener();
        readonly byte[] key;
        readonly XElement catalogData;
        readonly XElement setupData;
        int ordersCreated;

        public Server(int port, string base64Key, string dataFolder)
        {
            key = Convert.FromBase64String(base64Key);
            catalogData = XElement.Load(Path.Combine(dataFolder, "Catalog.xml"));
            setupData = XElement.Load(Path.Combine(dataFolder, "Setup.xml"));
            listener.Prefixes.Add("http://*:" + port + "/");
        }

        public void Start()
        {
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); }
                    catch (Exception) { break; }
                    Answer(context);
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        void Answer(HttpListenerContext context)
        {
            int status = 200;
            string body;
            try
            {
                string request = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                string path = context.Request.Url.AbsolutePath;
                Console.WriteLine(context.Request.HttpMethod + " " + context.Request.Url.PathAndQuery);
                if (!SignatureIsValid(context.Request.Headers))
                {
                    status = 401;
                    body = "<Error><Message>Signature does not match the request headers.</Message></Error>";
                }
                else if (path.EndsWith("/specification/create"))
                    body = Specification(context.Request.QueryString["VendorCode"], context.Request.QueryString["CatalogType"],
                        context.Request.QueryString["CatalogCode"], context.Request.QueryString["ProductCode"],
                        context.Request.QueryString["Currency"], context.Request.QueryString["Language"],
                        context.Request.QueryString["PriceList"], DateTime.Now.ToString("yyyy-MM-dd"), new Dictionary<string, string>());
                else if (path.EndsWith("/specification/process") || path.EndsWith("/specification/validate"))
                {
                    XElement spec = XElement.Parse(request);
                    XElement header = spec.Element("Header"), catalog = spec.Element("Product")?.Element("Catalog");
                    var selected = spec.Element("FeatureList")?.Elements("Feature")
                        .ToDictionary(f => (string)f.Element("Code"), f => (string)f.Element("ValueList")?.Element("Value") ?? "")
                        ?? new Dictionary<string, string>();
                    body = Specification((string)catalog?.Element("VendorCode"), (string)catalog?.Element("Type"), (string)catalog?.Element("Code"),
                        (string)spec.Element("Product")?.Element("Code"), (string)header?.Element("Currency"), (string)header?.Element("Language"),
                        (string)header?.Element("PriceList"), (string)header?.Element("PriceDate"), selected);
                }
                else if (path.EndsWith("/generalInformationInquiry"))
                    body = Inquiry(XElement.Parse(request));
                else if (path.EndsWith("/InboundOrder"))
                    body = InboundOrder(XElement.Parse(request));
                else
                {
                    status = 404;
                    body = "<Error><Message>No service at " + path + "</Message></Error>";
                }
            }
            catch (Exception ex)
            {
                status = 400;
                body = new XElement("Error", new XElement("Message", ex.Message)).ToString();
            }
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            context.Response.StatusCode = status;
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        bool SignatureIsValid(System.Collections.Specialized.NameValueCollection headers)
        {
            string[] fields = { "Timestamp", "Nonce", "RequestID", "ServiceName", "ServiceVersion", "CallerSystem",
                "CallerPartner", "ReceiverSystem", "ReceiverPartner" };
            string message = string.Join("|", fields.Select(f => headers["X-Fenvalor-" + f] ?? "")) + "||";
            string signature = headers["X-Fenvalor-Signature"];
            if (signature == null || headers["X-Fenvalor-SignatureMethod"] != "HMACSHA256")
                return false;
            using (var hmac = new HMACSHA256(key))
                return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(message))) == signature;
        }

        // The specification of a product: header, product, each feature with its valid values and charges,
        // the selections, validation messages and the upcharges of the selected values.
        string Specification(string vendorCode, string catalogType, string catalogCode, string productCode,
            string currency, string language, string priceList, string priceDate, Dictionary<string, string> selected)
        {
            XElement catalog = catalogData.Elements("Catalog").FirstOrDefault(c => (string)c.Attribute("VendorCode") == vendorCode
                && (string)c.Attribute("Type") == catalogType && (string)c.Attribute("Code") == catalogCode);
            XElement product = catalog?.Elements("Product").FirstOrDefault(p => (string)p.Attribute("Code") == productCode);
            if (product == null)
                return new XElement("Specification", new XElement("ValidationMessageList",
                    new XElement("Message", "Product " + productCode + " not found in catalog " + catalogCode))).ToString();

            var messages = new List<string>();
            XElement price = product.Elements("Price").FirstOrDefault(p => (string)p.Attribute("PriceList") == priceList);
            if (price == null)
                messages.Add("Price list " + priceList + " not available in catalog " + catalogCode);

            var features = new XElement("FeatureList");
            var charges = new XElement("ChargeList");
            bool complete = true;
            foreach (XElement feature in product.Elements("Feature"))
            {
                string code = (string)feature.Attribute("Code");
                bool required = (string)feature.Attribute("Required") == "true";
                string value = selected.ContainsKey(code) ? selected[code] : "";
                var values = new XElement("FeatureValueList");
                XElement chosen = null;
                foreach (XElement v in feature.Elements("Value"))
                {
                    bool valid = Valid(v, selected);
                    if (valid && value != "" && Matches((string)v.Attribute("Code"), value))
                        chosen = v;
                    var featureValue = new XElement("FeatureValue", new XAttribute("Valid", valid ? "true" : "false"),
                        new XElement("Value", (string)v.Attribute("Code")), new XElement("Name", (string)v.Attribute("Name")));
                    if (v.Attribute("Charge") != null)
                        featureValue.Add(new XElement("Charge", new XAttribute("PriceList", priceList), new XAttribute("Type", "Upcharge"),
                            new XElement("Code", (string)v.Attribute("Code")), new XElement("Description", (string)v.Attribute("Name")),
                            new XElement("Factor", "1")));
                    values.Add(featureValue);
                }
                string message = null;
                if (value == "" && required)
                    message = "Value is required";
                else if (value != "" && chosen == null)
                    message = "Value " + value + " is not valid for " + (string)feature.Attribute("Name");
                if (message != null)
                    complete = false;
                if (chosen?.Attribute("Charge") != null)
                    charges.Add(new XElement("Charge", new XAttribute("PriceList", priceList), new XAttribute("Type", "Upcharge"),
                        new XElement("Code", (string)chosen.Attribute("Code")), new XElement("Description", (string)chosen.Attribute("Name")),
                        new XElement("Base", (string)chosen.Attribute("Charge")), new XElement("Factor", "1"),
                        new XElement("Total", (string)chosen.Attribute("Charge"))));
                var featureElement = new XElement("Feature", new XAttribute("Required", required ? "true" : "false"),
                    new XAttribute("Visible", (string)feature.Attribute("Visible") ?? "true"), new XAttribute("Origin", value != "" ? "User" : "Default"),
                    new XElement("Code", code), new XElement("Name", (string)feature.Attribute("Name")),
                    new XElement("ValueList", value != "" ? new XElement("Value", value) : null));
                if (message != null)
                    featureElement.Add(new XElement("ValidationMessageList", new XElement("Message", message)));
                featureElement.Add(values);
                features.Add(featureElement);
            }

            var result = new XElement("Specification",
                new XElement("Header", new XElement("Currency", currency), new XElement("Language", language),
                    new XElement("PriceList", priceList), new XElement("PriceDate", priceDate),
                    new XElement("Complete", complete ? "true" : "false")),
                new XElement("Product", new XElement("Code", productCode),
                    new XElement("Description", (string)product.Element("Description")),
                    new XElement("Status", (string)product.Attribute("Status")),
                    price == null ? null : new XElement("PriceInfo", new XAttribute("Currency", (string)price.Attribute("Currency")),
                        new XAttribute("PriceList", priceList), new XElement("Price", price.Value)),
                    new XElement("Catalog", new XElement("VendorCode", vendorCode), new XElement("Type", catalogType),
                        new XElement("Code", catalogCode), new XElement("Version", (string)catalog.Attribute("Version")),
                        new XElement("Name", (string)catalog.Attribute("Name")))),
                messages.Count == 0 ? null : new XElement("ValidationMessageList", messages.Select(m => new XElement("Message", m))),
                features, charges);
            return result.ToString();
        }

        // A value is valid while the feature its Requires names holds the value named.
        static bool Valid(XElement value, Dictionary<string, string> selected)
        {
            string requires = (string)value.Attribute("Requires");
            if (requires == null)
                return true;
            string[] rule = requires.Split('=');
            return selected.ContainsKey(rule[0]) && selected[rule[0]] == rule[1];
        }

        // A bracketed code [start, end, increment] takes any number on that range; any other code itself.
        static bool Matches(string code, string value)
        {
            if (!code.StartsWith("["))
                return code == value;
            double[] range = code.Trim('[', ']').Split(',').Select(s => double.Parse(s.Trim(), CultureInfo.InvariantCulture)).ToArray();
            if (!double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out double number))
                return false;
            double steps = (number - range[0]) / range[2];
            return number >= range[0] && number <= range[1] && Math.Abs(steps - Math.Round(steps)) < 1e-9;
        }

        string Inquiry(XElement request)
        {
            string system = (string)request.Attribute("system");
            XElement service = request.Element("serviceRequest");
            if (service != null)
                return new XElement("generalInformationInquiryResponse", new XElement("serviceResponse",
                    setupData.Element("Services").Elements("system").Select(s => new XElement("service", new XElement("system", s.Value))))).ToString();

            XElement erp = request.Element("erpRequest");
            string requestType = (string)erp.Element("requestType");
            if (requestType == "CONFIG")
                return new XElement("generalInformationInquiryResponse", new XElement("erpResponse", new XElement("document",
                    setupData.Elements("Setup").Where(s => (string)s.Attribute("system") == system)
                        .OrderBy(s => (int)s.Attribute("promptOrder"))
                        .Select(s => new XElement("setup", new XElement("type", (string)s.Attribute("type")),
                            new XElement("description", (string)s.Attribute("description")),
                            new XElement("promptOrder", (string)s.Attribute("promptOrder")),
                            new XElement("requiredTypes", ((string)s.Attribute("requiredTypes") ?? "")
                                .Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(t => new XElement("type", t)))))))).ToString();

            var requirements = erp.Element("requestDetails").Elements("requirement")
                .ToDictionary(r => (string)r.Element("type"), r => (string)r.Element("value"));
            return new XElement("generalInformationInquiryResponse", new XElement("erpResponse", new XElement("document",
                setupData.Elements("Entry").Where(e => (string)e.Attribute("type") == requestType && Listed(e, requirements))
                    .Select(e => new XElement("entry", new XElement("id", (string)e.Attribute("id")),
                        new XElement("description", (string)e.Attribute("description"))))))).ToString();
        }

        // An entry is left out only when an earlier choice of the type it Requires differs.
        static bool Listed(XElement entry, Dictionary<string, string> requirements)
        {
            string requires = (string)entry.Attribute("Requires");
            if (requires == null)
                return true;
            string[] rule = requires.Split('=');
            return !requirements.ContainsKey(rule[0]) || requirements[rule[0]] == rule[1];
        }

        string InboundOrder(XElement envelope)
        {
            XElement order = envelope.Element("PurchaseOrder");
            int lineItems = order?.Elements("OrderLineItem").Count() ?? 0;
            if (lineItems == 0)
                return new XElement("InboundOrderResponse", new XElement("ServiceMessage",
                    new XElement("ServiceMessageCode", "1"),
                    new XElement("ServiceMessageDescription", "Rejected: the purchase order has no line items."))).ToString();

            XElement quote = setupData.Element("Quote");
            int n = Interlocked.Increment(ref ordersCreated) - 1;
            return new XElement("InboundOrderResponse",
                new XElement("ServiceMessage", new XElement("ServiceMessageCode", "0"),
                    new XElement("ServiceMessageDescription", "Success: order created with " + lineItems + " line item(s).")),
                new XElement("Order", new XElement("OrderNo", Next((string)quote.Attribute("OrderNo"), n)),
                    new XElement("QuoteNo", Next((string)quote.Attribute("QuoteNo"), n)),
                    new XElement("OrderId", Next((string)quote.Attribute("OrderId"), n)))).ToString();
        }

        // Adds n to the number at the end of a document number (SO-100245 + 1 = SO-100246).
        static string Next(string number, int n)
        {
            int digits = number.Length - number.Reverse().TakeWhile(char.IsDigit).Count();
            return number.Substring(0, digits) + (long.Parse(number.Substring(digits)) + n).ToString(new string('0', number.Length - digits));
        }
    }
}
