/*
 * Turns a function name into batches of text commands and runs them against the workbook, then
 * shows or hides the task pane. Ae7vK2wq builds a batch: a range batch for one special name, a
 * page-driven batch for names with a known prefix, or one from Ae2xY6z after the readiness wait.
 * Aej4g3g9v runs up to three batches in sequence, each added to CommandHistory and run by AeJ1jy
 * on its last index. A page answer picks the target (existing sheet, new sheet or a pointed cell),
 * and may clear and reload the output range. AeJ9y9 wraps pane visibility in a paired
 * raldaDex.Ae9xj4xg/AeXvkW(11) call.
 */
using PririTia;
using ExcelDna.Integration;
using ExcelDna.Integration.CustomUI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO.Compression;
using System.Linq;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Forms;

namespace PririTia
{
    public partial class WorkbookPane : INotifyPropertyChanged // ViewModel class
    {
        /// <summary>
        /// Builds the command batch for a function name. A cancelled request gets back the list it
        /// was given, which may be null. Any exception is swallowed and gives an empty list.
        /// (The second AejW7v9j of the source: raldaDex.paneWin.cs declares the
        /// other with the same parameters, so this one is named Ae7vK2wq; the editor step Ae2nmecK
        /// and Aej4g3g9v call it.)
        /// </summary>
        private async Task<List<string>> Ae7vK2wq(string functionName, List<string> commands, System.Threading.CancellationTokenSource cts)
        {
            // Checked before any work, so a cancelled call hands back the caller's list unchanged;
            // Aej4g3g9v passes null here, so a cancelled call returns null there.
            if (cts.IsCancellationRequested)
            {
                return commands;
            }

            if (!string.IsNullOrEmpty(functionName))
            {
                try
                {
                    // Split always yields at least one element, so index 0 is safe; a name without
                    // '.' is its own prefix.
                    string prefix = functionName.Split('.')[0];
                    
                    // This single name skips both the macro-prefix route and the readiness wait
                    // and builds its batch purely from the current cell key.
                    if (functionName == raldaDex.g[354])
                    {
                        List<string> rangeCommands = new List<string>();
                        
                        // Extract worksheet and range from current file
                        string currentFile = Ae7jb3gq.CurrentCellKey;
                        if (currentFile == null)
                        {
                            return new List<string> { raldaDex.g[355] };
                        }

                        // If the key has no '!', IndexOf gives -1: range becomes the whole key and
                        // the worksheet Substring(0, -1) throws, which the catch below turns into
                        // an empty list.
                        string range = currentFile.Substring(currentFile.IndexOf("!") + 1);
                        string worksheet = currentFile.Substring(0, currentFile.IndexOf("!"));
                        
                        // Extract column and row numbers
                        string columnPart = raldaDex.g[325];
                        string rowPart = raldaDex.g[325];
                        
                        // Only the top-left cell of the range is kept. The scan stops at ':',
                        // skips '$' and appends letters until a row digit has been taken. Digits
                        // count only while the column part has one to three characters. For
                        // "$B$12:$D$20" it appends B to the column part and 12 to the row part.
                        foreach (char c in range)
                        {
                            if (c == ':') break;
                            if (c != '$' && char.IsLetter(c) && rowPart.Length == 0)
                            {
                                columnPart += c;
                            }
                            else if (char.IsDigit(c) && columnPart.Length > 0 && columnPart.Length < 4)
                            {
                                rowPart += c;
                            }
                        }

                        string topLeftCell = columnPart + rowPart;

                        rangeCommands.Add($"FUNCTION {raldaDex.g[356]}{worksheet}");
                        rangeCommands.Add($"set worksheet={worksheet}");
                        rangeCommands.Add($"set topleftcell={topLeftCell}");
                        rangeCommands.Add(raldaDex.g[342]);
                        rangeCommands.Add(raldaDex.g[343]);
                        return rangeCommands;
                    }
                    
                    // Names with a known prefix skip the readiness wait below; their page is
                    // opened by the name (OpenPageAsync).
                    if (MacroCommands.Contains(prefix))
                    {
                        // The caller's list is passed on, so the page can extend or replace it.
                        return await OpenPageAsync(functionName, commands, cts);
                    }
                    // When raldaDex.Ae8xbQZ is false, Ae6k6q7zK is awaited before the batch is
                    // built.
                    if (!raldaDex.Ae8xbQZ)
                    {
                        await raldaDex.Ae6k6q7zK;
                    }
                    return await Ae2xY6z(functionName, commands, cts);
                }
                catch
                {
                }
            }
            // Reached for a null or empty name and after any swallowed exception.
            return new List<string>();
        }

        private async Task<string> Aej4g3g9v(string functionName, CancellationTokenSource cts)
        {
            // Returns null, unlike the error text built in the catch below, so callers can tell
            // cancellation from failure.
            if (cts.IsCancellationRequested)
            {
                return null;
            }

            string result = null;
            // Everything below splits the key at '!', so a key without one is refused up front.
            if (string.IsNullOrEmpty(Ae7jb3gq.CurrentCellKey) || !Ae7jb3gq.CurrentCellKey.Contains(Char.ToString('!')))
            {
                return null;
            }

            try
            {
                List<string> firstCommands = new List<string>();
                List<string> secondCommands = new List<string>();
                List<string> thirdCommands = new List<string>();
                // Cleared both here and after the run, so the three batches start and end from the
                // same state.
                Clear();

                string worksheet = Ae7jb3gq.CurrentCellKey.Substring(0, Ae7jb3gq.CurrentCellKey.IndexOf(Char.ToString('!')));
                string TopLeft = Ae7jb3gq.CurrentCellKey.Substring(Ae7jb3gq.CurrentCellKey.IndexOf(Char.ToString('!')) + 1);
                // Default output range, replaced below when the answer picks a new sheet or a
                // pointed cell.
                string RangeToTheRight = worksheet + raldaDex.g[190] + TopLeft;
                firstCommands.Add($"{raldaDex.g[333]}{worksheet}");
                firstCommands.Add($"set worksheet={worksheet}");
                firstCommands.Add($"set topleftcell={TopLeft}");
                firstCommands.Add(raldaDex.g[334]);
                CommandHistory.Add(firstCommands);
                Debugging = true;

                // execute 1st command
                result = await AeJ1jy(CommandHistory.Count - 1, cts);

                // Every cancellation check maps to the same g[48] result. A non-empty result skips
                // the remaining steps and is passed to AeJ3y3jJ instead.
                if (cts.IsCancellationRequested) result = raldaDex.g[48];

                // An empty result from the first batch is the only way into the second step.
                if (string.IsNullOrEmpty(result))
                {
                    raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[335] + functionName);

                    // Null is passed as the list, so if cancellation is seen inside Ae7vK2wq the
                    // null check below sends the flow to the g[48] branch.
                    secondCommands = await Ae7vK2wq(functionName, null, cts);

                    if (secondCommands != null && secondCommands.Count > 0)
                    {
                        string formula = secondCommands[0];
                        if (!string.IsNullOrEmpty(formula))
                        {
                            // A lone entry starting with '!' is a message rather than a command,
                            // which matches the "!Error" form built in the catch. It becomes the
                            // result and the list is emptied so a later clear does not count it as
                            // a command.
                            if (formula.StartsWith(Char.ToString('!')) && secondCommands.Count == 1)
                            {
                                result = formula;
                                secondCommands.Clear();
                            }
                            else
                            {
                                CommandHistory.Add(secondCommands);
                                Debugging = true;

                                // execute the 2nd code block
                                result = await AeJ1jy(CommandHistory.Count - 1, cts);

                                if (cts.IsCancellationRequested) result = raldaDex.g[48];
                            }
                        }
                    }
                    else
                    {
                        result = raldaDex.g[48];
                    }
                }

                // Non-empty means some step failed or was cancelled; the answer page is only shown
                // when every batch ran with an empty result.
                if (!string.IsNullOrEmpty(result))
                {
                    raldaDex.Ae5vj1jK.AeJ3y3jJ(result);
                }
                else
                {
                    await Ae7jb3gq.Aeqj1k4q(cts);

                    string action = null;
                    string topleftcell = null;
                    bool clearRange = false;

                    List<string> answers = new List<string>();
                    // The answer list starts empty; 800 and 380 are passed through to this
                    // OpenPageAsync overload.
                    answers = await OpenPageAsync(raldaDex.g[336], answers, 800, 380, cts);
                    // A single answer starting with '!' means abort: no batch runs and the sheet
                    // lists are not re-read.
                    if (answers.Count == 1 && answers[0].StartsWith('!'))  // user wishes to abort
                    {
                        await AeqbbK(cts);
                    }
                    else
                    {
                        // Answers are matched by case-insensitive prefix and the value after the
                        // first '='. A later answer with the same prefix overwrites an earlier
                        // one.
                        foreach (string answer in answers)
                        {
                            if (String.IsNullOrEmpty(answer))
                            {
                                continue;
                            }
                            else if (answer.StartsWith(raldaDex.g[337], StringComparison.OrdinalIgnoreCase))
                            {
                                action = answer.Substring(answer.IndexOf('=') + 1); // action 
                            }
                            else if (answer.StartsWith(raldaDex.g[338], StringComparison.OrdinalIgnoreCase))
                            {
                                topleftcell = answer.Substring(answer.IndexOf('=') + 1); // top left cell
                                // The pointed cell is split at '!' later, so a value without one
                                // is dropped and the point branch is skipped.
                                if (string.IsNullOrEmpty(topleftcell) || !topleftcell.Contains('!'))
                                {
                                    topleftcell = null;
                                }
                            }
                            else if (answer.StartsWith(raldaDex.g[339], StringComparison.OrdinalIgnoreCase))
                            {
                                clearRange = true; // clear
                            }
                        }
                        // Writes at the original worksheet and top-left cell taken from the
                        // current cell key.
                        if (action == raldaDex.g[340]) // existing worksheet
                        {
                            thirdCommands.Add($"{raldaDex.g[341]}{worksheet}");
                            thirdCommands.Add($"set worksheet={worksheet}");
                            thirdCommands.Add($"set topleftcell={TopLeft}");
                            thirdCommands.Add(raldaDex.g[342]);
                            thirdCommands.Add(raldaDex.g[343]);
                            CommandHistory.Add(thirdCommands);
                            Debugging = true;

                            // execute 3rd command
                            result = await AeJ1jy(CommandHistory.Count - 1, cts);

                            if (cts.IsCancellationRequested) result = raldaDex.g[48];
                        }
                        else if (action == raldaDex.g[344])  // new worksheet
                        {
                            // create a list of existing worksheet names
                            List<string> existingWksNames = new List<string>();
                            foreach (string wksName in Ae7jb3gq.SheetNames)
                            {
                                existingWksNames.Add(wksName.ToLower());
                            }

                            // select a worksheet name
                            string newSheetName = functionName;
                            if (newSheetName.Contains(raldaDex.g[288]))
                            {
                                newSheetName = newSheetName.Substring(0, newSheetName.IndexOf(raldaDex.g[288]));
                            }
                            if (newSheetName.Length > 25)
                            {
                                newSheetName = newSheetName.Substring(0, 25); // limit name length for readability
                            }

                            // The comparison is case-insensitive because both sides are
                            // lower-cased. The loop tries suffix 1, 2, and so on until a name is
                            // free. If the bare name and suffix 1 are both taken, suffix 2 is
                            // used.
                            if (existingWksNames.Contains(newSheetName.ToLower()))
                            {
                                int suffix = 1;
                                while (existingWksNames.Contains((newSheetName + raldaDex.g[230] + suffix.ToString() + raldaDex.g[332]).ToLower()))
                                {
                                    suffix++;
                                }

                                newSheetName = newSheetName + raldaDex.g[230] + suffix.ToString() + raldaDex.g[332];
                            }

                            // add new worksheet
                            await Ae7jb3gq.AejXQw(newSheetName, cts);

                            thirdCommands.Add($"{raldaDex.g[341]}{newSheetName}");
                            thirdCommands.Add($"set worksheet={newSheetName}");
                            thirdCommands.Add($"set topleftcell={raldaDex.g[345]}");
                            thirdCommands.Add(raldaDex.g[343]);
                            // On a new sheet the output range is built from the sheet name and
                            // g[298] instead of the earlier top-left cell.
                            RangeToTheRight = newSheetName + raldaDex.g[298];
                            CommandHistory.Add(thirdCommands);
                            Debugging = true;

                            // execute 3rd command
                            result = await AeJ1jy(CommandHistory.Count - 1, cts);

                            if (cts.IsCancellationRequested) result = raldaDex.g[48];

                            newSheetName = null;
                        }
                        else if (action == raldaDex.g[346] && topleftcell != null)  // point
                        {
                            // The pointed cell replaces worksheet and TopLeft, and those values
                            // are then used for RangeToTheRight.
                            worksheet = topleftcell.Substring(0, topleftcell.IndexOf(Char.ToString('!')));
                            TopLeft = topleftcell.Substring(topleftcell.IndexOf(Char.ToString('!')) + 1);

                            // This is an exact-case check, unlike the lower-cased check for new
                            // sheet names. If the sheet is gone, no third batch runs and the
                            // result stays empty.
                            if (Ae7jb3gq.SheetNames.Contains(worksheet))  // worksheet should still exist
                            {
                                thirdCommands.Add($"{raldaDex.g[341]}{worksheet}");
                                thirdCommands.Add($"set worksheet={worksheet}");
                                thirdCommands.Add($"set topleftcell={TopLeft}");
                                thirdCommands.Add(raldaDex.g[343]);
                                RangeToTheRight = worksheet + raldaDex.g[190] + TopLeft;
                                CommandHistory.Add(thirdCommands);
                                Debugging = true;

                                // execute 3rd command
                                result = await AeJ1jy(CommandHistory.Count - 1, cts);

                                if (cts.IsCancellationRequested) result = raldaDex.g[48];
                            }
                        }
                        // Clearing is independent of the action and also runs when no third batch
                        // was run.
                        if (clearRange) // clear selected
                        {
                            // All three batches go to AeQ5jK8g, even ones that are empty; the
                            // second may be null after a cancelled build.
                            List<List<string>> all = new List<List<string>>();
                            all.Add(firstCommands);
                            all.Add(secondCommands);
                            all.Add(thirdCommands);
                            await Ae7jb3gq.AeQ5jK8g(RangeToTheRight, all, cts);
                            await Ae7jb3gq.ReloadMacrosAsync(cts);

                            Ae8qx5jJ(RangeToTheRight);

                            // Ae5j0zG3q is called only after the readiness wait, as in the other
                            // entry points.
                            if (!raldaDex.Ae8xbQZ)
                            {
                                await raldaDex.Ae6k6q7zK;
                            }
                            await Ae7jb3gq.Ae5j0zG3q(true, cts);  // true indicates clear 
                        }

                        // Runs on every non-abort path, so sheet lists reflect any sheet added
                        // above.
                        await Ae7jb3gq.ReadSheetListsAsync(cts);
                    }
                    action = null;
                    topleftcell = null;
                }
                firstCommands = null;
                secondCommands = null;
                thirdCommands = null;
                worksheet = null;
                TopLeft = null;
                RangeToTheRight = null;
            }
            catch (Exception ex)
            {
                // Errors start with '!' so they follow the same message form checked above.
                result = "!Error " + raldaDex.g[347] + ex?.Message;
            }
            // Runs after both success and failure; on the abort path AeqbbK has already run once.
            await AeqbbK(cts);
            Clear();
            return result;
        }

        /// <summary>
        /// Waits for readiness, then shows or hides the pane between Ae9xj4xg(11) and AeXvkW(11).
        /// The finally block makes sure the second call runs even when showing fails.
        /// </summary>
        internal async Task AeJ9y9(bool visible)
        {
            if (!raldaDex.Ae8xbQZ)
            {
                await raldaDex.Ae6k6q7zK;
            }

            raldaDex.Ae9xj4xg(11);
            try
            {
                if (visible)
                {
                    // The pane is built on first show. AeqkY0v may still leave it null, hence the
                    // second check.
                    if (TaskPane == null)
                    {
                        AeqkY0v();
                    }

                    if (TaskPane != null)
                    {
                        TaskPane.Visible = true;
                        // AeJzgg is set only when the pane really changed, so it tracks the pane's
                        // state rather than the request.
                        AeJzgg = true;
                    }
                }
                else if (TaskPane != null)
                {
                    TaskPane.Visible = false;
                    AeJzgg = false;
                }
            }
            catch
            {
                // Any failure drops the pane reference, so the next show rebuilds it through
                // AeqkY0v.
                TaskPane = null;
            }
            finally
            {
                raldaDex.AeXvkW(11);
            }
        }
    }
}
