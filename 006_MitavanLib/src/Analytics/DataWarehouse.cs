/*
 * Collects install and uninstall actions for one user into a single payload and sends them through
 * the Snowplow wrapper as self-describing events under one schema. Add keeps at most one action
 * per EnterpriseCode, and Submit sends whatever is buffered and then empties the buffer. Dispose
 * releases the wrapper, which owns the local event storage files.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using Snowplow.Tracker.Models.Contexts;


namespace Mitavan.Lib.Analytics
{
    public class DataWarehouse: IDisposable
    {
        private readonly AnalyticsPayload ents;
        private Snowplow sp;
        private bool _disposed = false;
        private static readonly string notifySchema = "iglu:com.mitavan.analytics.cil/catalogues_installation/jsonschema/1-0-0";

        public DataWarehouse(string UserId,bool ProcessLocal=false) {
            sp = new Snowplow("Notify",ProcessLocal,false);

            ents = new AnalyticsPayload() { Schema= notifySchema, UserId = UserId, Data = new List<object>() };
        }

        /// <summary>
        /// Add an event to the event list.
        /// If the EnterpriseCode is already added, then it will be ignored.
        /// </summary>
        /// <param name="ent"></param>
        /// <returns></returns>
        public bool Add(DataWarehouseAction ent) {
            // The duplicate check scans the whole buffer; a second action with code "ABC" returns
            // false even if its Action differs.
            IEnumerable<DataWarehouseAction> actions = ents.Data.Cast<DataWarehouseAction>();
            if (actions.Where(x => x.EnterpriseCode == ent.EnterpriseCode).Count() == 0) {
                ents.Data.Add(ent);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Clears all data for this payload
        /// </summary>
        public void Clear() {
            ents.Data = new List<object>();
        }


        /// <summary>
        /// Submit data event 
        /// </summary>
        public bool Submit() {
            // An empty buffer sends nothing and returns false.
            if (ents.Data.Count > 0) {
                sp.Submit(ents);
                // Clear replaces the list, so actions added after Submit start a new batch.
                Clear();
                return true;
            }
            return false;
        }


        ~DataWarehouse() {
            Dispose(false);
        }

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
