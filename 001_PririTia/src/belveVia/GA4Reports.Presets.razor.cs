/*
 * Fills a report form with one of several fixed presets when the component first initializes.
 * OnInitializedAsync matches the value in Ae3v4q6kY against entries of raldaDex.g to choose
 * comma-separated dimension and metric names, an ordering, a prompt, a filter and up to three
 * small string lists. It turns each name into a PickerItem, using Connector.MetadataByApiName
 * where it can. It then writes the items into backing lists and, where the picker components
 * exist, into those components. It finishes with AeJKy8b. IsBusy keeps a second run from starting
 * while the first is still working.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using static PririTia.belveVia.MetadataField;

namespace PririTia.belveVia
{
    public partial class GA4Reports : ComponentBase
    {
        /// <summary>
        /// The whole preset load runs here. It follows a fixed order: guard, mark busy, render,
        /// choose the preset, rebuild the pickers, set the options, sync the three string lists,
        /// call AeJKy8b, then clear busy in the finally.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            // Awaiting an incomplete task makes OnInitializedAsync yield. Blazor renders the
            // component once at that point, so the page appears before any of the work below
            // starts.
            await Task.Delay(1);

            // A run already in progress wins. Returning here comes before the try, so the finally
            // does not run and the other run's IsBusy is left alone.
            if (IsBusy)
            {
                return;
            }

            // IsBusy stays true until the finally block, even if the load throws.
            IsBusy = true;
            StatusText = description;
            // Going through InvokeAsync queues the render on the component's dispatcher, so the
            // status text shows before the slow part.
            await InvokeAsync(StateHasChanged);

            // The short delay lets the busy state render before the lists are filled.
            await Task.Delay(50);

            // The CancelScope declared next is disposed when the try block exits, before catch or
            // finally run. Its AebQxk is the value later passed to AeJKy8b.
            try
            {
                using CancelScope session = new(this.HostWindow.AebQxk);

                // These are the defaults. They stay in force when Ae3v4q6kY equals
                // raldaDex.g[5822] or matches none of the branches below, so an unknown value
                // still yields a full form.
                string dimensions = raldaDex.g[325];
                string metrics = raldaDex.g[6036];
                string orderBy = raldaDex.g[4847];
                string prompt = raldaDex.g[962];
                string dataFilter = raldaDex.g[424];
                // Only a few presets add to primaryItems or tertiaryItems. secondaryItems is never
                // added to here, so the secondary list is always rebuilt from an empty list.
                List<string> primaryItems = new();
 
                List<string> secondaryItems = new();
                List<string> tertiaryItems = new();

                // The string == operator compares values ordinally, and the first matching branch
                // wins. Every branch assigns all five values, even where they equal the defaults.
                // Only the raldaDex.g[6033] and raldaDex.g[6034] branches change orderBy, prompt
                // and dataFilter.
                if (Ae3v4q6kY != raldaDex.g[5822])
                {
                    if (Ae3v4q6kY == raldaDex.g[6005])
                    {
                        dimensions = raldaDex.g[6037];
                        metrics = raldaDex.g[6038];
                        orderBy = raldaDex.g[4845];
                        prompt = raldaDex.g[962];
                        dataFilter = raldaDex.g[424];
                    }
                    else if (Ae3v4q6kY == raldaDex.g[6007])
                    {
                        dimensions = raldaDex.g[6039];
                        metrics = raldaDex.g[6038];
                        orderBy = raldaDex.g[4845];
                        prompt = raldaDex.g[962];
                        dataFilter = raldaDex.g[424];
                    }
                    else if (Ae3v4q6kY == raldaDex.g[6008])
                    {
                        dimensions = raldaDex.g[6040];
                        metrics = raldaDex.g[6038];
                        orderBy = raldaDex.g[4845];
                        prompt = raldaDex.g[962];
                        dataFilter = raldaDex.g[424];
                    }
                    else if (Ae3v4q6kY == raldaDex.g[6009])
                    {
                        dimensions = raldaDex.g[6041];
                        metrics = raldaDex.g[6038];
                        orderBy = raldaDex.g[4845];
                        prompt = raldaDex.g[962];
                        dataFilter = raldaDex.g[424];
                    }
                    else if (Ae3v4q6kY == raldaDex.g[6010])
                    {
                        dimensions = raldaDex.g[6042];
                        metrics = raldaDex.g[6043];
                        orderBy = raldaDex.g[4845];
                        prompt = raldaDex.g[962];
                        dataFilter = raldaDex.g[424];
                    }
                    else if (Ae3v4q6kY == raldaDex.g[6012])
                    {
                        dimensions = raldaDex.g[6044];
                        metrics = raldaDex.g[6043];
                        orderBy = raldaDex.g[4845];
                        prompt = raldaDex.g[962];
                        dataFilter = raldaDex.g[424];
                    }
                    else if (Ae3v4q6kY == raldaDex.g[6013])
                    {
                        dimensions = raldaDex.g[6045];
                        metrics = raldaDex.g[6043];
                        orderBy = raldaDex.g[4845];
                        prompt = raldaDex.g[962];
                        dataFilter = raldaDex.g[424];
                    }
                    else if (Ae3v4q6kY == raldaDex.g[6014])
                    {
                        // This branch and the raldaDex.g[6016] branch share the dimension string
                        // raldaDex.g[3882] but use different metric strings.
                        dimensions = raldaDex.g[3882];
                        metrics = raldaDex.g[6046];
                        orderBy = raldaDex.g[4845];
                        prompt = raldaDex.g[962];
                        dataFilter = raldaDex.g[424];
                    }
                    else if (Ae3v4q6kY == raldaDex.g[6016])
                    {
                        dimensions = raldaDex.g[3882];
                        metrics = raldaDex.g[6047];
                        orderBy = raldaDex.g[4845];
                        prompt = raldaDex.g[962];
                        dataFilter = raldaDex.g[424];
                        // This is the only preset that fills tertiaryItems. It adds two entries,
                        // in this order.
                        tertiaryItems.Add(raldaDex.g[6048]);
                        tertiaryItems.Add(raldaDex.g[6049]);
                    }
                    else if (Ae3v4q6kY == raldaDex.g[6017])
                    {
                        dimensions = raldaDex.g[6050];
                        metrics = raldaDex.g[6051];
                        orderBy = raldaDex.g[4845];
                        prompt = raldaDex.g[962];
                        dataFilter = raldaDex.g[424];
                    }
                    else if (Ae3v4q6kY == raldaDex.g[6018])
                    {
                        dimensions = raldaDex.g[6052];
                        metrics = raldaDex.g[6051];
                        orderBy = raldaDex.g[4845];
                        prompt = raldaDex.g[962];
                        dataFilter = raldaDex.g[424];
                    }
                    else if (Ae3v4q6kY == raldaDex.g[5825])
                    {
                        dimensions = raldaDex.g[6053];
                        metrics = raldaDex.g[6054];
                        orderBy = raldaDex.g[4845];
                        prompt = raldaDex.g[962];
                        dataFilter = raldaDex.g[424];
                    }
                    else if (Ae3v4q6kY == raldaDex.g[6019])
                    {
                        dimensions = raldaDex.g[6055];
                        metrics = raldaDex.g[6056];
                        orderBy = raldaDex.g[4845];
                        prompt = raldaDex.g[962];
                        dataFilter = raldaDex.g[424];
                    }
                    else if (Ae3v4q6kY == raldaDex.g[6021])
                    {
                        dimensions = raldaDex.g[6057];
                        metrics = raldaDex.g[6056];
                        orderBy = raldaDex.g[4845];
                        prompt = raldaDex.g[962];
                        dataFilter = raldaDex.g[424];
                    }
                    else if (Ae3v4q6kY == raldaDex.g[6022])
                    {
                        dimensions = raldaDex.g[6058];
                        metrics = raldaDex.g[6056];
                        orderBy = raldaDex.g[4845];
                        prompt = raldaDex.g[962];
                        dataFilter = raldaDex.g[424];
                    }
                    else if (Ae3v4q6kY == raldaDex.g[6023])
                    {
                        dimensions = raldaDex.g[6059];
                        metrics = raldaDex.g[6060];
                        orderBy = raldaDex.g[4845];
                        prompt = raldaDex.g[962];
                        dataFilter = raldaDex.g[424];
                    }
                    else if (Ae3v4q6kY == raldaDex.g[3877])
                    {
                        dimensions = raldaDex.g[2273];
                        metrics = raldaDex.g[6061];
                        orderBy = raldaDex.g[4845];
                        prompt = raldaDex.g[962];
                        dataFilter = raldaDex.g[424];
                    }
                    else if (Ae3v4q6kY == raldaDex.g[3874])
                    {
                        dimensions = raldaDex.g[6062];
                        metrics = raldaDex.g[6061];
                        orderBy = raldaDex.g[4845];
                        prompt = raldaDex.g[962];
                        dataFilter = raldaDex.g[424];
                    }
                    else if (Ae3v4q6kY == raldaDex.g[5702])
                    {
                        dimensions = raldaDex.g[6063];
                        metrics = raldaDex.g[6061];
                        orderBy = raldaDex.g[4845];
                        prompt = raldaDex.g[962];
                        dataFilter = raldaDex.g[424];
                    }
                    else if (Ae3v4q6kY == raldaDex.g[5007])
                    {
                        dimensions = raldaDex.g[6064];
                        metrics = raldaDex.g[6061];
                        orderBy = raldaDex.g[4845];
                        prompt = raldaDex.g[962];
                        dataFilter = raldaDex.g[424];
                    }
                    else if (Ae3v4q6kY == raldaDex.g[6025])
                    {
                        dimensions = raldaDex.g[6065];
                        metrics = raldaDex.g[6061];
                        orderBy = raldaDex.g[4845];
                        prompt = raldaDex.g[962];
                        dataFilter = raldaDex.g[424];
                    }
                    else if (Ae3v4q6kY == raldaDex.g[1474])
                    {
                        dimensions = raldaDex.g[2275];
                        metrics = raldaDex.g[6061];
                        orderBy = raldaDex.g[4845];
                        prompt = raldaDex.g[962];
                        dataFilter = raldaDex.g[424];
                    }
                    else if (Ae3v4q6kY == raldaDex.g[4334])
                    {
                        dimensions = raldaDex.g[3880];
                        metrics = raldaDex.g[6061];
                        orderBy = raldaDex.g[4845];
                        prompt = raldaDex.g[962];
                        dataFilter = raldaDex.g[424];
                    }
                    else if (Ae3v4q6kY == raldaDex.g[6027])
                    {
                        dimensions = raldaDex.g[6066];
                        metrics = raldaDex.g[6061];
                        orderBy = raldaDex.g[4845];
                        prompt = raldaDex.g[962];
                        dataFilter = raldaDex.g[424];
                    }
                    else if (Ae3v4q6kY == raldaDex.g[6028])
                    {
                        dimensions = raldaDex.g[6067];
                        metrics = raldaDex.g[6061];
                        orderBy = raldaDex.g[4845];
                        prompt = raldaDex.g[962];
                        dataFilter = raldaDex.g[424];
                    }
                    else if (Ae3v4q6kY == raldaDex.g[6029])
                    {
                        dimensions = raldaDex.g[3868];
                        metrics = raldaDex.g[6061];
                        orderBy = raldaDex.g[4845];
                        prompt = raldaDex.g[962];
                        dataFilter = raldaDex.g[424];
                    }
                    else if (Ae3v4q6kY == raldaDex.g[6030])
                    {
                        dimensions = raldaDex.g[6068];
                        metrics = raldaDex.g[6061];
                        orderBy = raldaDex.g[4845];
                        prompt = raldaDex.g[962];
                        dataFilter = raldaDex.g[424];
                    }
                    else if (Ae3v4q6kY == raldaDex.g[6031])
                    {
                        dimensions = raldaDex.g[666];
                        metrics = raldaDex.g[6061];
                        orderBy = raldaDex.g[4845];
                        prompt = raldaDex.g[962];
                        dataFilter = raldaDex.g[424];

                        // From here on, each preset seeds primaryItems. This one adds a single
                        // entry; the next three add two each.
                        primaryItems.Add(raldaDex.g[6069]);
                    }
                    else if (Ae3v4q6kY == raldaDex.g[6033])
                    {
                        dimensions = raldaDex.g[6070];
                        metrics = raldaDex.g[6061];
                        // This preset and the next one use raldaDex.g[3445] for ordering, plus
                        // their own prompt and filter entries.
                        orderBy = raldaDex.g[3445];
                        prompt = raldaDex.g[963];
                        dataFilter = raldaDex.g[430];

                        primaryItems.Add(raldaDex.g[6071]);
                        primaryItems.Add(raldaDex.g[6072]);
                    }
                    else if (Ae3v4q6kY == raldaDex.g[6034])
                    {
                        dimensions = raldaDex.g[6073];
                        metrics = raldaDex.g[6061];
                        orderBy = raldaDex.g[3445];
                        prompt = raldaDex.g[964];
                        dataFilter = raldaDex.g[432];

                        primaryItems.Add(raldaDex.g[6071]);
                        primaryItems.Add(raldaDex.g[6074]);
                    }
                    else if (Ae3v4q6kY == raldaDex.g[6035])
                    {
                        dimensions = raldaDex.g[6075];
                        metrics = raldaDex.g[6061];
                        orderBy = raldaDex.g[4845];
                        prompt = raldaDex.g[962];
                        dataFilter = raldaDex.g[424];

                        primaryItems.Add(raldaDex.g[6076]);
                        primaryItems.Add(raldaDex.g[6077]);
                    }
                }

                // Make Dimensions drop downs
                this.Ae6yY5y.Clear();
                // entries collects one PickerItem per dimension name, keeping the order and any
                // duplicates of the split string.
                List<PickerItem> entries = new List<PickerItem>();
                if (!string.IsNullOrEmpty(dimensions))
                {
                    // Empty pieces are dropped, but nothing is trimmed. For example, "a,,b" gives
                    // "a" and "b", while "a, b" looks up " b" with its leading space.
                    foreach (string item in dimensions.Split(',', StringSplitOptions.RemoveEmptyEntries))
                    {
                        bool found = false;

                        // A known name takes its ApiName, UiName and Category from the metadata
                        // entry.
                        if (Connector.MetadataByApiName.ContainsKey(item))
                        {
                            MetadataField field = Connector.MetadataByApiName[item];
                            found = true;
                            entries.Add(new(field.ApiName, field.UiName, field.Category));
                        }

                        if (!found)
                        {
                            // An unknown name is kept, not dropped. It is used as both id and
                            // display name, with the fallback category raldaDex.g[1790].
                            entries.Add(new(item, item, raldaDex.g[1790]));
                        }
                    }
                }
                // AeGzJ receives a new PickerItem for each entry, so it does not share instances
                // with the list handed to the picker component.
                this.AeGzJ.Clear();
                foreach (PickerItem entry in entries)
                {
                    this.AeGzJ.Add(new(entry.Id, entry.Name, entry.Category));
                }

                // Ae0yXq can be null, for example before the picker component exists. In that case
                // only AeGzJ and Ae6yY5y reflect the new dimensions.
                if (Ae0yXq is not null)
                {
                    IEnumerable<PickerItem>? existing = Ae0yXq.GetDataList();
                    if (existing is not null)
                    {
                        // Clearing first ensures the picker holds only this preset's dimensions
                        // and none from an earlier load.
                        await Ae0yXq.RemoveItemAsync(existing);
                    }

                    // The add call is skipped when the preset has no dimensions, which leaves the
                    // picker empty.
                    if (entries.Count > 0)
                    {
                        await Ae0yXq.AddItemsAsync(entries);
                    }
                }

                // Ae6yY5y was cleared before the dimension step. It now gets the dimension entries
                // first and, further down, the metric entries after them.
                foreach (PickerItem entry in entries)
                {
                    this.Ae6yY5y.Add(new(entry.Id, entry.Name, entry.Category));
                }
                entries = null;


                // Make Metrics drop downs
                entries = new();
                // Metrics are built the same way as dimensions and use the same fallback category
                // for names the metadata does not know.
                if (!string.IsNullOrEmpty(metrics))
                {
                    foreach (string item in metrics.Split(',', StringSplitOptions.RemoveEmptyEntries))
                    {
                        // A metric containing any of these four substrings skips the metadata
                        // lookup entirely. It is kept verbatim, with the fallback category.
                        if (item.Contains(raldaDex.g[182]) || item.Contains(raldaDex.g[59]) || item.Contains(raldaDex.g[1416]) || item.Contains(raldaDex.g[208]))
                        {
                            entries.Add(new(item, item, raldaDex.g[1790]));
                        }
                        else
                        {
                            bool found = false;
                            // The lookup applies only to metric names free of those substrings. A
                            // miss again falls back to the raw name.
                            if (Connector.MetadataByApiName.ContainsKey(item))
                            {
                                MetadataField field = Connector.MetadataByApiName[item];
                                found = true;
                                entries.Add(new(field.ApiName, field.UiName, field.Category));
                            }

                            if (!found)
                            {
                                entries.Add(new(item, item, raldaDex.g[1790]));
                            }
                        }
                    }
                }
                // AeQx3q1y mirrors the metric entries with fresh PickerItem copies, the same way
                // AeGzJ mirrors the dimensions.
                this.AeQx3q1y.Clear();
                foreach (PickerItem entry in entries)
                {
                    this.AeQx3q1y.Add(new(entry.Id, entry.Name, entry.Category));
                }

                // As with dimensions, a missing AeQZw4q component means only the backing lists are
                // updated.
                if (AeQZw4q is not null)
                {
                    IEnumerable<PickerItem>? existing = AeQZw4q.GetDataList();
                    if (existing is not null)
                    {
                        await AeQZw4q.RemoveItemAsync(existing);
                    }

                    if (entries.Count > 0)
                    {
                        await AeQZw4q.AddItemsAsync(entries);
                    }
                }

                // The metric items are appended after the dimension items. With two dimensions and
                // three metrics, Ae6yY5y ends up holding five items in that order.
                foreach (PickerItem entry in entries)
                {
                    this.Ae6yY5y.Add(new(entry.Id, entry.Name, entry.Category));
                }

                entries = null;

                // These three options get the same fixed values no matter which preset was chosen.
                this.TimePeriodMode = 1;
                this.AeW9v1v = false;
                this.AeV5vw = true;

                // The preset's ordering, prompt and filter are stored here. AeXzGW and Ae2qq8qy,
                // by contrast, are fixed for every preset.
                this.Aey3q0z = orderBy;
                this.Ae8xK4q = prompt;
                this.Ae2qq8qy = true;
                this.AeXzGW = raldaDex.g[955];
                this.Aev6bg = dataFilter;

                // With no Ae0qyxq component, AeJzXY is copied straight from primaryItems.
                // Otherwise the component is reset and then read back through AeY8wg.
                if (Ae0qyxq is null)
                {
                    this.AeJzXY.Clear();
                    foreach (string item in primaryItems)
                    {
                        this.AeJzXY.Add(item);
                    }
                }
                else
                {
                    IEnumerable<string>? existing = Ae0qyxq.GetDataList();
                    if (existing is not null)
                    {
                        await Ae0qyxq.RemoveItemAsync(existing);
                    }

                    // Unlike the dimension and metric pickers, this call runs even when
                    // primaryItems is empty.
                    await Ae0qyxq.AddItemsAsync(primaryItems);

                    // AeJzXY is replaced only when AeY8wg returns a list. A null result leaves its
                    // earlier contents untouched.
                    List<string>? refreshed = await AeY8wg();
                    if (refreshed is not null)
                    {
                        this.AeJzXY.Clear();
                        foreach (string item in refreshed)
                        {
                            this.AeJzXY.Add(item);
                        }
                    }
                }

                // The secondary list follows the same pattern, using Aegv0v and Ae2x0vW.
                if (Aegv0v is null)
                {
                    this.Aeqq6y2q.Clear();
                    foreach (string item in secondaryItems)
                    {
                        this.Aeqq6y2q.Add(item);
                    }
                }
                else
                {
                    IEnumerable<string>? existing = Aegv0v.GetDataList();
                    if (existing is not null)
                    {
                        await Aegv0v.RemoveItemAsync(existing);
                    }

                    await Aegv0v.AddItemsAsync(secondaryItems);

                    List<string>? refreshed = await Ae2x0vW();
                    if (refreshed is not null)
                    {
                        this.Aeqq6y2q.Clear();
                        foreach (string item in refreshed)
                        {
                            this.Aeqq6y2q.Add(item);
                        }
                    }
                }

                // The tertiary list follows the same pattern, using AegVB and Ae2xV8g. It is
                // non-empty only for the raldaDex.g[6016] preset.
                if (AegVB is null)
                {
                    this.Ae9qq2yJ.Clear();
                    foreach (string item in tertiaryItems)
                    {
                        this.Ae9qq2yJ.Add(item);
                    }
                }
                else
                {
                    IEnumerable<string>? existing = AegVB.GetDataList();
                    if (existing is not null)
                    {
                        await AegVB.RemoveItemAsync(existing);
                    }

                    await AegVB.AddItemsAsync(tertiaryItems);

                    List<string>? refreshed = await Ae2xV8g();
                    if (refreshed is not null)
                    {
                        this.Ae9qq2yJ.Clear();
                        foreach (string item in refreshed)
                        {
                            this.Ae9qq2yJ.Add(item);
                        }
                    }
                }

                // This call comes after every picker, option and list has been set, so it sees the
                // finished preset. It receives the token-like value from the scope created at the
                // top of the try.
                await AeJKy8b(session.AebQxk);

                // A one-element array holding 2 is stored on every successful run.
                this.AeJ7b2v1z = new int[] { 2 };

                metrics = null;
                orderBy = null;
                prompt = null;
                dataFilter = null;
                primaryItems = null;
                secondaryItems = null;
                tertiaryItems = null;

            }
            catch (Exception ex)
            {
                // The message is written only when StatusText is non-null. If it is null, the
                // exception is swallowed and nothing is shown. A message "x" becomes "!Exception
                // x".
                if (this.StatusText is not null)
                {
                    this.StatusText = "!Exception " + ex?.Message;
                }
            }
            finally
            {
                // Waits for the pending task held by raldaDex unless its flag shows it has already
                // finished, so IsBusy is not cleared before that work completes. This wait runs
                // even after a failure.
                if (!raldaDex.Ae8xbQZ)
                {
                    await raldaDex.Ae6k6q7zK;
                }

                // IsBusy is cleared here whether the load succeeded or failed. The final render
                // then shows the filled form or the error text.
                this.IsBusy = false;
                this.StateHasChanged();
            }
        }
    }
}
