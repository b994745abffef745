/*
 * Async handlers on the partial class AeKyQV, each taking a CancellationTokenSource and returning
 * at once if cancellation is already requested. Most of them need AegZ to be non-empty, clear the
 * flag Aek3xQ9w and the message shown through Aek6g3w, and run one async operation on the indices
 * returned by Aeq6q. Whenever raldaDex.Ae2x1vZW is false they wait on raldaDex.Ae6xGGQ before
 * going on. Several end by setting Ae6y1z8y to -1 and calling Aeq9bQ1g.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.PivotView;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.IO.Compression;
using System.Threading;
using static PririTia.Constants;

namespace PririTia
{
    public partial class AeKyQV : INotifyPropertyChanged
    {
        /// <summary>
        /// Passes the indices from Aeq6q to AexV and shows any non-empty result. It then resets
        /// Ae6y1z8y, waits 45 ms, runs Aeq9bQ1g and finally calls Aez.
        /// </summary>
        private async Task AejDUF(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return;
            if (!raldaDex.Ae2x1vZW)
                await raldaDex.Ae6xGGQ;

            // When AegZ is empty, only the text at raldaDex.g[147] is shown and nothing else runs.
            if (string.IsNullOrEmpty(AegZ))
            {
                Aek6g3w(raldaDex.g[147]);
                return;
            }

            Aek3xQ9w = false;
            // The old message is cleared first, so after the operation only its own result is
            // visible.
            Aek6g3w(string.Empty);
            List<int> selected = Aeq6q();
            string message = await AexV(selected, cts);
            if (!raldaDex.Ae2x1vZW)
                await raldaDex.Ae6xGGQ;

            Ae6y1z8y = -1;
            if (!string.IsNullOrEmpty(message))
                Aek6g3w(message);

            await Task.Delay(45);
            await Aeq9bQ1g(cts);
            if (!raldaDex.Ae2x1vZW)
                await raldaDex.Ae6xGGQ;

            Aez();
        }

        /// <summary>
        /// Returns null if cancellation is already requested. If Ae0j4wxg is empty after Clear and
        /// AeQJy5w, it returns raldaDex.g[469] with source appended. A null output is still
        /// returned, but AeQXz6b receives raldaDex.g[109] in its place.
        /// </summary>
        public async Task<string> AeyO6Aai(string source, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return null;
            if (!raldaDex.Ae2x1vZW)
                await raldaDex.Ae6xGGQ;

            Clear();
            AeQJy5w(source);
            if (Ae0j4wxg.Count == 0)
                return raldaDex.g[469] + source;
            string output = await Ae4y4bY(cts);
            if (cts.IsCancellationRequested && string.IsNullOrEmpty(output))
                output = raldaDex.g[48];
            AeQXz6b(output ?? raldaDex.g[109]);
            return output;
        }

        /// <summary>
        /// Returns null on success, or raldaDex.g[158] or g[160] when there are no indices or no
        /// rows. Rows are taken in Ae0j4wxg order and each is cloned, so duplicate or out-of-range
        /// indices add nothing. For example, {2,0} over three rows exports row 0, then row 2.
        /// </summary>
        internal async Task<string> AeysYKz(List<int> indices, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return null;
            if (!raldaDex.Ae2x1vZW)
                await raldaDex.Ae6xGGQ;

            if (indices.Count < 1)
                return raldaDex.g[158];
            if (Ae0j4wxg.Count < 1)
                return raldaDex.g[160];
            List<List<string>> opened = new List<List<string>>();
            for (int i = 0; i < Ae0j4wxg.Count; i++)
            {
                if (indices.Contains(i))
                    opened.Add(raldaDex.Clone(Ae0j4wxg[i]));
            }
            // Writes a header line, then one line per item. An embedded newline becomes the
            // literal characters \r\n, so each item stays on a single line.
            string expor_str = raldaDex.g[161] + Environment.NewLine;
            foreach (List<string> v in opened)
                foreach (string item in v)
                    expor_str += item.Replace(Environment.NewLine, "\\r\\n") + Environment.NewLine;

            await raldaDex.Ae4q5k6zQ(expor_str, cts);
            if (!raldaDex.Ae2x1vZW)
                await raldaDex.Ae6xGGQ;

            return null;
        }

        /// <summary>
        /// Like AejDUF, but it calls AeqqX, sets Ae8jY even after showing a message, and does not
        /// refresh.
        /// </summary>
        async Task AejoVp(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return;
            if (!raldaDex.Ae2x1vZW)
                await raldaDex.Ae6xGGQ;

            if (string.IsNullOrEmpty(AegZ))
            {
                Aek6g3w(raldaDex.g[147]);
                return;
            }

            Aek3xQ9w = false;
            Aek6g3w(string.Empty);
            List<int> selected = Aeq6q();
            string opened = await AeqqX(selected, cts);
            if (!raldaDex.Ae2x1vZW)
                await raldaDex.Ae6xGGQ;

            if (!string.IsNullOrEmpty(opened))
                Aek6g3w(opened);

            Ae8jY = true;
        }

        /// <summary>
        /// This handler checks AegZ before the readiness wait. It marks as selected each row of
        /// AeqZ0q3v whose index Ae2kj returns below its count. Any exception is discarded, so
        /// Aeq9bQ1g still runs.
        /// </summary>
        async Task AexqkgK(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return;
            if (string.IsNullOrEmpty(AegZ))
            {
                Aek6g3w(raldaDex.g[147]);
                return;
            }
            if (!raldaDex.Ae2x1vZW)
                await raldaDex.Ae6xGGQ;

            Aek3xQ9w = false;
            Aek6g3w(string.Empty);
            List<int> opened = await Ae2kj(Aeq6q(), cts);
            Ae6y1z8y = -1;
            try
            {
                foreach (int i in opened)
                {
                    if (i < AeqZ0q3v.Count)
                        AeqZ0q3v[i].IsSelected = true;
                }
            }
            catch { }
            await Aeq9bQ1g(cts);
            if (!raldaDex.Ae2x1vZW)
                await raldaDex.Ae6xGGQ;

            Aez();
        }

        /// <summary>
        /// Runs Ae2jBjj.Ae2gWk on AejZ6yq and refreshes, then reloads AejZ6yq through AeQJy5w.
        /// </summary>
        async Task AehVJ(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return;
            if (string.IsNullOrEmpty(AegZ))
            {
                Aek6g3w(raldaDex.g[147]);
                return;
            }

            Aek3xQ9w = false;
            Aek6g3w(string.Empty);
            await Ae2jBjj.Ae2gWk(AejZ6yq, cts);
            await Aeq9bQ1g(cts);
            if (!raldaDex.Ae2x1vZW)
                await raldaDex.Ae6xGGQ;

            AeQJy5w(AejZ6yq);
            Ae6y1z8y = -1;
        }
    }
}
