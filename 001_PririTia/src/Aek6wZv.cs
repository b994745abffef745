/*
 * Per-workbook controller for an Excel-DNA add-in. It holds one workbook's state: the task pane,
 * the active table, the per-table step history, the lookup values and the collected messages. It
 * sits between the pane view, the workbook wrapper AejbWx and the shared raldaDex instance. Work
 * that touches the Excel object model is handed to ExcelAsyncUtil.QueueAsMacro, and async callers
 * that need the outcome wait on an AsyncAutoResetEvent that the queued delegate sets. Recording a
 * command replays history up to a chosen point, inserts the new steps, saves them and re-runs from
 * there. Export walks script ranges and then tables, and stops at the first error.
 */
using System;
using System.Threading;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using System.Linq;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Media;
using Path = System.IO.Path;
using ExcelDna.Integration;
using ExcelDna.Integration.CustomUI;

namespace PririTia
{
    public partial class Aek6wZv : INotifyPropertyChanged
    {
        /// <summary>
        /// Null until Ae6qky6q creates the pane. Aeyzj sets it back to null when showing or hiding
        /// throws, so the next show builds a new pane.
        /// </summary>
        internal CustomTaskPane Ae7qXYX = null;
        /// <summary>
        /// Set true only after the pane has actually been made visible; every other path through
        /// Aeyzj leaves it false.
        /// </summary>
        internal bool Ae1jqzk = false;  // isVisible
        private string AeXYKw = null;
        /// <summary>
        /// Debounce flag for AeG: while a non-forced refresh is pending, further non-forced calls
        /// return at once, and the queued delegate clears it in a finally block.
        /// </summary>
        private bool Ae5jQV1x = false;  // isFormulaChange
        internal raldaDex Ae1v5qyK = null;
        internal AeKqzz AejbWx = null;
        internal bool Ae9j2xz1q = true;  // ShouldSave()
        internal string Aej4jG9z = null;  // WorkbookID
        internal string AeJQQ4g = null;   // Active Table
        /// <summary>
        /// Filled with the composed error during export (Ae6wy1y), handed to raldaDex.AeQwVv as an
        /// array, then emptied.
        /// </summary>
        internal List<string> Ae0jqzw = new List<string>(); // messages
        /// <summary>
        /// Each entry is one recorded list of steps; entries are appended, or inserted at AeyX3z,
        /// and the whole list is saved through AejbWx.Ae3qJk2x.
        /// </summary>
        internal List<List<string>> Ae8jGZX = new List<List<string>>(); // FunctionHistory
        /// <summary>
        /// The value -1 means new steps go at the end. Any value from 0 up to the count minus one
        /// is where Aeq0kG1x inserts the next steps.
        /// </summary>
        internal int AeyX3z = -1; // FunctionHistoryIndex
        internal string AejQjZ = null; // SCRIPT for button
        internal bool Ae7k9kZv = false;  // Recording
        private DateTime AeXk1bg = DateTime.Now;  // Last Tick for mouseover
        private string Ae8bz = null;  // Last Tick SelectionAddress
        private string AeJBX = null;  // Last Tick WorksheetName
        private string AeQjB = null;
        private DateTime AeJJ5gx = DateTime.Now;

        /// <summary>
        /// Ae7jgj9g resets this to a single entry keyed "ᴁ Current Table", so after Clear the
        /// dictionary is never empty.
        /// </summary>
        internal Dictionary<string, aeTable> Aek3x1gV { get; set; } = new Dictionary<string, aeTable>();
        /// <summary>
        /// Checked together with AeQKWj in AeQKgK: a command in AeQKWj that is missing here is
        /// refused. Commands listed in both, such as GET CONN or SCRIPT LINE, are allowed through.
        /// </summary>
        private List<string> AeQ2kWx = new List<string>() // Functions during Task.Run() (async) cannot access Excel Object Model
        {
            raldaDex.g[525], // GET CONN
            raldaDex.g[524], // GET COL
            raldaDex.g[526], // GET CONNECTION
            raldaDex.g[527], // GET SERVER
            raldaDex.g[528], // GET DATA
            raldaDex.g[529], // GET DATA FRAME
            raldaDex.g[523], // GET FIELD
            raldaDex.g[530]  // SCRIPT LINE
        };
        /// <summary>
        /// A command found here but not in AeQ2kWx makes AeQKgK return raldaDex.g[323] before any
        /// work is done.
        /// </summary>
        private List<string> AeQKWj = new List<string>() // Functions that need ExcelAsyncUtil.QueueAsMacro() (async)
        {
            raldaDex.g[531], // GOTO   
            raldaDex.g[532], // USE WORKBOOK
            raldaDex.g[530], // SCRIPT LINE
            raldaDex.g[525], // GET CONN
            raldaDex.g[533], // ATTRIBUTES

            raldaDex.g[534], // FORMULA TO SCRIPT
            raldaDex.g[535], // SELECT TABLE
            raldaDex.g[536], // COLOR TABLE
            raldaDex.g[537], // SET FORMAT
            raldaDex.g[538], // SET HEADER ALIGN
            raldaDex.g[526], // GET CONNECTION
            raldaDex.g[539], // EXCEL COPY
            raldaDex.g[540], // POWERQUERY COPY
            raldaDex.g[541], // DUCKDB COPY
            raldaDex.g[542], // SQLSERVER COPY
            raldaDex.g[543], // MYSQL COPY
            raldaDex.g[524], // GET COL
            raldaDex.g[544], // EXCEL EXCEL
            raldaDex.g[545], // POWERQUERY EXCEL
            raldaDex.g[546], // DUCKDB EXCEL
            raldaDex.g[547], // SQLSERVER EXCEL
            raldaDex.g[345], // UP TO

            raldaDex.g[548], // EXCEL POWERQUERY
            raldaDex.g[549], // POWERQUERY POWERQUERY
            raldaDex.g[550], // DUCKDB POWERQUERY
            raldaDex.g[551], // SQLSERVER POWERQUERY
            raldaDex.g[527], // GET SERVER
            raldaDex.g[552], // EXCEL SQLSERVER
            raldaDex.g[553], // POWERQUERY SQLSERVER
            raldaDex.g[554], // DUCKDB SQLSERVER
            raldaDex.g[528], // GET DATA
            raldaDex.g[555], // EXCEL MYSQL
            raldaDex.g[556], // POWERQUERY MYSQL
            raldaDex.g[557], // DUCKDB MYSQL
            raldaDex.g[558], // SQLSERVER MYSQL
            raldaDex.g[559], // MYSQL MYSQL
            raldaDex.g[560], // Executed in BOTH Excel and MySql
            raldaDex.g[529], // GET DATA FRAME
            raldaDex.g[523], // GET FIELD
        };
        /// <summary>
        /// Emptied by both Clear and Ae0jww5v.
        /// </summary>
        public Dictionary<string, object> AeJGJ2k { get; set; } = new Dictionary<string, object>(); // lookup

        public ObservableCollection<AexqJk> Ae2q1z4kX { get; set; } = new ObservableCollection<AexqJk>();
        private string AeXZB4z = raldaDex.g[112]; // formula
        private string Aevk0vx = raldaDex.g[113];
        private ObservableCollection<string> Aeq2g0b = new ObservableCollection<string>();
        private Brush AebQ = Brushes.WhiteSmoke; // FormulaBackground
        public List<string> Ae4jYzk = new List<string>();
        public List<string> Ae4q6jxJ = new List<string>();
        /// <summary>
        /// Replaced wholesale by Ae4xQZb, which also derives Aej9y from whether it has any
        /// functions.
        /// </summary>
        internal AevqgB AeQ7kZ5z = new AevqgB();
        private Ae6x1wXg Ae8xyxK = Ae6x1wXg.Query;
        private string Ae5kXb5q { get => AeXYKw; set => AeXYKw = value; }
        internal string SelectedSheet { get; set; }
        private bool Aej8x = false;
        private bool Aeq5v = false;
        /// <summary>
        /// Builds its own workbook wrapper from the interop workbook, then copies the wrapper's
        /// Aevwkg into Aej4jG9z. The boolean parameter is not read here.
        /// </summary>
        internal Aek6wZv(raldaDex ae, Microsoft.Office.Interop.Excel._Workbook wb, bool unused)
        {
            Ae1v5qyK = ae;
            AejbWx = new AeKqzz(this, wb);
            Aej4jG9z = AejbWx.Aevwkg;
        }
        /// <summary>
        /// Takes an existing wrapper instead of building one; Aej4jG9z is copied from it the same
        /// way.
        /// </summary>
        internal Aek6wZv(raldaDex ae, AeKqzz wb)
        {
            Ae1v5qyK = ae;
            AejbWx = wb;
            Aej4jG9z = AejbWx.Aevwkg;
        }
        /// <summary>
        /// Returns false when cancelled, and false after showing Ae1v5qyK.Aejb9wy if that text is
        /// non-empty. Otherwise it shows g[101] and delegates to the wrapper's Aek3v1wZ, returning
        /// true only when that call gives back a null error string. Clear runs before either check,
        /// so state is reset even on the early-false path.
        /// </summary>
        internal async Task<bool> Aek3v1wZ(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return false;
            Clear();
            if (!string.IsNullOrEmpty(Ae1v5qyK.Aejb9wy))
            {
                raldaDex.Ae1v5qyK.Ae4jy5qj(Ae1v5qyK.Aejb9wy);
                return false;
            }

            raldaDex.Ae1v5qyK.Ae4jy5qj(raldaDex.g[101]);
            string err = await AejbWx.Aek3v1wZ(true, cts);
            if (err != null) return false;
            return true;
        }
        internal Ae6x1wXg Aej8x0zJ
        {
            get { return Ae8xyxK; }
            set 
            { 
                // While Ae1v5qyK.Aevvj9b equals raldaDex.AeVqg4v, any assignment is overridden
                // with Query, so callers cannot rely on reading back the value they set.
                if (Ae1v5qyK.Aevvj9b == raldaDex.AeVqg4v)
                {
                    // export cannot query (should be disabled)
                    Ae8xyxK = Ae6x1wXg.Query;
                    return;
                }
                Ae8xyxK = value; 
            }
        }
        /// <summary>
        /// The whole body runs later inside Excel's macro context, so the caller returns before the
        /// pane changes. A show request creates the pane lazily. A hide request, a failed creation
        /// or any exception leaves Ae1jqzk false.
        /// </summary>
        internal void Aeyzj(bool show)
        {
            ExcelAsyncUtil.QueueAsMacro(delegate ()
            {
                try
                {
                    if (show)
                    {
                        if (Ae7qXYX == null) Ae6qky6q();

                        if (Ae7qXYX != null)
                        {
                            Ae7qXYX.Visible = true;
                            Ae1jqzk = true;
                            return;
                        }
                    }
                    else
                    {
                        if (Ae7qXYX != null) Ae7qXYX.Visible = false;
                    }
                }
                catch
                {
                    // An exception here means the pane can no longer be used; dropping the
                    // reference lets Ae6qky6q build a fresh one on the next show.
                    Ae7qXYX = null; // taskPane was released
                }
                Ae1jqzk = false;
            });
        }

        /// <summary>
        /// Returns early if a pane exists. Otherwise it creates the view, wraps it in a pane titled
        /// "PririTia" and loads history for the first table, or runs AeQ2kv(null) when the workbook
        /// has none. It then sets the width. Exceptions are swallowed, so callers check Ae7qXYX
        /// afterwards.
        /// </summary>
        internal void Ae6qky6q()
        {
            if (Ae7qXYX != null) return;  // task pane already created

            try
            {
                Aex9kK4j view = new Aex9kK4j(this);
                Ae7qXYX = CustomTaskPaneFactory.CreateCustomTaskPane(view, "PririTia");
                var eh = view.Content; // element host must exist before later use
                var tables = AejbWx.AeqqYz();
                if (tables.Count > 0) Ae4qxQ4v(tables[0]);
                else AeQ2kv(null);
                // The width comes from the stored setting under key g[102] converted to int, and
                // falls back to 335 when that key is absent.
                if (Ae1v5qyK.AeKBJQ.ContainsKey(raldaDex.g[102])) Ae7qXYX.Width = System.Convert.ToInt32(Ae1v5qyK.AeKBJQ[raldaDex.g[102]]);
                else Ae7qXYX.Width = 335;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns an empty dictionary when cancelled; otherwise the result comes from
        /// AejbWx.AeQBqG, whatever kind and text are passed.
        /// </summary>
        internal async Task<Dictionary<string, string>> AeV5y0g(AeKqzz.Ae3x5y5j0k kind, string text, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return new Dictionary<string, string>();
            return await AejbWx.AeQBqG(cts); // for TextBox dropdown
        }
        /// <summary>
        /// Sets SelectedSheet to the step-results sheet name, then runs AejbWx.AeYX7y in macro
        /// context. It reports and returns that call's error string, which is null or empty on
        /// success.
        /// </summary>
        internal async Task<string> AeQj4xv(CancellationTokenSource cts)
        {
            SelectedSheet = "ᴁ Step Results";
            string err = null;
            AsyncAutoResetEvent are = new AsyncAutoResetEvent(false);

            ExcelAsyncUtil.QueueAsMacro(delegate ()
            {
                err = AejbWx.AeYX7y();
                are.Set();
            });

            // QueueAsMacro returns immediately, so this wait is what keeps err from being read
            // before the macro has set it.
            await are.WaitAsync(cts.Token);
            if (!string.IsNullOrEmpty(err)) Ae1v5qyK.Ae4jy5qj(err);
            return err;
        }
        /// <summary>
        /// SelectedSheet becomes the text before the first '!' of Ae8j0vZ3j, e.g. "Sheet1!A1" gives
        /// "Sheet1", or null when there is no '!'. It then waits for AejbWx.Ae9qbbx to run in macro
        /// context and returns its result.
        /// </summary>
        internal async Task<bool> Ae3q6b8bj(CancellationTokenSource cts)
        {
            if (AejbWx.Ae8j0vZ3j != null && AejbWx.Ae8j0vZ3j.Contains('!'))
            {
                var s = AejbWx.Ae8j0vZ3j.Substring(0, AejbWx.Ae8j0vZ3j.IndexOf("!"));
                SelectedSheet = s;
            }
            else SelectedSheet = null;

            bool ok = false;
            AsyncAutoResetEvent are = new AsyncAutoResetEvent(false);

            ExcelAsyncUtil.QueueAsMacro(delegate ()
            {
                ok = AejbWx.Ae9qbbx();
                are.Set();
            });

            await are.WaitAsync(cts.Token);
            return ok;
        }
        /// <summary>
        /// Stores the caller's list reference itself, not a copy, and always reports true.
        /// </summary>
        public bool AeK8b7g(List<string> Ae1k7gk1w)
        {
            Ae4q6jxJ = Ae1k7gk1w;
            return true;
        }
        internal void AeqX1kX(string value)
        {
            Aev5qw(value);
        }
        internal void AeQ4zk4j(bool value)
        {
        }
        private void Ae1jXY(bool value)
        {
            Aej9y = value;
        }
        /// <summary>
        /// When raldaDex.AexVY1g is set, Ae7qZ runs immediately on this thread; otherwise it is
        /// queued to Excel's macro context. Ae2vQ0y and AeWQ8y follow the same pattern.
        /// </summary>
        internal void Ae2q7kk()
        {
            if (raldaDex.AexVY1g)
            {
                Ae7qZ();
                return;
            }

            ExcelAsyncUtil.QueueAsMacro(delegate()
            {
                Ae7qZ();
            });
        }
        internal void Ae2vQ0y()
        {
            if (raldaDex.AexVY1g)
            {
                Aeyj();
                return;
            }

            ExcelAsyncUtil.QueueAsMacro(delegate()
            {
                Aeyj();
            });
        }
        internal void AeWQ8y(string tableName)
        {
            if (raldaDex.AexVY1g)
            {
                AeQ2kv(tableName);
                return;
            }

            ExcelAsyncUtil.QueueAsMacro(delegate()
            {
                AeQ2kv(tableName);
            });
        }
        /// <summary>
        /// Schedules Ae8z about 500 ms later in macro context. Non-forced calls set the flag first,
        /// so e.g. three non-forced calls inside that window produce one Ae8z run. A forced call
        /// always schedules a run and does not check the flag, but its run still clears the flag.
        /// </summary>
        internal void AeG(bool force)
        {
            if (!force)
            {
                if (Ae5jQV1x) return;
                Ae5jQV1x = true;
            }

            Task.Delay(500).ContinueWith(t =>
                ExcelAsyncUtil.QueueAsMacro(
                delegate ()
                {
                    try
                    {
                        Ae8z();
                    }
                    finally
                    {
                        Ae5jQV1x = false;
                    }
                }));
        }

        /// <summary>
        /// Aej9y ends true when the new script has at least one function and false when it has
        /// none; AebzZ is then called on the shared instance.
        /// </summary>
        internal void Ae4xQZb(AevqgB value)
        {
            AeQ7kZ5z = value;

            if (AeQ7kZ5z.Function.Count > 0) Ae1jXY(true);
            else Ae1jXY(false);

            Ae1v5qyK.AebzZ();
        }
        /// <summary>
        /// Turns recording off, then resets the tables, the active table and history, and finally
        /// the lookup dictionary. The history reset also queues pane updates through AeWQ8y(null)
        /// and Ae2vQ0y.
        /// </summary>
        internal void Clear()
        {
            Ae7k9kZv = false;
            Ae7jgj9g();
            AejZY0q();
            AeJGJ2k.Clear();
        }
        private void AejZY0q()
        {
            AeJQQ4g = null;
            Ae8jGZX.Clear();
            AeyX3z = -1;
            AeWQ8y(null);
            Ae2vQ0y();
        }
        private void Ae7jgj9g()
        {
            Aek3x1gV.Clear();
            Aek3x1gV.Add("ᴁ Current Table", new aeTable(this));
        }
        internal void Ae0jww5v()
        {
            AeJGJ2k.Clear();
        }
        /// <summary>
        /// Runs a command against the script stored in a range. It refuses macro-only commands,
        /// loads the script and looks at its last step. It asks the user to confirm either keeping
        /// the history, when the last path equals the command, or starting a new script. It then
        /// executes through Ae1vG8b and writes any resulting steps back to the range. A cancelled
        /// token or any answer other than "OK" returns null.
        /// </summary>
        private async Task<string> AeQKgK(string command, string scriptRange, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return null;
            if (AeQKWj.Contains(command) && !AeQ2kWx.Contains(command)) return raldaDex.g[323];

            string err = null;
            try
            {
                Clear();
                AevqgB script = AejbWx.AeJzv7b(scriptRange);
                List<string> steps = raldaDex.Clone(script.Function);
                string lastPath = command;
                if (steps != null && steps.Count > 0)
                {
                    string lastStep = steps[steps.Count-1];
                    // Drops as many leading characters as g[151] has, leaving the path that is
                    // compared with the command.
                    if (!string.IsNullOrEmpty(lastStep)) lastPath = lastStep.Substring(raldaDex.g[151].Length);
                    if (lastPath == command)
                    {
                        // keep history. edit last path.
                        string answer = await raldaDex.Ae1v5qyK.Aeq4wk4g(raldaDex.g[342],cts);
                        if (answer != "OK") return null;
                    }
                    else
                    {
                        string answer = await raldaDex.Ae1v5qyK.Aeq4wk4g(raldaDex.g[343],cts);
                        if (answer != "OK") return null;
                        // A different command discards the loaded steps, so Ae1vG8b starts from an
                        // empty script.
                        script = new AevqgB();
                    }
                }
                AevqgB result = await Ae1vG8b(command, script, scriptRange, cts);
                // An error from execution is kept, but the resulting steps are still written back
                // when there are any.
                if (!string.IsNullOrEmpty(result.AevGqv)) err = result.AevGqv;
                List<string> k = result.Function;
                if (k != null && k.Count > 0)
                {
                    raldaDex.Ae1v5qyK.Ae4jy5qj(raldaDex.g[301]);
                    await AejbWx.AeqZ7j9j(scriptRange, result, cts);
                }
            }
            catch (System.Exception x)
            {
                // Exceptions become text that starts with "!Error ", the same form callers already
                // treat as an error string.
                err = "!Error " + raldaDex.g[344] + x?.Message;
            }
            return err;
        }
        /// <summary>
        /// Records a command into the active table's history. When appending with a non-empty
        /// history, it first asks Ae2xB for a replay point and replays to it. It then gets the
        /// steps from AeJwxW, inserts or appends them, saves, refreshes every table's history and
        /// re-runs from AeyX3z. The returned string is the error, or null or empty on success.
        /// </summary>
        private async Task<string> Aeq0kG1x(string command, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return null;
            string err = null;

            try
            {
                Ae7k9kZv = true;
                if (command == raldaDex.g[345])  // "UP TO" always appends
                {
                    AeyX3z = -1;
                    Ae2q7kk();
                }
                // Replay happens only when new steps will be appended and there is history to
                // rebuild.
                if (AeyX3z == -1 && Ae8jGZX.Count > 0)
                {
                    int historyIndex = await Ae2xB();
                    // When Ae2xB gives -1 the replay goes to the last entry, e.g. 3 entries replay
                    // to index 2.
                    if (historyIndex == -1) historyIndex = Ae8jGZX.Count - 1;
                    err = await AeJ0j1b(historyIndex, cts);
                    // A cancellation that produced no error of its own is still reported, as
                    // g[48].
                    if (cts.IsCancellationRequested && string.IsNullOrEmpty(err)) err = raldaDex.g[48];
                    Ae2q7kk();  // update FunctionHistory
                }

                if (string.IsNullOrEmpty(err))
                {

                    List<string> steps = await AeJwxW(command, null, cts);
                    if (steps != null && steps.Count > 0)
                    {
                        string firstString = steps[0];
                        // At this point err is null or empty, so an empty first step returns
                        // without touching history.
                        if (string.IsNullOrEmpty(firstString)) return err;
                        // A single step beginning with '!' is an error message, not a step; it is
                        // returned and nothing is recorded.
                        if (firstString.StartsWith(char.ToString('!')) && steps.Count == 1)
                        {
                            err = firstString;
                            steps.Clear();
                            return err;
                        }
                        // Only the local copy loses the "FUNCTION " prefix, matched
                        // case-insensitively, before the g[346] check; the stored steps keep their
                        // original text.
                        if (firstString.StartsWith("FUNCTION ",StringComparison.OrdinalIgnoreCase)) firstString = firstString.Substring("FUNCTION ".Length);
                        if (firstString.StartsWith(raldaDex.g[346])) AeyX3z = 0;  // REPLACE STEPS --> WE REPLACE AT INDEX 0
                        // An index past the end also appends, e.g. AeyX3z 5 with 3 entries adds a
                        // fourth entry.
                        if (AeyX3z == -1 || AeyX3z >= Ae8jGZX.Count) Ae8jGZX.Add(steps);  // Append history
                        else Ae8jGZX.Insert(AeyX3z, steps); // Remember Step

                        // The history is saved before other tables are cleared and the active one
                        // is reloaded, so the re-run below starts from persisted steps.
                        await AejbWx.Ae3qJk2x(AeJQQ4g, Ae8jGZX, cts); // Save

                        await AejbWx.Ae3g4z2q(cts);   // Clear FunctionHistory for other tables
                        Ae4qxQ4v(AeJQQ4g); // Fill FunctionHistory for active table

                        err = await AeJ0j1b(AeyX3z, cts);
                        if (cts.IsCancellationRequested && string.IsNullOrEmpty(err)) err = raldaDex.g[48];
                        // The pane shows the error, or g[109] when there is none.
                        AeqX1kX(err ?? raldaDex.g[109]);
                        return err;
                    }

                    // No steps from AeJwxW counts as a failure and is reported as g[48].
                    err = raldaDex.g[48];
                    Ae2q7kk(); // update FunctionHistory
                }

            }
            catch (Exception x)
            {
                err = "!Error " + raldaDex.g[347] + x?.Message;
            }

            return err;
        }
        /// <summary>
        /// Exports the workbook in two passes: first every script range that has steps, through
        /// Aej6z7vV, then every table whose name does not start with g[180], through Ae4jZ3xG. Each
        /// item begins with Clear. The first error or cancellation stops both passes. All collected
        /// messages are handed to raldaDex.AeQwVv and then emptied.
        /// </summary>
        internal async Task<string> Ae6wy1y(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return null;
            string err = null;
            string tname = null;
            string lastPath = null;

            await AejbWx.Ae0w7zz(cts);
            List<string> s1 = AejbWx.AejZv5k();

            // export scripts from ranges
            foreach (var scriptRange in s1)
            {
                tname = raldaDex.g[314] + scriptRange;
                Clear();
                AevqgB script = AejbWx.AeJzv7b(scriptRange);
                if (script.Function.Count > 0)
                {
                    raldaDex.Ae1v5qyK.Ae4jy5qj(raldaDex.g[315] + scriptRange);
                    if (cts.IsCancellationRequested)
                    {
                        err = raldaDex.g[312] + scriptRange;
                        break;
                    }
                    err = await Aej6z7vV(script, cts);
                    if (cts.IsCancellationRequested) err = raldaDex.g[48];
                    if (!string.IsNullOrEmpty(err))
                    {
                        List<string> k = script.Function;
                        if (k != null && k.Count > 0)
                        {
                            // For the error message, the failing script's last step is kept as
                            // lastPath, without its first five characters when it starts with
                            // g[151].
                            lastPath = k[script.Function.Count - 1];
                            if (!string.IsNullOrEmpty(lastPath) && lastPath.StartsWith(raldaDex.g[151]))
                                lastPath = lastPath.Substring(5);
                        }
                        break;
                    }
                }
            }

            // export scripts of all tables
            if (string.IsNullOrEmpty(err))
            {
                // Reached only if every script range succeeded.
                await AejbWx.Ae3g4z2q(cts);
                List<string> s2 = AejbWx.AeqqYz();
                foreach (var tableName in s2)
                {
                    if (!string.IsNullOrEmpty(tableName))
                    {
                        if (!tableName.StartsWith(raldaDex.g[180]))
                        {
                            tname = raldaDex.g[310] + tableName;
                            Clear();
                            raldaDex.Ae1v5qyK.Ae4jy5qj(raldaDex.g[311] + tableName);
                            if (cts.IsCancellationRequested)
                            {
                                err = raldaDex.g[312] + tableName;
                                break;
                            }
                            err = await Ae4jZ3xG(tableName, cts);
                            if (cts.IsCancellationRequested) err = raldaDex.g[312] + tableName;
                            // An error starting with g[107] is not treated as a failure, and the
                            // loop goes on.
                            if (!string.IsNullOrEmpty(err) && err.StartsWith(raldaDex.g[107])) err = null;
                        }
                    }
                    if (!string.IsNullOrEmpty(err)) break;
                }
            }
            // The final error joins the item label, the path and the error with "/". A table error
            // has no path, so it comes out as label + "//" + error.
            if (!string.IsNullOrEmpty(err)) err = tname + "/" + lastPath + "/" + err;
            if (!string.IsNullOrEmpty(err)) Ae0jqzw.Add(err);

            raldaDex.AeQwVv(raldaDex.g[348], Ae0jqzw?.ToArray());
            Ae0jqzw.Clear();
            return err;
        }
        /// <summary>
        /// Checks that the name is non-empty, contains a '.' and does not start with '.'. If not,
        /// it returns a new one-item list holding g[355] plus the name, not the passed output. A
        /// name starting with g[356] and '.' has every g[357] replaced by '.'. A null output is
        /// replaced by a new list before Ae1q9xqG does the lookup. On cancellation the passed
        /// output is returned unchanged, even if null.
        /// </summary>
        private async Task<List<string>> Aex3by(string dottedName, List<string> output, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return output;
            List<string> result = new List<string>();
            if (string.IsNullOrEmpty(dottedName) || !dottedName.Contains('.') || dottedName.StartsWith(char.ToString('.')))
            {
                string message = raldaDex.g[355] + dottedName;
                result.Add(message);
                return result;
            }
            try
            {
                if (dottedName.StartsWith(raldaDex.g[356] + ".")) dottedName = dottedName.Replace(raldaDex.g[357], char.ToString('.'));
            }
            catch
            {
            }
            if (output == null) output = new List<string>();
            return await Ae1q9xqG(dottedName, output, cts);
        }
        /// <summary>
        /// Exact, case-sensitive comparison against g[365] through g[392], 28 entries checked in
        /// order so the first match wins. Null, empty or unmatched text maps to Ae3vGzG.
        /// </summary>
        public static AejVYv Aejz9qb(string value) // as Enum
        {
            if (string.IsNullOrEmpty(value)) return AejVYv.Ae3vGzG;
            if (value.Equals(raldaDex.g[365], System.StringComparison.Ordinal)) return AejVYv.Aevjy5v;
            if (value.Equals(raldaDex.g[366], System.StringComparison.Ordinal)) return AejVYv.Ae0x6vzY;
            if (value.Equals(raldaDex.g[367], System.StringComparison.Ordinal)) return AejVYv.AeKQG7k;
            if (value.Equals(raldaDex.g[368], System.StringComparison.Ordinal)) return AejVYv.AeK6vqB;
            if (value.Equals(raldaDex.g[369], System.StringComparison.Ordinal)) return AejVYv.Ae9kVQW;
            if (value.Equals(raldaDex.g[370], System.StringComparison.Ordinal)) return AejVYv.AeJYB9g;
            if (value.Equals(raldaDex.g[371], System.StringComparison.Ordinal)) return AejVYv.Aeqwz1w;
            if (value.Equals(raldaDex.g[372], System.StringComparison.Ordinal)) return AejVYv.AexVq1z;
            if (value.Equals(raldaDex.g[373], System.StringComparison.Ordinal)) return AejVYv.Ae8jXbk;
            if (value.Equals(raldaDex.g[374], System.StringComparison.Ordinal)) return AejVYv.Aej2ybW;
            if (value.Equals(raldaDex.g[375], System.StringComparison.Ordinal)) return AejVYv.Aejg9gQ;
            if (value.Equals(raldaDex.g[376], System.StringComparison.Ordinal)) return AejVYv.AeJ9gGk;
            if (value.Equals(raldaDex.g[377], System.StringComparison.Ordinal)) return AejVYv.Ae6xwk4z;
            if (value.Equals(raldaDex.g[378], System.StringComparison.Ordinal)) return AejVYv.AejV0b4j;
            if (value.Equals(raldaDex.g[379], System.StringComparison.Ordinal)) return AejVYv.AeJGgg;
            if (value.Equals(raldaDex.g[380], System.StringComparison.Ordinal)) return AejVYv.Ae8x4jj5b;
            if (value.Equals(raldaDex.g[381], System.StringComparison.Ordinal)) return AejVYv.Ae0x3j2j9y;
            if (value.Equals(raldaDex.g[382], System.StringComparison.Ordinal)) return AejVYv.Aej8vB6x;
            if (value.Equals(raldaDex.g[383], System.StringComparison.Ordinal)) return AejVYv.Aeqb3zb;
            if (value.Equals(raldaDex.g[384], System.StringComparison.Ordinal)) return AejVYv.Aej7zzj;
            if (value.Equals(raldaDex.g[385], System.StringComparison.Ordinal)) return AejVYv.AeJQw2x;
            if (value.Equals(raldaDex.g[386], System.StringComparison.Ordinal)) return AejVYv.AeJq3wk;
            if (value.Equals(raldaDex.g[387], System.StringComparison.Ordinal)) return AejVYv.AejZ1z6x;
            if (value.Equals(raldaDex.g[388], System.StringComparison.Ordinal)) return AejVYv.Ae7qqKk;
            if (value.Equals(raldaDex.g[389], System.StringComparison.Ordinal)) return AejVYv.Ae2jGG5b;
            if (value.Equals(raldaDex.g[390], System.StringComparison.Ordinal)) return AejVYv.AeJqWv;
            if (value.Equals(raldaDex.g[391], System.StringComparison.Ordinal)) return AejVYv.Ae6jzZq;
            if (value.Equals(raldaDex.g[392], System.StringComparison.Ordinal)) return AejVYv.Aeqj7w8y;
            return AejVYv.Ae3vGzG;
        }

    }
}
