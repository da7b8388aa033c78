// Stands in for LitJson's JsonData, JsonMapper.ToObject, IJsonWrapper and JsonWriter; System.Text.Json does the parsing.
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

namespace LitJson
{
    /// <summary>
    /// IJsonWrapper declares no members in this stub, unlike LitJson, where it exposes type checks,
    /// value getters and setters, and ToJson.
    /// </summary>
    public interface IJsonWrapper
    {
    }

    /// <summary>
    /// JsonWriter is an empty class here and writes nothing, unlike LitJson's, which builds JSON
    /// text.
    /// </summary>
    public class JsonWriter
    {
    }

    public class JsonData : IJsonWrapper
    {
        private object inst_value;
        private List<JsonData> inst_array;
        private Dictionary<string, JsonData> inst_object;

        internal JsonData(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    inst_object = new Dictionary<string, JsonData>();
                    foreach (JsonProperty p in e.EnumerateObject())
                        inst_object[p.Name] = JsonMapper.Wrap(p.Value);
                    break;
                case JsonValueKind.Array:
                    inst_array = new List<JsonData>();
                    foreach (JsonElement item in e.EnumerateArray())
                        inst_array.Add(JsonMapper.Wrap(item));
                    break;
                case JsonValueKind.String:
                    inst_value = e.GetString();
                    break;
                case JsonValueKind.Number:
                    int i;
                    long l;
                    string raw = e.GetRawText();
                    bool isReal = raw.IndexOfAny(new char[] { '.', 'e', 'E' }) >= 0;
                    if (!isReal && e.TryGetInt32(out i))
                        inst_value = i;
                    else if (!isReal && e.TryGetInt64(out l))
                        inst_value = l;
                    else
                        inst_value = e.GetDouble();
                    break;
                default:
                    inst_value = e.GetBoolean();
                    break;
            }
        }

        public int Count
        {
            get
            {
                if (inst_array != null) return inst_array.Count;
                if (inst_object != null) return inst_object.Count;
                throw new System.InvalidOperationException("Instance of JsonData is not a collection");
            }
        }

        public JsonData this[string prop_name]
        {
            get
            {
                if (inst_object == null)
                    throw new System.InvalidOperationException("Instance of JsonData is not a dictionary");
                return inst_object[prop_name];
            }
        }

        public JsonData this[int index]
        {
            get
            {
                if (inst_array == null)
                    throw new System.InvalidOperationException("Instance of JsonData is not a list");
                return inst_array[index];
            }
        }

        public override string ToString()
        {
            if (inst_array != null) return "JsonData array";
            if (inst_object != null) return "JsonData object";
            return System.Convert.ToString(inst_value, CultureInfo.CurrentCulture);
        }
    }

    public class JsonMapper
    {
        private static readonly JsonDocumentOptions options = new JsonDocumentOptions
        {
            AllowTrailingCommas = true,
            CommentHandling = JsonCommentHandling.Skip
        };

        public static JsonData ToObject(string json)
        {
            // Malformed input throws System.Text.Json's JsonException here, not LitJson's own
            // JsonException type.
            using (JsonDocument doc = JsonDocument.Parse(json, options))
            {
                return Wrap(doc.RootElement);
            }
        }

        internal static JsonData Wrap(JsonElement e)
        {
            return e.ValueKind == JsonValueKind.Null ? null : new JsonData(e);
        }
    }
}
