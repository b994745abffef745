using System.Collections.Generic;

namespace PririTia.zenvoLor
{
    /// <summary>
    /// A JSON object as JsonParser decodes it: its members by name, in the order they were read.
    /// </summary>
    public class OrderedJsonObject<TKey, TValue> : OrderedDictionary<TKey, TValue>
    {
    }
}
