/*
 * Implements table steps of a workbook pane: ranking columns, reading JSON from a URL, importing a
 * file, loading a table from this or another workbook, find and replace in text columns, and
 * running a script, target or external program. Each step reads its parameters through GetSetting,
 * IsSettingTrue and GetSettingList. Each returns null when it has nothing to report, otherwise a
 * message string. The steps share the NamedTables entry "ᴁ Current Table": they read it, create it
 * empty when it is absent, or replace it with a new table. StepSettings holds state that lasts
 * between calls, such as the last request time used for throttling and stored column lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia;

public partial class WorkbookPane : INotifyPropertyChanged
{
    #region Table

    /// <summary>
    /// Replaces each chosen column of the current table with numeric ranks, one column at a time in
    /// the order they were listed. A flag picks columns by index or by header, and an unknown
    /// column ends the step with a message before any column changes. The scale setting sets how
    /// many buckets the ranks spread over, and the order setting can reverse the ordering. Text,
    /// number and date columns share the same ranking loop; columns with any other type code are
    /// left as they are.
    /// </summary>
    private async Task<string> RankStepAsync(string command, CancellationTokenSource cts)
    {
        // An absent current table is created empty, which then ends the step at the row check
        // below with no message.
        if (!NamedTables.ContainsKey("ᴁ Current Table"))
        {
            NamedTables.Add("ᴁ Current Table", new aeTable());
        }
        aeTable table = NamedTables["ᴁ Current Table"];
        // With no rows there is nothing to rank, so the step returns null and changes nothing.
        if (table.RowCount == 0)
        {
            return null;
        }
        SortedDictionary<int, string> headers = table.ColumnNames;
        SortedDictionary<int, int> columnTypes = table.ColumnTypeCodes;
        bool byIndex = IsSettingTrue(raldaDex.g[644]);
        List<int> columns = new List<int>();
        int columnCount = table.ColumnNames.Count;
        if (byIndex)
        {
            foreach (string column in GetSettingList(raldaDex.g[591]))
            {
                // Aexz2vB turns the listed text into a column index. Only indexes at or past the
                // column count are rejected here; a negative index passes and is later skipped by
                // the range check in the ranking loop.
                int index = raldaDex.Aexz2vB(column);
                if (index < columnCount)
                {
                    columns.Add(index);
                    continue;
                }
                // The message joins g[799] and the offending entry with MessageSeparator, and no
                // column has been ranked yet.
                return raldaDex.g[799] + raldaDex.MessageSeparator + column;
            }
        }
        else
        {
            foreach (string name in GetSettingList(raldaDex.g[590]))
            {
                bool found = false;
                int headerCount = headers.Count;
                for (int i = 0; i < headerCount; i++)
                {
                    // Header matching ignores case and takes the first match from index 0 upward,
                    // so of two headers that differ only in case, the lower index wins.
                    if (name.ToLower() == headers[i].ToLower())
                    {
                        found = true;
                        columns.Add(i);
                        break;
                    }
                }
                if (!found)
                {
                    return raldaDex.g[799] + raldaDex.MessageSeparator + name;
                }
            }
        }
        // A missing scale or order setting becomes empty text, which matches no named option, so
        // the defaults apply: ascending order and 100 buckets.
        string scale = GetSetting(raldaDex.g[800]) ?? string.Empty;
        string order = GetSetting(raldaDex.g[645]);
        if (order == null)
        {
            order = string.Empty;
        }
        bool descending = false;
        // Only the start of the order text is compared, and case is ignored.
        if (order.StartsWith(raldaDex.g[801], StringComparison.OrdinalIgnoreCase))
        {
            descending = true;
        }
        // Buckets set the rank range. Buckets equal to the row count give each non-tied position
        // its own rank, 4, 10 and 100 give ranks from 1 up to that number, and an unrecognised
        // scale keeps 100.
        int buckets = 100;
        if (scale.Equals(raldaDex.g[802], StringComparison.OrdinalIgnoreCase))
        {
            buckets = table.RowCount;
        }
        else if (scale.Equals(raldaDex.g[803], StringComparison.OrdinalIgnoreCase))
        {
            buckets = 4;
        }
        else if (scale.Equals(raldaDex.g[804], StringComparison.OrdinalIgnoreCase))
        {
            buckets = 10;
        }
        else if (scale.Equals(raldaDex.g[805], StringComparison.OrdinalIgnoreCase))
        {
            buckets = 100;
        }
        string error = null;
        List<int> sortOrder = new List<int>();
        foreach (int columnIndex in columns)
        {
            // Indexes outside the type table are skipped with no message.
            if (columnIndex < 0 || columnIndex >= columnTypes.Count)
            {
                continue;
            }
            if (columnTypes[columnIndex] == 1)
            {
                // The column is cloned, so Aev4z5zB, which takes the array by ref, works on a
                // copy, and the table's own column changes only through SetColumn below.
                string[] texts = (string[])table.GetTextColumn(columnIndex).Clone();
                // Aev4z5zB returns a list of row indexes. The loop reads the array position by
                // position and writes each rank to the row that sortOrder gives for that position.
                sortOrder = Aev4z5zB(ref texts, descending);
                int rowCount = sortOrder.Count;
                if (rowCount == 0)
                {
                    return null;
                }
                // A sort order that does not cover every row ends the step with g[806]; columns
                // ranked earlier keep their ranks.
                if (rowCount != texts.Length)
                {
                    return raldaDex.g[806];
                }
                double?[] ranks = new double?[texts.Length];
                // Position 0 always gets rank 1. Each later position either copies the rank of the
                // position before it, when both values are null or equal, or gets j times buckets
                // divided by the row count, plus one, so tied values share the rank of their first
                // position.
                ranks[sortOrder[0]] = 1.0;
                string previous = texts[0];
                for (int j = 1; j < ranks.Length; j++)
                {
                    string current = texts[j];
                    // Two nulls count as equal and a null never equals a value; string == is
                    // ordinal, so values that differ only in case get separate ranks.
                    if ((previous == null && current == null) || (previous != null && current != null && previous == current))
                    {
                        ranks[sortOrder[j]] = ranks[sortOrder[j - 1]];
                    }
                    else
                    {
                        // Example with 8 rows and 4 buckets: positions 1 to 7 give 1*4/8+1 and so
                        // on, that is 1, 2, 2, 3, 3, 4, 4, so the ranks run from 1 to 4. The long
                        // cast keeps j times buckets from overflowing int when both are large.
                        int rank = (int)((long)j * buckets / rowCount) + 1;
                        ranks[sortOrder[j]] = Convert.ToDouble(rank);
                    }
                    previous = current;
                }
                // The ranks replace the column as doubles, whatever its type was before.
                table.SetColumn(columnIndex, ranks);
            }
            else if (columnTypes[columnIndex] == 2)
            {
                // Same ranking as the text branch, applied to number columns; two null numbers
                // count as a tie.
                double?[] numbers = (double?[])table.GetNumberColumn(columnIndex).Clone();
                sortOrder = Aev4z5zB(ref numbers, descending);
                int rowCount = sortOrder.Count;
                if (rowCount == 0)
                {
                    return null;
                }
                if (rowCount != numbers.Length)
                {
                    return raldaDex.g[806];
                }
                double?[] ranks = new double?[numbers.Length];
                ranks[sortOrder[0]] = 1.0;
                double? previous = numbers[0];
                for (int k = 1; k < ranks.Length; k++)
                {
                    double? current = numbers[k];
                    if ((!previous.HasValue && !current.HasValue) || (previous.HasValue && current.HasValue && previous == current))
                    {
                        ranks[sortOrder[k]] = ranks[sortOrder[k - 1]];
                    }
                    else
                    {
                        int rank = (int)((long)k * buckets / rowCount) + 1;
                        ranks[sortOrder[k]] = Convert.ToDouble(rank);
                    }
                    previous = current;
                }
                table.SetColumn(columnIndex, ranks);
            }
            else if (columnTypes[columnIndex] == 3)
            {
                // Same ranking for date columns; DateTime equality compares ticks, so dates tie
                // only when their time parts match too.
                DateTime?[] dates = (DateTime?[])table.GetDateColumn(columnIndex).Clone();
                sortOrder = Aev4z5zB(ref dates, descending);
                int rowCount = sortOrder.Count;
                if (rowCount == 0)
                {
                    return null;
                }
                if (rowCount != dates.Length)
                {
                    return raldaDex.g[806];
                }
                double?[] ranks = new double?[dates.Length];
                ranks[sortOrder[0]] = 1.0;
                DateTime? previous = dates[0];
                for (int l = 1; l < ranks.Length; l++)
                {
                    DateTime? current = dates[l];
                    if ((!previous.HasValue && !current.HasValue) || (previous.HasValue && current.HasValue && previous == current))
                    {
                        ranks[sortOrder[l]] = ranks[sortOrder[l - 1]];
                    }
                    else
                    {
                        int rank = (int)((long)l * buckets / rowCount) + 1;
                        ranks[sortOrder[l]] = Convert.ToDouble(rank);
                    }
                    previous = current;
                }
                table.SetColumn(columnIndex, ranks);
            }
            // Cancellation is checked after each column. Columns already written by SetColumn are not
            // rolled back.
            if (cts.IsCancellationRequested)
            {
                // The yield makes the method continue asynchronously before it hands back the
                // cancellation text g[48].
                await Task.Yield();
                return raldaDex.g[48];
            }
            if (error != null)
            {
                break;
            }
        }
        // This is the same table object read at the start, now holding the ranked columns.
        NamedTables["ᴁ Current Table"] = table;
        return error;
    }

    /// <summary>
    /// Fetches text from the URL setting through Ae4w5g2w with the encoding setting, decodes it as
    /// JSON into a two-dimensional array, and replaces the current table with a table built from
    /// that array. The URL and the encoding must both be non-empty, or the step returns g[809]. The
    /// ignoreCache and replaceNAs flags passed to the fetch are fixed at false.
    /// </summary>
    private async Task<string> ReadJsonUrlStepAsync(string command, CancellationTokenSource cts)
    {
        if (!NamedTables.ContainsKey("ᴁ Current Table"))
        {
            NamedTables.Add("ᴁ Current Table", new aeTable());
        }
        _ = NamedTables["ᴁ Current Table"];
        string url = GetSetting(raldaDex.g[807]);
        bool ignoreCache = false;
        string encoding = GetSetting(raldaDex.g[808]);
        bool replaceNAs = false;
        if (string.IsNullOrEmpty(url) || string.IsNullOrEmpty(encoding))
        {
            return raldaDex.g[809];
        }
        string text = await raldaDex.Ae4w5g2w(this, url, ignoreCache, encoding, replaceNAs, cts);
        // On cancellation the fetched text is swapped for g[48] before the check below.
        if (cts.IsCancellationRequested)
        {
            text = raldaDex.g[48];
        }
        // Text that starts with '!' is treated as a message and returned without decoding, and the
        // current table stays as it was.
        if (!string.IsNullOrEmpty(text) && text.StartsWith(char.ToString('!')))
        {
            return text;
        }
        JsonTableDecoder aeStringFunctions = new JsonTableDecoder();
        // JsonDecode receives g[776] along with the text; the first dimension of its result holds
        // the rows.
        object[,] values = aeStringFunctions.JsonDecode(text, raldaDex.g[776]);
        aeTable table = new aeTable();
        // A null or zero-row result still replaces the current table, with an empty one. Otherwise
        // Ae0qkJ fills the table from the array, with its second argument true.
        if (values != null && values.GetLength(0) > 0)
        {
            table.Ae0qkJ(values, true);
        }
        NamedTables["ᴁ Current Table"] = table;
        return null;
    }

    /// <summary>
    /// Imports a file into the current table. Settings give the path, a file option, three flags,
    /// the file type and kind, an extra option and a column list, and a delimiter and numbered
    /// values are prepared for the readers that take them. An optional delay spaces out calls. Then
    /// one of four readers is chosen by type and kind, and each fills a new table that normally
    /// becomes the current table. If no branch matches, the current table is untouched and null is
    /// returned.
    /// </summary>
    private async Task<string> ImportFileStepAsync(string command, CancellationTokenSource cts)
    {
        string err = null;
        Dictionary<int, string> numberedValues = new Dictionary<int, string>();
        string path = GetSetting(raldaDex.g[810]);
        string fileOption = GetSetting(raldaDex.g[811]);
        bool firstFlag = IsSettingTrue(raldaDex.g[812]);
        bool secondFlag = IsSettingTrue(raldaDex.g[813]);
        bool thirdFlag = IsSettingTrue(raldaDex.g[814]);
        string fileType = GetSetting(raldaDex.g[815]);
        string fileKind = GetSetting(raldaDex.g[816]);
        string extraOption = GetSetting(raldaDex.g[817]);
        // The column list text comes from Ae0qw5xK and is parsed into integers further down.
        string columnList = Ae0qw5xK(raldaDex.g[818]);
        #region SetupCSV        

        string delimiter = GetSetting(raldaDex.g[746]);
        // When the delimiter setting names the custom option g[747], the actual text is read from
        // a second setting and then goes through the same name mapping.
        if (delimiter.Equals(raldaDex.g[747], StringComparison.OrdinalIgnoreCase))
        {
            delimiter = GetSetting(raldaDex.g[819]);
        }
        // Named delimiters map to a space, a comma, a tab, the g[754] text or Environment.NewLine,
        // each compared without case. Any other text is used as the delimiter as given.
        if (delimiter.Equals(raldaDex.g[750], StringComparison.OrdinalIgnoreCase))
        {
            delimiter = char.ToString(' ');
        }
        else if (delimiter.Equals(raldaDex.g[751], StringComparison.OrdinalIgnoreCase))
        {
            delimiter = char.ToString(',');
        }
        else if (delimiter.Equals(raldaDex.g[752], StringComparison.OrdinalIgnoreCase))
        {
            delimiter = '\t'.ToString();
        }
        else if (delimiter.Equals(raldaDex.g[753], StringComparison.OrdinalIgnoreCase))
        {
            delimiter = raldaDex.g[754];
        }
        else if (delimiter.Equals(raldaDex.g[755], StringComparison.OrdinalIgnoreCase))
        {
            delimiter = Environment.NewLine;
        }
        // Entries of the form number♦value become numberedValues; for example "3♦abc" stores "abc"
        // under 3. Entries with no ♦, or with a prefix that is not an integer, are skipped, and
        // the first entry for a number beats later duplicates. Only the first ♦ splits an entry,
        // so the value keeps any later ones.
        foreach (string entry in GetSettingList(raldaDex.g[820]))
        {
            if (entry.Contains('♦'))
            {
                bool parsed = int.TryParse(entry.AsSpan(0, entry.IndexOf('♦')), out var parameterNumber);
                string value = entry.Substring(entry.IndexOf('♦') + 1);
                if (parsed && !numberedValues.ContainsKey(parameterNumber))
                {
                    numberedValues.Add(parameterNumber, value);
                }
            }
        }
        string firstSetting = GetSetting(raldaDex.g[821]);
        string secondSetting = GetSetting(raldaDex.g[822]);
        #endregion SetupCSV

        #region Throttling
        string delayText = GetSetting(raldaDex.g[823]);
        int delay;
        // The throttle runs only when the delay setting parses as an integer; a missing or
        // non-numeric setting skips it.
        if (!string.IsNullOrEmpty(delayText) && int.TryParse(delayText, out delay))
        {
            string key = "ᴁ" + raldaDex.g[824];
            if (StepSettings.ContainsKey(key))
            {
                // A time stored in StepSettings overrides the AeJJwW field before the gap is
                // measured.
                AeJJwW = (DateTime)StepSettings[key];
            }
            // The last request time is kept in StepSettings, so spacing holds across calls that share
            // it. With a 1000 ms delay and the last request 300 ms ago, the wait is 700 ms. An
            // elapsed time of zero or less, or at least the delay, means no wait.
            double totalMilliseconds = (DateTime.Now - AeJJwW).TotalMilliseconds;
            int elapsed = (int)totalMilliseconds;
            if (elapsed > 0 && elapsed < delay)
            {
                delay -= elapsed;
                if (delay > 0)
                {
                    await Task.Delay(delay);
                }
            }
            // The time is recorded after any wait, so the next call measures from the end of this
            // call's delay.
            AeJJwW = DateTime.Now;
            if (StepSettings.ContainsKey(key))
            {
                StepSettings[key] = AeJJwW;
            }
            else
            {
                StepSettings.Add(key, AeJJwW);
            }
        }
        #endregion Throttling

        List<int> columns = new List<int>();
        if (!string.IsNullOrEmpty(columnList))
        {
            // Parts that do not parse as integers, empty ones included, are dropped; "1,x,3" gives
            // the list 1 and 3.
            foreach (string part in columnList.Split(',', StringSplitOptions.None))
            {
                int column = 0;
                if (int.TryParse(part, out column))
                {
                    columns.Add(column);
                }
            }
        }
        aeTable table;
        // The first matching branch wins. The file type is tested ordinally, so case matters,
        // against g[746] before the file kind is tried, and a type differing only in case falls
        // through to the later branches. Only the Aej8j2jw branch uses the column list.
        if (fileType.Equals(raldaDex.g[746], StringComparison.Ordinal))
        {
            table = new aeTable();
            err = await table.AeqVq4q(path, delimiter, fileOption, firstFlag, secondFlag, thirdFlag, numberedValues, firstSetting, secondSetting, cts);
            NamedTables["ᴁ Current Table"] = table;
        }
        else if (fileKind.Equals(raldaDex.g[585], StringComparison.OrdinalIgnoreCase))
        {
            table = new aeTable();
            err = await table.Ae6jK2xG(path, extraOption, cts);
            // Only this branch checks cancellation itself: it keeps the current table and returns
            // g[48]. The other branches store the new table whatever err holds.
            if (cts.IsCancellationRequested)
            {
                err = raldaDex.g[48];
            }
            else
            {
                NamedTables["ᴁ Current Table"] = table;
            }
        }
        else if (fileKind.Equals(raldaDex.g[825], StringComparison.Ordinal))
        {
            table = new aeTable();
            err = await table.AeQ2wb1q(path, fileOption, cts);
            NamedTables["ᴁ Current Table"] = table;
        }
        else if (fileType.Equals(raldaDex.g[826], StringComparison.Ordinal))
        {
            table = new aeTable();
            err = await table.Aej8j2jw(path, columns, fileOption, firstFlag, secondFlag, thirdFlag, numberedValues, firstSetting, secondSetting, cts);
            NamedTables["ᴁ Current Table"] = table;
        }
        return err;
    }

    /// <summary>
    /// Loads a named table into the current table, either from this workbook or from another one
    /// given by path. It can then save a copy under another name and store each column as a text
    /// list in StepSettings. The table name setting passes through AevWk first, and an empty result
    /// returns g[827].
    /// </summary>
    private async Task<string> LoadTableStepAsync(string command, CancellationTokenSource cts)
    {
        string tableName = GetSetting(raldaDex.g[637]);
        tableName = await AevWk(tableName, cts);
        if (string.IsNullOrEmpty(tableName))
        {
            return raldaDex.g[827];
        }
        string firstText = GetSetting(raldaDex.g[346]);
        string secondText = GetSetting(raldaDex.g[828]);
        bool firstFlag = IsSettingTrue(raldaDex.g[812]);
        bool secondFlag = IsSettingTrue(raldaDex.g[813]);
        string saveAsName = GetSetting(raldaDex.g[587]);
        bool storeColumns = IsSettingTrue(raldaDex.g[829]);
        string err = null;
        string workbookPath = GetSetting(raldaDex.g[830]);
        // An empty path, or one equal to WorkbookPath, reads the table through Ae7jb3gq without opening
        // another workbook.
        if (string.IsNullOrEmpty(workbookPath) || workbookPath == WorkbookPath)
        {
            // The table is read through Ae7jb3gq.AeqXXy with the two text settings and two flags,
            // and it replaces the current table directly.
            aeTable loaded = await Ae7jb3gq.AeqXXy(tableName, firstText, secondText, firstFlag, secondFlag, cts);
            NamedTables["ᴁ Current Table"] = loaded;
        }
        else
        {
            // A separate WorkbookModel is built for the path, using the Source and SourceName of
            // Ae7jb3gq, and is opened with updatePath false.
            WorkbookModel workbook = new WorkbookModel(this, Ae7jb3gq.Source, Ae7jb3gq.SourceName, workbookPath);
            raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[101]);
            err = await workbook.AeKBJy(updatePath: false, cts);
            // On failure the same file name is retried in the folder of WorkbookPath, and only the
            // second error is returned.
            if (err != null)
            {
                // Example: if WorkbookPath lies in folder A and the given path points into folder
                // B, the retry uses the file name from AeJzZy inside folder A.
                string fileName = raldaDex.AeJzZy(workbookPath);
                string alternatePath = raldaDex.CombinePath(Path.GetDirectoryName(WorkbookPath), fileName);
                workbook = new WorkbookModel(this, Ae7jb3gq.Source, Ae7jb3gq.SourceName, alternatePath);
                raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[831]);
                err = await workbook.AeKBJy(updatePath: false, cts);
                if (err != null)
                {
                    return err;
                }
            }
            // The sheet lists are read before AeqXXy is asked for the table. An error here returns
            // without changing the current table.
            err = await workbook.ReadSheetListsAsync(cts);
            if (err != null)
            {
                return err;
            }
            aeTable loadedTable = await workbook.AeqXXy(tableName, firstText, secondText, firstFlag, secondFlag, cts);
            NamedTables["ᴁ Current Table"] = loadedTable;
            // The workbook is closed only when OpenedByModel is set.
            if (workbook.OpenedByModel)
            {
                await workbook.AeK4qq(cts);
                workbook = null;
            }
        }
        // Any table already under the save name is removed first, so Add cannot meet a duplicate
        // key. A copy of the current table is then built column by column. Cloned arrays keep
        // element changes in the current table's columns out of the saved copy, and a column with
        // any other type code is copied as an empty column with its label.
        if (!string.IsNullOrEmpty(saveAsName))
        {
            NamedTables.Remove(saveAsName);
            aeTable current = NamedTables["ᴁ Current Table"];
            aeTable copy = new aeTable();
            int count = current.ColumnNames.Count;
            for (int i = 0; i < count; i++)
            {
                if (current.GetColumnType(i) == 1)
                {
                    string[] texts = (string[])current.GetTextColumn(i).Clone();
                    copy.addColumn(texts, current.GetColumnLabel(i));
                    continue;
                }
                if (current.GetColumnType(i) == 2)
                {
                    double?[] numbers = (double?[])current.GetNumberColumn(i).Clone();
                    copy.addColumn(numbers, current.GetColumnLabel(i));
                    continue;
                }
                if (current.GetColumnType(i) == 3)
                {
                    DateTime?[] dates = (DateTime?[])current.GetDateColumn(i).Clone();
                    copy.addColumn(dates, current.GetColumnLabel(i));
                    continue;
                }
                copy.AddEmptyColumn(current.GetColumnLabel(i));
            }
            NamedTables.Add(saveAsName, copy);
        }
        if (storeColumns)
        {
            // ColumnAsText gives every column as strings whatever its type, so number and date
            // columns are stored as text lists too.
            aeTable source = NamedTables["ᴁ Current Table"];
            int count2 = source.ColumnNames.Count;
            for (int i = 0; i < count2; i++)
            {
                // Each column goes into StepSettings under "ᴁ" plus its header, replacing any earlier
                // entry. When two headers are equal, the later column wins.
                string[] values = source.ColumnAsText(i);
                string key = "ᴁ" + source.GetColumnLabel(i);
                List<string> list = values.ToList();
                StepSettings.Remove(key);
                StepSettings.Add(key, list);
            }
        }
        return null;
    }

    /// <summary>
    /// Runs find and replace over text columns of the current table through ReplaceInColumns, with
    /// columns chosen by index or by exact header. Flags set case handling, substring matching,
    /// blank handling and a multiple mode, in which alternate find and replace settings can
    /// override the plain ones. The result table replaces the current table only when its Status is
    /// empty.
    /// </summary>
    private async Task<string> FindReplaceStepAsync(string command, CancellationTokenSource cts)
    {
        if (!NamedTables.ContainsKey("ᴁ Current Table"))
        {
            NamedTables.Add("ᴁ Current Table", new aeTable());
        }
        aeTable table = NamedTables["ᴁ Current Table"];
        if (table.RowCount == 0)
        {
            return null;
        }
        string err = null;
        SortedDictionary<int, string> headers = table.ColumnNames;
        SortedDictionary<int, int> columnTypes = table.ColumnTypeCodes;
        bool byIndex = IsSettingTrue(raldaDex.g[644]);
        // The ignore-case flag is read by a literal key, not through raldaDex.g.
        bool ignoreCase = IsSettingTrue("ignorecase");
        bool substring = IsSettingTrue(raldaDex.g[832]);
        bool respectBlanks = IsSettingTrue(raldaDex.g[833]);
        bool multipleTo = IsSettingTrue(raldaDex.g[834]);
        string findValue = GetSetting(raldaDex.g[835]);
        string replaceValue = GetSetting(raldaDex.g[836]);
        if (multipleTo)
        {
            // In multiple mode the alternate find and replace parameters override the plain ones
            // only where HasSetting reports them.
            if (HasSetting(raldaDex.g[837]))
            {
                findValue = GetSetting(raldaDex.g[837]);
            }
            if (HasSetting(raldaDex.g[838]))
            {
                replaceValue = GetSetting(raldaDex.g[838]);
            }
        }
        List<int> columns = new List<int>();
        int columnCount = table.ColumnNames.Count;
        if (byIndex)
        {
            foreach (string column in GetSettingList(raldaDex.g[591]))
            {
                // Indexes out of range, negative ones included, are skipped without a message.
                int index = raldaDex.Aexz2vB(column);
                if (index < 0 || index >= columnCount)
                {
                    continue;
                }
                // A column with type code 0 is first given a text column of RowCount nulls. It is
                // added to the list only if the type check that follows then reads 1 from
                // ColumnTypeCodes.
                if (columnTypes[index] == 0)
                {
                    table.SetColumn(index, new string[table.RowCount]);
                }
                if (columnTypes[index] == 1)
                {
                    columns.Add(index);
                }
            }
        }
        else
        {
            foreach (string name in GetSettingList(raldaDex.g[590]))
            {
                int headerCount = headers.Count;
                for (int i = 0; i < headerCount; i++)
                {
                    // Header matching here is exact and case-sensitive, unlike the rank step, and
                    // only the first equal header is used.
                    if (!(name == headers[i]))
                    {
                        continue;
                    }
                    if (columnTypes[i] == 0)
                    {
                        table.SetColumn(i, new string[table.RowCount]);
                    }
                    if (columnTypes[i] == 1)
                    {
                        columns.Add(i);
                    }
                    break;
                }
            }
        }
        // With no text column selected, the step ends with null and the table unchanged.
        if (columns.Count == 0)
        {
            return null;
        }
        aeTable result = await table.ReplaceInColumns(columns, ignoreCase, substring, respectBlanks, multipleTo, findValue, replaceValue, cts);
        // A non-empty Status on the result is returned as the error, and the current table is
        // kept.
        if (string.IsNullOrEmpty(result.Status))
        {
            NamedTables["ᴁ Current Table"] = result;
        }
        else
        {
            return result.Status;
        }
        return err;
    }

    /// <summary>
    /// Runs one of three things, checked in this order: a script in a child WorkbookPane, a target
    /// through AeJB1kq, or an external program whose standard output becomes the current table. The
    /// program and its arguments each fall back to a second setting when empty. An optional value
    /// list gates the whole step on the current table.
    /// </summary>
    private async Task<string> RunProgramStepAsync(string command, CancellationTokenSource cts)
    {
        string err = null;
        string script = GetSetting(raldaDex.g[839]);
        string target = GetSetting(raldaDex.g[840]);
        string program = GetSetting(raldaDex.g[841]);
        if (string.IsNullOrEmpty(program))
        {
            program = GetSetting(raldaDex.g[842]);
        }
        string arguments = GetSetting(raldaDex.g[843]);
        if (string.IsNullOrEmpty(arguments))
        {
            arguments = GetSetting(raldaDex.g[844]);
        }
        List<string> list = GetSettingList(raldaDex.g[734]);
        // When a list is given, the step runs only if the current table has rows and AnyRowMatches
        // accepts the list. Otherwise it ends quietly with no error.
        if (list.Count > 0)
        {
            if (!NamedTables.ContainsKey("ᴁ Current Table"))
            {
                return null;
            }
            aeTable currentTable = NamedTables["ᴁ Current Table"];
            if (currentTable.RowCount == 0)
            {
                return null;
            }
            if (!currentTable.AnyRowMatches(list))
            {
                return null;
            }
        }
        if (!string.IsNullOrEmpty(script))
        {
            try
            {
                // The child pane gets the same Ae5vj1jK and Ae7jb3gq objects as this pane.
                WorkbookPane child = new WorkbookPane(Ae5vj1jK, Ae7jb3gq);
                err = await child.AeJzkz(script, cts);
                try
                {
                    // Any error is appended to the child's messages, which then go as the event
                    // parameters to Ae3qwV7k under g[845]. Exceptions while reporting are
                    // swallowed, so they cannot replace err or reach the outer catch.
                    if (!string.IsNullOrEmpty(err))
                    {
                        child.OutputMessages.Add(err);
                    }
                    string eventName = raldaDex.g[845];
                    WorkbookPane finished = child;
                    string[] outputMessages = ((finished != null && finished.OutputMessages != null) ? finished.OutputMessages.ToArray() : null);
                    object[] parameters = outputMessages;
                    raldaDex.Ae3qwV7k(eventName, parameters);
                }
                catch
                {
                }
                // An error that begins with g[107] is dropped, so it does not reach the caller as
                // a failure.
                if (!string.IsNullOrEmpty(err) && err.StartsWith(raldaDex.g[107]))
                {
                    err = null;
                }
                // Cancellation overrides any error with g[48], and that text is what ErrorTable
                // then receives.
                if (cts.IsCancellationRequested)
                {
                    err = raldaDex.g[48];
                }
                // The current table is replaced with the table ErrorTable returns for err, even when
                // err is null.
                aeTable value = raldaDex.ErrorTable(err);
                NamedTables["ᴁ Current Table"] = value;
            }
            catch (Exception ex)
            {
                raldaDex.Ae1qBky(raldaDex.g[558], ex);
                err = "!Exception " + raldaDex.g[558] + raldaDex.MessageSeparator + ex?.Message;
            }
            // Repeats the g[107] check after the catch, so it covers err from either path.
            if (err != null && err.StartsWith(raldaDex.g[107]))
            {
                err = null;
            }
        }
        else if (!string.IsNullOrEmpty(target))
        {
            // The target branch returns whatever AeJB1kq returns and leaves the current table
            // alone.
            err = await AeJB1kq(target);
        }
        else if (!string.IsNullOrEmpty(program))
        {
            try
            {
                await Task.Delay(50);
                // RedirectStandardOutput works only with UseShellExecute set to false. ReadToEnd
                // returns once the program closes its output stream, so the step waits here until
                // then.
                ProcessStartInfo processStartInfo = new ProcessStartInfo(program, arguments);
                processStartInfo.RedirectStandardOutput = true;
                processStartInfo.UseShellExecute = false;
                Process process = new Process
                {
                    StartInfo = processStartInfo
                };
                process.Start();
                string output = process.StandardOutput.ReadToEnd();
                aeTable table = new aeTable();
                string[] lines = new string[1];
                // Output is split on Environment.NewLine with empty parts kept, one line per row
                // in a single column labelled g[172]. Example: "a", NewLine, "b", NewLine gives
                // three rows, "a", "b" and an empty last row; output with no newline becomes one
                // row, which is empty if nothing was printed.
                if (output.Contains(Environment.NewLine))
                {
                    string[] separator = new string[1] { Environment.NewLine };
                    lines = output.Split(separator, StringSplitOptions.None);
                }
                else
                {
                    lines[0] = output;
                }
                table.addColumn(lines, raldaDex.g[172]);
                NamedTables["ᴁ Current Table"] = table;
                await Task.Delay(50);
            }
            catch (Exception ex2)
            {
                // A failure to start or read the program is logged through Ae1qBky and returned as
                // a message that starts with "!Exception".
                raldaDex.Ae1qBky(raldaDex.g[846], ex2);
                err = "!Exception " + raldaDex.g[846] + raldaDex.MessageSeparator + ex2?.Message;
            }
        }
        return err;
    }

    #endregion Table
}
