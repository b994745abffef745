/*
 * Reads a "sheet!cell" location from AejbW2x.Aej5k3gX, builds lists of command lines and runs them
 * one at a time through Ae6jJ7v. Each list is appended to the shared Aej8gZy, and AeKKjB is set
 * before each run. The first list is built around the source location, and the second comes from
 * AeJw5k9x for sourceName. A prompt then sets a purpose, a link and a display flag, and these
 * decide where a third list points: the original cell, a new uniquely named sheet, or the linked
 * location. When display is set, the three lists are written back to the workbook, and the method
 * always finishes through AeqB9vW and Clear once the entry checks pass.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia
{
    public partial class AeKwJb : INotifyPropertyChanged
    {
        // ae connect and query
        public async Task<string> AeDiscoverConnectionsAndQueriesAsync(string sourceName, CancellationTokenSource cts)
        {
            // An early cancellation returns null before any state is touched, so the cleanup at
            // the end does not run.
            if (cts.IsCancellationRequested)
                return null;
            string rv = null;
            // The location must hold a '!' separator, for example "Sheet1!B3", which splits into
            // "Sheet1" and "B3". Otherwise the method returns null without calling Clear or
            // AeqB9vW.
            if (string.IsNullOrEmpty(AejbW2x.Aej5k3gX) || !AejbW2x.Aej5k3gX.Contains('!'))
                return null;
            try
            {
                List<string> connectionNames = new List<string>();
                List<string> queryNames = new List<string>();
                List<string> UsedUsableQueries = new List<string>();

                // Clear is called here and again at the end, so it brackets every list this method
                // appends to Aej8gZy.
                Clear();
                string workSheetName = AejbW2x.Aej5k3gX.Substring(0, AejbW2x.Aej5k3gX.IndexOf('!'));
                string topLeftcellAddress = AejbW2x.Aej5k3gX.Substring(AejbW2x.Aej5k3gX.IndexOf('!') + 1);

                // Joins sheet and cell with table entry g[190]. The same join is used for link
                // locations, and this value is where the display step writes.
                string topLeftcellAddressInfile = workSheetName + aeCore.g[190] + topLeftcellAddress;

                // create ae level table
                connectionNames.Add(aeCore.g[332] + workSheetName);
                connectionNames.Add("set worksheet=" + workSheetName);
                connectionNames.Add("set topleftcell=" + topLeftcellAddress);
                connectionNames.Add(aeCore.g[333]);
                // Each table follows the same order: append to Aej8gZy, set AeKKjB, then run
                // Ae6jJ7v on the index of the list just appended.
                Aej8gZy.Add(connectionNames);
                AeKKjB = true;
                rv = await Ae6jJ7v(Aej8gZy.Count - 1, cts);   
                // On cancellation the result is replaced with g[48], so the non-empty value skips
                // all later steps and is only reported.
                if (cts.IsCancellationRequested)
                    rv = aeCore.g[48];
                // Only a null or empty result from the first table lets discovery continue.
                if (string.IsNullOrEmpty(rv))
                {
                    aeCore.AeV4q9gB.AeJYQk(aeCore.g[334] + sourceName);
                    List<string> result = await AeJw5k9x(sourceName, null, cts);
                    queryNames = result;
                    if (queryNames != null && queryNames.Count > 0)
                    {
                        string firstResult = queryNames[0];

                        if (!string.IsNullOrEmpty(firstResult))
                        {
                            // A single entry starting with '!' is taken as an error message. A
                            // '!'-prefixed first entry among several entries is still run as a
                            // table.
                            if (firstResult.StartsWith("!")
                            && queryNames.Count == 1)
                            {
                                // an error occurred
                                rv = firstResult;
                                queryNames.Clear();
                            }
                            else
                            {
                                // databases found, process
                                if (firstResult.StartsWith("FUNCTION ", StringComparison.OrdinalIgnoreCase))
                                {
                                    firstResult = firstResult.Substring("FUNCTION ".Length);
                                }
                                
                                // The whole list returned by AeJw5k9x is run unchanged as the
                                // second table.
                                Aej8gZy.Add(queryNames);
                                AeKKjB = true;
                                rv = await Ae6jJ7v(Aej8gZy.Count - 1, cts);
                                if (cts.IsCancellationRequested)
                                    rv = aeCore.g[48];
                            }
                        }
                    }
                    else
                    {
                        // A null or empty list from AeJw5k9x becomes g[48], which is reported and
                        // skips the prompt.
                        rv = aeCore.g[48];
                    }
                }

                // Any non-empty result, whether an error, a cancellation or a table failure, is
                // passed to AeJYQk and no prompt is shown.
                if (!string.IsNullOrEmpty(rv))
                {
                    aeCore.AeV4q9gB.AeJYQk(rv);
                }
                else
                {
                    // get saved info
                    // for query types ask for purpose
                    await AeQjXw(cts);

                    string purpose = null;
                    string link = null;
                    bool display = false;
                    // ask for purpose

                    // start a new list
                    List<string> props = new List<string>();

                    // ask
                    props = await AeqyVB(aeCore.g[335], props, 800d, 380d, cts);
                    // A single '!' entry means the prompt was cancelled. AeqB9vW then runs here
                    // and again at the end, so it runs twice on this path.
                    if (props.Count == 1 && (props[0].StartsWith('!')))
                    {
                        // cancelled
                        await AeqB9vW(cts);
                    }
                    else
                    {
                        // get values
                        foreach (string s in props)
                        {
                            // Blank lines are skipped. Other lines are matched case-insensitively
                            // by prefix, and the value is the text after the first '='. If there
                            // is no '=', IndexOf gives -1 and the whole line is kept.
                            if (string.IsNullOrEmpty(s))
                                continue;
                            if (s.StartsWith(aeCore.g[336], StringComparison.OrdinalIgnoreCase))
                            {
                                // purpose
                                purpose = s.Substring(s.IndexOf('=') + 1);
                            }
                            else if (s.StartsWith(aeCore.g[337], StringComparison.OrdinalIgnoreCase))
                            {
                                // link
                                link = s.Substring(s.IndexOf('=') + 1);
                                // check link validity
                                if (string.IsNullOrEmpty(link) || !link.Contains('!'))
                                {
                                    // A link without a '!' separator is dropped, so only
                                    // "sheet!cell" links survive.
                                    link = null;
                                }
                            }
                            else if (s.StartsWith(aeCore.g[338], StringComparison.OrdinalIgnoreCase))
                            {
                                // The display flag is set by the prefix alone, and any value after
                                // it is ignored.
                                display = true;
                            }
                        }
                        // Purposes are compared with ==, which is case-sensitive. A purpose
                        // matching none of the three entries writes no third table, but display
                        // can still run.
                        if (purpose == aeCore.g[339])
                        {
                            // for query type submit table
                            UsedUsableQueries.Add(aeCore.g[340] + workSheetName);
                            UsedUsableQueries.Add("set worksheet=" + workSheetName);
                            UsedUsableQueries.Add("set topleftcell=" + topLeftcellAddress);
                            UsedUsableQueries.Add(aeCore.g[341]);
                            UsedUsableQueries.Add(aeCore.g[342]);
                            Aej8gZy.Add(UsedUsableQueries);
                            AeKKjB = true;
                            rv = await Ae6jJ7v(Aej8gZy.Count - 1, cts);
                            if (cts.IsCancellationRequested)
                                rv = aeCore.g[48];
                        }
                        else if (purpose == aeCore.g[343])
                        {
                            // new sheet with a name not already there
                            List<string> currentNames = new List<string>();
                            // Existing names are lowercased so the uniqueness check ignores case.
                            foreach (string name in AejbW2x.AeXqb8x)
                            {
                                currentNames.Add(name.ToLower());
                            }
                            // add new name
                            string sheetName = sourceName;
                            // for query sheet name may contain "!" symbol
                            if (sheetName.Contains(aeCore.g[287]))
                            {
                                // The name is cut at the first g[287], so only the part before it
                                // is used.
                                sheetName = sheetName.Substring(0, sheetName.IndexOf(aeCore.g[287]));
                            }
                            // truncate to 25 ch
                            if (sheetName.Length > 25)
                                sheetName = sheetName.Substring(0, 25);
                            // addd if not already present
                            if (currentNames.Contains(sheetName.ToLower()))
                            {
                                // The suffix number starts at 1 and counts up until the name is
                                // unused. For example, if "Sales" and "Sales"+g[229]+"1"+g[331]
                                // both exist, the new name ends with "2".
                                int ii = 1;
                                while (currentNames.Contains((sheetName + aeCore.g[229] + ii.ToString() + aeCore.g[331]).ToLower()))
                                {
                                    ii++;
                                }
                                sheetName = sheetName + aeCore.g[229] + ii.ToString() + aeCore.g[331];
                            }
                            // The sheet is created before the table that targets it is run.
                            await AejbW2x.AeJ3x9qx(sheetName, cts);
                            // add to usableqQueries list
                            UsedUsableQueries.Add(aeCore.g[340] + sheetName);
                            UsedUsableQueries.Add("set worksheet=" + sheetName);
                            UsedUsableQueries.Add("set topleftcell=" + aeCore.g[344]);
                            UsedUsableQueries.Add(aeCore.g[342]);
                            // save formula location
                            topLeftcellAddressInfile = sheetName + aeCore.g[297];
                            Aej8gZy.Add(UsedUsableQueries);
                            AeKKjB = true;
                            rv = await Ae6jJ7v(Aej8gZy.Count - 1, cts);
                            if (cts.IsCancellationRequested)
                                rv = aeCore.g[48];
                            sheetName = null;
                        }
                        else if (purpose == aeCore.g[345])
                        {
                            // if used, overwrite link in sheet
                            string workSheetNameForLink = link.Substring(0, link.IndexOf('!'));
                            string topLeftcellAddressForLink = link.Substring(link.IndexOf('!') + 1);

                            // The linked table is built only when AeXqb8x contains the link's
                            // sheet name. Otherwise nothing runs and the result stays as before.
                            if (AejbW2x.AeXqb8x.Contains(workSheetNameForLink))
                            {
                                UsedUsableQueries.Add(aeCore.g[340] + workSheetNameForLink);
                                UsedUsableQueries.Add("set worksheet=" + workSheetNameForLink);
                                UsedUsableQueries.Add("set topleftcell=" + topLeftcellAddressForLink);
                                UsedUsableQueries.Add(aeCore.g[342]);
                                // save formula location
                                topLeftcellAddressInfile = workSheetNameForLink + aeCore.g[190] + topLeftcellAddressForLink;
                                Aej8gZy.Add(UsedUsableQueries);
                                AeKKjB = true;
                                rv = await Ae6jJ7v(Aej8gZy.Count - 1, cts);
                                if (cts.IsCancellationRequested)
                                    rv = aeCore.g[48];
                            }
                        }
                        if (display)
                        {
                            // create present range
                            List<List<string>> presentation = new List<List<string>>();
                            // The display range stacks the first, second and third lists in that
                            // order, and the third may be empty.
                            presentation.Add(connectionNames);
                            presentation.Add(queryNames);
                            presentation.Add(UsedUsableQueries);
                            // write command
                            await AejbW2x.Ae2qjkB(topLeftcellAddressInfile, presentation, cts);

                            // Ae9g4zk and AeQxQg follow the write, using the same location.
                            await AejbW2x.Ae9g4zk(cts);
                            // show usable queries
                            AeQxQg(topLeftcellAddressInfile);

                            // update window
                            if (!aeCore.AeXvG2k)
                            {
                                // wait for userform to get focus and go
                                await aeCore.AeK4z6wy;
                            }

                            await AejbW2x.AeJ0zw1b(true, cts);
                        }
                        // Aej8z5x1j runs after every non-cancelled prompt, whether or not display
                        // was set.
                        await AejbW2x.Aej8z5x1j(cts);
                    }

                    // clear
                    purpose = null;
                    link = null;
                }

                // clear memory
                connectionNames = null;
                queryNames = null;
                UsedUsableQueries = null;
                workSheetName = null;
                topLeftcellAddress = null;
                topLeftcellAddressInfile = null;

            }
            catch (Exception e)
            {
                // The exception text gets a "!Error " prefix, so it starts with '!' like the other
                // error strings. The cleanup below still runs.
                rv = "!Error " + aeCore.g[346] + e?.Message;
            }
            // Cleanup runs on every path that passed the entry checks, including after an
            // exception.
            await AeqB9vW(cts);
            // clear
            Clear();

            // The result is null on an early exit. On the prompt path it holds the last table's
            // result, usually null or empty, and otherwise it holds a message starting with '!' or
            // g[48].
            return rv;
        }
    }
}
