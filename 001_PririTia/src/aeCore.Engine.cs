using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia
{
    /// <summary>
    /// Members of the add-in class that the engine (the pane Ae4kwVq, its workbook model Aek0qx7q
    /// and aeTable) reaches as raldaDex.X and that nothing else declares. Where aeCore holds the
    /// member under its readable name, the engine's name forwards to it.
    /// </summary>
    public partial class aeCore
    {
        #region names of aeCore's own members

        /// <summary>Table holding an error or status message (see ErrorTable).</summary>
        internal static aeTable AeJWzb(string err) => ErrorTable(err);

        internal static double? AeKYgJ(object o) => ToDouble(o);

        internal static double? AeKYgJ(string s, NumberFormatInfo numberFormat) => ToDouble(s, numberFormat);

        internal static DateTime? Aevw9b8k(object o) => ToDateTime(o);

        internal static DateTime? Aevw9b8k(string s, string format) => ToDateTime(s, format);

        internal static DateTime? StringToDateTime(string s, string format) => ToDateTime(s, format);

        /// <summary>Zero-based column index of a column's letters ("A" is 0).</summary>
        internal static int Aexz2vB(string letters) => LettersToIndex(letters);

        /// <summary>ISO week number of a date.</summary>
        internal static int AeJ1xyB(DateTime date) => aeGetWeekByDate(date);

        /// <summary>Quarter (1 to 4) of a date.</summary>
        internal static int AekJ8bz(DateTime date) => aeGetQuarterByDate(date);

        #endregion

        #region dates

        internal static int aeGetWeekByDate(DateTime date) => ISOWeek.GetWeekOfYear(date);

        internal static int aeGetQuarterByDate(DateTime date) => (date.Month + 2) / 3;

        /// <summary>Monday of the given ISO week of the year.</summary>
        internal static DateTime aeGetDateByWeek(int year, int week) => ISOWeek.ToDateTime(year, week, DayOfWeek.Monday);

        #endregion

        /// <summary>
        /// Memory left to the process in megabytes; the table jobs stop below 100. Reads the
        /// operating system's figure (MemoryInMegabytes); where that call is not served (a host
        /// other than Windows) the runtime's own figure of available memory is used.
        /// </summary>
        internal static double AejxYk()
        {
            try
            {
                return MemoryInMegabytes();
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                return GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / 1048576d;
            }
        }

        /// <summary>
        /// True when the text reads as a number in the current culture (the filter and rule
        /// operators "is a number" / "is not a number").
        /// </summary>
        internal static bool AeXbQJ(string s)
        {
            return !string.IsNullOrEmpty(s) && double.TryParse(s, NumberStyles.Any, CultureInfo.CurrentCulture, out _);
        }

        #region readers the table's loaders call

        /// <summary>The JSON decoder the table's JSON loader reads with (aeTable.ReadJSON).</summary>
        internal static JsonTableDecoder JsonDecoder { get; } = new JsonTableDecoder();

        internal static Task<string> httpRequest(string httpMethod, string url, string accessToken, System.Collections.Specialized.NameValueCollection headers, string contentType, string postContent, bool useGzip, int timeoutSeconds, string debugFileName, CancellationTokenSource cts)
            => SendRequestAsync(httpMethod, url, accessToken, headers, contentType, postContent, useGzip, timeoutSeconds, debugFileName, cts);

        /// <summary>
        /// Reads a comma-delimited file into one list per column (the shape aeTable.Ae3q9xJW
        /// loads). Columns, when given and the whole sheet is not asked for, picks the
        /// zero-based columns kept, in that order. Without readWholeSheet reading stops at the
        /// first empty line.
        /// </summary>
        internal static async Task<List<List<string>>> Read_CSV(string filePath, List<int> columns, string dateFormat, bool firstRowHasHeader, bool readWholeSheet, CancellationTokenSource cts)
        {
            List<List<string>> all = await Aeg0z(filePath, ",", dateFormat, firstRowHasHeader, readWholeSheet, cts);
            if (readWholeSheet || columns == null || columns.Count == 0)
            {
                return all;
            }
            List<List<string>> picked = new List<List<string>>();
            foreach (int column in columns)
            {
                if (column >= 0 && column < all.Count)
                {
                    picked.Add(all[column]);
                }
            }
            return picked;
        }

        /// <summary>
        /// Reads a delimited text file into one list per column, every list as long as the file
        /// has rows (short lines are padded with nulls). Quoted fields may hold the delimiter,
        /// line breaks and doubled quotes. Without wholeFile reading stops at the first empty
        /// line. A cancelled read gives what was read so far.
        /// </summary>
        internal static async Task<List<List<string>>> Aeg0z(string filePath, string delimiter, string dateFormat, bool hasHeader, bool wholeFile, CancellationTokenSource cts)
        {
            List<List<string>> columns = new List<List<string>>();
            if (string.IsNullOrEmpty(filePath) || !System.IO.File.Exists(filePath))
            {
                return columns;
            }
            string text = await System.IO.File.ReadAllTextAsync(filePath);
            if (string.IsNullOrEmpty(delimiter))
            {
                delimiter = ",";
            }
            int rowCount = 0;
            List<string> row = new List<string>();
            System.Text.StringBuilder field = new System.Text.StringBuilder();
            bool quoted = false;
            bool lineHasText = false;
            int i = 0;
            void EndRow()
            {
                row.Add(field.ToString());
                field.Clear();
                while (columns.Count < row.Count)
                {
                    columns.Add(new List<string>(new string[rowCount]));
                }
                for (int c = 0; c < columns.Count; c++)
                {
                    columns[c].Add(c < row.Count ? row[c] : null);
                }
                rowCount++;
                row = new List<string>();
            }
            while (i < text.Length)
            {
                if (cts.IsCancellationRequested)
                {
                    return columns;
                }
                char ch = text[i];
                if (quoted)
                {
                    if (ch == '"')
                    {
                        if (i + 1 < text.Length && text[i + 1] == '"') { field.Append('"'); i += 2; continue; }
                        quoted = false; i++; continue;
                    }
                    field.Append(ch); i++; continue;
                }
                if (ch == '"' && field.Length == 0) { quoted = true; lineHasText = true; i++; continue; }
                if (string.CompareOrdinal(text, i, delimiter, 0, delimiter.Length) == 0)
                {
                    row.Add(field.ToString()); field.Clear(); lineHasText = true; i += delimiter.Length; continue;
                }
                if (ch == '\r' || ch == '\n')
                {
                    int next = (ch == '\r' && i + 1 < text.Length && text[i + 1] == '\n') ? i + 2 : i + 1;
                    if (!lineHasText && field.Length == 0 && row.Count == 0)
                    {
                        if (!wholeFile) { return columns; }
                    }
                    EndRow();
                    lineHasText = false;
                    i = next;
                    continue;
                }
                field.Append(ch); lineHasText = true; i++;
            }
            if (lineHasText || field.Length > 0 || row.Count > 0)
            {
                EndRow();
            }
            return columns;
        }

        /// <summary>
        /// Reads a text file as one column, one row per line.
        /// </summary>
        internal static async Task<List<List<string>>> AeJ4g2w(string filePath, CancellationTokenSource cts)
        {
            List<List<string>> columns = new List<List<string>>();
            if (string.IsNullOrEmpty(filePath) || !System.IO.File.Exists(filePath) || cts.IsCancellationRequested)
            {
                return columns;
            }
            columns.Add(new List<string>(await System.IO.File.ReadAllLinesAsync(filePath)));
            return columns;
        }

        #endregion
    }
}
