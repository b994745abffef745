using System;
using System.Collections.Generic;

namespace PririTia
{
    /// <summary>
    /// Type codes of DataFrame columns (columnType): 0 a column without values, 1 text, 2 number,
    /// 3 date.
    /// </summary>
    internal enum ColumnValueType
    {
        Nulo = 0,
        String = 1,
        Numero = 2,
        DateTime = 3
    }

    /// <summary>
    /// The program reaches DataFrame with its members under the
    /// names aeTable uses for the same jobs; each forwards to DataFrame's own member.
    /// </summary>
    internal partial class DataFrame
    {
        internal SortedDictionary<int, int> ColumnTypeCodes { get => columnType; set => columnType = value; }
        internal SortedDictionary<int, string> ColumnNames { get => columnLabels; set => columnLabels = value; }
        internal Dictionary<int, List<string>> AekqZX { get => stringColumns; set => stringColumns = value; }
        internal Dictionary<int, List<double?>> AeXqB5q { get => numberColumns; set => numberColumns = value; }
        internal Dictionary<int, List<DateTime?>> AeKZgX { get => dateColumns; set => dateColumns = value; }
        internal int RowCount { get => totalRows; set => totalRows = value; }
        internal string Status { get => name; set => name = value; }

        internal static DateTime? Aevw9b8k(object o) => toDateTime(o);
        internal static DateTime? Aevw9b8k(string s, string format) => toDateTime(s, format);
        internal static double? AeKYgJ(object o) => toDouble(o);

        internal void AddEmptyColumn(string newColumnName) => addColumnWithoutValues(newColumnName);
        internal void SetColumn(int indexColumn, List<string> values) => setColumn(indexColumn, values);
        internal void SetColumn(int indexColumn, List<double?> values) => setColumn(indexColumn, values);
        internal void SetColumn(int indexColumn, List<DateTime?> values) => setColumn(indexColumn, values);
        internal void InsertColumn(int indexColumn, List<string> values, string newColumnName) => insertColumn(indexColumn, values, newColumnName);
        internal bool ReplaceColumn(int key, List<string> values, string newColumnName) => replaceColumnValues(key, values, newColumnName);
        internal bool ReplaceColumn(int key, List<double?> values, string newColumnName) => replaceColumnValues(key, values, newColumnName);
        internal bool ReplaceColumn(int key, List<DateTime?> values, string newColumnName) => replaceColumnValues(key, values, newColumnName);
        internal void RemoveColumn(int columnIndex) => drop(columnIndex);
        internal int PadToLongestColumn() => updateTotalRows();
        internal void Aeqgv7z(DataFrame other) => mergeLaxed(other);
        internal string AeXv0q8z(DataFrame other, List<string> columnsMergeKeep, string sourceSufix) => mergeSmarterMerge(other, columnsMergeKeep, sourceSufix);

        internal string GetColumnLabel(int indice) => getColumnName(indice);
        internal int GetColumnType(int indice) => getColumnType(indice);
        internal int Ae7jq6g8z(string columnName) => getStringColumnIndex(columnName);
        internal List<string> GetTextColumn(int indice) => getStringColumn(indice);
        internal List<string> ColumnAsText(int indice) => getColumnAsString(indice);
        internal List<string> ColumnAsText(int indice, string dateFormat) => getColumnAsString(indice, dateFormat);
        internal List<string> Ae0qbQK(int indice, string dateFormat) => getColumnAsString(indice, dateFormat);
        internal string[] GetTextColumnRows(int indice, List<int> rowNumbers) => getColumnsAsStrings(indice, rowNumbers);
        internal List<double?> GetNumberColumn(int indice) => getColumnAsNumbers(indice);
        internal List<double?> ColumnAsNumbers(int indice) => getColumnAsNumber(indice);
        internal List<double?> Ae0ywW(int indice) => getColumnAsNumbersL(indice);
        internal double?[] GetNumberColumnRows(int indice, List<int> columns) => getNumberColumnRows(indice, columns);
        internal double?[] ColumnRowsAsNumbers(int indice, List<int> columns) => getColumnAsNumbers(indice, columns);
        internal List<DateTime?> GetDateColumn(int indice) => getDateColumn(indice);
        internal List<DateTime?> ColumnAsDates(int indice) => getColumnAsDates(indice);
        internal List<DateTime?> AeQ1wjJ(int indice, string dateFormat) => getColumnAsDatesParseExact(indice, dateFormat);
    }
}
