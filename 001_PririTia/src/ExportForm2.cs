/*
 * Shows an Excel dialog where the user picks a data source and then chooses which of the cache
 * entry's columns to use, along with six option check boxes. Sources are either entries from the
 * ConfigParser or worksheet names stored in its variables. Choosing a source fills the column list
 * with those cache columns whose names also occur in that source, which is either another entry or
 * a ColumnParser built from a worksheet's used range. OK turns the choices into a list of prefixed
 * argument strings that GetFunction returns, and RestoreOptions replays such a list to preset the
 * controls. Late-bound Excel calls go through dynamic call sites that are created on first use and
 * cached in static nested classes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using ExcelDna.Integration;
using Microsoft.CSharp.RuntimeBinder;
using Excel = Microsoft.Office.Interop.Excel;
namespace PririTia
{
    internal class ExportForm2 : Form
    {
        /// <summary>
        /// Excel Application taken from ExcelDna in the constructor; FindWorksheetData walks its
        /// active workbook.
        /// </summary>
        internal object app;
        /// <summary>
        /// The ConfigParser passed to the constructor, stored as object and cast back at each use.
        /// </summary>
        private object config;
        /// <summary>
        /// Result handed out by GetFunction: null until RestoreOptions sets it to an empty list or
        /// BuildFunction fills it.
        /// </summary>
        private List<string> functionArgs;
        private object workbookName;
        private object sheetName;
        /// <summary>
        /// Column positions gathered by RestoreOptions and applied once its selection item is
        /// reached; SourceComboBox_SelectedIndexChanged clears the list whenever a new source
        /// loads.
        /// </summary>
        private List<int> selectedColumnIndices;
        private object components;
        /// <summary>
        /// Control fields are typed as object; the static helpers below cast each one back to its
        /// WinForms type, so passing the wrong control throws InvalidCastException.
        /// </summary>
        private object tabPage;
        private object sourceComboBox;
        private object okButton;
        private object helpButton;
        private object cancelButton;
        private object tabControl;
        private object columnsListBox;
        private object headerCheckBox;
        private object rowsCheckBox;
        private object idsCheckBox;
        private object chainingCheckBox;
        private object headerPanel;
        private object headerLabel;
        private object titleLabel;
        private object columnsLabel;
        private object sourceLabel;
        private object descriptionLabel;
        private object rightOptionCheckBox;
        private object leftOptionCheckBox;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ExportForm2(ConfigParser parser, List<string> options)
        {
            // The cast fails at runtime unless ExcelDna is hosting this add-in inside Excel.
            app = (Excel.Application)ExcelDnaUtil.Application;
            selectedColumnIndices = new List<int>();
            InitializeComponent();
            // Overrides the height that InitializeComponent derives from its client size.
            Height = 449;
            workbookName = ((Excel._Application)app).ActiveWorkbook.Name;
            // Call sites are built once and kept in static fields, so every later instance reuses
            // the same binders.
            if (ToStringCallSites.ToStringSite == null)
                ToStringCallSites.ToStringSite = CallSite<Func<CallSite, object, string>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.Convert(CSharpBinderFlags.None, typeof(string), typeof(ExportForm2)));
            if (ToStringCallSites.MemberLookupSite == null)
                ToStringCallSites.MemberLookupSite = CallSite<Func<CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(CSharpBinderFlags.None, Runtime2.RuntimeNames.GetString(12928), typeof(ExportForm2), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            // Reads a member of the active sheet through late binding, with the member name
            // resolved from a runtime string, and converts the result to string; the binder throws
            // if the member is missing.
            sheetName = ToStringCallSites.ToStringSite.Target(ToStringCallSites.ToStringSite, ToStringCallSites.MemberLookupSite.Target(ToStringCallSites.MemberLookupSite, (object)((Excel._Application)app).ActiveSheet));
            config = parser;
            // Clears the accept button that InitializeComponent assigned, so pressing Enter no
            // longer clicks OK and only an actual click runs BuildFunction.
            AcceptButton = null;
            // The combo box must be filled before RestoreOptions or the SelectedIndex assignment,
            // because both of them look up its items.
            LoadSheetList();
            // Setting index 0 raises SelectedIndexChanged, which fills the column list; this needs
            // at least one combo item, since an empty ObjectCollection rejects index 0.
            if (options != null)
                RestoreOptions(options);
            else
                ((ListControl)sourceComboBox).SelectedIndex = 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal List<string> GetFunction()
        {
            // Returns null only when the form was built without options and OK never succeeded;
            // after RestoreOptions with no later OK it returns an empty list.
            return functionArgs;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Button_Click(object sender, EventArgs e)
        {
            // Each of the three buttons gets a Tag in InitializeComponent equal to its text, so
            // dispatch works by comparing that text against the message table.
            var tag = GetControlTag((Control)sender).ToString();
            // The Cancel branch closes the form; Cancel also carries DialogResult.Cancel, so the
            // result the caller sees is Cancel.
            if (StringEquals(tag, AnalyticsPanel.Messages[709]))
                CloseForm(this);
            else if (StringEquals(tag, AnalyticsPanel.Messages[724]))
                ShowControl(new ExportRequest(AnalyticsPanel.Messages[1801], (string)((ConfigParser)config).ExportStatus));
            else if (StringEquals(tag, AnalyticsPanel.Messages[726]))
                BuildFunction();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void LoadSheetList()
        {
            // Clearing the items also resets the selected index to -1, so the next assignment of
            // any index raises SelectedIndexChanged.
            ClearComboItems(GetComboItems(sourceComboBox));
            foreach (var key in ((ConfigParser)config).Entries.Keys)
            {
                // The cache entry is what every source is compared against, so it is never offered
                // as a source.
                if (StringEquals(key, raldaDex.CacheKey))
                    continue;
                // The prefix on each entry name is how SourceComboBox_SelectedIndexChanged and
                // BuildFunction tell entries from worksheets later.
                AddComboItem(GetComboItems(sourceComboBox), ConcatStrings(AnalyticsPanel.Messages[727], key));
            }
            // Worksheet names are listed only when the parser's variables hold the
            // raldaDex.SheetNamesKey list, and they follow all entries in the combo box.
            if (((ConfigParser)config)._variables.ContainsKey(raldaDex.SheetNamesKey))
            {
                foreach (var sheet in (List<string>)((ConfigParser)config)._variables[raldaDex.SheetNamesKey])
                    AddComboItem(GetComboItems(sourceComboBox), ConcatStrings(AnalyticsPanel.Messages[728], sheet));
            }
            RefreshControl(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BuildFunction()
        {
            // With no column selected, the method returns without setting DialogResult, so the
            // form stays open and functionArgs keeps its previous value.
            if (GetSelectedCount(GetSelectedItems(columnsListBox)) == 0)
                return;
            functionArgs = new List<string>();
            // The first argument carries the full combo text, source prefix included.
            functionArgs.Add((string)ConcatStrings(AnalyticsPanel.Messages[1802], GetControlText(sourceComboBox)));
            var text = (string)GetControlText(sourceComboBox);
            // The second argument swaps the display prefix for the argument prefix; for example, a
            // combo text of Messages[727] plus "Sales" becomes Messages[730] plus "Sales".
            if (StringStartsWith(text, AnalyticsPanel.Messages[727]))
                functionArgs.Add((string)ConcatStrings(AnalyticsPanel.Messages[730], SubstringFrom(text, GetStringLength(AnalyticsPanel.Messages[727]))));
            else if (StringStartsWith(text, AnalyticsPanel.Messages[728]))
                functionArgs.Add((string)ConcatStrings(AnalyticsPanel.Messages[731], SubstringFrom(text, GetStringLength(AnalyticsPanel.Messages[728]))));

            // Columns are emitted in list order, not in the order the user clicked them.
            foreach (var item in (ListBox.SelectedObjectCollection)GetSelectedItems(columnsListBox))
            {
                functionArgs.Add((string)ConcatStrings(AnalyticsPanel.Messages[873], item.ToString()));
            }

            // Flags are appended in a fixed order (chaining, ids, rows, header, left, right), and
            // only the checked ones are added.
            if (IsChecked(chainingCheckBox))
                functionArgs.Add(AnalyticsPanel.Messages[1803]);

            if (IsChecked(idsCheckBox))
                functionArgs.Add(AnalyticsPanel.Messages[1804]);

            if (IsChecked(rowsCheckBox))
                functionArgs.Add(AnalyticsPanel.Messages[1003]);

            if (IsChecked(headerCheckBox))
                functionArgs.Add(AnalyticsPanel.Messages[1004]);

            if (IsChecked(leftOptionCheckBox))
                functionArgs.Add(AnalyticsPanel.Messages[1001]);

            if (IsChecked(rightOptionCheckBox))
                functionArgs.Add(AnalyticsPanel.Messages[1002]);

            // A fixed closing item always ends the list.
            functionArgs.Add(AnalyticsPanel.Messages[1805]);
            // Setting DialogResult closes the form when it was opened with ShowDialog, and the
            // caller then reads functionArgs through GetFunction.
            SetDialogResult(this, DialogResult.OK);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RestoreOptions(List<string> options)
        {
            // Starts a fresh index list so indices from an earlier restore are not selected again.
            selectedColumnIndices = new List<int>();
            // Item order matters: a source item selects a combo entry and, through
            // SelectedIndexChanged, clears the collected indices, so column items must follow the
            // source item and the selection item must follow the columns.
            foreach (var item in options)
            {
                // The else-if chain tests prefixes case-insensitively, and the first prefix that
                // matches decides how the item is handled.
                if (item.StartsWith(AnalyticsPanel.Messages[730], StringComparison.OrdinalIgnoreCase))
                {
                    // The value is the text after the first Messages[157]; the +1 skips exactly
                    // one character, and if the separator is absent IndexOf returns -1, so the
                    // whole item is used.
                    var entryName = item.Substring(item.IndexOf(AnalyticsPanel.Messages[157]) + 1);
                    for (var index = 0; index < ((ComboBox)sourceComboBox).Items.Count; ++index)
                    {
                        // The comparison is exact and case-sensitive; if no combo item matches,
                        // the selection is left unchanged and later column items may find an empty
                        // list.
                        if (((ComboBox)sourceComboBox).Items[index].ToString() == AnalyticsPanel.Messages[727] + entryName)
                        {
                            ((ListControl)sourceComboBox).SelectedIndex = index;
                            break;
                        }
                    }
                }
                else if (item.StartsWith(AnalyticsPanel.Messages[731], StringComparison.OrdinalIgnoreCase))
                {
                    // The same steps as for entries, but matching against the worksheet display
                    // prefix.
                    var sheet = item.Substring(item.IndexOf(AnalyticsPanel.Messages[157]) + 1);
                    for (var index = 0; index < ((ComboBox)sourceComboBox).Items.Count; ++index)
                    {
                        if (((ComboBox)sourceComboBox).Items[index].ToString() == AnalyticsPanel.Messages[728] + sheet)
                        {
                            ((ListControl)sourceComboBox).SelectedIndex = index;
                            break;
                        }
                    }
                }
                else if (item.StartsWith(AnalyticsPanel.Messages[873], StringComparison.OrdinalIgnoreCase))
                {
                    // Columns are looked up in the list as it stands right now, so they resolve
                    // only against the columns loaded by an earlier source item; a column that is
                    // not found is ignored.
                    var column = item.Substring(item.IndexOf(AnalyticsPanel.Messages[157]) + 1);
                    for (var index = 0; index < ((ListBox)columnsListBox).Items.Count; ++index)
                    {
                        var listItem = ((ListBox)columnsListBox).Items[index].ToString();
                        if (listItem.Equals(column))
                        {
                            selectedColumnIndices.Add(index);
                            break;
                        }
                    }
                }
                else if (item.StartsWith(AnalyticsPanel.Messages[1803], StringComparison.OrdinalIgnoreCase))
                {
                    ((CheckBox)chainingCheckBox).Checked = true;
                }
                else if (item.StartsWith(AnalyticsPanel.Messages[1804], StringComparison.OrdinalIgnoreCase))
                {
                    ((CheckBox)idsCheckBox).Checked = true;
                }
                else if (item.StartsWith(AnalyticsPanel.Messages[1003], StringComparison.OrdinalIgnoreCase))
                {
                    ((CheckBox)rowsCheckBox).Checked = true;
                }
                else if (item.StartsWith(AnalyticsPanel.Messages[1004], StringComparison.OrdinalIgnoreCase))
                {
                    ((CheckBox)headerCheckBox).Checked = true;
                }
                else if (item.StartsWith(AnalyticsPanel.Messages[1001], StringComparison.OrdinalIgnoreCase))
                {
                    ((CheckBox)leftOptionCheckBox).Checked = true;
                }
                else if (item.StartsWith(AnalyticsPanel.Messages[1002], StringComparison.OrdinalIgnoreCase))
                {
                    ((CheckBox)rightOptionCheckBox).Checked = true;
                }
                else if (item.StartsWith(AnalyticsPanel.Messages[65], StringComparison.OrdinalIgnoreCase))
                {
                    // Selections are applied only when this item is reached; columns listed after
                    // it are not selected unless another such item follows.
                    foreach (var index in selectedColumnIndices)
                    {
                        ((ListBox)columnsListBox).SetSelected(index, true);
                    }
                }
            }
            // Leaves an empty, non-null result until OK builds a real one.
            functionArgs = new List<string>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ColumnParser FindWorksheetData(string name)
        {
            // Searches the workbook that is active now, which can differ from the one active when
            // the form opened.
            foreach (Excel.Worksheet worksheet in ((Excel._Application)app).ActiveWorkbook.Worksheets)
            {
                // Sheet names are compared ordinally and case-sensitively, and the search returns
                // on the first match.
                if (!StringValueEquals(worksheet.Name, name))
                    continue;

                Excel.Range usedRange = worksheet.UsedRange;
                // An empty used range yields null, a single cell a scalar, and a larger range a
                // two-dimensional object array.
                object value = usedRange.get_Value(Missing.Value);

                if (ExportCallSites.IsTrueSite == null)
                    ExportCallSites.IsTrueSite = CallSite<Func<CallSite, object, bool>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.UnaryOperation(CSharpBinderFlags.None, ExpressionType.IsTrue, GetTypeFromHandle(typeof(ExportForm2).TypeHandle), new[] { (CSharpArgumentInfo)CreateArgumentInfo(CSharpArgumentInfoFlags.None, null) }));
                if (ExportCallSites.EqualsSite == null)
                    ExportCallSites.EqualsSite = CallSite<Func<CallSite, object, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Equal, GetTypeFromHandle(typeof(ExportForm2).TypeHandle), new[] { (CSharpArgumentInfo)CreateArgumentInfo(CSharpArgumentInfoFlags.None, null), (CSharpArgumentInfo)CreateArgumentInfo(CSharpArgumentInfoFlags.Constant, null) }));
                // Dynamic equality against null; the result stays dynamic and is tested through
                // ConditionSite.
                object isEmpty = ExportCallSites.EqualsSite.Target(ExportCallSites.EqualsSite, value, null);
                if (ExportCallSites.ConditionSite == null)
                    ExportCallSites.ConditionSite = CallSite<Func<CallSite, object, bool>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.UnaryOperation(CSharpBinderFlags.None, ExpressionType.IsTrue, GetTypeFromHandle(typeof(ExportForm2).TypeHandle), new[] { (CSharpArgumentInfo)CreateArgumentInfo(CSharpArgumentInfoFlags.None, null) }));

                object condition;
                // Short-circuit OR: the second operand is evaluated only when the value is not
                // null, so no member is ever looked up on null.
                if (!ExportCallSites.ConditionSite.Target(ExportCallSites.ConditionSite, isEmpty))
                {
                    if (ExportCallSites.OrSite == null)
                        ExportCallSites.OrSite = CallSite<Func<CallSite, object, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.BinaryOperation(CSharpBinderFlags.BinaryOperationLogical, ExpressionType.Or, GetTypeFromHandle(typeof(ExportForm2).TypeHandle), new[] { (CSharpArgumentInfo)CreateArgumentInfo(CSharpArgumentInfoFlags.None, null), (CSharpArgumentInfo)CreateArgumentInfo(CSharpArgumentInfoFlags.None, null) }));
                    if (ExportCallSites.NotSite == null)
                        ExportCallSites.NotSite = CallSite<Func<CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.UnaryOperation(CSharpBinderFlags.None, ExpressionType.Not, GetTypeFromHandle(typeof(ExportForm2).TypeHandle), new[] { (CSharpArgumentInfo)CreateArgumentInfo(CSharpArgumentInfoFlags.None, null) }));
                    if (ExportCallSites.ItemLookupSite == null)
                        ExportCallSites.ItemLookupSite = CallSite<Func<CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(CSharpBinderFlags.None, Runtime2.RuntimeNames.GetString(12940), GetTypeFromHandle(typeof(ExportForm2).TypeHandle), new[] { (CSharpArgumentInfo)CreateArgumentInfo(CSharpArgumentInfoFlags.None, null) }));
                    if (ExportCallSites.InvokeSite == null)
                        ExportCallSites.InvokeSite = CallSite<Func<CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.InvokeMember(CSharpBinderFlags.None, Runtime2.RuntimeNames.GetString(12958), null, GetTypeFromHandle(typeof(ExportForm2).TypeHandle), new[] { (CSharpArgumentInfo)CreateArgumentInfo(CSharpArgumentInfoFlags.None, null) }));
                    // The second operand negates a member, named by a runtime string, that is read
                    // from the result of a method, also named at runtime, invoked on the range
                    // value.
                    condition = ExportCallSites.OrSite.Target(ExportCallSites.OrSite, isEmpty,
                        ExportCallSites.NotSite.Target(ExportCallSites.NotSite,
                            ExportCallSites.ItemLookupSite.Target(ExportCallSites.ItemLookupSite,
                                ExportCallSites.InvokeSite.Target(ExportCallSites.InvokeSite, value))));
                }
                else
                {
                    condition = isEmpty;
                }

                // Returns null for an empty range or when the member test fails, which leaves the
                // caller's column list empty.
                if (ExportCallSites.IsTrueSite.Target(ExportCallSites.IsTrueSite, condition))
                    return null;

                if (ExportCallSites.ConstructSite == null)
                    ExportCallSites.ConstructSite = CallSite<Func<CallSite, Type, object, bool, ColumnParser>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.InvokeConstructor(CSharpBinderFlags.None, GetTypeFromHandle(typeof(ExportForm2).TypeHandle), new[] { (CSharpArgumentInfo)CreateArgumentInfo(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsStaticType, null), (CSharpArgumentInfo)CreateArgumentInfo(CSharpArgumentInfoFlags.None, null), (CSharpArgumentInfo)CreateArgumentInfo(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null) }));
                // The binder picks the ColumnParser constructor at runtime from the range value
                // and the constant true.
                return ExportCallSites.ConstructSite.Target(ExportCallSites.ConstructSite, GetTypeFromHandle(typeof(ColumnParser).TypeHandle), value, true);
            }
            // Reached only when no worksheet in the active workbook has the requested name.
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SourceComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Entries must contain raldaDex.CacheKey. Every source is compared against this entry,
            // which is why LoadSheetList leaves it out of the list.
            var cacheEntry = ((ConfigParser)config).Entries[raldaDex.CacheKey];
            // Clearing first means a source that cannot be resolved leaves the list empty instead
            // of stale.
            ClearListItems(GetListItems(columnsListBox));
            var cacheColumns = cacheEntry.GetColumns();
            var text = (string)GetControlText(sourceComboBox);
            ColumnParser source = null;

            // An entry source is looked up by its name after the display prefix is removed, while
            // a worksheet source is parsed live from Excel.
            if (StringStartsWith(text, AnalyticsPanel.Messages[727]))
                source = ((ConfigParser)config).Entries[(string)SubstringFrom(text, GetStringLength(AnalyticsPanel.Messages[727]))];
            else if (StringStartsWith(text, AnalyticsPanel.Messages[728]))
                source = FindWorksheetData((string)SubstringFrom(text, GetStringLength(AnalyticsPanel.Messages[728])));

            // An early return here skips clearing selectedColumnIndices.
            if (source == null)
                return;

            var sourceColumns = source.GetColumns();
            // Keeps cache columns in cache key order, adding each one whose name matches any
            // source column; with cache columns Date, Price, Qty and source columns Qty, Date, the
            // list shows Date then Qty. A cache name that occurs twice is listed twice.
            foreach (var key in cacheColumns.Keys)
            {
                foreach (var sourceKey in sourceColumns.Keys)
                {
                    if (StringValueEquals(cacheColumns[key], sourceColumns[sourceKey]))
                    {
                        AddListItem(GetListItems(columnsListBox), cacheColumns[key]);
                        break;
                    }
                }
            }
            // Any indices gathered before this point refer to the old list, so they are dropped.
            ClearSelectedIndices(selectedColumnIndices);
            RefreshControl(columnsListBox);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ColumnsListBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            // DrawItem can fire with index -1 when the list has no items, and there is no text to
            // draw then.
            if (GetItemIndex(e) < 0)
                return;

            // XOR removes the Selected bit, and the new arguments carry yellow as back color, so
            // DrawBackground paints selected rows yellow instead of the system highlight.
            if ((GetItemState(e) & DrawItemState.Selected) == DrawItemState.Selected)
            {
                e = new DrawItemEventArgs((Graphics)GetDrawGraphics(e),
                                  (Font)GetDrawFont(e),
                                  GetDrawBounds(e),
                                  GetItemIndex(e),
                                  GetItemState(e) ^ DrawItemState.Selected,
                                  GetDrawForeColor(e),
                                  GetHighlightColor());
            }

            DrawItemBackground(e);
            // The list uses OwnerDrawFixed, so nothing shows unless this handler draws the item
            // text.
            var text = GetListItemAt(GetListItems(columnsListBox), GetItemIndex(e)).ToString();
            // Text is drawn in black in every state, so it stays readable on both yellow and
            // white.
            DrawItemText(GetDrawGraphics(e),
                              text,
                              GetDrawFont(e),
                              GetBlackBrush(),
                              ToRectangleF(GetDrawBounds(e)),
                              GetDefaultStringFormat());
            // Keeps the keyboard focus cue, which owner drawing would otherwise leave out.
            DrawFocusRectangle(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExportForm2_Shown(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SourceComboBox_DropDown(object sender, EventArgs e)
        {
            var comboBox = (ComboBox)sender;
            // Starts from the current drop-down width, so the drop-down can widen but never
            // shrinks.
            var width = GetDropDownWidth(comboBox);
            var graphics = (Graphics)CreateControlGraphics(comboBox);
            var font = (Font)GetControlFont(comboBox);
            // Room for a scroll bar is reserved only when the items outnumber the visible rows.
            var scrollBarWidth = GetItemCount(GetComboItems(comboBox)) > GetMaxDropDownItems(comboBox) ? GetScrollBarWidth() : 0;
            foreach (string item in (ComboBox.ObjectCollection)GetComboItems(comboBox))
            {
                // For example, a 240-pixel item with a 17-pixel scroll bar gives 257, which
                // replaces a current width of 206.
                var itemWidth = (int)MeasureText(graphics, item, font).Width + scrollBarWidth;
                if (width < itemWidth)
                    width = itemWidth;
            }
            SetDropDownWidth(comboBox, width);
        }

        /// <summary>
        /// Disposes the components container only when it exists and disposal is explicit, then
        /// lets Form release the controls.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                DisposeObject(components);
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and places every control with layout suspended, then resumes it. The column list
        /// is owner-drawn with a fixed item height of 16 and extended multi-select, so it depends
        /// on ColumnsListBox_DrawItem for painting. The three buttons share Button_Click and are
        /// told apart by Tag, and Cancel also carries DialogResult.Cancel. The accept button and
        /// size set here are overridden later by the constructor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            tabPage = new TabPage();
            rightOptionCheckBox = new CheckBox();
            leftOptionCheckBox = new CheckBox();
            descriptionLabel = new Label();
            columnsLabel = new Label();
            sourceLabel = new Label();
            columnsListBox = new ListBox();
            headerCheckBox = new CheckBox();
            rowsCheckBox = new CheckBox();
            idsCheckBox = new CheckBox();
            chainingCheckBox = new CheckBox();
            sourceComboBox = new ComboBox();
            okButton = new Button();
            helpButton = new Button();
            cancelButton = new Button();
            headerPanel = new Panel();
            headerLabel = new Label();
            titleLabel = new Label();
            tabControl = new TabControl();
            SuspendControlLayout(tabPage);
            SuspendControlLayout(headerPanel);
            SuspendControlLayout(tabControl);
            SuspendFormLayout(this);
// 
// tabPage
// 
            AddControl(GetControls(tabPage), rightOptionCheckBox);
            AddControl(GetControls(tabPage), leftOptionCheckBox);
            AddControl(GetControls(tabPage), descriptionLabel);
            AddControl(GetControls(tabPage), columnsLabel);
            AddControl(GetControls(tabPage), sourceLabel);
            AddControl(GetControls(tabPage), columnsListBox);
            AddControl(GetControls(tabPage), headerCheckBox);
            AddControl(GetControls(tabPage), rowsCheckBox);
            AddControl(GetControls(tabPage), idsCheckBox);
            AddControl(GetControls(tabPage), chainingCheckBox);
            AddControl(GetControls(tabPage), sourceComboBox);
            AddControl(GetControls(tabPage), okButton);
            AddControl(GetControls(tabPage), helpButton);
            AddControl(GetControls(tabPage), cancelButton);
            AddControl(GetControls(tabPage), headerPanel);
            SetForeColor(tabPage, GetSilverColor());
            SetTabLocation(tabPage, new Point(4, 4));
            SetControlName(tabPage, AnalyticsPanel.Messages[733]);
            SetPadding(tabPage, new Padding(3));
            SetSize(tabPage, new Size(576, 416));
            SetTabPageIndex(tabPage, 99);
            SetText(tabPage, AnalyticsPanel.Messages[733]);
            SetTabUseVisualStyle(tabPage, true);
// 
// rightOptionCheckBox
// 
            SetAutoSize(rightOptionCheckBox, true);
            SetFont(rightOptionCheckBox, new Font(AnalyticsPanel.Messages[456], 9.75f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))));
            SetForeColor(rightOptionCheckBox, GetBlackColor());
            SetLocation(rightOptionCheckBox, new Point(166, 182));
            SetControlName(rightOptionCheckBox, AnalyticsPanel.Messages[1013]);
            SetSize(rightOptionCheckBox, new Size(113, 20));
            SetTabOrder(rightOptionCheckBox, 109);
            SetText(rightOptionCheckBox, AnalyticsPanel.Messages[1014]);
            SetButtonVisualStyle(rightOptionCheckBox, true);
// 
// leftOptionCheckBox
// 
            SetAutoSize(leftOptionCheckBox, true);
            SetFont(leftOptionCheckBox, new Font(AnalyticsPanel.Messages[456], 9.75f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))));
            SetForeColor(leftOptionCheckBox, GetBlackColor());
            SetLocation(leftOptionCheckBox, new Point(62, 182));
            SetControlName(leftOptionCheckBox, AnalyticsPanel.Messages[1015]);
            SetSize(leftOptionCheckBox, new Size(98, 20));
            SetTabOrder(leftOptionCheckBox, 110);
            SetText(leftOptionCheckBox, AnalyticsPanel.Messages[1016]);
            SetButtonVisualStyle(leftOptionCheckBox, true);
// 
// descriptionLabel
// 
            SetBackColor(descriptionLabel, GetTransparentColor());
            SetFont(descriptionLabel, new Font(AnalyticsPanel.Messages[456], 9f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))));
            SetForeColor(descriptionLabel, GetForestGreenColor());
            SetLocation(descriptionLabel, new Point(20, 68));
            SetMargin(descriptionLabel, new Padding(20, 10, 20, 0));
            SetControlName(descriptionLabel, AnalyticsPanel.Messages[734]);
            SetSize(descriptionLabel, new Size(536, 34));
            SetTabOrder(descriptionLabel, 108);
            SetText(descriptionLabel, ConcatThreeStrings(AnalyticsPanel.Messages[1806], AnalyticsPanel.Messages[1807], AnalyticsPanel.Messages[1808]));
// 
// columnsLabel
// 
            SetAutoSize(columnsLabel, true);
            SetFont(columnsLabel, new Font(AnalyticsPanel.Messages[456], 9.75f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0))));
            SetForeColor(columnsLabel, GetBlackColor());
            SetLocation(columnsLabel, new Point(366, 114));
            SetControlName(columnsLabel, AnalyticsPanel.Messages[713]);
            SetSize(columnsLabel, new Size(145, 16));
            SetTabOrder(columnsLabel, 107);
            SetText(columnsLabel, AnalyticsPanel.Messages[1027]);
// 
// sourceLabel
// 
            SetAutoSize(sourceLabel, true);
            SetFont(sourceLabel, new Font(AnalyticsPanel.Messages[456], 9.75f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0))));
            SetForeColor(sourceLabel, GetBlackColor());
            SetLocation(sourceLabel, new Point(20, 114));
            SetMargin(sourceLabel, new Padding(3));
            SetControlName(sourceLabel, AnalyticsPanel.Messages[711]);
            SetSize(sourceLabel, new Size(142, 16));
            SetTabOrder(sourceLabel, 106);
            SetText(sourceLabel, AnalyticsPanel.Messages[1809]);
// 
// columnsListBox
// 
            SetBackColor(columnsListBox, GetWhiteColor());
            SetDrawMode(columnsListBox, DrawMode.OwnerDrawFixed);
            SetFormattingEnabled(columnsListBox, true);
            SetHorizontalScrollbar(columnsListBox, true);
            SetItemHeight(columnsListBox, 16);
            SetLocation(columnsListBox, new Point(371, 133));
            SetControlName(columnsListBox, AnalyticsPanel.Messages[717]);
            SetSelectionMode(columnsListBox, SelectionMode.MultiExtended);
            SetSize(columnsListBox, new Size(185, 244));
            SetTabOrder(columnsListBox, 25);
            AddDrawItemHandler(columnsListBox, new DrawItemEventHandler(ColumnsListBox_DrawItem));
// 
// headerCheckBox
// 
            SetAutoSize(headerCheckBox, true);
            SetFont(headerCheckBox, new Font(AnalyticsPanel.Messages[456], 9.75f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))));
            SetForeColor(headerCheckBox, GetBlackColor());
            SetLocation(headerCheckBox, new Point(62, 292));
            SetControlName(headerCheckBox, AnalyticsPanel.Messages[1810]);
            SetSize(headerCheckBox, new Size(206, 20));
            SetTabOrder(headerCheckBox, 18);
            SetText(headerCheckBox, AnalyticsPanel.Messages[1811]);
            SetButtonVisualStyle(headerCheckBox, true);
// 
// rowsCheckBox
// 
            SetAutoSize(rowsCheckBox, true);
            SetFont(rowsCheckBox, new Font(AnalyticsPanel.Messages[456], 9.75f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))));
            SetForeColor(rowsCheckBox, GetBlackColor());
            SetLocation(rowsCheckBox, new Point(62, 318));
            SetControlName(rowsCheckBox, AnalyticsPanel.Messages[1812]);
            SetSize(rowsCheckBox, new Size(184, 20));
            SetTabOrder(rowsCheckBox, 19);
            SetText(rowsCheckBox, AnalyticsPanel.Messages[1813]);
            SetButtonVisualStyle(rowsCheckBox, true);
// 
// idsCheckBox
// 
            SetAutoSize(idsCheckBox, true);
            SetFont(idsCheckBox, new Font(AnalyticsPanel.Messages[456], 9.75f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))));
            SetForeColor(idsCheckBox, GetBlackColor());
            SetLocation(idsCheckBox, new Point(62, 266));
            SetControlName(idsCheckBox, AnalyticsPanel.Messages[1814]);
            SetSize(idsCheckBox, new Size(159, 20));
            SetTabOrder(idsCheckBox, 20);
            SetText(idsCheckBox, AnalyticsPanel.Messages[1815]);
            SetButtonVisualStyle(idsCheckBox, true);
// 
// chainingCheckBox
// 
            SetAutoSize(chainingCheckBox, true);
            SetFont(chainingCheckBox, new Font(AnalyticsPanel.Messages[456], 9.75f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))));
            SetForeColor(chainingCheckBox, GetBlackColor());
            SetLocation(chainingCheckBox, new Point(62, 240));
            SetControlName(chainingCheckBox, AnalyticsPanel.Messages[1816]);
            SetSize(chainingCheckBox, new Size(178, 20));
            SetTabOrder(chainingCheckBox, 21);
            SetText(chainingCheckBox, AnalyticsPanel.Messages[1817]);
            SetButtonVisualStyle(chainingCheckBox, true);
// 
// sourceComboBox
// 
            SetFormattingEnabled(sourceComboBox, true);
            SetLocation(sourceComboBox, new Point(23, 136));
            SetControlName(sourceComboBox, AnalyticsPanel.Messages[742]);
            SetSize(sourceComboBox, new Size(206, 23));
            SetTabOrder(sourceComboBox, 0);
            AddDropDownHandler(sourceComboBox, new EventHandler(SourceComboBox_DropDown));
            AddSelectedIndexChangedHandler(sourceComboBox, new EventHandler(SourceComboBox_SelectedIndexChanged));
// 
// okButton
// 
            SetFont(okButton, new Font(AnalyticsPanel.Messages[456], 9.75f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))));
            SetForeColor(okButton, GetBlackColor());
            SetLocation(okButton, new Point(493, 387));
            SetControlName(okButton, AnalyticsPanel.Messages[914]);
            SetSize(okButton, new Size(75, 23));
            SetTabOrder(okButton, 7);
            SetTag(okButton, AnalyticsPanel.Messages[726]);
            SetText(okButton, AnalyticsPanel.Messages[726]);
            SetButtonVisualStyle(okButton, true);
            AddClickHandler(okButton, new EventHandler(Button_Click));
// 
// helpButton
// 
            SetFont(helpButton, new Font(AnalyticsPanel.Messages[456], 9.75f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))));
            SetForeColor(helpButton, GetBlackColor());
            SetLocation(helpButton, new Point(8, 387));
            SetControlName(helpButton, AnalyticsPanel.Messages[745]);
            SetSize(helpButton, new Size(75, 23));
            SetTabOrder(helpButton, 6);
            SetTag(helpButton, AnalyticsPanel.Messages[724]);
            SetText(helpButton, AnalyticsPanel.Messages[724]);
            SetButtonVisualStyle(helpButton, true);
            AddClickHandler(helpButton, new EventHandler(Button_Click));
// 
// cancelButton
// 
            SetButtonDialogResult(cancelButton, DialogResult.Cancel);
            SetFont(cancelButton, new Font(AnalyticsPanel.Messages[456], 9.75f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))));
            SetForeColor(cancelButton, GetBlackColor());
            SetLocation(cancelButton, new Point(331, 387));
            SetControlName(cancelButton, AnalyticsPanel.Messages[915]);
            SetSize(cancelButton, new Size(75, 23));
            SetTabOrder(cancelButton, 5);
            SetTag(cancelButton, AnalyticsPanel.Messages[709]);
            SetText(cancelButton, AnalyticsPanel.Messages[709]);
            SetButtonVisualStyle(cancelButton, true);
            AddClickHandler(cancelButton, new EventHandler(Button_Click));
// 
// headerPanel
// 
            SetBackColor(headerPanel, GetColorFromRgb(192, 255, 192));
            AddControl(GetControls(headerPanel), headerLabel);
            AddControl(GetControls(headerPanel), titleLabel);
            SetDock(headerPanel, DockStyle.Top);
            SetFont(headerPanel, new Font(AnalyticsPanel.Messages[456], 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))));
            SetLocation(headerPanel, new Point(3, 3));
            SetMargin(headerPanel, new Padding(0));
            SetControlName(headerPanel, AnalyticsPanel.Messages[737]);
            SetPadding(headerPanel, new Padding(10));
            SetSize(headerPanel, new Size(570, 55));
            SetTabOrder(headerPanel, 103);
// 
// headerLabel
// 
            SetBackColor(headerLabel, GetTransparentColor());
            SetFont(headerLabel, new Font(AnalyticsPanel.Messages[456], 9f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))));
            SetForeColor(headerLabel, GetBlackColor());
            SetLocation(headerLabel, new Point(146, 10));
            SetMargin(headerLabel, new Padding(0));
            SetControlName(headerLabel, AnalyticsPanel.Messages[738]);
            SetSize(headerLabel, new Size(407, 34));
            SetTabOrder(headerLabel, 100);
            SetText(headerLabel, AnalyticsPanel.Messages[1818]);
// 
// titleLabel
// 
            SetBackColor(titleLabel, GetTransparentColor());
            SetFont(titleLabel, new Font(AnalyticsPanel.Messages[456], 9.75f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0))));
            SetForeColor(titleLabel, GetBlackColor());
            SetLocation(titleLabel, new Point(1, 1));
            SetMargin(titleLabel, new Padding(10));
            SetControlName(titleLabel, AnalyticsPanel.Messages[741]);
            SetSize(titleLabel, new Size(135, 53));
            SetTabOrder(titleLabel, 99);
            SetText(titleLabel, AnalyticsPanel.Messages[25]);
            SetTextAlign(titleLabel, ContentAlignment.MiddleCenter);
// 
// tabControl
// 
            SetTabAlignment(tabControl, TabAlignment.Bottom);
            AddControl(GetControls(tabControl), tabPage);
            SetDock(tabControl, DockStyle.Top);
            SetLocation(tabControl, new Point(0, 0));
            SetMultiline(tabControl, true);
            SetControlName(tabControl, AnalyticsPanel.Messages[748]);
            SetSelectedTabIndex(tabControl, 0);
            SetSize(tabControl, new Size(584, 444));
            SetTabOrder(tabControl, 2);
// 
// ExportForm2
// 
            SetAcceptButton(this, okButton);
            SetAutoScaleMode(this, AutoScaleMode.None);
            SetBackColor(this, GetWhiteColor());
            SetCancelButton(this, cancelButton);
            SetClientSize(this, new Size(584, 458));
            AddControl(GetFormControls(this), tabControl);
            SetFont(this, new Font(AnalyticsPanel.Messages[456], 9f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))));
            SetForeColor(this, GetDimGrayColor());
            SetBorderStyle(this, FormBorderStyle.FixedDialog);
            SetFormMargin(this, new Padding(4));
            SetFormName(this, AnalyticsPanel.Messages[1819]);
            SetText(this, AnalyticsPanel.Messages[750]);
            AddShownHandler(this, new EventHandler(ExportForm2_Shown));
            ResumeControlLayout(tabPage, false);
            PerformControlLayout(tabPage);
            ResumeControlLayout(headerPanel, false);
            ResumeControlLayout(tabControl, false);
            ResumeFormLayout(this, false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetControlTag(object control)
        {
            return ((Control)control).Tag;
        }

        /// <summary>
        /// Uses instance Equals, an ordinal comparison, and throws NullReferenceException when the
        /// first argument is null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StringEquals(object text, object other)
        {
            return ((string)text).Equals((string)other);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloseForm(object form)
        {
            ((Form)form).Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ShowControl(object control)
        {
            ((Control)control).Show();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetComboItems(object comboBox)
        {
            return ((ComboBox)comboBox).Items;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearComboItems(object items)
        {
            ((ComboBox.ObjectCollection)items).Clear();
        }

        /// <summary>
        /// C# concatenation treats a null operand as empty text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatStrings(object first, object second)
        {
            return (string)first + (string)second;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int AddComboItem(object items, object item)
        {
            return ((ComboBox.ObjectCollection)items).Add(item);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RefreshControl(object control)
        {
            ((Control)control).Refresh();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSelectedItems(object listBox)
        {
            return ((ListBox)listBox).SelectedItems;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetSelectedCount(object items)
        {
            return ((ListBox.SelectedObjectCollection)items).Count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetControlText(object control)
        {
            return ((Control)control).Text;
        }

        /// <summary>
        /// The single-argument StartsWith compares using the current culture.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StringStartsWith(object text, object prefix)
        {
            return ((string)text).StartsWith((string)prefix);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetStringLength(object text)
        {
            return ((string)text).Length;
        }

        /// <summary>
        /// A start index equal to the length returns an empty string; a larger one throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SubstringFrom(object text, int startIndex)
        {
            return ((string)text).Substring(startIndex);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSelectedEnumerator(object items)
        {
            return ((ListBox.SelectedObjectCollection)items).GetEnumerator();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCurrentItem(object enumerator)
        {
            return ((IEnumerator)enumerator).Current;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MoveNextItem(object enumerator)
        {
            return ((IEnumerator)enumerator).MoveNext();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeObject(object disposable)
        {
            ((IDisposable)disposable).Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsChecked(object checkBox)
        {
            return ((CheckBox)checkBox).Checked;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDialogResult(object form, DialogResult result)
        {
            ((Form)form).DialogResult = result;
        }

        /// <summary>
        /// Uses the string == operator, which is ordinal and accepts null on either side.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StringValueEquals(object text, object other)
        {
            return (string)text == (string)other;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Type GetTypeFromHandle(RuntimeTypeHandle handle)
        {
            return Type.GetTypeFromHandle(handle);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateArgumentInfo(CSharpArgumentInfoFlags flags, object name)
        {
            return CSharpArgumentInfo.Create(flags, (string)name);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetListItems(object listBox)
        {
            return ((ListBox)listBox).Items;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearListItems(object items)
        {
            ((ListBox.ObjectCollection)items).Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int AddListItem(object items, object item)
        {
            return ((ListBox.ObjectCollection)items).Add(item);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearSelectedIndices(object indices)
        {
            ((List<int>)indices).Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetItemIndex(object args)
        {
            return ((DrawItemEventArgs)args).Index;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DrawItemState GetItemState(object args)
        {
            return ((DrawItemEventArgs)args).State;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDrawGraphics(object args)
        {
            return ((DrawItemEventArgs)args).Graphics;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDrawFont(object args)
        {
            return ((DrawItemEventArgs)args).Font;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Rectangle GetDrawBounds(object args)
        {
            return ((DrawItemEventArgs)args).Bounds;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetDrawForeColor(object args)
        {
            return ((DrawItemEventArgs)args).ForeColor;
        }

        /// <summary>
        /// The back color given to selected rows in ColumnsListBox_DrawItem.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetHighlightColor()
        {
            return Color.Yellow;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DrawItemBackground(object args)
        {
            ((DrawItemEventArgs)args).DrawBackground();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetListItemAt(object items, int index)
        {
            return ((ListBox.ObjectCollection)items)[index];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBlackBrush()
        {
            return Brushes.Black;
        }

        /// <summary>
        /// Relies on the implicit conversion from Rectangle to RectangleF.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RectangleF ToRectangleF(Rectangle rectangle)
        {
            return rectangle;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDefaultStringFormat()
        {
            return StringFormat.GenericDefault;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DrawItemText(object graphics, object text, object font, object brush, RectangleF layout, object format)
        {
            ((Graphics)graphics).DrawString((string)text, (Font)font, (Brush)brush, layout, (StringFormat)format);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DrawFocusRectangle(object args)
        {
            ((DrawItemEventArgs)args).DrawFocusRectangle();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetDropDownWidth(object comboBox)
        {
            return ((ComboBox)comboBox).DropDownWidth;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateControlGraphics(object control)
        {
            return ((Control)control).CreateGraphics();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetControlFont(object control)
        {
            return ((Control)control).Font;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetItemCount(object items)
        {
            return ((ComboBox.ObjectCollection)items).Count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetMaxDropDownItems(object comboBox)
        {
            return ((ComboBox)comboBox).MaxDropDownItems;
        }

        /// <summary>
        /// The reserve added in SourceComboBox_DropDown when a scroll bar will appear.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetScrollBarWidth()
        {
            return SystemInformation.VerticalScrollBarWidth;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetItemsEnumerator(object items)
        {
            return ((ComboBox.ObjectCollection)items).GetEnumerator();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static SizeF MeasureText(object graphics, object text, object font)
        {
            return ((Graphics)graphics).MeasureString((string)text, (Font)font);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDropDownWidth(object comboBox, int width)
        {
            ((ComboBox)comboBox).DropDownWidth = width;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SuspendControlLayout(object control)
        {
            ((Control)control).SuspendLayout();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SuspendFormLayout(object control)
        {
            ((Control)control).SuspendLayout();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetControls(object control)
        {
            return ((Control)control).Controls;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddControl(object controls, object control)
        {
            ((Control.ControlCollection)controls).Add((Control)control);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetSilverColor()
        {
            return Color.Silver;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetForeColor(object control, Color color)
        {
            ((Control)control).ForeColor = color;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTabLocation(object tab, Point location)
        {
            ((TabPage)tab).Location = location;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlName(object control, object name)
        {
            ((Control)control).Name = (string)name;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPadding(object control, Padding padding)
        {
            ((Control)control).Padding = padding;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSize(object control, Size size)
        {
            ((Control)control).Size = size;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTabPageIndex(object tab, int index)
        {
            ((TabPage)tab).TabIndex = index;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetText(object control, object text)
        {
            ((Control)control).Text = (string)text;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTabUseVisualStyle(object tab, bool value)
        {
            ((TabPage)tab).UseVisualStyleBackColor = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAutoSize(object control, bool value)
        {
            ((Control)control).AutoSize = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFont(object control, object font)
        {
            ((Control)control).Font = (Font)font;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetBlackColor()
        {
            return Color.Black;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLocation(object control, Point location)
        {
            ((Control)control).Location = location;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTabOrder(object control, int index)
        {
            ((Control)control).TabIndex = index;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetButtonVisualStyle(object button, bool value)
        {
            ((ButtonBase)button).UseVisualStyleBackColor = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetTransparentColor()
        {
            return Color.Transparent;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetBackColor(object control, Color color)
        {
            ((Control)control).BackColor = color;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetForestGreenColor()
        {
            return Color.ForestGreen;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMargin(object control, Padding margin)
        {
            ((Control)control).Margin = margin;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatThreeStrings(object first, object second, object third)
        {
            return (string)first + (string)second + (string)third;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetWhiteColor()
        {
            return Color.White;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDrawMode(object listBox, DrawMode mode)
        {
            ((ListBox)listBox).DrawMode = mode;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFormattingEnabled(object listControl, bool value)
        {
            ((ListControl)listControl).FormattingEnabled = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetHorizontalScrollbar(object listBox, bool value)
        {
            ((ListBox)listBox).HorizontalScrollbar = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetItemHeight(object listBox, int height)
        {
            ((ListBox)listBox).ItemHeight = height;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSelectionMode(object listBox, SelectionMode mode)
        {
            ((ListBox)listBox).SelectionMode = mode;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddDrawItemHandler(object listBox, object handler)
        {
            ((ListBox)listBox).DrawItem += (DrawItemEventHandler)handler;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddDropDownHandler(object comboBox, object handler)
        {
            ((ComboBox)comboBox).DropDown += (EventHandler)handler;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddSelectedIndexChangedHandler(object comboBox, object handler)
        {
            ((ComboBox)comboBox).SelectedIndexChanged += (EventHandler)handler;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTag(object control, object tag)
        {
            ((Control)control).Tag = tag;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddClickHandler(object control, object handler)
        {
            ((Control)control).Click += (EventHandler)handler;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetButtonDialogResult(object button, DialogResult result)
        {
            ((Button)button).DialogResult = result;
        }

        /// <summary>
        /// Alpha is fixed at 255, and a component outside 0 to 255 throws ArgumentException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetColorFromRgb(int red, int green, int blue)
        {
            return Color.FromArgb(red, green, blue);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDock(object control, DockStyle dock)
        {
            ((Control)control).Dock = dock;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTextAlign(object label, ContentAlignment alignment)
        {
            ((Label)label).TextAlign = alignment;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTabAlignment(object tabs, TabAlignment alignment)
        {
            ((TabControl)tabs).Alignment = alignment;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMultiline(object tabs, bool value)
        {
            ((TabControl)tabs).Multiline = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSelectedTabIndex(object tabs, int index)
        {
            ((TabControl)tabs).SelectedIndex = index;
        }

        /// <summary>
        /// The constructor later sets the form's AcceptButton back to null, overriding this
        /// assignment.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAcceptButton(object form, object button)
        {
            ((Form)form).AcceptButton = (IButtonControl)button;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAutoScaleMode(object container, AutoScaleMode mode)
        {
            ((ContainerControl)container).AutoScaleMode = mode;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCancelButton(object form, object button)
        {
            ((Form)form).CancelButton = (IButtonControl)button;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetClientSize(object form, Size size)
        {
            ((Form)form).ClientSize = size;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFormControls(object control)
        {
            return ((Control)control).Controls;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetDimGrayColor()
        {
            return Color.DimGray;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetBorderStyle(object form, FormBorderStyle style)
        {
            ((Form)form).FormBorderStyle = style;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFormMargin(object form, Padding margin)
        {
            ((Form)form).Margin = margin;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFormName(object control, object name)
        {
            ((Control)control).Name = (string)name;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddShownHandler(object form, object handler)
        {
            ((Form)form).Shown += (EventHandler)handler;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResumeControlLayout(object control, bool performLayout)
        {
            ((Control)control).ResumeLayout(performLayout);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PerformControlLayout(object control)
        {
            ((Control)control).PerformLayout();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResumeFormLayout(object control, bool performLayout)
        {
            ((Control)control).ResumeLayout(performLayout);
        }

        /// <summary>
        /// Binders for reading the active sheet's member and converting it to string, filled on
        /// first construction and shared by all instances.
        /// </summary>
        private static class ToStringCallSites
        {
            public static CallSite<Func<CallSite, object, string>> ToStringSite;
            public static CallSite<Func<CallSite, object, object>> MemberLookupSite;
        }

        /// <summary>
        /// Binders used by FindWorksheetData, each created on first need and then reused for every
        /// later lookup.
        /// </summary>
        private static class ExportCallSites
        {
            /// <summary>
            /// Tests the final OR result to decide whether FindWorksheetData returns null.
            /// </summary>
            public static CallSite<Func<CallSite, object, bool>> IsTrueSite;
            public static CallSite<Func<CallSite, object, object, object>> EqualsSite;
            /// <summary>
            /// Tests only the null check, to decide whether the second operand of the OR is
            /// evaluated.
            /// </summary>
            public static CallSite<Func<CallSite, object, bool>> ConditionSite;
            public static CallSite<Func<CallSite, object, object, object>> OrSite;
            public static CallSite<Func<CallSite, object, object>> NotSite;
            public static CallSite<Func<CallSite, object, object>> ItemLookupSite;
            public static CallSite<Func<CallSite, object, object>> InvokeSite;
            /// <summary>
            /// Invokes a ColumnParser constructor chosen at runtime from a dynamic range value and
            /// a bool.
            /// </summary>
            public static CallSite<Func<CallSite, Type, object, bool, ColumnParser>> ConstructSite;
        }
    }
}
