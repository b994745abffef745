namespace PririTia.quameMex
{
    /// <summary>
    /// The JSON readers the Pages reports use: a response as a table (the add-in's JSON-to-table
    /// decoder, JsonTableDecoder) and one value of a response.
    /// </summary>
    internal static class PagesJson
    {
        /// <summary>The rows under the root member, as the table decoder gives them.</summary>
        internal static object[,] JsonDecode(string json, string rootName, string prefix)
        {
            return new JsonTableDecoder().JsonDecode(json, rootName, prefix);
        }

        /// <summary>The text of the value under the key, or null.</summary>
        internal static string ReadValue(string json, string key)
        {
            return aeCore.ReadJsonValue(key, json);
        }
    }
}
