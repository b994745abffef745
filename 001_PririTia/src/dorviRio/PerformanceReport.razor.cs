/*
 * Holds the state of a Blazor component: text fields for its inputs and results, references to a
 * Syncfusion dropdown, list box and popup, and flags plus a cancellation source for tracking work.
 */
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.DropDowns;
using System.Threading;
using System.Windows.Forms;

namespace PririTia.dorviRio;

public partial class PerformanceReport : ComponentBase
{
    const char AssignmentChar = '=';
    const string SetCommand = "set ";
    private string statusMessage;
    private PopupWindow popupWindow;
    private string accountId, locationId, startDate, endDate, metrics, outputCell, formula;
    private SfDropDownList<string, Item> locationDropDown;
    private Item selectedLocation;
    private Syncfusion.Blazor.DropDowns.SfListBox<string[], Item> metricListBox;
    /// <summary>
    /// Stays null until something assigns a source, so code that reads it must check for null
    /// first.
    /// </summary>
    private CancellationTokenSource cancellationSource;
    /// <summary>
    /// The initializer applies only to isCancelled, but isLoading and isRunning also start false as
    /// the default for bool.
    /// </summary>
    private bool isLoading, isRunning, isCancelled = false;
    private string periodOption, groupBy, sheetName, tableName;
    private bool includeHeaders;
    internal string connectionName;
    private string queryText, resultText;
    private bool hasResults;
}
