/*
 * Coordinates one workbook's tables, step lists and functions, handing workbook reads, writes and
 * saves to the AekZWy instance in Ae0j7bb4y and sending status text through
 * raldaDex.AevQbV.AeJ7b5g8b. Work that touches Excel is posted with ExcelAsyncUtil.QueueAsMacro,
 * and where a result is needed an AsyncAutoResetEvent lets the awaiting task resume once the macro
 * has run. Clear resets the flags, tables, step lists and cache before a load or run, so each run
 * starts from a single default table and no steps. The run methods load steps, ask the user before
 * replacing or continuing, evaluate, then store and save, and report failures as error strings
 * rather than exceptions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Office.Interop.Excel;
using System.Collections.ObjectModel;
using System.Windows.Media;
using ExcelDna.Integration;
using ExcelDna.Integration.CustomUI;
using Microsoft.AspNetCore.Components.WebView.WindowsForms;

namespace PririTia
{
    public partial class AeKy5gY : INotifyPropertyChanged
    {
        #region Variables

        /// <summary>
        /// Task pane built by AeqKv6g; once it is non-null, later calls to AeqKv6g return at once.
        /// </summary>
        internal CustomTaskPane AeqXBx;
        internal bool AeJ1j2y0g = true;

        internal bool AeJZ5wX;

        #region Tables

        public List<string> AeJbWw = new List<string>();
        /// <summary>
        /// Aek8bY replaces this reference with the caller's list, so later changes the caller makes
        /// to that list show here.
        /// </summary>
        public List<string> AeqJ8jv = new List<string>();
        private DateTime Aex5kVw = DateTime.Now;
        private DateTime AejJ5y0j = DateTime.Now;

        /// <summary>
        /// Current step set; AeX7zg1v replaces it and enables AejY only when its Function list has
        /// entries.
        /// </summary>
        internal Ae4vQwW Ae2q6x5w5w = new Ae4vQwW();

        /// <summary>
        /// Backing field for AejJw7z; it starts as Query.
        /// </summary>
        private Ae2x1wXx Aexyj3x = Ae2x1wXx.Query;

        // Table data structure
        internal Dictionary<string, aeTable> AeKXw1b { get; set; } = new();

        #endregion Tables

        private string AeX8yxy;
        /// <summary>
        /// Debounce flag for Ae9g: set when a non-forced refresh is scheduled and cleared after Aez
        /// has run.
        /// </summary>
        private bool Ae9jQx4j;
        /// <summary>
        /// Owning raldaDex given to the constructor; its Aejbyq, AekBQx and AevVq1b settings are
        /// read here.
        /// </summary>
        internal raldaDex AevQbV;
        /// <summary>
        /// Workbook-side object through which all loading, step lookup, storing and saving go.
        /// </summary>
        internal AekZWy Ae0j7bb4y;

        /// <summary>
        /// Taken from Ae0j7bb4y.Ae2vW3xw when the object is built.
        /// </summary>
        internal string AeJJB5g;

        /// <summary>
        /// Name stored with the step lists by Aeqj0xB and selected through AeqxZ5g; AeJZvJ resets
        /// it to null.
        /// </summary>
        internal string Aej7z6gw;
        internal string Ae1jzGG;
        /// <summary>
        /// Set to true by AeqK8wq when a run starts and reset to false by Clear.
        /// </summary>
        internal bool AeKxGB = false;

        /// <summary>
        /// Collects error strings during Ae2w1yv, which reports them as an array through
        /// raldaDex.AeqWXY and then empties the list.
        /// </summary>
        internal List<string> AejZwy = new List<string>();

        /// <summary>
        /// One inner list per step block produced by Ae3jwJ7k, in evaluation order.
        /// </summary>
        internal List<List<string>> AeJW1ww = new List<List<string>>();

        /// <summary>
        /// Position in AeJW1ww for the next insert and evaluation; -1 means append at the end.
        /// </summary>
        internal int Aeyjw = -1;

        /// <summary>
        /// Each entry here also appears in Ae1qK7yZ; Ae6qkwj rejects a name found in Ae1qK7yZ
        /// unless it is also in this list.
        /// </summary>
        private List<string> AeQk1yQ = new()
        {
            raldaDex.g[529], raldaDex.g[528], raldaDex.g[530], raldaDex.g[531], raldaDex.g[532], raldaDex.g[533], raldaDex.g[527],
            raldaDex.g[534]
        };

        /// <summary>
        /// Wider name set checked by Ae6qkwj; names outside it are not rejected by that check.
        /// </summary>
        private List<string> Ae1qK7yZ = new()
        {
            raldaDex.g[535], raldaDex.g[536], raldaDex.g[534], raldaDex.g[529], raldaDex.g[537], raldaDex.g[538], raldaDex.g[539], raldaDex.g[540], raldaDex.g[541], raldaDex.g[542],
            raldaDex.g[530], raldaDex.g[543], raldaDex.g[544], raldaDex.g[545], raldaDex.g[546], raldaDex.g[547],
            raldaDex.g[528], raldaDex.g[548], raldaDex.g[549], raldaDex.g[550], raldaDex.g[551], raldaDex.g[349], raldaDex.g[552], raldaDex.g[553], raldaDex.g[554], raldaDex.g[555], raldaDex.g[556],
            raldaDex.g[531], raldaDex.g[557], raldaDex.g[558], raldaDex.g[559],
            raldaDex.g[532], raldaDex.g[560], raldaDex.g[561], raldaDex.g[562], raldaDex.g[563], raldaDex.g[564], raldaDex.g[565],
            raldaDex.g[533], raldaDex.g[527]
        };

        private string Ae3bz;

        private string Ae3j2b6j;
        private string Ae4q1jV;

        private bool AejX;

        /// <summary>
        /// Cache emptied by Clear and by AejWYj.
        /// </summary>
        public Dictionary<string, object> AejGqZ { get; set; } = new();
        #region Properties

        private string AeX8zKw = raldaDex.g[112];
        private string Aev2k2kK = raldaDex.g[113];

        private bool AeqV;
        private ObservableCollection<string> Ae6qGV = new();
        private Brush Ae3bq = Brushes.WhiteSmoke;

        #endregion Properties

        #endregion Variables

        #region Properties

        public ObservableCollection<Aexq2q1x> AeQzX9w { get; set; } = [];

        /// <summary>
        /// Set to a fixed sheet name by Aeqjj1w, and to the sheet part of AeJkW2z (or null) by
        /// Ae7qB8ky.
        /// </summary>
        internal string SelectedSheet { get; set; }

        private string Ae8k2x1vq
        {
            get => AeX8yxy;
            set => AeX8yxy = value;
        }

        #endregion Properties

        #region Initializers

        /// <summary>
        /// Builds its own AekZWy bound to this object and the given workbook.
        /// </summary>
        internal AeKy5gY(raldaDex ae, _Workbook wb, bool option)
        {
            AevQbV = ae;
            Ae0j7bb4y = new AekZWy(this, wb);
            AeJJB5g = Ae0j7bb4y.Ae2vW3xw;
        }

        /// <summary>
        /// Shares an AekZWy that already exists instead of creating one.
        /// </summary>
        internal AeKy5gY(raldaDex ae, AekZWy wb)
        {
            AevQbV = ae;
            Ae0j7bb4y = wb;
            AeJJB5g = Ae0j7bb4y.Ae2vW3xw;
        }

        /// <summary>
        /// Returns false when cancelled, when AevQbV.Aejbyq holds a message (which is shown), or
        /// when the workbook load returns anything non-null; true only when the load returns null.
        /// Clear runs after the cancel check, so state is reset even when the later checks fail.
        /// </summary>
        internal async Task<bool> Aekv4y7v(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return false;
            Clear();

            if (!string.IsNullOrEmpty(AevQbV.Aejbyq))
            {
                raldaDex.AevQbV.AeJ7b5g8b(AevQbV.Aejbyq);
                return false;
            }

            raldaDex.AevQbV.AeJ7b5g8b(raldaDex.g[101]);
            if (await Ae0j7bb4y.Aekv4y7v(true, cts) != null) return false;

            return true;
        }

        #endregion

        #region TaskPane

        /// <summary>
        /// Creates the pane once and selects the first function from AeQqBK, or clears the
        /// selection with null when there are none. Width comes from the AekBQx setting under
        /// g[102], else 335. Exceptions are caught; if one is thrown after CreateCustomTaskPane,
        /// AeqXBx stays set and later calls return early.
        /// </summary>
        internal void AeqKv6g()
        {
            if (AeqXBx != null) return;
            try
            {
                AexK7x6z pane = new AexK7x6z(this);

                AeqXBx = CustomTaskPaneFactory.CreateCustomTaskPane(pane, @"PririTia");
                var content = pane.Content;
                var functions = Ae0j7bb4y.AeQqBK();
                if (functions.Count > 0)
                    AeqxZ5g(functions[0]);
                else
                    Ae5qkk(null);

                if (AevQbV.AekBQx.ContainsKey(raldaDex.g[102]))
                    AeqXBx.Width = Convert.ToInt32(AevQbV.AekBQx[raldaDex.g[102]]);
                else
                    AeqXBx.Width = 335;
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
        }

        #endregion TaskPane

        #region WP Repositoty
        /// <summary>
        /// Returns an empty dictionary when cancelled, otherwise whatever AeQ6bzk yields.
        /// </summary>
        internal async Task<Dictionary<string, string>> Aevyy(AekZWy.Ae7xY4qX kind, string key, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return [];
            return await Ae0j7bb4y.AeQ6bzk(cts);
        }

        /// <summary>
        /// Ae6y4xv has to run as an Excel macro, so it is queued; the event wakes this task after
        /// the macro stores the message. A non-empty message is also shown as status.
        /// </summary>
        internal async Task<string> Aeqjj1w(CancellationTokenSource cts)
        {
            SelectedSheet = "ᴁ Step Results";
            string message = null;
            var are = new AsyncAutoResetEvent(false);
            ExcelAsyncUtil.QueueAsMacro(
                () =>
                {
                    message = Ae0j7bb4y.Ae6y4xv();
                    are.Set();
                });

            await are.WaitAsync(cts.Token);
            if (!string.IsNullOrEmpty(message)) AevQbV.AeJ7b5g8b(message);
            return message;
        }
        /// <summary>
        /// Takes the sheet from AeJkW2z, e.g. "Data!A1" gives "Data"; with no '!' or a null value
        /// SelectedSheet becomes null. Returns the bool from Ae3qBkW, run as a queued macro.
        /// </summary>
        internal async Task<bool> Ae7qB8ky(CancellationTokenSource cts)
        {
            // Select last sheet modified
            if (Ae0j7bb4y.AeJkW2z is not null && Ae0j7bb4y.AeJkW2z.Contains('!'))
            {
                var sheetName = Ae0j7bb4y.AeJkW2z.Substring(0, Ae0j7bb4y.AeJkW2z.IndexOf('!'));
                    SelectedSheet = sheetName;
            }
            else
            {
                SelectedSheet = null;
            }

            var result = false;
            var are = new AsyncAutoResetEvent(false);
            ExcelAsyncUtil.QueueAsMacro(
                () =>
                {
                    result = Ae0j7bb4y.Ae3qBkW();

                    are.Set();
                });
            await are.WaitAsync(cts.Token);
            return result;
        }

        #endregion

        internal bool IsBusy { get; set; }

        /// <summary>
        /// While AevQbV.AevVq1b equals raldaDex.Ae9v9qw6y, the setter ignores the value and keeps
        /// Query.
        /// </summary>
        internal Ae2x1wXx AejJw7z
        {
            get => Aexyj3x;
            set
            {
                if (AevQbV.AevVq1b == raldaDex.Ae9v9qw6y)
                {
                    Aexyj3x = Ae2x1wXx.Query;
                    return;
                }

                Aexyj3x = value;
            }
        }

        /// <summary>
        /// Always returns true.
        /// </summary>
        public bool Aek8bY(List<string> AekGKq)
        {
            AeqJ8jv = AekGKq;
            return true;
        }

        #region Ribbon

        /// <summary>
        /// AeqK8wq calls this with the run's error or g[109] when there is none.
        /// </summary>
        internal void AeQXX3j(string value)
        {
            Ae4vQb(value);
        }

        internal void Ae3q6zx3y(bool enabled)
        {
        }

        private void Aej8xB(bool enabled)
        {
            AejY = enabled;
        }

        #endregion Ribbon

        #region Helpers

        /// <summary>
        /// When raldaDex.AeXVb0y is set the work runs at once; otherwise it is queued as an Excel
        /// macro and runs after the caller returns.
        /// </summary>
        internal void AeQkx()
        {
            if (raldaDex.AeXVb0y)
            {
                Aeqz();
                return;
            }

            ExcelAsyncUtil.QueueAsMacro(
                () =>
                {
                    Aeqz();
                });
        }

        /// <summary>
        /// Same run-now-or-queue rule as AeQkx, applied to Aey3j.
        /// </summary>
        internal void AevQ6v()
        {
            if (raldaDex.AeXVb0y)
            {
                Aey3j();
                return;
            }

            ExcelAsyncUtil.QueueAsMacro(
                () =>
                {
                    Aey3j();
                });
        }

        /// <summary>
        /// Same rule for Ae5qkk; AeJZvJ passes null to clear the selection.
        /// </summary>
        internal void AeWQ0k(string name)
        {
            if (raldaDex.AeXVb0y)
            {
                Ae5qkk(name);
                return;
            }

            ExcelAsyncUtil.QueueAsMacro(
                () =>
                {
                    Ae5qkk(name);
                });
        }

        /// <summary>
        /// Schedules Aez as a macro about 500 ms later. A non-forced call made while one is pending
        /// returns without scheduling, e.g. two clicks 100 ms apart give a single refresh. A forced
        /// call always schedules and, through the finally block, also clears the flag.
        /// </summary>
        internal void Ae9g(bool force)
        {
            if (!force)
            {
                if (Ae9jQx4j) return;
                Ae9jQx4j = true;
            }

            Task.Delay(500).ContinueWith(_ =>
                ExcelAsyncUtil.QueueAsMacro(
                    () =>
                    {
                        try
                        {
                            Aez();
                        }
                        finally
                        {
                            Ae9jQx4j = false;
                        }
                    }));
        }

        #region Ribbon Buttons

        /// <summary>
        /// Replaces the step set, enables AejY only when it has functions, then calls AevQbV.AeVgW.
        /// </summary>
        internal void AeX7zg1v(Ae4vQwW value)
        {
            Ae2q6x5w5w = value;
            Aej8xB(Ae2q6x5w5w.Function.Count > 0);
            AevQbV.AeVgW();
        }

        /// <summary>
        /// Order: run flag off, tables back to the default, step lists and selection reset (which
        /// may queue macros), then the cache emptied.
        /// </summary>
        internal void Clear()
        {
            AeKxGB = false;
            Ae3j0gQV();
            AeJZvJ();
            AejGqZ.Clear();
        }

        /// <summary>
        /// Drops all step lists and sets the index back to append; the selection reset and the
        /// AevQ6v call may run now or be queued.
        /// </summary>
        private void AeJZvJ()
        {
            Aej7z6gw = null;
            AeJW1ww.Clear();
            Aeyjw = -1;
            AeWQ0k(null);
            AevQ6v();
        }

        /// <summary>
        /// Leaves exactly one table, keyed "ᴁ Current Table".
        /// </summary>
        internal void Ae3j0gQV()
        {
            AeKXw1b.Clear();
            AeKXw1b.Add("ᴁ Current Table", new aeTable(this));
        }

        internal void AejWYj()
        {
            AejGqZ.Clear();
        }

        /// <summary>
        /// Returns g[327] for a name in Ae1qK7yZ but not in AeQk1yQ. Otherwise it loads the
        /// target's stored steps and compares the name with the last stored function. A match asks
        /// to continue and keeps the steps; a mismatch asks to replace and starts an empty Ae4vQwW.
        /// Any answer but "OK" returns null. Exceptions become "!Error " + g[348] + the message.
        /// </summary>
        private async Task<string> Ae6qkwj(string functionName, string targetName, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return null;
            string err = null;
            if (Ae1qK7yZ.Contains(functionName) && !AeQk1yQ.Contains(functionName))
                err = raldaDex.g[327];
            else
            {
                try
                {
                    Clear();

                    var steps = Ae0j7bb4y.Ae2j6z7xW(targetName);
                    var functions = raldaDex.Clone(steps.Function);
                    var lastFunction = functionName;

                    if (functions != null && functions.Count > 0)
                    {
                        var last = functions.Last();
                        // Removes as many leading characters as g[151] has, to get the bare
                        // function name.
                        if (!string.IsNullOrEmpty(last))
                            lastFunction = last.Substring(raldaDex.g[151].Length);
                        if (lastFunction == functionName) // Same function, prompt to continue
                        {
                            if (await raldaDex.AevQbV.AeQwXQ(raldaDex.g[346], cts) != "OK") return null;
                        }
                        else // Different function, prompt to replace
                        {
                            if (await raldaDex.AevQbV.AeQwXQ(raldaDex.g[347], cts) != "OK") return null;
                            steps = new Ae4vQwW();
                        }
                    }

                    // Results are stored even when AeVgZ3b carries an error, as long as the result
                    // has functions.
                    var result = await AeV7g0x(functionName, steps, targetName, cts);

                    // Check for errors
                    if (!string.IsNullOrEmpty(result.AeVgZ3b))
                    {
                        err = result.AeVgZ3b;
                    }

                    var resultFunctions = result.Function;
                    if (resultFunctions != null && resultFunctions.Count > 0)
                    {
                        raldaDex.AevQbV.AeJ7b5g8b(raldaDex.g[301]);
                        await Ae0j7bb4y.Ae3qzqw(targetName, result, cts);
                    }
                }
                catch (Exception ex)
                {
                    err = "!Error " + raldaDex.g[348] + ex.Message;
                }
            }

            return err;
        }

        /// <summary>
        /// Runs one function as a new step block. When g[349] is given the index resets to append.
        /// Before adding, pending blocks are evaluated if the index is -1. New steps come from
        /// Ae3jwJ7k and are stored and saved before evaluation. Cancellation with no other error
        /// yields g[48], and exceptions yield "!Error " + g[351] + the message.
        /// </summary>
        private async Task<string> AeqK8wq(string functionName, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return null;
            string err = null;

            try
            {
                AeKxGB = true;
                if (functionName == raldaDex.g[349])
                {
                    Aeyjw = -1;
                    AeQkx();
                }

                if (Aeyjw == -1 && AeJW1ww.Count > 0)
                {
                    var index = await Aex8b();
                    // With three blocks and Aex8b giving -1, index 2 evaluates up to the last
                    // block.
                    if (index == -1) index = AeJW1ww.Count - 1;
                    err = await AeJjV(index, cts); // Evaluate previous nodes
                    if (cts.IsCancellationRequested && string.IsNullOrEmpty(err))
                        err = raldaDex.g[48];
                    AeQkx();
                }
                // An error from evaluating earlier blocks stops the run before new steps are
                // built.
                if (!string.IsNullOrEmpty(err)) return err;

                var steps = await Ae3jwJ7k(functionName, null, cts);
                if (steps != null && steps.Count > 0)
                {
                    var endNodeFunction = steps[0];
                    // An empty first step ends the run with the current err, which is null here.
                    if (string.IsNullOrEmpty(endNodeFunction))
                        return err;

                    // A single step starting with '!' is an error text, returned without storing
                    // anything.
                    if (endNodeFunction.StartsWith(char.ToString('!')) && steps.Count == 1)
                    {
                        err = endNodeFunction;
                        steps.Clear();
                        return err;
                    }

                    if (endNodeFunction.StartsWith("FUNCTION ", StringComparison.OrdinalIgnoreCase))
                        endNodeFunction = endNodeFunction.Substring("FUNCTION ".Length);

                    // A first step starting with g[350] moves the index to 0, so the block is
                    // inserted ahead of all others.
                    if (endNodeFunction.StartsWith(raldaDex.g[350]))
                        Aeyjw = 0;

                    // E.g. with index 0 and two blocks the new block becomes the first; with -1 or
                    // an index past the end it is appended.
                    if (Aeyjw == -1 || Aeyjw >= AeJW1ww.Count)
                        AeJW1ww.Add(steps);
                    else
                        AeJW1ww.Insert(Aeyjw, steps);

                    await Ae0j7bb4y.Aeqj0xB(Aej7z6gw, AeJW1ww, cts);
                    await Ae0j7bb4y.Aew8g3g(cts); // Save before executing

                    AeqxZ5g(Aej7z6gw);

                    // Evaluates from Aeyjw, which stays -1 when the block was appended.
                    err = await AeJjV(Aeyjw, cts);
                    if (cts.IsCancellationRequested && string.IsNullOrEmpty(err))
                        err = raldaDex.g[48];
                    AeQXX3j(err ?? raldaDex.g[109]);
                    return err;
                }

                // Reached when Ae3jwJ7k gives no steps; this is reported as g[48].
                err = raldaDex.g[48];
                AeQkx();
            }
            catch (Exception ex)
            {
                err = "!Error " + raldaDex.g[351] + ex.Message;
            }

            return err;
        }

        /// <summary>
        /// Loads every function, then for each name clears state and evaluates its stored steps
        /// with Ae7jZXY, stopping at the first error. If all pass, it saves and runs each function
        /// not starting with g[180] through AejZJx; errors starting with g[107] are ignored there.
        /// The error is returned as "context/lastStep/error".
        /// </summary>
        internal async Task<string> Ae2w1yv(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return null;
            string err = null;
            string context = null;
            string lastStep = null;

            await Ae0j7bb4y.AeYG6w(cts); // Load all functions

            var names = Ae0j7bb4y.Ae6j2zXB();
            foreach (var name in names)
            {
                context = raldaDex.g[318] + name;
                Clear();

                var steps = Ae0j7bb4y.Ae2j6z7xW(name);
                if (steps.Function.Count > 0)
                {
                    raldaDex.AevQbV.AeJ7b5g8b(raldaDex.g[319] + name);

                    // A cancel seen before a name's steps run reports g[316] plus that name.
                    if (cts.IsCancellationRequested)
                    {
                        err = raldaDex.g[316] + name;
                        break;
                    }

                    err = await Ae7jZXY(steps, cts);
                    if (cts.IsCancellationRequested)
                        err = raldaDex.g[48];

                    if (!string.IsNullOrEmpty(err))
                    {
                        // Every path in this block ends the loop; lastStep is kept only when the
                        // last step starts with g[151], and then its first five characters are
                        // removed.
                        if (steps.Function.Count <= 0) break;
                        lastStep = steps.Function[^1];
                        if (string.IsNullOrEmpty(lastStep) ||
                            !lastStep.StartsWith(raldaDex.g[151])) break;
                        lastStep = lastStep.Substring(5);
                        break;
                    }
                }
            }

            if (string.IsNullOrEmpty(err))
            {
                await Ae0j7bb4y.Aew8g3g(cts); // Save changes - doing this may save other functions we did not test, but they should be good anyways
                var functions = Ae0j7bb4y.AeQqBK();
                foreach (var function in functions)
                {
                    if (!string.IsNullOrEmpty(function) &&
                        !function.StartsWith(raldaDex.g[180]))
                    {
                        context = raldaDex.g[314] + function;
                        Clear();
                        raldaDex.AevQbV.AeJ7b5g8b(raldaDex.g[315] + function);
                        if (cts.IsCancellationRequested)
                        {
                            err = raldaDex.g[316] + function;
                            break;
                        }

                        err = await AejZJx(function, cts);
                        if (cts.IsCancellationRequested)
                            err = raldaDex.g[316] + function;
                        if (!string.IsNullOrEmpty(err) &&
                            err.StartsWith(raldaDex.g[107])) err = null;
                    }

                    if (!string.IsNullOrEmpty(err))
                        break;
                }
            }

            // A null lastStep adds nothing, e.g. context "X" with error "E" gives "X//E".
            if (!string.IsNullOrEmpty(err))
                err = context + '/' + lastStep + '/' + err;

            if (!string.IsNullOrEmpty(err))
                AejZwy.Add(err);

            // Reports every collected error under g[352], then empties the list for the next run.
            raldaDex.AeqWXY(raldaDex.g[352], AejZwy?.ToArray());
            AejZwy.Clear();

            return err;
        }

        /// <summary>
        /// Returns results unchanged when cancelled. An expression that is empty, has no '.', or
        /// starts with '.' (e.g. "abc" or ".abc") gets a new list holding only the g[359] message,
        /// not the given results. Otherwise a null results list is replaced by a new one before
        /// AeQXq3x runs.
        /// </summary>
        private async Task<List<string>> Aex5bV(string expression, List<string> results,
            CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return results;
            var errors = new List<string>();

            if (string.IsNullOrEmpty(expression) ||
                !expression.Contains('.') ||
                expression.StartsWith(char.ToString('.')))
            {
                var message = raldaDex.g[359] + expression;
                errors.Add(message);
                return errors;
            }

            try
            {
                // When the expression starts with g[360] followed by '.', each g[361] in it is
                // replaced by '.'; exceptions here are ignored.
                if (expression.StartsWith(raldaDex.g[360] +
                                         '.'))
                    expression = expression.Replace(raldaDex.g[361], char.ToString('.'));
            }
            catch
            {
                // ignore
            }

            results ??= new List<string>();

            return await AeQXq3x(expression, results, cts);
        }

        #endregion Ribbon Buttons

        #region Functions

        /// <summary>
        /// Maps a string to an AeJV7vx value by exact, case-sensitive ordinal comparison, first
        /// match winning. Null, empty or unmatched input gives Ae8vgZ3z.
        /// </summary>
        public static AeJV7vx Ae8jZZZ(string value)
        {
            if (string.IsNullOrEmpty(value))
                return AeJV7vx.Ae8vgZ3z;

            if (value.Equals(raldaDex.g[369], StringComparison.Ordinal))
                return AeJV7vx.Ae0vjb7g;
            if (value.Equals(raldaDex.g[370], StringComparison.Ordinal))
                return AeJV7vx.AeXKgB;
            if (value.Equals(raldaDex.g[371], StringComparison.Ordinal))
                return AeJV7vx.AeKQwq;
            if (value.Equals(raldaDex.g[372], StringComparison.Ordinal))
                return AeJV7vx.AeK7vqq;
            if (value.Equals(raldaDex.g[373], StringComparison.Ordinal))
                return AeJV7vx.Ae0kvQX;
            if (value.Equals(raldaDex.g[374], StringComparison.Ordinal))
                return AeJV7vx.AeJ0y1vj;
            if (value.Equals(raldaDex.g[375], StringComparison.Ordinal))
                return AeJV7vx.AeQ6ygq;
            if (value.Equals(raldaDex.g[376], StringComparison.Ordinal))
                return AeJV7vx.Aex4kgG;
            if (value.Equals(raldaDex.g[377], StringComparison.Ordinal))
                return AeJV7vx.Aej5x7k8x;
            if (value.Equals(raldaDex.g[378], StringComparison.Ordinal))
                return AeJV7vx.AeJy5v5q;
            if (value.Equals(raldaDex.g[379], StringComparison.Ordinal))
                return AeJV7vx.AeJGY9y;
            if (value.Equals(raldaDex.g[380], StringComparison.Ordinal))
                return AeJV7vx.AeJG1w6z;
            if (value.Equals(raldaDex.g[381], StringComparison.Ordinal))
                return AeJV7vx.AexWXk;
            if (value.Equals(raldaDex.g[382], StringComparison.Ordinal))
                return AeJV7vx.Ae5jVKz;
            if (value.Equals(raldaDex.g[383], StringComparison.Ordinal))
                return AeJV7vx.AeJgWv;
            if (value.Equals(raldaDex.g[384], StringComparison.Ordinal))
                return AeJV7vx.Ae1xjqv;
            if (value.Equals(raldaDex.g[385], StringComparison.Ordinal))
                return AeJV7vx.Ae5xJQ8b;
            if (value.Equals(raldaDex.g[386], StringComparison.Ordinal))
                return AeJV7vx.AejVK3q;
            if (value.Equals(raldaDex.g[387], StringComparison.Ordinal))
                return AeJV7vx.Ae1q5vG1j;
            if (value.Equals(raldaDex.g[388], StringComparison.Ordinal))
                return AeJV7vx.AeqG1w9b;
            if (value.Equals(raldaDex.g[389], StringComparison.Ordinal))
                return AeJV7vx.AeJ7qbj;
            if (value.Equals(raldaDex.g[390], StringComparison.Ordinal))
                return AeJV7vx.AeJ0qb9x;
            if (value.Equals(raldaDex.g[391], StringComparison.Ordinal))
                return AeJV7vx.AeqG1w7y;
            if (value.Equals(raldaDex.g[392], StringComparison.Ordinal))
                return AeJV7vx.AeQQXW;
            if (value.Equals(raldaDex.g[393], StringComparison.Ordinal))
                return AeJV7vx.AeJGW2j;
            if (value.Equals(raldaDex.g[394], StringComparison.Ordinal))
                return AeJV7vx.AeJqbK;
            if (value.Equals(raldaDex.g[395], StringComparison.Ordinal))
                return AeJV7vx.AeQ1g9wv;
            if (value.Equals(raldaDex.g[396], StringComparison.Ordinal))
                return AeJV7vx.AeqJy6g;

            return AeJV7vx.Ae8vgZ3z;
        }

        #endregion

        #endregion Helpers
    }
}
