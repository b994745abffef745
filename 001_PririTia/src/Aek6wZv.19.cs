/*
 * Each method here first returns early if cts is already cancelled, and whenever raldaDex.AexVY1g
 * is false it awaits raldaDex.Aek3zyz before carrying on. ReinitializeAsync and
 * RefreshSelectionAsync need a non-empty AeGQ, then reset Ae7k9kZv, AeyX3z and the Aev5qw text and
 * reload state. RunEachAsync takes the lists from AejbWx.AeqqYz and runs each entry through
 * Ae4qxQ4v and Ae0yg6q, gathering failures into one string. ReplaceRequestAsync and
 * RegenerateWithFunctionsAsync build a new list of line lists from clones of Ae8jGZX and pass it
 * with AeJQQ4g to AejbWx.Ae3qJk2x and then Ae3g4z2q. Both then reload through Ae4qxQ4v(AeJQQ4g).
 */
using raldaDex;
using Microsoft.AspNetCore.Components;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using static PririTia.aeAddInGlobals;
using static raldaDex.raldaDexGlobals;
using static raldaDex.aeGlobals;

namespace PririTia
{
    public partial class Aek6wZv : System.ComponentModel.INotifyPropertyChanged
    {
        #region Public Methods
        #region async Task ReinitializeAsync
private async Task ReinitializeAsync(CancellationTokenSource cts)
{
        if (cts.IsCancellationRequested)
            return ;

        // An empty AeGQ ends the method after passing g[147] to Aev5qw, so no flags are reset.
        if (string.IsNullOrEmpty(AeGQ))
        {
            Aev5qw(g[147]);
            return ;
        }
        // Ae7k9kZv and the Aev5qw text are reset before any awaited call, so they stay reset even
        // when the reply below is not OK.
        Ae7k9kZv = false;

        Aev5qw(string.Empty);

        string PlatformAPI = await Ae1v5qyK.Aeq4wk4g(g[149], cts);

        // Only the exact reply "OK" reloads anything. Any other reply, including null, goes
        // straight to the final wait.
        if (PlatformAPI == "OK")
        {
            AeyX3z = -1;

            await AejbWx.Ae0ygj(AeJQQ4g, cts);

            // The list is read only after Ae0ygj has finished with AeJQQ4g.
            List<string> Messages = AejbWx.AeqqYz();

            if (!raldaDex.AexVY1g)
            {
                await raldaDex.Aek3zyz;
            }

            // With entries such as ["a", "b"], only "a" goes to Ae4qxQ4v. With an empty list, null
            // is passed.
            if (Messages.Count > 0)
            {
                Ae4qxQ4v(Messages[0]);
            }
            else
            {
                Ae4qxQ4v(null);
            }
        }

        if (!raldaDex.AexVY1g)
        {
            await raldaDex.Aek3zyz;
        }
}

#endregion 
#region async Task RefreshSelectionAsync(CancellationTokenSource cts)
async Task RefreshSelectionAsync(CancellationTokenSource cts)
{
        if (cts.IsCancellationRequested)
            return;

        if (string.IsNullOrEmpty(AeGQ))
        {
            Aev5qw(g[147]);
            return;
        }
        Ae7k9kZv = false;

        Aev5qw(string.Empty);

        // The indexes come from Ae9by fed with Aeqq(), and they are read before AeyX3z is reset.
        List<int> SelectionIndex = await Ae9by(Aeqq(), cts);

        if (!raldaDex.AexVY1g)
        {
            await raldaDex.Aek3zyz;
        }

        AeyX3z = -1;

        try
        {
            // Indexes at or past Ae2q1z4kX.Count are skipped. With Count 4, indexes {1, 6} mark
            // only entry 1.
            foreach (int index in SelectionIndex)
                if (index < Ae2q1z4kX.Count)
                    Ae2q1z4kX[index].IsSelected = true;
        }
        catch
        {
            // Any exception from the loop is ignored, so marks already set stay and the method
            // still reaches Ae3q6b8bj.
            ;
        }

        // Ae3q6b8bj runs after the marks are set, and Ae8z runs last, after the wait.
        await Ae3q6b8bj(cts);
        if (!raldaDex.AexVY1g)
        {
            await raldaDex.Aek3zyz;
        }

        Ae8z();
}
#endregion 
#region async Task<string> RunEachAsync(bool continueOnError, CancellationTokenSource cts)
async Task<string> RunEachAsync(bool continueOnError, CancellationTokenSource cts)
{
        if (cts.IsCancellationRequested)
            return null;

        if (!raldaDex.AexVY1g)
        {
            await raldaDex.Aek3zyz;
        }

        List<string> Requests = AejbWx.AeqqYz();
        string Errors = null;

        foreach (string request in Requests)
        {
            // Empty entries and those starting with g[180] are not run, but the 50 ms delay below
            // still applies to them.
            if (!string.IsNullOrEmpty(request) && !request.StartsWith(g[180]))
            {
                // Clear runs before each entry is handed to Ae4qxQ4v, so each run of Ae0yg6q sees
                // only that entry.
                Clear();
                Ae4qxQ4v(request);

                string result = await Ae0yg6q(cts);
                // A cancelled run with no result gets g[48]. The entry then counts as failed
                // unless that text starts with g[107].
                if (cts.IsCancellationRequested && string.IsNullOrEmpty(result))
                    result = g[48];

                // A result starting with g[107] counts as success and adds nothing to Errors.
                if (!string.IsNullOrEmpty(result) && result.StartsWith(g[107]))
                    result = null;

                if (!string.IsNullOrEmpty(result))
                {
                    if (!string.IsNullOrEmpty(Errors))
                        Errors += Environment.NewLine;
                    // Each failure adds one line of "!" + request + g[469] + result. Two failures
                    // give two lines joined by Environment.NewLine.
                    Errors += string.Concat("!", request, g[469], result);
                    // Without continueOnError the loop stops at the first failure and skips that
                    // entry's delay.
                    if (!continueOnError)
                        break;
                }
            }

            await Task.Delay(50);
        }

        // AeqX1kX gets g[109] when nothing failed, while the method itself returns null.
        AeqX1kX(Errors ?? g[109]);
        return Errors;
}
#endregion 
#region async Task<string> ReplaceRequestAsync(int index, List<string> request, System.Threading.CancellationTokenSource cts)
async Task<string> ReplaceRequestAsync(int index, List<string> request, System.Threading.CancellationTokenSource cts)
{
            if (cts.IsCancellationRequested)
                return null;

            if (!raldaDex.AexVY1g)
            {
                await raldaDex.Aek3zyz;
            }

            // The new list copies Ae8jGZX by cloning, except at index, where the request list
            // itself is stored. If Ae8jGZX is empty, an empty list is stored.
            List<List<string>> RequestHistory = new List<List<string>>();

            if (Ae8jGZX.Count > 0)
            {
                // An index past the end is clamped to the last position. With Count 3, index 5
                // replaces entry 2. A negative index matches no position, so every entry is a
                // clone.
                if (index >= Ae8jGZX.Count)
                    index = Ae8jGZX.Count - 1;

                for (Int32 i = 0; i <= Ae8jGZX.Count - 1; i++)
                {
                    if (i == index)
                    {
                        RequestHistory.Add(request);
                    }
                    else
                    {
                        RequestHistory.Add(raldaDex.Clone(Ae8jGZX[i]));
                    }
                }
            }

            // The list is stored under AeJQQ4g before Ae3g4z2q runs, and the view is reloaded only
            // after the wait. The method always returns null.
            await AejbWx.Ae3qJk2x(AeJQQ4g, RequestHistory, cts);
            await AejbWx.Ae3g4z2q(cts);

            if (!raldaDex.AexVY1g)
            {
                await raldaDex.Aek3zyz;
            }

            Ae4qxQ4v(AeJQQ4g);

    return null;
}

#endregion 
#region async Task<string> RegenerateWithFunctionsAsync(List<int> selectedRows, CancellationTokenSource cts)
async Task<string> RegenerateWithFunctionsAsync(List<int> selectedRows, CancellationTokenSource cts)
        {
                if (cts.IsCancellationRequested)
                    return null;

                if (!raldaDex.AexVY1g)
                {
                    await raldaDex.Aek3zyz;
                }

                List<List<string>> TotalRequestHistory = new ();
                Int32 TotalMax = -1;

                // With no selection every entry is cloned and TotalMax stays -1, so no tail is
                // added later.
                if (Ae8jGZX.Count > 0 && selectedRows.Count == 0)
                {  // nothing was selected, so we refresh everything
                    TotalRequestHistory = new List<List<string>>();
                    for (int i = 0; i < Ae8jGZX.Count; i++)
                    {
                        TotalRequestHistory.Add(raldaDex.Clone(Ae8jGZX[i]));
                    }
                }
                else if (Ae8jGZX.Count > 0)
                {  // selection exists, so only take requests that are at or before the maximum row that was selected
                    // Example: selectedRows {2, 5, 1} with Count 4. TotalMax becomes 5, is clamped
                    // to 3, and rows 0 to 3 are cloned.
                    TotalMax = selectedRows[0];
                    foreach (int row in selectedRows)
                        if (row > TotalMax)
                            TotalMax = row;

                    if (TotalMax >= Ae8jGZX.Count)
                        TotalMax = Ae8jGZX.Count - 1;

                    for (Int32 i = 0; i <= TotalMax; i++)
                    {
                        TotalRequestHistory.Add(raldaDex.Clone(Ae8jGZX[i]));
                    }
                }

                // Groups fetched here land after the selected prefix. The rows after TotalMax are
                // cloned after them, so the new groups sit between the two parts.
                if (raldaDex.Aeq4kxy())
                {
                    string ResponseStr = await raldaDex.AeQ1kx9w(cts);
                    if (!raldaDex.AexVY1g)
                    {
                        await raldaDex.Aek3zyz;
                    }

                    if (!string.IsNullOrEmpty(ResponseStr))
                    {
                        string[] ResponseLines = ResponseStr.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
                        // The reply is split on Environment.NewLine. It is used only when its
                        // first line equals g[161] and at least one more line follows.
                        if (ResponseLines.Length > 1 && ResponseLines[0] == g[161])
                        { // first row is Success packet, don't need that
                            List<String> FunctionLines = new List<string>();
                            Boolean InFunction = false;
                            for (int i = 1; i < ResponseLines.Length; i++)
                            {
                                string line = ResponseLines[i] ?? string.Empty;
                                if (!string.IsNullOrEmpty(line))
                                {
                                    // Literal backslash-r-backslash-n text in a line becomes a
                                    // real line break.
                                    line = line.Replace("\\r\\n", Environment.NewLine);
                                    // A line starting with "FUNCTION " opens a group, and a line
                                    // starting with g[162] closes it and is kept in it. A second
                                    // "FUNCTION " while a group is open stores the open group and
                                    // starts a new one. Lines outside a group each become a
                                    // one-line group.
                                    if (InFunction)
                                    {
                                        if (line.StartsWith("FUNCTION ", StringComparison.OrdinalIgnoreCase))
                                        {
                                            TotalRequestHistory.Add(FunctionLines);
                                            FunctionLines = new List<string>();
                                            FunctionLines.Add(line);
                                        }
                                        else if (line.StartsWith(g[162], StringComparison.OrdinalIgnoreCase))
                                        {
                                            FunctionLines.Add(line);
                                            TotalRequestHistory.Add(FunctionLines);

                                            FunctionLines = new List<string>();
                                            InFunction = false;
                                        }
                                        else
                                        {
                                            FunctionLines.Add(line);
                                        }
                                    }
                                    else if (line.StartsWith("FUNCTION ", StringComparison.OrdinalIgnoreCase))
                                    {
                                        InFunction = true;
                                        FunctionLines.Add(line);
                                    }
                                    else
                                    {
                                        FunctionLines.Add(line);
                                        TotalRequestHistory.Add(FunctionLines);
                                        FunctionLines = new List<string>();
                                    }
                                }
                            }
                            // A group still open when the lines run out is stored as it is.
                            if (FunctionLines.Count > 0)
                                TotalRequestHistory.Add(FunctionLines);
                        }
                    }

                    // Ae7q9y3yY runs whenever Aeq4kxy() was true, even if the reply was empty or
                    // rejected.
                    await raldaDex.Ae7q9y3yY(cts);
                    if (!raldaDex.AexVY1g)
                    {
                        await raldaDex.Aek3zyz;
                    }
                }


                // add portion of request history that came after user's selection.
                if (TotalMax > -1 && Ae8jGZX.Count > 0)
                    for (int i = TotalMax + 1; i < Ae8jGZX.Count; i++)
                        TotalRequestHistory.Add(raldaDex.Clone(Ae8jGZX[i]));
            
                string StrCode = null;

                // The list is longer than Ae8jGZX only when at least one group was fetched. Only
                // then is it stored; otherwise g[163] is returned and nothing changes.
                if (TotalRequestHistory.Count > Ae8jGZX.Count)
                {
                    await AejbWx.Ae3qJk2x(AeJQQ4g, TotalRequestHistory, cts);
                    await AejbWx.Ae3g4z2q(cts);

                    if (!raldaDex.AexVY1g)
                    {
                        await raldaDex.Aek3zyz;
                    }

                    Ae4qxQ4v(AeJQQ4g);

                }
                else
                    StrCode = g[163];

            // The result is null after a store and g[163] when nothing was added.
            return StrCode;
        }

#endregion 
    #endregion
}
}
