/*
 * Rebuilds the column, monitor and function dropdowns of the QuickFunctions component and reacts
 * to a list-box selection change. Each rebuild method moves to the main context when needed,
 * removes the dropdown's current items, loads fresh ones and copies a non-null result into a
 * backing list. It then runs refresh calls and Session.Service.ReloadAsync with a cancellation
 * source. The selection handler uses IsBusy to block overlapping runs and sets selectedVariable by
 * matching the selection against variableNames.
 */
#pragma warning disable CS1573

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using PririTia;

using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.DropDowns;


namespace PririTia.Function;

public partial class QuickFunctions : ComponentBase
{
    private async Task DropdownTaskAsync()
    {
        // Only awaits the main context when not already on it, so the dropdown is always touched
        // from there.
        if (!raldaDex.IsOnMainThread) await raldaDex.MainContext;

        if (columnDropdown != null)
        {
            // Existing items are removed before the rebuilt list is added, so entries are not
            // duplicated.
            var frmList = columnDropdown.GetDataList();
            if (frmList != null)
                await columnDropdown.RemoveItemAsync(frmList);

            // One label per column: in one search mode the plain name, otherwise IndexToLetters(i)
            // followed by the name in brackets, e.g. a column "Price" becomes the letters plus "
            // (Price)".
            var l2 = new List<string>();
            for (int i = 0; i < columnNames.Count; i++)
                if (searchMode == raldaDex.Strings[7237])
                    l2.Add(columnNames[i]);
                else
                    l2.Add(raldaDex.IndexToLetters(i) + " (" + columnNames[i] + ")");

            // In this other mode an extra "ZZZ (LastColumn)" entry follows every real column.
            if (searchMode == raldaDex.Strings[7238])
                l2.Add("ZZZ (LastColumn)");

            await columnDropdown.AddItemsAsync(l2);

            var l = await LoadColumnItemsAsync();
            // A null result from the loader leaves the previous columnItems untouched.
            if (l != null)
            {
                columnItems.Clear();
                foreach (var item in l) columnItems.Add(item);
            }
        }

        // Disposed when the method ends, after the three calls below that use its Cts.
        using var tmpVariableId = new OurVariableIdTmp(Session.Cts);

        await RefreshSearchAsync();
        await RefreshFunctionsAsync(tmpVariableId.Cts);
        await Session.Service.ReloadAsync(tmpVariableId.Cts);
    }

    private async Task UpdateMonitorNameFunction(ListBoxChangeEventArgs<string[], string> args)
    {
        // Ignores the event while a previous change is still running.
        if (IsBusy || args == null) return;
        statusText = description;
        IsBusy = true;
        await InvokeAsync(StateHasChanged);

        // Gives the busy status a moment to render before the work starts.
        await Task.Delay(50);

        try
        {
            try
            {
                var frmName = args.Value;
                this.selectedItems = frmName.ToArray();
                using var tmpVariableId = new OurVariableIdTmp(Session.Cts);

                // Reads currentSelection[0]; an empty selection throws and is reported through the
                // catch below.
                if (currentSelection[0].EndsWith(raldaDex.Strings[910]))
                    matchWholeName = false;
                else
                    matchWholeName = true;

                var spt = currentSelection[0].Split(new string[] { raldaDex.FieldSeparator }, StringSplitOptions.None);
                // Matching happens only when the selection splits into three or more fields;
                // spt[0] is the compared part.
                if (spt.Length > 2)
                {
                    if (matchWholeName)
                    {
                        foreach (var vName in variableNames)
                        {
                            if (spt[0] == vName)
                            {
                                selectedVariable = vName;
                                break;
                            }
                        }
                    }
                    else
                    {
                        foreach (var vName in variableNames)
                        {
                            var tmp = vName;
                            // The variable name is cut at the first marker, so only its prefix
                            // must equal spt[0]; the first match wins, and with none
                            // selectedVariable keeps its old value.
                            if (tmp != null && tmp.Contains(raldaDex.Strings[287]))
                                tmp = tmp.Substring(0, tmp.IndexOf(raldaDex.Strings[287]));
                            if (spt[0] == tmp)
                            {
                                selectedVariable = vName;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (statusText != null)
                    statusText = @"!Exception " + ex?.Message;
            }
        }
        finally
        {
            // Runs even after an exception, so IsBusy is always cleared.
            if (!raldaDex.IsOnMainThread) await raldaDex.MainContext;
            IsBusy = false;
            StateHasChanged();
        }
    }

    protected async Task RefreshMonitorFunctionListAsync(CancellationTokenSource cts)
    {
        if (monitorItems == null) return;
        if (!raldaDex.IsOnMainThread) await raldaDex.MainContext;

        var l3 = monitorItems.ToList();
        // A snapshot of the items is removed, not the live collection.
        await monitorDropdown.RemoveItemAsync(l3);

        var frmList = await LoadMonitorItemsAsync();
        if (frmList != null)
        {
            monitorList.Clear();
            foreach (var item in frmList) monitorList.Add(item);
        }

        await ReloadMonitorAsync();
        await RefreshFunctionsAsync(cts);
        await Session.Service.ReloadAsync(cts);
    }

    protected async Task CopyToFunctionListAsync()
    {
        // Without functionItems nothing is reloaded or refreshed.
        if (functionItems == null) return;
        if (!raldaDex.IsOnMainThread) await raldaDex.MainContext;

        var l1 = functionItems.ToList();
        await functionDropdown.RemoveItemAsync(l1);

        var l = await LoadFunctionItemsAsync();
        if (l != null)
        {
            functionList.Clear();
            foreach (var item in l) functionList.Add(item);
        }

        using var tmpVariableId = new OurVariableIdTmp(Session.Cts);

        await PrepareFunctionsAsync();
        await RefreshFunctionsAsync(tmpVariableId.Cts);
        await Session.Service.ReloadAsync(tmpVariableId.Cts);
    }
}
