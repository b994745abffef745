/*
 * Event handlers for a Blazor report dialog: closing or accepting it, picking cell references,
 * choosing a report, changing an input, and setting up on first render. Most handlers share one
 * pattern. They set the status text and IsBusy, re-render, yield briefly, do the work inside an
 * aeDbContext opened on Macro.Connection, and show any exception in StatusBar. In finally they
 * await raldaDex.UiContext when not standalone, clear IsBusy and re-render. IsBusy is shared state
 * that OnButtonClick and OnReferenceClick check before starting; OnReportSelect and OnInputChange
 * do not check it.
 */
using Microsoft.AspNetCore.Components;
using System;
using System.Threading.Tasks;
using Syncfusion.Blazor.DropDowns;

namespace PririTia.melnoMex
{
    [Route("/bingwebmaster/reports")]
    public partial class Reports : ComponentBase
    {
        #region Methods
        /// <summary>
        /// Dispatch Task method calls.
        /// </summary>
        /// <param name="tag">
        ///     Anonymous argument in Javascript event.
        /// </param>
        /// <returns>
        /// Void
        /// </returns>
        public async Task OnButtonClick(object tag)
        {
            // Cancel is tested before the busy check and outside the try, so it closes the dialog
            // even while another handler is running, and it skips the finally cleanup.
            if (tag.Equals("Cancel"))
            {
                await Macro.CloseAsync();
                return;
            }
            // Ignores a click while a previous handler still holds IsBusy; the flag is set only
            // after this check.
            if (IsBusy)
            {
                return;
            }
            StatusBar = description;
            IsBusy = true;
            // The re-render and the 50 ms delay give the busy state and status text a chance to
            // appear before the work starts.
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);
            try
            {
                try
                {
                    // The context is disposed when the inner try block ends; neither the Help
                    // branch nor the OK branch uses it directly.
                    using var ContextACE = new aeDbContext(Macro.Connection);
                    if (tag.Equals("Help"))
                    {
                        // The help address is built from string resource 5159 followed by
                        // raldaDex.HelpUrlSuffix.
                        string function = raldaDex.Strings[5159];
                        raldaDex.OpenUrl(string.Concat("https://help.priritia.com/function/", function, raldaDex.HelpUrlSuffix));
                    }
                    else if (tag.Equals("OK") && ValidateInputs())
                    {
                        // Reached only for OK when ValidateInputs returns true; if it returns
                        // false, nothing else happens here and the dialog stays open.
                        Macro.Result = MacroResult;
                        await Macro.CloseAsync();
                    }
                }
                catch (Exception ex)
                {
                    // The message is written only when StatusBar is non-null; when it is null the
                    // exception is dropped without display.
                    if (StatusBar != null)
                        StatusBar = "!Exception " + ex.Message;
                }
            }
            finally
            {
                // Runs after success, error or close. Outside standalone mode it awaits
                // raldaDex.UiContext before clearing the busy flag and re-rendering.
                if (!raldaDex.IsStandalone)
                    await raldaDex.UiContext;
                IsBusy = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Select a cell reference for one of the report inputs.
        /// </summary>
        /// <param name="tag">
        ///     Anonymous argument in Javascript event.
        /// </param>
        /// <returns>
        /// Void
        /// </returns>
        public async Task OnReferenceClick(object tag)
        {
            if (IsBusy)
            {
                return;
            }
            StatusBar = description;
            IsBusy = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);
            try
            {
                try
                {
                    using var ContextACE = new aeDbContext(Macro.Connection);
                    // The tag is cast to string, so a non-string tag throws, and the catch below
                    // reports that exception. The tag is compared with resources 5154, 5155 and
                    // 5156 to choose which of the three references receives the selection; a tag
                    // matching none of them changes no reference.
                    if ((string)tag == raldaDex.Strings[5154])
                        FirstReference = await SelectReferenceAsync(ContextACE.Connection);
                    else if ((string)tag == raldaDex.Strings[5155])
                        SecondReference = await SelectReferenceAsync(ContextACE.Connection);
                    else if ((string)tag == raldaDex.Strings[5156])
                        ThirdReference = await SelectReferenceAsync(ContextACE.Connection);
                }
                catch (Exception ex)
                {
                    if (StatusBar != null)
                        StatusBar = "!Exception " + ex.Message;
                }
            }
            finally
            {
                if (!raldaDex.IsStandalone)
                    await raldaDex.UiContext;
                IsBusy = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Handle the report selection
        /// </summary>
        /// <param name="args">
        ///     Parameters from Blazor
        /// </param>
        /// <returns>
        /// Void
        /// </returns>
        public async Task OnReportSelect(SelectEventArgs<string> args)
        {
            // A null argument returns before IsBusy or the status text is touched.
            if (args == null)
                return;
            StatusBar = description;
            IsBusy = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);
            try
            {
                try
                {
                    using var ContextACE = new aeDbContext(Macro.Connection);
                    string report = args.ItemData;
                    ReportName = report;
                    // SelectedReport keeps the raw item, while ReportName drops a leading '*', so
                    // "*Sales" gives SelectedReport "*Sales" and ReportName "Sales". ReportFields
                    // is cleared before the new report info loads.
                    SelectedReport = report;
                    ReportFields = null;
                    if (ReportName.StartsWith('*'))
                        ReportName = ReportName.Substring(1);
                    ReportInfo = await GetReportInfoAsync(ContextACE.Connection);
                }
                catch (Exception ex)
                {
                    if (StatusBar != null)
                        StatusBar = "!Exception " + ex.Message;
                }
            }
            finally
            {
                if (!raldaDex.IsStandalone)
                    await raldaDex.UiContext;
                IsBusy = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Handle a changed input value.
        /// </summary>
        /// <param name="args">
        ///     New value from Blazor
        /// </param>
        /// <returns>
        /// Void
        /// </returns>
        public async Task OnInputChange(string args)
        {
            // Unlike the other handlers, this one does not set IsBusy or the status text first,
            // yet its finally block still clears IsBusy and re-renders.
            try
            {
                try
                {
                    using var ContextACE = new aeDbContext(Macro.Connection);
                    await UpdateInputAsync(args, ContextACE.Connection);
                }
                catch (Exception ex)
                {
                    if (StatusBar != null)
                        StatusBar = "!Exception " + ex.Message;
                }
            }
            finally
            {
                if (!raldaDex.IsStandalone)
                    await raldaDex.UiContext;
                IsBusy = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Initialize the dialog after the first render.
        /// </summary>
        /// <param name="firstRender">
        ///     True on the first render
        /// </param>
        /// <returns>
        /// Void
        /// </returns>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // Setup runs only on the first render; later renders return at once.
            if (!firstRender)
                return;
            IsBusy = true;
            await InvokeAsync(StateHasChanged);
            using var ContextACE = new aeDbContext(Macro.Connection);
            try
            {
                try
                {
                    // Settings, the report list and the fields are loaded first, before the branch
                    // below uses Connector and ReportList.
                    LoadSettings();
                    LoadReports();
                    LoadFields();
                    // Function arguments take priority: the selected index becomes 1 and the
                    // arguments are loaded. Without arguments, the first listed report is chosen,
                    // with category and mode taken from resources 206 and 2189. With no arguments
                    // and an empty list, no report is set.
                    if (Connector.FunctionArguments.Count > 0)
                    {
                        SelectedIndexes = new int[] { 1 };
                        await LoadArgumentsAsync(Connector.FunctionArguments, ContextACE.Connection);
                    }
                    else if (ReportList.Count > 0)
                    {
                        ReportCategory = raldaDex.Strings[206];
                        ReportValue = ReportList[0];
                        ReportName = ReportValue;
                        if (ReportName.StartsWith('*'))
                            ReportName = ReportName.Substring(1);
                        ReportMode = raldaDex.Strings[2189];
                        ReportInfo = await GetReportInfoAsync(ContextACE.Connection);
                    }
                }
                catch (Exception ex)
                {
                    if (StatusBar != null)
                        StatusBar = "!Exception " + ex.Message;
                }
            }
            finally
            {
                // Same cleanup as the other handlers; it runs after an exception as well.
                if (!raldaDex.IsStandalone)
                    await raldaDex.UiContext;
                IsBusy = false;
                StateHasChanged();
            }
        }
        #endregion
    }
}
