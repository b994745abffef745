/*
 * Runs a cell reference through a chain of command lists, and runs a single query, for a partial
 * class that reports property changes. Run reads a sheet!cell reference from AeJ4byK.Ae6jkWV and
 * builds string lists: settings first, then a series list from AejWXj, then a branch chosen from
 * the options Ae3q6yVz returns. Each list is appended to AeJ7wgb and executed through AeJJV by its
 * index. Failures travel as a non-null errorMessage, which is logged and returned. Once past its
 * reference check, Run always ends by calling Ae1qB3vj and Clear. RunQuery sends AeJqZj to
 * AeJ4byK.AeQzQj when AeGQ is non-empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia
{
    public partial class AeK2wzv : INotifyPropertyChanged
    {
        #region Main Methods (Run, RunQuery)

        /// <summary>
        /// Returns null when nothing ran or every step succeeded, otherwise the error text.
        /// Ae8kQ3v2k is passed to AejWXj, is appended to a logged message, and seeds the new sheet
        /// name in the second mode.
        /// </summary>
        public async Task<string> Run(string Ae8kQ3v2k, CancellationTokenSource cts = null)
        {
            // A fresh source is never cancelled, so passing null makes the run impossible to
            // cancel from outside. The same cts object is handed to every awaited call below.
            cts = cts ?? new CancellationTokenSource();
            // A token that is already cancelled returns here, before Clear, so the existing state
            // is left as it was.
            if (cts.IsCancellationRequested)
            {
                return null;
            }

            // set the error message to null
            string errorMessage = null;

            // if the PririTia part is null or empty, return null (nothing will happen)
            // if the PririTia part does not contain !, return null (nothing will happen)
            if (string.IsNullOrEmpty(this.AeJ4byK.Ae6jkWV) ||
                !this.AeJ4byK.Ae6jkWV.Contains(char.ToString('!')))
            {
                return null;
            }

            try
            {
                // The three lists are kept apart so that, when saving is chosen, they can be
                // stored together in the order settings, series, branch. Branch stays empty when
                // no mode matches.
                List<string> settings = new List<string>();
                List<string> series = new List<string>();
                List<string> branch = new List<string>();

                // Initiates a new state.
                this.Clear();

                // reconstruct the worksheet and top left cell part.
                string worksheet = this.AeJ4byK.Ae6jkWV.Substring(0, this.AeJ4byK.Ae6jkWV.IndexOf(char.ToString('!')));
                // Both parts split on the first '!'. For Sheet1!B3, worksheet is Sheet1 and
                // topleftcell is B3, and any later '!' stays in topleftcell.
                string topleftcell = this.AeJ4byK.Ae6jkWV.Substring(this.AeJ4byK.Ae6jkWV.IndexOf(char.ToString('!')) + 1);
                // x2datasrc starts as the two parts rejoined with g[190]. The second and third
                // modes replace it before it is used as the save target.
                string x2datasrc = worksheet + raldaDex.g[190] + topleftcell;

                // add the comments that provide details on the worksheet and top left cell to the execution list
                settings.Add(raldaDex.g[332] + worksheet);
                settings.Add("set worksheet=" + worksheet);
                settings.Add("set topleftcell=" + topleftcell);
                settings.Add(raldaDex.g[333]);
                this.AeJ7wgb.Add(settings);
                this.AeK1kzB = true;

                // Each list is executed by passing its own index, Count - 1, to AeJJV right after
                // it is appended, with AeK1kzB set just before. Every execution below repeats this
                // pattern.
                errorMessage = await this.AeJJV(this.AeJ7wgb.Count - 1, cts);
                // A cancellation that AeJJV did not report as an error is turned into the g[48]
                // message, so a cancelled execution is not taken for success.
                if (cts.IsCancellationRequested && string.IsNullOrEmpty(errorMessage))
                {
                    errorMessage = raldaDex.g[48];
                }
                if (string.IsNullOrEmpty(errorMessage)) // if there was no error
                {
                    raldaDex.Ae1v2qYk.AeJY4zk(raldaDex.g[334] + Ae8kQ3v2k);
                    // AejWXj is reached only when the settings list executed without error.
                    series = await this.AejWXj(Ae8kQ3v2k, null, cts);
                    if (series != null && series.Count > 0)
                    {
                        var function = series[0];
                        // An empty first entry skips running the series but leaves errorMessage
                        // null, so the options step still runs.
                        if (!string.IsNullOrEmpty(function))
                        {
                            // A single entry starting with '!' is error text from AejWXj rather
                            // than a command list. It moves into errorMessage, and series is
                            // emptied so that nothing of it is executed.
                            if (function.StartsWith(char.ToString('!')) && series.Count == 1)
                            {
                                errorMessage = function;
                                series.Clear();
                            }
                            else
                            {
                                this.AeJ7wgb.Add(series);
                                this.AeK1kzB = true;
                                errorMessage = await this.AeJJV(this.AeJ7wgb.Count - 1, cts);
                                if (cts.IsCancellationRequested && string.IsNullOrEmpty(errorMessage))
                                {
                                    errorMessage = raldaDex.g[48];
                                }
                            }
                        }
                    }
                    else
                    {
                        // A null or empty series counts as a failure and reports the g[48]
                        // message.
                        errorMessage = raldaDex.g[48];
                    }
                }
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    raldaDex.Ae1v2qYk.AeJY4zk(errorMessage);
                }
                else
                {
                    await this.Ae8qJ9xj(cts);

                    string mode = null;
                    string ConditionCondition = null;
                    bool saveSettings = false;
                    List<string> options = new List<string>();
                    // Ae3q6yVz receives the g[335] text, the empty list and the numbers 800.0 and
                    // 380.0, and returns the chosen options as strings.
                    options = await this.Ae3q6yVz(raldaDex.g[335], options, 800.0d, 380.0, cts);
                    // A single option starting with '!' ends this path. Ae1qB3vj is called here
                    // and again after the try block, and nothing is branched or saved.
                    if (options.Count == 1 && options[0].StartsWith('!'))
                    {
                        await this.Ae1qB3vj(cts);
                    }
                    else
                    {
                        // Options match by prefix, ignoring case, and a repeated key keeps its
                        // last value. The value is everything after the first '='; an entry with
                        // no '=' gives its whole text, since IndexOf returns -1 and -1 + 1 is 0.
                        foreach (var c in options)
                        {
                            if (!string.IsNullOrEmpty(c))
                            {
                                if (c.StartsWith(raldaDex.g[336], StringComparison.OrdinalIgnoreCase))
                                {
                                    mode = c.Substring(c.IndexOf('=') + 1);
                                }
                                else if (c.StartsWith(raldaDex.g[337], StringComparison.OrdinalIgnoreCase))
                                {
                                    ConditionCondition = c.Substring(c.IndexOf('=') + 1);
                                    // A condition must hold a '!' so it can later be split into
                                    // sheet and cell. Anything else is dropped, which also turns
                                    // off the third mode.
                                    if (string.IsNullOrEmpty(ConditionCondition) || !ConditionCondition.Contains('!')) { ConditionCondition = null; }
                                }
                                else if (c.StartsWith(raldaDex.g[338], StringComparison.OrdinalIgnoreCase))
                                {
                                    saveSettings = true;
                                }
                            }
                        }

                        // Add the branches.
                        if (mode == raldaDex.g[339])
                        {
                            // The first mode reuses the original worksheet and top-left cell and
                            // adds g[341] and g[342]. x2datasrc keeps its starting value here.
                            branch.Add(raldaDex.g[340] + worksheet);
                            branch.Add("set worksheet=" + worksheet);
                            branch.Add("set topleftcell=" + topleftcell);
                            branch.Add(raldaDex.g[341]);
                            branch.Add(raldaDex.g[342]);
                            this.AeJ7wgb.Add(branch);
                            this.AeK1kzB = true;
                            errorMessage = await this.AeJJV(this.AeJ7wgb.Count - 1, cts);
                            if (cts.IsCancellationRequested && string.IsNullOrEmpty(errorMessage))
                            {
                                errorMessage = raldaDex.g[48];
                            }
                        }
                        else if (mode == raldaDex.g[343])
                        {

                            // Create the add-in sheet
                            List<string> ExistingSheets = new List<string>();
                            // Names are lower-cased so that the collision test below ignores case.
                            foreach (var s in this.AeJ4byK.AeXQ3k9g)
                            {
                                ExistingSheets.Add(s.ToLower());
                            }

                            // Prefix
                            string NewSheetName = Ae8kQ3v2k;
                            // The name is cut at the first g[287] when present, then to at most 25
                            // characters. A numbered suffix added later is not cut again.
                            if (NewSheetName.Contains(raldaDex.g[287]))
                            {
                                NewSheetName = NewSheetName.Substring(0, NewSheetName.IndexOf(raldaDex.g[287]));
                            }
                            // if the name is longer than 25 characters, shorten it
                            if (NewSheetName.Length > 25)
                            {
                                NewSheetName = NewSheetName.Substring(0, 25);
                            }
                            if (ExistingSheets.Contains(NewSheetName.ToLower()))
                            {
                                int num = 1;
                                // Numbering starts at 1 and rises until the suffixed name is free.
                                // If the base name and its suffix-1 form both exist, num ends at 2
                                // and the suffix-2 form is used.
                                while (ExistingSheets.Contains((NewSheetName + raldaDex.g[229] + num.ToString() + raldaDex.g[331]).ToLower()))
                                {
                                    num += 1;
                                }
                                NewSheetName = NewSheetName + raldaDex.g[229] + num.ToString() + raldaDex.g[331];
                            }
                            // The sheet is created before its branch runs, so the branch, and
                            // x2datasrc below, both point at an existing sheet.
                            await this.AeJ4byK.AeJxzb(NewSheetName, cts);

                            branch.Add(raldaDex.g[340] + NewSheetName);
                            branch.Add("set worksheet=" + NewSheetName);
                            branch.Add("set topleftcell=" + raldaDex.g[344]);
                            branch.Add(raldaDex.g[342]);
                            x2datasrc = NewSheetName + raldaDex.g[297];

                            this.AeJ7wgb.Add(branch);
                            this.AeK1kzB = true;
                            errorMessage = await this.AeJJV(this.AeJ7wgb.Count - 1, cts);
                            if (cts.IsCancellationRequested && string.IsNullOrEmpty(errorMessage))
                            {
                                errorMessage = raldaDex.g[48];
                            }
                            NewSheetName = null;
                        }
                        else if (mode == raldaDex.g[345] && ConditionCondition != null)
                        {
                            // This splits on the first '!', as for the main reference. The sheet
                            // must already be in AeXQ3k9g, compared with case; otherwise no branch
                            // runs and errorMessage stays null.
                            var conditionSheet = ConditionCondition.Substring(0, ConditionCondition.IndexOf(char.ToString('!')));
                            var conditionCell = ConditionCondition.Substring(ConditionCondition.IndexOf(char.ToString('!')) + 1);
                            if (this.AeJ4byK.AeXQ3k9g.Contains(conditionSheet))
                            {
                                // if the worksheet is there, force that worksheet and top left cell instead.
                                branch.Add(raldaDex.g[340] + conditionSheet);
                                branch.Add("set worksheet=" + conditionSheet);
                                branch.Add("set topleftcell=" + conditionCell);
                                branch.Add(raldaDex.g[342]);
                                x2datasrc = conditionSheet + raldaDex.g[190] + conditionCell;

                                this.AeJ7wgb.Add(branch);
                                this.AeK1kzB = true;
                                errorMessage = await this.AeJJV(this.AeJ7wgb.Count - 1, cts);
                                if (cts.IsCancellationRequested && string.IsNullOrEmpty(errorMessage))
                                {
                                    errorMessage = raldaDex.g[48];
                                }
                            }
                        }


                        // Saving depends only on the options, not on whether the branch just
                        // executed returned an error.
                        if (saveSettings)
                        {
                            List<List<string>> allLists = new List<List<string>>();
                            allLists.Add(settings);
                            allLists.Add(series);
                            allLists.Add(branch);
                            // The three lists, possibly with an empty series or branch, are
                            // written under x2datasrc. AeG0z5q and Aeq0xQ8x then follow in that
                            // order.
                            await this.AeJ4byK.AeqJ0k6z(x2datasrc, allLists, cts);
                            await this.AeJ4byK.AeG0z5q(cts);

                            this.Aeq0xQ8x(x2datasrc);

                            // Waits on raldaDex.AekzbG only while AeX4vyY is false.
                            if (raldaDex.AeX4vyY == false)
                            {
                                await raldaDex.AekzbG;
                            }

                            await this.AeJ4byK.AeJz6yG(true, cts);
                        }

                        // Ae2jZjb runs after every options result that was not a single '!' entry,
                        // whether or not a mode matched or settings were saved.
                        await this.AeJ4byK.Ae2jZjb(cts);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from the steps above becomes error text starting with "!Error",
                // and the cleanup below still runs.
                errorMessage = "!Error " + raldaDex.g[346] + ex.Message;
            }

            // Cleanup runs on success, on failure and after an exception alike. Clear resets the
            // state started at the beginning, so the next call starts empty.
            await this.Ae1qB3vj(cts);

            // clear everything
            this.Clear();

            return errorMessage;
        }

        /// <summary>
        /// Runs the query held in AeGQ by passing AeJqZj to AeJ4byK.AeQzQj. AeV8qY receives g[147]
        /// when AeGQ is empty and an empty string otherwise, so an earlier message is replaced.
        /// </summary>
        private async Task RunQuery(CancellationTokenSource cts = null)
        {
            cts = cts ?? new CancellationTokenSource();
            // do nothing if the query is blank
            if (cts.IsCancellationRequested) { return; }
            if (string.IsNullOrEmpty(this.AeGQ))
            {
                this.AeV8qY(raldaDex.g[147]);
                return;
            }
            this.AeV8qY(string.Empty);
            // AeK1kzB is cleared before the query, whereas Run sets it before each execution.
            this.AeK1kzB = false;

            await this.AeJ4byK.AeQzQj(this.AeJqZj, cts);

            await this.Ae1qB3vj(cts);

            if (raldaDex.AeX4vyY == false)
            {
                await raldaDex.AekzbG;
            }

            // Ae1q1z and the reset of Ae7yxZ to -1 happen only after the query, Ae1qB3vj and the
            // possible wait have all finished.
            this.Ae1q1z();

            this.Ae7yxZ = -1;
        }

        #endregion
    }
}
