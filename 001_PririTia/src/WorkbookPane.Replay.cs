/*
 * Replays the pane's stored command history and runs workbook macros. AeZzb clamps the requested
 * step against the resume index HistoryInsertIndex. If step 0 holds setting lines, it loads a
 * table, seeds StepSettings and the "ᴁ Current Table" entry of NamedTables from that table, and
 * then runs the queued steps through Aeq9qvk. Otherwise it runs the steps directly. After the
 * steps, AeZzb calls AeK1v and either AeqbbK or Aeqj1k4q. Every public entry point, and Aeqbk5qb,
 * first waits on raldaDex.Ae6k6q7zK unless Ae8xbQZ is set. Failures come back as returned text
 * rather than thrown exceptions.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Linq;
using System.Reflection.Metadata;
using System.Security.Policy;
using System.Threading;
using System.Threading.Tasks;

using Microsoft.Office.Interop.Excel;
using DataTable = System.Data.DataTable;

using ExcelDna.Integration;
using System.ComponentModel;
using System.Security.Claims;
using System.Dynamic;
using static System.Net.Mime.MediaTypeNames;
using System.Windows;
using static PririTia.aeCore;
using System.Xml.Linq;
using Syncfusion.Licensing;
using Microsoft.Extensions.Primitives;
using Int = System.Int32;

namespace PririTia
{
    public partial class WorkbookPane : INotifyPropertyChanged
    {
        /// <summary>
        /// Replays stored steps from the resume index HistoryInsertIndex up to Ae3v4q6kY. Returns null on
        /// success or when there is nothing to run, otherwise a message for the user.
        /// </summary>
        public async Task<string> AeZzb(int Ae3v4q6kY, CancellationTokenSource cts)
        {
            // A cancelled call returns null, the same value as success, so callers cannot tell it
            // apart from a replay with nothing to run.
            if (cts.IsCancellationRequested)
                return null;

            // Null is also returned when Ae5vj1jK.Ae3xzKq(AexqG4j) is false, so no replay happens
            // in that state.
            if (CommandHistory == null || CommandHistory.Count == 0 || !Ae5vj1jK.Ae3xzKq(AexqG4j))
                return null;

            // Replay waits on raldaDex.Ae6k6q7zK until Ae8xbQZ is set; the other entry points use
            // the same gate.
            if (!Ae8xbQZ)
                await raldaDex.Ae6k6q7zK;

            // Anything the inner handlers do not catch, such as a failure in AeK1v, ends up in the
            // last catch and is returned as text.
            try
            {
                // A resume index of -1 marks a finished replay, so the next call starts over from
                // step 0 with StepSettings cleared.
                if (!Debugging || HistoryInsertIndex == -1)
                {
                    HistoryInsertIndex = 0;
                    StepSettings.Clear();
                    // The same three reset calls appear again below, so StepSettings is never kept
                    // across a restart from step 0.
                    AejGKK();
                }

                // Example with 5 steps and a resume index of 2: a request of 4 runs steps 2 to 4,
                // a request of 9 falls back to running only step 2, and a request of 1 starts over
                // and runs steps 0 to 1.
                int lastIndex = CommandHistory.Count;
                // A negative request leaves lastIndex at Count, so it takes the same fallback as a
                // request past the end.
                if (Ae3v4q6kY >= 0 && Ae3v4q6kY < lastIndex)
                    lastIndex = Ae3v4q6kY;
                if (lastIndex >= CommandHistory.Count)
                    lastIndex = HistoryInsertIndex;
                // This reset keeps lastIndex as it is, so every step from 0 through the requested
                // index runs.
                if (lastIndex < HistoryInsertIndex)
                {
                    HistoryInsertIndex = 0;
                    StepSettings.Clear();
                    AejGKK();
                }
                // This is reached only when the resume index has already passed the last step,
                // e.g. 5 steps while debugging with resume index 5: lastIndex becomes 5, which is
                // above 4, so the index is set to -1 and text g[505] is returned.
                if (lastIndex > CommandHistory.Count - 1)
                {
                    HistoryInsertIndex = -1;
                    return raldaDex.g[505];
                }
                #region load last results
                // lastCommand ends up as the final line of the last queued step, and it decides
                // which finishing call runs after the loop.
                string lastCommand = null;
                // This branch runs only from the start of a replay, and only when the first line
                // of step 0 contains g[352]. Step 0 is then read as setting lines instead of being
                // run as a command.
                if (HistoryInsertIndex < 1 && CommandHistory.Count > 0 && CommandHistory[0] != null && CommandHistory[0].Count > 0
                    && CommandHistory[0][0] != null && CommandHistory[0][0].Contains(raldaDex.g[352]))
                {
                    try
                    {
                        #region get history results set
                        _ = Ae7jb3gq.CurrentCellKey;
                        string sheetName = null;
                        string sourceTable = null;
                        // Without a g[479] line, editTable stays equal to WorkbookPath, so the
                        // table is read from Ae7jb3gq and no extra model is opened.
                        string editTable = WorkbookPath;
                        string topLeftCell = null;
                        string bottomRightCell = null;
                        int pivotRows = 1;
                        bool recalculateBeforeRefresh = false;
                        bool sourceOption = false;
                        bool recalculateTable = false;
                        // Lines are matched by case-insensitive prefix, and the value is the text
                        // after the first '='. Lines that match no prefix are ignored, and a
                        // repeated setting overwrites the earlier one.
                        foreach (string line in CommandHistory[0])
                        {
                            if (string.IsNullOrEmpty(line))
                                continue;
                            if (line.StartsWith(raldaDex.g[479], StringComparison.OrdinalIgnoreCase))
                            {
                                // If a matched line has no '=', IndexOf returns -1 and
                                // Substring(0) keeps the whole line as the value.
                                editTable = line.Substring(line.IndexOf('=') + 1).Trim();
                            }
                            else if (line.StartsWith("set worksheet=", StringComparison.OrdinalIgnoreCase))
                            {
                                sheetName = line.Substring(line.IndexOf('=') + 1).Trim();
                                // The sheet name from the line is passed through AevWk, and the
                                // result is what gets used when the table is read.
                                sheetName = await AevWk(sheetName, cts);
                            }
                            else if (line.StartsWith("set topleftcell=", StringComparison.OrdinalIgnoreCase))
                            {
                                // Both cell addresses are upper-cased before they are handed to
                                // AeqXXy.
                                topLeftCell = line.Substring(line.IndexOf('=') + 1).Trim().ToUpper();
                            }
                            else if (line.StartsWith(raldaDex.g[480], StringComparison.OrdinalIgnoreCase))
                            {
                                bottomRightCell = line.Substring(line.IndexOf('=') + 1).Trim().ToUpper();
                            }
                            else if (line.StartsWith(raldaDex.g[481], StringComparison.OrdinalIgnoreCase))
                            {
                                // When parsing fails, TryParse sets pivotRows to 0. The check
                                // below raises 0 or negatives to 1, so "abc" or "-3" both give a
                                // single row.
                                int.TryParse(line.Substring(line.IndexOf('=') + 1).Trim(), out pivotRows);
                                if (pivotRows < 1)
                                    pivotRows = 1;
                            }
                            else if (line.StartsWith(raldaDex.g[482], StringComparison.OrdinalIgnoreCase))
                            {
                                sourceTable = line.Substring(line.IndexOf('=') + 1).Trim();
                            }
                            else if (line.StartsWith(raldaDex.g[506], StringComparison.OrdinalIgnoreCase))
                            {
                                // These flags are set by the line's prefix alone; any text after
                                // '=' is ignored.
                                recalculateBeforeRefresh = true;
                            }
                            else if (line.StartsWith(raldaDex.g[484], StringComparison.OrdinalIgnoreCase))
                            {
                                sourceOption = true;
                            }
                        }
                        #endregion

                        // Step 0 counts as done here, so the loop below starts at step 1 and never
                        // runs the setting lines as a command.
                        if (HistoryInsertIndex < CommandHistory.Count)
                            HistoryInsertIndex++;

                        // The source table is only refreshed when a g[482] line named one.
                        if (!string.IsNullOrEmpty(sourceTable))
                            await Ae7jb3gq.Aeq1gv8b(sourceTable, recalculateBeforeRefresh, sourceOption, cts);

                        string result = null;
                        aeTable table = new aeTable();

                        // Exceptions inside this block are passed on to the outer handler, which
                        // ends the replay with a message.
                        try
                        {
                            var source = Ae7jb3gq;
                            // A different edit table gets its own WorkbookModel; if either of its two
                            // preparation calls returns text, the replay ends with that text.
                            if (editTable != WorkbookPath)
                            {
                                // The new model is built from the current model's Source and
                                // SourceName, with editTable as its path.
                                source = new WorkbookModel(this, Ae7jb3gq.Source, Ae7jb3gq.SourceName, editTable);
                                Ae5vj1jK.AeJ3y3jJ(raldaDex.g[101]);
                                result = await source.AeKBJy(false, cts);
                                if (result != null)
                                    return result;
                                result = await source.ReadSheetListsAsync(cts);
                                if (result != null)
                                    return result;
                            }
                            if (source == null)
                                return raldaDex.g[486] + editTable;

                            table = await source.AeqXXy(sheetName, topLeftCell, bottomRightCell, false, recalculateTable, cts);
                            if (table == null)
                                return raldaDex.g[487];
                            // A model that opened the workbook itself is closed with AeK4qq once
                            // its table has been read.
                            if (source.OpenedByModel)
                            {
                                await source.AeK4qq(cts);
                                source = null;
                            }
                            source = null;
                        }
                        catch
                        {
                            throw;
                        }
                        // rowOffset stays 0 in this branch, so both the seeded settings and the
                        // current table start at the first row.
                        int rowCount = table.RowCount;
                        int rowOffset = 0;

                        Aeqwb2x();
                        int columnCount = table.ColumnNames.Count;
                        // For each column, StepSettings gets up to pivotRows leading values. With
                        // pivotRows 3 and a 2-row table, each list holds 2 values, because the
                        // rowCount bound stops early.
                        for (int column = 0; column < columnCount; column++)
                        {
                            string[] values = table.ColumnAsText(column);
                            List<string> subset = new List<string>();
                            for (int i = 0; i < pivotRows && rowOffset + i < rowCount; i++)
                            {
                                subset.Add(values[rowOffset + i]);
                            }

                            string key = "ᴁ" + table.GetColumnLabel(column);
                            // Removing the key first lets a repeated replay overwrite the entry
                            // instead of Add throwing on a duplicate key. If two columns share a
                            // label, the later column wins.
                            if (StepSettings.ContainsKey(key))
                                StepSettings.Remove(key);
                            StepSettings.Add(key, subset);
                        }

                        // The current table is cut from the same rows that were used to seed
                        // StepSettings.
                        NamedTables["ᴁ Current Table"] = table.AexZ1xZ(rowOffset, pivotRows);
                        {
                            var commands = new List<List<string>>();
                            // The check at the clamp guarantees lastIndex is at most Count - 1, so
                            // this loop stays in range. It has no null skip, unlike the loop in
                            // the other branch.
                            for (int i = HistoryInsertIndex; i <= lastIndex; i++)
                            {
                                List<string> command = raldaDex.Clone(CommandHistory[i]);
                                commands.Add(command);
                                if (command.Count > 0)
                                    lastCommand = command[command.Count - 1];
                            }
                            // All steps are copied before any of them runs, so the loop works
                            // through a fixed list.
                            AeG(false);
                            foreach (List<string> command in commands)
                            {
                                // The first non-empty result stops the replay and is returned.
                                // Cancellation replaces any result with g[48], so it also stops
                                // the replay.
                                result = await Aeq9qvk(command, true, cts);
                                if (cts.IsCancellationRequested)
                                    result = raldaDex.g[48];
                                if (!string.IsNullOrEmpty(result))
                                    return result;
                                AeG(false);
                            }
                            AeG(false);
                        }
                        rowOffset += rowCount;

                        //reset
                        sheetName = null;
                        sourceTable = null;
                        editTable = null;
                        topLeftCell = null;
                        bottomRightCell = null;
                        table = null;
                    }
                    catch (Exception ex)
                    {
                        // Aeqwb2x and AeG(false) run before the exception is logged with Ae1qBky,
                        // as they do in the other handlers.
                        Aeqwb2x();
                        AeG(false);

                        raldaDex.Ae1qBky(raldaDex.g[507], ex);

                        string message = $"!Exception {raldaDex.g[508]}{ex?.Message}";
                        // When the text contains g[497], the exception detail is dropped and the
                        // fixed text g[509] is returned instead.
                        if (message.Contains(raldaDex.g[497])) message = $"!Exception {raldaDex.g[509]}";
                        return message;
                    }
                }
                else
                {
                    try
                    {
                        var commands = new List<List<string>>();
                        for (int i = HistoryInsertIndex; i <= lastIndex; i++)
                        {
                            // Null steps are skipped here, so a gap in the history does not end
                            // the replay.
                            if (i >= CommandHistory.Count || CommandHistory[i] == null)
                                continue;

                            List<string> command = raldaDex.Clone(CommandHistory[i]);
                            commands.Add(command);
                            if (command.Count > 0)
                                lastCommand = command[command.Count - 1];
                        }

                        AeG(false);

                        foreach (List<string> command in commands)
                        {
                            // Each step runs through Aeq9qvk, and a non-empty result or
                            // cancellation returns at once, as in the other branch.
                            string result = await Aeq9qvk(command, true, cts);

                            if (cts.IsCancellationRequested)
                                result = raldaDex.g[48];

                            if (!string.IsNullOrEmpty(result))
                                return result;

                            AeG(false);
                        }
                    }
                    catch (Exception ex)
                    {
                        Aeqwb2x();
                        AeG(false);
                        raldaDex.Ae1qBky(raldaDex.g[510], ex);
                        string message = $"!Exception {raldaDex.g[511]}{ex?.Message}";
                        if (message.Contains(raldaDex.g[497])) message = $"!Exception {raldaDex.g[512]}";
                        return message;
                    }
                }
                #endregion
                // These finishing calls run only after every queued step has returned an empty
                // result.
                await AeK1v();
                AeG(false);

                // A last line starting with g[513], g[514] or g[515] leads to AeqbbK. Any other
                // last line, or none at all, leads to Aeqj1k4q, but only when a current table
                // exists.
                if (!string.IsNullOrEmpty(lastCommand) && (lastCommand.StartsWith(raldaDex.g[513], StringComparison.OrdinalIgnoreCase)
                    || lastCommand.StartsWith(raldaDex.g[514], StringComparison.OrdinalIgnoreCase)
                    || lastCommand.StartsWith(raldaDex.g[515], StringComparison.OrdinalIgnoreCase)))
                {
                    await AeqbbK(cts);
                }
                else
                {
                    try
                    {
                        if (NamedTables.ContainsKey("ᴁ Current Table"))
                        {
                            await Aeqj1k4q(cts);
                        }
                    }
                    catch (Exception ex)
                    {
                        Aeqwb2x();

                        string message = ex?.Message;
                        // The check for null here only decides between the two message forms; the
                        // else path still uses ex?.Message.
                        if (message != null && message.Contains(raldaDex.g[497]))
                            message = $"!Exception {raldaDex.g[516]}";
                        else
                            message = $"!Exception {raldaDex.g[517]}{ex?.Message}";
                        raldaDex.Ae1qBky(raldaDex.g[518], ex);
                        return message;
                    }
                }
                // Null tells the caller that the replay and its finishing calls completed.
                return null;
            }
            catch (Exception ex)
            {
                Aeqwb2x();
                string message = ex?.Message;
                // Unlike the handler above, this one keeps the raw exception message when neither
                // g[497] nor g[520] is found.
                if (message.Contains(raldaDex.g[497]))
                    message = $"!Exception {raldaDex.g[519]}";
                else if (message.Contains(raldaDex.g[520]))
                    message = $"!Exception {raldaDex.g[521]}";
                raldaDex.Ae1qBky(raldaDex.g[522], ex);
                return message;
            }
        }

        /// <summary>
        /// Runs a workbook macro by name and stores its returned text, parsed by ErrorTable, as the
        /// current table. Returns null on success, otherwise "!Exception " plus the message.
        /// </summary>
        public async Task<string> Ae1QlumTAsync(string AeX4y8v5k)
        {
            string result = null;
            try
            {
                await Task.Delay(45); // letting the thread yield
                if (!Ae8xbQZ)
                    await raldaDex.Ae6k6q7zK;

                Microsoft.Office.Interop.Excel.Application app = (Microsoft.Office.Interop.Excel.Application)
                    ExcelDna.Integration.ExcelDnaUtil.Application;
                // Application.Run takes the macro name followed by thirty optional arguments. All
                // of them are Type.Missing, so the macro is called with no arguments. A return
                // value that cannot become a string throws, and the catch below turns that into
                // text.
                string js = app.Run(AeX4y8v5k, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing
                    , Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing
                    , Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing
                    , Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing
                    , Type.Missing);
                // ErrorTable parses the returned text, and the result replaces any earlier current
                // table.
                aeTable table = ErrorTable(js);
                NamedTables["ᴁ Current Table"] = table;

                await Task.Delay(45);

                result = null;
            }
            catch (Exception ex)
            {
                string message = $"!Exception {ex?.Message}";
                result = message;
            }
            // Error text that starts with g[107] is treated as success and comes back as null.
            if (result != null && result.StartsWith(raldaDex.g[107]))
                result = null;
            return result;
        }

        /// <summary>
        /// Clears the pane, loads steps from Ae3k3bvV with Ae8qx5jJ, and returns g[475] plus that
        /// argument when nothing was loaded. Otherwise it runs Aey1gv, swaps the result for g[48]
        /// on cancellation, and passes the result, or g[109] when it is null, to Ae9qxKY before
        /// returning it.
        /// </summary>
        public async Task<string> LoadAndRunAsync(string Ae3k3bvV, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return null;

            if (!Ae8xbQZ)
                await raldaDex.Ae6k6q7zK;

            Clear();
            Ae8qx5jJ(Ae3k3bvV);
            if (CommandHistory.Count == 0)
                return raldaDex.g[475] + Ae3k3bvV;

            string result = await Aey1gv(cts);
            if (cts.IsCancellationRequested)
                result = raldaDex.g[48];
            Ae9qxKY(result ?? raldaDex.g[109]);
            return result;
        }

#region new methods below
        /// <summary>
        /// Waits on the same gate as the public entry points and then calls AeQ3z.
        /// </summary>
        private async Task Aeqbk5qb()
        {
            if (!Ae8xbQZ)
                await raldaDex.Ae6k6q7zK;

            AeQ3z();
        }
#endregion
    }
}
