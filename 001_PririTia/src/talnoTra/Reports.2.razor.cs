/*
 * Handles the tab and file-menu selections of the report settings component. Both handlers follow
 * the same sequence: ignore the call while IsBusy is set, reset Description, render the busy state
 * and pause briefly, then do the work inside a BusyScope tied to _busyDB's token, switching to
 * raldaDex.ExcelContext when not already on the Excel thread. Tab selection rebuilds DataSetItems
 * from the filter list and the report's data-set names. File selection loads, reloads or saves the
 * JSON parameter file through FileReaderJSON, tracking it in _jsonFilePath and _currentFilePath,
 * or picks workspace names. Errors become a Description message, and the finally block always
 * clears the busy state.
 */
using System.Diagnostics;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;


namespace PririTia.talnoTra;

/// <summary>  ///<para>This class creates a controller for setting the AdReports report</para> 
/// </summary>  
public partial class Reports : ComponentBase
{
    #region METHODS

    /// <summary>  ///<para>This method handles the tab selection</para> 
    /// </summary>  
    /// <param name="tag">The tab clicked on</param>
    private async Task OnTabSelected(object tag)
    {
        // Both handlers share the IsBusy flag, so a selection made while either one runs is
        // dropped, not queued.
        if (IsBusy) return;
        Description = description;
        IsBusy = true;
        await InvokeAsync(StateHasChanged);
        // The short delay lets the renderer show the busy state before work that may occupy the
        // thread begins.
        await Task.Delay(50);
        // Awaiting ExcelContext moves the continuation onto the Excel thread; the check skips the
        // switch when already there.
        if (!raldaDex.IsExcelThread)
        {
            await raldaDex.ExcelContext;
        }

        try
        {
            try
            {
                using (new BusyScope(_busyDB.Token))
                {
                    if (!raldaDex.IsExcelThread)
                    {
                        await raldaDex.ExcelContext;
                    }
                    // Data Panel tab
                    if ((string)tag == raldaDex.Strings[5054])
                    {
                        // Replace with null deletes every occurrence of that text, so the prefix
                        // used below is built from the bare report name.
                        string reportName = AnalysesForminputReportName.Replace(raldaDex.Strings[287], null);
                        List<string> filteredItems = new List<string>();
                        List<string> datasetItems = await CallFilterList();
                        // Build filter from Activity data-sets
                        foreach (string item in datasetItems)
                        {
                            // Entries already prefixed with the report name and colon are dropped
                            // so the report's own data sets, re-added below, do not appear twice;
                            // for report R, "R:x" is dropped and "S:x" kept.
                            if (!item.StartsWith(reportName + raldaDex._cColon))
                            {
                                filteredItems.Add(item);
                            }
                        }
                        // DataSetItems is cleared and refilled in place rather than assigned a new
                        // list.
                        DataSetItems.Clear();
                        foreach (string item in filteredItems)
                        {
                            DataSetItems.Add(item);
                        }
                        // From a workspace, the report contributes a single entry ending in
                        // _csWorkspace instead of one entry per data-set name.
                        if(FromWorkspace)
                        {
                            DataSetItems.Add(reportName + raldaDex._cColon + _csWorkspace);
                        }
                        else
                        {
                            string[] names = DataSetNames;
                            // Report ad-hoc filter names without report name
                            if (reportName == raldaDex.Strings[1427])
                            {
                                for (int i = 0; i < names.Length; i++)
                                {
                                    // The names array is overwritten element by element with the
                                    // ad-hoc name taken from each full name.
                                    names[i] = Connector.LIB_Report.GetAdHocNameFromFullName(names[i]);
                                }
                            }
                            // Show reportname:filtername
                            foreach (string item in names)
                            {
                                DataSetItems.Add(reportName + raldaDex._cColon + item);
                            }
                        }
                    }
                    // Data Source tab
                    else if ((string)tag == raldaDex.Strings[5055])
                    {
                        // Returning here still runs the outer finally block, so IsBusy is cleared
                        // and the view re-renders.
                        if (DataSourceNames == null)
                        {
                            return;
                        }
                        List<string> sourceNames = DataSourceNames.ToList();
                        await DataSourceListBox.RemoveItemAsync(sourceNames, null);
                        IEnumerable<string> filterItems = await CallFilterList();
                        // A null filter list leaves DataSetItems as it was rather than emptying
                        // it.
                        if (filterItems != null)
                        {
                            DataSetItems.Clear();
                            foreach (string item in filterItems)
                            {
                                DataSetItems.Add(item);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The message is written only when Description is non-null; after the reset above
                // it holds the description field, so a null field suppresses the report. A
                // non-string tag makes the (string) casts throw and also lands here.
                if (Description != null)
                {
                    Description = "!Exception " + ex?.Message;
                }
            }
        }
        finally
        {
            // The finally block returns to the Excel thread before clearing IsBusy, then calls
            // StateHasChanged directly.
            if (!raldaDex.IsExcelThread)
            {
                await raldaDex.ExcelContext;
            }
            IsBusy = false;
            StateHasChanged();
        }
    }

    /// <summary>  ///<para>This method handles the report file selection</para> 
    /// </summary>  
    /// <param name="tag">The tag that corresponds to the tab selection</param>
    private async Task OnFileSelected(object tag)
    {
        if (IsBusy) return;
            
        Description = description;
        IsBusy = true;
        await InvokeAsync(StateHasChanged);
        await Task.Delay(50);

        try
        {
            try
            {
                using (BusyScope scope = new BusyScope(_busyDB.Token))
                {
                    // ActiveToken exposes the scope's token while the operation runs; the finally
                    // block sets it back to null.
                    ActiveToken = scope.Token;
                    // Equals lets a non-string tag fail this test without throwing; the later
                    // branches cast and would throw into the catch.
                    if (tag.Equals(raldaDex.Strings[4850]))
                    {
                        raldaDex.LogProvider.EventLog(raldaDex.Strings[4851]);
                        // Clearing the path first keeps an earlier selection's path from surviving
                        // when the returned properties lack the path key.
                        _jsonFilePath = null;
                        Dictionary<string, string> previewFileProperties = await SelectFileProperties(null, PreviewJson, scope.Token);
                        // The returned dictionary is read by key: Strings[580] holds the chosen
                        // path and Strings[47] holds a message that takes precedence over loading.
                        if (previewFileProperties.ContainsKey(raldaDex.Strings[580]))
                        {
                            _jsonFilePath = previewFileProperties[raldaDex.Strings[580]];
                        }
                        if (previewFileProperties.ContainsKey(raldaDex.Strings[47]))
                        {
                            Description = previewFileProperties[raldaDex.Strings[47]];
                        }
                        else if (string.IsNullOrEmpty(_jsonFilePath))
                        {
                            Description = raldaDex.Strings[4852];
                        }
                        else
                        {
                            // Load stored file parameters
                            FileReaderJSON.Load(_jsonFilePath, previewFileProperties);
                            ObtainEditValues();
                            _currentFilePath = _jsonFilePath;
                            // PreviewJson is cleared only after a successful load, so a selection
                            // that ends with a message keeps it for the next attempt.
                            PreviewJson = null;
                            await AnalysesFormRefresh(scope.Token);
                        }
                    }
                    else if ((string)tag == raldaDex.Strings[4853])
                    {
                        raldaDex.LogProvider.EventLog(raldaDex.Strings[4854]);
                        // Reloading needs a path set by an earlier load or save; returning here
                        // still runs the finally block.
                        if (_currentFilePath == null)
                        {
                            Description = raldaDex.Strings[4855];
                            return;
                        }
                        _jsonFilePath = _currentFilePath;
                        // The stored text is read from the current path plus the Strings[22]
                        // suffix and converted, so SelectFileProperties works from the saved file
                        // rather than PreviewJson.
                        string fileContent = raldaDex.ConvertText(FileReaderJSON.ReadAllText(_jsonFilePath + raldaDex.Strings[22]));
                        Dictionary<string, string> fileProperties = await SelectFileProperties(_jsonFilePath, fileContent, scope.Token);
                        if (fileProperties.ContainsKey(raldaDex.Strings[47]))
                        {
                            Description = fileProperties[raldaDex.Strings[47]];
                        }
                        else if (string.IsNullOrEmpty(_jsonFilePath))
                        {
                            // _jsonFilePath was just copied from a non-null _currentFilePath, so
                            // this message appears only when that path is an empty string.
                            Description = raldaDex.Strings[4852];
                        }
                        else
                        {
                            // Load stored file parameters
                            FileReaderJSON.Load(_jsonFilePath, fileProperties);
                            ObtainEditValues();
                            _currentFilePath = _jsonFilePath;
                            await AnalysesFormRefresh(scope.Token);
                        }
                    }
                    else if ((string)tag == raldaDex.Strings[4856])
                    {
                        raldaDex.LogProvider.EventLog(raldaDex.Strings[4857]);
                        if (_currentFilePath == null)
                        {
                            Description = raldaDex.Strings[4855];
                            return;
                        }
                        // Save stored file parameters
                        FileReaderJSON.Save(_currentFilePath);
                        // After saving to the old path, the value returned by ObtainEditValues
                        // becomes both the JSON path and the current path.
                        _jsonFilePath = ObtainEditValues();
                        _currentFilePath = _jsonFilePath;
                        await AnalysesFormRefresh(scope.Token);
                    }
                    else if ((string)tag == raldaDex.Strings[5037])
                    {
                        // Unlike the two branches below, the chosen account is also loaded at
                        // once, with the same token.
                        _formAccountQWorkspace = await SelectAdaccountIDqName(scope.Token);
                        await LoadWorkspaceAccount(_formAccountQWorkspace, scope.Token);
                    }
                    else if ((string)tag == raldaDex.Strings[5038])
                    {
                        _formReportQWorkspace = await SelectAdaccountIDqName(scope.Token);
                    }
                    else if ((string)tag == raldaDex.Strings[5039])
                    {
                        _formRangeQWorkspace = await SelectAdaccountIDqName(scope.Token);
                    }
                }
            }
            catch (Exception ex)
            {
                if (Description != null)
                {
                    Description = "!Exception " + ex?.Message;
                }
            }
        }
        finally
        {
            ActiveToken = null;
            IsBusy = false;
            // Here the render is requested through InvokeAsync before switching back to the Excel
            // thread, the reverse of OnTabSelected's order.
            await InvokeAsync(StateHasChanged);
            if (!raldaDex.IsExcelThread)
            {
                await raldaDex.ExcelContext;
            }
        }
    }

    #endregion
}
