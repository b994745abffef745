/*
 * Loads stored query definitions into StoredQueries, copies them to other cells named in worksheet
 * comments, and formats a table's range on a sheet. EnsureQueriesLoadedAsync creates the
 * StoredQueries dictionary once and fills it through LoadQueriesAsync, which keeps only queries
 * whose JSON has RefreshOnOpen true and a CustomName. ApplySheetReferencesAsync reads one sheet's
 * "PririTiaReference=" comments through GetReferenceComments. For each comment, CopyQueryAsync
 * clones the query stored under the commented cell and saves it under the target cell, with its
 * sheet and top-left cell settings rewritten. FormatTableAsync works out a table's bounds, reads
 * its values, adds a colored conditional format and returns text built from the first row and last
 * cell. Most steps check the shared cancellation source and swallow exceptions, so a failure ends
 * a method quietly with empty or partial results.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace PririTia
{
    internal partial class WorkbookModel
    {
        #region Methods

        /// <summary>
        /// Always returns an empty string, whether it finishes, is cancelled or fails.
        /// StoredQueries must already be filled by EnsureQueriesLoadedAsync. If it is null, the
        /// first CopyQueryAsync call throws, and the catch below ends the whole loop.
        /// </summary>
        internal async System.Threading.Tasks.Task<string> ApplySheetReferencesAsync(string sheetName, System.Threading.CancellationTokenSource cts)
        {
            string ret = string.Empty;

            try
            {
                if (cts.IsCancellationRequested) { return string.Empty; }

                if (string.IsNullOrEmpty(sheetName))
                {
                    return ret;
                }

                Microsoft.Office.Interop.Excel._Worksheet worksheet = FindWorksheet(sheetName);

                if (worksheet == null)
                {
                    return ret;
                }

                // Sheets whose name starts with the g[180] text are left alone and produce no
                // copies.
                if (worksheet.Name.StartsWith(aeCore.g[180]))
                {
                    return ret;
                }

                // Keys are source cells in "Sheet!ColumnRow" form and values are target cells. An
                // empty dictionary also comes back when the sheet has no comments or reading them
                // failed.
                Dictionary<string, string> references = GetReferenceComments(worksheet);

                if (references.Count == 0)
                {
                    return ret;
                }

                foreach (string cell in references.Keys)
                {
                    if (cts.IsCancellationRequested) { return string.Empty; }

                    // Copies run one after another, awaited in key order, so a later reference
                    // sees any query an earlier copy saved.
                    await CopyQueryAsync(cell, references[cell], cts);
                }
            }
            catch { }

            return ret;
        }

        internal async System.Threading.Tasks.Task EnsureQueriesLoadedAsync(System.Threading.CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) { return; }

            try
            {
                // StoredQueries is assigned before loading starts, so later calls skip loading
                // even if this load was cancelled or stopped early by an exception.
                if (StoredQueries == null) { StoredQueries = new(); await LoadQueriesAsync(cts); }
            }
            catch { }
        }

        /// <summary>
        /// Requires StoredQueries to be non-null; EnsureQueriesLoadedAsync sees to that. The result
        /// is always an empty string, and the loaded queries are the real output. Any exception,
        /// such as invalid JSON or a non-object ExcelProperties value, ends the whole loop, but
        /// queries added before it stay stored.
        /// </summary>
        internal async System.Threading.Tasks.Task<string> LoadQueriesAsync(System.Threading.CancellationTokenSource cts)
        {
            try
            {
                if (cts.IsCancellationRequested) { return string.Empty; }

                foreach (aeCells cells in aeCells.Ae3Ve9ok)
                {
                    if (cts.IsCancellationRequested) { return string.Empty; }

                    string reference = cells.Ae1vg4i;

                    if (string.IsNullOrEmpty(reference))
                    {
                        continue;
                    }

                    // A reference already in StoredQueries is not fetched again, so repeated loads
                    // only add new references.
                    if (StoredQueries.ContainsKey(reference))
                    {
                        continue;
                    }

                    if (cts.IsCancellationRequested) { return string.Empty; }

                    string json = await aeCore.AetlDR(reference, cts);

                    // An empty JSON result means nothing is stored for that reference, and the
                    // loop moves on.
                    if (json.Length == 0)
                    {
                        continue;
                    }

                    bool refreshOnOpen = false;

                    StoredQuery query = new StoredQuery();

                    // JsonNode.Parse throws on malformed text, which lands in the outer catch and
                    // stops loading the remaining references.
                    JsonNode root = JsonNode.Parse(json);

                    if (root["ExcelProperties"] != null)
                    {
                        foreach (KeyValuePair<string, JsonNode> property in (JsonObject)root["ExcelProperties"])
                        {
                            if (cts.IsCancellationRequested) { return string.Empty; }

                            // Each property key is matched through AeJwkv against a g entry, and
                            // the first match in this chain decides which list of the query is
                            // filled. Keys that match none are ignored.
                            if (aeCore.AeJwkv(property.Key, aeCore.g[212])) { query.Function = aeCore.AeXvv1([property.Value.ToString()]).ToList(); }
                            else if (aeCore.AeJwkv(property.Key, aeCore.g[176])) { query.Pivot.Add(aeCore.AeNv7h(property.Value.ToString())); }
                            else if (aeCore.AeJwkv(property.Key, aeCore.g[162])) { query.ColumnOperations = aeCore.AeXvv1([property.Value.ToString()]).ToList(); }
                            else if (aeCore.AeJwkv(property.Key, aeCore.g[215]))
                            {
                                List<string> sorts = new List<string>();
                                // Sort, Filter and Top each turn every entry of their JSON object
                                // into "key, value" text. For example, an entry "Amount": "desc"
                                // becomes "Amount, desc". A value that is not a JSON object makes
                                // the cast throw.
                                foreach (KeyValuePair<string, JsonNode> sort in (JsonObject)property.Value) { sorts.Add($"{sort.Key}, {sort.Value}"); }
                                query.Sort = sorts;
                            }
                            else if (aeCore.AeJwkv(property.Key, aeCore.g[213]))
                            {
                                List<string> filters = new List<string>();
                                foreach (KeyValuePair<string, JsonNode> filter in (JsonObject)property.Value) { filters.Add($"{filter.Key}, {filter.Value}"); }
                                query.Filter = filters;
                            }
                            else if (aeCore.AeJwkv(property.Key, aeCore.g[183]))
                            {
                                List<string> tops = new List<string>();
                                foreach (KeyValuePair<string, JsonNode> top in (JsonObject)property.Value) { tops.Add($"{top.Key}, {top.Value}"); }
                                query.Top = tops;
                            }
                            else if (aeCore.AeJwkv(property.Key, aeCore.g[189]))
                            {
                                query.TextFile = aeCore.AeXvv1([property.Value.ToString()]).ToList();
                            }
                            else if (aeCore.AeJwkv(property.Key, aeCore.g[181]))
                            {
                                List<string> settings = new List<string>();
                                // Report settings are kept as "key=value" text, the form
                                // CopyQueryAsync looks for when it rewrites "set worksheet=" and
                                // "set topleftcell=".
                                foreach (KeyValuePair<string, JsonNode> setting in (JsonObject)property.Value) { settings.Add($"{setting.Key}={setting.Value}"); }
                                query.Report = settings;
                            }
                        }
                    }

                    if (root["RefreshOnOpen"] != null)
                    {
                        // Convert.ToBoolean accepts "true" or "false" in any letter case. Any
                        // other text throws and ends the loading loop.
                        query.AeHtjc = Convert.ToBoolean(root["RefreshOnOpen"].ToString());
                        if (query.AeHtjc) { refreshOnOpen = true; }
                    }

                    // A query is stored only when it refreshes on open and has a CustomName.
                    // Otherwise the parsed query is dropped even though it was fully built.
                    if (root["CustomName"] != null && refreshOnOpen)
                    {
                        query.Name = root["CustomName"].ToString();
                        StoredQueries[reference] = query;
                    }
                }
            }
            catch { }

            return string.Empty;
        }

        /// <summary>
        /// Sheets whose name starts with "ᴁ" are skipped. When the used range has no comments,
        /// SpecialCells throws, and the outer catch returns an empty dictionary.
        /// </summary>
        internal Dictionary<string, string> GetReferenceComments(Microsoft.Office.Interop.Excel._Worksheet worksheet)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();

            try
            {
                string sheetName = worksheet.Name ?? string.Empty;
                if (sheetName.StartsWith("ᴁ", StringComparison.Ordinal)) { return result; }
                Microsoft.Office.Interop.Excel.Range usedRange = worksheet.UsedRange;
                if (usedRange == null) { return result; }

                Microsoft.Office.Interop.Excel.Range commentCells = usedRange.SpecialCells(Microsoft.Office.Interop.Excel.XlCellType.xlCellTypeComments);

                foreach (Microsoft.Office.Interop.Excel.Range cell in commentCells.Cells)
                {
                    try
                    {
                        Comment comment = cell.Comment;

                        if (comment == null) { continue; }

                        string text = comment?.Text() ?? string.Empty;

                        // This check uses the current culture and is case-sensitive, so a comment
                        // must begin with the exact prefix text to count.
                        if (!text.StartsWith("PririTiaReference=")) { continue; }

                        // The key is the sheet name, '!', the column text and the row number. It
                        // must match the keys that LoadQueriesAsync stored in StoredQueries.
                        string key = sheetName + char.ToString('!') + aeCore.Ae6jwK2w(cell.Column) + cell.Row.ToString();

                        // Everything after the "PririTiaReference=" prefix is the target cell,
                        // trimmed and with the g[169] text removed.
                        string value = text.Substring("PririTiaReference=".Length).Replace(aeCore.g[169], string.Empty).Trim();

                        // When a duplicate key makes Add throw, the inner catch skips that cell,
                        // so the first cell seen for a key wins.
                        result.Add(key, value);
                    }
                    catch { continue; }
                }
            }
            catch { }

            return result;
        }

        /// <summary>
        /// targetCell must contain '!'. Without it, IndexOf gives -1 and Substring throws. The
        /// exception is not caught here, so it reaches the caller's catch.
        /// </summary>
        private async System.Threading.Tasks.Task CopyQueryAsync(string sourceCell, string targetCell, System.Threading.CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) { return; }
            if (string.IsNullOrEmpty(sourceCell) || string.IsNullOrEmpty(targetCell)) { return; }
            // Nothing is copied unless a query is stored under the source cell key built by
            // GetReferenceComments.
            if (!StoredQueries.TryGetValue(sourceCell, out StoredQuery source)) { return; }

            // The copy is named after the target cell. Its refresh flag AeHtjc is not set from the
            // source.
            StoredQuery copy = new StoredQuery { Name = targetCell };

            copy.Function.AddRange(source.Function);
            copy.Pivot.AddRange(source.Pivot);
            copy.ColumnOperations.AddRange(source.ColumnOperations);
            copy.Sort.AddRange(source.Sort);
            copy.Filter.AddRange(source.Filter);
            copy.Top.AddRange(source.Top);
            copy.TextFile.AddRange(source.TextFile);

            // For example, "Report!b5" splits into the sheet "Report" and the cell "B5", because
            // the cell part is upper-cased.
            string sheetName = targetCell.Substring(0, targetCell.IndexOf(char.ToString('!')));
            string cellAddress = targetCell.Substring(targetCell.IndexOf(char.ToString('!')) + 1).ToUpper();

            foreach (string setting in source.Report)
            {
                if (string.IsNullOrEmpty(setting)) { continue; }

                // Only the sheet and top-left cell settings are rewritten to point at the target.
                // Every other non-empty setting is copied as is, in the same order.
                if (setting.StartsWith("set worksheet=")) { copy.Report.Add("set worksheet=" + sheetName); continue; }
                if (setting.StartsWith("set topleftcell=")) { copy.Report.Add("set topleftcell=" + cellAddress); continue; }

                copy.Report.Add(setting);
            }

            await SaveQueryAsync(targetCell, copy, cts);
        }

        /// <summary>
        /// address must be "Sheet!Cell" text containing '!'. The returned text has three parts
        /// joined by "-&gt;", and an empty string means cancellation or a missing sheet. Exceptions
        /// are not caught here and reach the caller.
        /// </summary>
        internal async System.Threading.Tasks.Task<string> FormatTableAsync(string address, string queryName, bool hasHeader, bool hasTotals, aeTable table, System.Threading.CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested || (cts.Token.IsCancellationRequested)) { return string.Empty; }

            string targetSheet = address.Substring(0, address.IndexOf(char.ToString('!')));
            string targetCell = address.Substring(address.IndexOf(char.ToString('!')) + 1).ToUpper();

            Microsoft.Office.Interop.Excel._Worksheet worksheet = FindWorksheet(targetSheet);

            if (worksheet == null) { return string.Empty; }

            if (cts.IsCancellationRequested || (cts.Token.IsCancellationRequested)) { return string.Empty; }

            int startRow = 0;
            int startColumn = 0;
            int endRow = 0;
            int endColumn = 0;

            GetTableBounds(worksheet, targetCell, hasHeader, hasTotals,
                out startRow, out startColumn, out endRow, out endColumn);

            int dataStartRow = 0;
            int dataStartColumn = 0;

            // A header moves the data start one row down and one column right. For example,
            // startRow 2 and startColumn 3 give dataStartRow 3 and dataStartColumn 4.
            if (hasHeader)
            {
                dataStartRow = startRow + 1;
                dataStartColumn = startColumn + 1;
            }
            else
            {
                dataStartRow = startRow;
                dataStartColumn = startColumn;
            }

            int dataEndRow = 0;
            int dataEndColumn = 0;

            // With totals, the data end is one past endRow and endColumn. Without totals, it
            // equals them, so dataEndRow minus endRow is 1 or 0.
            if (hasTotals)
            {
                dataEndRow = endRow + 1;
                dataEndColumn = endColumn + 1;
            }
            else
            {
                dataEndRow = endRow;
                dataEndColumn = endColumn;
            }

            // Every bound gets one added before the read, and Ae4kLT below gets the same bounds,
            // so both see the same cells.
            object[,] values = aeCore.Aew7m0(worksheet,
                startRow + 1, startColumn + 1, endRow + 1, endColumn + 1);

            if (values == null) { return string.Empty; }

            string sheetTitle = string.Empty;

            try { sheetTitle = worksheet.Name ?? string.Empty; }
            catch { }

            string sheetName = sheetTitle;

            string startAddress = aeCore.AeCialc(sheetName, startRow, startColumn);
            string endAddress = aeCore.AeCialc(sheetName, endRow, endColumn);

            aeGrid grid = new aeGrid();

            grid.AeYthy = address;
            grid.AeWtkr = queryName;
            grid.AeGqmk = true;
            grid.AeBwWW(table.AeGvWIwV());
            grid.AeQpIq6X(true, hasHeader);
            grid.AeIxbS(true, hasTotals);
            grid.AeN9Zi = dataStartRow;
            grid.AeTE42 = dataStartColumn;
            grid.AefKfN = dataEndRow;
            grid.AeaGzQ = dataEndColumn;
            grid.AetOL = startAddress;
            grid.Aem7iN = endAddress;
            grid.AeZ2BB = values;

            string caption = queryName + " / " + sheetName;

            string sizeKey = aet058V.Ae0lZ(caption).Ae4mT6(queryName + ":" + aeCore.Ae6b9P(dataStartColumn)).Ae4mT6(" / " + aef3.Aez3lZqF(queryName, AeN3EGIE: true)).Ae4mT6(" / " + grid.QueryType);

            aeGridTableSize tableSize = new aeGridTableSize();

            tableSize.AeUwxP7F(sizeKey);
            tableSize.AeRw56vF(dataStartRow, dataStartColumn, values);

            grid.AeZ3gaVI(tableSize);

            if (cts.IsCancellationRequested || (cts.Token.IsCancellationRequested)) { return string.Empty; }

            // When a condition comes back, the code reads one border index from it and clears that
            // border's line style if one is set. A line style value that cannot be cast counts as
            // none.
            Microsoft.Office.Interop.Excel.FormatCondition condition = AeX7XSwB(worksheet, Convert.ToInt16(aeCore.g[186]));

            if (condition != null)
            {
                Microsoft.Office.Interop.Excel.XlBordersIndex borderIndex = (Microsoft.Office.Interop.Excel.XlBordersIndex)13;
                Microsoft.Office.Interop.Excel.Borders borders = condition.Borders;
                Microsoft.Office.Interop.Excel.Border border = borders[borderIndex];

                Microsoft.Office.Interop.Excel.XlLineStyle lineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlLineStyleNone;

                object lineStyleValue = border?.LineStyle;
                if (lineStyleValue != null)
                {
                    try { lineStyle = (Microsoft.Office.Interop.Excel.XlLineStyle)lineStyleValue; }
                    catch { lineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlLineStyleNone; }
                }

                if (lineStyle != Microsoft.Office.Interop.Excel.XlLineStyle.xlLineStyleNone)
                {
                    border.LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlLineStyleNone;
                }
            }

            {
                Microsoft.Office.Interop.Excel.Range tableRange = Ae4kLT(worksheet, startRow + 1, startColumn + 1, endRow + 1, endColumn + 1, table);
                // After SetFirstPriority, the new condition is first in the collection, which is
                // why Item(1) picks it up to set the fill color from table.AeId.
                tableRange.FormatConditions.Add(Microsoft.Office.Interop.Excel.XlFormatConditionType.xlExpression, Type.Missing, aeCore.g[186]);
                tableRange.FormatConditions.SetFirstPriority();
                Microsoft.Office.Interop.Excel.FormatCondition highlight = (Microsoft.Office.Interop.Excel.FormatCondition)tableRange.FormatConditions.Item(1);
                highlight.Interior.Color = table.AeId;
            }

            if (cts.IsCancellationRequested || (cts.Token.IsCancellationRequested)) { return string.Empty; }

            // The anchor cell takes the header row startRow and the data start column, so with a
            // header it sits one column right of startColumn.
            Microsoft.Office.Interop.Excel.Range anchorCell = AeGk_U(worksheet, startRow, dataStartColumn);

            aeGridObject gridObject = new aeGridObject();

            gridObject.AeBYRp(anchorCell);
            gridObject.AeyYDN(anchorCell);
            gridObject.AeoQQ2 = anchorCell.NumberFormat;

            // The first row must hold at least three columns with index 0 in both dimensions.
            // Otherwise values[0, 2] throws and the task faults.
            string firstValue = values[0, 0] == null ? string.Empty : System.Convert.ToString(values[0, 0]);
            string firstPart = aef3.AeojRu2(firstValue, AeN3EGIE: true) + " [" + aef3.AeowkE(firstValue, AexgvY6: true) + "]";
            string secondPart = aet058V.Ae0lZ(aef3.AeowkE(values[0, 1]), AeCMkaV: ".").Ae9rnU(". ") + ((values[0, 1] != null) ? " " : string.Empty) + aef3.AeojRu2(values[0, 1], AeN3EGIE: true);
            string thirdPart = aet058V.Ae0lZ(aef3.AeowkE(values[0, 2]), AeCMkaV: ".").Ae9rnU(". ") + ((values[0, 2] != null) ? " " : string.Empty) + aef3.AeojRu2(values[0, 2], AeN3EGIE: true);

            gridObject.AeY2ZRacF3 = string.Concat(gridObject.AeY2ZRacF3, firstPart.Substring(0, firstPart.Length), " / ", secondPart.Substring(0, secondPart.Length), " / ", thirdPart.Substring(0, thirdPart.Length));

            string keyValue = values[0, 0] == null ? string.Empty : System.Convert.ToString(values[0, 0]);
            string keyFirstPart = aef3.AeojRu2(keyValue, AeN3EGIE: true) + " [" + aef3.AeowkE(keyValue, AexgvY6: true) + "]";
            string keySecondPart = aet058V.Ae0lZ(aef3.AeowkE(values[0, 1]), AeCMkaV: ".").Ae9rnU(". ") + ((values[0, 1] != null) ? " " : string.Empty) + aef3.AeojRu2(values[0, 1], AeN3EGIE: true);
            string keyThirdPart = aet058V.Ae0lZ(aef3.AeowkE(values[0, 2]), AeCMkaV: ".").Ae9rnU(". ") + ((values[0, 2] != null) ? " " : string.Empty) + aef3.AeojRu2(values[0, 2], AeN3EGIE: true);

            gridObject.AeHaP_ = string.Concat(gridObject.AeHaP_, keyFirstPart.Substring(0, keyFirstPart.Length), "-", keySecondPart.Substring(0, keySecondPart.Length), "-", keyThirdPart.Substring(0, keyThirdPart.Length));
            // The display text built just above is also stored in AeqQp.
            gridObject.AeqQp = gridObject.AeY2ZRacF3;

            // The column offset is AewLc.AeNme6.AeB62, or 0 if that object is null, times
            // (dataEndRow - endRow). Without totals, the offset is 0 and the cell stays in
            // startColumn. With totals and AeB62 = 2, it moves two columns right.
            Microsoft.Office.Interop.Excel.Range lastCell = AeGk_U(worksheet, dataEndRow, startColumn + ((AewLc.AeNme6?.AeB62 ?? 0) * (dataEndRow - endRow)));
            gridObject.AeHMTxH(lastCell);
            gridObject.AeYyeH = lastCell.Text;

            aeCore.AeDfM7SSwG();
            // Runs after the last cell's text has been read, so that text comes from the sheet
            // before this call.
            if (worksheet != null) { aeCore.AesRPokhI(worksheet, "A1"); }

            if (cts.IsCancellationRequested || (cts.Token.IsCancellationRequested)) { return string.Empty; }

            return gridObject.AeY2ZRacF3 + "->" + gridObject.AeHaP_ + "->" + gridObject.AeYyeH;
        }

        /// <summary>
        /// Names match without regard to case through ToUpper. If several sheets match, the last
        /// one in the loop wins. A null sheetName or a COM error returns whatever match was found
        /// before the exception, which may be null.
        /// </summary>
        internal Microsoft.Office.Interop.Excel._Worksheet FindWorksheet(string sheetName)
        {
            Microsoft.Office.Interop.Excel._Worksheet result = null;

            try
            {
                foreach (object item in ExcelWorkbook.Worksheets)
                {
                    if (item == null) { continue; }

                    Microsoft.Office.Interop.Excel._Worksheet ws = item as Microsoft.Office.Interop.Excel._Worksheet;

                    if (ws == null) { continue; }

                    if (ws.Name.ToUpper().Equals(sheetName.ToUpper()))
                    {
                        result = ws;
                    }
                }
            }
            catch { }

            return result;
        }

        /// <summary>
        /// Hands the work to GetRangeBounds, passing the column outputs before the row outputs,
        /// with 16383 as the final argument.
        /// </summary>
        internal void GetTableBounds(Microsoft.Office.Interop.Excel._Worksheet ws, string cellAddress, bool hasHeader, bool hasTotals, out int startRow, out int startColumn, out int endRow, out int endColumn)
        {
            GetRangeBounds(ws, cellAddress, hasHeader, hasTotals, out startColumn, out startRow, out endColumn, out endRow, 16383);
        }

        #endregion Methods
    }
}
