/*
 * Holds the state of a routable Blazor component served at /youtubeanalytics/reports. The state
 * covers the report query text, Syncfusion dropdown and list box references for dimensions,
 * metrics and columns, loading and running flags, and command text. Every field starts at its
 * default value except the two selected items, which start as new Item instances.
 */
using System.Threading;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.DropDowns;

namespace PririTia.zaldeTix;

[Route("/youtubeanalytics/reports")]
public partial class Reports : ComponentBase
{
    #region "VARIABLES"
    private string _statusMessage;

    private PopupWindow _popupWindow;

    private CancellationTokenSource _cancellationTokenSource;

    /// <summary>
    /// Query values, including the result count, are kept as strings.
    /// </summary>
    private string _channelId;
    private string _startDate;
    private string _endDate;
    private string _filters;
    private string _sort;
    private string _maxResults;

    private Syncfusion.Blazor.DropDowns.SfDropDownList<string, Item> _dimensionsDropDown;

    /// <summary>
    /// Starts as an empty Item rather than null, so reading its members before a choice is made
    /// does not fail.
    /// </summary>
    private Item _selectedDimension = new();

    /// <summary>
    /// The string[] type argument is the list box's value type, so its selection can hold several
    /// strings at once.
    /// </summary>
    private Syncfusion.Blazor.DropDowns.SfListBox<string[],Item> _dimensionsListBox ;

    private Syncfusion.Blazor.DropDowns.SfDropDownList<string, Item> _metricsDropDown;

    private Item _selectedMetric = new();

    private Syncfusion.Blazor.DropDowns.SfListBox<string[], Item> _metricsListBox;

    private bool _isLoading;
    private bool _isRunning;
    private bool _showDimensions;
    private bool _showMetrics;

    private string _reportType;
    private string _currency;
    private string _destination;
    private string _errorMessage;

    private bool _includeHistorical;

    protected string PageTitle;

    private Syncfusion.Blazor.DropDowns.SfListBox<string[], string> _availableColumnsListBox;
    private string[] _availableColumns;
    private string _availableColumnsFilter;
    private string _selectedAvailableColumn;

    private Syncfusion.Blazor.DropDowns.SfListBox<string[], string> _selectedColumnsListBox;
    private string[] _selectedColumns;

    private bool _isDirty;
    private string _commandText;
    private string _previousCommandText;
    private bool _isInitialized;

    private const char EqualsSign = '=';
    /// <summary>
    /// The prefix ends with a space, so it is four characters long.
    /// </summary>
    private const string SetPrefix = "set ";
    #endregion vars
}
