/*
 * Makes a SynchronizationContext awaitable, so that `await context` resumes the rest of the method
 * on that context. Awaiting a null context completes at once and stays on the current thread. Any
 * other context gets the continuation queued through Post.
 */
using Microsoft.Win32;
using Microsoft.Win32.TaskScheduler;
using System;
using System.Net.Mail;
using System.Threading;
using static PririTia.aeCore;

namespace PririTia
{
    public static class AsyncHelpers
    {
        public static SynchronizationContextAwaiter GetAwaiter(this SynchronizationContext context)
        {
            return new SynchronizationContextAwaiter(context);
        }
    }

    public class SynchronizationContextAwaiter : System.Runtime.CompilerServices.INotifyCompletion
    {
        private readonly SynchronizationContext syncContext;

        public SynchronizationContextAwaiter(SynchronizationContext syncContext)
        {
            this.syncContext = syncContext;
        }

        /// <summary>
        /// With no context there is nothing to switch to, so await skips OnCompleted and carries
        /// straight on.
        /// </summary>
        public bool IsCompleted => syncContext == null;

        public void OnCompleted(Action continuation)
        {
            if (syncContext != null)
            {
                // Post queues the continuation asynchronously on the context's thread rather than
                // running it on the caller's thread.
                syncContext.Post(_ => continuation(), null);
            }
            else
            {
                continuation(); // If no SynchronizationContext is available, execute directly
            }
        }

        public void GetResult()
        {
            // No exceptions expected, just a marker for synchronization
        }
    }
}
