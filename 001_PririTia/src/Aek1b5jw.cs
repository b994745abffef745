/*
 * Keeps the per-workbook state behind a task pane that builds and runs lists of command steps
 * against Excel data, and hands sheet reads and writes to the AeXgK7g helper held in Ae3jv1v2y.
 * Three pieces of state are shared by most methods: Ae1k2jx6y maps cell-address keys (plus the
 * fixed "ᴁ Current Table" key) to tables, AeJYb8y holds the step command lists, and Ae5y1zZ
 * selects one step or is -1. Work that touches the Excel object model is queued onto Excel's macro
 * context with ExcelAsyncUtil.QueueAsMacro, and async callers await an AsyncAutoResetEvent that
 * the queued delegate sets once it finishes. Clear is called before each build or run so tables,
 * steps and selection start empty. Failures come back as strings, such as "!Exception ..." or
 * "!Error ...", rather than as thrown exceptions.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using ExcelDna.Integration;
using ExcelDna.Integration.CustomUI;
using Microsoft.Office.Interop.Excel;
using static System.Windows.Forms.LinkLabel;
using Application = Microsoft.Office.Interop.Excel.Application;
using MessageBox = System.Windows.Forms.MessageBox;
using Point = System.Drawing.Point;
using Range = Microsoft.Office.Interop.Excel.Range;

namespace PririTia
{
    public partial class Aek1b5jw : INotifyPropertyChanged
    {
        /// <summary>
        /// Task pane, created lazily by AeqxGg. Ae4bYk sets it back to null after an exception so
        /// that the next show builds a new one.
        /// </summary>
        internal CustomTaskPane AeqXZx;
        /// <summary>
        /// Set to true only on the path where Ae4bYk has just made the pane visible; every other
        /// path through Ae4bYk sets it to false.
        /// </summary>
        internal bool AeJZzG = false;
        private string AeXbZY = null;

        private string AebZ;
        private string Aej2vq;
        private string Ae5q5jX;
        private bool AeJx;
        private bool Ae1q4v;

        internal bool AeJq7g3j = true;

        public enum Aex2bgY
        {
            Table = 0, /* Display table and related*/
            Query = 1, /* Send recognized query commands to custom task pane */
            Text = 2, /* Display CTP entry box and response as is */
        }

        public List<string> AeJVyy = new List<string>();

        /// <summary>
        /// Commands from Ae1qk2zW that AeQ2k4jQ lets through. Each entry here also appears in
        /// Ae1qk2zW.
        /// </summary>
        private List<string> AeQ7k1zG = new List<string>()
        {
            raldaDex.g[519],raldaDex.g[518],raldaDex.g[520],raldaDex.g[521],raldaDex.g[522],raldaDex.g[523],raldaDex.g[517], raldaDex.g[524]
        };

        /// <summary>
        /// Commands that AeQ2k4jQ refuses with the g[319] message unless they also appear in
        /// AeQ7k1zG.
        /// </summary>
        private List<string> Ae1qk2zW = new List<string>()
        {
            raldaDex.g[525],
            raldaDex.g[524],
            raldaDex.g[519],
            raldaDex.g[526],
            raldaDex.g[527],
            raldaDex.g[528],
            raldaDex.g[529],
            raldaDex.g[530],
            raldaDex.g[531],
            raldaDex.g[520],
            raldaDex.g[532],
            raldaDex.g[533],
            raldaDex.g[534],
            raldaDex.g[535],
            raldaDex.g[536],
            raldaDex.g[518],
            raldaDex.g[537],
            raldaDex.g[538],
            raldaDex.g[539],
            raldaDex.g[540],
            raldaDex.g[341],
            raldaDex.g[541],
            raldaDex.g[542],
            raldaDex.g[543],
            raldaDex.g[544],
            raldaDex.g[521],
            raldaDex.g[545],
            raldaDex.g[546],
            raldaDex.g[547],
            raldaDex.g[522],
            raldaDex.g[548],
            raldaDex.g[549],
            raldaDex.g[550],
            raldaDex.g[551],
            raldaDex.g[552],
            raldaDex.g[553],
            raldaDex.g[523], raldaDex.g[517]
        };

        /// <summary>
        /// Replaced wholesale by AeKkk.
        /// </summary>
        public List<string> Ae8qq0y4k = new();

        /// <summary>
        /// Keyed by cell address text as returned by Range.Address, plus "ᴁ Current Table".
        /// Ae7jyg3j resets it so that only that fixed key remains.
        /// </summary>
        internal Dictionary<string, aeTable> Ae1k2jx6y { get; set; } = new();
        public Dictionary<string, object> Aej8y9wY { get; set; } = new();
        internal  raldaDex Aek3gWW;
        internal AeXgK7g Ae3jv1v2y;
        internal  string AeJ5q4wJ;
        /// <summary>
        /// Passed to the helper and to Ae0q0jvJ when AeQ7kJz rewrites the steps. AeqGY6w resets it
        /// to null.
        /// </summary>
        internal string AeJ0zj2x = null;

        internal string Ae3j4zJK = null;

        internal AeVzq7z Ae3q5xxQ = new();
        /// <summary>
        /// Cleared by Clear and set to true when AeQ7kJz starts adding a step.
        /// </summary>
        internal bool AeKj4kb = false;
      
        private Aex2bgY AeX4v6gq = Aex2bgY.Query;

        /// <summary>
        /// Error texts that AeWkj sends to raldaDex.Aeqybg as an array; the list is emptied after
        /// each send.
        /// </summary>
        internal List<string> Aej9zQ1x = new();
        /// <summary>
        /// Each inner list is one step. AexB matches element 0 against g[341] and element 1 against
        /// a cell address, and AeBvX uses element 1 as the Ae1k2jx6y key to drop along with the
        /// step.
        /// </summary>
        internal List<List<string>> AeJYb8y = new();
        /// <summary>
        /// Index into AeJYb8y, or -1 for none. AeQ7kJz inserts new steps at this index, or appends
        /// them when it is -1 or past the end.
        /// </summary>
        internal int Ae5y1zZ = -1;
        private DateTime AeJqwv = DateTime.Now;

        private string Aej7gqg = raldaDex.g[108];
        private string AevJBV = raldaDex.g[109];
        private ObservableCollection<string> AeQwG = new();
        private Brush AeB8q = Brushes.WhiteSmoke;
        public ObservableCollection<AeJ4gW8j> AeQZz2k { get; set; } = new();

        /// <summary>
        /// Builds its own AeXgK7g around the workbook and passes this instance to it, then copies
        /// the helper's Aevb1kq.
        /// </summary>
        internal Aek1b5jw(raldaDex ae, _Workbook wb, bool Aej1w4vw)
        {
            Aek3gWW = ae;
            Ae3jv1v2y = new AeXgK7g(this, wb);
            AeJ5q4wJ = Ae3jv1v2y.Aevb1kq;
        }

        /// <summary>
        /// Reuses an existing helper instead of creating one, so both objects share that helper's
        /// workbook state.
        /// </summary>
        internal Aek1b5jw(raldaDex ae , AeXgK7g wb )
        {
            Aek3gWW = ae;
            Ae3jv1v2y = wb;
            AeJ5q4wJ = Ae3jv1v2y.Aevb1kq;
        }

        /// <summary>
        /// Returns null at once if the token is already cancelled. After Clear, a non-empty
        /// Aek3gWW.AeJVb6q is shown as the status and returned without calling the helper;
        /// otherwise g[97] is shown and the helper's result is returned.
        /// </summary>
        internal async Task<string> Aekk1q9j(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return null;

            Clear();
            if (!string.IsNullOrEmpty(Aek3gWW.AeJVb6q))
            {
                raldaDex.Aek3gWW.Ae8j9vWK(Aek3gWW.AeJVb6q);
                return Aek3gWW.AeJVb6q;
            }

            raldaDex.Aek3gWW.Ae8j9vWK(raldaDex.g[97]);
            return await Ae3jv1v2y.Aekk1q9j(true, cts);
        }

        /// <summary>
        /// The show branch returns early only after the pane exists and has been made visible.
        /// Hiding, a creation that left the pane null, and any exception all fall through to the
        /// last line, which sets AeJZzG to false.
        /// </summary>
        internal void Ae4bYk(bool AeVX3j8z)
        {
            ExcelAsyncUtil.QueueAsMacro(delegate
            {
                try
                {
                    if (AeVX3j8z)
                    {
                        if (AeqXZx == null)
                        {
                            AeqxGg(); //Create task pane
                        }

                        if (AeqXZx != null)
                        {
                            AeqXZx.Visible = true;
                            AeJZzG = true;
                            return;
                        }
                    }
                    else
                    {
                        if (AeqXZx != null)
                        {
                            AeqXZx.Visible = false;
                        }
                    }
                }
                catch
                {
                    // AeqxGg returns early only when the pane is non-null, so dropping the
                    // reference makes the next show call build a new pane.
                    AeqXZx = null;
                }

                AeJZzG = false;
            });
        }

        /// <summary>
        /// Creates the hosting control and the pane, then selects the first entry from the helper's
        /// Ae1q1qqw list, or calls AeqkQ(null) when that list is empty. Exceptions are swallowed:
        /// if one occurs after CreateCustomTaskPane, AeqXZx stays set and later calls do not
        /// rebuild the pane.
        /// </summary>
        internal void AeqxGg()
        {
            if (AeqXZx != null)
                return; // Already exists

            try
            {
                AeXJ6gx AesZkg = new AeXJ6gx(this);
                AeqXZx = CustomTaskPaneFactory.CreateCustomTaskPane(AesZkg, "PririTia");
                _ = AesZkg.Content; //Needed to instantiate the control

                var list = Ae3jv1v2y.Ae1q1qqw();

                if (list.Count > 0)
                {
                    Ae0q0jvJ(list[0]);
                }
                else
                {
                    AeqkQ(null);
                }

                if (Aek3gWW.AeK1kv8z.ContainsKey(raldaDex.g[98]))
                {
                    // Convert.ToInt32 throws on text that is not numeric; the catch below then
                    // leaves the width unchanged.
                    AeqXZx.Width = Convert.ToInt32(Aek3gWW.AeK1kv8z[raldaDex.g[98]]);
                }
                else
                {
                    // Fallback width when the settings map has no g[98] entry.
                    AeqXZx.Width = 335;
                }
            }
            catch (Exception ex)
            {
                string Aeemsg = ex?.Message;
            }
        }

        /// <summary>
        /// Returns an empty dictionary when the token is already cancelled; otherwise returns
        /// whatever the helper's Ae5q2vK5j produces.
        /// </summary>
        internal async Task<Dictionary<string, string>> Ae6vv8j(AeXgK7g.AexvwZ Ae1vbjw, string Aek6vgb, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return new Dictionary<string, string>();

            return await Ae3jv1v2y.Ae5q2vK5j(cts);
        }

        internal async Task<bool> Ae8q8v3y(CancellationTokenSource cts)
        {
            return await Aeq0q7yY( cts);
        }

        /// <summary>
        /// Set to the fixed "ᴁ Step Results" name by Aeq0q7yY, and to the sheet part of AeJ5xy6g
        /// (or null) by Ae0q0vWX.
        /// </summary>
        internal string SelectedSheet { get; set; } = null;

        /// <summary>
        /// The local result is written inside the queued delegate and read only after the event is
        /// set, which orders the write before the return. The result stays false if the helper
        /// reports false.
        /// </summary>
        internal async Task<bool> Aeq0q7yY(CancellationTokenSource cts)
        {
            SelectedSheet = "ᴁ Step Results";
            bool AeVV0v1g = false;
            AsyncAutoResetEvent are = new(false);
            ExcelAsyncUtil.QueueAsMacro(delegate
            {
                AeVV0v1g = Ae3jv1v2y.AeY5zy(); //Paste results, compute file name
                are.Set();
            });

            await are.WaitAsync(cts.Token);

            return AeVV0v1g;
        }

        internal async Task<bool> Ae0q0vWX(CancellationTokenSource cts)
        {
            // The sheet name is the text before the first '!': for example, "Data!B2:D9" gives
            // "Data". A null address, or one without '!', leaves SelectedSheet null.
            if (Ae3jv1v2y.AeJ5xy6g != null && Ae3jv1v2y.AeJ5xy6g.Contains('!'))
            {
                string t = Ae3jv1v2y.AeJ5xy6g.Substring(0, Ae3jv1v2y.AeJ5xy6g.IndexOf(char.ToString('!')));
                SelectedSheet = t;
            }
            else
            {
                SelectedSheet = null;
            }
            bool AeVV0v1g = false;
            AsyncAutoResetEvent are = new(false);
            ExcelAsyncUtil.QueueAsMacro(delegate
            {
                AeVV0v1g = Ae3jv1v2y.AeQV1wK(); //Write table, select range
                are.Set();

            });

            await are.WaitAsync(cts.Token);

            return AeVV0v1g;
        }

        /// <summary>
        /// Stores the caller's list object itself, not a copy, so later changes by the caller show
        /// through. The return value is always true.
        /// </summary>
        public bool AeKkk(List<string> Aek7y0bw)
        {
            Ae8qq0y4k = Aek7y0bw;
            return true;
        }


        private string AekjZx
        {
            get
            {
                return AeXbZY;
            }
            set
            {
                AeXbZY = value;
            }
        }


        /// <summary>
        /// Runs the named Excel macro through Application.Run on the macro context, parses the
        /// string it returns with raldaDex.Aejbb9k and stores the result under "ᴁ Current Table".
        /// Errors from the delegate and from the wait both become "!Exception ..." text. The wait
        /// uses Aek3gWW.Aexg8z5k rather than a token passed in by the caller.
        /// </summary>
        internal async Task<string> AejV6q6z(string Ae1xVyy)
        {
            string err = null;
            try
            {
                await Task.Delay(45);
                AsyncAutoResetEvent are = new(false);

                ExcelAsyncUtil.QueueAsMacro(delegate
                {
                    try
                    {
                        Application AesWx0 = (Application)ExcelDnaUtil.Application;
                        // Application.Run returns object; the cast throws if the macro returns
                        // anything other than a string, and the catch here turns that into the error
                        // text.
                        aeTable table = raldaDex.Aejbb9k((string)AesWx0.Run(Ae1xVyy));
                        Ae1k2jx6y["ᴁ Current Table"] = table;
                    }
                    catch (Exception ex)
                    {
                        err = "!Exception " + ex?.Message;
                    }

                    are.Set();
                });

                // An exception thrown by this wait lands in the outer catch and becomes error text
                // in the same form.
                await are.WaitAsync(Aek3gWW.Aexg8z5k.Token);

                await Task.Delay(45);
            }
            catch (Exception ex)
            {
                err = "!Exception " + ex?.Message;
            }

            // Errors that begin with g[103] are cleared to null, so callers treat that result as
            // success.
            if (err != null && err.StartsWith(raldaDex.g[103]))
            {
                err = null;
            }

            return err;
        }

        internal void AeQjYB(string value)
        {
            Ae1kgk(value);
        }

        /// <summary>
        /// The setter ignores the requested value and stores Query whenever Aek3gWW.AevxX1b equals
        /// raldaDex.Aevz2zG.
        /// </summary>
        internal Aex2bgY AeJqGX
        {
            get { return AeX4v6gq; }
            set
            {
                if (Aek3gWW.AevxX1b == raldaDex.Aevz2zG)
                    AeX4v6gq = Aex2bgY.Query; // No text mode
                else
                    AeX4v6gq = value;
            }
        }

        internal void Ae4qzZx(bool Ae7vZGY)
        {
        }

        private void AeJJY(bool Ae7vZGY)
        {
            AeJ8y = Ae7vZGY; 
        }


        /// <summary>
        /// Replaces the step set, sets the AeJ8y flag to whether it holds any function commands (an
        /// empty Function list gives false), and then calls Aek3gWW.Ae8vY1q.
        /// </summary>
        internal void Ae1jGbk(AeVzq7z value)
        {
            Ae3q5xxQ = value;
            AeJJY(Ae3q5xxQ.Function.Count > 0);
            Aek3gWW.Ae8vY1q();
        }

        /// <summary>
        /// When raldaDex.Ae2x2kX0q is true, Ae8qZ runs inline. Otherwise it is queued and runs
        /// later, so the caller does not wait for it. Aey3wv, AeKGx and Ae3g dispatch the same way.
        /// </summary>
        internal void AeqKZ()
        {
            if (raldaDex.Ae2x2kX0q)
            {
                Ae8qZ();
                return;
            }

            ExcelAsyncUtil.QueueAsMacro(delegate
            {
                Ae8qZ();
            });
        }

        /// <summary>
        /// Walks the current Excel selection cell by cell and stops at the first cell whose Address
        /// is a key in Ae1k2jx6y. It then stores the index of the step tied to that address in
        /// Ae5y1zZ and returns it. For example, if B2:C3 is selected and only "$C$2" is a key, the
        /// scan visits B2, then C2, and stops there. The result is -1 when no cell matches, or when
        /// the matching cell has no step.
        /// </summary>
        private async Task<int> AexB()
        {
            int v = -1;

            AsyncAutoResetEvent are = new(false);
            ExcelAsyncUtil.QueueAsMacro(delegate
            {
                Application AesWx0 = (Application)ExcelDnaUtil.Application;
                // If the selection is not a range, such as a chart or shape, this is null and no
                // cell is scanned.
                Range range = AesWx0.Selection as Range;
                if (range != null)
                {
                    foreach (Range cell in range)
                    {
                        string CellReference = cell.Address;
                        if (Ae1k2jx6y.ContainsKey(CellReference))
                        {
                            v = Ae5y1zZ = AeJYb8y.FindIndex(a => a[0] == raldaDex.g[341] && a[1] == CellReference);
                            break;
                        }
                    }
                }

                are.Set();
            });

            // This wait has no token, so it lasts until the queued delegate has run.
            await are.WaitAsync();

            return v;
        }

        internal void Aey3wv(string AekKkj)
        {
            if (raldaDex.Ae2x2kX0q)
            {
                AeqkQ(AekKkj);
                return;
            }

            ExcelAsyncUtil.QueueAsMacro(delegate
            {
                AeqkQ(AekKkj);
            });
        }

        internal void AeKGx()
        {
            if (raldaDex.Ae2x2kX0q)
            {
                Aey3j();
                return;
            }

            ExcelAsyncUtil.QueueAsMacro(delegate
            {
                Aey3j();
            });
        }

        internal void Ae3g()
        {
            if (raldaDex.Ae2x2kX0q)
            {
                AeZ();
                return;
            }

            ExcelAsyncUtil.QueueAsMacro(delegate
            {
                AeZ();
            });
        }

        /// <summary>
        /// The order is: clear the flag, reset the tables to the single current-table entry, drop
        /// the steps and selection and refresh the pane, and finally clear Aej8y9wY.
        /// </summary>
        internal void Clear()
        {
            AeKj4kb = false;
            Ae7jyg3j();
            AeqGY6w();
            Aej8y9wY.Clear();
        }

        /// <summary>
        /// Besides dropping the steps and the selection, this dispatches AeqkQ(null) and Aey3j, so
        /// the pane is refreshed even when called off the macro context.
        /// </summary>
        private void AeqGY6w()
        {
            AeJ0zj2x = null;
            AeJYb8y.Clear();
            Ae5y1zZ = -1;
            Aey3wv(null);
            AeKGx();
        }

        /// <summary>
        /// The fixed key is added back right after clearing, so the map is never left without a
        /// current table.
        /// </summary>
        private void Ae7jyg3j()
        {
            Ae1k2jx6y.Clear();
            Ae1k2jx6y.Add("ᴁ Current Table", new aeTable(this));
        }

        internal void Aejy3vJ()
        {
            Aej8y9wY.Clear();
        }

        /// <summary>
        /// Wraps AeBvX so that an exception comes back as "!Exception ..." text instead of
        /// propagating to the caller.
        /// </summary>
        internal async Task<string> Ae7q9vwy(string Aek9zzx, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return null;

            string err;
            try
            {
                err = await AeBvX(Aek9zzx, cts);
            }
            catch (Exception ex)
            {
                err = "!Exception " + ex?.Message;
            }

            return err;
        }
        /// <summary>
        /// Deletes the selected step and the table keyed by its address. It then resets the
        /// selection, rewrites the steps through the helper and re-selects the first entry from
        /// Ae1q1qqw. Finally it reruns the steps through Ae0j1qY and reports the outcome. The text
        /// parameter is not needed to pick the step, because Ae5y1zZ decides which one is removed.
        /// </summary>
        private async Task<string> AeBvX(string Aek9zzx, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return null;

            // With a selection of -1 or out of range nothing is removed, but the rewrite and rerun
            // below still happen.
            if (Ae5y1zZ >= 0 && Ae5y1zZ < AeJYb8y.Count)
            {
                List<string> Aej3yg9j = AeJYb8y[Ae5y1zZ];
                // Only element 1 names a table. A one-element step is removed from AeJYb8y without
                // touching Ae1k2jx6y.
                if (Aej3yg9j != null && Aej3yg9j.Count > 1)
                {
                    string CellReference = Aej3yg9j[1];
                    if (Ae1k2jx6y.ContainsKey(CellReference))
                    {
                        Ae1k2jx6y.Remove(CellReference);
                    }
                }

                AeJYb8y.RemoveAt(Ae5y1zZ);
            }

            Ae5y1zZ = -1;
            await Ae3jv1v2y.Ae3q1qWk(null,AeJYb8y, cts);
            await Ae3jv1v2y.Aewb0v(cts);
            List<string> Ae7qGzkz = Ae3jv1v2y.Ae1q1qqw();
            if (Ae7qGzkz.Count > 0)
            {
                Ae0q0jvJ(Ae7qGzkz[0]);
            }
            else
            {
                AeqkQ(null);
            }

            await Ae3jv1v2y.Aewb0v(cts);

            string AevZKbY = await Ae0j1qY(Ae5y1zZ, cts);

            // A cancelled run that produced no message reports g[47] instead of an empty result.
            if (cts.IsCancellationRequested && string.IsNullOrEmpty(AevZKbY))
            {
                AevZKbY = raldaDex.g[47];
            }

            AeKGx();
            // Only null is replaced by g[105]; an empty string is passed on as it is.
            AeQjYB(AevZKbY ?? raldaDex.g[105]);

            return AevZKbY;
        }

        /// <summary>
        /// Builds or extends the step set stored under AejYj6y by applying the command Aek9zzx,
        /// after confirming with the user when steps already exist. An answer other than "OK"
        /// returns null, so the caller gets no error text. An error from AevbY is returned, and any
        /// functions it produced are still saved through the helper.
        /// </summary>
        private async Task<string> AeQ2k4jQ(string Aek9zzx, string AejYj6y, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return null;

            string err = null;
            // Example: a name listed in Ae1qk2zW but not in AeQ7k1zG gets g[319]; a name in both
            // lists, or in neither, continues.
            if (Ae1qk2zW.Contains(Aek9zzx) && !AeQ7k1zG.Contains(Aek9zzx))
            {
                err = raldaDex.g[319];
            }
            else
            {
                try
                {
                    Clear();
                    AeVzq7z AeVxKx = Ae3jv1v2y.AeQgbX(AejYj6y);
                    List<string> commands = raldaDex.Clone(AeVxKx.Function);
                    string Aek4lastFn = Aek9zzx;
                    if (commands != null && commands.Count > 0)
                    {
                        string lastCommand = commands[commands.Count - 1];
                        if (!string.IsNullOrEmpty(lastCommand))
                        {
                            // This strips the fixed prefix when it is there; otherwise the whole
                            // last command is compared.
                            Aek4lastFn = lastCommand.StartsWith(raldaDex.g[147]) ? lastCommand.Substring(raldaDex.g[147].Length) : lastCommand;
                        }

                        // Repeating the command that ended the stored set asks for confirmation
                        // with g[338]. Any other command asks with g[339] and then starts from an
                        // empty set, discarding the stored steps from this build.
                        if (Aek4lastFn == Aek9zzx)
                        {
                            if (await raldaDex.Aek3gWW.Ae3qy1bq(raldaDex.g[338], cts) != "OK")
                                return null;
                        }
                        else
                        {
                            if (await raldaDex.Aek3gWW.Ae3qy1bq(raldaDex.g[339], cts) != "OK")
                                return null;

                            AeVxKx = new AeVzq7z();
                        }
                    }

                    AeVzq7z result = await AevbY(Aek9zzx, AeVxKx, AejYj6y, cts);
                    if (!string.IsNullOrEmpty(result.AeVyZW))
                    {
                        err = result.AeVyZW;
                    }

                    List<string> functions = result.Function;
                    if (functions != null && functions.Count > 0)
                    {
                        raldaDex.Aek3gWW.Ae8j9vWK(raldaDex.g[297]);
                        await Ae3jv1v2y.AeGWK(AejYj6y, result, cts);
                    }
                }
                catch (Exception ex)
                {
                    err = "!Error " + raldaDex.g[340] + ex?.Message;
                }
            }

            return err;
        }

        /// <summary>
        /// Adds one step built from the command text. If steps exist but none is selected, it first
        /// reruns the steps up to the step tied to the Excel selection, or up to the last step. It
        /// then builds the new step's command list, inserts it, writes the steps back and reruns
        /// from the selection. The first non-empty error ends the process and is returned.
        /// </summary>
        private async Task<string> AeQ7kJz(string Aek9zzx, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return null;

            string err = null;
            try
            {
                AeKj4kb = true;
                if (Aek9zzx == raldaDex.g[341])
                {
                    Ae5y1zZ = -1;
                    AeqKZ();
                }

                if (Ae5y1zZ == -1 && AeJYb8y.Count > 0)
                {
                    // AexB stores its index in Ae5y1zZ only on a match. The fallback to the last
                    // step feeds this rerun only and leaves the selection as it was.
                    int index = await AexB();
                    if (index == -1)
                    {
                        index = AeJYb8y.Count - 1;
                    }

                    err = await Ae0j1qY(index, cts);
                    if (cts.IsCancellationRequested && string.IsNullOrEmpty(err))
                    {
                        err = raldaDex.g[47];
                    }

                    AeqKZ();
                }

                if (string.IsNullOrEmpty(err))
                {
                    List<string> commands = await Ae8jyZ3w(Aek9zzx, null, cts);
                    if (commands != null && commands.Count > 0)
                    {
                        string first = commands[0];
                        if (!string.IsNullOrEmpty(first))
                        {
                            // A single entry starting with '!' is treated as an error message.
                            // With more than one entry, the list is kept as commands even when the
                            // first entry starts with '!'.
                            if (first.StartsWith(char.ToString('!')) && commands.Count == 1)
                            {
                                err = first;
                                commands.Clear();
                            }
                            else
                            {
                                if (first.StartsWith("FUNCTION ", StringComparison.OrdinalIgnoreCase))
                                {
                                    // Only the local copy loses the "FUNCTION " prefix, and the
                                    // match ignores case. The stored list keeps its original text.
                                    first = first.Substring("FUNCTION ".Length);
                                }

                                if (first.StartsWith(raldaDex.g[342]))
                                {
                                    // A first command starting with g[342] forces the new step to
                                    // the front.
                                    Ae5y1zZ = 0;
                                }

                                // Example: with three steps and Ae5y1zZ = 1, the new list goes in
                                // at index 1 and the old step 1 moves to index 2. With -1 or 3, it
                                // is appended as index 3.
                                if (Ae5y1zZ == -1 || Ae5y1zZ >= AeJYb8y.Count)
                                {
                                    AeJYb8y.Add(commands);
                                }
                                else
                                {
                                    AeJYb8y.Insert(Ae5y1zZ, commands);
                                }

                                await Ae3jv1v2y.Ae3q1qWk(AeJ0zj2x, AeJYb8y, cts);
                                await Ae3jv1v2y.Aewb0v(cts);
                                Ae0q0jvJ(AeJ0zj2x);
                                err = await Ae0j1qY(Ae5y1zZ, cts);
                                if (cts.IsCancellationRequested && string.IsNullOrEmpty(err))
                                {
                                    err = raldaDex.g[47];
                                }

                                AeQjYB(err ?? raldaDex.g[105]);
                            }
                        }
                    }
                    else
                    {
                        // An empty or null command list is reported as g[47], and the pane is
                        // refreshed through AeqKZ.
                        err = raldaDex.g[47];
                        AeqKZ();
                    }
                }
            }
            catch (Exception ex)
            {
                err = "!Error " + raldaDex.g[343] + ex?.Message;
            }

            return err;
        }


        /// <summary>
        /// Runs every stored step set from the helper's Ae7q9gb5q list, stopping at the first
        /// error. If all succeed, it runs each entry of Ae1q1qqw that is non-empty and does not
        /// start with g[176]. Clear runs before each item so that no state carries over from one
        /// item to the next. The final error, if any, is prefixed with the item label and the
        /// failing command, queued in Aej9zQ1x and sent on through raldaDex.Aeqybg.
        /// </summary>
        internal async Task<string> AeWkj(CancellationTokenSource cts)
        {
            string err = null;
            if (cts.IsCancellationRequested)
                return null;

            string AekyKQ = null;
            string Aevqbb = null;

            await Ae3jv1v2y.AeY3bW(cts);
            List<string> Ae7q9gb5q = Ae3jv1v2y.Ae7q9gb5q();
            int Ae1k1qK7w = Ae7q9gb5q.Count;

            foreach (string Ae4g1kk2 in Ae7q9gb5q)
            {
                AekyKQ = raldaDex.g[310] + Ae4g1kk2;
                Clear();
                AeVzq7z AeVxKx = Ae3jv1v2y.AeQgbX(Ae4g1kk2);
                if (AeVxKx.Function.Count > 0)
                {
                    raldaDex.Aek3gWW.Ae8j9vWK(raldaDex.g[311] + Ae4g1kk2);
                    if (cts.IsCancellationRequested)
                    {
                        err = raldaDex.g[308] + Ae4g1kk2;
                        break;
                    }

                    err = await Ae8q7gb4j(AeVxKx, cts);

                    // Cancellation during the run replaces whatever Ae8q7gb4j returned with g[47].
                    if (cts.IsCancellationRequested)
                        err = raldaDex.g[47];

                    if (!string.IsNullOrEmpty(err))
                    {
                        List<string> commands = AeVxKx.Function;
                        if (commands.Count > 0)
                        {
                            Aevqbb = commands[commands.Count - 1];
                            if (!string.IsNullOrEmpty(Aevqbb) && Aevqbb.StartsWith(raldaDex.g[147]))
                            {
                                // Keeps the failing step's last command, minus a fixed-length
                                // prefix, for the middle part of the final message.
                                Aevqbb = Aevqbb.Substring("LOAD ".Length);
                            }
                        }

                        break;
                    }
                }

                Ae1k1qK7w--;
            }

            // The second pass runs only when every step set in the first pass finished without
            // error.
            if (string.IsNullOrEmpty(err))
            {
                await Ae3jv1v2y.Aewb0v(cts);
                List<string> Ae1q1qpw = Ae3jv1v2y.Ae1q1qqw();
                int Ae2k7qz2g = Ae1q1qpw.Count;

                foreach (string Ae3qqGx1 in Ae1q1qpw)
                {
                    if (!string.IsNullOrEmpty(Ae3qqGx1) && !Ae3qqGx1.StartsWith(raldaDex.g[176]))
                    {
                        AekyKQ = raldaDex.g[306] + Ae3qqGx1;
                        Clear();
                        raldaDex.Aek3gWW.Ae8j9vWK(raldaDex.g[307] + Ae3qqGx1);
                        if (cts.IsCancellationRequested)
                        {
                            err = raldaDex.g[308] + Ae3qqGx1;
                            break;
                        }

                        err = await Ae2qgKb(Ae3qqGx1, cts);

                        if (cts.IsCancellationRequested)
                            err = raldaDex.g[308] + Ae3qqGx1;

                        // As in AejV6q6z, errors beginning with g[103] count as success and do not
                        // stop the loop.
                        if (!string.IsNullOrEmpty(err) && err.StartsWith(raldaDex.g[103]))
                        {
                            err = null;
                        }
                    }

                    if (!string.IsNullOrEmpty(err))
                        break;

                    Ae2k7qz2g--;
                }
            }

            if (!string.IsNullOrEmpty(err))
            {
                // Aevqbb is set only in the first pass, and a null string concatenates as empty
                // text. So a second-pass failure looks like label + "//" + error, with an empty
                // middle part.
                err = AekyKQ + "/" + Aevqbb + "/" + err;
            }

            if (!string.IsNullOrEmpty(err))
                Aej9zQ1x.Add(err);

            raldaDex.Aeqybg(raldaDex.g[344],Aej9zQ1x?.ToArray());
            Aej9zQ1x.Clear();

            return err;
        }

        /// <summary>
        /// Returns the incoming list unchanged when the token is already cancelled, and that list
        /// may be null. A name that keys a table with a non-null AeR9z9g, called without commands,
        /// gets the single entry g[174]. Any exception in that check is ignored, and the text goes
        /// on to Ae9k5qB.
        /// </summary>
        internal async Task<List<string>> Ae8jyZ3w(string Aek2z5vv, List<string> Aek7y0bw, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return Aek7y0bw;

            List<string> results = new();

            try
            {
                if (Ae1k2jx6y.ContainsKey(Aek2z5vv))
                {
                    aeTable AeK3kZ = Ae1k2jx6y[Aek2z5vv];
                    if ((AeK3kZ != null) && (AeK3kZ.AeR9z9g != null))
                    {
                        if (Aek7y0bw == null || Aek7y0bw.Count == 0)
                        {
                            string err = raldaDex.g[174];
                            results.Add(err);
                            return results;
                        }
                    }
                }
            }
            catch
            {
            }

            return await Ae9k5qB(Aek2z5vv, Aek7y0bw, cts);
        }

        /// <summary>
        /// Validates the command text in stages, and each failure returns a single-entry list
        /// holding a message. The stages are: empty text, then text whose first character is not
        /// lowercase, then text with none of the separator characters. Text that passes every stage
        /// goes on to AexkG.
        /// </summary>
        private async Task<List<string>> Ae9k5qB(string Ae9vbxZ, List<string> Aek7y0bw, CancellationTokenSource cts)
        {
            List<string> results = new();

            if (string.IsNullOrEmpty(Ae9vbxZ))
            {
                string err = raldaDex.g[173];
                results.Add(err);
                return results;
            }

            // Trimming happens before the first-character test, so leading spaces do not decide
            // the case check.
            Ae9vbxZ = Ae9vbxZ.Trim().Replace(raldaDex.g[145], char.ToString(' '));
            if (!char.IsLower(Ae9vbxZ[0]))
            {
                // Example: "SORT data" fails the test, because 'S' is not lowercase, and is echoed
                // back as "Sort data". Digits and symbols fail as well, since char.IsLower is
                // false for them.
                string msg1 = char.ToUpper(Ae9vbxZ[0]) + Ae9vbxZ.Substring(1).ToLower();
                string msg2 = string.Format(raldaDex.g[175], msg1);
                results.Add(msg2);
                return results;
            }

            // The separator set is a space plus the first character of each of five g entries; one
            // occurrence anywhere is enough.
            char[] q2k3z1 = new char[] { ' ', raldaDex.g[129][0], raldaDex.g[128][0], raldaDex.g[130][0], raldaDex.g[133][0], raldaDex.g[132][0] };
            int i = Ae9vbxZ.IndexOfAny(q2k3z1);
            if (i == -1)
            {
                string msg2 = string.Format(raldaDex.g[178], Ae9vbxZ);
                results.Add(msg2);
                return results;
            }

            results = await AexkG(Ae9vbxZ, Aek7y0bw, cts);

            return results;
        }

        /// <summary>
        /// Requires a '.' that is not the first character. For example, "a.b" passes, while ".b"
        /// and "ab" get g[351] followed by the text. A null list is replaced with an empty one, so
        /// Ae7qJv2b always receives a list.
        /// </summary>
        private async Task<List<string>> AexkG(string AeJkQK, List<string> Aek7y0bw, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return Aek7y0bw;

            List<string> results = new();

            if (string.IsNullOrEmpty(AeJkQK) || !AeJkQK.Contains('.') || AeJkQK.StartsWith(char.ToString('.')))
            {
                string err = raldaDex.g[351] + AeJkQK;
                results.Add(err);
                return results;
            }

            try
            {
                if (AeJkQK.StartsWith(raldaDex.g[352] + "."))
                {
                    // Replace changes every occurrence of g[353] in the text, not only the one
                    // inside the leading g[352] + "." prefix.
                    AeJkQK = AeJkQK.Replace(raldaDex.g[353], char.ToString('.'));
                }
            }
            catch
            {
            }

            if (Aek7y0bw == null)
                Aek7y0bw = new List<string>();

            return await Ae7qJv2b(AeJkQK,  Aek7y0bw, cts);
        }
    }
}
