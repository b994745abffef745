/*
 * Reads and changes the workbook by queuing small helper objects onto Excel's macro thread through
 * ExcelAsyncUtil.QueueAsMacro. Each async method builds a helper, gives it an AsyncAutoResetEvent,
 * and waits on that event until the helper's callback sets it. Before touching sheet state, the
 * methods wait on raldaDex.Aek3zyz unless raldaDex.AexVY1g is already true.
 */
using ExcelDna.Integration;
using ExcelDna.IntelliSense;
using Microsoft.Office.Interop.Excel;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Management;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;

// =========================================================================

namespace PririTia
{
    partial class AeKqzz
    {
        private sealed partial class jh
        {
            /// <summary>
            /// Runs as a queued macro. It reads one cell and stores it in value: null stays null, a
            /// DateTime is formatted with Ae6kQY3x, a string is kept as is, and anything else uses
            /// ToString.
            /// </summary>
            internal void gsp()
            {
                // Any failure is swallowed and value keeps whatever it held before.
                try
                {
                    Worksheet Aej7vo = null;
                    // A missing sheet name makes the indexer throw, so the result falls back to
                    // null and no cell is read.
                    try { Aej7vo = (Worksheet)gso.Ae1jW0gg.Worksheets[AeKz1g9z]; }
                        catch { Aej7vo = null; }

                    if (Aej7vo != null)
                    {
                        // Turns AeBqJq into a column (c2) and a row (nd). Cells takes the row
                        // first.
                        raldaDex.Ae0q3kXk(AeBqJq, out int c2, out int nd);
                        dynamic Aerv9y1xV = Aej7vo.Cells[nd, c2];
                        if (Aerv9y1xV.Value is null) { value = null; }
                        else if (Aerv9y1xV.Value is DateTime) { value = Aerv9y1xV.Value.ToString(Ae6kQY3x); }
                        else if (Aerv9y1xV.Value is string) { value = Aerv9y1xV.Value; }
                        else { value = Aerv9y1xV.Value.ToString(); }
                    }
                }
                catch { }
                // Set runs on every path so the waiting task never hangs.
                are.Set();
            }
        }

        async Task<string> RemoveMacro(string Aek2bqJ, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return null;
            if (string.IsNullOrEmpty(Aek2bqJ)) return null;

            if (!raldaDex.AexVY1g) { await raldaDex.Aek3zyz; }

            // The rows are fetched before the key is removed, so they still reflect the entry
            // being dropped.
            List<int> rows = await AeBB(Aek2bqJ, cts);
            if (Aej1q8qV.ContainsKey(Aek2bqJ)) { Aej1q8qV.Remove(Aek2bqJ); }

            if (Aej1q8qV.Count > 0)
            {
                // Deleting from the highest row down keeps the indexes of the rows still waiting
                // valid. For rows 3 and 7, row 7 goes first, so row 3 has not moved.
                rows.Sort();
                rows.Reverse();
                foreach (int row in rows) { await AeQQb("ᴁ PririTia Macros", row, cts); }
            }
            else
            {
                // With no entries left, the whole sheet name is passed to AeKX1y instead.
                await AeKX1y("ᴁ PririTia Macros", cts);
            }

            await Ae3g4z2q(cts);
            return null;
        }

        async Task<string> ResetState(CancellationTokenSource cts)
        {
            iw macro = new iw();
            macro.grs = this;
            if (cts.IsCancellationRequested) return null;

            macro.err = null;
            if (!raldaDex.AexVY1g) { await raldaDex.Aek3zyz; }

            Ae1kK1qQ = null;
            Ae7x6yv9x = null;
            Ae2xQ3k0g.Clear();
            Aej6yzX.Clear();

            macro.are = new AsyncAutoResetEvent(false);
            ExcelAsyncUtil.QueueAsMacro(macro.grt);
            // Cancelling the token ends the wait with an OperationCanceledException, not a null
            // result.
            await macro.are.WaitAsync(cts.Token);
            return macro.err;
        }

        async Task<string> AeApfu(string Aekxk9w, bool Aeb3xz3w, string AeK0zx1w, bool Aevzjx, bool Ae8k7b3xX, bool Ae0xz6yV, bool AeXq7jw, aeTable AevQGy, bool Aekjx2b, bool Ae7k1yK8g, bool AeXJkK, string Ae8x3qq4q, bool Ae0kqQB, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested) return null;

            string Ae6xZm = await AeQ3xb(Aekxk9w, cts);
            // Falls back to the original text when the lookup yields nothing.
            if (string.IsNullOrEmpty(Ae6xZm)) { Ae6xZm = Aekxk9w; }
            string value = null;

            if (!raldaDex.AexVY1g) { await raldaDex.Aek3zyz; }
            // A thrown error is returned to the caller as a string starting with "!Exception".
            try { value = await Aew5wq(Aeb3xz3w, Ae6xZm, AeK0zx1w, Aevzjx, Ae8k7b3xX, Ae0xz6yV, AeXq7jw, AevQGy, Aekjx2b, Ae7k1yK8g, AeXJkK, Ae8x3qq4q, Ae0kqQB, cts); } catch (Exception err) { value = "!Exception " + raldaDex.g[1302] + raldaDex.Aekbg1g + err?.Message; }
            return value;
        }

        async Task<List<int>> AeBB(string Aek2bqJ, CancellationTokenSource cts)
        {
            ik macro = new ik();
            macro.gqz = this;
            macro.Aek2bqJ = Aek2bqJ;
            macro.AejyK2v = new List<int>();
            macro.are = new AsyncAutoResetEvent(false);
            ExcelAsyncUtil.QueueAsMacro(macro.gra);
            await macro.are.WaitAsync(cts.Token);
            // The list is filled by gra on the macro thread before the event is set.
            return macro.AejyK2v;
        }
    }
}
