/*
 * Keeps the state for one workbook in an Excel-DNA task-pane add-in: a raldaDex owner, an AeXGb0w
 * wrapper around the workbook, a list of step lists with an insert position, a table dictionary
 * and collected error texts. Work that touches Excel is run on Excel's macro context through
 * ExcelAsyncUtil.QueueAsMacro. Async callers wait on an AsyncAutoResetEvent that the queued macro
 * sets. Long operations take a CancellationTokenSource, check it before starting and after awaits,
 * and turn cancellation into an error string. Clear resets tables, steps and the current name and
 * refreshes the pane, and Aew0ky runs through the sheets and then the saved queries, stopping at
 * the first error.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media;
using ExcelDna.Integration;
using ExcelDna.Integration.CustomUI;

namespace PririTia
{
    public partial class AekBvg : INotifyPropertyChanged
    {
        /// <summary>
        /// Task pane; null until AeQK6qQ creates it, and set back to null by AeByw when showing or
        /// hiding throws, so the next show tries to create it again.
        /// </summary>
        internal CustomTaskPane AeQ5x9qK;
        string Ae8xbX2q;
        /// <summary>
        /// True only after AeByw has made the pane visible; a hide request or any failure leaves it
        /// false.
        /// </summary>
        internal bool AeJzjx = false;
        /// <summary>
        /// Guard used by Aeg so that at most one non-forced delayed refresh is pending; the queued
        /// callback clears it.
        /// </summary>
        bool AeJZY0z = false;
        internal raldaDex Ae3v9zjZ;
        internal AeXGb0w AejV9w9q;
        internal List<string> AejzjY = new List<string>();
        internal string AejJzX;
        internal string AejZxY;
        internal string AeJzXw;
        /// <summary>
        /// Step lists; AeQ7kXZ appends or inserts into it at AeYzK, and Ae7qg1gq empties it.
        /// </summary>
        internal List<List<string>> Ae6jy2gK = new List<List<string>>();
        /// <summary>
        /// Insert position for Ae6jy2gK, where -1 means none: AeQ7kXZ appends when it is -1 or past
        /// the end, otherwise inserts at this index.
        /// </summary>
        internal int AeYzK = -1;
        /// <summary>
        /// Set to true when AeQ7kXZ starts and reset to false by Clear.
        /// </summary>
        internal bool AeK5jbk = false;

        DateTime Ae1j5jz8b = DateTime.Now;

        /// <summary>
        /// Ae1j3wJZ refills this with a single "ᴁ Current Table" entry after each clear, so after
        /// Clear it holds exactly that one key.
        /// </summary>
        internal Dictionary<string, aeTable> Ae3kJ6vk { get; set; } = new Dictionary<string, aeTable>();
        /// <summary>
        /// A subset of Ae7qKJz: a name that appears in Ae7qKJz is let through Ae1qkxQ only if it is
        /// also listed here.
        /// </summary>
        List<string> Aeqk0j0q = new List<string>
        {
            raldaDex.g[521], raldaDex.g[520], raldaDex.g[522], raldaDex.g[523], raldaDex.g[524], raldaDex.g[525],
            raldaDex.g[519], raldaDex.g[526]
        };

        /// <summary>
        /// Ae1qkxQ rejects a name found here but not in Aeqk0j0q with error g[320]; names in
        /// neither list pass, and List.Contains compares with ordinal equality.
        /// </summary>
        List<string> Ae7qKJz = new List<string>
        {
            raldaDex.g[527], raldaDex.g[528], raldaDex.g[526], raldaDex.g[521], raldaDex.g[529], raldaDex.g[530],
            raldaDex.g[531], raldaDex.g[532], raldaDex.g[533], raldaDex.g[534], raldaDex.g[522], raldaDex.g[535],
            raldaDex.g[536], raldaDex.g[537], raldaDex.g[538], raldaDex.g[539], raldaDex.g[520], raldaDex.g[540],
            raldaDex.g[541], raldaDex.g[542], raldaDex.g[543], raldaDex.g[342], raldaDex.g[544], raldaDex.g[545],
            raldaDex.g[546], raldaDex.g[547], raldaDex.g[523], raldaDex.g[548], raldaDex.g[549], raldaDex.g[550],
            raldaDex.g[524], raldaDex.g[551], raldaDex.g[552], raldaDex.g[553], raldaDex.g[554], raldaDex.g[555],
            raldaDex.g[556], raldaDex.g[525], raldaDex.g[519]
        };

        /// <summary>
        /// Emptied by both Clear and AejyY3g.
        /// </summary>
        public Dictionary<string, object> Ae9jW4qV { get; set; } = new Dictionary<string, object>();

        string AeJ6gKG = raldaDex.g[109];
        string AeVjgB = raldaDex.g[110];
        ObservableCollection<string> Ae1qwG = new ObservableCollection<string>();
        internal bool Aej4jqj = true;

        internal AeVzKj Ae5qx0kq = new AeVzKj();

        public List<string> Ae9j0b9z7j = new List<string>();
        public List<string> Ae6qQW1j = new List<string>();

        DateTime Aex5xvj = DateTime.Now;
        Brush Ae0bQ = Brushes.WhiteSmoke;
        string Ae9b8z;
        string Ae2jvJ;
        string Ae1q2jX;
        bool AejX = false;
        bool Aeqv = false;

        public ObservableCollection<Ae7xZ4qX> AeQ6zz3y { get; set; } = new ObservableCollection<Ae7xZ4qX>();

        /// <summary>
        /// Backing field for AeJJQ8x; starts as Query.
        /// </summary>
        AeX2yq5w AeX0bqY = AeX2yq5w.Query;

        /// <summary>
        /// Builds its own AeXGb0w around the interop workbook, passing this instance to it, then
        /// copies the wrapper's Ae3vb3gZ into AejJzX.
        /// </summary>
        internal AekBvg(raldaDex ae, Microsoft.Office.Interop.Excel._Workbook wb, bool AeJ1w5w8b)
        {
            Ae3v9zjZ = ae;
            AejV9w9q = new AeXGb0w(this, wb);
            AejJzX = AejV9w9q.Ae3vb3gZ;
        }

        /// <summary>
        /// Same as the constructor above, but reuses an AeXGb0w that already exists instead of
        /// creating one.
        /// </summary>
        internal AekBvg(raldaDex ae, AeXGb0w wb)
        {
            Ae3v9zjZ = ae;
            AejV9w9q = wb;
            AejJzX = AejV9w9q.Ae3vb3gZ;
        }

        /// <summary>
        /// Returns true only when AejV9w9q.Ae1kkXB yields null. It returns false on cancellation,
        /// on a non-empty Aejv4wv (which is passed to AeJb2qz), or on a non-null result. Clear runs
        /// before the Aejv4wv check, so state is reset even on that early false.
        /// </summary>
        internal async Task<bool> Ae1kkXB(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return false;

            Clear();

            if (!string.IsNullOrEmpty(Ae3v9zjZ.Aejv4wv))
            {
                raldaDex.Ae3v9zjZ.AeJb2qz(Ae3v9zjZ.Aejv4wv);
                return false;
            }
            raldaDex.Ae3v9zjZ.AeJb2qz(raldaDex.g[98]);

            if (await AejV9w9q.Ae1kkXB(true, cts) != null)
                return false;
            return true;
        }

        /// <summary>
        /// Everything happens inside QueueAsMacro, so the call returns before the pane changes.
        /// With true it creates the pane if missing and shows it; any exception drops the pane
        /// reference. AeJzjx stays true only through the early return after a successful show.
        /// </summary>
        internal void AeByw(bool AeV3xvx)
        {
            ExcelAsyncUtil.QueueAsMacro(() =>
            { 
                try
                {
                    if (AeV3xvx)
                    {
                        if (AeQ5x9qK == null)
                            AeQK6qQ();

                        if (AeQ5x9qK != null)
                        {
                            AeQ5x9qK.Visible = true;
                            AeJzjx = true;
                            return;
                        }
                    }
                    else
                    {
                        if (AeQ5x9qK != null)
                            AeQ5x9qK.Visible = false;
                    }
                }
                catch
                {
                    AeQ5x9qK = null;
                }
                AeJzjx = false;
            });
        }

        /// <summary>
        /// Does nothing when a pane exists. It wraps a new AeXXJv view in a custom task pane and
        /// selects the first saved query through AeqJb9x, or calls Ae8q2k4q(null) when there are
        /// none. It then sets the width from setting g[99], or 335. Exceptions are swallowed, so
        /// callers must re-check AeQ5x9qK for null.
        /// </summary>
        internal void AeQK6qQ()
        {
            if (AeQ5x9qK != null)
                return;
            try
            {
                AeXXJv panel = new AeXXJv(this);
                AeQ5x9qK = CustomTaskPaneFactory.CreateCustomTaskPane(panel, "PririTia");

                var func = panel.Content;

                var savedQueries = AejV9w9q.AeqQ9jk();
                if (savedQueries.Count > 0)
                    AeqJb9x(savedQueries[0]); // set to first saved query
                else
                    Ae8q2k4q(null);

                // Convert.ToInt32 throws on a stored value that is not a number; the empty catch
                // swallows it and the width is left unset.
                if (Ae3v9zjZ.Aek4kyY.ContainsKey(raldaDex.g[99]))
                    AeQ5x9qK.Width = Convert.ToInt32(Ae3v9zjZ.Aek4kyY[raldaDex.g[99]]);
                else
                    AeQ5x9qK.Width = 335;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns an empty dictionary rather than null when cancelled, so callers can enumerate
        /// the result without a null check.
        /// </summary>
        internal async Task<Dictionary<string,string>> Ae3vVb(AeXGb0w.Ae2xBzy Aev3bY5y, string AeK5bJ9w, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return new Dictionary<string, string>();
            return await AejV9w9q.AeqVkW(cts);
        }

        /// <summary>
        /// Points SelectedSheet at "ᴁ Step Results", runs AeYQQ on Excel's macro context and waits
        /// for the queued macro to signal the event. A non-empty result is shown through AeJb2qz;
        /// the method returns true whenever it returns normally.
        /// </summary>
        internal async Task<bool> AeQ3vy(CancellationTokenSource cts)
        {
            SelectedSheet = "ᴁ Step Results";
            string result = null;
            AsyncAutoResetEvent SettingsEvent = new AsyncAutoResetEvent(false);
            ExcelAsyncUtil.QueueAsMacro(() =>
            {
                result = AejV9w9q.AeYQQ();
                SettingsEvent.Set();
            });
            await SettingsEvent.WaitAsync(cts.Token);
            if (!string.IsNullOrEmpty(result))
                Ae3v9zjZ.AeJb2qz(result);
            return true;
        }


        /// <summary>
        /// Same sequence as AeQ3vy, but hands the AeYQQ text back to the caller instead of a flag.
        /// </summary>
        internal async Task<string> AeqqW7v(CancellationTokenSource cts)
        {
            SelectedSheet = "ᴁ Step Results";
            string result = null;
            AsyncAutoResetEvent SettingsEvent = new AsyncAutoResetEvent(false);
            ExcelAsyncUtil.QueueAsMacro(() =>
            {
                result = AejV9w9q.AeYQQ();
                SettingsEvent.Set();
            });
            await SettingsEvent.WaitAsync(cts.Token);
            if (!string.IsNullOrEmpty(result))
                Ae3v9zjZ.AeJb2qz(result);
            return result;
        }

        /// <summary>
        /// Takes the sheet part of AeJ0kz7b, the text before the first '!'. For example,
        /// "Sheet1!A1" gives "Sheet1", and a null value or one without '!' gives null. It then runs
        /// AeQV3gq on the macro context and returns its flag.
        /// </summary>
        internal async Task<bool> AeqVGZ(CancellationTokenSource cts)
        {
            if (AejV9w9q.AeJ0kz7b != null && AejV9w9q.AeJ0kz7b.Contains('!'))
            {
                int idx = AejV9w9q.AeJ0kz7b.IndexOf('!');
                var sheetName = AejV9w9q.AeJ0kz7b.Substring(0, idx);
                SelectedSheet = sheetName;
            }
            else
                SelectedSheet = null;
           
            bool result = false;
            AsyncAutoResetEvent SettingsEvent = new AsyncAutoResetEvent(false);
            ExcelAsyncUtil.QueueAsMacro(() =>
            {
                result = AejV9w9q.AeQV3gq();
                SettingsEvent.Set();
            });

            await SettingsEvent.WaitAsync(cts.Token);
            return result;
        }

        public bool AeK2kG (List<string> Ae8kYg2w)
        {
            // Stores the caller's list reference itself, so later changes the caller makes to that
            // list show through Ae6qQW1j.
            Ae6qQW1j = Ae8kYg2w;
            return true;
        }

        public async Task<List<string>> AeqBg0z(string url, List<string> Ae8kYg2w, double Ae6vG0jX, double Ae0j9ykG, CancellationTokenSource cts)
        {
            // Cancellation returns null before any request is made.
            if (cts.IsCancellationRequested)
                return null; // do not start new tasks.
            return await AejV9w9q.Ae9v4qk0(url, Ae6vG0jX, Ae0j9ykG, cts);
        }

        internal string SelectedSheet { get; set; }

        string AeK4jj0z
        {
            get => Ae8xbX2q;
            set => Ae8xbX2q = value;
        }

        /// <summary>
        /// Phase one walks the sheets from Aeqg2yK and runs AeqG9yv on each sheet that has
        /// functions. Phase two runs only if phase one had no error: it calls AeW6b8g, then AeQgVg
        /// for each saved query. The first error stops the run and becomes
        /// "stage/functionName/error". AejzjY, which may already hold entries, is reported through
        /// Ae5qYyg under g[345] and then cleared.
        /// </summary>
        internal async Task<string> Aew0ky(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return null;

            string error = null;
            string stage = null;
            string functionName = null;

            await AejV9w9q.AeYYJ(cts);
            var sheets = AejV9w9q.Aeqg2yK();

            int remainingSheets = sheets.Count;
            foreach (var sheet in sheets)
            {
                // Stage is set before any work so the final message names the sheet that was in
                // progress.
                stage = raldaDex.g[311] + sheet;
                Clear();

                var functions = AejV9w9q.AeQgY0b(sheet);

                if (functions.Function.Count > 0)
                {
                    raldaDex.Ae3v9zjZ.AeJb2qz(raldaDex.g[312] + sheet);
                    if (cts.IsCancellationRequested)
                    {
                        error = raldaDex.g[309] + sheet;
                        break;
                    }
                    error = await AeqG9yv(functions, cts);
                    // Cancellation during AeqG9yv replaces whatever error it returned with g[48].
                    if (cts.IsCancellationRequested)
                        error = raldaDex.g[48];

                    if (!string.IsNullOrEmpty(error))
                    {
                        var names = functions.Function;
                        if (names.Count > 0)
                        {
                            // The last function in the sheet's list is named as the failing one,
                            // with its first five characters dropped when it starts with g[148].
                            functionName = names[names.Count - 1];
                            if (!string.IsNullOrEmpty(functionName) && functionName.StartsWith(raldaDex.g[148]))
                                functionName = functionName.Substring(5);
                        }
                        break;
                    }
                }

                remainingSheets--;
            }

            if (string.IsNullOrEmpty(error))
            {
                await AejV9w9q.AeW6b8g(cts);

                var queries = AejV9w9q.AeqQ9jk();
                int remainingQueries = queries.Count;
                foreach (var query in queries)
                {
                    if (!string.IsNullOrEmpty(query))
                    {
                        // Queries that start with g[177] are skipped entirely and are not counted
                        // as failures.
                        if (query.StartsWith(raldaDex.g[177]))
                            continue;
                        stage = raldaDex.g[307] + query;
                        Clear();

                        raldaDex.Ae3v9zjZ.AeJb2qz(raldaDex.g[308] + query);
                        if (cts.IsCancellationRequested)
                        {
                            error = raldaDex.g[309] + query;
                            break;
                        }
                        error = await AeQgVg(query, cts);

                        if (cts.IsCancellationRequested)
                            error = raldaDex.g[309] + query;

                        // An error beginning with g[104] is treated as success, so the loop goes
                        // on to the next query.
                        if (!string.IsNullOrEmpty(error) && error.StartsWith(raldaDex.g[104]))
                            error = null;
                    }
                    if (!string.IsNullOrEmpty(error))
                        break;

                    remainingQueries--;
                }
            }
            // In phase two functionName is still null, so the text comes out as stage + "//" +
            // error.
            if (!string.IsNullOrEmpty(error))
                error = stage + "/" + functionName + "/" + error;

            if (!string.IsNullOrEmpty(error))
                AejzjY.Add(error);
            raldaDex.Ae5qYyg(raldaDex.g[345], AejzjY?.ToArray());

            AejzjY.Clear();
            return error;
        }

        /// <summary>
        /// Cancellation returns the input list unchanged. A name that is null or empty, has no '.',
        /// or starts with '.' gives a one-item list holding g[352] plus the name; for example "x"
        /// and ".x" are rejected, and "a.b" passes. A null list becomes an empty one before AeQjB0y
        /// is called.
        /// </summary>
        async Task<List<string>> Ae9x6v7q(string Ae1jkKQ, List<string> Ae8kYg2w, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return Ae8kYg2w;

            List<string> data = new List<string>();

            if (string.IsNullOrEmpty(Ae1jkKQ) || !Ae1jkKQ.Contains('.') || Ae1jkKQ.StartsWith('.'))
            {
                string message = raldaDex.g[352] + Ae1jkKQ;
                data.Add(message);
                return data;
            }

            try
            {
                // When the name starts with g[353] followed by '.', every g[354] in it is replaced
                // with '.'; any exception here is ignored and the name is kept.
                if (Ae1jkKQ.StartsWith(raldaDex.g[353] + "."))
                    Ae1jkKQ = Ae1jkKQ.Replace(raldaDex.g[354], ".");
            }
            catch { }

            if (Ae8kYg2w == null)
                Ae8kYg2w = new List<string>();

            return await AeQjB0y(Ae1jkKQ, Ae8kYg2w, cts);
        }

        internal async Task<string> Ae3qv5gK(string AekZjJ, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return null;
            return await AeQ7kXZ(AekZjJ, cts);
        }

        /// <summary>
        /// Rejects names listed only in Ae7qKJz. It reads the function list of sheet AeJy5vK and,
        /// if that list is non-empty, asks for confirmation before replacing anything. Ae7vyX
        /// builds the result, its Ae7v9yvY becomes the error, and Ae3gW2y saves it only when the
        /// result has functions. Any exception becomes an "!Error " text.
        /// </summary>
        async Task<string> Ae1qkxQ(string AekZjJ, string AeJy5vK, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return null;
            string error = null;
            if (Ae7qKJz.Contains(AekZjJ) && !Aeqk0j0q.Contains(AekZjJ))
            {
                error = raldaDex.g[320];
                return error;
            }

            try
            {
                Clear();

                var functions = AejV9w9q.AeQgY0b(AeJy5vK);

                var previousFunctions = raldaDex.Clone(functions.Function);

                string groupName = AekZjJ;

                if ((previousFunctions != null) && (previousFunctions.Count > 0))
                {
                    var lastFunction = previousFunctions[previousFunctions.Count - 1];
                    if (!string.IsNullOrEmpty(lastFunction))
                        groupName = lastFunction.StartsWith(raldaDex.g[148]) ? lastFunction.Substring(raldaDex.g[148].Length) : lastFunction;
                    // Same name: confirmation g[339] extends the existing list. Different name:
                    // confirmation g[340] starts from an empty AeVzKj. Any answer other than "OK"
                    // returns null with nothing changed.
                    if (groupName == AekZjJ)
                    {
                        if (await raldaDex.Ae3v9zjZ.AeQY7yx(raldaDex.g[339], cts) != "OK")
                            return null;
                    }
                    else
                    {
                        if (await raldaDex.Ae3v9zjZ.AeQY7yx(raldaDex.g[340], cts) != "OK")
                            return null;
                        functions = new AeVzKj();
                    }
                }

                var result = await Ae7vyX(AekZjJ, functions, AeJy5vK, cts);
                
                if (!string.IsNullOrEmpty(result.Ae7v9yvY))
                    error = result.Ae7v9yvY;

                if (result.Function?.Count > 0)
                {
                    raldaDex.Ae3v9zjZ.AeJb2qz(raldaDex.g[298]);
                    await AejV9w9q.Ae3gW2y(AeJy5vK, result, cts);
                }
            }
            catch (Exception e)
            {
                error = "!Error " + raldaDex.g[341] + e?.Message;
            }

            return error;
        }

        /// <summary>
        /// Runs one step and records it. The name g[342] resets the position. If no position is set
        /// and steps already exist, AeX3b picks one, and -1 picks the last. AeJYxX then produces
        /// the new steps, which are stored, saved with AejZxY, reselected and run at AeYzK. The
        /// result is reported through AeQ5j9wy, or g[106] when there is no error.
        /// </summary>
        async Task<string> AeQ7kXZ(string AekZjJ, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return null;

            string error = null;

            try
            {
                AeK5jbk = true;

                if (AekZjJ == raldaDex.g[342])
                {
                    AeYzK = -1;
                    AeqKz();
                }

                if (AeYzK == -1 && Ae6jy2gK.Count > 0)
                {
                    int selectedIndex = await AeX3b();
                    // For example, with three stored step lists and no choice made, index 2 is
                    // run.
                    if (selectedIndex == -1)
                        selectedIndex = Ae6jy2gK.Count - 1;
                    error = await AejQ9y(selectedIndex, cts);

                    if (cts.IsCancellationRequested && string.IsNullOrEmpty(error))
                        error = raldaDex.g[48];

                    AeqKz();
                }

                if (string.IsNullOrEmpty(error))
                {
                    var steps = await AeJYxX(AekZjJ, null, cts);
                    if ((steps != null) && (steps.Count > 0))
                    {
                        string firstStep = steps[0];
                        // An empty first entry returns without storing anything and without an
                        // error.
                        if (string.IsNullOrEmpty(firstStep))
                            return error; // no name, no data

                        // A single entry that starts with '!' is an error message, not a step, so
                        // it is returned and not stored.
                        if (firstStep.StartsWith('!') && (steps.Count == 1))
                        {
                            error = firstStep;
                            steps.Clear(); // do not save bad data
                            return error;
                        }

                        // Stripping "FUNCTION " changes only the local copy used for the g[343]
                        // test; the stored list keeps its original first entry.
                        if (firstStep.StartsWith("FUNCTION ", StringComparison.OrdinalIgnoreCase))
                            firstStep = firstStep.Substring("FUNCTION ".Length);

                        if (firstStep.StartsWith(raldaDex.g[343]))
                        {
                            AeYzK = 0;
                        }

                        // For example, with three lists and AeYzK = 1, the new list goes to index
                        // 1 and the old items 1 and 2 move to 2 and 3. With AeYzK = 5 or -1 it is
                        // appended at index 3.
                        if ((AeYzK == -1) || (AeYzK >= Ae6jy2gK.Count))
                            Ae6jy2gK.Add(steps);
                        else
                            Ae6jy2gK.Insert(AeYzK, steps);

                        await AejV9w9q.Ae6qQG8j(AejZxY, Ae6jy2gK, cts);

                        await AejV9w9q.AeW6b8g(cts);

                        AeqJb9x(AejZxY);

                        error = await AejQ9y(AeYzK, cts);
                        if (cts.IsCancellationRequested && string.IsNullOrEmpty(error))
                            error = raldaDex.g[48];

                        AeQ5j9wy(error ?? raldaDex.g[106]);

                        return error;
                    }
                    // Null or empty steps from AeJYxX are reported as g[48], and the pane is
                    // refreshed.
                    error = raldaDex.g[48];
                    AeqKz();
                }
            }
            catch (Exception e)
            {
                error = "!Error " + raldaDex.g[344] + e?.Message;
            }
            return error;
        }

        internal void AeQ5j9wy(string value)
        {
            AekGW(value);
        }

        internal void Ae5q0zZB(bool Aev2qj0w)
        {
        }

        /// <summary>
        /// Called from AeJg5g8v with whether the new function list has any entries.
        /// </summary>
        void AeJJw(bool Aev2qj0w)
        {
            Ae1jy = Aev2qj0w;
        }

        /// <summary>
        /// Runs Aeq2z directly when raldaDex.AeXkbj is true, otherwise queues it as a macro, in
        /// which case it runs after this call returns.
        /// </summary>
        internal void AeqKz()
        {
            if (raldaDex.AeXkbj)
            {
                Aeq2z();
            }
            else
            ExcelAsyncUtil.QueueAsMacro(() =>
            {
                Aeq2z();
            });
        }

        /// <summary>
        /// Same direct-or-queued choice as AeqKz, for Ae9y2j.
        /// </summary>
        internal void AeKgY()
        {
            if (raldaDex.AeXkbj)
            {
                Ae9y2j();
            }
            else
                ExcelAsyncUtil.QueueAsMacro(() =>
            {
                Ae9y2j();
            });
        }

        /// <summary>
        /// Same direct-or-queued choice as AeqKz, for Ae8q2k4q with the given name.
        /// </summary>
        internal void Aey3wg(string AeK5kbW)
        {
            if (raldaDex.AeXkbj)
            {
                Ae8q2k4q(AeK5kbW);
            }
            else
            ExcelAsyncUtil.QueueAsMacro(() =>
            {
                Ae8q2k4q(AeK5kbW);
            });
        }

        /// <summary>
        /// Runs AeZ on the macro context about 500 ms later. A non-forced call is dropped while one
        /// is pending. For example, Aeg(false) at 0 ms schedules a run and Aeg(false) at 100 ms
        /// returns at once. A forced call always schedules and does not set the guard, though the
        /// pending callback still clears it.
        /// </summary>
        internal void Aeg(bool AeVqq1k)
        {
            if (!AeVqq1k)
            {
                if (AeJZY0z)
                    return; // prevent multiple updates across the board...
                AeJZY0z = true;
            }

            Task.Delay(500).ContinueWith(t => ExcelAsyncUtil.QueueAsMacro(() =>
            {
                AeZ();
                AeJZY0z = false;
            }));
        }

        /// <summary>
        /// The setter ignores the value and stores Query whenever Ae3v9zjZ.AeVXBw equals
        /// raldaDex.AeVZ4kq.
        /// </summary>
        internal AeX2yq5w AeJJQ8x
        {
            get => AeX0bqY;
            set
            {
                if (Ae3v9zjZ.AeVXBw == raldaDex.AeVZ4kq)
                    AeX0bqY = AeX2yq5w.Query;
                else
                    AeX0bqY = value;
            }
        }

        /// <summary>
        /// Stores the function list, updates Ae1jy from whether it is empty, then calls Aev3y6y on
        /// the owner.
        /// </summary>
        internal void AeJg5g8v(AeVzKj value)
        {
            Ae5qx0kq = value;
            AeJJw(Ae5qx0kq.Function.Count > 0);
            Ae3v9zjZ.Aev3y6y();
        }

        /// <summary>
        /// Clears the flag, resets the tables to the single default entry and resets the steps and
        /// pane selection, then empties Ae9jW4qV.
        /// </summary>
        internal void Clear()
        {
            AeK5jbk = false;

            Ae1j3wJZ();
            Ae7qg1gq();

            Ae9jW4qV.Clear();
        }

        /// <summary>
        /// Aey3wg(null) and AeKgY may run now or be queued, depending on raldaDex.AeXkbj, so the
        /// pane can refresh after Clear returns.
        /// </summary>
        void Ae7qg1gq()
        {
            AejZxY = null;
            Ae6jy2gK.Clear();
            AeYzK = -1;

            Aey3wg(null);
            AeKgY();
        }

        void Ae1j3wJZ()
        {
            Ae3kJ6vk.Clear();
            Ae3kJ6vk.Add("ᴁ Current Table", new aeTable(this));
        }

        internal void AejyY3g()
        {
            Ae9jW4qV.Clear();
        }

        /// <summary>
        /// A chain of case-sensitive ordinal comparisons against entries g[362] to g[389], where
        /// the first match wins. Null, empty or unmatched input, including a match that differs
        /// only in letter case, gives AejkyK.AeVYvQ.
        /// </summary>
        public static AejkyK AeQg9x9y(string value)
        {
            if (string.IsNullOrEmpty(value))
                return AejkyK.AeVYvQ;

            if (value.Equals(raldaDex.g[362], StringComparison.Ordinal))
                return AejkyK.AeV5qjZ;
            if (value.Equals(raldaDex.g[363], StringComparison.Ordinal))
                return AejkyK.Ae8x0xGZ;
            if (value.Equals(raldaDex.g[364], StringComparison.Ordinal))
                return AejkyK.Ae1kzv1w;
            if (value.Equals(raldaDex.g[365], StringComparison.Ordinal))
                return AejkyK.AeKxY3x;
            if (value.Equals(raldaDex.g[366], StringComparison.Ordinal))
                return AejkyK.AeK4x8y0v;
            if (value.Equals(raldaDex.g[367], StringComparison.Ordinal))
                return AejkyK.Aejbb7k;
            if (value.Equals(raldaDex.g[368], StringComparison.Ordinal))
                return AejkyK.Ae8q0yXJ;
            if (value.Equals(raldaDex.g[369], StringComparison.Ordinal))
                return AejkyK.AeXXgX;
            if (value.Equals(raldaDex.g[370], StringComparison.Ordinal))
                return AejkyK.AeJ8j6yx;
            if (value.Equals(raldaDex.g[371], StringComparison.Ordinal))
                return AejkyK.Ae5jb5b2x;
            if (value.Equals(raldaDex.g[372], StringComparison.Ordinal))
                return AejkyK.AejWW4z;
            if (value.Equals(raldaDex.g[373], StringComparison.Ordinal))
                return AejkyK.AejWw0x;
            if (value.Equals(raldaDex.g[374], StringComparison.Ordinal))
                return AejkyK.Ae6xYQ8g;
            if (value.Equals(raldaDex.g[375], StringComparison.Ordinal))
                return AejkyK.AeJkb8q;
            if (value.Equals(raldaDex.g[376], StringComparison.Ordinal))
                return AejkyK.AeJWW2w;
            if (value.Equals(raldaDex.g[377], StringComparison.Ordinal))
                return AejkyK.AeXQ3qZ;
            if (value.Equals(raldaDex.g[378], StringComparison.Ordinal))
                return AejkyK.Aex6qqq;
            if (value.Equals(raldaDex.g[379], StringComparison.Ordinal))
                return AejkyK.Ae9jKBJ;
            if (value.Equals(raldaDex.g[380], StringComparison.Ordinal))
                return AejkyK.Aeq8vx1b;
            if (value.Equals(raldaDex.g[381], StringComparison.Ordinal))
                return AejkyK.Ae7q9g6jK;
            if (value.Equals(raldaDex.g[382], StringComparison.Ordinal))
                return AejkyK.Aejz0g4w;
            if (value.Equals(raldaDex.g[383], StringComparison.Ordinal))
                return AejkyK.AejZGg;
            if (value.Equals(raldaDex.g[384], StringComparison.Ordinal))
                return AejkyK.AeQ1g1jV;
            if (value.Equals(raldaDex.g[385], StringComparison.Ordinal))
                return AejkyK.Ae7q4zGg;
            if (value.Equals(raldaDex.g[386], StringComparison.Ordinal))
                return AejkyK.Ae6j9wWV;
            if (value.Equals(raldaDex.g[387], StringComparison.Ordinal))
                return AejkyK.AejQ9z3z;
            if (value.Equals(raldaDex.g[388], StringComparison.Ordinal))
                return AejkyK.Ae2qGjX;
            if (value.Equals(raldaDex.g[389], StringComparison.Ordinal))
                return AejkyK.AeQ0jX2v;

            return AejkyK.AeVYvQ;
        }
    }
}
