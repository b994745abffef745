using System;
using System.Threading;

namespace PririTia
{
    /// <summary>
    /// The scope the pages of the other versions open around one action, as CancelScope does for the
    /// main version's pages: a token source linked to the caller's, already cancelled when the
    /// caller's is, and cancelled and released when the scope ends. The scope types below
    /// (BusyScope, CancellationScope, …) hand it out under the names their callers use.
    /// </summary>
    internal abstract class LinkedScope : IDisposable
    {
        protected readonly CancellationTokenSource linked;

        protected LinkedScope(CancellationTokenSource cts)
        {
            // The parent must not be null, since its Token is read right away (as in CancelScope).
            linked = CancellationTokenSource.CreateLinkedTokenSource(cts.Token);
            if (cts.IsCancellationRequested)
            {
                linked.Cancel();
            }
        }

        /// <summary>
        /// For callers that hold only the token of their source.
        /// </summary>
        protected LinkedScope(CancellationToken token)
        {
            linked = CancellationTokenSource.CreateLinkedTokenSource(token);
        }

        public void Dispose()
        {
            try
            {
                if (!linked.IsCancellationRequested)
                {
                    linked.Cancel();
                }
                linked.Dispose();
            }
            catch
            {
            }
        }
    }
}
