/*
 * Holds the setup state of an ads report page and notifies listeners of changes through
 * PropertyChanged. On initialization it finds its host popup window, and then resolves an account,
 * loads that account's customers into a list of items, and can wait for a cell to be picked in the
 * main window. The date-range setters switch mode strings and start/duration/end flags, but only
 * while IsBusy is false, so stored values must be loaded with IsBusy set to true. Choosing a
 * report key fills the grouping list according to the report's type. A separate pass walks every
 * connector resource and appends one tab-separated "resource name, field key" line per flagged
 * field to a file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.DropDowns;

namespace PririTia.brabeBex

{
    public partial class AdsReports
    {
        /// <summary>
        /// Raises a notification on every set, even when the value is unchanged. The date and
        /// period setters below read this flag to decide whether a change should also switch modes
        /// and flags.
        /// </summary>
        internal bool IsBusy
        {
            get
            {
                return AeV6jx2z;
            }
            set
            {
                AeV6jx2z = value;
                OnPropertyChanged("IsBusy");
            }
        }

        #region Changed Handler
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the caller's name when no name is given. A null name raises no
        /// event. The callers in this class all pass their property name explicitly, so the event
        /// name stays correct even if this is called from a helper.
        /// </summary>
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string name = null)
        {
            if (name != null)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
            }
        }
        #endregion

        /// <summary>
        /// PageKey replaces every occurrence of BaseUri in the current Uri with entry 59. For a Uri
        /// that is BaseUri followed by "x", the key is entry 59 followed by "x". If no popup is
        /// registered under that key, HostWindow and StepLines stay unchanged, yet several methods
        /// below call into HostWindow.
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
        /// Maps the status field Ae1j1bbW to one of three strings. Entry 4806 is returned while
        /// customers are loading (status equals description, as set by AeQZj1y). Entry 4807 is
        /// returned while a cell pick is pending (the waiting text set by WaitForMainWindowAsync).
        /// Entry 4808 covers every other value, including null and exception messages.
        /// </summary>
        public string AeKkQj
        {
            get
            {
                if (Ae1j1bbW == description)
                {
                    return raldaDex.g[4806];
                }
                if (Ae1j1bbW == "...WAITING FOR MAIN WINDOW ACTION...")
                {
                    return raldaDex.g[4807];
                }
                return raldaDex.g[4808];
            }
        }

        /// <summary>
        /// AeqqGj runs only when the value actually changes, so assigning the same string twice
        /// does not repeat the work.
        /// </summary>
        public string AeqWBV
        {
            get
            {
                return AeQV8kj;
            }
            set
            {
                if (AeQV8kj != value)
                {
                    AeQV8kj = value;
                    OnPropertyChanged("AeqWBV");
                    AeqqGj(value);
                }
            }
        }

        /// <summary>
        /// Replaces the contents of AccountNames with the current list, keeping any leading '*'. It
        /// returns the first name with one leading '*' removed: "*Main" gives "Main" and "Other"
        /// gives "Other". An empty list returns null. The '*' prefix is the same marker that
        /// Aejq1jg treats as the default account.
        /// </summary>
        private string LoadAccountNames()
        {
            AccountNames.Clear();
            var selection = AdsAccounts.GetAccountNames();
            foreach (var entry in selection)
            {
                AccountNames.Add(entry);
            }
            if (selection.Count > 0)
            {
                if (selection[0].StartsWith('*'))
                {
                    return selection[0].Substring(1);
                }
                return selection[0];
            }
            return null;
        }

        public string SelectedAccount
        {
            get
            {
                return Aeqxyv;
            }
            set
            {
                if (Aeqxyv != value)
                {
                    Aeqxyv = value;
                    OnPropertyChanged("SelectedAccount");
                }
            }
        }

        /// <summary>
        /// Aejq1jg writes the backing field AejGZW directly, so changes made there raise no
        /// AccountValue notification.
        /// </summary>
        public string AccountValue
        {
            get
            {
                return AejGZW;
            }
            set
            {
                if (AejGZW != value)
                {
                    AejGZW = value;
                    OnPropertyChanged("AccountValue");

                }
            }
        }

        /// <summary>
        /// Resolves an account choice and then loads its customers. A null or empty value does
        /// nothing. A value starting with '*' selects the default account from AdsAccounts, and any
        /// other value is resolved through HostWindow. Customers load only when the resolved
        /// AccountName is non-empty.
        /// </summary>
        private async Task Aejq1jg(string value, CancellationTokenSource cts)
        {
            // check cancellation token
            if (cts.IsCancellationRequested)
            {
                return;
            }

            try
            {

                if (!string.IsNullOrEmpty(value))
                {
                    // Writes backing fields instead of the properties, so neither SelectedAccount
                    // nor AccountValue raises PropertyChanged here.
                    Aeqxyv = null;
                    if (value.StartsWith('*'))
                    {
                        AejGZW = "* Default Account";
                        AccountName = AdsAccounts.GetDefaultAccount();
                    }
                    else
                    {
                        AejGZW = value;
                        AccountName = await HostWindow.ResolveInput(value, cts);
                    }
                    // if the accountId is not null, empty
                    if (!string.IsNullOrEmpty(AccountName))
                    {
                        // The first customer key returned by AeQZj1y is not used on this path.
                        await AeQZj1y(cts);
                    }
                }

            }
            catch (Exception ex)
            {
                // The exception text is shown only when a status is already set. With a null
                // status the exception is swallowed silently.
                if (Ae1j1bbW != null) Ae1j1bbW = "!Exception " + ex?.Message;
            }

        }

        /// <summary>
        /// Sets the status to description, which AeKkQj reports as loading. It then clears the
        /// customer items and the selected customer (through the property, so a notification
        /// fires), fetches customers for AccountName, and adds one Item of key and name per entry
        /// in enumeration order. It returns the first key, or null when there are no customers.
        /// Fetch errors propagate to the caller.
        /// </summary>
        private async Task<string> AeQZj1y(CancellationTokenSource cts)
        {
            // check cancellation token
            if (cts.IsCancellationRequested)
            {
                return null;
            }

            Ae1j1bbW = description;
            AeJgw2x.Clear();
            Aeqb4z0k = null;
            string firstKey = null;
            var entries = await Connector.Current.GetCustomersAsync(AccountName, cts);
            foreach (var key in entries.Keys)
            {
                if (firstKey == null) firstKey = key;
                AeJgw2x.Add(new Item(key, entries[key].name));
            }
            return firstKey;
        }

        public string Aeqb4z0k
        {
            get
            {
                return AeQxGb;
            }
            set
            {
                if (AeQxGb != value)
                {
                    AeQxGb = value;
                    OnPropertyChanged("Aeqb4z0k");
                }
            }
        }

        public string AeXJx4k
        {
            get
            {
                return AejGQJ;
            }
            set
            {
                if (AejGQJ != value)
                {
                    AejGQJ = value;
                    OnPropertyChanged("AeXJx4k");
                }
            }
        }

        /// <summary>
        /// Reads its input from field Ae2x0yBX rather than from value. The resolved id replaces
        /// that field, and a null result becomes an empty string. The customer is selected only
        /// when the id equals the key of an item already loaded by AeQZj1y. With no match, Aeqb4z0k
        /// keeps its previous value.
        /// </summary>
        private async Task Ae9jQYQ(string value, CancellationTokenSource cts)
        {
            // check cancellation token
            if (cts.IsCancellationRequested)
            {
                return;
            }

            try
            {
                var resolvedId = await HostWindow.ResolveInput(Ae2x0yBX, cts);
                Ae2x0yBX = resolvedId ?? string.Empty;
                if (!string.IsNullOrEmpty(Ae2x0yBX))
                {
                    foreach (var item in AeJgw2x)
                    {
                        // string.Equals here is ordinal and case-sensitive, so "Abc" does not
                        // match "abc".
                        if (item.Key.Equals(Ae2x0yBX))
                        {
                            Aeqb4z0k = Ae2x0yBX;
                            return;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (Ae1j1bbW != null) Ae1j1bbW = "!Exception " + ex?.Message;
            }

        }

        /// <summary>
        /// Swaps the status to the waiting text while HostWindow collects a cell address, then
        /// restores the earlier status. Only a non-empty response that contains '!' is returned.
        /// Anything else, including a cancelled or empty pick, yields null.
        /// </summary>
        private async Task<string> WaitForMainWindowAsync(CancellationTokenSource cts)
        {
            // check cancellation token
            if (cts.IsCancellationRequested)
            {
                return null;
            }

            string result = null;
            string previousStatus = Ae1j1bbW;
            Ae1j1bbW = "...WAITING FOR MAIN WINDOW ACTION...";
            var response = await HostWindow.PickCellAddress(false, cts);
            if (!string.IsNullOrEmpty(response) && response.Contains(char.ToString('!')))
            {
                result = response;
            }
            Ae1j1bbW = previousStatus;
            return result;
        }

        public string Ae7jyY
        {
            get
            {
                return Ae6qWg;
            }
            set
            {
                if (Ae6qWg != value)
                {
                    Ae6qWg = value;
                }
            }
        }

        /// <summary>
        /// Stores the picked item's key (null if the event carries no item) and clears both
        /// dependent lists before AevK runs, so AevK starts from empty lists.
        /// </summary>
        private async Task AeJYB(SelectEventArgs<Item> args)
        {
            if (args == null)
            {
                return;
            }

            Ae6qWg = args.ItemData?.Key;
            AeGzJ.Clear();
            AeQx3q1y.Clear();
            await AevK();
        }

        /// <summary>
        /// For each resource, this first gathers an exclusion list from the Ae2j0z5jV members
        /// mapped to the keys of items returned by Aejjj and AeK5xV. Both of those are awaited once
        /// per resource. Five key lists are then scanned, and each non-excluded field whose
        /// definition has Ae5kXYX set adds a line of resource name, a tab and the field key.
        /// </summary>
        private async Task Ae0jY2wv()
        {
            List<string> exportLines = new List<string>();
            foreach (var connectorKey in Connector.ResourceFields.Keys)
            {
                var res = Connector.ResourceFields[connectorKey];
                // A List with a Contains check keeps each member once. Lookups are linear in the
                // number of excluded members.
                var excluded = new List<string>();
                foreach (var item in await Aejjj())
                {
                    if (item?.Key != null && res.Ae2j0z5jV.ContainsKey(item.Key))
                    {
                        foreach (var member in res.Ae2j0z5jV[item.Key])
                        {
                            if (!excluded.Contains(member))
                            {
                                excluded.Add(member);
                            }
                        }
                    }
                }
                foreach (var item in await AeK5xV())
                {
                    if (item?.Key != null && res.Ae2j0z5jV.ContainsKey(item.Key))
                    {
                        foreach (var member in res.Ae2j0z5jV[item.Key])
                        {
                            if (!excluded.Contains(member))
                            {
                                excluded.Add(member);
                            }
                        }
                    }
                }
                // SegmentFields is checked before AttributeFields, so a key present in both is
                // judged by its segment definition's flag.
                foreach (var key in res.AeV2qk0b)
                {
                    if (!excluded.Contains(key))
                    {
                        if (Connector.SegmentFields.ContainsKey(key))
                        {
                            var definition = Connector.SegmentFields[key];
                            string label = Connector.DisplayNameFromSnakeCase(key.Replace(raldaDex.g[3605], string.Empty));
                            if (!key.StartsWith(raldaDex.g[3605]))
                            {
                                label = raldaDex.g[5893] + label;
                            }
                            Item entry = new Item(key, label.Replace(raldaDex.g[3606], string.Empty));
                            if (definition.Ae5kXYX)
                            {
                                exportLines.Add(res.name + "\t" + entry.Key);
                            }
                        }
                        else if (Connector.AttributeFields.ContainsKey(key))
                        {
                            var definition = Connector.AttributeFields[key];
                            string label = Connector.DisplayNameFromSnakeCase(key.Replace(raldaDex.g[3605], string.Empty));
                            if (!key.StartsWith(raldaDex.g[3605]))
                            {
                                label = raldaDex.g[5893] + label;
                            }
                            Item entry = new Item(key, label.Replace(raldaDex.g[3606], string.Empty));
                            if (definition.Ae5kXYX)
                            {
                                exportLines.Add(res.name + "\t" + entry.Key);
                            }
                        }
                    }
                }
                // A flagged attribute with child keys in Ae2kwgw exports each child key in place
                // of its own key. The children are exported without checking their own flag or the
                // exclusion list. A flagged attribute with no children exports its own key.
                foreach (var key in res.AekQkB)
                {
                    if (!excluded.Contains(key) && Connector.AttributeFields.ContainsKey(key))
                    {
                        var definition = Connector.AttributeFields[key];
                        var shortKey = key;
                        if (shortKey.StartsWith(connectorKey + raldaDex.g[288]))
                        {
                            shortKey = shortKey.Substring((connectorKey + raldaDex.g[288]).Length);
                        }
                        string label = Connector.DisplayNameFromSnakeCase(shortKey);
                        if (!key.StartsWith(connectorKey + raldaDex.g[288]))
                        {
                            label = raldaDex.g[5893] + label;
                        }
                        Item entry = new Item(key, label.Replace(raldaDex.g[3606], string.Empty));
                        if (definition.Ae5kXYX)
                        {
                            if (definition.Ae2kwgw.Count > 0)
                            {
                                foreach (var childKey in definition.Ae2kwgw)
                                {
                                    _ = Connector.AttributeFields[childKey];
                                    var childLabel = childKey;
                                    if (childKey.StartsWith(connectorKey + raldaDex.g[288]))
                                    {
                                        childLabel = Connector.DisplayNameFromSnakeCase(childKey.Substring((connectorKey + raldaDex.g[288]).Length));
                                    }
                                    else
                                    {
                                        childLabel = raldaDex.g[5893] + childKey;
                                    }
                                    Item childEntry = new Item(childKey, childLabel.Replace(raldaDex.g[3606], string.Empty));
                                    exportLines.Add(res.name + "\t" + childEntry.Key);
                                }
                            }
                            else
                            {
                                exportLines.Add(res.name + "\t" + entry.Key);
                            }
                        }
                    }
                }

                // Keys here name other resources. Only the resource key is tested against the
                // exclusion list. Each flagged attribute of that resource is then exported under
                // the outer resource's name.
                foreach (var key in res.AeJ3k6v4x)
                {
                    if (!excluded.Contains(key) && Connector.ResourceFields.ContainsKey(key))
                    {
                        foreach (var groupKey in Connector.ResourceFields[key].AekQkB)
                        {
                            if (Connector.AttributeFields.ContainsKey(groupKey))
                            {
                                var definition = Connector.AttributeFields[groupKey];
                                var shortKey = groupKey;
                                if (shortKey.StartsWith(connectorKey + raldaDex.g[288]))
                                {
                                    shortKey = shortKey.Substring((connectorKey + raldaDex.g[288]).Length);
                                }
                                string label = Connector.DisplayNameFromSnakeCase(shortKey);
                                if (!groupKey.StartsWith(connectorKey + raldaDex.g[288]))
                                {
                                    label = raldaDex.g[5893] + label;
                                }
                                Item entry = new Item(groupKey, label.Replace(raldaDex.g[3606], string.Empty));
                                if (definition.Ae5kXYX)
                                {
                                    exportLines.Add(res.name + "\t" + entry.Key);
                                }

                            }
                        }
                    }
                }

                // Same expansion as the loop above, applied to the AeqGVq list of resource keys.
                foreach (var key in res.AeqGVq)
                {
                    if (!excluded.Contains(key) && Connector.ResourceFields.ContainsKey(key))
                    {
                        foreach (var groupKey in Connector.ResourceFields[key].AekQkB)
                        {
                            if (Connector.AttributeFields.ContainsKey(groupKey))
                            {
                                var definition = Connector.AttributeFields[groupKey];
                                var shortKey = groupKey;
                                if (shortKey.StartsWith(connectorKey + raldaDex.g[288]))
                                {
                                    shortKey = shortKey.Substring((connectorKey + raldaDex.g[288]).Length);
                                }
                                string label = Connector.DisplayNameFromSnakeCase(shortKey);
                                if (!groupKey.StartsWith(connectorKey + raldaDex.g[288]))
                                {
                                    label = raldaDex.g[5893] + label;
                                }

                                Item entry = new Item(groupKey, label.Replace(raldaDex.g[3606], string.Empty));
                                if (definition.Ae5kXYX)
                                {
                                    exportLines.Add(res.name + "\t" + entry.Key);
                                }

                            }
                        }
                    }
                }

                // Metric keys are looked up only in MetricFields, and keys missing there are
                // skipped.
                foreach (var key in res.Aevk0jy)
                {
                    if (!excluded.Contains(key) && Connector.MetricFields.ContainsKey(key))
                    {
                        var definition = Connector.MetricFields[key];
                        string label = Connector.DisplayNameFromSnakeCase(key.Replace(raldaDex.g[3604], string.Empty));
                        if (!key.StartsWith(raldaDex.g[3604]))
                        {
                            label = raldaDex.g[5893] + label;
                        }

                        Item entry = new Item(key, label.Replace(raldaDex.g[3606], string.Empty));
                        if (definition.Ae5kXYX)
                        {
                            exportLines.Add(res.name + "\t" + entry.Key);
                        }
                    }
                }
                // AppendAllLines creates the file if it is absent and otherwise adds to its end,
                // so repeated runs accumulate lines. For resource "R" with flagged fields "a" and
                // "b", two lines "R\ta" and "R\tb" are written. Clearing the list keeps each
                // resource's lines from being written again on the next iteration.
                File.AppendAllLines("C:\\temp\\GoogleAdsV23.tsv", exportLines);
                exportLines.Clear();
            }
        }

        /// <summary>
        /// A null ItemData is stored as is, clearing PickedDimension.
        /// </summary>
        private void AeWV(SelectEventArgs<Item> args)
        {
            if (args == null)
            {
                return;
            }

            PickedDimension = args.ItemData;
        }

        public string[] Ae4jJv
        {
            get;
            set;
        }

        /// <summary>
        /// Same as AeWV, but stores the selection in AeqjK.
        /// </summary>
        private void Ae6qYz(SelectEventArgs<Item> args)
        {
            if (args == null)
            {
                return;
            }

            AeqjK = args.ItemData;
        }

        public string[] Ae8kx4y
        {
            get;
            set;
        }

        public bool Aejj6k5w
        {
            get
            {
                return AeQGjV;
            }
            set
            {
                if (AeQGjV != value)
                {
                    AeQGjV = value;
                    OnPropertyChanged("Aejj6k5w");
                }
            }
        }

        private int TimePeriodMode { get; set; }

        /// <summary>
        /// AeW9v1v, AeV5vw and Ae2qq8qy are the start, duration and end flags. Turning one on when
        /// the other two are already on clears one of the others, so these setters never leave all
        /// three true. Here, with duration and end on, turning start on clears duration. Clearing
        /// sets false, so the chain stops after one step.
        /// </summary>
        public bool AeW9v1v
        {
            get
            {
                return useStart;
            }
            set
            {
                if (useStart != value)
                {
                    useStart = value;
                    OnPropertyChanged("AeW9v1v");
                    if ((value == true) && (AeV5vw && Ae2qq8qy)) AeV5vw = false;
                }
            }
        }

        /// <summary>
        /// With start and end already on, turning duration on clears start.
        /// </summary>
        public bool AeV5vw
        {
            get
            {
                return useDuration;
            }
            set
            {
                if (useDuration != value)
                {
                    useDuration = value;
                    OnPropertyChanged("AeV5vw");
                    if ((value == true) && (AeW9v1v && Ae2qq8qy)) AeW9v1v = false;
                }
            }
        }

        /// <summary>
        /// With start and duration already on, turning end on clears start, leaving duration and
        /// end.
        /// </summary>
        public bool Ae2qq8qy
        {
            get
            {
                return useEnd;
            }
            set
            {
                if (useEnd != value)
                {
                    useEnd = value;
                    OnPropertyChanged("Ae2qq8qy");
                    if ((value == true) && (AeW9v1v && AeV5vw)) AeW9v1v = false;
                }
            }
        }

        public string Ae3kGQ
        {
            get
            {
                return presetRange;
            }
            set
            {
                if (presetRange != value)
                {
                    presetRange = value;
                    OnPropertyChanged("Ae3kGQ");
                }
            }
        }

        /// <summary>
        /// The start flag's own setter may in turn clear the duration flag, per the rule on
        /// AeW9v1v.
        /// </summary>
        public string AeJB6x1x
        {
            get
            {
                return startMode;
            }
            set
            {
                if (startMode != value)
                {
                    startMode = value;
                    OnPropertyChanged("AeJB6x1x");
                }
                // Any setting of this value turns on the first flag, except while busy, so
                // loading saved settings does not flip the choice.
                if (!IsBusy) AeW9v1v = true;
            }
        }

        /// <summary>
        /// A changed date sets the start mode to entry 949 when not busy. Through AeJB6x1x this
        /// also turns the start flag on, so picking a start date selects start-based ranges.
        /// </summary>
        public DateTime? AegQK
        {
            get
            {
                return startOnDate;
            }
            set
            {
                if (startOnDate != value)
                {
                    startOnDate = value;
                    OnPropertyChanged("AegQK");
                    if (!IsBusy) AeJB6x1x = raldaDex.g[949];
                }
            }
        }

        /// <summary>
        /// Notifies on every set. A non-empty value switches the start mode to entry 950, while
        /// null or empty leaves the mode as it was.
        /// </summary>
        public string AekQG
        {
            get
            {
                return AeXQK;
            }
            set
            {
                AeXQK = value;
                OnPropertyChanged("AekQG");
                if ((!IsBusy && !string.IsNullOrEmpty(value))) AeJB6x1x = raldaDex.g[950];
            }
        }

        /// <summary>
        /// A non-empty value switches the start mode to entry 951, which also turns the start flag
        /// on.
        /// </summary>
        public string Ae2qbz5v
        {
            get
            {
                return Aeq4x9gY;
            }
            set
            {
                Aeq4x9gY = value;
                OnPropertyChanged("Ae2qbz5v");
                if ((!IsBusy && !string.IsNullOrEmpty(value))) AeJB6x1x = raldaDex.g[951];
            }
        }

        /// <summary>
        /// A non-empty value turns the duration flag on, which can clear the start flag when the
        /// end flag is also on.
        /// </summary>
        public string Aey3q0z
        {
            get
            {
                return Ae9vKW;
            }
            set
            {
                Ae9vKW = value;
                OnPropertyChanged("Aey3q0z");
                if ((!IsBusy && !string.IsNullOrEmpty(value))) AeV5vw = true;
            }
        }

        /// <summary>
        /// Same rule as Aey3q0z: a non-empty value turns the duration flag on when not busy.
        /// </summary>
        public string Ae8xK4q
        {
            get
            {
                return Ae8jVQ;
            }
            set
            {
                Ae8jVQ = value;
                OnPropertyChanged("Ae8xK4q");
                if ((!IsBusy && !string.IsNullOrEmpty(value))) AeV5vw = true;
            }
        }

        /// <summary>
        /// Unlike the start mode, any set, including null or empty, turns the end flag on when not
        /// busy.
        /// </summary>
        public string AeXzGW
        {
            get
            {
                return Ae5jYZJ;
            }
            set
            {
                Ae5jYZJ = value;
                OnPropertyChanged("AeXzGW");
                if (!IsBusy) Ae2qq8qy = true;
            }
        }

        /// <summary>
        /// Any set, even null, switches the end mode to entry 954, which then turns the end flag
        /// on.
        /// </summary>
        public DateTime? AeQqWx
        {
            get
            {
                return Ae2gvY;
            }
            set
            {
                Ae2gvY = value;
                OnPropertyChanged("AeQqWx");
                if (!IsBusy) AeXzGW = raldaDex.g[954];
            }
        }

        /// <summary>
        /// A non-empty value switches the end mode to entry 955.
        /// </summary>
        public string Aev6bg
        {
            get
            {
                return Ae8k5b5k;
            }
            set
            {
                Ae8k5b5k = value;
                OnPropertyChanged("Aev6bg");

                if ((!IsBusy && !string.IsNullOrEmpty(value))) AeXzGW = raldaDex.g[955];
            }
        }

        /// <summary>
        /// A non-empty value switches the end mode to entry 956.
        /// </summary>
        public string Ae0qGW4y
        {
            get
            {
                return AeqyJy;
            }
            set
            {
                AeqyJy = value;
                OnPropertyChanged("Ae0qGW4y");
                if ((!IsBusy && !string.IsNullOrEmpty(value))) AeXzGW = raldaDex.g[956];
            }
        }

        /// <summary>
        /// Fills the grouping choices for a report key. The key is looked up in MetricFields, then
        /// SegmentFields, then AttributeFields, and the last match wins, so an attribute definition
        /// overrides the others. The list is cleared only for a non-null key. An unknown key or an
        /// unmatched AekVX5b type leaves it empty and keeps the previous default grouping and mode.
        /// </summary>
        public string AekJ1x
        {
            get
            {
                return AeXQy;
            }
            set
            {
                if (AeXQy != value)
                {
                    AeXQy = value;
                    OnPropertyChanged("AekJ1x");
                    if (value != null)
                    {
                        Ae2ggv.Clear();
                        string reportKey = value;
                        AdsField report = null;

                        // get report definition
                        if (Connector.MetricFields.ContainsKey(reportKey)) report = Connector.MetricFields[reportKey];
                        if (Connector.SegmentFields.ContainsKey(reportKey)) report = Connector.SegmentFields[reportKey];
                        if (Connector.AttributeFields.ContainsKey(reportKey)) report = Connector.AttributeFields[reportKey];

                        if (report != null)
                        {
                            if ((report.AekVX5b == raldaDex.g[3608]) ||
                                (report.AekVX5b == raldaDex.g[3609]) ||
                                (report.AekVX5b == raldaDex.g[3610]))
                            {
                                var groupings = new List<string>() {
                                    raldaDex.g[174],
                                    raldaDex.g[3000],
                                    raldaDex.g[261],
                                    raldaDex.g[1428],
                                    raldaDex.g[3009],
                                    raldaDex.g[3010],
                                    raldaDex.g[5897],
                                    raldaDex.g[1942],
                                    raldaDex.g[5898],
                                    raldaDex.g[5785],
                                    raldaDex.g[5786]
                                };
                                foreach (var grouping in groupings)
                                {
                                    Ae2ggv.Add(grouping);
                                }
                                // Indexing [0] is valid because the list was filled just above.
                                // The first grouping becomes the default choice.
                                AexkV = Ae2ggv[0];
                                AeQv3jZ = raldaDex.g[5899];
                                Ae3q1zV0v = true;
                            }
                            else if ((report.AekVX5b == raldaDex.g[3611]) || (report.AekVX5b == raldaDex.g[3612]))
                            {
                                var groupings = new List<string>()
                                {
                                    raldaDex.g[174],
                                    raldaDex.g[3000],
                                    raldaDex.g[261],
                                    raldaDex.g[1428],
                                    raldaDex.g[1942],
                                    raldaDex.g[5898],
                                    raldaDex.g[3009],
                                    raldaDex.g[3010],
                                    raldaDex.g[5897],
                                    raldaDex.g[5785],
                                    raldaDex.g[5786]
                                };

                                foreach (var grouping in groupings)
                                {
                                    Ae2ggv.Add(grouping);
                                }

                                AexkV = Ae2ggv[0];
                                AeQv3jZ = raldaDex.g[5900];
                                Ae3q1zV0v = true;
                            }
                            else if (report.AekVX5b == raldaDex.g[3607])
                            {
                                List<string> groupings = new List<string>();
                                groupings.Add(raldaDex.g[174]);
                                groupings.Add(raldaDex.g[261]);
                                groupings.Add(raldaDex.g[1428]);
                                groupings.Add(raldaDex.g[3009]);
                                groupings.Add(raldaDex.g[3010]);
                                groupings.Add(raldaDex.g[5897]);
                                groupings.Add(raldaDex.g[5901]);
                                groupings.Add(raldaDex.g[1942]);
                                foreach (var grouping in groupings)
                                {
                                    Ae2ggv.Add(grouping);
                                }
                                AexkV = Ae2ggv[0];
                                AeQv3jZ = raldaDex.g[5902];
                                Ae3q1zV0v = true;
                            }
                            else if (report.AekVX5b == raldaDex.g[5903])
                            {
                                List<string> groupings = new List<string>();
                                groupings.Add(raldaDex.g[174]);
                                groupings.Add(raldaDex.g[3000]);
                                foreach (var grouping in groupings)
                                {
                                    Ae2ggv.Add(grouping);
                                }
                                AexkV = Ae2ggv[0];
                                AeQv3jZ = raldaDex.g[325];
                                // This branch and the next set Ae3q1zV0v to false and fill the
                                // Ae6qKVZ option list, which the other branches leave untouched.
                                Ae3q1zV0v = false;

                                Ae6qKVZ.Clear();
                                Ae6qKVZ.Add(raldaDex.g[5904]);
                                Ae6qKVZ.Add(raldaDex.g[5905]);
                                Ae2v4yj = Ae6qKVZ[0];
                            }
                            else if (report.AekVX5b == raldaDex.g[5906])
                            {
                                List<string> groupings = new List<string>();
                                groupings.Add(raldaDex.g[174]);
                                groupings.Add(raldaDex.g[3000]);
                                groupings.Add(raldaDex.g[1942]);
                                groupings.Add(raldaDex.g[5898]);
                                foreach (var grouping in groupings)
                                {
                                    Ae2ggv.Add(grouping);
                                }
                                AexkV = Ae2ggv[0];
                                AeQv3jZ = raldaDex.g[325];
                                Ae3q1zV0v = false;

                                Ae6qKVZ.Clear();
                                AeQ3bkz.Clear();
                                // Options come from the report's AexW1yG and are copied into both
                                // lists. With no options, Ae2v4yj and AeV1gQ keep their previous
                                // values.
                                var options = report.AexW1yG;
                                foreach (var option in options)
                                {
                                    Ae6qKVZ.Add(option);
                                    AeQ3bkz.Add(option);
                                }
                                if (options.Count > 0)
                                {
                                    Ae2v4yj = Ae6qKVZ[0];
                                    AeV1gQ = new string[] { AeQ3bkz[0] };
                                }
                            }
                            else if (report.AekVX5b == raldaDex.g[1425])
                            {
                                var groupings = new List<string>()
                                {
                                    raldaDex.g[174],
                                    raldaDex.g[3000],
                                    raldaDex.g[5049],
                                    raldaDex.g[5907],
                                    raldaDex.g[1942],
                                    raldaDex.g[5898],
                                    raldaDex.g[5785],
                                    raldaDex.g[5786],
                                    raldaDex.g[5908],
                                    raldaDex.g[5909]
                                };
                                foreach (var grouping in groupings)
                                {
                                    Ae2ggv.Add(grouping);
                                }
                                AexkV = Ae2ggv[0];
                                AeQv3jZ = raldaDex.g[5910];
                                Ae3q1zV0v = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Set to a different entry by each report-type branch of AekJ1x, and left unchanged when
        /// no branch matches.
        /// </summary>
        private string AeQv3jZ
        {
            get;
            set;
        }

        private string Ae1qXvQ { get; set; }
    }
}
