    /*
     * Declares the state of a Blazor component split across partial class files: two text
     * constants, string fields for report settings, paths, status and debug text, flags, a
     * cancellation token source, and references to Syncfusion list boxes and a drop-down list.
     */
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Web;
    using Syncfusion.Blazor.DropDowns;
    using System.Runtime.ExceptionServices;
    using System.Text.Json;

    namespace PririTia.talnoTra
    {
        public partial class Reports : ComponentBase
        {
            private const char EqualsSign = '=';
            /// <summary>
            /// The trailing space is part of the prefix, so it differs from the bare word followed
            /// by any other character.
            /// </summary>
            private const string SetPrefix = "set ";

            private string connectorName;
            private PopupWindow popupWindow;
            private string accountId;
            private string workbookFolder;
            private string customerId;
            private string reportPath;
            private string dateFrom;
            private string dateTo;
            private string aggregation;
            private string reportType;
            private string columnsText;
            private string filterText;
            private string sheetName;
            private string startCell;
            private Item selectedReportItem;
            /// <summary>
            /// The first type argument is the value type, an array of strings, so the list box's
            /// value holds several selections, while the items are of type Item.
            /// </summary>
            private SfListBox<string[], Item> reportsListBox;
            /// <summary>
            /// Unlike the list boxes, this drop-down's value type is a single string.
            /// </summary>
            private SfDropDownList<string, Item> aggregationDropDown;
            private Item selectedColumnItem;
            private SfListBox<string[], Item> columnsListBox;
            private bool useDefaultOutput;
            private bool outputIsFolder;
            private bool isRunning;
            private string debugReports;
            private string debugReportsOut;
            private string debugMode;
            private string pathValue;
            private string statusMessage;
            private string errorMessage;
            private string settingsKey;
            private string storageKey;
            private string outputFileName;
            private System.Threading.CancellationTokenSource cancellationTokenSource;
            private bool isCancelled;
            private string progressText;
            private string resultText;
            private bool hasResults;
            private bool isLoaded;

            /// <summary>
            /// Protected, unlike the other fields, so derived classes can read and set it.
            /// </summary>
            protected string outputPath;
            /// <summary>
            /// Fields with no access modifier are private by default.
            /// </summary>
            SfListBox<string[], string> availableFieldsListBox;
            string[] selectedFields;
            string selectedField;
            SfListBox<string[], string> chosenFieldsListBox;
            string[] chosenFields;
            string chosenField;
            string fieldFilter;
        }
    }
