/*
 * Edits one arrange step across six tabs and turns the user's choices back into command lines. On
 * first render it fills every column list from the current table of the popup registered for this
 * page. It then replays any saved lines onto those lists and controls, and the spinner shows until
 * that finishes. The position and name lists are read back from their list boxes, so drag-and-drop
 * order is what gets saved. OK writes only the tab being shown, hands the lines to the popup and
 * closes it. While one button click is being handled, further clicks other than Cancel are
 * dropped.
 */
using PririTia;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components.Web;
using MouseEventArgs = Microsoft.AspNetCore.Components.Web.MouseEventArgs;

namespace PririTia.Function
{
    /// <summary>
    /// Routable Blazor component that edits one arrange step. It builds its markup by hand.
    /// Settings come in as command lines from the popup registered for this page, and go back
    /// through popup.ResultLines when OK succeeds. StatusText is the header status and also carries
    /// validation and exception messages.
    /// </summary>
    [Route("/function/functionarrange")]
    public class FunctionArrange : ComponentBase
    {
        /// <summary>
        /// Key into raldaDex.OpenPopups. It is computed once in OnInitialized and not read again in
        /// this class.
        /// </summary>
        private string? pageKey;
        /// <summary>
        /// Supplies the current table, the saved step lines and cell picking, and receives
        /// ResultLines on OK. Everything after OnInitialized dereferences it with !, so it must
        /// have been found there.
        /// </summary>
        private PopupWindow? popup;
        /// <summary>
        /// Setting lines take the form SetPrefix + name + Separator + value. Every reader here
        /// takes the value as the text after the first Separator in the line.
        /// </summary>
        private const char Separator = '=';
        private const string SetPrefix = "set ";
        /// <summary>
        /// Default status text. AeKkQj compares StatusText with it to choose the status style, and
        /// each click and each OK set the status back to it before doing any work.
        /// </summary>
        private static string description = "Change the order of the columns in the current table";

        // Table Properties
        public string StatusText { get; set; } = description;
        /// <summary>
        /// Data source of the By Position list box. Each entry is either a "letter (name)" label
        /// from LoadColumns or a renamed entry: the letter, then MessageSeparator, then the new
        /// name.
        /// </summary>
        public ObservableCollection<string> Ae3w1bv { get; set; } = new ObservableCollection<string>();
        /// <summary>
        /// Data source of the By Name list box. It holds plain column names, plus names prefixed
        /// with MessageSeparator for columns the table does not have.
        /// </summary>
        public ObservableCollection<string> AeqKkk { get; set; } = new ObservableCollection<string>();
        private bool optionFlag;
        /// <summary>
        /// Both list box references are captured during rendering and stay null until the boxes
        /// exist. The Get...ListAsync helpers then fall back to the collections, and the delete
        /// methods call RemoveItemAsync on them with !.
        /// </summary>
        private SfListBox<string[], string>? positionListBox;
        private SfListBox<string[], string>? nameListBox;
        // Rename Properties
        private string? renameText;
        // Append Properties
        private bool nameOption;
        private string? appendText;
        // Insert Properties
        private string insertPosition = raldaDex.g[6430];
        /// <summary>
        /// Choices for the inserted value's type, in drop-down order. Aeq8xqx holds the chosen text
        /// and starts at the first entry.
        /// </summary>
        private ObservableCollection<string> insertValueTypes = new ObservableCollection<string>() { raldaDex.g[1229], raldaDex.g[1230], raldaDex.g[1461], raldaDex.g[6390] };
        private string insertValueType = raldaDex.g[1229];
        private bool insertByName = true;
        private string? insertColumn;
        private string? insertColumnName;
        private string? insertValue;
        /// <summary>
        /// Insert target choices. LoadColumns fills it with plain names when AeyV9g is true,
        /// otherwise with "letter (name)" labels.
        /// </summary>
        public ObservableCollection<string> Ae8jB0zj { get; set; } = new ObservableCollection<string>();
        // Delete Properties
        public ObservableCollection<string> AeQKKB { get; set; } = new ObservableCollection<string>();
        /// <summary>
        /// Starts as an empty array rather than null so that BuildCommandsAsync can loop over it
        /// when nothing has been checked.
        /// </summary>
        private string[] deleteSelection = new string[] { };
        private bool deleteByName = true;
        // Sort Properties
        public ObservableCollection<string> Aew3by { get; set; } = new ObservableCollection<string>();
        private string[] sortSelection = new string[] { };
        private string sortType = raldaDex.g[1229];
        private string sortOrder = raldaDex.g[1463];

        /// <summary>
        /// Starts true, so the first render shows the spinner, and OnButtonClickAsync ignores every
        /// click except Cancel until Initialize clears it.
        /// </summary>
        bool isBusy = true;

        internal bool IsBusy
        {
            get => isBusy;
            set
            {
                isBusy = value;
                OnPropertyChanged(nameof(IsBusy));
            }
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged only when a name is present. Every caller in this class passes
        /// nameof explicitly, so CallerMemberName is never what fills it.
        /// </summary>
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string? name = null)
        {
            if (name is not null)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// Lines being edited. It starts as popup.StepLines and is read by LoadCommandsAsync and by
        /// the setting helpers. BuildCommandsAsync replaces it only after a tab has been written
        /// out in full.
        /// </summary>
        private List<string> commands = new List<string>();

        private string? Notes { get; set; }
        /// <summary>
        /// Two-way bound to the tab strip. BuildCommandsAsync uses it to decide which tab's lines
        /// to write, and LoadCommandsAsync sets it from the saved tab marker line.
        /// </summary>
        private int SelectedTab { get; set; }

        /// <summary>
        /// Builds the markup by hand with literal sequence numbers at each call site, so Blazor's
        /// diff can match frames between renders. Each helper opens a region, which lets its own
        /// numbering restart at 0 without clashing with the caller's numbers.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "aewiz-container");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "aewiz-header");
            builder.AddMarkupContent(4, "<div style=\"align-self:center;\"><b>Arrange</b></div>");
            builder.OpenElement(5, "div");
            // AeKkQj is appended to the inline style, so the status look follows StatusText:
            // default, waiting for a cell pick, or anything else, such as a validation or
            // exception message.
            builder.AddAttribute(6, "style", "align-self:center; " + AeKkQj);
            builder.AddContent(7, StatusText);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "aewiz-content");
            builder.AddAttribute(10, "style", "padding:10px;");
            // The spinner is added above the tabs rather than in place of them, so the tabs still
            // render while loading.
            if (IsBusy)
            {
                builder.AddMarkupContent(11, "<div class=\"spinner-border text-primary\" role=\"status\"><span class=\"visually-hidden\">Loading...</span></div>");
            }
            builder.OpenComponent<SfTab>(12);
            builder.AddComponentParameter(13, "SelectedItem", SelectedTab);
            // Keeping SelectedTab current here is what makes OK save the tab the user is looking
            // at.
            builder.AddComponentParameter(14, "SelectedItemChanged", EventCallback.Factory.Create<int>(this, (int value) => { SelectedTab = value; }));
            builder.AddAttribute(15, "ChildContent", (RenderFragment)(tabs =>
            {
                tabs.OpenComponent<TabItems>(0);
                tabs.AddAttribute(1, "ChildContent", (RenderFragment)(items =>
                {
                    // The index passed to each tab equals its SelectedTab value. LoadCommandsAsync
                    // and BuildCommandsAsync use those same values 0 to 5 for the same tabs, so
                    // the order here must not change on its own.
                    AddTab(items, 0, "By Position", BuildPositionTab);
                    AddTab(items, 1, "By Name", BuildNameTab);
                    AddTab(items, 2, "Insert", BuildInsertTab);
                    AddTab(items, 3, "Delete", BuildDeleteTab);
                    AddTab(items, 4, "Sort by Column Name", BuildSortTab);
                    AddTab(items, 5, "MultiRow Records", BuildMultiRowTab);
                }));
                tabs.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "aewiz-footer");
            // The footer tags "Help", "OK" and "Cancel" are compared as literals in
            // OnButtonClickAsync. Every other button tag is matched against raldaDex.g entries
            // there.
            AddButton(builder, 18, "btn btn-secondary", null, null, "Help", "Help", false);
            // Notes is the only text box given a placeholder. When it is non-empty, its text goes
            // into the FUNCTION line and into a separate line that LoadCommandsAsync reads back.
            AddTextBox(builder, 19, Notes, (string value) => { Notes = value; }, () => Notes!, false, "notes");
            builder.AddMarkupContent(20, "<div style>* required</div>");
            AddButton(builder, 21, "btn btn-success", null, null, "OK", "OK", false);
            AddButton(builder, 22, "btn btn-secondary", null, null, "Cancel", "Cancel", false);
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Wraps one SfTab item in a region, so the six calls can share internal sequence numbers 0
        /// to 2. The header text goes in as a TabHeader child, and the tab body goes in as
        /// ContentTemplate.
        /// </summary>
        private void AddTab(RenderTreeBuilder builder, int sequence, string header, RenderFragment content)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<TabItem>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(headerBuilder =>
            {
                headerBuilder.OpenComponent<TabHeader>(0);
                headerBuilder.AddComponentParameter(1, "Text", header);
                headerBuilder.CloseComponent();
            }));
            builder.AddAttribute(2, "ContentTemplate", content);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        private void BuildPositionTab(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "ae-grid");
            builder.AddAttribute(2, "style", "grid-template-columns: 1fr auto;");
            builder.AddMarkupContent(3, "<div class=\"ae-text-green\" style=\"grid-row:1; grid-column:1/span 2;\">Rearrange columns by position, ignoring the column names</div>");
            // The three toolbar tags are passed through to OnButtonClickAsync. The name tab passes
            // a different set, so the same toolbar drives a different list.
            AddListToolbar(builder, 4, "ButtonPositionReverse_Click", "ButtonPositionReset_Click", "ButtonPositionDelete_Click");

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "style", "grid-row:3;grid-column:1/span 2;");
            // The capture stores the rendered list box in positionListBox.
            // DeleteSelectedPositionsAsync and GetPositionListAsync then work on the box itself,
            // not only on Ae3w1bv.
            AddOrderListBox(builder, 7, Ae3w1bv, PositionSelection, (string[] value) => { PositionSelection = value; }, () => PositionSelection!, listBox => { positionListBox = listBox; });
            builder.CloseElement();

            builder.AddMarkupContent(8, "<div style=\"grid-row:4;grid-column:1;\"><b>Rename Selected Column</b></div>");
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "style", "grid-row:5;grid-column:1;");
            // The text typed here is read by RenameSelectedPositionAsync, which clears it only
            // after a rename succeeds.
            AddTextBox(builder, 11, AeJW6g1q, (string value) => { AeJW6g1q = value; }, () => AeJW6g1q!, false);
            builder.CloseElement();
            AddButton(builder, 12, "btn btn-secondary", null, "grid-row:5;grid-column:2;", "ButtonPositionRename_Click", "Rename", false);
            builder.CloseElement();
        }

        private void BuildNameTab(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "ae-grid");
            builder.AddAttribute(2, "style", "grid-template-columns: 1fr auto;");
            builder.AddMarkupContent(3, "<div class=\"ae-text-green\" style=\"grid-row:1; grid-column:1/span 2;\">Arrange specific named-columns into a specific order</div>");
            AddListToolbar(builder, 4, "ButtonNameReverse_Click", "ButtonNameReset_Click", "ButtonNameDelete_Click");

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "style", "grid-row:3;grid-column:1/span 2;");
            AddOrderListBox(builder, 7, AeqKkk, NameSelection, (string[] value) => { NameSelection = value; }, () => NameSelection!, listBox => { nameListBox = listBox; });
            builder.CloseElement();

            builder.AddMarkupContent(8, "<div style=\"grid-row:4;grid-column:1;\"><b>Append New Column</b></div>");
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "style", "grid-row:5;grid-column:1;");
            // The text typed here is read by AppendNameAsync, which clears it only when a
            // non-blank name was added.
            AddTextBox(builder, 11, AeJbV6g, (string value) => { AeJbV6g = value; }, () => AeJbV6g!, false);
            builder.CloseElement();
            AddButton(builder, 12, "btn btn-secondary", null, "grid-row:5;grid-column:2;", "ButtonNameAppend_Click", "Append", false);
            builder.CloseElement();
        }

        private void BuildInsertTab(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "ae-grid");
            builder.AddAttribute(2, "style", "grid-template-columns: 1fr;grid-template-rows: auto auto auto auto auto 1fr;");
            builder.AddMarkupContent(3, "<div style=\"grid-row:1;grid-column:1;align-self:center;color:forestgreen;\">Insert a new column, before or after an existing column selected by name or position (letter)</div>");

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "ae-grid0");
            builder.AddAttribute(6, "style", "grid-row:2;grid-template-columns: auto 1fr auto;");
            builder.AddMarkupContent(7, "<div style=\"grid-column:1;align-self:center;\"><b>New Column Name *</b></div>");
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "style", "grid-column:2;");
            // Required by BuildCommandsAsync on the insert tab. The button next to it fills the
            // box from a picked cell reference, or sets it to null when no reference comes back.
            AddTextBox(builder, 10, AeqzV8y, (string value) => { AeqzV8y = value; }, () => AeqzV8y!, false);
            builder.CloseElement();
            AddButton(builder, 11, "ae-button-cellreference", "cell reference", "grid-column:3;", "TextInsertColumnName_CellRef", null, false);
            builder.CloseElement();

            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "ae-grid0");
            builder.AddAttribute(14, "style", "grid-row:3;grid-column:1;grid-template-columns:auto auto 1fr auto;grid-template-rows:auto");
            builder.AddMarkupContent(15, "<div style=\"grid-row:1;grid-column:1;align-self:center;\"><b>Value</b></div>");
            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "style", "grid-row:1;grid-column:2;");
            // Changing the drop-down sets Aeq8xqx, and the EventCallback re-renders the tab, so
            // the value row below switches layout at once.
            builder.OpenComponent<SfDropDownList<string, string>>(18);
            builder.AddComponentParameter(19, "DataSource", insertValueTypes);
            builder.AddComponentParameter(20, "PopupHeight", "300px");
            builder.AddComponentParameter(21, "Value", Aeq8xqx);
            builder.AddComponentParameter(22, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => { Aeq8xqx = value; }));
            builder.AddComponentParameter(23, "ValueExpression", (Expression<Func<string>>)(() => Aeq8xqx));
            builder.CloseComponent();
            builder.CloseElement();
            // There are three layouts: "Date" shows the value box and a hint, any type other than
            // "Row Number" shows the box alone, and "Row Number" puts two empty cells in the same
            // grid slots. The box is added under sequence 24 or 26, so the diff treats the two box
            // branches as separate.
            if (Aeq8xqx == "Date")
            {
                AddInsertValue(builder, 24);
                builder.AddMarkupContent(25, "<div style=\"grid-row:2;grid-column:3;align-self:center;color:forestgreen;\">Enter now, today, yesterday or a date</div>");
            }
            else if (Aeq8xqx != "Row Number")
            {
                AddInsertValue(builder, 26);
            }
            else
            {
                builder.AddMarkupContent(27, "<div style=\"grid-row:1;grid-column:3;align-self:center;\"></div><div style=\"grid-row:1;grid-column:4;align-self:center;\"></div>");
            }
            builder.CloseElement();

            builder.OpenElement(28, "div");
            builder.AddAttribute(29, "class", "ae-grid0");
            builder.AddAttribute(30, "style", "grid-row:4;grid-template-columns: auto auto 1fr;");
            builder.AddMarkupContent(31, "<div style=\"grid-column:1;align-self:center;\"><b>Insert</b></div>");
            builder.OpenElement(32, "div");
            builder.AddAttribute(33, "style", "grid-column:2;align-self:center;");
            // Both radio buttons share the group name nameof(Aek9zqJ), so choosing one writes
            // "BEFORE" or "AFTER" into Aek9zqJ.
            AddRadioButton(builder, 34, nameof(Aek9zqJ), "BEFORE", "Before selected column", Aek9zqJ, (string value) => { Aek9zqJ = value; }, () => Aek9zqJ);
            builder.CloseElement();
            builder.OpenElement(35, "div");
            builder.AddAttribute(36, "style", "grid-column:3;align-self:center;");
            AddRadioButton(builder, 37, nameof(Aek9zqJ), "AFTER", "After selected column", Aek9zqJ, (string value) => { Aek9zqJ = value; }, () => Aek9zqJ);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(38, "div");
            builder.AddAttribute(39, "class", "ae-grid0");
            builder.AddAttribute(40, "style", "grid-row:5;grid-template-columns: auto 1fr;");
            builder.AddMarkupContent(41, "<div style=\"grid-column:1;align-self:center;\"><b>Select Column</b></div>");
            builder.OpenElement(42, "div");
            builder.AddAttribute(43, "style", "grid-column:2;align-self:center;");
            // Toggling this sets AeyV9g, whose setter calls LoadColumns. That swaps Ae8jB0zj
            // between names and labels, and it also rebuilds the other lists, dropping unsaved
            // reorders on the other tabs.
            AddCheckBox(builder, 44, "By Name", AeyV9g, (bool value) => { AeyV9g = value; }, () => AeyV9g);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(45, "div");
            builder.AddAttribute(46, "style", "grid-row:6;");
            // Single selection mode means AeQ6xq1g holds exactly one entry's text, which
            // BuildCommandsAsync writes as a name or trims to its letter.
            builder.OpenComponent<SfListBox<string, string>>(47);
            builder.AddComponentParameter(48, "DataSource", Ae8jB0zj);
            builder.AddComponentParameter(49, "Height", "250px");
            builder.AddComponentParameter(50, "Value", AeQ6xq1g);
            builder.AddComponentParameter(51, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => { AeQ6xq1g = value; }));
            builder.AddComponentParameter(52, "ValueExpression", (Expression<Func<string>>)(() => AeQ6xq1g!));
            builder.AddAttribute(53, "ChildContent", (RenderFragment)(settings =>
            {
                settings.OpenComponent<ListBoxSelectionSettings>(0);
                settings.AddComponentParameter(1, "Mode", Syncfusion.Blazor.DropDowns.SelectionMode.Single);
                settings.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Both calls pass markEnabled as true, so the value text box's Enabled parameter follows
        /// Aeq1z2vw. The wrapping region lets the box and button keep sequences 0 to 3 under either
        /// caller's sequence.
        /// </summary>
        private void AddInsertValue(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "style", "grid-row:1;grid-column:3;align-self:center;");
            AddTextBox(builder, 2, Ae8q7w6wY, (string value) => { Ae8q7w6wY = value; }, () => Ae8q7w6wY!, true);
            builder.CloseElement();
            AddButton(builder, 3, "ae-button-cellreference", "cell reference", "grid-row:1;grid-column:4;align-self:center;", "TextInsertValue_CellRef", null, true);
            builder.CloseRegion();
        }

        private void BuildDeleteTab(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "ae-grid");
            builder.AddAttribute(2, "style", "grid-template-columns: auto 1fr;grid-template-rows: auto;");
            builder.AddMarkupContent(3, "<div style=\"grid-row:1; grid-column:1/span 2;color:forestgreen;align-self:center;\">Delete the selected columns, selecting by name or position (letter)</div>");
            builder.AddMarkupContent(4, "<div style=\"grid-row:2; grid-column:1;align-self:end;\"><b>Delete Columns</b></div>");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "style", "grid-row:2; grid-column:2;align-self:end;");
            // Toggling sets AeYvk. Its setter calls LoadColumns, which reloads AeQKKB as names or
            // labels, and the existing Ae1kWk selection is not adjusted to match.
            AddCheckBox(builder, 7, "By Name", AeYvk, (bool value) => { AeYvk = value; }, () => AeYvk);
            builder.CloseElement();

            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "style", "grid-row:3; grid-column:1/span 2;");
            // A check list box bound to Ae1kWk. Each checked entry becomes one delete line on OK.
            AddCheckListBox(builder, 10, AeQKKB, Ae1kWk, (string[] value) => { Ae1kWk = value; }, () => Ae1kWk);
            builder.CloseElement();
            builder.CloseElement();
        }

        private void BuildSortTab(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "ae-grid");
            builder.AddAttribute(2, "style", "grid-template-columns: 1fr 1fr;grid-template-rows: auto auto auto 1fr;");
            builder.AddMarkupContent(3, "<div class=\"ae-text-green\" style=\"grid-row:1; grid-column:1/span 2;\">Sort from first selected column to last selected column</div>");

            // Each option's first string is the value stored in Ae6kyz6w or Ae7x8q4zz when that
            // radio button is chosen. The second string is only the visible label.
            AddRadioFieldset(builder, 4, "grid-row:2; grid-column:1;background-color:whitesmoke;", "Sort Type", nameof(Ae6kyz6w), Ae6kyz6w, (string value) => { Ae6kyz6w = value; }, () => Ae6kyz6w,
                ("Text", "Alphabetic Sort"), ("Number", "Numeric Sort"), ("Date", "Date/Time Sort"));
            AddRadioFieldset(builder, 5, "grid-row:2; grid-column:2;background-color:whitesmoke;", "Sort Order", nameof(Ae7x8q4zz), Ae7x8q4zz, (string value) => { Ae7x8q4zz = value; }, () => Ae7x8q4zz,
                ("ASC", "Ascending"), ("DESC", "Descending"));

            builder.AddMarkupContent(6, "<div style=\"grid-row:3; grid-column:1/span 2;align-self:center;\"><b>Select Column Range</b> first selected to last selected (inclusive) will be sorted</div>");
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "style", "grid-row:4; grid-column:1/span 2;");
            // The selected labels, read in the order Ae4jZ6q holds them, each become one sort line
            // carrying the text before the first space.
            AddCheckListBox(builder, 9, Aew3by, Ae4jZ6q, (string[] value) => { Ae4jZ6q = value; }, () => Ae4jZ6q);
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Static text only. Saving this tab writes just the FUNCTION line, the tab marker and the
        /// end line.
        /// </summary>
        private void BuildMultiRowTab(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<div class=\"ae-grid\" style=\"grid-template-columns: 1fr;grid-template-rows: 1fr;\"><div class=\"ae-grid\" style=\"grid-template-columns: auto; grid-template-rows: auto;\"><div style=\"align-self:center;\"><b>Convert Multicolumn to Multirow</b></div><div style=\"color:forestgreen;align-self:center;\">Typically used for hierarchical data downloaded from a connector or is read from JSON files.</div><div style=\"color:forestgreen;align-self:center;\">e.g. Converts columns City, City-1, City-2, City-3 into one City column with 4 rows.</div></div></div>");
        }

        /// <summary>
        /// Three icon buttons share grid row 2 of the list tabs. Their titles are fixed, and only
        /// the tags that route clicks differ between the two tabs.
        /// </summary>
        private void AddListToolbar(RenderTreeBuilder builder, int sequence, string reverseTag, string resetTag, string deleteTag)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "ae-grid0");
            builder.AddAttribute(2, "style", "grid-row:2;grid-column:1/span 2; grid-template-columns:auto 1fr auto auto auto;");
            builder.AddMarkupContent(3, "<div style=\"grid-column:1;\"><b>Arrange Columns</b></div>");
            builder.AddMarkupContent(4, "<div style=\"grid-column:2; justify-self:end; color:forestgreen;\">drag and drop to reorder</div>");
            AddButton(builder, 5, "ae-button-reverse", "reverse", "grid-column:3;align-self:start;", reverseTag, null, true);
            AddButton(builder, 6, "ae-button-undo", "reset", "grid-column:4;align-self:start;", resetTag, null, true);
            AddButton(builder, 7, "ae-button-delete", "delete", "grid-column:5;align-self:start;", deleteTag, null, true);
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Slots 2, 3, 5 and 6 are skipped when their input is null or false. That is allowed,
        /// because sequence numbers only need to rise within the region, not be contiguous. Every
        /// click goes to OnButtonClickAsync with this call's tag.
        /// </summary>
        private void AddButton(RenderTreeBuilder builder, int sequence, string cssClass, string? title, string? style, string tag, string? text, bool markEnabled)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "button");
            builder.AddAttribute(1, "class", cssClass);
            if (title != null)
            {
                builder.AddAttribute(2, "title", title);
            }
            if (style != null)
            {
                builder.AddAttribute(3, "style", style);
            }
            builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnButtonClickAsync(tag)));
            if (markEnabled)
            {
                builder.AddAttribute(5, "IsEnabled", "{Aeq1z2vw}");
            }
            if (text != null)
            {
                builder.AddContent(6, text);
            }
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Value, ValueChanged and ValueExpression together form a two-way binding. setValue writes
        /// the caller's property, and the EventCallback re-renders this component.
        /// </summary>
        private void AddTextBox(RenderTreeBuilder builder, int sequence, string? value, Action<string> setValue, Expression<Func<string>> expression, bool markEnabled, string? placeholder = null)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<SfTextBox>(0);
            if (placeholder != null)
            {
                builder.AddComponentParameter(1, "Placeholder", placeholder);
            }
            if (markEnabled)
            {
                builder.AddComponentParameter(2, "Enabled", Aeq1z2vw);
            }
            builder.AddComponentParameter(3, "Value", value);
            builder.AddComponentParameter(4, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
            builder.AddComponentParameter(5, "ValueExpression", expression);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Drag-and-drop is enabled here, and the box's own data order can then differ from the
        /// collection passed as DataSource. The capture is what lets callers read it back.
        /// </summary>
        private void AddOrderListBox(RenderTreeBuilder builder, int sequence, IEnumerable<string> data, string[]? value, Action<string[]> setValue, Expression<Func<string[]>> expression, Action<SfListBox<string[], string>> capture)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<SfListBox<string[], string>>(0);
            builder.AddComponentParameter(1, "DataSource", data);
            builder.AddComponentParameter(2, "Height", "250px");
            builder.AddComponentParameter(3, "AllowDragAndDrop", true);
            builder.AddComponentParameter(4, "Value", value);
            builder.AddComponentParameter(5, "ValueChanged", EventCallback.Factory.Create<string[]>(this, setValue));
            builder.AddComponentParameter(6, "ValueExpression", expression);
            builder.AddComponentReferenceCapture(7, reference => capture((SfListBox<string[], string>)reference));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// ShowCheckbox is set through a nested ListBoxSelectionSettings child, so selection is by
        /// checkbox and the value is a string array.
        /// </summary>
        private void AddCheckListBox(RenderTreeBuilder builder, int sequence, IEnumerable<string> data, string[] value, Action<string[]> setValue, Expression<Func<string[]>> expression)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<SfListBox<string[], string>>(0);
            builder.AddComponentParameter(1, "DataSource", data);
            builder.AddComponentParameter(2, "Height", "250px");
            builder.AddComponentParameter(3, "Value", value);
            builder.AddComponentParameter(4, "ValueChanged", EventCallback.Factory.Create<string[]>(this, setValue));
            builder.AddComponentParameter(5, "ValueExpression", expression);
            builder.AddAttribute(6, "ChildContent", (RenderFragment)(settings =>
            {
                settings.OpenComponent<ListBoxSelectionSettings>(0);
                settings.AddComponentParameter(1, "ShowCheckbox", true);
                settings.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        private void AddCheckBox(RenderTreeBuilder builder, int sequence, string label, bool value, Action<bool> setValue, Expression<Func<bool>> expression)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<SfCheckBox<bool>>(0);
            builder.AddComponentParameter(1, "Label", label);
            builder.AddComponentParameter(2, "Checked", value);
            builder.AddComponentParameter(3, "CheckedChanged", EventCallback.Factory.Create<bool>(this, setValue));
            builder.AddComponentParameter(4, "CheckedExpression", expression);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        private void AddRadioButton(RenderTreeBuilder builder, int sequence, string name, string value, string label, string current, Action<string> setChecked, Expression<Func<string>> expression)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<SfRadioButton<string>>(0);
            builder.AddComponentParameter(1, "Name", name);
            builder.AddComponentParameter(2, "Value", value);
            builder.AddComponentParameter(3, "Label", label);
            builder.AddComponentParameter(4, "Checked", current);
            builder.AddComponentParameter(5, "CheckedChanged", EventCallback.Factory.Create<string>(this, setChecked));
            builder.AddComponentParameter(6, "CheckedExpression", expression);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Every loop iteration reuses sequences 6 to 8, which is the normal Blazor pattern for
        /// loops. Each option goes in its own grid row: three options fill rows 1, 2 and 3.
        /// </summary>
        private void AddRadioFieldset(RenderTreeBuilder builder, int sequence, string style, string legend, string name, string current, Action<string> setChecked, Expression<Func<string>> expression, params (string Value, string Label)[] options)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "fieldset");
            builder.AddAttribute(1, "style", style);
            builder.AddMarkupContent(2, "<legend><b>" + legend + "</b></legend>");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "ae-grid");
            builder.AddAttribute(5, "style", "grid-template-columns: auto; grid-template-rows: auto;");
            for (int i = 0; i < options.Length; i++)
            {
                builder.OpenElement(6, "div");
                builder.AddAttribute(7, "style", "grid-row:" + (i + 1) + ";");
                AddRadioButton(builder, 8, name, options[i].Value, options[i].Label, current, setChecked, expression);
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// pageKey is the current URI with its base part replaced by raldaDex.g[59]. Without a
        /// popup under that key, popup stays null, and LoadColumns then throws inside Initialize,
        /// whose message shows in the status.
        /// </summary>
        protected override void OnInitialized()
        {
            pageKey = Navigation.Uri.Replace(Navigation.BaseUri, raldaDex.g[59]);
            if (raldaDex.OpenPopups.ContainsKey(pageKey))
            {
                popup = raldaDex.OpenPopups[pageKey];
                // commands now holds popup.StepLines. Without a popup it keeps the empty list it
                // was given, and Initialize stops at LoadColumns.
                commands = popup.StepLines;
            }
        }

        /// <summary>
        /// Loading waits until after the first render, so the spinner paints before the column read
        /// and line replay run.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender == true)
            {
                try
                {
                    await Initialize();
                }
                catch (Exception e)
                {
                    // Any exception escaping Initialize closes the window. A requested
                    // cancellation is reported with raldaDex.g[48] instead of the exception text.
                    if (raldaDex.Ae5vj1jK.ScopeSource != null && raldaDex.Ae5vj1jK.ScopeSource.IsCancellationRequested == true)
                    {
                        raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[48]);
                    }
                    else
                    {
                        raldaDex.Ae5vj1jK.AeJ3y3jJ("!Exception " + raldaDex.g[325] + raldaDex.MessageSeparator + e?.Message);
                    }
                    await popup!.FinishPage();  // close the window
                }
            }
        }

        /// <summary>
        /// LoadColumns must run before LoadCommandsAsync, because the replay matches saved lines
        /// against the freshly filled lists. With no saved lines the By Position tab is chosen. An
        /// exception from either step stops the rest of the load and is written to the status, and
        /// IsBusy is still cleared.
        /// </summary>
        private async Task Initialize()
        {
            IsBusy = true;

            try
            {
                LoadColumns();

                if (commands != null && commands.Count > 0)
                {
                    await LoadCommandsAsync();
                }
                else
                {
                    SelectedTab = 0;
                }
            }
            catch (Exception e)
            {
                if (StatusText is not null)
                {
                    StatusText = "!Exception " + e?.Message;
                }
            }

            // This awaits raldaDex.Ae6k6q7zK only when raldaDex.Ae8xbQZ is false. The same guard
            // appears before most list reads and at the end of each click.
            if (raldaDex.Ae8xbQZ == false) { await raldaDex.Ae6k6q7zK; }

            IsBusy = false;
            // OnAfterRenderAsync is a lifecycle method, not an event handler, so nothing
            // re-renders on its own. Without this call the spinner would stay and the loaded
            // values would not show.
            StateHasChanged();
        }

        /// <summary>
        /// Each non-empty line is tested against the prefixes in the order written, ignoring case.
        /// Only the first matching branch runs, and lines matching none are skipped. Delete and
        /// sort selections are gathered after the loop from set lines through GetSettings.
        /// </summary>
        private async Task LoadCommandsAsync()
        {
            // Used only by the name-order branch, to tell names that exist in the current table
            // from names that do not.
            var columns = popup!.OpeningPane.NamedTables["ᴁ Current Table"].ColumnNames;
            foreach (string line in commands)
            {
                if (String.IsNullOrEmpty(line))
                {
                    continue;
                }

                if (line.StartsWith(raldaDex.g[4872], StringComparison.OrdinalIgnoreCase))
                {
                    Notes = line.Substring(line.IndexOf(Separator) + 1);
                }
                else if (line.StartsWith(raldaDex.g[6377], StringComparison.OrdinalIgnoreCase))
                {
                    // Tab marker lines only set SelectedTab, so the last marker in the lines
                    // decides which tab opens.
                    SelectedTab = 0;
                }
                else if (line.StartsWith(raldaDex.g[6378], StringComparison.OrdinalIgnoreCase))
                {
                    SelectedTab = 1;
                    // Clears the table's own names, so the name-order lines that follow rebuild
                    // the list in saved order only.
                    AeqKkk.Clear();
                }
                else if (line.StartsWith(raldaDex.g[6379], StringComparison.OrdinalIgnoreCase))
                {
                    SelectedTab = 2;
                }
                else if (line.StartsWith(raldaDex.g[6380], StringComparison.OrdinalIgnoreCase))
                {
                    SelectedTab = 3;
                }
                else if (line.StartsWith(raldaDex.g[6381], StringComparison.OrdinalIgnoreCase))
                {
                    SelectedTab = 4;
                }
                else if (line.StartsWith(raldaDex.g[6382], StringComparison.OrdinalIgnoreCase))
                {
                    SelectedTab = 5;
                }
                else if (line.StartsWith(raldaDex.g[6383], StringComparison.OrdinalIgnoreCase))
                {
                    // rename a column shown by position
                    string value = line.Substring(line.IndexOf(Separator) + 1);
                    // The value is split at its first space: "B Units" gives column "B" and new
                    // name "Units". A value with no space makes IndexOf return -1, Substring
                    // throws, and the load ends with the message in the status.
                    string column = value.Substring(0, value.IndexOf(' '));
                    string newName = value.Substring(value.IndexOf(' ') + 1);
                    bool found = false;
                    // Entries are matched by the text before their first space, so "B (Qty)" is
                    // found for column "B".
                    for (int x = 0; x < Ae3w1bv.Count; x++)
                    {
                        if (column == Ae3w1bv[x].Split(' ')[0])
                        {
                            // Rebuilt in the same letter + MessageSeparator + name form that
                            // RenameSelectedPositionAsync produces and BuildCommandsAsync
                            // recognises as a rename.
                            Ae3w1bv[x] = column + raldaDex.MessageSeparator + newName;
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        Ae3w1bv.Add(column + raldaDex.MessageSeparator + newName);
                    }
                }
                else if (line.StartsWith(raldaDex.g[6384], StringComparison.OrdinalIgnoreCase))
                {
                    // column order by position
                    string[] order = (line.Substring(line.IndexOf(Separator) + 1) ?? string.Empty).Split(',');
                    // A snapshot is taken before clearing, so the saved order can pull existing
                    // entries back out. For example, with the table A, B, C and the saved order
                    // "C,A", the list becomes the C and A entries, and B is dropped.
                    string[] existing = Ae3w1bv.ToArray();
                    Ae3w1bv.Clear();
                    foreach (string column in order)
                    {
                        bool found = false;
                        foreach (string item in existing)
                        {
                            if (item.Split(' ')[0] == column)
                            {
                                Ae3w1bv.Add(item);
                                found = true;
                                break;
                            }
                        }
                        if (!found)
                        {
                            // A saved letter missing from the snapshot is shown as, for example,
                            // "D (~)". Its letter still survives a later save, because
                            // BuildCommandsAsync keeps only the text before the space.
                            Ae3w1bv.Add(column + " (~)");
                        }
                    }
                }
                else if (line.StartsWith(raldaDex.g[6385], StringComparison.OrdinalIgnoreCase))
                {
                    // column order by name
                    string name = line.Substring(line.IndexOf(Separator) + 1);
                    bool found = false;
                    // Only names in the current table are added plain. Any other saved name gets
                    // the MessageSeparator prefix, the same form AppendNameAsync gives a new column, and
                    // BuildCommandsAsync strips it again on save.
                    foreach (int key in columns.Keys)
                    {
                        if (name == columns[key])
                        {
                            found = true;
                            AeqKkk.Add(name);
                            break;
                        }
                    }
                    if (!found)
                    {
                        AeqKkk.Add(raldaDex.MessageSeparator + name);
                    }
                }
                else if (line.StartsWith(raldaDex.g[6386], StringComparison.OrdinalIgnoreCase))
                {
                    // Presence of this line alone sets the flag, and BuildCommandsAsync writes the
                    // line back only while the flag is true.
                    AeQqQG = true;
                }
                else if (line.StartsWith(raldaDex.g[6387], StringComparison.OrdinalIgnoreCase))
                {
                    // Both insert text fields are restored verbatim from the text after the first
                    // Separator.
                    AeqzV8y = line.Substring(line.IndexOf(Separator) + 1);
                }
                else if (line.StartsWith(raldaDex.g[6388], StringComparison.OrdinalIgnoreCase))
                {
                    Ae8q7w6wY = line.Substring(line.IndexOf(Separator) + 1);
                }
                else if (line.StartsWith(raldaDex.g[6389], StringComparison.OrdinalIgnoreCase))
                {
                    string type = line.Substring(line.IndexOf(Separator) + 1);
                    // Maps a saved type token to its drop-down text. An unknown token falls back
                    // to raldaDex.g[1229], which is also the initial choice.
                    if (type == raldaDex.g[665])
                    {
                        Aeq8xqx = raldaDex.g[1230];
                    }
                    else if (type == raldaDex.g[666])
                    {
                        Aeq8xqx = raldaDex.g[1461];
                    }
                    else if (type == raldaDex.g[664])
                    {
                        Aeq8xqx = raldaDex.g[6390];
                    }
                    else
                    {
                        Aeq8xqx = raldaDex.g[1229];
                    }
                }
                else if (line.StartsWith(raldaDex.g[6391], StringComparison.OrdinalIgnoreCase))
                {
                    // Only one insert position is ever written. Without this line Aek9zqJ keeps
                    // its initial raldaDex.g[6430].
                    Aek9zqJ = raldaDex.g[6392];
                }
                else if (line.StartsWith(raldaDex.g[6393], StringComparison.OrdinalIgnoreCase))
                {
                    // Sets by-name mode first. The setter reloads the lists only if the mode was
                    // off, so Ae8jB0zj holds plain names before the lookup. A name not in the
                    // table is added, so it can still show as selected.
                    AeyV9g = true;
                    string name = line.Substring(line.IndexOf(Separator) + 1);
                    bool found = false;
                    foreach (string item in Ae8jB0zj)
                    {
                        if (name == item)
                        {
                            found = true;
                            AeQ6xq1g = item;
                            break;
                        }
                    }
                    if (!found)
                    {
                        Ae8jB0zj.Add(name);
                        AeQ6xq1g = name;
                    }
                }
                else if (line.StartsWith(raldaDex.g[6394], StringComparison.OrdinalIgnoreCase))
                {
                    // Turning by-name mode off triggers LoadColumns, which puts Ae8jB0zj into
                    // label form before the letter lookup. For example, "C" matches "C (City)",
                    // and an unknown "Q" is added as "Q (~)".
                    AeyV9g = false;
                    string column = line.Substring(line.IndexOf(Separator) + 1);
                    bool found = false;
                    foreach (string item in Ae8jB0zj)
                    {
                        if (column == item.Split(' ')[0])
                        {
                            found = true;
                            AeQ6xq1g = item;
                            break;
                        }
                    }
                    if (!found)
                    {
                        string missing = column + " (~)";
                        Ae8jB0zj.Add(missing);
                        AeQ6xq1g = missing;
                    }
                }
                else if (line.StartsWith(raldaDex.g[6395], StringComparison.OrdinalIgnoreCase))
                {
                    // The three sort type lines map directly to the three radio values. With none
                    // present, Ae6kyz6w keeps its initial raldaDex.g[1229].
                    Ae6kyz6w = raldaDex.g[1229];
                }
                else if (line.StartsWith(raldaDex.g[6396], StringComparison.OrdinalIgnoreCase))
                {
                    Ae6kyz6w = raldaDex.g[1230];
                }
                else if (line.StartsWith(raldaDex.g[6397], StringComparison.OrdinalIgnoreCase))
                {
                    Ae6kyz6w = raldaDex.g[1461];
                }
                else if (line.StartsWith(raldaDex.g[6398], StringComparison.OrdinalIgnoreCase))
                {
                    // Only descending order is saved; without this line, Ae7x8q4zz keeps its
                    // initial raldaDex.g[1463].
                    Ae7x8q4zz = raldaDex.g[5057];
                }
            }

            // Delete selection
            List<string> deleteNames = GetSettings(raldaDex.g[655]);
            List<string> deleteColumns = GetSettings(raldaDex.g[656]);
            if (deleteNames.Count > 0)
            {
                AeYvk = true;
                foreach (string name in deleteNames)
                {
                    bool found = false;
                    foreach (string item in AeQKKB)
                    {
                        if (item == name)
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        AeQKKB.Add(name);
                    }
                }
                Ae1kWk = deleteNames.ToArray();
            }
            else if (deleteColumns.Count > 0)
            {
                // Setting AeYvk to false reloads AeQKKB as labels, so each saved letter can be
                // matched to its label. For example, "B" selects "B (Qty)", and an unknown letter
                // is added with " (~)".
                AeYvk = false;
                List<string> selected = new List<string>();
                foreach (string column in deleteColumns)
                {
                    bool found = false;
                    foreach (string item in AeQKKB)
                    {
                        if (item.Split(' ')[0] == column)
                        {
                            found = true;
                            selected.Add(item);
                            break;
                        }
                    }
                    if (!found)
                    {
                        string missing = column + " (~)";
                        AeQKKB.Add(missing);
                        selected.Add(missing);
                    }
                }
                Ae1kWk = selected.ToArray();
            }

            // Sort selection
            List<string> sortColumns = GetSettings(raldaDex.g[591]);
            List<string> sortSelected = new List<string>();
            if (sortColumns.Count > 0)
            {
                foreach (string column in sortColumns)
                {
                    bool found = false;
                    foreach (string item in Aew3by)
                    {
                        if (item.Split(' ')[0] == column)
                        {
                            found = true;
                            sortSelected.Add(item);
                            break;
                        }
                    }
                    if (!found)
                    {
                        string missing = column + " (~)";
                        Aew3by.Add(missing);
                        sortSelected.Add(missing);
                    }
                }
                Ae4jZ6q = sortSelected.ToArray();
            }

            if (raldaDex.Ae8xbQZ == false) { await raldaDex.Ae6k6q7zK; }
        }

        /// <summary>
        /// Rebuilds commands for the tab that is showing. It returns false when a required insert
        /// field is empty or the tab index is unknown; commands is then left as it was and the
        /// message is in StatusText. Otherwise every set starts with a FUNCTION line and ends with
        /// raldaDex.g[1251].
        /// </summary>
        private async Task<bool> BuildCommandsAsync()
        {
            // Clearing the status first means a message from an earlier failed OK does not linger
            // once this attempt succeeds.
            StatusText = description;

            List<string> lines = new List<string>();
            if (SelectedTab == 0)
            {
                if (String.IsNullOrEmpty(Notes) == false)
                {
                    // With notes, the FUNCTION line carries them, and a separate line keeps them
                    // so LoadCommandsAsync can put them back in the Notes box. The same pair is
                    // written on every tab.
                    lines.Add("FUNCTION " + raldaDex.g[6399] + Notes);
                    lines.Add(raldaDex.g[4872] + Notes);
                }
                else
                {
                    lines.Add("FUNCTION " + raldaDex.g[6400]);
                }
                lines.Add(raldaDex.g[6377]);

                // The list is read from the list box, so drag-and-drop order and deletions made
                // there are what get saved.
                List<string> positions = await GetPositionListAsync();
                StringBuilder order = new StringBuilder();
                foreach (string s in positions)
                {
                    if (String.IsNullOrEmpty(s) == false && s.Contains(raldaDex.MessageSeparator))
                    {
                        // A renamed entry is written as its letter, a space, and the text after
                        // the MessageSeparator marker. LoadCommandsAsync splits this form at the first
                        // space. The +3 skips the marker, so this and the Substring(3) in the name
                        // tab both rely on MessageSeparator being three characters long.
                        string rename = raldaDex.g[6383] + s.Split(' ')[0] + " " + s.Substring(s.IndexOf(raldaDex.MessageSeparator) + 3);
                        lines.Add(rename);
                    }
                    if (order.Length > 0)
                    {
                        order.Append(',');
                    }
                    // Only the text before the first space is kept: the entries "B (Qty)" and "A
                    // (Name)" give the line ending "B,A".
                    order.Append(s.Split(' ')[0]);
                }
                lines.Add(raldaDex.g[6384] + order.ToString());
            }
            else if (SelectedTab == 1)
            {
                if (String.IsNullOrEmpty(Notes) == false)
                {
                    lines.Add("FUNCTION " + raldaDex.g[6399] + Notes);
                    lines.Add(raldaDex.g[4872] + Notes);
                }
                else
                {
                    lines.Add("FUNCTION " + raldaDex.g[6401]);
                }
                lines.Add(raldaDex.g[6378]);
                foreach (string s in await GetNameListAsync())
                {
                    // Names that carry the MessageSeparator marker lose it here, so the saved line
                    // holds the bare name. LoadCommandsAsync adds the marker back when the name is
                    // not in the table.
                    if (String.IsNullOrEmpty(s) == false && s.StartsWith(raldaDex.MessageSeparator) == true)
                    {
                        lines.Add(raldaDex.g[6385] + s.Substring(3));
                    }
                    else
                    {
                        lines.Add(raldaDex.g[6385] + s);
                    }
                }
                if (AeQqQG == true)
                {
                    lines.Add(raldaDex.g[6386]);
                }
            }
            else if (SelectedTab == 2)
            {
                if (String.IsNullOrEmpty(Notes) == false)
                {
                    lines.Add("FUNCTION " + raldaDex.g[6402] + Notes);
                    lines.Add(raldaDex.g[4872] + Notes);
                }
                else
                {
                    lines.Add("FUNCTION " + raldaDex.g[6403]);
                }
                lines.Add(raldaDex.g[6379]);

                // Fields are validated in this order: new column name, then value (skipped for
                // type raldaDex.g[6390]), then target column. The first empty one stops OK with
                // its own message.
                if (String.IsNullOrEmpty(AeqzV8y))
                {
                    StatusText = raldaDex.g[6404];
                    return false;
                }

                // The required fields are checked in the order the lines are written, so an early
                // return leaves commands unchanged even though some lines are already in the list.
                lines.Add(raldaDex.g[6387] + AeqzV8y);
                if (Aeq8xqx == raldaDex.g[6390])
                {
                    lines.Add(raldaDex.g[6405]);
                }
                else
                {
                    if (string.IsNullOrEmpty(Ae8q7w6wY))
                    {
                        StatusText = raldaDex.g[6406];
                        return false;
                    }

                    lines.Add(raldaDex.g[6388] + Ae8q7w6wY);
                    // A type line is written only for the three types tested here. Any other type,
                    // apart from raldaDex.g[6390], writes none, and loading then falls back to
                    // raldaDex.g[1229].
                    if (Aeq8xqx == raldaDex.g[1229])
                    {
                        lines.Add(raldaDex.g[6407]);
                    }
                    else if (Aeq8xqx == raldaDex.g[1230])
                    {
                        lines.Add(raldaDex.g[6408]);
                    }
                    else if (Aeq8xqx == raldaDex.g[1461])
                    {
                        lines.Add(raldaDex.g[6409]);
                    }
                }

                // Only raldaDex.g[6392] writes a position line; any other value is left to the
                // default on loading.
                if (Aek9zqJ == raldaDex.g[6392])
                {
                    lines.Add(raldaDex.g[6410]);
                }

                // The target column is checked last, so an empty name or value is reported before
                // a missing target.
                if (string.IsNullOrEmpty(AeQ6xq1g))
                {
                    StatusText = raldaDex.g[6411];
                    return false;
                }
                if (AeyV9g == true)
                {
                    lines.Add(raldaDex.g[6393] + AeQ6xq1g);
                }
                else
                {
                    // In position mode only the letter is saved: "C (City)" gives "C".
                    string[] parts = AeQ6xq1g.Split(' ');
                    lines.Add(raldaDex.g[6394] + parts[0]);
                }
            }
            else if (SelectedTab == 3)
            {
                if (String.IsNullOrEmpty(Notes) == false)
                {
                    lines.Add("FUNCTION " + raldaDex.g[6412] + Notes);
                    lines.Add(raldaDex.g[4872] + Notes);
                }
                else
                {
                    lines.Add("FUNCTION " + raldaDex.g[6413]);
                }
                lines.Add(raldaDex.g[6380]);
                // With nothing checked, the delete tab saves only its FUNCTION line, its marker
                // and the end line.
                foreach (string s in Ae1kWk)
                {
                    if (AeYvk == true)
                    {
                        lines.Add(raldaDex.g[6414] + s);
                    }
                    else
                    {
                        lines.Add(raldaDex.g[6415] + s.Split(' ')[0]);
                    }
                }

            }
            else if (SelectedTab == 4)
            {
                if (String.IsNullOrEmpty(Notes) == false)
                {
                    lines.Add("FUNCTION " + raldaDex.g[6416] + Notes);
                    lines.Add(raldaDex.g[4872] + Notes);
                }
                else
                {
                    lines.Add("FUNCTION " + raldaDex.g[6417]);
                }
                lines.Add(raldaDex.g[6381]);
                if (Ae6kyz6w == raldaDex.g[1229])
                {
                    lines.Add(raldaDex.g[6395]);
                }
                else if (Ae6kyz6w == raldaDex.g[1230])
                {
                    lines.Add(raldaDex.g[6396]);
                }
                else if (Ae6kyz6w == raldaDex.g[1461])
                {
                    lines.Add(raldaDex.g[6397]);
                }
                // Each selected label contributes its letter, in the order Ae4jZ6q holds them. The
                // "ZZZ (LastColumn)" entry contributes "ZZZ".
                foreach (string s in Ae4jZ6q)
                {
                    lines.Add(raldaDex.g[6313] + s.Split(' ')[0]);
                }
                if (Ae7x8q4zz == raldaDex.g[5057])
                {
                    lines.Add(raldaDex.g[6398]);
                }
            }
            else if (SelectedTab == 5)
            {
                if (String.IsNullOrEmpty(Notes) == false)
                {
                    lines.Add("FUNCTION " + raldaDex.g[6399] + Notes);
                    lines.Add(raldaDex.g[4872] + Notes);
                }
                else
                {
                    lines.Add("FUNCTION " + raldaDex.g[6418]);
                }
                lines.Add(raldaDex.g[6382]);
            }
            else
            {
                return false;
            }
            // Every tab that gets this far ends with the same closing line. commands is replaced
            // only here, after any validation has passed.
            lines.Add(raldaDex.g[1251]);
            commands = lines;

            return true;
        }

        /// <summary>
        /// Handles every button. Cancel closes at once, even while busy. Any other tag that matches
        /// no branch does nothing beyond the busy cycle and re-render.
        /// </summary>
        private async Task OnButtonClickAsync(object tag)
        {
            if (tag.Equals("Cancel"))
            {
                await popup!.FinishPage();
                return;
            }

            // A second click during a running action is dropped instead of queued.
            if (IsBusy) { return; }

            StatusText = description;
            IsBusy = true;
            // Rendering, then yielding for 50 ms, gives the spinner and the reset status time to
            // show before the work starts.
            await InvokeAsync(StateHasChanged);
            await Task.Delay(50);

            if (raldaDex.Ae8xbQZ == false) { await raldaDex.Ae6k6q7zK; }

            try
            {
                try
                {
                    // The scope is built from popup.AebQxk, and its AebQxk is what the cell-pick
                    // calls receive, so a cancellation there ends a pending pick.
                    using (CancelScope scope = new CancelScope(popup!.AebQxk))
                    {
                        string? action = tag as string;
                        if (action!.Equals("Help"))
                        {
                            string page = raldaDex.g[6419];
                            // The help page name comes from raldaDex.g[6419], with raldaDex.Aevjqx
                            // appended.
                            raldaDex.OpenUrl("https://help.vendor.example/function/" + page + raldaDex.Aevjqx);
                        }
                        else if (action.Equals("OK"))
                        {
                            // When this is false, the window stays open, and StatusText already
                            // holds the reason.
                            var ready = await BuildCommandsAsync();
                            if (ready == true)      // unless previous user facing condition prevented ok; process
                            {
                                popup.ResultLines = commands;
                                await popup.FinishPage();
                            }
                        }
                        else if (action.Equals(raldaDex.g[6420]))
                        {
                            await DeleteSelectedPositionsAsync();
                        }
                        else if (action.Equals(raldaDex.g[6421]))
                        {
                            await RenameSelectedPositionAsync();
                        }
                        else if (action.Equals(raldaDex.g[6422]))
                        {
                            await ReversePositionsAsync();
                        }
                        else if (action.Equals(raldaDex.g[6423]))
                        {
                            ResetPositions();
                        }
                        else if (action.Equals(raldaDex.g[6424]))
                        {
                            await DeleteSelectedNamesAsync();
                        }
                        else if (action.Equals(raldaDex.g[6425]))
                        {
                            await ReverseNamesAsync();
                        }
                        else if (action.Equals(raldaDex.g[6426]))
                        {
                            ResetNames();
                        }
                        else if (action.Equals(raldaDex.g[6427]))
                        {
                            await AppendNameAsync();
                        }
                        else if (action.Equals(raldaDex.g[6428]))
                        {
                            // A cancelled or rejected pick returns null and so clears the field
                            // rather than leaving its old text.
                            string? cell = await GetCellReferenceAsync(scope.AebQxk);
                            AeqzV8y = cell;
                        }
                        else if (action.Equals(raldaDex.g[6429]))
                        {
                            string? cell = await GetCellReferenceAsync(scope.AebQxk);
                            Ae8q7w6wY = cell;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Action errors are shown in the status and the window stays open. This
                    // differs from errors during loading, which close it.
                    if (StatusText is not null)
                    {
                        StatusText = "!Exception " + ex?.Message;
                    }
                }
            }
            finally
            {
                // Runs after every path, including OK after FinishPage and any exception, so
                // IsBusy is always cleared and the page re-renders.
                if (raldaDex.Ae8xbQZ == false) { await raldaDex.Ae6k6q7zK; }

                IsBusy = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Returns null at once if the token is already cancelled. Otherwise it shows the waiting
        /// status, which also switches the AeKkQj style, while the popup picks a cell, then
        /// restores the earlier status.
        /// </summary>
        private async Task<string?> GetCellReferenceAsync(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested == true)
            {
                return null;
            }

            string? cell = null;

            var savedStatus = StatusText;
            StatusText = "...WAITING FOR MAIN WINDOW ACTION...";
            var reference = await popup!.PickCellAddress(false, cts);
            // Only a non-empty reference that contains "!" is accepted. Anything else gives null.
            if (String.IsNullOrEmpty(reference) == false && reference.Contains("!"))
            {
                cell = reference;
            }
            StatusText = savedStatus;

            return cell;
        }

        public bool Aeq5kx9b(object tag)
        {
            return true;
        }

        /// <summary>
        /// Rebuilds every column list from the current table, which is why each reset and each
        /// by-name toggle also discards reorders on the other tabs. For example, a key that
        /// IndexToLetters turns into "B", with the name "Qty", gives the label "B (Qty)" and the
        /// name "Qty".
        /// </summary>
        private void LoadColumns()
        {
            // Display All Columns
            Ae3w1bv.Clear();
            AeqKkk.Clear();
            Aew3by.Clear();

            // To Delete
            AeQKKB.Clear();

            // To Insert
            Ae8jB0zj.Clear();

            var columns = popup!.OpeningPane.NamedTables["ᴁ Current Table"]!.ColumnNames;
            // The sentinel is added only to the sort list, after all the real columns.
            string lastColumn = "ZZZ (LastColumn)";
            foreach (int i in columns.Keys)
            {
                columns.TryGetValue(i, out string? name);
                // A blank column name is shown as "~", so labels such as "C (~)" still hold a
                // letter and a space for the split-by-space lookups.
                if (String.IsNullOrEmpty(name)) { name = "~"; }
                string label = raldaDex.IndexToLetters(i) + " (" + name + ")";
                Ae3w1bv.Add(label);
                AeqKkk.Add(name);

                Aew3by.Add(label);

                // AeYvk and AeyV9g are read at fill time, so their setters must change the flag
                // before calling LoadColumns, as they do.
                if (AeYvk == true)
                {
                    AeQKKB.Add(name);
                }
                else
                {
                    AeQKKB.Add(label);
                }

                if (AeyV9g == true)
                {
                    Ae8jB0zj.Add(name);
                }
                else
                {
                    Ae8jB0zj.Add(label);
                }
            }
            Aew3by.Add(lastColumn);
        }

        /// <summary>
        /// Removes the selected entries through the list box and then copies the box's remaining
        /// data back into Ae3w1bv, so the collection matches what is shown, including any drag
        /// order.
        /// </summary>
        private async Task DeleteSelectedPositionsAsync()
        {
            if (raldaDex.Ae8xbQZ == false) { await raldaDex.Ae6k6q7zK; }

            if (PositionSelection == null) { return; }

            List<string> selected = PositionSelection.ToList();
            await positionListBox!.RemoveItemAsync(selected);

            List<string> remaining = await GetPositionListAsync();
            if (remaining != null)
            {
                Ae3w1bv.Clear();
                foreach (string s in remaining)
                {
                    Ae3w1bv.Add(s);
                }
            }
        }

        /// <summary>
        /// Inserting each entry at the front reverses the order: A, B, C becomes C, B, A. The order
        /// is read from the list box first, so drag moves are kept.
        /// </summary>
        private async Task ReversePositionsAsync()
        {
            List<string> positions = await GetPositionListAsync();
            Ae3w1bv.Clear();
            foreach (string s in positions)
            {
                Ae3w1bv.Insert(0, s);
            }
        }

        /// <summary>
        /// This reloads all column lists, not just the position list. Saved selections in Ae1kWk
        /// and Ae4jZ6q are left as they are.
        /// </summary>
        private void ResetPositions()
        {
            LoadColumns();
        }

        /// <summary>
        /// Gives every selected entry the same new name, keeping its letter: "B (Qty)" with "Units"
        /// becomes "B" + MessageSeparator + "Units". A blank or whitespace-only name changes nothing, and the
        /// text box keeps its text.
        /// </summary>
        private async Task RenameSelectedPositionAsync()
        {
            // The positions are read before the name check, but the collection is cleared only
            // after a non-blank name is found, so a blank name leaves the list untouched.
            if (PositionSelection == null) { return; }

            List<string> positions = await GetPositionListAsync();

            // Get columns to be renamed
            var selected = PositionSelection.ToList();

            // Get new name
            string? newName = AeJW6g1q?.Trim();
            if (String.IsNullOrEmpty(newName)) { return; }

            // Add new names to display names
            Ae3w1bv.Clear();
            foreach (string s in positions)
            {
                // Matching is by exact entry text, so every selected entry gets the same new name.
                if (selected.Contains(s))
                {
                    string renamed = s.Split(' ')[0] + raldaDex.MessageSeparator + newName;
                    Ae3w1bv.Add(renamed);
                }
                else
                {
                    Ae3w1bv.Add(s);
                }
            }

            // Clearing the box marks success. A failed rename leaves the typed text in place.
            AeJW6g1q = string.Empty;
        }

        /// <summary>
        /// Same flow as DeleteSelectedPositionsAsync, but on the name list box and AeqKkk.
        /// </summary>
        private async Task DeleteSelectedNamesAsync()
        {
            if (raldaDex.Ae8xbQZ == false) { await raldaDex.Ae6k6q7zK; }

            if (NameSelection == null) { return; }

            List<string> selected = NameSelection.ToList();
            await nameListBox!.RemoveItemAsync(selected);

            List<string> remaining = await GetNameListAsync();
            if (remaining != null)
            {
                AeqKkk.Clear();
                foreach (string s in remaining)
                {
                    AeqKkk.Add(s);
                }
            }
        }

        /// <summary>
        /// Reverses the order shown in the name list box: A, B, C becomes C, B, A.
        /// </summary>
        private async Task ReverseNamesAsync()
        {
            if (raldaDex.Ae8xbQZ == false) { await raldaDex.Ae6k6q7zK; }

            string[] items = (await GetNameListAsync()).ToArray();
            AeqKkk.Clear();
            for (int i = items.Length - 1; i >= 0; i--)
            {
                AeqKkk.Add(items[i]);
            }
        }

        /// <summary>
        /// Like ResetPositions, this reloads every column list.
        /// </summary>
        private void ResetNames()
        {
            LoadColumns();
        }

        /// <summary>
        /// Resyncs from the list box so the drag order is kept, then adds the trimmed name at the
        /// end with the MessageSeparator prefix that marks a column the table lacks. Blank input changes
        /// nothing.
        /// </summary>
        private async Task AppendNameAsync()
        {
            if (raldaDex.Ae8xbQZ == false) { await raldaDex.Ae6k6q7zK; }

            List<string> names = await GetNameListAsync();
            string? newName = AeJbV6g?.Trim();
            if (String.IsNullOrEmpty(newName) == false)
            {
                AeqKkk.Clear();
                foreach (string s in names)
                {
                    AeqKkk.Add(s);
                }
                AeqKkk.Add(raldaDex.MessageSeparator + newName);
                AeJbV6g = string.Empty;
            }
        }

        /// <summary>
        /// True if any line starts with SetPrefix + name + Separator. The test is case-sensitive,
        /// so a differently cased name does not match.
        /// </summary>
        internal bool HasSetting(string name)
        {
            foreach (string s in commands)
            {
                if (string.IsNullOrEmpty(s) == false && s.StartsWith(SetPrefix + name + Separator) == true)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The first matching line decides, and it is true only if that line ends with
        /// raldaDex.g[175]. An absent name gives false.
        /// </summary>
        internal bool GetSettingFlag(string name)
        {
            foreach (string s in commands)
            {
                if (string.IsNullOrEmpty(s) == false && s.StartsWith(SetPrefix + name + Separator) == true)
                {
                    // present - return answer
                    if (s.EndsWith(raldaDex.g[175]) == true)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }

            //not present - return default
            return false;
        }

        /// <summary>
        /// Returns the text after the first Separator in the first matching line, which may be
        /// empty. Returns null when no line matches.
        /// </summary>
        internal string? GetSetting(string name)
        {
            foreach (string s in commands)
            {
                if (string.IsNullOrEmpty(s) == false && s.StartsWith(SetPrefix + name + Separator) == true)
                {
                    // present - return answer
                    int index = s.IndexOf(Separator);
                    return s.Substring(index + 1);
                }
            }
            // not present - return default
            return null;
        }

        /// <summary>
        /// Collects every matching value in line order. For example, the lines "set X=A" and "set
        /// X=B" give A and B for name X. With no match the list is empty, never null.
        /// </summary>
        internal List<string> GetSettings(string name)
        {
            List<string> result = new List<string>();
            foreach (string s in commands)
            {
                if (string.IsNullOrEmpty(s) == false && s.StartsWith(SetPrefix + name + Separator) == true)
                {
                    // present - return answer
                    int index = s.IndexOf(Separator);
                    result.Add(s.Substring(index + 1));
                }
            }

            // not present - return default
            return result;
        }

        /// <summary>
        /// The first matching line decides. Its value must be exactly in the form yyyy-MM-dd under
        /// the invariant culture. A value that fails to parse, or no matching line, gives the
        /// current local time.
        /// </summary>
        internal DateTime GetSettingDate(string name)
        {
            DateTime result = DateTime.Now;
            foreach (string s in commands)
            {
                if (string.IsNullOrEmpty(s) == false && s.StartsWith(SetPrefix + name + Separator) == true)
                {
                    // present - return answer
                    int index = s.IndexOf(Separator);
                    string value = s.Substring(index + 1);
                    if (DateTime.TryParseExact(value, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime parsed) == true)
                    {
                        result = parsed;
                        break;
                    }
                    else
                    {
                        result = DateTime.Now;
                        break;
                    }
                }
            }

            // not present - return default
            return result;
        }

        /// <summary>
        /// Chooses the status style from StatusText: raldaDex.g[4806] for the default,
        /// raldaDex.g[4807] while waiting for a cell pick, and raldaDex.g[4808] for any other text,
        /// which covers validation and exception messages.
        /// </summary>
        public string AeKkQj
        {
            get
            {
                if (StatusText == description)
                {
                    return raldaDex.g[4806];
                }
                else if (StatusText == "...WAITING FOR MAIN WINDOW ACTION...")
                {
                    return raldaDex.g[4807];
                }
                else
                {
                    return raldaDex.g[4808];
                }
            }
        }

        public bool Aeq4kxq
        {
            get => optionFlag;
            set
            {
                if (optionFlag != value)
                {
                    optionFlag = value;
                    OnPropertyChanged(nameof(Aeq4kxq));
                }
            }
        }
        private string[]? PositionSelection { get; set; }

        /// <summary>
        /// Backs the rename text box. The notification fires only when the text actually changes.
        /// </summary>
        public string? AeJW6g1q   // Value
        {
            get
            {
                return renameText;
            }

            set
            {
                if (renameText != value)
                {
                    renameText = value;
                    OnPropertyChanged(nameof(AeJW6g1q));
                }
            }
        }

        private string[]? NameSelection { get; set; }
        /// <summary>
        /// Restored as true when its marker line is present. BuildCommandsAsync writes the marker
        /// only while it is true.
        /// </summary>
        public bool AeQqQG
        {
            get
            {
                return nameOption;
            }

            set
            {
                if (nameOption != value)
                {
                    nameOption = value;
                    OnPropertyChanged(nameof(AeQqQG));
                }
            }
        }

        /// <summary>
        /// Unlike the other properties, this one raises no notification. The bound text box still
        /// re-renders through its EventCallback.
        /// </summary>
        public string? AeJbV6g
        {
            get
            {
                return appendText;
            }

            set
            {
                appendText = value;
            }
        }

        /// <summary>
        /// Aek9zqJ, Aeq8xqx, Ae4jZ6q, Ae6kyz6w and Ae7x8q4zz notify on every set, even when the
        /// value is unchanged.
        /// </summary>
        public string Aek9zqJ
        {
            get
            {
                return insertPosition;
            }

            set
            {
                insertPosition = value;
                OnPropertyChanged(nameof(Aek9zqJ));
            }
        }

        public string Aeq8xqx
        {
            get
            {
                return insertValueType;
            }

            set
            {
                insertValueType = value;
                OnPropertyChanged(nameof(Aeq8xqx));
            }
        }

        /// <summary>
        /// False only for raldaDex.g[6390], the insert type that saves no value.
        /// </summary>
        public bool Aeq1z2vw
        {
            get
            {
                return Aeq8xqx != raldaDex.g[6390];
            }
        }

        /// <summary>
        /// Only an actual change reloads the lists. LoadCommandsAsync relies on this to put
        /// Ae8jB0zj into the form its lookup needs.
        /// </summary>
        public bool AeyV9g
        {
            get
            {
                return insertByName;
            }

            set
            {
                if (insertByName != value)
                {
                    insertByName = value;
                    OnPropertyChanged(nameof(AeyV9g));
                    LoadColumns();
                }
            }
        }

        public string? AeQ6xq1g
        {
            get
            {
                return insertColumn;
            }

            set
            {
                if (insertColumn != value)
                {
                    insertColumn = value;
                    OnPropertyChanged(nameof(AeQ6xq1g));
                }
            }
        }

        public string? AeqzV8y
        {
            get
            {
                return insertColumnName;
            }

            set
            {
                if (insertColumnName != value)
                {
                    insertColumnName = value;
                    OnPropertyChanged(nameof(AeqzV8y));
                }
            }
        }

        public string? Ae8q7w6wY
        {
            get
            {
                return insertValue;
            }

            set
            {
                if (insertValue != value)
                {
                    insertValue = value;
                    OnPropertyChanged(nameof(Ae8q7w6wY));
                }
            }
        }

        /// <summary>
        /// The comparison is by array reference, so any new array from the list box counts as a
        /// change, even with the same contents.
        /// </summary>
        public string[] Ae1kWk
        {
            get
            {
                return deleteSelection;
            }
            set
            {
                if (deleteSelection != value)
                {
                    deleteSelection = value;
                    OnPropertyChanged(nameof(Ae1kWk));
                }
            }
        }

        /// <summary>
        /// Like AeyV9g, a real change here calls LoadColumns, so AeQKKB switches between names and
        /// labels.
        /// </summary>
        public bool AeYvk
        {
            get
            {
                return deleteByName;
            }

            set
            {
                if (deleteByName != value)
                {
                    deleteByName = value;
                    OnPropertyChanged(nameof(AeYvk));
                    LoadColumns();
                }
            }
        }

        /// <summary>
        /// Written by the sort list box and by LoadCommandsAsync. Entries are labels, and only
        /// their text before the first space is saved.
        /// </summary>
        public string[] Ae4jZ6q
        {
            get
            {
                return sortSelection;
            }

            set
            {
                sortSelection = value;
                OnPropertyChanged(nameof(Ae4jZ6q));
            }
        }

        public string Ae6kyz6w
        {
            get
            {
                return sortType;
            }

            set
            {
                sortType = value;
                OnPropertyChanged(nameof(Ae6kyz6w));
            }
        }

        public string Ae7x8q4zz
        {
            get
            {
                return sortOrder;
            }

            set
            {
                sortOrder = value;
                OnPropertyChanged(nameof(Ae7x8q4zz));
            }
        }

        /// <summary>
        /// Provided by Blazor dependency injection before OnInitialized runs, where it supplies Uri
        /// and BaseUri for pageKey.
        /// </summary>
        [Inject]
        private NavigationManager Navigation { get; set; }

        /// <summary>
        /// Returns the list box's current data when the box has been captured, which reflects
        /// drag-and-drop and removals. Null data becomes an empty list. Before capture it returns a
        /// copy of Ae3w1bv.
        /// </summary>
        private async Task<List<string>> GetPositionListAsync()
        {
            // Check Data Changed and returned in SfListBox
            if (raldaDex.Ae8xbQZ == false) { await raldaDex.Ae6k6q7zK; }

            List<string> names = Ae3w1bv.ToList();
            if (positionListBox != null)
            {
                var data = positionListBox.GetDataList();
                data ??= new List<string>();

                names = data.ToList();
            }
            return names;
        }
        /// <summary>
        /// Same approach as GetPositionListAsync, applied to the name list box and AeqKkk.
        /// </summary>
        private async Task<List<string>> GetNameListAsync()
        {
            // Check Data Changed and returned in SfListBox
            if (raldaDex.Ae8xbQZ == false) { await raldaDex.Ae6k6q7zK; }

            List<string> names = AeqKkk.ToList();
            if (nameListBox != null)
            {
                var data = nameListBox.GetDataList();
                data ??= new List<string>();

                names = data.ToList();
            }
            return names;
        }
    }
}
