using System.Collections.Generic;

namespace PririTia.belveVia
{
    /// <summary>One Google Analytics account of a connection: its id, display name and properties.</summary>
    internal class AeXKyy
    {
        internal string Aev5jxY;
        internal string AeXw8by;
        internal List<AeXqWX> Ae7jKXq = new List<AeXqWX>();
    }
}
