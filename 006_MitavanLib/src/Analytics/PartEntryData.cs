/*
 * Holds one part line of a bill of materials; AddPartData copies each field one-to-one into a
 * part-entry context.
 */
using System.Collections.Generic;
using Snowplow.Tracker;
using Snowplow.Tracker.Emitters;
using Snowplow.Tracker.Endpoints;
using Snowplow.Tracker.Models;
using Snowplow.Tracker.Models.Events;
using Snowplow.Tracker.Models.Adapters;
using Snowplow.Tracker.Storage;
using Snowplow.Tracker.Queues;
using Snowplow.Tracker.Models.Contexts;

namespace Mitavan.Lib.Analytics
{
    public class PartEntryData {

        /// <summary>
        /// The defaults give empty strings, zero numbers and an empty option list, while LeadTime
        /// stays null.
        /// </summary>
        public PartEntryData() {
            EnterpriseCode = "";
            CatalogueCode = "";
            CatalogueVersion = "";
            Status = 0;
            PartNumber = "";
            PartDescription = "";
            Options = new List<Dictionary<string, object>>();
            Quantity = 0;
            ListPrice = 0;
        }

        public string EnterpriseCode { get; set; }
        public string CatalogueCode { get; set; }

        public string CatalogueVersion { get; set; }

        public int Status { get; set; }
        public string PartNumber { get; set; }
        public string PartDescription { get; set; }

        /// <summary>
        /// Each option is one dictionary; the sample entry in SubmitBOM uses the keys prompt, code,
        /// description and price.
        /// </summary>
        public List<Dictionary<string,object>> Options { get; set; }
        public double Quantity { get; set; }

        public double ListPrice { get; set; }
        public string LeadTime { get; set; }

    }


}
