using System.Threading;

namespace PririTia
{
    /// <summary>
    /// Scope for one action of a page (see LinkedScope): the source linked to the caller's, under
    /// the name its callers use.
    /// </summary>
    internal class PageActionScope : LinkedScope
    {
        internal PageActionScope(CancellationTokenSource cts) : base(cts)
        {
        }

        internal CancellationTokenSource Ae6vGJ3g => linked;
    }
}
