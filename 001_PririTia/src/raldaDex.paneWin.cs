/*
 * Connects one Excel workbook to a task pane and runs the add-in's commands against it, as one
 * part of the WorkbookPane class. Each pane holds a raldaDex and a WorkbookModel, and AeqkY0v
 * creates the task pane a single time. AeKBJy and Clear reset the named tables, the command
 * history and StepSettings before new work starts. Ae7q8kGy sends a command through AejW7v9j,
 * which rewrites it by prefix in Aekkk and tags the result; the resulting function lists are kept
 * in CommandHistory and saved through the model. AeQKgW runs a permitted command against a stored
 * step, Aeqbx records the pivot layout and issues a fixed command sequence, and three static
 * parsers map stored text to match-type enums.
 */
using Microsoft.Office.Interop.Excel;
using Syncfusion.Blazor;
using Syncfusion.Blazor.PivotView;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO.Compression;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Media;
using Brushes = System.Windows.Media.Brushes;
using ExcelDna.Integration.CustomUI;
using System.Runtime;
#pragma warning disable IDE0090
#pragma warning restore AD0001

namespace PririTia
{
    public partial class WorkbookPane : INotifyPropertyChanged
    {
        /// <summary>
        /// Set by AeqkY0v, and its non-null value is what makes later AeqkY0v calls return without
        /// building a second pane.
        /// </summary>
        internal CustomTaskPane TaskPane;
        internal bool AeJzgg;
        /// <summary>
        /// Backing field for the private property Ae7k8xgY, which reads and writes it with no
        /// checks.
        /// </summary>
        private string Aexywq;

        internal bool AejjGV = true;
        /// <summary>
        /// The raldaDex passed to either constructor. Some methods go through this field and others
        /// through the static raldaDex.Ae5vj1jK, so each call site has to be read to see which
        /// object it uses.
        /// </summary>
        internal raldaDex Ae5vj1jK;
        /// <summary>
        /// The workbook model behind the pane. The first constructor builds it from a _Workbook and
        /// the second takes it as given. Steps, macros and queries are loaded and saved through it.
        /// </summary>
        internal WorkbookModel Ae7jb3gq;
        internal string WorkbookPath;
        /// <summary>
        /// The name under which Ae7q8kGy saves the whole CommandHistory and which it then passes to
        /// Ae8qx5jJ. Ae9jzbW sets it to null, so a save right after Clear uses a null name.
        /// </summary>
        internal string CurrentMacroName;
        internal string Ae8j9qQv;
        /// <summary>
        /// Ae7q8kGy sets it true at its start, while Clear and AejW7v9j set it false. When Ae7q8kGy
        /// reaches AejW7v9j, the flag is therefore false again.
        /// </summary>
        internal bool Debugging;
        /// <summary>
        /// Latch used by AeG. The first non-forced call sets it, and every later non-forced call
        /// sees it set and returns without starting RyKYqw.
        /// </summary>
        private bool Ae1j9qkw;
        /// <summary>
        /// Aeb8q, Ae7j0bk, Ae5q5jy and Ae0jx are refreshed from the model at the start of every
        /// AejW7v9j call, before Aekkk handles the command.
        /// </summary>
        private string Aeb8q;
        private string Ae7j0bk;
        private string Ae5q5jy;
        /// <summary>
        /// AejW7v9j fills it from Ae2K3N when raldaDex.Ae8xbQZ is set, and from the awaited Ae9YktN
        /// otherwise.
        /// </summary>
        private bool Ae0jx;
        private bool Ae6q0v;

        public List<string> AeJYqK = new();
        /// <summary>
        /// Ae6ky9k replaces this with the caller's own list object rather than a copy, so changes
        /// the caller later makes to that list show up here.
        /// </summary>
        public List<string> Ae8q3jx9w = [];

        private DateTime AeX0k8gG = DateTime.Now;
        /// <summary>
        /// AejGKK empties this and re-adds a single entry, so any other key present before a Clear
        /// is gone afterwards.
        /// </summary>
        internal Dictionary<string, aeTable> NamedTables { get; set; } = [];
        /// <summary>
        /// Replaced through Ae8xQ0jb, which also sets AeJy from whether the new query's Function
        /// list has entries.
        /// </summary>
        internal StoredQuery AeQ0k1zK = new();

        /// <summary>
        /// Backing field for Ae0jj1gb; it starts as Query.
        /// </summary>
        private RunMode Ae7xy4by = RunMode.Query;

        internal List<string> OutputMessages = [];

        /// <summary>
        /// Each entry is the function list that AejW7v9j returned for one command run through
        /// Ae7q8kGy. After every addition the whole list is saved under CurrentMacroName.
        /// </summary>
        internal List<List<string>> CommandHistory = [];
        /// <summary>
        /// Position at which the next function list enters CommandHistory. A value of -1, or any value
        /// at or past the end, appends; 0 to Count-1 inserts before that entry. Example: with three
        /// entries and HistoryInsertIndex = 1, the new list becomes entry 1 and the old entries 1 and 2 move
        /// to 2 and 3.
        /// </summary>
        internal int HistoryInsertIndex = -1;

        /// <summary>
        /// Every entry here also appears in MacroCommands. AeQKgW refuses a command with g[329] only when
        /// it is in MacroCommands and not in this list, so these eight are the members of MacroCommands that are
        /// let through. Both tests are exact, case-sensitive matches on the whole command.
        /// </summary>
        private List<string> QueryCommands = [raldaDex.g[534], raldaDex.g[533], raldaDex.g[535], raldaDex.g[536], raldaDex.g[537], raldaDex.g[538], raldaDex.g[532], raldaDex.g[539]];

        /// <summary>
        /// Commands listed here but not in QueryCommands are refused by AeQKgW. g[351] is among the
        /// refused ones; Ae7q8kGy handles that same string separately, as the command that resets
        /// HistoryInsertIndex.
        /// </summary>
        private List<string> MacroCommands = [raldaDex.g[540], raldaDex.g[541], raldaDex.g[539], raldaDex.g[534], raldaDex.g[542], raldaDex.g[543], raldaDex.g[544], raldaDex.g[545], raldaDex.g[546], raldaDex.g[547], raldaDex.g[535], raldaDex.g[548], raldaDex.g[549], raldaDex.g[550], raldaDex.g[551], raldaDex.g[552], raldaDex.g[533], raldaDex.g[553], raldaDex.g[554], raldaDex.g[555], raldaDex.g[556], raldaDex.g[351], raldaDex.g[557], raldaDex.g[558], raldaDex.g[559], raldaDex.g[560], raldaDex.g[561], raldaDex.g[536], raldaDex.g[562], raldaDex.g[563], raldaDex.g[564], raldaDex.g[537], raldaDex.g[565], raldaDex.g[566], raldaDex.g[567], raldaDex.g[568], raldaDex.g[569], raldaDex.g[570], raldaDex.g[538], raldaDex.g[532]];

        /// <summary>
        /// Emptied by both Clear and Aejg6zq. Nothing else shown here writes to it.
        /// </summary>
        public Dictionary<string, object> StepSettings { get; set; } = [];

        private string Ae6x1zYy = raldaDex.g[113];
        private string AevvZq = raldaDex.g[114];
        private System.Collections.ObjectModel.ObservableCollection<string> Ae6q7g4y = [];
        private System.Windows.Media.Brush Ae8bJ = Brushes.WhiteSmoke;
        public System.Collections.ObjectModel.ObservableCollection<StepListItem> StepItems { get; set; } = new System.Collections.ObjectModel.ObservableCollection<StepListItem>();

        private DateTime AeJJwW = DateTime.Now;

        /// <summary>
        /// Builds a new WorkbookModel for wb, passing this pane to it, and then copies the model's
        /// path into WorkbookPath.
        /// </summary>
        internal WorkbookPane(raldaDex ae, _Workbook wb, bool option)
        {
            Ae5vj1jK = ae;

            Ae7jb3gq =  new WorkbookModel(this, wb);
            // WorkbookPath takes the value SourcePath has now and does not follow later changes to it.
            WorkbookPath = Ae7jb3gq.SourcePath;
        }

        /// <summary>
        /// Reuses an existing WorkbookModel instead of building one, and copies WorkbookPath from
        /// it in the same way as the other constructor.
        /// </summary>
        internal WorkbookPane(raldaDex ae, WorkbookModel wb)
        {
            Ae5vj1jK = ae;
            Ae7jb3gq = wb;
            WorkbookPath = Ae7jb3gq.SourcePath;
        }

        /// <summary>
        /// Resets the pane and reloads the workbook through the model. It returns false in three
        /// cases: cancellation is already requested, raldaDex reports a non-empty Ae2jBGV, or the
        /// model's AeKBJy returns any non-null text. It returns true only when the model returns
        /// null.
        /// </summary>
        internal async Task<bool> AeKBJy(CancellationTokenSource cts)
        {
            // This check comes before Clear, so a call made after cancellation leaves the history,
            // tables and StepSettings untouched.
            if (cts.IsCancellationRequested)
            {
                return false;
            }
            Clear();

            if (!string.IsNullOrEmpty(Ae5vj1jK.Ae2jBGV))
            {
                // The Ae2jBGV text is shown through the static raldaDex.Ae5vj1jK instead of
                // loading. Clear has already run by this point, so the state is reset even though
                // no load follows.
                raldaDex.Ae5vj1jK.AeJ3y3jJ(Ae5vj1jK.Ae2jBGV);
                return false;
            }

            raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[101]);
            // The model reports success as null. Any other value, even an empty string, makes this
            // method return false.
            string error = await Ae7jb3gq.AeKBJy(true, cts);
            if (error != null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Creates the task pane once; later calls return at once while TaskPane is set. The pane
        /// is assigned before the sheet selection and width are set. An exception in those steps
        /// therefore leaves them undone, and a later call does not retry them.
        /// </summary>
        internal void AeqkY0v()
        {
            if (TaskPane != null)
            {
                return;
            }
            try
            {
                // The control receives this pane, and CustomTaskPaneFactory wraps it in a task
                // pane titled PririTia. TaskPane is assigned before any of the steps below that
                // can throw.
                Aex5k6yZ paneControl = new(this);
                TaskPane = CustomTaskPaneFactory.CreateCustomTaskPane(paneControl, "PririTia");
                _ = paneControl.Content;
                List<string> sheets = Ae7jb3gq.Aeqqyw();
                if (sheets.Count > 0)
                {
                    Ae8qx5jJ(sheets[0]);
                }
                else
                {
                    Ae0qK5v(null);
                }
                // The stored option goes through Convert.ToInt32. A value that cannot be converted
                // throws, the exception is caught below, and the width keeps whatever the factory
                // gave it.
                if (Ae5vj1jK.OptionValues.ContainsKey(raldaDex.g[102]))
                {
                    TaskPane.Width = Convert.ToInt32(Ae5vj1jK.OptionValues[raldaDex.g[102]]);
                }
                else
                {
                    TaskPane.Width = 335;
                }

            }
            catch (Exception ex)
            {
                // Every exception is caught and dropped, so a failure here shows no message and
                // the method returns normally.
                if (ex == null)
                {
                    return;
                }
                _ = ex.Message;
            }
        }

        /// <summary>
        /// Returns an empty dictionary once cancellation is requested. Otherwise the result comes
        /// from Ae7jb3gq.Aeq6bjq alone.
        /// </summary>
        internal async Task<Dictionary<string, string>> Ae7vw1b(WorkbookModel.SourceKind scope, string key, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return [];
            }
            return await Ae7jb3gq.Aeq6bjq(cts);
        }

        /// <summary>
        /// Records the current pivot view as a stored step. It checks, in order: cancellation,
        /// raldaDex.Ae8xbQZ, a non-empty AeJWG8, the pivot view and its data source, the presence
        /// of columns, and a grouping bar with a pivot view. Each failed check returns false, most
        /// of them after a status message from AeJ3y3jJ. Next it stores the layout in Ae7x3xkxg and
        /// runs Ae8Yz, stores the column list, and sends two commands through AeqwKw, each of which
        /// must return g[5]. Any exception gives false.
        /// </summary>
        internal async Task<bool> Aeqbx(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return false;
            }
            // With raldaDex.Ae8xbQZ set, the method returns false and shows no message.
            if (raldaDex.Ae8xbQZ)
            {
                return false;
            }
            if (string.IsNullOrEmpty(raldaDex.AeJWG8))
            {
                raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[544]);
                return false;
            }
            // All three must be present. A missing pivot view, a null data source or an empty
            // Ae0VbY stops here with g[545].
            if (raldaDex.Ae2kJWb.PivotView1 == null || raldaDex.Ae2kJWb.PivotView1.DataSource == null || string.IsNullOrEmpty(Ae5vj1jK.AeKqg1.Ae7x3xkxg.Ae0VbY))
            {
                raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[545]);
                return false;
            }
            // AexY0 is emptied here and refilled from Ae1jWV only after Ae8Yz succeeds. A failure
            // in between leaves it empty rather than holding the old list.
            if (raldaDex.Ae5vj1jK.AeKqg1.Ae7x3xkxg.AexY0.Count > 0)
            {
                raldaDex.Ae5vj1jK.AeKqg1.Ae7x3xkxg.AexY0.Clear();
            }
            if (cts.IsCancellationRequested)
            {
                return false;
            }
            // Ae9xQ3x is optional. When it is set, its data is refreshed here before the columns
            // are read and again after Ae8Yz.
            if (Ae5vj1jK.Ae9xQ3x != null)
            {
                Ae5vj1jK.Ae9xQ3x.RefreshData();
            }
            List<PivotViewColumn> columns = [];
            // forToAeY9zgg fills the list from the first pivot view. If the list is still empty
            // afterwards, the method stops with g[546].
            forToAeY9zgg(raldaDex.Ae2kJWb.PivotView1, columns, cts);
            if (columns.Count == 0)
            {
                raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[546]);
                return false;
            }
            // The method stops only when both grouping bars lack a pivot view; one bar with a view
            // is enough to continue.
            if ((raldaDex.Ae2kJWb.GroupingBar1.PivotView == null) && (raldaDex.Ae2kJWb.GroupingBar2.PivotView == null))
            {
                raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[547]);
                return false;
            }
            if (cts.IsCancellationRequested)
            {
                return false;
            }
            Ae5vj1jK.AeJ3y3jJ(raldaDex.g[548]);

            // Ae0VbY is written here and again after Ae8Yz, both times from Ae2q6(Ae6qWj()). The
            // value that remains is the one computed after Ae8Yz has run.
            raldaDex.Ae5vj1jK.AeKqg1.Ae7x3xkxg.Ae0VbY = Ae5vj1jK.Ae2q6(Ae5vj1jK.Ae6qWj());
            raldaDex.Ae5vj1jK.AeKqg1.Ae7x3xkxg.Ae6k3jByy = raldaDex.AeJdf;
            raldaDex.Ae5vj1jK.AeKqg1.Ae7x3xkxg.Ae2B_String_Key = raldaDex.AeJgcZ;

            if (raldaDex.Ae2kJWb.PivotView1 != null)
            {
                // GetPersistData captures the current pivot layout, and only its PivotView part is
                // kept in Ae6BVc.
                PivotViewData persistData = raldaDex.Ae2kJWb.PivotView1.GetPersistData();
                raldaDex.Ae5vj1jK.AeKqg1.Ae7x3xkxg.Ae6BVc = persistData.PivotView;
            }
            if (!await Ae8Yz(true, cts))
            {
                return false;
            }
            if (Ae5vj1jK.Ae9xQ3x != null)
            {
                Ae5vj1jK.Ae9xQ3x.RefreshData();
            }
            Ae5vj1jK.AeJ3y3jJ(raldaDex.g[549]);

            raldaDex.Ae5vj1jK.AeKqg1.Ae7x3xkxg.AexY0 = Ae5vj1jK.Ae1jWV();
            raldaDex.Ae5vj1jK.AeKqg1.Ae7x3xkxg.Ae0VbY = Ae5vj1jK.Ae2q6(Ae5vj1jK.Ae6qWj());
            // AeEze receives the list from Ae0Wb8gJg. A false result ends the method with false,
            // and no message is shown here.
            if (!Ae5vj1jK.AeEze(raldaDex.Ae5vj1jK.AeKqg1.Ae0Wb8gJg(), true, cts))
            {
                return false;
            }
            if (cts.IsCancellationRequested)
            {
                return false;
            }
            // If AeG4bg gives CommandEndState.Anon20 for the command from Ae2y8V, the run stops
            // before anything is sent through AeqwKw.
            if (raldaDex.Ae5vj1jK.AeKqg1.AeG4bg(raldaDex.Ae5vj1jK.AeKqg1.Ae2y8V()) == (int)raldaDex.CommandEndState.Anon20)
            {
                return false;
            }
            try
            {
                // AeqwKw returns g[5] on success. Any other text is shown behind the g[551] prefix
                // and the method returns false.
                string error = await Ae5vj1jK.AeqwKw(raldaDex.g[550], cts);
                if (error != raldaDex.g[5])
                {
                    raldaDex.Ae5vj1jK.AeJ3y3jJ(string.Concat(raldaDex.g[551], error));
                    return false;
                }
                // The second command is g[552] with g[351] appended directly and no separator.
                // g[351] is the same string that Ae7q8kGy treats as a history reset.
                error = await Ae5vj1jK.AeqwKw(raldaDex.g[552] + raldaDex.g[351]
                , cts);
                if (error != raldaDex.g[5])
                {
                    raldaDex.Ae5vj1jK.AeJ3y3jJ(string.Concat(raldaDex.g[553], error));
                    return false;
                }
                if (cts.IsCancellationRequested)
                {
                    return false;
                }
                // AeqkKM runs before Ae7YzBG5. A false result from Ae7YzBG5 is the last way this
                // method can fail.
                Ae5vj1jK.AeqkKM(cts);

                if (!await Ae5vj1jK.Ae7YzBG5(true, cts))
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                // An exception anywhere in the command sequence gives false with no message.
                if (ex == null)
                {
                    return false;
                }
                _ = ex.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Stores the given list itself, including null, and returns true whatever the input.
        /// </summary>
        public bool Ae6ky9k(List<string> commands)
        {
            Ae8q3jx9w = commands;
            return true;
        }

        internal string SelectedSheet { get; set; }

        private string Ae7k8xgY
        {
            get
            {
                return Aexywq;
            }
            set
            {
                Aexywq = value;
            }
        }

        /// <summary>
        /// Chooses between a direct and a background refresh. With raldaDex.Ae8xbQZ set, Aey7x runs
        /// on the caller's thread. Otherwise AehrPh is started with Task.Run and not awaited, so
        /// the method returns before it finishes and never sees its exceptions.
        /// </summary>
        internal void AevJK()
        {
            if (raldaDex.Ae8xbQZ)
            {
                Aey7x();
            }
            else
            {
                _ = Task.Run(async () =>
                {
                    await AehrPh();
                });
                return;
            }
        }

        /// <summary>
        /// Starts RyKYqw in the background without waiting for it. A non-forced call runs once: it
        /// sets Ae1j9qkw, and later non-forced calls return early. force=true neither reads nor
        /// sets the flag, so it can start RyKYqw any number of times.
        /// </summary>
        internal void AeG(bool force)
        {
            if (!force)
            {
                if (Ae1j9qkw)
                {
                    return;
                }
                Ae1j9qkw = true;
            }

            _ = Task.Run(async () =>
            {
                await RyKYqw();
            });
        }

        internal bool IsBusy { get; set; }

        /// <summary>
        /// While Ae5vj1jK.AeV8vY4k equals raldaDex.AeVJ9kv, any assigned value is replaced by
        /// Query.
        /// </summary>
        internal RunMode Ae0jj1gb
        {
            get
            {
                return Ae7xy4by;
            }
            set
            {
                if (Ae5vj1jK.AeV8vY4k == raldaDex.AeVJ9kv)
                {
                    Ae7xy4by = RunMode.Query;
                    return;
                }
                Ae7xy4by = value;
            }
        }

        /// <summary>
        /// Replaces the stored query, sets AeJy from whether its Function list has entries, then
        /// calls Ae6vqY. A null value, or a null Function list, throws at the Count read after
        /// AeQ0k1zK has already been replaced.
        /// </summary>
        internal void Ae8xQ0jb(StoredQuery value)
        {
            AeQ0k1zK = value;
            Ae6jXW(AeQ0k1zK.Function.Count > 0);
            Ae5vj1jK.Ae6vqY();
        }

        internal void AeQ9z6kg(bool hasFunctions)
        {
        }

        private void Ae6jXW(bool hasFunctions)
        {
            AeJy = hasFunctions;
        }

        internal void Ae9qxKY(string value)
        {
            ShowStatus(value);
        }

        /// <summary>
        /// AehrPh is started but its task is not awaited, so AeK1v completes without waiting for
        /// it. Only an exception thrown by the call itself reaches the catch, where it is dropped.
        /// </summary>
        internal async Task AeK1v()
        {
            try
            {
                AehrPh();
            }
            catch (Exception ex)
            {
                if (ex != null)
                {
                    _ = ex.Message;
                    return;
                }
            }
        }

        /// <summary>
        /// Resets the run flag, tables, history and StepSettings, in that order. Through Ae9jzbW it may
        /// start AehrPh in the background.
        /// </summary>
        internal void Clear()
        {
            Debugging = false;
            AejGKK();
            Ae9jzbW();
            StepSettings.Clear();
        }

        /// <summary>
        /// Empties the command history and returns to append mode (HistoryInsertIndex = -1) before refreshing.
        /// </summary>
        private void Ae9jzbW()
        {
            CurrentMacroName = null;
            CommandHistory.Clear();
            HistoryInsertIndex = -1;
            AewJZ(null);
            AevJK();
        }

        /// <summary>
        /// Afterwards NamedTables holds exactly one entry, an empty aeTable under "ᴁ Current Table".
        /// Lookups must use that exact key, leading character included.
        /// </summary>
        internal void AejGKK()
        {
            NamedTables.Clear();
            NamedTables.Add("ᴁ Current Table", new aeTable()
            );
        }

        /// <summary>
        /// Empties only StepSettings. Unlike Clear, it leaves the history, tables and Debugging as
        /// they are.
        /// </summary>
        internal void Aejg6zq()
        {
            StepSettings.Clear();
        }

        internal async Task<string> Aeq5b9b0w(string command, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return null;
            }
            string result = null;
            return result;
        }

        /// <summary>
        /// Runs a command against the step stored under commandKey. It returns null on success, on
        /// cancellation and when the user does not confirm; otherwise it returns an error text.
        /// Commands refused by the MacroCommands/QueryCommands test return g[329] without touching state.
        /// </summary>
        private async Task<string> AeQKgW(string command, string commandKey, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return null;
            }
            string error = null;
            // A command in both lists passes. A command only in MacroCommands returns g[329]. A
            // command in neither list also passes, because only MacroCommands membership can
            // refuse.
            if (MacroCommands.Contains(command) && !QueryCommands.Contains(command))
            {
                error = raldaDex.g[329];
            }
            else
            {
                try
                {
                    // Clear runs before the stored step is read. History, tables and StepSettings
                    // are therefore reset even when the user later declines the prompt.
                    Clear();
                    StoredQuery lastStep = Ae7jb3gq.Ae4j1zvv(commandKey);
                    List<string> functions = raldaDex.Clone(lastStep.Function);
                    string lastCommand = command;
                    // With no stored functions there is no prompt, and the stored step goes to
                    // Ae4b3z9j unchanged.
                    if (functions != null && functions.Count > 0)
                    {
                        string lastFunction = functions[^1];
                        if (!string.IsNullOrEmpty(lastFunction))
                        {
                            // The g[151] prefix of the last function is dropped, when it is there,
                            // before it is compared with command. An empty last function leaves
                            // lastCommand equal to command, so it counts as a repeat.
                            lastCommand = lastFunction.StartsWith(raldaDex.g[151]) ? lastFunction[raldaDex.g[151].Length..] : lastFunction;
                        }
                        // A repeat of the last command asks with g[348] and keeps the stored step.
                        // A different command asks with g[349] and, when confirmed, starts from a
                        // new StoredQuery. Any reply other than exactly OK returns null. Example:
                        // a stored last function of g[151] followed by X, with command X, counts
                        // as a repeat.
                        if (lastCommand == command)
                        {
                            if (await raldaDex.Ae5vj1jK.AeqwKw(raldaDex.g[348], cts) != "OK")
                            {
                                return null;
                            }
                        }
                        else
                        {
                            if (await raldaDex.Ae5vj1jK.AeqwKw(raldaDex.g[349], cts) != "OK")
                            {
                                return null;
                            }
                            lastStep = new StoredQuery();
                        }
                    }

                    // A non-empty ResultMessage becomes the returned error, but the outcome is
                    // still saved below when it has functions.
                    StoredQuery outcome = await Ae4b3z9j(command, lastStep, commandKey, cts);
                    if (!string.IsNullOrEmpty(outcome.ResultMessage))
                    {
                        error = outcome.ResultMessage;
                    }
                    List<string> outcomeFunctions = outcome.Function;
                    if (null != outcomeFunctions && outcomeFunctions.Count > 0)
                    {
                        raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[303]);

                        // The outcome is saved under commandKey only when its Function list has at
                        // least one entry. An outcome with none leaves the stored step as it was.
                        await Ae7jb3gq.SaveQueryAsync(commandKey, outcome, cts);
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions from Clear, the prompts, Ae4b3z9j or the save all become a text
                    // starting with !Error.
                    error = "!Error " + raldaDex.g[350] + ex.Message;
                }
            }
            return error;
        }

        /// <summary>
        /// Runs one command in debug mode and records its function list. In append mode with a
        /// non-empty history, it first replays an earlier entry through AeJ1jy. Only if that replay
        /// gives no error does it run the command through AejW7v9j. It then inserts or appends the
        /// list, saves the history, reloads macros and replays the entry at HistoryInsertIndex. It
        /// returns null or an error text.
        /// </summary>
        private async Task<string> Ae7q8kGy(string command, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return null;
            }
            string error = null;

            try
            {
                Debugging = true;

                // g[351] switches back to append mode and refreshes first. The replay check below
                // then applies whenever the history has entries.
                if (command == raldaDex.g[351])
                {
                    HistoryInsertIndex = -1;
                    await AeK1v();
                }

                if (HistoryInsertIndex == -1 && CommandHistory.Count > 0)
                {
                    // AeX4b picks the entry to replay, and -1 falls back to the last one. Example:
                    // with four entries and -1, entry 3 is replayed.
                    int index = await AeX4b();

                    if (index == -1)
                    {
                        index = CommandHistory.Count - 1;
                    }
                    error = await AeJ1jy(index, cts);

                    // Cancellation during the replay replaces whatever AeJ1jy returned with g[48].
                    if (cts.IsCancellationRequested)
                    {
                        error = raldaDex.g[48];
                    }
                    await AeK1v();
                }

                if (string.IsNullOrEmpty(error))
                {
                    List<string> functions = await AejW7v9j(command, null, cts);

                    if (functions != null && functions.Count > 0)
                    {
                        // An empty first entry ends the call at once. The error here is null or
                        // empty, and nothing is recorded or saved.
                        string first = functions[0];
                        if (string.IsNullOrEmpty(first))
                        {
                            return error;
                        }
                        // A list that is a single entry starting with ! is an error from AejW7v9j
                        // and is returned as is. A first entry starting with ! followed by more
                        // entries is recorded like any other list.
                        if (first.StartsWith(char.ToString('!')) && functions.Count == 1)
                        {
                            error = first;
                            functions.Clear();
                            return error;
                        }

                        // The FUNCTION prefix is removed, ignoring case, only in a local copy used
                        // for the g[352] test. The list stored in history keeps its first entry
                        // unchanged.
                        if (first.StartsWith("FUNCTION ", StringComparison.OrdinalIgnoreCase))
                        {
                            first = first["FUNCTION ".Length..];
                        }

                        // A first entry starting with g[352] sets HistoryInsertIndex to 0. The
                        // list goes to the front, and later commands are also inserted at 0 and
                        // skip the replay until g[351] resets the index.
                        if (first.StartsWith(raldaDex.g[352]) == true)
                        {
                            HistoryInsertIndex = 0;
                        }

                        if (HistoryInsertIndex == -1 || HistoryInsertIndex >= CommandHistory.Count)
                        {
                            CommandHistory.Add(functions);
                        }
                        else
                        {
                            CommandHistory.Insert(HistoryInsertIndex, functions);
                        }
                        // The whole history is saved under CurrentMacroName, which may be null
                        // after Clear. Macros are then reloaded and Ae8qx5jJ receives the same
                        // name.
                        await Ae7jb3gq.AeQ5jK8g(CurrentMacroName, CommandHistory, cts);

                        await Ae7jb3gq.ReloadMacrosAsync(cts);
                        Ae8qx5jJ(CurrentMacroName);

                        // After saving, the entry at HistoryInsertIndex is replayed. In append
                        // mode that index is -1 and is passed to AeJ1jy as it is.
                        error = await AeJ1jy(HistoryInsertIndex, cts);
                        if (cts.IsCancellationRequested)
                        {
                            error = raldaDex.g[48];
                        }
                        // The status shows the error text, or g[109] when the error is null. An
                        // empty error text is shown as empty.
                        Ae9qxKY(error ?? raldaDex.g[109]);

                        return error;
                    }
                    // When AejW7v9j returns null or an empty list, the result is g[48] and the
                    // pane is refreshed.
                    error = raldaDex.g[48];
                    await AeK1v();
                }
            }
            catch (Exception ex)
            {
                // Any exception becomes an !Error text. If it is thrown before AejW7v9j runs,
                // Debugging stays true.
                error = "!Error " + raldaDex.g[353] + ex.Message;
            }
            return error;
        }

        /// <summary>
        /// Runs one command through Aekkk and post-processes the list it returns. If the first
        /// entry starts with g[48], or a single entry starts with !, AezFw0 runs and the method
        /// returns an empty list. Otherwise entries 0 and 1 go to AePrfm and a tag picked by the
        /// command's prefix is appended. Exceptions become entries starting with !. Cancellation
        /// noticed at the end returns a list holding only g[48].
        /// </summary>
        internal async Task<List<string>> AejW7v9j(string command, List<string> terms, CancellationTokenSource cts)
        {
            List<string> result = [];
            string detail = null;
            bool cleared = false;
            try
            {
                // Debugging is turned off before anything else. A caller such as Ae7q8kGy that set
                // it will see it false after this call.
                Debugging = false;
                Aeb8q = Ae7jb3gq.Aeb7k();
                Ae7j0bk = Ae7jb3gq.Ae7j0bb();
                Ae7j0bk = GoRP(Ae7j0bk);
                Ae5q5jy = Ae7jb3gq.Ae5q5kk();
                Ae0jx = raldaDex.Ae8xbQZ
                    ? Ae2K3N()
                    : await Ae9YktN();
                // The end state from AeG4bg is computed and discarded here. The same call is made
                // again below when Aekkk returns nothing.
                _ = raldaDex.Ae5vj1jK.AeKqg1.AeG4bg(command);

                try
                {

                    try
                    {
                        result = await Aekkk(command, terms, cts);

                        if (result != null && result.Count > 0)
                        {
                            if (cts.IsCancellationRequested)
                            {
                                return new List<string> { raldaDex.g[48] };
                            }
                            // && binds tighter than ||. A first entry that starts with g[48] after
                            // ToUpperInvariant counts on its own, while one starting with ! counts
                            // only when it is the sole entry. Example: ["!x", "y"] takes the else
                            // branch and AePrfm gets "y" and "!x".
                            if (result[0].ToUpperInvariant().StartsWith(raldaDex.g[48]) || result[0].StartsWith(char.ToString('!')) && result.Count == 1)
                            {
                                await AezFw0();

                                cleared = true;
                            }
                            else
                            {
                                // A single-entry list that matches neither test throws here on
                                // result[1]. The catch below turns that into the g[559] prompt.
                                detail = result[1];
                                AePrfm(detail, result[0]);
                            }
                        }
                        else
                        {
                            // With a null or empty list, the method returns null unless the end
                            // state is CommandEndState.Anon9. In that case it goes on to append a
                            // tag.
                            if (raldaDex.Ae5vj1jK.AeKqg1.AeG4bg(command) != (int)raldaDex.CommandEndState.Anon9)
                            {
                                return null;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // On an exception, the user is asked through AeqwKw with g[559]. A null
                        // reply returns null, and any other reply is added with a ! prefix. If
                        // asking itself throws, the original message followed by g[560] is added
                        // instead.
                        try
                        {
                            string error = await raldaDex.Ae5vj1jK.AeqwKw(raldaDex.g[559], cts);
                            await AeK1v();
                            if (error == null)
                            {
                                return null;
                            }
                            result.Add("!" + error);
                        }
                        catch
                        {
                            result.Add("!" + ex.Message + raldaDex.g[560]);
                        }
                    }
                    // Tags are added only when no clearing happened. An empty command gets g[561].
                    // Otherwise the first prefix that matches, ignoring case, adds its paired g
                    // entry followed by the whole command; if none matches, nothing is added.
                    // Example: a command starting with g[564] gets g[565] plus the command.
                    if (!cleared)
                    {
                        if (string.IsNullOrEmpty(command))
                        {
                            result ??= ([]);
                            result.Add(raldaDex.g[561]);
                        }
                        else if (command.StartsWith(raldaDex.g[562], StringComparison.OrdinalIgnoreCase))
                        {
                            result ??= ([]);
                            result.Add(raldaDex.g[563] + command);
                        }
                        else if (command.StartsWith(raldaDex.g[564], StringComparison.OrdinalIgnoreCase))
                        {
                            result ??= ([]);
                            result.Add(raldaDex.g[565] + command);
                        }
                        else if (command.StartsWith(raldaDex.g[566], StringComparison.OrdinalIgnoreCase))
                        {
                            result ??= ([]);
                            result.Add(raldaDex.g[567] + command);
                        }
                        else if (command.StartsWith(raldaDex.g[568], StringComparison.OrdinalIgnoreCase))
                        {
                            result ??= ([]);
                            result.Add(raldaDex.g[569] + command);
                        }
                        else if (command.StartsWith(raldaDex.g[570], StringComparison.OrdinalIgnoreCase))
                        {
                            result ??= ([]);
                            result.Add(raldaDex.g[571] + command);
                        }
                        else if (command.StartsWith(raldaDex.g[572], StringComparison.OrdinalIgnoreCase))
                        {
                            result ??= ([]);
                            result.Add(raldaDex.g[573] + command);
                        }
                        else if (command.StartsWith(raldaDex.g[574], StringComparison.OrdinalIgnoreCase))
                        {
                            result ??= ([]);
                            result.Add(raldaDex.g[575] + command);
                        }
                        else if (command.StartsWith(raldaDex.g[576], StringComparison.OrdinalIgnoreCase))
                        {
                            result ??= ([]);
                            result.Add(raldaDex.g[577] + command);
                        }
                        else if (command.StartsWith(raldaDex.g[578], StringComparison.OrdinalIgnoreCase))
                        {
                            result ??= ([]);
                            result.Add(raldaDex.g[579] + command);
                        }
                        else if (command.StartsWith(raldaDex.g[580], StringComparison.OrdinalIgnoreCase))
                        {
                            result ??= ([]);
                            result.Add(raldaDex.g[581] + command);
                        }
                        else if (command.StartsWith(raldaDex.g[582], StringComparison.OrdinalIgnoreCase))
                        {
                            result ??= ([]);
                            result.Add(raldaDex.g[583] + command);
                        }
                        else if (command.StartsWith(raldaDex.g[584], StringComparison.OrdinalIgnoreCase))
                        {
                            result ??= ([]);
                            result.Add(raldaDex.g[585] + command);
                        }
                        else if (command.StartsWith(raldaDex.g[586], StringComparison.OrdinalIgnoreCase))
                        {
                            result ??= ([]);
                            result.Add(raldaDex.g[587] + command);
                        }
                        else if (command.StartsWith(raldaDex.g[588], StringComparison.OrdinalIgnoreCase) || command == raldaDex.g[589])
                        {
                            // Reached when the command starts with g[588], ignoring case, or
                            // equals g[589] exactly, with case.
                            result ??= ([]);
                            result.Add(raldaDex.g[590] + command);
                        }
                        else if (command.StartsWith(raldaDex.g[591], StringComparison.OrdinalIgnoreCase))
                        {
                            result ??= ([]);
                            result.Add(raldaDex.g[592] + command);
                        }
                        else if (command.StartsWith(raldaDex.g[593], StringComparison.OrdinalIgnoreCase))
                        {
                            result ??= ([]);
                            result.Add(raldaDex.g[594] + command);
                        }
                        else if (command.StartsWith(raldaDex.g[595], StringComparison.OrdinalIgnoreCase))
                        {
                            result ??= ([]);
                            result.Add(raldaDex.g[596] + command);
                        }

                        // When the table name matches both raldaDex.Ae0kCq and g[597], it becomes
                        // the regex match minus the match's last character. Example: a
                        // five-character match leaves its first four characters.
                        string tableName = Ae7jb3gq.AezB92w();
                        if (raldaDex.Ae0kCq.IsMatch(tableName))
                        {
                            Match match = Regex.Match(tableName, raldaDex.g[597], RegexOptions.Singleline);

                            if (match.Success)
                            {
                                tableName = match.Value[..^1];
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions not handled above, such as those from the tag or table steps, add
                    // a ! entry to whatever result already holds.
                    result ??= ([]);
                    result.Add("!" + ex.Message);
                }
                // A cleared run returns an empty list, not null, even though Aekkk's list had
                // entries.
                if (cleared)
                {
                    result.Clear();
                }
            }
            catch (Exception outerEx)
            {
                // An exception while reading setup values from the model discards any partial
                // result and leaves a single ! entry.
                result = [];
                result.Add("!" + outerEx.Message);
            }
            // AeC3(false, true) runs on every path that reaches this point, including cleared and
            // failed runs.
            raldaDex.Ae5vj1jK.AeC3(false, true);
            if (cts.IsCancellationRequested)
            {
                return [raldaDex.g[48]];
            }
            // When the results list has items, an action that only calls Thread.Sleep(0) is queued
            // on its dispatcher and the list takes focus. The loop only walks the items to check
            // for cancellation between them.
            if (raldaDex.Ae2kJWb.InterResultsList.Items.Count > 0)
            {
                _ = raldaDex.Ae2kJWb.InterResultsList.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal,
                  new System.Action(() =>
                    System.Threading.Thread.Sleep(0)
                   )
            );
                raldaDex.Ae2kJWb.InterResultsList.Focus();
                System.Collections.IEnumerator enumerator = raldaDex.Ae2kJWb.InterResultsList.Items.GetEnumerator();
                enumerator.Reset();
                while (enumerator.MoveNext())
                {
                    if (cts.IsCancellationRequested)
                    {
                        return [raldaDex.g[48]];
                    }
                }
            }
            if (cts.IsCancellationRequested)
            {
                return [raldaDex.g[48]];
            }
            return result;
        }

        /// <summary>
        /// Rewrites a command by prefix. The tests run top to bottom, ignoring case, and the first
        /// match returns a one-entry list: one g entry plus the command's tail, cut at the length
        /// of another g entry. Example: with a cut entry of four characters, a ten-character
        /// command keeps its last six. A cut longer than the command, or a null command, throws,
        /// and AejW7v9j catches it. With no match, terms is returned and may be null.
        /// </summary>
        private async Task<List<string>> Aekkk(string command, List<string> terms, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return [raldaDex.g[48]];
            }
            #region TERMS 
            // Where the same prefix appears in more than one branch, only the first of those
            // branches can run for a given command.
            if (command.StartsWith(raldaDex.g[598], StringComparison.OrdinalIgnoreCase))
            {
                terms ??= ([]);
                return [raldaDex.g[121] + command[raldaDex.g[105].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[107], StringComparison.OrdinalIgnoreCase))
            {
                return [raldaDex.g[121] + command[raldaDex.g[107].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[598], StringComparison.OrdinalIgnoreCase))
            {
                terms ??= ([]);
                return [raldaDex.g[121] + command[raldaDex.g[106].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[107], StringComparison.OrdinalIgnoreCase))
            {
                terms ??= ([]);
                return [raldaDex.g[121] + command[raldaDex.g[107].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[155], StringComparison.OrdinalIgnoreCase))
            {
                terms ??= ([]);
                return [raldaDex.g[130] + command[raldaDex.g[153].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[156], StringComparison.OrdinalIgnoreCase))
            {
                terms ??= ([]);
                return [raldaDex.g[154] + command[raldaDex.g[154].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[155], StringComparison.OrdinalIgnoreCase))
            {
                return [raldaDex.g[130] + command[raldaDex.g[155].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[156], StringComparison.OrdinalIgnoreCase))
            {
                return [raldaDex.g[154] + command[raldaDex.g[156].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[599], StringComparison.OrdinalIgnoreCase))
            {
                terms ??= ([]);
                return [raldaDex.g[156] + command[raldaDex.g[182].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[154], StringComparison.OrdinalIgnoreCase))
            {
                return [raldaDex.g[156] + command[raldaDex.g[154].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[155], StringComparison.OrdinalIgnoreCase))
            {
                terms ??= ([]);
                return [raldaDex.g[123] + command[raldaDex.g[155].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[106], StringComparison.OrdinalIgnoreCase))
            {
                terms ??= ([]);
                return [raldaDex.g[123] + command[raldaDex.g[106].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[119], StringComparison.OrdinalIgnoreCase))
            {
                return [raldaDex.g[123] + command[raldaDex.g[155].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[156], StringComparison.OrdinalIgnoreCase))
            {
                return [raldaDex.g[119] + command[raldaDex.g[156].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[155], StringComparison.OrdinalIgnoreCase))
            {
                terms ??= ([]);
                return [raldaDex.g[124] + command[raldaDex.g[155].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[156], StringComparison.OrdinalIgnoreCase))
            {
                terms ??= ([]);
                return [raldaDex.g[128] + command[raldaDex.g[156].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[119], StringComparison.OrdinalIgnoreCase))
            {
                return [raldaDex.g[128] + command[raldaDex.g[155].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[156], StringComparison.OrdinalIgnoreCase))
            {
                return [raldaDex.g[124] + command[raldaDex.g[156].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[600], StringComparison.OrdinalIgnoreCase))
            {
                terms ??= ([]);
                return [raldaDex.g[127] + command[raldaDex.g[140].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[600], StringComparison.OrdinalIgnoreCase))
            {
                return [raldaDex.g[127] + command[raldaDex.g[140].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[601], StringComparison.OrdinalIgnoreCase))
            {
                terms ??= ([]);
                return [raldaDex.g[132] + command[raldaDex.g[139].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[602], StringComparison.OrdinalIgnoreCase))
            {
                terms ??= ([]);
                return [raldaDex.g[136] + command[raldaDex.g[145].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[601], StringComparison.OrdinalIgnoreCase))
            {
                return [raldaDex.g[132] + command[raldaDex.g[139].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[602], StringComparison.OrdinalIgnoreCase))
            {
                return [raldaDex.g[136] + command[raldaDex.g[145].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[603], StringComparison.OrdinalIgnoreCase))
            {
                terms ??= ([]);
                return [raldaDex.g[137] + command[raldaDex.g[149].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[603], StringComparison.OrdinalIgnoreCase))
            {
                return [raldaDex.g[137] + command[raldaDex.g[149].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[604], StringComparison.OrdinalIgnoreCase))
            {
                terms ??= ([]);
                return [raldaDex.g[138] + command[raldaDex.g[142].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[605], StringComparison.OrdinalIgnoreCase))
            {
                terms ??= ([]);
                return [raldaDex.g[144] + command[raldaDex.g[152].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[604], StringComparison.OrdinalIgnoreCase))
            {
                return [raldaDex.g[138] + command[raldaDex.g[142].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[605], StringComparison.OrdinalIgnoreCase))
            {
                return [raldaDex.g[144] + command[raldaDex.g[152].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[606], StringComparison.OrdinalIgnoreCase))
            {
                terms ??= ([]);
                return [raldaDex.g[133] + command[raldaDex.g[144].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[607], StringComparison.OrdinalIgnoreCase))
            {
                terms ??= ([]);
                return [raldaDex.g[151] + command[raldaDex.g[160].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[606], StringComparison.OrdinalIgnoreCase))
            {
                return [raldaDex.g[144] + command[raldaDex.g[144].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[607], StringComparison.OrdinalIgnoreCase))
            {
                return [raldaDex.g[151] + command[raldaDex.g[160].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[608], StringComparison.OrdinalIgnoreCase))
            {
                terms ??= ([]);
                return [raldaDex.g[134] + command[raldaDex.g[150].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[609], StringComparison.OrdinalIgnoreCase))
            {
                terms ??= ([]);
                return [raldaDex.g[143] + command[raldaDex.g[150].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[609], StringComparison.OrdinalIgnoreCase))
            {
                return [raldaDex.g[134] + command[raldaDex.g[150].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[609], StringComparison.OrdinalIgnoreCase))
            {
                return [raldaDex.g[143] + command[raldaDex.g[150].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[610], StringComparison.OrdinalIgnoreCase))
            {
                terms ??= ([]);
                return [raldaDex.g[125] + command[raldaDex.g[148].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[611], StringComparison.OrdinalIgnoreCase))
            {
                terms ??= ([]);
                return [raldaDex.g[155] + command[raldaDex.g[141].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[612], StringComparison.OrdinalIgnoreCase))
            {
                terms ??= ([]);
                return [raldaDex.g[158] + command[raldaDex.g[148].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[613], StringComparison.OrdinalIgnoreCase))
            {
                terms ??= ([]);
                return [raldaDex.g[153] + command[raldaDex.g[147].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[614], StringComparison.OrdinalIgnoreCase))
            {
                terms ??= ([]);
                return [raldaDex.g[163] + command[raldaDex.g[164].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[611], StringComparison.OrdinalIgnoreCase))
            {
                return [raldaDex.g[155] + command[raldaDex.g[141].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[612], StringComparison.OrdinalIgnoreCase))
            {
                return [raldaDex.g[158] + command[raldaDex.g[148].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[610], StringComparison.OrdinalIgnoreCase))
            {
                return [raldaDex.g[125] + command[raldaDex.g[148].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[615], StringComparison.OrdinalIgnoreCase))
            {
                return [raldaDex.g[141] + command[raldaDex.g[141].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[616], StringComparison.OrdinalIgnoreCase))
            {
                return [raldaDex.g[148] + command[raldaDex.g[167].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[617], StringComparison.OrdinalIgnoreCase))
            {
                return [raldaDex.g[150] + command[raldaDex.g[169].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[618], StringComparison.OrdinalIgnoreCase))
            {
                return [raldaDex.g[161] + command[raldaDex.g[165].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[619], StringComparison.OrdinalIgnoreCase))
            {
                return [raldaDex.g[164] + command[raldaDex.g[164].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[612], StringComparison.OrdinalIgnoreCase))
            {
                terms ??= ([]);
                return [raldaDex.g[158] + command[raldaDex.g[159].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[610], StringComparison.OrdinalIgnoreCase))
            {
                terms ??= ([]);
                return [raldaDex.g[152] + command[raldaDex.g[159].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[620], StringComparison.OrdinalIgnoreCase))
            {
                return [raldaDex.g[158] + command[raldaDex.g[159].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[621], StringComparison.OrdinalIgnoreCase))
            {
                terms ??= ([]);
                return [raldaDex.g[161] + command[raldaDex.g[150].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[622], StringComparison.OrdinalIgnoreCase))
            {
                terms ??= ([]);
                return [raldaDex.g[153] + command[raldaDex.g[166].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[623], StringComparison.OrdinalIgnoreCase))
            {
                terms ??= ([]);
                return [raldaDex.g[160] + command[raldaDex.g[169].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[620], StringComparison.OrdinalIgnoreCase))
            {
                return [raldaDex.g[164] + command[raldaDex.g[164].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[620], StringComparison.OrdinalIgnoreCase))
            {
                return [raldaDex.g[160] + command[raldaDex.g[159].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[624], StringComparison.OrdinalIgnoreCase))
            {
                return [raldaDex.g[145] + command[raldaDex.g[164].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[625], StringComparison.OrdinalIgnoreCase))
            {
                return [raldaDex.g[147] + command[raldaDex.g[162].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[626], StringComparison.OrdinalIgnoreCase))
            {
                return [raldaDex.g[161] + command[raldaDex.g[159].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[627], StringComparison.OrdinalIgnoreCase))
            {
                return [raldaDex.g[164] + command[raldaDex.g[160].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[628], StringComparison.OrdinalIgnoreCase))
            {
                return [raldaDex.g[165] + command[raldaDex.g[162].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[629], StringComparison.OrdinalIgnoreCase))
            {
                return [raldaDex.g[169] + command[raldaDex.g[167].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[630], StringComparison.OrdinalIgnoreCase))
            {
                return [raldaDex.g[139] + command[raldaDex.g[166].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[631], StringComparison.OrdinalIgnoreCase))
            {
                return [raldaDex.g[149] + command[raldaDex.g[148].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[632], StringComparison.OrdinalIgnoreCase))
            {
                return [raldaDex.g[159] + command[raldaDex.g[160].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[633], StringComparison.OrdinalIgnoreCase))
            {
                // Here the cut depends on a second prefix test. g[634] cuts at the length of
                // g[140], g[635] at g[175], g[636] at g[177] and g[637] at g[171]. If none of
                // these matches, the whole command follows g[140].
                return [raldaDex.g[140] + command[(command.StartsWith(raldaDex.g[634], StringComparison.OrdinalIgnoreCase) ? raldaDex.g[140].Length : (command.StartsWith(raldaDex.g[635], StringComparison.OrdinalIgnoreCase)) ? raldaDex.g[175].Length : (command.StartsWith(raldaDex.g[636], StringComparison.OrdinalIgnoreCase)) ? raldaDex.g[177].Length : (command.StartsWith(raldaDex.g[637], StringComparison.OrdinalIgnoreCase)) ? raldaDex.g[171].Length : 0)..]];
            }
            else if (command.StartsWith(raldaDex.g[638], StringComparison.OrdinalIgnoreCase))
            {
                return [raldaDex.g[135] + command[raldaDex.g[149].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[638], StringComparison.OrdinalIgnoreCase))
            {
                return [raldaDex.g[135] + command[raldaDex.g[149].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[638], StringComparison.OrdinalIgnoreCase))
            {
                return [raldaDex.g[135] + command[raldaDex.g[149].Length..]];
            }
            else if (command.StartsWith(raldaDex.g[639], StringComparison.OrdinalIgnoreCase))
            {
                return [raldaDex.g[130] + command[raldaDex.g[170].Length..]];
            }
            #endregion TERMS

            // Reached only when no prefix matched. The caller's list, or null, passes through
            // unchanged.
            return terms;
        }

        /// <summary>
        /// Checks a dotted command before dispatch. A null or empty command, one with no dot, or
        /// one starting with a dot returns a one-entry list of g[360] plus the command, and terms
        /// is left alone. On cancellation terms comes back as given, possibly null. Otherwise the
        /// command goes to Ae5q2xJb, with a new list when terms is null.
        /// </summary>
        private async Task<List<string>> Ae2xY6z(string command, List<string> terms, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return terms;
            }
            List<string> results = [];
            if (string.IsNullOrEmpty(command) || !command.Contains('.') || command.StartsWith(char.ToString('.')))
            {
                string message = raldaDex.g[360] + command;
                results.Add(message);
                return results;
            }
            try
            {
                // Replace changes every occurrence of g[362] in the command, not only the one in
                // the prefix. An exception here is ignored and the command is used as it stood.
                if (command.StartsWith(raldaDex.g[361] + "."))
                {
                    command = command.Replace(raldaDex.g[362], char.ToString('.'));
                }
            }
            catch
            {
            }
            if (terms == null)
            {
                terms = [];
            }
            return await Ae5q2xJb(command, terms, cts);
        }

        /// <summary>
        /// Dispatches by prefix, ignoring case, and the first match runs. For the AyY and AeP6M
        /// branches, any result other than g[5] is added to terms. Two branches replace the result
        /// list: the g[650] plus g[508] branch with AeTt's list, and the last branch with
        /// RunConnectorMethod's list. The others return terms itself, so their additions land in
        /// the caller's list. Cancellation returns a new list holding g[48].
        /// </summary>
        private async Task<List<string>> Ae5q2xJb(string command, List<string> terms, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return [raldaDex.g[48]];
            }

            if (terms == null)
            {
                terms = [];
            }
            // results starts as the same list object as terms, so the DELETE and SUGGEST additions
            // below also appear in terms.
            List<string> results = terms;
            #region NPD  
            if (command.StartsWith(raldaDex.g[644], StringComparison.OrdinalIgnoreCase))
            {
                string error = await Ae5vj1jK.AyY(command, false, true, cts);
                if (error != raldaDex.g[5])
                {
                    terms.Add(error);
                }
            }
            else if (command.StartsWith(raldaDex.g[645], StringComparison.OrdinalIgnoreCase))
            {
                raldaDex.Ae5vj1jK.AeJ3y3jJ(command);
            }
            else if (command.StartsWith(raldaDex.g[646], StringComparison.OrdinalIgnoreCase))
            {
                Ae5vj1jK.AeD5bVH();
            }
            else if (command.StartsWith(raldaDex.g[647], StringComparison.OrdinalIgnoreCase))
            {
                string error = await Ae5vj1jK.AeP6M(command, false, true, cts);
                if (error != raldaDex.g[5])
                {
                    terms.Add(error);
                }
            }
            else if (command.StartsWith(raldaDex.g[648], StringComparison.OrdinalIgnoreCase))
            {
                raldaDex.Ae5vj1jK.AeJ3y3jJ(command);
            }
            else if (command.StartsWith(raldaDex.g[649], StringComparison.OrdinalIgnoreCase))
            {
                Ae5vj1jK.AeD5bVH();
            }
            else if (command.StartsWith(raldaDex.g[650] + " " + raldaDex.g[508], StringComparison.OrdinalIgnoreCase))
            {
                results = Ae5vj1jK.AeTt(command, terms);
            }
            else if (command.StartsWith("DELETE", StringComparison.OrdinalIgnoreCase))
            {
                string argument = command["DELETE".Length..].Trim();
                // The delete runs on a background task that is not awaited, and g[2] is added at
                // once. IsBusy is reset here only if that task had already finished at the moment
                // of the check.
                Task<string> deleteTask = Task.Run(async () => await Aebg2z(argument, cts));

                if (deleteTask.IsCompleted)
                {
                    raldaDex.AeBsY.IsBusy = false;
                }
                results.Add(raldaDex.g[2]);
            }
            else if (command.StartsWith("SUGGEST", StringComparison.OrdinalIgnoreCase))
            {
                string argument = command["SUGGEST".Length..].Trim();
                // The argument goes to the same Aebg2z as DELETE, handled in the same way without
                // awaiting.
                Task<string> suggestTask = Task.Run(async () => await Aebg2z(argument, cts));

                if (suggestTask.IsCompleted)
                {
                    raldaDex.AeBsY.IsBusy = false;
                }
                results.Add(raldaDex.g[2]);
            }
            else
            {
                // Any other dotted command names a connector's function: its editor entry is run.
                results = await RunConnectorMethod(terms, command, cts);
            }
            #endregion NPD
            return results;

        }

        /// <summary>
        /// Maps a stored text to TextMatchType by exact, case-sensitive match, with no trimming. Null,
        /// empty or unknown text gives Aevg1bJ, so a value with a stray leading space falls back to
        /// it. g[370] and g[382] map to same-named members in the two mappers below.
        /// </summary>
        public static TextMatchType ParseTextMatchType(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return TextMatchType.Aevg1bJ;
            }
            else if (value.Equals(raldaDex.g[370], StringComparison.Ordinal))
            {
                return TextMatchType.AevXjB;
            }
            else if (value.Equals(raldaDex.g[371], StringComparison.Ordinal))
            {
                return TextMatchType.Ae1x9vXg;
            }
            else if (value.Equals(raldaDex.g[372], StringComparison.Ordinal))
            {
                return TextMatchType.Ae9kJ1j8b;
            }
            else if (value.Equals(raldaDex.g[373], StringComparison.Ordinal))
            {
                return TextMatchType.Ae9kvBX;
            }
            else if (value.Equals(raldaDex.g[374], StringComparison.Ordinal))
            {
                return TextMatchType.Ae7k5vBv;
            }
            else if (value.Equals(raldaDex.g[375], StringComparison.Ordinal))
            {
                return TextMatchType.AejYyG;
            }
            else if (value.Equals(raldaDex.g[376], StringComparison.Ordinal))
            {
                return TextMatchType.Ae0q8w3z2w;
            }
            else if (value.Equals(raldaDex.g[377], StringComparison.Ordinal))
            {
                return TextMatchType.AeXvkj;
            }
            else if (value.Equals(raldaDex.g[378], StringComparison.Ordinal))
            {
                return TextMatchType.AejxBZ;
            }
            else if (value.Equals(raldaDex.g[379], StringComparison.Ordinal))
            {
                return TextMatchType.Ae2j4yy3w;
            }
            else if (value.Equals(raldaDex.g[380], StringComparison.Ordinal))
            {
                return TextMatchType.Ae7xZ9z7b;
            }
            else if (value.Equals(raldaDex.g[381], StringComparison.Ordinal))
            {
                return TextMatchType.Aex0zzG;
            }
            else if (value.Equals(raldaDex.g[382], StringComparison.Ordinal))
            {
                return TextMatchType.Aexw7y2w;
            }
            else if (value.Equals(raldaDex.g[383], StringComparison.Ordinal))
            {
                return TextMatchType.Ae1jVB8q;
            }
            else if (value.Equals(raldaDex.g[384], StringComparison.Ordinal))
            {
                return TextMatchType.Aex4zQk;
            }
            else if (value.Equals(raldaDex.g[385], StringComparison.Ordinal))
            {
                return TextMatchType.AeX3jKG;
            }
            else if (value.Equals(raldaDex.g[386], StringComparison.Ordinal))
            {
                return TextMatchType.Ae5xJvZ;
            }
            else if (value.Equals(raldaDex.g[387], StringComparison.Ordinal))
            {
                return TextMatchType.AeJvBJ;
            }
            else if (value.Equals(raldaDex.g[388], StringComparison.Ordinal))
            {
                return TextMatchType.Ae6qBZ4g;
            }
            else if (value.Equals(raldaDex.g[389], StringComparison.Ordinal))
            {
                return TextMatchType.Ae2jz3z7x;
            }
            else if (value.Equals(raldaDex.g[390], StringComparison.Ordinal))
            {
                return TextMatchType.AeJQyW;
            }
            else if (value.Equals(raldaDex.g[391], StringComparison.Ordinal))
            {
                return TextMatchType.AeJ4q6yG;
            }
            else if (value.Equals(raldaDex.g[392], StringComparison.Ordinal))
            {
                return TextMatchType.Ae1j0zZk;
            }
            else if (value.Equals(raldaDex.g[393], StringComparison.Ordinal))
            {
                return TextMatchType.AeQq2vJ;
            }
            else if (value.Equals(raldaDex.g[394], StringComparison.Ordinal))
            {
                return TextMatchType.AeXzq5q;
            }
            else if (value.Equals(raldaDex.g[395], StringComparison.Ordinal))
            {
                return TextMatchType.Aej5qW0z;
            }
            else if (value.Equals(raldaDex.g[396], StringComparison.Ordinal))
            {
                return TextMatchType.Ae9jZ6zj;
            }
            else if (value.Equals(raldaDex.g[397], StringComparison.Ordinal))
            {
                return TextMatchType.Ae3qJGj;
            }
            return TextMatchType.Aevg1bJ;
        }

        /// <summary>
        /// Same rules as ParseTextMatchType, for NumberMatchType: exact ordinal match, with Aevg1bJ for null, empty
        /// or unknown text.
        /// </summary>
        public static NumberMatchType ParseNumberMatchType(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return NumberMatchType.Aevg1bJ;
            }
            else if (value.Equals(raldaDex.g[370], StringComparison.Ordinal))
            {
                return NumberMatchType.AevXjB;
            }
            else if (value.Equals(raldaDex.g[382], StringComparison.Ordinal))
            {
                return NumberMatchType.Aexw7y2w;
            }
            else if (value.Equals(raldaDex.g[398], StringComparison.Ordinal))
            {
                // g[398] through g[401] give the four members that only this mapper has; the two
                // before them use the same texts as the other mappers.
                return NumberMatchType.AexJk3b;
            }
            else if (value.Equals(raldaDex.g[399], StringComparison.Ordinal))
            {
                return NumberMatchType.AeQ5j0gZ;
            }
            else if (value.Equals(raldaDex.g[400], StringComparison.Ordinal))
            {
                return NumberMatchType.Ae6k3jJ7g;
            }
            else if (value.Equals(raldaDex.g[401], StringComparison.Ordinal))
            {
                return NumberMatchType.Aeq1w4zg;
            }
            return NumberMatchType.Aevg1bJ;
        }

        /// <summary>
        /// Same rules, for DateMatchType.
        /// </summary>
        public static DateMatchType ParseDateMatchType(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return DateMatchType.Aevg1bJ;
            }
            else if (value.Equals(raldaDex.g[370], StringComparison.Ordinal))
            {
                return DateMatchType.AevXjB;
            }
            else if (value.Equals(raldaDex.g[382], StringComparison.Ordinal))
            {
                return DateMatchType.Aexw7y2w;
            }
            else if (value.Equals(raldaDex.g[402], StringComparison.Ordinal))
            {
                // g[402] through g[407] give the six members that only this mapper has; the two
                // before them use the same texts as the other mappers.
                return DateMatchType.AeVX9jk;
            }
            else if (value.Equals(raldaDex.g[403], StringComparison.Ordinal))
            {
                return DateMatchType.Ae8vBBq;
            }
            else if (value.Equals(raldaDex.g[404], StringComparison.Ordinal))
            {
                return DateMatchType.AeJXVg;
            }
            else if (value.Equals(raldaDex.g[405], StringComparison.Ordinal))
            {
                return DateMatchType.AeJvVG;
            }
            else if (value.Equals(raldaDex.g[406], StringComparison.Ordinal))
            {
                return DateMatchType.Ae5j1y9wz;
            }
            else if (value.Equals(raldaDex.g[407], StringComparison.Ordinal))
            {
                return DateMatchType.AeKg1v8q;
            }
            return DateMatchType.Aevg1bJ;
        }
    }
}
