/*
 * Builds and sends bill-of-materials analytics. SpecBOMHeaderData turns project-level values into
 * the header dictionary, and SpecBillOfMaterials wraps that as a self-describing event, converts
 * each PartEntryData into a part-entry context and passes both to the Snowplow wrapper's
 * SubmitBOM. Part contexts accumulate in contextList until Submit sends them and clears it.
 * Dispose releases the wrapper together with its local files.
 */
using NLog.Targets;
using Sentry;
using Snowplow.Tracker.Models;
using Snowplow.Tracker.Models.Contexts;
using Snowplow.Tracker.Models.Events;
using System;
using System.Collections.Generic;

namespace Mitavan.Lib.Analytics
    {
        public class SpecBOMHeaderData {
            private Dictionary<string, object> _EventData;
            public SpecBOMHeaderData(string in_dataId, string in_sell_currency,string in_modificationDate,double in_totalList) { 
                DataId = in_dataId;
                SellCurrency = in_sell_currency;
                ModificationDate = in_modificationDate;
                TotalListPrice = in_totalList;
            }

            /// <summary>
            /// Rebuilt on each read; id "P1", currency "USD" and total 345.5 give data_id "P1",
            /// sell_currency "USD" and total_list 345.5.
            /// </summary>
            public Dictionary<string, object> EventData {
                get {
                    _EventData = new Dictionary<string, object>() {
                       { "data_id", DataId},
                       { "sell_currency",SellCurrency},
                       { "modification_date", ModificationDate},
                       { "total_list", TotalListPrice},
                   };
                    return _EventData;
                }
            }
            public string DataId { get; set; }
            public string SellCurrency { get; set; }
            public string ModificationDate { get; set; }
            public double TotalListPrice { get; set; }
            /// <summary>
            /// The current time at each read, not at construction.
            /// </summary>
            public long Timestamp {
                get {
                    return DateTimeOffset.Now.ToUnixTimeMilliseconds();
                }
            }
        }

        public class SpecBillOfMaterials : IDisposable {
            public List<IContext> contextList = new List<IContext>();
            private Snowplow sp = null;
            private bool _disposed=false;

            private string m_dataId = "";
            private string m_modification_date = "";
            private string m_sell_currency = "";
            private double m_totalList = 0;

            private static readonly string bomSchema= "iglu:com.mitavan.analytics.cil/bill_of_materials/jsonschema/1-0-0"     ;
            private static readonly string bomSchemaPartEntry = "iglu:com.mitavan.analytics.cil/bill_of_materials_entry/jsonschema/1-0-0";
            public SelfDescribingJson headerEventData = null;

            public SpecBillOfMaterials(SpecBOMHeaderData hd, bool processLocal = false,bool useRemoveTestServer=false) {
                sp = new Snowplow("Spec Application", processLocal, useRemoteTestServer: useRemoveTestServer);
                m_dataId = hd.DataId;
                 // The header dictionary is captured once here, so later changes to the header
                 // object do not reach the event that is sent.
                 headerEventData = new SelfDescribingJson(bomSchema, (object) hd.EventData);
            }

            public void AddRowData(GenericContext pData) {

                contextList.Add(pData);

            }

            public int GetRowCount() {
                return contextList.Count;
            }

            /// <summary>
            /// Copies each field of pData into a context under the part-entry schema, with Options
            /// as its list of dictionaries and LeadTime as a string.
            /// </summary>
            public void AddPartData(PartEntryData pData) {

                GenericContext partDataEvent = new GenericContext()
                    .SetSchema(bomSchemaPartEntry)
                    .Add("enterprise_code", pData.EnterpriseCode)
                    .Add("catalogue_code", pData.CatalogueCode)
                    .Add("catalogue_version", pData.CatalogueVersion)
                    .Add("status", pData.Status)
                    .Add("part_number", pData.PartNumber)
                    .Add("part_description", pData.PartDescription)
                    .Add("options", pData.Options)
                    .Add("quantity", pData.Quantity)
                    .Add("list_price", pData.ListPrice)
                    .Add("lead_time", pData.LeadTime)
                    .Build();
                
                contextList.Add(partDataEvent);
            }
                /// <summary>
                /// Clears cached bom event data
                /// </summary>
                public void Clear() {
                contextList.Clear();
            }

            public string GetEndPoint() {
                return sp.GetEndPoint();
            }


            /// <summary>
            /// Sends the header with all part contexts gathered since the last clear, then clears,
            /// so each Submit sends only newer parts; an empty list gets SubmitBOM's fixed sample
            /// entry.
            /// </summary>
            public bool Submit(){
                    sp.SubmitBOM( m_dataId, headerEventData, contextList);
                Clear();
                return true;
            }

        ~SpecBillOfMaterials() {
            Dispose(false);
        }

        /// <summary>
        /// Only the managed path disposes the wrapper, which closes and deletes its per-process
        /// files; repeat calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            if (!_disposed) {
                if (disposing) {
                    sp.Dispose();
                    sp = null;
                }
                _disposed = true;
            }
        }
        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
