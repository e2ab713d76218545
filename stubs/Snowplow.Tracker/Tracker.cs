// Replacement of the Snowplow tracker (not served): storage of events in LiteDB, the queue over it, the collector
// endpoint that POSTs a batch, the emitter, and the process-wide Tracker.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using LiteDB;
using Newtonsoft.Json;
using Snowplow.Tracker.Emitters;
using Snowplow.Tracker.Models;
using Snowplow.Tracker.Models.Adapters;
using Snowplow.Tracker.Models.Contexts;
using Snowplow.Tracker.Models.Events;

namespace Snowplow.Tracker.Storage
{
    public class StorageRecord
    {
        public int Id { get; set; }
        public string Item { get; set; }
    }

    /// <summary>Events waiting to be sent, kept in a LiteDB file.</summary>
    public class LiteDBStorage : IDisposable
    {
        private readonly LiteDatabase _db;
        private readonly ILiteCollection<StorageRecord> _col;

        public LiteDBStorage(string path)
        {
            _db = new LiteDatabase($"Filename={path};Connection=shared");
            _col = _db.GetCollection<StorageRecord>("storage");
        }

        public int TotalItems => _col.Count();
        public void Put(string item) => _col.Insert(new StorageRecord { Item = item });
        public List<StorageRecord> TakeLast(int n) => _col.Query().OrderBy(x => x.Id).Limit(n).ToList();
        public bool Delete(List<int> ids) { foreach (var id in ids) _col.Delete(id); return true; }
        public void Dispose() => _db.Dispose();
    }
}

namespace Snowplow.Tracker.Queues
{
    using Snowplow.Tracker.Storage;

    public class PersistentBlockingQueue
    {
        private readonly LiteDBStorage _storage;
        private readonly PayloadToJsonString _adapter;

        public PersistentBlockingQueue(LiteDBStorage storage, PayloadToJsonString adapter)
        {
            _storage = storage;
            _adapter = adapter;
        }

        public void Enqueue(List<Payload> items) { foreach (var p in items) _storage.Put(_adapter.ToString(p)); }
        public List<Tuple<int, Payload>> Peek(int count) =>
            _storage.TakeLast(count).Select(r => Tuple.Create(r.Id, _adapter.FromString(r.Item))).ToList();
        public void Remove(List<int> ids) => _storage.Delete(ids);
        public int Count => _storage.TotalItems;
    }
}

namespace Snowplow.Tracker.Endpoints
{
    public enum HttpProtocol { HTTP, HTTPS }

    /// <summary>The collector: events are POSTed as one payload_data batch to &lt;host&gt;/com.snowplowanalytics.snowplow/tp2.</summary>
    public class SnowplowHttpCollectorEndpoint
    {
        private static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        public string Uri { get; }

        public SnowplowHttpCollectorEndpoint(string host, HttpProtocol protocol = HttpProtocol.HTTP, int? port = null)
        {
            var uri = host ?? "";
            if (!uri.StartsWith("http://") && !uri.StartsWith("https://"))
                uri = (protocol == HttpProtocol.HTTPS ? "https://" : "http://") + uri;
            var builder = new UriBuilder(uri);
            if (port.HasValue) builder.Port = port.Value;
            if (builder.Path == "/" || builder.Path == "") builder.Path = "/com.snowplowanalytics.snowplow/tp2";
            Uri = builder.Uri.ToString();
        }

        public bool Send(List<Payload> payloads)
        {
            var stm = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds().ToString();
            var data = payloads.Select(p => { var d = new Dictionary<string, string>(p.Payload_); d["stm"] = stm; return d; }).ToList();
            var body = JsonConvert.SerializeObject(new { schema = "iglu:com.snowplowanalytics.snowplow/payload_data/jsonschema/1-0-4", data });
            try
            {
                using (var content = new StringContent(body, Encoding.UTF8, "application/json"))
                using (var response = Client.PostAsync(Uri, content).GetAwaiter().GetResult())
                    return response.IsSuccessStatusCode;
            }
            catch
            {
                return false;
            }
        }
    }
}

namespace Snowplow.Tracker.Emitters
{
    using Snowplow.Tracker.Endpoints;
    using Snowplow.Tracker.Queues;

    public interface IEmitter
    {
        void Input(Payload payload);
        void Flush(bool disableRetry = false);
        void Start();
        void Stop();
    }

    /// <summary>Queues each event and sends the queue to the endpoint in batches; what fails stays queued.</summary>
    public class AsyncEmitter : IEmitter
    {
        private readonly SnowplowHttpCollectorEndpoint _endpoint;
        private readonly PersistentBlockingQueue _queue;
        private readonly int _sendLimit;

        public AsyncEmitter(SnowplowHttpCollectorEndpoint endpoint, PersistentBlockingQueue queue, int sendLimit = 100, int stopPollIntervalMs = 300)
        {
            _endpoint = endpoint;
            _queue = queue;
            _sendLimit = sendLimit;
        }

        public void Input(Payload payload) => _queue.Enqueue(new List<Payload> { payload });

        public void Flush(bool disableRetry = false)
        {
            while (_queue.Count > 0)
            {
                var batch = _queue.Peek(_sendLimit);
                if (!_endpoint.Send(batch.Select(b => b.Item2).ToList())) return;
                _queue.Remove(batch.Select(b => b.Item1).ToList());
            }
        }

        public void Start() { }
        public void Stop() { }
    }
}

namespace Snowplow.Tracker
{
    public class Tracker
    {
        public static Tracker Instance { get; } = new Tracker();

        private IEmitter _emitter;
        private Subject _subject;
        private ClientSession _session;
        private string _namespace, _appId;
        private bool _encodeBase64;

        public bool Started { get; private set; }

        public void Start(IEmitter emitter, Subject subject = null, ClientSession clientSession = null, string trackerNamespace = null,
            string appId = null, bool encodeBase64 = true, bool synchronous = true)
        {
            if (Started) throw new InvalidOperationException("Cannot start - already started");
            _emitter = emitter;
            _subject = subject ?? new Subject();
            _session = clientSession;
            _namespace = trackerNamespace;
            _appId = appId;
            _encodeBase64 = encodeBase64;
            _emitter.Start();
            Started = true;
        }

        public void Track(IEvent newEvent)
        {
            if (!Started) throw new InvalidOperationException("Cannot track - tracker not started");
            var payload = newEvent.GetPayload(_encodeBase64);
            payload.Add("tv", "net-replacement");
            payload.Add("tna", _namespace);
            payload.Add("aid", _appId);
            payload.AddDict(_subject.Values);
            var contexts = newEvent.GetContexts().Select(c => (object)c.GetJson()).ToList();
            if (_session != null) contexts.Add(_session.GetSessionContext(newEvent.GetEventId()).Payload);
            if (contexts.Count > 0)
                payload.AddJson(new SelfDescribingJson("iglu:com.snowplowanalytics.snowplow/contexts/jsonschema/1-0-1", contexts).Payload, _encodeBase64, "cx", "co");
            _emitter.Input(payload);
        }

        public void Flush() => _emitter?.Flush();

        public void Stop()
        {
            if (!Started) throw new InvalidOperationException("Cannot stop - tracker is not started");
            _emitter.Flush();
            _emitter.Stop();
            Started = false;
        }
    }
}
