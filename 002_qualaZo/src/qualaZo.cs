/*
 * Provides an awaitable wait for a process to exit, with a timeout that kills the process and
 * throws, plus simple string holders for schedule data. SynchronizationContextAwaiter lets code
 * write await on a SynchronizationContext to resume on that context. Main starts the WinForms
 * wizard, passing along the command-line arguments.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Win32.TaskScheduler;
using System.Xml.Serialization;
using Task = System.Threading.Tasks.Task;

public static class ProcessExtensions
{
    public static Task<int> WaitForExitAsync(this Process process)
    {
        // The Exited event completes this source, which turns the event callback into a task that
        // can be awaited.
        var tcs = new TaskCompletionSource<int>();
        // Exited is only raised when this flag is set, so without it the task would never
        // complete.
        process.EnableRaisingEvents = true;
        EventHandler exitedHandler = null;
        exitedHandler = (sender, args) =>
        {
            // The handler removes itself first, so it runs at most once per wait.
            process.Exited -= exitedHandler;
            try
            {
                if (process.HasExited)
                    tcs.TrySetResult(process.ExitCode);
                else
                    tcs.TrySetException(new InvalidOperationException("Process exited, but HasExited is false."));
            }
            catch (Exception ex)
            {
                tcs.TrySetException(ex);
            }
        };
        process.Exited += exitedHandler;
        // Checking after subscribing covers a process that exited before the handler was attached;
        // TrySetResult makes a second completion from the handler harmless.
        if (process.HasExited)
        {
            process.Exited -= exitedHandler;
            tcs.TrySetResult(process.ExitCode);
        }
        return tcs.Task;
    }

    internal static readonly TimeSpan DefaultTimeout = TimeSpan.FromMinutes(60);

    public static async Task<int> WaitForExitWithTimeoutAsync(this Process process, TimeSpan timeout)
    {
        var exitTask = WaitForExitAsync(process);
        var delayTask = Task.Delay(timeout);
        // The delay is not cancelled when the process exits first; it simply runs out unobserved.
        var completed = await Task.WhenAny(exitTask, delayTask);
        if (completed == exitTask)
            return await exitTask;
        try
        {
            // Any exception from HasExited or Kill is swallowed, so the TimeoutException below is
            // still thrown.
            if (!process.HasExited)
                process.Kill();
        }
        catch
        {
        }
        // The message uses TotalMinutes, so a 90-second timeout reads as 1.5 minutes.
        throw new TimeoutException("Timeout " + timeout.TotalMinutes + " minutes");
    }
}

namespace qualaZo
{
    partial class ScheduleEntry
    {
        internal string name { get; set; }
        internal string Program { get; set; }
        internal string StartTime { get; set; }
        internal string Interval { get; set; }
        internal string User { get; set; }
        public ScheduleEntry() { }
    }

    class ScheduleItem
    {
        internal ScheduleItem(string first, string second, string third, string fourth, string fifth)
        {
            First = first;
            Second = second;
            Third = third;
            Fourth = fourth;
            Fifth = fifth;
        }
        internal string First { get; set; }
        internal string Second { get; set; }
        internal string Third { get; set; }
        internal string Fourth { get; set; }
        internal string Fifth { get; set; }
    }

    internal static class AsyncHelpers
    {
        public static SynchronizationContextAwaiter GetAwaiter(this SynchronizationContext context)
        {
            return new SynchronizationContextAwaiter(context);
        }
    }

    public struct SynchronizationContextAwaiter : INotifyCompletion
    {
        private static readonly SendOrPostCallback PostCallback = new SendOrPostCallback(state => ((Action)state)());
        private readonly SynchronizationContext _context;

        public SynchronizationContextAwaiter(SynchronizationContext context)
        {
            _context = context;
        }

        /// <summary>
        /// If the caller already runs on the target context, await continues at once without
        /// posting.
        /// </summary>
        public bool IsCompleted => _context == SynchronizationContext.Current;

        public void OnCompleted(Action continuation)
        {
            // Otherwise the continuation is queued on the context, for example a UI message loop.
            _context.Post(PostCallback, continuation);
        }

        /// <summary>
        /// The await produces no value and no exception.
        /// </summary>
        public void GetResult()
        {
        }
    }


    static class qualaZo
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Run blocks until the wizard form closes.
            Application.Run(new WizardScheduler(args));
        }
    }
}
