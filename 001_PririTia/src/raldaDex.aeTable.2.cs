/*
 * Runs a named script against a table found by a "sheet!cell" address held in AejbWx.Ae8j0vZ3j, in
 * up to three batches of step lists: pre-steps that point at the sheet and cell, the parsed script
 * steps, and post-steps picked from user options. Each batch is appended to Ae8jGZX and executed
 * by AeJ0j1b with that newest index. A null or empty return counts as success; any other string is
 * the result and stops the later batches. After a clean run, option lines from AeQ8yBk decide
 * where output goes and whether all three batches are handed to AejbWx.Ae3qJk2x. Exceptions become
 * a "!Error" string, and Ae3q6b8bj and Clear run at the end in every case.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia
{
    public partial class Aek6wZv : INotifyPropertyChanged
    {
        /// <summary>
        /// Executes the given script on the active table and applies the follow-up options chosen by the user.
        /// </summary>
        /// <param name="cts">Cancels the execution.</param>
        /// <param name="scriptName">The name of the script to execute.</param>
        public async Task<string> ExecuteScript(CancellationTokenSource cts, string scriptName)
        {
            // Leaves before Clear or any step is queued, returning null.
            if (cts.IsCancellationRequested)
                return null;

            string result = null;
            // The address must hold a '!' between sheet and cell; without one, IndexOf gives -1
            // and the Substring calls below would throw, so the method returns null first.
            if (string.IsNullOrEmpty(AejbWx.Ae8j0vZ3j) || !AejbWx.Ae8j0vZ3j.Contains(char.ToString('!')))
                return null;

            try
            {
                // Add pre-script instructions (sheet selection, etc.)
                List<string> preSteps = new List<string>();
                List<string> kScriptSteps = new List<string>();
                List<string> postSteps = new List<string>();

                Clear();

                // Splits at the first '!', so "Data!B3" gives sheet "Data" and cell "B3"; any
                // later '!' stays in the cell part.
                string sheetName = AejbWx.Ae8j0vZ3j.Substring(0, AejbWx.Ae8j0vZ3j.IndexOf(char.ToString('!')));
                string topLeftCell = AejbWx.Ae8j0vZ3j.Substring(AejbWx.Ae8j0vZ3j.IndexOf(char.ToString('!')) + 1);
                // This default table name is replaced further down when output moves to a new or
                // chosen sheet.
                string tableName = sheetName + raldaDex.g[190] + topLeftCell;

                preSteps.Add(raldaDex.g[327] + sheetName);
                preSteps.Add("set worksheet=" + sheetName);
                preSteps.Add("set topleftcell=" + topLeftCell);
                preSteps.Add(raldaDex.g[328]);
                // Earlier batches stay in Ae8jGZX, so Count - 1 always addresses the batch just
                // added.
                Ae8jGZX.Add(preSteps);
                Ae7k9kZv = true;
                result = await AeJ0j1b(Ae8jGZX.Count - 1, cts);
                // A cancelled run that reported nothing is given entry 48 as its result, so the
                // check below treats it as a failure and the script is not run.
                if (cts.IsCancellationRequested && string.IsNullOrEmpty(result))
                    result = raldaDex.g[48];
                if (string.IsNullOrEmpty(result))
                {
                    raldaDex.Ae1v5qyK.Ae4jy5qj(raldaDex.g[329] + scriptName);

                    // 1) Parse the script
                    kScriptSteps = await AeJwxW(scriptName, null, cts);

                    // 2) If parse succeeded (steps were returned)
                    if (kScriptSteps != null && kScriptSteps.Count > 0)
                    {
                        // If the first step is empty, nothing runs and result stays null, so
                        // option handling still follows.
                        string firstStep = kScriptSteps[0];
                        if (!string.IsNullOrEmpty(firstStep))
                        {
                            // if parse fails, kScriptSteps.Count = 1 and the first step starts with '!'
                            if (kScriptSteps.Count == 1 && firstStep.StartsWith('!'))
                            {
                                // The parse error becomes the result, which later gets logged and
                                // skips all option handling.
                                result = firstStep; // directly from parse
                                kScriptSteps.Clear();
                            }
                            else
                            {
                                Ae8jGZX.Add(kScriptSteps);
                                Ae7k9kZv = true;
                                result = await AeJ0j1b(Ae8jGZX.Count - 1, cts);
                                if (cts.IsCancellationRequested && string.IsNullOrEmpty(result))
                                    result = raldaDex.g[48];
                            }
                        }
                    }
                    else
                        result = raldaDex.g[48];
                }

                // Any non-empty result, whether from pre-steps, parsing or the script, is logged,
                // and no output options are offered.
                if (!string.IsNullOrEmpty(result))
                    raldaDex.Ae1v5qyK.Ae4jy5qj(result);
                else
                {
                    await AeQj4xv(cts);

                    string sheetOption = null;
                    string targetAddress = null;
                    bool isRstAllPastLinks = false;
                    List<string> progressResult = new List<string>();
                    // The returned lines are read below as key=value option lines.
                    progressResult = await AeQ8yBk(raldaDex.g[330], progressResult, 800, 380, cts);

                    // A single line starting with '!' aborts option handling; neither post-steps
                    // nor Ae1jzXy run.
                    if (progressResult.Count == 1 && progressResult[0].StartsWith('!'))
                        await Ae3q6b8bj(cts);
                    else
                    {
                        foreach (string line in progressResult)
                        {
                            if (string.IsNullOrEmpty(line))
                                continue;

                            // Keys match by case-insensitive prefix, and a later line with the
                            // same key overwrites an earlier one; if a line has no '=', IndexOf
                            // gives -1, so Substring(0) keeps the whole line.
                            if (line.StartsWith(raldaDex.g[331], System.StringComparison.OrdinalIgnoreCase))
                                sheetOption = line.Substring(line.IndexOf('=') + 1);
                            else if (line.StartsWith(raldaDex.g[332], System.StringComparison.OrdinalIgnoreCase))
                            {
                                // An address without '!' is dropped, which disables the third
                                // output branch.
                                targetAddress = line.Substring(line.IndexOf('=') + 1);
                                if (string.IsNullOrEmpty(targetAddress) || !targetAddress.Contains('!'))
                                    targetAddress = null;
                            }
                            else if (line.StartsWith(raldaDex.g[333], System.StringComparison.OrdinalIgnoreCase))
                                isRstAllPastLinks = true;
                        }

                        // The sheet option is compared exactly with ==, unlike the prefix matching
                        // above; if it matches no branch, no post-steps run and result stays null.
                        if (sheetOption == raldaDex.g[334])
                        {
                            postSteps.Add(raldaDex.g[335] + sheetName);
                            postSteps.Add("set worksheet=" + sheetName);
                            postSteps.Add("set topleftcell=" + topLeftCell);
                            postSteps.Add(raldaDex.g[336]);
                            postSteps.Add(raldaDex.g[337]);
                            Ae8jGZX.Add(postSteps);
                            Ae7k9kZv = true;
                            // A failure here is returned to the caller but not logged, since
                            // logging took place earlier.
                            result = await AeJ0j1b(Ae8jGZX.Count - 1, cts);
                            if (cts.IsCancellationRequested && string.IsNullOrEmpty(result))
                                result = raldaDex.g[48];
                        }
                        else if (sheetOption == raldaDex.g[338])
                        {
                            // Names are lowercased so the uniqueness test below ignores case.
                            List<string> existingSheetNames = new List<string>();
                            foreach (string wsName in AejbWx.Ae2xQ3k0g)
                                existingSheetNames.Add(wsName.ToLower());

                            string newSheetName = scriptName;
                            // The base name is cut at the first occurrence of entry 287 and then
                            // to at most 25 characters.
                            if (newSheetName.Contains(raldaDex.g[287]))
                                newSheetName = newSheetName.Substring(0, newSheetName.IndexOf(raldaDex.g[287]));
                            if (newSheetName.Length > 25)
                                newSheetName = newSheetName.Substring(0, 25);

                            if (existingSheetNames.Contains(newSheetName.ToLower()))
                            {
                                // Tries suffixes 1, 2, 3 and so on, wrapped in entries 229 and
                                // 326, until the lowercased name is free; for example, if the base
                                // and suffix 1 are both taken, suffix 2 is used.
                                int suffix = 1;
                                while (existingSheetNames.Contains((newSheetName + raldaDex.g[229] + suffix.ToString() + raldaDex.g[326]).ToLower()))
                                    suffix++;

                                newSheetName = newSheetName + raldaDex.g[229] + suffix.ToString() + raldaDex.g[326];
                            }
                            // The sheet is created before the steps that write to it are queued.
                            await AejbWx.AejX3jk(newSheetName, cts);

                            postSteps.Add(raldaDex.g[335] + newSheetName);
                            postSteps.Add("set worksheet=" + newSheetName);
                            // Output on the new sheet starts at the fixed cell in entry 339, and
                            // tableName is rebuilt with entry 296.
                            postSteps.Add("set topleftcell=" + raldaDex.g[339]);
                            postSteps.Add(raldaDex.g[337]);
                            tableName = newSheetName + raldaDex.g[296];
                            Ae8jGZX.Add(postSteps);
                            Ae7k9kZv = true;
                            result = await AeJ0j1b(Ae8jGZX.Count - 1, cts);
                            if (cts.IsCancellationRequested && string.IsNullOrEmpty(result))
                                result = raldaDex.g[48];
                            newSheetName = null;
                        }
                        else if (sheetOption == raldaDex.g[340] && targetAddress != null)
                        {
                            string wsName = targetAddress.Substring(0, targetAddress.IndexOf(char.ToString('!')));
                            string cnName = targetAddress.Substring(targetAddress.IndexOf(char.ToString('!')) + 1);
                            // If the target sheet is not listed in Ae2xQ3k0g, nothing is queued
                            // and result stays null.
                            if (AejbWx.Ae2xQ3k0g.Contains(wsName))
                            {
                                postSteps.Add(raldaDex.g[335] + wsName);
                                postSteps.Add("set worksheet=" + wsName);
                                postSteps.Add("set topleftcell=" + cnName);
                                postSteps.Add(raldaDex.g[337]);
                                tableName = wsName + raldaDex.g[190] + cnName;
                                Ae8jGZX.Add(postSteps);
                                Ae7k9kZv = true;
                                result = await AeJ0j1b(Ae8jGZX.Count - 1, cts);
                                if (cts.IsCancellationRequested && string.IsNullOrEmpty(result))
                                    result = raldaDex.g[48];
                            }
                        }

                        if (isRstAllPastLinks)
                        {
                            // The three batches go in execution order; postSteps is empty when no
                            // output branch ran, and tableName reflects the chosen destination.
                            List<List<string>> allSteps = new List<List<string>>();
                            allSteps.Add(preSteps);
                            allSteps.Add(kScriptSteps);
                            allSteps.Add(postSteps);
                            await AejbWx.Ae3qJk2x(tableName, allSteps, cts);
                            await AejbWx.Ae3g4z2q(cts);
                            Ae4qxQ4v(tableName);

                            // The wait on Aek3zyz happens only while AexVY1g is false, and it
                            // comes before AejzGb is called.
                            if (!raldaDex.AexVY1g)
                                await raldaDex.Aek3zyz;
                            await AejbWx.AejzGb(true, cts);
                        }
                        // Runs after any accepted options, whether or not the post-steps
                        // succeeded.
                        await AejbWx.Ae1jzXy(cts);
                    }
                    sheetOption = null;
                    targetAddress = null;
                }
                // Clean up script objects
                preSteps = null;
                kScriptSteps = null;
                postSteps = null;
                sheetName = null;
                topLeftCell = null;
                tableName = null;
            }
            catch (Exception ex)
            {
                // The exception is turned into a '!'-prefixed message rather than rethrown, so
                // callers always get a string or null.
                result = "!Error " + raldaDex.g[341] + ex.Message;
            }
            // Reached after success, failure and caught exceptions alike, so cleanup does not
            // depend on the outcome.
            await Ae3q6b8bj(cts);
            Clear();
            return result;
        }
    }
}
