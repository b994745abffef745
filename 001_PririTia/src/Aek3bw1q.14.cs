/*
 * Runs, lists and replaces the commands held in Ae2jWzz, which is shared with the rest of
 * Aek3bw1q. RunToCommandAsync continues from the resume position Ae3y1zK up to a target index.
 * When command 0 carries the g[341] marker, it first reads a table, stores its first block of rows
 * in AeJwJ6z and Ae9kjWb, and then runs the commands. GetCommandListAsync builds command lines for
 * a name, either from the current table address or by handing off to Aek9j8z or AeXVQ.
 * ReplaceCommandAsync swaps one stored command, writes the whole list back through Aej7vwX and
 * calls Aeqjb9v. Each method checks for cancellation first, and the runner reports failure as
 * returned text rather than by throwing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia {
    public partial class Aek3bw1q : INotifyPropertyChanged {
        /// <summary>
        /// Returns null when the commands in range ran and the follow-up step finished, and returns
        /// a message text when a command reports one, the run is cancelled, the end of the list is
        /// reached or an exception is caught.
        /// </summary>
        public async Task<string> RunToCommandAsync(string? commandName, List<List<string>> commands, int commandIndex, CancellationTokenSource cts) {
            // A cancel requested before anything runs also returns null, the same value as a
            // completed run.
            if (cts.IsCancellationRequested) {
                return null;
            }
            // Nothing runs when the stored list is empty or the AeV3zk2j check on
            // raldaDex.AeXZ3b8j fails.
            if (Ae2jWzz == null || Ae2jWzz.Count == 0 || !AeV3zk2j.AeJgJZ(raldaDex.AeXZ3b8j)) {
                return null;
            }
            // The rest of the method runs after the MainThreadContext wait, so the list and the
            // position are read on the main thread.
            if (!raldaDex.IsOnMainThread) {
                await raldaDex.MainThreadContext;
            }
            try {
                // The run starts over at command 0 when Ae5k1jG9v is false or when an earlier call
                // set the position to -1. Starting over clears AeJwJ6z and calls AeJW5j4v.
                if (!Ae5k1jG9v || Ae3y1zK == -1) {
                    Ae3y1zK = 0;
                    AeJwJ6z.Clear();
                    AeJW5j4v();
                }
                // An index outside [0, Count) leaves lastIndex at Count, and the next check
                // then sets it to the resume position. For example, with 5 commands, Ae3y1zK = 2
                // and commandIndex = 9, only command 2 runs.
                int lastIndex = Ae2jWzz.Count;
                if (commandIndex >= 0 && commandIndex < lastIndex) {
                    lastIndex = commandIndex;
                }
                if (lastIndex >= Ae2jWzz.Count) {
                    lastIndex = Ae3y1zK;
                }
                // A target before the resume position restarts the run from command 0. For
                // example, position 4 and commandIndex 1 lead to a run from command 0 through
                // command 1.
                if (lastIndex < Ae3y1zK) {
                    Ae3y1zK = 0;
                    AeJwJ6z.Clear();
                    AeJW5j4v();
                }
                // lastIndex can only pass Count - 1 here when it was taken from Ae3y1zK, for
                // example Count 5 with position 5. The position then becomes -1, which forces a
                // restart on the next call.
                if (lastIndex > Ae2jWzz.Count - 1) {
                    Ae3y1zK = -1;
                    return raldaDex.g[491];
                }

                string? lastCommand = null;
                // This branch is taken only when the position is below 1 and the first string of
                // command 0 contains the g[341] text. Command 0 is then read as settings and is
                // not itself run.
                if (Ae3y1zK < 1 && Ae2jWzz.Count > 0 && Ae2jWzz[0] != null && Ae2jWzz[0].Count > 0 && Ae2jWzz[0][0] != null && Ae2jWzz[0][0].Contains(raldaDex.g[341])) {
                    try {
                        // The value read here is discarded. Any exception from the read goes to
                        // the catch below, which ends the run with a message.
                        _ = Aej7vwX.AeJ3kzb;

                        string? worksheetName = null;
                        string? previewSource = null;
                        // sourceFile keeps AejjZy unless a setting replaces it, and the comparison
                        // further down decides whether a separate source is opened.
                        string? sourceFile = AejjZy;
                        string? topLeftCell = null;
                        string? rangeOption = null;
                        int blockSize = 1;

                        bool firstSwitch = false, secondSwitch = false;
                        bool reloadTableData = false;

                        // Each value is the trimmed text after the setting's first '='. A later
                        // setting of the same kind overwrites an earlier one, and a setting with
                        // no '=' yields its whole text.
                        foreach (string? setting in Ae2jWzz[0]) {
                            if (!string.IsNullOrEmpty(setting)) {
                                if (setting.StartsWith(raldaDex.g[468], StringComparison.OrdinalIgnoreCase)) {
                                    sourceFile = setting.Substring(setting.IndexOf('=') + 1).Trim();
                                } else if (setting.StartsWith("set worksheet=", StringComparison.OrdinalIgnoreCase)) {
                                    worksheetName = setting.Substring(setting.IndexOf('=') + 1).Trim();
                                } else if (setting.StartsWith("set topleftcell=", StringComparison.OrdinalIgnoreCase)) {
                                    topLeftCell = setting.Substring(setting.IndexOf('=') + 1).Trim().ToUpper();
                                } else if (setting.StartsWith(raldaDex.g[469], StringComparison.OrdinalIgnoreCase)) {
                                    rangeOption = setting.Substring(setting.IndexOf('=') + 1).Trim().ToUpper();
                                } else if (setting.StartsWith(raldaDex.g[470], StringComparison.OrdinalIgnoreCase)) {
                                    // TryParse leaves 0 on failure, so text that is not a number,
                                    // or any value below 1, gives a block size of 1.
                                    int.TryParse(setting.Substring(setting.IndexOf('=') + 1).Trim(), out blockSize);
                                    if (blockSize < 1) {
                                        blockSize = 1;
                                    }
                                } else if (setting.StartsWith(raldaDex.g[471], StringComparison.OrdinalIgnoreCase)) {
                                    previewSource = setting.Substring(setting.IndexOf('=') + 1).Trim();
                                } else if (setting.StartsWith(raldaDex.g[492], StringComparison.OrdinalIgnoreCase)) {
                                    firstSwitch = true;
                                } else if (setting.StartsWith(raldaDex.g[473], StringComparison.OrdinalIgnoreCase)) {
                                    secondSwitch = true;
                                }
                            }
                        }
                        // increment to next command after the current one, or at the end of the list
                        if (Ae3y1zK < Ae2jWzz.Count)
                            ++Ae3y1zK;

                        if (!string.IsNullOrEmpty(previewSource)) {
                            await Aej7vwX.Ae4qww7b(previewSource, firstSwitch, secondSwitch, cts);
                        }

                        string? result = null;
                        aeTable? table = new aeTable(this);
                        try {
                            AexgGG? tableSource = Aej7vwX;
                            // A different source file gets its own AexgGG built from Aej7vwX's
                            // Ae5vZvk and AeXG4yX. Aek3kbx and then AeQG2bv are awaited, and a
                            // non-null return from either becomes the run's message.
                            if (sourceFile != AejjZy) {
                                tableSource = new AexgGG(this, Aej7vwX.Ae5vZvk, Aej7vwX.AeXG4yX, sourceFile);
                                raldaDex.usageLog.Add(raldaDex.g[97]);
                                result = await tableSource.Aek3kbx(false, cts);
                                if (result != null) {
                                    return result;
                                }
                                result = await tableSource.AeQG2bv(cts);
                                if (result != null) {
                                    return result;
                                }
                            }
                            // tableSource can be null here only when Aej7vwX is null and no other
                            // source file was set.
                            if (tableSource == null) {
                                result = string.Concat(raldaDex.g[475], sourceFile);
                                return result;
                            }
                            // The read is awaited before the row count is used. Read errors are
                            // passed on to the outer handler, which ends the run with a message.
                            table = await tableSource.Aeqj0wz(worksheetName, topLeftCell, rangeOption, false, reloadTableData, cts);
                            if (table == null) {
                                return raldaDex.g[476];
                            }
                            // When Ae7q5w3bv is set on the source, Aexg4z is awaited before the
                            // table's rows are used.
                            if (tableSource.Ae7q5w3bv) {
                                await tableSource.Aexg4z(cts);
                                tableSource = null;
                            }
                            tableSource = null;
                        } catch {
                            throw;
                        }
                        // Each field keeps at most blockSize values, starting at rowOffset, which
                        // is 0 here. For example, blockSize 3 with 2 rows stores 2 values. The
                        // loop reads up to totalRows entries from each AeJ9bGJ result.
                        int totalRows = table.Aekjgx;
                        int rowOffset = 0;
                        Ae5q3y2gW();
                        int fieldCount = table.Aej0v9y5g.Count;
                        for (int fieldIndex = 0; fieldIndex < fieldCount; fieldIndex++) {
                            string[] values = table.AeJ9bGJ(fieldIndex);
                            List<string> blockValues = new List<string>();
                            for (int row = 0; row < blockSize && rowOffset + row < totalRows; row += 1)
                                blockValues.Add(values[rowOffset + row]);
                            // The key is "ᴁ" followed by the field's AekQ3qy text. An existing
                            // entry is removed first, so a field seen in an earlier run ends up
                            // holding the newest values.
                            string key = "ᴁ" + table.AekQ3qy(fieldIndex);
                            if (AeJwJ6z.ContainsKey(key)) {
                                AeJwJ6z.Remove(key);
                            }
                            AeJwJ6z.Add(key, blockValues);

                        }
                        // This key is checked after the commands run to decide whether AeQQ5w9g is
                        // awaited.
                        Ae9kjWb["ᴁ Current Table"] = table.Ae1j5gQj(rowOffset, blockSize);

                        List<List<string>> commandsToRun = new List<List<string>>();
                        // copy commands
                        for (int index = Ae3y1zK; index <= lastIndex; index++) {
                            List<string> commandCopy = raldaDex.Clone(Ae2jWzz[index]);
                            commandsToRun.Add(commandCopy);
                            if (commandCopy.Count > 0) {
                                lastCommand = commandCopy[commandCopy.Count - 1];
                            }
                        }
                        // Aeg(false) runs before the first command, after each command that
                        // returns no message, and once more after the loop.
                        Aeg(false);

                        // paste commands and Tables into cells
                        foreach (List<string> command in commandsToRun) {
                            // Commands run in order, and the first non-empty result ends the run,
                            // so the commands after it are skipped.
                            result = await Ae9qQZ9x(command, true, cts);
                            // A cancel that produced no message still returns the raldaDex.g[47]
                            // text, so the caller can tell a stop apart from success.
                            if (cts.IsCancellationRequested && string.IsNullOrEmpty(result)) {
                                result = raldaDex.g[47];
                            }
                            if (!string.IsNullOrEmpty(result)) {
                                return result;
                            }
                            Aeg(false);
                        }
                        Aeg(false);

                        // increase starting cell offset to next block of Table rows
                        rowOffset += totalRows;

                        // allow garbage collection of objects
                        worksheetName = null;
                        sourceFile = null;
                        topLeftCell = null;
                        rangeOption = null;
                        table = null;
                    } catch (Exception ex) {
                        // Ae5q3y2gW and Aeg(false) run before the exception is logged through
                        // AeQ8vyG and returned as "!Exception" text.
                        Ae5q3y2gW();
                        Aeg(false);
                        raldaDex.AeQ8vyG(raldaDex.g[493], ex);
                        string ts = "!Exception " + raldaDex.g[494] + ex?.Message;
                        // Exception messages that contain the raldaDex.g[484] text are replaced by
                        // a fixed message.
                        if (ts.Contains(raldaDex.g[484])) {
                            ts = "!Exception " + raldaDex.g[495];
                        }
                        return ts;
                    }
                } else {
                    try {
                        List<List<string>> commandsToRun = new List<List<string>>();
                        // copy commands
                        for (int px = Ae3y1zK; px <= lastIndex; px++) {
                            // Here each index is bounds-checked and null entries are skipped, so a
                            // null command is left out instead of raising an exception.
                            if (px < Ae2jWzz.Count && Ae2jWzz[px] != null) {
                                List<string> commandCopy = raldaDex.Clone(Ae2jWzz[px]);
                                commandsToRun.Add(commandCopy);
                                if (commandCopy.Count > 0) {
                                    lastCommand = commandCopy[commandCopy.Count - 1];
                                }
                            }
                        }
                        Aeg(false);

                        // paste commands and Tables into cells
                        foreach (List<string> command in commandsToRun) {
                            // The stop rule matches the table branch: the g[47] text is returned
                            // on a silent cancel, and any non-empty result ends the run.
                            string result = await Ae9qQZ9x(command, true, cts);
                            if (cts.IsCancellationRequested && string.IsNullOrEmpty(result)) {
                                result = raldaDex.g[47];
                            }
                            if (!string.IsNullOrEmpty(result)) {
                                return result;
                            }
                            Aeg(false);
                        }
                    } catch (Exception exq) {
                        Ae5q3y2gW();
                        Aeg(false);
                        raldaDex.AeQ8vyG(raldaDex.g[496], exq);
                        string s = "!Exception " + raldaDex.g[497] + exq?.Message;
                        if (s.Contains(raldaDex.g[484])) {
                            s = "!Exception " + raldaDex.g[498];
                        }
                        return s;
                    }
                }
                // Once every command has run without a message, the follow-up depends on the last
                // string of the last non-empty command in range. Ae6q1v6g1b runs if that string
                // starts with one of three g texts (case ignored). Otherwise AeQQ5w9g runs when a
                // current table entry exists.
                Aeq8kZ();
                Aeg(false);
                if (!string.IsNullOrEmpty(lastCommand) && (lastCommand.StartsWith(raldaDex.g[499], StringComparison.OrdinalIgnoreCase) || lastCommand.StartsWith(raldaDex.g[500], StringComparison.OrdinalIgnoreCase) || lastCommand.StartsWith(raldaDex.g[501], StringComparison.OrdinalIgnoreCase))) {
                    await Ae6q1v6g1b(cts);
                } else {
                    try {
                        if (Ae9kjWb.ContainsKey("ᴁ Current Table")) {
                            await AeQQ5w9g(cts);
                        }
                    } catch (Exception exw) {
                        // A follow-up failure that contains the g[484] text gets a fixed message,
                        // and any other failure gets a prefix. The failure is logged and the
                        // message returned.
                        Ae5q3y2gW();
                        string s = exw?.Message;
                        if (s != null && s.Contains(raldaDex.g[484])) {
                            s = "!Exception " + raldaDex.g[502];
                        } else {
                            s = "!Exception " + raldaDex.g[503] + exw?.Message;
                        }
                        raldaDex.AeQ8vyG(raldaDex.g[504], exw);
                        return s;
                    }
                }
                return null;
            } catch (Exception exa) {
                // This catch covers the position handling and the follow-up step. Messages
                // containing g[484] or g[506] are replaced by fixed texts, and any other message
                // is returned as it is.
                Ae5q3y2gW();
                string sax = exa?.Message;
                if (sax.Contains(raldaDex.g[484])) {
                    sax = "!Exception " + raldaDex.g[505];
                } else if (sax.Contains(raldaDex.g[506])) {
                    sax = "!Exception " + raldaDex.g[507];
                }
                raldaDex.AeQ8vyG(raldaDex.g[508], exa);
                return sax;
            }
        }

        /// <summary>
        /// Returns the input list unchanged on cancel and an empty list for an empty name. The
        /// g[344] name gets lines built from the table address, a name whose prefix is in Aeqk5jJ
        /// gets Aek9j8z's list, and any other name gets AeXVQ's list. Any exception yields an empty
        /// list.
        /// </summary>
        public async Task<List<string>?> GetCommandListAsync(string? commandName, List<string> commands, CancellationTokenSource cts) {
            if (cts.IsCancellationRequested) {
                return commands;
            }
            try {
                if (string.IsNullOrEmpty(commandName)) {
                    return new List<string>();
                }
                // The prefix is the text before the first '.', so "abc.def" gives "abc" and a name
                // with no '.' is used whole.
                string prefix = commandName.Split('.')[0];
                if (commandName == raldaDex.g[344]) {
                    List<string> lines = new List<string>();
                    string? tableAddress = Aej7vwX.AeJ3kzb;
                    // With no table address, the result is the single line g[345].
                    if (tableAddress == null) {
                        return new List<string>() { raldaDex.g[345] };
                    } else {
                        string cellPart = tableAddress.Substring(tableAddress.IndexOf(char.ToString('!')) + 1);
                        // The book part is the text before the first '!'. An address without '!'
                        // makes this Substring throw, and the catch at the end then returns an
                        // empty list.
                        string bookFileName = tableAddress.Substring(0, tableAddress.IndexOf(char.ToString('!')));
                        string columnLetters = raldaDex.g[314];
                        string rowDigits = raldaDex.g[314];
                        string inputString = cellPart;
                        // '$' is skipped, so $C$5 yields the same characters as C5. Letters are
                        // added only while rowDigits is empty, and digits are added only while
                        // columnLetters holds one to three characters.
                        for (int index = 0; index < inputString.Length; index++) {
                            var character = inputString[index];
                            if (character != '$') {
                                if (char.IsLetter(character) && rowDigits.Length == 0) {
                                    columnLetters = columnLetters + character;
                                } else if (char.IsDigit(character) && columnLetters.Length > 0 && columnLetters.Length < 4) {
                                    rowDigits = rowDigits + character;
                                }
                            }
                        }

                        string cellAddress = columnLetters + rowDigits;

                        // These lines use the setting formats that RunToCommandAsync reads: "set
                        // worksheet=" receives the book part and "set topleftcell=" receives the
                        // parsed cell address.
                        lines.Add("FUNCTION " + raldaDex.g[346] + bookFileName);
                        lines.Add("set worksheet=" + bookFileName);
                        lines.Add("set topleftcell=" + cellAddress);
                        lines.Add(raldaDex.g[331]);
                        lines.Add(raldaDex.g[332]);
                        return lines;
                    }
                } else if (Aeqk5jJ.Contains(prefix)) {
                    return await Aek9j8z(commandName, commands, cts);
                }

                // Only the AeXVQ path waits for the main thread. The g[344] and Aek9j8z paths
                // continue on the calling thread.
                if (!raldaDex.IsOnMainThread) {
                    await raldaDex.MainThreadContext;
                }
                return await AeXVQ(commandName, commands, cts);
            } catch { }
            return new List<string>();
        }

        /// <summary>
        /// Always returns null, and on cancel nothing is written.
        /// </summary>
        public async Task<string?> ReplaceCommandAsync(List<string> commands, int commandIndex, CancellationTokenSource cts) {
            if (cts.IsCancellationRequested) {
                return null;
            }
            if (!raldaDex.IsOnMainThread) {
                await raldaDex.MainThreadContext;
            }
            // The entry at commandIndex becomes the passed list itself, and every other entry
            // comes from raldaDex.Clone. An index past the end is clamped to the last entry, so
            // with 3 commands index 7 replaces entry 2. A negative index matches nothing, and an
            // empty stored list produces an empty result that leaves the passed commands out.
            List<List<string>>? updatedCommands = new List<List<string>>();
            if (Ae2jWzz.Count > 0) {
                if (commandIndex >= Ae2jWzz.Count) {
                    commandIndex = Ae2jWzz.Count - 1;
                }
                for (int index = 0; index < Ae2jWzz.Count; index++) {
                    if (index == commandIndex) {
                        updatedCommands.Add(commands);
                    } else {
                        updatedCommands.Add(raldaDex.Clone(Ae2jWzz[index]));
                    }
                }
            }
            // The updated list is written first, and Ae4wYq is called after that. Aeqjb9v then
            // runs on the same Aej5z7kB once the MainThreadContext wait has completed.
            await Aej7vwX.AeQqGB(Aej5z7kB, updatedCommands, cts);
            await Aej7vwX.Ae4wYq(cts);

            if (!raldaDex.IsOnMainThread) {
                await raldaDex.MainThreadContext;
            }
            Aeqjb9v(Aej5z7kB);
            return null;
        }
    }
}
