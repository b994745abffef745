/*
 * Routes one typed command to the step that runs it, and implements the step that stacks another
 * table's rows under the current table's rows. DispatchCommandAsync records the command in
 * OutputMessages and cuts a verb from its front. If Ae5vj1jK.Ae2jBGV holds text, that text is the
 * result. Otherwise, depending on isTableMode, verbs outside MacroCommands or QueryCommands go to
 * AeqzxW, and the rest are matched case-insensitively against raldaDex.g[532] to raldaDex.g[570].
 * Steps share state through NamedTables under the key "ᴁ Current Table", which they read and
 * replace. A null or empty result triggers a report of the current table's row and column counts.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.ComponentModel;
using System.Text.Json.Serialization;
using System.Text.Json;
using ExcelDna.Integration;
using System.Net.Http.Headers;
using System.Dynamic;
using System.Text.Json.Nodes;
using System.Collections.Concurrent;
using System.Threading;
using Microsoft.AspNetCore.Components.Forms;
using System.Net.NetworkInformation;


namespace PririTia;
/// <summary>
/// Runs commands recognized by PririTia.
/// </summary>
public partial class WorkbookPane : INotifyPropertyChanged
{
    /// <summary>
    /// Returns a handler's result, the fixed values raldaDex.g[48], raldaDex.g[571] or
    /// raldaDex.g[572], or null. Callers get null both from the early cancellation exit and from
    /// handlers that finish with nothing to report.
    /// </summary>
    private async Task<string?> DispatchCommandAsync(string command, bool isTableMode, CancellationTokenSource cts)
    {
        // Returns before the command is recorded, so a command cancelled at this point is not
        // added to OutputMessages.
        if (cts.IsCancellationRequested) return null;

        // Cancellation is not checked again after this 50 ms pause, so a request made during the
        // pause still lets the command be recorded and dispatched.
        await Task.Delay(50);

        string? result = null;
        // The full command text is recorded, not just the verb, and it is recorded before any
        // handler runs, whatever the outcome.
        OutputMessages.Add(command);
        string verb = command;
        // The cuts run in this order, each on what is left. For example, "abc def.x, y" becomes
        // "abc def" at the dot, is unchanged at the comma because none remains, then becomes "abc"
        // at the space.
        if (verb.Contains('.')) verb = verb.Substring(0, verb.IndexOf('.'));
        if (verb.Contains(',')) verb = verb.Substring(0, verb.IndexOf(','));
        if (verb.Contains(' ')) verb = verb.Substring(0, verb.IndexOf(' '));
        // This check comes before every verb test, so non-empty text here suppresses all handlers.
        // Because that text is not empty, the count report at the end is also skipped.
        if (!string.IsNullOrEmpty(Ae5vj1jK.Ae2jBGV))
        {
            result = Ae5vj1jK.Ae2jBGV;
        }
        else if (isTableMode && !MacroCommands.Contains(verb))
        {
            // In table mode, any verb not in MacroCommands is sent here with the whole command.
            // The verb tests further down therefore only ever see MacroCommands verbs in table
            // mode.
            result = await AeqzxW(isTableMode, command, cts);
            // A cancellation noticed after the await replaces whatever AeqzxW returned.
            if (cts.IsCancellationRequested) result = raldaDex.g[48];
        }
        else if (!isTableMode && !QueryCommands.Contains(verb))
        {
            // This mirrors the table-mode branch: outside table mode, every verb not in
            // QueryCommands goes to AeqzxW. Only QueryCommands verbs reach the tests below.
            result = await AeqzxW(isTableMode, command, cts);
            if (cts.IsCancellationRequested) result = raldaDex.g[48];
        }
        else if (verb.Equals(raldaDex.g[532], StringComparison.OrdinalIgnoreCase))
        {
            // This handler receives the mode flag instead of the command text. Of the shared verbs
            // 532 to 539, it is the only one followed by a cancellation override.
            result = await WriteSheetStepAsync(isTableMode, cts);
            if (cts.IsCancellationRequested) result = raldaDex.g[48];
        }
        else if (verb.Equals(raldaDex.g[533], StringComparison.OrdinalIgnoreCase))
        {
            // The handlers for verbs 533 to 538 always get true as their second argument, whatever
            // isTableMode is. No cancellation check follows them, so their own return value
            // stands.
            result = await PivotStepAsync(command, true, cts);
        }
        else if (verb.Equals(raldaDex.g[534], StringComparison.OrdinalIgnoreCase))
        {
            result = await ColumnOperationStepAsync(command, true, cts);
        }
        else if (verb.Equals(raldaDex.g[535], StringComparison.OrdinalIgnoreCase))
        {
            result = await ComputedColumnsStepAsync(command, true, cts);
        }
        else if (verb.Equals(raldaDex.g[536], StringComparison.OrdinalIgnoreCase))
        {
            result = await SortStepAsync(command, true, cts);
        }
        else if (verb.Equals(raldaDex.g[537], StringComparison.OrdinalIgnoreCase))
        {
            result = await KeepRowsStepAsync(command, true, cts);
        }
        else if (verb.Equals(raldaDex.g[538], StringComparison.OrdinalIgnoreCase))
        {
            result = await WriteTextFileStepAsync(command, true, cts);
        }
        else if (verb.Equals(raldaDex.g[539], StringComparison.OrdinalIgnoreCase))
        {
            // Receives the mode flag rather than the command text; the handler reads its
            // parameters through GetSetting.
            result = await NewWorksheetReportStepAsync(isTableMode, cts);
        }
        else if (isTableMode)
        {
            // This block is reached only in table mode, for MacroCommands verbs that matched none
            // of 532 to 539. Verbs 540 to 570 are tested in order, and the first match wins.
            if (verb.Equals(raldaDex.g[540], StringComparison.OrdinalIgnoreCase))
            {
                result = await Ae6jV2v1k(command, cts);
            }
            else if (verb.Equals(raldaDex.g[541], StringComparison.OrdinalIgnoreCase))
            {
                result = await AppendRowsStepAsync(command, cts);
            }
            else if (verb.Equals(raldaDex.g[542], StringComparison.OrdinalIgnoreCase))
            {
                result = await Aejvvv(command, cts);
            }
            else if (verb.Equals(raldaDex.g[543], StringComparison.OrdinalIgnoreCase))
            {
                result = await JoinStepAsync(command, cts);
            }
            else if (verb.Equals(raldaDex.g[544], StringComparison.OrdinalIgnoreCase))
            {
                //this verb changes nothing in the data table
                result = null;
            }
            else if (verb.Equals(raldaDex.g[545], StringComparison.OrdinalIgnoreCase))
            {
                result = await AppendOrMergeStepAsync(command, cts);
            }
            else if (verb.Equals(raldaDex.g[546], StringComparison.OrdinalIgnoreCase))
            {
                result = await ChangeColumnTypesStepAsync(command, cts);
            }
            else if (verb.Equals(raldaDex.g[547], StringComparison.OrdinalIgnoreCase))
            {
                result = await GroupRowsStepAsync(command, cts);
            }
            else if (verb.Equals(raldaDex.g[548], StringComparison.OrdinalIgnoreCase))
            {
                result = await FormulaColumnStepAsync(command, cts);
            }
            else if (verb.Equals(raldaDex.g[549], StringComparison.OrdinalIgnoreCase))
            {
                result = await RuleColumnStepAsync(command, cts);
            }
            else if (verb.Equals(raldaDex.g[550], StringComparison.OrdinalIgnoreCase))
            {
                result = await KeepColumnsStepAsync(command, cts);
            }
            else if (verb.Equals(raldaDex.g[551], StringComparison.OrdinalIgnoreCase))
            {
                result = await LookupStepAsync(command, cts);
            }
            else if (verb.Equals(raldaDex.g[552], StringComparison.OrdinalIgnoreCase))
            {
                result = await CompareTablesStepAsync(command, cts);
            }
            else if (verb.Equals(raldaDex.g[553], StringComparison.OrdinalIgnoreCase))
            {
                result = await RankStepAsync(command, cts);
            }
            else if (verb.Equals(raldaDex.g[554], StringComparison.OrdinalIgnoreCase))
            {
                result = await ReadJsonUrlStepAsync(command, cts);
            }
            else if (verb.Equals(raldaDex.g[555], StringComparison.OrdinalIgnoreCase))
            {
                result = await ImportFileStepAsync(command, cts);
            }
            else if (verb.Equals(raldaDex.g[556], StringComparison.OrdinalIgnoreCase))
            {
                result = await LoadTableStepAsync(command, cts);
            }
            else if (verb.Equals(raldaDex.g[557], StringComparison.OrdinalIgnoreCase))
            {
                result = await FindReplaceStepAsync(command, cts);
            }
            else if (verb.Equals(raldaDex.g[558], StringComparison.OrdinalIgnoreCase))
            {
                result = await RunProgramStepAsync(command, cts);
            }
            else if (verb.Equals(raldaDex.g[559], StringComparison.OrdinalIgnoreCase))
            {
                result = await ExportPdfStepAsync(command, cts);
            }
            else if (verb.Equals(raldaDex.g[560], StringComparison.OrdinalIgnoreCase))
            {
                result = await SaveCopyStepAsync(command, cts);
            }
            else if (verb.Equals(raldaDex.g[561], StringComparison.OrdinalIgnoreCase))
            {
                result = await MailStepAsync(command, cts);
            }
            else if (verb.Equals(raldaDex.g[562], StringComparison.OrdinalIgnoreCase))
            {
                result = await SplitColumnStepAsync(command, cts);
            }
            else if (verb.Equals(raldaDex.g[563], StringComparison.OrdinalIgnoreCase))
            {
                result = await AggregateStepAsync(command, cts);
            }
            else if (verb.Equals(raldaDex.g[564], StringComparison.OrdinalIgnoreCase))
            {
                result = await CopyTableStepAsync(command, cts);
            }
            else if (verb.Equals(raldaDex.g[565], StringComparison.OrdinalIgnoreCase))
            {
                result = await AexvXy(command, cts);
            }
            else if (verb.Equals(raldaDex.g[566], StringComparison.OrdinalIgnoreCase))
            {
                result = await AeJVvw(command, cts);
            }
            else if (verb.Equals(raldaDex.g[567], StringComparison.OrdinalIgnoreCase))
            {
                result = await CombineColumnsStepAsync(command, cts);
            }
            else if (verb.Equals(raldaDex.g[568], StringComparison.OrdinalIgnoreCase))
            {
                result = await Ae7xJKX(command, cts);
            }
            else if (verb.Equals(raldaDex.g[569], StringComparison.OrdinalIgnoreCase))
            {
                result = await Ae6j2xvw(command, cts);
            }
            else if (verb.Equals(raldaDex.g[570], StringComparison.OrdinalIgnoreCase))
            {
                result = await Aeqzz2x(command, cts);
            }
            else
            {
                // A MacroCommands verb with no handler in this block gives raldaDex.g[571]. The
                // cancellation check below can still replace it.
                result = raldaDex.g[571];
            }
            // This single check covers every handler in this block, including the 544 case that
            // produces null.
            if (cts.IsCancellationRequested) result = raldaDex.g[48];
        }
        else
        {
            // Outside table mode, a QueryCommands verb that matched none of 532 to 539 ends here.
            result = raldaDex.g[572];
        }
        if (string.IsNullOrEmpty(result))
        {
            aeTable currentTable = NamedTables["ᴁ Current Table"];
            // The counts are joined as "rows/columns". For example, 120 rows and 5 columns append
            // "120/5" to raldaDex.g[573].
            raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[573] + currentTable.RowCount.ToString() + "/" + currentTable.ColumnNames.Count.ToString());
        }
        return result;
    }

    /// <summary>
    /// Builds a new table whose columns each hold the current table's rows followed by the other
    /// table's rows. For example, a current table of 3 rows with A (text) and B (number), merged
    /// with 2 other rows of B (number) and C (date), gives A with 5 entries (the last 2 null), B
    /// with 3 current values then 2 other values, and C with 3 nulls then 2 dates.
    /// </summary>
    private async Task<string?> AppendRowsStepAsync(string command, CancellationTokenSource cts)
    {
        if (cts.IsCancellationRequested) return raldaDex.g[48];

        // This ensures the later lookup of "ᴁ Current Table" finds an entry even before any table
        // has been loaded.
        if (!NamedTables.ContainsKey("ᴁ Current Table"))
        {
            NamedTables.Add("ᴁ Current Table", new aeTable());
        }

        //read the first parameter: the name of the other table
        string tableName = GetSetting(raldaDex.g[636]);
        // Each setting is passed through AevWk before it is tested for emptiness.
        tableName = await AevWk(tableName, cts);
        //    2nd par: the table expression
        string tableExpression = GetSetting(raldaDex.g[637]);
        tableExpression = await AevWk(tableExpression, cts);
        aeTable? otherTable = null;
        // A non-empty table expression takes precedence. The table name is consulted only when the
        // expression is empty.
        if (!string.IsNullOrEmpty(tableExpression))
        {
            otherTable = await Ae7jb3gq.Ae0q1zxx(tableExpression, cts);
        }
        else if (!string.IsNullOrEmpty(tableName))
        {
            // An unknown name leaves otherTable null, which ends the step below with null and the
            // current table unchanged.
            NamedTables.TryGetValue(tableName, out otherTable);
        }

        // Cancellation is checked before the null test, so a cancelled run returns raldaDex.g[48]
        // even when no other table was found.
        if (cts.IsCancellationRequested) return raldaDex.g[48];

        //program abort point
        if (otherTable == null) return null;

        //access the data table
        aeTable currentTable = NamedTables["ᴁ Current Table"];
        // The merge is built in a separate table, and the current table is replaced only at the
        // end. Every early return in the loops below therefore leaves the current table as it was.
        aeTable mergedTable = new aeTable();

        //gather information about the data
        int totalRowCount = currentTable.RowCount + otherTable.RowCount;
        int currentColumnCount = currentTable.ColumnNames.Count;
        int otherColumnCount = otherTable.ColumnNames.Count;

        int currentRowCount = currentTable.RowCount;
        int otherRowCount = otherTable.RowCount;

        // Columns are addressed here by index 0 to count-1, while the matching loops iterate the
        // key set of ColumnNames.
        for (int column = 0; column < currentColumnCount; column++)
        {
            // A cancellation during this first pass returns null, and the current table is not
            // replaced.
            if (cts.IsCancellationRequested) return null;

            // The branches read the type codes as 1 for text (string[]), 2 for number (double?[]),
            // 3 for date (DateTime?[]) and 0 for untyped.
            int columnType = currentTable.GetColumnType(column);
            string columnName = currentTable.GetColumnLabel(column);
            //Handle String columns
            if (columnType == 1)
            {
                string[] sourceValues = currentTable.GetTextColumn(column);
                string[] values = new string[totalRowCount];
                //add rows from this corresponding column into a new storage string
                for (int row = 0; row < currentRowCount; row++)
                {
                    values[row] = sourceValues[row];
                }
                //we need to find the corresponding columnn for the merge
                foreach (int otherColumn in otherTable.ColumnNames.Keys)
                {
                    // A match needs both the same label and the same type. A same-named other
                    // column of a different type contributes nothing here, so positions from
                    // currentRowCount onward stay null. If several other columns match, the last
                    // one iterated overwrites the earlier ones.
                    if (columnName == otherTable.GetColumnLabel(otherColumn) && otherTable.GetColumnType(otherColumn) == 1)
                    {
                        string[] otherValues = otherTable.GetTextColumn(otherColumn);
                        for (int row = 0; row < otherRowCount; row++)
                        {
                            // The offset places the other table's row 0 at index currentRowCount,
                            // directly after the current rows.
                            values[row + currentRowCount] = otherValues[row];
                        }
                    }
                }
                mergedTable.addColumn(values, columnName);
            }
            //Handle Double columns
            else if (columnType == 2)
            {
                double?[] sourceValues = currentTable.GetNumberColumn(column);
                double?[] values = new double?[totalRowCount];
                //add rows from this corresponding column into a new storage string
                for (int row = 0; row < currentRowCount; row++)
                {
                    // As in the text branch, the current values fill indices 0 to
                    // currentRowCount-1 and the other table fills the rest.
                    values[row] = sourceValues[row];
                }
                //we need to find the corresponding columnn for the merge
                foreach (int otherColumn in otherTable.ColumnNames.Keys)
                {
                    if (columnName == otherTable.GetColumnLabel(otherColumn) && otherTable.GetColumnType(otherColumn) == 2)
                    {
                        double?[] otherValues = otherTable.GetNumberColumn(otherColumn);
                        for (int row = 0; row < otherRowCount; row++)
                        {
                            values[row + currentRowCount] = otherValues[row];
                        }
                    }
                }
                mergedTable.addColumn(values, columnName);
            }
            //Handle Timing columns
            else if (columnType == 3)
            {
                DateTime?[] sourceValues = currentTable.GetDateColumn(column);
                DateTime?[] values = new DateTime?[totalRowCount];
                //add rows from this corresponding column into a new storage string
                for (int row = 0; row < currentRowCount; row++)
                {
                    // The date branch follows the same layout as the text and number branches:
                    // current rows first, other rows from currentRowCount.
                    values[row] = sourceValues[row];
                }
                //we need to find the corresponding columnn for the merge
                foreach (int otherColumn in otherTable.ColumnNames.Keys)
                {
                    if (columnName == otherTable.GetColumnLabel(otherColumn) && otherTable.GetColumnType(otherColumn) == 3)
                    {
                        DateTime?[] otherValues = otherTable.GetDateColumn(otherColumn);
                        for (int row = 0; row < otherRowCount; row++)
                        {
                            values[row + currentRowCount] = otherValues[row];
                        }
                    }
                }
                mergedTable.addColumn(values, columnName);
            }
            //we have a column with values left over that is not type specified: this should not happen in normal operation but if 
            else if (columnType == 0)
            {
                // An untyped current column takes its type and values from a same-named typed
                // column of the other table, with its first currentRowCount entries left null.
                // With no such column it is added without values. With several, one column is
                // added for each.
                int columnsBefore = mergedTable.ColumnNames.Count;
                foreach (int otherColumn in otherTable.ColumnNames.Keys)
                {
                    if (columnName == otherTable.GetColumnLabel(otherColumn))
                    {
                        if (otherTable.GetColumnType(otherColumn) == 1)
                        {
                            // Only the other table's rows are copied. The first currentRowCount
                            // entries keep their default null because the current column has no
                            // typed values to supply.
                            string[] values = new string[totalRowCount];
                            string[] otherValues = otherTable.GetTextColumn(otherColumn);
                            for (int row = 0; row < otherRowCount; row++)
                            {
                                values[row + currentRowCount] = otherValues[row];
                            }
                            mergedTable.addColumn(values, columnName);
                        }
                        else if (otherTable.GetColumnType(otherColumn) == 2)
                        {
                            double?[] values = new double?[totalRowCount];
                            double?[] otherValues = otherTable.GetNumberColumn(otherColumn);
                            for (int row = 0; row < otherRowCount; row++)
                            {
                                values[row + currentRowCount] = otherValues[row];
                            }
                            mergedTable.addColumn(values, columnName);
                        }
                        else if (otherTable.GetColumnType(otherColumn) == 3)
                        {
                            DateTime?[] values = new DateTime?[totalRowCount];
                            DateTime?[] otherValues = otherTable.GetDateColumn(otherColumn);
                            for (int row = 0; row < otherRowCount; row++)
                            {
                                values[row + currentRowCount] = otherValues[row];
                            }
                            mergedTable.addColumn(values, columnName);
                        }
                    }
                }
                if (mergedTable.ColumnNames.Count == columnsBefore)
                {
                    mergedTable.AddEmptyColumn(columnName);
                }
            }
        }

        // The second pass adds the other table's columns that have no counterpart in the current
        // table. For example, current "Amount" as text with other "Amount" as number yields two
        // "Amount" columns: the text one (current values, then nulls) and a number one (nulls,
        // then other values).
        for (int column = 0; column < otherColumnCount; column++)
        {
            // Cancelling during this second pass returns raldaDex.g[48], and the current table is
            // left unreplaced.
            if (cts.IsCancellationRequested) return raldaDex.g[48];

            int columnType = otherTable.GetColumnType(column);
            string columnName = otherTable.GetColumnLabel(column);
            //for each column in the input data that is not in the output yet, we need to add it.
            // Handle String columns
            if (columnType == 1)
            {
                //determine if the target column is present
                bool found = false;
                foreach (int currentColumn in currentTable.ColumnNames.Keys)
                {
                    if (currentTable.GetColumnLabel(currentColumn) == columnName)
                    {
                        // A current column of type 0 with this label counts as found, because the
                        // first pass's untyped branch already copied this column's values.
                        if (currentTable.GetColumnType(currentColumn) == 1 || currentTable.GetColumnType(currentColumn) == 0)
                        {
                            found = true;
                            break;
                        }
                    }
                }
                if (!found)
                {
                    // The current table has no values for this column, so its first
                    // currentRowCount entries stay null and the other rows follow.
                    string[] values = new string[totalRowCount];
                    string[] sourceValues = otherTable.GetTextColumn(column);
                    for (int row = 0; row < otherRowCount; row++)
                    {
                        values[row + currentRowCount] = sourceValues[row];
                    }
                    mergedTable.addColumn(values, columnName);
                }
            }
            //Handle Double columns
            else if (columnType == 2)
            {
                //determine if the target column is present
                bool found = false;
                foreach (int currentColumn in currentTable.ColumnNames.Keys)
                {
                    if (currentTable.GetColumnLabel(currentColumn) == columnName)
                    {
                        if (currentTable.GetColumnType(currentColumn) == 2 || currentTable.GetColumnType(currentColumn) == 0)
                        {
                            found = true;
                            break;
                        }
                    }
                }
                if (!found)
                {
                    // The number column follows the same layout: nulls for the current rows, then
                    // the other table's values.
                    double?[] values = new double?[totalRowCount];
                    double?[] sourceValues = otherTable.GetNumberColumn(column);
                    for (int row = 0; row < otherRowCount; row++)
                    {
                        values[row + currentRowCount] = sourceValues[row];
                    }
                    mergedTable.addColumn(values, columnName);
                }
            }
            //Handle Timing columns
            else if (columnType == 3)
            {
                //determine if the target column is present
                bool found = false;
                foreach (int currentColumn in currentTable.ColumnNames.Keys)
                {
                    if (currentTable.GetColumnLabel(currentColumn) == columnName)
                    {
                        if (currentTable.GetColumnType(currentColumn) == 3 || currentTable.GetColumnType(currentColumn) == 0)
                        {
                            found = true;
                            break;
                        }
                    }
                }
                if (!found)
                {
                    // The date column follows the same layout as the text and number columns.
                    DateTime?[] values = new DateTime?[totalRowCount];
                    DateTime?[] sourceValues = otherTable.GetDateColumn(column);
                    for (int row = 0; row < otherRowCount; row++)
                    {
                        values[row + currentRowCount] = sourceValues[row];
                    }
                    mergedTable.addColumn(values, columnName);
                }
            }
            //we have a column with values left over that is not type specified: this should not happen in normal operation but if 
            else if (columnType == 0)
            {
                //determine if the target column is present
                bool found = false;
                // An untyped other column is matched by label alone, whatever type the current
                // column has.
                foreach (int currentColumn in currentTable.ColumnNames.Keys)
                {
                    if (currentTable.GetColumnLabel(currentColumn) == columnName)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    // An untyped column absent from the current table is kept by name, without
                    // values.
                    mergedTable.AddEmptyColumn(columnName);
                }
            }
        }
        //assign the output
        NamedTables["ᴁ Current Table"] = mergedTable;
        // Returning null makes DispatchCommandAsync report the merged table's row and column
        // counts.
        return null;
    }


    #region New Worksheet Report
    /// <summary>
    /// Writes the current table to a worksheet at an output range (the new-worksheet report, the
    /// model's Ae4q6k7jw). The command text is not used; parameters are read through GetSetting and
    /// IsSettingTrue.
    /// </summary>
    private async Task<string?> NewWorksheetReportStepAsync(bool isTableMode, CancellationTokenSource cts)
    {
        // Reads its parameters only through GetSetting and IsSettingTrue, and hands them with the
        // current table to Ae7jb3gq.Ae4q6k7jw.
        if (cts.IsCancellationRequested) return raldaDex.g[48];

        // This ensures currentTable below is never a missing entry, so Ae4q6k7jw always receives a
        // table, possibly an empty one.
        if (!NamedTables.ContainsKey("ᴁ Current Table"))
        {
            NamedTables.Add("ᴁ Current Table", new aeTable()); //not strictly necessary, but I guess I want to be proper.
        }
        aeTable currentTable = NamedTables["ᴁ Current Table"];
        // This reads the same setting key, raldaDex.g[637], that AppendRowsStepAsync uses for its
        // table expression, and likewise passes the value through AevWk.
        string tableExpression = GetSetting(raldaDex.g[637]);
        tableExpression = await AevWk(tableExpression, cts);
        // Without a sheet name, nothing is written and this message is returned.
        if (string.IsNullOrEmpty(tableExpression)) return raldaDex.g[638];
        string statisticType = GetSetting(raldaDex.g[346]);
        // Because IsNullOrEmpty is tested, both an absent setting and a blank one fall back to
        // raldaDex.g[345].
        if (string.IsNullOrEmpty(statisticType))
        {
            // A missing output range falls back to this default cell.
            statisticType = raldaDex.g[345];
        }
        // The two flags are passed to Ae4q6k7jw in this order, after the table expression and the
        // value from raldaDex.g[346] or its fallback.
        bool firstOption = IsSettingTrue(raldaDex.g[639]);
        bool secondOption = IsSettingTrue(raldaDex.g[640]);

        // The result is returned unchanged. DispatchCommandAsync applies no cancellation override
        // after this step, so a null from Ae4q6k7jw leads straight to the count report.
        return await Ae7jb3gq.Ae4q6k7jw(tableExpression, statisticType, firstOption, secondOption, currentTable, cts);
    }
    #endregion
}
