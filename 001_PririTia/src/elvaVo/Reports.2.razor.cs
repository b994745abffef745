/*
 * Code-behind for the Reports component, which keeps a list of items and report keys in step with
 * the user's drop-down choices. Each handler follows the same pattern: it raises IsBusy and
 * renders, does its work inside a try, and writes any exception message to Description. A finally
 * block then clears IsBusy and renders again. Startup makes sure AppItem is present in the
 * drop-down data, and the two selection handlers store the chosen key and reload items against a
 * clsAeReport.
 */
namespace PririTia.elvaVo
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Forms;
    using Microsoft.AspNetCore.Components.Routing;
    using Microsoft.AspNetCore.Components.Web;
    using Microsoft.AspNetCore.Components.Web.Virtualization;
    using Microsoft.JSInterop;
    using Syncfusion.Blazor.DropDowns;
    using PririTia;
    using PririTia.Shared;

    public partial class Reports : Microsoft.AspNetCore.Components.ComponentBase
    {
        protected override async Task OnInitializedAsync()
        {
            // Rendering with IsBusy set before the short delay lets the busy state appear before
            // the work begins.
            IsBusy = true;

            await InvokeAsync(StateHasChanged);

            await Task.Delay(50);

            if (aeCore.IsWinForms is false) await aeCore.SyncContext;

            try
            {
                try
                {
                    // Returning here still runs the finally block, so IsBusy is cleared and the
                    // component re-renders.
                    if (AppItem == null) return;

                    var appItem = AppItem;

                    if (appItem != null)
                    {
                        var items = await GetItems();
                        var isExist = false;

                        // Items are matched on Key alone, so an equal-keyed entry counts as
                        // present even if it is a different object.
                        foreach (var i in items)
                        {
                            if (i.Key == appItem.Key)
                            {
                                isExist = true;
                                break;
                            }
                        }

                        if (!isExist)
                        {
                            // After adding, the list is read back so LstItems mirrors what the
                            // drop-down now holds, not just the one new item.
                            await DdbItems.AddItemsAsync(new[] { appItem });

                            items = await GetItems();

                            if (items != null)
                            {
                                LstItems.Clear();
                                foreach (var i in items) LstItems.Add(i);
                            }
                        }

                        await SetItems();
                        if (SfGridSelectedItems != null) await SfGridSelectedItems.ClearAsync();
                    }
                }
                catch (Exception e)
                {
                    // The message is recorded only when Description is already non-null; otherwise
                    // the exception is swallowed.
                    if (Description != null)
                    {
                        Description = "!Exception " + e?.Message;
                    }
                }
            }
            finally
            {
                if (aeCore.IsWinForms is false) await aeCore.SyncContext;

                IsBusy = false;

                StateHasChanged();
            }
        }

        /// <summary>
        /// Begins with a copy of LstDataSource, but once DdbDataList exists its data wins, falling
        /// back to an empty list when it returns null.
        /// </summary>
        public async Task<List<Item>> GetItems()
        {
            if (aeCore.IsWinForms is false) await aeCore.SyncContext;

            var items = LstDataSource.ToList();

            if (DdbDataList != null) items = DdbDataList.GetDataList()?.ToList() ?? new List<Item>();

            return items;
        }

        public async Task OnActionBeginHandler(SelectEventArgs<string> args)
        {
            if (args == null) return;

            Description = Reports.description;

            IsBusy = true;

            await InvokeAsync(StateHasChanged);

            await Task.Delay(50);

            try
            {
                try
                {
                    using var report = new clsAeReport(AeReportLinkedInAds.AeIReport);

                    var dataSource = args.ItemData;

                    // Both keys get the raw value first, so only AeAppItemKey loses a leading
                    // star: "*abc" leaves AeSelectedKey "*abc" and AeAppItemKey "abc".
                    AeAppItemKey = dataSource;

                    AeSelectedKey = dataSource;

                    AeAppItem = null;

                    if (AeAppItemKey.StartsWith('*')) AeAppItemKey = AeAppItemKey.Substring(1);

                    await SetItem(report.AeIReport);

                    // The first selected entry becomes the report key; with no selections,
                    // AeReportKey keeps its previous value.
                    if (LstItemSelects.Count > 0) AeReportKey = LstItemSelects[0].Key;
                }
                catch (Exception ex)
                {
                    if (Description != null) Description = "!Exception " + ex?.Message;
                }
            }
            finally
            {
                if (aeCore.IsWinForms is false) await aeCore.SyncContext;

                IsBusy = false;
                StateHasChanged();
            }
        }

        /// <summary>
        ///     AeDropDown selected index changed.
        /// </summary>
        /// <param name="args">Argument of the event</param>
        public async Task OnDropDownObjectSelected(SelectEventArgs<Item> args)
        {
            if (args == null) return;

            Description = Reports.description;

            IsBusy = true;

            await InvokeAsync(StateHasChanged);

            await Task.Delay(50);

            try
            {
                try
                {
                    // The report is disposed when the try block exits, after SetItems has used its
                    // AeIReport.
                    using var report = new clsAeReport(AeReportLinkedInAds.AeIReport);

                    var ddbItem = args.ItemData;

                    // Only the chosen item's Key is kept; SetItems then reloads using that key and
                    // the report.
                    AeAppItemKeys = ddbItem.Key;

                    await SetItems(report.AeIReport);
                }
                catch (Exception ex)
                {
                    if (Description != null) Description = "!Exception " + ex?.Message;
                }
            }
            finally
            {
                if (aeCore.IsWinForms is false) await aeCore.SyncContext;

                IsBusy = false;
                StateHasChanged();
            }
        }
    }
}
