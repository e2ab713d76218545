/*
 * Wraps the Snowplow tracker for one application id. The constructor picks a collector endpoint,
 * then builds a LiteDB-backed persistent queue, an async emitter and a client session whose files
 * sit in the temp folder under names made from the application id and process id. Submit and
 * SubmitBOM each start the process-wide Tracker.Instance with this object's emitter and session,
 * track, flush and stop it. Dispose closes storage and deletes both files.
 */
namespace Mitavan.Lib.Analytics
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;
    using System.Web;
    using global::Snowplow.Tracker;
    using global::Snowplow.Tracker.Emitters;
    using global::Snowplow.Tracker.Endpoints;
    using global::Snowplow.Tracker.Models;
    using global::Snowplow.Tracker.Models.Contexts;
    using global::Snowplow.Tracker.Models.Events;
    using global::Snowplow.Tracker.Models.Adapters;
    using global::Snowplow.Tracker.Storage;
    using global::Snowplow.Tracker.Queues;





    using NLog;

    internal class Snowplow : IDisposable
    {
        private readonly string appid;
        private LiteDBStorage storage;
        private ClientSession session;
        private PersistentBlockingQueue queue;
        private AsyncEmitter emitter;
        private bool _disposed = false;

        string localDatabaseFile = string.Empty;
        string localDictionaryFile = string.Empty;
        readonly string emitterUri;

        public Snowplow(string ApplicationId, bool ProcessLocal = false, bool useRemoteTestServer=false) {
            
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;

            // This URI is used as it stands only in local mode; otherwise one of two configured
            // settings replaces it.
            emitterUri = "http://localhost:9090/com.snowplowanalytics.snowplow/tp2";
            SnowplowHttpCollectorEndpoint sclient = null;
            if (!ProcessLocal)
            {
                // useRemoteTestServer only matters when not local, where it chooses between the
                // two configured endpoint settings.
                if(!useRemoteTestServer)
                {
                    emitterUri = Mitavan.Lib.Properties.Settings.Default.AnalyticsEndpoint;
                }
                else
                {
                    emitterUri = Mitavan.Lib.Properties.Settings.Default.AnalyticsRemoteTestEndPoint;
                }
                sclient = new SnowplowHttpCollectorEndpoint(emitterUri);
            }
            else {
                // Local mode passes the URI together with HTTP and port 9090 explicitly.
                sclient = new SnowplowHttpCollectorEndpoint(emitterUri, HttpProtocol.HTTP, 9090);
            }

            Process cp = Process.GetCurrentProcess();
            // The process id in the file names keeps concurrent processes apart; app "Notify" in
            // process 4120 writes Notify_4120_AnalyticEvents.db.
            string suffix = cp.Id.ToString();

            string tempfolder = PMPointer.GetTempFolder();
            localDatabaseFile = $"{tempfolder}" + @"\" +$"{ApplicationId}_{suffix}_AnalyticEvents.db";
            localDictionaryFile = $"{tempfolder}" + @"\" +$"{ApplicationId}_{suffix}_AnalyticsCientSession.dict";

            storage = new LiteDBStorage(localDatabaseFile);
            // Tracked events are serialized to JSON and held in the LiteDB file until the emitter
            // sends them.
            queue = new PersistentBlockingQueue(storage, new PayloadToJsonString());
            
            emitter = new AsyncEmitter(sclient, queue, 100, 300);
            session = new ClientSession(localDictionaryFile,600, 300, 15);
            
            appid = ApplicationId;

        }

        /// <summary>
        /// Handles every failed assembly load by loading LiteDB.dll from the application base
        /// directory, whatever assembly was requested.
        /// </summary>
        private Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args) {
            string dllfolder = AppDomain.CurrentDomain.BaseDirectory;
            return Assembly.Load(AssemblyName.GetAssemblyName($@"{dllfolder}\LiteDB.dll"));
        }

        public void Submit(AnalyticsPayload payload)
        {
            

            var sw = new Stopwatch();
            sw.Start();

            var subject = new Subject()
            .SetPlatform(Platform.Pc).SetLang("EN").SetUserId(payload.UserId);

            // Tracker.Instance is shared across the process, so starting it here binds this
            // object's emitter, session and a subject carrying the payload's user id.
            Tracker.Instance.Start(emitter, subject, session, "MitavanLibraryPlatform", appid, true, true);



            foreach (object o in payload.Data) {

                long EventTimeStamp = DateTimeOffset.MinValue.ToUnixTimeMilliseconds();
                object evData = null;

                // A DataWarehouseAction supplies its Data dictionary and its Timestamp, which may
                // be an enterprise folder's creation time instead of now.
                if (o is DataWarehouseAction) {
                    DataWarehouseAction wh = (DataWarehouseAction)o;
                    evData=wh.Data;
                    EventTimeStamp = wh.Timestamp;
                }

                var eventData =new SelfDescribingJson(payload.Schema,evData);
                Tracker.Instance.Track(new SelfDescribing().SetEventData(eventData).SetTrueTimestamp(EventTimeStamp).Build());
                // Flush runs after every event, so each one is handed to the emitter before the
                // next is tracked.
                Tracker.Instance.Flush();
            }
            // Stop ends this tracking run; the next Submit or SubmitBOM starts the tracker again.
            Tracker.Instance.Stop();

            sw.Stop();

            // The elapsed time covers tracker start through stop for the whole batch.
            payload.ElapsedTime = sw.Elapsed;



    }

        /// <summary>
        /// Returns the URI chosen in the constructor; in local mode that is the localhost
        /// collector.
        /// </summary>
        public string GetEndPoint() {
            return emitterUri;
        }



    /// <summary>
    /// Sends one event with the header JSON as event data and every part as a custom context, all
    /// stamped with a single current time; in_projectDataId becomes the subject's user id.
    /// </summary>
    public void SubmitBOM(string in_projectDataId, SelfDescribingJson eventHeaderDataJson, List<IContext> partDataList) {

            var sw = new Stopwatch();
            sw.Start();

            var subject = new Subject()
            .SetPlatform(Platform.Pc).SetLang("EN").SetUserId(in_projectDataId);

            Tracker.Instance.Start(emitter, subject, session, "MitavanLibraryPlatform", appid, true, true);

            long EventTimeStamp = DateTimeOffset.Now.ToUnixTimeMilliseconds();

            // An empty part list is replaced by one fixed entry with two options, so the event
            // always carries at least one context.
            if (partDataList.Count == 0) {
                var options = new List<Dictionary<string, object>>();
                options.Add(new Dictionary<string, object>() {
                    { "prompt", "Surface Color" },
                    { "code", "TR-5" },
                    { "description", "Surface color of the table" },
                    { "price", 125.0 }
                });
                options.Add(new Dictionary<string, object>() {
                    { "prompt", "Surface Type" },
                    { "code", "TR-234" },
                    { "description", "Painted Surface" },
                    { "price", 95.0 }
                });

                List<IContext> sampleContexts = new List<IContext>();

                var sampleEntry = new GenericContext()
                    .SetSchema("iglu:com.mitavan.analytics.cil/bill_of_materials_entry/jsonschema/1-0-0")
                    .Add("enterprise_code", "tst")
                    .Add("catalogue_code", "CAT123")
                    .Add("catalogue_version", "1.0.0")
                    .Add("status", 2)
                    .Add("part_number", "ABC123")
                    .Add("part_description", "Test Part")
                    .Add("options", options)
                    .Add("quantity", 2)
                    .Add("lead_time", 5)
                    .Add("list_price", 220.0)
                    .Build();

                
                sampleContexts.Add(sampleEntry);
                partDataList = sampleContexts;
            }

            Tracker.Instance.Track(new SelfDescribing()
                .SetEventData(eventHeaderDataJson)
                .SetCustomContext(partDataList)
                .SetTrueTimestamp(EventTimeStamp)
                .Build());

            Tracker.Instance.Flush();

            Tracker.Instance.Stop();
            sw.Stop();
        }



        /// <summary>
        ///  LiteDB instance needs to be disposed before deleting files created.
        /// </summary>
        ~Snowplow() {
            Dispose(false);
        }

        /// <summary>
        /// Only the managed path closes storage and deletes the two per-process files; later calls
        /// do nothing because of _disposed. The session is only dereferenced, and the Exists checks
        /// skip files that are already gone.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            if (!_disposed) {
                if (disposing) {
                    AppDomain.CurrentDomain.AssemblyResolve -= CurrentDomain_AssemblyResolve;
                    if (storage != null) {
                        storage.Dispose(); //So files can be deleted.
                        storage = null;
                    }

                    if (session != null) {
                        session = null;
                    }

                    if (File.Exists(localDatabaseFile)) {
                        File.Delete(localDatabaseFile);
                    }

                    if (File.Exists(localDictionaryFile)) {
                        File.Delete(localDictionaryFile);
                    }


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
