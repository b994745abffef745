/*
 * Fetches two kinds of contact-platform data into tables, and feeds a settings form with lists of
 * headers, step names and sheet names plus the argument lines built from its controls. Both async
 * fetchers resolve a connection from the pane's proxy-URL setting and get a token through
 * ConstantContactAccounts; they return an error table when the token is empty.
 * GetActivitySummariesAsync hands the token and two mode strings to AeJY4x0z. GetBlocksAsync POSTs
 * an export request, polls its status URL with growing delays, downloads the finished CSV, and can
 * cut the result down to requested columns. The AddArgument overloads append lines to the shared
 * ArgumentLines list, which depends on the state of the form controls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using ExcelDna.Integration;
using Excel = Microsoft.Office.Interop.Excel;

namespace PririTia.cyraRa
{
    partial class Connector
    {

        internal string Aev5jxY
        {
            get;
            set;
        }
        public string trackingkey
        {
            get;
            set;
        }

        /// <summary>
        /// Resolves a connection, gets a token, chooses two mode strings from the boolean filter
        /// settings and returns AeJY4x0z's frame converted by objects(); it returns null on
        /// cancellation or on any exception.
        /// </summary>
        public async Task<dynamic> GetActivitySummariesAsync(string AeV9jgZ, CancellationTokenSource cts)
        {
            // Cancellation is checked only once, before any settings are read, and it gives null
            // rather than an error table.
            if (cts.IsCancellationRequested)
            {
                return null;
            }

            DataFrame output = new DataFrame();
            try
            {

                string connection;
                // The check here uses a different option reader than the one GetBlocksAsync uses for the
                // same "inAPIKey" option. Both branches start from the same proxy URL value.
                if (Pane.HasSetting("inAPIKey"))
                {
                    // If the proxy value contains the g[190] marker, the value is replaced by
                    // whatever Pane.Ae7jb3gq.AewgK resolves it to; without the marker it is used
                    // as is.
                    connection = Pane.GetSetting("inProxyURL");
                    if (connection.Contains(raldaDex.g[190]))
                    {// reference token
                        connection = await Pane.Ae7jb3gq.AewgK(connection, cts);
                    }
                }
                else
                {
                    connection = Pane.GetSetting("inProxyURL");
                }
                // The whole value is discarded in favour of the default account, so any text after
                // the star does not pick the account.
                if (connection.StartsWith('*'))
                {// it's a connection name
                    connection = ConstantContactAccounts.GetDefaultAccount();
                }

                string token;
                // A null or empty token stops the call with an error table that names the
                // connection it tried.
                token = await ConstantContactAccounts.GetTokenAsync(connection, false, cts);
                if (string.IsNullOrEmpty(token))
                {
                    return raldaDex.ErrorTable(raldaDex.g[2339] + raldaDex.MessageSeparator + connection);
                }

                // Each flag independently swaps its mode from g[2565] to g[2502]; with both
                // settings off, both modes are g[2565].
                bool start = Pane.IsSettingTrue("inBoolFilter2");
                bool end = Pane.IsSettingTrue("inBoolFilter1");
                string startMode = raldaDex.g[2565];
                if (start)
                {
                    startMode = raldaDex.g[2502];
                }
                string endMode = raldaDex.g[2565];
                if (end)
                {
                    endMode = raldaDex.g[2502];
                }
                output = await AeJY4x0z(token, endMode, startMode, cts);
                // The row count is logged from the DataFrame before it is converted with
                // objects().
                raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[2566] + output.RowCount.ToString());
                return output.objects();
            }
            catch (Exception ex)
            {
                // Failures in token lookup, setting reads or AeJY4x0z all end here and are logged,
                // so the caller gets null both for a failure and for a cancelled start.
                raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[2562] + ex?.Message);
            }
            return null;
        }

        /// <summary>
        /// Starts an export job, waits until its status leaves the waiting values, downloads the
        /// result file and parses it as CSV into an aeTable, then optionally reorders and limits
        /// its columns to the inFilterCols list.
        /// </summary>
        public async Task<dynamic> GetBlocksAsync(string AeV9jgZ, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return null;
            }

            aeTable table = new aeTable();
            try {

                string connection;
                // Here the resolver branch runs only when the option is true, not merely set; both
                // branches read the same proxy URL.
                if (Pane.IsSettingTrue("inAPIKey"))
                {
                    connection = Pane.GetSetting("inProxyURL");
                    if (connection.Contains(raldaDex.g[190]))
                    {// reference token
                        connection = await Pane.Ae7jb3gq.AewgK(connection, cts);
                    }
                }
                else
                {
                    connection = Pane.GetSetting("inProxyURL");
                }
                if (connection.StartsWith('*'))
                {// it's a connection name
                    connection = ConstantContactAccounts.GetDefaultAccount();
                }

                string token = await ConstantContactAccounts.GetTokenAsync(connection, false, cts);
                if (string.IsNullOrEmpty(token))
                {
                    return raldaDex.ErrorTable(raldaDex.g[2339] + raldaDex.MessageSeparator + connection);
                }

                // build url
                List<string> filterColumns = Pane.GetSettingList("inFilterCols"); // get filter columns if defined
                // The request URL is EmailsUrl with the g[2568] suffix; the status URL and the
                // download URL are built separately further down.
                StringBuilder url = new StringBuilder();
                url.Append(EmailsUrl);
                url.Append(raldaDex.g[2568]);

                StringBuilder body = new StringBuilder();
                // The body is assembled as JSON text by hand: it opens with g[218], always
                // includes status, then optional fields, list_ids and segment_id, and is closed by
                // the "}" appended after them.
                body.Append(raldaDex.g[218]);
                string status = Pane.GetSetting("inStatus");
                // A missing or empty inStatus setting falls back to g[2565], so the status key is
                // never empty.
                if (string.IsNullOrEmpty(status)) { status = raldaDex.g[2565]; }
                body.Append("\"status\":\"" + status + "\"");
                if (filterColumns.Count > 0)
                {
                    List<string> fieldNames = new List<string>();
                    foreach (string column in filterColumns)
                    {
                        string fieldName = column;
                        // A column is cut at its first '-' and then at its first '/', so
                        // "name-first" and "addr/street" send "name" and "addr"; "a/b-c" is cut at
                        // '-' to "a/b" and then to "a".
                        if (fieldName.Contains('-')) { fieldName = fieldName.Substring(0, fieldName.IndexOf('-')); }
                        if (fieldName.Contains('/')) { fieldName = fieldName.Substring(0, fieldName.IndexOf('/')); }
                        // Columns that trim to the same field are sent once, in first-seen order.
                        if (!fieldNames.Contains(fieldName)) { fieldNames.Add(fieldName); }
                    }
                    body.Append(",\"fields\": [");
                    bool first = true;
                    foreach (string fieldName in fieldNames)
                    {
                        // The first flag keeps the array free of a leading comma: ["x","y"] rather
                        // than [,"x","y"].
                        if (!first) { body.Append(','); }
                        else
                        {
                            first = false;
                        }
                        body.Append("\"" + fieldName + "\"");
                    }
                    body.Append("]");
                }
                string listFilter = Pane.GetSetting("inListFilter");
                if (!string.IsNullOrEmpty(listFilter))
                {
                    // The whole inListFilter value goes in as a single element of list_ids, so one
                    // setting yields one list id.
                    body.Append(",\"list_ids\":[\"");
                    body.Append(listFilter + "\"]");
                }
                string segmentFilter = Pane.GetSetting("inSegmentFilter");
                if (!string.IsNullOrEmpty(segmentFilter))
                {
                    body.Append(",\"segment_id\":\"");
                    body.Append(segmentFilter + "\"");
                }
                body.Append("}");



                // Failures from here on return an error table from the inner catch; the outer
                // catch only covers setting reads and body building.
                try
                {

                    // Only the POST waits for the rate limit; the status polls and the file
                    // download below do not call it.
                    await WaitForRateLimit();


                    string response = await raldaDex.SendRequestAsync("POST", url.ToString(), token, null, "application/json", body.ToString(), false, 100, raldaDex.g[2572], cts).ConfigureAwait(false);
                    // An empty reply is rewritten in the '!' error form so that the single
                    // StartsWith check below handles both cases.
                    if (string.IsNullOrEmpty(response))
                    {
                        response = "!Error " + raldaDex.g[2573];
                    }
                    if (response.StartsWith('!')) { return raldaDex.ErrorFrame(raldaDex.g[2574] + response); }
                    string exportId = (string)JsonNode.Parse(response).AsObject()["export_uuid"];
                    string qStatus;
                    string statusUrl = EmailsUrl + raldaDex.g[2576] + exportId;
                    // qStatus is seeded with g[2577], which is also one of the two values that
                    // keep the poll loop running.
                    qStatus = raldaDex.g[2577];


                    // The delay starts at 5 ms and grows by 5000 ms per round until it passes
                    // 15000: waits run 5, 5005, 10005, 15005, 15005, ... ms.
                    JsonObject statusJson = null; int milliseconds = 5;

                    // The loop always runs at least once and repeats while the reported status is
                    // g[2577] or "pending"; any other status ends it, whether it signals success
                    // or not.
                    do
                    {
                        await Task.Delay(milliseconds); if (milliseconds < 15000) { milliseconds += 5000; }
                        string statusResponse = await raldaDex.SendRequestAsync("GET", statusUrl, token, null, "application/json", null, false, 100, cts).ConfigureAwait(false);
                        // An error reply to a poll returns at once and abandons the export.
                        if (statusResponse.StartsWith('!')) { return raldaDex.ErrorTable(raldaDex.g[2574] + statusResponse); }
                        statusJson = JsonNode.Parse(statusResponse).AsObject();
                        qStatus = (string)statusJson["status"];
                        // The percentage is only logged; if traits_percentage is absent the cast
                        // throws and the inner catch returns an error table.
                        double percentage = (double)statusJson["traits_percentage"];
                        raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[189] + qStatus + " " + percentage.ToString() + raldaDex.g[2579] + DateTime.Now.ToString("HH:mm:ss"));
                    }
                    while (qStatus == raldaDex.g[2577] || qStatus == "pending");

                    // Only g[2582] counts as success; any other final status is logged and
                    // returned as an error table below.
                    if (qStatus == raldaDex.g[2582])
                    {
                        // The file id is read from result.file.id of the last status reply and
                        // appended to SummaryReportsUrl to form the download address.
                        string id = (string)statusJson["result"]["file"]["id"];
                        string purl = SummaryReportsUrl + id;
                        // The "getstream" response goes through AeQ0qV3w to become a Stream; the
                        // using blocks dispose both the stream and its reader once the table is
                        // loaded.
                        using (Stream stream = raldaDex.AeQ0qV3w(await raldaDex.SendRequestAsync("GET", purl, token, null, "application/json", null, false, 100, "getstream", cts).ConfigureAwait(false)))
                        {
                            List<List<string>> outer = new List<List<string>>();

                            using (var reader = new StreamReader(stream))
                            {
                                // Rows are split on commas and dates are read with the yyyy-MM-dd
                                // pattern, and the same pattern is passed again when the rows are
                                // loaded into the table.
                                outer = raldaDex.Ae2kq(reader, ','.ToString(), "yyyy-MM-dd", false, false);
                                table.Ae3q9xJW(outer, true, "yyyy-MM-dd", new Dictionary<int, string>(), '.'.ToString(), ','.ToString());
                            }
                        }
                        // When the report is empty or no filter columns are set, the full table is
                        // returned unchanged.
                        if (table.RowCount > 0 && filterColumns.Count > 0)
                        {
                            // The map is built from the fixed pairs of Ae7jwZw and then the
                            // connection's custom fields; Dictionary.Add throws on a repeated key,
                            // and the inner catch turns that into an error table.
                            Dictionary<string, string> fieldMap = new Dictionary<string, string>();
                            List<Item> items = Ae7jwZw();
                            foreach (Item item in items) { fieldMap.Add(item.Key, item.Value); }
                            Dictionary<string, string> customFields = await Current.AeQG2ky(connection, cts);
                            foreach (string key in customFields.Keys) { fieldMap.Add(key, customFields[key]); }


                            aeTable filtered = new aeTable();
                            // The output columns follow the inFilterCols order, and a repeated
                            // entry gives a repeated column, unlike the de-duplicated field list
                            // sent in the request.
                            foreach (string column in filterColumns)
                            {
                                string columnName = column;
                             
                                // Names with no map entry are matched against the report headers
                                // exactly as written.
                                if (fieldMap.ContainsKey(columnName))
                                {// translate
                                    columnName = fieldMap[columnName];
                                }

                                bool found = false;
                                // The first header with this name and type code 1, 2 or 3 is
                                // taken; a matching header with any other code is skipped and the
                                // scan goes on.
                                for (int i = 0; i < table.ColumnNames.Count; i++)
                                {// column containing cast type                                  
                                    if (table.ColumnNames[i] == columnName)
                                    {// it's the column found in the headers of the report...
                                        // Code 1 copies from TextData, code 2 from NumberData and
                                        // code 3 from DateData.
                                        if (table.ColumnTypeCodes[i] == 1) {
                                            // it's int
                                            filtered.addColumn(table.TextData[i], columnName);
                                            found = true;
                                            break;
                                        }
                                        if (table.ColumnTypeCodes[i] == 2)
                                        {
                                            // it's double
                                            filtered.addColumn(table.NumberData[i], columnName);
                                            found = true;
                                            break;
                                        }
                                        if (table.ColumnTypeCodes[i] == 3)  
                                        {
                                            // it's DateTime
                                            filtered.addColumn(table.DateData[i], columnName);
                                            found = true;
                                            break;
                                        }
                                    }
                                }
                                if (!found)
                                {
                                    // An unmatched column still gets an empty column, so the
                                    // output always has one column per filter entry.
                                    filtered.AddEmptyColumn(columnName);
                                }
                            }
                            // The filtered table replaces the downloaded one, so columns not
                            // requested are dropped.
                            table = filtered;
                        }

                        

                        return table.objects();
                    }
                    // The status that ended the poll is both logged and returned in the error
                    // table.
                    raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[2574] + qStatus);
                    return raldaDex.ErrorTable(raldaDex.g[2574] + qStatus);

                }
                catch (Exception ex) { raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[2586] + ex?.Message); return raldaDex.ErrorTable(raldaDex.g[2587] + raldaDex.MessageSeparator + ex?.Message); }
            }
            catch (Exception ex)
            {
                // Only failures before the inner try reach here; the method then returns the
                // aeTable instance itself, still empty, rather than its objects() form.
                raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[2588] + ex?.Message);
            }
            return table;
        }

        /// <summary>
        /// Pairs of a field key and a report header. The keys must be unique, because GetBlocksAsync copies
        /// them into a dictionary with Add.
        /// </summary>
        public static List<Item> Ae7jwZw()
        {// map values to fields
            // A new list of 40 pairs is built on every call; GetBlocksAsync uses the first value
            // of each pair as the lookup key and the second as the report header it is translated
            // to.
            return new List<Item> {
                new Item(raldaDex.g[2469], raldaDex.g[2589]),
                new Item(raldaDex.g[2485], raldaDex.g[2590]),
                new Item(raldaDex.g[2487], raldaDex.g[2591]),
                new Item(raldaDex.g[2488], raldaDex.g[2592]),
                new Item(raldaDex.g[2593], raldaDex.g[2594]),
                new Item(raldaDex.g[2595], raldaDex.g[2596]),
                new Item(raldaDex.g[2597], raldaDex.g[2598]),
                new Item(raldaDex.g[2599], raldaDex.g[2600]),
                new Item(raldaDex.g[2601], raldaDex.g[2602]),
                new Item(raldaDex.g[2603], raldaDex.g[2604]),
                new Item(raldaDex.g[2605], raldaDex.g[2606]),
                new Item(raldaDex.g[2607], raldaDex.g[2608]),
                new Item(raldaDex.g[2609], raldaDex.g[2610]),
                new Item(raldaDex.g[2611], raldaDex.g[2612]),
                new Item(raldaDex.g[2613], raldaDex.g[2614]),
                new Item(raldaDex.g[2615], raldaDex.g[2616]),
                new Item(raldaDex.g[2617], raldaDex.g[2618]),
                new Item(raldaDex.g[2619], raldaDex.g[2620]),
                new Item(raldaDex.g[2621], raldaDex.g[2622]),
                new Item(raldaDex.g[2623], raldaDex.g[2624]),
                new Item(raldaDex.g[2625], raldaDex.g[2626]),
                new Item(raldaDex.g[2627], raldaDex.g[2628]),
                new Item(raldaDex.g[2629], raldaDex.g[2630]),
                new Item(raldaDex.g[2631], raldaDex.g[2632]),
                new Item(raldaDex.g[2633], raldaDex.g[2634]),
                new Item(raldaDex.g[2635], raldaDex.g[2636]),
                new Item(raldaDex.g[2637], raldaDex.g[2638]),
                new Item(raldaDex.g[2639], raldaDex.g[2640]),
                new Item(raldaDex.g[2641], raldaDex.g[2642]),
                new Item(raldaDex.g[2643], raldaDex.g[2644]),
                new Item(raldaDex.g[2645], raldaDex.g[2646]),
                new Item(raldaDex.g[2647], raldaDex.g[2648]),
                new Item(raldaDex.g[2649], raldaDex.g[2650]),
                new Item(raldaDex.g[2651], raldaDex.g[2652]),
                new Item(raldaDex.g[2653], raldaDex.g[2654]),
                new Item(raldaDex.g[2655], raldaDex.g[2656]),
                new Item(raldaDex.g[2657], raldaDex.g[2658]),
                new Item(raldaDex.g[2553], raldaDex.g[2659]),
                new Item(raldaDex.g[2555], raldaDex.g[2660]),
                new Item(raldaDex.g[2509], raldaDex.g[2661])
            };
        }

        /// <summary>
        /// Returns the column names of the pane's "ᴁ Current Table" in the order of its ColumnNames
        /// values.
        /// </summary>
        internal List<string> AeqQBX()
        {
            List<string> headers = new List<string>();
            foreach (string header in Pane.NamedTables["ᴁ Current Table"].ColumnNames.Values)
            {
                headers.Add(header);
            }
            return headers;
        }

        /// <summary>
        /// Lists the step settings whose keys start with the ae prefix; Substring(1) removes just
        /// the first character of each matching key.
        /// </summary>
        internal List<string> AeX7jwZ()
        {
            List<string> names = new List<string>();
            foreach (string key in Pane.StepSettings.Keys)
            {
                if (key.StartsWith(ae))
                {
                    names.Add(key.Substring(1));
                }
            }
            return names;
        }

        /// <summary>
        /// Lists the active workbook's sheet names, leaving out those that start with the ae
        /// prefix.
        /// </summary>
        internal List<string> Aex2j9wJ()
        {
            List<string> sheetNames = new List<string>();
            foreach (Excel.Worksheet sheet in ((Excel.Application)ExcelDnaUtil.Application).ActiveWorkbook.Worksheets)
            {
                if (!sheet.Name.StartsWith(ae))
                {
                    sheetNames.Add(sheet.Name);
                }
            }
            return sheetNames;
        }

        /// <summary>
        /// Finds a sheet by name with a case-insensitive comparison done through ToUpper and builds
        /// an aeTable from its used range; the first match wins, and null means no such sheet.
        /// </summary>
        private aeTable AeX2x2qB(string sheetName)
        {
            foreach (Excel.Worksheet sheet in ((Excel.Application)ExcelDnaUtil.Application).ActiveWorkbook.Worksheets)
            {
                if (sheet.Name.ToUpper() == sheetName.ToUpper())
                {
                    dynamic values = sheet.UsedRange.get_Value(Type.Missing);
                    // Excel returns a single value rather than an array for a one-cell range, and
                    // null for an empty one, so both give null instead of a table.
                    if (values == null || !values.GetType().IsArray)
                    {
                        return null;
                    }
                    return new aeTable(values, true);
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the headers of the named sheet, or an empty list when the name is null or empty,
        /// no sheet matches, or the sheet has no array data.
        /// </summary>
        internal List<string> AewGV(string sheetName)
        {
            List<string> headers = new List<string>();
            aeTable sheetTable = null;
            if (!string.IsNullOrEmpty(sheetName))
            {
                sheetTable = AeX2x2qB(sheetName);
            }
            if (sheetTable != null)
            {
                foreach (string header in sheetTable.ColumnNames.Values)
                {
                    headers.Add(header);
                }
            }
            return headers;
        }

        /// <summary>
        /// Reads a step setting as a list: a string becomes a one-item list, a List&lt;string&gt;
        /// is returned as is, and a missing key or any other type gives an empty list.
        /// </summary>
        private List<string> AeQB7xj(string name)
        {
            if (Pane.StepSettings.ContainsKey(name))
            {
                object value = Pane.StepSettings[name];
                if (value.GetType() == typeof(string))
                {
                    return new List<string> { (string)value };
                }
                if (value.GetType() == typeof(List<string>))
                {
                    // This is the stored list itself, so changes made by a caller change the
                    // setting.
                    return (List<string>)value;
                }
                return new List<string>();
            }
            return new List<string>();
        }

        /// <summary>
        /// Chooses an AddArgument overload from the exact runtime types of the condition and the
        /// control; unmatched types add nothing, and most paths return true.
        /// </summary>
        internal bool AddArgument(string parameter, object condition, object control)
        {
            // With no condition the control's value is added without any check; here the
            // single-control overload's result is returned.
            if (condition == null)
            {
                if (control.GetType() == typeof(TextBox))
                {
                    return AddArgument(parameter, (TextBox)control);
                }
                if (control.GetType() == typeof(DateTimePicker))
                {
                    return AddArgument(parameter, (DateTimePicker)control);
                }
                if (control.GetType() == typeof(ComboBox))
                {
                    return AddArgument(parameter, (ComboBox)control);
                }
                if (control.GetType() == typeof(ListBox))
                {
                    return AddArgument(parameter, (ListBox)control);
                }
            }
            else if (condition.GetType() == typeof(CheckBox))
            {
                // In the CheckBox and RadioButton branches the called overloads' results are
                // ignored and the method still returns true; a ListBox control adds nothing here.
                if (control.GetType() == typeof(TextBox))
                {
                    AddArgument(parameter, (CheckBox)condition, (TextBox)control);
                }
                else if (control.GetType() == typeof(DateTimePicker))
                {
                    AddArgument(parameter, (CheckBox)condition, (DateTimePicker)control);
                }
                else if (control.GetType() == typeof(ComboBox))
                {
                    AddArgument(parameter, (CheckBox)condition, (ComboBox)control);
                }
            }
            else if (condition.GetType() == typeof(RadioButton))
            {
                if (control.GetType() == typeof(RadioButton))
                {
                    AddArgument(parameter, (RadioButton)condition, (RadioButton)control);
                }
                else if (control.GetType() == typeof(TextBox))
                {
                    AddArgument(parameter, (RadioButton)condition, (TextBox)control);
                }
            }
            else if (condition.GetType() == typeof(List<object>))
            {
                // Every CheckBox and RadioButton in the list must be checked; items of other types
                // are ignored, so an empty list counts as all checked.
                bool allChecked = true;
                foreach (object item in (List<object>)condition)
                {
                    if (item.GetType() == typeof(CheckBox))
                    {
                        if (!((CheckBox)item).Checked)
                        {
                            allChecked = false;
                        }
                    }
                    else if (item.GetType() == typeof(RadioButton) && !((RadioButton)item).Checked)
                    {
                        allChecked = false;
                    }
                }
                if (allChecked)
                {
                    if (control.GetType() == typeof(TextBox))
                    {
                        return AddArgument(parameter, (TextBox)control);
                    }
                    if (control.GetType() == typeof(DateTimePicker))
                    {
                        return AddArgument(parameter, (DateTimePicker)control);
                    }
                    if (control.GetType() == typeof(ComboBox))
                    {
                        return AddArgument(parameter, (ComboBox)control);
                    }
                    if (control.GetType() == typeof(ListBox))
                    {
                        return AddArgument(parameter, (ListBox)control);
                    }
                }
            }
            // Reached by every path that did not return a single-control overload's result,
            // including unrecognised condition or control types.
            return true;
        }

        internal void AddArgument(string p, CheckBox cb, ComboBox tb)
        {
            if (cb.Checked)
            {
                // The line is g[173], the parameter name, g[174] and the combo box's current text,
                // in that order.
                ArgumentLines.Add(raldaDex.g[173] + p + raldaDex.g[174] + tb.Text);
            }
        }

        internal void AddArgument(string p, CheckBox cb, DateTimePicker tb)
        {
            if (cb.Checked)
            {
                ArgumentLines.Add(raldaDex.g[173] + p + raldaDex.g[174] + tb.Value.ToString(raldaDex.g[953]));
            }
        }

        internal void AddArgument(string p, CheckBox cb, TextBox tb)
        {
            if (cb.Checked)
            {
                string text = tb.Text;
                ArgumentLines.Add(raldaDex.g[173] + p + raldaDex.g[174] + text);
            }
        }

        /// <summary>
        /// Adds nothing when the check box is clear; otherwise rb1 wins if both are checked, and no
        /// line is added when neither is.
        /// </summary>
        internal void AddArgument(string p, CheckBox cb, RadioButton rb1, RadioButton rb2)
        {
            if (cb.Checked)
            {
                if (rb1.Checked)
                {
                    ArgumentLines.Add(raldaDex.g[173] + p + raldaDex.g[2662]);
                    return;
                }
                if (rb2.Checked)
                {
                    ArgumentLines.Add(raldaDex.g[173] + p + raldaDex.g[2663]);
                }
            }
        }

        /// <summary>
        /// Adds the picker's value formatted with g[953] without any condition and always reports
        /// success.
        /// </summary>
        internal bool AddArgument(string p, DateTimePicker tb)
        {
            ArgumentLines.Add(raldaDex.g[173] + p + raldaDex.g[174] + tb.Value.ToString(raldaDex.g[953]));
            return true;
        }
    }
}
