using System.Collections.Generic;

namespace PririTia
{
    /// <summary>
    /// The column headers (Ae6j8b7wY) and column types (ColumnTypeCodes) under the names the function pages
    /// read them by.
    /// </summary>
    public partial class aeTable
    {
        internal SortedDictionary<int, string> headers => Ae6j8b7wY;
        internal SortedDictionary<int, string> Headers => Ae6j8b7wY;
        internal SortedDictionary<int, string> ColumnNames => Ae6j8b7wY;
        internal SortedDictionary<int, string> ColumnToIndex => Ae6j8b7wY;
        internal SortedDictionary<int, string> dicEasyColumnName2ColumnIndex => Ae6j8b7wY;
        internal SortedDictionary<int, int> columnTypes => ColumnTypeCodes;

        /// <summary>The type of a column (Ae0x2jyK: 1 text, 2 number, 3 date).</summary>
        internal int GetFlagText(int column) => Ae0x2jyK(column);
    }
}
