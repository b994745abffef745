/*
 * Handles the events of a Blazor function-editing component. A change event sets Debug from the
 * event value and rebuilds TemporaryFields, choosing between plain option names and names prefixed
 * with column letters. A click event routes its tag to help, save, run, view, insert, export and
 * other actions against the active sheet. GetSource returns the list of source names. Both
 * handlers follow the same pattern: skip if IsBusy, show the description in Title, render, open a
 * SheetScope, write any exception message into Title, and finally return to the UI context, clear
 * IsBusy and render again.
 */
using PririTia;
using PririTia.Function;
using ExcelDna.Integration;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;

namespace PririTia.Function
{
    public partial class QuickFunctions: ComponentBase
    {

        /// <summary>
        /// The cast of args.Value to bool throws if the value is not a bool; the catch below then
        /// shows that message in Title and no fields are rebuilt.
        /// </summary>
        protected async Task OnChanged(ChangeEventArgs args)
        {

            // Events that arrive while IsBusy is set are ignored rather than queued. A null args
            // is also ignored, with no busy cycle.
            if (!IsBusy && args != null)
            {
                Title = description;
                IsBusy = true;
                // Rendering and the 50 ms delay happen before any work, so the busy state and
                // description can appear on screen first.
                await InvokeAsync(StateHasChanged);
                await Task.Delay(50);

                try
                {
                    try
                    {
                        Debug = (bool)args.Value;
                        // The scope is disposed in the finally block whether the field rebuild
                        // succeeds or throws.
                        SheetScope scope = new SheetScope(Dashboard.ActiveSheet);
                        try
                        {

                            // C gathers the new labels in option order. F starts as the current
                            // selection F1 and is converted to the same label style as C.
                            List<string> C = new List<string>();
                            string F = F1;
                            // With UsingNumericHeaders, labels are the bare options. A selection
                            // held in lettered form is turned back into the bare option it names.
                            if (UsingNumericHeaders)
                            {
                                // raldaDex.IndexToLetters(i) gives the column letters for position
                                // i. If it follows the usual sheet scheme, index 0 with option
                                // "Price" pairs "A (Price)" with "Price".
                                for (int i = 0; i < options.Count; i++)
                                {
                                    C.Add(options[i]);
                                    if (F == $"{raldaDex.IndexToLetters(i)} ({options[i]})")
                                    {
                                        F = options[i];
                                    }
                                }
                            }
                            else
                            {
                                // Otherwise each label gets its column letters. For example,
                                // option "Qty" at index 1 becomes "B (Qty)" if IndexToLetters(1)
                                // is "B", and a selection of "Qty" becomes "B (Qty)" as well.
                                for (int i = 0; i < options.Count; i++)
                                {
                                    C.Add($"{raldaDex.IndexToLetters(i)} ({options[i]})");
                                    // A selection that matches no option passes through unchanged.
                                    if (F == options[i])
                                    {
                                        F = $"{raldaDex.IndexToLetters(i)} ({options[i]})";
                                    }
                                }

                            }

                            // TemporaryFields is cleared before refilling, so it ends up holding
                            // exactly C. If there are no options, it ends up empty.
                            TemporaryFields.Clear();
                            foreach (string i in C)
                            {
                                TemporaryFields.Add(i);
                            }
                            F1 = F;
                            F1 = F;

                        }
                        finally
                        {
                            if (scope != null)
                            {
                                ((IDisposable)scope).Dispose();
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // Title was set to description above, so the message is dropped only when
                        // description is null.
                        if (Title != null)
                        {
                            Title = "!Exception " + e?.Message;
                        }
                    }
                }
                finally
                {
                    // If the code is not on the UI thread, it awaits raldaDex.UiContext before
                    // resetting IsBusy and calling StateHasChanged directly.
                    if (!raldaDex.IsOnUiThread)
                    {
                        await raldaDex.UiContext;

                    }
                    this.IsBusy = false;
                    this.StateHasChanged();
                }
            }
        }

        protected async Task OnClick(object tag)
        {
            // Cancel is checked before the IsBusy guard, so it works even while another action is
            // running. It sets the dialog formula from Strings[48] and reopens the dialog without
            // saving anything.
            if (tag.Equals("Cancel"))
            {
                Dashboard.FunctionDialog.Parameters.Formula = raldaDex.Strings[48];
                await Dashboard.Dialog();

                return;
            }

            if (!IsBusy)
            {
                Title = description;
                IsBusy = true;
                await InvokeAsync(StateHasChanged);
                await Task.Delay(50);
                try
                {
                    try
                    {
                        SheetScope scope = new SheetScope(Dashboard.ActiveSheet);
                        try
                        {
                            // A tag that is not a string becomes null here and matches no case, so
                            // only the busy cycle runs.
                            switch (tag as System.String)
                            {
                                case "Help":
                                    {
                                        string topic = raldaDex.Strings[7222];
                                        raldaDex.OpenUrl("https://help.vendor.example/function/" + topic + raldaDex.HelpUrlSuffix);
                                    }
                                    break;
                                case "OK":
                                    {
                                        // Parameters are updated and saved to the sheet first. The
                                        // component's source, fields, filter, sort, top, settings,
                                        // destination and formula are then copied into
                                        // Dashboard.FunctionDialog.Parameters before the dialog is
                                        // awaited.
                                        await this.UpdateParameters();
                                        await this.SaveToSheet(scope.Sheet);

                                        Dashboard.FunctionDialog.Parameters.Source = this.source;
                                        Dashboard.FunctionDialog.Parameters.Fields = this.fields;
                                        Dashboard.FunctionDialog.Parameters.Filter
                                            = this.filter;
                                        Dashboard.FunctionDialog.Parameters.Sort
                                            = this.sort;
                                        Dashboard.FunctionDialog.Parameters.Top
                                            = this.top;
                                        Dashboard.FunctionDialog.Parameters.Settings
                                            = this.settings;
                                        Dashboard.FunctionDialog.Parameters.Destination =
                                            this.destination;
                                        Dashboard.FunctionDialog.Parameters.Formula =
                                            this.formula;
                                        await Dashboard.Dialog();
                                    }
                                    break;

                                // These cases compare against raldaDex.Strings at run time,
                                // because case labels must be constants. The first guard that
                                // matches wins, so two equal entries would always route to the
                                // earlier case.
                                case string value when value == raldaDex.Strings[7223]:
                                    {
                                        // This takes the same update-and-save steps as OK, but
                                        // runs the function on the scoped sheet instead of
                                        // reopening the dialog.
                                        await this.UpdateParameters();
                                        await this.SaveToSheet(scope.Sheet);
                                        await Dashboard.FunctionDialog.Run(scope.Sheet);
                                    }
                                    break;
                                case string value when value == raldaDex.Strings[7224]:
                                    {
                                        await this.ShowView(scope.Sheet);
                                    }
                                    break;
                                case string value when value == raldaDex.Strings[7225]:
                                    {
                                        await this.ShowWidgets();
                                    }
                                    break;
                                case string value when value == raldaDex.Strings[7226]:
                                    {
                                        await this.UpgradeWidgets();
                                    }
                                    break;
                                case string value when value == raldaDex.Strings[5054]:
                                    {
                                        await this.ShowCheatSheet(scope.Sheet);

                                    }
                                    break;
                                case string value when value == raldaDex.Strings[7227]:
                                    {
                                        await ShowSettings();
                                    }
                                    break;
                                case string value when value == raldaDex.Strings[7228]:
                                    {
                                        await ShowOptions();
                                    }
                                    break;
                                // The boolean argument is the only difference between this insert
                                // action and the next one.
                                case string value when value == raldaDex.Strings[7229]:
                                    {
                                        await this.InsertFunction(true, scope.Sheet);
                                    }
                                    break;
                                case string value when value == raldaDex.Strings[7230]:
                                    {
                                        await this.InsertFunction(false, scope.Sheet);
                                    }
                                    break;
                                case string value when value == raldaDex.Strings[7231]:
                                    {
                                        await Validate();
                                    }
                                    break;
                                case string value when value == raldaDex.Strings[7232]:
                                    {
                                        await Export();
                                    }
                                    break;

                                case string value when value == raldaDex.Strings[7233]:
                                    {
                                        // PythonSource is replaced only by a non-empty result. A
                                        // null or empty result keeps the previous value.
                                        string? python = await Dashboard.GetPythonSource(scope.Sheet);
                                        if (!string.IsNullOrEmpty(python))
                                        {
                                            PythonSource = python;
                                        }
                                    }
                                    break;
                                // This opens a second help topic, built the same way as Help but
                                // from Strings[6269].
                                case string value when value == raldaDex.Strings[7028]:
                                    {
                                        string topic = raldaDex.Strings[6269];

                                        raldaDex.OpenUrl("https://help.vendor.example/function/" + topic + raldaDex.HelpUrlSuffix);
                                    }
                                    break;
                            }
                        }
                        finally
                        {
                            if (scope != null)
                            {
                                ((IDisposable)scope).Dispose();
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // The exception handling matches OnChanged: the message reaches Title only
                        // when Title is non-null, and busy state is still cleared in the finally
                        // block.
                        if (Title != null)
                        {
                            Title = "!Exception " + e?.Message;
                        }
                    }
                }
                finally
                {
                    if (!raldaDex.IsOnUiThread)
                    {
                        await raldaDex.UiContext;
                    }
                    IsBusy = false;
                    StateHasChanged();
                }
            }
        }

        /// <summary>
        /// The list starts as a copy of sourceOptions. When dataSource exists, its GetDataList
        /// result replaces that copy entirely instead of merging with it, and a null result gives
        /// an empty list.
        /// </summary>
        public async Task<List<string>> GetSource()
        {

            // The code switches to the UI context before reading component state, so callers on
            // any thread receive the list from the UI thread.
            if (!raldaDex.IsOnUiThread)
            {
                await raldaDex.UiContext;
            }
            List<string> sources = this.sourceOptions.ToList<string>();
            if (this.dataSource != null)
            {
                IEnumerable<string> sources2 = this.dataSource.GetDataList();
                sources = !(sources2 == null) ? sources2.ToList<string>() : new List<string>();
            }
            return sources;
        }

    }
}
