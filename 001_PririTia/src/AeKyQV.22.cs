using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia
{
    public partial class AeKyQV : INotifyPropertyChanged
    {
        public async Task Ae6yq6V(CancellationTokenSource cts)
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

            string resultReg = await Aevz9y3g.AeQ1wZx(raldaDex.g[149], cts);

            // Any result other than "OK" skips the download but still waits below.
            if (resultReg == "OK")
            {
                // Reset toggle variable so that stream members are refreshed as contributor - the "not updated" status check function will still run
                Ae6y1z8y = -1;

                // Download all aeStream header and body files from registered collab folder
                await Ae2jBjj.Aey5b4w(AejZ6yq, cts);

                // Refresh stream headers to initiate "not updated" status checks
                List<string> list = Ae2jBjj.Ae2qq1xY();
                if (raldaDex.Ae2x1vZW != true)
                    await raldaDex.Ae6xGGQ;
                // Passes null when no headers exist.
                if (list.Count > 0)
                    AeQJy5w(list[0]);
                else
                    AeQJy5w(null);
            }

            if (raldaDex.Ae2x1vZW != true)
                await raldaDex.Ae6xGGQ;
        }


        /// <summary>
        /// Returns null both on success and on early cancellation; a non-null string is a message
        /// for the caller to show.
        /// </summary>
        public async Task<string> AeQ3j1z9y(List<int> AevZ8zX, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return null;

            if (raldaDex.Ae2x1vZW != true)
                await raldaDex.Ae6xGGQ;

            // An empty selection is reported before an empty bundle.
            if (AevZ8zX.Count < 1)
                return raldaDex.g[158];
            else if (Ae0j4wxg.Count < 1)
                return raldaDex.g[159];

            // Remove contributions from the bundle
            List<List<string>> bundleNew = new List<List<string>>();
            for (int i=0; i<Ae0j4wxg.Count; i++)
            {
                // Listed indices are positions in Ae0j4wxg; those entries are dropped and the rest
                // keep their order, so {1} on three entries keeps 0 and 2. Duplicate or
                // out-of-range indices change nothing.
                if (AevZ8zX.Contains(i) != true)
                {
                    bundleNew.Add(raldaDex.Clone(Ae0j4wxg[i]));
                }
            }

            // Retract the working data from the collab folder
            await Ae2jBjj.AeQ3j1z9y(AejZ6yq, bundleNew, cts);

            // Set collab folder back home as working folder
            await Ae2jBjj.AeWY2k(cts);

            // Check "not updated" status - doesn't matter now since the stream has been retracted - but still run it for the data update
            if (raldaDex.Ae2x1vZW != true)
                await raldaDex.Ae6xGGQ;
            AeQJy5w(AejZ6yq);

            return null;
        }
    }
}
