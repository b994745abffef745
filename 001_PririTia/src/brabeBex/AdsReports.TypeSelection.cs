/*
 * Handles two selection events of an ads report page: a system pick and a report-type pick. Each
 * handler sets IsBusy and a status text, renders, pauses briefly, and does its work inside a try.
 * Any exception becomes a status message starting with "!Exception ". Its finally block awaits
 * raldaDex.Ae6k6q7zK when raldaDex.Ae8xbQZ is false, then clears IsBusy and renders again. The
 * report-type handler looks up a report name and three entry lists in the raldaDex.g string table,
 * reloads two dropdowns from the entries, and passes the remaining entries to two collections
 * after AevK runs.
 */
namespace PririTia.brabeBex;

using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using ExcelDna.Integration;
using ExcelDna.Integration.CustomUI;

public partial class AdsReports : ComponentBase {
    /// <summary>
    /// Stores the picked item's Key in AeQxGb and Ae2x0yBX and clears AejGQJ; when ItemData is
    /// null, the null-conditional makes both fields null rather than throwing.
    /// </summary>
    private async Task AeJqMK(SelectEventArgs<Item> args) {
        // Runs only when AccountValue is null or empty and an event was supplied; otherwise the pick is
        // ignored and the busy state is never set.
        if (string.IsNullOrEmpty(AccountValue) && args != null) {
            // The status text is reset to description first; the catch below replaces it with the
            // exception message only when it is still non-null, so a null description hides the
            // error.
            Ae1j1bbW = description;
            IsBusy = true;
            // InvokeAsync runs StateHasChanged on the component's dispatcher, so the busy state is
            // rendered before any work starts.
            await InvokeAsync(StateHasChanged);
            // The 50 ms await yields, letting the queued render reach the page before the
            // assignments run.
            await Task.Delay(50);
            string? systemType = null;
            try {
                try {
                    // The assignments run inside a CancelScope built from HostWindow.AebQxk; the
                    // using block disposes it on exit, including when a line inside throws.
                    using (new CancelScope(HostWindow.AebQxk)) {
                        systemType = args.ItemData?.Key;
                        AeQxGb = systemType;
                        AejGQJ = null;
                        Ae2x0yBX = systemType;
                    }
                } catch (Exception e) {
                    if (Ae1j1bbW != null) {
                        Ae1j1bbW = "!Exception " + e?.Message;
                    }
                }
            } finally {
                // Any pending work on raldaDex is awaited before the busy flag is cleared, so the
                // page never reports idle while that task is still running.
                if (!raldaDex.Ae8xbQZ) {
                    await raldaDex.Ae6k6q7zK;
                }
                IsBusy = false;
                StateHasChanged();
            }
        }
    }

    /// <summary>
    /// Declared async void, so callers cannot await it or see its exceptions; the one-millisecond
    /// delay makes everything after it run once the caller's current step has returned.
    /// </summary>
    private async void AeJmWL(string reportType) {
        await Task.Delay(1);
        // A call made while IsBusy is true does nothing, so a second pick during loading is
        // dropped, not queued.
        if (!IsBusy) {
            Ae1j1bbW = description;
            IsBusy = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);

            try {
                try {
                    //Datasource
                    string? reportName = null;
                    // All three arrays start empty, so a branch that never assigns one contributes
                    // no entries from it; for example, the g[5825] branch leaves API2StringArray
                    // empty.
                    string[] DataStringArray = new string[] { };
                    string[] API2StringArray = new string[] { };
                    string[] API3StringArray = new string[] { };
                    // Each branch matches reportType against one table entry and sets a report
                    // name, the data entries to show, and API2/API3 entries that are two or three
                    // table parts joined with MessageSeparator.
                    if (reportType == raldaDex.g[2159]) {
                        reportName = raldaDex.g[3366];
                        DataStringArray = new string[] { raldaDex.g[5768], raldaDex.g[5830], raldaDex.g[5831], raldaDex.g[5832], raldaDex.g[5833], raldaDex.g[5834], raldaDex.g[5835], raldaDex.g[5836], raldaDex.g[5837], raldaDex.g[5838], raldaDex.g[5839], raldaDex.g[5840], raldaDex.g[5841], raldaDex.g[5842], };
                        // This API2 entry is one string of three parts, g[5831], g[3000] and
                        // g[5843], with a MessageSeparator between each pair.
                        API2StringArray = new string[] { raldaDex.g[5831] + raldaDex.MessageSeparator + raldaDex.g[3000] + raldaDex.MessageSeparator + raldaDex.g[5843], };
                        API3StringArray = new string[] { raldaDex.g[5835] + raldaDex.MessageSeparator + raldaDex.g[5057], };
                    } else if (reportType == raldaDex.g[5824]) {
                        reportName = raldaDex.g[5844];
                        DataStringArray = new string[] { raldaDex.g[5845], raldaDex.g[5768], raldaDex.g[5846], raldaDex.g[5847], raldaDex.g[5848], raldaDex.g[5834], raldaDex.g[5835], raldaDex.g[5836], raldaDex.g[5837], raldaDex.g[5838], raldaDex.g[5839], raldaDex.g[5840], raldaDex.g[5841] };
                        API2StringArray = new string[] { raldaDex.g[5846] + raldaDex.MessageSeparator + raldaDex.g[3000] + raldaDex.MessageSeparator + raldaDex.g[5843] };
                        API3StringArray = new string[] { raldaDex.g[5835] + raldaDex.MessageSeparator + raldaDex.g[5057] };
                    } else if (reportType == raldaDex.g[5645]) {
                        reportName = raldaDex.g[5849];
                        DataStringArray = new string[] { raldaDex.g[5850], raldaDex.g[5768], raldaDex.g[5845], raldaDex.g[5851], raldaDex.g[5852], raldaDex.g[5853], raldaDex.g[5834], raldaDex.g[5835], raldaDex.g[5836], raldaDex.g[5837], raldaDex.g[5838], raldaDex.g[5839], raldaDex.g[5840], raldaDex.g[5841] };
                        API2StringArray = new string[] { raldaDex.g[5851] + raldaDex.MessageSeparator + raldaDex.g[3000] + raldaDex.MessageSeparator + raldaDex.g[5843] };
                        API3StringArray = new string[] { raldaDex.g[5835] + raldaDex.MessageSeparator + raldaDex.g[5057] };
                    } else if (reportType == raldaDex.g[5825]) {
                        reportName = raldaDex.g[5854];
                        DataStringArray = new string[] { raldaDex.g[5855], raldaDex.g[5856], raldaDex.g[5857], raldaDex.g[5858], raldaDex.g[5859], raldaDex.g[5860], raldaDex.g[5834], raldaDex.g[5861], raldaDex.g[5862], raldaDex.g[5838] };
                        API3StringArray = new string[] { raldaDex.g[5860] + raldaDex.MessageSeparator + raldaDex.g[5057] };
                    } else if (reportType == raldaDex.g[5828]) {
                        // This branch uses the same report name, g[5849], as the g[5645] branch;
                        // only its entry lists differ.
                        reportName = raldaDex.g[5849];
                        DataStringArray = new string[] { raldaDex.g[5850], raldaDex.g[5851], raldaDex.g[5863], raldaDex.g[5864], raldaDex.g[5865], raldaDex.g[5866], raldaDex.g[5860], raldaDex.g[5838], raldaDex.g[5834], raldaDex.g[5835] };
                        // API2StringArray is empty here, so resizing by 2 gives length 2, and
                        // Length - 2 and Length - 1 address indexes 0 and 1.
                        Array.Resize(ref API2StringArray, API2StringArray.Length + 2);
                        API2StringArray[API2StringArray.Length - 2] = raldaDex.g[5867];
                        API2StringArray[API2StringArray.Length - 1] = raldaDex.g[5868];
                    } else if (reportType == raldaDex.g[5829]) {
                        reportName = raldaDex.g[5869];
                        DataStringArray = new string[] { raldaDex.g[5870], raldaDex.g[5871], raldaDex.g[5872], raldaDex.g[5873], raldaDex.g[5874], raldaDex.g[5875], raldaDex.g[5876], raldaDex.g[5877], raldaDex.g[5878] };
                        API2StringArray = new string[] { raldaDex.g[5833] + raldaDex.MessageSeparator + raldaDex.g[174] + raldaDex.MessageSeparator + raldaDex.g[5879] };
                    } else if (reportType == raldaDex.g[5826]) {
                        reportName = raldaDex.g[5880];
                        DataStringArray = new string[] { raldaDex.g[5881], raldaDex.g[5768], raldaDex.g[5845], raldaDex.g[5882], raldaDex.g[5883], raldaDex.g[5884], raldaDex.g[5885], raldaDex.g[5834], raldaDex.g[5835], raldaDex.g[5836], raldaDex.g[5837], raldaDex.g[5838], raldaDex.g[5839], raldaDex.g[5840], raldaDex.g[5841] };
                        // Same growth as above: from length 0 to 2, with the two composed entries
                        // written to indexes 0 and 1.
                        Array.Resize(ref API2StringArray, API2StringArray.Length + 2);
                        API2StringArray[API2StringArray.Length - 2] = raldaDex.g[5882] + raldaDex.MessageSeparator + raldaDex.g[3000] + raldaDex.MessageSeparator + raldaDex.g[5843];
                        API2StringArray[API2StringArray.Length - 1] = raldaDex.g[5833] + raldaDex.MessageSeparator + raldaDex.g[174] + raldaDex.MessageSeparator + raldaDex.g[5886];
                        API3StringArray = new string[] { raldaDex.g[5835] + raldaDex.MessageSeparator + raldaDex.g[5057] };
                    } else if (reportType == raldaDex.g[5827]) {
                        reportName = raldaDex.g[5887];
                        DataStringArray = new string[] { raldaDex.g[5881], raldaDex.g[5768], raldaDex.g[5845], raldaDex.g[5882], raldaDex.g[5833], raldaDex.g[5834], raldaDex.g[5835], raldaDex.g[5836], raldaDex.g[5837], raldaDex.g[5838], raldaDex.g[5839], raldaDex.g[5840], raldaDex.g[5841] };
                        Array.Resize(ref API2StringArray, API2StringArray.Length + 2);
                        API2StringArray[API2StringArray.Length - 2] = raldaDex.g[5882] + raldaDex.MessageSeparator + raldaDex.g[3000] + raldaDex.MessageSeparator + raldaDex.g[5843];
                        API2StringArray[API2StringArray.Length - 1] = raldaDex.g[5833] + raldaDex.MessageSeparator + raldaDex.g[1942] + raldaDex.MessageSeparator + raldaDex.g[5888];
                        API3StringArray = new string[] { raldaDex.g[5835] + raldaDex.MessageSeparator + raldaDex.g[5057] };
                    } else {
                        // An unmatched type takes the first branch's report name but keeps all
                        // three arrays empty, so both dropdowns end up with no items.
                        reportName = raldaDex.g[3366];
                    }

                    //Populate list
                    AeGzJ.Clear();
                    AeQx3q1y.Clear();
                    if (!string.IsNullOrEmpty(reportName)) {
                        Ae7jyY = reportName;
                        List<Item> reportDataList = new List<Item>();
                        List<Item> reportDataList2 = new List<Item>();
                        // Each entry becomes one Item in one of two lists: entries that begin with
                        // the g[3604] prefix go to the second list, and all others go to the
                        // first. Every Item keeps the full original entry as its key, while its
                        // display text is the remainder after prefix removal, converted by
                        // DisplayNameFromSnakeCase with g[3606] removed.
                        foreach (string item0 in DataStringArray) {
                            var item = item0;
                            if (item.StartsWith(raldaDex.g[3604])) {
                                item = item.Substring(raldaDex.g[3604].Length);
                                reportDataList2.Add(new Item(item0, Connector.DisplayNameFromSnakeCase(item).Replace(raldaDex.g[3606], string.Empty)));
                            } else {
                                // The report name followed by g[288] is checked before g[5810], so
                                // an entry with both prefixes loses only the report-name prefix.
                                if (item.StartsWith(reportName + raldaDex.g[288])) {
                                    item = item.Substring((reportName + raldaDex.g[288]).Length);
                                } else if (item.StartsWith(raldaDex.g[5810])) {
                                    item = item.Substring(raldaDex.g[5810].Length);
                                }
                                reportDataList.Add(new Item(item0, Connector.DisplayNameFromSnakeCase(item).Replace(raldaDex.g[3606], string.Empty)));
                            }
                        }

                        //AeGzJ
                        AeGzJ.Clear();
                        foreach (var item in reportDataList) {
                            AeGzJ.Add(item);
                        }
                        // Ae0yXq is null until the component reference is set; in that case only
                        // the bound list changes.
                        if (Ae0yXq != null) {
                            var items = Ae0yXq.GetDataList();
                            if (items != null)
                                await Ae0yXq.RemoveItemAsync(items);
                            // AddItemsAsync is called only when there are items, so an empty list
                            // leaves the dropdown cleared.
                            if (reportDataList.Count > 0) {
                                await Ae0yXq.AddItemsAsync(reportDataList);
                            }
                        }

                        //AeQx3q1y
                        AeQx3q1y.Clear();
                        foreach (var item in reportDataList2) {
                            AeQx3q1y.Add(item);
                        }
                        // Same replacement for the second dropdown, using the g[3604]-prefixed
                        // entries.
                        if (AeQZw4q != null) {
                            var items2 = AeQZw4q.GetDataList();
                            if (items2 != null)
                                await AeQZw4q.RemoveItemAsync(items2);
                            if (reportDataList2.Count > 0) {
                                await AeQZw4q.AddItemsAsync(reportDataList2);
                            }
                        }

                        // AevK is awaited before the API entries are added. This handler appends
                        // to AeQ6bXG and AeJzXY without clearing them.
                        await AevK();
                        foreach (string item in API2StringArray) {
                            AeQ6bXG.Add(item);
                        }
                        foreach (string item in API3StringArray) {
                            AeJzXY.Add(item);
                        }
                    }

                    // Set to a one-element array holding 2 on every path that does not throw,
                    // including when the report name is empty.
                    AeJ7b2v1z = new int[] { 2 };
                    DataStringArray = null;
                    API2StringArray = null;
                    API3StringArray = null;
                } catch (Exception e) {
                    // Same status rule as the other handler: the exception text replaces the
                    // status only when the status is non-null.
                    if (Ae1j1bbW != null) {
                        Ae1j1bbW = "!Exception " + e?.Message;
                    }
                }
            } finally {
                // Same rule as in the account-system handler: IsBusy is cleared only after the
                // raldaDex task has finished.
                if (!raldaDex.Ae8xbQZ) {
                    await raldaDex.Ae6k6q7zK;
                }
                IsBusy = false;
                StateHasChanged();
            }
        }
    }
}
