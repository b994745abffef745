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
        /// Turns the dialog's current choices into the argument list in Aek1kXb. Returns false,
        /// with a message in Ae1j1bbW, when a start or end time is missing or fewer than two date
        /// parts were added. Aek1kXb is rebuilt from empty on every call.
        /// </summary>
        async Task<bool> BuildArgumentsAsync(System.Threading.CancellationTokenSource cts)
        {
            // Stops before anything is built, so a cancelled dialog leaves Aek1kXb as it was.
            if (cts.IsCancellationRequested) return false;
            if (!Ae8xbQZ) await Ae6k6q7zK;
            Aek1kXb = new List<string>();

            // An empty Aexkq2j adds the single flag "--question-none" in place of the before/after
            // pair.
            if (!string.IsNullOrEmpty(Aexkq2j))
            {
                Aek1kXb.Add("--before=" + Aexkq2j);
                Aek1kXb.Add("--after=" + Aexkq2j);
            }
            else
            {
                Aek1kXb.Add("--question-none");
            }

            // Ae7xQYK wins over Ae5k6wX0q when both are set. If neither is set, the method stops
            // here and the end time is never checked.
            if (!string.IsNullOrEmpty(Ae7xQYK))
            {
                Aek1kXb.Add("--time-start");
                Aek1kXb.Add("--time-start=" + Ae7xQYK);
            }
            else if (!string.IsNullOrEmpty(Ae5k6wX0q))
            {
                Aek1kXb.Add("--time-start=" + Ae5k6wX0q);
            }
            else
            {
                Ae1j1bbW = "Please select a name to save before continuing";
                return false;
            }

            if (!string.IsNullOrEmpty(Ae1kXJJ))
            {
                Aek1kXb.Add("--time-end");
                Aek1kXb.Add("--time-end=" + Ae1kXJJ);
            }
            else if (!string.IsNullOrEmpty(Aevw1g1w))
            {
                Aek1kXb.Add("--time-end=" + Aevw1g1w);
            }
            else
            {
                Ae1j1bbW = "Select an end time";
                return false;
            }

            if (AeJ7z7kB != "Unspecified")
            {
                Aek1kXb.Add("--time-zone=" + AeJ7z7kB);
            }

            if (Aej4zB5b)
            {
                Aek1kXb.Add("--time-utc");
            }

            // Null items add an empty key but keep their ";" separator, so two metrics with the
            // first null give ";B".
            List<Item> metrics = await AeK5xV();
            StringBuilder joinString = new StringBuilder();
            foreach (var item in metrics)
            {
                if (joinString.Length > 0) joinString.Append(";");
                joinString.Append(item?.Key);
            }
            Aek1kXb.Add("--metrics=" + joinString.ToString());

            // cnt counts how many date parts were added; at least two are required. When AeqBYz is
            // 0, the single end offset counts as both.
            int cnt = 0;
            if (AeqBYz == 0)
            {
                Aek1kXb.Add("--time-end-offset=" + Ae3kGQ);
                cnt = 2;
            }
            else
            {
                // Each enabled part adds to cnt only when one of its branches matches. A "--date"
                // choice with no DateTime in AegQK is skipped and adds nothing.
                if (AeW9v1v)
                {
                    if (AeJB6x1x == "--date" && AegQK is DateTime)
                    {
                        Aek1kXb.Add("--date=" + AegQK.Value.ToString("yyyy-MM-dd"));
                        cnt++;
                    }
                    else if (AeJB6x1x == "--start-offset")
                    {
                        Aek1kXb.Add("--start-offset=" + AekQG);
                        cnt++;
                    }
                    else if (AeJB6x1x == "--none")
                    {
                        Aek1kXb.Add("--start-none=" + Ae2qbz5v);
                        cnt++;
                    }
                }
                // This branch adds two arguments but counts as one part.
                if (AeV5vw)
                {
                    Aek1kXb.Add("--end-offset=" + Aey3q0z);
                    Aek1kXb.Add("--end-custom=" + Ae8xK4q);
                    cnt++;
                }
                if (Ae2qq8qy)
                {
                    if (AeXzGW == "--end-date" && AeQqWx is DateTime)
                    {
                        Aek1kXb.Add("--end-date=" + AeQqWx.Value.ToString("yyyy-MM-dd"));
                        cnt++;
                    }
                    else if (AeXzGW == "--end-offset")
                    {
                        Aek1kXb.Add("--end-offset=" + Aev6bg);
                        cnt++;
                    }
                    else if (AeXzGW == "--end-none")
                    {
                        Aek1kXb.Add("--end-none=" + Ae0qGW4y);
                        cnt++;
                    }
                }
            }
            // With AeqBYz not 0, this passes only if at least two of the three enabled parts added
            // something, for example a start date plus an end offset.
            if (cnt < 2)
            {
                Ae1j1bbW = "Select a start and end time";
                return false;
            }
            // This bare "--metrics" goes after the "--metrics=" list, so the flag appears twice in
            // the result.
            Aek1kXb.Add("--metrics");
            if (!Ae8xbQZ) await Ae6k6q7zK;
            return true;
        }

        /// <summary>
        /// Handles the Load, Save and Delete buttons for parameter sets and the Today and Yesterday
        /// shortcuts. Tags that match none of these do nothing. IsBusy drops repeated clicks while
        /// one is still running.
        /// </summary>
        async Task HandleParameterSetAsync(object tag)
        {
            if (IsBusy) return;
            Ae1j1bbW = description;
            IsBusy = true;
            await InvokeAsync(StateHasChanged);
            // The short delay gives the busy state a chance to render before the work starts.
            await Task.Delay(50);
            try
            {
                using var tokenScope = new CancelScope(Ae6v8vW0z.AebQxk);

                // AekzWv holds the token only for the length of this call; it is cleared in
                // finally.
                AekzWv = tokenScope.AebQxk;

                // Load passes a null name, while Save passes the selected name to the same call.
                if ((string)tag == "Load")
                {
                    Ae5vj1jK.AeJ3y3jJ("AeFx1xW5tOnParameterSetModified_Click");
                    await Aeqk4q0w(null, tokenScope.AebQxk);
                }
                else if ((string)tag == "Save")
                {
                    Ae5vj1jK.AeJ3y3jJ("AeFx1xW5tOnParameterSetFilterSave_Click");
                    if (string.IsNullOrEmpty(AeQV7vv))
                    {
                        Ae1j1bbW = "Please select a name to save before continuing";
                    }
                    else
                    {
                        await Aeqk4q0w(AeQV7vv, tokenScope.AebQxk);
                    }
                }
                else if ((string)tag == "Delete")
                {
                    Ae5vj1jK.AeJ3y3jJ("AeFx1xW5tOnParameterSetDelete_Click");
                    if (string.IsNullOrEmpty(AeQV7vv))
                    {
                        Ae1j1bbW = "Please select a name to save before continuing";
                    }
                    else
                    {
                        FacebookAccounts.RemoveAccount(AeQV7vv);
                        AeJZvz();
                        // The selection is cleared after deletion so a later Save or Delete needs
                        // a new name.
                        AeQV7vv = null;
                    }
                }
                else if ((string)tag == "Today")
                {
                    Ae7xQYK = await AexXw1v(tokenScope.AebQxk);
                }
                else if ((string)tag == "Yesterday")
                {
                    Ae1kXJJ = await AexXw1v(tokenScope.AebQxk);
                }
            }
            catch (Exception ex)
            {
                // The error text replaces the message only when a message is already present.
                if (Ae1j1bbW != null) Ae1j1bbW = $"ERROR {ex.Message}";
            }
            finally
            {
                AekzWv = null;
                if (!Ae8xbQZ) await Ae6k6q7zK;
                IsBusy = false;
                StateHasChanged();
            }
        }


        /// <summary>
        /// Fills in a start or end value from one shared lookup and turns that part on with its
        /// mode set to none. Other tags change nothing.
        /// </summary>
        async Task HandleResolutionAsync(object tag)
        {
            if (IsBusy) return;
            Ae1j1bbW = description;
            IsBusy = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);
            try
            {
                using var tokenScope = new CancelScope(Ae6v8vW0z.AebQxk);

                if ((string)tag == "Resolution1")
                {
                    Ae2qbz5v = await AexXw1v(tokenScope.AebQxk);
                    AeJB6x1x = "--none";
                    AeW9v1v = true;
                }
                else if ((string)tag == "Resolution3")
                {
                    Ae0qGW4y = await AexXw1v(tokenScope.AebQxk);
                    AeXzGW = "--end-none";
                    Ae2qq8qy = true;
                }
            }
            catch (Exception ex)
            {
                if (Ae1j1bbW != null) Ae1j1bbW = $"ERROR {ex.Message}";
            }
            finally
            {
                if (!Ae8xbQZ) await Ae6k6q7zK;
                IsBusy = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Cancel, or an already cancelled dialog, closes at once and is not blocked by IsBusy.
        /// </summary>
        async Task HandleDialogButtonAsync(object tag)
        {
            if (tag.Equals("Cancel") || Ae6v8vW0z.AebQxk.IsCancellationRequested)
            {
                await Ae6v8vW0z.FinishPage();
                return;
            }
            if (IsBusy) return;
            Ae1j1bbW = description;
            IsBusy = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);
            if (!Ae8xbQZ) await Ae6k6q7zK;
            try
            {
                using var tokenScope = new CancelScope(Ae6v8vW0z.AebQxk);

                // The help address is built from AeBJxj followed by Aevjqx, with no separator
                // added between them.
                if (tag.Equals("Help"))
                {
                    OpenUrl("https://help.product-docs.example/function/" + AeBJxj + Aevjqx);
                }
                else if (tag.Equals("OK"))
                {
                    // The arguments are handed over and the dialog closed only when building
                    // succeeds. Otherwise the dialog stays open and shows the message from
                    // Ae1j1bbW.
                    bool ok = await BuildArgumentsAsync(tokenScope.AebQxk);
                    if (ok)
                    {
                        Ae6v8vW0z.ResultLines = Aek1kXb;
                        await Ae6v8vW0z.FinishPage();
                    }
                }
            }
            catch (Exception ex)
            {
                if (Ae1j1bbW != null) Ae1j1bbW = $"ERROR {ex.Message}";
            }
            finally
            {
                if (!Ae8xbQZ) await Ae6k6q7zK;
                IsBusy = false;
                StateHasChanged();
            }
        }

    }
}
