using System;
using System.Threading;

namespace PririTia
{
    /// <summary>
    /// A cancellation scope for one pane operation: AebQxk is a source linked to the one it was
    /// made from (the add-in's or a popup's), so cancelling either stops the operation, and
    /// disposing the scope releases the linked source. Made with no parent, it is a source of its
    /// own.
    /// </summary>
    internal sealed class AeKkv6k : IDisposable
    {
        internal CancellationTokenSource AebQxk { get; }

        internal AeKkv6k(CancellationTokenSource parent)
        {
            AebQxk = parent == null ? new CancellationTokenSource() : CancellationTokenSource.CreateLinkedTokenSource(parent.Token);
        }

        public void Dispose()
        {
            AebQxk.Dispose();
        }
    }
}
