// Stand-in for the SimpleJSON library (JSONNode, JSONClass, JSONArray): not its code; parsing is done by System.Text.Json.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace SimpleJSON
{
    public class JSONNode : IEnumerable
    {
        public virtual JSONNode this[string key]
        {
            // Any node here gives a lazy creator for a key, arrays and plain values too, while in
            // SimpleJSON the base node gives null and only objects and lazy creators give one.
            get { return new JSONLazyCreator(this, key); }
            set { }
        }

        public virtual int AsInt
        {
            get
            {
                int i;
                double d;
                if (int.TryParse(Value, out i))
                {
                    return i;
                }
                return double.TryParse(Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d) ? (int)d : 0;
            }
        }

        public virtual bool AsBool
        {
            get
            {
                bool b;
                return bool.TryParse(Value, out b) ? b : AsInt != 0;
            }
        }

        public virtual JSONArray AsArray
        {
            get { return this as JSONArray; }
        }

        internal virtual string Value
        {
            get { return null; }
        }

        public virtual IEnumerator GetEnumerator()
        {
            yield break;
        }

        public static implicit operator JSONNode(string s)
        {
            return new JSONData(s, false);
        }

        public static implicit operator string(JSONNode n)
        {
            return n == null ? null : n.Value;
        }

        public static JSONNode Parse(string json)
        {
            // Malformed text throws a JsonException from System.Text.Json here, while SimpleJSON's
            // own parser accepts loose input such as unquoted words.
            if (string.IsNullOrWhiteSpace(json))
            {
                return null;
            }
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                return FromElement(doc.RootElement);
            }
        }

        private static JSONNode FromElement(JsonElement e)
        {
            switch (e.ValueKind)
            {
            case JsonValueKind.Object:
                JSONClass c = new JSONClass();
                foreach (JsonProperty p in e.EnumerateObject())
                {
                    c[p.Name] = FromElement(p.Value);
                }
                return c;
            case JsonValueKind.Array:
                JSONArray a = new JSONArray();
                foreach (JsonElement item in e.EnumerateArray())
                {
                    a.Add(FromElement(item));
                }
                return a;
            case JsonValueKind.String:
                return new JSONData(e.GetString(), false);
            case JsonValueKind.Null:
                return new JSONData(null, false);
            default:
                return new JSONData(e.GetRawText(), true);
            }
        }

        public override string ToString()
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (Utf8JsonWriter w = new Utf8JsonWriter(ms, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
                {
                    Write(w);
                }
                return System.Text.Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        internal virtual void Write(Utf8JsonWriter w)
        {
            w.WriteNullValue();
        }
    }

    public class JSONClass : JSONNode
    {
        private readonly OrderedDictionary<string, JSONNode> items = new OrderedDictionary<string, JSONNode>();

        public override JSONNode this[string key]
        {
            get
            {
                JSONNode n;
                return items.TryGetValue(key, out n) ? n : new JSONLazyCreator(this, key);
            }
            set { items[key] = value ?? new JSONData(null, false); }
        }

        public override IEnumerator GetEnumerator()
        {
            foreach (KeyValuePair<string, JSONNode> p in items)
            {
                yield return p;
            }
        }

        internal override void Write(Utf8JsonWriter w)
        {
            w.WriteStartObject();
            foreach (KeyValuePair<string, JSONNode> p in items)
            {
                w.WritePropertyName(p.Key);
                p.Value.Write(w);
            }
            w.WriteEndObject();
        }
    }

    public class JSONArray : JSONNode
    {
        private readonly List<JSONNode> items = new List<JSONNode>();

        public int Count
        {
            get { return items.Count; }
        }

        public void Add(JSONNode n)
        {
            items.Add(n ?? new JSONData(null, false));
        }

        public override IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }

        internal override void Write(Utf8JsonWriter w)
        {
            w.WriteStartArray();
            foreach (JSONNode n in items)
            {
                n.Write(w);
            }
            w.WriteEndArray();
        }
    }

    internal class JSONData : JSONNode
    {
        private readonly string value;
        private readonly bool raw;

        public JSONData(string value, bool raw)
        {
            this.value = value;
            this.raw = raw;
        }

        internal override string Value
        {
            get { return value; }
        }

        internal override void Write(Utf8JsonWriter w)
        {
            if (value == null)
            {
                w.WriteNullValue();
            }
            else if (raw)
            {
                w.WriteRawValue(value);
            }
            else
            {
                w.WriteStringValue(value);
            }
        }
    }

    // A missing key: reading gives nothing, writing through it creates the object (or array) in its parent.
    internal class JSONLazyCreator : JSONNode
    {
        private readonly JSONNode parent;
        private readonly string key;
        private JSONNode made;

        /// <summary>
        /// This node is not equal to null here, unlike SimpleJSON's lazy creator, whose == operator
        /// makes a missing key compare equal to null; its string value is null here.
        /// </summary>
        public JSONLazyCreator(JSONNode parent, string key)
        {
            this.parent = parent;
            this.key = key;
        }

        private T Make<T>() where T : JSONNode, new()
        {
            if (made == null)
            {
                made = new T();
                parent[key] = made;
            }
            return made as T;
        }

        public override JSONNode this[string k]
        {
            get { return made != null ? made[k] : new JSONLazyCreator(this, k); }
            set { Make<JSONClass>()[k] = value; }
        }

        public override JSONArray AsArray
        {
            get { return Make<JSONArray>(); }
        }
    }
}
