/*
 * Restores and edits the settings of a generated function in a dialog inside Excel, then turns the
 * chosen settings back into a list of text lines. The constructor reads the active workbook and
 * sheet and fills three list boxes from the column outputs of the ConfigParser it receives. When
 * earlier function lines are passed in, it replays them through ApplyCommands so the controls show
 * the state those lines describe. A command button click is routed by its tag: one closes the
 * form, one shows a request built from the parser's ExportStatus, and one calls BuildResultList.
 * BuildResultList writes lines for the selected tab and sets the form's result to OK, and callers
 * read those lines through GetFunction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using ExcelDna.Integration;

namespace PririTia {
    internal partial class AnalyticsForm2 : Form {
        /// <summary>
        /// Excel application object from Excel-DNA, cast to the interop type so the constructor can
        /// read the active workbook and sheet.
        /// </summary>
        internal object app;
        /// <summary>
        /// The ConfigParser given to the constructor; it is stored as object, so each use casts it
        /// back.
        /// </summary>
        private object source;
        /// <summary>
        /// Output lines. BuildResultList rebuilds them from scratch, and ApplyCommands empties them
        /// at its end, so replayed lines are not handed back until the user confirms again.
        /// </summary>
        private List<string> results;
        /// <summary>
        /// Name of the workbook that was active when the form opened.
        /// </summary>
        private object activeWorkbookName;
        private object activeSheetName;
        /// <summary>
        /// Marks a LeftEditor entry that carries an output, in the form key, Delimiter, output. As
        /// the first character of a RightEditor item, it marks a name that has no match in
        /// LeftEditor.
        /// </summary>
        private char Delimiter = '♦';
        /// <summary>
        /// Set by ApplyCommands when it meets a column order line; BuildResultList writes the
        /// column order line only while this is true.
        /// </summary>
        private bool StopRequested = false;
        /// <summary>
        /// Command list indexes gathered by ApplyCommands and selected only when a later
        /// Messages[65] line is reached; RefreshLists clears it.
        /// </summary>
        private List<int> selectedIndices = new List<int>();
        private object Components;
        private System.Windows.Forms.TabPage notesTextBox;
        private System.Windows.Forms.Button statusLabel;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.TabControl cancelButton;
        private System.Windows.Forms.Button refreshButton;
        private System.Windows.Forms.TextBox SourceBox;
        private System.Windows.Forms.Button OpenItem;
        private System.Windows.Forms.Button clearButton2;
        private System.Windows.Forms.Button saveButton;
        private System.Windows.Forms.Button filterComboBox;
        private System.Windows.Forms.Label sortComboBox;
        private System.Windows.Forms.Panel rangeTextBox;
        private System.Windows.Forms.Label rangeLabel;
        private System.Windows.Forms.Label columnsLabel;
        private System.Windows.Forms.Button RefreshItem;
        private System.Windows.Forms.Label previewLabel;
        private System.Windows.Forms.Label previewTextBox;
        private System.Windows.Forms.Label headerCheckBox;
        private System.Windows.Forms.Label totalsCheckBox;
        private System.Windows.Forms.ListBox LeftEditor;
        private System.Windows.Forms.Label availableLabel;
        private System.Windows.Forms.Label availableCountLabel;
        private System.Windows.Forms.Button clearButton;
        private System.Windows.Forms.TabControl mainTabControl;
        private System.Windows.Forms.TabPage dataTab;
        private System.Windows.Forms.TabPage listTab;
        private System.Windows.Forms.ListBox RightEditor;
        private System.Windows.Forms.Label pagesTextBox;
        private System.Windows.Forms.Label pagesLabel;
        private System.Windows.Forms.Button optionsGroupBox;
        private System.Windows.Forms.Label optionsLabel;
        private System.Windows.Forms.Button deleteButton;
        private System.Windows.Forms.Label outputLabel;
        private System.Windows.Forms.Button editButton;
        private System.Windows.Forms.Label outputButton;
        private System.Windows.Forms.Button browseButton;
        private System.Windows.Forms.Label browseLabel;
        private System.Windows.Forms.Button SaveItem;
        private System.Windows.Forms.Button summaryPanel;
        private System.Windows.Forms.TextBox TargetBox;
        private System.Windows.Forms.TabPage settingsTab;
        private System.Windows.Forms.Label settingsLabel;
        private System.Windows.Forms.Label helpLabel;
        private System.Windows.Forms.CheckBox selectAllCheckBox;
        private System.Windows.Forms.TabPage pagesTab;
        private System.Windows.Forms.ListBox commandListBox;
        private System.Windows.Forms.Label commandLabel;
        private System.Windows.Forms.RadioButton fullRadioButton;
        private System.Windows.Forms.RadioButton partialRadioButton;
        private System.Windows.Forms.Label modeLabel;
        private System.Windows.Forms.RadioButton singleRadioButton;

        /// <summary>
        /// Order matters here. The controls must exist before RefreshLists fills them, and the
        /// lists must be filled before ApplyCommands, which finds entries by matching their text.
        /// </summary>
        internal AnalyticsForm2(ConfigParser eng1, List<string> funcLines) {
            app = (Excel.Application) ExcelDnaUtil.Application;
            InitializeComponent();
            Height = 449;
            activeWorkbookName = ((Excel._Application) app).ActiveWorkbook.Name;
            activeSheetName = (string) ((dynamic) ((Excel._Application) app).ActiveSheet).Name;

            source = eng1;
            RefreshLists();

            // With null lines the form keeps the defaults set by RefreshLists.
            if (funcLines != null) {
                ApplyCommands(funcLines);
            }
        }


        // Allows access to the function written.
        internal List<string> GetFunction() {
            return results;
        }

        private void HandleCommandClick(object sender, EventArgs e) {
            // The sender's tag, not its text, picks the action, so each button must carry one of
            // the three tags compared below; a tag that matches none does nothing.
            String controlName = GetControlTag((Control) sender).ToString();
            if (StringsEqual(controlName, AnalyticsPanel.Messages[709])) {
                CloseForm(this);
            } else if (StringsEqual(controlName, AnalyticsPanel.Messages[724])) {
                ExportRequest request = new ExportRequest(AnalyticsPanel.Messages[751], (string) ((ConfigParser) source).ExportStatus);
                ShowControl(request);
            } else if (StringsEqual(controlName, AnalyticsPanel.Messages[726])) {
                BuildResultList();
            }
        }

        /// <summary>
        /// Starts a fresh list on each call. It writes two header lines for the selected tab, then
        /// that tab's settings, then the closing Messages[768] line, which is added on every path,
        /// even when none of the listed tabs is selected.
        /// </summary>
        private void BuildResultList() {
            results = new List<string>();
            if (GetSelectedTab(mainTabControl) == dataTab) {
                results.Add(AnalyticsPanel.Messages[752]);
                results.Add(AnalyticsPanel.Messages[753]);
                StringBuilder columns = new StringBuilder();
                for (int i = 0; i < GetItemCount(GetListItems(LeftEditor)); i++) {
                    string currentLine = GetItemAt(GetListItems(LeftEditor), i).ToString();
                    // An entry holding the Delimiter has an output and is written with the
                    // Delimiter turned into a space, so "Col3♦Total" becomes "Col3 Total" after
                    // the Messages[754] prefix.
                    if (currentLine.Contains(Delimiter)) {
                        results.Add((string) ConcatStrings(AnalyticsPanel.Messages[754], ReplaceChar(currentLine, Delimiter, ' ')));
                    }
                    // Puts the separator before every key except the first.
                    if (GetBuilderLength(columns) > 0) {
                        AppendText(columns, AnalyticsPanel.Messages[167]);
                    }
                    // Only the key before the Delimiter, or before the first Messages[0], joins
                    // the column list, so "Col3♦Total" adds "Col3".
                    if (currentLine.Contains(Delimiter)) {
                        currentLine = (string) SubstringRange(currentLine, 0, IndexOfChar(currentLine, Delimiter));
                    } else if (ContainsText(currentLine, AnalyticsPanel.Messages[0])) {
                        currentLine = (string) SubstringRange(currentLine, 0, IndexOfText(currentLine, AnalyticsPanel.Messages[0]));
                    }
                    AppendText(columns, currentLine);
                }
                // The order of all keys, including keys without an output, is written only when
                // StopRequested is set.
                if (StopRequested) {
                    results.Add((string) ConcatStrings(AnalyticsPanel.Messages[755], columns.ToString()));
                }
            } else if (GetSelectedTab(mainTabControl) == listTab) {
                results.Add(AnalyticsPanel.Messages[756]);
                results.Add(AnalyticsPanel.Messages[757]);
                for (int i = 0; i < GetItemCount(GetListItems(RightEditor)); i++) {
                    string item = GetItemAt(GetListItems(RightEditor), i).ToString();
                    // Drops the first character, which strips the leading Delimiter that
                    // ApplyCommands puts on an unmatched name, so "♦Sales" is written as "Sales".
                    if (item.Contains(Delimiter)) {
                        item = (string) SubstringFrom(item, 1);
                    }
                    results.Add((string) ConcatStrings(AnalyticsPanel.Messages[758], item));
                }
                if (IsCheckBoxChecked(selectAllCheckBox)) {
                    results.Add(AnalyticsPanel.Messages[759]);
                }
            } else if (GetSelectedTab(mainTabControl) == settingsTab) {
                results.Add(AnalyticsPanel.Messages[760]);
                results.Add(AnalyticsPanel.Messages[761]);
            } else if (GetSelectedTab(mainTabControl) == pagesTab) {
                results.Add(AnalyticsPanel.Messages[762]);
                results.Add(AnalyticsPanel.Messages[763]);
                // Only the first checked radio button in this chain is written; with none checked,
                // no mode line is added.
                if (IsRadioChecked(partialRadioButton)) {
                    results.Add(AnalyticsPanel.Messages[764]);
                } else if (IsRadioChecked(fullRadioButton)) {
                    results.Add(AnalyticsPanel.Messages[765]);
                } else if (IsRadioChecked(singleRadioButton)) {
                    results.Add(AnalyticsPanel.Messages[766]);
                }
                // Each selected command is written in list order, cut off before its first
                // Messages[0].
                foreach (int index in (IEnumerable) GetSelectedIndices(commandListBox)) {
                    string command = GetItemAt(GetListItems(commandListBox), index).ToString();
                    if (ContainsText(command, AnalyticsPanel.Messages[0])) {
                        command = (string) SubstringRange(command, 0, IndexOfText(command, AnalyticsPanel.Messages[0]));
                    }
                    results.Add((string) ConcatStrings(AnalyticsPanel.Messages[767], command));
                }
            }
            results.Add(AnalyticsPanel.Messages[768]);
            // Setting the result to OK lets the caller pick up the lines through GetFunction.
            SetDialogResult(this, DialogResult.OK);
        }

        /// <summary>
        /// Replays earlier output lines against the freshly filled lists. Each line is matched
        /// case-insensitively by prefix, the first matching branch handles it, and a line that
        /// matches no branch is skipped.
        /// </summary>
        private void ApplyCommands(List<string> funcLines) {
            selectedIndices = new List<int>();
            foreach (string text in funcLines) {
                if (text.StartsWith(AnalyticsPanel.Messages[753], StringComparison.OrdinalIgnoreCase)) {
                    ((TabControl) mainTabControl).SelectedTab = (TabPage) dataTab;
                } else if (text.StartsWith(AnalyticsPanel.Messages[757], StringComparison.OrdinalIgnoreCase)) {
                    ((TabControl) mainTabControl).SelectedTab = (TabPage) listTab;
                    ((ListBox) RightEditor).Items.Clear();
                } else if (text.StartsWith(AnalyticsPanel.Messages[759], StringComparison.OrdinalIgnoreCase)) {
                    ((CheckBox) selectAllCheckBox).Checked = true;
                } else if (text.StartsWith(AnalyticsPanel.Messages[761], StringComparison.OrdinalIgnoreCase)) {
                    ((TabControl) mainTabControl).SelectedTab = (TabPage) settingsTab;
                } else if (text.StartsWith(AnalyticsPanel.Messages[754], StringComparison.OrdinalIgnoreCase)) {
                    // The text after the first Messages[157] is split at its first Messages[0]
                    // into key and output. If Messages[157] is absent, IndexOf gives -1 and the
                    // whole line is used; if Messages[0] is absent, Substring gets -1 and throws.
                    String string2 = text.Substring(text.IndexOf(AnalyticsPanel.Messages[157]) + 1);
                    String description = string2.Substring(0, string2.IndexOf(AnalyticsPanel.Messages[0]));
                    String output = string2.Substring(string2.IndexOf(AnalyticsPanel.Messages[0]) + 1);
                    for (int j = 0; j < ((ListBox) LeftEditor).Items.Count; j++) {
                        // Only the first entry whose key matches is rewritten as key, Delimiter,
                        // output; with no match, the line has no effect.
                        if (((ListBox) LeftEditor).Items[j].ToString().StartsWith(description + AnalyticsPanel.Messages[0])) {
                            ((ListBox) LeftEditor).Items[j] = description + Delimiter + output;
                            break;
                        }
                    }
                } else if (text.StartsWith(AnalyticsPanel.Messages[755], StringComparison.OrdinalIgnoreCase)) {
                    // Turns on the column order line for BuildResultList.
                    StopRequested = true;
                    String tempString2 = text.Substring(text.IndexOf(AnalyticsPanel.Messages[157]) + 1);
                    // Keys are separated by commas, as in "C,A".
                    String[] tempStringArray = tempString2.Split(',');
                    List<String> tempStringList = new List<string>();
                    // Copies the entries before clearing so they can be re-added in the listed
                    // order.
                    for (int j = 0; j < ((ListBox) LeftEditor).Items.Count; j++) {
                        tempStringList.Add(((ListBox) LeftEditor).Items[j].ToString());
                    }
                    ((ListBox) LeftEditor).Items.Clear();
                    // Entries named in the line are re-added in its order and the rest are
                    // dropped. With entries for A, B and C and the keys "C,A", LeftEditor ends as
                    // C then A. A key named twice adds its entry twice.
                    foreach (String item in tempStringArray) {
                        // Searches from the end, so the last entry with that key wins.
                        for (int k = tempStringList.Count - 1; k >= 0; k--) {
                            if (tempStringList[k].StartsWith(item + AnalyticsPanel.Messages[0]) ||
                                tempStringList[k].StartsWith(item + Delimiter)) {
                                ((ListBox) LeftEditor).Items.Add(tempStringList[k]);
                                break;
                            }
                        }
                    }
                } else if (text.StartsWith(AnalyticsPanel.Messages[758], StringComparison.OrdinalIgnoreCase)) {
                    String string2 = text.Substring(text.IndexOf(AnalyticsPanel.Messages[157]) + 1);
                    // Records whether the name equals the part after the first Messages[0] of some
                    // LeftEditor entry, or the whole entry when that entry has no Messages[0].
                    bool flag = false;
                    for (int j = 0; j < ((ListBox) LeftEditor).Items.Count; j++) {
                        String item = ((ListBox) LeftEditor).Items[j].ToString();
                        if (item.Contains(AnalyticsPanel.Messages[0])) {
                            item = item.Substring(item.IndexOf(AnalyticsPanel.Messages[0]) + 1);
                        }
                        if (string2 == item) {
                            flag = true;
                            break;
                        }
                    }
                    // Unmatched names get a leading Delimiter, which BuildResultList strips again.
                    if (flag) {
                        ((ListBox) RightEditor).Items.Add(string2);
                    } else {
                        ((ListBox) RightEditor).Items.Add(Delimiter + string2);
                    }
                } else if (text.StartsWith(AnalyticsPanel.Messages[763], StringComparison.OrdinalIgnoreCase)) {
                    ((TabControl) mainTabControl).SelectedTab = (TabPage) pagesTab;
                } else if (text.StartsWith(AnalyticsPanel.Messages[764], StringComparison.OrdinalIgnoreCase)) {
                    ((RadioButton) partialRadioButton).Checked = true;
                } else if (text.StartsWith(AnalyticsPanel.Messages[765], StringComparison.OrdinalIgnoreCase)) {
                    ((RadioButton) fullRadioButton).Checked = true;
                } else if (text.StartsWith(AnalyticsPanel.Messages[766], StringComparison.OrdinalIgnoreCase)) {
                    ((RadioButton) singleRadioButton).Checked = true;
                } else if (text.StartsWith(AnalyticsPanel.Messages[767], StringComparison.OrdinalIgnoreCase)) {
                    // Only records the index of the first command item that starts with this name
                    // followed by Messages[0]; nothing is selected yet.
                    String outputArgName = text.Substring(text.IndexOf(AnalyticsPanel.Messages[157]) + 1);
                    for (int j = 0; j < ((ListBox) commandListBox).Items.Count; j++) {
                        String item = ((ListBox) commandListBox).Items[j].ToString();
                        if (item.StartsWith(outputArgName + AnalyticsPanel.Messages[0])) {
                            selectedIndices.Add(j);
                            break;
                        }
                    }
                } else if (text.StartsWith(AnalyticsPanel.Messages[65], StringComparison.OrdinalIgnoreCase)) {
                    // Selections are applied only here, so Messages[767] lines take effect only if
                    // a Messages[65] line follows them.
                    foreach (int j in selectedIndices) {
                        ((ListBox) commandListBox).SetSelected(j, true);
                    }
                }
            }
            // Empties results so that replayed lines are not returned as if the user had
            // confirmed.
            results = new List<string>();
            ((Control) LeftEditor).Refresh();
        }

        /// <summary>
        /// Rebuilds all three lists from the outputs of the ColumnParser cached under
        /// ConfigParser.CacheKey, adding one entry per index to each list.
        /// </summary>
        private void RefreshLists() {
            ColumnParser parser = ((ConfigParser) source).Entries[ConfigParser.CacheKey];
            ClearItems(GetListItems(LeftEditor));
            ClearItems(GetListItems(RightEditor));
            ClearItems(GetListItems(commandListBox));
            Dictionary<int, string> outputs = parser.Outputs();
            // Indexes run from 0 to the dictionary's count minus one. For keys {0, 5}, only 0 and
            // 1 are visited: 0 gets its name, 1 gets just LoadCoreItem(1), and 5 is not listed.
            for (int i = 0; i < GetDictionaryCount(outputs); i++) {
                string name;
                if (outputs.TryGetValue(i, out name)) {
                    // A named index appears as LoadCoreItem, Messages[0], name in LeftEditor and
                    // the command list, but as the bare name in RightEditor. For {0:"Price"},
                    // RightEditor shows "Price". ApplyCommands relies on these forms when
                    // matching.
                    AddItem(GetListItems(LeftEditor), ConcatThreeStrings(LoadCoreItem(i), AnalyticsPanel.Messages[0], name));
                    AddItem(GetListItems(RightEditor), name);
                    AddItem(GetListItems(commandListBox), ConcatThreeStrings(LoadCoreItem(i), AnalyticsPanel.Messages[0], name));
                } else {
                    AddItem(GetListItems(LeftEditor), LoadCoreItem(i));
                    AddItem(GetListItems(RightEditor), LoadCoreItem(i));
                    AddItem(GetListItems(commandListBox), LoadCoreItem(i));
                }
            }
            // Old indexes would point into the rebuilt list, so they are dropped.
            ClearIntList(selectedIndices);
            // The command list gets one extra last entry, Messages[769], which the other two lists
            // lack.
            AddItem(GetListItems(commandListBox), AnalyticsPanel.Messages[769]);
            RefreshControl(LeftEditor);
            RefreshControl(RightEditor);
            RefreshControl(commandListBox);
        }
    }
}
