using System.Collections.Generic;

namespace PririTia
{
    /// <summary>The column headers (Ae6j8b7wY) under the names the function pages read them by.</summary>
    public partial class aeTable
    {
        internal SortedDictionary<int, string> headers => Ae6j8b7wY;
        internal SortedDictionary<int, string> Headers => Ae6j8b7wY;
    }
}
