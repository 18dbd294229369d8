// Replacement for the SimpleJSON library, written here from its callers; parsing is handed on to
// System.Text.Json. A missing key or index answers an empty node whose values are the defaults.
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

namespace SimpleJSON
{
    /// <summary>
    /// A minimal JSON tree whose nodes keep their values as text and convert them on read with the
    /// invariant culture. Objects and arrays serialize themselves recursively, and JSON.Parse
    /// builds the tree from a System.Text.Json document.
    /// </summary>
    public class JSONNode
    {
        public virtual string Value { get; set; } = "";
        public virtual int Count => 0;
        public virtual JSONNode this[string key] { get { return new JSONNode(); } set { } }
        public virtual JSONNode this[int index] => new JSONNode();
        public virtual void Add(JSONNode item) { }

        public int AsInt => (int)AsFloat;
        public float AsFloat => float.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0;
        public bool AsBool => bool.TryParse(Value, out bool b) ? b : AsFloat != 0;

        public override string ToString() { return "null"; }

        public static implicit operator JSONNode(string s) { return new JSONString { Value = s }; }
        public static implicit operator JSONNode(int n) { return new JSONNumber { Value = n.ToString(CultureInfo.InvariantCulture) }; }
        public static implicit operator JSONNode(float n) { return new JSONNumber { Value = n.ToString("R", CultureInfo.InvariantCulture) }; }
        /// <summary>
        /// A bool becomes a JSONNumber here, unlike SimpleJSON, which makes a JSONBool node.
        /// </summary>
        public static implicit operator JSONNode(bool b) { return new JSONNumber { Value = b ? "true" : "false" }; }
        public static implicit operator string(JSONNode node) { return node.Value; }
        public static implicit operator int(JSONNode node) { return node.AsInt; }
        public static implicit operator float(JSONNode node) { return node.AsFloat; }
        public static implicit operator bool(JSONNode node) { return node.AsBool; }
    }

    public class JSONString : JSONNode
    {
        public override string ToString() { return JsonSerializer.Serialize(Value); }
    }

    /// <summary>Numbers and booleans, written as they are.</summary>
    public class JSONNumber : JSONNode
    {
        public override string ToString() { return Value; }
    }

    public class JSONObject : JSONNode
    {
        private readonly Dictionary<string, JSONNode> dict = new Dictionary<string, JSONNode>();
        public override int Count => dict.Count;

        public override JSONNode this[string key]
        {
            get { return dict.TryGetValue(key, out JSONNode node) ? node : new JSONNode(); }
            set { dict[key] = value; }
        }

        public override string ToString()
        {
            List<string> parts = new List<string>();
            foreach (KeyValuePair<string, JSONNode> pair in dict) parts.Add(JsonSerializer.Serialize(pair.Key) + ":" + pair.Value.ToString());
            return "{" + string.Join(",", parts) + "}";
        }
    }

    public class JSONArray : JSONNode
    {
        private readonly List<JSONNode> list = new List<JSONNode>();
        public override int Count => list.Count;
        public override void Add(JSONNode item) { list.Add(item); }

        public override JSONNode this[int index] => index >= 0 && index < list.Count ? list[index] : new JSONNode();

        public override string ToString() { return "[" + string.Join(",", list) + "]"; }
    }

    public static class JSON
    {
        public static JSONNode Parse(string text)
        {
            using (JsonDocument doc = JsonDocument.Parse(text)) return From(doc.RootElement);
        }

        private static JSONNode From(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    JSONObject obj = new JSONObject();
                    foreach (JsonProperty p in e.EnumerateObject()) obj[p.Name] = From(p.Value);
                    return obj;
                case JsonValueKind.Array:
                    JSONArray arr = new JSONArray();
                    foreach (JsonElement item in e.EnumerateArray()) arr.Add(From(item));
                    return arr;
                case JsonValueKind.String:
                    return e.GetString();
                case JsonValueKind.Null:
                    return new JSONNode();
                default:
                    return new JSONNumber { Value = e.GetRawText() };
            }
        }
    }
}
