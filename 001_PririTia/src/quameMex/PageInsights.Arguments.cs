/*
 * Builds a command-line style argument list from a page-insights dialog and handles the dialog's
 * buttons. The three handlers share one pattern. Each returns early while IsBusy is set and shows
 * description in StatusText. A 50 ms pause lets that busy state render. The work runs in a
 * CancelScope tied to HostWindow.AebQxk, and a finally block clears IsBusy and rerenders.
 * HandleParameterSetAsync and HandleResolutionAsync fill or manage the start, end and account
 * fields that BuildArgumentsAsync later reads. HandleDialogButtonAsync calls BuildArgumentsAsync
 * on OK and passes StepLines to HostWindow.ResultLines before closing the page.
 */
using static PririTia.aeCore;
using System;
using System.Text;
using System.Text.Json;
using System.Linq;
using System.Net.Http;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Threading;
using System.Windows.Forms;
using System.Threading.Tasks;
using System.Collections.Generic;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using MimeKit;
using ExcelDna.Integration;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using System.Drawing.Printing;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using System.Text.Json.Nodes;

namespace PririTia.quameMex
{
    [Route("/facebook/pageinsights")]
    public partial class PageInsights : ComponentBase
    {
        /// <summary>
        /// Turns the dialog's current choices into the argument list in StepLines. Returns false,
        /// with a message in StatusText, when a start or end time is missing or fewer than two date
        /// parts were added. StepLines is rebuilt from empty on every call.
        /// </summary>
        async Task<bool> BuildArgumentsAsync(System.Threading.CancellationTokenSource cts)
        {
            // Stops before anything is built, so a cancelled dialog leaves StepLines as it was.
            if (cts.IsCancellationRequested) return false;
            // The wait on Ae6k6q7zK runs only while Ae8xbQZ is false; the same guard repeats
            // before returning true and in the finally block of all three handlers.
            if (!Ae8xbQZ) await Ae6k6q7zK;
            // A failed call leaves a partly built list here, but HandleDialogButtonAsync hands
            // StepLines over only when this method returns true.
            StepLines = new List<string>();

            // An empty Notes adds the single flag "--question-none" in place of the before/after
            // pair.
            if (!string.IsNullOrEmpty(Notes))
            {
                // Both flags carry the same text; Notes "x" yields "--before=x" then "--after=x".
                StepLines.Add("--before=" + Notes);
                StepLines.Add("--after=" + Notes);
            }
            else
            {
                StepLines.Add("--question-none");
            }

            // AccountValue wins over AccountName when both are set. If neither is set, the method stops
            // here and the end time is never checked.
            if (!string.IsNullOrEmpty(AccountValue))
            {
                // With AccountValue "A", two entries are added, "--time-start" and
                // "--time-start=A"; the AccountName branch adds only the valued form.
                StepLines.Add("--time-start");
                StepLines.Add("--time-start=" + AccountValue);
            }
            else if (!string.IsNullOrEmpty(AccountName))
            {
                StepLines.Add("--time-start=" + AccountName);
            }
            else
            {
                StatusText = "Please select a name to save before continuing";
                return false;
            }

            // The end time follows the start pattern: Ae1kXJJ takes precedence over Aevw1g1w, and
            // only the first adds a bare "--time-end" before the valued flag.
            if (!string.IsNullOrEmpty(Ae1kXJJ))
            {
                StepLines.Add("--time-end");
                StepLines.Add("--time-end=" + Ae1kXJJ);
            }
            else if (!string.IsNullOrEmpty(Aevw1g1w))
            {
                StepLines.Add("--time-end=" + Aevw1g1w);
            }
            else
            {
                StatusText = "Select an end time";
                return false;
            }

            // Any value other than the exact string "Unspecified" is passed on; a null value
            // concatenates as empty and gives "--time-zone=".
            if (AeJ7z7kB != "Unspecified")
            {
                StepLines.Add("--time-zone=" + AeJ7z7kB);
            }

            if (Aej4zB5b)
            {
                StepLines.Add("--time-utc");
            }

            // Keys are joined with semicolons and no leading separator; keys A, B, C give
            // "--metrics=A;B;C", and an empty list gives "--metrics=". A null item appends
            // nothing, so [A, null, C] gives "A;;C".
            List<Item> metrics = await AeK5xV();
            StringBuilder joinString = new StringBuilder();
            foreach (var item in metrics)
            {
                if (joinString.Length > 0) joinString.Append(";");
                joinString.Append(item?.Key);
            }
            StepLines.Add("--metrics=" + joinString.ToString());

            // cnt counts how many date parts were added; at least two are required. When TimePeriodMode is
            // 0, the single end offset counts as both.
            int cnt = 0;
            // Mode 0 skips all three optional parts; cnt is set to 2 directly, so the check below
            // passes.
            if (TimePeriodMode == 0)
            {
                StepLines.Add("--time-end-offset=" + Ae3kGQ);
                cnt = 2;
            }
            else
            {
                if (AeW9v1v)
                {
                    // A "--date" choice counts only when AegQK holds a DateTime. If AegQK is null,
                    // nothing is added and cnt is unchanged. The date is written as year-month-day
                    // with dashes.
                    if (AeJB6x1x == "--date" && AegQK is DateTime)
                    {
                        StepLines.Add("--date=" + AegQK.Value.ToString("yyyy-MM-dd"));
                        cnt++;
                    }
                    else if (AeJB6x1x == "--start-offset")
                    {
                        StepLines.Add("--start-offset=" + AekQG);
                        cnt++;
                    }
                    else if (AeJB6x1x == "--none")
                    {
                        StepLines.Add("--start-none=" + Ae2qbz5v);
                        cnt++;
                    }
                }
                // This part adds two entries but raises cnt by only one.
                if (AeV5vw)
                {
                    StepLines.Add("--end-offset=" + Aey3q0z);
                    StepLines.Add("--end-custom=" + Ae8xK4q);
                    cnt++;
                }
                // Mirrors the start part: AeXzGW selects the end entry, and "--end-date" counts
                // only when AeQqWx holds a DateTime.
                if (Ae2qq8qy)
                {
                    if (AeXzGW == "--end-date" && AeQqWx is DateTime)
                    {
                        StepLines.Add("--end-date=" + AeQqWx.Value.ToString("yyyy-MM-dd"));
                        cnt++;
                    }
                    else if (AeXzGW == "--end-offset")
                    {
                        StepLines.Add("--end-offset=" + Aev6bg);
                        cnt++;
                    }
                    else if (AeXzGW == "--end-none")
                    {
                        StepLines.Add("--end-none=" + Ae0qGW4y);
                        cnt++;
                    }
                }
            }
            // With TimePeriodMode not 0, this passes only if at least two of the three enabled parts added
            // something, for example a start date plus an end offset.
            if (cnt < 2)
            {
                StatusText = "Select a start and end time";
                return false;
            }
            // This closing entry is reached only after every check has passed.
            StepLines.Add("--metrics");
            if (!Ae8xbQZ) await Ae6k6q7zK;
            return true;
        }

        async Task HandleParameterSetAsync(object tag)
        {
            // A click while a previous action is still running returns at once and does nothing.
            if (IsBusy) return;
            StatusText = description;
            IsBusy = true;
            // Rendering through InvokeAsync and then pausing 50 ms lets the busy state and status
            // text show before the work starts.
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);
            try
            {
                // The scope is disposed when the try block ends; its AebQxk token is what the
                // calls below receive.
                using var tokenScope = new CancelScope(HostWindow.AebQxk);

                // ActionCancellation holds the token only for the length of this call; it is cleared in
                // finally.
                ActionCancellation = tokenScope.AebQxk;

                // tag is cast to string, so a tag of another type throws InvalidCastException,
                // which the catch below handles.
                if ((string)tag == "Load")
                {
                    Ae5vj1jK.AeJ3y3jJ("AeFx1xW5tOnParameterSetModified_Click");
                    // Load passes null as the name, while Save passes SelectedAccount to the same
                    // method.
                    await Aeqk4q0w(null, tokenScope.AebQxk);
                }
                else if ((string)tag == "Save")
                {
                    Ae5vj1jK.AeJ3y3jJ("AeFx1xW5tOnParameterSetFilterSave_Click");
                    if (string.IsNullOrEmpty(SelectedAccount))
                    {
                        StatusText = "Please select a name to save before continuing";
                    }
                    else
                    {
                        await Aeqk4q0w(SelectedAccount, tokenScope.AebQxk);
                    }
                }
                else if ((string)tag == "Delete")
                {
                    Ae5vj1jK.AeJ3y3jJ("AeFx1xW5tOnParameterSetDelete_Click");
                    if (string.IsNullOrEmpty(SelectedAccount))
                    {
                        StatusText = "Please select a name to save before continuing";
                    }
                    else
                    {
                        // The name list is reloaded and the selection cleared after removal, so
                        // the removed name does not stay selected.
                        FacebookAccounts.RemoveAccount(SelectedAccount);
                        LoadAccountNames();
                        SelectedAccount = null;
                    }
                }
                else if ((string)tag == "Today")
                {
                    // "Today" fills AccountValue and "Yesterday" fills Ae1kXJJ, the fields
                    // BuildArgumentsAsync prefers for the start and end times.
                    AccountValue = await WaitForMainWindowAsync(tokenScope.AebQxk);
                }
                else if ((string)tag == "Yesterday")
                {
                    Ae1kXJJ = await WaitForMainWindowAsync(tokenScope.AebQxk);
                }
            }
            catch (Exception ex)
            {
                // The error text replaces StatusText only when StatusText is not null.
                if (StatusText != null) StatusText = $"ERROR {ex.Message}";
            }
            finally
            {
                ActionCancellation = null;
                if (!Ae8xbQZ) await Ae6k6q7zK;
                IsBusy = false;
                StateHasChanged();
            }
        }


        /// <summary>
        /// Fills a value from the main window, switches the matching part to its "none" choice and
        /// enables it. BuildArgumentsAsync then emits "--start-none=" or "--end-none=" with that
        /// value.
        /// </summary>
        async Task HandleResolutionAsync(object tag)
        {
            if (IsBusy) return;
            StatusText = description;
            IsBusy = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);
            try
            {
                using var tokenScope = new CancelScope(HostWindow.AebQxk);

                if ((string)tag == "Resolution1")
                {
                    // If the wait throws, the two assignments after it are skipped, and the
                    // earlier choice and enabled state stay as they were.
                    Ae2qbz5v = await WaitForMainWindowAsync(tokenScope.AebQxk);
                    AeJB6x1x = "--none";
                    AeW9v1v = true;
                }
                else if ((string)tag == "Resolution3")
                {
                    Ae0qGW4y = await WaitForMainWindowAsync(tokenScope.AebQxk);
                    AeXzGW = "--end-none";
                    Ae2qq8qy = true;
                }
            }
            catch (Exception ex)
            {
                if (StatusText != null) StatusText = $"ERROR {ex.Message}";
            }
            finally
            {
                if (!Ae8xbQZ) await Ae6k6q7zK;
                IsBusy = false;
                StateHasChanged();
            }
        }

        async Task HandleDialogButtonAsync(object tag)
        {
            // Cancel, or an already cancelled host window, closes the page before the IsBusy
            // check, so it works even while another action is running.
            if (tag.Equals("Cancel") || HostWindow.AebQxk.IsCancellationRequested)
            {
                await HostWindow.FinishPage();
                return;
            }
            if (IsBusy) return;
            StatusText = description;
            IsBusy = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);
            if (!Ae8xbQZ) await Ae6k6q7zK;
            try
            {
                using var tokenScope = new CancelScope(HostWindow.AebQxk);

                if (tag.Equals("Help"))
                {
                    // The help address is built by appending AeBJxj and then Aevjqx to a fixed
                    // prefix.
                    OpenUrl("https://help.product-docs.example/function/" + AeBJxj + Aevjqx);
                }
                else if (tag.Equals("OK"))
                {
                    // The arguments are handed over and the dialog closed only when building
                    // succeeds. Otherwise the dialog stays open and shows the message from
                    // StatusText.
                    bool ok = await BuildArgumentsAsync(tokenScope.AebQxk);
                    if (ok)
                    {
                        // ResultLines refers to the same list object, and a later
                        // BuildArgumentsAsync call assigns a new list to StepLines instead of
                        // changing this one.
                        HostWindow.ResultLines = StepLines;
                        await HostWindow.FinishPage();
                    }
                }
            }
            catch (Exception ex)
            {
                if (StatusText != null) StatusText = $"ERROR {ex.Message}";
            }
            finally
            {
                if (!Ae8xbQZ) await Ae6k6q7zK;
                // Clearing IsBusy in finally re-enables the buttons even after an exception or a
                // failed build.
                IsBusy = false;
                StateHasChanged();
            }
        }

    }
}
