using System.Threading;
using System.Threading.Tasks;

namespace PririTia
{
    /// <summary>
    /// The date settings of a connector step under the names the connectors call them
    /// (brabeBex, cyraRa: Pane.Aejwz3v, Pane.AeJg2xY), beside Ae6j4x3wq (the start
    /// date): the end date and the date-range adjustment WorkbookPane.DateRange.cs writes under readable names.
    /// </summary>
    public partial class WorkbookPane
    {
        internal Task<string?> Aejwz3v(string format, CancellationTokenSource cts) => GetEndDateTextAsync(format, cts);

        internal void AeJg2xY(ref string startText, ref string endText, string format) => AdjustDateRange(ref startText, ref endText, format);
    }
}
