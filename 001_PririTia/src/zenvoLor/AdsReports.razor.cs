/*
 * Backs a Blazor report-builder popup that finds its host window in raldaDex.OpenPopups and, after
 * each render, restores saved field values from that window's data dictionary. The restore branch
 * is chosen by the report-type entry g[3958]. Picker handlers build the attribute and metric Item
 * lists from fixed pairs, the connector's name map or the AeQ9WVbW source. Other handlers write
 * chosen values into sheet cells through AeqxyvW and name the ranges that result. Most properties
 * raise PropertyChanged only when their value changes, and the date and period setters switch the
 * start, duration and end flags unless IsBusy is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.DropDowns;

namespace PririTia.zenvoLor
{
    public partial class AdsReports : ComponentBase
    {
        /// <summary>
        /// Raises PropertyChanged on every set, even when the value is unchanged. While it is true,
        /// the date and period setters below skip their flag switching. Aekj8j and AebvG set it
        /// around their work, and OnAfterRenderAsync clears it after restoring.
        /// </summary>
        internal bool IsBusy
        {
            get => AeV6jx2z;
            set
            {
                AeV6jx2z = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Subscribers receive the property name that CallerMemberName supplies to
        /// OnPropertyChanged.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The compiler fills name with the calling member's name. An explicit null suppresses the
        /// event, and with no subscribers the null-conditional call does nothing.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string name = null)
        {
            if (name != null)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// PageKey is the current URI with every occurrence of the base URI replaced by g[59], and
        /// it keys raldaDex.OpenPopups. When no entry exists, HostWindow and StepLines keep their
        /// previous values, so HostWindow may stay null and the restore code in OnAfterRenderAsync
        /// is then skipped.
        /// </summary>
        protected override void OnInitialized()
        {
            PageKey = nm.Uri.Replace(nm.BaseUri, raldaDex.g[59]);
            if (raldaDex.OpenPopups.ContainsKey(PageKey))
            {
                HostWindow = raldaDex.OpenPopups[PageKey];
                StepLines = HostWindow.StepLines;
            }
        }
        /// <summary>
        /// Runs after every render, and the restore block is not gated on firstRender, so saved
        /// values are copied again on each render while HostWindow is set. When the connector name
        /// map is empty, it first loads connector data for the report type, then rebuilds
        /// OfferedMetrics, copies the saved entries into fields, clears IsBusy and calls
        /// AdjustSelectors.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // The first render loads the accounts, the field titles and the step's lines (Ae9x6ft
            // does nothing on later renders).
            await Ae9x6ft(firstRender);
            // The token source cancels itself after 10000 ms and is shared by both load paths
            // below. AeJQ7k3j returns false at once if it has already been cancelled.
            var cts = new CancellationTokenSource(10000);

            // The load below runs only while Connector.Current.nameMap has no entries, so once it
            // holds any, later renders skip it.
            if (Connector.Current.nameMap.Count == 0)
            {
                if (raldaDex.OpenPopups.ContainsKey(PageKey))
                {
                    HostWindow = raldaDex.OpenPopups[PageKey];
                    var reports = HostWindow.data;
                    // reports is tested for null before Any, so a host window without data skips
                    // the load.
                    var AnyKeyExists = (reports != null && reports.Any(x => x.Key == raldaDex.g[3958]));
                    if (AnyKeyExists)
                    {
                        // First cannot meet an empty sequence here because AnyKeyExists has just
                        // confirmed a matching key.
                        var reportType = reports.Where(x => x.Key == raldaDex.g[3958]).First().Value;
                        if (reportType == raldaDex.g[5354])
                        {
                            if (HostWindow != null)
                            {
                                await AeJQ7k3j(cts);
                            }
                        }
                        else if (reportType == raldaDex.g[5560])
                        {
                            if (HostWindow != null)
                            {
                                // This branch creates its own Connector instead of calling
                                // AeJQ7k3j, so it skips that method's check for an already
                                // cancelled token.
                                var connector = new Connector();
                                await connector.AeKJ0Y9k(cts);
                            }
                        }
                    }
                }
            }
            // g[1949] is passed as the filter. AeJwbz keeps the connector entries and titles that
            // contain it, ignoring case, or keeps everything when it is empty.
            AeJwbz(raldaDex.g[1949]);
            if (HostWindow != null)
            {
                if (HostWindow.data != null)
                {
                    // In both branches, scalar entries are read with the indexer and applied only
                    // when non-empty. List entries are guarded with ContainsKey instead, so the
                    // scalar keys read this way are expected to be present in data.
                    if (HostWindow.data.ContainsKey(raldaDex.g[3958]))
                    {
                        var reportType = HostWindow.data[raldaDex.g[3958]];
                        // Report type g[5354] restores six text fields, the four option lists,
                        // three dropdown selections, the preset range and two boolean flags.
                        if (reportType == raldaDex.g[5354])
                        {
                            // These six writes go to backing fields, so no PropertyChanged is
                            // raised for them. Aeqxyv backs SelectedAccount, AejGZW backs
                            // AccountValue, Aej6kwQ backs AejYJ3z, AexKKK backs Ae7x8ww3y, AeQYjG
                            // backs AeQg9gK and Ae8qjQ2b backs Aeq6kXV.
                            if (!string.IsNullOrEmpty(HostWindow.data[raldaDex.g[5413]]))
                            {
                                Aeqxyv = HostWindow.data[raldaDex.g[5413]];
                            }
                            if (!string.IsNullOrEmpty(HostWindow.data[raldaDex.g[4811]]))
                            {
                                AejGZW = HostWindow.data[raldaDex.g[4811]];
                            }
                            if (!string.IsNullOrEmpty(HostWindow.data[raldaDex.g[5414]]))
                            {
                                Aej6kwQ = HostWindow.data[raldaDex.g[5414]];
                            }
                            if (!string.IsNullOrEmpty(HostWindow.data[raldaDex.g[4601]]))
                            {
                                AexKKK = HostWindow.data[raldaDex.g[4601]];
                            }
                            if (!string.IsNullOrEmpty(HostWindow.data[raldaDex.g[4627]]))
                            {
                                AeQYjG = HostWindow.data[raldaDex.g[4627]];
                            }
                            if (!string.IsNullOrEmpty(HostWindow.data[raldaDex.g[5620]]))
                            {
                                Ae8qjQ2b = HostWindow.data[raldaDex.g[5620]];
                            }
                            if (HostWindow.data.ContainsKey(raldaDex.g[5452]))
                            {
                                // nameMap<List<string>> converts the stored text into a list.
                                // AeQbv8b copies it into Ae8jv4zy as is, while the other three
                                // list helpers put AeVwG1k in front.
                                var items = HostWindow.data[raldaDex.g[5452]].nameMap<List<string>>();
                                AeQbv8b(items);
                            }
                            if (HostWindow.data.ContainsKey(raldaDex.g[5599]))
                            {
                                var items = HostWindow.data[raldaDex.g[5599]].nameMap<List<string>>();
                                AeQwvb(items);
                            }
                            if (HostWindow.data.ContainsKey(raldaDex.g[3298]))
                            {
                                var items = HostWindow.data[raldaDex.g[3298]].nameMap<List<string>>();
                                AejkjX(items);
                            }
                            if (HostWindow.data.ContainsKey(raldaDex.g[3981]))
                            {
                                var items = HostWindow.data[raldaDex.g[3981]].nameMap<List<string>>();
                                Ae2xZgQ(items);
                            }
                            // The saved key must match an entry already in Ae0jGvY, because First
                            // throws when no element matches. The option lists are therefore
                            // expected to be filled by the first-render load before this point.
                            if (!string.IsNullOrEmpty(HostWindow.data[raldaDex.g[3597]]))
                            {
                                if (!string.IsNullOrEmpty(HostWindow.data[raldaDex.g[3243]]))
                                {
                                    var item = Ae0jGvY.Where(x => x.Key == HostWindow.data[raldaDex.g[3597]]).First();
                                    AeW0jJM = item;
                                    AeqV3yv = item.Key;
                                }
                                else
                                {
                                    var item = Ae0jGvY.Where(x => x.Key == HostWindow.data[raldaDex.g[3597]]).First();
                                    AeW0jJM = item;
                                    AeqV3yv = item.Key;
                                }
                            }
                            // The g[3243] entry takes precedence over g[5545] for the AexPQ
                            // selection. When neither applies, AexPQ and AeqJVJ keep their current
                            // values.
                            if (HostWindow.data.ContainsKey(raldaDex.g[3243]) && !string.IsNullOrEmpty(HostWindow.data[raldaDex.g[3243]]))
                            {
                                var item = Aej8vJV.Where(x => x.Key == raldaDex.g[3243]).First();
                                AexPQ = item;
                                AeqJVJ = item.Key;
                            }
                            else if (HostWindow.data.ContainsKey(raldaDex.g[5545]))
                            {
                                var item = Aej8vJV.Where(x => x.Key == HostWindow.data[raldaDex.g[5545]]).First();
                                AexPQ = item;
                                AeqJVJ = item.Key;

                            }
                            // The selected Item and its Key are stored together, as in the other
                            // two selections, so the dropdown's object and its key stay
                            // consistent.
                            if (HostWindow.data.ContainsKey(raldaDex.g[5731]))
                            {
                                var item = AeXk0gq.Where(x => x.Key == HostWindow.data[raldaDex.g[5731]]).First();
                                AeQPQ = item;
                                AeqGV5x = item.Key;
                            }
                            // presetRange is written to its backing field, bypassing Ae3kGQ's
                            // setter, so no PropertyChanged is raised.
                            if (!string.IsNullOrEmpty(HostWindow.data[raldaDex.g[5396]]))
                            {
                                presetRange = HostWindow.data[raldaDex.g[5396]];
                            }
                            if (!string.IsNullOrEmpty(HostWindow.data[raldaDex.g[5514]]))
                            {
                                AejbW6b = HostWindow.data[raldaDex.g[5514]];
                            }
                            if (!string.IsNullOrEmpty(HostWindow.data[raldaDex.g[1951]]))
                            {
                                AeQPQZjXa = HostWindow.data[raldaDex.g[1951]];
                            }
                            // nameMap<bool> converts the saved text into the AeHb4W flag. Aejj6k5w
                            // below goes through its property, so it raises PropertyChanged when
                            // the restored value differs.
                            if (!string.IsNullOrEmpty(HostWindow.data[raldaDex.g[1950]]))
                            {
                                AeHb4W = HostWindow.data[raldaDex.g[1950]].nameMap<bool>();
                            }
                            if (!string.IsNullOrEmpty(HostWindow.data[raldaDex.g[5416]]))
                            {
                                Aejj6k5w = HostWindow.data[raldaDex.g[5416]].nameMap<bool>();
                            }
                        }
                        else if (reportType == raldaDex.g[5560])
                        {
                            // Report type g[5560] restores a different set of keys. AccountValue
                            // and AeQg9gK go through their setters and can raise PropertyChanged,
                            // while the others are written straight to backing fields. The three
                            // selections come from g[5470], g[5382] and g[5469].
                            if (!string.IsNullOrEmpty(HostWindow.data[raldaDex.g[3308]]))
                            {
                                AeQz2bY = HostWindow.data[raldaDex.g[3308]];
                            }
                            if (!string.IsNullOrEmpty(HostWindow.data[raldaDex.g[5606]]))
                            {
                                AeJj6wJ = HostWindow.data[raldaDex.g[5606]];
                            }
                            if (!string.IsNullOrEmpty(HostWindow.data[raldaDex.g[5428]]))
                            {
                                AccountValue = HostWindow.data[raldaDex.g[5428]];
                            }
                            if (!string.IsNullOrEmpty(HostWindow.data[raldaDex.g[4601]]))
                            {
                                AexKKK = HostWindow.data[raldaDex.g[4601]];
                            }
                            if (!string.IsNullOrEmpty(HostWindow.data[raldaDex.g[5466]]))
                            {
                                AeQg9gK = HostWindow.data[raldaDex.g[5466]];
                            }
                            if (HostWindow.data.ContainsKey(raldaDex.g[5452]))
                            {
                                var items = HostWindow.data[raldaDex.g[5452]].nameMap<List<string>>();
                                AeQbv8b(items);
                            }
                            if (HostWindow.data.ContainsKey(raldaDex.g[5599]))
                            {
                                var items = HostWindow.data[raldaDex.g[5599]].nameMap<List<string>>();
                                AeQwvb(items);
                            }
                            if (HostWindow.data.ContainsKey(raldaDex.g[3298]))
                            {
                                var items = HostWindow.data[raldaDex.g[3298]].nameMap<List<string>>();
                                AejkjX(items);
                            }
                            if (HostWindow.data.ContainsKey(raldaDex.g[3981]))
                            {
                                var items = HostWindow.data[raldaDex.g[3981]].nameMap<List<string>>();
                                Ae2xZgQ(items);
                            }
                            if (!string.IsNullOrEmpty(HostWindow.data[raldaDex.g[5470]]))
                            {
                                // First requires that the saved key already exists in Aej8vJV. The
                                // same holds for Ae0jGvY and AeXk0gq in the next two lookups.
                                var item = Aej8vJV.Where(x => x.Key == HostWindow.data[raldaDex.g[5470]]).First();
                                AexPQ = item;
                                AeqJVJ = item.Key;
                            }
                            if (!string.IsNullOrEmpty(HostWindow.data[raldaDex.g[5382]]))
                            {
                                var item = Ae0jGvY.Where(x => x.Key == HostWindow.data[raldaDex.g[5382]]).First();
                                AeW0jJM = item;
                                AeqV3yv = item.Key;
                            }
                            if (!string.IsNullOrEmpty(HostWindow.data[raldaDex.g[5469]]))
                            {
                                var item = AeXk0gq.Where(x => x.Key == HostWindow.data[raldaDex.g[5469]]).First();
                                AeQPQ = item;
                                AeqGV5x = item.Key;
                            }
                            if (!string.IsNullOrEmpty(HostWindow.data[raldaDex.g[5396]]))
                            {
                                presetRange = HostWindow.data[raldaDex.g[5396]];
                            }
                            if (!string.IsNullOrEmpty(HostWindow.data[raldaDex.g[1951]]))
                            {
                                AeQPQZjXa = HostWindow.data[raldaDex.g[1951]];
                            }
                            if (!string.IsNullOrEmpty(HostWindow.data[raldaDex.g[1950]]))
                            {
                                AeHb4W = HostWindow.data[raldaDex.g[1950]].nameMap<bool>();
                            }
                            if (!string.IsNullOrEmpty(HostWindow.data[raldaDex.g[5416]]))
                            {
                                Aejj6k5w = HostWindow.data[raldaDex.g[5416]].nameMap<bool>();
                            }
                        }
                    }
                }
                // This is reached only when HostWindow was found. Without a host window, IsBusy is
                // left as it was and AdjustSelectors is not called from this method.
                IsBusy = false;
                AdjustSelectors(SelectedReportType);
            }
        }

        /// <summary>
        /// Builds the attribute and metric column lists. First come the entity attributes for the
        /// level in AeQg9gK, then extra pairs for the selections AeqJVJ, AeqV3yv and AeqGV5x, then
        /// the attributes from Aejjj that survive the filter. AeGzJ receives the attributes and
        /// AeQx3q1y the metrics, and AeqxXJ is awaited last.
        /// </summary>
        async Task AeG7q2g(CancellationTokenSource cts)
        {
            Item ENTITY_ID = new Item(raldaDex.g[3308], raldaDex.g[5728]);
            Item ENTITY_NAME = new Item(raldaDex.g[3311], raldaDex.g[5729]);
            Item ENTITY_ACCOUNT_ID = new Item(raldaDex.g[3310], raldaDex.g[5730]);
            Item ENTITY_ACCOUNT_NAME = new Item(raldaDex.g[3309], raldaDex.g[5731]);

            List<Item> attributes = new List<Item>();
            List<Item> metrics = new List<Item>();

            // The g[5671] test stands apart from the chain below, which adds entity fields
            // cumulatively. For example, at level g[1805] the list starts with name, account id
            // and account name, while g[1807] adds only the name.
            if (AeQg9gK == raldaDex.g[5671])
            {
                attributes.Add(ENTITY_ID);
            }

            if (AeQg9gK == raldaDex.g[1807])
            {
                attributes.Add(ENTITY_NAME);
            }
            else if (AeQg9gK == raldaDex.g[5672])
            {
                attributes.Add(ENTITY_NAME);
                attributes.Add(ENTITY_ACCOUNT_ID);
            }
            else if (AeQg9gK == raldaDex.g[1805])
            {
                attributes.Add(ENTITY_NAME);
                attributes.Add(ENTITY_ACCOUNT_ID);
                attributes.Add(ENTITY_ACCOUNT_NAME);
            }

            // The block is skipped when AeqJVJ is empty or equals AevVYg, the same sentinel tested
            // for the other two selections.
            if (!string.IsNullOrEmpty(AeqJVJ) && AeqJVJ != AevVYg)
            {
                // The loop only confirms that AeqJVJ is a key of Aej8vJV. Four known keys expand
                // into fixed pairs, and any other key adds one Item made of that key and its
                // display value. A key listed twice in Aej8vJV would add its pairs twice.
                foreach (var a in Aej8vJV)
                {
                    if (AeqJVJ == a.Key)
                    {
                        if (AeqJVJ == raldaDex.g[5703])
                        {
                            attributes.Add(new Item(raldaDex.g[3179], raldaDex.g[5702]));
                            attributes.Add(new Item(raldaDex.g[3230], raldaDex.g[5007]));
                        }
                        else if (AeqJVJ == raldaDex.g[5711])
                        {
                            attributes.Add(new Item(raldaDex.g[3243], raldaDex.g[5707]));
                            attributes.Add(new Item(raldaDex.g[3244], raldaDex.g[5732]));
                        }
                        else if (AeqJVJ == raldaDex.g[5713])
                        {
                            attributes.Add(new Item(raldaDex.g[3243], raldaDex.g[5707]));
                            attributes.Add(new Item(raldaDex.g[3244], raldaDex.g[5732]));
                            attributes.Add(new Item(raldaDex.g[3232], raldaDex.g[5708]));
                        }
                        else if (AeqJVJ == raldaDex.g[5709])
                        {
                            attributes.Add(new Item(raldaDex.g[3243], raldaDex.g[5707]));
                            attributes.Add(new Item(raldaDex.g[3232], raldaDex.g[5708]));
                        }
                        else
                        {
                            attributes.Add(new Item(AeqJVJ, a.Value));
                        }
                    }
                }
            }
            // Each matching key adds an attribute named g[3451] plus the key. Six listed keys also
            // add the g[3332] attribute and the g[3418] metric, and every other key adds the
            // metrics g[4350] and g[5669]. For example, a key outside the six gives one attribute
            // and two metrics.
            if (!string.IsNullOrEmpty(AeqV3yv) && AeqV3yv != AevVYg)
            {
                foreach (var a in Ae0jGvY)
                {
                    if (AeqV3yv == a.Key)
                    {
                        attributes.Add(new Item(raldaDex.g[3451] + AeqV3yv, a.Value));
                        if (AeqV3yv == raldaDex.g[3480])
                        {
                            attributes.Add(new Item(raldaDex.g[3332], raldaDex.g[5733]));
                            metrics.Add(new Item(raldaDex.g[3418], raldaDex.g[5734]));
                        }
                        else if (AeqV3yv == raldaDex.g[3475])
                        {
                            attributes.Add(new Item(raldaDex.g[3332], raldaDex.g[5733]));
                            metrics.Add(new Item(raldaDex.g[3418], raldaDex.g[5734]));
                        }
                        else if (AeqV3yv == raldaDex.g[3476])
                        {
                            attributes.Add(new Item(raldaDex.g[3332], raldaDex.g[5733]));
                            metrics.Add(new Item(raldaDex.g[3418], raldaDex.g[5734]));
                        }
                        else if (AeqV3yv == raldaDex.g[3479])
                        {
                            attributes.Add(new Item(raldaDex.g[3332], raldaDex.g[5733]));
                            metrics.Add(new Item(raldaDex.g[3418], raldaDex.g[5734]));
                        }
                        else if (AeqV3yv == raldaDex.g[3478])
                        {
                            attributes.Add(new Item(raldaDex.g[3332], raldaDex.g[5733]));
                            metrics.Add(new Item(raldaDex.g[3418], raldaDex.g[5734]));
                        }
                        else if (AeqV3yv == raldaDex.g[5724])
                        {
                            attributes.Add(new Item(raldaDex.g[3332], raldaDex.g[5733]));
                            metrics.Add(new Item(raldaDex.g[3418], raldaDex.g[5734]));
                        }
                        else
                        {
                            metrics.Add(new Item(raldaDex.g[4350], raldaDex.g[4353]));
                            metrics.Add(new Item(raldaDex.g[5669], raldaDex.g[5670]));
                        }
                    }
                }
            }
            // The break stops at the first match, so this block adds at most two attributes,
            // unlike the two loops above, which scan the whole collection.
            if (!string.IsNullOrEmpty(AeqGV5x) && AeqGV5x != AevVYg)
            {
                foreach (var d in AeXk0gq)
                {
                    if (AeqGV5x == d.Key && d.Key != AevVYg)
                    {
                        attributes.Add(new Item(raldaDex.g[3313], raldaDex.g[5735]));
                        attributes.Add(new Item(raldaDex.g[3314], raldaDex.g[5736]));
                        break;
                    }
                }
            }
            // Aejjj returns the full attribute list. The filter drops the six listed entity and
            // fixed keys, every key of Aej8vJV, every g[3451]-prefixed key of Ae0jGvY, and g[3313]
            // and g[3314].
            var atts = await Aejjj();
            var filteredAttributes = new List<Item>();
            foreach (var a in atts)
            {
                if (a.Key != raldaDex.g[3308] &&
                    a.Key != raldaDex.g[3311] &&
                    a.Key != raldaDex.g[3310] &&
                    a.Key != raldaDex.g[3309] &&
                    a.Key != raldaDex.g[3332] &&
                    a.Key != raldaDex.g[3244])
                {
                    bool found = false;
                    foreach (var b in Aej8vJV)
                    {
                        if (a.Key == b.Key)
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        foreach (var b in Ae0jGvY)
                        {
                            if (a.Key == raldaDex.g[3451] + b.Key)
                            {
                                found = true;
                                break;
                            }
                        }
                        if (!found)
                        {
                            if (a.Key != raldaDex.g[3313] && a.Key != raldaDex.g[3314])
                            {
                                filteredAttributes.Add(a);
                            }
                        }
                    }
                }

            }
            // AeGzJ is cleared and refilled in place rather than replaced, with the
            // selection-driven attributes ahead of the filtered extras.
            AeGzJ.Clear();
            foreach (var a in attributes)
            {
                AeGzJ.Add(a);
            }
            foreach (var a in filteredAttributes)
            {
                AeGzJ.Add(a);
            }
            AeQx3q1y.Clear();
            // With no metrics, AeQx3q1y stays empty after Clear.
            if (metrics.Count > 0)
            {
                foreach (var a in metrics)
                {
                    AeQx3q1y.Add(a);
                }
            }
            await AeqxXJ();
        }

        /// <summary>
        /// The filter argument is not used. The list holds every Ae9k9kx9w entry whose Category
        /// starts with g[5674].
        /// </summary>
        void Aejj3jq(string filter)
        {
            // OfferedDimensions is cleared first, so each call replaces the list instead of adding
            // to it.
            OfferedDimensions.Clear();
            foreach (var a in Ae9k9kx9w)
            {
                if (a.Category.StartsWith(raldaDex.g[5674]))
                {
                    OfferedDimensions.Add(new PickerItem(a.ApiName, a.Title, a.Category));
                }
            }
        }

        /// <summary>
        /// A null args leaves PickedDimension unchanged. AebvG later reads PickedDimension.Ae72q0xy
        /// and sets it to null.
        /// </summary>
        void AeWV(SelectEventArgs<PickerItem> args)
        {
            if (args == null) return;
            PickedDimension = args.ItemData;
        }

        /// <summary>
        /// When the picker closes, it reads two values through AeJjB1kj.AeQZ9X with keys g[980] and
        /// g[3583] while IsBusy is set, then clears IsBusy and refreshes the selectors.
        /// </summary>
        async Task Aekj8j(ClosedEventArgs args)
        {
            IsBusy = true;
            var reportType = AeJjB1kj.AeQZ9X(raldaDex.g[980]);
            var datasetType = AeJjB1kj.AeQZ9X(raldaDex.g[3583]);
            IsBusy = false;
            AdjustSelectors(SelectedReportType);
        }

        /// <summary>
        /// Holds the raw rows that Aejjj last fetched from AeQ9WVbW. It is left unchanged when the
        /// source is Disabled.
        /// </summary>
        public string[] Ae4jJv { get; set; }
        /// <summary>
        /// When AeQ9WVbW equals Disabled, it returns three fixed pairs. Otherwise it fetches rows
        /// for g[1989] and builds each Item from AeQwbw(0) and AeQwbw(1) of the row. Each call
        /// returns a new list.
        /// </summary>
        async Task<List<Item>> Aejjj()
        {
            var list = new List<Item>();
            
            if (AeQ9WVbW == Disabled)
            {
                list.Add(new Item(raldaDex.g[3265], raldaDex.g[5725]));
                list.Add(new Item(raldaDex.g[3266], raldaDex.g[5726]));
                list.Add(new Item(raldaDex.g[3267], raldaDex.g[5727]));
            }
            else
            {
                Ae4jJv = await AeQ9WVbW.AeQ37W2W(raldaDex.g[1989]);
                foreach (var a in Ae4jJv)
                {
                    list.Add(new Item(a.AeQwbw(0), a.AeQwbw(1)));
                }
            }

            return list;
        }

    
        /// <summary>
        /// OfferedMetrics is rebuilt from the connector dictionary and then from Ae9k9kx9w. Entries whose
        /// Category starts with g[5675] or g[5674] are skipped.
        /// </summary>
        void AeJwbz(string filter)
        {
            OfferedMetrics.Clear();
            // Connector entries come first and carry category g[5737]. The Ae9k9kx9w entries
            // follow with their own categories.
            if (Connector.Current.nameMap.Count > 0)
            {
                foreach (string key in Connector.Current.nameMap.Keys)
                {
                    string value = Connector.Current.nameMap[key];
                    // The test is a case-insensitive substring match on the display value. A null
                    // or empty filter keeps every key, but an entry with an empty value is kept
                    // only when the filter is empty. For example, filter "cli" keeps the value
                    // "Clicks".
                    if (string.IsNullOrEmpty(filter) || (!string.IsNullOrEmpty(value) && value.ToLower().Contains(filter.ToLower())))
                    {
                        OfferedMetrics.Add(new PickerItem(key, Connector.Current.nameMap[key], raldaDex.g[5737]));
                    }
                }
            }
            foreach (AutoName a in Ae9k9kx9w)
            {
                if (!a.Category.StartsWith(raldaDex.g[5675]) && !a.Category.StartsWith(raldaDex.g[5674]))
                {
                    // The same case-insensitive substring test is applied to Title.
                    if (string.IsNullOrEmpty(filter) || a.Title.ToLower().Contains(filter.ToLower()))
                    {
                        OfferedMetrics.Add(new PickerItem(a.ApiName, a.Title, a.Category));
                    }
                }
            }
        }

        /// <summary>
        /// Stores the picked metric in AeqjK, which AebvG uses as the last choice for the AeQjv4
        /// row.
        /// </summary>
        void Ae6qYz(SelectEventArgs<PickerItem> args)
        {
            if (args == null) return;
            AeqjK = args.ItemData;
        }

        /// <summary>
        /// When the picker closes, it loads rows from AeK5xV and updates the report range of each
        /// row keyed AeQjv4 or AeQ8WKK8W. Value2 receives a prefix plus the formatted Ae72q0xy of
        /// the chosen item, and the object from AegJqeaKkVj gets a colour and a null icon set. The
        /// Ae72q0xy that was used is then set to null.
        /// </summary>
        async Task AebvG(ClosedEventArgs args)
        {
            IsBusy = true;
            var list = await AeK5xV();
            // For AeQjv4 the priority is PickedDimension, then AeWe5G, then AeqjK. For AeQ8WKK8W it is
            // AeWe5G, then PickedDimension. With no selection, only the icon colour changes.
            if (list.Count > 0)
            {
                foreach (var a in list)
                {
                    if (a.Key == AeQjv4)
                    {
                        if (PickedDimension != null)
                        {
                            // AeEZ1p4 is reassigned for each matching row, so after the loop it
                            // refers to the last row that was touched.
                            a.ReportRange.Value2 = raldaDex.g[5737] + AeaXQ(PickedDimension.Ae72q0xy);
                            AeEZ1p4 = a.ReportRange.AegJqeaKkVj();
                            AeEZ1p4.IconColor = raldaDex.g[5719];
                            AeEZ1p4.IconSet = null;
                            PickedDimension.Ae72q0xy = null;
                        }
                        else if (AeWe5G != null)
                        {
                            a.ReportRange.Value2 = raldaDex.g[5738] + AegYjdaV(AeWe5G.Ae72q0xy);
                            AeEZ1p4 = a.ReportRange.AegJqeaKkVj();
                            AeEZ1p4.IconColor = raldaDex.g[5735];
                            AeEZ1p4.IconSet = null;
                            AeWe5G.Ae72q0xy = null;
                        }
                        else if (AeqjK != null)
                        {
                            a.ReportRange.Value2 = raldaDex.g[5476] + AeaXQ(AeqjK.Ae72q0xy);
                            AeEZ1p4 = a.ReportRange.AegJqeaKkVj();
                            AeEZ1p4.IconColor = raldaDex.g[5752];
                            AeEZ1p4.IconSet = null;
                            AeqjK.Ae72q0xy = null;
                        }
                        else
                        {
                            AeEZ1p4 = a.ReportRange.AegJqeaKkVj();
                            AeEZ1p4.IconColor = raldaDex.g[5739];
                            AeEZ1p4.IconSet = null;
                        }
                    }
                    else if (a.Key == AeQ8WKK8W)
                    {
                        if (AeWe5G != null)
                        {
                            a.ReportRange.Value2 = raldaDex.g[5738] + AeaXQ(AeWe5G.Ae72q0xy);
                            AeEZ1p4 = a.ReportRange.AegJqeaKkVj();
                            AeEZ1p4.IconColor = raldaDex.g[5735];
                            AeEZ1p4.IconSet = null;
                            AeWe5G.Ae72q0xy = null;
                        }
                        else if (PickedDimension != null)
                        {
                            a.ReportRange.Value2 = raldaDex.g[5737] + AeaXQ(PickedDimension.Ae72q0xy);
                            AeEZ1p4 = a.ReportRange.AegJqeaKkVj();
                            AeEZ1p4.IconColor = raldaDex.g[5719];
                            AeEZ1p4.IconSet = null;
                            PickedDimension.Ae72q0xy = null;
                        }
                        else
                        {
                            AeEZ1p4 = a.ReportRange.AegJqeaKkVj();
                            AeEZ1p4.IconColor = raldaDex.g[5740];
                            AeEZ1p4.IconSet = null;
                        }
                    }
                }
            }
            // This runs even when the list is empty, so the selectors are refreshed on every
            // close.
            IsBusy = false;
            AdjustSelectors(SelectedReportType);

        }

        /// <summary>
        /// Holds the raw rows that AeK5xV last fetched. It is left unchanged when the source is
        /// Disabled.
        /// </summary>
        public string[] Ae8kx4y { get; set; }
        /// <summary>
        /// Works like Aejjj. It returns two fixed pairs when AeQ9WVbW equals Disabled, and
        /// otherwise rows for g[3399] turned into Items from AeQwbw(0) and AeQwbw(1).
        /// </summary>
        async Task<List<Item>> AeK5xV()
        {
            var list = new List<Item>();

            if (AeQ9WVbW == Disabled)
            {
                list.Add(new Item(raldaDex.g[5426], raldaDex.g[5741]));
                list.Add(new Item(raldaDex.g[5427], raldaDex.g[5742]));
            }
            else
            {
                Ae8kx4y = await AeQ9WVbW.AeQ37W2W(raldaDex.g[3399]);
                foreach (var a in Ae8kx4y)
                {
                    list.Add(new Item(a.AeQwbw(0), a.AeQwbw(1)));
                }
            }
            return list;
        }

        /// <summary>
        /// Backed by AeQGjV. The restore code sets it through this property, so a restored value
        /// raises PropertyChanged only when it differs.
        /// </summary>
        public bool Aejj6k5w
        {
            get => AeQGjV;
            set
            {
                if (AeQGjV != value)
                {
                    AeQGjV = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Loads connector data with a token source that has no timeout, then navigates to g[4510]
        /// with forceLoad, so the browser requests the page again instead of routing inside the
        /// app.
        /// </summary>
        async Task Ae3qWzx(object tag)
        {
            var cts = new CancellationTokenSource();
            await AeJQ7k3j(cts);
            nm.NavigateTo(raldaDex.g[4510], forceLoad: true);
        }

        /// <summary>
        /// Returns false without creating a Connector if cts is already cancelled. Otherwise it
        /// returns what AeKJ0Y9k reports, using a new Connector instance on each call.
        /// </summary>
        async Task<bool> AeJQ7k3j(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return false;
            }
            var connector = new Connector();
            var success = await connector.AeKJ0Y9k(cts);
            return success;
        }

        /// <summary>
        /// The returned text depends on the status field. The literal waiting text is the one
        /// WaitForMainWindowAsync sets while it waits for a pick in the main window.
        /// </summary>
        public string AeKkQj
        {
            get
            {
                // description is compared first, so if it ever equals the waiting text, the
                // g[4806] result wins. Any other status, including null, falls through to g[4808].
                if (StatusText == description)
                {
                    return raldaDex.g[4806];
                }
                if (StatusText == "...WAITING FOR MAIN WINDOW ACTION...")
                {
                    return raldaDex.g[4807];
                }
                return raldaDex.g[4808];
            }
        }

        /// <summary>
        /// Every name is copied into AccountNames as it is. A leading '*' is stripped only from the
        /// returned first name. An empty list returns null.
        /// </summary>
        private string LoadAccountNames()
        {
            AccountNames.Clear();
            // AccountNames is cleared first, so each load replaces the list. For example, the
            // names "*alpha" and "beta" are stored as given, and "alpha" is returned.
            var names = aeFacebookAdsLogin.GetInstalledCustomersSubDomains();
            foreach (var name in names)
            {
                AccountNames.Add(name);
            }
            if (names.Count > 0)
            {
                if (names[0].StartsWith('*'))
                {
                    return names[0].Substring(1);
                }
                return names[0];
            }
            return null;
        }

        /// <summary>
        /// Backed by Aeqxyv, which the g[5354] restore branch writes directly without raising the
        /// event.
        /// </summary>
        public string SelectedAccount
        {
            get => Aeqxyv;
            set
            {
                if (Aeqxyv != value)
                {
                    Aeqxyv = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Backed by AejGZW. Report type g[5354] restores it through the field, and g[5560]
        /// restores it through this setter.
        /// </summary>
        public string AccountValue
        {
            get => AejGZW;
            set
            {
                if (AejGZW != value)
                {
                    AejGZW = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Selects which entity attributes head the list in AeG7q2g. It is backed by AeQYjG.
        /// </summary>
        public string AeQg9gK
        {
            get => AeQYjG;
            set
            {
                if (AeQYjG != value)
                {
                    AeQYjG = value;
                    OnPropertyChanged();
                }
            }
        }

        public string Ae2qjKJ
        {
            get => Ae3qz4bb;
            set
            {
                if (Ae3qz4bb != value)
                {
                    Ae3qz4bb = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Backed by Aej6kwQ, which the g[5354] restore fills from g[5414] without raising the
        /// event.
        /// </summary>
        public string AejYJ3z
        {
            get => Aej6kwQ;
            set
            {
                if (Aej6kwQ != value)
                {
                    Aej6kwQ = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Backed by Ae8qjQ2b, which the g[5354] restore fills from g[5620].
        /// </summary>
        public string Aeq6kXV
        {
            get => Ae8qjQ2b;
            set
            {
                if (Ae8qjQ2b != value)
                {
                    Ae8qjQ2b = value;
                    OnPropertyChanged();
                }
            }
        }

        public string AeQ4gkQ
        {
            get => AeqyZQ;
            set
            {
                if (AeqyZQ != value)
                {
                    AeqyZQ = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Backed by AeJj6wJ, which the g[5560] restore fills from g[5606].
        /// </summary>
        public string AeJVqj
        {
            get => AeJj6wJ;
            set
            {
                if (AeJj6wJ != value)
                {
                    AeJj6wJ = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Backed by AejbW6b, which the g[5354] restore fills from g[5514].
        /// </summary>
        public string AeJg3bQ
        {
            get => AejbW6b;
            set
            {
                if (AejbW6b != value)
                {
                    AejbW6b = value;
                    OnPropertyChanged();
                }
            }
        }

        public bool Aew6v3y { get; set; }

        public bool Ae9qjv2g { get; set; }

        /// <summary>
        /// Backed by AexKKK, which both restore branches fill from g[4601].
        /// </summary>
        public string Ae7x8ww3y
        {
            get => AexKKK;
            set
            {
                if (AexKKK != value)
                {
                    AexKKK = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// StatusText shows the waiting text while HostWindow.PickCellAddress waits, then the
        /// previous text is restored. A response is kept only when it contains '!', the separator
        /// between sheet and cell in a spreadsheet address. For example, "Sheet1!A1" is returned,
        /// while "A1" or an empty reply gives null.
        /// </summary>
        private async Task<string> WaitForMainWindowAsync(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
            {
                return null;
            }
            string address = null;
            string previousText = StatusText;
            StatusText = "...WAITING FOR MAIN WINDOW ACTION...";
            string response = await HostWindow.PickCellAddress(false, cts);
            if (!string.IsNullOrEmpty(response) && response.Contains('!'))
            {
                address = response;
            }
            StatusText = previousText;
            return address;
        }

        /// <summary>
        /// Key of the Aej8vJV selection, which AeG7q2g expands into attributes. It is backed by
        /// AeQz2bY, which the g[5560] restore writes directly.
        /// </summary>
        public string AeqJVJ
        {
            get => AeQz2bY;
            set
            {
                if (AeQz2bY != value)
                {
                    AeQz2bY = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// True whenever AeqV3yv differs from AevVYg. Unlike the check in AeG7q2g, an empty or null
        /// value counts as different here unless AevVYg is the same.
        /// </summary>
        public bool Aewvj => AeqV3yv != AevVYg;

        /// <summary>
        /// Key of the Ae0jGvY selection. AeG7q2g prefixes it with g[3451] to form an attribute key.
        /// </summary>
        public string AeqV3yv
        {
            get => AeQxw6z;
            set
            {
                if (AeQxw6z != value)
                {
                    AeQxw6z = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Key of the AeXk0gq selection. A match adds the g[3313] and g[3314] attributes in
        /// AeG7q2g.
        /// </summary>
        public string AeqGV5x
        {
            get => AeQYzx;
            set
            {
                if (AeQYzx != value)
                {
                    AeQYzx = value;
                    OnPropertyChanged();
                }
            }
        }

        private int TimePeriodMode { get; set; }

        /// <summary>
        /// The flags stored in useStart, useDuration and useEnd are kept from all three being true.
        /// Turning start on while the other two are on drops duration, and turning duration or end
        /// on while the other two are on drops start. For example, with start and end on, setting
        /// duration true makes start false.
        /// </summary>
        public bool AeW9v1v
        {
            get => useStart;
            set
            {
                if (useStart != value)
                {
                    useStart = value;
                    OnPropertyChanged();
                    // The nested set only switches a flag off, so it cannot reach this branch
                    // again.
                    if (value && AeV5vw && Ae2qq8qy)
                    {
                        AeV5vw = false;
                    }
                }
            }
        }
        public bool AeV5vw
        {
            get => useDuration;
            set
            {
                if (useDuration != value)
                {
                    useDuration = value;
                    OnPropertyChanged();
                    if (value && AeW9v1v && Ae2qq8qy)
                    {
                        AeW9v1v = false;
                    }
                }
            }
        }
        public bool Ae2qq8qy
        {
            get => useEnd;
            set
            {
                if (useEnd != value)
                {
                    useEnd = value;
                    OnPropertyChanged();
                    if (value && AeW9v1v && AeV5vw)
                    {
                        AeW9v1v = false;
                    }
                }
            }
        }

        /// <summary>
        /// Backed by presetRange, which the restore code writes directly.
        /// </summary>
        public string Ae3kGQ
        {
            get => presetRange;
            set
            {
                if (presetRange != value)
                {
                    presetRange = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// The flag step runs even when the value is unchanged. Any set made while IsBusy is false
        /// turns the start flag on, which may in turn switch the duration flag off.
        /// </summary>
        public string AeJB6x1x
        {
            get => startMode;
            set
            {
                if (startMode != value)
                {
                    startMode = value;
                    OnPropertyChanged();
                }
                if (!IsBusy)
                {
                    AeW9v1v = true;
                }
            }
        }

        /// <summary>
        /// A changed date outside IsBusy selects mode g[949], which through AeJB6x1x also turns the
        /// start flag on. An unchanged date does nothing.
        /// </summary>
        public DateTime? AegQK
        {
            get => startOnDate;
            set
            {
                if (startOnDate != value)
                {
                    startOnDate = value;
                    OnPropertyChanged();
                    if (!IsBusy)
                    {
                        AeJB6x1x = raldaDex.g[949];
                    }
                }
            }
        }

        /// <summary>
        /// Raises PropertyChanged on every set. A non-empty value outside IsBusy selects start mode
        /// g[950].
        /// </summary>
        public string AekQG
        {
            get => AeXQK;
            set
            {
                AeXQK = value;
                OnPropertyChanged();
                if (!IsBusy && !string.IsNullOrEmpty(value))
                {
                    AeJB6x1x = raldaDex.g[950];
                }
            }
        }

        /// <summary>
        /// Raises PropertyChanged on every set. A non-empty value outside IsBusy selects start mode
        /// g[951].
        /// </summary>
        public string Ae2qbz5v
        {
            get => Aeq4x9gY;
            set
            {
                Aeq4x9gY = value;
                OnPropertyChanged();
                if (!IsBusy && !string.IsNullOrEmpty(value))
                {
                    AeJB6x1x = raldaDex.g[951];
                }
            }
        }

        /// <summary>
        /// A non-empty value outside IsBusy turns the duration flag on, which drops start if end is
        /// also on.
        /// </summary>
        public string Aey3q0z
        {
            get => Ae9vKW;
            set
            {
                Ae9vKW = value;
                OnPropertyChanged();
                if (!IsBusy && !string.IsNullOrEmpty(value))
                {
                    AeV5vw = true;
                }
            }
        }

        /// <summary>
        /// Behaves like Aey3q0z, turning the duration flag on for any non-empty value set outside
        /// IsBusy.
        /// </summary>
        public string Ae8xK4q
        {
            get => Ae8jVQ;
            set
            {
                Ae8jVQ = value;
                OnPropertyChanged();
                if (!IsBusy && !string.IsNullOrEmpty(value))
                {
                    AeV5vw = true;
                }
            }
        }

        /// <summary>
        /// Any set outside IsBusy, even null or empty, turns the end flag on.
        /// </summary>
        public string AeXzGW
        {
            get => Ae5jYZJ;
            set
            {
                Ae5jYZJ = value;
                OnPropertyChanged();
                if (!IsBusy)
                {
                    Ae2qq8qy = true;
                }
            }
        }

        /// <summary>
        /// Any set outside IsBusy, including null, selects end mode g[954] and therefore turns the
        /// end flag on.
        /// </summary>
        public DateTime? AeQqWx
        {
            get => Ae2gvY;
            set
            {
                Ae2gvY = value;
                OnPropertyChanged();
                if (!IsBusy)
                {
                    AeXzGW = raldaDex.g[954];
                }
            }
        }

        /// <summary>
        /// A non-empty value outside IsBusy selects end mode g[955].
        /// </summary>
        public string Aev6bg
        {
            get => Ae8k5b5k;
            set
            {
                Ae8k5b5k = value;
                OnPropertyChanged();
                if (!IsBusy && !string.IsNullOrEmpty(value))
                {
                    AeXzGW = raldaDex.g[955];
                }
            }
        }

        /// <summary>
        /// A non-empty value outside IsBusy selects end mode g[956].
        /// </summary>
        public string Ae0qGW4y
        {
            get => AeqyJy;
            set
            {
                AeqyJy = value;
                OnPropertyChanged();
                if (!IsBusy && !string.IsNullOrEmpty(value))
                {
                    AeXzGW = raldaDex.g[956];
                }
            }
        }

        /// <summary>
        /// Passes the chosen string to AeqyvB.
        /// </summary>
        async Task Ae4y3k4x(SelectEventArgs<string> args)
        {
            var value = args.ItemData;
            await AeqyvB(value);
        }
        /// <summary>
        /// Writes the value under g[5633] through Ae6vZ9WQ, then reads a List&lt;PickerItem&gt; for
        /// g[791] from AeqxyvW.Value2 into AeQGxG2QV. The read happens after the write.
        /// </summary>
        async Task AeqyvB(string value)
        {
            AeqxyvW.Ae6vZ9WQ(raldaDex.g[5633], value);
            AeQGxG2QV = await AeqxyvW.Value2.AeWXeWjW<List<PickerItem>>(raldaDex.g[791]);
        }
        async Task Ae6qjWB(SelectEventArgs<string> args)
        {
            var value = args.ItemData;
            await Ae7qkjZ(value);
        }

        /// <summary>
        /// Writes the value under g[3981], then names a two-cell range g[5643] in column g[5631] at
        /// the row where the offset-1 cell resolves after the write.
        /// </summary>
        async Task Ae7qkjZ(string value)
        {
            ReportSheet WS3;
            try
            {
                // Reading WS can throw. ActiveSheet is the fallback sheet reference.
                WS3 = AeqxyvW.WS;
            }
            catch
            {
                WS3 = AeqxyvW.ActiveSheet;
            }
            // The starting row and addresses come from AeqxyvW.First_Row. Only ly is used before
            // it is recomputed.
            int row = AeqxyvW.First_Row;
            string fy = raldaDex.g[5631] + row.AegyvbW();
            string ly = raldaDex.g[5631] + row.AegyvbW(0, 1);
            AeqxyvW.Ae6vZ9WQ(raldaDex.g[3981], value);
            // The row is re-read from the range at ly after the Ae6vZ9WQ write, so the named range
            // follows where that cell now resolves rather than the starting row.
            row = WS3.Range(ly).SourceRange.First_Row;
            fy = raldaDex.g[5631] + row.AegyvbW();
            ly = raldaDex.g[5631] + row.AegyvbW(0, 1);
            WS3.Range(fy, ly).Name = raldaDex.g[5643];
        }

        /// <summary>
        /// Passes the chosen string to Ae9qV9yG.
        /// </summary>
        async Task AeWVx(SelectEventArgs<string> args)
        {
            var value = args.ItemData;
            await Ae9qV9yG(value);
        }
        /// <summary>
        /// Writes the value under g[5452] using offset 4, then resolves the row and names two
        /// ranges: g[992] in column g[5632] and g[993] in column g[5633], both using the offset
        /// argument 16384.
        /// </summary>
        async Task Ae9qV9yG(string value)
        {
            ReportSheet WS3;
            try
            {
                WS3 = AeqxyvW.WS;
            }
            catch
            {
                WS3 = AeqxyvW.ActiveSheet;
            }
            int row = AeqxyvW.First_Row;
            string fy = raldaDex.g[5631] + row.AegyvbW();
            string ly = raldaDex.g[5631] + row.AegyvbW(0, 4);
            AeqxyvW.Ae6vZ9WQ(raldaDex.g[5452], value);
            row = WS3.Range(ly).SourceRange.First_Row;
            fy = raldaDex.g[5632] + row.AegyvbW();
            ly = raldaDex.g[5632] + row.AegyvbW(0, 16384);
            var metricsRange = WS3.Range(fy, ly);
            fy = raldaDex.g[5633] + row.AegyvbW();
            ly = raldaDex.g[5633] + row.AegyvbW(0, 16384);
            var attributesRange = WS3.Range(fy, ly);
            metricsRange.Name = raldaDex.g[992];
            attributesRange.Name = raldaDex.g[993];
            // ly here is the end of the attributes range, so the two-cell range g[990] in column
            // g[5632] starts at the row where that range resolves.
            row = WS3.Range(ly).SourceRange.First_Row;
            fy = raldaDex.g[5632] + row.AegyvbW();
            ly = raldaDex.g[5632] + row.AegyvbW(0, 1);
            WS3.Range(fy, ly).Name = raldaDex.g[990];
        }

        /// <summary>
        /// Passes the event straight to AeqyBq.
        /// </summary>
        async Task Aeqj3kV(SelectEventArgs<string> args)
        {
            await AeqyBq(args);
        }

        /// <summary>
        /// Follows the same pattern with offset 3. It writes the value under g[5634] and names the
        /// two-cell range g[997] in column g[5633] at the resolved row.
        /// </summary>
        async Task AeqyBq(SelectEventArgs<string> args)
        {
            var value = args.ItemData;
            ReportSheet WS3;
            try
            {
                WS3 = AeqxyvW.WS;
            }
            catch
            {
                WS3 = AeqxyvW.ActiveSheet;
            }
            int row = AeqxyvW.First_Row;
            string fy = raldaDex.g[5631] + row.AegyvbW();
            string ly = raldaDex.g[5631] + row.AegyvbW(0, 3);
            AeqxyvW.Ae6vZ9WQ(raldaDex.g[5634], value);
            row = WS3.Range(ly).SourceRange.First_Row;
            fy = raldaDex.g[5633] + row.AegyvbW();
            ly = raldaDex.g[5633] + row.AegyvbW(0, 1);
            WS3.Range(fy, ly).Name = raldaDex.g[997];
        }


        /// <summary>
        /// Rebuilds AeKKvg with AeVwG1k first, followed by the ads in order. An empty list leaves
        /// only AeVwG1k.
        /// </summary>
        private void Ae2xZgQ(List<string> ads)
        {
            AeKKvg.Clear();
            AeKKvg.Add(AeVwG1k);
            foreach (var a in ads)
            {
                AeKKvg.Add(a);
            }
        }

        /// <summary>
        /// Rebuilds Ae7x6k0yj with AeVwG1k first, followed by the values. The restore code feeds it
        /// the g[3298] list.
        /// </summary>
        private void AejkjX(List<string> values)
        {
            Ae7x6k0yj.Clear();
            Ae7x6k0yj.Add(AeVwG1k);
            foreach (var a in values)
            {
                Ae7x6k0yj.Add(a);
            }
        }

        /// <summary>
        /// Rebuilds Ae8jv4zy from the values alone, with no leading AeVwG1k entry.
        /// </summary>
        private void AeQbv8b(List<string> values)
        {
            Ae8jv4zy.Clear();
            foreach (var a in values)
            {
                Ae8jv4zy.Add(a);
            }
        }

        /// <summary>
        /// Rebuilds AeJyK0v with AeVwG1k first, followed by the values from the g[5599] list.
        /// </summary>
        private void AeQwvb(List<string> values)
        {
            AeJyK0v.Clear();
            AeJyK0v.Add(AeVwG1k);
            foreach (var a in values)
            {
                AeJyK0v.Add(a);
            }

        }

        /// <summary>
        /// Loads connector data with a token source that has no timeout, without the page reload
        /// that Ae3qWzx performs. The success flag is discarded.
        /// </summary>
        public async Task Ae9q6k8v0g(object tag)
        {
            var cts = new CancellationTokenSource();
            await AeJQ7k3j(cts);
        }
    }
}
