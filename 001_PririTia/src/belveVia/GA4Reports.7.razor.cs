/*
 * Handles the startup and dropdown-change events of the GA4Reports component, and reads the lists
 * behind its report-property and date-column dropdowns. Each handler follows one pattern: set
 * IsBusy and render, yield briefly, do its work using the connection string of a LiteConnection
 * built from the shared connection, then return to raldaDex.SynchronizationContext unless the app
 * is down, clear IsBusy and render again. The key selection and the report-property selection set
 * PropertyKeyId and ReportPropertyId, which are passed together to GetAccessToken. Failures are
 * reported through tbServerMessage as text starting with "!".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;



namespace PririTia.belveVia
{
    public partial class GA4Reports
    {

        #region Events

        /// <summary>
        /// Fetches a token first when ddReportPropertyIds is empty, then makes sure the selected
        /// report property is in the dropdown before loading the report and date fields.
        /// </summary>
        async Task StartUp()
        {
            IsBusy = true;
            // Rendering and then waiting 50 ms lets the busy state show before the slower work
            // starts.
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);
            // A token is requested and the date columns are refreshed here only when
            // ddReportPropertyIds is empty.
            if (ddReportPropertyIds.Count == 0)
            {
                // The LiteConnection is created only to pass its ConnectionString on, and it is
                // disposed when this block ends.
                using var cLite = new LiteConnection(connection.ConnectionString);
                Connector.ConnectorName = raldaDex.Strings[652];
                await Connector.GoogleAnalyticsV1a.GetAccessToken(PropertyKeyId, ReportPropertyId, cLite.ConnectionString);
                UpdateDateColumns();
            }
            // Later component and dropdown calls resume on raldaDex.SynchronizationContext, and
            // this step is skipped when AppDown is set.
            if (!raldaDex.AppDown)
            {
                await raldaDex.SynchronizationContext;
            }

            try
            {
                ReportProperty reportProperty = SelectedReportProperty;
                if (reportProperty != null)
                {
                    using var cLite = new LiteConnection(connection.ConnectionString);

                    // Linear search by Id; for example, if the selected property has Id 7 and no
                    // listed item has Id 7, it is added to the dropdown.
                    List<ReportProperty> items = await GetReportPropertiesData();
                    bool found = false;
                    foreach (var item in items)
                    {
                        if (item.Id == reportProperty.Id)
                        {
                            found = true;
                            break;
                        }
                    }

                    if (!found)
                    {
                        await ddReportPropertyId.AddItemsAsync(new ReportProperty[] { reportProperty });
                        // The list is read again after the add so that ReportPropertiesData
                        // mirrors the dropdown, including the new item; a null result leaves
                        // ReportPropertiesData unchanged.
                        List<ReportProperty> data = await GetReportPropertiesData();

                        if (data != null)
                        {
                            ReportPropertiesData.Clear();
                            foreach (var entry in data)
                            {
                                ReportPropertiesData.Add(entry);
                            }
                        }
                    }

                    // Fields are set only when a property is selected, and the date-column
                    // selection is cleared afterwards.
                    await SetReportFields(cLite.ConnectionString);
                    await SetDateFields();
                    if (ddColumnDateId != null)
                    {
                        await ddColumnDateId.ClearAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                // The error text is written only when tbServerMessage is not null, so a null
                // message stays null and the exception is dropped.
                if (tbServerMessage != null)
                {
                    tbServerMessage = "!Exception " + ex.Message;
                }
            }
            if (!raldaDex.AppDown)
            {
                await raldaDex.SynchronizationContext;
            }

            IsBusy = false;
            StateHasChanged();
        }

        /// <summary>
        /// Stores the chosen key, keeping the raw value in ePropertyKeyId and clearing
        /// ePropertyKeyIdItem, and then reloads the fields through SetFields. A null args does
        /// nothing, not even the busy toggle.
        /// </summary>
        public async Task OnChangeEventPropertyKeyId(SelectEventArgs<string> args)
        {
            if (args != null)
            {
                tbServerMessage = GA4Reports.description;
                IsBusy = true;
                await InvokeAsync(StateHasChanged);
                await Task.Delay(50);
                try
                {
                    using var cLite = new LiteConnection(connection.ConnectionString);

                    PropertyKeyId = args.ItemData;
                    ePropertyKeyId = PropertyKeyId;
                    ePropertyKeyIdItem = null;
                    // A leading '*' is removed only from PropertyKeyId: for "*k1", PropertyKeyId
                    // becomes "k1" while ePropertyKeyId stays "*k1".
                    if (PropertyKeyId.StartsWith('*')) { PropertyKeyId = PropertyKeyId.Substring(1); }

                    await SetFields(cLite.ConnectionString);
                }
                catch (Exception ex)
                {
                    if (tbServerMessage != null)
                    {
                        tbServerMessage = "!Exception " + ex.Message;
                    }
                }
                if (!raldaDex.AppDown)
                {
                    await raldaDex.SynchronizationContext;
                }

                IsBusy = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Ignored when args is null or a QueryId is set. ReportPropertyId and eReportPropertyId
        /// both take the selected item's Key, which is null if ItemData is null.
        /// </summary>
        public async Task OnChangeEventReportPropertyId(SelectEventArgs<Item> args)
        {
            if (args != null && string.IsNullOrEmpty(QueryId))
            {
                tbServerMessage = GA4Reports.description;
                IsBusy = true;
                await InvokeAsync(StateHasChanged);
                await Task.Delay(50);
                try
                {
                    using var cLite = new LiteConnection(connection.ConnectionString);

                    string content = args.ItemData?.Key;

                    eReportPropertyId = content;
                    ReportPropertyId = content;

                    // content is reused for the token result; a value starting with '!' becomes
                    // the server message, and any other value is not kept.
                    content = await Connector.GoogleAnalyticsV1a.GetAccessToken(PropertyKeyId, ReportPropertyId, cLite.ConnectionString);
                    if (content != null && content.StartsWith('!'))
                    {
                        tbServerMessage = content;
                    }

                    UpdateDateColumns();
                }
                catch (Exception ex)
                {
                    if (tbServerMessage != null)
                    {
                        tbServerMessage = "!Exception " + ex.Message;
                    }
                }
                if (!raldaDex.AppDown)
                {
                    await raldaDex.SynchronizationContext;
                }

                IsBusy = false;
                StateHasChanged();
            }

        }
        #endregion


        #region Methods

        /// <summary>
        /// Returns ReportProperties as a new list unless the dropdown exists. In that case the
        /// dropdown's data list is used instead, and a null data list gives an empty list rather
        /// than falling back to ReportProperties.
        /// </summary>
        async Task<List<ReportProperty>> GetReportPropertiesData()
        {
            if (!raldaDex.AppDown)
            {
                await raldaDex.SynchronizationContext;
            }

            List<ReportProperty> data = ReportProperties.ToList();
            if (ReportPropertiesDropDown != null)
            {
                var d0 = ReportPropertiesDropDown.GetDataList();
                if (d0 == null)
                {
                    data = new List<ReportProperty>();
                }
                else
                {
                    data = d0.ToList();
                }
            }
            return data;
        }

        /// <summary>
        /// Follows the same rule as GetReportPropertiesData, using DateColumnsData and
        /// DateColumnsDropDown.
        /// </summary>
        async Task<List<string>> GetDateColumnsData()
        {
            if (!raldaDex.AppDown)
            {
                await raldaDex.SynchronizationContext;
            }

            List<string> data = DateColumnsData.ToList();
            if (DateColumnsDropDown != null)
            {
                var d0 = DateColumnsDropDown.GetDataList();
                if (d0 == null)
                {
                    data = new List<string>();
                }
                else
                {
                    data = d0.ToList();
                }
            }
            return data;
        }

        #endregion
    }
}
