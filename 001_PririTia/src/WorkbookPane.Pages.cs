using System.Collections.Generic;

namespace PririTia
{
    /// <summary>
    /// The pane's tables (Ae5kkXx) under the names the function pages read them by, through their
    /// PopupWindow.
    /// </summary>
    public partial class WorkbookPane
    {
        internal Dictionary<string, aeTable> Scripts => Ae5kkXx;
        internal Dictionary<string, aeTable> tables_ok => Ae5kkXx;
        internal Dictionary<string, aeTable> AllTables => Ae5kkXx;
        internal Dictionary<string, aeTable> Tables => Ae5kkXx;
        internal Dictionary<string, aeTable> aeDBByTag => Ae5kkXx;
    }
}
