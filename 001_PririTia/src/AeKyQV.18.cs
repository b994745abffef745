/*
 * Runs a sequence of command lists against a worksheet address held in Ae2jBjj.Ae0jkK9x, and
 * separately runs an Excel macro whose text result is parsed into a table. Aen3Am splits the
 * address into sheet and cell, queues a first list that names them, and runs it through Ae6jQG. If
 * that returns nothing, it gets further steps for the text AeKZ8yV from AeJY9yb and runs them the
 * same way. It then reads choices that pick where a last list runs and whether the lists are
 * saved. Each queued list is appended to Ae0j4wxg with Aek3xQ9w set to true, and Clear is called
 * both before and after the work.
 */
using System.Diagnostics.CodeAnalysis;
using System.Net.Http.Headers;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Text.Json;
using Microsoft.AspNetCore.Components.WebView.WindowsForms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.FileProviders;
using ExcelDna.Integration;
using System.Management;

namespace PririTia
{
    public partial class AeKyQV
    {
        public async Task<string?> Aen3Am(string AeKZ8yV, CancellationTokenSource cts)  // ae626AskAnalyst
        {
            // A cancelled call returns null before Clear runs, so the queued lists and other state
            // are left as they were.
            if (cts.IsCancellationRequested)
            {
                return null;
            }

            string? AevxN3q1Q = null;

            // An address without '!' also returns null, which is the same value a fully successful
            // run returns.
            if (String.IsNullOrEmpty(Ae2jBjj.Ae0jkK9x) || !Ae2jBjj.Ae0jkK9x.Contains(char.ToString('!')))
            {
                return null;
            }

            try
            {
                List<string>? aevHJRU = new List<string>();
                List<string>? aeAnalystSteps = new List<string>();
                List<string>? aevNDUD = new List<string>();

                Clear();

                // Both halves are cut at the first '!', so "Sheet1!B3" gives aj = "Sheet1" and ak
                // = "B3".
                string? aj = Ae2jBjj.Ae0jkK9x.Substring(0, Ae2jBjj.Ae0jkK9x.IndexOf(char.ToString('!')));

                string? ak = Ae2jBjj.Ae0jkK9x.Substring(Ae2jBjj.Ae0jkK9x.IndexOf(char.ToString('!')) + 1);

                // This is the default range recorded when saving; the new-sheet and target
                // branches replace it.
                string? SourceRange = aj + aeCore.g[190] + ak;

                aevHJRU.Add(aeCore.g[327] + aj);
                aevHJRU.Add("set worksheet=" + aj);
                aevHJRU.Add("set topleftcell=" + ak);
                aevHJRU.Add(aeCore.g[328]);
                Ae0j4wxg.Add(aevHJRU);
                Aek3xQ9w = true;

                // Count - 1 is the index of the list just appended, so Ae6jQG runs that list and
                // no other.
                AevxN3q1Q = await Ae6jQG(Ae0j4wxg.Count - 1, cts);

                // A cancellation that produced no message is given the entry at index 48, so the
                // result is non-empty and every later step is skipped.
                if (cts.IsCancellationRequested && String.IsNullOrEmpty(AevxN3q1Q))
                {
                    AevxN3q1Q = aeCore.g[48];
                }

                if (String.IsNullOrEmpty(AevxN3q1Q))
                {
                    aeCore.Aevz9y3g.AeJbV8q(aeCore.g[329] + AeKZ8yV);

                    // Any non-empty result from here on ends the run and is passed to AeJbV8q
                    // before being returned.
                    aeAnalystSteps = await AeJY9yb(AeKZ8yV, null, cts);

                    if (aeAnalystSteps != null && aeAnalystSteps.Count > 0)
                    {
                        string? aeFirst = aeAnalystSteps[0];

                        if (!String.IsNullOrEmpty(aeFirst))
                        {
                            // A single entry beginning with '!' is taken as a message rather than
                            // as steps, and the list is emptied. An empty first entry runs nothing
                            // and leaves the result null, so the choices are still shown.
                            if (aeFirst.StartsWith(char.ToString('!')) && aeAnalystSteps.Count == 1)
                            {
                                AevxN3q1Q = aeFirst;
                                aeAnalystSteps.Clear();
                            }
                            else
                            {
                                Ae0j4wxg.Add(aeAnalystSteps);
                                Aek3xQ9w = true;

                                AevxN3q1Q = await Ae6jQG(Ae0j4wxg.Count - 1, cts);

                                if (cts.IsCancellationRequested && String.IsNullOrEmpty(AevxN3q1Q))
                                {
                                    AevxN3q1Q = aeCore.g[48];
                                }
                            }
                        }
                    }
                    else
                    {
                        // A null or empty step list counts as a failure and uses the same entry as
                        // a cancellation.
                        AevxN3q1Q = aeCore.g[48];
                    }
                }

                if (!String.IsNullOrEmpty(AevxN3q1Q))
                {
                    aeCore.Aevz9y3g.AeJbV8q(AevxN3q1Q);
                }
                else
                {
                    // Aeq3qG4g is awaited before the choices are requested, and Aeq9bQ1g is
                    // awaited after them on every path that gets this far.
                    await Aeq3qG4g(cts);

                    string? aeAction = null;
                    string? aeTarget = null;
                    bool aeSaveTemplate = false;

                    List<string> aeChoices = new List<string>();
                    aeChoices = await Ae6q8y7j6z(aeCore.g[330], aeChoices, 800d, 380d, cts);

                    // A single choice starting with '!' means no choices were made, so nothing
                    // runs or is saved. Aeq9bQ1g is then awaited here and again at the end.
                    if (aeChoices.Count == 1 && aeChoices[0].StartsWith('!'))
                    {
                        await Aeq9bQ1g(cts);
                    }
                    else
                    {
                        // Prefixes are matched case-insensitively and a later match overwrites an
                        // earlier one. A choice with no '=' keeps the whole string, because
                        // IndexOf gives -1 and the substring starts at 0.
                        foreach (string aeChoice in aeChoices)
                        {
                            if (!String.IsNullOrEmpty(aeChoice))
                            {
                                if (aeChoice.StartsWith(aeCore.g[331], StringComparison.OrdinalIgnoreCase))
                                {
                                    aeAction = aeChoice.Substring(aeChoice.IndexOf('=') + 1);
                                }
                                else if (aeChoice.StartsWith(aeCore.g[332], StringComparison.OrdinalIgnoreCase))
                                {
                                    aeTarget = aeChoice.Substring(aeChoice.IndexOf('=') + 1);

                                    // Only a target that contains '!' is kept, so the split in the
                                    // target branch always finds a sheet part.
                                    if (String.IsNullOrEmpty(aeTarget) || !aeTarget.Contains('!'))
                                    {
                                        aeTarget = null;
                                    }
                                }
                                else if (aeChoice.StartsWith(aeCore.g[333], StringComparison.OrdinalIgnoreCase))
                                {
                                    aeSaveTemplate = true;
                                }
                            }
                        }

                        // Action values are compared exactly and case-sensitively, unlike the
                        // prefix matching above.
                        if (aeAction == aeCore.g[334])
                        {
                            aevNDUD.Add(aeCore.g[335] + aj);
                            aevNDUD.Add("set worksheet=" + aj);
                            aevNDUD.Add("set topleftcell=" + ak);
                            aevNDUD.Add(aeCore.g[336]);
                            aevNDUD.Add(aeCore.g[337]);
                            Ae0j4wxg.Add(aevNDUD);
                            Aek3xQ9w = true;

                            AevxN3q1Q = await Ae6jQG(Ae0j4wxg.Count - 1, cts);

                            if (cts.IsCancellationRequested && String.IsNullOrEmpty(AevxN3q1Q))
                            {
                                AevxN3q1Q = aeCore.g[48];
                            }
                        }
                        else if (aeAction == aeCore.g[338])
                        {
                            // Existing sheet names are lowercased so that the clash test below
                            // ignores case.
                            List<string> aeSheets = new List<string>();

                            foreach (string aeSheet in Ae2jBjj.AeXzw7k)
                            {
                                aeSheets.Add(aeSheet.ToLower());
                            }

                            string aeNewSheet = AeKZ8yV;

                            if (aeNewSheet.Contains(aeCore.g[287]))
                            {
                                aeNewSheet = aeNewSheet.Substring(0, aeNewSheet.IndexOf(aeCore.g[287]));
                            }

                            // The name is cut at the first index-287 entry and then to 25
                            // characters, so a 40-character text keeps its first 25.
                            if (aeNewSheet.Length > 25)
                            {
                                aeNewSheet = aeNewSheet.Substring(0, 25);
                            }

                            if (aeSheets.Contains(aeNewSheet.ToLower()))
                            {
                                int aeIndex = 1;

                                // The counter starts at 1 and rises until the suffixed name is
                                // unused, so if the base name and suffix 1 are both taken, suffix
                                // 2 is used.
                                while (aeSheets.Contains((aeNewSheet + aeCore.g[229] + aeIndex.ToString() + aeCore.g[326]).ToLower()))
                                {
                                    aeIndex++;
                                }

                                aeNewSheet = aeNewSheet + aeCore.g[229] + aeIndex.ToString() + aeCore.g[326];
                            }

                            // The new sheet name is passed to Aej1jy1q and awaited before the
                            // steps that name it are queued.
                            await Ae2jBjj.Aej1jy1q(aeNewSheet, cts);

                            aevNDUD.Add(aeCore.g[335] + aeNewSheet);
                            aevNDUD.Add("set worksheet=" + aeNewSheet);
                            aevNDUD.Add("set topleftcell=" + aeCore.g[339]);
                            aevNDUD.Add(aeCore.g[337]);
                            SourceRange = aeNewSheet + aeCore.g[296];
                            Ae0j4wxg.Add(aevNDUD);
                            Aek3xQ9w = true;

                            AevxN3q1Q = await Ae6jQG(Ae0j4wxg.Count - 1, cts);

                            if (cts.IsCancellationRequested && String.IsNullOrEmpty(AevxN3q1Q))
                            {
                                AevxN3q1Q = aeCore.g[48];
                            }
                        }
                        else if (aeAction == aeCore.g[340] && aeTarget != null)
                        {
                            string ae = aeTarget.Substring(0, aeTarget.IndexOf(char.ToString('!')));
                            string al = aeTarget.Substring(aeTarget.IndexOf(char.ToString('!')) + 1);

                            // This membership test is case-sensitive. A sheet that is not listed
                            // runs nothing and leaves the result null.
                            if (Ae2jBjj.AeXzw7k.Contains(ae))
                            {
                                aevNDUD.Add(aeCore.g[335] + ae);
                                aevNDUD.Add("set worksheet=" + ae);
                                aevNDUD.Add("set topleftcell=" + al);
                                aevNDUD.Add(aeCore.g[337]);
                                SourceRange = ae + aeCore.g[190] + al;
                                Ae0j4wxg.Add(aevNDUD);
                                Aek3xQ9w = true;

                                AevxN3q1Q = await Ae6jQG(Ae0j4wxg.Count - 1, cts);

                                if (cts.IsCancellationRequested && String.IsNullOrEmpty(AevxN3q1Q))
                                {
                                    AevxN3q1Q = aeCore.g[48];
                                }
                            }
                        }

                        // Saving does not depend on the action's result and runs even when no
                        // action matched, in which case aevNDUD is empty.
                        if (aeSaveTemplate)
                        {
                            // The three lists are stored in a fixed order: address steps, derived
                            // steps, then action steps.
                            List<List<string>> aeSteps = new List<List<string>>();
                            aeSteps.Add(aevHJRU);
                            aeSteps.Add(aeAnalystSteps);
                            aeSteps.Add(aevNDUD);

                            await Ae2jBjj.AeQ3j1z9y(SourceRange, aeSteps, cts);
                            await Ae2jBjj.AeWY2k(cts);

                            AeQJy5w(SourceRange);

                            // The same wait on Ae6xGGQ guards the Excel call in
                            // RunExcelMacroResult.
                            if (!aeCore.Ae2x1vZW)
                            {
                                await aeCore.Ae6xGGQ;
                            }

                            await Ae2jBjj.Aej2z4kw(true, cts);
                        }

                        // AeQG8w9g runs after any action, whether or not a save took place.
                        await Ae2jBjj.AeQG8w9g(cts);
                    }
                }
            }
            catch (Exception aevaq)
            {
                // An exception becomes the returned "!Error " message. It is not passed to
                // AeJbV8q, because the logging check has already run.
                AevxN3q1Q = "!Error " + aeCore.g[341] + aevaq?.Message;
            }

            // This cleanup runs after success or exception, but not after the two early returns.
            await Aeq9bQ1g(cts);
            Clear();

            return AevxN3q1Q;
        }

        /// <summary>
        /// Runs the named macro, parses its returned text with aeCore.AeJYxJ, and stores the table.
        /// It returns null on success and a message beginning "!Exception " on failure, unless that
        /// message starts with the entry at index 107.
        /// </summary>
        private async Task<string?> RunExcelMacroResult(string AeXBVZ)  // ev635ExcelMacroResult
        {
            string? aevResult = null;

            try
            {
                // A 45 ms delay is awaited before the Excel call and again after the table is
                // stored.
                await Task.Delay(45);

                if (!aeCore.Ae2x1vZW)
                {
                    await aeCore.Ae6xGGQ;
                }

                // The ExcelDna host application is cast to the interop Application type so that
                // its Run method can be called.
                Microsoft.Office.Interop.Excel.Application aea143Excel = (Microsoft.Office.Interop.Excel.Application)ExcelDna.Integration.ExcelDnaUtil.Application;

                string aeMacroResult = aea143Excel.Run(AeXBVZ);
                aeTable aeCurrentTable = aeCore.AeJYxJ(aeMacroResult);
                // Any table already stored under this key is replaced by the new one.
                Aekxz5w["ᴁ Current Table"] = aeCurrentTable;

                await Task.Delay(45);
            }
            catch (Exception aevaq)
            {
                aevResult = "!Exception " + aevaq?.Message;
            } //catch

            // Only the catch block sets aevResult, so this filter can clear only an exception
            // message.
            if (aevResult != null && aevResult.StartsWith(aeCore.g[107]))
            {
                aevResult = null;
            }

            return aevResult;
        }
    }
} //namespace
