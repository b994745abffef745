using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Syncfusion.Blazor.DropDowns;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components;
using static PririTia.aeCore;

namespace PririTia.alleLix
{
    public partial class SearchAnalytics
    {
        /// <summary>
        /// Dispatches one button press by its tag. Cancel runs at any time; every other tag is
        /// ignored while a previous action is still busy, so only one action runs at once.
        /// </summary>
        async Task _AeK0mF(object tag)
        {
            if (tag.Equals("Cancel"))
            {
                // While a run is active, Cancel records the g[48] text under the g[47] key and
                // signals the run's token instead of closing the screen.
                if (AeQKqY)
                {
                    if(LoginResult.ContainsKey(g[47]))
                        LoginResult[g[47]] = g[48];
                    else
                        LoginResult.Add(g[47], g[48]);
                    if (ActionCancellation is not null && !ActionCancellation.IsCancellationRequested)
                        ActionCancellation.Cancel();
                }
                else
                {
                    // With nothing running, Cancel cancels the host's token and then hands control
                    // back through FinishPage.
                    if (HostWindow.AebQxk is not null && !HostWindow.AebQxk.IsCancellationRequested)
                        HostWindow.AebQxk.Cancel();
                    await HostWindow.FinishPage();
                }
            }
            else
            {
                if (IsBusy)
                    return;
                // Resets the status text to the description before each action, so a message from
                // an earlier action does not carry over.
                StatusText = description;
                IsBusy = true;
                // The busy flag must be rendered before the long work starts, and the short delay
                // gives the UI time to draw the spinner.
                await InvokeAsync(StateHasChanged); // Make sure spinner gets active
                await Task.Delay(50);
                // Waits on Ae6k6q7zK only while Ae8xbQZ is false. The same wait runs again after
                // the action, so both ends of the action honour that flag.
                if (!Ae8xbQZ)
                    await Ae6k6q7zK;

                try
                {
                    using CancelScope cancellationSource = new(HostWindow.AebQxk);
                    // Publishes this action's token so that a Cancel press can reach it. It is set
                    // back to null once the action ends, whether it succeeded or threw.
                    ActionCancellation = cancellationSource.AebQxk;
                    if (tag.Equals("Help"))
                    {
                        string func_id = g[6252];
                        OpenUrl($"https://help.example/function/{func_id}{Aevjqx}");
                    }
                    else if (tag.Equals("OK"))
                    {
                        // Hands control back through FinishPage only when BuildScriptLinesAsync reports success.
                        // On failure the screen stays open.
                        if (await BuildScriptLinesAsync())
                        {
                            HostWindow.ResultLines = StepLines;
                            await HostWindow.FinishPage();
                        }
                    }
                    else if ((string)tag == g[5151])  // Save - Download report folder
                    {
                        Ae5vj1jK.AeJ3y3jJ(g[4851]);  // Download report folder

                        // Create folder in downloads folder and save relevant files in it:
                        AccountName = null;
                        // Both the folder and the path are null here, which starts a new report
                        // folder. AccountName is cleared first so that a failed call cannot leave
                        // the previous folder in place.
                        Dictionary<string, string> result = await Aeqk4q0w(null, null, cancellationSource.AebQxk);
                        if (result.ContainsKey(g[580]))  // file_folder
                            AccountName = result[g[580]];
                        // An error entry takes priority over the folder result. Only a result with
                        // no error and a non-empty folder gets replayed and becomes the current
                        // report folder.
                        if (result.ContainsKey(g[47]))  // error
                            StatusText = result[g[47]];
                        else if (string.IsNullOrEmpty(AccountName))
                            StatusText = g[4852];  // Folder name not available
                        else
                        {
                            SearchConsoleAccounts.SaveTokens(AccountName, result);  // Replay saved http

                            // Append extended info to report
                            LoadAccountNames();

                            SelectedAccount = AccountName;
                            await Ae4q0vZK(cancellationSource.AebQxk);
                        }
                    }
                    else if ((string)tag == g[5583])  // tri_AppendDesignToReport
                    {
                        Ae5vj1jK.AeJ3y3jJ(g[4854]);  // Append design to report
                        // Extending the report requires an existing report folder. A null folder
                        // only sets the status message and fetches nothing.
                        if (SelectedAccount is null)  // report_folder
                            StatusText = g[4855];  // Invalid required report folder
                        else
                        {
                            string reportFolder = SelectedAccount;
                            // The report path is built from the folder plus g[22] and passed
                            // through GetValue and AeX7v1b1b before the call that appends to it.
                            string reportPath = AeX7v1b1b(SearchConsoleAccounts.GetValue($"{reportFolder}{g[22]}"));
                            Dictionary<string, string> result = await Aeqk4q0w(reportFolder, reportPath, cancellationSource.AebQxk);
                            if (result.ContainsKey(g[47]))  // error
                                StatusText = result[g[47]];
                            else if (string.IsNullOrEmpty(reportFolder))
                                StatusText = g[4852];  // Folder name not available
                            else
                            {
                                SearchConsoleAccounts.SaveTokens(reportFolder, result);  // Replay saved http

                                // Append extended info to report
                                LoadAccountNames();

                                SelectedAccount = reportFolder;
                                await Ae4q0vZK(cancellationSource.AebQxk);
                            }
                        }
                    }
                    else if ((string)tag == g[5584])  // tri_DownloadReportXlsm
                    {
                        Ae5vj1jK.AeJ3y3jJ(g[4857]);  // Download report
                        if (SelectedAccount is null)  // report_folder
                            StatusText = g[4855];  // Invalid required report folder
                        else
                        {
                            // The download is made from the current folder. LoadAccountNames returns the
                            // folder that becomes the new report folder.
                            SearchConsoleAccounts.RemoveAccount(SelectedAccount);  // aeShared folder
                            AccountName = LoadAccountNames();
                            SelectedAccount = AccountName;
                            await Ae4q0vZK(cancellationSource.AebQxk);
                        }
                    }
                    else if ((string)tag == g[5037])  // ValueFor_account_name
                    {
                        // After the account value is chosen, Aejq1jg receives it, presumably
                        // because fields that depend on the account need updating.
                        AccountValue = await WaitForMainWindowAsync(cancellationSource.AebQxk);
                        await Aejq1jg(AccountValue, cancellationSource.AebQxk);
                    }
                    else if ((string)tag == g[6253])  // ValueFor_search_type
                        Aej4qJW = await WaitForMainWindowAsync(cancellationSource.AebQxk);
                    else if ((string)tag == g[6254])  // ValueFor_start_date
                        AeQzv2q = await WaitForMainWindowAsync(cancellationSource.AebQxk);
                    else if ((string)tag == g[6255])  // ValueFor_end_date
                        AeqX7kG = await WaitForMainWindowAsync(cancellationSource.AebQxk);
                    else if ((string)tag == g[6101])  // ValueFor_days_back
                        AeXy5v = await WaitForMainWindowAsync(cancellationSource.AebQxk);
                    else if ((string)tag == g[6102])  // ValueFor_include_search_appearances
                        Ae4vj1b = await WaitForMainWindowAsync(cancellationSource.AebQxk);
                    else if ((string)tag == g[6256])  // ValueFor_dimension_1
                        AeQ5vJQ = await WaitForMainWindowAsync(cancellationSource.AebQxk);
                    else if ((string)tag == g[6257])  // ValueFor_dimension_2
                        AeqB4w4k = await WaitForMainWindowAsync(cancellationSource.AebQxk);
                    else if ((string)tag == g[6258])  // ValueFor_dimension_3
                        AeqJZV = await WaitForMainWindowAsync(cancellationSource.AebQxk);
                    else if ((string)tag == g[6259])  // ValueFor_dimension_operator_1
                        Aeqjzb = await WaitForMainWindowAsync(cancellationSource.AebQxk);
                    else if ((string)tag == g[6260])  // ValueFor_dimension_operator_2
                        AeQb5w7v = await WaitForMainWindowAsync(cancellationSource.AebQxk);
                    else if ((string)tag == g[6261])  // ValueFor_dimension_operator_3
                        AeWj5x = await WaitForMainWindowAsync(cancellationSource.AebQxk);
                    else if ((string)tag == g[6262])  // ValueFor_query
                        Ae4qxvx = await WaitForMainWindowAsync(cancellationSource.AebQxk);
                    else if ((string)tag == g[6263])  // ValueFor_row_source
                        Ae1qV8j1j = await WaitForMainWindowAsync(cancellationSource.AebQxk);
                    else if ((string)tag == g[6264])  // ValueFor_sheet_name
                        AeQZ3v5x = await WaitForMainWindowAsync(cancellationSource.AebQxk);
                    else if ((string)tag == g[6265])  // ValueFor_start_row
                        Ae3qZ2v8k = await WaitForMainWindowAsync(cancellationSource.AebQxk);
                    else if ((string)tag == g[6266])  // ValueFor_top_cell
                        AeQ6vj6x = await WaitForMainWindowAsync(cancellationSource.AebQxk);
                    else if ((string)tag == g[6267])  // ValueFor_webproperty
                        AeyqQ = await WaitForMainWindowAsync(cancellationSource.AebQxk);
                    else if ((string)tag == g[6268])  // HowTo_youtube
                    {
                        string func_id = g[6269];
                        OpenUrl($"https://help.example/function/{func_id}{Aevjqx}");
                    }
                    else if (tag.Equals(g[6270]))  // HowTo_website
                        OpenUrl(g[6271]);

                }
                catch (Exception x)
                {
                    // The exception text replaces the status message only when the status is
                    // non-null.
                    if (StatusText is not null)
                        StatusText = "!Exception " + x?.Message;
                }
                ActionCancellation = null;
                if (!Ae8xbQZ)
                    await Ae6k6q7zK;
                IsBusy = false;
                // Called directly rather than through InvokeAsync, unlike the call at the start of
                // the action.
                StateHasChanged();
            }
        }
    }
}
