/*
 * Holds the state behind one workbook's PririTia session and runs its Excel-side work: a custom
 * task pane, a list of step lists with an insertion point, a table map, and runs of stored
 * functions and queries. Nearly every workbook read or write goes through the AexgGG instance in
 * Aej7vwX. Work that must run on Excel's main thread is queued with ExcelAsyncUtil.QueueAsMacro.
 * Where the caller needs the result, it awaits an AsyncAutoResetEvent that the queued macro sets.
 * Clear resets the step, table and value state and is called before each load or replay, and AewkW
 * replays stored sheets first and then queries, stopping at the first error it keeps.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ExcelDna.Integration;
using ExcelDna.Integration.CustomUI;

namespace PririTia
{

    public partial class Aek3bw1q : INotifyPropertyChanged
    {

        /// <summary>
        /// Set by Aej5jY from AeX0zz3j, and true exactly when the assigned value's Function list
        /// has at least one entry.
        /// </summary>
        public bool Aej1y { get; set; }
        /// <summary>
        /// Tracks whether Ae5byw last managed to show the pane. It is false after a hide, after a
        /// failed creation or after an exception.
        /// </summary>
        internal bool AejZxj = false;

        /// <summary>
        /// The task pane stays null until AeQKQx creates it. Ae5byw sets it back to null after any
        /// exception so that the next show builds a new pane.
        /// </summary>
        internal CustomTaskPane AeQ8x0qB = null;
        string             AexbVz;
        /// <summary>
        /// Re-entry guard for Aeg, so that non-forced calls made while a delayed run is pending are
        /// dropped instead of queueing another run.
        /// </summary>
        bool               Aejzy3g;
        internal  raldaDex   AeV3zk2j;
        internal  AexgGG   Aej7vwX;
        internal  string   AejjZy;
        internal  string   Aej5z7kB;
        internal  string   AeJZk6y;
        internal  bool     Ae5k1jG9v = false;
        internal bool AeJjQ0b = true;
        string             Aebz, Ae4j3vq, Aeqj8x;
        bool               Ae2j4x, Aeqv;
        public  List<string> Ae4j5bZ1k  = new List<string>();
        /// <summary>
        /// Ae2kk5w replaces this reference with the caller's list rather than copying it, so later
        /// changes the caller makes to that list show up here.
        /// </summary>
        public  List<string> Aeqq5w9b = new List<string>();
        DateTime AeXXvg = DateTime.Now;
        /// <summary>
        /// Pairs a step list (Function) with error text in Ae6vyBJ, which callers return as their
        /// error when it is non-empty. A default instance has a null Function list.
        /// </summary>
        internal struct Ae3v6zBK
        {
            internal List<string> Function;
            internal string Ae6vyBJ;
        }

        internal Ae3v6zBK      AeQ6xk0k = new Ae3v6zBK();
        internal enum AexY7kK { Query, Report }
        AexY7kK Aex8b7x3v = AexY7kK.Query;
        /// <summary>
        /// Keyed by table name. AeJW5j4v, called from Clear, reseeds it with the single "ᴁ Current
        /// Table" entry.
        /// </summary>
        internal Dictionary<string, aeTable> Ae9kjWb { get; set; } = new Dictionary<string, aeTable>();
        /// <summary>
        /// Collects error strings. AewkW adds its own error, passes the whole list on through
        /// raldaDex.AeQ3ywY and then empties it.
        /// </summary>
        internal List<string> Ae5jzx3b = new List<string>();
        /// <summary>
        /// Every entry here also appears in Aeqk5jJ. AeqkX1b uses this list as the exceptions to
        /// that one: a name found in both lists is allowed.
        /// </summary>
        List<string> Ae4qkJx = new List<string>()
        {
            raldaDex.g[519], raldaDex.g[518], raldaDex.g[520], raldaDex.g[521], raldaDex.g[522], raldaDex.g[523], raldaDex.g[517], raldaDex.g[524]
        };
        /// <summary>
        /// Function names in this list are rejected by AeqkX1b unless they also appear in Ae4qkJx.
        /// </summary>
        List<string> Aeqk5jJ = new List<string>()
        {
            raldaDex.g[525], raldaDex.g[524], raldaDex.g[519], raldaDex.g[526], raldaDex.g[527], raldaDex.g[528], raldaDex.g[529], raldaDex.g[530], raldaDex.g[531], raldaDex.g[520], raldaDex.g[532], raldaDex.g[533], raldaDex.g[534], raldaDex.g[535], raldaDex.g[536], raldaDex.g[518], raldaDex.g[537],
            raldaDex.g[538], raldaDex.g[539], raldaDex.g[540], raldaDex.g[340], raldaDex.g[541], raldaDex.g[542], raldaDex.g[543], raldaDex.g[544], raldaDex.g[521], raldaDex.g[545], raldaDex.g[546], raldaDex.g[547], raldaDex.g[522], raldaDex.g[548], raldaDex.g[549], raldaDex.g[550], raldaDex.g[551], raldaDex.g[552],
            raldaDex.g[553], raldaDex.g[523], raldaDex.g[517]
        };
        /// <summary>
        /// The recorded steps, each one a list of lines. AeqKXv appends to it or inserts into it
        /// and writes the whole list to the sheet named by Aej5z7kB.
        /// </summary>
        internal List<List<string>> Ae2jWzz = new List<List<string>>();
        /// <summary>
        /// Insertion index for the next step. A value of -1, or any value at or past Count, means
        /// append. Ae5qggg resets it to -1.
        /// </summary>
        internal int  Ae3y1zK = -1;
        string AeJgv3b = raldaDex.g[108], AevX7q5g = raldaDex.g[109];
        public Dictionary<string, object> AeJwJ6z { get; set; } = new Dictionary<string, object>();
        public class Ae3x7zjZ : INotifyPropertyChanged
        {
            string          Aebz;
            string          AexbVz;
            bool            Aejzy3g;

            public event PropertyChangedEventHandler PropertyChanged;
        }
        ObservableCollection<string> Ae7qWG = new ObservableCollection<string>();
        DateTime        Ae4j7jq4z = DateTime.Now;
        System.Windows.Media.Brush AeB5q = System.Windows.Media.Brushes.WhiteSmoke;
        public ObservableCollection<Ae3x7zjZ> AeQZq0j { get; set; } = new ObservableCollection<Ae3x7zjZ>();

        /// <summary>
        /// Builds a new AexgGG around the given workbook and passes this instance into it. The
        /// option argument is not read.
        /// </summary>
        internal Aek3bw1q(raldaDex ae, Microsoft.Office.Interop.Excel._Workbook wb, bool option)
        {
            AeV3zk2j = ae;
            Aej7vwX = new AexgGG(this, wb);
            AejjZy = Aej7vwX.Aevb7gV;
        }
        /// <summary>
        /// Shares an existing AexgGG instead of building one. Like the other constructor, it copies
        /// its Aevb7gV into AejjZy.
        /// </summary>
        internal Aek3bw1q(raldaDex ae, AexgGG wb)
        {
            AeV3zk2j = ae;
            Aej7vwX = wb;
            AejjZy = Aej7vwX.Aevb7gV;
        }
        /// <summary>
        /// Returns null if already cancelled, and clears state before anything else. A non-empty
        /// Ae8jvWy on AeV3zk2j is logged and returned as is, without calling Aej7vwX. Otherwise the
        /// call is logged and delegated to Aej7vwX.Aek3kbx(true, cts).
        /// </summary>
        internal async Task<string> Aek3kbx(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) { return (null); }
            Clear();
            if (!string.IsNullOrEmpty(AeV3zk2j.Ae8jvWy))
            {
                raldaDex.usageLog.Add(AeV3zk2j.Ae8jvWy);
                return (AeV3zk2j.Ae8jvWy);
            }
            raldaDex.usageLog.Add(raldaDex.g[97]);
            return (await Aej7vwX.Aek3kbx(true, cts));
        }
        internal void Ae5byw(bool show)
        {
            // All pane access runs inside a queued macro, so this returns before the pane is
            // actually shown or hidden.
            ExcelAsyncUtil.QueueAsMacro(() =>
            {
                try
                {
                    if (show)
                    {
                        if (AeQ8x0qB == null) { AeQKQx(); }
                        // When AeQKQx failed to create a pane, this check fails and control falls
                        // through to reset AejZxj to false.
                        if (AeQ8x0qB != null)
                        {
                            AeQ8x0qB.Visible = true;
                            AejZxj = show;
                            return;
                        }
                    }
                    else
                    {
                        if (AeQ8x0qB != null) { AeQ8x0qB.Visible = show; }
                    }
                }
                catch
                {
                    // After any exception the pane reference is dropped, so the next show request
                    // goes through AeQKQx again.
                    AeQ8x0qB = null;
                }
                AejZxj = false;
            });
        }
        internal void AeQKQx()
        {
            // Returns early when a pane already exists, which makes repeated calls harmless.
            if (AeQ8x0qB != null) return;
            try
            {
                Aexxxj paneControl = new Aexxxj(this);
                AeQ8x0qB = CustomTaskPaneFactory.CreateCustomTaskPane(paneControl, "PririTia");
                // The value is discarded, so this line only matters for any effect that reading
                // Content has.
                _ = paneControl.Content;
                // Opens the first query when at least one exists. With none, AeQ5kQ is called with
                // null.
                var queries = Aej7vwX.Aeqqjg();
                if (queries.Count > 0)
                {
                    Aeqjb9v(queries[0]);
                }
                else
                {
                    AeQ5kQ(null);
                }
                // Width comes from the stored setting when its key is present, otherwise 335. A
                // setting that Convert.ToInt32 cannot parse throws into the empty catch, and the
                // pane stays created at its default width.
                if (AeV3zk2j.Ae8k0vz3q.ContainsKey(raldaDex.g[98]))
                {
                    AeQ8x0qB.Width = Convert.ToInt32(AeV3zk2j.Ae8k0vz3q[raldaDex.g[98]]);
                }
                else
                {
                    AeQ8x0qB.Width = 335;
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Returns an empty dictionary when already cancelled. Otherwise the result comes from
        /// Aej7vwX.Ae5qVVk, and kind and name play no part in it.
        /// </summary>
        internal async Task<Dictionary<string, string>> AevVb(AexgGG.Ae8x1bJK kind, string name, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) { return (new Dictionary<string, string>()); }
            return (await Aej7vwX.Ae5qVVk(cts));

        }
        public bool Ae2kk5w(List<string> AeKw6jQ)
        {
            // Ae2kk5w returns true in every case.
            Aeqq5w9b = AeKw6jQ;
            return (true);
        }
        public async Task<List<string>> AeQB4gb(string url, List<string> AeKw6jQ, double AevGj2k, double Ae5jYVV, CancellationTokenSource cts)
        {
            return (null);
        }
        internal async Task<bool> AeqVY(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) { return (false); }
            try
            {
                // The macro is only queued, not awaited, so Ae8q7xp runs later. Whatever it
                // returns, this method returns false.
                ExcelAsyncUtil.QueueAsMacro(new ExcelAction(() =>
                    Aej7vwX.Ae8q7xp()
                ));
            }
            catch { }
            return (false);
        }
        internal async Task<string> AeQQ5w9g(CancellationTokenSource cts)
        {

            // The step-results sheet name is recorded before the macro is queued.
            SelectedSheet = "ᴁ Step Results";
            string     result  = null;
            AsyncAutoResetEvent are = new AsyncAutoResetEvent(false);
            // Ae9y6qQ runs on Excel's thread. Setting the event is the only way this method learns
            // that the macro has finished.
            ExcelAsyncUtil.QueueAsMacro(new ExcelAction(() =>
            {
                result = Aej7vwX.Ae9y6qQ();
                are.Set();
            }
            ));
            await are.WaitAsync(cts.Token);
            // Only a non-empty result is passed on to AeV3zk2j.Ae8jBqQ. Null or empty results are
            // just returned.
            if (!string.IsNullOrEmpty(result))
            {
                AeV3zk2j.Ae8jBqQ(result);
            }
            return (result);
        }
        internal async Task<bool> Ae6q1v6g1b(CancellationTokenSource cts)
        {

            // The sheet name is the text before the first '!'. For example, "Data!A1" gives
            // "Data". Without a '!' or an address, SelectedSheet becomes null.
            if ((Aej7vwX.AeJ3kzb != null) && Aej7vwX.AeJ3kzb.Contains('!'))
            {
                string sheetName = Aej7vwX.AeJ3kzb.Substring(0, Aej7vwX.AeJ3kzb.IndexOf(char.ToString('!')));
                SelectedSheet = sheetName;
            }
            else
            {
                SelectedSheet = null;
            }
            bool result = false;
            AsyncAutoResetEvent are = new AsyncAutoResetEvent(false);
            ExcelAsyncUtil.QueueAsMacro(new ExcelAction(() =>
            {
                result = Aej7vwX.Ae9qVg6y();
                are.Set();
            }
            ));
            await are.WaitAsync(cts.Token);
            return (result);
        }
        internal string SelectedSheet { get; set; }
        string Aek5jvj
        {
            get { return(AexbVz); }
            set { AexbVz = value; }
        }
        internal async Task<string> Ae8j0vX2b(string text)
        {
            return (text);
        }
        internal void AeqjWg(string value)
        {
           Ae7kg0w(value);
        }
        internal void Aeqz1qq(bool value)
        {
        }
        void Aej5jY(bool value)
        {
            Aej1y = value;


        }

        /// <summary>
        /// When raldaDex.IsOnMainThread is set the work runs directly. Otherwise it is queued as an Excel
        /// macro. Aeq8kZ, AeKg6y and Ae2y8g8z all follow this pattern.
        /// </summary>
        internal void Aeq8kZ()
        {
            if (raldaDex.IsOnMainThread) {AeQ8z(); return ;}
            ExcelAsyncUtil.QueueAsMacro(new ExcelAction(() => {AeQ8z();})); 
        }
        internal void AeKg6y()
        {
            if (raldaDex.IsOnMainThread){Aey7j(); return;}
            ExcelAsyncUtil.QueueAsMacro(new ExcelAction(() =>{Aey7j(); }));
        }
        private async Task<int> Ae5xb()
        {
            return (await AeV3zk2j.AeQ9xn(raldaDex.g[325], 0, Ae2jWzz.Count-1));
        }
        internal void Ae2y8g8z(string name)
        {
           
            if (raldaDex.IsOnMainThread) { AeQ5kQ(name); return; }
            ExcelAsyncUtil.QueueAsMacro(new ExcelAction(() =>
            {
                AeQ5kQ(name);
            }
            ));
        }
        internal void Aeg(bool force)
        {
            // A forced call skips the guard but still clears Aejzy3g when it finishes, so a
            // non-forced call that is still pending may release the guard early.
            if (!force)
            {
                if (Aejzy3g) return;
                Aejzy3g = true;
            }
            // The lambda is async void, so the macro itself ends at the await. Aez runs about 500
            // ms later, and only then is the guard cleared.
            ExcelAsyncUtil.QueueAsMacro(new ExcelAction(async () => {
                await Task.Delay(500);
                Aez();
                Aejzy3g = false;
            }));
        }
        internal AexY7kK Ae7jjQy
        {
            get { return(Aex8b7x3v); }
            // When Ae8v2xGj equals raldaDex.Aev6z4bX, the mode is forced to Query whatever value
            // is assigned.
            set { if(AeV3zk2j.Ae8v2xGj == raldaDex.Aev6z4bX) { Aex8b7x3v = AexY7kK.Query; return; } Aex8b7x3v = value; }
        }
        internal void AeX0zz3j(Ae3v6zBK value)
        {
            AeQ6xk0k = value;
            // Because of Function.Count, the value must carry a non-null Function list. Aej1y then
            // records whether that list is empty, and AeV3zk2j.AeVyV is called afterwards.
            Aej5jY(AeQ6xk0k.Function.Count > 0);
            AeV3zk2j.AeVyV();
        }
        /// <summary>
        /// Order: the running flag is dropped first, then the tables are reseeded, then the step
        /// state is reset (this also queues AeQ5kQ(null) and Aey7j), and last the value dictionary
        /// is emptied.
        /// </summary>
        internal void Clear()
        {
            Ae5k1jG9v = false;
            AeJW5j4v();
            Ae5qggg();
            AeJwJ6z.Clear();
        }
        /// <summary>
        /// The insertion index goes back to -1, so the next step recorded after a Clear is
        /// appended.
        /// </summary>
        private void Ae5qggg()
        {
            Aej5z7kB = null;
            Ae2jWzz.Clear();
            Ae3y1zK = -1;
            Ae2y8g8z(null);
            AeKg6y();
        }
        void AeJW5j4v()
        {
            Ae9kjWb.Clear();
            Ae9kjWb.Add("ᴁ Current Table", new aeTable(this));
        }
        internal void AeJyw2v()
        {
            AeJwJ6z.Clear();
        }
        /// <summary>
        /// Returns null when already cancelled. Otherwise it returns the error text from AeBvy,
        /// which AeBvy works out itself on Excel's thread.
        /// </summary>
        internal async Task<string> AeQ9bzz(string functionName, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) { return (null); }
            AsyncAutoResetEvent are = new AsyncAutoResetEvent(false);
            string     err = null;
            string stepSheet = null;
            // ExcelAction here wraps an async lambda, so the queued macro returns at its first
            // await. The event is set only after AeBvy completes, and that is what the outer await
            // waits for.
            ExcelAsyncUtil.QueueAsMacro(new ExcelAction(async () =>
            {
                stepSheet = Aej7vwX.AejYbZk();
                err = await AeBvy(functionName, cts);
                are.Set();
            }
            ));
            await are.WaitAsync(cts.Token);
            return (err);
        }
        /// <summary>
        /// Looks up the step sheet again through AejYbZk and hands it, with the name, to AeKkY. The
        /// step-sheet value read in AeQ9bzz's macro is not passed here.
        /// </summary>
        async Task<string> AeBvy(string functionName, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) { return (null); }
            string stepSheet = Aej7vwX.AejYbZk();
            string err = await AeKkY(functionName, stepSheet, cts);
            return (err);
        }
        async Task<string> AeqkX1b(string functionName, string stepSheet, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) { return (null); }
            string err = null;
            // A name found in Aeqk5jJ but not in Ae4qkJx is rejected with a fixed message before
            // any state is touched.
            if (Aeqk5jJ.Contains(functionName) && !Ae4qkJx.Contains(functionName)) { err = raldaDex.g[318]; return (err); }
            try
            {
                // State is cleared before the stored steps are loaded, so the rebuild starts from
                // an empty step list.
                Clear();
                Ae3v6zBK stored = Aej7vwX.Ae6q4gWk(stepSheet);
                List<string> storedSteps = raldaDex.Clone(stored.Function);
                string storedName = functionName;
                if ((storedSteps != null) && (storedSteps.Count > 0))
                {
                    string lastStep = storedSteps[storedSteps.Count - 1];
                    // The stored function's name comes from the last stored step, minus a fixed
                    // prefix of raldaDex.g[147].Length characters. An empty last step leaves
                    // functionName in place.
                    if (!string.IsNullOrEmpty(lastStep)) { storedName = lastStep.Substring(raldaDex.g[147].Length); }
                    // Both branches need the user to answer "OK" to AeQyYG. Any other answer ends
                    // the method with null. For a different name, the stored steps are also
                    // discarded before the rebuild.
                    if (storedName == functionName)
                    {
                        if ((await raldaDex.AeV3zk2j.AeQyYG(raldaDex.g[337], cts)) != "OK") { return (null); }
                    }
                    else
                    {
                        if ((await raldaDex.AeV3zk2j.AeQyYG(raldaDex.g[338], cts)) != "OK") { return (null); }
                        stored = new Ae3v6zBK();
                    }
                }
                // AevYq builds the steps from the name, the stored value and the sheet. Its error
                // text, if any, becomes the result even when steps are also written.
                Ae3v6zBK built = await AevYq(functionName, stored, stepSheet, cts);
                if (!string.IsNullOrEmpty(built.Ae6vyBJ)) { err = built.Ae6vyBJ; }
                List<string> builtSteps = built.Function;
                // Steps are logged and written to the step sheet only when the build produced at
                // least one.
                if ((builtSteps != null) && (builtSteps.Count > 0))
                {
                    raldaDex.usageLog.Add(raldaDex.g[296]);
                    await Aej7vwX.AeG0gj(stepSheet, built, cts);
                }
            }
            catch (Exception ex) { err = "!Error " + raldaDex.g[339] + ex?.Message; }
            return (err);
        }

        private async Task<string> AeqKXv(string functionName, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) { return (null); }
            string     err = null;
            try
            {
                // Marks a run in progress. Clear sets this flag back to false.
                Ae5k1jG9v = true;
                // This name resets the insertion index to -1 and refreshes through Aeq8kZ, which
                // leads into the replay branch below.
                if (functionName == raldaDex.g[340]) { Ae3y1zK = -1; Aeq8kZ(); }
                // With no insertion point and existing steps, the recorded steps are replayed
                // first. Ae5xb asks for an index between 0 and Count-1, and -1 falls back to the
                // last index.
                if ((Ae3y1zK == -1) && (Ae2jWzz.Count > 0))
                {
                    int stepIndex = await Ae5xb();
                    if (stepIndex == -1) { stepIndex = Ae2jWzz.Count - 1; }
                    err = await AeJq9y(stepIndex, cts);
                    if (cts.IsCancellationRequested)
                    {
                        if (string.IsNullOrEmpty(err)) { err = raldaDex.g[47]; }
                    }
                    // Refreshes through Aeq8kZ after the replay, whether the replay returned an
                    // error or not.
                    Aeq8kZ();
                }
                if (string.IsNullOrEmpty(err))
                {
                    // The step lines come from AeJy5k5z. An empty first line ends the method with
                    // the current err, which is null at that point.
                    List<string> step = await AeJy5k5z(functionName,   null, cts);
                    if ((step != null) && (step.Count > 0))
                    {
                        string firstLine = step[0];
                        if (string.IsNullOrEmpty(firstLine)) { return (err); }
                        // A single line starting with '!' is an error message, not a step. It is
                        // returned and nothing is recorded.
                        if (firstLine.StartsWith(char.ToString('!')) && (step.Count == 1))
                        {
                            err = firstLine;
                            step.Clear();
                            return (err);
                        }
                       
                        // A leading "FUNCTION " is stripped, ignoring case, only for the prefix
                        // check that follows. The stored step keeps its original first line.
                        if (firstLine.StartsWith("FUNCTION ", StringComparison.OrdinalIgnoreCase))
                        { 
                            firstLine = firstLine.Substring("FUNCTION ".Length);
                        }
                        // A step whose text starts with raldaDex.g[341] is placed at index 0
                        // instead of at the current insertion point.
                        if (firstLine.StartsWith(raldaDex.g[341])) { Ae3y1zK = 0; }
                        // Example: with 3 steps and Ae3y1zK at 0, the new step becomes index 0 and
                        // the others shift up. With Ae3y1zK at -1 or at 3, it becomes index 3.
                        if ((Ae3y1zK == -1) || (Ae3y1zK >= Ae2jWzz.Count))
                        {
                            Ae2jWzz.Add(step);
                        }
                        else
                        {
                            Ae2jWzz.Insert(Ae3y1zK, step);
                        }
                        // The full step list is written to the sheet named by Aej5z7kB and then
                        // refreshed, that sheet is opened through Aeqjb9v, and the step at the
                        // insertion index is run.
                        await Aej7vwX.AeQqGB(Aej5z7kB, Ae2jWzz, cts);
                        await Aej7vwX.Ae4wYq(cts);
                        Aeqjb9v(Aej5z7kB);
                        err = await AeJq9y(Ae3y1zK, cts);
                        if (cts.IsCancellationRequested)
                        {
                            if (string.IsNullOrEmpty(err)) { err = raldaDex.g[47]; }
                        }
                        // AeqjWg gets the error, or raldaDex.g[105] when there is none.
                        AeqjWg(err ?? raldaDex.g[105]);
                    }
                    else { err = raldaDex.g[47]; Aeq8kZ(); }
                }
            }
            catch (Exception ex) { err = "!Error " + raldaDex.g[342] + ex?.Message; }
            return (err);
        }
        internal async Task<string> AewkW(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) { return (null); }
            string     err = null;
            string     failedItem = null;
            string     failedStep = null;
            // Aej7vwX.AeY7yX is awaited before the sheet list is read.
            await Aej7vwX.AeY7yX(cts);
            List<string> behaviors = Aej7vwX.Aeq9gWJ();
            foreach (string sheetName in behaviors)
            {
                failedItem = raldaDex.g[309] + sheetName;
                Clear();
                // Each sheet starts from a cleared state. Sheets whose stored Function list is
                // empty are skipped without logging.
                Ae3v6zBK stored = Aej7vwX.Ae6q4gWk(sheetName);
                if (stored.Function.Count > 0)
                {
                    raldaDex.usageLog.Add(raldaDex.g[310] + sheetName);
                    // Cancellation is checked before each sheet is run, and a cancelled run stops
                    // the loop with an error that names the sheet.
                    if (cts.IsCancellationRequested)
                    {
                        err = raldaDex.g[307] + sheetName;
                        break;

                    }
                    // After Aeq6gW5x, cancellation replaces any result with raldaDex.g[47]. The
                    // first non-empty error ends the sheet loop.
                    err = await Aeq6gW5x(stored, cts);
                    if (cts.IsCancellationRequested) { err = raldaDex.g[47]; }
                    if (!string.IsNullOrEmpty(err))
                    {

                        List<string> storedSteps = stored.Function;

                        // When the last stored step starts with the raldaDex.g[147] prefix,
                        // failedStep keeps that step without its first five characters. Otherwise
                        // failedStep keeps the full last step. Every path here breaks out of the
                        // loop.
                        if (storedSteps.Count > 0)
                        {
                            failedStep = storedSteps[storedSteps.Count - 1];
                            if (!string.IsNullOrEmpty(failedStep) && failedStep.StartsWith(raldaDex.g[147]))
                            {
                                failedStep = failedStep.Substring(5);
                                break;
                            }
                           break;
                        }
                        break;
                    }
                }
            }
            // The queries are replayed only when every sheet ran without error.
            if (string.IsNullOrEmpty(err))
            {
                await Aej7vwX.Ae4wYq(cts);
                List<string> querys = Aej7vwX.Aeqqjg();
                foreach (string query in querys)
                {
                    if (!string.IsNullOrEmpty(query))
                    {
                        // Queries starting with raldaDex.g[176] are skipped. An empty err from an
                        // earlier query lets the loop continue.
                        if (!query.StartsWith(raldaDex.g[176]))
                        {
                            failedItem = raldaDex.g[305] + query;
                            Clear();
                            raldaDex.usageLog.Add(raldaDex.g[306] + query);
                            if (cts.IsCancellationRequested)
                            {
                                err = raldaDex.g[307] + query;
                                break;

                            }
                            err = await Aeqg3bY(query, cts);
                            // A cancelled run replaces the result of Aeqg3bY with a message that
                            // names the query.
                            if (cts.IsCancellationRequested)
                            {
                                err = raldaDex.g[307] + query;
                            }
                            // Errors starting with raldaDex.g[103] are dropped, so the loop goes
                            // on to the next query.
                            if (!string.IsNullOrEmpty(err) && err.StartsWith(raldaDex.g[103])) { err = null; }
                        }
                        if (!string.IsNullOrEmpty(err)) { break; }
                    }
                }
            }
            if (!string.IsNullOrEmpty(err))
            {
                // Example: a query error "E" after no sheet error gives failedItem + "//E",
                // because failedStep is still null.
                err = failedItem + "/" + failedStep + "/" + err;
            }
            // The final error joins any entries already in Ae5jzx3b. All of them are passed on
            // together, and the list is then emptied whatever the outcome.
            if (!string.IsNullOrEmpty(err)) { Ae5jzx3b.Add(err); }
            List<string>list = Ae5jzx3b;
            raldaDex.AeQ3ywY(raldaDex.g[343], list?.ToArray());
            Ae5jzx3b.Clear();
            return (err);
        }

        /// <summary>
        /// Returns null on cancellation. An empty function text gives a one-line list holding a
        /// message, and that list is not split into lines.
        /// </summary>
        internal async Task<List<string>> AeJy5k5z(string functionText, List<string> parameters, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) { return (null); }
            List<string> lines = new List<string>();
            if (string.IsNullOrEmpty(functionText)) { string message = raldaDex.g[344] + functionText; lines.Add(message); return (lines); }
            AsyncAutoResetEvent are = new AsyncAutoResetEvent(false);
            string     text = null;
            // The lambda is async, so the macro returns early. The event set after AeVbWk
            // completes is what signals that text is ready.
            ExcelAsyncUtil.QueueAsMacro(new ExcelAction(async () =>
            {
                text = await AeVbWk(functionText, parameters, cts);
                are.Set();
            }  
            ));
            await are.WaitAsync(cts.Token);
            // Cancellation after the wait returns null even when text was produced.
            if (cts.IsCancellationRequested) { return (null); }
            if (!string.IsNullOrEmpty(text))
            {
                // Splitting on raldaDex.AeQz3a with RemoveEmptyEntries drops blank pieces before
                // raldaDex.Aes0hr turns the parts into lines.
                string[] parts = text.Split(raldaDex.AeQz3a, System.StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length > 0)
                {
                    lines = raldaDex.Aes0hr(parts);
                    // A first line equal to raldaDex.g[345] is removed, so callers see only the
                    // lines after it.
                    if (lines.Count > 0 && (lines.First() == raldaDex.g[345]))
                    {
                        lines.RemoveAt(0);
                    }
                }
            }
            return (lines);
        }
        async Task<List<string>> Aek9j8z(string functionText, List<string> parameters, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) { return (null); }
            Ae3v6zBK built = new Ae3v6zBK();
            List<string> steps = new List<string>();
            List<string> emptySteps = new List<string>();
            if (!string.IsNullOrEmpty(functionText))
            {
                // Two sheets are prepared before the function runs. AeV3zk2j.Ae8cVq2 is written to
                // the step sheet and AeV3zk2j.Ae4w40Whh to the result sheet, with a refresh after
                // each write.
                string stepSheet = Aej7vwX.AejYbZk();
                await Aej7vwX.AeQqGB(stepSheet, AeV3zk2j.Ae8cVq2, cts);
                await Aej7vwX.Ae4wYq(cts);
                List<string> querys = Aej7vwX.Aeqqjg();
                {
                    string resultSheet = Aej7vwX.AejYbZk();
                    await Aej7vwX.AeQqGB(resultSheet, AeV3zk2j.Ae4w40Whh, cts);
                    await Aej7vwX.Ae4wYq(cts);
                    try
                    {
                        raldaDex.usageLog.Add(raldaDex.g[346]);
                        string text = functionText;
                        {
                            // The function text is rewritten with AeV3zk2j.Ae98z01 only when
                            // parameters are present. Without parameters, the text passes through
                            // unchanged.
                            if (parameters != null && parameters.Count > 0)
                                text =
                                    await AeV3zk2j.Ae98z01(functionText, AeBx9g9uk.Ae55by, parameters,  cts);
                            if (cts.IsCancellationRequested) { return (null); }
                            if (!string.IsNullOrEmpty(text))
                            {
                                string sheetName = raldaDex.g[346];
                                // The first non-empty parameter replaces the default sheet name
                                // passed to AexgGG.AeFv2y.
                                if ((parameters != null) && (parameters.Count > 0) && !string.IsNullOrEmpty(parameters.First())) sheetName = parameters.First();
                                string check = AexgGG.AeFv2y(text, sheetName, raldaDex.g[347]);
                                // When the check returns raldaDex.g[13], nothing is written to the
                                // step sheet and the still-empty steps list is returned.
                                if (check == raldaDex.g[13])
                                {
                                    built.Ae6vyBJ = raldaDex.g[348];
                                    return (steps);
                                }
                            }

                            // The final text is written to the step sheet before AeQwj builds the
                            // result. Build errors come back as a one-element list, and a null
                            // Function list falls through to the empty list.
                            await Aej7vwX.AeQqGB(stepSheet, text, cts);
                            raldaDex.usageLog.Add(raldaDex.g[349]);
                            built = await AeQwj(cts);
                            if (!string.IsNullOrEmpty(built.Ae6vyBJ)) { return (new List<string>() { built.Ae6vyBJ }); }
                            if (built.Function != null)
                            {
                                return (built.Function);
                            }
                        }
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
            }
            return (steps);
        }
        async Task<List<string>> AeXVQ(string functionName, List<string> parameters, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) { return (parameters); }
            List<string> lines = new List<string>();
            // The name must contain a '.' that is not its first character. For example, "a.b"
            // passes, while "ab" and ".b" give a one-line message list.
            if (string.IsNullOrEmpty(functionName) || !functionName.Contains('.') || functionName.StartsWith(char.ToString('.')))
            {
                string message = raldaDex.g[350] + functionName;
                lines.Add(message);
                return (lines);
            }
            try
            {
                // Only a name starting with raldaDex.g[351] followed by "." has raldaDex.g[352]
                // replaced with "." throughout.
                if (functionName.StartsWith(raldaDex.g[351] + "."))
                {
                    functionName = functionName.Replace(raldaDex.g[352], char.ToString('.'));
                }
            }
            catch { }
            // A null parameter list becomes an empty list before it is handed on. On cancellation,
            // the caller's list is returned unchanged, even when it is null.
            if (parameters == null) { parameters = new List<string>(); }
            return (await AeqjBg(functionName, parameters, cts));
        }
        async Task<List<string>> AeqjBg(string functionName, List<string> parameters, CancellationTokenSource cts)
        {
            // Repeats the name check and prefix rewrite of AeXVQ using raldaDex.g[359], g[360] and
            // g[361], and then hands off to Aek9j8z.
            if (cts.IsCancellationRequested) { return (parameters); }
            List<string> lines = new List<string>();
            if (string.IsNullOrEmpty(functionName) || !functionName.Contains('.') || functionName.StartsWith(char.ToString('.')))
            {
                string message = raldaDex.g[359] + functionName;
                lines.Add(message);
                return (lines);
            }
            try
            {
                if (functionName.StartsWith(raldaDex.g[360] + "."))
                {
                    functionName = functionName.Replace(raldaDex.g[361], char.ToString('.'));
                }
            }
            catch { }
            if (parameters == null) { parameters = new List<string>(); }
            return (await Aek9j8z(functionName, parameters, cts));
        }
    }
}
