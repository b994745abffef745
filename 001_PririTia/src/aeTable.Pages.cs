using System.Collections.Generic;

namespace PririTia
{
    /// <summary>
    /// The column headers (ColumnNames) and column types (ColumnTypeCodes) under the names the function pages
    /// read them by.
    /// </summary>
    public partial class aeTable
    {
        internal SortedDictionary<int, string> headers => ColumnNames;
        internal SortedDictionary<int, string> Headers => ColumnNames;
        internal SortedDictionary<int, string> ColumnToIndex => ColumnNames;
        internal SortedDictionary<int, string> dicEasyColumnName2ColumnIndex => ColumnNames;
        internal SortedDictionary<int, int> columnTypes => ColumnTypeCodes;

        /// <summary>The type of a column (GetColumnType: 1 text, 2 number, 3 date).</summary>
        internal int GetFlagText(int column) => GetColumnType(column);
    }
}
