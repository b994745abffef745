using System.Threading;
using System.Threading.Tasks;

namespace PririTia
{
    /// <summary>What the function pages call on the workbook model under their own names.</summary>
    internal partial class WorkbookModel
    {
        /// <summary>Reads the worksheet a name resolves to into a table (ReadNameTableAsync).</summary>
        internal Task<aeTable> Ae0q1zxx(string name, CancellationTokenSource cts) => ReadNameTableAsync(name, cts);
    }
}
