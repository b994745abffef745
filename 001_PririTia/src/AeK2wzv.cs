/*
 * Holds the state behind one workbook's Excel task pane and runs the long operations on it:
 * loading through an AekzgB instance, building and running stored function lists, and rebuilding
 * AeJ4byK from a workbook of the Excel application returned by AeGvgQv. Work that touches Excel is
 * queued with ExcelAsyncUtil.QueueAsMacro, and the caller waits on an AsyncAutoResetEvent or polls
 * a flag. Most async entry points return early when their CancellationTokenSource is already
 * cancelled. Clear resets the shared state before each load or step run. The name list AeqKyV
 * grows as Aek7kz resolves nested names, and AeQ5k7wb rejects names found in AeQkyK but not yet in
 * AeqKyV.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PririTia
{
    public partial class AeK2wzv : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Created at most once, by AeqKB4x. Its Visible flag is set again at the end of AeBZK.
        /// </summary>
        internal ExcelDna.Integration.CustomUI.CustomTaskPane AeQxby;
        internal bool AeJ7zWy;
        /// <summary>
        /// The raldaDex passed to the constructor. Settings, the cancel and refresh events, and the
        /// text shown through AeJY4zk come from it.
        /// </summary>
        internal raldaDex Ae1v2qYk;
        /// <summary>
        /// Most Excel work is delegated to this object. AeBZK replaces it with a new AekzgB once
        /// the workbook handover completes.
        /// </summary>
        internal AekzgB AeJ4byK;
        /// <summary>
        /// Copied from AeJ4byK.Aev5wKY only in the constructors. It is not refreshed when AeBZK
        /// swaps AeJ4byK.
        /// </summary>
        internal string AeJ4jyX;
        internal string AeJqZj;
        internal string Ae4jQZx;
        /// <summary>
        /// Clear sets this to false and AeqKw4v sets it to true, so it shows whether AeqKw4v has
        /// started since the last Clear.
        /// </summary>
        internal bool AeK1kzB;
        private string AeBz;
        private string Ae4jbJ;
        private string Ae8qJ0v;
        private bool Ae9jx;
        private bool AeqV;
        public System.Collections.Generic.List<string> AeJbg3b = new System.Collections.Generic.List<string>();
        public System.Collections.Generic.List<string> AeQjJg = new System.Collections.Generic.List<string>();
        private System.DateTime AeXKBw = System.DateTime.Now;
        internal Ae0vqGy AeqxGj = new Ae0vqGy();
        private AeK2wzv.AeX2wkX Aex4yXx = AeK2wzv.AeX2wkX.Query;
        /// <summary>
        /// Each entry is one function list produced by AejWXj. Aex7b compares the first element of
        /// each entry, and AeqKw4v inserts new entries at Ae7yxZ before AeJ4byK.AeqJ0k6z stores the
        /// list.
        /// </summary>
        internal System.Collections.Generic.List<System.Collections.Generic.List<string>> AeJ7wgb = new System.Collections.Generic.List<System.Collections.Generic.List<string>>();
        private System.DateTime AejJYB = System.DateTime.Now;
        /// <summary>
        /// AeJg2jX always leaves this dictionary with exactly one entry, keyed "ᴁ Current Table".
        /// </summary>
        internal System.Collections.Generic.Dictionary<string, aeTable> Ae9k1x9g8b { get; set; } = new System.Collections.Generic.Dictionary<string, aeTable>();
        public System.Collections.Generic.Dictionary<string, object> Ae4j2gQw { get; set; } = new System.Collections.Generic.Dictionary<string, object>();
        private string Ae4x1zVB = raldaDex.g[112];
        private string Aevkvx = raldaDex.g[113];
        private System.Collections.ObjectModel.ObservableCollection<string> AeQgv = new System.Collections.ObjectModel.ObservableCollection<string>();
        private System.Windows.Media.Brush Ae2bQ = System.Windows.Media.Brushes.WhiteSmoke;
        public System.Collections.ObjectModel.ObservableCollection<AeX6qJq> Aeqz6kj { get; set; } = new System.Collections.ObjectModel.ObservableCollection<AeX6qJq>();

        /// <summary>
        /// Wraps the workbook in a new AekzgB and passes this instance to it, so the AekzgB can
        /// reach back to its owner.
        /// </summary>
        internal AeK2wzv(raldaDex ae, Microsoft.Office.Interop.Excel._Workbook wb, bool Ae1j8ggQ)
        {
            this.Ae1v2qYk = ae;
            this.AeJ4byK = new AekzgB(this,wb);
            this.AeJ4jyX = this.AeJ4byK.Aev5wKY;
        }

        /// <summary>
        /// Reuses an AekzgB that already exists instead of building one from a workbook.
        /// </summary>
        internal AeK2wzv(raldaDex ae, AekzgB wb)
        {
            this.Ae1v2qYk = ae;
            this.AeJ4byK = wb;
            this.AeJ4jyX = this.AeJ4byK.Aev5wKY;
        }

        /// <summary>
        /// Returns true only when the load through AeJ4byK.Aek1vWv reports no error text. A
        /// cancelled token, or a pending message in Ae5jb3y9w, gives false before anything is
        /// loaded.
        /// </summary>
        internal async System.Threading.Tasks.Task<bool> Aek1vWv(System.Threading.CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return false;
            }
            this.Clear();
            // A non-empty Ae5jb3y9w is shown through the static raldaDex.Ae1v2qYk instead of the
            // load message, and the load is skipped.
            if (!string.IsNullOrEmpty(this.Ae1v2qYk.Ae5jb3y9w))
            {
                raldaDex.Ae1v2qYk.AeJY4zk(this.Ae1v2qYk.Ae5jb3y9w);
                return false;
            }
            raldaDex.Ae1v2qYk.AeJY4zk(raldaDex.g[101]);
            // The load gives its error text, or null when it succeeded.
            string _wb = await this.AeJ4byK.Aek1vWv(true, cts);
            if (_wb != null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Decides whether the task pane is shown once AeBZK finishes. The handover path assigns it
        /// to Visible directly, which can also hide the pane.
        /// </summary>
        internal bool Aej5jWX = true;

        /// <summary>
        /// AeBZK runs only when core.Ae6vkBQ() matches g[42]. It first hands the active workbook of
        /// another Excel application to AeQ2vQ and rebuilds AeJ4byK from it. If that is not
        /// cancelled, control falls through to the second block, which runs AeBJJi on the thread
        /// pool. Both paths clear Ae5Vb6AD, and both raise the refresh events when AeJbg3b is not
        /// null.
        /// </summary>
        internal async System.Threading.Tasks.Task AeBZK(bool AeVvqq)
        {
            raldaDex core = this.Ae1v2qYk;

            bool hasSepparateExcelInstance = true;

            if (hasSepparateExcelInstance)
            {

                // Any other result leaves all state untouched, Ae3Kbg included.
                if (core.Ae6vkBQ() != raldaDex.g[42])
                {
                    return;
                }

                AeK2wzv self = this;
                System.Threading.CancellationTokenSource cts = new System.Threading.CancellationTokenSource();
                Microsoft.Office.Interop.Excel.Application excelApp = AeGvgQv();
                // Set before the handover starts and not cleared in this method.
                self.Ae1v2qYk.Ae3Kbg = true;

                core.AeJY4zk(raldaDex.g[43]);
                AekzgB.AeQ2vQ kv = new AekzgB.AeQ2vQ(excelApp);

                // Excel collections are 1-based, so i is incremented before the name comparison.
                // If the active workbook is the second one opened, i is 2 when the names match and
                // workbookIndex becomes 2. The value stays -1 when there is no active workbook or
                // no name matches.
                int workbookIndex = -1;
                await kv.AejWxJ(false, cts.Token);

                if (excelApp.ActiveWorkbook != null)
                {
                    string name = excelApp.ActiveWorkbook.Name;
                    int i = 0;
                    foreach (var wb in excelApp.Workbooks)
                    {
                        i++;
                        Microsoft.Office.Interop.Excel._Workbook wb2 = (Microsoft.Office.Interop.Excel._Workbook)wb;
                        if (wb2.Name == name)
                        {
                            workbookIndex = i;
                            break;
                        }
                    }
                }

                // The cts is local and only the timeout checker below cancels it, so this branch
                // runs only if the token was already cancelled at this point.
                if (cts.Token.IsCancellationRequested)
                {
                    if (core.AeKYy0jK != null)
                    {
                        core.AeKYy0jK(core, null);
                    }
                    kv.Ae27jWzeq();
                    core.Ae5Vb6AD = false;
                    core.AeJY4zk(raldaDex.g[44]);
                    return;
                }

                // With no workbook to hand over, kv is released and busy state is cleared without
                // raising AeKYy0jK.
                if (workbookIndex == -1)
                {
                    kv.Ae27jWzeq();
                    core.Ae5Vb6AD = false;
                    return;
                }

                // Runs on the thread pool so the polling loop below does not block the Excel
                // thread. All Excel object access inside it is queued back as a macro.
                System.Threading.Tasks.Task reunionTask = System.Threading.Tasks.Task.Run(() =>
                {
                    try
                    {
                        Microsoft.Office.Interop.Excel.Application anotherExcel = (Microsoft.Office.Interop.Excel.Application)excelApp;
                        bool isReunited = false;

                        Ae1v2qYk.AekBjBt(raldaDex.g[45]);
                        // The macro hides the other application, takes sheet 1 of the found
                        // workbook, and packs it with the token and AeVvqq into the options for
                        // the new AekzgB.
                        ExcelDna.Integration.ExcelAsyncUtil.QueueAsMacro(() =>
                        {
                            anotherExcel.Visible = false;
                            Microsoft.Office.Interop.Excel._Worksheet theSheet = anotherExcel.Workbooks[workbookIndex].Sheets[1] as Microsoft.Office.Interop.Excel._Worksheet;
                            Microsoft.Office.Interop.Excel._Workbook theSheet3 = (Microsoft.Office.Interop.Excel._Workbook)theSheet.Parent;

                            AeQzE2wAh queryOptions = new AeQzE2wAh(hasSepparateExcelInstance, cts.Token, AeVvqq, theSheet,Ae1v2qYk.AeKYy0jK, Ae1v2qYk.AeQ7K4);

                            // ReunionExcel runs before AeJ4byK is replaced. An exception from it
                            // is not caught here, so isReunited stays false and only cancellation
                            // ends the wait below.
                            kv.ReunionExcel((Microsoft.Office.Interop.Excel._Application)anotherExcel, workbookIndex);

                            try
                            {
                                // AeCTp6 is called on the old AeJ4byK before it is replaced. An
                                // exception from AeCTp6 or from the new AekzgB is swallowed, and
                                // isReunited stays false.
                                List<string> sheetNames = this.AeJ4byK.AeCTp6();
                                this.AeJ4byK = new AekzgB(this, null, queryOptions);
                                isReunited = true;
                            }
                            catch (Exception ex)
                            {
                            }

                        });
                        // This wait ends when the queued macro sets isReunited, and that
                        // happens only after AeJ4byK has been replaced without an exception.
                        // Cancelling cts also ends the wait.
                        while (!isReunited && !cts.IsCancellationRequested)
                        {
                            System.Threading.Thread.Sleep(500);
                        }
                        // Clears the text set through AekBjBt at the start of the handover,
                        // whether the wait ended by success or by cancellation.
                        if (Ae1v2qYk != null)
                        {
                            Ae1v2qYk.AekBjBt(null);
                        }

                        // The pane update and the AeQ2vyXk and AeQj55 events run only after a
                        // handover that was not cancelled. They run as a macro because they touch
                        // Excel UI.
                        if (!cts.IsCancellationRequested)
                        {
                            ExcelDna.Integration.ExcelAsyncUtil.QueueAsMacro(() =>
                            {

                                this.AeQxby.Visible = Aej5jWX;


                                if (this.AeJbg3b != null && Ae1v2qYk != null)
                                {
                                    if (Ae1v2qYk.AeQ2vyXk != null)
                                    {
                                        Ae1v2qYk.AeQ2vyXk(Ae1v2qYk, null);
                                    }

                                    if (Ae1v2qYk.AeQj55 != null)
                                    {
                                        Ae1v2qYk.AeQj55(Ae1v2qYk, null);
                                    }
                                }
                            });
                        }
                    }
                    catch (Exception ex)
                    {
                        raldaDex.AeQ6wkQ("AeBZK", ex);
                    }
                });


                // Fires 15000 ms after start. If cts is cancelled earlier, the Delay task is
                // cancelled, and ContinueWith with default options still runs the check at once.
                // Only an unfinished reunionTask leads to reporting and cancellation.
                var timeoutChecker = System.Threading.Tasks.Task.Delay(15000, cts.Token).ContinueWith(_ =>
                {
                    if (!reunionTask.IsCompleted)
                    {

                        // The folder and file name are only placed into the text passed to
                        // AeQ6wkQ. No file is written in this method.
                        string timestamp = DateTime.Now.ToString("yyyyMMdd_HHmmss");
                        string fileName = $"Stacktrace_{timestamp}.txt";
                        string folderRaw = raldaDex.AeqBZi(0);
                        // The global:: qualifier is needed because the simple name AeXKBw inside
                        // this class refers to the DateTime field, not to the class
                        // PririTia.AeXKBw.
                        string folder = global::PririTia.AeXKBw.AeVeX(folderRaw);
                        string stackTrace = null;
                        try
                        {
                            stackTrace = raldaDex.AeQw1k(reunionTask);
                        }
                        catch
                        {
                            stackTrace = null;
                        }
                        if (!string.IsNullOrWhiteSpace(stackTrace))
                        {
                            stackTrace = global::PririTia.AeXKBw.AeVeX(stackTrace);
                        }

                        if (string.IsNullOrWhiteSpace(stackTrace))
                        {
                            raldaDex.AeQ6wkQ("AeBZK Timeout", "4s", "Task: AeBZK, cannot get stacktrace", "FilePath: stacktrace", $"{folder}\\{fileName}");

                            // Cancelling cts is what ends the polling loop in reunionTask when the
                            // queued macro never set isReunited. That makes reunionTask finish, so
                            // the await below returns.
                            if (cts != null && !cts.IsCancellationRequested)
                            {
                                cts.Cancel();
                            }

                            // Waits up to 5000 ms through the optional Aez6jwk.AeVmrQ delegate. A
                            // null answer, including when either member is null, leads to
                            // reporting a TimeoutException through AeE1itUl.
                            string result1 = raldaDex.Aez6jwk?.AeVmrQ?.Invoke(5000);
                            if (result1 == null)
                            {
                                var timeoutException = new TimeoutException();
                                Lazy<List<Exception>> lazyException = new Lazy<List<Exception>>(() => new List<Exception> { timeoutException });
                                raldaDex.AeE1itUl("AeBZK", lazyException, "AAA", "CHECK_LOG_FOR_MORE_INFORMATIONS");
                            }
                        }
                        else
                        {

                            string content = $"Stacktrace generated at: {DateTime.Now}\n\n{stackTrace}";
                            raldaDex.AeQ6wkQ("AeBZK Timeout", "4s", "Task: AeBZK", $"FilePath: {folder}\\{fileName}", stackTrace);

                            Lazy<List<Exception>> lazyException = new Lazy<List<Exception>>(() => new List<Exception> { new TimeoutException(content) });

                            if (cts != null && !cts.IsCancellationRequested)
                            {
                                cts.Cancel();
                            }

                            {
                                string result2 = raldaDex.Aez6jwk?.AeVmrQ?.Invoke(5000);
                                if (result2 == null)
                                {
                                    var timeoutException = new TimeoutException();
                                    lazyException = new Lazy<List<Exception>>(() => new List<Exception> { timeoutException });
                                    raldaDex.AeE1itUl("AeBZK", lazyException, "BBB", "CHECK_LOG_FOR_MORE_INFORMATIONS");
                                }
                            }
                        }
                    }
                });

                // Any exception in the handover is caught inside the task, so this await only
                // waits and does not throw.
                await reunionTask;

                // A cancelled token here means the timeout checker fired. That path reports the
                // failure, raises AeKYy0jK, releases kv and returns, skipping the second block.
                if (cts.IsCancellationRequested)
                {
                    Lazy<List<Exception>> lazyException = new Lazy<List<Exception>>(() => new List<Exception> { new Exception("Idk maybe the action cancellation") });
                    raldaDex.AeE1itUl("AeBZK", lazyException, raldaDex.AeVqgB, workbookIndex, "CCC", "CHECK_LOG_FOR_MORE_INFORMATIONS");

                    cts = null;
                    if (core.AeKYy0jK != null)
                    {
                        core.AeKYy0jK(core, null);
                    }
                    kv.Ae27jWzeq();
                    core.Ae5Vb6AD = false;
                    return;
                }
            }

            {
                // Reached either after a handover that was not cancelled or, since
                // hasSepparateExcelInstance is always true, never on its own. It runs AeBJJi with
                // the current AeqxGj and the name lists AeqKyV and AeKpvE.
                AeK2wzv self = this;
                System.Threading.CancellationTokenSource cts = new System.Threading.CancellationTokenSource();
                int AejBePq;
                AejBePq = await System.Threading.Tasks.Task.Run(() =>
                {
                    // AeVvqq is captured by the lambda, so passing it by ref lets AeBJJi change
                    // the captured value.
                    return self.AeBJJi(ref AeVvqq, self.AeqxGj, self.AeqKyV, self.AeKpvE);
                });
                core.Ae5Vb6AD = false;
                cts = null;
                if (core.AeKYy0jK != null)
                {
                    core.AeKYy0jK(core, null);
                }
                {
                    AeK2wzv owner = this;
                    // Queued as a macro because it changes the pane and raises events that may
                    // touch Excel. The pane is only made visible here, never hidden.
                    ExcelDna.Integration.ExcelAsyncUtil.QueueAsMacro(() =>
                    {
                        if (owner.Aej5jWX)
                        {
                            owner.AeQxby.Visible = true;
                        }
                        if (owner.AeJbg3b != null)
                        {
                            if (core.AeQ2vyXk != null)
                            {
                                core.AeQ2vyXk(core, null);
                            }
                            if (core.AeQj55 != null)
                            {
                                core.AeQj55(core, null);
                            }
                        }
                    });
                }
                return;
            }
        }

        /// <summary>
        /// Builds the custom task pane once, then selects the first sheet name returned by
        /// AeQ3q7b7w, or passes null to AeqkK when there is none. Any exception is swallowed. If
        /// one occurs after AeQxby is assigned, the early return above stops later calls from
        /// building the pane again.
        /// </summary>
        internal void AeqKB4x()
        {
            if (this.AeQxby != null)
            {
                return;
            }
            try
            {
                Ae7x1kk6z taskPaneControl = new Ae7x1kk6z(this);
                string title = "PririTia";
                this.AeQxby = ExcelDna.Integration.CustomUI.CustomTaskPaneFactory.CreateCustomTaskPane(taskPaneControl, title);
                object content = taskPaneControl.Content;
                List<string> sheetNames = this.AeJ4byK.AeQ3q7b7w();
                if (sheetNames.Count > 0)
                {
                    this.Aeq0xQ8x(sheetNames[0]);
                }
                else
                {
                    this.AeqkK(null);
                }
                // A stored width under key g[102] is converted with Convert.ToInt32, so a value
                // that cannot be converted throws into the catch below. Without the key, the width
                // is 335.
                if (Ae1v2qYk.Ae5kb6jX.ContainsKey(raldaDex.g[102]))
                {
                    this.AeQxby.Width = Convert.ToInt32(Ae1v2qYk.Ae5kb6jX[raldaDex.g[102]]);
                }
                else
                {
                    this.AeQxby.Width = 335;
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Returns an empty dictionary when already cancelled. Otherwise it returns whatever
        /// AeJ4byK.AeQBzG produces for the token.
        /// </summary>
        internal async System.Threading.Tasks.Task<Dictionary<string, string>> AeVyW(AekzgB.Ae4xyJx Ae1vW2xk, string Ae7kyyX, System.Threading.CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return new Dictionary<string, string>();
            }

            Dictionary<string, string> result = await this.AeJ4byK.AeQBzG(cts);
            return result;
        }

        /// <summary>
        /// True means nothing was returned. A cancelled token gives true, and so does an empty
        /// dictionary from AeVyW. One or more entries give false.
        /// </summary>
        internal async System.Threading.Tasks.Task<bool> AeqBJ(System.Threading.CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return true;
            }

            Dictionary<string, string> values = await this.AeVyW(AekzgB.Ae4xyJx.AeqqX, null, cts);
            if (values.Count > 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Switches SelectedSheet to the step results sheet, then runs AeJ4byK.AeYXy on the Excel
        /// thread and waits for it with the token. A non-empty result is shown through AeJY4zk.
        /// Aeq9zXY treats an empty string and null differently.
        /// </summary>
        internal async System.Threading.Tasks.Task<string> Ae8qJ9xj(System.Threading.CancellationTokenSource cts)
        {
            this.SelectedSheet = "ᴁ Step Results";
            string result = null;
            // The event is created unsignalled, so WaitAsync only completes after the queued macro
            // has stored result and called Set.
            AsyncAutoResetEvent are = new AsyncAutoResetEvent(false);
            ExcelDna.Integration.ExcelAsyncUtil.QueueAsMacro(new ExcelDna.Integration.ExcelAction(() => {
                result = AeJ4byK.AeYXy();
                are.Set();
            }));
            await are.WaitAsync(cts.Token);

            if (!string.IsNullOrEmpty(result))
            {
                Ae1v2qYk.AeJY4zk(result);
            }

            return result;
        }

        /// <summary>
        /// Selects the sheet named in AeJ4byK.Ae6jkWV, then runs AeJ4byK.Ae1q5bv4x on the Excel
        /// thread and returns its result once the macro signals.
        /// </summary>
        internal async System.Threading.Tasks.Task<bool> Ae1qB3vj(System.Threading.CancellationTokenSource cts)
        {
            // Uses the text before the first '!': "Data!B2" selects "Data". A value without '!',
            // or null, clears SelectedSheet.
            if (this.AeJ4byK.Ae6jkWV != null && this.AeJ4byK.Ae6jkWV.Contains(char.ToString('!')))
            {
                string sheetName = this.AeJ4byK.Ae6jkWV.Substring(0, this.AeJ4byK.Ae6jkWV.IndexOf(char.ToString('!')));
                this.SelectedSheet = sheetName;
            }
            else
            {
                this.SelectedSheet = null;
            }
            bool result = false;

            AsyncAutoResetEvent are = new AsyncAutoResetEvent(false);
            ExcelDna.Integration.ExcelAsyncUtil.QueueAsMacro(new ExcelDna.Integration.ExcelAction(() => {
                result = AeJ4byK.Ae1q5bv4x();
                are.Set();
            }));

            await are.WaitAsync(cts.Token);

            return result;

        }

        /// <summary>
        /// Stores the caller's list itself, so later changes to that list show through AeQjJg. The
        /// method always returns true.
        /// </summary>
        public bool AekB7w(System.Collections.Generic.List<string> AeK2gVz)
        {
            this.AeQjJg = AeK2gVz;
            return true;
        }

        public async System.Threading.Tasks.Task<List<string>> Ae3q6yVz(string url, System.Collections.Generic.List<string> AeK2gVz, double Ae3b5zY2q, double Ae1jwK4w, System.Threading.CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return AeK2gVz;
            }
            if (AeK2gVz == null)
            {
                AeK2gVz = new List<string>();
            }
            return AeK2gVz;
        }

        /// <summary>
        /// Runs one of two checks and turns their results into error text prefixed with g[117].
        /// Null means no error, and it is also returned when the token is already cancelled.
        /// </summary>
        internal async System.Threading.Tasks.Task<string> Aeq9zXY(bool Ae6k9gv2y, System.Threading.CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return null;
            }
            string err = null;
            if (Ae6k9gv2y)
            {
                string result = await this.Ae8qJ9xj(cts);
                // An empty string from Ae8qJ9xj gives one error. Null counts as an error only when
                // raldaDex holds no pending Ae5jb3y9w message; otherwise it is passed over and
                // null is returned.
                if (result == string.Empty)
                {
                    err = raldaDex.g[117] + raldaDex.g[118];
                }
                else if (result == null && Ae1v2qYk.Ae5jb3y9w == null)
                {
                    err = raldaDex.g[117] + raldaDex.g[119];
                }
            }
            else
            {
                bool result = await this.Ae1qB3vj(cts);
                if (!result)
                {
                    err = raldaDex.g[117] + raldaDex.g[120];
                }
            }

            return err;
        }

        internal string SelectedSheet { get; set; }

        private string Ae1kx8bQ
        {
            get
            {
                return this.Ae3x0y6ky;
            }
            set
            {
                this.Ae3x0y6ky = value;
            }
        }
        private string Ae3x0y6ky;

        /// <summary>
        /// Empty input gives g[122]. Otherwise the text is parsed into exrtN expressions. If any
        /// are found, g[123] is prefixed to their rendering from exrtN.AeQxyK; if none are found,
        /// the result is an empty string.
        /// </summary>
        internal async System.Threading.Tasks.Task<string> AejB7jv(string AeXy1j5z)
        {
            if (string.IsNullOrEmpty(AeXy1j5z))
            {
                return raldaDex.g[122];
            }
            List<exrtN> expressions;
            expressions = exrtN.AeawdX(AeXy1j5z);
            string str = string.Empty;
            if (expressions.Count > 0)
            {
                str += raldaDex.g[123] + exrtN.AeQxyK(expressions);
            }
            return str;
        }


        internal void AeQ7x5xb(string value)
        {
            this.AeV8qY(value);
        }

        internal void AeQZKq(bool Ae5vjWb)
        {
        }


        private bool Aej2qx1b;

        /// <summary>
        /// Queues Aez to run after a 500 ms delay. With AeVJ5yJ false, calls made while one is
        /// still pending return at once, so several quick calls lead to a single run; with true, a
        /// run is always queued. Aej2qx1b is cleared after Aez returns.
        /// </summary>
        internal void AeG(bool AeVJ5yJ)
        {
            if (!AeVJ5yJ)
            {
                if (this.Aej2qx1b)
                {
                    return;
                }
                this.Aej2qx1b = true;
            }
            // The async lambda becomes a void ExcelAction, so the queued macro returns at the
            // await. Aez and the flag reset run as a continuation after the delay.
            ExcelDna.Integration.ExcelAsyncUtil.QueueAsMacro(new ExcelDna.Integration.ExcelAction(async () => {
                await System.Threading.Tasks.Task.Delay(500);
                this.Aez();
                this.Aej2qx1b = false;
            }));
        }

        private void Ae8jxb(bool Ae5vjWb)
        {
            this.AeJy = Ae5vjWb;
        }

        /// <summary>
        /// When raldaDex.AeX4vyY is set, Ae1q1z runs directly on the calling thread. Otherwise it
        /// is queued as an Excel macro. Aevq0b and AewQ1b below use the same switch.
        /// </summary>
        internal void Ae5q7kx()
        {
            if (raldaDex.AeX4vyY)
            {
                Ae1q1z();
                return;
            }
            ExcelDna.Integration.ExcelAsyncUtil.QueueAsMacro(new ExcelDna.Integration.ExcelAction(() => { Ae1q1z(); }));
        }

        internal void Aevq0b()
        {
            if (raldaDex.AeX4vyY)
            {
                AeyJ();
                return;
            }
            ExcelDna.Integration.ExcelAsyncUtil.QueueAsMacro(new ExcelDna.Integration.ExcelAction(() => { AeyJ(); }));
        }

        /// <summary>
        /// Looks for a stored function list whose first element equals the first entry of
        /// AeqxGj.Function. On a match it asks the user through Ae5q5w6xv: "OK" gives -1, any other
        /// answer gives the match's index. No match, or a null or empty AeqxGj, also gives -1.
        /// </summary>
        private async System.Threading.Tasks.Task<int> Aex7b()
        {
            if (this.AeqxGj == null || this.AeqxGj.Function.Count == 0)
            {
                return -1;
            }
            string strCommandText = this.AeqxGj.Function[0];
            for (int i = 0; i < this.AeJ7wgb.Count; i++)
            {
                if (this.AeJ7wgb[i][0] == strCommandText)
                {
                    string answer = await raldaDex.Ae1v2qYk.Ae5q5w6xv("There is a plot overlapping Trigger - Continue ?", null);
                    if (answer == "OK")
                    {
                        return -1;
                    }
                    return i;
                }
            }
            return -1;
        }

        internal void AewQ1b(string Ae8k3bq2k)
        {
            if (raldaDex.AeX4vyY)
            {
                this.AeqkK(Ae8k3bq2k);
                return;
            }
            ExcelDna.Integration.ExcelAsyncUtil.QueueAsMacro(new ExcelDna.Integration.ExcelAction(() => { this.AeqkK(Ae8k3bq2k); }));
        }

        internal bool IsBusy { get; set; }

        /// <summary>
        /// While Ae1v2qYk.AeV8v9jV equals raldaDex.AeVqgB, any assignment stores Query instead of
        /// the value given.
        /// </summary>
        internal AeK2wzv.AeX2wkX Ae1jjw5k
        {
            get
            {
                return this.Aex4yXx;
            }
            set
            {
                if (this.Ae1v2qYk.AeV8v9jV == raldaDex.AeVqgB)
                {
                    this.Aex4yXx = AeK2wzv.AeX2wkX.Query;
                    return;
                }
                this.Aex4yXx = value;
            }
        }

        /// <summary>
        /// Replaces the current steps, sets AeJy to whether they contain any function, and then
        /// calls Aev2gg on the owner. A null value throws when Function is read.
        /// </summary>
        internal void Aexq3zx(Ae0vqGy value)
        {
            this.AeqxGj = value;
            this.Ae8jxb(this.AeqxGj.Function.Count > 0);
            this.Ae1v2qYk.Aev2gg();
        }

        /// <summary>
        /// Resets per-run state in a fixed order. The table dictionary gets its single default
        /// entry again, the stored function lists and insertion index are emptied, the pane
        /// selection is cleared through AewQ1b(null) and Aevq0b, and the cached values are removed.
        /// </summary>
        internal void Clear()
        {
            this.AeK1kzB = false;
            this.AeJg2jX();
            this.Ae0j1zVB();
            this.Ae4j2gQw.Clear();
        }

        /// <summary>
        /// Ae7yxZ goes back to -1, so the next function list AeqKw4v adds is appended at the end.
        /// </summary>
        private void Ae0j1zVB()
        {
            this.AeJqZj = null;
            this.AeJ7wgb.Clear();
            this.Ae7yxZ = -1;
            this.AewQ1b(null);
            this.Aevq0b();
        }

        /// <summary>
        /// The default entry is built from a new aeTable that receives this instance.
        /// </summary>
        internal void AeJg2jX()
        {
            this.Ae9k1x9g8b.Clear();
            this.Ae9k1x9g8b.Add("ᴁ Current Table", new aeTable(this));
        }

        internal void AeJwwZ()
        {
            this.Ae4j2gQw.Clear();
        }

        /// <summary>
        /// Names accepted by AeQ5k7wb even though they also appear in AeQkyK. Aek7kz adds resolved
        /// entries to this list in place, so it keeps growing for the life of the instance. It is
        /// also passed to AeBJJi.
        /// </summary>
        private System.Collections.Generic.List<string> AeqKyV = new System.Collections.Generic.List<string>()
        {
            raldaDex.g[533], raldaDex.g[532], raldaDex.g[534], raldaDex.g[535], raldaDex.g[536], raldaDex.g[537],
            raldaDex.g[531],
            raldaDex.g[538]
        };

        /// <summary>
        /// The wider set of names that AeQ5k7wb refuses unless they are in AeqKyV. Aek7kz also
        /// skips any resolved entry whose trimmed text is in this list.
        /// </summary>
        private System.Collections.Generic.List<string> AeQkyK = new System.Collections.Generic.List<string>()
        {
            raldaDex.g[539], raldaDex.g[540], raldaDex.g[538], raldaDex.g[533], raldaDex.g[541], raldaDex.g[542], raldaDex.g[543], raldaDex.g[544], raldaDex.g[545], raldaDex.g[546],
            raldaDex.g[534], raldaDex.g[547], raldaDex.g[548], raldaDex.g[549], raldaDex.g[550], raldaDex.g[551],
            raldaDex.g[532], raldaDex.g[552], raldaDex.g[553], raldaDex.g[554], raldaDex.g[555],
            raldaDex.g[350],
            raldaDex.g[556], raldaDex.g[557], raldaDex.g[558], raldaDex.g[559], raldaDex.g[560],
            raldaDex.g[535], raldaDex.g[561], raldaDex.g[562], raldaDex.g[563],
            raldaDex.g[536], raldaDex.g[564], raldaDex.g[565], raldaDex.g[566], raldaDex.g[567], raldaDex.g[568], raldaDex.g[569],
            raldaDex.g[537],
            raldaDex.g[531]
        };

        /// <summary>
        /// Insertion position in AeJ7wgb for the next function list. -1 means append, 0 puts it at
        /// the front, and AeqKw4v passes it to AeJJV as the list to run.
        /// </summary>
        internal int Ae7yxZ = -1;

        /// <summary>
        /// Rebuilds the steps stored under AeJ8w0vX for name Ae8kQ3v2k and saves them through
        /// AeJ4byK.Aeqz4jj. It returns error text, or null on success or when the user declines a
        /// prompt. Exceptions become "!Error " followed by g[349] and the message.
        /// </summary>
        private async System.Threading.Tasks.Task<string> AeQ5k7wb(string Ae8kQ3v2k, string AeJ8w0vX, System.Threading.CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return null;
            }
            string err = null;

            // A name in AeQkyK is allowed only once it is also in AeqKyV. Names in neither list go
            // straight to the rebuild below.
            if (this.AeQkyK.Contains(Ae8kQ3v2k) && !this.AeqKyV.Contains(Ae8kQ3v2k))
            {
                err = raldaDex.g[328];
            }
            else
            {
                try
                {
                    this.Clear();
                    Ae0vqGy steps = this.AeJ4byK.AeJZk5x(AeJ8w0vX);
                    // The function names are cloned, so the comparison below does not depend on
                    // later changes to steps.Function.
                    List<string> functions = raldaDex.Clone(steps.Function);
                    string lastName = Ae8kQ3v2k;
                    if (functions != null && functions.Count > 0)
                    {
                        // The last function has the length of g[151] removed from its start to
                        // give its name. A text shorter than that throws and ends in the catch
                        // below. An empty last function keeps lastName equal to Ae8kQ3v2k, so it
                        // takes the first prompt.
                        string lastFunction = functions[functions.Count - 1];
                        if (!string.IsNullOrEmpty(lastFunction))
                        {
                            lastName = lastFunction.Substring(raldaDex.g[151].Length);
                        }
                        if (lastName == Ae8kQ3v2k)
                        {
                            if (await raldaDex.Ae1v2qYk.Ae5q5w6xv(raldaDex.g[347], cts) != "OK")
                            {
                                return null;
                            }
                        }
                        else
                        {
                            if (await raldaDex.Ae1v2qYk.Ae5q5w6xv(raldaDex.g[348], cts) != "OK")
                            {
                                return null;
                            }
                            // After the second prompt is accepted, the existing steps are dropped
                            // and AeVGK starts from an empty Ae0vqGy.
                            steps = new Ae0vqGy();
                        }
                    }

                    Ae0vqGy result = await this.AeVGK(Ae8kQ3v2k, steps, AeJ8w0vX, cts);
                    if (!string.IsNullOrEmpty(result.Ae1vGQV))
                    {
                        err = result.Ae1vGQV;
                    }
                    List<string> resultFunctions = result.Function;
                    // Results are saved only when AeVGK produced functions. An error in Ae1vGQV
                    // does not stop the save.
                    if (resultFunctions != null && resultFunctions.Count > 0)
                    {
                        raldaDex.Ae1v2qYk.AeJY4zk(raldaDex.g[302]);
                        await this.AeJ4byK.Aeqz4jj(AeJ8w0vX, result, cts);
                    }
                }
                catch (Exception ex)
                {
                    err = "!Error " + raldaDex.g[349] + ex?.Message;
                }
            }
            return err;
        }

        /// <summary>
        /// Builds a function list for Ae8kQ3v2k, stores it in AeJ7wgb at Ae7yxZ, saves and
        /// refreshes through AeJ4byK, then runs it with AeJJV. It returns error text, or null when
        /// nothing failed.
        /// </summary>
        private async System.Threading.Tasks.Task<string> AeqKw4v(string Ae8kQ3v2k, System.Threading.CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return null;
            }
            string err = null;

            try
            {
                this.AeK1kzB = true;

                // For the name equal to g[350], the insertion index is reset and Ae1q1z runs
                // before anything else.
                bool isClearTriggers = Ae8kQ3v2k == raldaDex.g[350];

                if (isClearTriggers)
                {
                    this.Ae7yxZ = -1;
                    this.Ae5q7kx();
                }

                // With no insertion index set and lists already stored, one existing list runs
                // first. If the user confirmed the Aex7b prompt or nothing matched, the last one
                // runs: with 3 stored lists, yRes becomes 2.
                if (this.Ae7yxZ == -1 && this.AeJ7wgb.Count > 0)
                {
                    int yRes = await this.Aex7b();
                    if (yRes == -1)
                    {
                        yRes = this.AeJ7wgb.Count - 1;
                    }

                    err = await this.AeJJV(yRes, cts);
                    // A cancelled run that produced no message of its own is given the
                    // cancellation text g[48].
                    if (cts.IsCancellationRequested && string.IsNullOrEmpty(err))
                    {
                        err = raldaDex.g[48];
                    }

                    this.Ae5q7kx();
                }

                if (string.IsNullOrEmpty(err))
                {
                    List<string> functions = await this.AejWXj(Ae8kQ3v2k, null, cts);
                    if (functions != null && functions.Count > 0)
                    {
                        string value2 = functions[0];
                        // An empty first entry ends the method with err still null, and nothing is
                        // stored.
                        if (string.IsNullOrEmpty(value2))
                        {
                            return err;
                        }
                        // A single entry starting with '!' is treated as an error message, not as
                        // a function list.
                        if (value2.StartsWith('!') && functions.Count == 1)
                        {
                            err = value2;
                            functions.Clear();
                        }
                        else
                        {
                            // The prefix is removed from the local copy only, so the stored list
                            // keeps "FUNCTION " on its first entry.
                            if (value2.StartsWith("FUNCTION ", StringComparison.OrdinalIgnoreCase))
                            {
                                value2 = value2.Substring("FUNCTION ".Length);
                            }
                            // A first entry starting with g[351] forces Ae7yxZ to 0, so the new
                            // list is inserted ahead of all stored ones.
                            bool isTriggerToPlaceOnTheFrontOfCalls = value2.StartsWith(raldaDex.g[351]);
                            if (isTriggerToPlaceOnTheFrontOfCalls)
                            {
                                this.Ae7yxZ = 0;
                            }
                            // An index past the end is treated like -1. With 2 stored lists and
                            // Ae7yxZ at 5, the new list is appended at index 2.
                            if (this.Ae7yxZ == -1 || this.Ae7yxZ >= this.AeJ7wgb.Count)
                            {
                                this.AeJ7wgb.Add(functions);
                            }
                            else
                            {
                                this.AeJ7wgb.Insert(this.Ae7yxZ, functions);
                            }

                            // The lists are saved and AeG0z5q runs before the pane is pointed at
                            // AeJqZj, so the selection sees the updated state.
                            await this.AeJ4byK.AeqJ0k6z(this.AeJqZj, this.AeJ7wgb, cts);
                            await this.AeJ4byK.AeG0z5q(cts);
                            this.Aeq0xQ8x(this.AeJqZj);

                            // Runs at Ae7yxZ, which can still be -1 when the list was appended.
                            // The outcome, or g[109] when err is null, is passed on to AeV8qY.
                            err = await this.AeJJV(this.Ae7yxZ, cts);

                            if (cts.IsCancellationRequested && string.IsNullOrEmpty(err))
                            {
                                err = raldaDex.g[48];
                            }

                            this.AeQ7x5xb(err ?? raldaDex.g[109]);
                        }
                    }
                    else
                    {
                        // A null or empty list from AejWXj is reported with the same text as a
                        // cancellation.
                        err = raldaDex.g[48];
                        this.Ae5q7kx();
                    }
                }
            }
            catch (Exception ex)
            {
                err = "!Error " + raldaDex.g[352] + ex?.Message;
            }
            return err;
        }

        /// <summary>
        /// Runs every stored step set and then every sheet. It stops at the first error and returns
        /// it as "location/step/error". It also passes the collected Ae6j3zg3q entries to AeQ6wkQ
        /// and empties that list.
        /// </summary>
        internal async System.Threading.Tasks.Task<string> Ae9w2yy(System.Threading.CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return null;
            }
            string err = null;
            string value = null;
            string value2 = null;

            // AeWz8z runs before the step names are read, so they come from the state it leaves.
            await this.AeJ4byK.AeWz8z(cts);

            List<string> stepNames = this.AeJ4byK.Ae7jZ5kq();
            int remainingSteps = stepNames.Count;

            foreach (string stepName
            in stepNames)
            {
                value = raldaDex.g[319] + stepName;
                // Clear runs before each step, so no table or function list carries over from the
                // previous one.
                this.Clear();
                Ae0vqGy steps = this.AeJ4byK.AeJZk5x(stepName);
                if (steps.Function.Count > 0)
                {
                    raldaDex.Ae1v2qYk.AeJY4zk(raldaDex.g[320] + stepName);
                    if (cts.IsCancellationRequested)
                    {
                        err = raldaDex.g[317] + stepName;
                        break;
                    }
                    err = await this.Ae9jZkJ(steps, cts);
                    if (cts.IsCancellationRequested)
                    {
                        err = raldaDex.g[48];
                    }
                    // After a failure the step name is taken from the last function of the failed
                    // set, but only if it starts with g[151]. The loop ends either way.
                    if (!string.IsNullOrEmpty(err))
                    {
                        List<string> list = steps.Function;
                        if (list.Count <= 0)
                        {
                            break;
                        }
                        value2 = list[list.Count - 1];
                        if (string.IsNullOrEmpty(value2) || !value2.StartsWith(raldaDex.g[151]))
                        {
                            break;
                        }
                        // Removes the first five characters of the last function.
                        value2 = value2.Substring(5);
                        break;
                    }
                }

                remainingSteps--;
            }

            // Sheets run only when every step set succeeded. AeG0z5q runs once before the sheet
            // names are read.
            if (string.IsNullOrEmpty(err))
            {
                await this.AeJ4byK.AeG0z5q(cts);
                List<string> sheetNames = this.AeJ4byK.AeQ3q7b7w();
                int remainingSheets = sheetNames.Count;
                foreach (string text in sheetNames)
                {
                    // Empty names are passed over, and so are names starting with g[180].
                    if (!string.IsNullOrEmpty(text) && !text.StartsWith(raldaDex.g[180]))
                    {
                        value = raldaDex.g[315] + text;
                        this.Clear();
                        raldaDex.Ae1v2qYk.AeJY4zk(raldaDex.g[316] + text);
                        if (cts.IsCancellationRequested)
                        {
                            err = raldaDex.g[317] + text;
                            break;
                        }
                        err = await this.Aej5z5jw(text, cts);
                        if (cts.IsCancellationRequested)
                        {
                            err = raldaDex.g[317] + text;
                        }
                        // Errors starting with g[107] do not count as failures, so the loop goes
                        // on to the next sheet.
                        if (!string.IsNullOrEmpty(err) && err.StartsWith(raldaDex.g[107]))
                        {
                            err = null;
                        }
                    }

                    if (!string.IsNullOrEmpty(err))
                    {
                        break;
                    }

                    remainingSheets--;
                }
            }
            // value and value2 hold the last step or sheet being worked on. For example, a failure
            // in sheet "S" with no step name gives g[315] + "S", then an empty field, then the
            // error, joined by "/".
            if (!string.IsNullOrEmpty(err))
            {
                err = $"{value}/{value2}/{err}";
            }
            if (!string.IsNullOrEmpty(err))
            {
                this.Ae6j3zg3q.Add(err);
            }
            // The list is emptied right after the call. Because Aek7kz checks it, a later
            // resolution is not affected by entries from this run.
            raldaDex.AeQ6wkQ(raldaDex.g[353], this.Ae6j3zg3q?.ToArray<string>() ?? null);
            this.Ae6j3zg3q.Clear();
            return err;
        }

        /// <summary>
        /// Aek7kz does not resolve a name when any entry here starts with it. Ae9w2yy adds its
        /// final error here, passes all entries to AeQ6wkQ and then empties the list.
        /// </summary>
        internal List<string> Ae6j3zg3q = new List<string>();

        /// <summary>
        /// Builds the function list for AeK1jZV. When AeJf9zD is 0, Aek7kz produces it. Otherwise
        /// Aek7kz still runs for its side effects, and AexBB gives the result.
        /// </summary>
        internal async System.Threading.Tasks.Task<List<string>> AejWXj(string AeK1jZV, System.Collections.Generic.List<string> AeK2gVz, System.Threading.CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return AeK2gVz;
            }
            List<string> list;

            if (raldaDex.Ae1v2qYk.AeJf9zD == 0)
            {
                list = await this.Aek7kz(AeK1jZV, AeK2gVz, cts);
            }
            else
            {
                // The result of Aek7kz is discarded, but when AeK2gVz is not null, Aek7kz has
                // already added to that same list. AexBB then receives those additions. A null
                // AeK2gVz reaches AexBB as null.
                await this.Aek7kz(AeK1jZV, AeK2gVz, cts);

                list = await this.AexBB(AeK1jZV, AeK2gVz, cts);
            }

            return list;
        }

        /// <summary>
        /// Parses AeVw1xb into expressions and renders each one into AeK2gVz. Qualifying names
        /// inside an expression are resolved first by calling this method recursively. What they
        /// return grows AeqKyV. It returns the list unchanged when the token is cancelled or the
        /// input is empty.
        /// </summary>
        private async System.Threading.Tasks.Task<List<string>> Aek7kz(string AeVw1xb, System.Collections.Generic.List<string> AeK2gVz, System.Threading.CancellationTokenSource cts)
        {
            raldaDex core = this.Ae1v2qYk;
            if (cts.IsCancellationRequested)
            {
                return AeK2gVz;
            }
            if (string.IsNullOrEmpty(AeVw1xb))
            {
                return AeK2gVz;
            }
            if (AeK2gVz == null)
            {
                AeK2gVz = new List<string>();
            }

            List<string> alliances = new List<string>();

            List<exrtN> expressions = exrtN.AeawdX(AeVw1xb);
            int i = 0;
            while (i < expressions.Count)
            {
                exrtN expressionRta = expressions[i];
                Dictionary<string, string> replacements = new Dictionary<string, string>();
                int j = 0;
                while (j < expressionRta.AeK8yk.Count)
                {
                    if (cts.IsCancellationRequested)
                    {
                        return AeK2gVz;
                    }

                    string name = expressionRta.AeK8yk[j];
                    bool flag = true;
                    // A name is left unresolved when any entry in Ae6j3zg3q starts with it.
                    foreach (string text in this.Ae6j3zg3q)
                    {
                        if (text.StartsWith(name))
                        {
                            flag = false;
                            break;
                        }
                    }

                    bool resolve = false;
                    // "connectName" in any letter case is never resolved.
                    if (0 != string.Compare(name, "connectName", StringComparison.OrdinalIgnoreCase))
                    {
                        if (flag)
                        {
                            // Names with at most two dot-separated parts are always resolved.
                            // Longer ones need an entry in Ae6j3zg3q starting with the first three
                            // parts: "a.b.c.d" is resolved only if an entry starts with "a.b.c".
                            string[] array = name.Split('.');
                            if (array.Length <= 2)
                            {
                                resolve = true;
                            }
                            else
                            {
                                bool flag2 = true;
                                foreach (string text in this.Ae6j3zg3q)
                                {
                                    if (text.StartsWith($"{array[0]}.{array[1]}.{array[2]}"))
                                    {
                                        flag2 = false;
                                        break;
                                    }
                                }
                                resolve = !flag2;
                            }
                        }
                    }

                    if (resolve)
                    {
                        // Each recursion gets a fresh list. The same name is not looked up again,
                        // but a chain of names can recurse as deep as the expressions lead.
                        List<string> list = await this.Aek7kz(name, new List<string>(), cts);
                        if (list != null && list.Count > 0)
                        {
                            // Several results are all kept. A single result is dropped when it
                            // equals g[106], ignoring case.
                            if (list.Count != 1)
                            {
                                alliances.AddRange(list);
                            }
                            else if (string.Compare(list[0], raldaDex.g[106], StringComparison.OrdinalIgnoreCase) != 0)
                            {
                                alliances.Add(list[0]);
                            }
                        }
                    }

                    j++;
                }
                // The replacements dictionary is applied only when AeF8 is off.
                if (!this.Ae1v2qYk.AeF8)
                {
                    expressions[i].AejBRE(replacements);
                }
                string value = expressions[i].Ae1q5WwX();
                if (!string.IsNullOrEmpty(value))
                {

                    // A rendering exactly equal to "(Sub_Undefined()", ignoring case, removes the
                    // first expression in the list, not expressions[i], and ends the loop. Later
                    // expressions are not rendered.
                    if (string.Compare(value, "(Sub_Undefined()", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        if (value.Length == "(Sub_Undefined()".Length)
                        {
                            expressions.RemoveAt(0);
                            break;
                        }
                    }
                    if (alliances != null && alliances.Count > 0)
                    {
                        // allowed is the same list object as AeqKyV, so items are added to the
                        // field directly. They are not checked against entries already there, and
                        // alliances gathered for one expression are added again for each later
                        // non-empty rendering.
                        List<String> allowed = AeqKyV;
                        foreach (var item in alliances)
                        {
                            if (AeQkyK.Contains(item.Trim([' ', '(', ')'])))
                            {
                                continue;
                            }

                            allowed.Add(item);
                        }
                        AeqKyV = allowed;
                    }


                    AeK2gVz.Add(value);
                }
                i++;
            }

            // With AeF8 on, AeB839 runs once after all expressions are rendered.
            if (this.Ae1v2qYk.AeF8)
            {
                await core.AeJf764LF.AeB839(cts);
            }
            return AeK2gVz;
        }

        /// <summary>
        /// Handles names that contain a dot. For other input it returns a new single-item list
        /// instead of AeK2gVz. Names passing that check go to AeqX8q1y.
        /// </summary>
        private async System.Threading.Tasks.Task<List<string>> AexBB(string AeJ0v8jX, System.Collections.Generic.List<string> AeK2gVz, System.Threading.CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return AeK2gVz;
            }
            List<string> list = new List<string>();
            // Empty input, input without a dot, or input starting with a dot gives g[360] followed
            // by the input. For example "abc" yields one entry of g[360] + "abc".
            if (string.IsNullOrEmpty(AeJ0v8jX) || !AeJ0v8jX.Contains('.') || AeJ0v8jX.StartsWith(char.ToString('.')))
            {
                string item = raldaDex.g[360] + AeJ0v8jX;
                list.Add(item);
                return list;
            }
            try
            {
                // For names starting with g[361] and a dot, every occurrence of g[362] is replaced
                // by a dot. An exception from the replacement is ignored and the name is used as
                // it was.
                if (AeJ0v8jX.StartsWith(raldaDex.g[361] + "."))
                {
                    AeJ0v8jX = AeJ0v8jX.Replace(raldaDex.g[362], char.ToString('.'));
                }
            }
            catch
            {
            }
            if (AeK2gVz == null)
            {
                AeK2gVz = new List<string>();
            }

            // A null list is replaced by an empty one, so AeqX8q1y always receives a list to fill.
            return await AeqX8q1y(AeJ0v8jX, AeK2gVz, cts);
        }
    }
}
