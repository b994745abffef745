using System.Threading;

namespace PririTia
{
    /// <summary>
    /// Scope for one action of a page (see LinkedScope): the source linked to the caller's, under
    /// the names its callers use.
    /// </summary>
    internal class BusyScope : LinkedScope
    {
        internal BusyScope(CancellationTokenSource cts) : base(cts)
        {
        }

        internal CancellationTokenSource Token => linked;

        internal CancellationTokenSource Key => linked;
    }
}
