/*
 * Async members of the partial class AeKy5gY that return early when the token source is already
 * cancelled, and that await raldaDex.Aekz3bz whenever raldaDex.AeXVb0y is false before continuing.
 * AeQetS and AekvU both pass raldaDex.g[147] to Ae4vQb when Aeg0q is null or empty. Otherwise they
 * clear AeKxGB, pass an empty string to Ae4vQb, do their work, call Ae7qB8ky and set Aeyjw to -1.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia
{
    public partial class AeKy5gY : INotifyPropertyChanged
    {
        /// <summary>
        /// Returns null when cancelled or when Ae0j7bb4y is null; getColVals picks AekJ5w over
        /// Ae8ww7k, both called with false and the same token source.
        /// </summary>
        public async Task<string> AeQyqn5(CancellationTokenSource cts, bool getColVals = false)
        {
            if (cts.IsCancellationRequested)
                return null;

            string t = null;
            if (this.Ae0j7bb4y != null)
            {
                if (!raldaDex.AeXVb0y) await raldaDex.Aekz3bz;

                t = getColVals ? await this.Ae0j7bb4y.AekJ5w(false, cts) : await this.Ae0j7bb4y.Ae8ww7k(false, cts);
            }

            return t;
        }

        public async Task AeQetS(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return;

            if (string.IsNullOrEmpty(this.Aeg0q))
                this.Ae4vQb(raldaDex.g[147]);
            else
            {
                this.AeKxGB = false;

                this.Ae4vQb(string.Empty);
                // Aeq7z8zG completes before Ae7qB8ky starts, and the raldaDex wait follows both
                // before AeqxZ5g receives Aej7z6gw.
                await this.Ae0j7bb4y.Aeq7z8zG(this.Aej7z6gw, cts);
                await this.Ae7qB8ky(cts);

                if (!raldaDex.AeXVb0y) await raldaDex.Aekz3bz;
                this.AeqxZ5g(this.Aej7z6gw);

                this.Aeyjw = -1;
            }
        }

        public async Task AekvU(CancellationTokenSource cts)
        {
            string t = null;
            
            if (cts.IsCancellationRequested)
                return;

            if (!raldaDex.AeXVb0y) await raldaDex.Aekz3bz;

            if (string.IsNullOrEmpty(this.Aeg0q))
                this.Ae4vQb(raldaDex.g[147]);
            else
            {
                this.AeKxGB = false;

                this.Ae4vQb(string.Empty);

                List<int> cols = this.Aeq7q();
                t = await this.Ae5b4v(cols, cts);
                if (!raldaDex.AeXVb0y) await raldaDex.Aekz3bz;
                this.Aeyjw = -1;

                // A non-empty result from Ae5b4v replaces the empty string given to Ae4vQb above;
                // a null or empty result leaves it in place.
                if (!string.IsNullOrEmpty(t))
                {
                    this.Ae4vQb(t);
                }

                await this.Ae7qB8ky(cts);
                if (!raldaDex.AeXVb0y) await raldaDex.Aekz3bz;
                this.Aez();
            }
        }

        public async Task<int> AejYzz()
        {
            if (!raldaDex.AeXVb0y) await raldaDex.Aekz3bz;
            // Ae6y runs only after the same raldaDex wait the other members use.
            return this.Ae6y();
        }
    }
}
