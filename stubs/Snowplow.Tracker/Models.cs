// Replacement of the Snowplow tracker's models (not served): payload, subject, platform, self-describing JSON,
// the self-describing event and generic contexts, and the client session kept in a file.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Snowplow.Tracker.Models.Contexts;

namespace Snowplow.Tracker.Models
{
    public enum Platform { Web, Mob, Pc, Srv, App, Tv, Cnsl, Iot }

    /// <summary>One event's key/value pairs in the collector's tp2 form.</summary>
    public class Payload
    {
        public Dictionary<string, string> Payload_ { get; set; } = new Dictionary<string, string>();

        public void Add(string key, string value)
        {
            if (!string.IsNullOrEmpty(value)) Payload_[key] = value;
        }

        public void AddDict(Dictionary<string, string> dict)
        {
            foreach (var kv in dict) Add(kv.Key, kv.Value);
        }

        public void AddJson(object json, bool encodeBase64, string typeEncoded, string typeNotEncoded)
        {
            var text = JsonConvert.SerializeObject(json);
            if (encodeBase64)
                Add(typeEncoded, Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(text)).TrimEnd('=').Replace('+', '-').Replace('/', '_'));
            else
                Add(typeNotEncoded, text);
        }
    }

    public class Subject
    {
        internal readonly Dictionary<string, string> Values = new Dictionary<string, string>();

        public Subject SetPlatform(Platform platform) { Values["p"] = platform.ToString().ToLowerInvariant(); return this; }
        public Subject SetLang(string lang) { Values["lang"] = lang; return this; }
        public Subject SetUserId(string userId) { Values["uid"] = userId; return this; }
    }

    public class SelfDescribingJson
    {
        private readonly Dictionary<string, object> _json;

        public SelfDescribingJson(string schema, object data = null)
        {
            _json = new Dictionary<string, object> { { "schema", schema }, { "data", data } };
        }

        public Dictionary<string, object> Payload => _json;
    }

    /// <summary>The session context: a session id and index kept in a file, renewed after the foreground timeout.</summary>
    public class ClientSession
    {
        private readonly string _path;
        private readonly long _foregroundTimeoutMs;
        private SessionState _state;

        private class SessionState
        {
            public string userId;
            public string sessionId;
            public string previousSessionId;
            public int sessionIndex;
            public long lastAccessed;
        }

        public ClientSession(string savePath, long foregroundTimeout = 600, long backgroundTimeout = 300, long checkInterval = 15)
        {
            _path = savePath;
            _foregroundTimeoutMs = foregroundTimeout * 1000;
            try { if (File.Exists(_path)) _state = JsonConvert.DeserializeObject<SessionState>(File.ReadAllText(_path)); } catch { }
            if (_state == null) _state = new SessionState { userId = Guid.NewGuid().ToString() };
        }

        public SelfDescribingJson GetSessionContext(string eventId)
        {
            long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            if (_state.sessionId == null || now - _state.lastAccessed > _foregroundTimeoutMs)
            {
                _state.previousSessionId = _state.sessionId;
                _state.sessionId = Guid.NewGuid().ToString();
                _state.sessionIndex++;
            }
            _state.lastAccessed = now;
            try { File.WriteAllText(_path, JsonConvert.SerializeObject(_state)); } catch { }
            return new SelfDescribingJson("iglu:com.snowplowanalytics.snowplow/client_session/jsonschema/1-0-1", new Dictionary<string, object>
            {
                { "userId", _state.userId }, { "sessionId", _state.sessionId }, { "previousSessionId", _state.previousSessionId },
                { "sessionIndex", _state.sessionIndex }, { "storageMechanism", "LOCAL_STORAGE" }, { "firstEventId", eventId }
            });
        }
    }
}

namespace Snowplow.Tracker.Models.Events
{
    public interface IEvent
    {
        Payload GetPayload(bool encodeBase64);
        List<IContext> GetContexts();
        string GetEventId();
    }

    public class SelfDescribing : IEvent
    {
        private SelfDescribingJson _data;
        private List<IContext> _contexts = new List<IContext>();
        private long _trueTimestamp;
        private readonly string _eventId = Guid.NewGuid().ToString();

        public SelfDescribing SetEventData(SelfDescribingJson data) { _data = data; return this; }
        public SelfDescribing SetCustomContext(List<IContext> contexts) { _contexts = contexts ?? new List<IContext>(); return this; }
        public SelfDescribing SetTrueTimestamp(long timestamp) { _trueTimestamp = timestamp; return this; }
        public SelfDescribing Build()
        {
            if (_data == null) throw new ArgumentNullException("EventData");
            return this;
        }

        public string GetEventId() => _eventId;
        public List<IContext> GetContexts() => _contexts;

        public Payload GetPayload(bool encodeBase64)
        {
            var payload = new Payload();
            payload.Add("e", "ue");
            payload.Add("eid", _eventId);
            payload.Add("dtm", DateTimeOffset.UtcNow.ToUnixTimeMilliseconds().ToString());
            if (_trueTimestamp != 0) payload.Add("ttm", _trueTimestamp.ToString());
            var envelope = new SelfDescribingJson("iglu:com.snowplowanalytics.snowplow/unstruct_event/jsonschema/1-0-0", _data.Payload);
            payload.AddJson(envelope.Payload, encodeBase64, "ue_px", "ue_pr");
            return payload;
        }
    }
}

namespace Snowplow.Tracker.Models.Contexts
{
    public interface IContext
    {
        Dictionary<string, object> GetJson();
    }

    public class GenericContext : IContext
    {
        private string _schema;
        private readonly Dictionary<string, object> _data = new Dictionary<string, object>();

        public GenericContext SetSchema(string schema) { _schema = schema; return this; }
        public GenericContext Add(string key, object value) { _data[key] = value; return this; }
        public GenericContext Build()
        {
            if (string.IsNullOrEmpty(_schema)) throw new ArgumentException("Schema cannot be empty.");
            return this;
        }

        public Dictionary<string, object> GetJson() => new SelfDescribingJson(_schema, _data).Payload;
    }
}

namespace Snowplow.Tracker.Models.Adapters
{
    public class PayloadToJsonString
    {
        public string ToString(Payload payload) => JsonConvert.SerializeObject(payload.Payload_);
        public Payload FromString(string text) => new Payload { Payload_ = JsonConvert.DeserializeObject<Dictionary<string, string>>(text) };
    }
}
