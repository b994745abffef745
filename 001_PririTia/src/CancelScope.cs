// aeCore.4.cs, left as it is because it holds the licence check, opens this scope as AeKkv6k.
global using AeKkv6k = PririTia.CancelScope;
using System;
using System.Threading.Tasks;
using System.Threading;
using Microsoft.AspNetCore.Components.Forms;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor;

namespace PririTia
{
    /// <summary>
    /// Links a child cancellation source to the caller's source for the scope's lifetime and
    /// publishes the child as raldaDex.Ae5vj1jK.ScopeSource. The parent is compared by reference
    /// with Ae5vj1jK.AekzwG and Ae5vj1jK.Ae4xKkQ, which get extra shared-state handling on entry
    /// and on Dispose.
    /// </summary>
    internal class CancelScope : IDisposable
    {
        private CancellationTokenSource? parentSource;
        /// <summary>
        /// Linked child: it is cancelled when the parent is or when Dispose runs, and cancelling it
        /// never cancels the parent.
        /// </summary>
        internal CancellationTokenSource? AebQxk;
        internal CancelScope(CancellationTokenSource? cts)
        {
            parentSource = cts;
            AebQxk = CancellationTokenSource.CreateLinkedTokenSource(parentSource.Token);
            raldaDex.Ae5vj1jK.ScopeSource = AebQxk;
            
            // Both branches set Aexgq6y, which Dispose clears for the same parent. Only AekzwG
            // also calls Ae8j4kV0y(true) and starts the loop, paired with Ae8j4kV0y(false) in
            // Dispose and at the loop's end.
            if (parentSource == raldaDex.Ae5vj1jK.AekzwG)
            {
                raldaDex.Ae5vj1jK.Aexgq6y = true;
                raldaDex.Ae5vj1jK.Ae8j4kV0y(true);
                StartBackgroundLoop(AebQxk.Token);
            }
            else if (parentSource == raldaDex.Ae5vj1jK.Ae4xKkQ)
            {
                raldaDex.Ae5vj1jK.Aexgq6y = true;
            }
            if (parentSource.IsCancellationRequested)
            {
                AebQxk.Cancel();
            }
        }
        /// <summary>
        /// The child and the shared state are handled in separate try blocks, so an exception from
        /// the first still lets the second restore Ae5vj1jK.
        /// </summary>
        public void Dispose()
        {
            try
            {                
                if(!AebQxk.IsCancellationRequested)
                {
                    // Cancelling before disposing ends the StartBackgroundLoop loop, whose delay
                    // observes this token.
                    AebQxk.Cancel();            
                }                
                AebQxk.Dispose();                
            }
            catch
            {
            }
            try
            {                
                if (parentSource == raldaDex.Ae5vj1jK.AekzwG)
                {
                    raldaDex.Ae5vj1jK.Aexgq6y = false;
                    // A cancelled shared parent is swapped for a new source linked to Ae1vJjy, so
                    // scopes created later on AekzwG do not start already cancelled.
                    if(raldaDex.Ae5vj1jK.AekzwG.IsCancellationRequested)
                    {
                        raldaDex.Ae5vj1jK.AekzwG.Dispose();
                        raldaDex.Ae5vj1jK.AekzwG = CancellationTokenSource.CreateLinkedTokenSource(raldaDex.Ae1vJjy.Token);
                    }
                    raldaDex.Ae5vj1jK.ScopeSource = null;
                    raldaDex.Ae5vj1jK.Ae8j4kV0y(false);                    
                }
                else if (parentSource == raldaDex.Ae5vj1jK.Ae4xKkQ)
                {
                    raldaDex.Ae5vj1jK.Aexgq6y = false;
                    if(raldaDex.Ae5vj1jK.Ae4xKkQ.IsCancellationRequested)
                    {
                        raldaDex.Ae5vj1jK.Ae4xKkQ.Dispose();
                        raldaDex.Ae5vj1jK.Ae4xKkQ = CancellationTokenSource.CreateLinkedTokenSource(raldaDex.Ae1vJjy.Token);
                    }                    
                    raldaDex.Ae5vj1jK.ScopeSource = null;
                    raldaDex.Ae5vj1jK.Ae8j4kV0y(false);                    
                }
                else
                {
                    // For any other parent, ScopeSource is set back to that parent rather than
                    // cleared.
                    raldaDex.Ae5vj1jK.ScopeSource = parentSource;
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// The started task is not kept. Once a second, while raldaDex.OpenPopups is empty, it
        /// awaits AejKQX; cancelling the token makes the delay throw, and the empty catch turns
        /// that, or any exception from AejKQX, into the loop's exit.
        /// </summary>
        private void StartBackgroundLoop(CancellationToken token)
        {
            Task.Run(async () =>
            {
                try
                {
                    while (!token.IsCancellationRequested)
                    {
                        if(raldaDex.OpenPopups.Count == 0)
                        {
                            await raldaDex.Ae5vj1jK.AejKQX();
                        }
                        if(!token.IsCancellationRequested)
                        {
                            await Task.Delay(TimeSpan.FromSeconds(1), token);
                        }
                    }
                }
                catch { }
                // One last AejKQX runs unless AekzwG is cancelled; it is read at this moment, so
                // Dispose may already have replaced it.
                if(!raldaDex.Ae5vj1jK.AekzwG.IsCancellationRequested)
                {
                    await raldaDex.Ae5vj1jK.AejKQX();
                }
                raldaDex.Ae5vj1jK.Ae8j4kV0y(false);
                await Task.Delay(45);
                return;
            });
        }
    }
    /// <summary>
    /// Wraps a raw window handle in the Windows Forms IWin32Window interface, so the handle can be
    /// passed wherever that interface is expected.
    /// </summary>
    public class ArbitraryWindow : System.Windows.Forms.IWin32Window
    {
        public ArbitraryWindow(nint handle)
        { Handle = handle; }
        public nint Handle { get; private set; }
    }

}
