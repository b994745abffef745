using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia.cyraRa
{
    internal partial class Connector
    {
        #region the engine's editor entry

        /// <summary>
        /// Editor entry of the engine's connector step (WorkbookPane.RunConnectorMethod calls OpenEditor on
        /// every connector): this connector's editor chooser is DoWork, which finds the function
        /// in the step's lines, so the selector is not needed; the lines the chosen page or form
        /// gives back come back.
        /// </summary>
        public Task<List<string>> OpenEditor(string AeVY0kJ, List<string> stepLines, CancellationTokenSource cts) => DoWork(stepLines, cts);

        #endregion
    }
}
