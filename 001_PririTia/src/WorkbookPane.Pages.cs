using System.Collections.Generic;

namespace PririTia
{
    /// <summary>
    /// The pane's tables (NamedTables) under the names the function pages read them by, through their
    /// PopupWindow.
    /// </summary>
    public partial class WorkbookPane
    {
        internal Dictionary<string, aeTable> Scripts => NamedTables;
        internal Dictionary<string, aeTable> tables_ok => NamedTables;
        internal Dictionary<string, aeTable> AllTables => NamedTables;
        internal Dictionary<string, aeTable> Tables => NamedTables;
        internal Dictionary<string, aeTable> aeDBByTag => NamedTables;
    }
}
