using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.DropDowns;

namespace PririTia.Function
{
    /// <summary>
    /// The Quick Functions page's state and the steps its pieces call that nothing declares. The
    /// page edits the pane's query definition (EditedQuery): LoadQuery takes its lists when the page is
    /// first rendered, each stage (pivot, arrange, filter, sort/count, write) is parsed into the
    /// fields below and rebuilt from them, and OK hands the result back. The render tree
    /// (QuickFunctions.RenderTree) binds readable names; they are the same fields under the names the
    /// code-behind gives them.
    /// </summary>
    public partial class QuickFunctions
    {
        /// <summary>
        /// The status text the page starts with and returns to (the page's overview heading).
        /// </summary>
        private static string description = "Quick Functions for Quick Queries";

        /// <summary>
        /// The first entry of the pivot column list: no pivot. While it is chosen the pivot stage
        /// writes nothing and its options are hidden.
        /// </summary>
        private static readonly string NoPivotEntry = "(none)";

        [Inject] NavigationManager nm { get; set; }

        #region popup and query
        private string PageKey;
        private PopupWindow HostWindow;
        private List<string> StepLines = new List<string>();

        /// <summary>The table the query produced before the quick functions (a copy of the current table at load).</summary>
        private aeTable queryTable = new aeTable();
        /// <summary>The query's output cell (Sheet!Cell), its Name.</summary>
        private string outputCell;
        /// <summary>The text the last run ended with, null on success (the query's ResultMessage).</summary>
        private string lastError;

        // The query's sections, one script each (LoadQuery takes the query's own lists).
        private List<string> AebZB9q = new List<string>();
        private List<string> AeVJv1x = new List<string>();
        private List<string> Ae2v4bw5v = new List<string>();
        private List<string> Ae0bX4vV = new List<string>();
        private List<string> top = new List<string>();
        private List<string> Ae9jgZ0v = new List<string>();
        private List<string> AeJ1b8w1q = new List<string>();
        #endregion

        #region Fields behind the page's properties
        private bool AeV6jx2z;
        private string AeJx3zY = description;
        private bool Ae1xq3b3g;
        private bool Ae9kK0k5b;
        private bool Ae7xyW0j;
        private bool AeKwk2z;
        private bool AeKQZ5q;
        private bool Ae8qykZ;
        private bool Ae8qyx5z;
        private bool Ae2yq5w;
        private string AeJvB;
        private string[] AeqBq;
        private string Aekbb;
        private string AeQv4y;
        private string[] AeW6xB;
        private string Ae2xQb3k;
        private string Ae3xQx;
        private string AeqV8z;
        private string AeXQy;
        private string[] Ae7kBG;
        private string AejvK;
        private string AeqV6kB;
        private bool Ae3bqv = true;
        private string Ae4xkv7v;
        private bool AeWXK = true;
        private string[] AeBXz;
        private string Aek6bw;
        private string AeQ0yKv;
        private bool AeGK3y;
        private string AeJq1qQ;
        private string Ae2kzZV;
        #endregion

        #region lists
        // Table headers by position, as each stage read them.
        private SortedDictionary<int, string> AeqxwV = new SortedDictionary<int, string>();
        private SortedDictionary<int, string> AeQVXx = new SortedDictionary<int, string>();
        private SortedDictionary<int, string> AeQg8zX = new SortedDictionary<int, string>();

        // Pivot: column (with the no-pivot entry), value column, aggregation, columns kept.
        private ObservableCollection<string> AeG7gB = new ObservableCollection<string>();
        private ObservableCollection<string> AeQkVJ = new ObservableCollection<string>();
        private ObservableCollection<string> AeY8yX = new ObservableCollection<string>();
        private ObservableCollection<string> AeGZ5v = new ObservableCollection<string>();
        private SfListBox<string[], string> ListPivotKeepColumns;

        // Arrange: the columns in their new order.
        private ObservableCollection<string> Ae7jKZQ = new ObservableCollection<string>();
        private SfListBox<string[], string> Ae8jqZ9w;

        // Filter: columns, criteria of the chosen column, rules.
        private ObservableCollection<string> AeQqxJ = new ObservableCollection<string>();
        private ObservableCollection<string> Ae2ggv = new ObservableCollection<string>();
        private ObservableCollection<string> AeQ6bXG = new ObservableCollection<string>();
        private SfListBox<string[], string> Ae3q3k4zq;

        // Sort: columns and rules.
        private ObservableCollection<string> Aeq6kV5k = new ObservableCollection<string>();
        private ObservableCollection<string> AeJzXY = new ObservableCollection<string>();
        private SfListBox<string[], string> Ae0qyxq;

        /// <summary>
        /// Arrange by sort: the sort types and orders ParseArrangeList reads back (BuildArrangeList writes the order
        /// line only for descending, g[907], the same value a descending sort rule carries).
        /// </summary>
        private ObservableCollection<string> ArrangeFromColumns { get; } = new ObservableCollection<string>() { raldaDex.g[7239], raldaDex.g[5913], raldaDex.g[1461] };
        private ObservableCollection<string> ArrangeToColumns { get; } = new ObservableCollection<string>() { raldaDex.g[906], raldaDex.g[907] };

        /// <summary>The delimiters of a text file (those of the Write to Text File page that need no other input).</summary>
        private ObservableCollection<string> Delimiters { get; } = new ObservableCollection<string>() { raldaDex.g[751], raldaDex.g[752], raldaDex.g[750], raldaDex.g[753], raldaDex.g[755] };
        #endregion

        #region the render tree's names
        private string StatusStyle => AeKkQj;

        private bool PivotByName { get => AewVW; set => AewVW = value; }
        private ObservableCollection<string> PivotColumns => AeG7gB;
        private string PivotColumn { get => Aexk8y; set => Aexk8y = value; }
        private bool ShowPivotOptions => Ae7jzxV;
        private ObservableCollection<string> PivotKeepColumns => AeGZ5v;
        private string[] PivotKeepColumnsSelected { get => AeJjb; set => AeJjb = value; }
        private ObservableCollection<string> PivotValueColumns => AeQkVJ;
        private string PivotValueColumn { get => Aevy1v; set => Aevy1v = value; }
        private ObservableCollection<string> PivotAggregations => AeY8yX;
        private string PivotAggregation { get => Ae0jq1x; set => Ae0jq1x = value; }

        private string ArrangeMode { get => Ae0xBYk; set => Ae0xBYk = value; }
        private ObservableCollection<string> ArrangeColumns => Ae7jKZQ;
        private string[] ArrangeColumnsSelected { get => Ae0qz8q1w; set => Ae0qz8q1w = value; }
        private SfListBox<string[], string> ListArrangeColumns { get => Ae8jqZ9w; set => Ae8jqZ9w = value; }
        private string ArrangeFrom { get => Aek8q3v; set => Aek8q3v = value; }
        private string ArrangeTo { get => Ae9j7zk; set => Ae9j7zk = value; }

        private bool FilterByName { get => AeY5vv; set => AeY5vv = value; }
        private ObservableCollection<string> FilterColumns => AeQqxJ;
        private string FilterColumn { get => AekJ1x; set => AekJ1x = value; }
        private ObservableCollection<string> FilterCriteriaList => Ae2ggv;
        private string FilterCriteria { get => AexkV; set => AexkV = value; }
        private string FilterValue { get => AeQWwb; set => AeQWwb = value; }
        private string FilterMode { get => Ae8k2z1qz; set => Ae8k2z1qz = value; }
        private ObservableCollection<string> FilterRules => AeQ6bXG;
        private string[] FilterRulesSelected { get => AeVGZ; set => AeVGZ = value; }
        private SfListBox<string[], string> ListFilterRules { get => Ae3q3k4zq; set => Ae3q3k4zq = value; }

        private bool SortByName { get => AeG8wy; set => AeG8wy = value; }
        private ObservableCollection<string> SortColumns => Aeq6kV5k;
        private string SortColumn { get => Ae2v3yY; set => Ae2v3yY = value; }
        private ObservableCollection<string> SortRules => AeJzXY;
        private string[] SortRulesSelected { get => AeYgj; set => AeYgj = value; }
        private SfListBox<string[], string> ListSortRules { get => Ae0qyxq; set => Ae0qyxq = value; }
        private string MaxRows { get => AeJZ6yG; set => AeJZ6yG = value; }

        /// <summary>The Write tab chosen is the write mode: 0 worksheet, 1 append, 2 text file.</summary>
        private int WriteTabIndex { get => Ae2qByq; set => Ae2qByq = value; }
        private string ExistingData { get => AeJKxY; set => AeJKxY = value; }
        private bool NoHeaderRow { get => Aeq9q2j4x; set => Aeq9q2j4x = value; }
        private string MatchingRows { get => Ae2kzZV; set => Ae2kzZV = value; }
        private string FolderPath { get => Ae8j5zWq; set => Ae8j5zWq = value; }
        private string FileName { get => AeJ7kbv; set => AeJ7kbv = value; }
        private string Delimiter { get => Aey4bj; set => Aey4bj = value; }
        private string DateFormat { get => AeJZWz; set => AeJZWz = value; }

        #endregion

        /// <summary>
        /// The page loads the query once it is first shown (LoadQuery), as the other pages load their
        /// lines.
        /// </summary>
        protected override Task OnAfterRenderAsync(bool firstRender) => LoadQuery(firstRender);

        /// <summary>
        /// The columns kept by the pivot, in the order the list box shows them (the user may have
        /// dragged them); without the list box, the bound list.
        /// </summary>
        private async Task<List<string>> AeJJ4x()
        {
            if (!raldaDex.Ae8xbQZ)
            {
                await raldaDex.Ae6k6q7zK;
            }
            var result = AeGZ5v.ToList();
            if (ListPivotKeepColumns != null)
            {
                var dataList = ListPivotKeepColumns.GetDataList();
                result = dataList == null ? [] : dataList.ToList();
            }
            return result;
        }

        /// <summary>
        /// A handler's work as the page runs every handler: dropped while another runs, the busy
        /// state shown first, in a scope linked to the popup's token; an error replaces the status
        /// text when one is shown.
        /// </summary>
        private async Task RunBusy(Func<CancellationTokenSource, Task> work)
        {
            if (IsBusy)
            {
                return;
            }
            StatusText = description;
            IsBusy = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);
            try
            {
                using CancelScope scope = new(HostWindow.AebQxk);
                await work(scope.AebQxk);
            }
            catch (Exception ex)
            {
                if (StatusText != null)
                {
                    StatusText = "!Exception " + ex?.Message;
                }
            }
            finally
            {
                if (!raldaDex.Ae8xbQZ)
                {
                    await raldaDex.Ae6k6q7zK;
                }
                IsBusy = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Every button of the page. Cancel is not blocked by IsBusy and leaves the query with the
        /// cancel text, so the pane does not write it. The other actions run one at a time, in one
        /// scope linked to the popup's token.
        /// </summary>
        private async Task RunAction(string action)
        {
            if (action == "Cancel")
            {
                HostWindow.OpeningPane.EditedQuery.ResultMessage = raldaDex.g[48];
                await HostWindow.FinishPage();
                return;
            }
            await RunBusy(async cts =>
            {
                switch (action)
                {
                    case "Help":
                        raldaDex.OpenUrl("https://help.vendor.example/function/" + raldaDex.g[7222] + raldaDex.HelpUrlSuffix);
                        break;
                    case "WriteToFileDateCodes":
                        raldaDex.OpenUrl("https://help.vendor.example/function/" + raldaDex.g[6269] + raldaDex.HelpUrlSuffix);
                        break;
                    case "OK":
                        {
                            // The lists (the query's own, taken by LoadQuery) are rebuilt
                            // from what is on screen and run once more, so the current
                            // table and the query agree; the query keeps the run's error
                            // text, null on success, and the pane then writes it.
                            await RebuildStageLists();
                            await RunStages(cts);
                            HostWindow.OpeningPane.EditedQuery.ResultMessage = lastError;
                            await HostWindow.FinishPage();
                        }
                        break;
                    case "ButtonRefresh_Click":
                        await RebuildStageLists();
                        await RunStages(cts);
                        await HostWindow.OpeningPane.Aeqj1k4q(cts);
                        break;
                    case "ListPivotKeepColumnsDelete_Click":
                        await ListPivotKeepColumnsDelete_Click(cts);
                        break;
                    case "AeQ9j6vQ":
                        await AeQ9j6vQ(cts);
                        break;
                    case "ButtonArrangeDelete_Click":
                        await ButtonArrangeDelete_Click(cts);
                        break;
                    case "ButtonFilterAdd_Click":
                        await Ae2wvq(cts);
                        break;
                    case "ButtonFilterDelete_Click":
                        await ButtonFilterDelete_Click(cts);
                        break;
                    case "ButtonSortAscending_Click":
                        await AddCondition(cts, true);
                        break;
                    case "ButtonSortDescending_Click":
                        await AddCondition(cts, false);
                        break;
                    case "ButtonSortDelete_Click":
                        await Ae0vOT3Y();
                        break;
                    case "WriteToFileBrowse":
                        {
                            string folder = await HostWindow.PickFolderToWrite(cts);
                            if (!string.IsNullOrEmpty(folder))
                            {
                                FolderPath = folder;
                            }
                        }
                        break;
                }
            });
        }

        /// <summary>
        /// Pivot column chosen: the kept columns are listed again without it (AeWZ3q, which also
        /// shows the options once a column is chosen), and the pivot is rebuilt and run.
        /// </summary>
        private Task PivotColumn_Selected(SelectEventArgs<string> args) => args == null ? Task.CompletedTask : RunBusy(async cts =>
        {
            AeJvB = args.ItemData;
            await AeWZ3q(cts);
            await BuildPivotList();
            await RunStages(cts);
            await HostWindow.OpeningPane.Aeqj1k4q(cts);
        });

        /// <summary>
        /// Sort order chosen for arranging by sort (the twin of ArrangeFrom_Selected, which takes the sort type).
        /// </summary>
        private Task ArrangeTo_Selected(SelectEventArgs<string> args) => args == null ? Task.CompletedTask : RunBusy(async cts =>
        {
            AeqV8z = args.ItemData;
            await BuildArrangeList();
            await RunStages(cts);
            await HostWindow.OpeningPane.Aeqj1k4q(cts);
        });

        /// <summary>
        /// Filter columns by name or by letter (the twin of SortByName_Changed for the sort columns): the list is
        /// rebuilt in the other form and the chosen column converted to match.
        /// </summary>
        private Task FilterByName_Changed(Microsoft.AspNetCore.Components.ChangeEventArgs args) => args == null ? Task.CompletedTask : RunBusy(cts =>
        {
            Ae3bqv = (bool)args.Value;
            var newShowData = new List<string>();
            var currentSelection = AekJ1x;
            for (int i = 0; i < AeQVXx.Count; i++)
            {
                string lettered = raldaDex.IndexToLetters(i) + " (" + AeQVXx[i] + ")";
                newShowData.Add(AeY5vv ? AeQVXx[i] : lettered);
                if (currentSelection == (AeY5vv ? lettered : AeQVXx[i]))
                {
                    currentSelection = AeY5vv ? AeQVXx[i] : lettered;
                }
            }
            AeQqxJ.Clear();
            foreach (var i in newShowData) AeQqxJ.Add(i);
            AekJ1x = currentSelection;
            return Task.CompletedTask;
        });

        /// <summary>A filter rule chosen: its column becomes the filter column.</summary>
        private Task FilterRules_ValueChange(ListBoxChangeEventArgs<string[], string> args) => args == null ? Task.CompletedTask : RunBusy(cts =>
        {
            AeVGZ = args.Value;
            AekJ1x = RuleColumn(AeVGZ, AeQqxJ) ?? AekJ1x;
            return Task.CompletedTask;
        });

        /// <summary>A sort rule chosen: its column becomes the sort column.</summary>
        private Task SortRules_ValueChange(ListBoxChangeEventArgs<string[], string> args) => args == null ? Task.CompletedTask : RunBusy(cts =>
        {
            AeYgj = args.Value;
            Ae2v3yY = RuleColumn(AeYgj, Aeq6kV5k) ?? Ae2v3yY;
            return Task.CompletedTask;
        });

        /// <summary>
        /// The column of the first selected rule ("column♦…♦…", with a last ♦g[910] field when the
        /// column is given by letter), as it stands in columns; null when nothing is selected or no
        /// column matches.
        /// </summary>
        private static string RuleColumn(string[] selected, IEnumerable<string> columns)
        {
            if (selected == null || selected.Length == 0 || selected[0] == null)
            {
                return null;
            }
            bool matchWholeName = !selected[0].EndsWith(raldaDex.g[910]);
            string[] parts = selected[0].Split(new string[] { raldaDex.MessageSeparator }, StringSplitOptions.None);
            if (parts.Length > 2)
            {
                foreach (string name in columns)
                {
                    string key = name;
                    if (!matchWholeName && key != null && key.Contains(raldaDex.g[287]))
                    {
                        key = key.Substring(0, key.IndexOf(raldaDex.g[287]));
                    }
                    if (parts[0] == key)
                    {
                        return name;
                    }
                }
            }
            return null;
        }

        /// <summary>The selected kept columns leave the pivot, which is rebuilt and run.</summary>
        private async Task ListPivotKeepColumnsDelete_Click(CancellationTokenSource cts)
        {
            if (AeJjb is null) return;
            if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;
            List<string> removed = AeJjb.ToList();
            await ListPivotKeepColumns.RemoveItemAsync(removed);
            List<string> values = await AeJJ4x();
            if (values is not null)
            {
                AeGZ5v.Clear();
                foreach (string item in values)
                {
                    AeGZ5v.Add(item);
                }
            }
            await BuildPivotList();
            await RunStages(cts);
            await HostWindow.OpeningPane.Aeqj1k4q(cts);
        }

        /// <summary>
        /// Arrange reset: the list goes back to every column in table order for the chosen mode
        /// (as ArrangeMode_Changed fills it when the mode is chosen), and the step is rebuilt and run.
        /// </summary>
        private async Task AeQ9j6vQ(CancellationTokenSource cts)
        {
            if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;
            if (Ae8jqZ9w != null)
            {
                IEnumerable<string> items = Ae8jqZ9w.GetDataList();
                if (items is not null)
                {
                    await Ae8jqZ9w.RemoveItemAsync(items.ToList());
                }
                List<string> columns = new List<string>();
                if (Ae2xQb3k == raldaDex.g[7237])
                {
                    for (int index = 0; index < AeqxwV.Count; index++) { columns.Add(AeqxwV[index]); }
                }
                else if (Ae2xQb3k == raldaDex.g[7236] || Ae2xQb3k == raldaDex.g[7238])
                {
                    for (int index = 0; index < AeqxwV.Count; index++) { columns.Add(raldaDex.IndexToLetters(index) + " (" + AeqxwV[index] + ")"); }
                    if (Ae2xQb3k == raldaDex.g[7238])
                    {
                        columns.Add(@"ZZZ (LastColumn)");
                    }
                }
                await Ae8jqZ9w.AddItemsAsync(columns);
                List<string> dataList = await Aeq7zqJ();
                if (dataList is not null)
                {
                    Ae7jKZQ.Clear();
                    foreach (var item in dataList)
                    {
                        Ae7jKZQ.Add(item);
                    }
                }
            }
            await BuildArrangeList();
            await RunStages(cts);
            await HostWindow.OpeningPane.Aeqj1k4q(cts);
        }

        /// <summary>The selected columns leave the arrange list, and the step is rebuilt and run.</summary>
        private async Task ButtonArrangeDelete_Click(CancellationTokenSource cts)
        {
            if (Ae0qz8q1w is null) return;
            if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;
            List<string> removed = Ae0qz8q1w.ToList();
            await Ae8jqZ9w.RemoveItemAsync(removed);
            List<string> values = await Aeq7zqJ();
            if (values is not null)
            {
                Ae7jKZQ.Clear();
                foreach (string item in values)
                {
                    Ae7jKZQ.Add(item);
                }
            }
            await BuildArrangeList();
            await RunStages(cts);
            await HostWindow.OpeningPane.Aeqj1k4q(cts);
        }

        /// <summary>The selected filter rules are deleted, and the filter is rebuilt and run (AeY4kG).</summary>
        private async Task ButtonFilterDelete_Click(CancellationTokenSource cts)
        {
            if (AeVGZ is null) return;
            if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;
            List<string> removed = AeVGZ.ToList();
            await Ae3q3k4zq.RemoveItemAsync(removed);
            List<string> values = await AevWv();
            if (values is not null)
            {
                AeQ6bXG.Clear();
                foreach (string item in values)
                {
                    AeQ6bXG.Add(item);
                }
            }
            await AeY4kG();
            await HostWindow.OpeningPane.Aeqj1k4q(cts);
        }
    }
}
