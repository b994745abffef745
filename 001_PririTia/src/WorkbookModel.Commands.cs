using System.Threading;
using System.Threading.Tasks;

namespace PririTia
{
    /// <summary>
    /// The model's member the pane's command handler (WorkbookPane.CommandHandler.cs) calls and that nothing declares.
    /// </summary>
    internal partial class WorkbookModel
    {
        /// <summary>
        /// Shows the add-in's sheets when the queries or macros sheet is hidden, else hides them
        /// (ToggleAddInSheets; its twin is AeKqzz.AegJw, which the twin handler Aek6wZv.20.cs calls
        /// at this place).
        /// </summary>
        internal Task AeGxB(CancellationTokenSource cts) => ToggleAddInSheets(cts);
    }
}
