/*
 * Holds the state of the AdsReports Blazor component: references to Syncfusion drop-down and
 * list-box controls with their selected items, report parameters, query and result text, option
 * flags, status and log text, and a cancellation source. Every field starts at its language
 * default (null for references and strings, false for flags) until other code assigns it.
 */
namespace PririTia.brabeBex
{
    using Microsoft.AspNetCore.Components;
    using Syncfusion.Blazor.DropDowns;

    public partial class AdsReports : ComponentBase
    {
        private string headerText;
        private PopupWindow popupWindow;
        private string userName;
        private string accountName;
        private string resourceName;
        private string startDate;
        private string endDate;
        private string reportType;
        private string queryName;
        /// <summary>
        /// Null until assigned; a CancellationTokenSource hands out tokens that all observe a
        /// single cancel request.
        /// </summary>
        private System.Threading.CancellationTokenSource cancellationSource;
        private string errorMessage;

        // accounts
        private SfDropDownList<string, Item> accountsDropDown;
        private Item selectedAccount;
        /// <summary>
        /// The value type is string[], so the list box's value is an array of strings rather than
        /// one string.
        /// </summary>
        private SfListBox<string[], Item> accountsListBox;

        // resources
        private SfDropDownList<string, Item> resourcesDropDown;
        private Item selectedResource;
        private SfListBox<string[], Item> resourcesListBox;

        // attributes
        private bool includeAttributes;
        private bool includeSegments;
        private bool includeMetrics;

        // query and result properties
        private string queryText;
        private string resultText;
        private string fileName; // file name

        // options
        private string optionsText;
        private bool optionsEnabled;

        /// <summary>
        /// Protected, unlike the private fields, so derived components can also reach it.
        /// </summary>
        protected string displayText;

        private SfListBox<string[], string> queryFilesListBox;
        private string[] queryFiles;

        // ads files
        private string defaultQuery;    // default query

        private string selectedQuery;    // selected query

        // status
        private SfListBox<string[], string> statusListBox;

        private string[] statusItems;

        private string selectedFile;  // selected file

        private string newQueryFilePath;   // full path name of new query file

        private bool isNewQueryFile;

        // high-level status display
        private string statusDisplay;

        // log file output
        private string logOutput;

        private bool canStart;

        private const char AssignmentChar = '=';
        /// <summary>
        /// Includes a trailing space, so its length is four characters.
        /// </summary>
        private const string SetPrefix = "set ";   // ok for files to start with 'set'
    }
}
