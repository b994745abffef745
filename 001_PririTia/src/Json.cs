using System.Collections;
using System.Text.Json;

namespace PririTia
{
    /// <summary>
    /// Decodes a JSON text into plain values: an object becomes a Hashtable, an array an
    /// ArrayList, a number a double, true/false a bool, null null and a string a string.
    /// Text that is not JSON gives null.
    /// </summary>
    internal static partial class Json
    {
        /// <summary>The value as JSON text (a string comes back quoted and escaped), as the add-in writes it into request bodies by hand.</summary>
        internal static string JsonEncode(object value) => System.Text.Json.JsonSerializer.Serialize(value);

        internal static object JsonDecode(string json)
        {
            if (string.IsNullOrEmpty(json))
                return null;
            try
            {
                using (JsonDocument document = JsonDocument.Parse(json))
                {
                    return ToValue(document.RootElement);
                }
            }
            catch (JsonException)
            {
                return null;
            }
        }

        private static object ToValue(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    Hashtable table = new Hashtable();
                    foreach (JsonProperty property in element.EnumerateObject())
                        table[property.Name] = ToValue(property.Value);
                    return table;
                case JsonValueKind.Array:
                    ArrayList list = new ArrayList();
                    foreach (JsonElement item in element.EnumerateArray())
                        list.Add(ToValue(item));
                    return list;
                case JsonValueKind.String:
                    return element.GetString();
                case JsonValueKind.Number:
                    return element.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }
    }
}
