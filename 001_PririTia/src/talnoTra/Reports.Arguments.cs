/*
 * Turns the report form's state into a list of script lines and hands them to the host window.
 * Ae0x1cB handles the Cancel, Help and OK buttons. On OK it calls BuildScriptLinesAsync, which
 * fills StepLines from the form fields. If the form is invalid, that method returns false and
 * leaves a message in StatusText; if it is valid, StepLines goes to HostWindow.ResultLines and the
 * page finishes. SelectDateParameter stores the result of a wait in Ae2qbz5v or Ae0qGW4y, and
 * BuildScriptLinesAsync later writes those values in its start and end period blocks. Both
 * handlers share the IsBusy guard and StatusText.
 */
using PririTia.talnoTra;
using Syncfusion.Blazor.DropDowns;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace PririTia.talnoTra;

public partial class Reports
{
    /// <summary>
    /// Stores the result of WaitForMainWindowAsync in Ae2qbz5v or Ae0qGW4y, depending on which of
    /// two tag strings matches. A tag that matches neither does nothing inside the scope.
    /// </summary>
    private async Task SelectDateParameter(object tag)
    {
        // Re-entry guard: a call made while an earlier one is still running returns at once and
        // leaves the status unchanged.
        if (IsBusy)
            return;
        StatusText = description;
        IsBusy = true;
        // The busy state is rendered first, and the short delay gives that render a chance to run
        // before the awaited work starts.
        await InvokeAsync(StateHasChanged);
        await Task.Delay(50);
        try
        {
            // The scope is built from HostWindow.AebQxk, and its AebQxk is what the wait receives.
            // The using disposes the scope whether the wait completes or throws.
            using (CancelScope cancellation = new CancelScope(HostWindow.AebQxk))
            {
                if ((string)tag == raldaDex.g[5047])
                    Ae2qbz5v = await WaitForMainWindowAsync(cancellation.AebQxk);
                else if ((string)tag == raldaDex.g[5048])
                    Ae0qGW4y = await WaitForMainWindowAsync(cancellation.AebQxk);
            }
        }
        catch (Exception ex)
        {
            // An exception becomes the status text with an "!Exception " prefix, but only when
            // StatusText is non-null. If StatusText is null, it stays null and the message is
            // dropped.
            if (StatusText != null)
                StatusText = "!Exception " + ex.Message;
        }
        finally
        {
            // This runs on success and failure alike: it awaits raldaDex.Ae6k6q7zK when
            // raldaDex.Ae8xbQZ is false, then clears the busy flag and requests a render.
            if (!raldaDex.Ae8xbQZ)
                await raldaDex.Ae6k6q7zK;
            IsBusy = false;
            StateHasChanged();
        }
    }

    /// <summary>
    /// Returns true only when an account is given and, if AejYBy is set, at least two period rules
    /// were counted. On false, StatusText holds the message and StepLines may be partly filled;
    /// Ae0x1cB passes the lines on only after true.
    /// </summary>
    private async Task<bool> BuildScriptLinesAsync()
    {
        // A new list is created on each call, so a repeated OK never appends to the lines from an
        // earlier attempt.
        StepLines = new List<string>();
        // When Notes is set, it appears on two lines under different prefixes; when it is empty,
        // one fixed line takes their place.
        if (!string.IsNullOrEmpty(Notes))
        {
            StepLines.Add(raldaDex.g[4881] + Notes);
            StepLines.Add(raldaDex.g[4872] + Notes);
        }
        else
        {
            StepLines.Add(raldaDex.g[4882]);
        }

        // AccountValue takes priority over AccountName. With neither set, no query can be built.
        if (!string.IsNullOrEmpty(AccountValue))
        {
            StepLines.Add(raldaDex.g[2823]);
            StepLines.Add(raldaDex.g[2824] + AccountValue);
        }
        else if (!string.IsNullOrEmpty(AccountName))
        {
            StepLines.Add(raldaDex.g[2824] + AccountName);
        }
        else
        {
            StatusText = raldaDex.g[4855];
            return false;
        }

        // When AeXJx4k is empty, Aeqb4z0k and Ae5q5kQG are written. Otherwise a marker line and
        // AeXJx4k replace them, using the same prefix, g[4883].
        if (string.IsNullOrEmpty(AeXJx4k))
        {
            StepLines.Add(raldaDex.g[4883] + Aeqb4z0k);
            StepLines.Add(raldaDex.g[4884] + Ae5q5kQG);
        }
        else
        {
            StepLines.Add(raldaDex.g[4885]);
            StepLines.Add(raldaDex.g[4883] + AeXJx4k);
        }
        StepLines.Add(raldaDex.g[4886] + Ae5k5g1x);

        // One optional line with AeBbZ, written only when Ae5q1vB4x is set.
        if (Ae5q1vB4x)
            StepLines.Add(raldaDex.g[4887] + AeBbZ);

        if (!raldaDex.Ae8xbQZ)
            await raldaDex.Ae6k6q7zK;

        // list the selected metrics and segments
        List<Item> selectedMetricsItems = await Aejjj();
        // Only selected keys that match a ReportField name in Ae9k9kx9w are written, joined by
        // g[219]. Unmatched keys are skipped, and the break stops a repeated field name from being
        // written twice for one key.
        StringBuilder selectedMetricsString = new StringBuilder();
        foreach (Item item in selectedMetricsItems)
        {
            foreach (ReportField m in Ae9k9kx9w)
            {
                if (m.name == item.Key)
                {
                    if (selectedMetricsString.Length > 0)
                        selectedMetricsString.Append(raldaDex.g[219]);
                    selectedMetricsString.Append(m.name);
                    break;
                }
            }
        }
        // Segments go into the same builder after the metrics, so both end up on the single line
        // added below.
        List<Item> selectedSegmentsItems = await AeK5xV();
        foreach (Item item in selectedSegmentsItems)
        {
            foreach (ReportField m in Ae9k9kx9w)
            {
                if (m.name == item.Key)
                {
                    if (selectedMetricsString.Length > 0)
                        selectedMetricsString.Append(raldaDex.g[219]);
                    selectedMetricsString.Append(m.name);
                    break;
                }
            }
        }
        StepLines.Add(raldaDex.g[4888] + selectedMetricsString.ToString());

        int numperiodrules = 0;
        // check date period parameters
        if (AejYBy)
        {
            // In mode 0 at most one of the six comparisons adds a line. The count is set to 2 even
            // when none of them matches, so this mode always passes the check below.
            if (TimePeriodMode == 0)
            {
                // primary date ranges
                if (Ae3kGQ == raldaDex.g[423])
                    StepLines.Add(raldaDex.g[4889]);
                if (Ae3kGQ == raldaDex.g[424])
                    StepLines.Add(raldaDex.g[4890]);
                if (Ae3kGQ == raldaDex.g[2211])
                    StepLines.Add(raldaDex.g[4891]);
                if (Ae3kGQ == raldaDex.g[4879])
                    StepLines.Add(raldaDex.g[4892]);
                if (Ae3kGQ == raldaDex.g[4880])
                    StepLines.Add(raldaDex.g[4893]);
                if (Ae3kGQ == raldaDex.g[2217])
                    StepLines.Add(raldaDex.g[4894]);
                numperiodrules = 2;
            }
            else
            {
                if (AeW9v1v)
                {
                    // The date choice counts only when AegQK has a value. With that choice
                    // selected and AegQK null, no line is added and nothing is counted.
                    if (AeJB6x1x == raldaDex.g[949] && AegQK is DateTime)
                    {
                        StepLines.Add(raldaDex.g[4895] + AegQK.Value.ToString("yyyy-MM-dd"));
                        numperiodrules++;
                    }
                    else if (AeJB6x1x == raldaDex.g[950])
                    {
                        StepLines.Add(raldaDex.g[4896] + AekQG);
                        numperiodrules++;
                    }
                    else if (AeJB6x1x == raldaDex.g[951])
                    {
                        StepLines.Add(raldaDex.g[4897] + Ae2qbz5v);
                        numperiodrules++;
                    }
                }
                // This block adds two lines but counts once. For example, a start date plus this
                // block gives 2 and passes, while this block alone gives 1 and fails.
                if (AeV5vw)
                {
                    StepLines.Add(raldaDex.g[4898] + Aey3q0z);
                    StepLines.Add(raldaDex.g[4899] + Ae8xK4q);
                    numperiodrules++;
                }
                // The end block mirrors the start block: the date case needs AeQqWx to have a
                // value, and the third case writes Ae0qGW4y from SelectDateParameter.
                if (Ae2qq8qy)
                {
                    if (AeXzGW == raldaDex.g[954] && AeQqWx is DateTime)
                    {
                        StepLines.Add(raldaDex.g[4900] + AeQqWx.Value.ToString("yyyy-MM-dd"));
                        numperiodrules++;
                    }
                    else if (AeXzGW == raldaDex.g[955])
                    {
                        StepLines.Add(raldaDex.g[4901] + Aev6bg);
                        numperiodrules++;
                    }
                    else if (AeXzGW == raldaDex.g[956])
                    {
                        StepLines.Add(raldaDex.g[4902] + Ae0qGW4y);
                        numperiodrules++;
                    }
                }
            }

            // Two period rules are needed. A preset range counts as both, and otherwise each of
            // the start, middle and end blocks adds at most one. So a start date alone gives 1 and
            // is rejected with the message in StatusText.
            if (numperiodrules < 2)
            {
                StatusText = raldaDex.g[4903];
                return false;
            }
        }

        // filter parameters
        if (string.IsNullOrEmpty(AeX6jzX))
        {
            if (!string.IsNullOrEmpty(AeqVYw))
            {
                if (AeqVYw != AeVwG1k)
                    StepLines.Add(raldaDex.g[4904] + AeqVYw);
            }

            if (!string.IsNullOrEmpty(AeqYBZ))
            {
                if (AeqYBZ != AeVwG1k)
                    StepLines.Add(raldaDex.g[4905] + AeqYBZ);
            }
        }
        else
        {
            StepLines.Add(raldaDex.g[4906]);
            StepLines.Add(raldaDex.g[4904] + AeX6jzX);
        }

        if (!raldaDex.Ae8xbQZ)
            await raldaDex.Ae6k6q7zK;

        // query parameters
        if (AeJvBY)
        {
            // Parameter lines are added only when AeJvBY is set, in the order AevWv returns them.
            List<string> paramstrings = await AevWv();
            foreach (string paramstring in paramstrings)
            {
                // Each occurrence of raldaDex.MessageSeparator in a parameter becomes a single space.
                StepLines.Add(raldaDex.g[4907] + paramstring.Replace(raldaDex.MessageSeparator, ' '.ToString()));
            }
        }

        // Header lines always follow, then a fixed closing line, so an empty header list still
        // ends with that line.
        List<string> headerstrings = await AeY8wg();
        foreach (string headerstring in headerstrings)
        {
            StepLines.Add(raldaDex.g[4908] + headerstring);
        }
        StepLines.Add(raldaDex.g[4909]);

        return true;
    }

    /// <summary>
    /// Dispatches on the tag. "Cancel" runs before the busy guard, so it works while other work is
    /// in progress. "Help" and "OK" use the same busy pattern as SelectDateParameter, and any other
    /// tag only toggles the busy state.
    /// </summary>
    private async Task Ae0x1cB(object tag)
    {
        if (tag.Equals("Cancel"))
        {
            // In this mode cancelling only records the flag in LoginResult and signals ActionCancellation.
            // HostWindow is not touched.
            if (AeQKqY)
            {
                // Writes the flag whether or not the key already exists, so repeated cancels leave
                // one entry.
                if (LoginResult.ContainsKey(raldaDex.g[47]))
                    LoginResult[raldaDex.g[47]] = raldaDex.g[48];
                else
                    LoginResult.Add(raldaDex.g[47], raldaDex.g[48]);

                // A null ActionCancellation is skipped, and Cancel is called only while no
                // cancellation has been requested yet.
                if (ActionCancellation != null)
                {
                    if (!ActionCancellation.IsCancellationRequested)
                        ActionCancellation.Cancel();
                }
                return;
            }

            // Otherwise the host's token source is cancelled, unless it is null or already
            // cancelled, before the page is finished.
            if (HostWindow.AebQxk != null)
            {
                if (!HostWindow.AebQxk.IsCancellationRequested)
                    HostWindow.AebQxk.Cancel();
            }
            await HostWindow.FinishPage();
            return;
        }

        if (IsBusy)
            return;
        StatusText = description;
        IsBusy = true;
        await InvokeAsync(StateHasChanged);
        await Task.Delay(50);
        if (!raldaDex.Ae8xbQZ)
            await raldaDex.Ae6k6q7zK;
        try
        {
            using (CancelScope cancellation = new CancelScope(HostWindow.AebQxk))
            {
                if (tag.Equals("Help"))
                {
                    string shortdescrip = raldaDex.g[5060];
                    // The help address is built from g[5060] followed by raldaDex.Aevjqx.
                    raldaDex.OpenUrl("https://help.priritia.example/function/" + shortdescrip + raldaDex.Aevjqx);
                }
                else if (tag.Equals("OK"))
                {
                    // The query lines are handed to HostWindow only when they were built
                    // successfully. Otherwise the message set during the build is shown.
                    if (await BuildScriptLinesAsync())
                    {
                        // The StepLines list itself is handed over. The next build assigns a new
                        // list to StepLines, so the host keeps this one.
                        HostWindow.ResultLines = StepLines;
                        await HostWindow.FinishPage();
                    }
                }
            }
        }
        catch (Exception ex)
        {
            if (StatusText != null)
                StatusText = "!Exception " + ex.Message;
        }
        finally
        {
            if (!raldaDex.Ae8xbQZ)
                await raldaDex.Ae6k6q7zK;
            IsBusy = false;
            StateHasChanged();
        }
    }

    /// <summary>
    /// Starts from AeQx3q1y and replaces it with AeQZw4q.GetDataList() whenever AeQZw4q exists. A
    /// null data list then gives an empty list, not the AeQx3q1y items.
    /// </summary>
    private async Task<List<Item>> Aejjj()
    {
        if (!raldaDex.Ae8xbQZ)
            await raldaDex.Ae6k6q7zK;
        List<Item> selectedItems = AeQx3q1y.ToList();
        if (AeQZw4q != null)
        {
            IEnumerable<Item> selmetricsItems = AeQZw4q.GetDataList();
            selectedItems = selmetricsItems != null ? selmetricsItems.ToList() : new();
        }
        return selectedItems;
    }
}
