/*
 * Async handlers on the partial Aek3bw1q class run table actions through Aej7vwX and then update
 * state. All of them except Ae3mNQ1f first check a cancellation source or a guard. Each does its
 * work, then switches back to aeCore.MainThreadContext before touching shared fields and calling
 * Aeqjb9v or Aez. Ae3mNQ1f runs a named Excel macro and stores the parsed output in Ae9kjWb.
 * Aeo9CR either switches to AeGZ, or, when AeGZ equals AeJgv3b, asks for a name and creates an
 * empty table under it. Aef5RQEDIT rewrites Aej5z7kB, keeping only the unselected rows.
 */
using ExcelDna.Integration;
using Microsoft.Office.Interop.Excel;
using Application = Microsoft.Office.Interop.Excel.Application;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using DialogResult = System.Windows.Forms.DialogResult;

namespace PririTia
{
    public partial class Aek3bw1q : INotifyPropertyChanged
    {
        private async Task Ae35u8o6z(CancellationTokenSource cts)
        {
            // A source that is already cancelled ends the call before any field changes.
            if (cts.IsCancellationRequested) return;

            // With AeGZ null or empty, the call only passes aeCore.g[143] to Ae7kg0w and leaves
            // Ae5k1jG9v untouched.
            if (string.IsNullOrEmpty(AeGZ))
            {
                Ae7kg0w(aeCore.g[143]);
                return;
            }
            Ae5k1jG9v = false;
            Ae7kg0w(string.Empty);
            string AeHGMT = await Aej7vwX.AegWX(Aej5z7kB, cts);

            // AegWX on Aej5z7kB is awaited to completion before Ae6q1v6g1b starts.
            await Ae6q1v6g1b(cts);

            // The awaits above may resume off the main thread, so it switches back before Aeqjb9v
            // and the Ae3y1zK reset.
            if (!aeCore.IsOnMainThread) { await aeCore.MainThreadContext; }
            Aeqjb9v(Aej5z7kB);
            Ae3y1zK = -1;
        }

        private async Task Ae35u8o6zEDIT(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return;

            if (string.IsNullOrEmpty(AeGZ))
            {
                Ae7kg0w(aeCore.g[143]);
                return;
            }
            Ae5k1jG9v = false;
            Ae7kg0w(string.Empty);

            // Indices from Ae1q5q go to Aeb5y, and the indices it returns are marked selected
            // again below.
            List<int> AeYM7Y = Ae1q5q();
            List<int> result = await Aeb5y(AeYM7Y, cts);

            if (!aeCore.IsOnMainThread) { await aeCore.MainThreadContext; }
            Ae3y1zK = -1;
            try
            {
                // Indices at or beyond AeQZq0j.Count are skipped; for result {0, 5} with 3 items,
                // only item 0 is selected. Any exception ends the loop silently, leaving later
                // indices unmarked.
                foreach (int AeTmGU in result) { if (AeTmGU < AeQZq0j.Count) AeQZq0j[AeTmGU].IsSelected = true; }
            }
            catch
            {
            }
            await Ae6q1v6g1b(cts);


            if (!aeCore.IsOnMainThread) { await aeCore.MainThreadContext; }

            Aez();
        }

        private async Task<string> Ae3mNQ1f(string Aexbjq)
        {
            string result = null;
            try
            {
                await Task.Delay(45);

                // The Excel object model is only called after switching to the main thread.
                if (!aeCore.IsOnMainThread) { await aeCore.MainThreadContext; }

                Application AeJyjj = (Application)ExcelDnaUtil.Application;

                // The return text of the macro named Aexbjq is parsed by aeCore.Ae9jBG3v and
                // stored under the fixed key.
                string AeJs2H = AeJyjj.Run(Aexbjq);
                aeTable NewCSV = aeCore.Ae9jBG3v(AeJs2H);
                Ae9kjWb["ᴁ Current Table"] = NewCSV;

                await Task.Delay(45);
            }
            catch (Exception ex)
            {
                // Failures come back as text prefixed with !Exception instead of being thrown;
                // success leaves result null.
                result = $"!Exception {ex?.Message}";
            }
            // A result starting with aeCore.g[103] becomes null, the same value returned on
            // success.
            if (result != null && result.StartsWith(aeCore.g[103]))
            {
                result = null;
            }
            return result;
        }

        private async void Aeo9CR()
        {
            // Awaiting the delay hands control back to the caller before any work below runs.
            await Task.Delay(1);

            if (AeV3zk2j.Ae7xYWx) return;

            try
            {
                Ae7kg0w(null);
                // Nothing happens when AeGZ is null or already equals Aej5z7kB.
                if (AeGZ == null || AeGZ == Aej5z7kB) return;

                var AeBtXA = AeGZ;
                // Any AeGZ other than AeJgv3b is switched to directly; only AeJgv3b leads to the
                // naming dialog.
                if (AeBtXA != AeJgv3b)
                {
                    AeV3zk2j.Ae8jBqQ(aeCore.g[113] + AeBtXA);
                }
                else
                {
                    AeV3zk2j.Ae8jBqQ(aeCore.g[110]);
                    if (!aeCore.AeV3zk2j.AeXGVK.IsCancellationRequested)
                    {
                        try
                        {
                            using (var AeFBXT = new PageActionScope(AeV3zk2j.AeXGVK))
                            {
                                await Ae6q1v6g1b(AeFBXT.Ae6vGJ3g);

                                string AeHGMT = null;

                                var dialog = new RenameDialog(null);
                                dialog.ShowDialog();
                                if (dialog.DialogResult == DialogResult.OK)
                                {
                                    AeHGMT = dialog.EnteredName();

                                    // An empty entry falls back to Aej7vwX.AeJ3kzb.
                                    if (string.IsNullOrEmpty(AeHGMT))
                                        AeHGMT = Aej7vwX.AeJ3kzb;

                                    // When AeQkJg returns true, AeJYXq is called and the target
                                    // reverts to Aej5z7kB. Otherwise AeQqGB gets an empty row list
                                    // and Ae4wYq is awaited before the new name becomes the
                                    // target.
                                    if (Aej7vwX.AeQkJg(AeHGMT))
                                    {
                                        AeV3zk2j.AeJYXq(aeCore.g[111], aeCore.g[112]);
                                        AeBtXA = Aej5z7kB;
                                    }
                                    else
                                    {
                                        await Aej7vwX.AeQqGB(AeHGMT, new List<List<string>>(), AeFBXT.Ae6vGJ3g);
                                        await Aej7vwX.Ae4wYq(AeFBXT.Ae6vGJ3g);
                                        AeBtXA = AeHGMT;
                                    }
                                }
                                else
                                {
                                    // Cancelling the dialog keeps Aej5z7kB as the target.
                                    AeBtXA = Aej5z7kB;
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }

                // On cancellation or a swallowed exception, AeBtXA keeps its last value, which
                // Aeqjb9v then receives.
                if (!aeCore.IsOnMainThread) { await aeCore.MainThreadContext; }
                Aeqjb9v(AeBtXA);
            }
            catch
            {
                // swallow UI exceptions
            }
        }

        // DELETE SELECTED ROWS METHODS
        private async Task<string> Aef5RQEDIT(CancellationTokenSource cts, List<int> AeKGBK)
        {
            if (cts.IsCancellationRequested) return null;
            if (!aeCore.IsOnMainThread) { await aeCore.MainThreadContext; }

            // Empty AeKGBK returns aeCore.g[154] and empty Ae2jWzz returns aeCore.g[155]; null is
            // returned on success and on cancellation.
            if (AeKGBK.Count < 1) { return aeCore.g[154]; }
            if (Ae2jWzz.Count < 1) { return aeCore.g[155]; }

            var updatedRows = new List<List<string>>();

            // Each unselected row is cloned into the new list; for 4 rows and AeKGBK {1, 3}, rows
            // 0 and 2 remain. Out-of-range or duplicate indices change nothing.
            for (int i = 0; i < Ae2jWzz.Count; i++)
            {
                if (!AeKGBK.Contains(i)) // Keep rows that are NOT selected
                    updatedRows.Add(aeCore.Clone(Ae2jWzz[i]));
            }

            // AeQqGB receives the filtered rows for Aej5z7kB and Ae4wYq is awaited before Aeqjb9v
            // runs on the main thread.
            string AeHGMT = await Aej7vwX.AeQqGB(Aej5z7kB, updatedRows, cts);

            bool AeNW0s = await Aej7vwX.Ae4wYq(cts);

            if (!aeCore.IsOnMainThread) { await aeCore.MainThreadContext; }
            Aeqjb9v(Aej5z7kB);

            return null;
        }
    }
}
