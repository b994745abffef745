/*
 * Handles dropdown selection events on the Reports component by updating selection fields, running
 * follow-up loads and driving the busy and status indicators. Most handlers share a pattern: set
 * IsBusy, re-render through InvokeAsync(StateHasChanged), yield for 50 ms, do the work in a try
 * that writes any exception message into StatusText, then clear IsBusy, re-render, and await
 * raldaDex.Ae6k6q7zK whenever raldaDex.Ae8xbQZ is false. AeQVZ8v supplies the current item list,
 * either from Ae0yXq or from AeGzJ. AeZIvJb uses that list to add PickedDimension to Ae0yXq when
 * it is missing. AeHhSvv0u clears AccountValue, which is the value that gates AeEWIb.
 */
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.DropDowns;
using System.Runtime.ExceptionServices;

namespace PririTia.talnoTra;

public partial class Reports : ComponentBase
{
    #region Dialog
    /// <summary>
    /// Does nothing for a null args. Otherwise the selected string goes into AccountName and
    /// Aeqxyv, and AeQZj1y then runs with the token of a CancelScope built on HostWindow.AebQxk;
    /// the scope is disposed when the try block exits.
    /// </summary>
    async Task AeHhSvv0u(SelectEventArgs<string> args)
    {
        if (args != null)
        {
            StatusText = description;
            IsBusy = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);

            try
            {
                using var client = new CancelScope(HostWindow.AebQxk);

                var selectedItem = args.ItemData;
                AccountName = selectedItem;
                Aeqxyv = selectedItem;
                // AccountValue is cleared here, and AeEWIb only acts while it is null or empty.
                AccountValue = null;                
                // A leading '*' is stripped only from AccountName; Aeqxyv keeps the item exactly as
                // selected, asterisk included.
                if (AccountName.StartsWith('*')) AccountName = AccountName.Substring(1);
                await AeQZj1y(client.AebQxk);
            }
            catch (Exception ex)
            {
                // The error message replaces StatusText only when it is non-null; a null StatusText
                // stays null and the exception is swallowed.
                if (StatusText != null) StatusText = "!Exception " + ex?.Message;
            }
            IsBusy = false;
            await InvokeAsync(StateHasChanged);
            // Runs after the final re-render on both success and failure, so the handler completes
            // only once raldaDex is ready.
            if (!raldaDex.Ae8xbQZ) await AsyncHelpers.GetAwaiter(raldaDex.Ae6k6q7zK);
        }
    }
    #endregion

    /// <summary>
    /// Unlike the other handlers, this one ignores args and leaves StatusText unchanged. It also
    /// waits on raldaDex both before the work and after it.
    /// </summary>
    async Task AeZIvJb(SelectEventArgs<string> args)
    {
        IsBusy = true;
        await InvokeAsync(StateHasChanged);
        await Task.Delay(50);

        if (!raldaDex.Ae8xbQZ) await AsyncHelpers.GetAwaiter(raldaDex.Ae6k6q7zK);
        try
        {
            // Nothing is done when PickedDimension is null, but the busy indicator is still shown and then
            // cleared.
            var targetItem = PickedDimension;
            if (targetItem != null)
            {
                var targetReportItem = await AeQVZ8v();

                bool found = false;
                // Matches by Key only. For example, with list keys A and B and a PickedDimension
                // keyed B, found becomes true at B and nothing is added.
                foreach (var w in targetReportItem)
                {
                    if (w.Key == targetItem.Key)
                    {
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    // If the target item is not in the list, add it
                    await Ae0yXq.AddItemsAsync([targetItem]);
                    var reportList = await AeQVZ8v();

                    if (reportList != null)
                    {
                        // AeGzJ is cleared and refilled in place rather than replaced, so every
                        // holder of this list instance sees the refreshed contents.
                        AeGzJ.Clear();
                        foreach (var w in reportList)
                            AeGzJ.Add(w);
                    }
                }

                await AeQVZ8v();
            }
        }
        catch (Exception ex)
        {
            if (StatusText != null) StatusText = "!Exception " + ex?.Message;
        }

        //closing loading indicator
        IsBusy =false;
        await InvokeAsync(StateHasChanged);
        if (!raldaDex.Ae8xbQZ) await AsyncHelpers.GetAwaiter(raldaDex.Ae6k6q7zK);
    }

    /// <summary>
    /// Acts only while AeX6jzX is null or empty and args is non-null. It stores the selected Key
    /// and calls no follow-up load.
    /// </summary>
    async Task AeeJu(SelectEventArgs<Item> args)
    {
        if (string.IsNullOrEmpty(AeX6jzX))
        {
            if (args != null)
            {
                StatusText = description;
                IsBusy = true;
                await InvokeAsync(StateHasChanged);
                await Task.Delay(50);

                try
                {
                    using var client = new CancelScope(HostWindow.AebQxk);
                    var selectedItem = args.ItemData?.Key;
                    // A key equal to AeVwG1k is stored as null, so choosing that item clears both
                    // AeQ3vXq and Ae5k3zW5w.
                    if (selectedItem == AeVwG1k) selectedItem = null;
                    AeQ3vXq = selectedItem;
                    Ae5k3zW5w = selectedItem;
                }
                catch (Exception ex)
                {
                    if (StatusText != null) StatusText = "!Exception " + ex?.Message;
                }
                // Here the order differs from the other handlers: raldaDex is awaited before
                // IsBusy is cleared, and the re-render calls StateHasChanged directly instead of
                // through InvokeAsync.
                if (!raldaDex.Ae8xbQZ) await AsyncHelpers.GetAwaiter(raldaDex.Ae6k6q7zK);
                IsBusy = false;
                StateHasChanged();
            }
        }
    } 


    async Task AeEWIb(SelectEventArgs<Item> args)
    {
        if (string.IsNullOrEmpty(AccountValue))
        {
            if (args != null)
            {
                StatusText = description;
                IsBusy = true;
                await InvokeAsync(StateHasChanged);
                await Task.Delay(50);

                try
                {
                    using var client = new CancelScope(HostWindow.AebQxk);
                    var selectedItem = args.ItemData?.Key;
                    AeQxGb = selectedItem;
                    Ae2x0yBX = selectedItem;                        
                    // Both fields receive the selected Key before AeGqv runs. The Key is null when
                    // ItemData is null.
                    await AeGqv(client.AebQxk);
                }
                catch (Exception ex)
                {
                    if (StatusText != null) StatusText = "!Exception " + ex?.Message;
                }
                IsBusy = false;
                await InvokeAsync(StateHasChanged);
                if (!raldaDex.Ae8xbQZ) await AsyncHelpers.GetAwaiter(raldaDex.Ae6k6q7zK);
            }
        }
    }

    /// <summary>
    /// Always returns a new list. It copies Ae0yXq.GetDataList() when Ae0yXq is set, returns an
    /// empty list if that data list is null, and returns a copy of AeGzJ only when Ae0yXq is null.
    /// </summary>
    async Task<List<Item>> AeQVZ8v()
    {
        if (!raldaDex.Ae8xbQZ) await AsyncHelpers.GetAwaiter(raldaDex.Ae6k6q7zK);
        var DropDownDS = AeGzJ.ToList();
        if (Ae0yXq != null)
        {
            var dataSource = Ae0yXq.GetDataList();
            if (dataSource == null) DropDownDS = new List<Item>();
            else DropDownDS = dataSource.ToList();
        }
        return DropDownDS;
    }
}
