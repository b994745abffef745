/*
 * Handles the action buttons of a Blazor component through one async handler that picks an action
 * by comparing the button tag with entries of raldaDex.g. Two actions build an entry from the
 * chosen metric key, its output option and the sample interval, make it unique, and add it to one
 * of two Syncfusion dropdowns, chosen by whether the key appears in realtimeDetailOutputMetaData.
 * Two other actions remove the selected values from those dropdowns, and one loads the active
 * project into userInput. Once past the busy check, each path sets IsBusy while it works and
 * clears it in a finally block, re-rendering so the page reflects both states.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.DropDowns;
namespace PririTia.belveVia;

public partial class GA4Realtime : ComponentBase
{

        /// <summary>
        /// Handles every action button on the page; the button's tag selects which action runs.
        /// Tags are compared against entries of raldaDex.g, so a tag that matches none of them does
        /// nothing beyond the busy cycle.
        /// </summary>
        private async Task OnBntStartClick(object tag)
        {
                // A click that arrives while an earlier action is still running is dropped here,
                // before title or IsBusy change, so overlapping actions never run against the same
                // dropdowns.
                if (IsBusy)
                        return;

                // The title is reset to the class description first, so a message left by an
                // earlier failure is gone before the new action starts.
                title = GA4Realtime.description;
                IsBusy = true;
                // The busy state is pushed to the renderer through InvokeAsync, and the short
                // delay yields so that render can happen before the slower dropdown work begins.
                await InvokeAsync(StateHasChanged);
                await Task.Delay(50);

                // When isBackgroundServiceRunning is false, the method awaits
                // raldaDex.uiSynchronizationContext so the work below resumes through that
                // awaitable; when it is true the method continues where it is.
                if (raldaDex.isBackgroundServiceRunning == false)
                {
                        await raldaDex.uiSynchronizationContext;
                }

                // The outer try exists only for its finally, which runs on normal completion, on
                // the early returns in the removal branches, and after the inner catch has handled
                // an exception.
                try
                {
                        try
                        {
                                // The Ref wraps db.aeCurrentProject for the duration of the action
                                // and is disposed when the block exits, including on return or
                                // exception; its aeCurrentProject is read only by the last branch.
                                using (Ref p = new Ref(db.aeCurrentProject))
                                {
                                        // The tag is cast to string for this comparison, so a
                                        // non-string tag throws InvalidCastException here, which
                                        // the inner catch turns into a title message. A tag
                                        // matching none of the checked entries falls through every
                                        // branch and only runs the busy cycle.
                                        if ((string)tag == raldaDex.g[5967])
                                        {
                                                // Both the metric key and the selected row must be
                                                // non-empty; otherwise this action does nothing and
                                                // the busy cycle just completes.
                                                if (string.IsNullOrEmpty(GetRealTimeDetailMetricKey) == false && string.IsNullOrEmpty(GetRealTimeDetailSelectedRow) == false)
                                                {
                                                        // A linear scan of realtimeDetailOutputMetaData
                                                        // decides which dropdown gets the entry: a key found
                                                        // there goes to the user-property dropdown, any
                                                        // other key goes to the non-user-property one.
                                                        bool isTheKeyInList = false;
                                                        foreach (var x in realtimeDetailOutputMetaData)
                                                        {
                                                                if (GetRealTimeDetailMetricKey == x.Key)
                                                                {
                                                                        isTheKeyInList = true;
                                                                        break;
                                                                }
                                                        }

                                                        if (isTheKeyInList == true)
                                                        {
                                                                // The entry text is the metric key, the description
                                                                // that outputOptionsDesc gives for the selected row,
                                                                // and the sample interval, separated by single
                                                                // spaces; for example key k, description d and
                                                                // interval 5 give "k d 5".
                                                                string userPropertyMetricPair = GetRealTimeDetailMetricKey + " " + outputOptionsDesc[GetRealTimeDetailSelectedRow] + " " + GetRealTimeDetailSampleInterval;
                                                                List<string> userPropertyMetricPairs = await LoadRealTimeDetailUserPropertyMetricPairs();

                                                                // Each collision appends " †", so the loop ends with
                                                                // the first text not yet in the loaded list; if "k d
                                                                // 5" and "k d 5 †" already exist, the entry becomes
                                                                // "k d 5 † †".
                                                                while (userPropertyMetricPairs.Contains(userPropertyMetricPair))
                                                                {
                                                                        userPropertyMetricPair = userPropertyMetricPair + " †";
                                                                }

                                                                // An empty list gets the bare entry; once there is
                                                                // at least one entry, the new one is prefixed with
                                                                // "» " and AND, so only the first entry carries no
                                                                // connector.
                                                                if (userPropertyMetricPairs.Count > 0)
                                                                {
                                                                        // The dropdown reference is cast to
                                                                        // SfDropDownBase<string> to reach AddItemsAsync, and
                                                                        // the list is then loaded again so the bound
                                                                        // collection reflects the addition.
                                                                        await ((SfDropDownBase<string>)DropDownInstanceRealtimeUserPropertyMetricPairs).AddItemsAsync(new[] { "» " + AND + userPropertyMetricPair });
                                                                        userPropertyMetricPairs = await LoadRealTimeDetailUserPropertyMetricPairs();
                                                                        if (userPropertyMetricPairs != null)
                                                                        {
                                                                                // Clearing and refilling
                                                                                // GetRealTimeDetailUserPropertyMetricPairs keeps the
                                                                                // same collection instance instead of replacing it;
                                                                                // if the reload returns null, the collection keeps
                                                                                // its previous contents.
                                                                                GetRealTimeDetailUserPropertyMetricPairs.Clear();
                                                                                foreach (var x in userPropertyMetricPairs)
                                                                                        GetRealTimeDetailUserPropertyMetricPairs.Add(x);
                                                                        }

                                                                }
                                                                else
                                                                {
                                                                        await ((SfDropDownBase<string>)DropDownInstanceRealtimeUserPropertyMetricPairs).AddItemsAsync(new[] { userPropertyMetricPair });
                                                                        userPropertyMetricPairs = await LoadRealTimeDetailUserPropertyMetricPairs();
                                                                        if (userPropertyMetricPairs != null)
                                                                        {
                                                                                GetRealTimeDetailUserPropertyMetricPairs.Clear();
                                                                                foreach (var x in userPropertyMetricPairs)
                                                                                        GetRealTimeDetailUserPropertyMetricPairs.Add(x);
                                                                        }

                                                                }
                                                        }
                                                        else
                                                        {
                                                                // For keys absent from realtimeDetailOutputMetaData,
                                                                // the row description comes from
                                                                // nonUserPropertyOutputOptionsDesc instead, and the
                                                                // entry is checked against the non-user-property
                                                                // list.
                                                                string nonUserPropertyMetricPair = GetRealTimeDetailMetricKey + " " + nonUserPropertyOutputOptionsDesc[GetRealTimeDetailSelectedRow] + " " + GetRealTimeDetailSampleInterval;
                                                                List<string> nonUserPropertyMetricPairs = await LoadRealTimeDetailNonUserPropertyMetricPairs();

                                                                // Uniqueness is checked only against the
                                                                // non-user-property list, so the same text may exist
                                                                // in both dropdowns without getting a " †" suffix.
                                                                while (nonUserPropertyMetricPairs.Contains(nonUserPropertyMetricPair))
                                                                {
                                                                        nonUserPropertyMetricPair = nonUserPropertyMetricPair + " †";
                                                                }

                                                                // The connector rule matches the user-property path:
                                                                // the first entry is added bare, later ones get "» "
                                                                // and AND in front.
                                                                if (nonUserPropertyMetricPairs.Count > 0)
                                                                {
                                                                        await ((SfDropDownBase<string>)DropDownInstanceRealtimeNonUserPropertyMetricPairs).AddItemsAsync(new[] { "» " + AND + nonUserPropertyMetricPair });
                                                                        nonUserPropertyMetricPairs = await LoadRealTimeDetailNonUserPropertyMetricPairs();
                                                                        if (nonUserPropertyMetricPairs != null)
                                                                        {
                                                                                GetRealTimeDetailNonUserPropertyMetricPairs.Clear();
                                                                                foreach (var x in nonUserPropertyMetricPairs)
                                                                                        GetRealTimeDetailNonUserPropertyMetricPairs.Add(x);
                                                                        }

                                                                }
                                                                else
                                                                {
                                                                        await ((SfDropDownBase<string>)DropDownInstanceRealtimeNonUserPropertyMetricPairs).AddItemsAsync(new[] { nonUserPropertyMetricPair });
                                                                        nonUserPropertyMetricPairs = await LoadRealTimeDetailNonUserPropertyMetricPairs();
                                                                        if (nonUserPropertyMetricPairs != null)
                                                                        {
                                                                                // The non-user-property bound collection is cleared
                                                                                // and refilled from the reload, and left untouched
                                                                                // when the reload returns null.
                                                                                GetRealTimeDetailNonUserPropertyMetricPairs.Clear();
                                                                                foreach (var x in nonUserPropertyMetricPairs)
                                                                                        GetRealTimeDetailNonUserPropertyMetricPairs.Add(x);
                                                                        }

                                                                }
                                                        }

                                                }
                                        }
                                        else if (tag.Equals(raldaDex.g[5968]))
                                        {
                                                // This branch repeats the add action above with the
                                                // same key check, text building, suffixing and
                                                // reload, but later entries are prefixed with OR2
                                                // alone, without the "» " marker.
                                                if (string.IsNullOrEmpty(GetRealTimeDetailMetricKey) == false && string.IsNullOrEmpty(GetRealTimeDetailSelectedRow) == false)
                                                {
                                                        bool isTheKeyInList = false;
                                                        foreach (var x in realtimeDetailOutputMetaData)
                                                        {
                                                                if (GetRealTimeDetailMetricKey == x.Key)
                                                                {
                                                                        isTheKeyInList = true;
                                                                        break;
                                                                }
                                                        }

                                                        if (isTheKeyInList == true)
                                                        {
                                                                string userPropertyMetricPair = GetRealTimeDetailMetricKey + " " + outputOptionsDesc[GetRealTimeDetailSelectedRow] + " " + GetRealTimeDetailSampleInterval;
                                                                List<string> userPropertyMetricPairs = await LoadRealTimeDetailUserPropertyMetricPairs();

                                                                // Uniqueness works the same way as in the first
                                                                // action: " †" is appended until the text is absent
                                                                // from the loaded user-property list.
                                                                while (userPropertyMetricPairs.Contains(userPropertyMetricPair))
                                                                {
                                                                        userPropertyMetricPair = userPropertyMetricPair + " †";
                                                                }

                                                                // In an empty user-property list the entry is added
                                                                // bare; otherwise OR2 is placed in front of it.
                                                                if (userPropertyMetricPairs.Count > 0)
                                                                {
                                                                        await ((SfDropDownBase<string>)DropDownInstanceRealtimeUserPropertyMetricPairs).AddItemsAsync(new[] { OR2 + userPropertyMetricPair });
                                                                        userPropertyMetricPairs = await LoadRealTimeDetailUserPropertyMetricPairs();
                                                                        if (userPropertyMetricPairs != null)
                                                                        {
                                                                                GetRealTimeDetailUserPropertyMetricPairs.Clear();
                                                                                foreach (var x in userPropertyMetricPairs)
                                                                                        GetRealTimeDetailUserPropertyMetricPairs.Add(x);
                                                                        }

                                                                }
                                                                else
                                                                {
                                                                        await ((SfDropDownBase<string>)DropDownInstanceRealtimeUserPropertyMetricPairs).AddItemsAsync(new[] { userPropertyMetricPair });
                                                                        userPropertyMetricPairs = await LoadRealTimeDetailUserPropertyMetricPairs();
                                                                        if (userPropertyMetricPairs != null)
                                                                        {
                                                                                GetRealTimeDetailUserPropertyMetricPairs.Clear();
                                                                                foreach (var x in userPropertyMetricPairs)
                                                                                        GetRealTimeDetailUserPropertyMetricPairs.Add(x);
                                                                        }

                                                                }
                                                        }
                                                        else
                                                        {
                                                                // Keys not found in realtimeDetailOutputMetaData
                                                                // again take their row description from
                                                                // nonUserPropertyOutputOptionsDesc and go to the
                                                                // non-user-property dropdown.
                                                                string nonUserPropertyMetricPair = GetRealTimeDetailMetricKey + " " + nonUserPropertyOutputOptionsDesc[GetRealTimeDetailSelectedRow] + " " + GetRealTimeDetailSampleInterval;
                                                                List<string> nonUserPropertyMetricPairs = await LoadRealTimeDetailNonUserPropertyMetricPairs();

                                                                while (nonUserPropertyMetricPairs.Contains(nonUserPropertyMetricPair))
                                                                {
                                                                        nonUserPropertyMetricPair = nonUserPropertyMetricPair + " †";
                                                                }

                                                                // The first non-user-property entry is added without
                                                                // a connector and later ones are prefixed with OR2,
                                                                // after which the list is reloaded and mirrored.
                                                                if (nonUserPropertyMetricPairs.Count > 0)
                                                                {
                                                                        await ((SfDropDownBase<string>)DropDownInstanceRealtimeNonUserPropertyMetricPairs).AddItemsAsync(new[] { OR2 + nonUserPropertyMetricPair });
                                                                        nonUserPropertyMetricPairs = await LoadRealTimeDetailNonUserPropertyMetricPairs();
                                                                        if (nonUserPropertyMetricPairs != null)
                                                                        {
                                                                                GetRealTimeDetailNonUserPropertyMetricPairs.Clear();
                                                                                foreach (var x in nonUserPropertyMetricPairs)
                                                                                        GetRealTimeDetailNonUserPropertyMetricPairs.Add(x);
                                                                        }

                                                                }
                                                                else
                                                                {
                                                                        await ((SfDropDownBase<string>)DropDownInstanceRealtimeNonUserPropertyMetricPairs).AddItemsAsync(new[] { nonUserPropertyMetricPair });
                                                                        nonUserPropertyMetricPairs = await LoadRealTimeDetailNonUserPropertyMetricPairs();
                                                                        if (nonUserPropertyMetricPairs != null)
                                                                        {
                                                                                GetRealTimeDetailNonUserPropertyMetricPairs.Clear();
                                                                                foreach (var x in nonUserPropertyMetricPairs)
                                                                                        GetRealTimeDetailNonUserPropertyMetricPairs.Add(x);
                                                                        }

                                                                }
                                                        }

                                                }
                                        }
                                        else if ((string)tag == raldaDex.g[5969])
                                        {
                                                // With no selected user-property values there is
                                                // nothing to remove; this return still passes
                                                // through the finally block, so IsBusy is cleared
                                                // and the page re-renders.
                                                if (realtimeDetailUserPropertyValues == null)
                                                        return;

                                                // ToList copies the selected values into a new list,
                                                // so RemoveItemAsync works from a fixed set even if
                                                // the selection changes while items leave the
                                                // dropdown.
                                                List<string> tempUserPropertyMetricPairs = realtimeDetailUserPropertyValues.ToList();
                                                await DropDownInstanceRealtimeUserPropertyMetricPairs.RemoveItemAsync(tempUserPropertyMetricPairs);

                                                // After removal the list is reloaded and mirrored
                                                // into the bound collection by clearing and
                                                // refilling it, as the add actions do.
                                                var userPropertyMetricPairs = await LoadRealTimeDetailUserPropertyMetricPairs();
                                                if (userPropertyMetricPairs != null)
                                                {
                                                        GetRealTimeDetailUserPropertyMetricPairs.Clear();
                                                        foreach (var x in userPropertyMetricPairs)
                                                                GetRealTimeDetailUserPropertyMetricPairs.Add(x);
                                                }
                                        }
                                        else if ((string)tag == raldaDex.g[5970])
                                        {
                                                // This branch mirrors the removal above for the
                                                // non-user-property dropdown, returning early, still
                                                // through the finally block, when nothing is
                                                // selected.
                                                if (realtimeDetailNonUserPropertyValues == null)
                                                        return;

                                                List<string> tempUserPropertyMetricPairs = realtimeDetailNonUserPropertyValues.ToList();
                                                await DropDownInstanceRealtimeNonUserPropertyMetricPairs.RemoveItemAsync(tempUserPropertyMetricPairs);

                                                var userPropertyMetricPairs = await LoadRealTimeDetailNonUserPropertyMetricPairs();
                                                if (userPropertyMetricPairs != null)
                                                {
                                                        GetRealTimeDetailNonUserPropertyMetricPairs.Clear();
                                                        foreach (var x in userPropertyMetricPairs)
                                                                GetRealTimeDetailNonUserPropertyMetricPairs.Add(x);
                                                }
                                        }
                                        else if ((string)tag == raldaDex.g[5912])
                                        {
                                                // This action only replaces userInput with the
                                                // result of GetActiveProject for the project held by
                                                // the Ref, leaving both dropdowns unchanged.
                                                userInput = await GetActiveProject(p.aeCurrentProject);
                                        }
                                }
                        }
                        catch (Exception ex)
                        {
                                // Any exception from the actions ends up here, and its message
                                // replaces the title with an "!Exception " prefix; the finally
                                // block then renders it.
                                if (title != null)
                                        title = "!Exception " + ex.Message;
                        }
                }
                finally
                {
                        // The same conditional await on raldaDex.uiSynchronizationContext runs
                        // before the busy state is cleared, so the reset and re-render go through
                        // that awaitable whenever the background service is not running.
                        if (raldaDex.isBackgroundServiceRunning == false)
                        {
                                await raldaDex.uiSynchronizationContext;
                        }

                        // IsBusy is cleared on every exit past the busy check, whether the action
                        // finished, returned early or failed, so the buttons accept the next
                        // click; StateHasChanged then shows the final title and dropdown state.
                        IsBusy = false;
                        StateHasChanged();
                }
        }

}
