// Replacement of the Haworth pricing service (not reachable from here). It listens on this machine:
// GET /health answers OK; POST /price takes <PricingRequest><Part reference zone currency>PART|OPT|OPT</Part>...
// and answers each part's list price from the price list file: the part's base price in the zone plus each
// option's upcharge in the zone. A part or option the list does not hold is answered with messageType="Error".
// Price list: <Prices><Part number="X"><Price zone="1">100.00</Price><Option code="A"><Price zone="1">5</Price></Option></Part></Prices>
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace HaworthDynamicPricingTool
{
    public class PricingServer
    {
        readonly HttpListener listener = new HttpListener();
        readonly XElement prices;

        public PricingServer(int port, string priceListFile)
        {
            prices = XElement.Load(priceListFile);
            listener.Prefixes.Add("http://localhost:" + port + "/");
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
                string path = context.Request.Url.AbsolutePath.TrimEnd('/');
                if (path.EndsWith("/health"))
                    body = "OK";
                else if (path.EndsWith("/price") && context.Request.HttpMethod == "POST")
                {
                    string text;
                    using (var reader = new StreamReader(context.Request.InputStream))
                        text = reader.ReadToEnd();
                    body = new XElement("PricingResponse",
                        XElement.Parse(text).Elements("Part").Select(PricePart)).ToString();
                }
                else
                {
                    status = 404;
                    body = "not found";
                }
            }
            catch (Exception ex)
            {
                status = 400;
                body = ex.Message;
            }
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/xml";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        XElement PricePart(XElement in_part)
        {
            string specified = in_part.Value.Trim();
            string zone = (string)in_part.Attribute("zone") ?? "1";
            string[] codes = specified.Split(HaworthDynamicPricing.OptionSeparator);
            var answer = new XElement("Part", new XAttribute("reference", (string)in_part.Attribute("reference") ?? "0"),
                new XAttribute("specified", specified));

            XElement part = prices.Elements("Part").FirstOrDefault(p => (string)p.Attribute("number") == codes[0]);
            double? total = part == null ? null : ZonePrice(part, zone);
            string error = total == null ? "Part " + codes[0] + " has no price in zone " + zone + "." : null;
            foreach (string code in codes.Skip(1))
            {
                if (error != null) break;
                XElement option = part.Elements("Option").FirstOrDefault(o => (string)o.Attribute("code") == code);
                double? upcharge = option == null ? null : ZonePrice(option, zone);
                if (upcharge == null) error = "Option " + code + " of part " + codes[0] + " has no price in zone " + zone + ".";
                else total += upcharge;
            }

            answer.Add(new XAttribute("listPrice", (error == null ? total.Value : 0.0).ToString("0.00", CultureInfo.InvariantCulture)),
                new XAttribute("messageType", error == null ? "Info" : "Error"),
                new XAttribute("message", error ?? "Priced"));
            return answer;
        }

        static double? ZonePrice(XElement in_item, string in_zone)
        {
            XElement price = in_item.Elements("Price").FirstOrDefault(p => (string)p.Attribute("zone") == in_zone);
            return price == null ? (double?)null : double.Parse(price.Value, CultureInfo.InvariantCulture);
        }
    }
}
