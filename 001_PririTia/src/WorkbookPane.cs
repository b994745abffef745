/*
 * Turns option text into enum values, selects stored command tables, runs stored queries and
 * builds new ones, and copies table columns. The six parsers compare text against indexed aeCore.g
 * entries, in order, and fall back to Aevg1bJ. Queries run through a chain of calls: Aeb0gj walks
 * every stored query and calls AeJZv9k, which gathers its non-empty blocks and feeds each one to
 * Aeq9qvk. Aeq9qvk dispatches the lines one by one. Ae4b3z9j builds function lines with Ae2xY6z,
 * runs them through Aeq9qvk, then edits the query through AebZX and runs its Report block. These
 * methods share state on the pane: NamedTables with its "ᴁ Current Table" entry, CommandHistory,
 * CurrentMacroName, HistoryInsertIndex, StepSettings, Ae8j9qQv and Debugging.
 */
namespace PririTia
{
    public partial class WorkbookPane : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Maps option text to TargetColumnType by ordinal, case-sensitive prefix. The first matching prefix
        /// wins, so a shorter prefix listed earlier would capture text meant for a longer one.
        /// Null, empty or unmatched text gives Aevg1bJ.
        /// </summary>
        public static WorkbookPane.TargetColumnType ParseTargetColumnType(string value)
        {
            // This null or empty check comes before any StartsWith call, so no prefix test is ever
            // made on a null string.
            if (string.IsNullOrEmpty(value))
            {
                return WorkbookPane.TargetColumnType.Aevg1bJ;
            }
            // This is a prefix test, so text that has extra characters after a listed entry still
            // maps to that entry's member.
            if (value.StartsWith(aeCore.g[408], System.StringComparison.Ordinal))
            {
                return WorkbookPane.TargetColumnType.Ae9k7jX3k;
            }
            if (value.StartsWith(aeCore.g[409], System.StringComparison.Ordinal))
            {
                return WorkbookPane.TargetColumnType.AeXVVX;
            }
            if (value.StartsWith(aeCore.g[410], System.StringComparison.Ordinal))
            {
                return WorkbookPane.TargetColumnType.Ae9kJx7x;
            }
            if (value.StartsWith(aeCore.g[411], System.StringComparison.Ordinal))
            {
                return WorkbookPane.TargetColumnType.AeX4v5v1q;
            }
            if (value.StartsWith(aeCore.g[412], System.StringComparison.Ordinal))
            {
                return WorkbookPane.TargetColumnType.Aex8zQV;
            }
            if (value.StartsWith(aeCore.g[413], System.StringComparison.Ordinal))
            {
                return WorkbookPane.TargetColumnType.Ae8xV5vZ;
            }
            if (value.StartsWith(aeCore.g[414], System.StringComparison.Ordinal))
            {
                return WorkbookPane.TargetColumnType.Ae5kJJK;
            }
            if (value.StartsWith(aeCore.g[415], System.StringComparison.Ordinal))
            {
                return WorkbookPane.TargetColumnType.Aex1v9k7q;
            }
            if (value.StartsWith(aeCore.g[416], System.StringComparison.Ordinal))
            {
                return WorkbookPane.TargetColumnType.Aek7jj2x;
            }
            // Reached only when none of the nine prefixes, entries 408 to 416, begins the text.
            // Text shorter than every prefix also ends here.
            return WorkbookPane.TargetColumnType.Aevg1bJ;
        }
        
        /// <summary>
        /// Same rules as ParseTargetColumnType, for DatePeriodUnit: the first matching prefix wins, and no match gives
        /// Aevg1bJ.
        /// </summary>
        public static WorkbookPane.DatePeriodUnit ParseDatePeriodUnit(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return WorkbookPane.DatePeriodUnit.Aevg1bJ;
            }
            // Six prefix tests, entries 417 to 422, are made in order. The first entry that begins
            // the text decides the result.
            if (value.StartsWith(aeCore.g[417], System.StringComparison.Ordinal))
            {
                return WorkbookPane.DatePeriodUnit.Ae7b6jZ7v;
            }
            if (value.StartsWith(aeCore.g[418], System.StringComparison.Ordinal))
            {
                return WorkbookPane.DatePeriodUnit.AeV5gyq;
            }
            if (value.StartsWith(aeCore.g[419], System.StringComparison.Ordinal))
            {
                return WorkbookPane.DatePeriodUnit.AeK2g6vZ;
            }
            if (value.StartsWith(aeCore.g[420], System.StringComparison.Ordinal))
            {
                return WorkbookPane.DatePeriodUnit.Ae3vb7bb;
            }
            if (value.StartsWith(aeCore.g[421], System.StringComparison.Ordinal))
            {
                return WorkbookPane.DatePeriodUnit.AeK6g3bW;
            }
            if (value.StartsWith(aeCore.g[422], System.StringComparison.Ordinal))
            {
                return WorkbookPane.DatePeriodUnit.AeV2gyX;
            }
            // Reached when none of the six prefixes matches.
            return WorkbookPane.DatePeriodUnit.Aevg1bJ;
        }
        
        /// <summary>
        /// Maps option text to EndDateAnchor. Every test except one is an exact Ordinal match, so
        /// text with trailing characters after an entry is unmatched and gives Aevg1bJ. Null or
        /// empty text gives Aevg1bJ as well.
        /// </summary>
        public static WorkbookPane.EndDateAnchor ParseEndDateAnchor(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return WorkbookPane.EndDateAnchor.Aevg1bJ;
            }
            // Exact tests for entries 423 to 426 come before the single prefix test. Text equal to
            // one of those entries is matched here before the prefix test is reached.
            if (value.Equals(aeCore.g[423], System.StringComparison.Ordinal))
            {
                return WorkbookPane.EndDateAnchor.AevBYv;
            }
            if (value.Equals(aeCore.g[424], System.StringComparison.Ordinal))
            {
                return WorkbookPane.EndDateAnchor.Ae0kj4k6x;
            }
            if (value.Equals(aeCore.g[425], System.StringComparison.Ordinal))
            {
                return WorkbookPane.EndDateAnchor.Aek2vwZ;
            }
            if (value.Equals(aeCore.g[426], System.StringComparison.Ordinal))
            {
                return WorkbookPane.EndDateAnchor.Aex9v8vK;
            }
            // This is the only prefix test in this parser. Any text that begins with entry 427 and
            // was not matched above lands here, even if it would exactly equal one of the later
            // entries 428 to 434.
            if (value.StartsWith(aeCore.g[427], System.StringComparison.Ordinal))
            {
                return WorkbookPane.EndDateAnchor.Aek2j0x0v;
            }
            if (value.Equals(aeCore.g[428], System.StringComparison.Ordinal))
            {
                return WorkbookPane.EndDateAnchor.AeX9vVv;
            }
            if (value.Equals(aeCore.g[429], System.StringComparison.Ordinal))
            {
                return WorkbookPane.EndDateAnchor.Ae8kVW5q;
            }
            if (value.Equals(aeCore.g[430], System.StringComparison.Ordinal))
            {
                return WorkbookPane.EndDateAnchor.AeKvBY;
            }
            if (value.Equals(aeCore.g[431], System.StringComparison.Ordinal))
            {
                return WorkbookPane.EndDateAnchor.Aex8vKX;
            }
            if (value.Equals(aeCore.g[432], System.StringComparison.Ordinal))
            {
                return WorkbookPane.EndDateAnchor.AeKJJW;
            }
            if (value.Equals(aeCore.g[433], System.StringComparison.Ordinal))
            {
                return WorkbookPane.EndDateAnchor.AeXV5kV;
            }
            if (value.Equals(aeCore.g[434], System.StringComparison.Ordinal))
            {
                return WorkbookPane.EndDateAnchor.AeK1v0b5w;
            }
            // Reached when no exact entry matches and the text does not begin with entry 427.
            return WorkbookPane.EndDateAnchor.Aevg1bJ;
        }
        
        /// <summary>
        /// Maps option text to AggregateFunction by exact Ordinal match against entries 435 to 455,
        /// with one prefix test at entry 441. Null, empty or unmatched text gives Aevg1bJ.
        /// </summary>
        public static WorkbookPane.AggregateFunction ParseAggregateFunction(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return WorkbookPane.AggregateFunction.Aevg1bJ;
            }
            if (value.Equals(aeCore.g[435], System.StringComparison.Ordinal))
            {
                return WorkbookPane.AggregateFunction.Ae1vb6bK;
            }
            if (value.Equals(aeCore.g[436], System.StringComparison.Ordinal))
            {
                return WorkbookPane.AggregateFunction.Aex8z5z6w;
            }
            if (value.Equals(aeCore.g[437], System.StringComparison.Ordinal))
            {
                return WorkbookPane.AggregateFunction.Aexj6kv;
            }
            if (value.Equals(aeCore.g[438], System.StringComparison.Ordinal))
            {
                return WorkbookPane.AggregateFunction.Ae4v7gvb;
            }
            if (value.Equals(aeCore.g[439], System.StringComparison.Ordinal))
            {
                return WorkbookPane.AggregateFunction.Aexj8k7y;
            }
            if (value.Equals(aeCore.g[440], System.StringComparison.Ordinal))
            {
                return WorkbookPane.AggregateFunction.AexVkk;
            }
            // This prefix test runs before the exact checks for entries 442 to 455. Text that
            // begins with entry 441 returns AeB2jzk here, even when it equals one of those later
            // entries.
            if (value.StartsWith(aeCore.g[441], System.StringComparison.Ordinal))
            {
                return WorkbookPane.AggregateFunction.AeB2jzk;
            }
            if (value.Equals(aeCore.g[442], System.StringComparison.Ordinal))
            {
                return WorkbookPane.AggregateFunction.AekGv3x;
            }
            if (value.Equals(aeCore.g[443], System.StringComparison.Ordinal))
            {
                return WorkbookPane.AggregateFunction.Ae9k9vy8w;
            }
            if (value.Equals(aeCore.g[444], System.StringComparison.Ordinal))
            {
                return WorkbookPane.AggregateFunction.AebJQv;
            }
            if (value.Equals(aeCore.g[445], System.StringComparison.Ordinal))
            {
                return WorkbookPane.AggregateFunction.AekG9k0g;
            }
            if (value.Equals(aeCore.g[446], System.StringComparison.Ordinal))
            {
                return WorkbookPane.AggregateFunction.AevB8b3j;
            }
            if (value.Equals(aeCore.g[447], System.StringComparison.Ordinal))
            {
                return WorkbookPane.AggregateFunction.AexzzY;
            }
            if (value.Equals(aeCore.g[448], System.StringComparison.Ordinal))
            {
                return WorkbookPane.AggregateFunction.AexvkZ;
            }
            if (value.Equals(aeCore.g[449], System.StringComparison.Ordinal))
            {
                return WorkbookPane.AggregateFunction.AevXXj;
            }
            if (value.Equals(aeCore.g[450], System.StringComparison.Ordinal))
            {
                return WorkbookPane.AggregateFunction.AeBJQZ;
            }
            if (value.Equals(aeCore.g[451], System.StringComparison.Ordinal))
            {
                return WorkbookPane.AggregateFunction.AeB9j1qQ;
            }
            if (value.Equals(aeCore.g[452], System.StringComparison.Ordinal))
            {
                return WorkbookPane.AggregateFunction.Aek2gV4y;
            }
            if (value.Equals(aeCore.g[453], System.StringComparison.Ordinal))
            {
                return WorkbookPane.AggregateFunction.Aek1g9vB;
            }
            if (value.Equals(aeCore.g[454], System.StringComparison.Ordinal))
            {
                return WorkbookPane.AggregateFunction.AeK7vBK;
            }
            if (value.Equals(aeCore.g[455], System.StringComparison.Ordinal))
            {
                return WorkbookPane.AggregateFunction.Ae7vXj3g;
            }
            // Reached when no entry matches.
            return WorkbookPane.AggregateFunction.Aevg1bJ;
        }

        /// <summary>
        /// The aeCore.g[444], aeCore.g[445], aeCore.g[446], aeCore.g[452] and aeCore.g[453] entries
        /// are shared with ParseAggregateFunction, so editing those texts changes both mappings.
        /// </summary>
        public static WorkbookPane.NumberFormatKind ParseNumberFormatKind(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return WorkbookPane.NumberFormatKind.Aevg1bJ;
            }
            // Entries 456 to 461 are exact tests, checked before the single prefix test at 462.
            if (value.Equals(aeCore.g[456], System.StringComparison.Ordinal))
            {
                return WorkbookPane.NumberFormatKind.Ae6b8jZX;
            }
            if (value.Equals(aeCore.g[457], System.StringComparison.Ordinal))
            {
                return WorkbookPane.NumberFormatKind.Aek7vYG;
            }
            if (value.Equals(aeCore.g[458], System.StringComparison.Ordinal))
            {
                return WorkbookPane.NumberFormatKind.Ae9xVV3j;
            }
            if (value.Equals(aeCore.g[459], System.StringComparison.Ordinal))
            {
                return WorkbookPane.NumberFormatKind.AeK4vY0j;
            }
            if (value.Equals(aeCore.g[460], System.StringComparison.Ordinal))
            {
                return WorkbookPane.NumberFormatKind.Ae6vxJv;
            }
            if (value.Equals(aeCore.g[461], System.StringComparison.Ordinal))
            {
                return WorkbookPane.NumberFormatKind.AeK0jjV;
            }
            // Only text that does not begin with entry 462 reaches the exact checks below it,
            // which include the shared entries.
            if (value.StartsWith(aeCore.g[462], System.StringComparison.Ordinal))
            {
                return WorkbookPane.NumberFormatKind.Ae9vx1jy;
            }
            if (value.Equals(aeCore.g[463], System.StringComparison.Ordinal))
            {
                return WorkbookPane.NumberFormatKind.Ae7k1jj5y;
            }
            // Each shared entry maps to a NumberFormatKind member with the same name as the
            // AggregateFunction member it gives in ParseAggregateFunction.
            if (value.Equals(aeCore.g[445], System.StringComparison.Ordinal))
            {
                return WorkbookPane.NumberFormatKind.AekG9k0g;
            }
            if (value.Equals(aeCore.g[446], System.StringComparison.Ordinal))
            {
                return WorkbookPane.NumberFormatKind.AevB8b3j;
            }
            if (value.Equals(aeCore.g[452], System.StringComparison.Ordinal))
            {
                return WorkbookPane.NumberFormatKind.Aek2gV4y;
            }
            if (value.Equals(aeCore.g[453], System.StringComparison.Ordinal))
            {
                return WorkbookPane.NumberFormatKind.Aek1g9vB;
            }
            if (value.Equals(aeCore.g[444], System.StringComparison.Ordinal))
            {
                return WorkbookPane.NumberFormatKind.AebJQv;
            }
            if (value.Equals(aeCore.g[464], System.StringComparison.Ordinal))
            {
                return WorkbookPane.NumberFormatKind.Aek3v6bJ;
            }
            // Reached when no entry matches.
            return WorkbookPane.NumberFormatKind.Aevg1bJ;
        }

        /// <summary>
        /// Maps option text to DatePeriod by exact Ordinal match only, against the eight entries
        /// 465 to 472. There is no prefix test, so any extra character makes the text unmatched and
        /// gives Aevg1bJ.
        /// </summary>
        public static WorkbookPane.DatePeriod ParseDatePeriod(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return WorkbookPane.DatePeriod.Aevg1bJ;
            }
            if (value.Equals(aeCore.g[465], System.StringComparison.Ordinal))
            {
                return WorkbookPane.DatePeriod.AeKGV7w;
            }
            if (value.Equals(aeCore.g[466], System.StringComparison.Ordinal))
            {
                return WorkbookPane.DatePeriod.Ae0vbbv;
            }
            if (value.Equals(aeCore.g[467], System.StringComparison.Ordinal))
            {
                return WorkbookPane.DatePeriod.Ae5v0gVv;
            }
            if (value.Equals(aeCore.g[468], System.StringComparison.Ordinal))
            {
                return WorkbookPane.DatePeriod.AeVbyB;
            }
            if (value.Equals(aeCore.g[469], System.StringComparison.Ordinal))
            {
                return WorkbookPane.DatePeriod.Ae8k9vBB;
            }
            if (value.Equals(aeCore.g[470], System.StringComparison.Ordinal))
            {
                return WorkbookPane.DatePeriod.Ae6vx4xx;
            }
            if (value.Equals(aeCore.g[471], System.StringComparison.Ordinal))
            {
                return WorkbookPane.DatePeriod.AeKV8yy;
            }
            if (value.Equals(aeCore.g[472], System.StringComparison.Ordinal))
            {
                return WorkbookPane.DatePeriod.Ae5vBwZ;
            }
            return WorkbookPane.DatePeriod.Aevg1bJ;
        }
        
        /// <summary>
        /// Selects the stored table by name. A new name resets HistoryInsertIndex to -1 and takes a fresh
        /// copy. The same name keeps the held copy and HistoryInsertIndex unless the stored rows differ in
        /// count, row length or any element. A missing or unknown name, or an exception, calls
        /// Ae9jzbW.
        /// </summary>
        internal void Ae8qx5jJ(string tableName)
        {
            try
            {
                // The emptiness test is made first, so ContainsKey is never called with null or
                // empty text.
                if (!string.IsNullOrEmpty(tableName) && Ae7jb3gq.Aej1qQz.ContainsKey(tableName))
                {
                    if (CurrentMacroName != tableName)
                    {
                        // The index is reset before the new name and rows are stored, so the next
                        // successful Aeq9qvk run moves it from -1 to 0.
                        HistoryInsertIndex = -1;
                        CurrentMacroName = tableName;
                        CommandHistory = aeCore.Clone(Ae7jb3gq.Aej1qQz[tableName]);
                    }
                    else
                    {
                        bool anyDiff = false;
                        // The comparison goes row by row, then element by element, and stops at
                        // the first difference. For example, stored rows of lengths 3 and 2
                        // checked against held rows of lengths 3 and 3 set anyDiff at row 1
                        // without comparing that row's elements.
                        var tempClone = aeCore.Clone(Ae7jb3gq.Aej1qQz[tableName]);
                        if(tempClone.Count == CommandHistory.Count)
                        {
                            for(var i=0; i < CommandHistory.Count; i++)
                            {
                                if(tempClone[i].Count == CommandHistory[i].Count)
                                {
                                    for(var j=0; j < CommandHistory[i].Count; j++)
                                    {
                                        // A mismatch breaks only the inner loop. The anyDiff check
                                        // after it ends the outer loop.
                                        if(tempClone[i][j] != CommandHistory[i][j])
                                        {
                                            anyDiff = true;
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    anyDiff = true;
                                }
                                if(anyDiff)
                                {
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // A different row count marks a difference at once, and no elements
                            // are compared.
                            anyDiff = true;
                        }
                        if(anyDiff)
                        {
                            // When the rows differ, only CommandHistory is replaced.
                            // HistoryInsertIndex keeps its value, because only a change of name
                            // resets it.
                            CommandHistory = tempClone;
                        }
                    }
                }
                else
                {
                    Ae9jzbW();
                }
            }
            catch (System.Exception ex)
            {
                // The exception is logged with entry 473, and then the pane is handled the same
                // way as for an unknown name.
                aeCore.Ae1qBky(aeCore.g[473], ex);
                Ae9jzbW();
            }
            // These two calls run on every path, the catch included, so they see CurrentMacroName
            // whether it was set above or left by Ae9jzbW.
            this.AewJZ(CurrentMacroName);
            this.AevJK();
        }
        
        /// <summary>
        /// Runs every stored query and gathers the failures into one message, one line per failing
        /// table. Returns null if cancellation is already requested on entry, and also when no
        /// table reports a failure.
        /// </summary>
        internal async System.Threading.Tasks.Task<string> Aeb0gj(bool continueOnError, System.Threading.CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return null;
            }
            string errorMessage = null;
            // Queries are reloaded before the names are listed, so the names and blocks used below
            // come from this reload.
            await Ae7jb3gq.ReloadQueriesAsync(cts);
            System.Collections.Generic.List<string> tableNames = Ae7jb3gq.AejzV1x();
            foreach (var tableName in tableNames)
            {
                if (cts.IsCancellationRequested)
                {
                    // Cancellation seen between tables stops the loop, and the failures collected
                    // so far are returned.
                    break;
                }
                // A status line built from entry 321 and the table name is posted before each
                // table is handled.
                this.Ae5vj1jK.AeJ3y3jJ(aeCore.g[321] + tableName);
                // Clear is called for every table, including those skipped below because they have
                // no Function lines.
                Clear();
                var generateTable = Ae7jb3gq.Ae4j1zvv(tableName);
                // Only queries with at least one Function line are run. A query that has only
                // other blocks is skipped and adds no message.
                if (generateTable.Function.Count > 0)
                {
                    var result = await AeJZv9k(generateTable, cts);
                    if (cts.IsCancellationRequested)
                    {
                        // Cancellation during a run turns that table's result into entry 48, so
                        // the table is recorded as failed. With continueOnError set, the next pass
                        // of the loop then sees the cancellation and stops.
                        result = aeCore.g[48];
                    }
                    if (!string.IsNullOrEmpty(result))
                    {
                        if(!string.IsNullOrEmpty(errorMessage))
                        {
                            errorMessage += System.Environment.NewLine;
                        }
                        // Each failure becomes "!" + name + entry 474 + result, and lines after
                        // the first are joined with a newline. For example, failures r1 for table
                        // A and r2 for table B give "!A…r1", a newline, then "!B…r2".
                        errorMessage += "!" + tableName + aeCore.g[474] + result;
                        if (!continueOnError)
                        {
                            //updating all tables, stop after the first failure
                            break;
                        }
                    }
                }
                // A 50 ms pause follows every table, including those that were skipped.
                await System.Threading.Tasks.Task.Delay(50);
            }
            return errorMessage;
        }
        
        /// <summary>
        /// Runs one stored query's blocks through Aeq9qvk. Returns null on success, or the text of
        /// the first block that fails. An exception is returned as text starting with "!Exception
        /// ".
        /// </summary>
        internal async System.Threading.Tasks.Task<string> AeJZv9k(StoredQuery table, System.Threading.CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return null;
            }
            Ae8j9qQv = table.Name;
            // Debugging is turned off for stored runs, while Ae4b3z9j turns it on.
            Debugging = false;
            try
            {
                StepSettings.Clear();
                AejGKK();
                // This check fails after StepSettings has been cleared and AejGKK has run. The
                // return gives "!Error " plus entry 477, and no block is run.
                if (!Ae5vj1jK.Ae3xzKq(Ae5vj1jK.AeV8vY4k))
                {
                    return "!Error " + aeCore.g[477];
                }
                // Blocks run in this fixed order: Function, Pivot, ColumnOperations, Filter, Sort, Top,
                // TextFile, then Report. Empty blocks are left out, and the first non-empty result
                // stops the rest.
                var toRun = new System.Collections.Generic.List<System.Collections.Generic.List<string>>();
                if (table.Function.Count > 0)
                {
                    toRun.Add(table.Function);
                }
                
                // When AeV8vY4k equals aeCore.AeVJ9kv, only Function and Report run, and the
                // middle blocks are skipped.
                if (aeCore.Ae5vj1jK.AeV8vY4k != aeCore.AeVJ9kv)
                {
                    if (table.Pivot.Count > 0)
                    {
                        toRun.Add(table.Pivot);
                    }
                    if (table.ColumnOperations.Count > 0)
                    {
                        toRun.Add(table.ColumnOperations);
                    }
                    if (table.Filter.Count > 0)
                    {
                        toRun.Add(table.Filter);
                    }
                    if (table.Sort.Count > 0)
                    {
                        toRun.Add(table.Sort);
                    }
                    if (table.Top.Count > 0)
                    {
                        toRun.Add(table.Top);
                    }
                    if (table.TextFile.Count > 0)
                    {
                        toRun.Add(table.TextFile);
                    }
                }
                if (table.Report.Count > 0)
                {
                    toRun.Add(table.Report);
                }
                
                foreach (var generateTable in toRun)
                {
                    // Each block is passed with flag false, which Aeq9qvk hands to
                    // DispatchCommandAsync for every command line.
                    var result = await Aeq9qvk(generateTable, false, cts);
                    if (cts.IsCancellationRequested)
                    {
                        result = aeCore.g[48];
                    }
                    if (!string.IsNullOrEmpty(result))
                    {
                        // AejGKK runs again before both the failure return and the success return.
                        AejGKK();
                        return result;
                    }
                }
                AejGKK();
                return null;
            }
            catch (System.Exception ex)
            {
                aeCore.Ae1qBky(aeCore.g[523], ex);
                // After logging, Aeqwb2x runs before the message is built.
                Aeqwb2x();
                var exMessage = "!Exception " + aeCore.g[524] + ex?.Message;
                // A message containing entry 497 is replaced by the fixed text from entry 525, so
                // the exception's own text is dropped.
                if (exMessage.Contains(aeCore.g[497]))
                {
                    exMessage = "!Exception " + aeCore.g[525];
                }
                return exMessage;
            }
        }

        /// <summary>
        /// Always returns a table, never null. Errors and cancellation are reported through
        /// ResultMessage, and cancellation before the start gives an empty, unnamed table.
        /// </summary>
        internal async System.Threading.Tasks.Task<StoredQuery> Ae4b3z9j(string source, StoredQuery template, string targetName, System.Threading.CancellationTokenSource cts)
        {
            var table = new StoredQuery();
            if (cts.IsCancellationRequested)
            {
                // Cancellation before the start returns an empty table, before its name is set.
                return table;
            }
            table.Name = targetName;
            if (string.IsNullOrEmpty(source))
            {
                // Empty source returns a table that has only its name. Its blocks and
                // ResultMessage are left unset, and the template is not touched.
                return table;
            }
            var outputLines = new System.Collections.Generic.List<string>();
            if (!string.IsNullOrEmpty(targetName) && targetName.Contains('!'))
            {
                // The text before the first '!' becomes the worksheet and the text after it
                // becomes the upper-cased cell, with entries 168 and 169 removed. For example,
                // "Sheet1!b2" gives worksheet "Sheet1" and cell "B2" when neither removed entry
                // occurs in it.
                var worksheet = targetName.Substring(0, targetName.IndexOf('!')).Replace(aeCore.g[168], string.Empty);
                var topLeftCell = targetName.Substring(targetName.IndexOf('!') + 1).Replace(aeCore.g[169], string.Empty).ToUpper();
                outputLines.Add("FUNCTION " + aeCore.g[356] + targetName);
                outputLines.Add("set worksheet=" + worksheet);
                outputLines.Add("set topleftcell=" + topLeftCell);
                outputLines.Add(aeCore.g[342]);
                outputLines.Add(aeCore.g[343]);
                // The generated lines go into the caller's template only when its Report is empty.
                // An existing Report is kept, and outputLines is then not used.
                if (template.Report.Count == 0)
                {
                    template.Report = outputLines;
                }
            }
            Ae8j9qQv = table.Name;
            Debugging = true;
            // Sheet lists are read before the source is processed, and cancellation is checked
            // straight afterwards.
            await Ae7jb3gq.ReadSheetListsAsync(cts);
            if (cts.IsCancellationRequested)
            {
                table.ResultMessage = aeCore.g[48];
                return table;
            }
            System.Collections.Generic.List<string> functionLines = new System.Collections.Generic.List<string>();
            // Source starting with this marker is processed without template function lines.
            if (source.StartsWith("ᴁ", System.StringComparison.Ordinal))
            {
                functionLines = await Ae2xY6z(source, null, cts);
            }
            else
            {
                functionLines = await Ae2xY6z(source, template.Function, cts);
            }
            if (cts.IsCancellationRequested)
            {
                table.ResultMessage = aeCore.g[48];
                return table;
            }
            string result = null;
            // A single line starting with '!' from Ae2xY6z is treated as an error message, not as
            // commands. The line is cleared, so the returned table's Function list is empty.
            if (functionLines != null && functionLines.Count == 1 && functionLines[0] != null && functionLines[0].StartsWith('!'))
            {
                result = functionLines[0];
                functionLines.Clear();
            }
            else
            {
                StepSettings.Clear();
                AejGKK();
                // Entry 324 is assigned to Ae7k8xgY before each Aeq9qvk call in this method.
                Ae7k8xgY = aeCore.g[324];
                result = await Aeq9qvk(functionLines, false, cts);
                if (cts.IsCancellationRequested)
                {
                    await AeqbbK(cts);
                    table.ResultMessage = aeCore.g[48];
                    return table;
                }
            }
            // A failure message, or no current table, skips the editing step. The returned table
            // then joins the new function lines with the template's other blocks.
            if (!string.IsNullOrEmpty(result) || !NamedTables.ContainsKey("ᴁ Current Table"))
            {
                AejGKK();
                table.Function = functionLines;
                table.Pivot = template.Pivot;
                table.ColumnOperations = template.ColumnOperations;
                table.Filter = template.Filter;
                table.Sort = template.Sort;
                table.Top = template.Top;
                table.TextFile = template.TextFile;
                table.Report = template.Report;
                table.ResultMessage = result;
                await AeqbbK(cts);
                return table;
            }
            // This is reached only after a successful run that left a current table. AebZX returns
            // the edited query, which may be the template object itself.
            table = await AebZX(targetName, template, functionLines, cts);
            if (cts.IsCancellationRequested)
            {
                table.ResultMessage = aeCore.g[48];
                return table;
            }
            result = table.ResultMessage;
            // The Report block is run only if AebZX left no message and a current table still
            // exists. The Report comes from the table returned by AebZX.
            if (string.IsNullOrEmpty(result) && NamedTables.ContainsKey("ᴁ Current Table"))
            {
                try
                {
                    Ae7k8xgY = aeCore.g[324];
                    result = await Aeq9qvk(table.Report, false, cts);
                }
                catch (System.Exception ex)
                {
                    // An exception from the Report run becomes "!Exception " + entry 526 +
                    // MessageSeparator + its message. It is stored in ResultMessage and not
                    // thrown.
                    result = "!Exception " + aeCore.g[526] + aeCore.MessageSeparator + ex?.Message;
                }
                table.ResultMessage = result;
            }
            await AeqbbK(cts);
            return table;
        }
        
        /// <summary>
        /// AebZX sets this to the template it edits, and then returns it.
        /// </summary>
        internal StoredQuery EditedQuery { get; set; }
        
        internal string AejB1gx { get; set; }
        
        internal async System.Threading.Tasks.Task<StoredQuery> AebZX(string targetName, StoredQuery template, System.Collections.Generic.List<string> functionLines, System.Threading.CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                // Cancellation on entry returns the template unchanged. Its Name and Function are
                // not replaced in that case.
                return template;
            }
            // The template is changed in place: its Name and Function are replaced, and the same
            // object becomes EditedQuery.
            EditedQuery = template;
            EditedQuery.Name = targetName;
            EditedQuery.Function = functionLines;
            // In AeV8vY4k's AeVJ9kv mode no page is opened, and the edited template is returned at
            // once.
            if (aeCore.Ae5vj1jK.AeV8vY4k != aeCore.AeVJ9kv)
            {
                
                await Aeqj1k4q(cts);
                
                var text = aeCore.g[527];
                // The page is opened with entry 527, a null argument and the values 700 and 800.
                // The method then waits for it before checking cancellation.
                await OpenPageAsync(text, null, 700, 800, cts);
                if (cts.IsCancellationRequested)
                {
                    // Cancellation after the page returns the template parameter and not
                    // EditedQuery, even if EditedQuery was reassigned during the awaits.
                    return template;
                }
            }
            // Returns the property rather than the parameter, so whatever is assigned to EditedQuery
            // during the awaits above is what the caller receives.
            return EditedQuery;
        }
        
        /// <summary>
        /// Copies each source column by type code: 1 is string, 2 is nullable double, 3 is nullable
        /// DateTime. Each array is cloned, so the two tables do not share arrays. Any other code
        /// calls AddEmptyColumn with GetColumnLabel(i) and copies no data.
        /// </summary>
        internal void AeJw5bJ(aeTable source, aeTable target)
        {
            // The target is cleared first, so after the copy it holds only the source's columns,
            // in source order.
            target.Clear();
            // The column count comes from ColumnNames, and each index up to that count is read by
            // type.
            var count = source.ColumnNames.Count;
            for (var i = 0; i < count; i++)
            {
                if (source.GetColumnType(i) == 1)
                {
                    // Clone gives the target its own array, so writing to an element of one
                    // table's column does not change the other table.
                    string[] column = (string[]) source.GetTextColumn(i).Clone();
                    target.addColumn(column, source.GetColumnLabel(i));
                }
                else if (source.GetColumnType(i) == 2)
                {
                    System.Nullable<double>[] column = (System.Nullable<double>[]) source.GetNumberColumn(i).Clone();
                    target.addColumn(column, source.GetColumnLabel(i));
                }
                else if (source.GetColumnType(i) == 3)
                {
                    System.Nullable<System.DateTime>[] column = (System.Nullable<System.DateTime>[]) source.GetDateColumn(i).Clone();
                    target.addColumn(column, source.GetColumnLabel(i));
                }
                else
                {
                    // Columns of an unknown type keep their label and their position, so the
                    // target has the same column count as the source.
                    target.AddEmptyColumn(source.GetColumnLabel(i));
                }
            }
        }
        
        /// <summary>
        /// Runs command lines in order and returns null or empty on success, or a message
        /// otherwise. Cancellation on entry returns null without touching any state.
        /// </summary>
        internal async System.Threading.Tasks.Task<string> Aeq9qvk(System.Collections.Generic.List<string> commands, bool flag, System.Threading.CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return null;
            }
            // A non-empty Ae2jBGV is returned as it is. No lines run in that case, and
            // HistoryInsertIndex is not changed.
            string result = Ae5vj1jK.Ae2jBGV;
            if (string.IsNullOrEmpty(result))
            {
                if ((commands == null) || (commands.Count == 0))
                {
                    // A null or empty list gives entry 48, the same text used for cancellation, so
                    // the caller cannot tell the two apart.
                    result = aeCore.g[48];
                }
                else
                {
                    // The current table is created before any line runs. Ae4b3z9j relies on its
                    // presence afterwards.
                    if (!NamedTables.ContainsKey("ᴁ Current Table"))
                    {
                        NamedTables.Add("ᴁ Current Table", new aeTable());
                    }
                    // Each handled line overwrites result; the first exception is kept aside and
                    // restored after the loop if the last outcome is a success. Only an unknown
                    // line stops the loop.
                    string commandFailure = null;
                    foreach (var s in commands)
                    {
                        if (cts.IsCancellationRequested)
                        {
                            Aeqwb2x();
                            result = aeCore.g[48];
                            break;
                        }
                        // Null or empty lines are skipped and leave result as it was.
                        if (!string.IsNullOrEmpty(s))
                        {
                            // Lines starting with entry 173, in any case, are handled in place by
                            // AeV1gKG using the rest of the line. Their result replaces the
                            // previous one.
                            if (s.StartsWith(aeCore.g[173], System.StringComparison.OrdinalIgnoreCase))
                            {
                                result = AeV1gKG(s.Substring(aeCore.g[173].Length));
                                continue;
                            }
                            if (s.StartsWith(aeCore.g[151], System.StringComparison.OrdinalIgnoreCase))
                            {
                                var command = s.Substring(aeCore.g[151].Length);
                                try
                                {
                                    // The command runs on the thread pool through Task.Run, with
                                    // flag and cts passed to DispatchCommandAsync, and the loop
                                    // waits for it before going on.
                                    result = await System.Threading.Tasks.Task.Run(async () => 
                                    {
                                        return await DispatchCommandAsync(command, flag, cts);
                                    });
                                }
                                catch (System.Exception ex)
                                {
                                    // The exception text, prefixed with "!", becomes this line's
                                    // result. Only the first such text is kept for restoring after
                                    // the loop.
                                    result = "!" + ex?.Message;
                                    if (commandFailure == null) commandFailure = result;
                                }
                                if (cts.IsCancellationRequested)
                                {
                                    result = aeCore.g[48];
                                }
                                Aeqwb2x();
                                var elapsed = aeCore.AejxYk();
                                // When AejxYk returns less than 100, result is replaced by entry
                                // 528 + the command + entry 529 + the elapsed value, whatever the
                                // command returned. For example, 42.5 appends "42.5" as formatted
                                // by ToString.
                                if (elapsed < 100d)
                                {
                                    result = aeCore.g[528] + command + aeCore.g[529] + elapsed.ToString();
                                }
                                continue;
                            }
                            // "FUNCTION " lines, in any case, leave result unchanged. They only
                            // call Aeqwb2x and post a status line with the function name.
                            if (s.StartsWith("FUNCTION ", System.StringComparison.OrdinalIgnoreCase))
                            {
                                Aeqwb2x();
                                var functionName = s.Substring("FUNCTION ".Length);
                                Ae5vj1jK.AeJ3y3jJ(aeCore.g[530] + functionName);
                                continue;
                            }
                            // Any other non-empty line sets entry 531. That message is what the
                            // caller receives, because commandFailure is restored only when result
                            // is empty.
                            result = aeCore.g[531];
                            break;
                        }
                    }
                    if (string.IsNullOrEmpty(result) && commandFailure != null)
                    {
                        result = commandFailure;
                    }
                    
                    // HistoryInsertIndex counts only successful runs. It goes back to -1 when Ae8qx5jJ
                    // switches to another table.
                    if (string.IsNullOrEmpty(result))
                    {
                        HistoryInsertIndex++;
                    }
                    else
                    {
                        // Aeqwb2x runs once more after a failed run, including runs stopped by
                        // cancellation.
                        Aeqwb2x();
                    }
                }
            }
            return result;
        }
    }
}
