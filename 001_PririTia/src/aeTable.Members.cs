using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using static PririTia.WorkbookPane;

namespace PririTia
{
    /// <summary>
    /// Members of aeTable that the pane and the table's own pieces call and that nothing declares.
    /// Where the job is declared under another name (the readable pieces aeTable.Casts.cs and
    /// aeTable.Readers.cs, or an obfuscated one), the missing name forwards to it.
    /// </summary>
    public partial class aeTable
    {
        #region other names of declared members

        /// <summary>Reads a delimited text file into this table (the pane's g[826] file kind).</summary>
        public Task<string> Aej8j2jw(string FilePath, List<int> Columns, string DateFormat, bool firstRowHasHeader, bool useTextFields, bool ReadWholeSheet, Dictionary<int, string> Formats, string DecimalSeparator, string ThousandsSeparator, CancellationTokenSource cts)
            => ReadCSV(FilePath, Columns, DateFormat, firstRowHasHeader, useTextFields, ReadWholeSheet, Formats, DecimalSeparator, ThousandsSeparator, cts);

        /// <summary>Reads a JSON file or web address into this table.</summary>
        public Task<string> Ae6jK2xG(string dataSetStr, string arrayIdentifier, CancellationTokenSource cts) => ReadJSON(dataSetStr, arrayIdentifier, cts);

        internal void readTable(object[,] data, bool hasHeaders) => AeqQwB(data, hasHeaders);

        internal void InterpertColumnsByValues(List<List<string>> lines, bool hasHeaders, string dateFormat, Dictionary<int, string> formats, string decimalSeparator, string thousandsSeparator)
            => Ae3q9xJW(lines, hasHeaders, dateFormat, formats ?? new Dictionary<int, string>(), decimalSeparator, thousandsSeparator);

        internal void InterpertTextColumns(List<List<string>> lines, bool hasHeaders, string dateFormat, Dictionary<int, string> formats, string decimalSeparator, string thousandsSeparator)
            => Ae9jgk(lines, hasHeaders, dateFormat, formats ?? new Dictionary<int, string>(), decimalSeparator, thousandsSeparator);

        public void addOtherColumn(string name) => AddEmptyColumn(name);

        /// <summary>Keeps the rows that are not blank (see aeCompareColumnsNeither).</summary>
        public aeTable AeQ1z0xK(bool onlyBlank, bool checkAllColumnsForBlank) => aeCompareColumnsNeither(onlyBlank, checkAllColumnsForBlank);

        public void aeCastStrToDt(int column, DateTime?[] values) => SetColumn(column, values);

        public void aeCastDtToStr(int column, string[] values) => SetColumn(column, values);

        public void aeCastDtToDbl(int column, double?[] values) => SetColumn(column, values);

        /// <summary>Number column to dates (spreadsheet serials, or periods by the format key).</summary>
        public void Aej7qbB(int column, string format) => aeCastStrToDbl(column, format);

        /// <summary>Date column to text.</summary>
        public void Ae4jv3kJ(int column, string format) => aeCastDtToStr(column, format);

        /// <summary>Date column to numbers.</summary>
        public void AeJqBV(int column, string format) => aeCastDtToDbl(column, format);

        /// <summary>Date column adjusted in place.</summary>
        public void AeJvKq(int column, string format) => aeAdjustDt(column, format);

        #endregion

        #region column conversions the pane's convert step calls (WorkbookPane.TableSteps.cs)

        // The format each of these gets is what the convert step's editor writes for a column
        // (Function/FunctionConvert.razor.cs, SetOptionsAsync) after its type word: keyed tokens,
        // read here with the keys its LoadSelectedOptions reads them back with, the value of a key
        // after the first ':' as the first-commit conversions (aeTable.Casts.cs) take it. An empty
        // format gives the plain conversion.

        /// <summary>
        /// Text column kept as text, each value trimmed (g[1069]), without new lines (g[1070]) or
        /// non-printable characters (g[1071]), in upper (g[1072]) or lower case (g[1073]), URL
        /// encoded (g[1074]) or decoded (g[1075]), in that order, then cut to the length after the
        /// first ':' (g[1076]).
        /// </summary>
        public void Ae5jvk7k(int column, string format)
        {
            if (string.IsNullOrEmpty(format))
            {
                return;
            }
            int length = -1;
            if (format.Contains(aeCore.g[1076]) && !int.TryParse(format.Substring(format.IndexOf(':') + 1).Trim(), out length))
            {
                length = -1;
            }
            string[] values = TextData[column];
            string[] result = new string[RowCount];
            for (int row = 0; row < RowCount && row < values.Length; row++)
            {
                string value = values[row];
                if (value != null)
                {
                    if (format.Contains(aeCore.g[1069])) value = value.Trim();
                    if (format.Contains(aeCore.g[1070])) value = value.Replace("\r", string.Empty).Replace("\n", string.Empty);
                    if (format.Contains(aeCore.g[1071])) value = new string(value.Where(ch => !char.IsControl(ch)).ToArray());
                    if (format.Contains(aeCore.g[1072])) value = value.ToUpper(CultureInfo.CurrentCulture);
                    if (format.Contains(aeCore.g[1073])) value = value.ToLower(CultureInfo.CurrentCulture);
                    if (format.Contains(aeCore.g[1074])) value = aeCore.UrlEncode(value);
                    if (format.Contains(aeCore.g[1075])) value = aeCore.UrlDecode(value);
                    if (length >= 0 && value.Length > length) value = value.Substring(0, length);
                }
                result[row] = value;
            }
            SetColumn(column, result);
        }

        /// <summary>
        /// Text column to numbers, read in the culture after the first ':' (g[1078]), or from the
        /// first run of digits and separators in each text (g[1077]), otherwise in the current
        /// culture.
        /// </summary>
        public void AeJ2qBw(int column, string format)
        {
            NumberFormatInfo numberFormat = CultureInfo.CurrentCulture.NumberFormat;
            bool numericPart = false;
            if (!string.IsNullOrEmpty(format))
            {
                if (format.Contains(aeCore.g[1078]))
                {
                    numberFormat = CultureOf(format.Substring(format.IndexOf(':') + 1)).NumberFormat;
                }
                else if (format.Contains(aeCore.g[1077]))
                {
                    numericPart = true;
                }
            }
            string[] values = TextData[column];
            double?[] result = new double?[RowCount];
            for (int row = 0; row < RowCount && row < values.Length; row++)
            {
                string value = values[row];
                if (numericPart && value != null)
                {
                    Match number = Regex.Match(value, "[-+]?[0-9][0-9" + Regex.Escape(numberFormat.NumberGroupSeparator + numberFormat.NumberDecimalSeparator) + "]*");
                    value = number.Success ? number.Value : null;
                }
                result[row] = aeCore.AeKYgJ(value, numberFormat);
            }
            SetColumn(column, result);
        }

        /// <summary>
        /// Text column to dates, read with the format after the first ':' (g[1083]), otherwise (the
        /// editor's other choice) as Unix times, seconds since 1970 UTC; then moved from GMT to
        /// local time (g[1079]) or from local time to GMT (g[1080]), the last word, as aeAdjustDt
        /// moves them. Without a format the text is read in the current culture.
        /// </summary>
        public void Ae3j2vkx(int column, string format)
        {
            string pattern = null;
            bool toLocal = false;
            bool toUniversal = false;
            if (!string.IsNullOrEmpty(format))
            {
                string formatPart = format;
                if (format.Contains(aeCore.g[1079]) || format.Contains(aeCore.g[1080]))
                {
                    toLocal = format.Contains(aeCore.g[1079]);
                    toUniversal = !toLocal;
                    formatPart = format.Substring(0, Math.Max(0, format.LastIndexOf(' ')));
                }
                pattern = formatPart.Contains(aeCore.g[1083]) ? formatPart.Substring(formatPart.IndexOf(':') + 1) : string.Empty;
            }
            string[] values = TextData[column];
            DateTime?[] result = new DateTime?[RowCount];
            for (int row = 0; row < RowCount && row < values.Length; row++)
            {
                DateTime? date;
                if (pattern == null)
                {
                    date = aeCore.Aevw9b8k((object)values[row]);
                }
                else if (pattern.Length > 0)
                {
                    date = aeCore.Aevw9b8k(values[row], pattern);
                }
                else
                {
                    double? seconds = aeCore.AeKYgJ(values[row], NumberFormatInfo.InvariantInfo);
                    date = seconds.HasValue ? DateTime.UnixEpoch.AddSeconds(seconds.Value) : null;
                }
                if (date.HasValue && toLocal) date = date.Value.ToLocalTime();
                if (date.HasValue && toUniversal) date = date.Value.ToUniversalTime();
                result[row] = date;
            }
            SetColumn(column, result);
        }

        /// <summary>
        /// Number column to text, each number written with the .NET format after g[1085] in the
        /// culture between g[1078] and g[1085]; without them in the current culture.
        /// </summary>
        public void Aej6qbY(int column, string format)
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            string pattern = null;
            if (!string.IsNullOrEmpty(format) && format.Contains(aeCore.g[1078]) && format.Contains(aeCore.g[1085]))
            {
                string rest = format.Substring(format.IndexOf(aeCore.g[1078]) + aeCore.g[1078].Length);
                int formatKey = rest.IndexOf(aeCore.g[1085]);
                if (formatKey >= 0)
                {
                    culture = CultureOf(rest.Substring(0, formatKey));
                    pattern = rest.Substring(formatKey + aeCore.g[1085].Length);
                }
            }
            double?[] values = NumberData[column];
            string[] result = new string[RowCount];
            for (int row = 0; row < RowCount && row < values.Length; row++)
            {
                if (values[row].HasValue)
                {
                    result[row] = string.IsNullOrEmpty(pattern) ? values[row].Value.ToString(culture) : values[row].Value.ToString(pattern, culture);
                }
            }
            SetColumn(column, result);
        }

        /// <summary>
        /// Number column rounded to the decimals after the first ':' (g[1086]), or to the nearest
        /// ten (g[1087]), hundred (g[1088]), thousand (g[1089]) or million (g[1090]); otherwise the
        /// values stay as they are.
        /// </summary>
        public void Aeq0yG3y(int column, string format)
        {
            if (string.IsNullOrEmpty(format))
            {
                return;
            }
            int decimals = -1;
            double unit = 0;
            if (format.Contains(aeCore.g[1086]))
            {
                if (!int.TryParse(format.Substring(format.IndexOf(':') + 1).Trim(), out decimals) || decimals > 15)
                {
                    return;
                }
            }
            else if (format.Contains(aeCore.g[1087])) unit = 10;
            else if (format.Contains(aeCore.g[1088])) unit = 100;
            else if (format.Contains(aeCore.g[1089])) unit = 1000;
            else if (format.Contains(aeCore.g[1090])) unit = 1000000;
            if (decimals < 0 && unit == 0)
            {
                return;
            }
            double?[] values = NumberData[column];
            for (int row = 0; row < values.Length; row++)
            {
                if (values[row].HasValue)
                {
                    values[row] = unit > 0 ? Math.Round(values[row].Value / unit) * unit : Math.Round(values[row].Value, decimals);
                }
            }
        }

        /// <summary>
        /// The culture of an entry of the convert editor's culture lists (its name, g[230], its
        /// display name, g[332]); the current culture when the name is none.
        /// </summary>
        private static CultureInfo CultureOf(string entry)
        {
            string name = entry ?? string.Empty;
            if (!string.IsNullOrEmpty(aeCore.g[230]) && name.Contains(aeCore.g[230]))
            {
                name = name.Substring(0, name.IndexOf(aeCore.g[230]));
            }
            try
            {
                return name.Trim().Length > 0 ? CultureInfo.GetCultureInfo(name.Trim()) : CultureInfo.CurrentCulture;
            }
            catch (CultureNotFoundException)
            {
                return CultureInfo.CurrentCulture;
            }
        }

        #endregion

        /// <summary>
        /// Keeps the first maxRows rows in place and drops the rows above the limit (the
        /// connectors' row limit, cyraRa/Connector.cs). A table with no more rows stays as it is.
        /// </summary>
        public void AeVJ6zk(int maxRows)
        {
            if (maxRows < 0 || RowCount <= maxRows)
            {
                return;
            }
            foreach (int column in new List<int>(TextData.Keys))
            {
                if (TextData[column].Length > maxRows)
                {
                    string[] values = TextData[column];
                    Array.Resize(ref values, maxRows);
                    TextData[column] = values;
                }
            }
            foreach (int column in new List<int>(NumberData.Keys))
            {
                if (NumberData[column].Length > maxRows)
                {
                    double?[] values = NumberData[column];
                    Array.Resize(ref values, maxRows);
                    NumberData[column] = values;
                }
            }
            foreach (int column in new List<int>(DateData.Keys))
            {
                if (DateData[column].Length > maxRows)
                {
                    DateTime?[] values = DateData[column];
                    Array.Resize(ref values, maxRows);
                    DateData[column] = values;
                }
            }
            RowCount = maxRows;
        }

        /// <summary>
        /// Adds the rows of a column-wise text list (one list per column, as the connectors' CSV
        /// reader Connector.Ae3j8kv7v returns it; with headers the first cell of each list is the
        /// column's name) below this table's rows. The lists are typed as Ae3q9xJW types them
        /// (dateFormat, formats per column, decimal and thousands separators). Columns are matched
        /// by name; a column the table lacks is added with blanks above, a column the lists lack
        /// gets blanks below, and a column whose two parts have different types becomes text.
        /// </summary>
        public void Aegqb(List<List<string>> columns, bool headers, string dateFormat, Dictionary<int, string> formats, string decimalSeparator, string thousandsSeparator)
        {
            if (columns == null || columns.Count == 0 || columns[0] == null)
            {
                return;
            }
            aeTable added = new aeTable();
            added.Ae3q9xJW(columns, headers, dateFormat, formats ?? new Dictionary<int, string>(), decimalSeparator, thousandsSeparator);
            if (ColumnNames.Count == 0)
            {
                ColumnTypeCodes = added.ColumnTypeCodes;
                ColumnNames = added.ColumnNames;
                TextData = added.TextData;
                NumberData = added.NumberData;
                DateData = added.DateData;
                ColumnFormulas = added.ColumnFormulas;
                RowCount = added.RowCount;
                return;
            }

            // Each column of this table takes the first unmatched column of the same name.
            Dictionary<int, int> match = new Dictionary<int, int>();
            HashSet<int> used = new HashSet<int>();
            foreach (KeyValuePair<int, string> header in ColumnNames)
            {
                foreach (KeyValuePair<int, string> other in added.ColumnNames)
                {
                    if (!used.Contains(other.Key) && other.Value == header.Value)
                    {
                        match[header.Key] = other.Key;
                        used.Add(other.Key);
                        break;
                    }
                }
            }

            int firstRows = RowCount;
            int total = firstRows + added.RowCount;
            aeTable result = new aeTable();
            foreach (KeyValuePair<int, string> header in ColumnNames)
            {
                if (ColumnTypeCodes[header.Key] == 10)
                {
                    result.AppendFormulaColumn(ColumnFormulas[header.Key], header.Value);
                    continue;
                }
                AegqbColumn(result, header.Value, total, this, header.Key, 0, firstRows, added, match.TryGetValue(header.Key, out int other) ? other : -1, firstRows, added.RowCount);
            }
            foreach (KeyValuePair<int, string> header in added.ColumnNames)
            {
                if (!used.Contains(header.Key))
                {
                    AegqbColumn(result, header.Value, total, added, header.Key, firstRows, added.RowCount, this, -1, 0, firstRows);
                }
            }
            ColumnTypeCodes = result.ColumnTypeCodes;
            ColumnNames = result.ColumnNames;
            TextData = result.TextData;
            NumberData = result.NumberData;
            DateData = result.DateData;
            ColumnFormulas = result.ColumnFormulas;
            RowCount = total;
        }

        /// <summary>
        /// Adds to result one column of total rows made of two parts: the first's column rows at
        /// its offset, the second's (or blanks when secondColumn is -1) at theirs. Parts of one
        /// data type keep it; otherwise the column is text.
        /// </summary>
        private static void AegqbColumn(aeTable result, string name, int total, aeTable first, int firstColumn, int firstOffset, int firstRows, aeTable second, int secondColumn, int secondOffset, int secondRows)
        {
            int firstType = first.ColumnTypeCodes[firstColumn];
            int secondType = secondColumn < 0 ? 0 : second.ColumnTypeCodes[secondColumn];
            if (firstType < 1 || firstType > 3) firstType = 0;
            if (secondType < 1 || secondType > 3) secondType = 0;
            int type = firstType == 0 ? secondType : (secondType == 0 || secondType == firstType ? firstType : 1);
            if (type == 0)
            {
                result.AddEmptyColumn(name);
                return;
            }
            if (type == 2)
            {
                double?[] values = new double?[total];
                if (firstType == 2) Array.Copy(first.NumberData[firstColumn], 0, values, firstOffset, Math.Min(firstRows, first.NumberData[firstColumn].Length));
                if (secondType == 2) Array.Copy(second.NumberData[secondColumn], 0, values, secondOffset, Math.Min(secondRows, second.NumberData[secondColumn].Length));
                result.addColumn(values, name);
            }
            else if (type == 3)
            {
                DateTime?[] values = new DateTime?[total];
                if (firstType == 3) Array.Copy(first.DateData[firstColumn], 0, values, firstOffset, Math.Min(firstRows, first.DateData[firstColumn].Length));
                if (secondType == 3) Array.Copy(second.DateData[secondColumn], 0, values, secondOffset, Math.Min(secondRows, second.DateData[secondColumn].Length));
                result.addColumn(values, name);
            }
            else
            {
                string[] values = new string[total];
                AegqbText(values, first, firstColumn, firstType, firstOffset, firstRows);
                AegqbText(values, second, secondColumn, secondType, secondOffset, secondRows);
                result.addColumn(values, name);
            }
        }

        /// <summary>Writes a column's rows as text into values from offset on.</summary>
        private static void AegqbText(string[] values, aeTable table, int column, int type, int offset, int rows)
        {
            for (int row = 0; row < rows; row++)
            {
                if (type == 1 && row < table.TextData[column].Length)
                {
                    values[offset + row] = table.TextData[column][row];
                }
                else if (type == 2 && row < table.NumberData[column].Length)
                {
                    values[offset + row] = table.NumberData[column][row]?.ToString(CultureInfo.CurrentCulture);
                }
                else if (type == 3 && row < table.DateData[column].Length)
                {
                    values[offset + row] = table.DateData[column][row]?.ToString(CultureInfo.CurrentCulture);
                }
            }
        }

        /// <summary>
        /// Removes the first column of that name, if any, shifting the later columns down.
        /// </summary>
        public void aeRemoveColumn(string name)
        {
            foreach (KeyValuePair<int, string> header in ColumnNames)
            {
                if (header.Value == name)
                {
                    RemoveColumn(header.Key);
                    return;
                }
            }
        }

        /// <summary>
        /// Earliest and latest date of a date column. Without any date the bounds stay
        /// DateTime.MaxValue and DateTime.MinValue.
        /// </summary>
        public void Ae5xv9w5z(int column, out DateTime first, out DateTime last)
        {
            first = DateTime.MaxValue;
            last = DateTime.MinValue;
            if (!DateData.TryGetValue(column, out DateTime?[] dates))
            {
                return;
            }
            foreach (DateTime? date in dates)
            {
                if (date.HasValue)
                {
                    if (date.Value < first) first = date.Value;
                    if (date.Value > last) last = date.Value;
                }
            }
        }

        /// <summary>
        /// Keys of every period from start to end, each the period's first moment formatted as
        /// ColumnAsText(column, format, period) formats a date, so the pivot's period columns match the
        /// keys read from the date column.
        /// </summary>
        private List<string> AeqXZK(string format, DatePeriod period, DateTime start, DateTime end)
        {
            List<string> keys = new List<string>();
            DateTime current = AeqXZK(start, period);
            DateTime last = AeqXZK(end, period);
            while (current <= last)
            {
                keys.Add(current.ToString(format));
                DateTime next = period switch
                {
                    DatePeriod.AeKGV7w => current.AddMinutes(1),
                    DatePeriod.Ae0vbbv => current.AddHours(1),
                    DatePeriod.Ae5v0gVv => current.AddDays(1),
                    DatePeriod.AeVbyB or DatePeriod.Ae8k9vBB => current.AddDays(7),
                    DatePeriod.Ae6vx4xx => current.AddMonths(1),
                    DatePeriod.AeKV8yy => current.AddMonths(3),
                    DatePeriod.Ae5vBwZ => current.AddYears(1),
                    _ => DateTime.MaxValue
                };
                if (next <= current)
                {
                    break;
                }
                current = next;
            }
            return keys;
        }

        /// <summary>Start of the period holding the date (the truncation ColumnAsText applies).</summary>
        private static DateTime AeqXZK(DateTime date, DatePeriod period)
        {
            switch (period)
            {
                case DatePeriod.AeKGV7w: return new DateTime(date.Year, date.Month, date.Day, date.Hour, date.Minute, 0);
                case DatePeriod.Ae0vbbv: return new DateTime(date.Year, date.Month, date.Day, date.Hour, 0, 0);
                case DatePeriod.Ae5v0gVv: return date.Date;
                case DatePeriod.AeVbyB: return date.Date.AddDays(-(int)date.DayOfWeek);
                case DatePeriod.Ae8k9vBB: return date.Date.AddDays(-(((int)date.DayOfWeek + 6) % 7));
                case DatePeriod.Ae6vx4xx: return new DateTime(date.Year, date.Month, 1);
                case DatePeriod.AeKV8yy: return new DateTime(date.Year, ((date.Month - 1) / 3) * 3 + 1, 1);
                case DatePeriod.Ae5vBwZ: return new DateTime(date.Year, 1, 1);
                default: return date;
            }
        }

        /// <summary>
        /// Unpivots the chosen columns (all of one type): every row becomes one row per chosen
        /// column, holding the other columns, a text column named nameColumn with the chosen
        /// column's header and a column named valueColumn with its value. Cancellation gives a
        /// table whose Status holds g[48].
        /// </summary>
        public async Task<aeTable> Ae8qKW2q(List<int> columns, string nameColumn, string valueColumn, CancellationTokenSource cts)
        {
            await Task.Yield();
            List<int> kept = new List<int>();
            foreach (int column in ColumnNames.Keys)
            {
                if (!columns.Contains(column))
                {
                    kept.Add(column);
                }
            }
            int rows = RowCount * columns.Count;
            List<int> sourceRows = new List<int>(rows);
            List<int> sourceColumns = new List<int>(rows);
            for (int row = 0; row < RowCount; row++)
            {
                if (cts.IsCancellationRequested)
                {
                    return aeCore.ErrorTable(aeCore.g[48]);
                }
                foreach (int column in columns)
                {
                    sourceRows.Add(row);
                    sourceColumns.Add(column);
                }
            }

            aeTable result = new aeTable();
            foreach (int column in kept)
            {
                int type = ColumnTypeCodes[column];
                if (type == 1)
                {
                    string[] values = new string[rows];
                    for (int i = 0; i < rows; i++) values[i] = TextData[column][sourceRows[i]];
                    result.addColumn(values, ColumnNames[column]);
                }
                else if (type == 2)
                {
                    double?[] values = new double?[rows];
                    for (int i = 0; i < rows; i++) values[i] = NumberData[column][sourceRows[i]];
                    result.addColumn(values, ColumnNames[column]);
                }
                else if (type == 3)
                {
                    DateTime?[] values = new DateTime?[rows];
                    for (int i = 0; i < rows; i++) values[i] = DateData[column][sourceRows[i]];
                    result.addColumn(values, ColumnNames[column]);
                }
                else
                {
                    result.AddEmptyColumn(ColumnNames[column]);
                }
            }

            string[] names = new string[rows];
            for (int i = 0; i < rows; i++) names[i] = ColumnNames[sourceColumns[i]];
            result.addColumn(names, nameColumn);

            int valueType = columns.Count > 0 ? ColumnTypeCodes[columns[0]] : 0;
            if (valueType == 1)
            {
                string[] values = new string[rows];
                for (int i = 0; i < rows; i++) values[i] = TextData[sourceColumns[i]][sourceRows[i]];
                result.addColumn(values, valueColumn);
            }
            else if (valueType == 3)
            {
                DateTime?[] values = new DateTime?[rows];
                for (int i = 0; i < rows; i++) values[i] = DateData[sourceColumns[i]][sourceRows[i]];
                result.addColumn(values, valueColumn);
            }
            else
            {
                double?[] values = new double?[rows];
                for (int i = 0; i < rows; i++)
                {
                    if (NumberData.TryGetValue(sourceColumns[i], out double?[] numbers))
                    {
                        values[i] = numbers[sourceRows[i]];
                    }
                }
                result.addColumn(values, valueColumn);
            }
            result.RowCount = rows;
            return result;
        }
    
        /// <summary>
        /// The table handed to the called macro (the pane's AeJVvw; the twin Aek6wZv names the step
        /// "CallDataMacro"). Its body is not in the source and no copy has a twin of it, so the
        /// result carries an error naming it in Status and the current table stays as it is.
        /// </summary>
        internal Task<aeTable> AeQX1zy(CancellationTokenSource cts)
            => Task.FromResult(new aeTable { Status = cts.IsCancellationRequested ? aeCore.g[48] : "!Error " + nameof(AeQX1zy) });

        /// <summary>
        /// The resource strings the table's compare step reads as Strings.Tables.* and
        /// Strings.AnalyticsOperation.* (aeTableArray.cs). Their text is hidden like aeCore.g's and
        /// is not in the source: every entry is empty.
        /// </summary>
        internal static class Strings
        {
            internal static class Tables
            {
                internal static string None => string.Empty;
                internal static string Rows1028 => string.Empty;
                internal static string ArithmeticSubtract => string.Empty;
                internal static string ArithmeticPercentChange => string.Empty;
                internal static string ArithmeticPercentDifference => string.Empty;
                internal static string ArithmeticDivide => string.Empty;
                internal static string AtimeSeconds => string.Empty;
                internal static string AtimeMinutes => string.Empty;
                internal static string AtimeHours => string.Empty;
                internal static string AtimeDays => string.Empty;
            }

            internal static class AnalyticsOperation
            {
                internal static string EqualWasInterrupted => string.Empty;
            }
        }
    }
}
