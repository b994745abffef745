/*
 * Runs the page's asynchronous UI actions as IAsyncStateMachine structs, each driven by an
 * AsyncTaskMethodBuilder that calls MoveNext again with a saved state number after every
 * suspension. Sign-in clears LoginResult, starts a polling timer, opens a URL and then waits on
 * ReferenceNameGate. That wait ends when the account button's cancel command releases the gate or
 * cancels ActionCancellation, so the two actions share that gate and token source. The field and
 * page-value actions set IsBusy, request a render, pause 50 ms, do their work inside a CancelScope
 * built from HostWindow.AebQxk and turn failures into a StatusText message. Unless
 * raldaDex.Ae8xbQZ is true, IsBusy is cleared only after awaiting the
 * SynchronizationContextAwaiter from raldaDex.Ae6k6q7zK.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using System.Collections;
using System.Collections.ObjectModel;
using Syncfusion.Blazor;
using System.Timers;
using System.Text.Json;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace PririTia.quameMex
{
    public partial class PageInsights : ComponentBase
    {
        /// <summary>
        /// Shared between sign-in and the account button. SignInStateMachine clears it at the start
        /// and returns it at the end, the cancel command writes the g[47] key, and the save command
        /// reads the g[1] entry.
        /// </summary>
        internal Dictionary<string, string> LoginResult = new Dictionary<string, string>();
        private string AeBJxj = raldaDex.g[5633];
        private bool AeV6jx2z = true;

        /// <summary>
        /// Serves both as the initial StatusText and as the text restored at the start of the field
        /// and account actions, so each new action replaces the previous error or result message.
        /// </summary>
        private static string description = "Get data from Facebook about your Pages";
        public string StatusText { get; set; } = description;
        private int[] AeJ7b2v1z { get; set; } = new int[1];
        public ObservableCollection<string> AccountNames { get; set; } = new();
        public ObservableCollection<string> AeXgY3b { get; set; } = new();
        /// <summary>
        /// Holds the same twelve entries, in the same order, as AeQk7kW. AeXQK below starts on
        /// g[427], the fifth of them.
        /// </summary>
        public ObservableCollection<string> Ae0q2q0jG { get; set; } = new()
        {
            raldaDex.g[423], raldaDex.g[424], raldaDex.g[425], raldaDex.g[426], raldaDex.g[427], raldaDex.g[428], raldaDex.g[429], raldaDex.g[430], raldaDex.g[431], raldaDex.g[432], raldaDex.g[433], raldaDex.g[434]
        };
        private string AeXQK = raldaDex.g[427];
        public ObservableCollection<string> AexB0b7y { get; set; } = new()
            { raldaDex.g[2502],raldaDex.g[3101], raldaDex.g[2936], raldaDex.g[3102]};
        /// <summary>
        /// Starts on the first entry of AexB0b7y.
        /// </summary>
        private string Ae8qYxX = raldaDex.g[2502];
        public ObservableCollection<Item> AeQx3q1y { get; set; } = new();
        public ObservableCollection<Item> OfferedMetrics { get; set; } = new();
        private bool AeQGjV = true;
        public ObservableCollection<string> AeQk7kW { get; set; } = new()
        {
            raldaDex.g[423], raldaDex.g[424], raldaDex.g[425], raldaDex.g[426], raldaDex.g[427], raldaDex.g[428], raldaDex.g[429], raldaDex.g[430], raldaDex.g[431], raldaDex.g[432], raldaDex.g[433], raldaDex.g[434]
        };
        /// <summary>
        /// Starts on the first entry of AeQk7kW.
        /// </summary>
        private string Ae8k5b5k = raldaDex.g[423];
        public ObservableCollection<string> Ae9g3g8z { get; set; } = new() { raldaDex.g[962], raldaDex.g[963], raldaDex.g[3017], raldaDex.g[964] };
        /// <summary>
        /// Starts on the first entry of Ae9g3g8z.
        /// </summary>
        private string Ae8jVQ = raldaDex.g[962];
        private string Ae9vKW = raldaDex.g[4847];
        public ObservableCollection<string> Ae5qJbb { get; set; } = new() { raldaDex.g[3831], raldaDex.g[2892], raldaDex.g[2893], raldaDex.g[2894], raldaDex.g[2895], raldaDex.g[2896] };
        /// <summary>
        /// Starts on the last of the six Ae5qJbb entries.
        /// </summary>
        private string presetRange = raldaDex.g[2896];
        /// <summary>
        /// Nullable. It and Ae2gvY both start on DateTime.Today, giving a one-day span until either
        /// is changed.
        /// </summary>
        private System.Nullable<DateTime> startOnDate = DateTime.Today;
        private System.Nullable<DateTime> Ae2gvY = DateTime.Today;
        private string Ae5jYZJ = raldaDex.g[955];
        private string AeQ8w2j = raldaDex.g[4860];
        /// <summary>
        /// Read from CurrentCulture once, when the component is constructed. A later culture change
        /// does not update it.
        /// </summary>
        private string AeQgWW { get; } = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
        private bool Ae2jk6q = true;
        private string AeqWX = raldaDex.g[4861];
        private string startMode = raldaDex.g[949];
        private List<string> StepLines = new List<string>();
        private List<string> Aej5jG1q = new List<string>();
        /// <summary>
        /// Created with count 0 and maximum 1, so the sign-in WaitAsync blocks until a single
        /// Release. A second Release while the count is 1 would throw SemaphoreFullException, which
        /// is why the cancel command checks CurrentCount first.
        /// </summary>
        private SemaphoreSlim ReferenceNameGate = new SemaphoreSlim(0, 1);


        /// <summary>
        /// Configured and started by sign-in. Its interval comes from AeBXVg in seconds and its
        /// Elapsed handler is AeKzbw.
        /// </summary>
        System.Timers.Timer Ae8vW1bJ = new System.Timers.Timer();


        /// <summary>
        /// Async state machine that returns the LoginResult dictionary. ppc holds the resume point:
        /// -1 while running, 0 while waiting on raldaDex.AeQ6k7k4x, 1 for the busy-block context
        /// switch, 2 for the gate wait, 3 for the final context switch and -2 once finished.
        /// </summary>
        [StructLayout(LayoutKind.Auto)]
        private struct SignInStateMachine : IAsyncStateMachine
        {
            public int ppc;
            /// <summary>
            /// Builds the returned Task and schedules MoveNext when an awaited operation completes.
            /// </summary>
            public AsyncTaskMethodBuilder<Dictionary<string, string>> ppd;
            public PageInsights ppe;
            /// <summary>
            /// Supplied by the caller. It is stored as ActionCancellation so the cancel command can
            /// reach it, and its token is passed to the gate WaitAsync.
            /// </summary>
            public CancellationTokenSource cts;
            /// <summary>
            /// Holds whichever TaskAwaiter is pending across a suspension (states 0 and 2). It is
            /// reset to default after resuming.
            /// </summary>
            private TaskAwaiter ppf;
            /// <summary>
            /// Holds an exception captured from the busy block, which is rethrown only after IsBusy
            /// has been cleared and the page re-rendered.
            /// </summary>
            private object ppg;
            private int pph;
            /// <summary>
            /// Holds the pending context awaiter for states 1 and 3.
            /// </summary>
            private SynchronizationContextAwaiter ppi;

            /// <summary>
            /// Each call runs until the next await that has not completed, stores that awaiter and
            /// the state number, registers with the builder and returns. The switch below jumps
            /// back to the matching label on the next call.
            /// </summary>
            void IAsyncStateMachine.MoveNext()
            {
                int num = ppc;
                PageInsights NfacebookConnector = ppe;
                Dictionary<string, string> result;
                try
                {
                    TaskAwaiter awaiter;
                    SynchronizationContextAwaiter awaiter2;
                    switch (num)
                    {
                        default:
                            // Cleared first, even on the early exit for an already-cancelled
                            // token.
                            NfacebookConnector.LoginResult.Clear();
                            if (cts.IsCancellationRequested)
                            {
                                // An already-cancelled token yields a new empty dictionary rather
                                // than LoginResult, and the timer, URL and busy state are left
                                // untouched.
                                result = new Dictionary<string, string>();
                                goto Finished;
                            }
                            // Published before the first await so the account button's cancel
                            // command can cancel this token while sign-in waits.
                            NfacebookConnector.ActionCancellation = cts;
                            awaiter = raldaDex.AeQ6k7k4x(NfacebookConnector.Ae4j3x7qQ, cts).GetAwaiter();
                            if (!awaiter.IsCompleted)
                            {
                                num = (ppc = 0);
                                ppf = awaiter;
                                ppd.AwaitUnsafeOnCompleted(ref awaiter, ref this);
                                return;
                            }
                            break;
                        case 0:
                            awaiter = ppf;
                            ppf = default(TaskAwaiter);
                            num = (ppc = -1);
                            break;
                        case 1:
                        case 2:
                            goto WaitForRelease;
                        case 3:
                            goto ResumeIdleContext;
                    }
                    // GetResult rethrows any failure from raldaDex.AeQ6k7k4x, which skips the
                    // timer and URL and goes straight to SetException.
                    awaiter.GetResult();
                    NfacebookConnector.Ae4wQ = raldaDex.g[4861];
                    NfacebookConnector.AeXJw = false;
                    NfacebookConnector.AeK6zb9g = false;
                    // AeBXVg is in seconds: for example, AeBXVg = 5 gives an Interval of 5000 ms.
                    // System.Timers.Timer rejects an Interval of zero or less with
                    // ArgumentException.
                    NfacebookConnector.Ae8vW1bJ.Interval = NfacebookConnector.AeBXVg * 1000;
                    // The handler is detached before it is attached, so repeated runs keep a
                    // single attachment.
                    NfacebookConnector.Ae8vW1bJ.Elapsed -= NfacebookConnector.AeKzbw;
                    NfacebookConnector.Ae8vW1bJ.Elapsed += NfacebookConnector.AeKzbw;
                    // The timer keeps running after this method returns, because nothing in this
                    // method stops it.
                    NfacebookConnector.Ae8vW1bJ.Start();


                    // A null or empty Ae4j8byW falls back to g[5626], and the fallback is stored,
                    // so later runs open the same target.
                    if (string.IsNullOrEmpty(NfacebookConnector.Ae4j8byW))
                    {
                        NfacebookConnector.Ae4j8byW = raldaDex.g[5626];
                    }

                    raldaDex.OpenUrl(NfacebookConnector.Ae4j8byW);


                    ppg = null;
                    pph = 0;
                WaitForRelease:
                    try
                    {
                        try
                        {
                            switch (num)
                            {
                                case 1:
                                    goto ResumeBusyContext;
                                case 2:
                                    goto ResumeRelease;
                            }
                            // A CurrentCount of 1 means a Release arrived while nothing was
                            // waiting. Replacing the semaphore discards that stale release so this
                            // wait does not end at once.
                            if (NfacebookConnector.ReferenceNameGate != null && NfacebookConnector.ReferenceNameGate.CurrentCount == 1)
                            {
                                NfacebookConnector.ReferenceNameGate = new SemaphoreSlim(0, 1);
                            }

                            // Set here but cleared only after the wait ends. For the whole
                            // sign-in, the field action and the account button's non-cancel
                            // commands therefore return early.
                            NfacebookConnector.IsBusy = true;
                            // When raldaDex.Ae8xbQZ is true, the context switch is skipped and
                            // StateHasChanged runs directly.
                            if (raldaDex.Ae8xbQZ)
                            {
                                goto BusyShown;
                            }
                            awaiter2 = AsyncHelpers.GetAwaiter(raldaDex.Ae6k6q7zK);
                            if (awaiter2.IsCompleted)
                            {
                                goto BusyContextReady;
                            }
                            num = (ppc = 1);
                            ppi = awaiter2;
                            ppd.AwaitOnCompleted(ref awaiter2, ref this);
                            return;
                        ResumeBusyContext:
                            awaiter2 = ppi;
                            ppi = default(SynchronizationContextAwaiter);
                            num = (ppc = -1);
                        BusyContextReady:
                            awaiter2.GetResult();
                        BusyShown:
                            NfacebookConnector.StateHasChanged();
                            // With no gate there is nothing to wait for, and control goes straight
                            // to clearing IsBusy.
                            if (NfacebookConnector.ReferenceNameGate == null)
                            {
                                goto Released;
                            }
                            // Completes when the cancel command calls Release. It throws
                            // OperationCanceledException when cts is cancelled.
                            awaiter = NfacebookConnector.ReferenceNameGate.WaitAsync(cts.Token).GetAwaiter();
                            if (awaiter.IsCompleted)
                            {
                                goto ReleaseReady;
                            }
                            num = (ppc = 2);
                            ppf = awaiter;
                            ppd.AwaitUnsafeOnCompleted(ref awaiter, ref this);
                            return;
                        ResumeRelease:
                            awaiter = ppf;
                            ppf = default(TaskAwaiter);
                            num = (ppc = -1);
                        ReleaseReady:
                            awaiter.GetResult();
                        // The empty catch that follows absorbs the cancellation from WaitAsync and
                        // any other failure in this block. Sign-in therefore completes normally
                        // and returns LoginResult.
                        Released:
                            ;
                        }
                        catch
                        {
                        }
                    }
                    catch (Exception exception)
                    {
                        ppg = exception;
                    }
                    // Reached however the wait ended, so IsBusy is cleared and the page
                    // re-rendered on release and on cancellation alike.
                    if (raldaDex.Ae8xbQZ)
                    {
                        goto Idle;
                    }
                    awaiter2 = AsyncHelpers.GetAwaiter(raldaDex.Ae6k6q7zK);
                    if (awaiter2.IsCompleted)
                    {
                        goto IdleContextReady;
                    }
                    num = (ppc = 3);
                    ppi = awaiter2;
                    ppd.AwaitOnCompleted(ref awaiter2, ref this);
                    return;
                ResumeIdleContext:
                    awaiter2 = ppi;
                    ppi = default(SynchronizationContextAwaiter);
                    num = (ppc = -1);
                IdleContextReady:
                    awaiter2.GetResult();
                Idle:
                    NfacebookConnector.IsBusy = false;
                    NfacebookConnector.StateHasChanged();
                    if (ppg is Exception captured)
                    {
                        // ExceptionDispatchInfo rethrows with the original stack trace, after the
                        // UI has already been reset.
                        ExceptionDispatchInfo.Capture(captured).Throw();
                    }

                    ppg = null;
                    // The field itself is returned, not a copy, so later changes to LoginResult show
                    // through to the caller.
                    result = NfacebookConnector.LoginResult;
                }
                catch (Exception exception2)
                {
                    // -2 marks the machine finished, and SetException faults the task the caller
                    // awaits.
                    ppc = -2;
                    ppd.SetException(exception2);
                    return;
                }
            Finished:
                ppc = -2;
                ppd.SetResult(result);
            }

            /// <summary>
            /// Called by the builder when the struct is boxed, so the builder keeps working with
            /// the boxed copy rather than a stale stack copy.
            /// </summary>
            [DebuggerHidden]
            void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
            {
                ppd.SetStateMachine(stateMachine);
            }
        }

        /// <summary>
        /// Removes the selected items from AeQZw4q when tag equals g[5046]. ppj states are 0 for
        /// the first render, 1 for the 50 ms delay, 2 for the context switch, 3 for RemoveItemAsync
        /// and 4 for the final context switch.
        /// </summary>
        [StructLayout(LayoutKind.Auto)]
        private struct FieldsButtonStateMachine : IAsyncStateMachine
        {
            public int ppj;
            public AsyncTaskMethodBuilder ppk;
            public PageInsights ppl;
            /// <summary>
            /// Compared with Equals inside the try, so a null tag throws there and ends as a
            /// StatusText message rather than a faulted task.
            /// </summary>
            public object tag;
            private TaskAwaiter ppm;
            private SynchronizationContextAwaiter ppn;
            /// <summary>
            /// Exception captured around the work and rethrown after the UI reset.
            /// </summary>
            private object ppo;
            /// <summary>
            /// Set to 1 when the selection is null or empty, so that path jumps to Finished after
            /// the UI reset.
            /// </summary>
            private int ppp;
            /// <summary>
            /// Kept in a field so the scope survives the suspension at state 3.
            /// </summary>
            private CancelScope ppq;

            void IAsyncStateMachine.MoveNext()
            {
                int num = ppj;
                PageInsights Npage = ppl;
                try
                {
                    TaskAwaiter awaiter;
                    SynchronizationContextAwaiter awaiter2;
                    switch (num)
                    {
                        default:
                            // A click while any busy action runs completes at once, without
                            // changing the status text or the list.
                            if (Npage.IsBusy)
                            {
                                goto Finished;
                            }
                            Npage.StatusText = PageInsights.description;
                            // Set before the render request, so the rendered page already shows
                            // the busy state during the 50 ms delay.
                            Npage.IsBusy = true;
                            awaiter = Npage.InvokeAsync(Npage.StateHasChanged).GetAwaiter();
                            if (!awaiter.IsCompleted)
                            {
                                num = (ppj = 0);
                                ppm = awaiter;
                                ppk.AwaitUnsafeOnCompleted(ref awaiter, ref this);
                                return;
                            }
                            break;
                        case 0:
                            awaiter = ppm;
                            ppm = default(TaskAwaiter);
                            num = (ppj = -1);
                            break;
                        case 1:
                            goto ResumeDelay;
                        case 2:
                            goto ResumeContext;
                        case 3:
                            goto RunWork;
                        case 4:
                            goto ResumeIdleContext;
                    }

                    awaiter.GetResult();
                    awaiter = Task.Delay(50).GetAwaiter();
                    if (awaiter.IsCompleted)
                    {
                        goto DelayDone;
                    }
                    num = (ppj = 1);
                    ppm = awaiter;
                    ppk.AwaitUnsafeOnCompleted(ref awaiter, ref this);
                    return;
                ResumeDelay:
                    awaiter = ppm;
                    ppm = default(TaskAwaiter);
                    num = (ppj = -1);
                DelayDone:
                    awaiter.GetResult();
                    if (raldaDex.Ae8xbQZ)
                    {
                        goto Started;
                    }
                    awaiter2 = AsyncHelpers.GetAwaiter(raldaDex.Ae6k6q7zK);
                    if (awaiter2.IsCompleted)
                    {
                        goto ContextReady;
                    }
                    num = (ppj = 2);
                    ppn = awaiter2;
                    ppk.AwaitOnCompleted(ref awaiter2, ref this);
                    return;
                ResumeContext:
                    awaiter2 = ppn;
                    ppn = default(SynchronizationContextAwaiter);
                    num = (ppj = -1);
                ContextReady:
                    awaiter2.GetResult();
                Started:
                    ppo = null;
                    ppp = 0;
                RunWork:
                    try
                    {
                        try
                        {
                            // On resume at state 3 the scope already exists and must not be
                            // created again.
                            if (num != 3)
                            {
                                ppq = new CancelScope(Npage.HostWindow.AebQxk);
                            }
                            try
                            {
                                if (num != 3)
                                {
                                    if (!tag.Equals(raldaDex.g[5046]))
                                    {
                                        goto Removed;
                                    }
                                    if (Npage.Ae8kx4y == null)
                                    {
                                        goto NothingSelected;
                                    }
                                    // Snapshot of the selection. A null or empty selection goes to
                                    // NothingSelected, which still runs the finally and the UI
                                    // reset.
                                    List<string> list = Npage.Ae8kx4y.ToList();
                                    if (list.Count == 0)
                                    {
                                        goto NothingSelected;
                                    }

                                    IEnumerable<Item> enumerable = Npage.AeQZw4q.GetDataList();
                                    List<Item> list2 = new List<Item>();
                                    if (enumerable != null)
                                    {
                                        list2 = enumerable.ToList();
                                    }

                                    List<Item> list3 = new List<Item>();
                                    // Keeps each data item whose Key is in the selection, in
                                    // data-list order. For example, selection {a, c} over items
                                    // keyed a, b and c removes a and c. Two items sharing key a
                                    // would both be removed, and selected keys with no matching
                                    // item are ignored.
                                    foreach (Item current in list2)
                                    {
                                        if (list.Contains(current.Key))
                                        {
                                            list3.Add(current);
                                        }
                                    }

                                    // With no match, RemoveItemAsync is not called.
                                    if (list3.Count <= 0)
                                    {
                                        goto Removed;
                                    }

                                    awaiter = Npage.AeQZw4q.RemoveItemAsync(list3).GetAwaiter();
                                    if (!awaiter.IsCompleted)
                                    {
                                        num = (ppj = 3);
                                        ppm = awaiter;
                                        ppk.AwaitUnsafeOnCompleted(ref awaiter, ref this);
                                        return;
                                    }
                                }
                                else
                                {
                                    awaiter = ppm;
                                    ppm = default(TaskAwaiter);
                                    num = (ppj = -1);
                                }
                                awaiter.GetResult();
                                Npage.AeQZw4q.GetDataList();
                            Removed:
                                ;
                            }
                            finally
                            {
                                // num is 3 only while suspended on RemoveItemAsync. The scope is
                                // therefore disposed once the work finishes, fails or is skipped,
                                // but stays alive across that await.
                                if (num < 0 && ppq != null)
                                {
                                    ((IDisposable)ppq).Dispose();
                                }
                            }

                            ppq = null;
                        }
                        catch (Exception ex)
                        {
                            // A failure becomes g[5621] followed by the exception message. It is
                            // not rethrown, so the task still completes normally.
                            if (Npage.StatusText != null)
                            {
                                Npage.StatusText = string.Concat(raldaDex.g[5621], ex.Message);
                            }
                        }
                        goto Cleanup;
                    NothingSelected:
                        ppp = 1;
                    }
                    catch (Exception ex)
                    {
                        ppo = ex;
                    }
                // Both the normal and the empty-selection paths arrive here, so IsBusy is cleared
                // either way.
                Cleanup:
                    if (raldaDex.Ae8xbQZ)
                    {
                        goto Idle;
                    }
                    awaiter2 = AsyncHelpers.GetAwaiter(raldaDex.Ae6k6q7zK);
                    if (awaiter2.IsCompleted)
                    {
                        goto IdleContextReady;
                    }
                    num = (ppj = 4);
                    ppn = awaiter2;
                    ppk.AwaitOnCompleted(ref awaiter2, ref this);
                    return;
                ResumeIdleContext:
                    awaiter2 = ppn;
                    ppn = default(SynchronizationContextAwaiter);
                    num = (ppj = -1);
                IdleContextReady:
                    awaiter2.GetResult();
                Idle:
                    Npage.IsBusy = false;
                    Npage.StateHasChanged();
                    if (ppo is Exception captured)
                    {
                        ExceptionDispatchInfo.Capture(captured).Throw();
                    }

                    // Only the empty-selection path takes this jump. The other path reaches the
                    // same SetResult after clearing ppo.
                    if (ppp == 1)
                    {
                        goto Finished;
                    }

                    ppo = null;
                }
                catch (Exception exception)
                {
                    ppj = -2;
                    ppk.SetException(exception);
                    return;
                }
            Finished:
                ppj = -2;
                ppk.SetResult();
            }

            [DebuggerHidden]
            void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
            {
                ppk.SetStateMachine(stateMachine);
            }
        }

        /// <summary>
        /// Dispatches on tag: g[4868] cancels a running sign-in, g[5625] runs Ae2qJX9g for
        /// SelectedAccount, g[4869] saves the g[1] entry, and any other value only re-renders. ppr
        /// states are 0 and 3 for context switches, 1 for the Ae2qJX9g await and 2 for the render
        /// request.
        /// </summary>
        [StructLayout(LayoutKind.Auto)]
        private struct AccountLoginButtonStateMachine : IAsyncStateMachine
        {
            public int ppr;
            public AsyncTaskMethodBuilder pps;
            public PageInsights ppt;
            /// <summary>
            /// Compared outside any local catch, so a null tag faults the returned task.
            /// </summary>
            public object tag;
            private SynchronizationContextAwaiter ppu;
            /// <summary>
            /// Scope for the Ae2qJX9g call, kept in a field across the suspension at state 1.
            /// </summary>
            private CancelScope ppv;
            private TaskAwaiter<Dictionary<string, string>> ppw;
            private TaskAwaiter ppx;

            void IAsyncStateMachine.MoveNext()
            {
                int num = ppr;
                PageInsights NfacebookConnector = ppt;
                try
                {
                    SynchronizationContextAwaiter awaiter;
                    TaskAwaiter awaiter2;
                    TaskAwaiter<Dictionary<string, string>> awaiter3;
                    switch (num)
                    {
                        default:
                            NfacebookConnector.StatusText = description;
                            // The cancel command is checked before IsBusy, so it still runs while
                            // sign-in holds the busy flag.
                            if (!tag.Equals(raldaDex.g[4868]))
                            {
                                goto OtherCommand;
                            }

                            // Either branch leaves g[47] mapped to g[48], the same value then
                            // written to StatusText.
                            if (NfacebookConnector.LoginResult.ContainsKey(raldaDex.g[47]))
                            {
                                NfacebookConnector.LoginResult[raldaDex.g[47]] = raldaDex.g[48];
                            }
                            else
                            {
                                NfacebookConnector.LoginResult.Add(raldaDex.g[47], raldaDex.g[48]);
                            }

                            // Cancelling makes a pending sign-in WaitAsync throw and end. An
                            // already-cancelled source is left alone.
                            if (NfacebookConnector.ActionCancellation != null && !NfacebookConnector.ActionCancellation.IsCancellationRequested)
                            {
                                NfacebookConnector.ActionCancellation.Cancel();
                            }

                            // Releases only at count 0, because with a maximum of 1 a release at
                            // count 1 throws SemaphoreFullException. Together with the cancel
                            // above, this frees a waiting sign-in.
                            if (NfacebookConnector.ReferenceNameGate != null && NfacebookConnector.ReferenceNameGate.CurrentCount == 0)
                            {
                                NfacebookConnector.ReferenceNameGate.Release();
                            }

                            NfacebookConnector.StatusText = raldaDex.g[48];
                            NfacebookConnector.LoadAccountNames();
                            NfacebookConnector.AeQKqY = false;
                            if (raldaDex.Ae8xbQZ)
                            {
                                goto Cancelled;
                            }
                            awaiter = AsyncHelpers.GetAwaiter(raldaDex.Ae6k6q7zK);
                            if (!awaiter.IsCompleted)
                            {
                                num = (ppr = 0);
                                ppu = awaiter;
                                pps.AwaitOnCompleted(ref awaiter, ref this);
                                return;
                            }
                            break;
                        case 0:
                            awaiter = ppu;
                            ppu = default(SynchronizationContextAwaiter);
                            num = (ppr = -1);
                            break;
                        case 1:
                            goto Query;
                        case 2:
                            goto ResumeRefresh;
                        case 3:
                            goto ResumeContext;
                    }

                    awaiter.GetResult();
                Cancelled:
                    NfacebookConnector.IsBusy = false;
                    NfacebookConnector.StateHasChanged();
                    goto Finished;
                OtherCommand:
                    if (NfacebookConnector.IsBusy)
                    {
                        goto Finished;
                    }
                    if (!tag.Equals(raldaDex.g[5625]))
                    {
                        goto SaveCommand;
                    }
                    // Created before the try and disposed in its finally once the query finishes
                    // or fails.
                    ppv = new CancelScope(NfacebookConnector.HostWindow.AebQxk);
                Query:
                    try
                    {
                        if (num != 1)
                        {
                            _ = NfacebookConnector.SelectedAccount;
                            // The dictionary from Ae2qJX9g is discarded, and GetResult only
                            // surfaces a failure. A failure is not caught here, so it faults the
                            // returned task after the scope is disposed.
                            awaiter3 = NfacebookConnector.Ae2qJX9g(NfacebookConnector.SelectedAccount, ppv.AebQxk).GetAwaiter();
                            if (!awaiter3.IsCompleted)
                            {
                                num = (ppr = 1);
                                ppw = awaiter3;
                                pps.AwaitUnsafeOnCompleted(ref awaiter3, ref this);
                                return;
                            }
                        }
                        else
                        {
                            awaiter3 = ppw;
                            ppw = default(TaskAwaiter<Dictionary<string, string>>);
                            num = (ppr = -1);
                        }

                        awaiter3.GetResult();
                    }
                    finally
                    {
                        // num stays 1 during the suspension, so the scope is kept until the query
                        // resumes.
                        if (num < 0 && ppv != null)
                        {
                            ((IDisposable)ppv).Dispose();
                        }
                    }

                    ppv = null;
                    goto Refresh;
                SaveCommand:
                    // Without a token from a successful poll there is nothing to save yet.
                    if (tag.Equals(raldaDex.g[4869]) && NfacebookConnector.LoginResult.ContainsKey(raldaDex.g[1]))
                    {
                        string cfgPath = NfacebookConnector.Ae1kz9z;
                        // The g[1] value goes through raldaDex.EncryptString and is stored with
                        // FacebookAccounts.SetValue under Ae1kz9z. LoadAccountNames then reloads
                        // the names, including the new entry.
                        string markdown = raldaDex.EncryptString(NfacebookConnector.LoginResult[raldaDex.g[1]]);
                        FacebookAccounts.SetValue(cfgPath, markdown);
                        NfacebookConnector.LoadAccountNames();
                        NfacebookConnector.AeQKqY = false;
                    }
                Refresh:
                    awaiter2 = NfacebookConnector.InvokeAsync(NfacebookConnector.StateHasChanged).GetAwaiter();
                    if (awaiter2.IsCompleted)
                    {
                        goto RefreshDone;
                    }
                    num = (ppr = 2);
                    ppx = awaiter2;
                    pps.AwaitUnsafeOnCompleted(ref awaiter2, ref this);
                    return;
                ResumeRefresh:
                    awaiter2 = ppx;
                    ppx = default(TaskAwaiter);
                    num = (ppr = -1);
                RefreshDone:
                    awaiter2.GetResult();
                    // This trailing context switch leaves IsBusy alone, because these commands do
                    // not set it.
                    if (raldaDex.Ae8xbQZ)
                    {
                        goto Finished;
                    }
                    awaiter = AsyncHelpers.GetAwaiter(raldaDex.Ae6k6q7zK);
                    if (awaiter.IsCompleted)
                    {
                        goto ContextReady;
                    }
                    num = (ppr = 3);
                    ppu = awaiter;
                    pps.AwaitOnCompleted(ref awaiter, ref this);
                    return;
                ResumeContext:
                    awaiter = ppu;
                    ppu = default(SynchronizationContextAwaiter);
                    num = (ppr = -1);
                ContextReady:
                    awaiter.GetResult();
                }
                catch (Exception exception)
                {
                    ppr = -2;
                    pps.SetException(exception);
                    return;
                }
            Finished:
                ppr = -2;
                pps.SetResult();
            }

            [DebuggerHidden]
            void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
            {
                pps.SetStateMachine(stateMachine);
            }
        }

        /// <summary>
        /// Stores a new page value in AexY3yX and the string that HostWindow.ResolveInput returns
        /// for it in Aevw1g1w. ppy states are 0 for the render, 1 for the 50 ms delay, 2 for
        /// ResolveInput and 3 for the context switch.
        /// </summary>
        [StructLayout(LayoutKind.Auto)]
        private struct PageValueChangedStateMachine : IAsyncStateMachine
        {
            public int ppy;
            public AsyncTaskMethodBuilder ppz;
            public PageInsights pqa;
            public string value;
            private TaskAwaiter pqb;
            private object pqc;
            private int pqd;
            /// <summary>
            /// Scope for ResolveInput, kept in a field across the suspension at state 2.
            /// </summary>
            private CancelScope pqe;
            private TaskAwaiter<string> pqf;
            private SynchronizationContextAwaiter pqg;

            void IAsyncStateMachine.MoveNext()
            {
                int num = ppy;
                PageInsights NfacebookConnector = pqa;
                try
                {
                    TaskAwaiter awaiter;
                    TaskAwaiter<string> awaiter2;
                    SynchronizationContextAwaiter awaiter3;
                    switch (num)
                    {
                        default:
                            // There is no IsBusy check, so this runs even while another action is
                            // busy, and it clears IsBusy at the end whichever action set it.
                            NfacebookConnector.IsBusy = true;
                            awaiter = NfacebookConnector.InvokeAsync(NfacebookConnector.StateHasChanged).GetAwaiter();
                            if (!awaiter.IsCompleted)
                            {
                                num = (ppy = 0);
                                pqb = awaiter;
                                ppz.AwaitUnsafeOnCompleted(ref awaiter, ref this);
                                return;
                            }
                            break;
                        case 0:
                            awaiter = pqb;
                            pqb = default(TaskAwaiter);
                            num = (ppy = -1);
                            break;
                        case 1:
                            goto ResumeDelay;
                        case 2:
                            goto Lookup;
                        case 3:
                            goto ResumeContext;
                    }

                    awaiter.GetResult();
                    awaiter = Task.Delay(50).GetAwaiter();
                    if (awaiter.IsCompleted)
                    {
                        goto DelayDone;
                    }
                    num = (ppy = 1);
                    pqb = awaiter;
                    ppz.AwaitUnsafeOnCompleted(ref awaiter, ref this);
                    return;
                ResumeDelay:
                    awaiter = pqb;
                    pqb = default(TaskAwaiter);
                    num = (ppy = -1);
                DelayDone:
                    awaiter.GetResult();
                    pqc = null;
                    pqd = 0;
                Lookup:
                    try
                    {
                        try
                        {
                            if (num != 2)
                            {
                                // Set before resolving, so after a failed ResolveInput AexY3yX
                                // holds the new value while Aevw1g1w keeps the previous result.
                                NfacebookConnector.AexY3yX = value;
                                pqe = new CancelScope(NfacebookConnector.HostWindow.AebQxk);
                            }
                            try
                            {
                                if (num != 2)
                                {
                                    awaiter2 = NfacebookConnector.HostWindow.ResolveInput(value, pqe.AebQxk).GetAwaiter();
                                    if (!awaiter2.IsCompleted)
                                    {
                                        num = (ppy = 2);
                                        pqf = awaiter2;
                                        ppz.AwaitUnsafeOnCompleted(ref awaiter2, ref this);
                                        return;
                                    }
                                }
                                else
                                {
                                    awaiter2 = pqf;
                                    pqf = default(TaskAwaiter<string>);
                                    num = (ppy = -1);
                                }
                                string result = awaiter2.GetResult();
                                NfacebookConnector.Aevw1g1w = result;
                            }
                            finally
                            {
                                // num is 2 only while suspended on ResolveInput, so the scope
                                // lives across that await and is disposed afterwards.
                                if (num < 0 && pqe != null)
                                {
                                    ((IDisposable)pqe).Dispose();
                                }
                            }

                            pqe = null;
                        }
                        catch (Exception ex)
                        {
                            if (NfacebookConnector.StatusText != null)
                            {
                                // A failure becomes g[5621] followed by the exception message and
                                // is not rethrown.
                                NfacebookConnector.StatusText = string.Concat(raldaDex.g[5621], ex.Message);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        pqc = ex;
                    }

                    if (raldaDex.Ae8xbQZ)
                    {
                        goto Idle;
                    }
                    awaiter3 = AsyncHelpers.GetAwaiter(raldaDex.Ae6k6q7zK);
                    if (awaiter3.IsCompleted)
                    {
                        goto ContextReady;
                    }
                    num = (ppy = 3);
                    pqg = awaiter3;
                    ppz.AwaitOnCompleted(ref awaiter3, ref this);
                    return;
                ResumeContext:
                    awaiter3 = pqg;
                    pqg = default(SynchronizationContextAwaiter);
                    num = (ppy = -1);
                ContextReady:
                    awaiter3.GetResult();
                Idle:
                    NfacebookConnector.IsBusy = false;
                    NfacebookConnector.StateHasChanged();
                    if (pqc is Exception captured)
                    {
                        ExceptionDispatchInfo.Capture(captured).Throw();
                    }

                    pqc = null;
                }
                catch (Exception exception)
                {
                    ppy = -2;
                    ppz.SetException(exception);
                    return;
                }

                // With no early exit, every run that does not fault ends here after IsBusy has
                // been cleared.
                ppy = -2;
                ppz.SetResult();
            }

            [DebuggerHidden]
            void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
            {
                ppz.SetStateMachine(stateMachine);
            }
        }

        [StructLayout(LayoutKind.Auto)]
        private partial struct DatesButtonStateMachine : IAsyncStateMachine
        {
            /// <summary>
            /// The fields match PageValueChangedStateMachine's in type and order: a state number, a
            /// builder, the page, a tag, a TaskAwaiter, an exception slot, an int flag, a
            /// CancelScope, a string awaiter and a context awaiter.
            /// </summary>
            public int pql;
            public AsyncTaskMethodBuilder pqm;
            public PageInsights pqn;
            public object tag;
            private TaskAwaiter pqo;
            private object pqp;
            private int pqq;
            private CancelScope pqr;
            private TaskAwaiter<string> pqs;
            private SynchronizationContextAwaiter pqt;
        }
    }

}
