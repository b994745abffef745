/*
 * Runs, pastes and debugs rows of CommandHistory, where each row is a list of strings and the
 * selected row is found by index. Ae2nmecK takes a row whose last line carries a prefixed URL and
 * sends it through Ae7vK2wq. It saves the returned lines only if they differ from the stored row,
 * then runs AeJ1jy on that row. PasteRowsAsync rebuilds the row list around pasted text and saves
 * it under CurrentMacroName. After most awaited steps, the methods wait on raldaDex.Ae6k6q7zK
 * whenever raldaDex.Ae8xbQZ is false. HistoryInsertIndex is shared between Ae2nmecK and
 * DebugCommand and decides whether the previous row is checked first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using ExcelDna.Integration;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Nodes;
using System.Threading;
using System.Net.Http;
using System.Net.Http.Json;
using System.Collections.Concurrent;
using System.Net.NetworkInformation;
using System.Runtime.Versioning;
using System.Management;



namespace PririTia
{
    public partial class WorkbookPane  : INotifyPropertyChanged
    {

        #region SettingsMethods


        /// <summary>
        /// Runs the selected function row as a web request and stores the returned rows only when
        /// they differ from the stored ones. Each status result goes to ShowStatus, and the method
        /// returns early after showing it.
        /// </summary>
        private async Task Ae2nmecK(CancellationTokenSource cts)
        {
            // A token that is already cancelled ends the method before any wait, status change or
            // request.
            if (cts.IsCancellationRequested)
                return;
            if (!raldaDex.Ae8xbQZ)
                await raldaDex.Ae6k6q7zK;

            if (string.IsNullOrEmpty(SelectedName))
            {
                ShowStatus(raldaDex.Ae6vvZj[147]);
                return;
            }

            // Debugging is set before the try and is not cleared on any exit path here;
            // DebugCommand is where it is set back to false.
            Debugging = true;

            try
            {
                ShowStatus(string.Empty);
                List<string> reqMessage = new List<string>();

                // Aeb gives the selected row index, or -1 for none. For -1 nothing is copied, so
                // the empty-list check below reports the string at index 150.
                int ie = Aeb();
                {
                    if (ie != -1)
                    {
                        foreach (string s in CommandHistory[ie])
                            reqMessage.Add(s);
                    }
                }

                if (reqMessage.Count == 0)
                {
                    ShowStatus(raldaDex.Ae6vvZj[150]);
                    return;
                }

                // Only the row's last line is checked for the prefix at index 151; everything
                // after that prefix is later taken as the URL.
                string headerField = reqMessage[reqMessage.Count - 1] ?? string.Empty;
                if (!headerField.StartsWith(raldaDex.Ae6vvZj[151]))
                {
                    ShowStatus(raldaDex.Ae6vvZj[152]);
                    return;
                }

                // A selection above HistoryInsertIndex resets it, so the earlier-row check below runs again.
                if (ie < HistoryInsertIndex)
                    HistoryInsertIndex = -1;

                // Row 0 never gets this check. For a later row, AeJ1jy first runs on row ie - 1; a
                // non-empty result is shown and stops the run. Exceptions from that call are
                // swallowed and the run goes on.
                if (ie > 0 && ie > HistoryInsertIndex)
                {
                    ShowStatus(AevvZq);
                    // The 45 ms delay falls between showing AevvZq and starting AeJ1jy; the same
                    // pause is used before the second AeJ1jy call.
                    await Task.Delay(45);
                    try
                    {
                        string? showLastBytes = await AeJ1jy(ie - 1, cts);
                        if (!raldaDex.Ae8xbQZ)
                            await raldaDex.Ae6k6q7zK;
                        // Cancellation during AeJ1jy replaces its result with the string at index
                        // 48, so that string decides whether the run stops.
                        if (cts.IsCancellationRequested)
                            showLastBytes = raldaDex.Ae6vvZj[48];

                        if (!string.IsNullOrEmpty(showLastBytes))
                        {
                            ShowStatus(showLastBytes);
                            return;
                        }
                        showLastBytes = null;
                    }
                    catch
                    {
                    }
                }

                // AeZ is called here before the request and again once the second AeJ1jy step
                // ends.
                AeZ();
                // Substring by the prefix length: if the prefix were 4 characters, a last line of
                // prefix + "abc" yields "abc".
                string url = headerField.Substring(raldaDex.Ae6vvZj[151].Length);
                // reqMessage is replaced by the lines Ae7vK2wq returns, so from here on it holds
                // the response, not the copied row.
                reqMessage = await Ae7vK2wq(url, reqMessage, cts);

                if (!raldaDex.Ae8xbQZ)
                    await raldaDex.Ae6k6q7zK;
                if (reqMessage == null || reqMessage.Count == 0)
                {
                    ShowStatus(raldaDex.Ae6vvZj[48]);
                    return;
                }

                // A response of exactly one line that starts with '!' is shown as a status and is
                // not stored.
                if (reqMessage != null && reqMessage.Count == 1 && reqMessage[0] != null && reqMessage[0].StartsWith(char.ToString('!')))
                {
                    ShowStatus(reqMessage[0]);
                    return;
                }


                // Counts differ, so the row is changed without a per-line check. With equal
                // counts, one differing line is enough: stored [a,b,c] against returned [a,x,c] is
                // changed; [a,b,c] against [a,b,c,d] is changed by count alone.
                bool isChanged = false;
                List<string> messageRequest = CommandHistory[ie];
                if (reqMessage.Count == messageRequest.Count)
                {
                    for (int i = 0; i < messageRequest.Count; i++)
                    {
                        if (messageRequest[i] != reqMessage[i])
                            isChanged = true;
                    }
                }
                else
                    isChanged = true;

                if (isChanged)
                {
                    // AeKk0q writes the new lines at index ie, then Ae8qx5jJ refreshes using
                    // CurrentMacroName; an unchanged row skips both.
                    await AeKk0q(ie, reqMessage, cts);
                    if (!raldaDex.Ae8xbQZ)
                        await raldaDex.Ae6k6q7zK;
                    Ae8qx5jJ(CurrentMacroName);
                }
                

                AeQ3z();
                ShowStatus(AevvZq);
                await Task.Delay(45);
                try
                {
                    // This second AeJ1jy pass runs on row ie itself. An empty result clears the
                    // status instead of ending the method early.
                    string? showLastBytes = await AeJ1jy(ie, cts);
                    if (!raldaDex.Ae8xbQZ)
                        await raldaDex.Ae6k6q7zK;
                    if (cts.IsCancellationRequested)
                        showLastBytes = raldaDex.Ae6vvZj[48];

                    if (!string.IsNullOrEmpty(showLastBytes))
                    {
                        ShowStatus(showLastBytes);
                    }
                    else
                    {
                        ShowStatus(string.Empty);
                    }
                    showLastBytes = null;
                }
                catch
                {
                }

                AeZ();

                reqMessage = null;
                headerField = null;
            }
            finally
            {
                // Because it sits in finally, this wait also runs after every early return and
                // after exceptions from the try block.
                if (!raldaDex.Ae8xbQZ)
                    await raldaDex.Ae6k6q7zK;
            }
        }


        private async Task<int> GetRowIndexAsync()
        {
            if (!raldaDex.Ae8xbQZ)
                await raldaDex.Ae6k6q7zK;

            // The index comes from Ae2y only after the same wait on raldaDex.Ae6k6q7zK.
            return Ae2y();
        }


        /// <summary>
        /// Rows are built as clones of CommandHistory. With no indices, pasted rows go after all
        /// existing rows. Otherwise they go after the highest index, clamped to the last row.
        /// Example: 5 rows and indices {1,3} give rows 0 to 3, then the pasted rows, then row 4.
        /// With an empty history, only pasted rows remain.
        /// </summary>
        private async Task<string?> PasteRowsAsync(List<int> Ae3v4q6kY, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return null;
            if (!raldaDex.Ae8xbQZ)
                await raldaDex.Ae6k6q7zK;

            List<List<string>> rows = new List<List<string>>();
            int lastIndex = -1;
            if (CommandHistory.Count > 0 && Ae3v4q6kY.Count == 0)
            {
                rows = new List<List<string>>();
                for (int i = 0; i < CommandHistory.Count; i++)
                    rows.Add(raldaDex.Clone(CommandHistory[i]));
            }
            else if (CommandHistory.Count > 0)
            {
                lastIndex = Ae3v4q6kY[0];
                foreach (int index in Ae3v4q6kY)
                {
                    if (index > lastIndex)
                        lastIndex = index;
                }
                if (lastIndex >= CommandHistory.Count)
                    lastIndex = CommandHistory.Count - 1;
                for (int i = 0; i <= lastIndex; i++)
                    rows.Add(raldaDex.Clone(CommandHistory[i]));
            }

            // The clipboard-style text is read only when raldaDex.AeqKkQ() is true; otherwise no
            // rows are added and the count check below fails.
            if (raldaDex.AeqKkQ())
            {
                string? text = await raldaDex.AeqkKJ(cts);
                if (!raldaDex.Ae8xbQZ)
                    await raldaDex.Ae6k6q7zK;

                if (!string.IsNullOrEmpty(text))
                {
                    string[] lines = text.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
                    // Text is parsed only if it has more than one line and its first line equals
                    // the string at index 161.
                    if (lines.Length > 1 && lines[0] == raldaDex.Ae6vvZj[161])
                    {
                        List<string> row = new List<string>();
                        bool inFunction = false;
                        for (int i = 1; i < lines.Length; i++)
                        {
                            string line = lines[i] ?? string.Empty;
                            if (string.IsNullOrEmpty(line))
                                continue;

                            // The literal four-character sequence \r\n inside a line is turned
                            // into a real line break before the line is classified.
                            line = line.Replace("\\r\\n", Environment.NewLine);
                            // A "FUNCTION " line opens a multi-line row that ends at a line
                            // starting with the string at index 162. A new "FUNCTION " line closes
                            // the open row and starts another, and any other line outside a
                            // function is its own row. Example: "FUNCTION a", "x", a closing line,
                            // then "y" gives a three-line row and then ["y"].
                            if (inFunction)
                            {
                                if (line.StartsWith("FUNCTION ", StringComparison.OrdinalIgnoreCase))
                                {
                                    rows.Add(row);
                                    row = new List<string>();
                                    row.Add(line);
                                }
                                else if (line.StartsWith(raldaDex.Ae6vvZj[162], StringComparison.OrdinalIgnoreCase))
                                {
                                    row.Add(line);
                                    rows.Add(row);
                                    row = new List<string>();
                                    inFunction = false;
                                }
                                else
                                {
                                    row.Add(line);
                                }
                            }
                            else if (line.StartsWith("FUNCTION ", StringComparison.OrdinalIgnoreCase))
                            {
                                inFunction = true;
                                row.Add(line);
                            }
                            else
                            {
                                row.Add(line);
                                rows.Add(row);
                                row = new List<string>();
                            }
                        }
                        // A function still open when the text ends is kept as a row of its own.
                        if (row.Count > 0)
                            rows.Add(row);
                    }
                }

                // Ae9qYYY runs whenever the AeqKkQ gate passed, whether or not the text was
                // parsed.
                await raldaDex.Ae9qYYY(cts);
                if (!raldaDex.Ae8xbQZ)
                    await raldaDex.Ae6k6q7zK;
                text = null;
            }

            if (CommandHistory.Count > 0 && lastIndex > -1)
            {
                for (int i = lastIndex + 1; i < CommandHistory.Count; i++)
                    rows.Add(raldaDex.Clone(CommandHistory[i]));
            }

            // With in-range indices, rows only outnumber CommandHistory when pasted rows were
            // added. In that case it saves, reloads macros, refreshes and returns null; otherwise
            // it returns the string at index 163.
            if (rows.Count > CommandHistory.Count)
            {
                await Ae7jb3gq.AeQ5jK8g(CurrentMacroName, rows, cts);
                await Ae7jb3gq.ReloadMacrosAsync(cts);
                if (!raldaDex.Ae8xbQZ)
                    await raldaDex.Ae6k6q7zK;
                Ae8qx5jJ(CurrentMacroName);
                return null;
            }

            return raldaDex.Ae6vvZj[163];
        }


        private async Task DebugCommand(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return;

            if (string.IsNullOrEmpty(SelectedName))
            {
                ShowStatus(raldaDex.Ae6vvZj[147]);
                return;
            }

            // DebugCommand clears Debugging and the status before asking, so both change even when
            // the dialog is not confirmed.
            Debugging = false;

            ShowStatus(string.Empty);

            // The debug session starts only when the dialog answer is "OK". Resetting HistoryInsertIndex
            // makes the next run check the previous row again.
            if (await Ae5vj1jK.AeqwKw(raldaDex.Ae6vvZj[149], cts) == "OK")
            {
                HistoryInsertIndex = -1;
                // After AeY6gB runs for CurrentMacroName, the first name from Aeqqyw is passed to
                // Ae8qx5jJ, or null when that list is empty.
                await Ae7jb3gq.AeY6gB(CurrentMacroName, cts);
                List<string> message = Ae7jb3gq.Aeqqyw();

                if (!raldaDex.Ae8xbQZ)
                    await raldaDex.Ae6k6q7zK;
                if (message.Count > 0)
                {
                    Ae8qx5jJ(message[0]);
                }
                else
                    Ae8qx5jJ(null);

                message = null;
            }
            // This wait runs whether or not the dialog returned "OK".
            if (!raldaDex.Ae8xbQZ)
                await raldaDex.Ae6k6q7zK;
        }


        #endregion
    }
}
