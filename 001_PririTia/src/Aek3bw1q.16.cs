/*
 * Dispatches a menu command string to one of many handlers and returns a message string or null.
 * The three mode entries set Ae7jjQy to an AexY7kK value, call Ae5byw (true only for Macro) and
 * raldaDex.AeV3zk2j.Ae2bb5g, then return at once. Entries tied to the current selection read
 * Aej7vwX.AeJ3kzb and then load, save or create records through Aej7vwX, ending with a refresh
 * through AejZ7j0k. Batch entries wrap their work in raldaDex.Ae2xxky and Ae3jB8jx inside
 * try/finally. Any other item runs in the current mode through AeBvy, AeqkX1b or AeqKXv. A
 * non-empty result is added to usageLog and Ae5jzx3b, which is passed with the lowercased item to
 * raldaDex.AeQ3ywY and then cleared.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Xml.Serialization;

namespace PririTia
{
    public partial class Aek3bw1q : INotifyPropertyChanged
    {
        /// <summary>
        /// Every branch that leaves early returns null, and so does the g[297] branch at its end.
        /// Only the final return can yield a value, and it is null unless a later branch set
        /// result.
        /// </summary>
        public async Task<string> AeKzvj(string menuItem, CancellationToken cts)
        {
            // A token already cancelled on entry returns null before any mode change, logging or
            // AeQ3ywY call.
            if (cts.IsCancellationRequested) return null;

            string result = null;

            // The literal mode entries return before the logging tail, so they never reach AeQ3ywY
            // or the final main-thread wait.
            if (menuItem == "Interactive")
            {
                Ae7jjQy = AexY7kK.Interactive;
                Ae5byw(false);
                raldaDex.AeV3zk2j.Ae2bb5g();
                return null;
            }
            else if (menuItem == "Quick Query")
            {
                Ae7jjQy = AexY7kK.Query;
                Ae5byw(false);
                raldaDex.AeV3zk2j.Ae2bb5g();
                return null;
            }
            else if (menuItem == "AE Macro")
            {
                Ae7jjQy = AexY7kK.Macro;
                Ae5byw(true);
                raldaDex.AeV3zk2j.Ae2bb5g();
                return null;
            }
            else if (menuItem == raldaDex.g[290])
            {
                // Ae8wgg and AeQG2bv run before AexZk3k is read. The first name that does not
                // start with "ᴁ" gets g[291] appended and goes to Ae8bzX, and the loop stops. For
                // names ["ᴁ A", "Data"], Ae8bzX receives "Data" + g[291]. An empty list, or one
                // where every name starts with "ᴁ", leads to AeqVY instead.
                await Aej7vwX.Ae8wgg(cts);

                await Aej7vwX.AeQG2bv(cts);

                bool found = false;

                foreach (string name in Aej7vwX.AexZk3k)
                {
                    if (name.StartsWith("ᴁ"))
                        continue;
                    await Aej7vwX.Ae8bzX(name + raldaDex.g[291], cts);
                    found = true;
                    break;
                }
                if (found == false)
                {
                    await AeqVY(cts);
                }
                return null;
            }

            // Read once here and used by all later branches. The g[297] branch still reads AeJ3kzb
            // again for its empty check and its load, but tests and creates the macro under this
            // value.
            string selectedName = Aej7vwX.AeJ3kzb;

            if (menuItem == raldaDex.g[292])
            {
                Ae7jjQy = AexY7kK.Query;
                Ae5byw(false);
                raldaDex.AeV3zk2j.Ae2bb5g();

                // With no selection, AeX0zz3j receives a new empty Ae3v6zBK and nothing is
                // refreshed.
                if (string.IsNullOrEmpty(selectedName))
                {
                    AeX0zz3j(new Ae3v6zBK());
                    return null;
                }

                // Loads the selected record into AeX0zz3j and passes the name to AeYy1j before the
                // main-thread wait and the AejZ7j0k(true) refresh.
                AeX0zz3j(Aej7vwX.Ae6q4gWk(selectedName));

                await Aej7vwX.AeYy1j(selectedName, cts);

                // Waits on MainThreadContext only while IsOnMainThread is not set. The refresh below follows that
                // wait.
                if (!raldaDex.IsOnMainThread)
                    await raldaDex.MainThreadContext;

                await Aej7vwX.AejZ7j0k(true, cts);

                // This branch and the g[297] branch set Ae0j9x4g6b to false. The save branch and
                // the Query-mode run set it to true. AeB9yz follows each assignment.
                AeV3zk2j.Ae0j9x4g6b = false;
                AeV3zk2j.AeB9yz();

                return null;
            }
            else if (menuItem == raldaDex.g[293])
            {
                Ae7jjQy = AexY7kK.Query;
                Ae5byw(false);
                raldaDex.AeV3zk2j.Ae2bb5g();

                if (string.IsNullOrEmpty(selectedName))
                {
                    AeX0zz3j(new Ae3v6zBK());
                    return null;
                }

                // Same as the g[292] branch except that it skips AeYy1j, the main-thread wait and
                // the Ae0j9x4g6b/AeB9yz update.
                AeX0zz3j(Aej7vwX.Ae6q4gWk(selectedName));

                await Aej7vwX.AejZ7j0k(true, cts);

                return null;
            }
            else if (menuItem == raldaDex.g[294])
            {
                Ae7jjQy = AexY7kK.Query;
                Ae5byw(false);
                raldaDex.AeV3zk2j.Ae2bb5g();

                // With no Function lines there is nothing to save. This returns before the
                // selection check, so no usageLog entry is written.
                if (AeQ6xk0k.Function.Count == 0) return null;

                if (string.IsNullOrEmpty(selectedName))
                {
                    raldaDex.usageLog.Add(raldaDex.g[295]);
                    return null;
                }

                List<string> lines, updatedLines;
                lines = AeQ6xk0k.Ae4jvy4x;
                if (lines.Count > 0)
                {
                    // replace set worksheet and topleftcell lines
                    updatedLines = new List<string>();
                    // Any line that contains a marker is replaced whole, and text before the
                    // marker is dropped. The selection is split at its first '!'. For "Sheet1!B4",
                    // the lines become "set worksheet=Sheet1" and "set topleftcell=B4". Other
                    // lines are copied in order.
                    foreach (string line in lines)
                    {
                        if (line.Contains("set worksheet="))
                        {
                            updatedLines.Add("set worksheet=" + selectedName.Substring(0, selectedName.IndexOf(char.ToString('!'))));
                        }
                        else if (line.Contains("set topleftcell="))
                        {
                            updatedLines.Add("set topleftcell=" + selectedName.Substring(selectedName.IndexOf(char.ToString('!')) + 1));
                        }
                        else
                        {
                            updatedLines.Add(line);
                        }
                    }
                    // The rewritten list replaces Ae4jvy4x on AeQ6xk0k, so the record saved under
                    // selectedName by AeG0gj carries the new values.
                    AeQ6xk0k.Ae4jvy4x = updatedLines;
                }

                raldaDex.usageLog.Add(raldaDex.g[296]);
                await Aej7vwX.AeG0gj(selectedName, AeQ6xk0k, cts);

                // AejZ7j0k runs only after the main-thread wait.
                if (!raldaDex.IsOnMainThread)
                    await raldaDex.MainThreadContext;

                await Aej7vwX.AejZ7j0k(true, cts);

                AeV3zk2j.Ae0j9x4g6b = true;
                AeV3zk2j.AeB9yz();

                return null;
            }
            else if (menuItem == raldaDex.g[297])
            {
                if (string.IsNullOrEmpty(Aej7vwX.AeJ3kzb)) return null;

                Ae3v6zBK scenario = Aej7vwX.Ae6q4gWk(Aej7vwX.AeJ3kzb);

                // Collects the record's sections in a fixed order: Function, AeV6w9bZ, AevZ2y3j,
                // Filter, Sort, Top, Ae5j8y8wg, Ae4jvy4x. Null or empty sections are left out, so
                // list positions do not map to fixed section kinds.
                List<List<string>> sections = new List<List<string>>();

                if (scenario.Function != null && scenario.Function.Count > 0)
                    sections.Add(scenario.Function);
                if (scenario.AeV6w9bZ != null && scenario.AeV6w9bZ.Count > 0)
                    sections.Add(scenario.AeV6w9bZ);
                if (scenario.AevZ2y3j != null && scenario.AevZ2y3j.Count > 0)
                    sections.Add(scenario.AevZ2y3j);
                if (scenario.Filter != null && scenario.Filter.Count > 0)
                    sections.Add(scenario.Filter);
                if (scenario.Sort != null && scenario.Sort.Count > 0)
                    sections.Add(scenario.Sort);
                if (scenario.Top != null && scenario.Top.Count > 0)
                    sections.Add(scenario.Top);
                if (scenario.Ae5j8y8wg != null && scenario.Ae5j8y8wg.Count > 0)
                    sections.Add(scenario.Ae5j8y8wg);
                if (scenario.Ae4jvy4x != null && scenario.Ae4jvy4x.Count > 0)
                    sections.Add(scenario.Ae4jvy4x);

                List<string> macroNames = Aej7vwX.Aeqqjg();
                // If Aeqqjg already lists the name, g[298] plus the name is logged and the branch
                // returns without creating anything or switching mode.
                if (macroNames.Contains(selectedName))
                {
                    raldaDex.usageLog.Add(raldaDex.g[298] + selectedName);
                    return null;
                }
                else
                {
                    // The creation order is AeQqGB with the sections, then Ae4wYq, Aeqjb9v and
                    // AeYy1j. The refresh and the switch to Macro mode below run only on this
                    // path.
                    await Aej7vwX.AeQqGB(selectedName, sections, cts);
                    await Aej7vwX.Ae4wYq(cts);
                    Aeqjb9v(selectedName);
                    await Aej7vwX.AeYy1j(selectedName, cts);
                }

                await Aej7vwX.AejZ7j0k(true, cts);

                AeV3zk2j.Ae0j9x4g6b = false;
                AeV3zk2j.AeB9yz();

                Ae7jjQy = AexY7kK.Macro;
                Ae5byw(true);
                raldaDex.AeV3zk2j.Ae2bb5g();

                return null;
            }
            else if (menuItem.StartsWith("ᴁ") || menuItem.Contains(".ᴁ"))
            {
                // Every "ᴁ" is removed, not only the leading one. "ᴁName" becomes "Name" and
                // "Book.ᴁName" becomes "Book.Name". AeqVY always runs after AeJy5k5z, and the
                // branch returns null.
                string macro = menuItem.Replace("ᴁ", string.Empty);

                await AeJy5k5z(macro, null, cts);

                await AeqVY(cts);

                return null;
            }

            // The branches below assign result instead of returning, so their outcome reaches the
            // logging tail.
            if (!string.IsNullOrEmpty(menuItem))
            {
                if (menuItem == raldaDex.g[299])
                {
                    // The list AeQB4gb returns is discarded. It receives an empty list and the
                    // sizes 700 by 800.
                    await AeQB4gb(raldaDex.g[300], new List<string>(), 700d, 800d, cts);
                }
                else if (menuItem == raldaDex.g[301] || menuItem == raldaDex.g[302])
                {
                    // Ae2xxky here pairs with Ae3jB8jx in the finally, which runs after AeqVY even
                    // when an exception is caught.
                    raldaDex.Ae2xxky();

                    try
                    {
                        // AebvG runs only when Ae9q3vg9j is true. AeybX is a second attempt that
                        // runs only if the first left result empty, AeQy5yW is true and the token
                        // is not cancelled.
                        if (Aej7vwX.Ae9q3vg9j())
                        {
                            result = await AebvG(false, cts);
                        }

                        if (string.IsNullOrEmpty(result) && Aej7vwX.AeQy5yW() && !cts.IsCancellationRequested)
                        {
                            result = await AeybX(false, cts);
                        }
                    }
                    catch (Exception e)
                    {
                        // The exception is passed to AeQ8vyG under the g[301] label, and its
                        // message becomes the result, so it is also logged in the tail.
                        raldaDex.AeQ8vyG(raldaDex.g[301], e);
                        result = e.Message;
                    }
                    finally
                    {
                        await AeqVY(cts);

                        raldaDex.Ae3jB8jx();
                    }
                }
                else if (menuItem == raldaDex.g[303])
                {
                    raldaDex.Ae2xxky();

                    Ae7jjQy = AexY7kK.Macro;
                    Ae5byw(true);
                    raldaDex.AeV3zk2j.Ae2bb5g();

                    // This 50 ms delay is not given the token, so it always completes. This block
                    // has no catch, so exceptions propagate after the finally runs.
                    await System.Threading.Tasks.Task.Delay(50);

                    try
                    {
                        await Aej7vwX.Ae4wYq(cts);
                        await Ae6q1v6g1b(cts);

                        List<string> available = Aej7vwX.Aeqqjg();
                        List<string> DummyList;

                        DummyList = new List<string>();
                        // With no names available, no picker is shown and the loop below does
                        // nothing.
                        if (available.Count > 0)
                        {
                            DummyList = await AeQB4gb(raldaDex.g[304], available, 400d, 600d, cts);
                        }

                        // A single entry starting with '!' is taken as the picker's own message
                        // and becomes the result without running anything.
                        if (DummyList.Count == 1 && DummyList[0].StartsWith('!'))
                        {
                            result = DummyList[0];
                        }
                        else
                        {
                            // Each picked name is run in turn through Aeqg3bY. A result beginning
                            // with g[103] is reset to null so the loop goes on, and any other
                            // non-empty result stops it. For picks [A, B], if A returns text
                            // starting with g[103], B still runs.
                            foreach (string SelectedScn in DummyList)
                            {
                                if (string.IsNullOrEmpty(SelectedScn))
                                    continue;

                                this.Clear();

                                raldaDex.usageLog.Add(raldaDex.g[306] + SelectedScn);

                                // Cancellation is checked before each run, and the result names
                                // the item that was not run.
                                if (cts.IsCancellationRequested)
                                {
                                    result = raldaDex.g[307] + SelectedScn;
                                    break;
                                }

                                result = await Aeqg3bY(SelectedScn, cts);

                                if (cts.IsCancellationRequested && string.IsNullOrEmpty(result))
                                {
                                    result = raldaDex.g[307] + SelectedScn;
                                }

                                if (!string.IsNullOrEmpty(result) && result.StartsWith(raldaDex.g[103]))
                                {
                                    result = null;
                                }

                                if (!string.IsNullOrEmpty(result))
                                    break;
                            }
                        }
                    }
                    finally
                    {
                        await AeqVY(cts);

                        raldaDex.Ae3jB8jx();
                    }
                }
                else if (menuItem == raldaDex.g[308])
                {
                    raldaDex.Ae2xxky();

                    Ae7jjQy = AexY7kK.Query;
                    Ae5byw(false);
                    raldaDex.AeV3zk2j.Ae2bb5g();

                    await System.Threading.Tasks.Task.Delay(50);

                    try
                    {
                        // AeY7yX runs before Aeq9gWJ supplies the names offered in the picker.
                        await Aej7vwX.AeY7yX(cts);

                        List<string> available = Aej7vwX.Aeq9gWJ();

                        List<string> DummyList;
                        DummyList = new List<string>();
                        if (available.Count > 0)
                        {
                            DummyList = await AeQB4gb(raldaDex.g[304], available, 400d, 600d, cts);
                        }

                        if (DummyList.Count == 1 && DummyList[0].StartsWith('!'))
                        {
                            result = DummyList[0];
                        }
                        else
                        {
                            // Unlike the g[303] loop, this one never stops on a non-empty result,
                            // so result holds the value from the last record that ran. Records
                            // with no Function lines are skipped after Clear has already been
                            // called for them.
                            foreach (string SelectedScn in DummyList)
                            {
                                this.Clear();

                                Ae3v6zBK scenario = Aej7vwX.Ae6q4gWk(SelectedScn);
                                if (scenario.Function.Count <= 0)
                                    continue;

                                raldaDex.usageLog.Add(raldaDex.g[310] + SelectedScn);

                                if (cts.IsCancellationRequested)
                                {
                                    result = raldaDex.g[307] + SelectedScn;
                                    break;
                                }

                                result = await Aeq6gW5x(scenario, cts);

                                if (cts.IsCancellationRequested && string.IsNullOrEmpty(result))
                                {
                                    result = raldaDex.g[307] + SelectedScn;
                                }
                            }
                        }
                    }
                    finally
                    {
                        await AeqVY(cts);

                        raldaDex.Ae3jB8jx();
                    }
                }
                else if (menuItem == raldaDex.g[311])
                {
                    raldaDex.Ae2xxky();

                    Ae7jjQy = AexY7kK.Query;
                    Ae5byw(false);
                    raldaDex.AeV3zk2j.Ae2bb5g();

                    await System.Threading.Tasks.Task.Delay(50);

                    try
                    {
                        // Single-record form of the g[308] run for selectedName. A cancelled run
                        // with an empty result reports g[47] instead of g[307] plus the name.
                        this.Clear();

                        await Aej7vwX.AeY7yX(cts);

                        Ae3v6zBK scenario = Aej7vwX.Ae6q4gWk(selectedName);

                        if (scenario.Function.Count > 0)
                        {
                            raldaDex.usageLog.Add(raldaDex.g[310] + selectedName);

                            result = await Aeq6gW5x(scenario, cts);

                            if (cts.IsCancellationRequested && string.IsNullOrEmpty(result))
                            {
                                result = raldaDex.g[47];
                            }
                        }
                    }
                    finally
                    {
                        await AeqVY(cts);

                        raldaDex.Ae3jB8jx();
                    }
                }
                else if (menuItem == raldaDex.g[312])
                {
                    // There is no Ae2xxky bracket and no try/finally here. Aek5jvj holds g[313]
                    // during the work and is set to null only when the branch completes.
                    Ae7jjQy = AexY7kK.Query;
                    string scenarioName = selectedName;

                    Ae5byw(false);
                    raldaDex.AeV3zk2j.Ae2bb5g();

                    this.Clear();

                    Aek5jvj = raldaDex.g[313];
                    await Aej7vwX.AeY7yX(cts);

                    Ae3v6zBK scenario = Aej7vwX.Ae6q4gWk(scenarioName);
                    if (scenario.Function != null && scenario.Function.Count > 0)
                    {
                        List<string> Function = scenario.Function;
                        if (Function != null && Function.Count > 0)
                        {
                            // Only the last Function line is used, and only when it is longer than
                            // 5 characters. g[147] inside it is replaced by g[314] before AevYq
                            // rebuilds the record.
                            string lastLine = Function[Function.Count - 1];
                            if (lastLine != null && lastLine.Length > 5)
                            {
                                lastLine = lastLine.Replace(raldaDex.g[147], raldaDex.g[314]);

                                Ae3v6zBK updated = await AevYq(lastLine, scenario, scenarioName, cts);
                                result = updated.Ae6vyBJ;

                                // When cancelled, the result is still taken from Ae6vyBJ, but
                                // nothing is saved and no AeqVY or refresh runs. Otherwise AeG0gj
                                // saves only when the rebuilt Function list is not empty.
                                if (!cts.IsCancellationRequested)
                                {
                                    List<string> updatedFunction = updated.Function;
                                    if (updatedFunction != null && updatedFunction.Count > 0)
                                    {
                                        raldaDex.usageLog.Add(raldaDex.g[296]);
                                        await Aej7vwX.AeG0gj(scenarioName, updated, cts);
                                    }

                                    await AeqVY(cts);

                                    await Aej7vwX.AejZ7j0k(true, cts);
                                }
                            }
                        }
                    }

                    Aek5jvj = null;
                }
                else
                {
                    // Items listed in Aeqk5jJ or Ae4qkJx force Interactive mode from Query mode
                    // before the mode checks below. AeQG2bv then runs for every mode.
                    if (Ae7jjQy == AexY7kK.Query)
                    {
                        // if query mode, convert to interactive mode for menu items that need to be interactive
                        if (Aeqk5jJ.Contains(menuItem) || Ae4qkJx.Contains(menuItem))
                        {
                            Ae7jjQy = AexY7kK.Interactive;
                            Ae5byw(false);
                            raldaDex.AeV3zk2j.Ae2bb5g();
                        }
                    }

                    await Aej7vwX.AeQG2bv(cts);

                    if (Ae7jjQy == AexY7kK.Interactive)
                    {
                        // Aek5jvj holds g[315] only while AeBvy and AeqVY run.
                        Aek5jvj = raldaDex.g[315];

                        result = await AeBvy(menuItem, cts);

                        await AeqVY(cts);

                        Aek5jvj = null;
                    }
                    else if (Ae7jjQy == AexY7kK.Query)
                    {
                        Aek5jvj = raldaDex.g[317];

                        raldaDex.usageLog.Add(raldaDex.g[310] + menuItem);

                        // Only items containing '.' run as queries, through AeY7yX and AeqkX1b.
                        // Any other item gets g[318] as its result, but the refresh below still
                        // runs.
                        if (menuItem.Contains('.'))
                        {
                            await Aej7vwX.AeY7yX(cts);

                            result = await AeqkX1b(menuItem, selectedName, cts);

                            await AeqVY(cts);
                        }
                        else
                        {
                            result = raldaDex.g[318];
                        }

                        Aek5jvj = null;

                        if (!raldaDex.IsOnMainThread)
                            await raldaDex.MainThreadContext;

                        await Aej7vwX.AejZ7j0k(true, cts);

                        AeV3zk2j.Ae0j9x4g6b = true;
                        AeV3zk2j.AeB9yz();
                    }
                    else if (Ae7jjQy == AexY7kK.Macro)
                    {
                        Aek5jvj = raldaDex.g[319];

                        // Creates the list with the literal name "ᴁ PririTia Macros" through
                        // AeJJXg when AexZk3k does not already hold it.
                        if (!Aej7vwX.AexZk3k.Contains("ᴁ PririTia Macros"))
                        {
                            await Aej7vwX.AeJJXg("ᴁ PririTia Macros", cts);
                        }

                        raldaDex.usageLog.Add(raldaDex.g[306] + menuItem);

                        // This applies when a macro name is pending, Ae3y1zK is -1 and Ae2jWzz has
                        // entries. On the AeQyYG answer "OK", Ae3y1zK becomes Ae2jWzz.Count. Any
                        // other answer clears Aej5z7kB, so a fresh name is generated below.
                        if (!string.IsNullOrEmpty(Aej5z7kB) && Ae3y1zK == -1 && Ae2jWzz.Count > 0)
                        {
                            if (await raldaDex.AeV3zk2j.AeQyYG(raldaDex.g[320], cts) == "OK")
                                Ae3y1zK = Ae2jWzz.Count;
                            else
                                Aej5z7kB = null;
                        }

                        // generate macro name if none specified
                        if (string.IsNullOrEmpty(Aej5z7kB))
                        {
                            this.Clear();

                            await Aej7vwX.Ae4wYq(cts);

                            string macroName = selectedName;
                            List<string> macroNames = Aej7vwX.Aeqqjg();

                            // A taken name gets g[224], a counter and g[321] appended. The counter
                            // starts at 1 and rises until the result is not listed. If "Sales" and
                            // "Sales" + g[224] + "1" + g[321] both exist, the counter 2 is used.
                            if (macroNames.Contains(macroName))
                            {
                                int incr = 1;
                                while (macroNames.Contains(macroName + raldaDex.g[224] + incr + raldaDex.g[321]))
                                    incr++;
                                macroName = macroName + raldaDex.g[224] + incr + raldaDex.g[321];
                            }

                            Aej5z7kB = macroName;
                        }

                        // AeqKXv runs with Aej5z7kB now set, either kept from earlier or generated
                        // above.
                        result = await AeqKXv(menuItem, cts);

                        Aek5jvj = null;

                        await AeqVY(cts);
                    }
                }
            }

            // An empty result adds nothing to usageLog or Ae5jzx3b, but AeQ3ywY is still called
            // below.
            if (!string.IsNullOrEmpty(result))
            {
                raldaDex.usageLog.Add(result);
                Ae5jzx3b.Add(result);
            }

            string menuItemLower;
            // ToLower with no argument uses the current culture.
            menuItemLower = menuItem.ToLower();
            raldaDex.AeQ3ywY(menuItemLower, Ae5jzx3b?.ToArray());
            // Cleared after being passed on, so the next call starts with an empty list.
            Ae5jzx3b.Clear();

            // The final wait on MainThreadContext also applies to commands that return early from the
            // branches above only if they reach here; mode switches return before it.
            if (!raldaDex.IsOnMainThread)
                await raldaDex.MainThreadContext;

            return result;
        }
    }
}
