/*
 * Holds a table in memory as columns keyed by position, where each column index has a type code in
 * columnType, a label in columnLabels and, once typed, a value list in stringColumns,
 * numberColumns or dateColumns. loadData and loadDataObjectsRowsHC fill the table from a
 * two-dimensional object array and guess each column's type from the rows up to MaxTypeScanRows.
 * addColumn, insertColumn, setColumn, replaceColumnValues and drop reshape it, while mergeLaxed,
 * mergeSmarterMerge and mergePattern combine or pivot frames. The get methods read a column back
 * as strings, numbers or dates, and several of them return the stored list itself rather than a
 * copy. totalRows is meant to equal the longest list, and updateTotalRows restores that by padding
 * shorter lists with nulls, which is why the merge and load paths call it after changing the
 * structure.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;


namespace PririTia
{
    /// <summary>
    /// This class is central to the arquitecture of the application
    /// it encapsulates and works as our own mini dataframe
    /// </summary>
    internal partial class DataFrame
    {
        private const int MaxTypeScanRows = 2000;

        /// <summary>
        /// Keys are column positions. addColumn takes columnLabels.Count as the next key, so keys
        /// are expected to run from 0 to n-1 without gaps, and many loops here index from 0 to
        /// Count-1 and throw KeyNotFoundException on a gap. addColumn and addColumnWithoutValues
        /// write the literal codes 1, 2, 3 and 0, while other methods compare with ColumnValueType
        /// members, so the two must stay aligned.
        /// </summary>
        internal SortedDictionary<int, int> columnType; /*
                                                        1:string
                                                        2:double
                                                        3:DateTime
                                                        */
        internal SortedDictionary<int, string> columnLabels;
        //key, StringArray values
        internal Dictionary<int, List<string>> stringColumns;
        /// <summary>
        /// A typed column keeps its list in the dictionary that matches its code. setColumn and
        /// replaceColumnValues remove the list from the old dictionary when the type changes. An
        /// untyped column has no list at all, which is why the readers fall back to lists of
        /// totalRows nulls.
        /// </summary>
        internal Dictionary<int, List<double?>> numberColumns;
        internal Dictionary<int, List<DateTime?>> dateColumns;
        /// <summary>
        /// Clear resets this list and objects passes it out as its seventh element.
        /// </summary>
        internal List<string> labelLookUp;
        /// <summary>
        /// Length of the longest value list. updateTotalRows recomputes it and pads shorter lists,
        /// addColumn only raises it, and getters use it to size their all-null results.
        /// </summary>
        internal int totalRows;
        /// <summary>
        /// Passed out as the last element of the array built by objects.
        /// </summary>
        internal string name;

        /// <summary>
        /// Starts empty; Clear allocates every dictionary and list, so no collection field is left
        /// null.
        /// </summary>
        internal DataFrame()
        {
            Clear();
        }


        /// <summary>
        /// Clear must run first because loadData resets labels and types but adds into the value
        /// dictionaries without emptying them.
        /// </summary>
        internal DataFrame(object[,] obj, bool hasHeader)
        {
            Clear();
            loadData(obj, hasHeader, false);
        }

        /// <summary>
        /// Fresh instances are allocated instead of clearing the old ones, so lists or dictionaries
        /// handed out earlier stay intact but are no longer part of this frame. name is not
        /// touched.
        /// </summary>
        internal void Clear()
        {
            columnType = new SortedDictionary<int, int>();
            columnLabels = new SortedDictionary<int, string>();
            stringColumns = new Dictionary<int, List<string>>();
            numberColumns = new Dictionary<int, List<double?>>();
            dateColumns = new Dictionary<int, List<DateTime?>>();
            labelLookUp = new List<string>();
            totalRows = 0;
        }



        /// <summary>
        /// Packs the frame into an eight-slot array: types, labels, string columns, number columns,
        /// date columns, a null slot, labelLookUp and name. The value lists are copied into new
        /// arrays by ToArray, but columnType, columnLabels and labelLookUp are the live instances,
        /// so changes made to them through the array reach this frame.
        /// </summary>
        internal object[] objects()
        {
            var resultingColumns = new Dictionary<int, string[]>();
            var numberColumn = new Dictionary<int, double?[]>();
            var dateTimeColumns = new Dictionary<int, DateTime?[]>();
            foreach (var key in stringColumns.Keys)
            {
                resultingColumns.Add(key, stringColumns[key].ToArray());
            }

            foreach (var key in numberColumns.Keys)
            {
                numberColumn.Add(key, numberColumns[key].ToArray());
            }

            foreach (var dateTimeKey in dateColumns.Keys)
            {
                dateTimeColumns.Add(dateTimeKey, dateColumns[dateTimeKey].ToArray());
            }

            // Readers of this array depend on the slot order, and slot 5 is the literal null.
            return new object[] { columnType, columnLabels, resultingColumns, numberColumn, dateTimeColumns, null, labelLookUp, name };
        }


        internal static string ToString(object? o)
        {
            // Null gives null rather than an empty string, so an empty cell stays different from
            // blank text once stored in a string column.
            if (o == null)
            {
                return null;
            }
            return o.ToString();
        }

        /// <summary>
        /// This function tries to parse an DateTime from a string or object
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        internal static DateTime? toDateTime(object? o)
        {
            // Null input gives null without any parsing.
            if (o == null)
            {
                return (DateTime?)null;
            }
            // A boxed DateTime is returned unchanged. Anything else goes through ToString and
            // DateTime.TryParse with the current culture, so the same text can give different
            // dates, or none, under different culture settings. Text that cannot be parsed gives
            // null rather than an exception.
            if (o.GetType() == typeof(DateTime))
            {
                return (DateTime?)o;
            }
            if (DateTime.TryParse(o.ToString(), out var resultado))
            {
                return resultado;
            }
            return (DateTime?)null;

        }


        /// <summary>
        /// This function tries to parse an DateTime from a string with the given format
        /// </summary>
        /// <param name="s"></param>
        /// <param name="format"></param>
        /// <returns></returns>
        internal static DateTime? toDateTime(string? s, string format)
        {
            if (s == null)
            {
                return (DateTime?)null;
            }

            // Parsing is exact under the invariant culture with DateTimeStyles.None, so
            // surrounding spaces, an extra part or a missing part make it fail and return null.
            if (DateTime.TryParseExact(s, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out var resultado))
            {
                return resultado;
            }

            return (DateTime?)null;
        }

        /// <summary>
        /// This function tries to parse a double from a string or object using the CultureInfo.InvariantInfo
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        internal static double? toDouble(object? o)
        {
            if (o == null)
            {
                return (double?)null;
            }
            // Boxed doubles are unboxed directly and decimals are converted. Every other type, int
            // included, is turned into text and parsed with NumberStyles.Any under the invariant
            // culture: a boxed 5 becomes "5" and then 5.0, "1e3" gives 1000, and "(5)" gives -5
            // because Any allows parentheses.
            if (o.GetType() == typeof(double))
            {
                return (double?)o;
            }
            if (o.GetType() == typeof(decimal))
            {
                return Convert.ToDouble(o);
            }
            if (double.TryParse(o.ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out var resultado))
            {
                return resultado;
            }
            return (double?)null;

        }


        private static double? toDoubleNumbers(object? o)
        {
            if (o == null)
            {
                return (double?)null;
            }
            if (o.GetType() == typeof(double))
            {
                return (double?)o;
            }
            if (o.GetType() == typeof(decimal))
            {
                return Convert.ToDouble(o);
            }
            if (double.TryParse(o.ToString(), NumberStyles.Number, CultureInfo.InvariantCulture, out var resultado))
            {
                return resultado;
            }
            return (double?)null;

        }


        /// <summary>
        /// This function tries to parse a double from a string or object using the CultureInfo.InvariantInfo
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        internal static double? toDouble(string? s)
        {
            if (s == null)
            {
                return (double?)null;
            }

            // Text overload with the same NumberStyles.Any and invariant-culture rules as the
            // object overload; null returns null before parsing.
            if (double.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out var resultado))
            {
                return resultado;
            }

            return (double?)null;

        }

        /// <summary>
        /// This function tries to parse a double from a string or object using the CultureInfo.InvariantInfo
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        private static double? toDoubleNumbers(string? s)
        {
            if (s == null)
            {
                return (double?)null;
            }

            if (double.TryParse(s, NumberStyles.Number, CultureInfo.InvariantCulture, out var resultado))
            {
                return resultado;
            }

            return (double?)null;

        }



        /// <summary>
        /// This function tries to parse a double from a string using the given NumberFormatInfo
        /// </summary>
        /// <param name="s"></param>
        /// <param name="nfi"></param>
        /// <returns></returns>
        internal static double? toDouble(string? s, NumberFormatInfo nfi)
        {
            if (s == null)
            {
                return (double?)null;
            }

            // The caller's NumberFormatInfo decides the decimal and group separators. With a
            // format whose decimal separator is a comma, "1,5" gives 1.5. Under the invariant
            // culture the comma is read as a group separator and the same text gives 15.
            if (double.TryParse(s, NumberStyles.Any, nfi, out var resultado))
            {
                return resultado;
            }

            return (double?)null;

        }

        internal static bool isNumber(string? s, NumberFormatInfo nfi)
        {
            if (string.IsNullOrEmpty(s))
            {
                return false;
            }
            var res = double.TryParse(s, NumberStyles.Any, nfi, out var number);
            // A value that starts with '0' yet parses to 1 or more is treated as text: "007"
            // parses to 7 but returns false, while "0" and "0.5" stay numbers. When parsing fails,
            // number is 0, so this check lets the case through and res is false.
            if (s[0] == '0' && number >= 1)
            {
                return false;
            }

            return res;
        }


        internal static int typeOf(object o)
        {
            // Null gets the Nulo code. Otherwise the value's text decides the type.
            if (o == null)
            {
                return (int)ColumnValueType.Nulo;
            }
            // Number is tested before date, so text such as "12" counts as a number even if it
            // could also be read as a date. The date test uses the current culture, and anything
            // that passes neither test is a string.
            if (double.TryParse(o.ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out var resultado))
            {
                return (int)ColumnValueType.Numero;
            }
            if (DateTime.TryParse(o.ToString(), out DateTime resD))
            {
                return (int)ColumnValueType.DateTime;
            }

            return (int)ColumnValueType.String;

        }


        internal static int colIndex(string v)
        {
            // Zero-based column index from letters: "A" gives 0 and "AB" gives 27. Because
            // LetterCode returns 0 for more than three letters, such input maps to -1.
            return LetterCode(v) - 1;

        }

        internal static int LetterCode(string v)
        {
            var res = 0;
            var s = v.ToUpper();
            // Input longer than three characters returns 0 before any letter is read.
            if (v.Length > 3)
            {
                return 0;
            }
            // Reads from right to left and weights each letter by a power of 26 according to its
            // distance from the end. For "AB", B gives 2 × 1 and A gives 1 × 26, a total of 28.
            // The input is upper-cased first, so "ab" gives the same result.
            for (var i = s.Length - 1; i >= 0; i--)
            {
                var a = s[i];
                var x = a - 64; // A = 65
                res = res + ((int)Math.Pow(26, s.Length - (i + 1)) * x);
            }
            return res;

        }

        internal static string IndexToLetters(int col)
        {
            // Zero-based counterpart of ColumnNumberToExcelColumnName: 0 gives "A" and 27 gives
            // "AB".
            return ColumnNumberToExcelColumnName(col + 1);
        }

        internal static string ColumnNumberToExcelColumnName(int columnNumber)
        {
            string columnName = "";

            decimal dividend = columnNumber;

            // Bijective base 26, with no zero digit. Each step takes (n - 1) mod 26 as the next
            // letter from the right and then removes it. For 28, modulo 1 gives 'B' and (28 - 2) /
            // 26 = 1; then modulo 0 gives 'A' and the dividend reaches 0, which yields "AB". Zero
            // or negative input gives an empty string.
            while (dividend > 0)
            {
                decimal modulo = ((dividend - 1) % 26);
                char charToAdd = (char)(modulo + 65);
                columnName = charToAdd + columnName;
                dividend = (dividend - (modulo + 1)) / 26;
            }

            return columnName;
        }

        internal void addColumn(List<string> values, string newColumnName)
        {
            // The list itself is stored, not a copy, under key columnLabels.Count, so later edits
            // by the caller change this column. totalRows can only grow here, so shorter lists are
            // padded only by a later updateTotalRows.
            var newIndex = columnLabels.Count;
            stringColumns.Add(newIndex, values);
            columnLabels.Add(newIndex, newColumnName);
            columnType.Add(newIndex, 1);
            if (values.Count > totalRows)
            {
                totalRows = values.Count;
            }

        }

        internal void addColumn(List<double?> values, string newColumnName)
        {
            // Number variant of addColumn with code 2; the list is stored by reference and
            // totalRows can only grow.
            var newIndex = columnLabels.Count;
            numberColumns.Add(newIndex, values);
            columnLabels.Add(newIndex, newColumnName);
            columnType.Add(newIndex, 2);
            if (values.Count > totalRows)
            {
                totalRows = values.Count;
            }

        }

        internal void addColumn(List<DateTime?> values, string newColumnName)
        {
            // Date variant of addColumn with code 3; the list is stored by reference and totalRows
            // can only grow.
            var newIndex = columnLabels.Count;
            dateColumns.Add(newIndex, values);
            columnLabels.Add(newIndex, newColumnName);
            columnType.Add(newIndex, 3);
            if (values.Count > totalRows)
            {
                totalRows = values.Count;
            }

        }

        internal void addColumnWithoutValues(string newColumnName)
        {
            // Adds a label with type 0 and no value list. Readers treat such a column as totalRows
            // nulls, and the merge methods give it a type once values for it arrive.
            var newIndex = columnLabels.Count;
            columnLabels.Add(newIndex, newColumnName);
            columnType.Add(newIndex, 0);
        }

        internal void setColumn(int indexColumn, List<string> values)
        {
            // Retypes the column as string whatever its old type: the old list is dropped, the
            // label is kept, and the new list's length is not checked against totalRows. The index
            // must already have a type entry, or the indexer throws KeyNotFoundException.
            if (columnType[indexColumn] == (int)ColumnValueType.String)
            {
                stringColumns.Remove(indexColumn);
            }
            else if (columnType[indexColumn] == (int)ColumnValueType.Numero)
            {
                numberColumns.Remove(indexColumn);
            }
            else if (columnType[indexColumn] == (int)ColumnValueType.DateTime)
            {
                dateColumns.Remove(indexColumn);
            }
            stringColumns.Add(indexColumn, values);
            columnType[indexColumn] = (int)ColumnValueType.String;
        }

        internal void setColumn(int indexColumn, List<double?> values)
        {
            // Number counterpart of setColumn: the old list of any type is dropped, the label is
            // kept and the length is not checked.
            if (columnType[indexColumn] == (int)ColumnValueType.String)
            {
                stringColumns.Remove(indexColumn);
            }
            else if (columnType[indexColumn] == (int)ColumnValueType.Numero)
            {
                numberColumns.Remove(indexColumn);
            }
            else if (columnType[indexColumn] == (int)ColumnValueType.DateTime)
            {
                dateColumns.Remove(indexColumn);
            }
            numberColumns.Add(indexColumn, values);
            columnType[indexColumn] = (int)ColumnValueType.Numero;
        }

        internal void setColumn(int indexColumn, List<DateTime?> values)
        {
            // Date counterpart of setColumn, with the same rules about the old list, the label and
            // the length.
            if (columnType[indexColumn] == (int)ColumnValueType.String)
            {
                stringColumns.Remove(indexColumn);
            }
            else if (columnType[indexColumn] == (int)ColumnValueType.Numero)
            {
                numberColumns.Remove(indexColumn);
            }
            else if (columnType[indexColumn] == (int)ColumnValueType.DateTime)
            {
                dateColumns.Remove(indexColumn);
            }
            dateColumns.Add(indexColumn, values);
            columnType[indexColumn] = (int)ColumnValueType.DateTime;
        }


        internal string getColumnName(int indice)
        {
            // An unknown index gives null instead of throwing.
            if (columnLabels.TryGetValue(indice, out string value))
            {
                return value;
            }
            return null;
        }

        internal int getColumnType(int indice)
        {
            // An unknown index gives 0, the same code an untyped column has.
            if (columnType.TryGetValue(indice, out var value))
            {
                return value;
            }
            return 0;
        }

        internal List<string> getStringColumn(int indice)
        {
            // Returns the stored list itself, so edits to it change the frame. A non-string or
            // unknown index gets a fresh list of totalRows nulls.
            if (stringColumns.TryGetValue(indice, out List<string> listObjects))
            {
                return listObjects;
            }
            var temp = new List<string>();
            for (var i = 0; i < totalRows; i++)
            {
                temp.Add(null);
            }
            return temp;
        }

        internal int getStringColumnIndex(string columnName)
        {
            int index = -1;
            if (string.IsNullOrEmpty(columnName))
            {
                return -1;
            }
            // Finds the first column whose label equals columnName exactly, using case-sensitive
            // ordinal string equality, and returns it only if that column is a string column. A
            // first match that holds numbers or dates gives -1, even when a later column with the
            // same label is a string column.
            for (var k = 0; k < columnLabels.Count; k++)
            {
                if (columnLabels[k] == columnName)
                {
                    index = k;
                    break;
                }
            }
            if (index > -1)
            {
                if (columnType[index] == 1)
                {
                    return index;
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// This function gets a column from any type (0,1,2,3) as strings.
        /// Numbers are written with the current culture, dates as yyyy-MM-dd and a column without values
        /// returns 'null' for all rows
        /// </summary>
        /// <param name="indice"></param>
        /// <returns></returns>
        internal List<string> getColumnAsString(int indice)
        {
            var temp = new List<string>();
            // For a string column the stored list is returned, not a copy. The number and date
            // branches build new lists as long as the stored list.
            if (columnType[indice] == (int)ColumnValueType.String)
            {
                if (!stringColumns.TryGetValue(indice, out temp))
                {
                    for (var i = 0; i < totalRows; i++)
                    {
                        temp.Add(null);
                    }
                }

                return temp;
            }

            else if (columnType[indice] == (int)ColumnValueType.Numero)
            {
                temp = new List<string>();
                var list = numberColumns[indice];
                for (var i = 0; i < list.Count; i++)
                {
                    if (list[i] == null)
                    {
                        temp.Add(null);
                    }
                    else
                    {
                        // double? ToString uses the current culture, so 1.5 can come out as "1,5"
                        // on a machine whose decimal separator is a comma.
                        temp.Add(list[i].ToString());
                    }
                }
                return temp;

            }


            else if (columnType[indice] == (int)ColumnValueType.DateTime)
            {
                var temp2 = new List<string>();
                var listDt = dateColumns[indice];
                for (var i = 0; i < listDt.Count; i++)
                {
                    if (listDt[i] == null)
                    {
                        temp2.Add(null);
                    }
                    else
                    {
                        // Dates use a fixed pattern, so the time of day is dropped from the text.
                        temp2.Add(((DateTime)listDt[i]).ToString("yyyy-MM-dd"));
                    }
                }
                return temp2;
            }

            // Untyped columns and unknown codes give totalRows nulls.
            var empty = new List<string>();
            for (var i = 0; i < totalRows; i++)
            {
                empty.Add(null);
            }
            return empty;
        }

        /// <summary>
        /// This function gets the column as DateTime with the given format, if the column is not a System.DateTime column
        /// returns an empty list
        /// </summary>
        /// <param name="indice"></param>
        /// <param name="dateFormat"></param>
        /// <returns></returns>
        internal List<string> getColumnAsString(int indice, string dateFormat)
        {
            var temp = new List<string>();
            if (columnType[indice] == (int)ColumnValueType.DateTime)
            {
                var list = dateColumns[indice];
                // Runs to totalRows rather than to the list length, so the date list must hold at
                // least totalRows entries, as updateTotalRows ensures. Columns that are not dates
                // give a list with no entries.
                for (var i = 0; i < this.totalRows; i++)
                {
                    if (list[i] == null)
                    {
                        temp.Add(null);
                    }
                    else
                    {
                        temp.Add(((DateTime)list[i]).ToString(dateFormat));
                    }
                }
            }
            return temp;
        }


        internal List<string> getColumnAsStringInLocalTime(int indice, string dateFormat)
        {
            var temp = new List<string>();
            if (columnType[indice] == (int)ColumnValueType.String)
            {
                var list = stringColumns[indice];
                var totalValues = list.Count;
                temp = new List<string>(new string[totalValues]);

                for (var i = 0; i < totalValues; i++)
                {
                    var valor = list[i];
                    if (!string.IsNullOrEmpty(valor))
                    {
                        var dateTempFrom = DateTime.MinValue;
                        // Text is parsed with the current culture. SpecifyKind only marks the
                        // value as local and shifts no hours, so the printed time equals the
                        // parsed time. Text that fails to parse stays null.
                        if (DateTime.TryParse(valor, out dateTempFrom))
                        {
                            DateTime dateTempKind = DateTime.SpecifyKind(dateTempFrom, DateTimeKind.Local);

                            temp[i] = dateTempKind.ToString(dateFormat);
                        }
                    }
                }
            }
            else if (columnType[indice] == (int)ColumnValueType.Numero)
            {
                var list = numberColumns[indice];
                var totalValues = list.Count;
                temp = new List<string>(new string[totalValues]);

                for (var i = 0; i < totalValues; i++)
                {
                    var valor = list[i];
                    if (valor.HasValue)
                    {
                        // Numbers are read as OLE Automation dates: the whole part counts days and
                        // the fraction is the time of day, so a fraction of .5 prints as 12:00 in
                        // a format that shows hours.
                        var dateTemp = DateTime.FromOADate((double)valor.Value);
                        temp[i] = dateTemp.ToString(dateFormat);
                    }
                }
            }
            else if (columnType[indice] == (int)ColumnValueType.DateTime && dateColumns.TryGetValue(indice, out var temp2))
            {
                var totalValues = temp2.Count;
                temp = new List<string>(new string[totalValues]);
                for (var i = 0; i < totalValues; i++)
                {
                    // Stored dates are formatted as they are, with no time-zone conversion.
                    temp[i] = temp2[i] == null ? null : ((DateTime)temp2[i]).ToString(dateFormat);
                }
            }
            else
            {
                // Untyped columns, and date columns with no list, give totalRows nulls.
                temp = new List<string>(new string[totalRows]);
            }
            return temp;
        }

        /// <summary>
        /// Returns the values of a string column for the requested row numbers,
        /// or 'null' for each of them when the column has no strings
        /// </summary>
        /// <param name="indice"></param>
        /// <param name="rowNumbers"></param>
        /// <returns></returns>
        internal string[] getColumnsAsStrings(int indice, List<int> rowNumbers)
        {
            // Row numbers at or above totalRows are skipped rather than padded, so with totalRows
            // 6 the rows [0, 5, 9] give two values. The fallback branch skips the same rows, so
            // both branches return the same length for the same request.
            if (stringColumns.TryGetValue(indice, out var list))
            {
                var listString = new List<string>();
                foreach (var i in rowNumbers)
                {
                    if (i < totalRows)
                    {
                        listString.Add(list[i]);
                    }
                }
                return listString.ToArray();
            }
            else
            {
                var listString = new List<string>();
                foreach (var i in rowNumbers)
                {
                    if (i < totalRows)
                    {
                        listString.Add(null);
                    }
                }
                return listString.ToArray();
            }

        }

        /// <summary>
        /// This function gets a number column, if the column type is not number returns 'null' for all rows
        /// </summary>
        /// <param name="indice"></param>
        /// <returns></returns>
        internal List<double?> getColumnAsNumbers(int indice)
        {
            // A number column's stored list is returned by reference. Any other column gets
            // totalRows nulls, even when its text could be parsed; getColumnAsNumber performs that
            // conversion.
            if (numberColumns.TryGetValue(indice, out var listDouble))
            {
                return listDouble;
            }
            return new List<double?>(new double?[totalRows]);
        }


        internal List<double?> getColumnAsNumber(int indice)
        {
            var listNumbers = new List<double?>();
            // Each type has its own conversion. The result always has one entry per stored value,
            // or totalRows nulls for an untyped column.
            if (columnType[indice] == (int)ColumnValueType.String)
            {
                var lista = stringColumns[indice];
                var totalValues = lista.Count;
                listNumbers = new List<double?>(new double?[totalValues]);
                for (var i = 0; i < totalValues; i++)
                {
                    var valor = lista[i];
                    if (valor != null)
                    {
                        // The first attempt is an invariant-culture parse with NumberStyles.Any,
                        // so "1,234.5" gives 1234.5 and "(5)" gives -5.
                        if (double.TryParse(valor, NumberStyles.Any, CultureInfo.InvariantCulture, out var number))
                        {
                            listNumbers[i] = number;
                        }
                        else
                        {
                            // The fallback keeps only digit characters and parses again, which
                            // drops signs, decimal points and units: "-3.5kg" becomes "35" and
                            // gives 35. Text without digits leaves an empty string, which fails to
                            // parse and stays null.
                            var length = valor.Length;
                            var sb = new StringBuilder(length);
                            for (var j = 0; j < length; j++)
                            {
                                if (char.IsDigit(valor, j))
                                {
                                    sb.Append(valor[j]);
                                }
                            }
                            valor = sb.ToString();
                            if (double.TryParse(valor, NumberStyles.Any, CultureInfo.InvariantCulture, out number))
                            {
                                listNumbers[i] = number;
                            }
                        }
                    }
                }
            }
            else if (columnType[indice] == (int)ColumnValueType.Numero)
            {
                if (numberColumns.TryGetValue(indice, out var list))
                {
                    // The values are copied into a new list, so edits to the result leave the
                    // frame unchanged.
                    foreach (var o in list)
                    {
                        listNumbers.Add(o);
                    }
                }
                else
                {
                    listNumbers = new List<double?>(new double?[totalRows]);
                }
            }
            else if (columnType[indice] == (int)ColumnValueType.DateTime)
            {
                var list = dateColumns[indice];
                var totalValues = list.Count;
                listNumbers = new List<double?>(new double?[totalValues]);
                for (var i = 0; i < totalValues; i++)
                {
                    var valor = list[i];
                    if (valor != null)
                    {
                        // ToOADate gives the date as a count of days, with the time of day as the
                        // fraction, so dates can take part in number work.
                        listNumbers[i] = ((DateTime)valor).ToOADate();

                    }
                }
            }
            else
            {
                listNumbers = new List<double?>(new double?[totalRows]);

            }
            return listNumbers;
        }

        internal double?[] getNumberColumnRows(int indice, List<int> columns)
        {
            // With a number list, the listed rows are picked and those at or above totalRows are
            // skipped. Without one, the result is totalRows nulls, whose length does not follow
            // the number of requested rows.
            if (numberColumns.TryGetValue(indice, out var list))
            {
                var listNumbers = new List<double?>();
                foreach (var i in columns)
                {
                    if (i < totalRows)
                    {
                        listNumbers.Add(list[i]);
                    }
                }
                return listNumbers.ToArray();
            }
            return (new double?[totalRows]);
        }

        /// <summary>
        /// This function gets the requested rows of a column with a given index converted to numbers
        /// </summary>
        /// <param name="indice"></param>
        /// <param name="columns"></param>
        /// <returns></returns>
        internal double?[] getColumnAsNumbers(int indice, List<int> columns)
        {
            double?[] listNumbers;
            // The columns argument holds row numbers. String values go through the same two-step
            // parse as getColumnAsNumber, numbers come from getNumberColumnRows, and dates come
            // from getColumnAsDates(indice, columns) as OADate values.
            if (columnType[indice] == (int)ColumnValueType.String)
            {
                var lista = getColumnsAsStrings(indice, columns);
                var totalValues = lista.Length;
                listNumbers = new double?[totalValues];
                for (var i = 0; i < totalValues; i++)
                {
                    var valor = lista[i];
                    if (valor != null)
                    {
                        if (double.TryParse(valor, NumberStyles.Any, CultureInfo.InvariantCulture, out var number))
                        {
                            listNumbers[i] = number;
                        }
                        else
                        {
                            var length = valor.Length;
                            var sb = new StringBuilder(length);
                            for (var j = 0; j < length; j++)
                            {
                                if (char.IsDigit(valor, j))
                                {
                                    sb.Append(valor[j]);
                                }
                            }
                            valor = sb.ToString();
                            if (double.TryParse(valor, NumberStyles.Any, CultureInfo.InvariantCulture, out number))
                            {
                                listNumbers[i] = number;
                            }
                        }
                    }
                }
            }
            else if (columnType[indice] == (int)ColumnValueType.Numero)
            {
                listNumbers = getNumberColumnRows(indice, columns);
            }
            else if (columnType[indice] == (int)ColumnValueType.DateTime)
            {
                var listaDatas = getColumnAsDates(indice, columns);
                var totalValues = listaDatas.Length;
                listNumbers = new double?[totalValues];
                for (var i = 0; i < totalValues; i++)
                {
                    var valor = listaDatas[i];
                    if (valor != null)
                    {
                        listNumbers[i] = ((DateTime)valor).ToOADate();

                    }
                }
            }
            else
            {
                listNumbers = new double?[totalRows];

            }
            return listNumbers;
        }

        internal List<double?> getColumnAsNumbersL(int indice)
        {
            var listNumbers = new List<double?>();
            // Same conversions as getColumnAsNumber, with one difference for number columns: the
            // stored list itself is returned, so writes to the result change the frame, and a
            // missing list gives an empty list rather than totalRows nulls.
            if (columnType[indice] == (int)ColumnValueType.String)
            {
                var lista = stringColumns[indice];
                var totalValues = lista.Count;
                listNumbers = new List<double?>(new double?[totalValues]);
                for (var i = 0; i < totalValues; i++)
                {
                    var valor = lista[i];
                    if (valor != null)
                    {
                        if (double.TryParse(valor, NumberStyles.Any, CultureInfo.InvariantCulture, out var number))
                        {
                            listNumbers[i] = number;
                        }
                        else
                        {
                            var length = valor.Length;
                            var sb = new StringBuilder(length);
                            for (var j = 0; j < length; j++)
                            {
                                if (char.IsDigit(valor, j))
                                {
                                    sb.Append(valor[j]);
                                }
                            }
                            valor = sb.ToString();
                            if (double.TryParse(valor, NumberStyles.Any, CultureInfo.InvariantCulture, out number))
                            {
                                listNumbers[i] = number;
                            }
                        }
                    }
                }
            }
            else if (columnType[indice] == (int)ColumnValueType.Numero)
            {
                if (numberColumns.TryGetValue(indice, out var list))
                {
                    return list;
                }
                return new List<double?>();
            }
            else if (columnType[indice] == (int)ColumnValueType.DateTime)
            {
                var list = dateColumns[indice];
                var totalValues = list.Count;
                listNumbers = new List<double?>(new double?[totalValues]);
                for (var i = 0; i < totalValues; i++)
                {
                    var valor = list[i];
                    if (valor != null)
                    {
                        listNumbers[i] = ((DateTime)valor).ToOADate();

                    }
                }
            }
            else
            {
                listNumbers = new List<double?>(new double?[totalRows]);

            }
            return listNumbers;
        }


        internal List<DateTime?> getDateColumn(int indice)
        {

            // The stored date list is returned by reference. Any other column gets totalRows
            // nulls.
            if (dateColumns.TryGetValue(indice, out var dates))
            {
                return dates;
            }
            return new List<DateTime?>(new DateTime?[totalRows]);
        }

        /// <summary>
        /// This function gets a column from any type (0,1,2,3) and parses it to  date column (as System.DateTime).
        /// In case of a string column tries to parse every string, if successful adds that date, if fails outputs null value in that place. 
        /// In case of a number column parses the number as an OADate
        /// In case of a DateTime column adds it's value.
        /// </summary>
        /// <param name="indice"></param>
        /// <returns></returns>
        internal List<DateTime?> getColumnAsDates(int indice)
        {
            // Each type has its own conversion, and a string or number column gets a new list as
            // long as its stored list.
            if (columnType[indice] == (int)ColumnValueType.String)
            {
                var list = stringColumns[indice];
                var totalValues = list.Count;
                var listDatas = new List<DateTime?>(new DateTime?[totalValues]);
                for (var i = 0; i < totalValues; i++)
                {
                    var s = list[i];
                    if (!string.IsNullOrEmpty(s))
                    {
                        var dateTemp = DateTime.MinValue;
                        // Current-culture parse; the result is only marked Local and is not
                        // shifted.
                        if (DateTime.TryParse(s, out dateTemp))
                        {
                            DateTime dateTempKind = DateTime.SpecifyKind(dateTemp, DateTimeKind.Local);
                            listDatas[i] = dateTempKind;
                        }
                    }
                }
                return listDatas;
            }
            else if (columnType[indice] == (int)ColumnValueType.Numero)
            {
                var list = numberColumns[indice];
                var totalValues = list.Count;
                var listDatas = new List<DateTime?>(new DateTime?[totalValues]);
                for (var i = 0; i < totalValues; i++)
                {
                    var numero = list[i];
                    if (numero != null)
                    {
                        listDatas[i] = DateTime.FromOADate((double)numero);
                    }
                }
                return listDatas;

            }
            else if (columnType[indice] == (int)ColumnValueType.DateTime)
            {
                if (dateColumns.TryGetValue(indice, out var list))
                {
                    // The stored list is returned by reference, so edits to the result change the
                    // frame. A date column with no list falls through to the nulls below.
                    return list;
                }

            }
            return new List<DateTime?>(new DateTime?[totalRows]);
        }

        internal List<DateTime?> getColumnAsDates(int indice, string dateFormat)
        {
            if (columnType[indice] == (int)ColumnValueType.String)
            {
                var list = stringColumns[indice];
                var totalValues = list.Count;
                var listDatas = new List<DateTime?>(new DateTime?[totalValues]);
                for (var i = 0; i < totalValues; i++)
                {
                    var isDate = false;
                    var valor = list[i];
                    var data = DateTime.Today;
                    if (valor != null)
                    {
                        // Exact parse under the invariant culture. The DateTime.Today placeholder
                        // is overwritten by TryParseExact and used only when isDate is true, so
                        // failures stay null. The Kind of parsed values stays Unspecified.
                        isDate = DateTime.TryParseExact(valor, dateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out data);
                    }

                    if (isDate)
                    {
                        listDatas[i] = data;
                    }
                }
                return listDatas;
            }
            else if (columnType[indice] == (int)ColumnValueType.Numero)
            {
                var list = numberColumns[indice];
                var totalValues = list.Count;
                var listDatas = new List<DateTime?>(new DateTime?[totalValues]);

                for (var i = 0; i < totalValues; i++)
                {
                    var numero = list[i];
                    if (numero != null)
                    {
                        // Numbers are read as OLE Automation dates here too, whatever dateFormat
                        // says.
                        listDatas[i] = DateTime.FromOADate((double)numero);
                    }
                }
                return listDatas;

            }
            else if (columnType[indice] == (int)ColumnValueType.DateTime)
            {
                if (dateColumns.TryGetValue(indice, out var list))
                {
                    return list;
                }
            }

            return new List<DateTime?>(new DateTime?[totalRows]);
        }

        internal DateTime?[] getColumnAsDates(int indice, List<int> columns)
        {
            // Only date lists are read, and row numbers at or above totalRows are skipped. Any
            // other column gives totalRows nulls whatever rows were asked for.
            if (dateColumns.TryGetValue(indice, out var list))
            {
                var listDates = new List<DateTime?>();
                foreach (var i in columns)
                {
                    if (i < totalRows)
                    {
                        listDates.Add(list[i]);
                    }
                }
                return listDates.ToArray();
            }
            return new DateTime?[totalRows];
        }

        internal List<DateTime?> getColumnAsDatesTryParse(int indice, string dateFormat)
        {
            var cultureInf = CultureInfo.CurrentCulture;
            if (columnType[indice] == (int)ColumnValueType.String)
            {
                var list = stringColumns[indice];
                var count = list.Count;
                var listDatas = new List<DateTime?>(new DateTime?[count]);
                for (int i = 0; i < count; i++)
                {
                    var valor = list[i];
                    if (valor != null)
                    {
                        try
                        {
                            // ParseExact uses the current culture here, unlike the
                            // invariant-culture overloads. A failure throws, and the empty catch
                            // leaves that row null.
                            DateTime data = DateTime.ParseExact(valor, dateFormat, cultureInf);

                            // ToLocalTime treats the parsed Unspecified value as UTC and shifts it
                            // by the local offset, so the stored time differs from the text by
                            // that offset.
                            listDatas[i] = data.ToLocalTime();
                        }
                        catch
                        {
                        }
                    }
                }
                return listDatas;
            }

            // Non-string columns are not converted and give totalRows nulls.
            return new List<DateTime?>(new DateTime?[totalRows]);
        }

        /// <summary>
        /// This function inserts a string column at the given index and moves the following columns one position up
        /// </summary>
        /// <param name="indexColumn"></param>
        /// <param name="values"></param>
        /// <param name="newColumnName"></param>
        internal void insertColumn(int indexColumn, List<string> values, string newColumnName)
        {
            // Walks from the last column down, so key i is free before Add moves column i-1 into
            // it; walking upward would hit an existing key and throw. With A at 0 and B at 1,
            // inserting at 1 moves B to 2 and then puts the new column at 1. totalRows is not
            // changed, so a longer list counts only after updateTotalRows.
            for (var i = columnLabels.Count; i > indexColumn; i--)
            {
                var type = columnType[i - 1];
                if (type == (int)ColumnValueType.String)
                {
                    stringColumns.Add(i, stringColumns[i - 1]);
                    stringColumns.Remove(i - 1);
                }
                else if (type == (int)ColumnValueType.Numero)
                {
                    numberColumns.Add(i, numberColumns[i - 1]);
                    numberColumns.Remove(i - 1);
                }
                else if (type == (int)ColumnValueType.DateTime)
                {
                    dateColumns.Add(i, dateColumns[i - 1]);
                    dateColumns.Remove(i - 1);
                }
                else
                {
                    // An untyped column has no list to move; only its label and its untyped code
                    // move up.
                    type = (int)ColumnValueType.Nulo;
                }
                columnLabels.Add(i, columnLabels[i - 1]);
                columnLabels.Remove(i - 1);
                columnType.Add(i, type);
                columnType.Remove(i - 1);
            }
            stringColumns.Add(indexColumn, values);
            columnLabels.Add(indexColumn, newColumnName);
            columnType.Add(indexColumn, (int)ColumnValueType.String);
        }

        /// <summary>
        /// This function appends the rows of the object to a copy of this instance.
        /// The first row holds the column names, columns with the same name are filled, others are added
        /// </summary>
        /// <param name="rows"></param>
        /// <returns></returns>
        public DataFrame loadDataObjectsRowsHC(object[,] rows)
        {
            // The result is a new frame. This instance is only read, and its lists are copied into
            // longer ones so that the appended block rows fit below the existing rows.
            var newCore = new DataFrame();
            var lowB = rows.GetLowerBound(0);
            var upB = rows.GetUpperBound(0);
            var lowC = rows.GetLowerBound(1);
            var upC = rows.GetUpperBound(1);
            // oldR is the number of data rows in the block, not counting the header row: with row
            // bounds 1..3 it is 2. A block with only a header returns this instance itself, not a
            // copy.
            var oldR = upB - lowB;
            if (oldR == 0)
            {
                return this;
            }
            // Every column of the result gets newR entries: the existing rows first, then empty
            // slots for the block.
            var newR = totalRows + oldR;
            var columns = columnLabels.Count;
            for (var i = 0; i < columns; i++)
            {
                if (columnType[i] == (int)ColumnValueType.String)
                {
                    var oldLista = stringColumns[i];
                    var newLista = new List<string>(new string[newR]);
                    // Each existing list must hold at least totalRows entries for this copy to
                    // work.
                    for (var j = 0; j < totalRows; j++)
                    {
                        newLista[j] = oldLista[j];
                    }
                    newCore.addColumn(newLista, columnLabels[i]);
                }
                else if (columnType[i] == (int)ColumnValueType.Numero)
                {
                    var oldLista = numberColumns[i];
                    var newLista = new List<double?>(new double?[newR]);
                    for (var j = 0; j < totalRows; j++)
                    {
                        newLista[j] = oldLista[j];
                    }
                    newCore.addColumn(newLista, columnLabels[i]);
                }
                else if (columnType[i] == (int)ColumnValueType.DateTime)
                {
                    var oldLista = dateColumns[i];
                    var newLista = new List<DateTime?>(new DateTime?[newR]);
                    for (var j = 0; j < totalRows; j++)
                    {
                        newLista[j] = oldLista[j];
                    }
                    newCore.addColumn(newLista, columnLabels[i]);
                }
                else
                {
                    newCore.addColumnWithoutValues(columnLabels[i]);
                }

            }
            // Makes newCore.totalRows equal newR whenever a column exists. The date and number
            // replaceColumnValues calls below compare list lengths against this value.
            newCore.updateTotalRows();
            // Data starts one row below the header row.
            var firstR = lowB + 1;
            for (var j = lowC; j <= upC; j++)
            {
                string header;
                var headerValue = rows[lowB, j];
                // An empty header cell gets a generated label made from aeCore.g[993] and the
                // column letters. A one-based array uses the index as it is, while any other base
                // goes through IndexToLetters, which adds one, so the first column gets letter "A"
                // either way.
                if (headerValue != null && !string.IsNullOrEmpty(headerValue.ToString()))
                {
                    header = headerValue.ToString();
                }
                else if (lowC == 1)
                {
                    header = aeCore.g[993] + ColumnNumberToExcelColumnName(j);
                }
                else
                {
                    header = aeCore.g[993] + IndexToLetters(j);
                }

                var type = (int)ColumnValueType.Nulo;
                // The scan stops at whichever is smaller, the block's last index or
                // MaxTypeScanRows.
                var lastScan = upB;
                if (lastScan > MaxTypeScanRows)
                {
                    lastScan = MaxTypeScanRows;
                }
                for (var ii = firstR; ii <= lastScan; ii++)
                {
                    var temp = rows[ii, j];
                    if (temp == null || string.IsNullOrEmpty(temp.ToString()))
                    {
                        continue;
                    }
                    var tt = (int)ColumnValueType.Numero;
                    // String and bool give string, DateTime gives date, and any other non-empty
                    // value counts as a number.
                    if (temp.GetType() == typeof(string) || temp.GetType() == typeof(bool))
                    {
                        tt = (int)ColumnValueType.String;
                    }
                    else if (temp.GetType() == typeof(DateTime))
                    {
                        tt = (int)ColumnValueType.DateTime;
                    }

                    // The first value sets the type. A number or date column that meets a
                    // different kind becomes string, so the values 1, 2, "x" end as string, and a
                    // date followed by 3.0 also ends as string.
                    switch (type)
                    {
                        case (int)ColumnValueType.Nulo:
                            type = tt;
                            break;
                        case (int)ColumnValueType.Numero:
                            if (tt != (int)ColumnValueType.Numero)
                            {
                                type = (int)ColumnValueType.String;
                            }
                            break;
                        case (int)ColumnValueType.DateTime:
                            if (tt != (int)ColumnValueType.DateTime)
                            {
                                type = (int)ColumnValueType.String;
                            }
                            break;
                    }
                    // Once a column is string, no later value can change it, so the scan stops
                    // early.
                    if (type == (int)ColumnValueType.String)
                    {
                        break;
                    }
                }

                // A header that matches an existing label reuses that column. When the types
                // differ, the block column has values and the existing column has a type, both
                // sides fall back to string and the old values are turned into text. When the
                // existing column has no type, it is given empty values of the new type and length
                // newR.
                var columnExiste = -1;
                // Only the columns that existed before this block are searched, because columns
                // holds the old count; columns added by this block are never matched.
                for (var i2 = 0; i2 < columns; i2++)
                {
                    if (header != columnLabels[i2])
                    {
                        continue;
                    }
                    if (type == columnType[i2])
                    {
                        columnExiste = i2;
                        break;
                    }
                    if (type == (int)ColumnValueType.Nulo)
                    {
                        columnExiste = i2;
                        break;
                    }
                    if (columnType[i2] > (int)ColumnValueType.Nulo)
                    {
                        type = (int)ColumnValueType.String;
                        newCore.replaceColumnValues(i2, newCore.getColumnAsString(i2), header);
                        columnExiste = i2;
                        break;
                    }
                    if (type == (int)ColumnValueType.String)
                    {
                        newCore.replaceColumnValues(i2, new List<string>(new string[newR]), header);
                        columnExiste = i2;
                        break;
                    }
                    if (type == (int)ColumnValueType.Numero)
                    {
                        newCore.replaceColumnValues(i2, new List<double?>(new double?[newR]), header);
                        columnExiste = i2;
                        break;
                    }
                    if (type == (int)ColumnValueType.DateTime)
                    {
                        newCore.replaceColumnValues(i2, new List<DateTime?>(new DateTime?[newR]), header);
                        columnExiste = i2;
                        break;
                    }
                }

                // A block column that stays untyped and matches no label takes none of these
                // branches, so it is not added at all.
                if (type == (int)ColumnValueType.String)
                {
                    var lista = columnExiste == -1 ? new List<string>(new string[newR]) : newCore.stringColumns[columnExiste];
                    for (var ii = firstR; ii <= upB; ii++)
                    {
                        // Block row ii goes after the existing rows. With 3 existing rows and
                        // firstR 2, block row 2 goes to index 3 and row 3 to index 4. Values go in
                        // as text through ToString, so a number becomes its text.
                        lista[ii - firstR + this.totalRows] = ToString(rows[ii, j]);
                    }
                    if (columnExiste == -1)
                    {
                        newCore.addColumn(lista, header);
                    }
                }
                else if (type == (int)ColumnValueType.Numero)
                {
                    var lista = columnExiste == -1 ? new List<double?>(new double?[newR]) : newCore.numberColumns[columnExiste];
                    for (var ii = firstR; ii <= upB; ii++)
                    {
                        // Block values are parsed with NumberStyles.Number, so text with an
                        // exponent becomes null here even though loadData would accept it.
                        lista[ii - firstR + this.totalRows] = toDoubleNumbers(rows[ii, j]);
                    }
                    if (columnExiste == -1)
                    {
                        newCore.addColumn(lista, header);
                    }
                }
                else if (type == (int)ColumnValueType.DateTime)
                {
                    var lista = columnExiste == -1 ? new List<DateTime?>(new DateTime?[newR]) : newCore.dateColumns[columnExiste];
                    for (var ii = firstR; ii <= upB; ii++)
                    {
                        // Dates go through toDateTime, so text in a date column is parsed with the
                        // current culture.
                        lista[ii - firstR + this.totalRows] = toDateTime(rows[ii, j]);
                    }
                    if (columnExiste == -1)
                    {
                        newCore.addColumn(lista, header);
                    }
                }
            }
            // Pads columns that did not appear in the block, so every list ends with newR entries.
            newCore.updateTotalRows();
            return newCore;
        }

        public void divideColumnNumbersByTen(int columnIndex)
        {
            // Columns that are not numbers, and indices at or past the number of types, are left
            // unchanged.
            if (columnIndex < columnType.Count && columnType[columnIndex] == (int)ColumnValueType.Numero)
            {
                var column = this.numberColumns[columnIndex];
                for (var i = 0; i < this.totalRows; i++)
                {
                    double? val = column[i];
                    // Zero becomes null and other values are divided by ten, so 25 becomes 2.5. A
                    // null stays null because null / 10 is null for a double?.
                    if (val.GetValueOrDefault() == 0 && val.HasValue)
                    {
                        column[i] = null;
                    }
                    else
                    {
                        column[i] = column[i] / 10;
                    }
                }
                this.numberColumns[columnIndex] = column;
            }
        }

        public DataFrame updateColumnTypes()
        {
            var stringCols = new List<int>();
            var numCols = new List<int>();
            var dateTimeCols = new List<int>();
            var noValuesCols = new List<int>();

            // Sorts the column positions into four groups in their original order. A typed column
            // whose list is missing joins the untyped group and loses its type in the result.
            for (var i = 0; i < this.columnType.Count; i++)
            {
                var type = this.columnType[i];
                if (type == (int)ColumnValueType.String)
                {
                    if (this.stringColumns.ContainsKey(i))
                    {
                        stringCols.Add(i);
                    }
                    else
                    {
                        noValuesCols.Add(i);
                    }
                }

                else if (type == (int)ColumnValueType.Numero)
                {
                    if (this.numberColumns.ContainsKey(i))
                    {
                        numCols.Add(i);
                    }
                    else
                    {
                        noValuesCols.Add(i);
                    }

                }

                else if (type == (int)ColumnValueType.DateTime)
                {
                    if (this.dateColumns.ContainsKey(i))
                    {
                        dateTimeCols.Add(i);
                    }
                    else
                    {
                        noValuesCols.Add(i);
                    }
                }
                else
                {
                    noValuesCols.Add(i);
                }
            }
            // The result is a new frame with date columns first, then strings, then numbers, then
            // columns without values: types [number, string, date, none] become [date, string,
            // number, none]. The value lists are shared by reference, not copied.
            var result = new DataFrame();
            foreach (var i in dateTimeCols)
            {
                result.addColumn(this.dateColumns[i], this.columnLabels[i]);
            }
            foreach (var i in stringCols)
            {
                result.addColumn(this.stringColumns[i], this.columnLabels[i]);
            }
            foreach (var i in numCols)
            {
                result.addColumn(this.numberColumns[i], this.columnLabels[i]);
            }
            foreach (var i in noValuesCols)
            {
                result.addColumnWithoutValues(this.columnLabels[i]);
            }
            result.updateTotalRows();
            return result;
        }

        /// <summary>
        /// This function converts a string column with JSON dates (/Date(ticks)/) to a date column,
        /// values that are not such dates are 'null'. Other column types return 'null' for all rows
        /// </summary>
        /// <param name="columnIndex"></param>
        /// <param name="excelDatesUS"></param>
        /// <returns></returns>
        public List<DateTime?> extractDateColumnAsDateTimeJavascript(int columnIndex, bool excelDatesUS)
        {
            List<DateTime?> res;
            // Only string columns are examined; each row starts as null and stays null unless it
            // has the expected form.
            if (this.columnType[columnIndex] == 1)
            {
                var listOfValues = this.stringColumns[columnIndex];
                var quantValues = listOfValues.Count;
                res = new List<DateTime?>(new DateTime?[quantValues]);
                for (var i = 0; i < quantValues; i++)
                {
                    var valorAtValue = listOfValues[i];
                    var dt = DateTime.Today;
                    // Only text shaped like /Date(…)/ is converted; other text and nulls stay
                    // null.
                    if (valorAtValue != null && !valorAtValue.StartsWith("DEVNE") && valorAtValue.StartsWith("/Date(") && valorAtValue.EndsWith(")/"))
                    {
                        bool isSubtract = true;
                        // The last '-' or '+' after "/Date(" is taken as the start of the offset.
                        // A sign right after "/Date(" belongs to the millisecond value.
                        var index = valorAtValue.LastIndexOf('-');
                        if (index <= 6)
                        {
                            isSubtract = false;
                            index = valorAtValue.LastIndexOf('+');
                        }
                        if (index > 6)
                        {
                            var ticksWithOffset = 0.0;
                            // The milliseconds lie between "/Date(" at position 6 and the sign,
                            // parsed with the current culture; a failed parse leaves 0. The two
                            // characters after the sign are hours and the next two are minutes.
                            double.TryParse(valorAtValue.AsSpan(6, index - 6), out ticksWithOffset);
                            var offsetH = 0.0;
                            double.TryParse(valorAtValue.AsSpan(index + 1, 2), out offsetH);
                            var offsetM = 0.0;
                            double.TryParse(valorAtValue.AsSpan(index + 3, 2), out offsetM);
                            // Worked example: "/Date(1000-0130)/" has '-' at index 10, which gives
                            // 1000 ms, 1 hour and 30 minutes, and 1000 - 3,600,000 - 1,800,000 =
                            // -5,399,000 ms. A '-' offset is subtracted and a '+' offset is added.
                            if (isSubtract)
                            {
                                ticksWithOffset = ticksWithOffset - (offsetH * 60 * 60 * 1000) - (offsetM * 60 * 1000);
                            }
                            else
                            {
                                ticksWithOffset = ticksWithOffset + (offsetH * 60 * 60 * 1000) + (offsetM * 60 * 1000);
                            }
                            // Counted from the Unix epoch. The branch with an offset keeps the
                            // time of day.
                            var date31dez1969 = new DateTime(1970, 1, 1);
                            dt = date31dez1969.AddMilliseconds(ticksWithOffset);
                            // excelDatesUS moves the result back one day.
                            if (excelDatesUS)
                            {
                                res[i] = dt.AddDays(-1);
                            }
                            else
                            {
                                res[i] = dt;
                            }
                        }
                        else /* without timezone offset*/
                        {
                            var ticks = 0.0;
                            // Without an offset, all text between "/Date(" and ")/" is
                            // milliseconds: "/Date(1000)/" has length 12, so 4 characters are
                            // read. Only the date part is kept.
                            double.TryParse(valorAtValue.AsSpan(6, valorAtValue.Length - 8), out ticks);
                            var date31dez1969 = new DateTime(1970, 1, 1);
                            date31dez1969 = date31dez1969.AddMilliseconds(ticks);
                            dt = date31dez1969.Date;
                            if (excelDatesUS)
                            {
                                res[i] = dt.AddDays(-1);
                            }
                            else
                            {
                                res[i] = dt;
                            }
                        }
                    }
                }

            }
            else
            {
                res = new List<DateTime?>();
                for (int i = 0; i < totalRows; i++)
                {
                    res.Add(null);
                }
            }
            return res;
        }


        internal List<DateTime?> getColumnAsDatesParseExact(int indice, string dateFormat)
        {
            var listDatas = new List<DateTime?>();
            // The result is built by Add, so it has one entry per stored value, or totalRows nulls
            // for an untyped column.
            if (columnType[indice] == (int)ColumnValueType.String)
            {
                var list = stringColumns[indice];
                var count = list.Count;
                for (int i = 0; i < count; i++)
                {
                    var date = DateTime.MinValue;
                    var isDate = false;
                    var valor = list[i];
                    if (!string.IsNullOrEmpty(valor))
                    {
                        isDate = DateTime.TryParseExact(valor, dateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out date);
                    }

                    if (isDate)
                    {
                        // The parsed value is declared UTC and then converted, so it shifts by the
                        // local offset, unlike getColumnAsDates, which only marks values as Local.
                        DateTime dateTempKind = DateTime.SpecifyKind(date, DateTimeKind.Utc);
                        listDatas.Add(dateTempKind.ToLocalTime());
                    }
                    else
                    {
                        listDatas.Add(null);
                    }
                }


            }
            else if (columnType[indice] == (int)ColumnValueType.Numero)
            {
                var list = numberColumns[indice];
                var count = list.Count;
                for (int i = 0; i < count; i++)
                {
                    var value = list[i];
                    if (value.HasValue)
                    {
                        // Numbers are read as OLE Automation dates.
                        listDatas.Add(DateTime.FromOADate((double)value));
                    }
                    else
                    {
                        listDatas.Add(null);
                    }
                }

            }
            else if (columnType[indice] == (int)ColumnValueType.DateTime)
            {
                var list = dateColumns[indice];
                var count = list.Count;
                for (int i = 0; i < count; i++)
                {
                    // Date values are copied into a new list rather than returned by reference.
                    listDatas.Add(list[i]);
                }
            }
            else
            {
                for (int i = 0; i < totalRows; i++)
                {
                    listDatas.Add(null);
                }
            }

            return listDatas;

        }



        /// <summary>
        /// This function ensures that all list columns have the same number of rows
        /// </summary>
        /// <returns></returns>
        internal int updateTotalRows()
        {
            // The first three passes find the longest list across all three dictionaries. With no
            // lists at all, totalRows becomes 0, even if untyped columns exist.
            totalRows = 0;
            foreach (var key in stringColumns.Keys)
            {
                if (stringColumns[key].Count > totalRows)
                {
                    totalRows = stringColumns[key].Count;
                }
            }

            foreach (var key in numberColumns.Keys)
            {
                if (numberColumns[key].Count > totalRows)
                {
                    totalRows = numberColumns[key].Count;
                }
            }

            foreach (var key in dateColumns.Keys)
            {
                if (dateColumns[key].Count > totalRows)
                {
                    totalRows = dateColumns[key].Count;
                }
            }

            // Pads every shorter list with nulls: lists of 3 and 5 entries both end with 5, and
            // totalRows is 5. Adding to a list while enumerating Keys is allowed because the
            // dictionary itself does not change.
            foreach (var key in stringColumns.Keys)
            {
                while (stringColumns[key].Count < totalRows)
                {
                    stringColumns[key].Add(null);
                }
            }

            foreach (var key in numberColumns.Keys)
            {
                while (numberColumns[key].Count < totalRows)
                {
                    numberColumns[key].Add(null);
                }
            }

            foreach (var key in dateColumns.Keys)
            {
                while (dateColumns[key].Count < totalRows)
                {
                    dateColumns[key].Add(null);
                }
            }

            return totalRows;
        }


        /// <summary>
        /// This function loads data from an object handling the datatypes.
        /// With stopAtEmptyRow the rows end at the first empty cell of the first column
        /// and the columns end at the first column without values
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="hasHeader"></param>
        /// <param name="stopAtEmptyRow"></param>
        internal void loadData(object[,] obj, bool hasHeader, bool stopAtEmptyRow)
        {
            // Only labels, types and totalRows are reset. The value dictionaries are added to, so
            // they must not already hold the keys 0.. that this load creates; Clear in the
            // constructor guarantees that.
            columnLabels = new SortedDictionary<int, string>();
            columnType = new SortedDictionary<int, int>();
            totalRows = 0;
            var newIndex = 0;
            var Rows = obj.GetLowerBound(0);
            var Rows2 = obj.GetUpperBound(0);
            var Columns = obj.GetLowerBound(1);
            var Columns2 = obj.GetUpperBound(1);
            // stopAtEmptyRow cuts the rows just before the first empty cell in the first array
            // column, header row included. If that very first cell is empty, Rows2 drops below
            // Rows and no data rows remain.
            if (stopAtEmptyRow)
            {
                for (var row = Rows; row <= Rows2; row++)
                {
                    var firstCell = obj[row, Columns];
                    if (firstCell == null || string.IsNullOrEmpty(firstCell.ToString()))
                    {
                        Rows2 = row - 1;
                        break;
                    }
                }
            }
            for (var col = Columns; col <= Columns2; col++)
            {
                var detectedType = (int)ColumnValueType.Nulo;
                var indexInicial = Rows;
                var indexFinal = Rows2;
                // The header row takes no part in type detection.
                if (hasHeader)
                {
                    indexInicial++;
                }
                // Caps the scan at MaxTypeScanRows as an array index; the values themselves are
                // still read down to Rows2 below.
                if (indexFinal > MaxTypeScanRows)
                {
                    indexFinal = MaxTypeScanRows;
                }

                for (var i = indexInicial; i <= indexFinal; i++)
                {
                    var rowValue = obj[i, col];
                    if (rowValue != null && !string.IsNullOrEmpty(rowValue.ToString()))
                    {
                        // Strings and bools count as string, DateTime as date, and any other
                        // non-empty value as a number.
                        var type = (int)ColumnValueType.Numero;
                        if (rowValue.GetType() == typeof(string))
                        {
                            type = (int)ColumnValueType.String;
                        }
                        else if (rowValue.GetType() == typeof(bool))
                        {
                            type = (int)ColumnValueType.String;
                        }
                        else if (rowValue.GetType() == typeof(DateTime))
                        {
                            type = (int)ColumnValueType.DateTime;
                        }
                        // Same combining rule as loadDataObjectsRowsHC: a first value sets the
                        // type, and a mix of numbers or dates with another kind becomes string.
                        switch (detectedType)
                        {
                            case (int)ColumnValueType.Nulo: //undefined type
                                detectedType = type;
                                break;
                            case (int)ColumnValueType.Numero:
                                if (type != (int)ColumnValueType.Numero)
                                {
                                    detectedType = (int)ColumnValueType.String;
                                }
                                break;
                            case (int)ColumnValueType.DateTime:
                                if (type != (int)ColumnValueType.DateTime)
                                {
                                    detectedType = (int)ColumnValueType.String;
                                }
                                break;
                        }

                        if (detectedType == (int)ColumnValueType.String)//found String type
                        {
                            break;
                        }
                        continue;
                    }

                    // With stopAtEmptyRow, an empty cell in the first data row ends the scan and
                    // leaves the column untyped; empty cells further down are skipped.
                    if (stopAtEmptyRow && i == indexInicial)
                    {
                        break;
                    }
                }

                // Under stopAtEmptyRow, an untyped column ends the loading of this and every later
                // column. Without it, the column is kept with its type code and a label but no
                // values.
                if (stopAtEmptyRow && detectedType == (int)ColumnValueType.Nulo)
                {
                    break;
                }

                this.columnType.Add(newIndex, detectedType);
                var first = Rows;
                if (hasHeader)
                {
                    first++;
                }
                // count covers every data row, including those past the scan cap: bounds 1..5 with
                // a header give first 2 and count 4.
                var count = 1 + Rows2 - first;
                if (detectedType == (int)ColumnValueType.String)
                {
                    var column = new List<string>(new string[count]);
                    for (var row = first; row <= Rows2; row++)
                    {
                        var obj_ = obj[row, col];
                        // Values are stored through ToString, so a bool true becomes "True" and a
                        // number its text.
                        column[row - first] = ToString(obj_);
                    }
                    this.stringColumns.Add(newIndex, column);
                    if (column.Count > totalRows)
                    {
                        totalRows = column.Count;
                    }
                }
                else if (detectedType == (int)ColumnValueType.Numero)
                {
                    var lista = new List<double?>(new double?[count]);
                    for (var row = first; row <= Rows2; row++)
                    {
                        var obj_ = obj[row, col];
                        lista[row - first] = toDouble(obj_);
                    }
                    this.numberColumns.Add(newIndex, lista);
                    if (lista.Count > totalRows)
                    {
                        totalRows = lista.Count;
                    }
                }
                else if (detectedType == (int)ColumnValueType.DateTime)
                {
                    var lista = new List<DateTime?>(new DateTime?[count]);
                    for (var row = first; row <= Rows2; row++)
                    {
                        var obj_ = obj[row, col];
                        lista[row - first] = toDateTime(obj_);
                    }
                    this.dateColumns.Add(newIndex, lista);
                    if (lista.Count > totalRows)
                    {
                        totalRows = lista.Count;
                    }
                }

                if (hasHeader)
                {
                    // The header row is read from the array's lower bound even when stopAtEmptyRow
                    // moved Rows2. The label is trimmed, and an empty header becomes string.Empty.
                    var th1 = obj[obj.GetLowerBound(0), col];
                    if (th1 != null && !string.IsNullOrEmpty(th1.ToString()))
                    {
                        this.columnLabels.Add(newIndex, th1.ToString().Trim());
                    }
                    else
                    {
                        this.columnLabels.Add(newIndex, string.Empty);
                    }
                }
                else
                {
                    // Generated labels follow the same base rule as in loadDataObjectsRowsHC, so
                    // the first column gets letter "A" in a one-based array or a zero-based one.
                    if (Columns == 1)
                    {
                        this.columnLabels.Add(newIndex, aeCore.g[993] + ColumnNumberToExcelColumnName(col));
                    }
                    else
                    {
                        this.columnLabels.Add(newIndex, aeCore.g[993] + IndexToLetters(col));
                    }
                }
                // newIndex counts only loaded columns, so keys stay contiguous even though col
                // follows the array's own bounds.
                newIndex++;
            }
        }



        /// <summary>
        /// This function merges another instance to this instance adding columns and rows
        /// </summary>
        /// <param name="other"></param>
        internal void mergeLaxed(DataFrame other)
        {
            var otherTotalRows = other.totalRows;
            // Returns without changes when other has no rows, so in that case none of other's
            // columns are added either.
            if (otherTotalRows == 0)
            {
                return;
            }
            var originalTotalRows = this.totalRows;
            // Only the columns that existed before the merge are searched for a label match.
            var columns = this.columnLabels.Count;

            for (int i = 0, columnCount = other.columnLabels.Count; i < columnCount; i++)
            {
                var mergeColumnName = other.columnLabels[i];
                var mergeColumnType = other.columnType[i];
                var columnIndex = -1;
                for (int j = 0; j < columns; j++)
                {
                    // Matching is by exact label, and the first column with that label decides.
                    if (mergeColumnName == columnLabels[j])
                    {
                        if (mergeColumnType == columnType[j])
                        {
                            columnIndex = j;
                            break;
                        }
                        else if (columnType[j] > (int)ColumnValueType.Nulo)
                        {
                            // When both sides are typed and the types differ, both columns become
                            // text: this column through getColumnAsString and other's column as
                            // well, so the merge also changes other.
                            mergeColumnType = (int)ColumnValueType.String;
                            var stringListDestiny = getColumnAsString(j);
                            replaceColumnValues(j, stringListDestiny, mergeColumnName);
                            var stringListMergeColumn = other.getColumnAsString(i);
                            other.replaceColumnValues(i, stringListMergeColumn, mergeColumnName);
                            columnIndex = j;
                            break;
                        }
                        else
                        {
                            // An untyped column here receives a list of originalTotalRows nulls in
                            // other's type, and the other's values are appended below.
                            if (mergeColumnType == (int)ColumnValueType.String)
                            {
                                var converted = new List<string>(new string[originalTotalRows]);
                                replaceColumnValues(j, converted, mergeColumnName);
                                columnIndex = j;
                                break;
                            }
                            else if (mergeColumnType == (int)ColumnValueType.Numero)
                            {
                                var converted = new List<double?>(new double?[originalTotalRows]);
                                replaceColumnValues(j, converted, mergeColumnName);
                                columnIndex = j;
                                break;
                            }
                            else if (mergeColumnType == (int)ColumnValueType.DateTime)
                            {
                                var converted = new List<DateTime?>(new DateTime?[originalTotalRows]);
                                replaceColumnValues(j, converted, mergeColumnName);
                                columnIndex = j;
                                break;
                            }
                        }

                    }
                }

                // With no match, a new column starts with originalTotalRows nulls and then takes
                // other's values: with 4 rows here and 2 in other, it has 6 entries, with values
                // at 4 and 5. If both sides are untyped, nothing is appended.
                if (columnIndex == -1)
                {
                    if (mergeColumnType == (int)ColumnValueType.String)
                    {
                        var lista = new List<string>(new string[originalTotalRows]);
                        for (var j = 0; j < otherTotalRows; j++)
                        {
                            // Other's lists must hold at least otherTotalRows entries.
                            lista.Add(other.stringColumns[i][j]);
                        }
                        addColumn(lista, mergeColumnName);
                    }
                    else if (mergeColumnType == (int)ColumnValueType.Numero)
                    {
                        var lista = new List<double?>(new double?[originalTotalRows]);
                        for (var j = 0; j < otherTotalRows; j++)
                        {
                            lista.Add(other.numberColumns[i][j]);
                        }
                        addColumn(lista, mergeColumnName);
                    }
                    else if (mergeColumnType == (int)ColumnValueType.DateTime)
                    {
                        var lista = new List<DateTime?>(new DateTime?[originalTotalRows]);
                        for (var j = 0; j < otherTotalRows; j++)
                        {
                            lista.Add(other.dateColumns[i][j]);
                        }
                        addColumn(lista, mergeColumnName);
                    }
                    else
                    {
                        addColumnWithoutValues(mergeColumnName);
                    }
                }
                else if (mergeColumnType == (int)ColumnValueType.String)
                {
                    var lista = stringColumns[columnIndex];
                    for (var j = 0; j < otherTotalRows; j++)
                    {
                        lista.Add(other.stringColumns[i][j]);
                    }
                }
                else if (mergeColumnType == (int)ColumnValueType.Numero)
                {
                    var lista = numberColumns[columnIndex];
                    for (var j = 0; j < otherTotalRows; j++)
                    {
                        lista.Add(other.numberColumns[i][j]);
                    }
                }
                else if (mergeColumnType == (int)ColumnValueType.DateTime)
                {
                    var lista = dateColumns[columnIndex];
                    for (var j = 0; j < otherTotalRows; j++)
                    {
                        lista.Add(other.dateColumns[i][j]);
                    }
                }
            }
            // Pads this frame's columns that got no rows from other, so every list ends with
            // originalTotalRows + otherTotalRows entries.
            updateTotalRows();

        }


        /// <summary>
        /// This function pivots the number column: one row for each distinct combination of the source columns
        /// and one column for each distinct value of the pattern column. Values of repeated rows are summed
        /// </summary>
        /// <param name="sourceColumns"></param>
        /// <param name="sourceIndex"></param>
        /// <param name="destinyColumnIndex"></param>
        internal void mergePattern(List<int> sourceColumns, int sourceIndex, int destinyColumnIndex)
        {
            // patternSuffix only names the helper columns added below. Those columns disappear
            // when this instance takes master's dictionaries at the end.
            var patternSuffix = aeCore.g[1232];
            var destinyIndex = sourceColumns.Count;
            var options = new List<int>();
            // Keys are compared as text, so each non-string key column gets a string copy
            // appended, and options holds the index to read for it.
            foreach (var s in sourceColumns)
            {
                if (columnType[s] == (int)ColumnValueType.String)
                {
                    options.Add(s);
                }
                else
                {
                    addColumn(getColumnAsString(s), "ᴁ" + patternSuffix);
                    options.Add(columnLabels.Count - 1);
                }
            }

            var patternColumn = sourceIndex;
            // The pattern column is likewise read as text; dates use yyyy-MM-dd.
            if (columnType[sourceIndex] == (int)ColumnValueType.Numero)
            {
                addColumn(getColumnAsString(sourceIndex), "ᴁ" + patternSuffix);
                patternColumn = columnLabels.Count - 1;
            }
            else if (columnType[sourceIndex] == (int)ColumnValueType.DateTime)
            {
                addColumn(getColumnAsString(sourceIndex, "yyyy-MM-dd"), "ᴁ" + patternSuffix);
                patternColumn = columnLabels.Count - 1;
            }

            // Pads the helper columns and sets totalRows, which sizes the per-row arrays below.
            updateTotalRows();
            // listOfValuesOther holds each source row's output row and listOfValuesDestiny its
            // output column. dic1 maps a key text to its first row, dull maps a pattern value to
            // its output column, dic2_index1 maps key plus pattern to its first row, diff lists
            // later rows of that pair, and addMe maps each output column to its pattern value.
            var listOfValuesOther = new int?[totalRows];
            var listOfValuesDestiny = new int?[totalRows];
            var dic1 = new Dictionary<string, int>();
            var dull = new Dictionary<string, int>();
            var dic2_index1 = new Dictionary<string, int>();
            var diff = new SortedList<int, List<int>>();
            var field2 = 0;
            var field1 = 0;
            var addMe = new SortedList<int, string>();
            var hasID = true;
            for (var c = 0; c < totalRows; c++)
            {
                var idLocalTemp1SB = new StringBuilder();
                // Each trimmed key value is written after a ᴁ marker, so the keys ("A", "") and
                // ("", "A") stay distinct as "ᴁAᴁ" and "ᴁᴁA".
                for (var i1 = 0; i1 < destinyIndex; i1++)
                {
                    var col1 = options[i1];
                    var value = (getColumnAsString(col1)[c] ?? string.Empty).Trim();
                    idLocalTemp1SB.Append("ᴁ");
                    idLocalTemp1SB.Append(value);
                }
                var idLocalTemp1 = idLocalTemp1SB.ToString();
                var value_ = (getColumnAsString(patternColumn)[c] ?? string.Empty).Trim();
                var nr = value_;
                var idLocalTemp2_ = idLocalTemp1 + "ᴁ" + nr;
                // A repeated key-and-pattern pair does not get its own cell; its row is listed in
                // diff under the pair's first row so that it can be summed later.
                if (dic2_index1.TryGetValue(idLocalTemp2_, out var value_x))
                {
                    diff.TryGetValue(value_x, out List<int> dd);
                    if (dd == null)
                    {
                        dd = new List<int>();
                    }
                    dd.Add(c);
                    diff[value_x] = dd;
                }
                else if (!string.IsNullOrEmpty(value_))
                {
                    // Rows whose pattern value is empty after trimming are skipped entirely and
                    // leave both indices null.
                    dic2_index1.Add(idLocalTemp2_, c);
                    // Rows that share a key text share one output row, and a new key takes the
                    // next number, field2.
                    if (dic1.TryGetValue(idLocalTemp1, out var rr1))
                    {
                        listOfValuesOther[c] = listOfValuesOther[rr1];
                    }
                    else
                    {
                        listOfValuesOther[c] = field2;
                        dic1.Add(idLocalTemp1, c);
                        field2++;
                    }
                    if (dull.TryGetValue(nr, out var rr2))
                    {
                        listOfValuesDestiny[c] = rr2;
                    }
                    else if (hasID || string.IsNullOrEmpty(value_))
                    {
                        // A new pattern value takes the next column after the key columns: with
                        // one key column, the first value goes to column 1 and the second to
                        // column 2.
                        var nextField = field1 + destinyIndex;
                        listOfValuesDestiny[c] = nextField;
                        dull.Add(nr, nextField);
                        addMe.Add(nextField, value_);
                        field1++;
                    }

                }
            }

            // Worked example with key Region, pattern Month and value V: the rows (A, Jan, 10),
            // (A, Jan, 5), (A, Feb, 3), (B, Jan, 7) give output rows A and B and columns Jan at 1
            // and Feb at 2. Row 1 repeats (A, Jan) and is listed in diff under row 0.
            var master = new DataFrame();

            // True when some source row was assigned this output row.
            bool hasGroup(int group)
            {
                foreach (var rowGroup in listOfValuesOther)
                {
                    if (rowGroup == group)
                    {
                        return true;
                    }
                }
                return false;
            }

            foreach (var s in sourceColumns)
            {
                var type = columnType[s];
                if (type == (int)ColumnValueType.String)
                {
                    var listTempSt = new List<string>(new string[field2]);
                    var i1 = 0;
                    // i1 counts the dic1 entries in enumeration order and is used as the output
                    // row. kvp.Value is the first source row of that key, and its key value is
                    // copied.
                    foreach (var kvp in dic1)
                    {
                        if (hasGroup(i1))
                        {
                            listTempSt[i1] = stringColumns[s][kvp.Value];
                        }
                        i1++;
                    }
                    // Key columns keep their original label and type in the result.
                    master.addColumn(listTempSt, columnLabels[s]);
                }
                else if (type == (int)ColumnValueType.Numero)
                {
                    var list = new List<double?>(new double?[field2]);
                    var i1 = 0;
                    foreach (var kvp in dic1)
                    {
                        if (hasGroup(i1))
                        {
                            list[i1] = numberColumns[s][kvp.Value];
                        }
                        i1++;
                    }
                    master.addColumn(list, columnLabels[s]);
                }
                else if (type == (int)ColumnValueType.DateTime)
                {
                    var list = new List<DateTime?>(new DateTime?[field2]);
                    var i1 = 0;
                    foreach (var kvp in dic1)
                    {
                        if (hasGroup(i1))
                        {
                            list[i1] = dateColumns[s][kvp.Value];
                        }
                        i1++;
                    }
                    master.addColumn(list, columnLabels[s]);
                }
                else
                {
                    master.addColumnWithoutValues(columnLabels[s]);
                }
            }
            master.updateTotalRows();

            // addMe is sorted by column index, so the value columns are added in order of first
            // appearance from index destinyIndex onward, which matches the indices stored in
            // listOfValuesDestiny.
            foreach (var kvp in addMe)
            {
                master.addColumn(new List<double?>(new double?[field2]), kvp.Value);
            }

            // The first row of each pair writes its value into its cell; destinyColumnIndex must
            // be a number column.
            for (var i1 = 0; i1 < totalRows; i1++)
            {
                if (listOfValuesOther[i1] != null && listOfValuesDestiny[i1] != null)
                {
                    master.numberColumns[listOfValuesDestiny[i1].Value][listOfValuesOther[i1].Value] = numberColumns[destinyColumnIndex][i1];
                }
            }
            //sum where ambigous   
            foreach (var kvp in diff)
            {
                // Adds the repeated rows to the first row's value and skips nulls; if every value
                // is null, the cell stays null. In the example, 10 + 5 puts 15 under (A, Jan).
                var totr = kvp.Key;
                var lor = kvp.Value;
                var limar = numberColumns[destinyColumnIndex][totr];

                foreach (var ii in lor)
                {
                    var rigor = numberColumns[destinyColumnIndex][ii];
                    if (rigor == null)
                        continue;
                    if (limar == null)
                    {
                        limar = rigor;
                        continue;
                    }
                    limar = limar + rigor;
                }

                if (listOfValuesDestiny[totr] != null && listOfValuesOther[totr] != null)
                {
                    master.numberColumns[listOfValuesDestiny[totr].Value][listOfValuesOther[totr].Value] = limar;
                }
            }

            // Value cells that are still empty become 0, so in the example B gets 0 under Feb. The
            // key columns keep their nulls.
            for (var p = destinyIndex; p < master.columnLabels.Count; p++)
            {
                if (master.columnType[p] == (int)ColumnValueType.Numero)
                {
                    var x = master.numberColumns[p];
                    for (var z = 0; z < master.totalRows; z++)
                    {
                        var xx = x[z];
                        if (xx == null)
                        {
                            x[z] = 0f;
                        }
                    }
                }
            }

            // This instance now takes master's dictionaries, so references to its old lists no
            // longer reflect it. labelLookUp and name are kept.
            stringColumns = master.stringColumns;
            numberColumns = master.numberColumns;
            dateColumns = master.dateColumns;
            columnLabels = master.columnLabels;
            columnType = master.columnType;
            totalRows = master.totalRows;
        }


        /// <summary>
        /// This function merges another instance to this instance on the key columns (SmarterMerge type).
        /// Rows with a matching key get the other's values, other rows are appended.
        /// Columns of the other instance that are not keys are prefixed with sourceSufix
        /// </summary> 
        /// <param name="other"></param>
        /// <param name="columnsMergeKeep"></param>
        /// <param name="sourceSufix"></param>
        internal string mergeSmarterMerge(DataFrame other, List<string> columnsMergeKeep, string sourceSufix)
        {
            // Joins the key values of one row, each after a ᴁ marker. Numbers and dates use
            // ToString with the current culture, and a null value adds only its marker. A key
            // column without a list adds nothing, not even the marker.
            static string rowKey(DataFrame frame, List<int> keyColumns, int row)
            {
                var key = new StringBuilder();
                foreach (var chave in keyColumns)
                {
                    var tipoa = frame.columnType[chave];
                    if (tipoa == (int)ColumnValueType.String && frame.stringColumns.ContainsKey(chave))
                    {
                        key.Append("ᴁ");
                        key.Append(frame.stringColumns[chave][row]);
                    }
                    else if (tipoa == (int)ColumnValueType.Numero && frame.numberColumns.ContainsKey(chave))
                    {
                        key.Append("ᴁ");
                        key.Append(frame.numberColumns[chave][row].ToString());
                    }
                    else if (tipoa == (int)ColumnValueType.DateTime && frame.dateColumns.ContainsKey(chave))
                    {
                        key.Append("ᴁ");
                        key.Append(frame.dateColumns[chave][row].ToString());
                    }
                }
                return key.ToString();
            }

            // A frame with no rows whose only column has an empty label is emptied first, so keys
            // and new columns start at index 0.
            if (totalRows == 0 && columnLabels.Count == 1 && columnLabels[0] == string.Empty)
            {
                drop(0);
            }

            // Every key label is made to exist in both frames, as an untyped column where it is
            // missing, so the key index lookups below find a match on each side.
            for (var i = 0; i < columnsMergeKeep.Count; i++)
            {
                var ok1 = false;
                for (var j = 0; j < columnLabels.Count; j++)
                {
                    if (columnsMergeKeep[i].Equals(columnLabels[j]))
                    {
                        ok1 = true;
                        break;
                    }
                }
                if (!ok1)
                {
                    addColumnWithoutValues(columnsMergeKeep[i]);
                }

                var ok2 = false;
                for (var j = 0; j < other.columnLabels.Count; j++)
                {
                    if (columnsMergeKeep[i].Equals(other.columnLabels[j]))
                    {
                        ok2 = true;
                        break;
                    }
                }
                if (!ok2)
                {
                    other.addColumnWithoutValues(columnsMergeKeep[i]);
                }
            }
            // Each non-key label of other gets sourceSufix in front, so "Price" with "src_"
            // becomes "src_Price" and does not clash with this frame's labels. other is changed in
            // place.
            for (var colum = 0; colum < other.columnLabels.Count; colum++)
            {
                var colNome = other.columnLabels[colum];
                if (!columnsMergeKeep.Contains(colNome))
                {
                    other.columnLabels[colum] = sourceSufix + colNome;
                }
            }

            //default, all columns in common
            if (columnsMergeKeep.Count == 0)
            {
                // With no keys, other's columns are placed next to this frame's columns row by
                // row. Their lists are added by reference, so later edits through either frame
                // reach both, and updateTotalRows then pads the shorter side.
                foreach (var chave in other.columnLabels.Keys)
                {
                    var colNome = other.columnLabels[chave];
                    if (!columnsMergeKeep.Contains(colNome))
                    {
                        if (other.columnType[chave] == (int)ColumnValueType.String && other.stringColumns.ContainsKey(chave))
                        {
                            addColumn(other.stringColumns[chave], colNome);
                        }
                        else if (other.columnType[chave] == (int)ColumnValueType.Numero && other.numberColumns.ContainsKey(chave))
                        {
                            addColumn(other.numberColumns[chave], colNome);
                        }
                        else if (other.columnType[chave] == (int)ColumnValueType.DateTime && other.dateColumns.ContainsKey(chave))
                        {
                            addColumn(other.dateColumns[chave], colNome);
                        }
                        else
                        {
                            addColumnWithoutValues(colNome);
                        }
                    }
                }
                updateTotalRows();
            }
            else
            {
                var columnMergeCount = columnsMergeKeep.Count;
                var columnsDestinyInt = new List<int>();
                var columnsSourceInt = new List<int>();
                // Key positions are looked up by label in both frames, so entry k of
                // columnsDestinyInt and entry k of columnsSourceInt describe the same key.
                for (var i = 0; i < columnMergeCount; i++)
                {
                    foreach (var chave in columnLabels.Keys)
                    {
                        if (columnsMergeKeep[i].Equals(columnLabels[chave]))
                        {
                            columnsDestinyInt.Add(chave);
                            break;
                        }
                    }

                    foreach (var chave in other.columnLabels.Keys)
                    {
                        if (columnsMergeKeep[i].Equals(other.columnLabels[chave]))
                        {
                            columnsSourceInt.Add(chave);
                            break;
                        }
                    }
                }

                // Every row here with the same key values is listed under that key, so a
                // matching row of the other instance fills each of them.
                var dic1 = new Dictionary<string, List<int>>();
                for (var k = 0; k < totalRows; k++)
                {
                    var rowKeyText = rowKey(this, columnsDestinyInt, k);
                    if (!dic1.TryGetValue(rowKeyText, out var keyRows)) dic1.Add(rowKeyText, keyRows = new List<int>());
                    keyRows.Add(k);
                }

                var addedColumns = new Dictionary<string, int>();
                var sourceColumnsByName = new Dictionary<string, int>();
                var otherColumns = other.columnLabels.Count;
                // Each non-key column of other gets an empty column of the same type here, sized
                // to the current rows. addedColumns maps its label to the new index and
                // sourceColumnsByName to the source index; a label repeated in other makes
                // Dictionary.Add throw.
                for (var c = 0; c < otherColumns; c++)
                {
                    var columnName = other.columnLabels[c];
                    if (!columnsMergeKeep.Contains(columnName))
                    {
                        var columnType_ = other.columnType[c];
                        if (columnType_ == (int)ColumnValueType.String && other.stringColumns.ContainsKey(c))
                        {
                            addColumn(new List<string>(new string[totalRows]), columnName);
                        }
                        else if (columnType_ == (int)ColumnValueType.Numero && other.numberColumns.ContainsKey(c))
                        {
                            addColumn(new List<double?>(new double?[totalRows]), columnName);
                        }
                        else if (columnType_ == (int)ColumnValueType.DateTime && other.dateColumns.ContainsKey(c))
                        {
                            addColumn(new List<DateTime?>(new DateTime?[totalRows]), columnName);
                        }
                        else
                        {
                            addColumnWithoutValues(columnName);
                        }
                        addedColumns.Add(columnName, columnLabels.Count - 1);
                        sourceColumnsByName.Add(columnName, c);
                    }
                }
                updateTotalRows();

                for (var i = 0; i < other.totalRows; i++)
                {
                    var localKeyOrigin = rowKey(other, columnsSourceInt, i);
                    // A key found here copies other's row into every row of this frame that has
                    // that key; the key columns themselves are not written.
                    if (dic1.ContainsKey(localKeyOrigin))
                    {
                        foreach (var destinyRow in dic1[localKeyOrigin])
                        {
                            for (int c = 0, sourceCount = other.columnLabels.Count; c < sourceCount; c++)
                            {
                                var columnName = other.columnLabels[c];
                                if (addedColumns.ContainsKey(columnName))
                                {
                                    var target = addedColumns[columnName];
                                    if (other.columnType[c] == (int)ColumnValueType.String)
                                    {
                                        stringColumns[target][destinyRow] = other.stringColumns[c][i];
                                    }
                                    else if (other.columnType[c] == (int)ColumnValueType.Numero)
                                    {
                                        numberColumns[target][destinyRow] = other.numberColumns[c][i];
                                    }
                                    else if (other.columnType[c] == (int)ColumnValueType.DateTime)
                                    {
                                        dateColumns[target][destinyRow] = other.dateColumns[c][i];
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // An unknown key appends a new row. Each key column takes other's value
                        // when the types match and null otherwise; an untyped key column is first
                        // filled with totalRows nulls of the source's type and then gets the
                        // value.
                        for (var k = 0; k < columnsDestinyInt.Count; k++)
                        {
                            var destinyColumn = columnsDestinyInt[k];
                            var sourceColumn = columnsSourceInt[k];
                            var destinyType = columnType[destinyColumn];
                            var sourceType = other.columnType[sourceColumn];
                            if (destinyType == (int)ColumnValueType.String)
                            {
                                if (sourceType == (int)ColumnValueType.String)
                                {
                                    stringColumns[destinyColumn].Add(other.stringColumns[sourceColumn][i]);
                                }
                                else
                                {
                                    stringColumns[destinyColumn].Add(null);
                                }
                            }
                            else if (destinyType == (int)ColumnValueType.Numero)
                            {
                                if (sourceType == (int)ColumnValueType.Numero)
                                {
                                    numberColumns[destinyColumn].Add(other.numberColumns[sourceColumn][i]);
                                }
                                else
                                {
                                    numberColumns[destinyColumn].Add(null);
                                }
                            }
                            else if (destinyType == (int)ColumnValueType.DateTime)
                            {
                                if (sourceType == (int)ColumnValueType.DateTime)
                                {
                                    dateColumns[destinyColumn].Add(other.dateColumns[sourceColumn][i]);
                                }
                                else
                                {
                                    dateColumns[destinyColumn].Add(null);
                                }
                            }
                            else if (destinyType == (int)ColumnValueType.Nulo)
                            {
                                if (sourceType == (int)ColumnValueType.String)
                                {
                                    setColumn(destinyColumn, new List<string>(new string[totalRows]));
                                    stringColumns[destinyColumn].Add(other.stringColumns[sourceColumn][i]);
                                }
                                else if (sourceType == (int)ColumnValueType.Numero)
                                {
                                    setColumn(destinyColumn, new List<double?>(new double?[totalRows]));
                                    numberColumns[destinyColumn].Add(other.numberColumns[sourceColumn][i]);
                                }
                                else if (sourceType == (int)ColumnValueType.DateTime)
                                {
                                    setColumn(destinyColumn, new List<DateTime?>(new DateTime?[totalRows]));
                                    dateColumns[destinyColumn].Add(other.dateColumns[sourceColumn][i]);
                                }
                            }
                        }

                        var columnCount = columnLabels.Count;
                        // The other columns receive other's value for columns that were added from
                        // it, and null for this frame's own columns; untyped columns receive
                        // nothing.
                        for (var c = 0; c < columnCount; c++)
                        {
                            var columnName = columnLabels[c];
                            if (sourceColumnsByName.ContainsKey(columnName))
                            {
                                var sourceColumn = sourceColumnsByName[columnName];
                                if (columnType[c] == (int)ColumnValueType.String)
                                {
                                    stringColumns[c].Add(other.stringColumns[sourceColumn][i]);
                                }
                                else if (columnType[c] == (int)ColumnValueType.Numero)
                                {
                                    numberColumns[c].Add(other.numberColumns[sourceColumn][i]);
                                }
                                else if (columnType[c] == (int)ColumnValueType.DateTime)
                                {
                                    dateColumns[c].Add(other.dateColumns[sourceColumn][i]);
                                }
                            }
                            else if (!columnsDestinyInt.Contains(c))
                            {
                                if (columnType[c] == (int)ColumnValueType.String)
                                {
                                    stringColumns[c].Add(null);
                                }
                                else if (columnType[c] == (int)ColumnValueType.Numero)
                                {
                                    numberColumns[c].Add(null);
                                }
                                else if (columnType[c] == (int)ColumnValueType.DateTime)
                                {
                                    dateColumns[c].Add(null);
                                }
                            }
                        }
                        // The new row is registered under its key, so a later row of other with
                        // the same key fills it instead of appending again. totalRows grows by one
                        // for each appended row.
                        dic1.Add(localKeyOrigin, new List<int> { totalRows });
                        totalRows++;
                    }
                }
            }

            // The only return value is null.
            return null;
        }

        /// <summary>
        /// This function drops a columnIndex and rebuilds all the indexes for the remaining columns
        /// </summary>
        /// <param name="columnIndex"></param>
        internal void drop(int columnIndex)
        {
            int originalTotal = this.columnLabels.Count;
            // An index outside 0..Count-1 leaves the frame unchanged.
            if (columnIndex >= 0 && columnIndex < originalTotal)
            {
                for (var i = 0; i < originalTotal; i++)
                {
                    if (i == columnIndex)
                    {
                        // The dropped column's list is removed according to its type; an untyped
                        // column has none.
                        if (this.columnType[i] == (int)ColumnValueType.String)
                        {
                            this.stringColumns.Remove(i);
                        }
                        else if (this.columnType[i] == (int)ColumnValueType.Numero)
                        {
                            this.numberColumns.Remove(i);
                        }
                        else if (this.columnType[i] == (int)ColumnValueType.DateTime)
                        {
                            this.dateColumns.Remove(i);
                        }
                    }
                    else if (i > columnIndex)
                    {
                        // Each later column that has a value list moves down one key together with
                        // its label and type. Dropping 1 of A, B, C leaves A at 0 and C at 1.
                        if (this.columnType[i] == (int)ColumnValueType.String)
                        {
                            this.stringColumns.Add(i - 1, this.stringColumns[i]);
                            this.stringColumns.Remove(i);
                            this.columnType[i - 1] = this.columnType[i];
                            this.columnLabels[i - 1] = this.columnLabels[i];
                        }
                        else if (this.columnType[i] == (int)ColumnValueType.Numero)
                        {
                            this.numberColumns.Add(i - 1, this.numberColumns[i]);
                            this.numberColumns.Remove(i);
                            this.columnType[i - 1] = this.columnType[i];
                            this.columnLabels[i - 1] = this.columnLabels[i];
                        }
                        else if (this.columnType[i] == (int)ColumnValueType.DateTime)
                        {
                            this.dateColumns.Add(i - 1, this.dateColumns[i]);
                            this.dateColumns.Remove(i);
                            this.columnType[i - 1] = this.columnType[i];
                            this.columnLabels[i - 1] = this.columnLabels[i];
                        }

                    }
                }
                // The last label and type keys are now duplicates of the shifted ones and are
                // removed.
                this.columnLabels.Remove(originalTotal - 1);
                this.columnType.Remove(originalTotal - 1);
            }
        }

        internal bool replaceColumnValues(int key, List<string> values, string newColumnName)
        {
            var lenAff = this.columnLabels.Count;
            // A key outside the label range returns false and changes nothing.
            if (key < 0 || key >= lenAff)
            {
                return false;
            }
            // On a frame with no rows, the new list's length becomes totalRows.
            if (totalRows == 0)
            {
                totalRows = values.Count;
            }
            // A string column only swaps its list and keeps its label, even when newColumnName is
            // given. A number or date column needs a list of the same length and is retyped as
            // string, taking the new label when one is given.
            if (this.columnType[key] == (int)ColumnValueType.String)
            {
                if (stringColumns[key].Count != values.Count)
                {
                    return false;
                }
                stringColumns[key] = values;
            }
            else if (this.columnType[key] == (int)ColumnValueType.Numero)
            {
                if (numberColumns[key].Count != values.Count)
                {
                    return false;
                }
                stringColumns.Add(key, values);
                numberColumns.Remove(key);
                columnType[key] = (int)ColumnValueType.String;
                if (newColumnName != null)
                {
                    columnLabels[key] = newColumnName;
                }
            }
            else if (this.columnType[key] == (int)ColumnValueType.DateTime)
            {
                if (dateColumns[key].Count != values.Count)
                {
                    return false;
                }
                stringColumns.Add(key, values);
                dateColumns.Remove(key);
                columnType[key] = (int)ColumnValueType.String;
                if (newColumnName != null)
                {
                    columnLabels[key] = newColumnName;
                }
            }
            else
            {
                // An untyped column takes the list without any length check.
                stringColumns.Add(key, values);
                this.columnType[key] = (int)ColumnValueType.String;
                if (newColumnName != null)
                {
                    columnLabels[key] = newColumnName;
                }
            }
            return true;

        }


        internal bool replaceColumnValues(int key, List<DateTime?> values, string newColumnName)
        {
            var lenAff = this.columnLabels.Count;
            if (key < 0 || key >= lenAff)
            {
                return false;
            }
            if (totalRows == 0)
            {
                totalRows = values.Count;
            }
            // Unlike the string overload, this one also requires the list to have exactly
            // totalRows entries, and returns false otherwise.
            if (values.Count != totalRows)
            {
                return false;
            }
            if (this.columnType[key] == (int)ColumnValueType.DateTime)
            {
                if (dateColumns[key].Count != values.Count)
                {
                    return false;
                }
                dateColumns[key] = values;
            }
            else if (this.columnType[key] == (int)ColumnValueType.Numero)
            {
                if (numberColumns[key].Count != values.Count)
                {
                    return false;
                }
                dateColumns.Add(key, values);
                numberColumns.Remove(key);
                columnType[key] = (int)ColumnValueType.DateTime;
                if (newColumnName != null)
                {
                    columnLabels[key] = newColumnName;
                }
            }
            else if (this.columnType[key] == (int)ColumnValueType.String)
            {
                if (stringColumns[key].Count != values.Count)
                {
                    return false;
                }
                dateColumns.Add(key, values);
                stringColumns.Remove(key);
                columnType[key] = (int)ColumnValueType.DateTime;
                if (newColumnName != null)
                {
                    columnLabels[key] = newColumnName;
                }
            }
            else
            {
                dateColumns.Add(key, values);
                columnType[key] = (int)ColumnValueType.DateTime;
                if (newColumnName != null)
                {
                    columnLabels[key] = newColumnName;
                }
            }
            return true;

        }

        internal bool replaceColumnValues(int key, List<double?> values, string newColumnName)
        {
            var lenAff = this.columnLabels.Count;
            if (key < 0 || key >= lenAff)
            {
                return false;
            }
            if (totalRows == 0)
            {
                totalRows = values.Count;
            }
            // As in the date overload, the list must have exactly totalRows entries or the call
            // returns false.
            if (values.Count != totalRows)
            {
                return false;
            }
            if (this.columnType[key] == (int)ColumnValueType.Numero)
            {
                if (numberColumns[key].Count != values.Count)
                {
                    return false;
                }
                numberColumns[key] = values;
            }
            else if (this.columnType[key] == (int)ColumnValueType.String)
            {
                if (stringColumns[key].Count != values.Count)
                {
                    return false;
                }
                numberColumns.Add(key, values);
                stringColumns.Remove(key);
                columnType[key] = (int)ColumnValueType.Numero;
                if (newColumnName != null)
                {
                    columnLabels[key] = newColumnName;
                }
            }
            else if (this.columnType[key] == (int)ColumnValueType.DateTime)
            {
                if (dateColumns[key].Count != values.Count)
                {
                    return false;
                }
                numberColumns.Add(key, values);
                dateColumns.Remove(key);
                columnType[key] = (int)ColumnValueType.Numero;
                if (newColumnName != null)
                {
                    columnLabels[key] = newColumnName;
                }
            }
            else
            {
                numberColumns.Add(key, values);
                columnType[key] = (int)ColumnValueType.Numero;
                if (newColumnName != null)
                {
                    columnLabels[key] = newColumnName;
                }
            }
            return true;

        }

        internal void removeRow(int r)
        {
            // The row is removed from every value list, and totalRows is recomputed.
            foreach (var key in stringColumns.Keys)
            {
                // Every list must hold more than r entries, or RemoveAt throws
                // ArgumentOutOfRangeException. Changing the lists while enumerating Keys is
                // allowed because the dictionaries themselves do not change.
                stringColumns[key].RemoveAt(r);
            }
            foreach (var key in numberColumns.Keys)
            {
                numberColumns[key].RemoveAt(r);
            }
            foreach (var key in dateColumns.Keys)
            {
                dateColumns[key].RemoveAt(r);
            }
            updateTotalRows();
        }


    }
}
