/*
 * Collects report options in a Windows Forms dialog inside Excel and turns them into a list of
 * prefixed text lines, or loads such a list back into the controls. The constructor reads the
 * active workbook and sheet names, stores the ConfigParser as Host, and then does one of two
 * things. If settings are given, ApplySettings restores them; if not, RefreshFunctionList fills
 * defaults from the parser's cached column data. OnSubmitClick routes each button by its tag, and
 * one of those tags runs BuildSettings, which rebuilds OutputLines for GetFunction to return.
 * ApplySettings recognises every prefix BuildSettings writes except the first title line and the
 * closing line, so the two must change together.
 */
namespace PririTia {
        
    internal partial class AnalyticsForm3 : global::System.Windows.Forms.Form {
        
        /// <summary>
        /// Holds the Excel Application from ExcelDnaUtil, typed object, so each use casts it back
        /// to the interop _Application interface.
        /// </summary>
        internal object app;
        
        /// <summary>
        /// Holds the ConfigParser given to the constructor. OnSubmitClick and RefreshFunctionList
        /// cast it back to read ExportStatus and Entries.
        /// </summary>
        private object Host;
        
        /// <summary>
        /// Stays null when the form is built without settings, until BuildSettings runs.
        /// ApplySettings leaves it as an empty list, so GetFunction can return null, empty or a
        /// full list depending on the path taken.
        /// </summary>
        private global::System.Collections.Generic.List<string> OutputLines;
        
        private object WorkbookName;
        
        private object SheetName;
        
        private global::System.Collections.Generic.List<int> SelectedIndices;
        
        private object FooterLabel;
        
        private object SourceCombo;
        
        private object DefaultSource;
        
        private object StatusLabel;
        
        private object CancelButton;
        
        private object TitleText;
        
        private object OkButton;
        
        private object itemsCombo;
        
        private object headerCombo;
        
        private object NotesText;
        
        private object HeaderPanel;
        
        private object FooterPanel;
        
        private object PrefixText;
        
        private object SuffixText;
        
        private object PreviewBox;
        
        private object LimitBox;
        
        private object SeparatorBox;
        
        private object DefaultTarget;
        
        private object GroupCombo;
        
        /// <summary>
        /// Cast to ListBox when settings are restored. Each item is expected to start with a key
        /// followed by Messages[0]. BuildSettings keeps only that key, and ApplySettings matches
        /// saved keys against it.
        /// </summary>
        private object FunctionList;
        
        private object ColumnCombo;
        
        private object SortCombo;
        
        private object OrderCombo;
        
        private object MaxRowsBox;
        
        private object ThresholdBox;
        
        private object WeightBox;
        
        private object OffsetBox;
        
        private object ShowHeadersCheck;
        
        private object AutoFitCheck;
        
        private object WrapTextCheck;
        
        private object BoldCheck;
        
        private object ItalicCheck;
        
        private object ShowGridCheck;
        
        private object EndText;
        
        private object StartText;
        
        private object ReverseCheck;
        
        private object FreezeCheck;
        
        private object FilterCombo;
        
        private object ColorCombo;
        
        private object FontCombo;
        
        private object BorderCheck;
        
        private object LabelText;
        
        private object RoundingBox;
        
        private object RangeFromText;
        
        private object SummaryCheck;
        
        private object ModeRangeRadio;
        
        private object ValueText;
        
        private object RadioOptionC;
        
        private object RadioOptionD;
        
        private object TotalsCheck;
        
        private object SubtotalCheck;
        
        private object ToText;
        
        private object CountText;
        
        private object RadioOptionB;
        
        private object RadioOptionA;
        
        private object ClearButton;
        
        private object ModeDateRadio;
        
        private object FromDateText;
        
        private object ModeDailyRadio;
        
        private object ExportButton;
        
        private object PrintCheck;
        
        private object PreviewCheck;
        
        private object OmitTotalsCheck;
        
        private object HelpLink;
        
        private object RangeToText;
        
        private object DateText;
        
        private object ExpandAllCheck;
        
        /// <summary>
        /// Requires an open workbook: ActiveWorkbook is null when none is open, and reading its
        /// Name then throws. InitializeComponent runs before any control is touched, because every
        /// later step reads or writes control fields it creates.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal AnalyticsForm3(ConfigParser config, global::System.Collections.Generic.List<string> settings) {
            this.app = (global::Microsoft.Office.Interop.Excel.Application)global::ExcelDna.Integration.ExcelDnaUtil.Application;
            this.SelectedIndices = new global::System.Collections.Generic.List<int>();
            this.InitializeComponent();
            this.Height = 449;
            // Captured once when the form opens, so a later change of the active workbook is not
            // reflected here.
            this.WorkbookName = ((global::Microsoft.Office.Interop.Excel._Application)this.app).ActiveWorkbook.Name;
            object activeSheet = ((global::Microsoft.Office.Interop.Excel._Application)this.app).ActiveSheet;
            // ActiveSheet is typed object, so one of its members is read through a late-bound call
            // site. The member name comes from RuntimeNames.eHJNYN113, and the result is cast to
            // string, so a non-string result throws.
            global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object>> sheetNameSite = global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object>>.Create(global::Microsoft.CSharp.RuntimeBinder.Binder.GetMember(global::Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, global::PririTia.Runtime2.RuntimeNames.eHJNYN113(12100), typeof(AnalyticsForm3), new global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] {
                        global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null)}));
            this.SheetName = (string)sheetNameSite.Target(sheetNameSite, activeSheet);
            // Host must be set before RefreshFunctionList, which reads Host.Entries. It is
            // assigned ahead of the page-list calls as well.
            this.Host = config;
            this.PopulatePageList();
            this.BuildPageList();
            // Any non-null list, even an empty one, takes the restore path. An empty list
            // therefore skips RefreshFunctionList and leaves OutputLines as an empty list.
            if ((settings != null)) {
                this.ApplySettings(settings);
            }
            else {
                this.RefreshFunctionList();
            }
        }

        /// <summary>
        /// Returns the OutputLines list itself rather than a copy, so a caller sees whatever the
        /// last BuildSettings or ApplySettings left there.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal global::System.Collections.Generic.List<string> GetFunction() {
            return this.OutputLines;
        }

        /// <summary>
        /// Shared click handler. The sender's tag text is compared in turn against five message
        /// strings, and a tag that matches none of them does nothing.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnSubmitClick(object sender, global::System.EventArgs e) {
            string tag = GetControlTag(((global::System.Windows.Forms.Control)(sender))).ToString();
            if (StringEquals(tag, AnalyticsPanel.Messages[709])) {
                CloseForm(this);
            }
            else if (StringEquals(tag, AnalyticsPanel.Messages[724])) {
                // Builds the export request from a fixed message and the host's ExportStatus, cast
                // to string, then shows it.
                ExportRequest request = new ExportRequest(AnalyticsPanel.Messages[1317], ((string)(((ConfigParser)(this.Host)).ExportStatus)));
                ShowControl(request);
            }
            else if (StringEquals(tag, AnalyticsPanel.Messages[1048])) {
                // Both tag branches select a page in SourceCombo, one with DefaultTarget and the
                // other with DefaultSource.
                SetSelectedTab(this.SourceCombo, this.DefaultTarget);
            }
            else if (StringEquals(tag, AnalyticsPanel.Messages[1318])) {
                SetSelectedTab(this.SourceCombo, this.DefaultSource);
            }
            else if (StringEquals(tag, AnalyticsPanel.Messages[726])) {
                this.BuildSettings();
            }
        }

        /// <summary>
        /// Replaces OutputLines with a fresh list, so lines from an earlier run never carry over.
        /// Line order is fixed: title key, function keys, optional flags, raw title, item and
        /// header texts, start text, an optional end text, then the grid block and finally the
        /// closing marker.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void BuildSettings() {
            this.OutputLines = new global::System.Collections.Generic.List<string>();
            string title = ((string)(GetControlText(this.TitleText)));
            if (StringContains(title, AnalyticsPanel.Messages[0])) {
                // The title line keeps only the part before the first separator. The line at 226
                // writes the text unedited.
                title = ((string)(SubstringRange(title, 0, StringIndexOf(title, AnalyticsPanel.Messages[0]))));
            }
            // With a title of "7" + Messages[0] + "Sales", this line stores Messages[1319] + "7".
            // The full text goes into a separate line further down.
            this.OutputLines.Add(((string)(ConcatStrings(AnalyticsPanel.Messages[1319], title))));
            global::System.Text.StringBuilder functions = new global::System.Text.StringBuilder();
            // Walks FunctionList in display order, keeping each item's text up to its first
            // Messages[0] and joining them with Messages[167]. For items "3"+sep+"A" and
            // "9"+sep+"B", the result is "3" + Messages[167] + "9". ApplySettings splits this list
            // on commas when restoring it.
            for (int index = 0; index < GetListBoxItemCount(GetListBoxItems(this.FunctionList)); index++) {
                string name = GetListBoxItemAt(GetListBoxItems(this.FunctionList), index).ToString();
                if (StringContains(name, AnalyticsPanel.Messages[0])) {
                    name = ((string)(SubstringRange(name, 0, StringIndexOf(name, AnalyticsPanel.Messages[0]))));
                }
                // The joiner is added only before the second and later names. An empty list still
                // writes the prefix line, with nothing after it.
                if (GetBuilderLength(functions) > 0) {
                    AppendToBuilder(functions, AnalyticsPanel.Messages[167]);
                }
                AppendToBuilder(functions, name);
            }
            this.OutputLines.Add(((string)(ConcatStrings(AnalyticsPanel.Messages[755], functions.ToString()))));
            // Flag lines appear only when their box is checked. ApplySettings only ever sets boxes
            // to true, so a missing line leaves the box at whatever state it already has.
            if (IsCheckBoxChecked(this.ShowHeadersCheck)) {
                this.OutputLines.Add(AnalyticsPanel.Messages[1001]);
            }
            // Keeps the title exactly as typed, separator included. ApplySettings writes this
            // value straight back into TitleText.
            this.OutputLines.Add(((string)(ConcatStrings(AnalyticsPanel.Messages[1320], GetControlText(this.TitleText)))));
            if (IsCheckBoxChecked(this.OmitTotalsCheck)) {
                this.OutputLines.Add(AnalyticsPanel.Messages[1321]);
            }
            if (IsCheckBoxChecked(this.ExpandAllCheck)) {
                this.OutputLines.Add(AnalyticsPanel.Messages[1322]);
            }
            this.OutputLines.Add(((string)(ConcatStrings(AnalyticsPanel.Messages[1323], GetControlText(this.itemsCombo)))));
            this.OutputLines.Add(((string)(ConcatStrings(AnalyticsPanel.Messages[1324], GetControlText(this.headerCombo)))));
            this.OutputLines.Add(((string)(ConcatStrings(AnalyticsPanel.Messages[1325], GetControlText(this.StartText)))));
            // The end-text line is written only when StartText equals Messages[183] exactly. Any
            // other start text drops it.
            if (StringsEqual(GetControlText(this.StartText), AnalyticsPanel.Messages[183])) {
                this.OutputLines.Add(((string)(ConcatStrings(AnalyticsPanel.Messages[1326], GetControlText(this.EndText)))));
            }
            // Every mode line below this point depends on ShowGridCheck. When it is unchecked,
            // both radio groups are left out entirely, whatever they hold.
            if (IsCheckBoxChecked(this.ShowGridCheck)) {
                this.OutputLines.Add(AnalyticsPanel.Messages[1327]);
                this.OutputLines.Add(((string)(ConcatStrings(AnalyticsPanel.Messages[1328], GetControlText(this.LabelText)))));
                // First radio chain: Daily, Date, A, then B. The first checked button wins, and if
                // none is checked this group writes nothing.
                if (IsRadioButtonChecked(this.ModeDailyRadio)) {
                    this.OutputLines.Add(AnalyticsPanel.Messages[1329]);
                }
                else if (IsRadioButtonChecked(this.ModeDateRadio)) {
                    // Both branches use prefix Messages[1330]. An empty DateText falls back to
                    // FromDateText, and ApplySettings later tells the two apart by the value's
                    // shape.
                    if (IsStringEmpty(GetControlText(this.DateText))) {
                        this.OutputLines.Add(((string)(ConcatStrings(AnalyticsPanel.Messages[1330], GetControlText(this.FromDateText)))));
                    }
                    else {
                        this.OutputLines.Add(((string)(ConcatStrings(AnalyticsPanel.Messages[1330], GetControlText(this.DateText)))));
                    }
                }
                else if (IsRadioButtonChecked(this.RadioOptionA)) {
                    // Options A and B each write their own marker line, then share the
                    // Messages[1332] and Messages[1333] lines for ToText and CountText.
                    this.OutputLines.Add(AnalyticsPanel.Messages[1331]);
                    this.OutputLines.Add(((string)(ConcatStrings(AnalyticsPanel.Messages[1332], GetControlText(this.ToText)))));
                    this.OutputLines.Add(((string)(ConcatStrings(AnalyticsPanel.Messages[1333], GetControlText(this.CountText)))));
                }
                else if (IsRadioButtonChecked(this.RadioOptionB)) {
                    this.OutputLines.Add(AnalyticsPanel.Messages[1334]);
                    this.OutputLines.Add(((string)(ConcatStrings(AnalyticsPanel.Messages[1332], GetControlText(this.ToText)))));
                    this.OutputLines.Add(((string)(ConcatStrings(AnalyticsPanel.Messages[1333], GetControlText(this.CountText)))));
                }
                // Second radio chain, independent of the first: C, Range, then D. A checked button
                // in each group yields one line from each.
                if (IsRadioButtonChecked(this.RadioOptionC)) {
                    this.OutputLines.Add(AnalyticsPanel.Messages[1335]);
                }
                else if (IsRadioButtonChecked(this.ModeRangeRadio)) {
                    // Same fallback as the date case: an empty RangeToText sends RangeFromText's
                    // value under prefix Messages[1336].
                    if (IsStringEmpty(GetControlText(this.RangeToText))) {
                        this.OutputLines.Add(((string)(ConcatStrings(AnalyticsPanel.Messages[1336], GetControlText(this.RangeFromText)))));
                    }
                    else {
                        this.OutputLines.Add(((string)(ConcatStrings(AnalyticsPanel.Messages[1336], GetControlText(this.RangeToText)))));
                    }
                }
                else if (IsRadioButtonChecked(this.RadioOptionD)) {
                    this.OutputLines.Add(((string)(ConcatStrings(AnalyticsPanel.Messages[1337], GetControlText(this.ValueText)))));
                }
            }
            // The closing marker is always the last line. ApplySettings does not parse it.
            this.OutputLines.Add(AnalyticsPanel.Messages[1338]);
            // Runs only after OutputLines is complete, so a caller that reads GetFunction once the
            // dialog returns OK sees the whole list.
            SetDialogResult(this, global::System.Windows.Forms.DialogResult.OK);
        }

        /// <summary>
        /// Checks each line against the known prefixes in a fixed order, ignoring case. The first
        /// match wins, and unmatched lines are skipped. Because matching is by prefix, a prefix
        /// that begins another one captures that line if it is tested first.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ApplySettings(global::System.Collections.Generic.List<string> settings) {
            // Resets the index list before the restore.
            this.SelectedIndices = new global::System.Collections.Generic.List<int>();
            foreach (string setting in settings) {
                if (setting.StartsWith(AnalyticsPanel.Messages[755], global::System.StringComparison.OrdinalIgnoreCase)) {
                    // Takes the text after the first Messages[157]. If that text is absent,
                    // IndexOf gives -1, the +1 makes it 0, and the whole line, prefix included,
                    // becomes the value. Every value branch below works the same way.
                    string functions = setting.Substring(setting.IndexOf(AnalyticsPanel.Messages[157]) + 1);
                    string[] names = functions.Split(new char[] {
                                ','});
                    // Snapshots the current items, then clears the list and adds back only the
                    // items named in the saved list, in saved order. Items not named are dropped,
                    // and names with no matching item are skipped.
                    global::System.Collections.Generic.List<string> available = new global::System.Collections.Generic.List<string>();
                    for (int index = 0; index < ((global::System.Windows.Forms.ListBox)(this.FunctionList)).Items.Count; index++) {
                        available.Add(((global::System.Windows.Forms.ListBox)(this.FunctionList)).Items[index].ToString());
                    }
                    ((global::System.Windows.Forms.ListBox)(this.FunctionList)).Items.Clear();
                    foreach (string name in names) {
                        // Scans from the end, so the last item that starts with name + Messages[0]
                        // is the one used. With saved "3,9" and items ["9"+sep+"B", "3"+sep+"A",
                        // "5"+sep+"C"], the list becomes ["3"+sep+"A", "9"+sep+"B"]. A name
                        // repeated in the saved list adds its item twice.
                        for (int i = available.Count - 1; i >= 0; i--) {
                            if (available[i].StartsWith((name + AnalyticsPanel.Messages[0]))) {
                                ((global::System.Windows.Forms.ListBox)(this.FunctionList)).Items.Add(available[i]);
                                break;
                            }
                        }
                    }
                }
                else if (setting.StartsWith(AnalyticsPanel.Messages[1001], global::System.StringComparison.OrdinalIgnoreCase)) {
                    ((global::System.Windows.Forms.CheckBox)(this.ShowHeadersCheck)).Checked = true;
                }
                else if (setting.StartsWith(AnalyticsPanel.Messages[1320], global::System.StringComparison.OrdinalIgnoreCase)) {
                    string value = setting.Substring(setting.IndexOf(AnalyticsPanel.Messages[157]) + 1);
                    ((global::System.Windows.Forms.Control)(this.TitleText)).Text = value;
                }
                else if (setting.StartsWith(AnalyticsPanel.Messages[1321], global::System.StringComparison.OrdinalIgnoreCase)) {
                    ((global::System.Windows.Forms.CheckBox)(this.OmitTotalsCheck)).Checked = true;
                }
                else if (setting.StartsWith(AnalyticsPanel.Messages[1322], global::System.StringComparison.OrdinalIgnoreCase)) {
                    ((global::System.Windows.Forms.CheckBox)(this.ExpandAllCheck)).Checked = true;
                }
                else if (setting.StartsWith(AnalyticsPanel.Messages[1323], global::System.StringComparison.OrdinalIgnoreCase)) {
                    string value = setting.Substring(setting.IndexOf(AnalyticsPanel.Messages[157]) + 1);
                    ((global::System.Windows.Forms.Control)(this.itemsCombo)).Text = value;
                }
                else if (setting.StartsWith(AnalyticsPanel.Messages[1324], global::System.StringComparison.OrdinalIgnoreCase)) {
                    string value = setting.Substring(setting.IndexOf(AnalyticsPanel.Messages[157]) + 1);
                    ((global::System.Windows.Forms.Control)(this.headerCombo)).Text = value;
                }
                else if (setting.StartsWith(AnalyticsPanel.Messages[1325], global::System.StringComparison.OrdinalIgnoreCase)) {
                    string value = setting.Substring(setting.IndexOf(AnalyticsPanel.Messages[157]) + 1);
                    ((global::System.Windows.Forms.Control)(this.StartText)).Text = value;
                }
                else if (setting.StartsWith(AnalyticsPanel.Messages[1326], global::System.StringComparison.OrdinalIgnoreCase)) {
                    string value = setting.Substring(setting.IndexOf(AnalyticsPanel.Messages[157]) + 1);
                    ((global::System.Windows.Forms.Control)(this.EndText)).Text = value;
                }
                else if (setting.StartsWith(AnalyticsPanel.Messages[1327], global::System.StringComparison.OrdinalIgnoreCase)) {
                    ((global::System.Windows.Forms.CheckBox)(this.ShowGridCheck)).Checked = true;
                }
                else if (setting.StartsWith(AnalyticsPanel.Messages[1328], global::System.StringComparison.OrdinalIgnoreCase)) {
                    string value = setting.Substring(setting.IndexOf(AnalyticsPanel.Messages[157]) + 1);
                    ((global::System.Windows.Forms.Control)(this.LabelText)).Text = value;
                }
                else if (setting.StartsWith(AnalyticsPanel.Messages[1329], global::System.StringComparison.OrdinalIgnoreCase)) {
                    ((global::System.Windows.Forms.RadioButton)(this.ModeDailyRadio)).Checked = true;
                }
                else if (setting.StartsWith(AnalyticsPanel.Messages[1330], global::System.StringComparison.OrdinalIgnoreCase)) {
                    ((global::System.Windows.Forms.RadioButton)(this.ModeDateRadio)).Checked = true;
                    string value = setting.Substring(setting.IndexOf(AnalyticsPanel.Messages[157]) + 1);
                    // Both date fields share one prefix, so the value's shape picks the box. A
                    // 10-character value whose first Messages[89] is at index 4 goes to
                    // FromDateText; anything else goes to DateText.
                    if (value.Length == 10 && value.IndexOf(AnalyticsPanel.Messages[89]) == 4) {
                        ((global::System.Windows.Forms.Control)(this.FromDateText)).Text = value;
                    }
                    else {
                        ((global::System.Windows.Forms.Control)(this.DateText)).Text = value;
                    }
                }
                else if (setting.StartsWith(AnalyticsPanel.Messages[1331], global::System.StringComparison.OrdinalIgnoreCase)) {
                    ((global::System.Windows.Forms.RadioButton)(this.RadioOptionA)).Checked = true;
                }
                else if (setting.StartsWith(AnalyticsPanel.Messages[1334], global::System.StringComparison.OrdinalIgnoreCase)) {
                    ((global::System.Windows.Forms.RadioButton)(this.RadioOptionB)).Checked = true;
                }
                else if (setting.StartsWith(AnalyticsPanel.Messages[1332], global::System.StringComparison.OrdinalIgnoreCase)) {
                    string value = setting.Substring(setting.IndexOf(AnalyticsPanel.Messages[157]) + 1);
                    ((global::System.Windows.Forms.Control)(this.ToText)).Text = value;
                }
                else if (setting.StartsWith(AnalyticsPanel.Messages[1333], global::System.StringComparison.OrdinalIgnoreCase)) {
                    string value = setting.Substring(setting.IndexOf(AnalyticsPanel.Messages[157]) + 1);
                    ((global::System.Windows.Forms.Control)(this.CountText)).Text = value;
                }
                else if (setting.StartsWith(AnalyticsPanel.Messages[1335], global::System.StringComparison.OrdinalIgnoreCase)) {
                    ((global::System.Windows.Forms.RadioButton)(this.RadioOptionC)).Checked = true;
                }
                else if (setting.StartsWith(AnalyticsPanel.Messages[1336], global::System.StringComparison.OrdinalIgnoreCase)) {
                    ((global::System.Windows.Forms.RadioButton)(this.ModeRangeRadio)).Checked = true;
                    string value = setting.Substring(setting.IndexOf(AnalyticsPanel.Messages[157]) + 1);
                    // Same shape test as the date case. The matching shape goes to RangeFromText,
                    // and anything else goes to RangeToText.
                    if (value.Length == 10 && value.IndexOf(AnalyticsPanel.Messages[89]) == 4) {
                        ((global::System.Windows.Forms.Control)(this.RangeFromText)).Text = value;
                    }
                    else {
                        ((global::System.Windows.Forms.Control)(this.RangeToText)).Text = value;
                    }
                }
                else if (setting.StartsWith(AnalyticsPanel.Messages[1337], global::System.StringComparison.OrdinalIgnoreCase)) {
                    ((global::System.Windows.Forms.RadioButton)(this.RadioOptionD)).Checked = true;
                    string value = setting.Substring(setting.IndexOf(AnalyticsPanel.Messages[157]) + 1);
                    ((global::System.Windows.Forms.Control)(this.ValueText)).Text = value;
                }
            }
            // Leaves OutputLines as a new empty list rather than the input lines. GetFunction then
            // returns nothing until BuildSettings runs.
            this.OutputLines = new global::System.Collections.Generic.List<string>();
        }

        /// <summary>
        /// Reads the cached ColumnParser at ConfigParser.CacheKey and copies its column names and
        /// kinds. The first key of kind 2 fills itemsCombo and the first of kind 3 fills TitleText,
        /// each as GetCoreObject(key) + Messages[0] + label. Matching entries are then removed from
        /// FunctionList.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RefreshFunctionList() {
            ColumnParser parser = ((ConfigParser)(this.Host)).Entries[ConfigParser.CacheKey];
            global::System.Collections.Generic.Dictionary<int, string> labels = parser.CopyColumnNames();
            global::System.Collections.Generic.Dictionary<int, int> kinds = parser.CopyColumnKinds();
            // -1 means no column of that kind has been found yet. The removal loop below also
            // skips a key still at -1.
            int itemsKey = -1;
            int titleKey = -1;
            // Keys are taken in the dictionary's enumeration order. With kinds {4:1, 7:2, 2:3,
            // 8:2}, itemsKey becomes 7 and titleKey becomes 2, and key 8 is passed over because
            // itemsKey is already set. Every key found this way must also exist in labels, or the
            // indexer throws KeyNotFoundException.
            foreach (int key in kinds.Keys) {
                if (itemsKey == -1 && kinds[key] == 2) {
                    itemsKey = key;
                    string itemsValue = ((string)(ConcatThreeStrings(GetCoreObject(key), AnalyticsPanel.Messages[0], labels[key])));
                    SetControlText(this.itemsCombo, itemsValue);
                }
                if (titleKey == -1 && kinds[key] == 3) {
                    titleKey = key;
                    string titleValue = ((string)(ConcatThreeStrings(GetCoreObject(key), AnalyticsPanel.Messages[0], labels[key])));
                    SetControlText(this.TitleText, titleValue);
                }
            }
            // Iterates backwards so that removing an item does not shift the indices still to be
            // visited. An item is removed if it starts with either chosen key followed by
            // Messages[0].
            for (int index = GetListBoxItemCount(GetListBoxItems(this.FunctionList)) - 1; index >= 0; index--) {
                if (itemsKey > -1 && StringStartsWith(GetListBoxItemAt(GetListBoxItems(this.FunctionList), index).ToString(), ConcatStrings(GetCoreObject(itemsKey), AnalyticsPanel.Messages[0]))) {
                    RemoveListBoxItemAt(GetListBoxItems(this.FunctionList), index);
                }
                else if (titleKey > -1 && StringStartsWith(GetListBoxItemAt(GetListBoxItems(this.FunctionList), index).ToString(), ConcatStrings(GetCoreObject(titleKey), AnalyticsPanel.Messages[0]))) {
                    RemoveListBoxItemAt(GetListBoxItems(this.FunctionList), index);
                }
            }
        }
    }
}
