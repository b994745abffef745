using System.Collections;

namespace PririTia.zenvoLor
{
    /// <summary>
    /// The JSON decoder the account lookups of Connector.AdData.cs call: JsonParser's decoding, with
    /// objects given as aeJsonObject (the type those lookups test for).
    /// </summary>
    internal static class aeJSON
    {
        /// <summary>
        /// Returns an aeJsonObject, an ArrayList, a double, a string, a bool or null.
        /// </summary>
        internal static object JsonDecode(string json)
        {
            return FromParser(JsonParser.JsonDecode(json));
        }

        private static object FromParser(object value)
        {
            if (value is OrderedJsonObject<string, object> parsed)
            {
                aeJsonObject<string, object> result = new aeJsonObject<string, object>();
                foreach (var member in parsed)
                {
                    result.Add(member.Key, FromParser(member.Value));
                }
                return result;
            }
            if (value is ArrayList list)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    list[i] = FromParser(list[i]);
                }
            }
            return value;
        }
    }
}
