using System.Collections.Generic;

namespace PririTia.zenvoLor
{
    /// <summary>
    /// A JSON object as aeJSON decodes it: its members by name, in the order they were read.
    /// </summary>
    internal class aeJsonObject<TKey, TValue> : OrderedDictionary<TKey, TValue>
    {
    }
}
