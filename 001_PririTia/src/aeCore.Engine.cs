using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia
{
    /// <summary>
    /// Members of the add-in class that the engine (the pane WorkbookPane, its workbook model WorkbookModel
    /// and aeTable) reaches as raldaDex.X and that nothing else declares. Where aeCore holds the
    /// member under its readable name, the engine's name forwards to it.
    /// </summary>
    public partial class aeCore
    {
        #region names of aeCore's own members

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
            if (string.IsNullOrEmpty(filePath) || !System.IO.File.Exists(filePath))
            {
                return new List<List<string>>();
            }
            string text = await System.IO.File.ReadAllTextAsync(filePath);
            return AeParseDelimited(text, delimiter, wholeFile, cts);
        }

        /// <summary>The same reading as Aeg0z, from a reader (text fetched from the web).</summary>
        internal static List<List<string>> Ae2kq(System.IO.TextReader reader, string delimiter, string dateFormat, bool hasHeader, bool wholeFile)
        {
            return AeParseDelimited(reader.ReadToEnd(), delimiter, wholeFile, null);
        }

        private static List<List<string>> AeParseDelimited(string text, string delimiter, bool wholeFile, CancellationTokenSource cts)
        {
            List<List<string>> columns = new List<List<string>>();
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
                if (cts != null && cts.IsCancellationRequested)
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
                    if (!lineHasText && field.Length == 0 && row.Count == 0 && !wholeFile)
                    {
                        return columns;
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

        #region cells, references and variables

        /// <summary>Column number (1 for A) and row of an A1 address; "$" marks are ignored.</summary>
        internal static void Ae3q4kXw(string cell, out int column, out int row)
        {
            string letters = string.Empty;
            string digits = string.Empty;
            foreach (char ch in cell ?? string.Empty)
            {
                if (char.IsLetter(ch)) letters += ch;
                else if (char.IsDigit(ch)) digits += ch;
            }
            column = letters.Length > 0 ? LettersToNumber(letters) : 0;
            int.TryParse(digits, out row);
        }

        /// <summary>Column number of a column's letters (1 for A).</summary>
        internal static int AeJ5w2xv(string letters) => LettersToNumber(letters);

        /// <summary>True for an A1 cell address: 1 to 3 letters then row digits, each optionally after "$".</summary>
        internal static bool AeXGJz(string cell)
        {
            return !string.IsNullOrEmpty(cell) && System.Text.RegularExpressions.Regex.IsMatch(cell, @"^\$?[A-Za-z]{1,3}\$?[0-9]+$");
        }

        /// <summary>
        /// True when a parameter value is written as a reference to be resolved (AewgK): a formula
        /// ("="), a Sheet!Cell reference or a cell address.
        /// </summary>
        internal static bool Ae5jZ5j3w(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return false;
            }
            if (value.StartsWith('='))
            {
                return true;
            }
            int bang = value.LastIndexOf('!');
            return bang > 0 ? AeXGJz(value.Substring(bang + 1).Replace(g[169], string.Empty)) : AeXGJz(value);
        }

        /// <summary>
        /// The value a parameter name stands for in the parameter bag (the first value of a list),
        /// or the name itself when the bag holds none.
        /// </summary>
        internal static object Ae3jx9y6w(Dictionary<string, object> parameters, string key)
        {
            if (parameters != null && key != null && parameters.TryGetValue(key, out object value) && value != null)
            {
                if (value is List<string> list)
                {
                    return list.Count > 0 ? list[0] : null;
                }
                return value;
            }
            return key;
        }

        /// <summary>
        /// The first column of a new "ᴁ PririTia Queries" sheet: the parameter names, a fresh list
        /// each time, seeded with the two rows the saver (WorkbookModel.SaveQueryAsync) fills by name, the
        /// function name (g[1257]) and, from the second row on, the connector call (g[162]); the
        /// loader ReloadQueriesAsync reads them back (the function row as g[1237]). The names of each query's
        /// settings are appended to it as they come.
        /// </summary>
        internal static List<string> Ae4vQbK => new List<string> { g[1257], g[162] };

        /// <summary>
        /// The culture values are written to a range with (through the property named g[634]);
        /// null writes them directly.
        /// </summary>
        internal static CultureInfo Ae8jJwb;

        internal static System.IO.Stream AeQ0qV3w(string text) => new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(text ?? string.Empty));

        /// <summary>File name of a path.</summary>
        internal static string AeJzZy(string path) => System.IO.Path.GetFileName(path);

        /// <summary>Appends a line of text to a log file.</summary>
        internal static bool AekVGY(string filePath, string text) => AppendTextFile(filePath, text + Environment.NewLine);

        /// <summary>Deletes a file; a missing file or a failure leaves things as they are.</summary>
        internal static void Aek2j1kW(string filePath)
        {
            try
            {
                if (System.IO.File.Exists(filePath))
                {
                    System.IO.File.Delete(filePath);
                }
            }
            catch
            {
            }
        }

        #endregion

        #region services the pane's steps call

        /// <summary>Writes a table to a Google Sheet (see WriteGoogleSheet).</summary>
        internal static Task<string> Ae4v4wy(WorkbookPane ae, aeTable table, string account, string reference, string dateFormat, CancellationTokenSource cts)
            => WriteGoogleSheet(ae, table, account, reference, dateFormat, cts);

        /// <summary>Copies text to the clipboard (see SetClipboardTextAsync).</summary>
        internal static Task AeQ6k7k4x(string text, CancellationTokenSource cts) => SetClipboardTextAsync(text, cts);

        /// <summary>Whether the clipboard holds text (the pane's paste checks it first).</summary>
        internal static bool AeqKkQ() => System.Windows.Forms.Clipboard.ContainsText();

        /// <summary>
        /// The clipboard's text, read on the add-in's main thread (the clipboard needs it); null
        /// when cancelled.
        /// </summary>
        internal static async Task<string> AeqkKJ(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return null;
            }
            if (!Ae8xbQZ)
            {
                await Ae6k6q7zK;
            }
            return System.Windows.Forms.Clipboard.GetText();
        }

        /// <summary>Empties the clipboard after a paste (see ClearClipboardAsync).</summary>
        internal static Task Ae9qYYY(CancellationTokenSource cts) => ClearClipboardAsync(cts);

        /// <summary>Returns to the add-in's main thread (the pane's steps end there).</summary>
        internal static async Task Ae0qYBb()
        {
            if (!Ae8xbQZ)
            {
                await Ae6k6q7zK;
            }
        }

        /// <summary>
        /// Starts a pane command's run (WorkbookPane.CommandHandler.cs) on the add-in's main thread, where its first
        /// steps (the mode, the pane's lists, the pickers) work and where Ae0qYBb ends it.
        /// </summary>
        internal static async Task Ae0jx2j0y()
        {
            if (!Ae8xbQZ)
            {
                await Ae6k6q7zK;
            }
        }

        /// <summary>
        /// Shows a message box with a caption and text (OK and Cancel); the button chosen, as text
        /// ("OK", "Cancel").
        /// </summary>
        internal string Ae6jWK6x(string caption, string text)
            => System.Windows.Forms.MessageBox.Show(text, caption, System.Windows.Forms.MessageBoxButtons.OKCancel).ToString();

        /// <summary>
        /// Lets the window just shown paint before the pane waits on it (processes the pending
        /// window messages).
        /// </summary>
        internal Task Ae5kk0g()
        {
            System.Windows.Forms.Application.DoEvents();
            return Task.CompletedTask;
        }

        /// <summary>The progress caption of a long run (the presentation's page count), set while it runs.</summary>
        internal string AeqYxg { get; set; }

        /// <summary>Reads a range of a Google Sheet as its JSON values (see ReadGoogleSpreadsheet).</summary>
        internal static Task<string> Ae4w5g2w(WorkbookPane ae, string account, bool persistent, string reference, bool isBaseUrl, CancellationTokenSource cts)
            => ReadGoogleSpreadsheet(ae, account, persistent, reference, isBaseUrl, cts);

        /// <summary>A setting of the add-in's settings (OptionValues), or null when it is not set.</summary>
        internal string ReadOption(string key) => key != null && OptionValues.TryGetValue(key, out string value) ? value : null;

        /// <summary>
        /// Stops the running job: cancels the add-in's job source. The running job's scope
        /// (CancelScope.Dispose) finds it cancelled, clears the busy flag and replaces it; with no job
        /// running (the busy flag clear) nothing else would, so it is replaced here.
        /// </summary>
        internal void AeJy9k8b()
        {
            AekzwG?.Cancel();
            if (!Aexgq6y)
            {
                AekzwG = Ae1vJjy != null ? CancellationTokenSource.CreateLinkedTokenSource(Ae1vJjy.Token) : new CancellationTokenSource();
            }
        }

        /// <summary>After the pane's query definition changed: the paste controls are redrawn.</summary>
        internal void Ae6vqY() => _ = Aebz0b();

        /// <summary>
        /// The product id of the edition that exports only (no query steps). Product ids are not
        /// in the source; with none known, no edition counts as export-only.
        /// </summary>
        internal static string AeVJ9kv = null;

        /// <summary>
        /// A connector's package record from its licence values (AeQ4zZz): product, version and
        /// licence key; null for a connector with none.
        /// </summary>
        internal AekkbX AeqQK9b(string connectorId)
        {
            if (string.IsNullOrEmpty(connectorId) || !ConnectorLicences.TryGetValue(connectorId, out string[] held))
            {
                return null;
            }
            return new AekkbX
            {
                Product = held.Length > 0 ? held[0] : null,
                Version = held.Length > 1 ? held[1] : null,
                License = held.Length > 2 ? held[2] : null
            };
        }

        /// <summary>
        /// Validates a connector's licence with the licence server (ValidateLicenseAsync) for the
        /// licence key held for that product; the answer is the server's when it confirmed that
        /// licence (the token it gave holds for the product and key), else null, as the callers'
        /// test of the answer's prefix (g[247], hidden) cannot tell a refusal from it here. With no
        /// product nothing is asked and there is no answer: no held key can be told to be that
        /// connector's.
        /// </summary>
        internal async Task<string> Ae5wgQ(string product, string version, string clientId, string clientValue, string reserved, bool silent, CancellationTokenSource cts)
        {
            if (string.IsNullOrEmpty(product))
            {
                return null;
            }
            string licenseKey = null;
            foreach (string[] held in ConnectorLicences.Values)
            {
                if (held.Length > 2 && held[0] == product && (held.Length < 2 || version == null || held[1] == version))
                {
                    licenseKey = held[2];
                    break;
                }
            }
            string answer = await ValidateLicenseAsync(product, licenseKey, clientId, false, 100, cts);
            return AeLicenceHolds(Ae6kwXx, product, licenseKey) ? answer : null;
        }

        #endregion

        #region running a stored macro (PririTia.RunMacro)

        /// <summary>
        /// Runs a stored macro of the active workbook through its pane (WorkbookPane.LoadAndRunAsync), or
        /// with "RefreshAll" every stored query (WorkbookPane.Aeb0gj) and then every stored macro (Ae1yg5k). The
        /// workbook's macros and queries are loaded first when the pane holds none. ignoreErrors
        /// goes on past a failing query or macro. Returns null on success, else the messages, one a
        /// line. Without a pane for the active workbook it throws, which udfRunMacro reports.
        /// </summary>
        internal async Task<string> AeX5xy2j(string macroName, bool silent, bool ignoreErrors)
        {
            WorkbookPane pane = AekK1x8j;
            if (pane == null && ExcelDna.Integration.ExcelDnaUtil.Application is Microsoft.Office.Interop.Excel.Application application && application.ActiveWorkbook != null)
            {
                WorkbookPanes.TryGetValue(application.ActiveWorkbook.FullName, out pane);
            }
            if (pane == null)
            {
                throw new InvalidOperationException(nameof(AeX5xy2j) + ": no workbook pane to run " + macroName);
            }
            CancellationTokenSource cts = AekzwG ?? new CancellationTokenSource();
            if (pane.Ae7jb3gq.Aej1qQz.Count == 0 && pane.Ae7jb3gq.StoredQueries.Count == 0)
            {
                await pane.AeKBJy(cts);
            }

            if (!string.Equals(macroName, "RefreshAll", StringComparison.OrdinalIgnoreCase))
            {
                return await pane.LoadAndRunAsync(macroName, cts);
            }

            string errors = await pane.Aeb0gj(ignoreErrors, cts);
            if (!string.IsNullOrEmpty(errors) && !ignoreErrors)
            {
                return errors;
            }
            string macroErrors = await pane.Ae1yg5k(ignoreErrors, cts);
            return string.IsNullOrEmpty(errors) ? macroErrors : string.IsNullOrEmpty(macroErrors) ? errors : errors + Environment.NewLine + macroErrors;
        }

        #endregion

        #region the pane's pivot and command state (raldaDex.paneWin.cs: Aeqbx, AejW7v9j, Ae5q2xJb)

        /// <summary>
        /// The pivot page the pane refreshes (Aeqbx): its view, grouping bars and result list. Set
        /// by the page that shows a pivot; none is open until then.
        /// </summary>
        internal static AePivotPage Ae2kJWb = new AePivotPage();

        /// <summary>Name of the data the open pivot shows; null while no pivot is open.</summary>
        internal static string AeJWG8;

        /// <summary>Field and value keys the pivot refresh stores with the pivot state.</summary>
        internal static string AeJdf;
        internal static string AeJgcZ;

        /// <summary>States a command can end in (AeKqg1.AeG4bg).</summary>
        internal enum CommandEndState { Anon0 = 0, Anon9 = 9, Anon20 = 20 }

        /// <summary>The pane's command state: the pivot state and the state each command ended in.</summary>
        internal AeCommandState AeKqg1 { get; } = new AeCommandState();

        /// <summary>The pivot's data source, null while no pivot is open.</summary>
        internal AePivotSource Ae9xQ3x;

        /// <summary>The pane of the active workbook, the one busy with a step.</summary>
        internal static WorkbookPane AeBsY => Ae5vj1jK?.AekK1x8j;

        /// <summary>The key the pivot state is stored under: the data name and its fields.</summary>
        internal string Ae2q6(List<string> fields) => AeJWG8 + "|" + string.Join("|", fields ?? new List<string>());

        /// <summary>The fields of the open pivot's data source.</summary>
        internal List<string> Ae6qWj() => Ae9xQ3x?.Fields ?? new List<string>();

        /// <summary>The rows of the open pivot's data source.</summary>
        internal List<string> Ae1jWV() => Ae9xQ3x?.Rows ?? new List<string>();

        /// <summary>Stores the pivot state; false when there is none to store.</summary>
        internal bool AeEze(AePivotState state, bool persist, CancellationTokenSource cts)
        {
            if (state == null || cts.IsCancellationRequested)
            {
                return false;
            }
            if (persist)
            {
                AeKqg1.Saved = state;
            }
            return true;
        }

        /// <summary>Clears the command states before a pivot rerun.</summary>
        internal void AeqkKM(CancellationTokenSource cts) => AeKqg1.Clear();

        /// <summary>Reloads the pivot page after a rerun; false while no pivot is open.</summary>
        internal async Task<bool> Ae7YzBG5(bool reload, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested || Ae2kJWb.PivotView1 == null)
            {
                return false;
            }
            if (reload)
            {
                Ae9xQ3x?.RefreshData();
            }
            await Task.Yield();
            return true;
        }

        /// <summary>
        /// Runs a command through the active pane (its step handler) and returns "OK" when it
        /// ran without a message, else the message.
        /// </summary>
        internal async Task<string> AeqwKw(string command, CancellationTokenSource cts)
        {
            WorkbookPane pane = AekK1x8j;
            if (pane == null)
            {
                return g[48];
            }
            string result = await pane.Aeq9qvk(new List<string> { command }, true, cts);
            return string.IsNullOrEmpty(result) ? "OK" : result;
        }

        /// <summary>Runs a command as a step of the active pane, interactively or not; "OK" or the message.</summary>
        internal Task<string> AyY(string command, bool interactive, bool silent, CancellationTokenSource cts) => AeqwKw(command, cts);

        /// <summary>The same as AyY for the second command family of the NPD region.</summary>
        internal Task<string> AeP6M(string command, bool interactive, bool silent, CancellationTokenSource cts) => AeqwKw(command, cts);

        /// <summary>Forgets the command states (the NPD "clear" command).</summary>
        internal void AeD5bVH() => AeKqg1.Clear();

        /// <summary>The terms given, with the command's state appended as its own line.</summary>
        internal List<string> AeTt(string command, List<string> terms)
        {
            List<string> result = new List<string>(terms ?? new List<string>());
            result.Add(command + "=" + AeKqg1.AeG4bg(command).ToString(CultureInfo.InvariantCulture));
            return result;
        }

        /// <summary>Sets whether a step is being run and whether it has finished (the ribbon's running state).</summary>
        internal void AeC3(bool running, bool finished) => Ae1j1jky(running, finished);

        /// <summary>A table name written as "Name[...]" (a structured reference).</summary>
        internal static readonly System.Text.RegularExpressions.Regex Ae0kCq = new System.Text.RegularExpressions.Regex(@"^[^\[\]]+\[", System.Text.RegularExpressions.RegexOptions.Singleline);

        #endregion
    }
}

namespace PririTia
{
    /// <summary>The pivot page's controls the pane reads (aeCore.Ae2kJWb).</summary>
    internal class AePivotPage
    {
        internal AePivotView PivotView1;
        internal AeGroupingBar GroupingBar1 = new AeGroupingBar();
        internal AeGroupingBar GroupingBar2 = new AeGroupingBar();
        internal AeResultsList InterResultsList = new AeResultsList();
    }

    /// <summary>A pivot view: its data, columns and layout.</summary>
    internal class AePivotView
    {
        internal object DataSource;
        internal List<Syncfusion.Blazor.PivotView.PivotViewColumn> Columns = new List<Syncfusion.Blazor.PivotView.PivotViewColumn>();
        internal string Layout;

        /// <summary>The layout to keep across a reload.</summary>
        internal PivotViewData GetPersistData() => new PivotViewData { PivotView = Layout };
    }

    /// <summary>The pivot page's list of interim results, on its dispatcher.</summary>
    internal class AeResultsList
    {
        internal List<object> Items = new List<object>();
        internal System.Windows.Threading.Dispatcher Dispatcher => System.Windows.Threading.Dispatcher.CurrentDispatcher;

        /// <summary>Takes the input focus; true when there are results to focus.</summary>
        internal bool Focus() => Items.Count > 0;
    }

    internal class AeGroupingBar
    {
        internal AePivotView PivotView;
    }

    /// <summary>A pivot view's kept layout.</summary>
    internal class PivotViewData
    {
        internal string PivotView;
    }

    /// <summary>The pivot's data: its fields and rows.</summary>
    internal class AePivotSource
    {
        internal List<string> Fields = new List<string>();
        internal List<string> Rows = new List<string>();
        internal event Action Refreshed;

        internal void RefreshData() => Refreshed?.Invoke();
    }

    /// <summary>The state the pivot refresh keeps (AeCommandState.Ae7x3xkxg).</summary>
    internal class AePivotState
    {
        internal string Ae0VbY;
        internal List<string> AexY0 = new List<string>();
        internal string Ae6k3jByy;
        internal string Ae2B_String_Key;
        internal string Ae6BVc;
    }

    /// <summary>The pane's command state: the state each command ended in, the last command, the pivot state.</summary>
    internal class AeCommandState
    {
        private readonly Dictionary<string, int> states = new Dictionary<string, int>();
        private string last;

        internal AePivotState Ae7x3xkxg { get; } = new AePivotState();
        internal AePivotState Saved;

        /// <summary>The state the command last ended in (0 when it has not run); the command becomes the last one.</summary>
        internal int AeG4bg(string command)
        {
            last = command;
            return command != null && states.TryGetValue(command, out int state) ? state : 0;
        }

        /// <summary>The last command asked about.</summary>
        internal string Ae2y8V() => last;

        /// <summary>The pivot state to store.</summary>
        internal AePivotState Ae0Wb8gJg() => Ae7x3xkxg;

        internal void Clear()
        {
            states.Clear();
            last = null;
        }
    }
}
