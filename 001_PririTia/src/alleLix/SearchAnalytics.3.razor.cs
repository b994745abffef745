/*
 * Part of a routed Blazor component that handles three events for search analytics categories and
 * examples. Two load handlers add a pending new item to a library when its key is absent, rebuild
 * the bound item list from that library, rerun SearchAnalyticsExamples and clear the matching list
 * control. The selection handler records the chosen key and runs the report under a page-bound
 * cancellation scope.
 */
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.DropDowns;
using PririTia;
using PririTia.alleLix;

namespace PririTia.alleLix
{
    [Route("/webmastertools/searchanalytics")]
    public partial class SearchAnalytics : ComponentBase
    {
        async Task Examples_Loaded()
        {
            // Setting IsBusy and rendering before the short delay lets the busy state show before
            // the work starts.
            IsBusy = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);
            // Later steps touch bound collections and components, so the continuation is moved
            // back to the UI context.
            if (!raldaDex.IsOnUiThread)
                await raldaDex.UiContext;

            try
            {
                // Exceptions are shown in StatusMessage only when it is already non-null;
                // otherwise they are swallowed.
                try
                {
                    var category = NewCategoryItem;
                    if (category is not null)
                    {
                        // Keys are compared, so a duplicate leaves the library untouched, but the
                        // examples still rerun and the list is still cleared.
                        if (!(await geSearchAnalyticsCategoryFromConfigOrDefaultsAsync()).Any(cat => cat.Key == category.Key))
                        {
                            await CategoryLibrary.AddItemsAsync([category]);

                            // The library is read again after adding; clearing CategoryItems first
                            // keeps entries from doubling, and a null result leaves the old items
                            // in place.
                            if (await geSearchAnalyticsCategoryFromConfigOrDefaultsAsync() is IEnumerable<Item> categories)
                            {
                                CategoryItems.Clear();
                                foreach (Item CategoryItem in categories) CategoryItems.Add(CategoryItem);
                            }
                        }

                        await SearchAnalyticsExamples();

                        if (CategoryList is not null)
                            await CategoryList.ClearAsync();
                    }
                }
                catch (Exception ex) { if (StatusMessage != null) StatusMessage = $"!Exception {ex.Message}"; }
            }
            finally
            {
                // This runs even after an exception, so IsBusy is cleared and the view re-rendered
                // on the UI context in every case.
                if (!raldaDex.IsOnUiThread)
                    await raldaDex.UiContext;
                IsBusy = false;
                StateHasChanged();
            }
        }

        async Task OnSelectExample(SelectEventArgs<string> args)
        {
            if (args is null) return;
            StatusMessage = description;
            IsBusy = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);
            try
            {
                try
                {
                    // The scope is disposed when the inner try ends, after the report run finishes
                    // or throws.
                    using var scope = new CancellationScope(PageCancellation.Token);
                    var key = args.ItemData;
                    SelectedReportKey = key;
                    SelectedExample = key;
                    // Clearing ReportRows drops the previous result before the new run.
                    ReportRows = null;
                    // For "*abc", SelectedReportKey becomes "abc" while SelectedExample keeps
                    // "*abc".
                    if (SelectedReportKey.StartsWith('*'))
                        SelectedReportKey = SelectedReportKey.Substring(1);
                    await SearchAnalyticsReportRunFromData(scope.Token);
                }
                catch (Exception ex) { if (StatusMessage != null) StatusMessage = $"!Exception {ex.Message}"; }
            }
            finally
            {
                if (!raldaDex.IsOnUiThread)
                    await raldaDex.UiContext;
                IsBusy = false;
                StateHasChanged();
            }
        }

        async Task<List<Item>> GetExampleCategoriesAsync()
        {
            if (!raldaDex.IsOnUiThread)
                await raldaDex.UiContext;
            // Starts from a copy of the bound items; when the library exists its data list
            // replaces them, or an empty list if that data is not an IEnumerable of Item.
            List<Item> list = ExampleCategoryItems.ToList();
            if (ExampleCategoryLibrary is not null)
                list = ExampleCategoryLibrary.GetDataList() is IEnumerable<Item> SearchAnalyticsInitialCategoryItems ? SearchAnalyticsInitialCategoryItems.ToList() : new List<Item>();
            return list;
        }

        async Task ExampleCategories_Loaded()
        {
            IsBusy = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);
            if (!raldaDex.IsOnUiThread)
                await raldaDex.UiContext;

            try
            {
                try
                {
                    var example = NewExampleItem;
                    if (example is not null)
                    {
                        // Same duplicate rule as for categories: only an unseen key is added, and
                        // the bound list is rebuilt from the library.
                        if (!(await GetExampleCategoriesAsync()).Any(cat => cat.Key == example.Key))
                        {
                            await ExampleCategoryLibrary.AddItemsAsync([example]);

                            if (await GetExampleCategoriesAsync() is IEnumerable<Item> ExampleCategories)
                            {
                                ExampleCategoryItems.Clear();
                                foreach (Item CategoryItem in ExampleCategories) ExampleCategoryItems.Add(CategoryItem);
                            }
                        }

                        await SearchAnalyticsExamples();

                        if (ExampleList is not null)
                            await ExampleList.ClearAsync();
                    }
                }
                catch (Exception ex) { if (StatusMessage != null) StatusMessage = $"!Exception {ex.Message}"; }
            }
            finally
            {
                if (!raldaDex.IsOnUiThread)
                    await raldaDex.UiContext;
                IsBusy = false;
                StateHasChanged();
            }
        }
    }
}
