/*
 * Holds the state and column and query logic of a Blazor reports component, with the CS1998
 * warning (async method without await) turned off for the rest of the file. Injected navigation
 * and dialog services, option lists built from aeCore.g entries, and bindable properties that
 * report changes through OnPropertyChanged make up most of the state. ManageColumnsAsync is
 * guarded by IsBusy; it adds or removes dynamic columns through Ae0qyxq and then reloads
 * ColumnDynamicSource from GetDynamicColumnsAsync. QuerySubmit builds a request configuration from
 * ModuleGoogleAdWords, runs Query_Request_Start_Async and returns the shared _queryResult
 * dictionary. The Common helpers read typed settings from lines of the form "set name=value" kept
 * in _QueryFieldsList.
 */
#pragma warning disable CS1998 // Remove warning since purpose of func is not about async directly
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Popups;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia.brabeBex
{
    public partial class AdsReports : ComponentBase
    {
        #region Properties
        [Inject]
        private NavigationManager nm { get; set; }

        [Inject]
        SfDialogService DialogService { get; set; }

        /// <summary>
        /// Default text for Description; ManageColumnsAsync restores it at the start of every run,
        /// so an exception message from an earlier run is cleared.
        /// </summary>
        private static string description = "Get data for selected report";
        public string Description { get; set; } = description;

        private bool _showReportConfig = true;

        private List<string> _QueryFieldsList = new List<string>();
        private List<string> Advanced = new List<string>();

        /// <summary>
        /// A one-element array whose single slot starts at zero.
        /// </summary>
        private int[] _section1 { get; set; } = new int[1];

        private string ReportSelected { get; set; }

        private string[] ReportColumns { get; set; }

        private string InputText { get; set; }

        private string InputValue { get; set; }

        public ObservableCollection<string> TabItems { get; set; } = new ObservableCollection<string>();
        public ObservableCollection<Item> GalleryItems { get; set; } = new ObservableCollection<Item>();
        public ObservableCollection<Item> SelectedItems { get; set; } = new ObservableCollection<Item>();

        /// <summary>
        /// Nine fixed picker entries, each pairing a label with a group value, both taken from
        /// aeCore.g; several entries share the same second value.
        /// </summary>
        private List<PickerItem> _FormelementsIndividual { get; set; } = new List<PickerItem>() {
            new PickerItem(aeCore.g[5822], aeCore.g[4911]),
            new PickerItem(aeCore.g[2159], aeCore.g[5823]),
            new PickerItem(aeCore.g[5824], aeCore.g[5823]),
            new PickerItem(aeCore.g[5645], aeCore.g[5823]),
            new PickerItem(aeCore.g[5825], aeCore.g[5823]),
            new PickerItem(aeCore.g[5826], aeCore.g[5823]),
            new PickerItem(aeCore.g[5827], aeCore.g[5823]),
            new PickerItem(aeCore.g[5828], aeCore.g[4949]),
            new PickerItem(aeCore.g[5829], aeCore.g[4949]),
        };

        /// <summary>
        /// Setters written in this style raise OnPropertyChanged only when the value really
        /// changes, so setting the same value twice sends a single notification.
        /// </summary>
        public bool IsProcessing
        {
            set
            {
                if (value != Aeqj8q3z)
                {
                    Aeqj8q3z = value;
                    OnPropertyChanged(nameof(IsProcessing));
                }
            }
            get
            {
                return Aeqj8q3z;
            }
        }

        public string CustomerSelectedMode { get; set; } = aeCore.g[5891];

        public ObservableCollection<Item> Boards_Prepare { get; set; } = new ObservableCollection<Item>();
        public ObservableCollection<Item> BoardsAvailable { get; set; } = new ObservableCollection<Item>();
        public ObservableCollection<Item> BoardsSelected { get; set; } = new ObservableCollection<Item>();
        public ObservableCollection<Item> BoardsColumns { get; set; } = new ObservableCollection<Item>();

        private bool _showCampaignConfig = true;

        private string _selectedProcess_Prepare = aeCore.g[4847];

        #endregion Properties

        /// <summary>
        /// Changing Review also resets the derived Ae1qXvQ value, so readers of Ae1qXvQ always see
        /// a value that matches the latest review text.
        /// </summary>
        public string Review
        {
            get
            {
                return AejvK;
            }
            set
            {
                if (AejvK != value)
                {
                    AejvK = value;
                    OnPropertyChanged(nameof(Review));

                    // Cleared first, so when none of the branches below match, Ae1qXvQ ends up
                    // null and no value from an earlier review remains.
                    Ae1qXvQ = null;

                    // The substring tests run in order and the first match wins, so a review that
                    // contains both the first and the second marker gets the first result.
                    if (value.Contains(aeCore.g[5049]))
                        Ae1qXvQ = aeCore.g[5050];
                    else if (value.Contains(aeCore.g[1942]))
                        Ae1qXvQ = aeCore.g[5051];
                    else if (value.Contains(aeCore.g[5052]))
                        Ae1qXvQ = aeCore.g[5053];
                    else
                    {
                        // This fallback does not look at the review text at all; it depends only
                        // on whether ReportsWithGeolocationCriterionId holds the given entry when
                        // the setter runs.
                        if (ReportsWithGeolocationCriterionId.Contains(aeCore.g[5908]))
                        {
                            Ae1qXvQ = aeCore.g[5911];
                        }
                    }
                }
            }
        }

        private ObservableCollection<string> ReportsWithGeolocationCriterionId { get; set; } = new ObservableCollection<string>();

        public bool FilterCampaignStatus
        {
            set
            {
                if (AeWkj != value)
                {
                    AeWkj = value;
                    OnPropertyChanged(nameof(FilterCampaignStatus));
                }
            }
            get { return AeWkj; }
        }

        /// <summary>
        /// QueryText, SelectedFields, SelectedQuery and SelectedColumnItems raise OnPropertyChanged
        /// on every assignment, even when the new value equals the old one.
        /// </summary>
        public string QueryText
        {
            get { return AeqV6kB; }
            set
            {
                AeqV6kB = value;
                OnPropertyChanged(nameof(QueryText));
            }
        }

        public string[] SelectedFields
        {
            get { return Ae7kBG; }
            set
            {
                Ae7kBG = value;
                OnPropertyChanged(nameof(SelectedFields));
            }
        }

        public string SelectedQuery
        {
            get { return Aeqz3wy; }
            set
            {
                Aeqz3wy = value;
                OnPropertyChanged(nameof(SelectedQuery));
            }
        }

        public string FinalUrl
        {
            get { return _final_url; }
            set
            {
                if (_final_url != value)
                {
                    _final_url = value;
                    OnPropertyChanged(nameof(FinalUrl));
                }
            }
        }

        public string NewColumnName
        {
            get { return Aeq2vg; }
            set
            {
                if (Aeq2vg != value)
                {
                    Aeq2vg = value;
                    OnPropertyChanged(nameof(NewColumnName));
                }
            }
        }

        public string[] SelectedColumnItems
        {
            get { return AeBXz; }
            set
            {
                AeBXz = value;
                OnPropertyChanged(nameof(SelectedColumnItems));
            }
        }

        private string StatusText
        {
            get { return Ae5jGJ0q; }
            set
            {
                if (value != Ae5jGJ0q)
                {
                    Ae5jGJ0q = value;
                    OnPropertyChanged(nameof(StatusText));
                }
            }
        }

        private string ErrorText
        {
            get { return AeX8qYZ; }
            set
            {
                if (value != AeX8qYZ)
                {
                    AeX8qYZ = value;
                    OnPropertyChanged(nameof(ErrorText));
                }
            }
        }

        private string UrlBaseFromEntity
        {
            get { return _UrlBaseFromEntity; }
            set
            {
                if (value != _UrlBaseFromEntity)
                {
                    _UrlBaseFromEntity = value;
                    OnPropertyChanged(nameof(UrlBaseFromEntity));
                }
            }
        }

        private string CustomSuffix
        {
            get { return Ae7jzg7b; }
            set
            {
                if (value != Ae7jzg7b)
                {
                    Ae7jzg7b = value;
                    OnPropertyChanged(nameof(CustomSuffix));
                }
            }
        }

        private bool VisibilityConfigCampaignDates
        {
            get { return _VisibilityConfigCampaignDates; }
            set
            {
                if (value != _VisibilityConfigCampaignDates)
                {
                    _VisibilityConfigCampaignDates = value;
                    OnPropertyChanged(nameof(VisibilityConfigCampaignDates));
                }
            }
        }

        private string SelectedDateMode
        {
            get { return AexZK; }
            set
            {
                if (value != AexZK)
                {
                    AexZK = value;
                    OnPropertyChanged(nameof(SelectedDateMode));
                }
            }
        }

        private string FromColumns
        {
            get { return _FromColumns; }
            set
            {
                if (value != _FromColumns)
                {
                    _FromColumns = value;
                    OnPropertyChanged(nameof(FromColumns));
                }
            }
        }

        private bool ShowAdvanced
        {
            get { return Aejkj; }
            set
            {
                if (value != Aejkj)
                {
                    Aejkj = value;
                    OnPropertyChanged(nameof(ShowAdvanced));
                }
            }
        }

        public ObservableCollection<string> WordExtractionModeList { get; set; } = new ObservableCollection<string>()
{
    aeCore.g[423],
    aeCore.g[424],
    aeCore.g[2211],
    aeCore.g[4879],
    aeCore.g[4880],
    aeCore.g[432]
};

        // Filter campaign by its status
        private string _campaignStatus = aeCore.g[4880];

        // Filter campaign by its name
        private string _campaignNameUserInput = aeCore.g[949];

        /// <summary>
        /// Read once when the instance is built, so a later change of the current culture does not
        /// change this pattern.
        /// </summary>
        private string _fromDateString { get; } = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;

        public ObservableCollection<string> ImportModeAcumatica { get; set; } = new ObservableCollection<string>()
{
    aeCore.g[423],
    aeCore.g[424],
    aeCore.g[425],
    aeCore.g[426],
    aeCore.g[427],
    aeCore.g[428],
    aeCore.g[429],
    aeCore.g[430],
    aeCore.g[431],
    aeCore.g[432],
    aeCore.g[433],
    aeCore.g[434]
};
        private string _selectedTimeInterval = aeCore.g[427];

        /// <summary>
        /// DateTime.Today is midnight of the current local day, so the starting value has no time
        /// part.
        /// </summary>
        private DateTime? _dirFromDate = DateTime.Today;

        public ObservableCollection<string> ImportModeDestination { get; set; } = new ObservableCollection<string>()
{
    aeCore.g[962],
    aeCore.g[963],
    aeCore.g[964]
};
        private string _csvFileImportedMode = aeCore.g[962];
        private string _customerCurrentSelected = aeCore.g[955];

        private DateTime? _alertsOrFromDate = DateTime.Today;

        private string _DateModeSelected = aeCore.g[423];

        public ObservableCollection<string> SelectableTags { get; set; } = new ObservableCollection<string>()
{
    aeCore.g[423],
    aeCore.g[424],
    aeCore.g[425],
    aeCore.g[426],
    aeCore.g[427],
    aeCore.g[428],
    aeCore.g[429],
    aeCore.g[430],
    aeCore.g[431],
    aeCore.g[432],
    aeCore.g[433],
    aeCore.g[434]
};
        public ObservableCollection<Item> ColumnsAcumatica { get; set; } = new ObservableCollection<Item>();
        public ObservableCollection<string> QueriesAvailable { get; set; } = new ObservableCollection<string>();
        public ObservableCollection<string> QueryFields { get; set; } = new ObservableCollection<string>();
        public ObservableCollection<Item> Customers { get; set; } = new ObservableCollection<Item>();

        private string _final_url = aeCore.g[652];

        public ObservableCollection<Item> GalleryDirectionRetrieve { get; set; } = new ObservableCollection<Item>();

        /// <summary>
        /// Two fixed sets of column names taken from aeCore.g; their contents are not checked
        /// anywhere in this file.
        /// </summary>
        private string[] ColumnsWarningCombinations { get; set; } = new string[]
        {
            aeCore.g[5913],
            aeCore.g[5914],
            aeCore.g[5915]
        };
        private string[] ColumnsWarningFullSuggest { get; set; } = new string[] { aeCore.g[907], aeCore.g[906] };

        public ObservableCollection<string> ColumnDynamicSource { get; set; } = new ObservableCollection<string>();

        private string _UrlBaseFromEntity = aeCore.g[4860];

        private bool _VisibilityConfigCampaignDates = true;
        private string _FromColumns = aeCore.g[4861];
        /// <summary>
        /// Starts with count 0 and a maximum of 1: a wait blocks until a Release happens, and a
        /// second Release with no wait in between throws SemaphoreFullException.
        /// </summary>
        private SemaphoreSlim ready = new SemaphoreSlim(0, 1);

        #region Public Methods

        /// <summary>
        /// A single dictionary shared across every QuerySubmit call; each call clears and refills
        /// this same instance, so a reference a caller kept from an earlier call also shows the new
        /// contents.
        /// </summary>
        internal Dictionary<string, string> _queryResult = new Dictionary<string, string>();

        /// <summary>
        /// Both lists are fetched before GalleryDirectionRetrieve is cleared, so the gallery is
        /// emptied only once both results are in. Items from the first source come before those
        /// from the second, and duplicates are kept.
        /// </summary>
        private async Task LoadGalleryDirectionRetrieveAsync()
        {
            List<Item> itemsFirst = await Aejjj();
            List<Item> itemsSecond = await AeK5xV();
            GalleryDirectionRetrieve.Clear();
            foreach (Item item in itemsFirst)
            {
                GalleryDirectionRetrieve.Add(item);
            }
            foreach (Item item in itemsSecond)
            {
                GalleryDirectionRetrieve.Add(item);
            }
        }

        /// <summary>
        /// Runs one column action chosen by the tag string: add a column with one of two suffixes,
        /// or remove the selected columns. Any call made while IsBusy is true returns at once and
        /// does nothing.
        /// </summary>
        private async Task ManageColumnsAsync(object tag)
        {
            if (IsBusy)
            {
                return;
            }

            Description = description;
            IsBusy = true;
            // Asks for a render and then pauses for 50 ms before the column work starts, so the
            // busy state reaches the UI first.
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);

            // While aeCore.Ae8xbQZ is false, the method awaits aeCore.Ae6k6q7zK before going on;
            // the finally block performs the same wait again on the way out.
            if (!aeCore.Ae8xbQZ)
            {
                await aeCore.Ae6k6q7zK;
            }

            try
            {
                try
                {
                    using (new CancelScope(HostWindow.AebQxk))
                    {
                        // Tag values that match none of the three branches fall through without
                        // work, and the method still clears IsBusy in the finally block.
                        if ((string)tag == aeCore.g[5916])
                        {
                            if (NewColumnName == null)
                            {
                                // Returning here still runs the outer finally, so IsBusy is reset
                                // and the component re-renders even when no column name was
                                // entered.
                                return;
                            }
                            // The column entry is the name, then the aeCore.MessageSeparator separator, then
                            // a fixed suffix. The two add branches differ only in that suffix.
                            string column = NewColumnName + aeCore.MessageSeparator + aeCore.g[1463];
                            await Ae0qyxq.AddItemsAsync(new string[] { column });
                            RefreshColumnDynamicSource(await GetDynamicColumnsAsync());
                        }
                        else if ((string)tag == aeCore.g[5917])
                        {
                            if (NewColumnName == null)
                            {
                                return;
                            }
                            // For example, a name of Cost is stored as Cost, then
                            // aeCore.MessageSeparator, then aeCore.g[5057].
                            string column = NewColumnName + aeCore.MessageSeparator + aeCore.g[5057];
                            await Ae0qyxq.AddItemsAsync(new string[] { column });
                            RefreshColumnDynamicSource(await GetDynamicColumnsAsync());
                        }
                        else if ((string)tag == aeCore.g[5918])
                        {
                            if (SelectedColumnItems == null)
                            {
                                return;
                            }
                            // Copies the selected names into a list before the remove call, so
                            // later changes to SelectedColumnItems do not change what is removed.
                            List<string> columnsToRemove = SelectedColumnItems.ToList();
                            await Ae0qyxq.RemoveItemAsync(columnsToRemove);
                            RefreshColumnDynamicSource(await GetDynamicColumnsAsync());
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The error text replaces Description only when Description is not null;
                    // otherwise the exception is swallowed and nothing is shown.
                    if (Description != null)
                    {
                        Description = "!Exception " + ex?.Message;
                    }
                }
            }
            finally
            {
                if (!aeCore.Ae8xbQZ)
                {
                    await aeCore.Ae6k6q7zK;
                }
                IsBusy = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// A null input leaves the current columns in place. Any other input replaces the whole
        /// list, and each Clear and Add raises its own collection-changed notification.
        /// </summary>
        private void RefreshColumnDynamicSource(IEnumerable<string> columns)
        {
            if (columns == null)
            {
                return;
            }
            ColumnDynamicSource.Clear();
            foreach (string column in columns)
            {
                ColumnDynamicSource.Add(column);
            }
        }

        /// <summary>
        /// Clears _queryResult and fills it with the outcome of one request. Every path after the
        /// cancellation check returns at least one entry, which is either the request's own
        /// results, an error message or a default entry.
        /// </summary>
        private async Task<Dictionary<string, string>> QuerySubmit(string _queryString, string _queryFields, CancellationTokenSource _cts)
        {
            _queryResult.Clear();

            // A missing or already cancelled token source returns the empty dictionary at once;
            // IsProcessing is not touched on this path.
            if (_cts == null || _cts.IsCancellationRequested)
            {
                return _queryResult;
            }

            var dctConfigs = ModuleGoogleAdWords.Generate_Request_Dictionary();
            // Both configuration keys must be present; when either is missing the result is one
            // error entry, and no request is sent.
            if (!dctConfigs.ContainsKey(aeCore.g[46]) || !dctConfigs.ContainsKey(aeCore.g[39]))
            {
                _queryResult.Add(aeCore.g[47], aeCore.g[4862]);
                IsProcessing = false;
                return _queryResult;
            }

            // Only one leading asterisk is removed: "*abc" becomes "abc" and "**abc" becomes
            // "*abc". A null query passes through unchanged.
            if (_queryString != null && _queryString.StartsWith('*'))
            {
                _queryString = _queryString.Substring(1);
            }

            if (!string.IsNullOrEmpty(_queryFields))
            {
                // The fields are URL-encoded with ModuleGoogleAdWords.QueryEncoding and appended
                // after a fixed separator to the existing configuration value, so this changes the
                // dictionary that is then passed to the request.
                dctConfigs[aeCore.g[46]] += aeCore.g[4863] + aeCore.UrlEncode(_queryFields, ModuleGoogleAdWords.QueryEncoding);
            }

            try
            {
                IsProcessing = true;
                await Query_Request_Start_Async(dctConfigs, _queryString, _queryFields, _cts);
            }

            catch (Exception ex)
            {
                // Clearing first removes any partial results the request added before it failed,
                // so the caller sees only the error entry.
                _queryResult.Clear();
                _queryResult.Add(aeCore.g[47], "!Exception " + aeCore.g[5805] + aeCore.MessageSeparator + ex?.Message);
            }

            // When the request finished without adding anything, a default entry is added under
            // the same key the error entries use.
            if (_queryResult.Count == 0)
                _queryResult.Add(aeCore.g[47], aeCore.g[48]);

            IsProcessing = false;
            return _queryResult;
        }

        #endregion Public Methods

        #region Common
        /// <summary>
        /// Lines count as a match only when they start with "set ", then the name, then "="; the
        /// test is case-sensitive, and null or empty lines are skipped.
        /// </summary>
        internal bool HasArgument(string name)
        {
            foreach (string cl in _QueryFieldsList)
            {
                if (!string.IsNullOrEmpty(cl) && cl.StartsWith("set " + name + "="))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Only the first matching line is read; the result is true when that line ends with
        /// aeCore.g[175], and false when it does not or when no line matches.
        /// </summary>
        internal bool BoolValue(string name)
        {
            foreach (string cl in _QueryFieldsList)
            {
                if (!string.IsNullOrEmpty(cl) && cl.StartsWith("set " + name + "="))
                {
                    if (cl.EndsWith(aeCore.g[175]))
                    {
                        return true;
                    }
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the text after the first "=" of the first matching line: "set q=a=b" gives
        /// "a=b", and "set q=" gives an empty string. Returns null when no line matches.
        /// </summary>
        internal string StringValue(string name)
        {
            foreach (string cl in _QueryFieldsList)
            {
                if (!string.IsNullOrEmpty(cl) && cl.StartsWith("set " + name + "="))
                {
                    return cl.Substring(cl.IndexOf('=') + 1);
                }
            }
            return null;
        }

        /// <summary>
        /// Collects the values of every matching line in list order. Repeated settings are all
        /// kept, and the result is an empty list when no line matches.
        /// </summary>
        internal List<string> MultiValue(string name)
        {
            List<string> result = new List<string>();
            foreach (string cl in _QueryFieldsList)
            {
                if (!string.IsNullOrEmpty(cl) && cl.StartsWith("set " + name + "="))
                {
                    result.Add(cl.Substring(cl.IndexOf('=') + 1));
                }
            }
            return result;
        }

        /// <summary>
        /// Only the first matching line is used, and its value must be in yyyy-MM-dd form with
        /// digits only. When no line matches, or the value has another form, the result is the
        /// current local date and time.
        /// </summary>
        internal DateTime DateValue(string name)
        {
            DateTime dt = DateTime.Now;
            foreach (string cl in _QueryFieldsList)
            {
                if (!string.IsNullOrEmpty(cl) && cl.StartsWith("set " + name + "="))
                {
                    if (DateTime.TryParseExact(cl.Substring(cl.IndexOf('=') + 1), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
                    {
                        break;
                    }
                    else
                    {
                        // A failed TryParseExact leaves dt at DateTime.MinValue, so it is set back
                        // to the current time here before the loop ends.
                        dt = DateTime.Now;
                        break;
                    }
                }
            }
            return dt;
        }
        #endregion Common
    }
}
