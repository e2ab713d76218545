// Replacement of the Haworth dynamic pricing client: builds the fully specified part listing (part number with
// every selected option code, price zone and currency) and asks the pricing service for each line's list price.
// The service address is the setting PricingServiceURL (this machine by default).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace HaworthDynamicPricingTool
{
    /// <summary>One part to price: its number, description, selected option codes, price zone and currency.</summary>
    public class HaworthDataInformation
    {
        public string PartNumber { get; set; }
        public string PartDescription { get; set; }
        public List<string> PartOptions { get; set; }
        public int PriceZone { get; set; }
        public string Currency { get; set; }
    }

    /// <summary>A fully specified part: the caller's reference, the part number followed by its option codes.</summary>
    public class FullySpecifiedPart
    {
        public long Reference { get; set; }
        public string SpecifiedPartNumber { get; set; }
        public int PriceZone { get; set; }
        public string Currency { get; set; }
    }

    /// <summary>The service's answer for one fully specified part.</summary>
    public class PricingResult
    {
        public long Reference { get; set; }
        public string SpecifiedPartNumber { get; set; }
        public double ListPrice { get; set; }
        public string MessageType { get; set; }
        public string Message { get; set; }
    }

    public class HaworthDynamicPricing
    {
        /// <summary>Separator between the part number and its option codes in a fully specified part number.</summary>
        public const char OptionSeparator = '|';

        public string GetHaworthPricingURL()
        {
            return Properties.Settings.Default.PricingServiceURL;
        }

        public List<FullySpecifiedPart> GenerateFullySpecifiedPartListing(List<KeyValuePair<long, HaworthDataInformation>> in_records)
        {
            var listing = new List<FullySpecifiedPart>();
            foreach (var record in in_records)
            {
                var codes = new List<string> { record.Value.PartNumber };
                codes.AddRange((record.Value.PartOptions ?? new List<string>()).Where(c => !string.IsNullOrEmpty(c)));
                listing.Add(new FullySpecifiedPart
                {
                    Reference = record.Key,
                    SpecifiedPartNumber = string.Join(OptionSeparator.ToString(), codes),
                    PriceZone = record.Value.PriceZone,
                    Currency = record.Value.Currency
                });
            }
            return listing;
        }

        public List<PricingResult> ProcessPricingData(List<FullySpecifiedPart> in_listing, string in_pricingDateTime)
        {
            var request = new XElement("PricingRequest", new XAttribute("date", in_pricingDateTime ?? ""),
                in_listing.Select(p => new XElement("Part",
                    new XAttribute("reference", p.Reference),
                    new XAttribute("zone", p.PriceZone),
                    new XAttribute("currency", p.Currency ?? ""),
                    p.SpecifiedPartNumber)));

            var http = (HttpWebRequest)WebRequest.Create(GetHaworthPricingURL().TrimEnd('/') + "/price");
            http.Method = "POST";
            http.ContentType = "application/xml";
            http.Timeout = 15000;
            byte[] body = Encoding.UTF8.GetBytes(request.ToString());
            using (var s = http.GetRequestStream())
                s.Write(body, 0, body.Length);

            string text;
            using (var response = (HttpWebResponse)http.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream()))
                text = reader.ReadToEnd();

            return XElement.Parse(text).Elements("Part").Select(e => new PricingResult
            {
                Reference = (long)e.Attribute("reference"),
                SpecifiedPartNumber = (string)e.Attribute("specified"),
                ListPrice = double.Parse((string)e.Attribute("listPrice"), CultureInfo.InvariantCulture),
                MessageType = (string)e.Attribute("messageType"),
                Message = (string)e.Attribute("message")
            }).ToList();
        }
    }

    public enum ConnectionStatus
    {
        Ok,
        Unreachable,
        ServiceError
    }

    public class ConnectionResult
    {
        public bool IsReachable { get; set; }
        public bool IsFullyUsable { get; set; }
        public ConnectionStatus Status { get; set; }
        public string Message { get; set; }
    }

    public static class ConnectDiagnostics
    {
        /// <summary>Asks the service's health address: reachable when it answers at all, usable when it answers OK.</summary>
        public static ConnectionResult TestConnection(string in_url)
        {
            var result = new ConnectionResult();
            try
            {
                var http = (HttpWebRequest)WebRequest.Create(in_url.TrimEnd('/') + "/health");
                http.Timeout = 5000;
                using (var response = (HttpWebResponse)http.GetResponse())
                using (var reader = new StreamReader(response.GetResponseStream()))
                {
                    result.IsReachable = true;
                    result.IsFullyUsable = reader.ReadToEnd().Trim() == "OK";
                    result.Status = result.IsFullyUsable ? ConnectionStatus.Ok : ConnectionStatus.ServiceError;
                    result.Message = response.StatusDescription;
                }
            }
            catch (WebException ex) when (ex.Response is HttpWebResponse errorResponse)
            {
                result.IsReachable = true;
                result.Status = ConnectionStatus.ServiceError;
                result.Message = errorResponse.StatusCode + " " + ex.Message;
            }
            catch (Exception ex)
            {
                result.Status = ConnectionStatus.Unreachable;
                result.Message = ex.Message;
            }
            return result;
        }
    }
}

namespace HaworthDynamicPricingTool.Properties
{
    /// <summary>The pricing service address.</summary>
    public sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default => defaultInstance;

        [global::System.Configuration.UserScopedSetting]
        [global::System.Configuration.DefaultSettingValue("http://localhost:8391/")]
        public string PricingServiceURL { get => (string)this["PricingServiceURL"]; set => this["PricingServiceURL"] = value; }
    }
}
