/*
 * Holds the state of a Blazor page component routed at /facebookads/adsinsights. That state covers
 * report query settings kept as strings, Syncfusion dropdown and list box references with their
 * selections and filter text, busy and popup flags, and row and column counters. Apart from four
 * nullable Syncfusion references, each field starts as an empty string, empty array, false, zero
 * or a new instance.
 */
using Microsoft.AspNetCore.Components;
using System.Text.Json;

using Syncfusion.Blazor.DropDowns;

namespace PririTia.zenvoLor
{
    [Route("/facebookads/adsinsights")]
    public partial class AdsReports : ComponentBase
    {
        private string errorMessage = "";
        private PopupWindow popupWindow = new();

        /// <summary>
        /// Starts as an empty array rather than null.
        /// </summary>
        private AutoName[] reportRows = [];
        private string accountId = "";
        private string startDate = "";
        private string endDate = "";
        private string datePreset = "";
        private string _ad = "";
        private string level = "";
        private string breakdowns = "";
        private string actionBreakdowns = "";
        private string attributionWindow = "";
        private string filters = "";
        private string resultText = "";
        /// <summary>
        /// A token source is created along with the component instance, so one exists before any
        /// other setup runs.
        /// </summary>
        private CancellationTokenSource cancellationSource = new();

        /// <summary>
        /// Left null until assigned. Unlike optionsListBox, these four Syncfusion references get no
        /// initial instance.
        /// </summary>
        private SfDropDownList<string, PickerItem>? fieldsDropDown;
        private PickerItem selectedField = new();
        private SfListBox<string[], Item>? fieldsListBox;
        private SfDropDownList<string, PickerItem>? metricsDropDown;
        private PickerItem selectedMetric = new();
        private SfListBox<string[], Item>? metricsListBox;
        private bool isLoading = false;
        private bool isRunning = false;
        private bool showPopup = false;
        private string fieldsFilter = "";
        private string metricsFilter = "";
        private string selectedFields = "";
        private string selectedMetrics = "";
        private bool hasChanges = false;
        protected string formula = "";

        /// <summary>
        /// Declared nullable but given a new instance at construction, so it starts non-null.
        /// </summary>
        private SfListBox<string[], string>? optionsListBox = new();
        private string[] availableOptions = [];
        private string[] selectedOptions = [];
        private string optionText = "";
        private string sortOrder = "";
        private bool includeDeleted = false;
        private string limitText = "";
        private string timeIncrement = "";
        private string currency = "";
        private bool isEditing = false;

        internal string callingCell = "";
        private string code = "";
        private string commandText = "";
        private int rowCount = 0;
        private int columnCount = 0;
        private bool isInitialized = false;

        private const char EqualsSign = '=';
        /// <summary>
        /// Four characters: the word set followed by a trailing space.
        /// </summary>
        private const string SetPrefix = "set ";
    }
}
