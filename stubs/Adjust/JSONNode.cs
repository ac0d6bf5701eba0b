// Stand-in for com.adjust.sdk.JSONNode (SimpleJSON in the Adjust SDK): a parsed JSON value. A missing key or a
// JSON null compares equal to null, as in SimpleJSON.
using System.Collections.Generic;
using System.Text.Json;

namespace com.adjust.sdk
{
    public class JSONNode
    {
        internal enum Kind
        {
            Null,
            Object,
            Array,
            String,
            Number,
            Bool
        }

        internal Kind NodeKind;
        internal string Text;
        internal readonly Dictionary<string, JSONNode> Fields = new Dictionary<string, JSONNode>();
        internal readonly List<JSONNode> Items = new List<JSONNode>();

        internal JSONNode(Kind kind, string text)
        {
            NodeKind = kind;
            Text = text;
        }

        // The value of a key, or null when the key is missing or this node is no object.
        internal JSONNode this[string key]
        {
            get
            {
                JSONNode found;
                if (key != null && Fields.TryGetValue(key, out found))
                {
                    return found;
                }
                // A missing key gives a real null here, unlike SimpleJSON, which returns a
                // placeholder node that only compares equal to null.
                return null;
            }
        }

        // The text of a string, number or bool ("null" for a JSON null, empty for an object or array).
        internal string Value
        {
            get { return Text; }
        }

        internal static JSONNode From(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    JSONNode obj = new JSONNode(Kind.Object, string.Empty);
                    foreach (JsonProperty property in element.EnumerateObject())
                    {
                        obj.Fields[property.Name] = From(property.Value);
                    }
                    return obj;
                case JsonValueKind.Array:
                    JSONNode array = new JSONNode(Kind.Array, string.Empty);
                    foreach (JsonElement item in element.EnumerateArray())
                    {
                        array.Items.Add(From(item));
                    }
                    return array;
                case JsonValueKind.String:
                    return new JSONNode(Kind.String, element.GetString());
                case JsonValueKind.Number:
                    return new JSONNode(Kind.Number, element.GetRawText());
                case JsonValueKind.True:
                    return new JSONNode(Kind.Bool, "true");
                case JsonValueKind.False:
                    return new JSONNode(Kind.Bool, "false");
                default:
                    return new JSONNode(Kind.Null, "null");
            }
        }

        private static bool IsNull(object value)
        {
            if (ReferenceEquals(value, null))
            {
                return true;
            }
            JSONNode node = value as JSONNode;
            return !ReferenceEquals(node, null) && node.NodeKind == Kind.Null;
        }

        public static bool operator ==(JSONNode a, object b)
        {
            if (ReferenceEquals(a, b))
            {
                return true;
            }
            return IsNull(a) && IsNull(b);
        }

        public static bool operator !=(JSONNode a, object b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return this == obj;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
