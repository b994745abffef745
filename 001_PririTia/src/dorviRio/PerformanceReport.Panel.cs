/*
 * Holds the state and argument handling of a Blazor panel that sets up a performance report:
 * account, location, option, metrics, aggregation and a time range. OnInitialized restores a
 * stored panel object from aeCore.OpenPopups, then ConfigurePanel reads "name=value" arguments
 * through GetArg, HasArg and IsArgSet, loads locations and options from Connector.Current and sets
 * the bound properties. Most setters raise PropertyChanged only on a change, and the time-range
 * setters cascade: a date, dynamic or custom value selects its mode, and a mode turns its Use flag
 * on, unless IsBusy is true. RetrieveQueryValues builds an authorization request and returns one
 * shared dictionary that it clears on each call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Popups;

namespace PririTia.dorviRio
{
    public partial class PerformanceReport : ComponentBase
    {
        /// <summary>
        /// Raises PropertyChanged on every set, even for the same value; while true, the time-range
        /// setters below store values without switching modes or Use flags.
        /// </summary>
        internal bool IsBusy { get { return Ae3vzKW; } set { Ae3vzKW = value; OnPropertyChanged(); } }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName supplies the calling property's name, so setters call this without
        /// arguments; an explicit null raises nothing.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            if (propertyName != null)
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected override void OnInitialized()
        {
            // The panel is keyed by its URI with the base part replaced, so reopening the same
            // route finds the state stored in aeCore.OpenPopups.
            AevgX1x = nm.Uri.Replace(nm.BaseUri, aeCore.g[59]);

            // If configuration panel is already open for this connector, retrieve it
            if (aeCore.OpenPopups.ContainsKey(AevgX1x))
            {
                // Reuses the stored panel object and adopts its argument list, which
                // ConfigurePanel later replaces.
                Aev7xg5y = aeCore.OpenPopups[AevgX1x];
                AekJw2g = Aev7xg5y.AekJw2g;
            } // end if
        } // end function

        // Run panel configuration
        private async Task ConfigurePanel(List<string> args, CancellationTokenSource cts)
        {
            // A cancelled source returns before any state changes; otherwise AekJw2g, which every
            // arg helper reads, is replaced here and emptied at the end.
            if (cts.IsCancellationRequested)
                return;

            // With no arguments every GetArg call returns null, so each block below leaves its
            // property as it was or takes the default branch.
            if (args == null)
                AekJw2g = new List<string>();
            else
                AekJw2g = args;

            TemplateSetting = GetArg(aeCore.g[4897]);

            Aek3b3vG = GetArg(aeCore.g[787]);

            if (!string.IsNullOrEmpty(Aek3b3vG))
            {
                // A leading '*' asks for the default account: the shown name becomes the fixed
                // text and the account value comes from
                // BusinessProfileAccounts.GetDefaultAccount().
                if (Aek3b3vG.StartsWith('*'))
                {
                    Aeq4xqj = null; // To bypass onchange
                    Aej2yg9q = "* Default Account";
                    Aek3b3vG = BusinessProfileAccounts.GetDefaultAccount();
                }
                else if (IsArgSet(aeCore.g[1298]))
                {
                    Aeq4xqj = null; // To bypass onchange
                    FutureAccountName = Aek3b3vG;
                    // The typed name stays visible as FutureAccountName, while the value used for
                    // the queries below is the resolved one.
                    Aek3b3vG = await Aev7xg5y.ResolveInput(FutureAccountName, cts);
                }
                else
                {
                    // Check if account exist
                    if (AejW5z7y.Contains(Aek3b3vG))
                        CurrentAccountName = Aek3b3vG;
                    else if (AejW5z7y.Contains("*" + Aek3b3vG))
                        CurrentAccountName = "*" + Aek3b3vG;
                    else
                    {
                        // A name matching neither test is only shown as pending; for example, with
                        // AejW5z7y holding "*Sales", the argument "Sales" matched the starred test
                        // and became "*Sales", while "Ops" lands here.
                        Aeq4xqj = null; // To bypass onchange
                        FutureAccountName = Aek3b3vG;
                    } // end if-else
                } // end if-else
            } // end if
            // Locations are fetched for the account value as resolved above, not the shown name,
            // and replace the contents of Aej6wxb.
            List<string> data = await Connector.Current.GetBusinessAccountsAsync(Aek3b3vG, cts);
            SetLocations(data);

            // Matching is by suffix and stops at the first hit: argument "Main" picks "Store Main"
            // before "Main". A null argument matches nothing, so CurrentLocation keeps its value.
            Ae5xbjw = GetArg(aeCore.g[6123]);
            foreach (string location in Aej6wxb)
            {
                if (Ae5xbjw != null && location.EndsWith(Ae5xbjw))
                {
                    CurrentLocation = location;
                    break;
                } // end if
            } // end for

            // Options are fetched with the raw location argument, not the matched CurrentLocation.
            List<string> optionData = await Connector.Current.GetBusinessLocationsAsync(Aek3b3vG, Ae5xbjw, cts);
            SetLocationOptions(optionData);

            // Uses the same first-suffix matching as the location loop.
            Aexb2k9z = GetArg(aeCore.g[3844]);
            foreach (string m in AejyxZ)
            {
                if (Aexb2k9z != null && m.EndsWith(Aexb2k9z))
                {
                    CurrentOption = m;
                    break;
                } // end if
            } // end for

            // The value is a comma list of preset keys matched exactly; "a,,b" adds the presets
            // keyed "a" and "b", skips the empty entry, and ignores keys with no preset. AeQjB3z
            // is only added to here.
            string METRIC_TYPES = GetArg(aeCore.g[2118]);
            if (!string.IsNullOrEmpty(METRIC_TYPES))
            {
                foreach (string metric in METRIC_TYPES.Split(','))
                {
                    if (!string.IsNullOrEmpty(metric))
                    {
                        foreach (Item preset in AeYxv)
                        {
                            if (metric == preset.Key)
                            {
                                AeQjB3z.Add(preset);
                                break;
                            } // end if
                        } // end for
                    } // end if
                } // end foreach
            } // end if

            // Only the argument's presence counts; its value is ignored.
            if (HasArg(aeCore.g[3238]))
                AggregationType = aeCore.g[5073];
            else
                AggregationType = aeCore.g[5071];

            // A preset id sets TimeRange 0 and skips every start, period and end argument.
            // Otherwise TimeRange is 1. Setting PresetRange can also reset AggregationType,
            // overriding the choice just made.
            string ITEM_ID = GetArg(aeCore.g[1314]);
            if (!string.IsNullOrEmpty(ITEM_ID))
            {
                TimeRange = 0;
                PresetRange = ITEM_ID;
            }
            else
            {
                TimeRange = 1;

                // The start arguments are read as date, dynamic, then custom, so when several are
                // given the last one present decides StartMode.
                if (!string.IsNullOrEmpty(GetArg(aeCore.g[870])))
                {
                    UseStart = true;
                    StartMode = aeCore.g[870];

                    // A missing value, or one not in yyyy-MM-dd form, yields the current date and
                    // time.
                    DateTime PARAM_START_DATE = GetArgAsDate(aeCore.g[870]);
                    StartDate = PARAM_START_DATE;
                } // end if
                if (!string.IsNullOrEmpty(GetArg(aeCore.g[871])))
                {
                    UseStart = true;
                    StartMode = aeCore.g[871];

                    string start = GetArg(aeCore.g[871]);
                    // Only values listed in Ae5qzY4g are taken; StartMode is set even when the
                    // value is rejected.
                    if (Ae5qzY4g.Contains(start))
                        StartDynamic = start;
                } // end if
                string START_CUSTOM = GetArg(aeCore.g[872]);
                if (!string.IsNullOrEmpty(START_CUSTOM))
                {
                    UseStart = true;
                    StartMode = aeCore.g[872];

                    StartCustom = START_CUSTOM;
                } // end if

                if (!string.IsNullOrEmpty(GetArg(aeCore.g[715])))
                {
                    // PeriodLength is stored as given; the unit is taken only when listed in
                    // AegVj.
                    UsePeriod = true;
                    PeriodLength = GetArg(aeCore.g[715]);

                    string unit = GetArg(aeCore.g[882]);
                    if (AegVj.Contains(unit))
                        PeriodUnit = unit;
                } // end if

                if (!string.IsNullOrEmpty(GetArg(aeCore.g[875])))
                {
                    // With start and period already on, turning UseEnd on turns UseStart off, so
                    // when start, period and end are all given the result is period plus end.
                    UseEnd = true;
                    EndMode = aeCore.g[875];

                    DateTime PARAM_END_DATE = GetArgAsDate(aeCore.g[875]);
                    EndDate = PARAM_END_DATE;
                } // end if
                if (!string.IsNullOrEmpty(GetArg(aeCore.g[876])))
                {
                    UseEnd = true;
                    EndMode = aeCore.g[876];

                    string time = GetArg(aeCore.g[876]);
                    // Only values listed in Ae9qxw8b are taken; EndMode is set either way.
                    if (Ae9qxw8b.Contains(time))
                        EndDynamic = time;
                } // end if
                string END_CUSTOM = GetArg(aeCore.g[877]);
                if (!string.IsNullOrEmpty(END_CUSTOM))
                {
                    UseEnd = true;
                    EndMode = aeCore.g[877];

                    EndCustom = END_CUSTOM;
                } // end if
            } // end if-else

            // AekJw2g holds the caller's list itself, not a copy, so this also empties args, and
            // the arg helpers find nothing until the list is replaced.
            AekJw2g.Clear();
        } // end function

        /// <summary>
        /// Picks one of three classes: status equal to Ae0x6y4j6b, the waiting text set by
        /// RequestMainWindowAction, or anything else.
        /// </summary>
        public string StatusClass
        {
            get
            {
                if (AeJVBq == Ae0x6y4j6b)
                    return aeCore.g[4834];
                if (AeJVBq == "...WAITING FOR MAIN WINDOW ACTION...")
                    return aeCore.g[4835];
                return aeCore.g[4836];
            }
        }

        /// <summary>
        /// Refills AejW5z7y and returns the first name without one leading '*': ["*Main", "Other"]
        /// gives "Main"; no accounts gives null.
        /// </summary>
        private string LoadAccounts()
        {
            AejW5z7y.Clear();
            List<string> accounts = BusinessProfileAccounts.GetAccountNames();
            foreach (string account in accounts)
                AejW5z7y.Add(account);

            if (accounts.Count > 0)
            {
                if (accounts[0].StartsWith('*'))
                    return accounts[0].Substring(1);
                return accounts[0];
            } // end if
            return null;
        } // end function

        /// <summary>
        /// ConfigurePanel sometimes writes the field directly instead, which raises no
        /// PropertyChanged.
        /// </summary>
        public string CurrentAccountName
        {
            get { return Aeq4xqj; }
            set
            {
                if (Aeq4xqj != value)
                {
                    Aeq4xqj = value;
                    OnPropertyChanged();
                } // end if
            }
        }

        /// <summary>
        /// Holds an account name not found among the loaded accounts, or the default-account label.
        /// </summary>
        public string FutureAccountName
        {
            get { return Aej2yg9q; }
            set
            {
                if (Aej2yg9q != value)
                {
                    Aej2yg9q = value;
                    OnPropertyChanged();
                } // end if
            }
        }

        /// <summary>
        /// Copies into the existing collection rather than replacing it, so code holding the
        /// Aej6wxb object sees the new items.
        /// </summary>
        private void SetLocations(List<string> locations)
        {
            Aej6wxb.Clear();
            foreach (string location in locations)
                Aej6wxb.Add(location);
        } // end function

        public string CurrentLocation
        {
            get { return AeQXq6y; }
            set
            {
                if (AeQXq6y != value)
                {
                    AeQXq6y = value;
                    OnPropertyChanged();
                } // end if
            }
        }

        /// <summary>
        /// Refills AejyxZ in place, as SetLocations does for locations.
        /// </summary>
        private void SetLocationOptions(List<string> options)
        {
            AejyxZ.Clear();
            foreach (string option in options)
                AejyxZ.Add(option);
        } // end function

        public string CurrentOption
        {
            get { return Ae5q6qy6y; }
            set
            {
                if (Ae5q6qy6y != value)
                {
                    Ae5q6qy6y = value;
                    OnPropertyChanged();
                } // end if
            }
        }

        /// <summary>
        /// Called with the selection of a Syncfusion dropdown; it stores only the chosen item, and
        /// a null argument is ignored.
        /// </summary>
        private void OnMetricSelected(SelectEventArgs<Item> args)
        {
            if (args == null)
                return;

            AeQ5j4z = args.ItemData;
        } // end function

        /// <summary>
        /// A plain auto-property; changes raise no PropertyChanged.
        /// </summary>
        public string[] SelectedValues { get; set; }

        public string AggregationType
        {
            get { return Aeq0ky3b; }
            set
            {
                if (Aeq0ky3b != value)
                {
                    Aeq0ky3b = value;
                    OnPropertyChanged();
                } // end if
            }
        }

        /// <summary>
        /// ConfigurePanel sets 0 when a preset range is given and 1 when the range is built from
        /// start, period and end.
        /// </summary>
        private int TimeRange { get; set; }

        /// <summary>
        /// Turning one of the three flags on while the other two are on turns one off: UseStart
        /// turns UsePeriod off, and UsePeriod or UseEnd turn UseStart off. Those inner sets pass
        /// false, so the cascade stops there.
        /// </summary>
        public bool UseStart
        {
            get { return AebW3b; }
            set
            {
                if (AebW3b != value)
                {
                    AebW3b = value;
                    OnPropertyChanged();
                    if (value && UsePeriod && UseEnd)
                        UsePeriod = false;
                } // end if
            }
        }

        public bool UsePeriod
        {
            get { return AeK8xJ; }
            set
            {
                if (AeK8xJ != value)
                {
                    AeK8xJ = value;
                    OnPropertyChanged();
                    if (value && UseStart && UseEnd)
                        UseStart = false;
                } // end if
            }
        }

        public bool UseEnd
        {
            get { return Ae1g6zv; }
            set
            {
                if (Ae1g6zv != value)
                {
                    Ae1g6zv = value;
                    OnPropertyChanged();
                    if (value && UseStart && UsePeriod)
                        UseStart = false;
                } // end if
            }
        }

        /// <summary>
        /// A value containing the aeCore.g[456] text forces AggregationType to aeCore.g[5071].
        /// </summary>
        public string PresetRange
        {
            get { return AeXBv; }
            set
            {
                if (AeXBv != value)
                {
                    AeXBv = value;
                    OnPropertyChanged();
                    if (value.Contains(aeCore.g[456]))
                        AggregationType = aeCore.g[5071];
                } // end if
            }
        }

        /// <summary>
        /// Changing the mode when not busy turns UseStart on, which may turn UsePeriod off.
        /// </summary>
        public string StartMode
        {
            get { return Ae0jjq0k; }
            set
            {
                if (Ae0jjq0k != value)
                {
                    Ae0jjq0k = value;
                    OnPropertyChanged();
                    if (!IsBusy)
                        UseStart = true;
                } // end if
            }
        }

        /// <summary>
        /// A changed date, when not busy, runs the chain StartMode to UseStart, so picking a date
        /// enables the start bound.
        /// </summary>
        public DateTime? StartDate
        {
            get { return AeYZX; }
            set
            {
                if (AeYZX != value)
                {
                    AeYZX = value;
                    OnPropertyChanged();
                    if (!IsBusy)
                        StartMode = aeCore.g[870];
                } // end if
            }
        }

        /// <summary>
        /// Notifies on every set, with no equality check; an empty value stores without changing
        /// the mode.
        /// </summary>
        public string StartDynamic
        {
            get { return AexZZ; }
            set
            {
                AexZZ = value;
                OnPropertyChanged();
                if (!IsBusy && !string.IsNullOrEmpty(value))
                    StartMode = aeCore.g[871];
            }
        }

        public string StartCustom
        {
            get { return AeqXxB; }
            set
            {
                AeqXxB = value;
                OnPropertyChanged();
                if (!IsBusy && !string.IsNullOrEmpty(value))
                    StartMode = aeCore.g[872];
            }
        }

        /// <summary>
        /// Kept as text and not parsed here; a non-empty value turns UsePeriod on, which may turn
        /// UseStart off.
        /// </summary>
        public string PeriodLength
        {
            get { return AevJ5q; }
            set
            {
                AevJ5q = value;
                OnPropertyChanged();
                if (!IsBusy && !string.IsNullOrEmpty(value))
                    UsePeriod = true;
            }
        }

        public string PeriodUnit
        {
            get { return Aej2xG; }
            set
            {
                Aej2xG = value;
                OnPropertyChanged();
                if (!IsBusy && !string.IsNullOrEmpty(value))
                    UsePeriod = true;
            }
        }

        /// <summary>
        /// Unlike StartMode there is no equality check, so setting the same mode again still turns
        /// UseEnd on.
        /// </summary>
        public string EndMode
        {
            get { return Ae0jV8gj; }
            set
            {
                Ae0jV8gj = value;
                OnPropertyChanged();
                if (!IsBusy)
                    UseEnd = true;
            }
        }

        /// <summary>
        /// Any set, including null or an unchanged date, selects the date mode when not busy,
        /// unlike StartDate, which reacts only to a change.
        /// </summary>
        public DateTime? EndDate
        {
            get { return AeGq5g; }
            set
            {
                AeGq5g = value;
                OnPropertyChanged();
                if (!IsBusy)
                    EndMode = aeCore.g[875];
            }
        }

        public string EndDynamic
        {
            get { return Aekxw; }
            set
            {
                Aekxw = value;
                OnPropertyChanged();
                if (!IsBusy && !string.IsNullOrEmpty(value))
                    EndMode = aeCore.g[876];
            }
        }

        public string EndCustom
        {
            get { return Ae9q7bVw; }
            set
            {
                Ae9q7bVw = value;
                OnPropertyChanged();
                if (!IsBusy && !string.IsNullOrEmpty(value))
                    EndMode = aeCore.g[877];
            }
        }

        /// <summary>
        /// Shows the waiting status, which StatusClass maps to its second class, while the main
        /// window picks a cell. Only a non-empty response containing '!' is returned; "A!B" is
        /// kept, "AB" gives null.
        /// </summary>
        private async Task<string> RequestMainWindowAction(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return null;

            string result = null;
            string previousStatus = AeJVBq;
            AeJVBq = "...WAITING FOR MAIN WINDOW ACTION...";

            string response = await Aev7xg5y.PickCellAddress(false, cts);
            if (!string.IsNullOrEmpty(response) && response.Contains("!"))
                result = response;

            // The earlier status is restored whether or not a usable response came back.
            AeJVBq = previousStatus;
            return result;
        } // end function

        private string TemplateSetting
        {
            get { return Ae7jW4zx; }
            set
            {
                if (value != Ae7jW4zx)
                {
                    Ae7jW4zx = value;
                    OnPropertyChanged();
                } // end if
            }
        }

        /// <summary>
        /// RetrieveQueryValues sets this to true during the query and back to false on each path
        /// past its first check.
        /// </summary>
        private bool IsQuerying
        {
            get { return AeQqbQ; }
            set
            {
                if (value != AeQqbQ)
                {
                    AeQqbQ = value;
                    OnPropertyChanged();
                } // end if
            }
        }

        private string Message
        {
            get { return AevY; }
            set
            {
                if (value != AevY)
                {
                    AevY = value;
                    OnPropertyChanged();
                } // end if
            }
        }

        private string ErrorMessage
        {
            get { return AeJzJ1g; }
            set
            {
                if (value != AeJzJ1g)
                {
                    AeJzJ1g = value;
                    OnPropertyChanged();
                } // end if
            }
        }

        private bool ShowResult
        {
            get { return Aejx8z; }
            set
            {
                if (value != Aejx8z)
                {
                    Aejx8z = value;
                    OnPropertyChanged();
                } // end if
            }
        }

        private string ResultText
        {
            get { return Aej0gQ; }
            set
            {
                if (value != Aej0gQ)
                {
                    Aej0gQ = value;
                    OnPropertyChanged();
                } // end if
            }
        }

        private string DetailText
        {
            get { return Aev9w; }
            set
            {
                if (value != Aev9w)
                {
                    Aev9w = value;
                    OnPropertyChanged();
                } // end if
            }
        }

        private bool ShowDetail
        {
            get { return AejXQ; }
            set
            {
                if (value != AejXQ)
                {
                    AejXQ = value;
                    OnPropertyChanged();
                } // end if
            }
        }

        /// <summary>
        /// Clears and returns the same AeQz9vQ object on each call, so a dictionary from an earlier
        /// call changes too. A null or cancelled source yields it empty.
        /// </summary>
        private async Task<Dictionary<string, string>> RetrieveQueryValues(string accountName, string locationName, CancellationTokenSource cts)
        {
            AeQz9vQ.Clear();
            if (cts == null || cts.IsCancellationRequested)
                return AeQz9vQ;

            Dictionary<string, string> settings = BusinessProfileAccounts.BuildAuthorizationRequest();
            // Both aeCore.g[45] and aeCore.g[38] must be in the request; otherwise the result is a
            // single aeCore.g[46] entry.
            if (!settings.ContainsKey(aeCore.g[45]) || !settings.ContainsKey(aeCore.g[38]))
            {
                AeQz9vQ.Add(aeCore.g[46], aeCore.g[4890]);
                IsQuerying = false;
                return AeQz9vQ;
            } // end if

            // Drops one leading '*', so the starred names kept in AejW5z7y are sent without it.
            if (accountName != null && accountName.StartsWith('*'))
                accountName = accountName.Substring(1);

            // A non-empty location is URL-encoded with BusinessProfileAccounts.UrlEncodeOption and
            // appended to the aeCore.g[45] value.
            if (!string.IsNullOrEmpty(locationName))
                settings[aeCore.g[45]] = settings[aeCore.g[45]] + aeCore.g[4891] + aeCore.UrlEncode(locationName, BusinessProfileAccounts.UrlEncodeOption);

            try
            {
                IsQuerying = true;
                // The results are read from AeQz9vQ after this call returns.
                await Ae1qKw1w(settings, accountName, locationName, cts);
            }
            catch (Exception e)
            {
                // Any exception discards partial entries and leaves one aeCore.g[46] entry whose
                // text starts with "!Exception " and ends with the exception message.
                AeQz9vQ.Clear();
                AeQz9vQ.Add(aeCore.g[46], "!Exception " + aeCore.g[3932] + aeCore.MessageSeparator + e.Message);
            } // end try-catch

            // Past the cancellation check every path returns at least one entry, so an empty
            // result still has an aeCore.g[46] value.
            if (AeQz9vQ.Count == 0)
                AeQz9vQ.Add(aeCore.g[46], aeCore.g[47]);

            IsQuerying = false;
            return AeQz9vQ;
        } // end function

        /// <summary>
        /// Arguments take the form Ae8b8qJ9v + name + "=" + value; the "=" keeps name "X" from
        /// matching an argument for "XY".
        /// </summary>
        internal bool HasArg(string name)
        {
            foreach (string arg in AekJw2g)
            {
                if (!string.IsNullOrEmpty(arg) && arg.StartsWith(Ae8b8qJ9v + name + "="))
                    return true;
            } // end for
            return false;
        } // end function

        /// <summary>
        /// Only the first matching argument decides: true when it ends with aeCore.g[171].
        /// </summary>
        internal bool IsArgSet(string name)
        {
            foreach (string arg in AekJw2g)
            {
                if (!string.IsNullOrEmpty(arg) && arg.StartsWith(Ae8b8qJ9v + name + "="))
                    return arg.EndsWith(aeCore.g[171]);
            } // end for
            return false;
        } // end function

        /// <summary>
        /// Returns the text after the first '=' of the first match, so "X=a=b" gives "a=b" and "X="
        /// gives an empty string, not null.
        /// </summary>
        internal string GetArg(string name)
        {
            foreach (string arg in AekJw2g)
            {
                if (!string.IsNullOrEmpty(arg) && arg.StartsWith(Ae8b8qJ9v + name + "="))
                    return arg.Substring(arg.IndexOf('=') + 1);
            } // end for
            return null;
        } // end function

        /// <summary>
        /// Collects the value of every matching argument in list order; none gives an empty list.
        /// </summary>
        internal List<string> GetArgs(string name)
        {
            List<string> values = new List<string>();
            foreach (string arg in AekJw2g)
            {
                if (!string.IsNullOrEmpty(arg) && arg.StartsWith(Ae8b8qJ9v + name + "="))
                    values.Add(arg.Substring(arg.IndexOf('=') + 1));
            } // end for
            return values;
        } // end function

        /// <summary>
        /// Only the first matching argument is parsed, exactly as yyyy-MM-dd in the invariant
        /// culture; without one the current date and time are returned.
        /// </summary>
        internal DateTime GetArgAsDate(string name)
        {
            DateTime date = DateTime.Now;
            foreach (string arg in AekJw2g)
            {
                if (!string.IsNullOrEmpty(arg) && arg.StartsWith(Ae8b8qJ9v + name + "="))
                {
                    // A failed TryParseExact leaves date at DateTime's default value, so it is set
                    // back to the current time.
                    if (!DateTime.TryParseExact(arg.Substring(arg.IndexOf('=') + 1), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                        date = DateTime.Now;
                    break;
                } // end if
            } // end for
            return date;
        } // end function

        /// <summary>
        /// Its Uri and BaseUri build the key under which OnInitialized looks up stored panel state.
        /// </summary>
        [Inject]
        private NavigationManager nm { get; set; }

        [Inject]
        private SfDialogService DialogService { get; set; }
    } // end class
} // end namespace
