/*
 * Holds the static helpers and per-instance settings code of the Excel add-in class aeCore. The
 * largest piece copies an aeTable into a Google Sheets tab: it clears the tab, writes a header
 * row, appends the data in column-major batches of up to 35,000 rows, then applies a date number
 * format to the date columns. Before each request after the clear it waits on the rate limiter and
 * fetches a fresh token. It returns null, a '#' warning or a '!' error string. The settings code
 * keeps an OptionValues cache that LoadOptions fills from a file under UserRoot, GetOption and
 * SetOption read and change, and SaveOptions writes back. Around these sit converters for dates,
 * numbers and column letters, reference splitting, error-table builders, and helpers for a
 * Dictionary<string, object> store whose values are strings or List<string>.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Serialization;
using ExcelDna.Integration;
using ExcelDna.Integration.CustomUI;
using System.Xml.Linq;
using System.Text.Json;
using System.Net.Http;
using System.Text.Json.Serialization;
using System.Runtime.Versioning;
using System.Diagnostics.CodeAnalysis;
using System.Security.Claims;
using System.Numerics;
using System.ComponentModel.Design;
using MimeKit;
using System.Net.Sockets;
using System.Net.Mail;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Net.Http.Json;
using System.Net.Http;
using static System.Net.Mime.MediaTypeNames;
using Microsoft.VisualBasic;


namespace PririTia
{
    public partial class aeCore : ExcelDna.Integration.CustomUI.ExcelRibbon, ExcelDna.Integration.IExcelAddIn, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Copies the table into the sheet named by reference and reports the outcome as a string:
        /// null when everything was written, a message starting with '#' when rows or columns were
        /// cut off, and a message starting with '!' for a bad account, bad reference, cancellation,
        /// an API error or an exception. The steps must run in order, because the append calls rely
        /// on the tab having just been cleared and the header written.
        /// </summary>
        internal static async Task<string> WriteGoogleSheet(WorkbookPane ae, aeTable table, string account, string reference,
            string dateFormat, CancellationTokenSource cts)
        {
            // An empty or null format falls back to Ae3xJgG, so the date-format pass further down
            // still runs for date columns.
            if (string.IsNullOrEmpty(dateFormat))
            {
                dateFormat = Ae3xJgG;
            }

            // The same quotaUser value is added to the clear, header and append URLs.
            var quotaUser = AeXYYQ;
            string err = null;

            var rowCount = table.RowCount;     // number of rows
            var columnCount = table.ColumnNames.Count();     // number of columns
            var maxColumns = 18278;  // number of columns limit
            bool truncated = false;    // true if some rows or columns are ignored
            int startColumn = 1;               // requested starting position for columns
            int headerRow = 1;                      // starting header row

            Instance.AeJ3y3jJ("...writing to Google Sheet");
            string token = await GoogleAccountStore.GetTokenAsync(account, false, cts);
            // Cancellation is checked after each awaited request, and the method stops at once
            // with "!Cancelled" instead of sending the next one.
            if (cts.IsCancellationRequested) { return "!Cancelled"; }
            if (string.IsNullOrEmpty(token))
            {
                return "!Sheets.Bad account" + MessageSeparator + account;
            }

            string sheetName = null; // sheet number
            string spreadsheetId = null; // spreadsheet number

            // Parse input range
            var firstSlash = reference.IndexOf('/');
            var lastSlash = reference.LastIndexOf('/');
            // The reference needs at least one '/' after its first character. For "abc/Sheet1" the
            // slashes coincide, giving spreadsheet "abc" and sheet "Sheet1". For "x/abc/Sheet1"
            // the text between the first and last slash becomes the spreadsheet id "abc", and
            // "Sheet1" is the sheet. A reference that starts with '/' leaves both null and is
            // rejected below.
            if (firstSlash > 0)
            {
                if (lastSlash > firstSlash)
                {
                    spreadsheetId = reference.Substring(firstSlash + 1, lastSlash - firstSlash - 1);
                    sheetName = reference.Substring(lastSlash + 1);
                }
                else
                {
                    spreadsheetId = reference.Substring(0, firstSlash);
                    sheetName = reference.Substring(firstSlash + 1);
                }
            }
            if (string.IsNullOrEmpty(spreadsheetId) || string.IsNullOrEmpty(sheetName))
            {
                return "!Google Sheet bad reference: " + reference;
            }

            // A bare sheet name in A1 notation means the whole tab, so the clear, header and
            // append calls all act on the entire sheet.
            string range = sheetName; 

            Instance.AeJ3y3jJ("...clearing Google Sheet");
         
            // Any exception from building or sending the clear request is swallowed, and the write
            // goes on. Only a '!' response stops it here.
            try
            {
                // build clear request json
                StringBuilder requestUri = new StringBuilder();
                requestUri.Append("https://sheets.googleapis.com/v4/spreadsheets/").Append(spreadsheetId);
                requestUri.Append("/values/").Append(UrlEncode(range));
                requestUri.Append(":clear");
                requestUri.Append("?prettyPrint=false&quotaUser=" + quotaUser);

                // The clear is the only request sent without WaitForRateLimit first, and it reuses
                // the token fetched at the start.
                var response = await SendRequestAsync(Ae1bxQx, requestUri.ToString(), token, null, AejVQG, null, true, 100, 
                    "writeGoogleSpreadsheet-clear", cts);
                if (cts.IsCancellationRequested) { return "!Cancelled"; }

                // Responses starting with '!' are errors. A 400 is replaced by a general access
                // message, and any other error text is passed back unchanged.
                if (!string.IsNullOrEmpty(response) && response.StartsWith('!'))
                {
                    if (response.StartsWith("!400"))
                    {
                        return "!Google Sheets access problem encountered";
                    }
                    return response;
                }
            }
            catch
            {

            }


            // With no rows the tab has been cleared but no header is written, and null reports
            // success.
            if(rowCount == 0)
            {
                return null;
            }

            var batchRows = 10000000; // total cell count limit is 10 million
            var batchCols = columnCount;
            
            // The product is taken as long because rows times columns can pass the int range. For
            // example, 300 columns give 3,000,000,000. With 4 columns the product is 40,000,000,
            // so batchRows becomes 2,500,000. With zero columns the product is 0 and the division
            // is never reached.
            if((long)batchRows * batchCols > 10000000)
            {
                batchRows = 10000000 / batchCols;
            }

            var writeColumns = batchCols;
            var remainingRows = rowCount;
            
            // This reduces to headerRow + remainingRows > batchRows, so the header row counts
            // toward the cell budget. For 3,000,000 rows and 4 columns, 1 + 3,000,000 exceeds
            // 2,500,000, and remainingRows becomes 2,499,999.
            if ((headerRow + remainingRows + 1 - 1) > batchRows)
            {
                remainingRows = (batchRows - headerRow - 1 + 1);
                truncated = true;
            }
            // 18278 equals LettersToNumber("ZZZ"). With startColumn 1, a table wider than 18,277
            // columns is cut to 18,277 and marked as truncated.
            if (startColumn + writeColumns > maxColumns)
            {
                writeColumns = maxColumns - startColumn;
                truncated = true;
            }

            // rowPos is the 1-based sheet row where the next write lands. It feeds the progress
            // text.
            var rowPos = headerRow;

            Instance.AeJ3y3jJ("...writing header row");

            // As with the clear, an exception while writing the header is swallowed and the data
            // batches are still attempted.
            try
            {
                StringBuilder jsonRequestUri = new StringBuilder();
                jsonRequestUri.Append("https://sheets.googleapis.com/v4/spreadsheets/").Append(spreadsheetId);
                jsonRequestUri.Append("/values/").Append(UrlEncode(range));
                // RAW stores each value exactly as sent, so Sheets does not parse header text as
                // numbers, dates or formulas.
                jsonRequestUri.Append("?valueInputOption=RAW");
                jsonRequestUri.Append("&prettyPrint=false&quotaUser=" + quotaUser);

                StringBuilder jsonRequest = new StringBuilder();
                jsonRequest.Append("{\"majorDimension\":").Append("\"ROWS\"");
                jsonRequest.Append(",\"values\":[[");

                // Every column label of the table is JSON-encoded into a single row, which the PUT
                // below writes from the top-left cell of the tab.
                for (int i = 0; i < columnCount; i++)
                {
                    String header = table.GetColumnLabel(i);
                    if (i > 0) jsonRequest.Append(',');
                    jsonRequest.Append(Json.JsonEncode(header));
                }

                jsonRequest.Append("]]}");

                // The token is fetched again before every request, because a long write can
                // outlast a single token. This runs after a call to WaitForRateLimit.
                await WaitForRateLimit();
                token = await GoogleAccountStore.GetTokenAsync(account, false, cts);
                if (string.IsNullOrEmpty(token))
                {
                    return "!Sheets.Bad account" + MessageSeparator + account;
                }

                // Unlike the clear, append and batchUpdate calls, which all pass Ae1bxQx, the
                // header uses PUT against the plain values endpoint.
                var response = await SendRequestAsync(PUT, jsonRequestUri.ToString(), token, null, AejVQG, jsonRequest.ToString(), true, 100,
                    "writeGoogleSpreadsheet-header", cts);
                if (cts.IsCancellationRequested) { return "!Cancelled"; }

                if (!string.IsNullOrEmpty(response) && response.StartsWith('!'))
                {
                    if (response.StartsWith("!400"))
                    {
                        return "!Google Sheets writing problem encountered";
                    }
                    return response;
                }
            }
            catch
            {

            }

            // Data starts on row 2. totalRow keeps the capped row count so the date-format pass
            // can walk the same batches again.
            rowPos = rowPos + 1;
            var totalRow = remainingRows;
            try
            {
                int beginIndex = 0;
                // Rows go out in slices of 35,000. For 80,000 rows the slices are 35,000, 35,000
                // and 10,000, starting at table rows 0, 35,000 and 70,000.
                int rowsinBatch = 35000;
                while (remainingRows > 0)
                {
                    // This clamp shrinks the last slice to the rows left. Once smaller,
                    // rowsinBatch stays small, which is harmless because the loop then ends.
                    if (rowsinBatch > remainingRows) rowsinBatch = remainingRows;
                    // Create batch request json

                    StringBuilder batchRequestUri = new StringBuilder();
                    batchRequestUri.Append("https://sheets.googleapis.com/v4/spreadsheets/").Append(spreadsheetId);
                    batchRequestUri.Append("/values/").Append(UrlEncode(range));
                    // The append endpoint writes each slice below the last row of data it finds in
                    // the range. Successive slices therefore stack under the header without
                    // explicit row numbers.
                    batchRequestUri.Append(":append");
                    batchRequestUri.Append("?valueInputOption=RAW&insertDataOption=OVERWRITE");
                    batchRequestUri.Append("&prettyPrint=false&quotaUser=" + quotaUser);

                    StringBuilder batchRequest = new StringBuilder();
                    // With majorDimension COLUMNS, each inner array is one column's slice of rows,
                    // which is why the loop below walks columns outside and rows inside.
                    batchRequest.Append("{\"majorDimension\":\"COLUMNS\"");
                    batchRequest.Append(",\"values\":[");


                    for (int j = 0; j < writeColumns; j++)
                    {
                        // Columns whose type code is not 1, 2 or 3, or that have no entry in
                        // ColumnTypeCodes, are skipped entirely. When that happens, every later column
                        // moves one position to the left in the sheet.
                        if (table.ColumnTypeCodes.ContainsKey(j))
                        {
                            if (table.ColumnTypeCodes[j] == 1)
                            {
                                var column = table.TextData[j];
                                batchRequest.Append('[');
                                for (int k = beginIndex; k < beginIndex + rowsinBatch; k++)
                                {
                                    if (k != beginIndex) batchRequest.Append(',');

                                    // A null text cell is sent as an empty string, so the column
                                    // keeps its length and later columns stay aligned row by row.
                                    if (column[k] != null)
                                    {
                                        
                                            batchRequest.Append(Json.JsonEncode(column[k]));
                                        
                                    }
                                    else
                                    {
                                        batchRequest.Append('"').Append('"');
                                    }
                                }
                                batchRequest.Append("],");
                            }
                            else if (table.ColumnTypeCodes[j] == 2)
                            {
                                var column = table.NumberData[j];
                                batchRequest.Append('[');
                                for (int k = beginIndex; k < beginIndex + rowsinBatch; k++)
                                {
                                    if (k != beginIndex) batchRequest.Append(',');

                                    // A missing number is written as 0, not left blank.
                                    if (!column[k].HasValue)
                                    {
                                        batchRequest.Append("0");
                                    }
                                    else
                                    {
                                        // Invariant culture keeps '.' as the decimal point
                                        // whatever the user's locale. For example, 1234.5 is sent
                                        // as 1234.5, never as 1234,5, which would break the JSON.
                                        batchRequest.Append(((double)column[k]).ToString(CultureInfo.InvariantCulture));
                                    }
                                }
                                batchRequest.Append("],");
                            }
                            else if (table.ColumnTypeCodes[j] == 3)
                            {
                                var column = table.DateData[j];
                                // google appears to want the number of days since 30/12/1899
                                batchRequest.Append('[');
                                for (int k = beginIndex; k < beginIndex + rowsinBatch; k++)
                                {
                                    if (k != beginIndex) batchRequest.Append(',');

                                    // A missing date is written as 0, the serial that the existing
                                    // note above treats as the start of the day count.
                                    if (!column[k].HasValue)
                                    {
                                        batchRequest.Append("0");
                                    }
                                    else
                                    {
                                        // ToOADate keeps the time of day as the fraction, so a
                                        // value at midday ends in .5. Because the slice is sent
                                        // RAW, the cell holds a plain number until the format pass
                                        // gives it a date pattern.
                                        batchRequest.Append((column[k].Value.ToOADate()).ToString(CultureInfo.InvariantCulture));
                                    }
                                }
                                batchRequest.Append("],");
                            }

                        }
                    }
                    batchRequest.Append("]}");
                    // The progress figure is the sheet row reached after this slice. The first
                    // slice of 35,000 reports 35002.
                    Instance.AeJ3y3jJ("...writing rows: " + (rowPos + rowsinBatch));
                    await WaitForRateLimit();
                    token = await GoogleAccountStore.GetTokenAsync(account, false, cts);
                    if (string.IsNullOrEmpty(token))
                    {
                        return "!Sheets.Bad account" + MessageSeparator + account;
                    }

                    // The request label includes beginIndex, so each slice carries a distinct name
                    // in whatever SendRequestAsync does with it.
                    var response = await SendRequestAsync(Ae1bxQx, batchRequestUri.ToString(), token, null, AejVQG, batchRequest.ToString(), true, 100,
                        "writeGoogleSpreadsheet-" + beginIndex, cts);
                    if (cts.IsCancellationRequested) { return "!Cancelled"; }
                    if (!string.IsNullOrEmpty(response) && response.StartsWith('!'))
                    {
                        if (response.StartsWith("!400"))
                        {
                            return "!Google Sheets account or limit problem encountered";
                        }
                        return response;
                    }

                    // All three counters move by the same slice size, keeping the table index and
                    // the sheet row in step.
                    rowPos = rowPos + rowsinBatch;
                    remainingRows = remainingRows - rowsinBatch;
                    beginIndex = beginIndex + rowsinBatch;
                }
            }
            catch (Exception ex)
            {
                // An exception while building or sending slices is passed to Ae1qBky, and its
                // message is returned with the "!Error Google Sheets:" prefix.
                Ae1qBky("googleWriteToGoogleSpreadsheet", ex);
                return "!Error Google Sheets:" + ex?.Message;
            }

            // The append loop used up remainingRows, so it is reset to rerun the same slicing for
            // formatting.
            remainingRows = totalRow;

            // get sheetId for each sheetName
            /*
              
                 "sheets": [
    {
      "properties": {
        "sheetId": 0,
        "title": "Sheet1",
        "index": 0,
        "sheetType": "GRID",
        "gridProperties": {
          "rowCount": 1000,
          "columnCount": 26
        }
      }
    }
  ],
             * */

            try
            {
                // Date columns are collected by table index among the first writeColumns columns,
                // and each index doubles as the zero-based sheet column in the format requests.
                List<int> dateColumns = new List<int>();
                for (int i = 0; i < writeColumns; i++)
                {
                    if (table.ColumnTypeCodes.ContainsKey(i))
                    {
                        if (table.ColumnTypeCodes[i] == 3)
                        {
                            dateColumns.Add(i);
                        }
                    }
                }
                // Formatting runs only when some written column has type code 3. It sends one
                // batchUpdate per slice, holding a repeatCell entry per date column.
                if (!string.IsNullOrEmpty(dateFormat) && dateColumns.Count > 0)
                {
                    string sheetId = null;
                    Instance.AeJ3y3jJ("...formatting date columns");
                    await WaitForRateLimit();
                    token = await GoogleAccountStore.GetTokenAsync(account, false, cts);
                    if (string.IsNullOrEmpty(token))
                    {
                        return "!Sheets.Bad account" + MessageSeparator + account;
                    }

                    
                    // Ae3wG1y maps sheet ids to titles. The loop takes the first id whose title
                    // equals sheetName exactly.
                    Dictionary<string, string> sheetNames = await Ae3wG1y(spreadsheetId, token, cts);

                    foreach (string id in sheetNames.Keys)
                    {
                        if (sheetNames[id] == sheetName)
                        {
                            sheetId = id;
                            break;
                        }
                    }

                    // totalRow is reused here as the 1-based sheet row of the first data row,
                    // which is 2 with a single header row.
                    totalRow = headerRow + 1;
                    var rowsinBatch = 35000;
                    while (remainingRows > 0)
                    {
                        if (rowsinBatch > remainingRows) rowsinBatch = remainingRows;
                        // build batch format request

                        // { "requests": [ { }, {}]}
                        // "requests": [
                        // {
                        //   "repeatCell": {
                        //     "range": {
                        //       "sheetId": 0,
                        //       "startRowIndex": 0,
                        //       "endRowIndex": 1,
                        //       "startColumnIndex": 1,
                        //       "endColumnIndex": 2
                        //     },
                        //     "cell": {
                        //       "userEnteredFormat": {
                        //         "numberFormat": {
                        //           "type": "DATE",
                        //           "pattern": "yyyy-MM-dd"
                        //         }
                        //       }
                        //     },
                        //     "fields": "userEnteredFormat(numberFormat)"
                        //   }
                        // }
                        // ]

                        StringBuilder jsonFormatRequest = new StringBuilder();
                        // The body is a requests array with one repeatCell object per date column,
                        // built in the shape shown in the template above.
                        jsonFormatRequest.Append("{\"requests\":[");
                        bool first = true;

                        foreach (int columnIndex in dateColumns)
                        {
                            if (first) first = false; else jsonFormatRequest.Append(",");

                            StringBuilder textFormat = new StringBuilder();

                            textFormat.Append("{");
                            textFormat.Append("\"repeatCell\":{");
                            textFormat.Append("\"range\":{");
                            textFormat.Append("\"sheetId\":").Append(sheetId);
                            // NOTE: Preceding row may be for merged column header - so allow one row
                            textFormat.Append(",\"startRowIndex\":").Append(totalRow - 1);
                            // Row indexes are zero-based and the end is exclusive. For the first
                            // slice of 35,000, start is 1 and end 35,001, which covers sheet rows
                            // 2 to 35,001. The next slice runs from 35,001 to 70,001.
                            textFormat.Append(",\"endRowIndex\":").Append(totalRow + rowsinBatch - 1);
                            // The range is one column wide, from columnIndex to columnIndex + 1.
                            textFormat.Append(",\"startColumnIndex\":").Append(columnIndex);
                            textFormat.Append(",\"endColumnIndex\":").Append(columnIndex + 1);
                            textFormat.Append("}");
                            textFormat.Append(",\"cell\":{");
                            textFormat.Append("\"userEnteredFormat\":{");
                            // The pattern is inserted as written, so it must already be a Sheets
                            // date pattern with no characters that need JSON escaping.
                            textFormat.Append("\"numberFormat\":{\"type\":\"DATE\",\"pattern\":\"").Append(dateFormat).Append("\"}");
                            textFormat.Append("}");
                            textFormat.Append("}");
                            // The fields mask limits the update to the number format, so other
                            // formatting on those cells is kept.
                            textFormat.Append(",\"fields\": \"userEnteredFormat(numberFormat)\"");
                            textFormat.Append("}");

                            textFormat.Append("}");

                            jsonFormatRequest.Append(textFormat);
                        }
                        jsonFormatRequest.Append("]}");


                        // build batch format request json
                        StringBuilder batchUpdateRequest = new StringBuilder();
                        // The batchUpdate URL is built per slice and, unlike the values URLs,
                        // carries no quotaUser or prettyPrint parameters.
                        batchUpdateRequest.Append("https://sheets.googleapis.com/v4/spreadsheets/").Append(spreadsheetId);
                        batchUpdateRequest.Append(":batchUpdate");

                        await WaitForRateLimit();
                        token = await GoogleAccountStore.GetTokenAsync(account, false, cts);
                        if (string.IsNullOrEmpty(token))
                        {
                            return "!Sheets.Bad account" + MessageSeparator + account;
                        }

                        var response = await SendRequestAsync(Ae1bxQx, batchUpdateRequest.ToString(), token, null, AejVQG, jsonFormatRequest.ToString(), true, 100,
                            "writeGoogleSpreadsheet", cts);
                        if (cts.IsCancellationRequested) { return "!Cancelled"; }
                        // Format errors are returned as received, with no special handling for a
                        // 400.
                        if (!string.IsNullOrEmpty(response) && response.StartsWith('!'))
                        {
                            return response;
                        }


                        rowPos = rowPos + rowsinBatch;
                        remainingRows = remainingRows - rowsinBatch;
                        // totalRow advances by the slice size, so the next repeatCell range starts
                        // where this one ended.
                        totalRow = totalRow + rowsinBatch;
                    }
                }
            }
            catch (Exception ex)
            {
                Ae1qBky("googleWriteToGoogleSpreadsheet", ex);
                return "!Error Google Sheets:" + ex?.Message;
            }

            // Truncation is the only way err gets a value, so a write that fit returns null.
            if (truncated && string.IsNullOrEmpty(err))
            {
                err = "#Spreadsheet limited to 5 million cells";
            }
            return err;
        }


        /// <summary>
        /// Memory reported by the operating system, in megabytes
        /// </summary>
        /// <returns></returns>
        internal static double MemoryInMegabytes()
        {
            // http://msdn.microsoft.com/en-us/library/aa366589(VS.85).aspx
            MEMORYSTATUSEX memStatus = new MEMORYSTATUSEX();

            if (GlobalMemoryStatusEx(memStatus))
            {
                // Dividing by 1,048,576 (1024 × 1024) turns a byte count into megabytes.
                return (memStatus.Ae2kkYy / 1048576);
            }

            return (0);
        }


        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills in the caller's name, so a property setter raises PropertyChanged
        /// with its own name. An explicit null name raises nothing.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string name = null)
        {
            if (name != null)
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// The setter raises PropertyChanged on every assignment, even when the value has not
        /// changed.
        /// </summary>
        public bool Aexgq6y
        {
            get => Ae0x3k6kw;
            set
            {
                Ae0x3k6kw = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Cancels running tasks and clears the task list
        /// </summary>
        internal void CancelRunningTasks()
        {
            // cancel tasks and dispose resources upon exiting or closing Excel.
            if (ScopeSource != null && !ScopeSource.IsCancellationRequested)
            {
                ScopeSource.Cancel();
            }

            if (!Aexq5vb.IsEmpty)
            {
                Aexq5vb.Clear();
                AejBk9j();

            }
        }

        internal string ExtraSettings { get; set; }

        /// <summary>
        /// The running add-in instance
        /// </summary>
        internal static aeCore Instance { get; set; }

        internal static string CurrentWorkbookPath { get; set; }

        internal static string ActiveFunction { get; set; }

        internal static string ActiveWorkbookFunction { get; set; }
        internal static string ActiveWorkbook { get; set; }

        /// <summary>
        /// Tidies up the HTTP listener, HTTP client and timeout handler upon closing add-in.
        /// </summary>
        internal static void DisposeResources()
        {
            // Each resource sits in its own try block, so a failure aborting or disposing one does
            // not stop the others from being released.
            try
            {
                if (AeXQ7b4z != null)
                {
                    AeXQ7b4z.Abort();
                }
            }
            catch
            {

            }

            try
            {

                if (AeXyBG != null)
                {
                    AeXyBG.Dispose();
                }
            }
            catch
            {

            }

            try
            {

                if (AeJQZ5k != null)
                {
                    AeJQZ5k.Dispose();
                }
            }
            catch
            {

            }
        }


        /// <summary>
        /// Reads the settings file into the run cache.  See also SaveOptions().
        /// </summary>
        internal void LoadOptions()
        {
            // Without UserRoot, nothing is loaded and the existing cache, including its
            // placeholder, is left as it was.
            if (string.IsNullOrEmpty(UserRoot))
            {
                return;
            }

            var settingsPath = CombinePath(UserRoot, Aex6gyK);
            // The cache is emptied before reading, so options missing from the file do not survive
            // a reload.
            OptionValues.Clear();
            

            try
            {
                // The file is read only when Aek9jKg accepts the path. Otherwise the cache ends up
                // holding just the placeholder.
                if (Aek9jKg(settingsPath))
                {
                    var lines = AeJVbV(settingsPath);


                    for (int i = 0; i < lines.Count; i++)
                    {
                        string line = lines[i];
                        // Lines are split at the first '=', so "a=b=c" gives option "a" and value
                        // "b=c" before AeX7v1b1b is applied to the value. Lines without '=' are
                        // ignored.
                        if (line.Contains('='))
                        {
                            string option = line.Substring(0, line.IndexOf('='));
                            string value = AeX7v1b1b(line.Substring(line.IndexOf('=') + 1));

                            // Options whose value comes back empty stay out of the cache, and a
                            // repeated option keeps its last non-empty value.
                            if (!string.IsNullOrEmpty(value))
                            {
                                // create new option in run cache 
                                if (OptionValues.ContainsKey(option))
                                {
                                    OptionValues[option] = value;
                                }
                                else
                                {
                                    OptionValues.Add(option, value);
                                }

                            }

                            // This option is copied to Ae8qxy8j and passed to AeJ3y3jJ even when
                            // its value is empty, unlike the cache entry.
                            if (option == Aexk1jG)
                            {
                                Ae8qxy8j = value;
                                AeJ3y3jJ(Ae8qxy8j);
                            }

                            if (option == g[165] && value == g[166])
                            {
                                Ae5k9jqZ = true;
                            }

                         
                        }
                    }
                }
            }
            catch
            {
            }

            // add a placeholder if config file is empty
            OptionValues.Add("PLACEHOLDER", "In case file is empty");
        }

        /// <summary>
        /// To save the run cache into the settings file.  See also LoadOptions()
        /// </summary>
        internal void SaveOptions()
        {
            // Skipping the save without UserRoot matches LoadOptions, so both use the same
            // CombinePath(UserRoot, Aex6gyK) file.
            if (string.IsNullOrEmpty(UserRoot))
            {
                return;
            }

            var settingsPath = CombinePath(UserRoot, Aex6gyK);

            List<string> options = new List<string>();
            // Lines are written in the dictionary's key order, one "key=value" per entry, leaving
            // out the key g[167].
            foreach (var key in OptionValues.Keys)
            {
                // Each value goes through EncryptString before it is written, which mirrors AeX7v1b1b
                // being applied to values on load.
                string value = EncryptString(OptionValues[key]);

                if (key != g[167])
                {
                    options.Add(key + "=" + value);
                }
            }

            // Aej4x8by is handed the full list of lines for the settings path at once.
            Aej4x8by(settingsPath, options);

        }


        /// <summary>
        /// Get a named setting from the run cache
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        internal string GetOption(string key)
        {
            // A missing key or any exception from the lookup gives null, so callers cannot tell an
            // absent option from a failed read.
            try
            {
                if (OptionValues.ContainsKey(key))
                {
                    return OptionValues[key];
                }

            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// Store a setting in the run cache
        /// </summary>
        /// <param name="option"></param>
        /// <param name="value"></param>
        internal void SetOption(string option, string value)
        {
            // remember this option to the run cache
            if (OptionValues.ContainsKey(option))
            {
                OptionValues[option] = value;
            }
            else
            {
                OptionValues.Add(option, value);
            }


        }


        /// <summary>
        /// System.Text.Json turns object-typed values into JsonElement, not string or
        /// List&lt;string&gt;. GetSetting therefore reaches its ToString fallback for values parsed
        /// here.
        /// </summary>
        internal static Dictionary<string, object> DeserializeDictionary(string json)
        {

            var settings = (Dictionary<string, object>)System.Text.Json.JsonSerializer.Deserialize(json, typeof(Dictionary<string, object>));

            return settings;
        }


        /// <summary>
        /// Used to open URLs from within add-in
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        internal static bool OpenUrl(string url)
        {
            // UseShellExecute hands the URL to the shell, which opens it with the registered
            // handler. Any exception, including one for a null or unopenable target, gives false.
            try
            {
                ProcessStartInfo psi = new ProcessStartInfo { FileName = url, UseShellExecute = true };
                Process.Start(psi);
            }
            catch
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Returns the SHA-256 of the UTF-8 bytes as 64 lowercase hex characters. For "abc" it
        /// begins ba7816bf. If hashing throws, the input text is returned unchanged.
        /// </summary>
        private string HashSha256(string text)
        {
            StringBuilder hex = new StringBuilder();

            try
            {
                using (SHA256 sha = SHA256.Create())
                {

                    byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(text.ToString()));
                    for (int ii = 0; ii < hash.Length; ii++)
                    {
                        hex.Append(hash[ii].ToString("x2"));
                    }

                    if (hex.Length > 0)
                    {
                        return hex.ToString();
                    }
                }
            }
            catch
            {

            }

            return text;
        }


        /// <summary>
        /// Converts a System.Object type to a string type
        /// <para>Returns a NULL is object is NULL</para>
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        internal static string ToString(object o)
        {
            // Null stays null instead of becoming an empty string, so callers can still tell a
            // missing value apart.
            if (o == null)
            {
                return null;
            }
            return o.ToString();
        }

        /// <summary>
        /// Converts an System.Object type containing a date or datetime to a System.DateTime type.
        /// If the value cannot be converted to a DateTime a Null is returned.
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        internal static DateTime? ToDateTime(object o)
        {
            if (o == null)
            {
                return (DateTime?)null;
            }
            else if (o.GetType() == typeof(DateTime))
            {
                return (DateTime?)o;
            }
            else
            {
                DateTime date;
                if (DateTime.TryParse(o.ToString(), out date))
                {
                    return date;
                }
                else
                {
                    return (DateTime?)null;
                }
            }
            
        }

        /// <summary>
        /// Converts a string containing a date or datetime in the given format to a System.DateTime? type.
        /// If the value cannot be converted to a DateTime?, a Null is returned.
        /// </summary>
        /// <param name="s"></param>
        /// <param name="format"></param>
        /// <returns></returns>
        internal static DateTime? ToDateTime(string s, string format)
        {
            if (s == null)
            {
                return (DateTime?)null;
            }

            DateTime date; 
           
            CultureInfo culture = CultureInfo.InvariantCulture;
            // Exact parsing with DateTimeStyles.None means the text must match the format
            // completely. Leading or trailing spaces make it fail and return null.
            if (DateTime.TryParseExact(s, format, culture, DateTimeStyles.None, out date))
            {
                return date;
            }
            else
            {
               return (DateTime?)null;
            }
            
        }



        /// <summary>
        /// Convert an object to a nullable double type
        /// <para>Will return null if the object cannot be converted to a number.</para>
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        internal static double? ToDouble(object o)
        {
            if(o == null)
            {
                return (double?)null;
            }
            else if(o.GetType() == typeof(double))
            {
                return (double?)o;
            }
            else if(o.GetType() == typeof(decimal))
            {
                return (double?)Convert.ToDouble(o);
            }
            else
            {
                double value;
                if (double.TryParse(o.ToString(), out value))
                {
                    return (double?)value;
                }
                else
                {
                    return (double?)null;
                }
            }
        }



        /// <summary>
        /// Convert a string to a nullable double type
        /// <para>Will return null if the string cannot be converted to a number.</para>
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        internal static double? ToDouble(string s)
        {
            if (s == null)
            {
                return (double?)null;
            }
            double value;
            // The default parse uses the current culture and allows thousands separators, so
            // "1,234" gives 1234 under a culture whose group separator is ','.
            if (double.TryParse(s, out value))
            {
                return (double?)value;
            }
            else
            {
                return (double?)null;
            }
        }


        /// <summary>
        /// Convert a string to a nullable double type
        /// <para>Will return null if the string cannot be converted to a number.</para>
        /// </summary>
        /// <param name="s"></param>
        /// <param name="numberFormat"></param>
        /// <returns></returns>
        internal static double? ToDouble(string s, NumberFormatInfo numberFormat)
        {
            if (s == null)
            {
                return (double?)null;
            }
            double value;
            // NumberStyles.Any also accepts currency symbols, whitespace, exponents and
            // parentheses, so "(5)" parses as -5 using numberFormat's symbols.
            if (double.TryParse(s, NumberStyles.Any, numberFormat, out value))
            {
                return (double?)value;
            }
            else
            {
                return (double?)null;
            }
        }

        internal static int LettersToIndex(string letters)
        {
            // This is zero-based: "A" gives 0. Because over-long input gives 0 from
            // LettersToNumber, it gives -1 here.
            return (LettersToNumber(letters) - 1);
        }

        /// <summary>
        /// Converts a column reference of up to 3 letters to a numeric reference.
        /// </summary>
        /// <param name="letters"></param>
        /// <returns></returns>
        internal static int LettersToNumber(string letters)
        {
            // Letters are read as base 26 with A=1. For "AB", B adds 2 × 1 and A adds 1 × 26,
            // giving 28, and "ZZZ" gives 18278. Characters are not checked: each adds its code
            // minus 64. Input longer than three gives 0, and an empty string gives 0.
            var result = 0;
            var upper = letters.ToUpper();
            if (letters.Length > 3)
            {
                return (0);
            }
            for (var i = upper.Length - 1; i >= 0; i--)
            {
                var curLetter = upper[i] - 64;
                result += curLetter * (int)Math.Pow(26, upper.Length - (i + 1));
            }

            return result;
        }

        /// <summary>
        /// Converts a zero-based column index to a letter reference.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>

        internal static string IndexToLetters(int index) => NumberToLetters(index + 1);


        /// <summary>
        /// Converts a numeric column reference to a letter reference.
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        internal static string NumberToLetters(int number)
        {
            // integer to string - not the other way around as above
          
            string letters = string.Empty;
            // This is the inverse of LettersToNumber. For 28, the remainder (28 − 1) mod 26 = 1
            // gives 'B' and leaves (28 − 2) / 26 = 1. The next pass gives 'A', so the result is
            // "AB". Zero or negative input returns an empty string.
            decimal remaining = number;

            while (remaining > 0)
            {
                var remainder = (remaining - 1) % 26;
                var letter = (char)(remainder + 65);
                letters = $"{letter}{letters}";
                remaining = (remaining - (remainder + 1)) / 26;
            }

            return letters;
        }



        /// <summary>
        /// To test if the input string to be converted from a string to a decimal will work
        /// <para>Value of numerics is to prefer numbers starting with a zero (i.e. weight 0.4) to be numbers,
        /// rather than dates.</para>
        /// 
        /// </summary>
        /// <param name="s"></param>
        /// <param name="numberFormat"></param>
        /// <returns></returns>
        internal static bool IsNumber(string s, NumberFormatInfo numberFormat)
        {
            if (string.IsNullOrEmpty(s))
            {
                return false;
            }

            double dTmp;
            // When parsing fails, dTmp is 0, so the leading-zero check below cannot fire and the
            // method returns false from res.
            bool res = double.TryParse(s, NumberStyles.Any, numberFormat, out dTmp);

            // A leading '0' with a value of 1 or more, such as "03" or "007", counts as not a
            // number. "0" and "0.37" stay numbers because their value is below 1.
            if (s[0] == '0' && dTmp >= 1.0)
            {
                // preference to a decimal say 0.37 over the date 03/07/1901
                return false;
            }

            return res;
        }


        /// <summary>
        /// Strings are immutable, so copying the references gives a list that is independent of the
        /// source.
        /// </summary>
        internal static List<string> Clone(List<string> source)
        {
            var copy = new List<string>();

            foreach (var line in source)
            {
                copy.Add(line);
            }

            return copy;
        }

        /// <summary>
        /// Each row gets its own new list, so adding or removing cells in the copy leaves the
        /// source rows unchanged.
        /// </summary>
        internal static List<List<string>> Clone(List<List<string>> source)
        {
            var copy = new List<List<string>>();

            foreach (var row in source)
            {
                var rowCopy = new List<string>();
                foreach (var cell in row)
                {
                    rowCopy.Add(cell);
                }
                copy.Add(rowCopy);
            }

            return copy;
        }

        /// <summary>
        /// Returns the part of a reference before the '!' separator.
        /// </summary>
        /// <param name="reference"></param>
        /// <returns></returns>
        internal static string GetSheetName(string reference)
        {
            // The text is trimmed, every occurrence of g[168] is removed, and the part before the
            // first '!' is kept, so "Data!A1" gives "Data". Null or blank input gives an empty
            // string, and text without '!' is returned whole.
            var text = reference?.Trim().Replace(g[168], string.Empty);
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            if (text.Contains('!'))
            {
                text = text.Substring(0, text.IndexOf('!'));
            }

            return text;
        }

        /// <summary>
        /// Returns the upper case part of a reference after the '!' separator.
        /// </summary>
        /// <param name="reference"></param>
        /// <returns></returns>
        internal static string GetCellAddress(string reference)
        {
            // This mirrors GetSheetName but removes g[169], keeps the part after the first '!' and
            // upper-cases it, so "Data!a1" gives "A1". Text without '!' is returned whole in upper
            // case.
            var text = reference?.Trim()?.Replace(g[169], string.Empty)?.ToUpper();
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            if (text.Contains('!'))
            {
                text = text.Substring(text.IndexOf('!') + 1);
            }

            return text;
        }



        internal static bool IsDelimited(string p)
        {
            // Null is treated as not delimited. Otherwise the text must start with g[170] and end
            // with g[171].
            if (p != null && p.StartsWith(g[170]) && p.EndsWith(g[171]))
            { return true; }
            else { return false; }
        }

        /// <summary>
        /// Wraps a message in an aeTable with one column named g[172], so error text can be
        /// returned wherever a table is expected.
        /// </summary>
        internal static aeTable ErrorTable(string err)
        {
            aeTable o = new aeTable();

            if (err == null)
            {
                return o;
            }

            var linesArray = new string[1];

            if (err.Contains(Environment.NewLine))
            {
                // A multi-line message becomes one row per line, and the first line becomes
                // Status. A null message gives back an empty table.
                linesArray = err.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
            }
            else
            {
                // A single-line message becomes a one-row column, and it also becomes the Status.
                linesArray[0] = err;
            }

            o.addColumn(linesArray, g[172]);
            o.Status = (linesArray[0]);
            return o;
        }

        /// <summary>
        /// Same as ErrorTable but builds a DataFrame. A null message gives a DataFrame whose Status
        /// is left unset.
        /// </summary>
        internal static DataFrame ErrorFrame(string err)
        {
            DataFrame o = new DataFrame();

            if (err == null)
            {
                return o;
            }

            var linesArray = new List<string>();

            if (err.Contains(Environment.NewLine))
            {
                linesArray.AddRange(err.Split(new string[] { Environment.NewLine }, StringSplitOptions.None));
            }
            else
            {
                linesArray.Add(err);
            }

            o.addColumn(linesArray, g[172]);
            // PadToLongestColumn runs after the column is added, before Status is set from the
            // first line.
            o.PadToLongestColumn();
            o.Status = (linesArray[0]);
            return o;
        }




        /// <summary>
        /// This function removes all options from the settings that do not have the prefix "ᴁ" attached.
        /// </summary>
        /// <param name="settings"></param>
        internal static void RemoveUnprefixedKeys(Dictionary<string, Object> settings)
        {
            if (settings != null)
            {
                // Keys are gathered first and removed in a second loop, because removing entries
                // from a Dictionary while enumerating it throws InvalidOperationException. A null
                // dictionary is left alone.
                var di = new List<string>();
                foreach (string key in settings.Keys)
                {
                    if (!key.StartsWith("ᴁ"))
                    {
                        di.Add(key);
                    }
                }

                foreach (var key in di)
                {
                    settings.Remove(key);
                }
            }
        }

        /// <summary>
        /// A value in the form [key] refers to the setting stored under the key prefixed with "ᴁ".
        /// <para>Returns the first value of that setting, or the input if it is not such a reference.</para>
        /// </summary>
        /// <param name="settings"></param>
        /// <param name="p"></param>
        internal static string ResolveReference(Dictionary<string, Object> settings, string p)
        {
            // Only text wrapped in square brackets is looked up. For example, "[name]" matches the
            // key "ᴁname", because the first character of the key is dropped before comparing.
            if (!string.IsNullOrEmpty(p) && p.StartsWith('[') && p.EndsWith(']'))
            {

                foreach (var key in settings.Keys)
                {
                    if (!string.IsNullOrEmpty(key) && key.StartsWith("ᴁ", StringComparison.Ordinal))
                    {
                        var k = "[" + key.Substring(1) + "]";

                        if (p == k)
                        {
                            var o = settings[key];
                            // A list yields its first entry, or null when empty, and a string is
                            // returned as is. Any other value type is returned through its
                            // ToString form.
                            if (o.GetType() == typeof(List<string>))
                            {
                                var l = (List<string>)o;
                                if (l.Count > 0)
                                    return l[0];
                                else
                                {
                                    return null;
                                }
                            }
                            else
                            if (o.GetType() == typeof(string))
                            {
                                return (string)o;
                            }
                            else
                            {
                                return o.ToString();
                            }
                        }
                    }
                }
            }

            // Text that is not bracketed, or has no matching prefixed key, is returned unchanged.
            return p;
        }

        /// <summary>
        /// Adds prefixed key value lines to the settings; repeated keys are collected into lists.
        /// </summary>
        /// <param name="settings"></param>
        /// <param name="lines"></param>
        internal static void AddListSettings(Dictionary<string, Object> settings, List<string> lines)
        {
            // With fewer than ten entries in g, the method adds nothing.
            if (g.Count < 10) { return; }

            foreach (string keyvalue in lines)
            {
                if (keyvalue.StartsWith(g[173]))
                {
                    // After the g[173] prefix is removed, the key runs up to the first g[174], and
                    // the value starts one character after it.
                    var l = keyvalue.Substring(g[173].Length);
                    string key = l.Substring(0, l.IndexOf(g[174]));
                    string value = l.Substring(l.IndexOf(g[174]) + 1);

                    // Repeats build lists. Values "v1", "v2" and "v3" for one key are stored as
                    // "v1", then ["v1","v2"], then ["v1","v2","v3"]. Existing values of other
                    // types are left untouched and the new value is dropped.
                    if (settings.ContainsKey(key))
                    {
                        var o = settings[key];
                        if (o.GetType() == typeof(string))
                        {
                            var di = new List<string>();
                            di.Add((string)o);
                            di.Add(value);

                            settings.Remove(key);
                            settings.Add(key, di);
                        }
                        else if (o.GetType() == typeof(List<string>))
                        {
                            // A new list is built and stored instead of adding to the old one, so
                            // any earlier reference to the old list keeps its contents.
                            var di = new List<string>((List<string>)o);
                            di.Add(value);
                            settings.Remove(key);
                            settings.Add(key, di);
                        }

                    }
                    else
                    {
                        settings.Add(key, value);
                    }
                }
            }

        }



        /// <summary>
        /// Sets a setting value
        /// </summary>
        /// <param name="settings"></param>
        /// <param name="name"></param>
        /// <param name="value"></param>
        internal static void SetSetting(Dictionary<string, Object> settings,
            string name, string value)
        {
            // The value replaces whatever was stored, even a List<string>, so a key holds one
            // string after this call.
            if (settings.ContainsKey(name))
            {
                settings[name] = value;
            }
            else
            {
                settings.Add(name, value);
            }
        }

        /// <summary>
        /// Sets a setting value
        /// </summary>
        /// <param name="settings"></param>
        /// <param name="name"></param>
        /// <param name="value"></param>
        internal static void SetSetting(Dictionary<string, Object> settings,
            string name, List<string> value)
        {
            // The caller's list itself is stored, so later changes the caller makes to it show
            // through in the settings.
            if (settings.ContainsKey(name))
            {
                settings[name] = value;
            }
            else
            {
                settings.Add(name, value);
            }
        }

        /// <summary>
        /// Gets a setting value as a string
        /// </summary>
        /// <param name="settings"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        internal static string GetSetting(Dictionary<string, Object> settings,
            string name)
        {
            // A missing key or a null value gives an empty string, not null. A list gives its
            // first entry, and other types give their ToString text.
            if (settings.ContainsKey(name) && settings[name] != null)
            {
                var o = settings[name];
                // returning first string of List<string>
                if (o.GetType() == typeof(string))
                {
                    return (string)o;
                }
                else if (o.GetType() == typeof(List<string>))
                {
                    var xl = (List<string>)o;
                    if (xl.Count > 0)
                    {
                        return xl[0];
                    }
                    else
                    {
                        return string.Empty;
                    }
                }
                else
                {
                    return o.ToString();
                }
            }

            return string.Empty;
        }

        internal static string GetSetting(Dictionary<string, Object> settings,
            string name, string dateFormat)
        {
            // Same as the two-argument GetSetting, except that a DateTime is formatted with
            // dateFormat using the current culture. A null dateFormat falls back to the general
            // date-and-time format.
            if (settings.ContainsKey(name) && settings[name] != null)
            {
                var o = settings[name];
                // returning first string of List<string>
                if (o.GetType() == typeof(string))
                {
                    return (string)o;
                }
                else if (o.GetType() == typeof(List<string>))
                {
                    var xl = (List<string>)o;
                    if (xl.Count > 0)
                    {
                        return xl[0];
                    }
                    else
                    {
                        return string.Empty;
                    }
                }
                else if (o.GetType() == typeof(DateTime))
                {
                    return ((DateTime)o).ToString(dateFormat);
                }
                else
                {
                    return o.ToString();
                }
            }

            return string.Empty;
        }
    }
}
