using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia
{
    /// <summary>
    /// The table of the ConfigParser steps and the WinForms editors: aeTable as an earlier version
    /// reaches it, under the names that version's callers use. Each member forwards to the aeTable
    /// member that stands on the twin line of the pane's step (WorkbookPane); the asynchronous ones are
    /// waited for, since these callers are synchronous.
    /// </summary>
    internal class ColumnParser : aeTable
    {
        internal ColumnParser() : base()
        {
        }

        internal ColumnParser(object[,] values, bool hasHeader) : base(values, hasHeader)
        {
        }

        /// <summary>
        /// Takes over the columns of a table an aeTable step returned (aeTable(object) reads the
        /// slots of objects()).
        /// </summary>
        internal ColumnParser(aeTable table) : base(table.objects())
        {
        }

        #region columns

        /// <summary>The column names by position (ColumnNames).</summary>
        internal Dictionary<int, string> CopyColumnNames() => new Dictionary<int, string>(ColumnNames);

        internal Dictionary<int, string> GetColumnNames() => CopyColumnNames();

        internal Dictionary<int, string> GetColumns() => CopyColumnNames();

        internal Dictionary<int, string> GetHeaders() => CopyColumnNames();

        internal Dictionary<int, string> Outputs() => CopyColumnNames();

        /// <summary>The column kinds by position (ColumnTypeCodes): 0 no values, 1 text, 2 number, 3 date.</summary>
        internal Dictionary<int, int> CopyColumnKinds() => new Dictionary<int, int>(ColumnTypeCodes);

        internal Dictionary<int, int> GetColumnTypes() => CopyColumnKinds();

        // The editors read the names and then call one of these where the other editors call CopyColumnKinds
        // or GetColumnTypes: each reads the kinds and leaves the table as it is.
        internal Dictionary<int, int> Reset() => CopyColumnKinds();

        internal Dictionary<int, int> Reload() => CopyColumnKinds();

        internal Dictionary<int, int> Release() => CopyColumnKinds();

        internal Dictionary<int, string[]> TextColumns => TextData;

        internal Dictionary<int, double?[]> NumberColumns => NumberData;

        internal Dictionary<int, DateTime?[]> DateColumns => DateData;

        internal int GetCount() => RowCount;

        internal int _count_Columns() => ColumnNames.Count;

        internal string _column_Name(int column) => GetColumnLabel(column);

        internal int _column_DataType(int column) => GetColumnType(column);

        internal string[] _column(int column) => GetTextColumn(column);

        internal string[] _stringView_Column(int column, List<int> rows) => GetTextColumnRows(column, rows);

        internal int[] _int_Column(int column) => TextLengths(column);

        internal int[] _intView_Column(int column, List<int> rows) => TextLengthsOfRows(column, rows);

        internal double?[] _value_Column(int column) => GetNumberColumn(column);

        internal double?[] _vValues_Column(int column, List<int> rows) => GetNumberColumnRows(column, rows);

        /// <summary>Any column's values as numbers (ColumnAsNumbers); dates count as numbers.</summary>
        internal double?[] _double_Column(int column) => ColumnAsNumbers(column);

        internal double?[] _fValues_Column(int column, List<int> rows) => ColumnRowsAsNumbers(column, rows);

        internal void GetDateBounds(int column, out DateTime first, out DateTime last) => Ae5xv9w5z(column, out first, out last);

        #endregion

        #region steps

        /// <summary>Adds the column of source aggregated over the groups (AddGroupAggregateColumn).</summary>
        internal string AddAggregatedColumn(ColumnParser source, int column, SortedList<int, List<int>> groups, ConfigParser.ColumnKind metric)
        {
            return Wait(cts => AddGroupAggregateColumn(source, column, groups, (WorkbookPane.AggregateFunction)metric, cts));
        }

        /// <summary>Combines the chosen columns into a name and a value column (Ae8qKW2q).</summary>
        internal ColumnParser ToNameValueColumns(List<int> columns, string nameColumn, string valueColumn)
        {
            return new ColumnParser(Wait(cts => Ae8qKW2q(columns, nameColumn, valueColumn, cts)));
        }

        /// <summary>
        /// Pivots the table on the key column with the value column combined by kind (PivotByIndexColumn);
        /// with a period filter and both dates, the key column's dates are grouped by period.
        /// </summary>
        internal ColumnParser Filter(List<int> columns, bool ignoreCase, bool matchOption, int keyColumn, int valueColumn, ConfigParser.ColumnKind kind, string dateFormat, ConfigParser.FilterOperator period, DateTime? start, DateTime? end, bool zeroBlanks)
        {
            return new ColumnParser(Wait(cts => PivotByIndexColumn(columns, ignoreCase, matchOption, keyColumn, valueColumn, (WorkbookPane.AggregateFunction)kind, dateFormat, (WorkbookPane.DatePeriod)period, start, end, zeroBlanks, false, cts)));
        }

        /// <summary>Joins source to this table on the key columns into result (JoinTable).</summary>
        internal string Aggregate(ColumnParser source, ColumnParser result, List<string> keyColumns, bool addRightOnlyRows, bool addRightOnlyColumns, bool ignoreCase, bool matchOption, ConfigParser.ColumnKind textKind, ConfigParser.ColumnKind numberKind, ConfigParser.ColumnKind dateKind)
        {
            return Wait(cts => JoinTable(source, result, keyColumns, addRightOnlyRows, addRightOnlyColumns, ignoreCase, matchOption, (WorkbookPane.AggregateFunction)textKind, (WorkbookPane.AggregateFunction)numberKind, (WorkbookPane.AggregateFunction)dateKind, cts));
        }

        /// <summary>Combines source with this table on the key columns into result (AeqkYk).</summary>
        internal string Combine(ColumnParser source, ColumnParser result, List<string> keyColumns, string timeOperation, string arithmeticOperation, bool ignoreCase, bool ignoreSpaces)
        {
            return Wait(cts => AeqkYk(source, result, keyColumns, timeOperation, arithmeticOperation, ignoreCase, ignoreSpaces, cts));
        }

        #endregion

        /// <summary>
        /// Runs an asynchronous aeTable step to its end off the calling thread, so that a caller on
        /// a window's thread does not wait on its own message loop.
        /// </summary>
        private static T Wait<T>(Func<CancellationTokenSource, Task<T>> step)
        {
            using (CancellationTokenSource cts = new CancellationTokenSource())
            {
                return Task.Run(() => step(cts)).GetAwaiter().GetResult();
            }
        }
    }
}
