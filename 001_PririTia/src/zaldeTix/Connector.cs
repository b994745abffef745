using System.Collections.Generic;

namespace PririTia.zaldeTix
{
    /// <summary>
    /// The YouTube Analytics connector's part that its report page reads. The connector itself
    /// (the editor entry that opens the page and the report run) is not in the source.
    /// </summary>
    internal static class Connector
    {
        /// <summary>
        /// Argument lines of the step being edited, read by the report page when it opens (as
        /// Connector.Ae3j2qZZ in the sibling connectors); the lines the account store keeps for
        /// the page (Ae7xgWv.AekJw2g).
        /// </summary>
        internal static List<string> AeJzXx
        {
            get => Ae7xgWv.AekJw2g;
            set => Ae7xgWv.AekJw2g = value ?? new List<string>();
        }
    }
}
