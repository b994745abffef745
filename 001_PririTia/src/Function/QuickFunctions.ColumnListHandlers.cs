/*
 * Event handlers for a Blazor component that react to dropdown changes, rebuild column lists,
 * reload query settings and then rerun processing. ArrangeMode_Changed and FilterColumn_Selected
 * share one pattern: return early while IsBusy, set StatusText, mark busy, render, work inside a
 * CancelScope built from HostWindow.AebQxk, turn any exception into a StatusText message, and
 * finally wait on raldaDex.Ae6k6q7zK before clearing IsBusy and rendering again. After the lists
 * change, RunStages and then OpeningPane.Aeqj1k4q run, both receiving the same AebQxk value.
 */
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.DropDowns;

namespace PririTia.Function;

public partial class QuickFunctions : Microsoft.AspNetCore.Components.ComponentBase {
    protected async System.Threading.Tasks.Task ArrangeMode_Changed(Microsoft.AspNetCore.Components.ChangeEventArgs args) {

        if (IsBusy || args == null) return;
        StatusText = description;
        IsBusy = true;
        // The render is queued before the 50 ms pause, which gives the busy status a chance to
        // appear before the work starts.
        await InvokeAsync(StateHasChanged);
        await System.Threading.Tasks.Task.Delay(50);
        try {
            Ae2xQb3k = (string?)args?.Value;
            using (var session = new CancelScope(HostWindow.AebQxk)) {
                if (Ae8jqZ9w != null) {
                    IEnumerable<string>? items = Ae8jqZ9w.GetDataList();
                    if (items is not null) {
                        List<string> itemList = items.ToList();
                        // All existing items are removed before the new column list is added, so
                        // entries from the previous mode do not remain.
                        await Ae8jqZ9w.RemoveItemAsync(itemList);
                        Ae8jqZ9w.GetDataList();
                    }
                    List<string> columns = new List<string>();
                    // Each branch compares the new mode with a different raldaDex.g entry. An
                    // unmatched mode leaves columns empty, so no items are added. The first branch
                    // also clears AeVJv1x.
                    if (Ae2xQb3k == raldaDex.g[5987]) {
                        AeVJv1x.Clear();
                    } else if (Ae2xQb3k == raldaDex.g[7237]) {
                        for (int index = 0; index < AeqxwV.Count; index++) { columns.Add(AeqxwV[index]); }
                    } else if (Ae2xQb3k == raldaDex.g[7236]) {
                        // Each entry pairs a letter label with the column name. If AeqxwV[0] is
                        // "Price", the first entry is IndexToLetters(0) + " (Price)".
                        for (int index = 0; index < AeqxwV.Count; index++) { columns.Add(raldaDex.IndexToLetters(index) + " (" + AeqxwV[index] + ")"); }
                    } else if (Ae2xQb3k == raldaDex.g[7238]) {
                        for (int index = 0; index < AeqxwV.Count; index++) { columns.Add(raldaDex.IndexToLetters(index) + " (" + AeqxwV[index] + ")"); }
                        // This mode adds the same lettered entries plus the fixed "ZZZ
                        // (LastColumn)" as the final item.
                        columns.Add(@"ZZZ (LastColumn)");
                    }
                    await Ae8jqZ9w.AddItemsAsync(columns);
                    // Ae7jKZQ is refilled from Aeq7zqJ. A null result leaves its old contents
                    // unchanged.
                    List<string>? dataList = await Aeq7zqJ();
                    if (dataList is not null) {
                        Ae7jKZQ.Clear();
                        foreach (var item in dataList) {
                            Ae7jKZQ.Add(item);
                        }
                    }
                }
                await BuildArrangeList();
                await RunStages(session.AebQxk);
                await HostWindow.OpeningPane.Aeqj1k4q(session.AebQxk);
            }
        } catch (Exception altevel) {
            // The message is written only when StatusText is not null.
            if (StatusText is not null) StatusText = "!Exception " + altevel.Message;
        }
        finally {
            // Waits on raldaDex.Ae6k6q7zK unless raldaDex.Ae8xbQZ is already true, so IsBusy stays
            // set until that wait ends.
            if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;
            IsBusy = false;
            StateHasChanged();
        }
    }

    protected async System.Threading.Tasks.Task FilterColumn_Selected(Syncfusion.Blazor.DropDowns.SelectEventArgs<string> args) {
        if (IsBusy || args == null) return;
        StatusText = description;
        IsBusy = true;
        await InvokeAsync(StateHasChanged);
        await System.Threading.Tasks.Task.Delay(50);
        try {
            AeXQy = args?.ItemData;
            using (var session = new CancelScope(HostWindow.AebQxk)) {
                string param = AexkV;
                // When AeY5vv is set, Ae9yG8g runs once for every index whose AeQqxJ entry equals
                // AekJ1x, so duplicates cause repeated calls.
                if (AeY5vv) {
                    for (int index = 0; index < AeQqxJ.Count; index++) {
                        if (AekJ1x == AeQqxJ[index]) { Ae9yG8g(index, param); }
                    }
                } else {
                    string? selected = @AekJ1x;
                    if (selected != null && selected.Contains(raldaDex.g[287])) {
                        // Keeps only the text before the first occurrence of the raldaDex.g[287]
                        // marker and converts it to a position with Aexz2vB. Without the marker,
                        // nothing is applied.
                        selected = selected.Substring(0, selected.IndexOf(raldaDex.g[287]));
                        Ae9yG8g(raldaDex.Aexz2vB(selected), param);
                    }
                }
            }
        } catch (Exception altevel) {
            if (StatusText is not null) StatusText = "!Exception " + altevel.Message;

        }
        finally {
            if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;
            IsBusy = false;
            StateHasChanged();
        }
    }

    /// <summary>
    /// Reloads the settings of the current table from the back end.
    /// </summary>
    protected async System.Threading.Tasks.Task LoadQuery(bool reload) {
        // Unlike the handlers above, this method does not check IsBusy and does not use a
        // CancelScope.
        if (!reload) return;
        IsBusy = true;
        try {
            outputCell = HostWindow.OpeningPane.EditedQuery.Name;
            queryTable = new aeTable();
            // Fills the new queryTable from the named table "ᴁ Current Table" before the query's
            // settings are copied into component state.
            HostWindow.OpeningPane.AeJw5bJ(HostWindow.OpeningPane.NamedTables["ᴁ Current Table"], queryTable);
            AebZB9q = HostWindow.OpeningPane.EditedQuery.Pivot;
            AeVJv1x = HostWindow.OpeningPane.EditedQuery.ColumnOperations;
            Ae2v4bw5v = HostWindow.OpeningPane.EditedQuery.Filter;
            Ae0bX4vV = HostWindow.OpeningPane.EditedQuery.Sort;
            top = HostWindow.OpeningPane.EditedQuery.Top;
            Ae9jgZ0v = HostWindow.OpeningPane.EditedQuery.TextFile;
            AeJ1b8w1q = HostWindow.OpeningPane.EditedQuery.Report;
            lastError = HostWindow.OpeningPane.EditedQuery.ResultMessage;
            await RunStages(HostWindow.AebQxk);
            await HostWindow.OpeningPane.Aeqj1k4q(HostWindow.AebQxk);
            // Set only when every step above succeeds, because an exception skips this line.
            AeXy9jg = true;
        } catch (Exception altevel) {
            if (StatusText is not null) StatusText = "!Exception " + altevel.Message;
        } finally {
            if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;
            IsBusy = false;
            StateHasChanged();
        }
    }
    /// <summary>
    /// Returns a non-null list in every path: a copy of AeQ6bXG, or, when Ae3q3k4zq exists, its
    /// data list or an empty list if that data list is null.
    /// </summary>
    async System.Threading.Tasks.Task<List<string>?> AevWv() {
        if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;
        List<string> values = AeQ6bXG.ToList();
        if (Ae3q3k4zq is not null) {
            IEnumerable<string>? dataList = Ae3q3k4zq.GetDataList();
            if (dataList is null)
                values = new List<string>();
            else
                values = dataList.ToList();
        }
        return values;
    }

    /// <summary>
    /// Removes the AeYgj items from Ae0qyxq, refreshes AeJzXY, then runs Ae8qk6xZ, RunStages and
    /// Aeqj1k4q in that order. There is no try/catch and no IsBusy handling, so exceptions
    /// propagate to the caller.
    /// </summary>
    protected async System.Threading.Tasks.Task Ae0vOT3Y() {
        if (AeYgj is null) return;
        if (!raldaDex.Ae8xbQZ) await raldaDex.Ae6k6q7zK;
        List<string> removed = AeYgj.ToList();
        await Ae0qyxq.RemoveItemAsync(removed);
        List<string>? values = await AeY8wg();
        if (values is not null) {
            AeJzXY.Clear();
            foreach (string item in values) {
                AeJzXY.Add(item);
            }
        }
        using (var session = new CancelScope(HostWindow.AebQxk)) {
            await Ae8qk6xZ();
            await RunStages(session.AebQxk);
            await HostWindow.OpeningPane.Aeqj1k4q(session.AebQxk);
        }
    }

}
