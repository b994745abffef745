using System.Threading;

namespace PririTia
{
    /// <summary>
    /// Scope for one action of a page (see LinkedScope): the source linked to the caller's, under
    /// the name its callers use.
    /// </summary>
    internal class OperationScope : LinkedScope
    {
        internal OperationScope(CancellationTokenSource cts) : base(cts)
        {
        }

        internal CancellationTokenSource Token => linked;
    }
}
