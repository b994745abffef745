using System.Collections.Generic;

namespace PririTia
{
    /// <summary>
    /// A stored query of the pane WorkbookPane (the main version's query definition; the copy Aek3bw1q
    /// holds the same as Ae3v6zBK). Each section is a list of script lines: Function (the source
    /// step), then Filter, Sort, Top and the pane's other sections ColumnOperations, Pivot, TextFile and
    /// Report. Name is the query's key (its output Sheet!Cell); ResultMessage carries the text a run
    /// of the query ended with (null on success).
    /// </summary>
    public class StoredQuery
    {
        internal string Name;
        internal List<string> Function = new List<string>();
        internal List<string> Filter = new List<string>();
        internal List<string> Sort = new List<string>();
        internal List<string> Top = new List<string>();
        internal List<string> ColumnOperations = new List<string>();
        internal List<string> Pivot = new List<string>();
        internal List<string> TextFile = new List<string>();
        internal List<string> Report = new List<string>();
        internal string ResultMessage;
    }
}
