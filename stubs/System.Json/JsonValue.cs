// Stand-in for System.Json (JsonValue, JsonObject, JsonArray, JsonPrimitive), read with System.Text.Json.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace System.Json
{
    public enum JsonType
    {
        String,
        Number,
        Object,
        Array,
        Boolean
    }

    /// <summary>A JSON value; JSON null is read as a null reference, as System.Json does.</summary>
    public abstract class JsonValue : IEnumerable<JsonValue>
    {
        private static readonly JsonWriterOptions WriterOptions = new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        public abstract JsonType JsonType { get; }

        /// <summary>
        /// Only a getter is given here, and there is no indexer by position; System.Json's
        /// JsonValue also has a setter for this indexer and an indexer by int.
        /// </summary>
        public virtual JsonValue this[string key]
        {
            get { throw new InvalidOperationException("The indexer by key is only for a JSON object."); }
        }

        /// <summary>Throws ArgumentException on text that is not one JSON value.</summary>
        public static JsonValue Parse(string jsonString)
        {
            if (jsonString == null)
            {
                throw new ArgumentNullException(nameof(jsonString));
            }
            try
            {
                using (JsonDocument document = JsonDocument.Parse(jsonString))
                {
                    return From(document.RootElement);
                }
            }
            catch (JsonException e)
            {
                throw new ArgumentException("Invalid JSON: " + e.Message, nameof(jsonString), e);
            }
        }

        public static JsonValue Load(Stream stream)
        {
            if (stream == null)
            {
                throw new ArgumentNullException(nameof(stream));
            }
            using (StreamReader reader = new StreamReader(stream))
            {
                return Parse(reader.ReadToEnd());
            }
        }

        private static JsonValue From(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    JsonObject obj = new JsonObject();
                    foreach (JsonProperty property in element.EnumerateObject())
                    {
                        obj.Set(property.Name, From(property.Value));
                    }
                    return obj;
                case JsonValueKind.Array:
                    JsonArray array = new JsonArray();
                    foreach (JsonElement item in element.EnumerateArray())
                    {
                        array.Add(From(item));
                    }
                    return array;
                case JsonValueKind.String:
                    return new JsonPrimitive(element.GetString());
                case JsonValueKind.Number:
                    // Value of a number is its JSON text as a string in this stub, whereas
                    // System.Json keeps a numeric value there.
                    return new JsonPrimitive(element.GetRawText(), JsonType.Number);
                case JsonValueKind.True:
                    return new JsonPrimitive(true);
                case JsonValueKind.False:
                    return new JsonPrimitive(false);
                default:
                    return null;
            }
        }

        /// <summary>Items of a JSON array; other values are not enumerable.</summary>
        public virtual IEnumerator<JsonValue> GetEnumerator()
        {
            throw new InvalidOperationException("Only a JSON array can be enumerated.");
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>The JSON text of the value; a string keeps its quotes.</summary>
        public override string ToString()
        {
            using (MemoryStream buffer = new MemoryStream())
            {
                using (Utf8JsonWriter writer = new Utf8JsonWriter(buffer, WriterOptions))
                {
                    Write(writer);
                }
                return Text.Encoding.UTF8.GetString(buffer.ToArray());
            }
        }

        internal abstract void Write(Utf8JsonWriter writer);

        internal static void Write(Utf8JsonWriter writer, JsonValue value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
            }
            else
            {
                value.Write(writer);
            }
        }

        /// <summary>The content of a JSON string, without quotes; null stays null.</summary>
        public static implicit operator string(JsonValue value)
        {
            // Only the string conversion exists in this stub; System.Json also converts a
            // JsonValue implicitly to numbers, bool and other types.
            if (value == null)
            {
                return null;
            }
            JsonPrimitive primitive = value as JsonPrimitive;
            if (primitive == null || primitive.JsonType != JsonType.String)
            {
                throw new InvalidCastException("The JSON value is not a string.");
            }
            return (string)primitive.Value;
        }
    }

    public class JsonObject : JsonValue
    {
        private readonly OrderedDictionary<string, JsonValue> _members = new OrderedDictionary<string, JsonValue>();

        public override JsonType JsonType
        {
            get { return JsonType.Object; }
        }

        public override JsonValue this[string key]
        {
            get { return _members[key]; }
        }

        internal void Set(string key, JsonValue value)
        {
            _members[key] = value;
        }

        /// <summary>The member values in document order.</summary>
        public ICollection<JsonValue> Values
        {
            get { return _members.Values; }
        }

        internal override void Write(Utf8JsonWriter writer)
        {
            writer.WriteStartObject();
            foreach (KeyValuePair<string, JsonValue> member in _members)
            {
                writer.WritePropertyName(member.Key);
                Write(writer, member.Value);
            }
            writer.WriteEndObject();
        }
    }

    public class JsonArray : JsonValue
    {
        private readonly List<JsonValue> _items = new List<JsonValue>();

        public override JsonType JsonType
        {
            get { return JsonType.Array; }
        }

        /// <summary>
        /// Add is internal here; System.Json's JsonArray is a public IList&lt;JsonValue&gt; whose
        /// Add any caller can use.
        /// </summary>
        internal void Add(JsonValue item)
        {
            _items.Add(item);
        }

        public override IEnumerator<JsonValue> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        internal override void Write(Utf8JsonWriter writer)
        {
            writer.WriteStartArray();
            foreach (JsonValue item in _items)
            {
                Write(writer, item);
            }
            writer.WriteEndArray();
        }
    }

    /// <summary>A string, number (kept as its JSON text) or boolean.</summary>
    public class JsonPrimitive : JsonValue
    {
        private readonly JsonType _type;

        internal JsonPrimitive(string value)
        {
            Value = value;
            _type = JsonType.String;
        }

        internal JsonPrimitive(bool value)
        {
            Value = value;
            _type = JsonType.Boolean;
        }

        internal JsonPrimitive(string text, JsonType type)
        {
            Value = text;
            _type = type;
        }

        public object Value { get; }

        public override JsonType JsonType
        {
            get { return _type; }
        }

        internal override void Write(Utf8JsonWriter writer)
        {
            switch (_type)
            {
                case JsonType.String:
                    writer.WriteStringValue((string)Value);
                    break;
                case JsonType.Number:
                    writer.WriteRawValue((string)Value, true);
                    break;
                default:
                    writer.WriteBooleanValue((bool)Value);
                    break;
            }
        }
    }
}
