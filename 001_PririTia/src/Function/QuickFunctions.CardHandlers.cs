/*
 * Event handlers for a Blazor component that switch column labels between plain names and lettered
 * "IndexToLetters(i) (name)" forms, pick the pivot value column, and add condition strings to a
 * list. The two UI handlers share one pattern: they are guarded by IsBusy, show a status, render,
 * pause 50 ms, then do their work inside a CancelScope built from HostWindow.AebQxk. Both finish
 * by awaiting raldaDex.Ae6k6q7zK when raldaDex.Ae8xbQZ is false. PivotValueColumn_Selected and
 * AddCondition then rebuild state through BuildPivotList or Ae8qk6xZ, RunStages and
 * HostWindow.OpeningPane.Aeqj1k4q.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.DropDowns;

namespace PririTia.Function
{
    public partial class QuickFunctions : ComponentBase
    {
        async Task SortByName_Changed(Microsoft.AspNetCore.Components.ChangeEventArgs args)
        {
            // A second event that arrives while one is running is dropped, not queued.
            if (IsBusy || args == null) return;
            StatusText = description;
            IsBusy = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);

            try
            {
                // The cast throws if args.Value is not a bool, and the catch below then reports it
                // in StatusText.
                AeWXK = (bool)args.Value;
                using (var api = new CancelScope(HostWindow.AebQxk))
                {
                    var newShowData = new List<string>();
                    var currentSelection = Ae2v3yY;

                    // When AeG8wy is set, the list gets plain names and a lettered selection is
                    // mapped back to its plain name. Otherwise it runs the other way: a column
                    // "Price" at index i is shown as IndexToLetters(i) + " (Price)", and a
                    // selection of "Price" becomes that label.
                    if (AeG8wy)
                    {
                        for (int i = 0; i < AeQg8zX.Count; i++)
                        {
                            newShowData.Add(AeQg8zX[i]);
                            if (currentSelection == raldaDex.IndexToLetters(i) + " (" + AeQg8zX[i] + ")")
                            {
                                currentSelection = AeQg8zX[i];
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < AeQg8zX.Count; i++)
                        {
                            newShowData.Add(raldaDex.IndexToLetters(i) + " (" + AeQg8zX[i] + ")");
                            if (currentSelection == AeQg8zX[i])
                            {
                                currentSelection = raldaDex.IndexToLetters(i) + " (" + AeQg8zX[i] + ")";
                            }
                        }
                    }

                    // The shared collection is cleared and refilled in place, not replaced, so
                    // anything holding the same instance sees the new items.
                    Aeq6kV5k.Clear();
                    foreach (var i in newShowData) Aeq6kV5k.Add(i);

                    Ae2v3yY = currentSelection;
                    Ae2v3yY = currentSelection;
                }
            }
            catch (Exception error)
            {
                // Errors are shown only when StatusText is non-null. If description was null, the
                // failure is silently swallowed.
                if (StatusText != null)
                {
                    StatusText = "!Exception " + error?.Message;
                }
            }
            finally
            {
                // IsBusy is cleared only after the pending raldaDex.Ae6k6q7zK task completes, so a
                // new event cannot start while that work is outstanding.
                if (raldaDex.Ae8xbQZ == false)
                    await raldaDex.Ae6k6q7zK;
                IsBusy = false;
                StateHasChanged();
            }
        }

        async Task PivotValueColumn_Selected(Syncfusion.Blazor.DropDowns.SelectEventArgs<string> args) /* Card Selected */
        {
            if (IsBusy || args == null) return;
            StatusText = description;
            IsBusy = true;
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);

            try
            {
                Aekbb = args?.ItemData;

                using (var api = new CancelScope(HostWindow.AebQxk))
                {
                    var names = queryTable.ColumnNames;
                    var indexes = queryTable.ColumnTypeCodes;

                    // The loop is bounded by the type-code count but indexes names, so names must
                    // have at least as many entries.
                    for (int i = 0; i < indexes.Count; i++)
                    {
                        var shown = raldaDex.IndexToLetters(i) + " (" + names[i] + ")";
                        // Aevy1v may hold either the plain or the lettered form, so both are
                        // compared. Only the first matching column fills aggregations. If none
                        // matches, the pivot list and stages are still rebuilt.
                        if (Aevy1v == names[i] || Aevy1v == shown)
                        {
                            FillPivotAggregations(i);
                            break;
                        }
                    }

                    await BuildPivotList();
                    await RunStages(api.AebQxk);
                    var result = await HostWindow.OpeningPane.Aeqj1k4q(api.AebQxk);
                }
            }
            catch (Exception error)
            {
                if (StatusText != null)
                {
                    StatusText = "!Exception " + error?.Message;
                }
            }
            finally
            {
                if (raldaDex.Ae8xbQZ == false)
                    await raldaDex.Ae6k6q7zK;
                IsBusy = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Returns a copy of Ae7jKZQ unless Ae8jqZ9w is set. In that case its data list wins, and a
        /// null list gives an empty result.
        /// </summary>
        async Task<List<string>> Aeq7zqJ()
        {
            if (raldaDex.Ae8xbQZ == false)
                await raldaDex.Ae6k6q7zK;
            List<string> show = Ae7jKZQ.ToList();
            if (Ae8jqZ9w != null)
            {
                var data = Ae8jqZ9w.GetDataList();
                if (data == null)
                    show = new List<string>();
                else
                    show = data.ToList();
            }

            return show;
        }

        /// <summary>
        /// The caller's token source is used directly. There is no IsBusy guard or finally, so any
        /// busy state belongs to the caller.
        /// </summary>
        async Task AddCondition(CancellationTokenSource cts, bool isInput) //COND
        {
            if (cts.IsCancellationRequested) return;

            try
            {
                // fx picks between two entries of raldaDex.g depending on isInput.
                var fx = raldaDex.g[907];
                if (isInput)
                    fx = raldaDex.g[906];
                var sb = new StringBuilder();
                if (Ae2v3yY != null)
                {
                    if (AeG8wy)
                    {
                        sb.Append(Ae2v3yY);
                        sb.Append(raldaDex.MessageSeparator).Append(raldaDex.g[909]);
                        sb.Append(raldaDex.MessageSeparator).Append(fx);
                    }
                    else
                    {
                        var str1 = Ae2v3yY;
                        // In lettered mode only the text before the first raldaDex.g[287] is kept.
                        // That condition also gets a fourth segment, g[910], while the plain one
                        // has three.
                        if (str1 != null && str1.Contains(raldaDex.g[287]))
                        {
                            str1 = str1.Substring(0, str1.IndexOf(raldaDex.g[287]));
                        }
                        sb.Append(str1);
                        sb.Append(raldaDex.MessageSeparator).Append(raldaDex.g[909]);
                        sb.Append(raldaDex.MessageSeparator).Append(fx);
                        sb.Append(raldaDex.MessageSeparator).Append(raldaDex.g[910]);
                    }

                    if (raldaDex.Ae8xbQZ == false)
                        await raldaDex.Ae6k6q7zK;

                    // The joined segments are added as a single item.
                    await Ae0qyxq.AddItemsAsync(new string[] { sb.ToString() });

                    var showList = await AeY8wg();

                    // A null result from AeY8wg leaves AeJzXY unchanged.
                    if (showList != null)
                    {
                        AeJzXY.Clear();
                        foreach (var i in showList)
                            AeJzXY.Add(i);
                    }
                }

                // These rebuild steps run even when Ae2v3yY is null and no condition was added.
                await Ae8qk6xZ();
                await RunStages(cts);
                var result = await HostWindow.OpeningPane.Aeqj1k4q(cts);
                sb = null;
            }
            catch (Exception error)
            {
                if (StatusText != null)
                {
                    StatusText = "!Exception " + error?.Message;
                }
            }
        }
    }
}
