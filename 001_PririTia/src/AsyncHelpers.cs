using System;
using System.Runtime.CompilerServices;
using System.Threading;

namespace PririTia
{
    /// <summary>
    /// Makes a SynchronizationContext awaitable ("await raldaDex.Ae6k6q7zK" returns to the add-in's
    /// context): the continuation is posted to the context unless the code already runs on it.
    /// </summary>
    internal static class AsyncHelpers
    {
        internal static SynchronizationContextAwaiter GetAwaiter(this SynchronizationContext context) => new SynchronizationContextAwaiter(context);
    }

    internal readonly struct SynchronizationContextAwaiter : INotifyCompletion
    {
        private readonly SynchronizationContext context;

        internal SynchronizationContextAwaiter(SynchronizationContext context)
        {
            this.context = context;
        }

        /// <summary>Complete at once without a context to go to, or when already on it.</summary>
        public bool IsCompleted => context == null || SynchronizationContext.Current == context;

        public void OnCompleted(Action continuation) => context.Post(state => ((Action)state)(), continuation);

        public void GetResult()
        {
        }
    }
}
