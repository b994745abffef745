/*
 * Handles the button clicks of a report dialog component. Ok builds or rebuilds a report and
 * fetches an answer, View fills one of two text viewers, and Cancel either stops running work or
 * closes the dialog. Apart from Cancel's "Cancel" tag, every handler uses the same busy guard: set
 * IsBusy, repaint, pause briefly, work under a cancellation scope linked to the dialog's token
 * source, then clear IsBusy and repaint in finally. Ok publishes its linked token source in cts so
 * that a Cancel click arriving during Ok's awaits can stop that run.
 */
using Microsoft.AspNetCore.Components;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace PririTia.brabeBex
{
    public partial class AdsReports : ComponentBase
    {
        /// <summary>
        /// The tag picks one of five branches by string comparison: build a fresh report, rebuild
        /// from the last generated text, re-derive from plain text, fetch report text and retrieve
        /// data, or fetch report text only. A tag matching none of them does nothing but repaint.
        /// </summary>
        private async Task Ok(object tag)
        {
            // A click arriving while another handler runs is dropped, not queued, so only one
            // handler does work at a time.
            if (IsBusy) return;
            
            Description = description;
            IsBusy = true;
            // InvokeAsync routes the repaint through the renderer's context, and the 50 ms delay
            // gives the busy state time to render before the long work starts.
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);
            try
            {
                try
                {
                    using (var tokenScope = new LinkedCancellationScope(DialogApi.cancellationTokenSource))
                    {
                        // Cancel reads this field to stop the current run, so it must be set
                        // before the first await below.
                        cts = tokenScope.cancellationTokenSource;
                        if ((string)tag == (string)raldaDex.g[5151])
                        {
                            raldaDex.Logger.Log((string)raldaDex.g[4851]);

                            faqContent = null; // Clear FAQ content when the request is reinitiated.
                            // Passing null for both inputs makes this a fresh build, unlike the
                            // rebuild branch, which passes the existing and new text.
                            Dictionary<string, string> reportValues = await ConstructReportForAdsReports(null, null, cts);

                            if (reportValues.ContainsKey((string)raldaDex.g[580]))
                            {
                                faqContent = reportValues[(string)raldaDex.g[580]];
                            }

                            if (reportValues.ContainsKey((string)raldaDex.g[47])) // Report has an error
                            {
                                // The error text takes precedence: faqContent may already hold a
                                // value from the lookup above, but no answer is fetched in this
                                // case.
                                Description = reportValues[(string)raldaDex.g[47]];
                            }
                            else
                            {
                                if (String.IsNullOrEmpty(faqContent))
                                {
                                    Description = (string)raldaDex.g[4852];
                                }
                                else
                                {
                                    // The order matters. The properties are applied first, then
                                    // SetSqlForReport runs, and only then is sqlGenerated
                                    // recorded, which the next two branches require to be
                                    // non-null.
                                    Api.SetProperties(faqContent, reportValues);
                                    SetSqlForReport();

                                    sqlGenerated = faqContent;

                                    answer = await GetSearchAnswer(cts);
                                    // An answer equal to the error key string counts as no answer
                                    // and clears genInput.
                                    if (answer == (string)raldaDex.g[47])
                                    {
                                        genInput = null;
                                    }
                                    else
                                    {
                                        genInput = answer;
                                    }
                                }
                            }
                        }
                        else if ((string)tag == (string)raldaDex.g[5583])
                        {
                            raldaDex.Logger.Log((string)raldaDex.g[4854]);
                            // Both the rebuild branch and the plain-text branch need an earlier
                            // successful run. Otherwise they show a message and return, and
                            // finally still resets IsBusy.
                            if (sqlGenerated == null)
                            {
                                Description = (string)raldaDex.g[4855];
                                return;
                            }
                            faqContent = sqlGenerated;
                            // A fixed suffix is appended before Api.replacement runs, and
                            // XML-invalid characters are replaced in the result.
                            string newSql = raldaDex.ReplaceInvalidXmlChars(Api.replacement(faqContent + (string)raldaDex.g[22]));

                            var replyValues = await ConstructReportForAdsReports(faqContent, newSql, cts);

                            if (replyValues.ContainsKey((string)raldaDex.g[47])) // Report has an error
                            {
                                Description = replyValues[(string)raldaDex.g[47]];
                            }
                            else
                            {
                                if (String.IsNullOrEmpty(faqContent))
                                {
                                    Description = (string)raldaDex.g[4852];
                                }
                                else
                                {
                                    Api.SetProperties(faqContent, replyValues);
                                    SetSqlForReport();

                                    sqlGenerated = faqContent;

                                    answer = await GetSearchAnswer(cts);
                                    if (answer == (string)raldaDex.g[47])
                                    {
                                        genInput = null;
                                    }
                                    else
                                    {
                                        genInput = answer;
                                    }
                                }
                            }
                        }
                        else if ((string)tag == (string)raldaDex.g[5584])
                        {
                            raldaDex.Logger.Log((string)raldaDex.g[4857]);
                            if (sqlGenerated == null)
                            {
                                Description = (string)raldaDex.g[4855];
                                return;
                            }
                            // This branch calls no report builder. faqContent comes from
                            // SetSqlForReport's return value after the plain text is handed to
                            // Api.
                            Api.llmPlainText(sqlGenerated);
                            faqContent = SetSqlForReport();
                            sqlGenerated = faqContent;
                            answer = await GetSearchAnswer(cts);
                            if (answer == (string)raldaDex.g[47])
                            {
                                genInput = null;
                            }
                            else
                            {
                                genInput = answer;
                            }
                        }
                        else if ((string)tag == (string)raldaDex.g[5037])
                        {
                            // The fetched text is kept in enteredUserInput and passed straight to
                            // RetrieveData_Click with the same token source.
                            enteredUserInput = await GetReportText(cts);
                            await RetrieveData_Click(enteredUserInput, cts);
                        }
                        else if ((string)tag == (string)raldaDex.g[5038])
                        {
                            generatedReport = await GetReportText(cts);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The exception message replaces Description only when Description is
                    // non-null. The exception does not propagate to the caller.
                    if (Description != null)
                    {
                        Description = "!Exception " + ex.Message;
                    }
                }
            }
            finally
            {
                // Clearing cts means a Cancel click after this run ends no longer finds a token
                // source for it.
                cts = null;
                // Unless breakRibbonButtonHandling is set, execution resumes on the UI context
                // before IsBusy and StateHasChanged are touched directly.
                if (!raldaDex.breakRibbonButtonHandling)
                    await raldaDex.UiContext;

                IsBusy = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Follows the same busy pattern as Ok. It chooses the request or response viewer, sets its
        /// text and title, and flags it for display. It never assigns cts.
        /// </summary>
        private async Task View(object tag)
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
                    using (var tokenScope = new LinkedCancellationScope(DialogApi.cancellationTokenSource))
                    {
                        if ((string)tag == (string)raldaDex.g[5047])
                        {
                            requestViewerText = await GetReportText(tokenScope.cancellationTokenSource);
                            requestViewerTitle = (string)raldaDex.g[951];
                            showRequestViewer = true;
                        }
                        else if ((string)tag == (string)raldaDex.g[5048])
                        {
                            responseViewerText = await GetReportText(tokenScope.cancellationTokenSource);
                            responseViewerTitle = (string)raldaDex.g[956];
                            showResponseViewer = true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    if (Description != null)
                    {
                        Description = "!Exception " + ex.Message;
                    }
                }
            }
            finally
            {
                if (!raldaDex.breakRibbonButtonHandling)
                    await raldaDex.UiContext;

                IsBusy = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// The "Cancel" tag is handled before the IsBusy check, so it still acts while another
        /// handler is busy.
        /// </summary>
        private async Task Cancel(object tag)
        {
            if (tag.Equals("Cancel"))
            {
                // When a report exists, the error key is written with the cancellation value,
                // overwriting the entry if present to avoid Add throwing on a duplicate key. The
                // running operation's token is then cancelled if it has not been already.
                if (hasReport)
                {
                    if (resultReport.ContainsKey((string)raldaDex.g[47]))
                        resultReport[(string)raldaDex.g[47]] = (string)raldaDex.g[48];
                    else
                        resultReport.Add((string)raldaDex.g[47], (string)raldaDex.g[48]);

                    if (cts != null && !cts.IsCancellationRequested)
                        cts.Cancel();
                }
                else
                {
                    // Without a report, the dialog-wide token is cancelled and the dialog is
                    // closed.
                    if (DialogApi.cancellationTokenSource != null && !DialogApi.cancellationTokenSource.IsCancellationRequested)
                        DialogApi.cancellationTokenSource.Cancel();

                    await DialogApi.OnClose();
                }
                return;
            }
            if (IsBusy) return;

            Description = description;
            IsBusy = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);

            // Unlike Ok and View, this path also resumes on the UI context before its work starts.
            if (!raldaDex.breakRibbonButtonHandling)
                await raldaDex.UiContext;

            try
            {
                try
                {
                    using (var tokenScope = new LinkedCancellationScope(DialogApi.cancellationTokenSource))
                    {
                        if (tag.Equals("Help"))
                        {
                            string functionName = (string)raldaDex.g[5919];
                            // The function name from the table and raldaDex.helpUrlSuffix are
                            // joined onto a fixed help address.
                            raldaDex.OpenUrl("https://help.product.example/function/" + functionName + raldaDex.helpUrlSuffix);
                        }
                        else if (tag.Equals("OK"))
                        {
                            // The dialog closes only when CheckExit returns true. UserName is
                            // copied to DialogApi before OnClose so the value is available when it
                            // closes.
                            if (await CheckExit(tokenScope.cancellationTokenSource))
                            {
                                DialogApi.userName = UserName;
                                await DialogApi.OnClose();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    if (Description != null)
                    {
                        Description = "!Exception " + ex.Message;
                    }
                }
            }
            finally
            {
                if (!raldaDex.breakRibbonButtonHandling)
                    await raldaDex.UiContext;

                IsBusy = false;
                StateHasChanged();
            }
        }
    }
}
