using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia
{
    /// <summary>
    /// Members of the table that the Facebook Pages connector (quameMex) calls and nothing else
    /// declares; where the table does the job under another name, the name here forwards to it.
    /// </summary>
    public partial class aeTable
    {
        /// <summary>The error text the table stands for, when it is an error table.</summary>
        public string Ae5vgBY { get; set; }

        /// <summary>
        /// Turns a text column into a date column, each value read with the format (see
        /// ParseColumnDates); values that do not match become empty dates.
        /// </summary>
        public bool Ae6jQ1y(int column, string format)
        {
            return ParseColumnDates(column, format);
        }

        /// <summary>
        /// Writes a number into the row whose id (the text column named g[1267]) is rowKey, in the
        /// number column of that name, adding the column (empty in every row) when the table lacks
        /// it. A row key the table does not hold, or no column name, writes nothing.
        /// </summary>
        public void AeQKbK(string rowKey, string columnName, double? value)
        {
            if (string.IsNullOrEmpty(columnName)) return;
            int idColumn = -1;
            foreach (int c in ColumnNames.Keys)
            {
                if (ColumnNames[c] == aeCore.g[1267] && ColumnTypeCodes[c] == 1)
                {
                    idColumn = c;
                    break;
                }
            }
            if (idColumn < 0) return;
            int row = System.Array.IndexOf(TextData[idColumn], rowKey);
            if (row < 0 || row >= RowCount) return;

            int valueColumn = -1;
            foreach (int c in ColumnNames.Keys)
            {
                if (ColumnNames[c] == columnName && ColumnTypeCodes[c] == 2)
                {
                    valueColumn = c;
                    break;
                }
            }
            if (valueColumn < 0)
            {
                addColumn(new double?[RowCount], columnName);
                valueColumn = ColumnNames.Count - 1;
            }
            NumberData[valueColumn][row] = value;
        }

        /// <summary>
        /// Puts the rows of another query for the same report beside this table's rows: rows are
        /// matched on the columns both tables have (see UpdateFromTable), the other table's columns are
        /// added and its unmatched rows appended, all written into result. Returns null, or the
        /// merge's error text.
        /// </summary>
        public string Ae6qq6bQ(aeTable other, aeTable result)
        {
            List<string> keyColumns = new List<string>();
            foreach (string name in ColumnNames.Values)
            {
                if (other.ColumnNames.ContainsValue(name) && !keyColumns.Contains(name))
                {
                    keyColumns.Add(name);
                }
            }
            return Task.Run(() => UpdateFromTable(other, result, keyColumns, false, false, false, false, true, true, new CancellationTokenSource())).GetAwaiter().GetResult();
        }
    }
}
