/*
 * Loads data into the table from CSV or JSON and converts, trims or regroups its columns. Data is
 * stored by column: TextData, NumberData and DateData hold arrays keyed by column index,
 * ColumnTypeCodes gives each index its kind (1 text, 2 number, 3 date), and ColumnNames and
 * RowCount go with them. Any method that changes a column's kind has to update its type code and
 * move its array between the dictionaries together. InterpertColumnListsByValues fills these
 * stores from parsed column lists, and the other methods read or rewrite them afterwards.
 */
using System;
using System.Linq;
using static PririTia.aeCore;

namespace PririTia {
    public partial class aeTable {
        /// <summary>
        /// Reads the file through raldaDex.Read_CSV and passes the rows to one of two interpreters,
        /// chosen by useTextFields. Every path returns null, including cancellation before the
        /// read, so the result is not an error report.
        /// </summary>
        public async System.Threading.Tasks.Task<string> ReadCSV(string FilePath, System.Collections.Generic.List<int> Columns, string DateFormat, bool firstRowHasHeader, bool useTextFields, bool ReadWholeSheet, System.Collections.Generic.Dictionary<int, string> Formats, string DecimalSeparator, string ThousandsSeparator, System.Threading.CancellationTokenSource cts) {
            if (cts.IsCancellationRequested) {
                return null;
            }
            System.Collections.Generic.List<System.Collections.Generic.List<string>> lines = await raldaDex.Read_CSV(FilePath, Columns, DateFormat, firstRowHasHeader, ReadWholeSheet, cts);
            if (lines.Count > 0) {
                // Each interpreter receives the negation of firstRowHasHeader. Nothing is
                // interpreted when the reader returns no lines.
                if (!useTextFields) {
                    this.InterpertColumnsByValues(lines, !firstRowHasHeader, DateFormat, Formats, DecimalSeparator, ThousandsSeparator);
                } else {
                    this.InterpertTextColumns(lines, !firstRowHasHeader, DateFormat, Formats, DecimalSeparator, ThousandsSeparator);
                }
            }
            return null;
        }
        /// <summary>
        /// Clears the table, then fills it from JSON that comes from a URL or a local file. Returns
        /// raldaDex.g[48] if cancellation arrives after the HTTP request, and null otherwise.
        /// </summary>
        public async System.Threading.Tasks.Task<string> ReadJSON(string dataSetStr, string arrayIdentifier, System.Threading.CancellationTokenSource cts) {
            if (cts.IsCancellationRequested) {
                return null;
            }
            Clear();
            string err = null;
            string response = string.Empty;
            try {
                if (!string.IsNullOrEmpty(dataSetStr)) {
                    // A source that starts with the prefix raldaDex.g[295] is fetched with an HTTP
                    // GET. Anything else is opened as a file path.
                    if (dataSetStr.StartsWith(raldaDex.g[295])) {
                        response = await raldaDex.httpRequest("GET", dataSetStr, null, null, null, null, false, 100, raldaDex.g[1225], cts).ConfigureAwait(false);
                        // Cancellation is checked again because the request may have been
                        // cancelled while it was awaited.
                        if (cts.IsCancellationRequested)
                            return raldaDex.g[48];
                    } else {
                        using (System.IO.StreamReader reader = new System.IO.StreamReader(dataSetStr)) {
                            response = reader.ReadToEnd();
                        }
                    }
                }
            }
            catch { }
            // Any failure while fetching or reading is swallowed, so response stays empty and the
            // table is left cleared. The decoder is then given that empty text.
            var results = raldaDex.JsonDecoder.JsonDecode(response, arrayIdentifier);
            // readTable is called only when the decoder returns at least one row.
            if (results != null && results.GetLength(0) > 0) {
                readTable(results, true);
            }
            return err;
        }
      
        /// <summary>
        /// Only numeric columns (type 2) are changed, and only when col is below the number of type
        /// codes. Each zero becomes null and every other value is divided by ten, so 25 becomes
        /// 2.5. Existing nulls stay null.
        /// </summary>
        public void NormaliseColumn(int col) {
            if (col < ColumnTypeCodes.Count && ColumnTypeCodes[col] == 2) {
                var data = NumberData[col];
                for (int i = 0; i < RowCount; i++) {
                    if (data[i] == 0) { data[i] = null; }
                    else { data[i] = data[i] / 10; }
                }
                NumberData[col] = data;
            }
        }
        /// <summary>
        /// Builds a new table from this one, with the columns reordered: date columns first, then
        /// text, then number. Any column whose type code has no matching data array, or whose code
        /// is not 1 to 3, is added last as a name-only column. For example, types [1, 2, 3] come
        /// out in source order 2, 0, 1.
        /// </summary>
        public aeTable SubTable() {
            System.Collections.Generic.List<int> stringCols = new System.Collections.Generic.List<int>();
            System.Collections.Generic.List<int> doubleCols = new System.Collections.Generic.List<int>();
            System.Collections.Generic.List<int> dateTimeCols = new System.Collections.Generic.List<int>();
            System.Collections.Generic.List<int> othCols = new System.Collections.Generic.List<int>();
            for (int j = 0; j < ColumnTypeCodes.Count; j++) {
                if (ColumnTypeCodes[j] == 1) {
                    if (TextData.ContainsKey(j)) { stringCols.Add(j); } else { othCols.Add(j); }
                }
                else if (ColumnTypeCodes[j] == 2) {
                    if (NumberData.ContainsKey(j)) { doubleCols.Add(j); } else { othCols.Add(j); }
                }
                else if (ColumnTypeCodes[j] == 3) {
                    if (DateData.ContainsKey(j)) { dateTimeCols.Add(j); } else { othCols.Add(j); }
                }
                else { othCols.Add(j); }
            }
            aeTable workA = new aeTable();
            foreach (int j in dateTimeCols) {
                workA.addColumn(this.DateData[j], ColumnNames[j]);
            }
            foreach (int j in stringCols) {
                workA.addColumn(this.TextData[j], ColumnNames[j]);
            }
            foreach (int j in doubleCols) {
                workA.addColumn(this.NumberData[j], ColumnNames[j]);
            }
            // These columns keep only their names through addOtherColumn.
            foreach (int j in othCols) {
                workA.addOtherColumn(ColumnNames[j]);
            }
            return workA;
        }
      
        /// <summary>
        /// For text columns, converts strings that carry the prefix raldaDex.g[1227] and suffix
        /// raldaDex.g[1228] (and not the prefix raldaDex.g[1226]) into dates. The milliseconds
        /// start at character 6. Strings that do not match stay null, and any column that is not
        /// text gives an all-null array of RowCount length.
        /// </summary>
        public DateTime?[] GetDatesForColumn(int c) {
            DateTime?[] results;
            if (ColumnTypeCodes[c] == 1) {
                var data = TextData[c];
                int rows = data.Length;
                results = new DateTime?[rows];
                for (int i = 0; i < rows; i++) {
                    var str = data[i];
                    DateTime result = DateTime.Today;
                    if (str != null && !str.StartsWith(raldaDex.g[1226]) && str.StartsWith(raldaDex.g[1227]) && str.EndsWith(raldaDex.g[1228])) {
                        bool Negative = true;
                        // A '-' is looked for first. If none is found past index 6, LastIndexOf
                        // returns -1 or a small index, and the search moves to '+'.
                        int signIndex = str.LastIndexOf('-');
                        if (signIndex <= 6) {
                            Negative = false;
                            signIndex = str.LastIndexOf('+');
                        }
                        // A sign right after the six leading characters belongs to the millisecond
                        // value and counts as "no offset", falling to the branch below. That
                        // branch drops the last two characters and keeps only the calendar date.
                        if (signIndex > 6) {
                            // The milliseconds run from index 6 up to the sign. The two characters
                            // after the sign are hours and the next two are minutes. A part that
                            // fails to parse counts as zero.
                            double milliseconds = 0;
                            double.TryParse(str.AsSpan(6, signIndex - 6), out milliseconds);
                            double hours = 0;
                            double.TryParse(str.AsSpan(signIndex + 1, 2), out hours);
                            double mins = 0;
                            double.TryParse(str.AsSpan(signIndex + 3, 2), out mins);
                            // For example, milliseconds 0 with the text "+0130" adds 5,400,000 ms
                            // and gives 1970-01-01 01:30. A '-' subtracts the same amount.
                            if (Negative) {
                                milliseconds -= hours * 60 * 60 * 1000 + mins * 60 * 1000;
                            }
                            else {
                                milliseconds += hours * 60 * 60 * 1000 + mins * 60 * 1000;
                            }
                            DateTime dt1970 = new DateTime(1970, 1, 1);
                            result = dt1970.AddMilliseconds(milliseconds);
                            results[i] = result;
                        }
                        else {
                            // Without an offset, the result keeps only its calendar date, so any
                            // time of day is discarded. The offset branch above keeps the time.
                            double milliseconds = 0;
                            double.TryParse(str.AsSpan(6, str.Length - (6 + 2)), out milliseconds);
                            DateTime dt1970 = new DateTime(1970, 1, 1);
                            dt1970 = dt1970.AddMilliseconds(milliseconds);
                            result = dt1970.Date;
                            results[i] = result;
                        }
                    }
                }
            }
            else {
                results = new DateTime?[RowCount];
            }
            return results;
        }
        internal void SetRows(int rows) {
            // Rows are only ever trimmed; a larger count is ignored. Each typed column is copied
            // into a shorter array so all columns keep the same length as RowCount.
            if (rows < RowCount) {
                // RowCount is set before the loop because each new array is sized and filled from
                // it.
                RowCount = rows;
                for (int j = 0; j < ColumnTypeCodes.Count; j++) {
                    if (ColumnTypeCodes[j] == 1) {
                        string[] xvals = new string[RowCount];
                        Array.Copy(TextData[j], xvals, RowCount);
                        TextData[j] = xvals;
                    }
                    else if (ColumnTypeCodes[j] == 2) {
                        double?[] xvalues = new double?[RowCount];
                        Array.Copy(NumberData[j], xvalues, RowCount);
                        NumberData[j] = xvalues;
                    }
                    else if (ColumnTypeCodes[j] == 3) {
                        DateTime?[] xvalues = new DateTime?[RowCount];
                        Array.Copy(DateData[j], xvalues, RowCount);
                        DateData[j] = xvalues;
                    }
                }
            }
        }
        /// <summary>
        /// Turns column c into a date column (type 3). Returns false only when c is outside the
        /// column name range, and true otherwise, including when the column is already a date.
        /// </summary>
        internal bool ParseColumnDates(int c, string DateFormat) {
            var culture = System.Globalization.CultureInfo.CurrentCulture;
            if (c < 0 || c >= ColumnNames.Count) { return false; }
            // Text cells are parsed exactly with DateFormat in the current culture. A cell that
            // fails to parse, or is null, becomes a null date. The text array is then replaced by
            // the date array under the same index.
            if (ColumnTypeCodes[c] == 1) {
                string[] data = TextData[c];
                DateTime?[] Result = new DateTime?[RowCount];
                for (int i = 0; i < RowCount; i++) {
                    string t = data[i];
                    if (t != null) {
                        try {
                            DateTime dt = DateTime.ParseExact(t, DateFormat, culture);
                            // ToLocalTime treats an unspecified-kind value as UTC, so the stored
                            // time is shifted by the local offset.
                            Result[i] = dt.ToLocalTime();
                        }
                        catch { }
                    }
                }
                DateData.Add(c, Result);
                TextData.Remove(c);
                ColumnTypeCodes[c] = 3;
            }
            else if (ColumnTypeCodes[c] != 3) {
                // Columns of any other kind get an all-null date array, with no conversion of
                // their values. Only the type code and DateData are updated here.
                DateTime?[] Result = new DateTime?[RowCount];
                DateData.Add(c, Result);
                ColumnTypeCodes[c] = 3;
            }
            return true;
        }
        /// <summary>
        /// CSVLines holds one list per source column, with the optional header at index 0. Each
        /// column's kind comes from Formats, or else from sampling its cells, and kept columns are
        /// stored under consecutive indices k. A column that is forced to -1, or whose sampled
        /// cells are all empty, is skipped and does not advance k.
        /// </summary>
        internal void InterpertColumnListsByValues(System.Collections.Generic.List<System.Collections.Generic.List<string>> CSVLines, bool firstRowHasHeader, string DateFormat, System.Collections.Generic.Dictionary<int, string> Formats, string DecimalSeparator, string ThousandsSeparator) {
            // The current culture is copied so its separators can be overridden without changing
            // the shared culture.
            var NF = new System.Globalization.CultureInfo(System.Globalization.CultureInfo.CurrentCulture.Name).NumberFormat;
            if (!string.IsNullOrEmpty(ThousandsSeparator)) {
                NF.NumberGroupSeparator = ThousandsSeparator;
            }
            if (!string.IsNullOrEmpty(DecimalSeparator)) {
                NF.NumberDecimalSeparator = DecimalSeparator;
            }
            // Names, type codes and RowCount are reset here. Data arrays are added under new
            // indices starting at 0.
            ColumnNames = new System.Collections.Generic.SortedDictionary<int, string>();
            ColumnTypeCodes = new System.Collections.Generic.SortedDictionary<int, int>();
            this.RowCount = 0;
            int k = 0;
            int firstDataRowIdx = 0;
            // The row count comes from the first column only. Every other column is read up to
            // this bound, and a shorter column yields empty cells past its end.
            int lastDataRowIdx = CSVLines[0].Count - 1;
            int startRow = firstDataRowIdx;
            for (int j = startRow, ub = CSVLines.Count - 1; j <= ub; j++) {
                int tempType = 0;
                string colFormat;
                // A format entry for source column j forces text (1), number (2), date (3, with a
                // prefix match) or skip (-1). Any unmatched format falls through to sampling.
                if (Formats != null && Formats.TryGetValue(j, out colFormat)) {
                    if (colFormat == raldaDex.g[1229]) { tempType = 1; }
                    else if (colFormat == raldaDex.g[1230]) { tempType = 2; }
                    else if (colFormat?.StartsWith(raldaDex.g[1012]) == true) { tempType = 3; }
                    else if (colFormat == raldaDex.g[1231]) { tempType = -1; }
                }
                if (tempType == 0) {
                    int sampleStartRow = firstDataRowIdx;
                    int sampleEndRow = lastDataRowIdx;
                    if (firstRowHasHeader) { sampleStartRow++; }
                    // Sampling stops at row index TypeSampleRows. For example, with TypeSampleRows
                    // 100 and a header, it checks indices 1 to 100 of a 500-row column.
                    if (sampleEndRow > TypeSampleRows) { sampleEndRow = TypeSampleRows; }
                    if (sampleEndRow > CSVLines[j].Count) { sampleEndRow = CSVLines[j].Count - 1; }
                    for (int i = sampleStartRow; i <= sampleEndRow; i++) {
                        var cellValue = CSVLines[j].ElementAtOrDefault(i);
                        int result = 0;
                        // Empty cells are ignored. A cell that parses as a date is classed as a
                        // date before the number check is tried, and anything else is text.
                        if (!string.IsNullOrEmpty(cellValue)) {
                            result = 1;
                            if (StringToDateTime(cellValue, DateFormat) != null) { result = 3; }
                            else if (IsNumber(cellValue, NF)) { result = 2; }
                            if (result != 0) {
                                // The first non-empty cell sets the kind. Later cells can only
                                // demote it to text: a number followed by a non-number, or a date
                                // followed by a non-date. For example, "1", "", "2.5" stays a
                                // number, while "1", "abc" becomes text.
                                switch (tempType) {
                                    case 0:
                                        if (result == 2) { tempType = 2; } else if (result == 3) { tempType = 3; } else { tempType = 1; }
                                        break;
                                    case 2:
                                        if (result != 2) { tempType = 1; }
                                        break;
                                    case 3:
                                        // The continue moves on to the next cell. It skips the
                                        // text check, which cannot apply here because the kind is
                                        // still date.
                                        if (result == 3) { continue; }
                                        tempType = 1;
                                        break;
                                }
                            }
                        }
                        // Once a column is text, no later cell can change it, so sampling stops.
                        if (tempType == 1) { break; }
                    }
                }
                if (tempType > 0) {
                    ColumnTypeCodes.Add(k, tempType);
                    int sampleStartRow = firstDataRowIdx;
                    if (firstRowHasHeader) { sampleStartRow++; }
                    // The header row is excluded from the data. Past the end of a shorter column,
                    // ElementAtOrDefault yields null, which becomes an empty cell in every kind.
                    int n = 1 + lastDataRowIdx - sampleStartRow;
                    if (tempType == 1) {
                        string[] temp = new string[n];
                        for (int i = sampleStartRow; i <= lastDataRowIdx; i++) { temp[i - sampleStartRow] = CSVLines[j].ElementAtOrDefault(i); }
                        TextData.Add(k, temp);
                        if (temp.Length > RowCount) { RowCount = temp.Length; }
                    }
                    else if (tempType == 2) {
                        double?[] tempD = new double?[n];
                        for (int i = sampleStartRow; i <= lastDataRowIdx; i++) {
                            var val_str = CSVLines[j].ElementAtOrDefault(i);
                            tempD[i - sampleStartRow] = ToDouble(val_str, NF);
                        }
                        NumberData.Add(k, tempD);
                        if (tempD.Length > RowCount) { RowCount = tempD.Length; }
                    }
                    else if (tempType == 3) {
                        DateTime?[] tempD = new DateTime?[n];
                        string temp_DateFormat = DateFormat;
                        // A date format given for this column replaces DateFormat, minus its first
                        // five characters.
                        if (Formats != null && Formats.TryGetValue(j, out var colFormat1) && colFormat1?.StartsWith(raldaDex.g[1012]) == true) {
                            temp_DateFormat = colFormat1.Substring(5);
                        }
                        for (int i = sampleStartRow; i <= lastDataRowIdx; i++) {
                            var val_str = CSVLines[j].ElementAtOrDefault(i);
                            tempD[i - sampleStartRow] = StringToDateTime(val_str, temp_DateFormat);
                        }
                        DateData.Add(k, tempD);
                        if (tempD.Length > RowCount) { RowCount = tempD.Length; }
                    }
                    // The header is used, trimmed, only when firstRowHasHeader is set and the
                    // header is non-empty. Otherwise the name is raldaDex.g[993] followed by the
                    // letters for the source index j, not for k.
                    var ColumName = CSVLines[j].ElementAtOrDefault(0);
                    if (firstRowHasHeader && ColumName != null && !string.IsNullOrEmpty(ColumName)) {
                        ColumnNames.Add(k, ColumName.ToString().Trim());
                    }
                    else {
                        ColumnNames.Add(k, raldaDex.g[993] + raldaDex.IndexToLetters(j));
                    }
                    k++;
                }
            }
        }
        /// <summary>
        /// Returns dates for column c according to its kind without changing the table. Text is
        /// parsed with DateFormat in the invariant culture, and numbers are read as OLE Automation
        /// dates.
        /// </summary>
        internal DateTime?[] GetDatesForColumn(int c, string DateFormat) {
            DateTime?[] results;
            if (ColumnTypeCodes[c] == 1) {
                var data = TextData[c];
                int rows = data.Length;
                results = new DateTime?[rows];
                for (int i = 0; i < rows; i++) {
                    DateTime result = DateTime.MinValue;
                    bool didParse = false;
                    var str = data[i];
                    if (!string.IsNullOrEmpty(str)) {
                        // Cells that are empty or fail the exact parse become null. Parsed values
                        // are passed through ToLocalTime, which treats an unspecified kind as UTC.
                        didParse = DateTime.TryParseExact(str, DateFormat, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out result);
                    }
                    if (didParse) {
                        DateTime.SpecifyKind(result, DateTimeKind.Utc);
                        results[i] = result.ToLocalTime();
                    }
                    else {
                        results[i] = null;
                    }
                }
            }
            else if (ColumnTypeCodes[c] == 2) {
                var data = NumberData[c];
                int rows = data.Length;
                results = new DateTime?[rows];
                for (int i = 0; i < rows; i++) {
                    if (data[i].HasValue) {
                        // An OLE Automation date counts days from 1899-12-30, so 1.5 becomes
                        // 1899-12-31 12:00. Null numbers stay null.
                        results[i] = DateTime.FromOADate(data[i].Value);
                    }
                }
            }
            else if (ColumnTypeCodes[c] == 3) {
                // The stored array itself is returned, not a copy, so writing to the result
                // changes the column. A date column with no stored array gives nulls.
                if (DateData.TryGetValue(c, out results)) {
                    return results;
                }
                return new DateTime?[RowCount];
            }
            else {
                // Any other kind gives an all-null array with one entry per row.
                results = new DateTime?[RowCount];
            }
            return results;
        }
    }
}
