/*
 * Holds the per-workbook state of an Excel-DNA add-in: a workbook helper (AejbW2x), the owning
 * raldaDex (AeV4q9gB), a task pane, a list of stored steps (Aej8gZy) with an insertion index
 * (Ae0y1x9q), and dictionaries of tables and values. Work that must touch Excel is sent to Excel's
 * main thread with ExcelAsyncUtil.QueueAsMacro, and async methods wait on an AsyncAutoResetEvent
 * that the queued macro signals after writing its result into a captured local. A query entered
 * through AeQKGq is resolved along AeJw5k9x, Ae2kK5z, Aex2b4b and Aeq9xJ6x, stored as a step,
 * written back through the helper, and then run from the step index. AeWYg replays every stored
 * query structure and then every eligible sheet, stopping at the first error and reporting
 * collected errors through raldaDex.AeqwKW. Clear resets the tables, steps and values, and each
 * rebuild calls it first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using System.Windows.Media;
using System.Threading;
using ExcelDna.Integration;
using ExcelDna.Integration.CustomUI;
using System.ComponentModel;

namespace PririTia
{
    // Everything running in a workbook instance (file).
    public partial class AeKwJb : INotifyPropertyChanged
    {
        //Constructors
        internal AeKwJb(raldaDex ae, Microsoft.Office.Interop.Excel._Workbook wb, bool flag)
        {
            AeV4q9gB = ae;
            // The helper is given this instance, so it is built only after AeV4q9gB is set, and
            // Aejj9wZ can only be read from it afterwards; these lines keep that order.
            AejbW2x = new Ae0k7q5qK(this, wb);
            Aejj9wZ = AejbW2x.AeVw9yz;
        }

        /// <summary>
        /// Reuses an existing helper instead of wrapping an interop workbook; Aejj9wZ is still
        /// copied from that helper.
        /// </summary>
        internal AeKwJb(raldaDex ae, Ae0k7q5qK wb)
        {
            AeV4q9gB = ae;
            AejbW2x = wb;
            Aejj9wZ = AejbW2x.AeVw9yz;
        }


        //Methods
        internal async Task<bool> Ae7k6b0zv(CancellationTokenSource cts)
        {
            // Cancellation is checked before Clear, so a cancelled call leaves all state
            // untouched.
            if (cts.IsCancellationRequested) return false;

            // State is wiped even when the steps below go on to fail.
            Clear();

            // When the owner's Ae3jB3wY holds text, that text is shown through AeJYQk and the
            // method reports false without calling the helper.
            if (!String.IsNullOrEmpty(AeV4q9gB.Ae3jB3wY))
            {
                raldaDex.AeV4q9gB.AeJYQk(AeV4q9gB.Ae3jB3wY);
                return false;
            }
            else
            {
                raldaDex.AeV4q9gB.AeJYQk(raldaDex.g[101]);
                // Any non-null value from the helper counts as failure, so true is returned only
                // when it yields null.
                var err = await AejbW2x.Ae7k6b0zv(true, cts);
                if (err != null) return false;
            }
            return true;
        }

        internal void Aeqkbg()
        {
            // The pane is created once; while Aeq7xyx is set, later calls return at once.
            if (Aeq7xyx != null) return;

            try
            {
                Ae0xkVb control = new Ae0xkVb(this);
                // Aeq7xyx is assigned before the remaining steps, so if a later step throws, the
                // catch below swallows it and the field still holds the pane, which stops any
                // retry.
                Aeq7xyx = CustomTaskPaneFactory.CreateCustomTaskPane(control, "PririTia");
                _ = control.Content;
                // The first sheet name from the helper goes to AeQxQg; with no sheets, Aeqkk
                // receives null instead.
                List<string> sheets = AejbW2x.Ae7q2qY8k();
                if (sheets.Count > 0)
                    AeQxQg(sheets[0]);
                else
                    Aeqkk(null);
                // The width comes from the setting stored under key g[102] in Aekb3k1j, passed
                // through Convert.ToInt32; without that key it is 335. A value that cannot be
                // converted throws and lands in the empty catch.
                if (AeV4q9gB.Aekb3k1j.ContainsKey(raldaDex.g[102]))
                    Aeq7xyx.Width = Convert.ToInt32(AeV4q9gB.Aekb3k1j[raldaDex.g[102]]);
                else
                    Aeq7xyx.Width = 335;
            }
            catch (Exception)
            {
            }
        }

        internal async Task<Dictionary<string, string>> Aevw8z(Ae0k7q5qK.AexykZ kind, string name, CancellationTokenSource cts)
        {
            // An empty dictionary on cancellation; otherwise the result depends only on the
            // helper's Ae9qbqv, and kind and name do not change it.
            if (cts.IsCancellationRequested) return new Dictionary<string, string>();

            return await AejbW2x.Ae9qbqv(cts);
        }

        public bool Ae9k2b1g(List<string> values)
        {
            // The caller's list reference is stored as it is, so later changes the caller makes to
            // it show up in AeQ2j9x3v.
            AeQ2j9x3v = values;
            return true;
        }

        private string Aekx2wZ { 
            get
            {
                return AeX2yB3k;
            }
            set { 
                AeX2yB3k = value; 
            }
        }

        internal void Aeq1xkJ(string value)
        {
            // AeQKGq reports the outcome of a run through this, passing the error or g[109] when
            // there is none.
            AeVq1g(value);
        }

        internal void Ae8qZkV(bool value)
        {
        }

        void Aejx8b(bool value)
        {
            // Aex5qQ9b calls this with whether the current structure has any functions.
            AeJ6y = value;
        }

        /// <summary>
        /// If raldaDex.AeXvG2k is set, the work runs at once. Otherwise it is queued with
        /// QueueAsMacro to run later on Excel's main thread. AevqW and Ae8wQy follow the same rule.
        /// </summary>
        internal void AeQ9k9x()
        {
            if (raldaDex.AeXvG2k)
            {
                Aeq3z();
                return;
            }
            // The closure captures this instance and runs later on Excel's thread, so callers
            // cannot assume Aeq3z has finished when this returns.
            ExcelAsyncUtil.QueueAsMacro(() => Aeq3z());
        }

        internal void AevqW()
        {
            if (raldaDex.AeXvG2k)
            {
                Aeyj();
                return;
            }
            ExcelAsyncUtil.QueueAsMacro(() => Aeyj());
        }


        private async Task<int> Ae1xB()
        {
            // Waits two seconds and then always yields -1; AeQKGq treats -1 as "replay from the
            // last stored step".
            await Task.Delay(2000);
            return -1;
        }


        internal void Ae8wQy(string name)
        {
            if (raldaDex.AeXvG2k)
            {
                Aeqkk(name);
                return;
            }
            // name is captured by the closure, so the value at the time of the call is what Aeqkk
            // receives.
            ExcelAsyncUtil.QueueAsMacro(() => Aeqkk(name));
        }


        internal void Ae0g(bool force)
        {
            // Without force, a call made while Aejqk6x is true is dropped; the flag is cleared
            // only after the queued Aez has run. Example: calls at 0 ms and 200 ms give a single
            // Aez about 500 ms after the first, plus any wait in the macro queue. A forced call
            // neither checks nor sets the flag, but its completion still clears it.
            if (force == false)
            {
                if (Aejqk6x == true) return;
                Aejqk6x = true;
            }

            // The continuation runs on a pool thread, so Aez is handed to QueueAsMacro rather than
            // run in the continuation.
            Task.Delay(500).ContinueWith(t => ExcelAsyncUtil.QueueAsMacro(() =>
            {
                Aez();
                Aejqk6x = false;
            }));
        }

        internal bool IsBusy { get; set; } = false;

        //Properties
        internal AeKwJb.AexW8bZ Aejj0gq
        {
            get { return Aexyv0z; }
            set
            {
                // The setter ignores value and forces Query while AeV4q9gB.AeV6v7ky equals
                // raldaDex.Aev9jQw.
                if (AeV4q9gB.AeV6v7ky == raldaDex.Aev9jQw)
                    Aexyv0z = AeKwJb.AexW8bZ.Query;
                else
                    Aexyv0z = value;
            }
        }



        #region Set Structure

        internal void Aex5qQ9b(AeVJQg value)
        {            
            // Expects value and its Function list to be non-null, because Count is read directly;
            // the owner's Aeb8zz is called after the flag is updated.
            Ae3qXG1w = value;
            Aejx8b((Ae3qXG1w.Function.Count > 0));
            AeV4q9gB.Aeb8zz();
            
        }

        internal void Clear()
        {
            // Order: AeKKjB is turned off, the tables are reset to one fresh entry, the step state
            // is reset, and the value dictionary is emptied.
            AeKKjB = false;
            AeJ0gxk();

            AeJzBx();

            Aej9w7gQ();
        }

        private void AeJzBx()
        {

            // Dropping Ae5jQ8zg and setting Ae0y1x9q to -1 puts AeQKGq back into append mode with
            // no target name.
            Ae5jQ8zg = null;
            Aej8gZy.Clear();
            Ae0y1x9q = -1;
            // Both refreshes may only be queued when raldaDex.AeXvG2k is false, so they can run
            // after Clear has returned.
            Ae8wQy(null);

            AevqW();
        }

        #endregion

        internal async Task<bool> AeQbj(CancellationTokenSource cts)
        {
            return true;
        }

        internal void AeJ0gxk()
        {
            // After this the dictionary holds exactly one entry, a new aeTable bound to this
            // instance under the key "ᴁ Current Table".
            AeK5k4q4b.Clear();
            AeK5k4q4b.Add("ᴁ Current Table", new aeTable(this));
        }

        internal void Aej9w7gQ()
        {
            AejGJG.Clear();
        }


        internal Dictionary<string, aeTable> AeK5k4q4b { get; set; } = new Dictionary<string, aeTable>();



        internal string SelectedSheet { get; set; }


        internal async Task<string> AeQjXw(CancellationTokenSource cts)
        {
            // SelectedSheet is set before the macro is queued, so it changes even when the helper
            // then reports an error.
            SelectedSheet = "ᴁ Step Results";
            string err = null;
            AsyncAutoResetEvent are = new AsyncAutoResetEvent(false);

            // err is written inside the macro and read after the wait; are.Set is what orders the
            // write before the read.
            ExcelDna.Integration.ExcelAsyncUtil.QueueAsMacro(() =>
            {
                err = AejbW2x.Ae4y1xW();
                are.Set();
            });
            await are.WaitAsync(cts.Token);

            // A non-empty error is shown through AeJYQk as well as returned.
            if (!string.IsNullOrEmpty(err))
                AeV4q9gB.AeJYQk(err);

            return err;
        }

        internal async Task<bool> AeqB9vW(CancellationTokenSource cts)
        {
            // The sheet is the text before the first '!', so "Data!A1" gives "Data"; a null value
            // or one without '!' clears SelectedSheet.
            if (AejbW2x.Aej5k3gX != null && AejbW2x.Aej5k3gX.Contains('!'))
            {
                string TName = AejbW2x.Aej5k3gX.Substring(0, AejbW2x.Aej5k3gX.IndexOf(('!')));
                SelectedSheet = TName;
            }
            else
            {
                SelectedSheet = null;
            }

            bool result = false;
            AsyncAutoResetEvent are = new AsyncAutoResetEvent(false);
            // Ae6q7bVG runs on Excel's thread, and its result reaches the caller through the
            // captured local after the event fires.
            ExcelDna.Integration.ExcelAsyncUtil.QueueAsMacro(() =>
            {

                result = AejbW2x.Ae6q7bVG();
                are.Set();
            });
            await are.WaitAsync(cts.Token);

            return result;
        }


        private async Task<string> Ae1qKgj(string queryName, string target, CancellationTokenSource cts)
        {
            // A null return means no error, both here and on the declined-confirmation paths
            // below.
            if (cts.IsCancellationRequested) return null;

            string err = null!;
            // Names in Aeqkw9z are rejected with g[328] unless they are also in AeQkWQ; since
            // every AeQkWQ entry is in Aeqkw9z, AeQkWQ marks the allowed subset.
            if (Aeqkw9z.Contains(queryName) && !AeQkWQ.Contains(queryName))
                err = raldaDex.g[328];
            else
            {
                try
                {
                    Clear();

                    AeVJQg structure = AejbW2x.Aej7zVZ(target);
                    // The function list is copied through raldaDex.Clone, so the existing names
                    // read below come from that copy of structure.Function.
                    List<string> existingFunctions = raldaDex.Clone(structure.Function);
                    string name = queryName;


                    if (existingFunctions != null && existingFunctions.Count > 0)
                    {
                        // The previous name is the last function entry with as many leading
                        // characters removed as g[151] has; an empty last entry leaves queryName
                        // in place, which takes the same-name branch.
                        var oldname = existingFunctions[existingFunctions.Count - 1];
                        if (!string.IsNullOrEmpty(oldname))
                            name = oldname.Substring(raldaDex.g[151].Length);
                        // Same name asks for confirmation with g[347] and keeps the structure; a
                        // different name asks with g[348] and starts over from an empty AeVJQg, so
                        // the old functions are not carried into Ae0v8gB.
                        if (name == queryName)
                        {
                            string answer = await raldaDex.AeV4q9gB.AeQw1kJ(raldaDex.g[347], cts);
                            // Any answer other than "OK" ends the call with null and no changes.
                            if (answer != "OK")
                                return null;
                        }
                        else
                        {
                            string answer = await raldaDex.AeV4q9gB.AeQw1kJ(raldaDex.g[348], cts);
                            if (answer != "OK")
                                return null;
                            structure = new AeVJQg();
                        }
                    }

                    AeVJQg newStructure = await Ae0v8gB(queryName, structure, target, cts);
                    // An error carried in the new structure is kept, but the write-back below
                    // still runs when the structure has functions.
                    if (!string.IsNullOrEmpty(newStructure.AeVgxw))
                        err = newStructure.AeVgxw;

                    List<string> functions = newStructure.Function;
                    if (functions != null && functions.Count > 0)
                    {
                        // Progress text g[302] is shown before the structure is written to the
                        // target through the helper.
                        raldaDex.AeV4q9gB.AeJYQk(raldaDex.g[302]);
                        await AejbW2x.AeQzJB(target, newStructure, cts);
                    }
                }
                catch (Exception e)
                {
                    // Any exception, including one from Clear or from the helper, becomes an error
                    // string starting with "!Error ".
                    err = "!Error " + raldaDex.g[349] + e?.Message;
                }
            }
            return err;
        }
        private async Task<string> AeQKGq(string queryName, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return null;

            string err = null;
            try
            {
                // AeKKjB stays true after this method returns; only Clear sets it back to false.
                AeKKjB = true;
                List<string> result;
                // The name g[350] resets the index to append mode and queues a refresh before
                // anything else.
                if (queryName == raldaDex.g[350])
                {
                    Ae0y1x9q = -1;
                    AeQ9k9x();
                }
                // With no insertion position and at least one stored step, the steps are replayed
                // first. Example: three steps and an index of -1 give pos 2, because Ae1xB always
                // yields -1.
                if (Ae0y1x9q == -1 && Aej8gZy.Count > 0)
                {
                    int pos = await Ae1xB();
                    if (pos == -1)
                        pos = Aej8gZy.Count - 1;
                    err = await Ae6jJ7v(pos, cts);
                    if (cts.IsCancellationRequested)
                        err = raldaDex.g[48];
                    AeQ9k9x();
                }
                // A replay error skips resolving the new query entirely.
                if (string.IsNullOrEmpty(err))
                {
                    result = await AeJw5k9x(queryName, null, cts);
                    if (result != null && result.Count > 0)
                    {
                        string first = result[0];
                        if (string.IsNullOrEmpty(first)) { }
                        else
                        {
                            // A single entry starting with "!" is an error message: it becomes err
                            // and the list is emptied.
                            if (first.StartsWith("!") && result.Count == 1)
                            {
                                err = first;
                                result.Clear();
                            }
                            else
                            {
                                // first is a local copy, so the stored step keeps its "FUNCTION "
                                // prefix; the stripping only affects the g[351] test below.
                                if (first.StartsWith("FUNCTION ", System.StringComparison.OrdinalIgnoreCase))                                
                                    first = first.Substring("FUNCTION ".Length);
                                // A match forces insertion at the front of the step list.
                                if (first.StartsWith(raldaDex.g[351])) {
                                    Ae0y1x9q = 0;
                                }
                                  
                                // -1 or an index past the end appends; otherwise the step is
                                // inserted and later steps shift. Example: index 1 with three
                                // steps puts the new step second.
                                if (Ae0y1x9q == -1 || Ae0y1x9q >= Aej8gZy.Count)
                                    Aej8gZy.Add(result);
                                else
                                    Aej8gZy.Insert(Ae0y1x9q, result);
                                // Steps are written under Ae5jQ8zg, the helper's Ae9g4zk runs, the
                                // view is refreshed, and execution resumes at Ae0y1x9q.
                                await AejbW2x.Ae2qjkB(Ae5jQ8zg, Aej8gZy, cts);
                                await AejbW2x.Ae9g4zk(cts);
                                AeQxQg(Ae5jQ8zg);
                                err = await Ae6jJ7v(Ae0y1x9q, cts);

                                if (cts.IsCancellationRequested)

                                    err = raldaDex.g[48];
                                // The outcome is always reported, with g[109] standing in when
                                // there is no error.
                                Aeq1xkJ(err ?? raldaDex.g[109]);
                            }
                        }
                    }
                    else
                    {
                        // A null or empty result is reported as g[48], and a refresh is queued.
                        err = raldaDex.g[48];
                        AeQ9k9x();
                    }
                }
            }
            catch (Exception e)
            {
                err = "!Error " + raldaDex.g[352] + e?.Message;
            }

            return err;
        }



        public static AeKwJb.Ae1jVbY AejZQQ(string value)
        {
            // Matching is exact and case-sensitive. The checks run in order, so the first equal
            // entry wins; null, empty or unmatched input gives Aev9gxj. Example: a value equal to
            // g[372] gives Ae3kjZ9g.
            if (string.IsNullOrEmpty(value))
                return Ae1jVbY.Aev9gxj;
            if (value.Equals(raldaDex.g[370], StringComparison.Ordinal))
                return Ae1jVbY.AeVXZz;
            if (value.Equals(raldaDex.g[371], StringComparison.Ordinal))
                return Ae1jVbY.Ae1xvJx;
            if (value.Equals(raldaDex.g[372], StringComparison.Ordinal))
                return Ae1jVbY.Ae3kjZ9g;
            if (value.Equals(raldaDex.g[373], StringComparison.Ordinal))
                return Ae1jVbY.AeKvK8q;
            if (value.Equals(raldaDex.g[374], StringComparison.Ordinal))
                return Ae1jVbY.AeKVkX;
            if (value.Equals(raldaDex.g[375], StringComparison.Ordinal))
                return Ae1jVbY.AeJYy9q;
            if (value.Equals(raldaDex.g[376], StringComparison.Ordinal))
                return Ae1jVbY.AeQ9wzJ;
            if (value.Equals(raldaDex.g[377], StringComparison.Ordinal))
                return Ae1jVbY.AeXvjB;
            if (value.Equals(raldaDex.g[378], StringComparison.Ordinal))
                return Ae1jVbY.AeJX6v2v;
            if (value.Equals(raldaDex.g[379], StringComparison.Ordinal))
                return Ae1jVbY.Ae2jYY6z;
            if (value.Equals(raldaDex.g[380], StringComparison.Ordinal))
                return Ae1jVbY.AeJgGb;
            if (value.Equals(raldaDex.g[381], StringComparison.Ordinal))
                return Ae1jVbY.AeJ0gg9g;
            if (value.Equals(raldaDex.g[382], StringComparison.Ordinal))
                return Ae1jVbY.Ae9x1wBq;
            if (value.Equals(raldaDex.g[383], StringComparison.Ordinal))
                return Ae1jVbY.AeJ6v5v4k;
            if (value.Equals(raldaDex.g[384], StringComparison.Ordinal))
                return Ae1jVbY.AeX9zzk;
            if (value.Equals(raldaDex.g[385], StringComparison.Ordinal))
                return Ae1jVbY.AeXjX1w;
            if (value.Equals(raldaDex.g[386], StringComparison.Ordinal))
                return Ae1jVbY.Ae6x6jX1g;
            if (value.Equals(raldaDex.g[387], StringComparison.Ordinal))
                return Ae1jVbY.Ae7jVvv;
            if (value.Equals(raldaDex.g[388], StringComparison.Ordinal))
                return Ae1jVbY.Ae3qBZX;
            if (value.Equals(raldaDex.g[389], StringComparison.Ordinal))
                return Ae1jVbY.AeQ3gG3y;
            if (value.Equals(raldaDex.g[390], StringComparison.Ordinal))
                return Ae1jVbY.AeJqY3x;
            if (value.Equals(raldaDex.g[391], StringComparison.Ordinal))
                return Ae1jVbY.Aej0qYk;
            if (value.Equals(raldaDex.g[392], StringComparison.Ordinal))
                return Ae1jVbY.AeqGGW;
            if (value.Equals(raldaDex.g[393], StringComparison.Ordinal))
                return Ae1jVbY.AeqQkw;
            if (value.Equals(raldaDex.g[394], StringComparison.Ordinal))
                return Ae1jVbY.AexZz3q;
            if (value.Equals(raldaDex.g[395], StringComparison.Ordinal))
                return Ae1jVbY.AeJQY3v;
            if (value.Equals(raldaDex.g[396], StringComparison.Ordinal))
                return Ae1jVbY.AeQGgB;
            if (value.Equals(raldaDex.g[397], StringComparison.Ordinal))
                return Ae1jVbY.Aeq8jwG;

            return Ae1jVbY.Aev9gxj;
        }



        internal async Task<string> AeWYg(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return null;


            string err = null;
            string context = null;
            string failedQuery = null;


            // Phase one: every query structure listed by the helper is replayed in order after
            // Clear; structures without functions are skipped.
            await AejbW2x.AeW7zq(cts);
            List<string> queries = AejbW2x.AejZKW();
            int remaining = queries.Count;
            foreach (string query in queries)
            {
                context = raldaDex.g[319] + query;
                Clear();
                AeVJQg structure = AejbW2x.Aej7zVZ(query);

                if (structure.Function.Count > 0)
                {
                    raldaDex.AeV4q9gB.AeJYQk(raldaDex.g[320] + query);
                    // Cancellation is checked before each replay and produces g[317] plus the
                    // query name.
                    if (cts.IsCancellationRequested)
                    {
                        err = raldaDex.g[317] + query;
                        break;
                    }
                    err = await AeJZKg(structure, cts);
                    if (cts.IsCancellationRequested)
                        err = raldaDex.g[48];
                    if (!string.IsNullOrEmpty(err))
                    {
                        var functions = structure.Function;
                        if (functions.Count > 0)
                        {
                            // The failing query's name is its last function entry, with five
                            // characters removed when it starts with g[151].
                            failedQuery = functions[functions.Count - 1];
                            if (!string.IsNullOrEmpty(failedQuery))
                                if (failedQuery.StartsWith(raldaDex.g[151]))
                                    failedQuery = failedQuery.Substring(5);
                        }
                        break;
                    }
                }
                --remaining;
            }

            // Phase two runs only when every query succeeded: each non-empty sheet not starting
            // with g[180] is cleared and processed by AeJzXk.
            if (string.IsNullOrEmpty(err))
            {
                await AejbW2x.Ae9g4zk(cts);
                List<string> sheets = AejbW2x.Ae7q2qY8k();
                int remainingSheets = sheets.Count;
                foreach (string sheet in sheets)
                {
                    if (!string.IsNullOrEmpty(sheet))
                    {
                        if (!sheet.StartsWith(raldaDex.g[180]))
                        {
                            context = raldaDex.g[315] + sheet;
                            Clear();
                            raldaDex.AeV4q9gB.AeJYQk(raldaDex.g[316] + sheet);
                            if (cts.IsCancellationRequested)
                            {
                                err = raldaDex.g[317] + sheet;
                                break;
                            }
                            err = await AeJzXk(sheet, cts);

                            if (cts.IsCancellationRequested)
                                err = raldaDex.g[317] + sheet;
                            if (!string.IsNullOrEmpty(err))
                            {
                                // Errors starting with g[107] are discarded, so that sheet counts
                                // as passed and the loop continues.
                                if (err.StartsWith(raldaDex.g[107]))
                                    err = null;
                            }
                        }
                    }
                    if (!string.IsNullOrEmpty(err)) break;
                    --remainingSheets;
                }
            }

            // The error is joined as context/failedQuery/error; a null failedQuery leaves an empty
            // part, so context "C" and error "E" give "C//E".
            if (!string.IsNullOrEmpty(err)) err = $"{context}/{failedQuery}/{err}";

            if (!string.IsNullOrEmpty(err))
                Ae9jzGw.Add(err);

            // All collected errors, including entries already in Ae9jzGw, go to AeqwKW under
            // g[353]; the list is then emptied so the next run starts fresh.
            raldaDex.AeqwKW(raldaDex.g[353], Ae9jzGw?.ToArray());
            Ae9jzGw.Clear();
            return err;
        }

        /// <summary>
        /// Collects error strings for AeWYg's report; it is emptied at the end of every AeWYg run.
        /// </summary>
        internal List<string> Ae9jzGw = new List<string>();



        internal async Task<List<string>> AeJw5k9x(string name, List<string> values, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return null;

            List<string> result = await Ae2kK5z(name, values, cts);
            // Applies only when values were supplied. Ae3qXG1w.Function must have at least as many
            // entries as result, because both are indexed by the same i.
            if (values != null && result.Count > 0)
            {
                string first = Ae3qXG1w.Function[0];
                bool changed = false;
                // A position counts as changed when its function entry equals g[354] and the
                // result there differs from g[355]; the scan stops at the first change.
                for (int i = 1; i < result.Count && changed == false; i++)
                    if (Ae3qXG1w.Function[i] == raldaDex.g[354])
                        if (result[i] != raldaDex.g[355]) changed = true;
                // With no change, the leading entry is dropped when the first function, after its
                // "QUERY "-length prefix is stripped, starts with name.
                if (changed == false)
                {
                    if (first.StartsWith(raldaDex.g[151]))
                        first = first.Substring("QUERY ".Length);
                    if (first.StartsWith(name))
                        result.RemoveAt(0);
                }
            }

            return result;
        }


        /// <summary>
        /// Emptied by Clear through Aej9w7gQ.
        /// </summary>
        public Dictionary<string, object> AejGJG { get; set; } = new Dictionary<string, object>();


        private async Task<List<string>> Ae2kK5z(string name, List<string> values, CancellationTokenSource cts)
        {
            // On cancellation the caller's values come back unchanged, which may be null;
            // otherwise the result is never null or empty.
            if (cts.IsCancellationRequested) return values;

            List<string> result = null;

            // Names starting with g[350] do no lookup and yield just that marker.
            if (name.StartsWith(raldaDex.g[350]))
                result = new List<string>() { raldaDex.g[350] };
            else
            {
                result = await Aex2b4b(name, values, cts);
                // An empty lookup becomes a single message: g[359] for names in AeQkWQ, g[358] for
                // all others.
                if (result == null || result.Count == 0)
                {
                    if (!AeQkWQ.Contains(name))
                        result = new List<string>() { raldaDex.g[358] + name };
                    else
                        result = new List<string>() { raldaDex.g[359] + name };
                }
            }
            return result;
        }

        private async Task<List<string>> Aex2b4b(string name, List<string> values, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return values;

            List<string> result = new List<string>();
            // The name must be non-empty, contain a '.' and not start with one: "abc" and ".x"
            // produce the g[360] message, while "a.b" passes.
            if (string.IsNullOrEmpty(name) || !name.Contains('.') || name.StartsWith('.'))
            {
                string message = raldaDex.g[360] + name;
                result.Add(message);
                return result;
            }
            try
            {
                // For names with the prefix g[361] plus ".", every occurrence of g[362] is
                // replaced with "."; any exception here is ignored and the name is kept.
                if (name.StartsWith(raldaDex.g[361] + "."))
                    name = name.Replace(raldaDex.g[362], ".");
            }
            catch
            {
            }

            // Aeq9xJ6x always receives a non-null list.
            if (values == null)
                values = new List<string>();

            result = await Aeq9xJ6x(name, values, cts);
            return result;

        }

        /// <summary>
        /// Set once by Aeqkbg and never cleared in this class.
        /// </summary>
        internal CustomTaskPane Aeq7xyx;
        internal bool AejzG8k;
        internal raldaDex AeV4q9gB;
        internal Ae0k7q5qK AejbW2x;


        private AeKwJb.AexW8bZ Aexyv0z = AeKwJb.AexW8bZ.Query;

        /// <summary>
        /// Each stored step is one list of strings; AeQKGq inserts into it and the helper writes it
        /// back.
        /// </summary>
        internal List<List<string>> Aej8gZy = new List<List<string>>();
        /// <summary>
        /// -1 means no position, which makes AeQKGq append and replay from the last step.
        /// </summary>
        internal int Ae0y1x9q = -1;
        private DateTime Ae5jj0wx = DateTime.Now;

        internal string Aejj9wZ;

        internal string Ae5jQ8zg;
        internal string Ae5jq8qz;
        internal bool AeKKjB = false;
        internal bool Ae4jJ7gz = true;
        public List<string> AeJY0zb = new List<string>();
        public List<string> AeQ2j9x3v = new List<string>();
        internal AeVJQg Ae3qXG1w = new AeVJQg();
        private string AeX2yB3k;
        private bool Aejqk6x;
        private string Ae3xZb8y = raldaDex.g[112];
        private string AevkYV = raldaDex.g[113];
        private string Aebz;
        private string Aej7bj;
        private string Aeq5j8v;
        /// <summary>
        /// Names accepted by Ae1qKgj despite also being in Aeqkw9z; Ae2kK5z also uses this list to
        /// pick its not-found message.
        /// </summary>
        private List<string> AeQkWQ = new List<string>()
        {
            raldaDex.g[533],
            raldaDex.g[532],
            raldaDex.g[534],
            raldaDex.g[535],
            raldaDex.g[536],
            raldaDex.g[537],
            raldaDex.g[531],
            raldaDex.g[538]
        };

        /// <summary>
        /// Names Ae1qKgj refuses unless they are in AeQkWQ; it includes g[350], the name AeQKGq
        /// treats as a reset.
        /// </summary>
        private List<string> Aeqkw9z = new List<string>
        {
            raldaDex.g[539],
            raldaDex.g[540],
            raldaDex.g[538],
            raldaDex.g[533],
            raldaDex.g[541],
            raldaDex.g[542],
            raldaDex.g[543],
            raldaDex.g[544],
            raldaDex.g[545],
            raldaDex.g[546],
            raldaDex.g[534],
            raldaDex.g[547],
            raldaDex.g[548],
            raldaDex.g[549],
            raldaDex.g[550],
            raldaDex.g[551],
            raldaDex.g[532],
            raldaDex.g[552],
            raldaDex.g[553],
            raldaDex.g[554],
            raldaDex.g[555],
            raldaDex.g[350],
            raldaDex.g[556],
            raldaDex.g[557],
            raldaDex.g[558],
            raldaDex.g[559],
            raldaDex.g[560],
            raldaDex.g[535],
            raldaDex.g[561],
            raldaDex.g[562],
            raldaDex.g[563],
            raldaDex.g[536],
            raldaDex.g[564],
            raldaDex.g[565],
            raldaDex.g[566],
            raldaDex.g[567],
            raldaDex.g[568],
            raldaDex.g[569],
            raldaDex.g[537],
            raldaDex.g[531],
        };

        private ObservableCollection<string> Aeq5g0v = new ObservableCollection<string>();
        private Brush Aeb0q = Brushes.WhiteSmoke;
        private bool Ae1j3x;
        private bool AeQ5v;

        /// <summary>
        /// Query is the starting value of Aexyv0z and the one forced by the Aejj0gq setter.
        /// </summary>
        internal enum AexW8bZ
        {
            Query,
            Run
        }

        private DateTime Ae0xKw0k = DateTime.Now;


        public ObservableCollection<Aexqx5v> AeqZkb { get; set; } = new ObservableCollection<Aexqx5v>();

        public enum Ae0zP
        {
            Ae1zPmeq,
            AeckQWSp,
            Ae74PCp
        }

        public enum Ae1jVbY // translates all keywords to an enum
        {
            /// <summary>
            /// The value AejZQQ returns for null, empty or unmatched input; the other members
            /// follow g[370] to g[397] in order.
            /// </summary>
            Aev9gxj,

            AeVXZz,
            Ae1xvJx,
            Ae3kjZ9g,
            AeKvK8q,
            AeKVkX,
            AeJYy9q,
            AeQ9wzJ,
            AeXvjB,
            AeJX6v2v,
            Ae2jYY6z,
            AeJgGb,
            AeJ0gg9g,
            Ae9x1wBq,
            AeJ6v5v4k,
            AeX9zzk,
            AeXjX1w,
            Ae6x6jX1g,
            Ae7jVvv,

            Ae3qBZX,
            AeQ3gG3y,
            AeJqY3x,
            Aej0qYk,
            AeqGGW,
            AeqQkw,
            AexZz3q,
            AeJQY3v,
            AeQGgB,
            Aeq8jwG
        }
    }
}
