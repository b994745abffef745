using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using ExcelDna.Integration;
using Microsoft.Office.Interop.Excel;
using Range = Microsoft.Office.Interop.Excel.Range;

namespace PririTia
{
    /// <summary>
    /// The state and helpers the ConfigParser steps and the WinForms editors use. ConfigParser is
    /// an earlier version of the pane's engine (WorkbookPane): its tables and settings stand where the
    /// pane's NamedTables and StepSettings stand, and each helper does what the twin line of the pane's step
    /// does.
    /// </summary>
    internal partial class ConfigParser
    {
        #region state

        /// <summary>The key of the current table in Entries (the pane's "ᴁ Current Table").</summary>
        internal const string CacheKey = "ᴁ Current Table";

        /// <summary>Named tables; the current one is under CacheKey (the pane's NamedTables).</summary>
        internal Dictionary<string, ColumnParser> Entries = new Dictionary<string, ColumnParser>();

        /// <summary>The settings of the step being run: a string, an int or a list of strings (the pane's StepSettings).</summary>
        internal Dictionary<string, object> _variables = new Dictionary<string, object>();

        /// <summary>
        /// What the editors hand to their help window after the topic: the suffix the add-in puts
        /// after a help page's address (raldaDex.HelpUrlSuffix).
        /// </summary>
        internal object ExportStatus => raldaDex.HelpUrlSuffix;

        /// <summary>The licence key the licence dialog shows after its status title (raldaDex.AeXYYQ).</summary>
        internal object CookieValue => raldaDex.AeXYYQ;

        /// <summary>The running Excel.</summary>
        internal object ExcelApp => ExcelDnaUtil.Application;

        /// <summary>The workbook the steps read from and write to: the active one.</summary>
        internal _Workbook Workbook => ((_Application)ExcelApp).ActiveWorkbook;

        /// <summary>Marks where a directive's name, type or value starts (the pane's step splits on a space).</summary>
        private const string OpenMarker = " ";

        /// <summary>Separates a column from its directive (the pane's step reads raldaDex.MessageSeparator there).</summary>
        private static string Delimiter => raldaDex.MessageSeparator;

        #endregion

        #region enums

        /// <summary>How values are combined (the pane's AggregateFunction, by value).</summary>
        internal enum ColumnKind
        {
            Unspecified = 0,
            Option1, Option2, Option3, Option4, Option5, Option6, Option7, Option8, Option9, Option10,
            Option11, Option12, Option13, Option14, Option15, Option16, Option17, Option18, Option19, Option20, Option21
        }

        /// <summary>Date periods a pivot groups its key dates by (the pane's DatePeriod, by value).</summary>
        internal enum FilterOperator
        {
            Unspecified = 0,
            Option1, Option2, Option3, Option4, Option5, Option6, Option7, Option8
        }

        /// <summary>The day a date range ends on (the pane's EndDateAnchor, by value).</summary>
        internal enum PeriodType
        {
            Unspecified = 0,
            Option1, Option2, Option3, Option4, Option5, Option6, Option7, Option8, Option9, Option10, Option11, Option12
        }

        /// <summary>The unit a date range counts back in (the pane's DatePeriodUnit, by value).</summary>
        internal enum DateRangeKind
        {
            Unspecified = 0,
            Option1, Option2, Option3, Option4, Option5, Option6
        }

        /// <summary>The type a column is turned into (the pane's TargetColumnType, by value).</summary>
        internal enum ChartType
        {
            Unspecified = 0,
            Option1, Option2, Option3, Option4, Option5, Option6, Option7, Option8, Option9
        }

        internal enum AnnotationKind
        {
            Unspecified = 0,
            Option1, Option2, Option3, Option4, Option5, Option6, Option7, Option8, Option9, Option10
        }

        internal enum AlignmentKind
        {
            Unspecified = 0,
            Option1, Option2, Option3, Option4, Option5, Option6
        }

        internal enum LineStyle
        {
            Unspecified = 0,
            Option1, Option2, Option3, Option4, Option5
        }

        private static ColumnKind ParseMetricKind(string text) => (ColumnKind)WorkbookPane.ParseAggregateFunction(text);

        private static FilterOperator ParseFilterOperator(string text) => (FilterOperator)WorkbookPane.ParseDatePeriod(text);

        private static PeriodType ParseSegmentKind(string text) => (PeriodType)WorkbookPane.ParseEndDateAnchor(text);

        private static DateRangeKind ParseDateRange(string text) => (DateRangeKind)WorkbookPane.ParseDatePeriodUnit(text);

        private static DimensionKind ParseDimensionKind(string text) => WorkbookPane.ParseNumberFormatKind(text);

        #endregion

        #region settings

        /// <summary>A setting as text: a list gives its first entry, a missing setting an empty string.</summary>
        private string GetVariableAsString(string name)
        {
            if (_variables.TryGetValue(name, out object value))
            {
                if (value == null)
                {
                    return string.Empty;
                }
                if (value.GetType() == typeof(string))
                {
                    return (string)value;
                }
                else if (value.GetType() == typeof(List<string>))
                {
                    if (((List<string>)value).Count > 0)
                    {
                        return ((List<string>)value)[0];
                    }
                    return string.Empty;
                }
                return value.ToString();
            }
            return string.Empty;
        }

        /// <summary>A flag setting: only a string equal to the add-in's true text, ignoring case, is set.</summary>
        private bool HasVariable(string name)
        {
            return _variables.TryGetValue(name, out object value) && string.Equals(value as string, raldaDex.g[175], StringComparison.InvariantCultureIgnoreCase);
        }

        #endregion

        #region tables

        private static int GetRowCount(ColumnParser table) => table.RowCount;

        private static int GetColumnCount(ColumnParser table) => table.ColumnNames.Count;

        private static string GetCell(ColumnParser table, int column) => table.GetColumnLabel(column);

        private static int GetIntCell(ColumnParser table, int column) => table.GetColumnType(column);

        private static void SetCellText(ColumnParser table, int column, string name) => table.ColumnNames[column] = name;

        private static string SetCellFormula(ColumnParser table, int column, string name, string value) => table.ApplyConstantOperation(column, name, value);

        private static string[] GetRow(ColumnParser table, int column) => table.GetTextColumn(column);

        private static double?[] GetColumnValues(ColumnParser table, int column) => table.GetNumberColumn(column);

        private static DateTime?[] GetValueAt(ColumnParser table, int column) => table.GetDateColumn(column);

        private static string[] GetRowValues(ColumnParser table, int column) => table.ColumnAsText(column);

        private static double?[] GetRowCells(ColumnParser table, int column) => table.ColumnAsNumbers(column);

        private static DateTime?[] GetRowAt(ColumnParser table, int column) => table.ColumnAsDates(column);

        private static void SetRowStrings(ColumnParser table, int column, string[] values) => table.SetColumn(column, values);

        private static void SetRowDoubles(ColumnParser table, int column, double?[] values) => table.SetColumn(column, values);

        private static void SetRowDates(ColumnParser table, int column, DateTime?[] values) => table.SetColumn(column, values);

        private static void AddStringColumn(ColumnParser table, string[] values, string name) => table.addColumn(values, name);

        private static void AddDoubleColumn(ColumnParser table, double?[] values, string name) => table.addColumn(values, name);

        private static void AddDateColumn(ColumnParser table, DateTime?[] values, string name) => table.addColumn(values, name);

        /// <summary>Inserts a number column at the position (the pane's InsertColumn).</summary>
        private static void SetDoubleColumnData(ColumnParser table, int column, double?[] values, string name) => table.InsertColumn(column, values, name);

        /// <summary>Adds a named column without values (kind 0, the pane's AddEmptyColumn).</summary>
        private static void RemoveColumnByName(ColumnParser table, string name) => table.AddEmptyColumn(name);

        // A column's type changes, with the format the directive gives (the pane's type-edit step
        // calls the same aeTable members on the twin lines): text columns by WriteNoteText,
        // WriteLabelText and WriteTitleText, number columns by WriteHeaderText, WriteBorderText and
        // WriteStyleText, date columns by WriteFooterText, WriteCaptionText and WriteFormatText.
        private static void WriteNoteText(ColumnParser table, int column, string format) => table.Ae5jvk7k(column, format);

        private static void WriteLabelText(ColumnParser table, int column, string format) => table.AeJ2qBw(column, format);

        private static void WriteTitleText(ColumnParser table, int column, string format) => table.Ae3j2vkx(column, format);

        private static void WriteHeaderText(ColumnParser table, int column, string format) => table.Aej6qbY(column, format);

        private static void WriteBorderText(ColumnParser table, int column, string format) => table.Aeq0yG3y(column, format);

        private static void WriteStyleText(ColumnParser table, int column, string format) => table.Aej7qbB(column, format);

        private static void WriteFooterText(ColumnParser table, int column, string format) => table.Ae4jv3kJ(column, format);

        private static void WriteCaptionText(ColumnParser table, int column, string format) => table.AeJqBV(column, format);

        private static void WriteFormatText(ColumnParser table, int column, string format) => table.AeJvKq(column, format);

        /// <summary>Drops the empty rows and columns of a table (the pane's AeQ1z0xK).</summary>
        private static object ReadSheetData(ColumnParser table, bool onlyBlank, bool checkAllColumnsForBlank) => new ColumnParser(table.AeQ1z0xK(onlyBlank, checkAllColumnsForBlank));

        /// <summary>The used area of the named sheet of the workbook as a table with a header row, or null.</summary>
        private ColumnParser FindWorksheet(string sheetName)
        {
            foreach (Worksheet sheet in Workbook.Worksheets)
            {
                if (!AreStringsEqual(sheet.Name, sheetName))
                {
                    continue;
                }
                object values = sheet.UsedRange.Value2;
                if (values is object[,] grid)
                {
                    return new ColumnParser(grid, true);
                }
                object[,] single = new object[1, 1];
                single[0, 0] = values;
                return new ColumnParser(single, true);
            }
            return null;
        }

        private static void ActivateWorksheet(_Worksheet sheet) => sheet.Activate();

        private static int GetRangeRow(Range range) => range.Row;

        private static int GetRangeColumn(Range range) => range.Column;

        private static int GetRangeCount(Range range) => range.Count;

        private static int GetArrayLength(Array array, int dimension) => array.GetLength(dimension);

        /// <summary>A column position from its letters (raldaDex.Aexz2vB).</summary>
        private static int GetCoreValue(string letters) => raldaDex.Aexz2vB(letters);

        /// <summary>The letters of a column position (raldaDex.IndexToLetters).</summary>
        private static string CreateCoreItem(int column) => raldaDex.IndexToLetters(column);

        #endregion

        #region text, lists and values

        private static bool IsNullOrEmptyText(string text) => string.IsNullOrEmpty(text);

        private static bool AreStringsEqual(string first, string second) => first == second;

        private static bool AreStringsDifferent(string first, string second) => first != second;

        private static bool IsSameText(string text, string other) => text.Equals(other);

        private static bool EqualsText(string text, string other, StringComparison comparison) => string.Equals(text, other, comparison);

        private static bool StartsWithComparison(string text, string prefix, StringComparison comparison) => text.StartsWith(prefix, comparison);

        private static bool ContainsText(string text, string part) => text.Contains(part);

        private static int FindSubstringIndex(string text, string part) => text.IndexOf(part, StringComparison.Ordinal);

        private static int IndexOfChar(string text, string part) => text.IndexOf(part, StringComparison.Ordinal);

        private static int FindLastIndexOfChar(string text, char c) => text.LastIndexOf(c);

        private static int GetTextLength(string text) => text.Length;

        private static string SubstringRange(string text, int start, int length) => text.Substring(start, length);

        private static string SubstringFrom(string text, int start) => text.Substring(start);

        private static string[] SplitByChars(string text, char[] separators) => text.Split(separators);

        private static char[] ConvertToCharArray(string text) => text.ToCharArray();

        private static string ConcatStrings(string first, string second) => string.Concat(first, second);

        private static string ConcatObjects(object[] parts) => string.Concat(parts);

        private static int GetBuilderLength(StringBuilder builder) => builder.Length;

        private static void AppendText(StringBuilder builder, string text) => builder.Append(text);

        private static void AppendChar(StringBuilder builder, char c) => builder.Append(c);

        private static void AppendChars(StringBuilder builder, char[] chars) => builder.Append(chars);

        private static int GetListCount(List<string> list) => list.Count;

        private static int GetIntListCount(List<int> list) => list.Count;

        private static void SortIntList(List<int> list) => list.Sort();

        private static int GetIntStringMapCount(Dictionary<int, string> map) => map.Count;

        private static int GetIntIntMapCount(Dictionary<int, int> map) => map.Count;

        private static int GetIntKeyedListCount(SortedList<int, List<int>> list) => list.Count;

        private static int GetStringKeyedListCount(SortedList<string, List<int>> list) => list.Count;

        private static bool AdvanceEnumerator(IEnumerator enumerator) => enumerator.MoveNext();

        private static object GetEnumeratorCurrent(IEnumerator enumerator) => enumerator.Current;

        private static object CloneArray(Array array) => array.Clone();

        private static double ConvertToDouble(int value) => Convert.ToDouble(value);

        /// <summary>A loop bound read once per pass.</summary>
        private static int on(int value) => value;

        private static DateTime GetToday() => DateTime.Today;

        /// <summary>Text to a date; throws on text that is no date, as the pane's step does.</summary>
        private static DateTime ParseDateTime(string text) => Convert.ToDateTime(text);

        private static bool IsDateAfter(DateTime first, DateTime second) => first > second;

        private static bool AreDatesEqual(DateTime first, DateTime second) => first == second;

        #endregion
    }
}
