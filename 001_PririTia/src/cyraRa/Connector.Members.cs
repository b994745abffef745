using System;
using System.Collections.Generic;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace PririTia.cyraRa
{
    /// <summary>
    /// Members of the Constant Contact connector that its own pieces, its pickers and the engine's
    /// connector step use and that no piece declares.
    /// </summary>
    internal partial class Connector
    {
        #region shared state

        /// <summary>The pane whose step the connector runs; the settings of the step are its StepSettings.</summary>
        internal static WorkbookPane Pane { get; set; } = null;

        /// <summary>Token source of the editor call now running (DoWork); the pickers link to it.</summary>
        internal CancellationTokenSource Ae1xQv5v { get; set; } = new CancellationTokenSource();

        internal CancellationTokenSource AxisEditorCmdPrompt { get => Ae1xQv5v; set => Ae1xQv5v = value; }

        /// <summary>The argument lines of the function being edited.</summary>
        internal List<string> CurrentFunction { get => ArgumentLines; set => ArgumentLines = value; }

        /// <summary>False while an editor runs, true while a step runs (RunFunction).</summary>
        internal bool ActiveModalWindow { get => AeXk8v8y; set => AeXk8v8y = value; }

        /// <summary>Prefix of the step's own settings (the "ᴁ" entries of StepSettings).</summary>
        private const string ae = "ᴁ";

        public static string ServiceName { get; } = "Constant Contact";

        /// <summary>
        /// The operation path of the account's custom contact fields (under EmailsUrl); a product string
        /// that is not in the source, so the list reaches no service until it is given.
        /// </summary>
        internal static string AeCustomFieldsPath = string.Empty;

        /// <summary>Records that the connector is in use, for the request pacing.</summary>
        internal static class Activity
        {
            internal static void Ping()
            {
                if (Current != null)
                {
                    Current.LastRequestTime = DateTime.Now;
                }
            }
        }

        /// <summary>The pane's page popup under the name the editor chooser uses.</summary>
        internal static class FunctionDialog
        {
            internal static Task<List<string>> ShowAsync(string page, List<string> functionArgs, double width, double height, CancellationTokenSource cts)
                => Pane.OpenPageAsync(page, functionArgs, width, height, cts);
        }

        #endregion

        #region settings of the step

        internal string GetSetting(string name) => Pane.GetSetting(name);

        internal bool HasSetting(string name) => Pane.HasSetting(name);

        /// <summary>
        /// Value of a setting; a value that holds a reference ('!') is read from the workbook first.
        /// Empty when the setting is missing.
        /// </summary>
        private async Task<string> GetSettingValueAsync(string name, CancellationTokenSource cts)
        {
            string value = Pane.GetSetting(name);
            if (!string.IsNullOrEmpty(value) && value.Contains('!'))
            {
                value = await Pane.Ae7jb3gq.AewgK(value, cts);
            }
            return value;
        }

        /// <summary>
        /// Resolves a placeholder first, then treats the result as sheet and address split at the
        /// first g[190] and reads that cell of the active workbook; text without the separator comes
        /// back as resolved.
        /// </summary>
        internal string ReadCellReference(string reference, string format = null)
        {
            if (string.IsNullOrEmpty(reference))
                return string.Empty;
            var resolved = AeJXyY(reference) ?? string.Empty;
            int separator = resolved.IndexOf(aeCore.g[190]);
            if (separator < 0)
                return resolved;
            try
            {
                string sheetName = resolved.Substring(0, separator);
                if (sheetName.StartsWith(aeCore.g[174]))
                    sheetName = sheetName.Substring(1);
                if (sheetName.Contains(aeCore.g[168]))
                    sheetName = sheetName.Replace(aeCore.g[168], string.Empty);
                string address = resolved.Substring(separator + 1).ToUpper();
                if (address.Contains(aeCore.g[936]))
                    address = address.Substring(0, address.IndexOf(aeCore.g[936]));
                foreach (Microsoft.Office.Interop.Excel.Worksheet sheet in ((Microsoft.Office.Interop.Excel.Application)ExcelDna.Integration.ExcelDnaUtil.Application).ActiveWorkbook.Worksheets)
                {
                    if (sheet.Name.ToUpper() == sheetName.ToUpper())
                    {
                        Microsoft.Office.Interop.Excel.Range range = sheet.get_Range(address, address);
                        if (range == null)
                            return string.Empty;
                        object value = range.Value;
                        if (value == null || value.GetType().IsArray)
                            return string.Empty;
                        if (value.GetType() == typeof(string))
                            return (string)value;
                        if (value.GetType() == typeof(DateTime))
                            return ((DateTime)value).ToString(format);
                        return value.ToString();
                    }
                }
            }
            catch
            {
            }
            return resolved;
        }

        /// <summary>
        /// p unchanged unless it is wrapped in the g[170]/g[171] markers and names one of the step's
        /// own settings; then that setting's value (a list gives its first item).
        /// </summary>
        internal string AeJXyY(string p)
        {
            if (p.StartsWith(aeCore.g[170]) && p.EndsWith(aeCore.g[171]))
            {
                foreach (string key in Pane.StepSettings.Keys)
                {
                    if (key.StartsWith(ae) && p == aeCore.g[170] + key.Substring(1) + aeCore.g[171])
                    {
                        object o = Pane.StepSettings[key];
                        if (o is List<string> list)
                            return list.Count > 0 ? list[0] : null;
                        return o is string s ? s : o.ToString();
                    }
                }
            }
            return p;
        }

        /// <summary>Keeps only the step's own ("ᴁ") settings, before an editor loads its arguments.</summary>
        internal void Aeqwb2x()
        {
            Dictionary<string, object> kept = new Dictionary<string, object>();
            foreach (string key in Pane.StepSettings.Keys)
            {
                if (key != null && key.StartsWith(ae, StringComparison.Ordinal))
                {
                    kept.Add(key, Pane.StepSettings[key]);
                }
            }
            Pane.StepSettings.Clear();
            foreach (string key in kept.Keys)
            {
                Pane.StepSettings.Add(key, kept[key]);
            }
        }

        #endregion

        #region editor controls to argument lines (g[173] name g[174] value)

        internal bool AddArgument(string p, TextBox tb)
        {
            if (string.IsNullOrEmpty(tb.Text))
                return false;
            ArgumentLines.Add(raldaDex.g[173] + p + raldaDex.g[174] + tb.Text);
            return true;
        }

        internal bool AddArgument(string p, ComboBox cb)
        {
            if (string.IsNullOrEmpty(cb.Text))
                return false;
            ArgumentLines.Add(raldaDex.g[173] + p + raldaDex.g[174] + cb.Text);
            return true;
        }

        /// <summary>One line per selected item; false when nothing is selected.</summary>
        internal bool AddArgument(string p, ListBox lb)
        {
            if (lb.SelectedItems.Count == 0)
                return false;
            foreach (object item in lb.SelectedItems)
            {
                ArgumentLines.Add(raldaDex.g[173] + p + raldaDex.g[174] + lb.GetItemText(item));
            }
            return true;
        }

        internal void AddArgument(string p, RadioButton condition, RadioButton rb)
        {
            if (condition.Checked)
            {
                ArgumentLines.Add(raldaDex.g[173] + p + (rb.Checked ? raldaDex.g[2662] : raldaDex.g[2663]));
            }
        }

        internal void AddArgument(string p, RadioButton condition, TextBox tb)
        {
            if (condition.Checked)
            {
                ArgumentLines.Add(raldaDex.g[173] + p + raldaDex.g[174] + tb.Text);
            }
        }

        #endregion

        #region requests

        /// <summary>
        /// Pacing gate of the API calls: waits until 275 ms have passed since the last call (the
        /// wait the connector also makes after a rate-limit reply), then stamps the time. Only a
        /// running step (AeXk8v8y) is paced.
        /// </summary>
        private async Task WaitForRateLimit()
        {
            if (AeXk8v8y)
            {
                TimeSpan remaining = LastRequestTime.AddMilliseconds(275) - DateTime.Now;
                if (remaining > TimeSpan.Zero)
                {
                    await Task.Delay(remaining);
                }
            }
            LastRequestTime = DateTime.Now;
        }

        /// <summary>
        /// Reads a paged list: each page is decoded whole (g[325]) and appended; the next page is
        /// the link under _links.next. Without keepNested the nested detail columns (names the
        /// decoder joins with '.') are dropped. An error reply gives a one-cell error table.
        /// </summary>
        private async Task<DataFrame> AeReadPages(string AeJV7z3j, string url, bool keepNested, CancellationTokenSource cts)
        {
            DataFrame q = new DataFrame();
            string next = url;
            try
            {
                while (!string.IsNullOrEmpty(next))
                {
                    if (cts.IsCancellationRequested)
                        return raldaDex.ErrorFrame(raldaDex.g[48]);
                    await WaitForRateLimit();
                    string response = await raldaDex.SendRequestAsync("GET", next, AeJV7z3j, null, "application/json", null, false, 100, "Error: ", cts).ConfigureAwait(false);
                    if (string.IsNullOrEmpty(response)) { return q; }
                    else if (response.StartsWith("!" + "too many re")) { await Task.Delay(275); continue; }
                    else if (response.StartsWith("!")) { return raldaDex.ErrorFrame("Error: " + response); }

                    DataFrame x = new DataFrame(AeVJJv.JsonDecode(response, raldaDex.g[325]), true);
                    if (q.RowCount == 0) { q = x; } else { q.Aeqgv7z(x); }

                    string requested = next;
                    next = null;
                    using (JsonDocument d = JsonDocument.Parse(response))
                    {
                        JsonElement r = d.RootElement;
                        if (r.ValueKind == JsonValueKind.Object && r.TryGetProperty("_links", out JsonElement links) && links.ValueKind == JsonValueKind.Object
                            && links.TryGetProperty("next", out JsonElement link) && link.ValueKind == JsonValueKind.Object && link.TryGetProperty(raldaDex.g[2584], out JsonElement href))
                        {
                            next = new Uri(new Uri(requested), href.ToString()).AbsoluteUri;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                return raldaDex.ErrorFrame("Error: " + ex?.Message);
            }
            if (!keepNested)
            {
                for (int c = q.ColumnNames.Count - 1; c >= 0; c--)
                {
                    if (q.ColumnNames[c] != null && q.ColumnNames[c].Contains('.'))
                        q.RemoveColumn(c);
                }
            }
            return q;
        }

        /// <summary>List report; nested detail columns kept only when full detail is asked for.</summary>
        private Task<DataFrame> AeqGKW(string AeJV7z3j, string url, bool fullDetail, CancellationTokenSource cts)
            => AeReadPages(AeJV7z3j, url, fullDetail, cts);

        private Task<DataFrame> Ae3qGKG(string AeJV7z3j, string url, bool fullDetail, CancellationTokenSource cts)
            => AeReadPages(AeJV7z3j, url, fullDetail, cts);

        private Task<DataFrame> AeJgv1z(string AeJV7z3j, string url, bool fullDetail, CancellationTokenSource cts)
            => AeReadPages(AeJV7z3j, url, fullDetail, cts);

        /// <summary>
        /// Reads one item (a contact list by id) into slot index of requestStates; with AeQKw0x its
        /// nested detail columns are kept. A failed read leaves the slot null so the collector
        /// skips it.
        /// </summary>
        private async Task AejgkG(int index, string AeJV7z3j, string id, bool AeQKw0x, CancellationTokenSource cts)
        {
            DataFrame item = null;
            try
            {
                StringBuilder url = new StringBuilder(EmailsUrl);
                url.Append(raldaDex.g[2504]).Append(id);
                item = await AeReadPages(AeJV7z3j, url.ToString(), AeQKw0x, cts);
            }
            catch { }
            requestStates[index] = item;
        }

        /// <summary>Date (g[2557]) of one item, read from the item's own page; null when it has none.</summary>
        private async Task<DateTime?> AeQqZK(string AeJV7z3j, string id, CancellationTokenSource cts)
        {
            if (string.IsNullOrEmpty(id))
                return null;
            DataFrame item = await AeReadPages(AeJV7z3j, SummaryReportsUrl + id, true, cts);
            for (int c = 0; c < item.ColumnNames.Count; c++)
            {
                if (item.ColumnNames[c] == raldaDex.g[2557] && item.RowCount > 0)
                {
                    List<DateTime?> dates = item.AeQ1wjJ(c, raldaDex.g[2548]);
                    return dates.Count > 0 ? dates[0] : null;
                }
            }
            return null;
        }

        /// <summary>
        /// Activity summaries: every page of the summary reports. The start and end modes the
        /// step sets (g[2565] or g[2502]) are not part of the request the code shows.
        /// </summary>
        private Task<DataFrame> AeJY4x0z(string token, string endMode, string startMode, CancellationTokenSource cts)
            => AeReadPages(token, SummaryReportsUrl, true, cts);

        /// <summary>Custom contact fields of the account: field name to the header the export uses.</summary>
        internal async Task<Dictionary<string, string>> AeQG2ky(string connection, CancellationTokenSource cts)
        {
            Dictionary<string, string> fields = new Dictionary<string, string>();
            string token = await ConstantContactAccounts.GetTokenAsync(connection, false, cts);
            if (string.IsNullOrEmpty(token))
                return fields;
            DataFrame table = await AeReadPages(token, EmailsUrl + AeCustomFieldsPath, true, cts);
            int nameColumn = -1, labelColumn = -1;
            for (int c = 0; c < table.ColumnNames.Count; c++)
            {
                if (table.ColumnNames[c] == "name") nameColumn = c;
                else if (table.ColumnNames[c] == "label") labelColumn = c;
            }
            if (nameColumn > -1 && labelColumn > -1)
            {
                List<string> names = table.ColumnAsText(nameColumn);
                List<string> labels = table.ColumnAsText(labelColumn);
                for (int r = 0; r < names.Count; r++)
                {
                    if (!string.IsNullOrEmpty(names[r]) && !fields.ContainsKey(names[r]))
                        fields.Add(names[r], labels[r]);
                }
            }
            return fields;
        }

        #endregion

        #region functions the step runs (RunFunction)

        /// <summary>Account the step names (g[580]), a reference read first, '*' the default one.</summary>
        private async Task<string> AeStepAccount(CancellationTokenSource cts)
        {
            string account = await GetSettingValueAsync(raldaDex.g[580], cts);
            if (string.IsNullOrEmpty(account) || account.StartsWith('*'))
                account = ConstantContactAccounts.GetDefaultAccount();
            return account;
        }

        /// <summary>getAccount: the account's details.</summary>
        private async Task<object> AeQ0q5g5k(string AeV9jgZ, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return null;
            string account = await AeStepAccount(cts);
            string token = await ConstantContactAccounts.GetTokenAsync(account, false, cts);
            if (string.IsNullOrEmpty(token))
                return raldaDex.ErrorFrame(raldaDex.g[2339] + raldaDex.MessageSeparator + account).objects();
            return (await AeQ7vB1b(token, cts)).objects();
        }

        /// <summary>Campaign statuses with their details (AekK6yJ with details, every status kept).</summary>
        private async Task<object> GetCampaignStatusDetailsAsync(string AeV9jgZ, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return null;
            string account = await AeStepAccount(cts);
            string token = await ConstantContactAccounts.GetTokenAsync(account, false, cts);
            if (string.IsNullOrEmpty(token))
                return raldaDex.ErrorFrame(raldaDex.g[2339] + raldaDex.MessageSeparator + account).objects();
            string ids = await GetSettingValueAsync(raldaDex.g[2358], cts);
            return (await AekK6yJ(token, ids, raldaDex.g[175], true, cts)).objects();
        }

        /// <summary>getCampaigns: campaigns, filtered to the step's start and end dates when given.</summary>
        private async Task<object> GetCampaignsAsync(string AeV9jgZ, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return null;
            string account = await AeStepAccount(cts);
            string token = await ConstantContactAccounts.GetTokenAsync(account, false, cts);
            if (string.IsNullOrEmpty(token))
                return raldaDex.ErrorFrame(raldaDex.g[2339] + raldaDex.MessageSeparator + account).objects();
            string start = await Pane.Ae6j4x3wq(raldaDex.g[953], cts);
            string end = await Pane.Aejwz3v(raldaDex.g[953], cts);
            Pane.AeJg2xY(ref start, ref end, raldaDex.g[953]);
            return (await AeJXJB(token, start, end, cts)).objects();
        }

        /// <summary>getContactLists: the lists the step names (g[2498]), read side by side.</summary>
        private async Task<object> GetContactListsAsync(string AeV9jgZ, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return null;
            string account = await AeStepAccount(cts);
            string token = await ConstantContactAccounts.GetTokenAsync(account, false, cts);
            if (string.IsNullOrEmpty(token))
                return raldaDex.ErrorFrame(raldaDex.g[2339] + raldaDex.MessageSeparator + account).objects();
            List<string> ids = Pane.GetSettingList(raldaDex.g[2498]);
            if (ids.Count == 0)
                return (await AeReadPages(token, EmailsUrl + raldaDex.g[2504], false, cts)).objects();
            return (await Aej6qX1w(token, ids, true, cts)).objects();
        }

        #endregion

        #region the date settings under the other version's names (Connector.Dates.cs)

        /// <summary>
        /// Names of the step's date settings as Connector.Dates.cs reads them; each is the setting its
        /// twin (Connector.QueryParameters.cs GetStartDate, the pane's date readers) reads.
        /// </summary>
        private static class Parameters
        {
            internal static string DateStaticValue => raldaDex.g[949];
            internal static string DateRelativeRange => raldaDex.g[950];
            internal static string DateString => raldaDex.g[951];
            internal static string ReturnedDateString => raldaDex.g[952];
            internal static string EndDateStaticValue => raldaDex.g[954];
            internal static string EndDateRelativeRange => raldaDex.g[955];
            internal static string EndDateString => raldaDex.g[956];
            internal static string EndDateReturnedDateString => raldaDex.g[957];
            internal static string AdjustmentCount => raldaDex.g[789];
            internal static string AdjustmentPeriod => raldaDex.g[961];
        }

        private string GetParameterValue(string name) => Pane.GetSetting(name);

        private string GetParameterValue(string name, string format) => Pane.GetSetting(name, format);

        /// <summary>Format a date read from a cell is written in (g[953]).</summary>
        private string DateReferenceFormat() => raldaDex.g[953];

        private string ResolveNamedReference(string reference) => AeJXyY(reference);

        /// <summary>A cell reference read as text, a date cell written in the given format.</summary>
        internal string ResolveCellReference(string cellReference, string format) => ReadCellReference(cellReference, format);

        #endregion
    }
}
