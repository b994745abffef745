/*
 * Runs one cancellable async step: with AeGZ non-empty, it sends Ae1q5q's value through AeXV,
 * shows any reply via Ae7kg0w, then awaits Ae6q1v6g1b and calls Aez.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia
{
    public partial class Aek3bw1q : INotifyPropertyChanged
    {
		 private async Task AeXXm1llU2(System.Threading.CancellationTokenSource cts)
        {
            // Cancellation is checked only here; the later awaited calls receive cts themselves.
            if (cts.IsCancellationRequested) return;

            // Work after each await returns to the main thread context before touching members.
            if (!aeCore.IsOnMainThread) await AsyncHelpers.GetAwaiter(aeCore.MainThreadContext);

            if (string.IsNullOrEmpty(AeGZ))
            {
                Ae7kg0w(aeCore.g[143]);
                return;
            }

            Ae5k1jG9v = false;

            Ae7kg0w(string.Empty);

            var reply = await AeXV(Ae1q5q(), cts);

            if (!aeCore.IsOnMainThread) await AsyncHelpers.GetAwaiter(aeCore.MainThreadContext);

            Ae3y1zK = -1;

            if (!string.IsNullOrEmpty(reply))
                Ae7kg0w(reply);

            await Task.Delay(45);

            await Ae6q1v6g1b(cts);

            if (!aeCore.IsOnMainThread) await AsyncHelpers.GetAwaiter(aeCore.MainThreadContext);

            Aez();
        }
    }
}
