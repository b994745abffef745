/*
 * Handles the GA4Reports component's actions through one async entry point that picks a branch by
 * comparing a tag with entries of aeCore.g. Four branches edit two list boxes. The two add
 * branches put a built label into either Aegv0v or AegVB, chosen by the selected field's Kind, and
 * the two remove branches take the selected items out of one box; after each edit the box's items
 * are read back into the matching collection, Aeqq6y2q or Ae9qq2yJ. One branch waits for the main
 * window, and the last strips marker text from both boxes' items and passes them, dimensions then
 * metrics, to Connector.AeywX and aeCore.AeQ6k7k4x. IsBusy keeps calls from overlapping and is
 * cleared in the finally block, which also runs after early returns and caught exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using excel = ExcelDna.Integration;

#pragma warning disable IDE0060, IDE0051, SA1402, CS4014 // Remove unused parameter, SA1402 Single type per file
namespace PririTia.belveVia
{

    using Microsoft.AspNetCore.Components;

    using Syncfusion.Blazor.DropDowns;

    // ───────────────────────────────────────────────────────────────────────
    #pragma warning disable CS1591
    public partial class GA4Reports : ComponentBase
    {
        #region Main

        /// <summary>
        /// Every action enters here; the tag is compared sometimes by casting it to string and
        /// using ==, and sometimes by Equals. A call that arrives while IsBusy is true is dropped
        /// rather than queued, so a double click runs the action once.
        /// </summary>
        public async Task OnActionAsync(object tag)
        {
            if (IsBusy)
            {
                return;
            }

            // The status text and busy flag are set before the first await, so a second call that
            // starts during the awaits below already sees IsBusy and returns.
            StatusText = GA4Reports.description;
            IsBusy = true;
            await InvokeAsync(StateHasChanged);
            // The short pause after the render request gives the renderer a chance to draw the
            // busy state before the work starts.
            await Task.Delay(50);
            // When aeCore.Ae8xbQZ is false, the action waits for the task aeCore.Ae6k6q7zK before
            // touching any list; the finally block repeats the same wait before clearing IsBusy.
            if (!aeCore.Ae8xbQZ)
            {
                await aeCore.Ae6k6q7zK;
            }

            // ════════════════════════════════════════════════
            try
            {
                try
                {
                    // The scope's AebQxk value is passed to AeJKy8b, WaitForMainWindowAsync and AeQ6k7k4x below.
                    // Disposing the scope ends its use, including on early return or exception.
                    using (CancelScope scope = new CancelScope(HostWindow.AebQxk))
                    {
                        // viewKey is AekJ1x with every occurrence of AeX2vGG removed, and it is
                        // null when AekJ1x is null; both add branches use it as the key into
                        // Connector.MetadataByApiName.
                        string? viewKey = AekJ1x?.Replace(AeX2vGG, string.Empty);

                        // Add-with-AND branch. A new entry goes to the first list when the model's
                        // Kind equals the compared value, otherwise to the second list.
                        if ((string)tag == aeCore.g[5967])
                        {
                            // Without a key and an AexkV value there is nothing to build a label
                            // from; this return still passes through the finally block, so IsBusy
                            // is reset.
                            if (string.IsNullOrEmpty(viewKey) ||
                                string.IsNullOrEmpty(AexkV))
                            {
                                return;
                            }

                            // A key that is absent from the metadata adds nothing, but AeJKy8b and
                            // the re-render after this if still run.
                            if (Connector.MetadataByApiName!.ContainsKey(viewKey))
                            {
                                MetadataField model = Connector.MetadataByApiName[viewKey];

                                if (model.Kind == aeCore.g[3954])
                                {
                                    // The label is the field's ApiName, the entry of Ae3jXv4b
                                    // indexed by AexkV, and AeQWwb, separated by spaces; the else
                                    // branch fills the middle slot from AeXzYQ instead.
                                    string label = $"{model.ApiName} {Ae3jXv4b[AexkV]} {AeQWwb}";
                                    List<string> existing = await Ae2x0vW();
                                    // " †" is appended until the label matches none of the stored
                                    // strings; with "X" and "X †" already present, "X" becomes "X
                                    // †", then "X † †", which is the one added.
                                    while (existing.Contains(label))
                                    {
                                        label += " †";
                                    }
                                    // Only the first entry of an empty box goes in bare; later
                                    // entries are prefixed with "» " followed by AND.
                                    if (existing.Count > 0)
                                    {
                                        await Aegv0v!.AddItemsAsync(new string[]{"» "+AND+label});

                                        // After the add, the box's items are read back and copied
                                        // into Aeqq6y2q, replacing its contents; when the read
                                        // returns null, the collection keeps its old items.
                                        IEnumerable<string>? items = await Ae2x0vW();
                                        if (items != null)
                                        {
                                            Aeqq6y2q.Clear();
                                            foreach (string rowItem in items)
                                            {
                                                Aeqq6y2q.Add(rowItem);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        await Aegv0v!.AddItemsAsync(new string[]{label});

                                        IEnumerable<string>? items = await Ae2x0vW();
                                        if (items != null)
                                        {
                                            Aeqq6y2q.Clear();
                                            foreach (string rowItem in items)
                                            {
                                                Aeqq6y2q.Add(rowItem);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Fields whose Kind does not match go to the second box,
                                    // AegVB, and Ae9qq2yJ mirrors that box's items the same way.
                                    string label = $"{model.ApiName} {AeXzYQ[AexkV]} {AeQWwb}";
                                    List<string> existing = await Ae2xV8g();
                                    while (existing.Contains(label))
                                    {
                                        label += " †";
                                    }
                                    if (existing.Count > 0)
                                    {
                                        await AegVB!.AddItemsAsync(new string[]{"» "+AND+label});

                                        IEnumerable<string>? items = await Ae2xV8g();
                                        if (items != null)
                                        {
                                            Ae9qq2yJ.Clear();
                                            foreach (string rowItem in items)
                                            {
                                                Ae9qq2yJ.Add(rowItem);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        await AegVB!.AddItemsAsync(new string[]{label});

                                        IEnumerable<string>? items = await Ae2xV8g();
                                        if (items != null)
                                        {
                                            Ae9qq2yJ.Clear();
                                            foreach (string rowItem in items)
                                            {
                                                Ae9qq2yJ.Add(rowItem);
                                            }
                                        }
                                    }
                                }
                            }
                            // AeJKy8b runs after each add or remove, even when nothing was added,
                            // and receives the scope's AebQxk value.
                            await AeJKy8b(scope.AebQxk);
                            await InvokeAsync(StateHasChanged);
                        }
                        // ────────────────────────────────────────
                        else if (tag.Equals(aeCore.g[5968]))
                        {
                            if (string.IsNullOrEmpty(viewKey) ||
                                string.IsNullOrEmpty(AexkV))
                            {
                                return;
                            }

                            if (Connector.MetadataByApiName!.ContainsKey(viewKey))
                            {
                                MetadataField model = Connector.MetadataByApiName[viewKey];

                                if (model.Kind == aeCore.g[3954])
                                {
                                    string label = $"{model.ApiName} {Ae3jXv4b[AexkV]} {AeQWwb}";
                                    List<string> existing = await Ae2x0vW();
                                    while (existing.Contains(label))
                                    {
                                        label += " †";
                                    }
                                    if (existing.Count > 0)
                                    {
                                        await Aegv0v!.AddItemsAsync(new string[]{OR2+label});

                                        IEnumerable<string>? items = await Ae2x0vW();
                                        if (items != null)
                                        {
                                            Aeqq6y2q.Clear();
                                            foreach (string rowItem in items)
                                            {
                                                Aeqq6y2q.Add(rowItem);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        await Aegv0v!.AddItemsAsync(new string[]{label});

                                        IEnumerable<string>? items = await Ae2x0vW();
                                        if (items != null)
                                        {
                                            Aeqq6y2q.Clear();
                                            foreach (string rowItem in items)
                                            {
                                                Aeqq6y2q.Add(rowItem);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    string label = $"{model.ApiName} {AeXzYQ[AexkV]} {AeQWwb}";
                                    List<string> existing = await Ae2xV8g();
                                    while (existing.Contains(label))
                                    {
                                        label += " †";
                                    }
                                    if (existing.Count > 0)
                                    {
                                        await AegVB!.AddItemsAsync(new string[]{OR2+label});

                                        IEnumerable<string>? items = await Ae2xV8g();
                                        if (items != null)
                                        {
                                            Ae9qq2yJ.Clear();
                                            foreach (string rowItem in items)
                                            {
                                                Ae9qq2yJ.Add(rowItem);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        await AegVB!.AddItemsAsync(new string[]{label});

                                        IEnumerable<string>? items = await Ae2xV8g();
                                        if (items != null)
                                        {
                                            Ae9qq2yJ.Clear();
                                            foreach (string rowItem in items)
                                            {
                                                Ae9qq2yJ.Add(rowItem);
                                            }
                                        }
                                    }
                                }
                            }
                            await AeJKy8b(scope.AebQxk);
                            await InvokeAsync(StateHasChanged);
                        }
                        // ────────────────────────────────────────
                        else if ((string)tag == aeCore.g[5969])
                        {
                            // Ae0xb5v supplies the values removed from the first box; when it is
                            // null, the action ends here without calling AeJKy8b.
                            if (Ae0xb5v == null)
                            {
                                return;
                            }
                            // The values are copied into a new list before RemoveItemAsync, so the
                            // removal works from a snapshot.
                            List<string> selected = Ae0xb5v.ToList<string>();
                            await Aegv0v!.RemoveItemAsync(selected);

                            // The first box is re-read after the removal so that Aeqq6y2q no
                            // longer holds the removed entries.
                            IEnumerable<string>? items = await Ae2x0vW();
                            if (items != null)
                            {
                                Aeqq6y2q.Clear();
                                foreach (string rowItem in items)
                                {
                                    Aeqq6y2q.Add(rowItem);
                                }
                            }

                            await AeJKy8b(scope.AebQxk);
                            await InvokeAsync(StateHasChanged);
                        }
                        // ────────────────────────────────────────
                        else if ((string)tag == aeCore.g[5970])
                        {
                            // This is the same removal for the second box, with Ae5xb8b as the
                            // source and Ae9qq2yJ refreshed afterwards.
                            if (Ae5xb8b == null)
                            {
                                return;
                            }
                            List<string> selected = Ae5xb8b.ToList<string>();
                            await AegVB!.RemoveItemAsync(selected);

                            IEnumerable<string>? items = await Ae2xV8g();
                            if (items != null)
                            {
                                Ae9qq2yJ.Clear();
                                foreach (string rowItem in items)
                                {
                                    Ae9qq2yJ.Add(rowItem);
                                }
                            }
                            await AeJKy8b(scope.AebQxk);
                            await InvokeAsync(StateHasChanged);
                        }
                        // ────────────────────────────────────────
                        else if ((string)tag == aeCore.g[5912])
                        {
                            // The result is stored in AeQ9xv4j; this branch changes no list and
                            // leaves the re-render to the finally block.
                            AeQ9xv4j = await WaitForMainWindowAsync(scope.AebQxk);
                        }
                        // ────────────────────────────────────────
                        else if (tag.Equals(aeCore.g[6104]))
                        {
                            // Both boxes are read when the action runs, so the output includes
                            // every add and remove made before it.
                            List<string> dimensionItems = await Ae2x0vW();
                            List<string> metricItems = await Ae2xV8g();

                            List<string> dimensions = new List<string>();
                            List<string> metrics = new List<string>();
                            foreach (string i in dimensionItems)
                            {
                                // In each item, "» " and " †" are replaced by aeCore.g[325]; the
                                // rest of the string, including any AND or OR2 text, is kept as
                                // stored.
                                dimensions.Add(i.Replace("» ", aeCore.g[325]).Replace(" †", aeCore.g[325]));
                            }
                            foreach (string i in metricItems)
                            {
                                metrics.Add(i.Replace("» ", aeCore.g[325]).Replace(" †", aeCore.g[325]));
                            }
                            // The cleaned lists go back as dimensions first and metrics second.
                            // This matches the first list being filled for the Kind match.
                            await aeCore.AeQ6k7k4x(Connector.AeywX(dimensions, metrics), scope.AebQxk);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception thrown in the branches, such as a failed cast of the tag or a
                    // failed lookup, ends up here; its message replaces StatusText only when
                    // StatusText is not null.
                    if (StatusText != null)
                    {
                        StatusText = $"!Exception {ex?.Message}";
                    }
                }
            }
            finally
            {
                // ════════════════════════════════════════════════
                if (!aeCore.Ae8xbQZ)
                {
                    // This wait mirrors the one before the work, so the busy state lasts until the
                    // aeCore task has finished.
                    await aeCore.Ae6k6q7zK;
                }

                // IsBusy is cleared only after that wait, so new actions stay blocked until it
                // completes.
                IsBusy = false;
                // StateHasChanged is called directly here, not through InvokeAsync as at the
                // start.
                StateHasChanged();
            }
        }
        #endregion
    }
}
#pragma warning restore IDE0060, IDE0051, SA1402, CS4014
