using System.Threading;

namespace PririTia
{
    /// <summary>
    /// Scope for one action of a page (see LinkedScope): the source linked to the caller's, under
    /// the names its callers use.
    /// </summary>
    internal class CancellationScope : LinkedScope
    {
        internal CancellationScope(CancellationTokenSource cts) : base(cts)
        {
        }

        internal CancellationScope(CancellationToken token) : base(token)
        {
        }

        internal CancellationTokenSource cancellationTokenSource => linked;

        internal CancellationTokenSource Cancellation => linked;

        internal CancellationTokenSource Token => linked;

        internal CancellationTokenSource cts => linked;

        internal CancellationTokenSource oauthCancel => linked;
    }
}
