/*
 * Plain data holders: an identified, named group that owns a list of entries, each with its own id
 * and name.
 */
using System.Collections.Generic;

namespace PririTia.belveVia
{
    class EntryGroup
    {
        internal string Id { get; set; }
        internal string Name { get; set; }
        internal List<EntryInfo> Entries { get; set; }

    }
    class EntryInfo
    {
        internal string Id { get; set; }
        internal string Name { get; set; }
    }
}
