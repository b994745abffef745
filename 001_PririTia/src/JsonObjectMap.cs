using System.Collections.Generic;

namespace PririTia
{
    /// <summary>
    /// A decoded JSON object (JsonMapDecoder.JsonDecode): its members by name, kept in the order the
    /// response gave them.
    /// </summary>
    public class JsonObjectMap<TKey, TValue> : OrderedDictionary<TKey, TValue>
    {
        /// <summary>
        /// The member names in the order they were read.
        /// </summary>
        public IList<TKey> KeysOrdered()
        {
            return Keys;
        }
    }
}
