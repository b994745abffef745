/*
 * Downloads report data for configured accounts and reshapes it into column tables. Ae3j8kv7v
 * fetches a CSV body and splits it into one string list per column; a quoted field can hold
 * delimiters, doubled quotes and line breaks. The three public methods share one flow: resolve an
 * account name from Pane settings, get an access token from ConstantContactAccounts, and call
 * per-report fetch helpers. They then pick and order the wanted columns by type code, append the
 * per-list or per-account results into one DataFrame, and turn every column name into a display
 * name. Each public method returns null when cancellation was already requested on entry.
 */
namespace PririTia.cyraRa
{
    using System;
    using System.Linq;
    using System.Text;
    using System.Collections.Generic;
    using System.Globalization;

    using System.Threading.Tasks;
    using System.Threading;
    using System.Net.Http;

    internal partial class Connector
    {

        /// <summary>
        /// Returns the CSV as columns rather than rows: the outer list holds one list per column,
        /// and index r in each inner list is row r. The first non-empty line is stored like any
        /// other row, so each column list starts with that line's field text. An empty field is
        /// stored as null. Rows with fewer fields are padded with null, and a column that first
        /// appears in a later row is back-filled with nulls, so all columns stay the same length.
        /// </summary>
        internal static async Task<List<List<string>>> Ae3j8kv7v(StringBuilder url, string accessToken, CancellationTokenSource cts)
        {
            // Both early exits return this empty list, so callers get zero columns rather than
            // null on cancellation or an empty response.
            List<List<string>> columns = new List<List<string>>();
            if (cts.IsCancellationRequested) { return columns; }

            // The request asks for "text/csv"; the body comes back as one string that is split
            // into lines below.
            var response = await raldaDex.SendRequestAsync("GET", url.ToString(), accessToken, null, "text/csv", null, false, 100, raldaDex.g[2494], cts).ConfigureAwait(false);
            if (string.IsNullOrEmpty(response)) { return columns; }

            char quote = '\"';
            string quoteText = quote.ToString();
            // Kept as an array so the matching loop below can handle a delimiter longer than one
            // character, though here it is a single comma.
            char[] delimiter = ",".ToCharArray();
            int delimiterLength = delimiter.Length;

            int columnCount = 0;
            int rowIndex = 0;
            int lineIndex = 0;
            bool pastFirstRow = false;
            // Splitting on each newline character separately leaves empty strings between a
            // carriage return and a line feed; the skip loops below step over these, along with
            // truly blank lines.
            string[] lines = response.Split(Environment.NewLine.ToCharArray());
            while (lineIndex < lines.Length)
            {
                // Blank entries are skipped before each row, so an empty line never becomes a row
                // of nulls.
                while (lineIndex < lines.Length && string.IsNullOrEmpty(lines[lineIndex])) { lineIndex += 1; }
                if (lineIndex < lines.Length)
                {
                    string line = lines[lineIndex];
                    char[] chars = line.ToCharArray();
                    int length = chars.Length;
                    int fieldStart = 0;
                    int columnIndex = 0;
                    bool inQuotes = false;
                    // The bound is re-read on every pass because the end-of-line branch can
                    // lengthen chars when a quoted field continues on the next line.
                    for (int i = 0; i < length; i++)
                    {
                        // Each quote flips the in-quotes state, so a doubled quote inside a quoted
                        // field flips it twice and leaves it unchanged.
                        if (chars[i] == quote)
                        {
                            inQuotes = !inQuotes;
                        }
                        int matched = 0;
                        // A delimiter only ends a field outside quotes; a comma inside a quoted
                        // field stays part of that field's text.
                        while (!inQuotes && matched < delimiterLength && chars[i + matched] == delimiter[matched])
                        {
                            matched++;
                            if (matched == delimiterLength)
                            {
                                // Adds a column the first time a row reaches this position. On a
                                // later row the new column gets rowIndex nulls first, so its
                                // entries still line up with the earlier rows.
                                while (columnIndex >= columnCount)
                                {
                                    List<string> newColumn = new List<string>();
                                    columns.Add(newColumn);
                                    columnCount++;
                                    if (pastFirstRow)
                                    {
                                        for (int k = 0; k < rowIndex; k++) { columns[columnIndex].Add(null); }
                                    }
                                }
                                // A delimiter right after the previous one, or at the start of the
                                // line, gives an empty field, which is stored as null rather than
                                // an empty string.
                                if (i > fieldStart)
                                {
                                    // A field that starts and ends with a quote loses both quotes,
                                    // and each doubled quote inside becomes one. For example,
                                    // "x,""y""" is stored as x,"y".
                                    if (chars[fieldStart] == quote && chars[i - 1] == quote)
                                    {
                                        string field = new string(chars, fieldStart + 1, i - fieldStart - 2).Replace(quoteText + quoteText, quoteText);
                                        columns[columnIndex].Add(field);
                                    }
                                    else { columns[columnIndex].Add(new string(chars, fieldStart, i - fieldStart)); }
                                }
                                else { columns[columnIndex].Add(null); }
                                columnIndex++;
                                // Moves i onto the last delimiter character so the loop's
                                // increment lands on the first character of the next field, and
                                // fieldStart points there.
                                i = (i + delimiterLength) - 1;
                                fieldStart = i + 1;
                            }
                        }
                        // Runs on the last character of the line, after any delimiter at that
                        // position has been handled, so it stores the final field of the row.
                        if (i + 1 >= length)
                        {
                            while (columnIndex >= columnCount)
                            {
                                List<string> lastColumn = new List<string>();
                                columns.Add(lastColumn);
                                columnCount++;
                                if (pastFirstRow)
                                {
                                    for (int k = 0; k < rowIndex; k++) { columns[columnIndex].Add(null); }
                                }
                            }
                            // An unclosed quote means the field goes on to the next line. The next
                            // non-empty line is appended with a newline between, and the for loop
                            // keeps scanning the longer text. Blank lines inside the quoted field
                            // are skipped and so do not appear in it.
                            if (inQuotes)
                            {
                                // lineIndex now points at the consumed continuation line, so the
                                // step after this row moves past it rather than reading it again
                                // as a new row.
                                lineIndex += 1;
                                while (lineIndex < lines.Length && string.IsNullOrEmpty(lines[lineIndex])) { lineIndex += 1; }
                                if (lineIndex < lines.Length)
                                {
                                    string nextLine = lines[lineIndex];
                                    if (nextLine is null) { nextLine = string.Empty; } else { line = line + Environment.NewLine + nextLine; }
                                    chars = line.ToCharArray();
                                    length = chars.Length;
                                }
                            }
                            else if (fieldStart >= length)
                            {
                                // Reached when the line ends with a delimiter: fieldStart already
                                // lies past the last character, so the trailing empty field is
                                // stored as null. For "1,2," the third column gets null.
                                columns[columnIndex].Add(null);
                            }
                            else if (chars[fieldStart] == quote && chars[length - 1] == quote)
                            {
                                // Same quote stripping as for a field ended by a delimiter, here
                                // measured to the end of the line.
                                string lastField = new string(chars, fieldStart + 1, length - fieldStart - 2).Replace(quoteText + quoteText, quoteText);
                                columns[columnIndex].Add(lastField);
                            }
                            else { columns[columnIndex].Add(new string(chars, fieldStart, length - fieldStart)); }
                        }
                    }
                    // columnIndex is the index of the last field written for this row, so each
                    // remaining column gets one null. For example, a row "1" under a three-column
                    // header adds null to columns 1 and 2.
                    while (columnIndex < columnCount - 1)
                    {
                        columnIndex++;
                        columns[columnIndex].Add(null);
                    }
                    // Skips blank entries to find out whether another row follows. Only rowIndex
                    // and pastFirstRow carry over, because the outer loop declares line, chars and
                    // the field counters afresh for the next row.
                    lineIndex += 1;
                    while (lineIndex < lines.Length && string.IsNullOrEmpty(lines[lineIndex])) { lineIndex += 1; }
                    if (lineIndex < lines.Length)
                    {
                        line = lines[lineIndex];
                        chars = line.ToCharArray();
                        length = chars.Length;
                        fieldStart = 0;
                        columnIndex = 0;
                        // rowIndex counts rows already stored, which is how many nulls a column
                        // first seen in a later row must receive.
                        rowIndex = rowIndex + 1;
                        pastFirstRow = true;
                    }
                }
            }
            // The value returned is the column lists built above.
            return columns;
        }

        /// <summary>
        /// Builds a status table for one account, or for every known account. Per-account results
        /// are appended into one DataFrame, with an account column first when all accounts are
        /// asked for. Failures become an error frame rather than an exception.
        /// </summary>
        public async Task<object> GetCampaignsStatusesAsync(string AeV9jgZ, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) { return null; }

            string mode = raldaDex.g[325];
            // The step setting overrides the default mode only when present. The check is repeated
            // below, so the hand-off to AeQ0q5g5k also happens only when the setting exists and
            // holds one of the two listed modes.
            if (Pane.StepSettings.ContainsKey(raldaDex.g[712])) { mode = (string)Pane.StepSettings[raldaDex.g[712]]; }
            if (Pane.StepSettings.ContainsKey(raldaDex.g[712]))
            {
                if (mode == raldaDex.g[2335] || mode == raldaDex.g[2336])
                {
                    return await AeQ0q5g5k(AeV9jgZ, cts);
                }
            }

            string account = raldaDex.g[325];
            // When the first setting is present, the account value is passed through
            // Pane.Ae7jb3gq.AewgK if it contains '!'. Without that setting the value is used
            // exactly as read.
            if (Pane.HasSetting(raldaDex.g[581]))
            {
                account = Pane.GetSetting(raldaDex.g[580]);
                if (account.Contains('!')) { account = await Pane.Ae7jb3gq.AewgK(account, cts); }
            }
            else { account = Pane.GetSetting(raldaDex.g[580]); }

            bool listOnly = Pane.IsSettingTrue(raldaDex.g[2495]);
            // An empty account name, or one starting with '*', is replaced by the default account.
            if (string.IsNullOrEmpty(account) || account.StartsWith('*'))
            { account = ConstantContactAccounts.GetDefaultAccount(); }

            bool allAccounts = false;
            List<string> accounts = new List<string>();
            // The all-accounts value expands to every stored name. With the list-only flag set,
            // the method returns just those names, with a leading '*' removed, and fetches
            // nothing.
            if (account == raldaDex.g[2331])
            {
                accounts = ConstantContactAccounts.GetAccountNames();
                allAccounts = true;
                if (listOnly)
                {
                    DataFrame accountTable = new DataFrame();
                    List<string> accountNames = new List<string>();
                    string name = null;
                    foreach (string entry in accounts)
                    {
                        if (entry.StartsWith('*'))
                        {
                            name = entry.Substring(1);
                            accountNames.Add(name);
                        }
                        else { accountNames.Add(entry); }
                    }
                    accountTable.addColumn(accountNames, raldaDex.g[1804]);
                    return accountTable.objects();
                }
            }
            else { accounts.Add(account); }

            // This check runs after the default-account fallback, so it only fires when that
            // fallback also yields an empty name.
            if (string.IsNullOrEmpty(account))
            {
                return raldaDex.ErrorFrame(raldaDex.g[2496]).objects();
            }

            DataFrame table = new DataFrame();
            try
            {
                int index;
                // Accounts are handled one at a time. A missing token turns only that account's
                // result into an error frame naming the account, and the loop goes on to the next
                // one.
                for (index = 0; index < accounts.Count; index++)
                {
                    account = accounts[index];
                    // A leading '*' is removed before the token lookup, so a name is stored and
                    // requested without it.
                    if (account.StartsWith('*')) { account = account.Substring(1); }
                    DataFrame accountResult = new DataFrame();
                    string accessToken = await ConstantContactAccounts.GetTokenAsync(account, false, cts);
                    if (string.IsNullOrEmpty(accessToken))
                    { accountResult = raldaDex.ErrorFrame(raldaDex.g[2339] + raldaDex.MessageSeparator + account); }
                    else { accountResult = await AeQ7vB1b(accessToken, cts); }

                    // rowCount is read before the account column is inserted, so the new column
                    // gets exactly one entry per result row.
                    int rowCount = accountResult.RowCount;
                    if (allAccounts)
                    {
                        List<string> accountColumn = new List<string>();
                        for (int i = 0; i < rowCount; i++) { accountColumn.Add(account); }
                        accountResult.InsertColumn(0, accountColumn, raldaDex.g[580]);
                    }

                    // The first result with rows becomes the table as it is. Later results go to
                    // Aeqgv7z, and a table still empty after an account is simply replaced by the
                    // next result.
                    if (table.RowCount == 0)
                    { table = accountResult; }
                    else
                    { table.Aeqgv7z(accountResult); }

                    // Progress is reported only in all-accounts mode. index is zero-based, so the
                    // message after the first account shows 0 out of the total count.
                    if (allAccounts)
                    { raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[2256] + index.ToString() + raldaDex.g[2259] + accounts.Count.ToString() + raldaDex.MessageSeparator + table.RowCount.ToString() + raldaDex.g[2342]); }

                    // Cancellation is checked after each account's result has been added, so an
                    // account already being fetched still finishes before the error frame is
                    // returned.
                    if (cts.IsCancellationRequested)
                    { return raldaDex.ErrorFrame(raldaDex.g[48]).objects(); }
                }

            }
            catch (Exception e)
            {
                // Any exception from a token lookup, fetch or merge ends the whole method with one
                // error frame built from the exception message.
                return raldaDex.ErrorFrame(raldaDex.g[2497] + raldaDex.MessageSeparator + e?.Message).objects();
            }

            // Column names are converted in place, and only after all accounts have been merged,
            // so the account column is renamed the same way.
            int columnIndex = 0;
            for (columnIndex = 0; columnIndex < table.ColumnNames.Count; columnIndex++)
            { table.ColumnNames[columnIndex] = raldaDex.DisplayNameFromSnakeCase(table.ColumnNames[columnIndex]); }
            return table.objects();

        }
        /// <summary>
        /// Builds a click report for the lists chosen in the settings. The list lookup gives a map
        /// from list id to list name. Then, for each list, one of three fetch helpers runs, chosen
        /// by the report setting, and the per-list tables are appended into one result.
        /// </summary>
        public async Task<object> GetClicksAsync(string AeV9jgZ, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) { return null; }
            DataFrame table = new DataFrame();

            try
            {
                string account;
                // Account resolution matches GetBounceAsync. Unlike GetCampaignsStatusesAsync,
                // only a leading '*' falls back to the default account here; an empty name goes
                // straight to the token lookup.
                if (Pane.HasSetting(raldaDex.g[581]))
                {
                    account = Pane.GetSetting(raldaDex.g[580]);
                    if (account.Contains(raldaDex.g[190])) { account = await Pane.Ae7jb3gq.AewgK(account, cts); }
                }
                else { account = Pane.GetSetting(raldaDex.g[580]); }

                if (account.StartsWith('*')) { account = ConstantContactAccounts.GetDefaultAccount(); }

                string accessToken = await ConstantContactAccounts.GetTokenAsync(account, false, cts);
                if (string.IsNullOrEmpty(accessToken))
                { return raldaDex.ErrorTable(raldaDex.g[2339] + raldaDex.MessageSeparator + account); }

                string listSelection = Pane.GetSetting(raldaDex.g[2498]);
                string listFilter = Pane.GetSetting(raldaDex.g[2499]);
                bool includeExtra = Pane.IsSettingTrue(raldaDex.g[2500]);
                bool fullDetail = Pane.IsSettingTrue(raldaDex.g[2501]);
                string report = Pane.GetSetting(raldaDex.g[1405]);

                Dictionary<string, string> lists = new Dictionary<string, string>();
                // A single-item list with the selected value is passed to Aej6qX1w. The returned
                // table has one column per list, and each column's first value is used below as
                // that list's id.
                DataFrame listTable = await Aej6qX1w(accessToken, new List<string>() { listSelection }, false, cts);
                if (listTable.RowCount > 0)
                {
                    // A table whose only column carries the same name the loop below skips is used
                    // as the result as it is. lists stays empty, so no report is fetched.
                    if (listTable.ColumnNames.Count == 1 && listTable.ColumnNames[0] == raldaDex.g[172])
                    {
                        table = listTable;
                    }
                    else
                    {
                        string name = null, id = null;
                        // Each column that names a list becomes a lists entry. Null names, the
                        // selection column and the special column are skipped. A column is kept
                        // when the filter equals one fixed value or equals that column's own name.
                        for (int i = 0; i < listTable.ColumnNames.Count; i++)
                        {
                            name = listTable.ColumnNames[i];
                            if (!(name is null))
                            {
                                if (!(name == raldaDex.g[2498]))
                                {
                                    if (!(name == raldaDex.g[172]))
                                    {
                                        if (listFilter == raldaDex.g[2502] || listFilter == name)
                                        {
                                            if (listTable.AekqZX.ContainsKey(i))
                                            {
                                                id = listTable.AekqZX[i][0];
                                                // Lists are keyed by id. A repeated id throws from
                                                // Add, and the catch below returns an error table.
                                                lists.Add(id, name);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                string listId;
                // This report kind uses AeqGKW on a list-specific URL and then drops the first
                // column with one fixed name, when that column is present.
                if (report == raldaDex.g[2503])
                {
                    foreach (string key in lists.Keys)
                    {
                        listId = key;
                        StringBuilder url = new StringBuilder(EmailsUrl);
                        url.Append(raldaDex.g[2504]).Append(listId);
                        url.Append(raldaDex.g[2505]);
                        DataFrame reportTable = await AeqGKW(accessToken, url.ToString(), fullDetail, cts);

                        int dropIndex = -1;
                        for (int j = 0; j < reportTable.ColumnNames.Count; j++)
                        {
                            if (reportTable.ColumnNames[j] == raldaDex.g[2506])
                            {
                                dropIndex = j;
                                break;
                            }
                        }
                        if (dropIndex > -1) { reportTable.RemoveColumn(dropIndex); }

                        // Under the fixed filter value, results from several lists are merged, so
                        // a column holding the list name is put first to tell their rows apart. It
                        // gets one entry per row of the fetched table.
                        if (listFilter == raldaDex.g[2502])
                        {
                            List<string> listColumn = new List<string>();
                            for (int k = 0; k < reportTable.RowCount; k++) { listColumn.Add(lists[listId]); }
                            reportTable.InsertColumn(0, listColumn, raldaDex.g[2499]);
                        }

                        // As in the accounts loop, the first non-empty result is taken as it is
                        // and later ones go to Aeqgv7z.
                        if (table.RowCount == 0)
                        { table = reportTable; }
                        else
                        { table.Aeqgv7z(reportTable); }
                    }
                }
                else if (report == raldaDex.g[2507])
                {
                    // This report kind uses Ae3qGKG with a different URL segment and does not drop
                    // a column.
                    foreach (string key in lists.Keys)
                    {
                        listId = key;
                        StringBuilder url = new StringBuilder(EmailsUrl);
                        url.Append(raldaDex.g[2508]).Append(listId);
                        DataFrame reportTable = await Ae3qGKG(accessToken, url.ToString(), fullDetail, cts);

                        if (listFilter == raldaDex.g[2502])
                        {
                            List<string> listColumn = new List<string>();
                            for (int k = 0; k < reportTable.RowCount; k++) { listColumn.Add(lists[listId]); }
                            reportTable.InsertColumn(0, listColumn, raldaDex.g[2499]);
                        }

                        if (table.RowCount == 0)
                        { table = reportTable; }
                        else
                        { table.Aeqgv7z(reportTable); }
                    }
                }
                else
                {
                    // Optional columns added only when the include-extra setting is true. The last
                    // of them has the same name that the first report kind drops.
                    List<string> extraFields = new List<string>() { raldaDex.g[2509], raldaDex.g[2510], raldaDex.g[2511], raldaDex.g[2512], raldaDex.g[2506] };
                    foreach (string key in lists.Keys)
                    {
                        listId = key;
                        // Four base columns are always requested. Each report value below adds its
                        // own URL suffix and sometimes more column names. A report value matching
                        // none of the branches fetches the list URL with no suffix and keeps just
                        // the base four.
                        List<string> fields = new List<string>() { raldaDex.g[2469], raldaDex.g[2485], raldaDex.g[2487], raldaDex.g[2513] };
                        StringBuilder url = new StringBuilder(EmailsUrl);
                        url.Append(raldaDex.g[2504]).Append(listId);
                        if (report == raldaDex.g[2514])
                        { url.Append(raldaDex.g[2515]); }
                        else if (report == raldaDex.g[2516])
                        {
                            url.Append(raldaDex.g[2517]);
                            fields.AddRange(new List<string>() { raldaDex.g[2518] });
                        }
                        else if (report == raldaDex.g[2519])
                        {
                            url.Append(raldaDex.g[2520]);
                            fields.AddRange(new List<string>() { raldaDex.g[2518] });
                        }
                        else if (report == raldaDex.g[2521])
                        { url.Append(raldaDex.g[2522]); }
                        else if (report == raldaDex.g[2523])
                        {
                            url.Append(raldaDex.g[2524]);
                            fields.AddRange(new List<string>() { raldaDex.g[2518], raldaDex.g[2525] });
                        }
                        else if (report == raldaDex.g[2526])
                        { url.Append(raldaDex.g[2527]); }
                        else if (report == raldaDex.g[2528])
                        {
                            url.Append(raldaDex.g[2529]);
                            fields.AddRange(new List<string>() { raldaDex.g[2530] });
                        }
                        else if (report == raldaDex.g[2531])
                        {
                            url.Append(raldaDex.g[2532]);
                            fields.AddRange(new List<string>() { raldaDex.g[2533], raldaDex.g[2534] });
                        }
                        DataFrame reportTable = await AeJgv1z(accessToken, url.ToString(), fullDetail, cts);
                        DataFrame selected = new DataFrame();
                        // Columns are copied in the order of fields, not the fetched table's
                        // order. Type codes 1, 2 and 3 choose which of the three stores the values
                        // come from, and code 0 gives an empty column. Any other code adds nothing
                        // for that field, and since found is already true no empty column is added
                        // either.
                        foreach (string field in fields)
                        {
                            bool found = false;
                            for (int j = 0; j < reportTable.ColumnNames.Count; j++)
                            {
                                if (reportTable.ColumnNames[j] == field)
                                {
                                    found = true;
                                    if (reportTable.ColumnTypeCodes[j] == 1)
                                    {
                                        List<string> values = reportTable.AekqZX[j];
                                        // For this one field each matching value is replaced by a
                                        // paired display value. Values with no pair are kept as
                                        // they are.
                                        if (field == raldaDex.g[2533])
                                        {
                                            for (int k = 0; k < values.Count; k++)
                                            {
                                                if (values[k] == raldaDex.g[2535]) { values[k] = raldaDex.g[2536]; }
                                                else if (values[k] == raldaDex.g[1282]) { values[k] = raldaDex.g[2537]; }
                                                else if (values[k] == raldaDex.g[2538]) { values[k] = raldaDex.g[2539]; }
                                                else if (values[k] == raldaDex.g[2540]) { values[k] = raldaDex.g[1553]; }
                                                else if (values[k] == raldaDex.g[1196]) { values[k] = raldaDex.g[2541]; }
                                                else if (values[k] == raldaDex.g[2542]) { values[k] = raldaDex.g[1790]; }
                                                else if (values[k] == raldaDex.g[2543]) { values[k] = raldaDex.g[2544]; }
                                            }
                                            selected.addColumn(values, field);
                                            break;
                                        }
                                        else
                                        { selected.addColumn(values, field); }
                                        break;
                                    }
                                    else if (reportTable.ColumnTypeCodes[j] == 2)
                                    {
                                        selected.addColumn(reportTable.AeXqB5q[j], field);
                                        break;
                                    }
                                    else if (reportTable.ColumnTypeCodes[j] == 3)
                                    {
                                        selected.addColumn(reportTable.AeKZgX[j], field);
                                        break;
                                    }
                                    else if (reportTable.ColumnTypeCodes[j] != 0) { break; }
                                    else
                                    {
                                        selected.AddEmptyColumn(field);
                                        break;
                                    }
                                }
                            }
                            // A requested field missing from the fetched table still gets an empty
                            // column, so every list yields the same base column set before
                            // merging.
                            if (!found) { selected.AddEmptyColumn(field); }
                        }
                        // Extra columns are added in extraFields order, and only when present in
                        // the fetched table. Unlike the base fields, a missing extra field adds no
                        // empty column.
                        if (includeExtra)
                        {
                            foreach (string extraField in extraFields)
                            {
                                for (int j = 0; j < reportTable.ColumnNames.Count; j++)
                                {
                                    if (reportTable.ColumnNames[j] == extraField)
                                    {
                                        if (reportTable.ColumnTypeCodes[j] == 1)
                                        {
                                            selected.addColumn(reportTable.AekqZX[j], reportTable.ColumnNames[j]);
                                            break;
                                        }
                                        else if (reportTable.ColumnTypeCodes[j] == 2)
                                        {
                                            selected.addColumn(reportTable.AeXqB5q[j], reportTable.ColumnNames[j]);
                                            break;
                                        }
                                        else if (reportTable.ColumnTypeCodes[j] == 3)
                                        {
                                            selected.addColumn(reportTable.AeKZgX[j], reportTable.ColumnNames[j]);
                                            break;
                                        }
                                        else if (reportTable.ColumnTypeCodes[j] != 0) { break; }
                                        else
                                        {
                                            selected.AddEmptyColumn(reportTable.ColumnNames[j]);
                                            break;
                                        }
                                    }
                                }
                            }
                        }

                        if (listFilter == raldaDex.g[2502])
                        {
                            List<string> listColumn = new List<string>();
                            // The list-name column is sized from the fetched table's row count,
                            // while selected may hold shorter columns; PadToLongestColumn below
                            // runs after this insert.
                            for (int k = 0; k < reportTable.RowCount; k++) { listColumn.Add(lists[listId]); }
                            selected.InsertColumn(0, listColumn, raldaDex.g[2499]);
                        }

                        selected.PadToLongestColumn();

                        if (table.RowCount == 0)
                        { table = selected; }
                        else
                        { table.Aeqgv7z(selected); }
                    }
                }

            }
            catch (Exception e)
            { return raldaDex.ErrorFrame("Error: " + e?.Message).objects(); }

            // Display names are applied once at the end, to the merged table or to the list-lookup
            // table passed through above.
            int columnIndex = 0;
            for (columnIndex = 0; columnIndex < table.ColumnNames.Count; columnIndex++)
            { table.ColumnNames[columnIndex] = raldaDex.DisplayNameFromSnakeCase(table.ColumnNames[columnIndex]); }

            return table.objects();
        }

        /// <summary>
        /// Builds a bounce report for one account over a date window, then optionally joins list
        /// names, per-row dates and activity columns onto it. Unlike the other two public methods,
        /// an exception here is logged and the method returns null rather than an error frame.
        /// </summary>
        public async Task<object> GetBounceAsync(string AeV9jgZ, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) { return null; }
            DataFrame table = new DataFrame();

            try
            {
                string account;
                if (Pane.HasSetting(raldaDex.g[581]))
                {
                    account = Pane.GetSetting(raldaDex.g[580]);
                    if (account.Contains(raldaDex.g[190])) { account = await Pane.Ae7jb3gq.AewgK(account, cts); }
                }
                else { account = Pane.GetSetting(raldaDex.g[580]); }

                if (account.StartsWith('*')) { account = ConstantContactAccounts.GetDefaultAccount(); }

                string accessToken = await ConstantContactAccounts.GetTokenAsync(account, false, cts);
                if (string.IsNullOrEmpty(accessToken))
                { return raldaDex.ErrorTable(raldaDex.g[2339] + raldaDex.MessageSeparator + account); }

                bool withDetails = Pane.IsSettingTrue(raldaDex.g[2545]);
                bool withActivity = Pane.IsSettingTrue(raldaDex.g[2546]);
                bool withListNames = Pane.IsSettingTrue(raldaDex.g[2547]);

                string startText = null;
                string endText = null;
                string period = Pane.GetSetting(raldaDex.g[1414]);
                DateTime startDate = DateTime.Today;
                DateTime endDate = DateTime.Now;
                // A non-empty period setting picks a preset window of local-midnight dates
                // converted to UTC. An unrecognised period leaves both texts null, so the fetch
                // gets no date bounds.
                if (!string.IsNullOrEmpty(period))
                {
                    // In this preset only the start is sent: local midnight today. A null endText
                    // leaves the window open-ended.
                    if (period == raldaDex.g[423])
                    { startDate = startDate.ToUniversalTime(); startText = startDate.ToString(raldaDex.g[2548], CultureInfo.InvariantCulture); }
                    else if (period == raldaDex.g[424])
                    {
                        // This preset runs from midnight one day before today to midnight today,
                        // so both bounds are sent.
                        startDate = DateTime.Today; startDate = startDate.AddDays(-1);
                        endDate = DateTime.Today;
                        startDate = startDate.ToUniversalTime(); startText = startDate.ToString(raldaDex.g[2548], CultureInfo.InvariantCulture);
                        endDate = endDate.ToUniversalTime(); endText = endDate.ToString(raldaDex.g[2548], CultureInfo.InvariantCulture);
                    }
                    else if (period == raldaDex.g[2549])
                    {
                        // The 7-, 14- and 30-day presets count back from today's midnight and send
                        // only a start.
                        startDate = DateTime.Today; startDate = startDate.AddDays(-7);
                        startDate = startDate.ToUniversalTime(); startText = startDate.ToString(raldaDex.g[2548], CultureInfo.InvariantCulture);
                    }
                    else if (period == raldaDex.g[2550])
                    {
                        startDate = DateTime.Today; startDate = startDate.AddDays(-14);
                        startDate = startDate.ToUniversalTime(); startText = startDate.ToString(raldaDex.g[2548], CultureInfo.InvariantCulture);
                    }
                    else if (period == raldaDex.g[2551])
                    {
                        startDate = DateTime.Today; startDate = startDate.AddDays(-30);
                        startDate = startDate.ToUniversalTime(); startText = startDate.ToString(raldaDex.g[2548], CultureInfo.InvariantCulture);
                    }
                    else if (period == raldaDex.g[2552])
                    {
                        // This preset covers the whole previous calendar month: the end is the
                        // first day of the current month and the start is one month earlier.
                        endDate = new DateTime(startDate.Year, startDate.Month, 1); startDate = endDate.AddMonths(-1);
                        startDate = startDate.ToUniversalTime(); startText = startDate.ToString(raldaDex.g[2548], CultureInfo.InvariantCulture);
                        endDate = endDate.ToUniversalTime(); endText = endDate.ToString(raldaDex.g[2548], CultureInfo.InvariantCulture);
                    }
                }
                else
                {
                    // With no period, start and end values are read separately for the same key
                    // and passed by ref to Pane.AeJg2xY before parsing.
                    string startValue = await Pane.Ae6j4x3wq(raldaDex.g[953], cts);
                    string endValue = await Pane.Aejwz3v(raldaDex.g[953], cts);
                    Pane.AeJg2xY(ref startValue, ref endValue, raldaDex.g[953]);
                    if (!string.IsNullOrEmpty(startValue))
                    {
                        // DateTime.Parse uses the current culture and throws on text it cannot
                        // read. That exception reaches the catch below, which logs it and returns
                        // null.
                        startDate = DateTime.Parse(startValue);
                        startDate = startDate.ToUniversalTime(); startText = startDate.ToString(raldaDex.g[2548], CultureInfo.InvariantCulture);
                    }
                    if (!string.IsNullOrEmpty(endValue))
                    {
                        endDate = DateTime.Parse(endValue);
                        // An end date of today or later sends no end text, so the window stays
                        // open up to the present.
                        if (endDate < DateTime.Today)
                        {
                            endDate = endDate.ToUniversalTime();
                            endText = endDate.ToString(raldaDex.g[2548], CultureInfo.InvariantCulture);
                        }
                    }
                }

                // The fetch result is replaced below by a table with only the six listed fields,
                // in that order, chosen with the same type-code rules as in GetClicksAsync.
                table = await AekK6yJ(accessToken, startText, endText, withDetails, cts);
                List<string> fieldNames = new List<string>()
                    { raldaDex.g[699], raldaDex.g[2437],raldaDex.g[2553],raldaDex.g[2554], raldaDex.g[2555], raldaDex.g[2498] };

                DataFrame selected = new DataFrame();
                foreach (string field in fieldNames)
                {
                    bool found = false;
                    for (int i = 0; i < table.ColumnNames.Count; i++)
                    {
                        if (table.ColumnNames[i] == field)
                        {
                            found = true;
                            if (table.ColumnTypeCodes[i] == 1)
                            {
                                selected.addColumn(table.AekqZX[i], field);
                                break;
                            }
                            else if (table.ColumnTypeCodes[i] == 2)
                            {
                                selected.addColumn(table.AeXqB5q[i], field);
                                break;
                            }
                            else if (table.ColumnTypeCodes[i] == 3)
                            {
                                selected.addColumn(table.AeKZgX[i], field);
                                break;
                            }
                            else if (table.ColumnTypeCodes[i] != 0) { break; }
                            else
                            {
                                selected.AddEmptyColumn(field);
                                break;
                            }
                        }
                    }
                    if (!found) { selected.AddEmptyColumn(field); }
                }
                selected.PadToLongestColumn();
                table = selected;

                raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[2556] + table.RowCount.ToString());

                // The list-id column is looked up by name. Its values go to Aej6qX1w, and the list
                // table is joined back on that single key through AeXv0q8z.
                if (withListNames)
                {
                    int listColumn = -1;
                    for (int j = 0; j < table.ColumnNames.Count; j++)
                    {
                        if (table.ColumnNames[j] == raldaDex.g[2498])
                        {
                            listColumn = j;
                            break;
                        }
                    }
                    if (listColumn > -1)
                    {
                        List<string> listIds = table.AekqZX[listColumn];
                        DataFrame listTable = await Aej6qX1w(accessToken, listIds, true, cts);
                        List<string> keyFields = new List<string>() { raldaDex.g[2498] };
                        table.AeXv0q8z(listTable, keyFields, null);
                    }
                    // This block sits inside the list-names branch, so the per-row date column is
                    // only added when list names were also requested.
                    if (withDetails)
                    {
                        int dateColumn = -1;
                        for (int k = 0; k < table.ColumnNames.Count; k++)
                        {
                            if (table.ColumnNames[k] == raldaDex.g[2557])
                            {
                                dateColumn = k;
                                break;
                            }
                        }
                        // One nullable date per row, all null at first. When the named column is
                        // absent the column is still added, filled with nulls.
                        List<DateTime?> dates = new List<DateTime?>(new DateTime?[table.RowCount]);
                        if (dateColumn > -1)
                        {
                            for (int row = 0; row < table.RowCount; row++)
                            {
                                // Reads positions 3 and 6 of AekqZX directly, not by name, so this
                                // depends on the column order left by the selection and the join
                                // above. AeQqZK is awaited once per matching row, one row at a
                                // time.
                                if (table.AekqZX[3][row] == raldaDex.g[2558])
                                {
                                    dates[row] = await AeQqZK(accessToken, table.AekqZX[6][row], cts);
                                }
                            }
                        }
                        table.addColumn(dates, raldaDex.g[2559]);
                    }
                }

                if (withActivity)
                {
                    // Activity is fetched with the same start and end texts, reduced to nine
                    // fields with the same type-code rules, padded, and joined on the list-id key.
                    DataFrame activity = await AeJXJB(accessToken, startText, endText, cts);
                    List<string> activityFields = new List<string>()
                        { raldaDex.g[2498],raldaDex.g[2514],raldaDex.g[2516],raldaDex.g[2523],raldaDex.g[2526], raldaDex.g[2528], raldaDex.g[2560], raldaDex.g[2531], raldaDex.g[2561] };
                    DataFrame activitySelected = new DataFrame();

                    foreach (string activityField in activityFields)
                    {
                        bool matched = false;
                        for (int m = 0; m < activity.ColumnNames.Count; m++)
                        {
                            if (activity.ColumnNames[m] == activityField)
                            {
                                matched = true;
                                if (activity.ColumnTypeCodes[m] == 1)
                                {
                                    activitySelected.addColumn(activity.AekqZX[m], activityField);
                                    break;
                                }
                                else if (activity.ColumnTypeCodes[m] == 2)
                                {
                                    activitySelected.addColumn(activity.AeXqB5q[m], activityField);
                                    break;
                                }
                                else if (activity.ColumnTypeCodes[m] == 3)
                                {
                                    activitySelected.addColumn(activity.AeKZgX[m], activityField);
                                    break;
                                }
                                else if (activity.ColumnTypeCodes[m] != 0) { break; }
                                else { activitySelected.AddEmptyColumn(activityField); break; }
                            }
                        }
                        if (!matched) { activitySelected.AddEmptyColumn(activityField); }
                    }
                    activitySelected.PadToLongestColumn();
                    activity = activitySelected;
                    List<string> activityKeys = new List<string>() { raldaDex.g[2498] };
                    table.AeXv0q8z(activity, activityKeys, null);
                }

                // Renaming happens after every join, so join keys are matched on the raw field
                // names before they become display names.
                int columnIndex = 0;
                for (columnIndex = 0; columnIndex < table.ColumnNames.Count; columnIndex++)
                { table.ColumnNames[columnIndex] = raldaDex.DisplayNameFromSnakeCase(table.ColumnNames[columnIndex]); }
                return table.objects();
            }
            catch (Exception e)
            {
                // The error is only logged. Execution then falls through to return null, which
                // callers get both for cancellation and for any failure here.
                raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[2562] + e?.Message);
            }
            return null;

        }

    }
}
