using System.Threading;
using System.Threading.Tasks;

namespace PririTia
{
    /// <summary>
    /// Members the pane's command handler (WorkbookPane.CommandHandler.cs, AejqwUb) uses and that nothing declares.
    /// </summary>
    public partial class WorkbookPane
    {
        /// <summary>
        /// The pane itself, under the names the handler clears it by before each run: where
        /// WorkbookPane.CommandHandler.cs clears AeMh0i or AeAEYj, every other copy's handler clears the pane (Clear();
        /// AeKy5gY.16.cs, Aek6wZv.20.cs, AekBvg.16.cs: this.Clear()).
        /// </summary>
        private WorkbookPane AeMh0i => this;
        private WorkbookPane AeAEYj => this;

        /// <summary>
        /// Runs every stored macro of the workbook, as Aeb0gj refreshes every stored query (the
        /// handler's refresh runs both, the queries first): reloads the macros, then runs each
        /// (AeJzkz). Returns null when none failed, else the failures one a line ("!" + macro +
        /// g[474] + message); stops at the first failure unless continueOnError.
        /// </summary>
        internal async Task<string> Ae1yg5k(bool continueOnError, CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return null;
            }
            string errorMessage = null;
            await Ae7jb3gq.ReloadMacrosAsync(cts);
            foreach (string macroName in Ae7jb3gq.Aeqqyw())
            {
                if (cts.IsCancellationRequested)
                {
                    break;
                }
                Ae5vj1jK.AeJ3y3jJ(aeCore.g[317] + macroName);
                Clear();
                string result = await AeJzkz(macroName, cts);
                if (cts.IsCancellationRequested)
                {
                    result = aeCore.g[48];
                }
                if (!string.IsNullOrEmpty(result))
                {
                    if (!string.IsNullOrEmpty(errorMessage))
                    {
                        errorMessage += System.Environment.NewLine;
                    }
                    errorMessage += "!" + macroName + aeCore.g[474] + result;
                    if (!continueOnError)
                    {
                        break;
                    }
                }
                await Task.Delay(50);
            }
            return errorMessage;
        }
    }
}
