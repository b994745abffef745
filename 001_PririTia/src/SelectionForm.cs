/*
 * Builds a dialog in which the user puts together an ordered list of conditions on the columns
 * listed for the active Excel sheet, and turns that list into text lines. The constructor fills
 * the column choices from the ColumnParser kept in the configuration. When it is given earlier
 * lines, it replays them through LoadFunction to restore the mode, the options and the conditions.
 * The two add buttons build each condition from the column, operator and value controls, while the
 * remove and move buttons reorder or drop entries. OK runs ApplySelection, which writes
 * functionLines using the same line prefixes LoadFunction recognises; callers read the result
 * through GetFunction.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using Microsoft.CSharp.RuntimeBinder;
using Excel = Microsoft.Office.Interop.Excel;
namespace PririTia {
    internal class SelectionForm : Form {
        /// <summary>
        /// Excel application object, captured in the constructor and used there to read the active
        /// workbook and sheet.
        /// </summary>
        internal System.Object app;
        private System.Object config;
        /// <summary>
        /// Output lines produced by ApplySelection. LoadFunction resets this to an empty list, so
        /// GetFunction returns nothing useful until OK has been pressed.
        /// </summary>
        private List<string> functionLines;
        private System.Object workbookName;
        private System.Object sheetName;
        private List<int> selectedIndexes;
        /// <summary>
        /// ColumnParser taken from the configuration entries, or null when that entry holds null.
        /// LoadColumns and ColumnComboBox_SelectedIndexChanged both check for null before using it.
        /// </summary>
        private System.Object columnParser;
        /// <summary>
        /// Character placed between the fields of each condition string built by the add buttons,
        /// padded on both sides by Messages[0].
        /// </summary>
        private char marker;
        private System.Object components;
        private System.Object mainTabPage;
        private System.Object okButton;
        private System.Object helpButton;
        private System.Object cancelButton;
        private System.Object tabControl;
        private System.Object sectionLabel;
        private System.Object secondOptionCheckBox;
        private System.Object firstOptionCheckBox;
        private System.Object firstModeRadioButton;
        private System.Object secondModeRadioButton;
        private System.Object descriptionLabel;
        private System.Object headerPanel;
        private System.Object headerTextLabel;
        private System.Object headerTitleLabel;
        private System.Object addAlternativeButton;
        private System.Object valueTextBox;
        private System.Object moveDownButton;
        private System.Object moveUpButton;
        private System.Object removeButton;
        private System.Object addButton;
        private System.Object valueLabel;
        private System.Object operatorLabel;
        private System.Object columnLabel;
        private System.Object operatorComboBox;
        private System.Object columnComboBox;
        private System.Object conditionsListBox;
        private System.Object optionCheckBox;
        private System.Object conditionGroupBox;
        private System.Object useNamesCheckBox;
        /// <summary>
        /// Fetches the Excel instance through ExcelDna, builds the controls, and then records the
        /// active workbook and sheet. InitializeComponent must run before ResetForm and
        /// LoadFunction, because both cast and use the control fields it creates.
        /// </summary>
        internal SelectionForm(ConfigParser configParser, List<string> lines)
        {
            app = (Excel.Application)ExcelDna.Integration.ExcelDnaUtil.Application;
            selectedIndexes = new List<int>();
            marker = '♦';
            InitializeComponent();
            // Overrides the height given by ClientSize in InitializeComponent.
            Height = 449;
            workbookName = ((Excel._Application)app).ActiveWorkbook.Name;
            // The dynamic member-get call site is created on the first construction only and then
            // reused from the static cache by every later instance.
            if (CallSiteCache.GetMemberSite == null)
            {
                CallSiteCache.GetMemberSite = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, Runtime2.RuntimeNames.GetString(12868), typeof(SelectionForm), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            }
            // Reads the member named by the runtime string from ActiveSheet through late binding,
            // then casts the result to string.
            sheetName = (string)(dynamic)CallSiteCache.GetMemberSite.Target(CallSiteCache.GetMemberSite, ((Excel._Application)app).ActiveSheet);
            config = configParser;
            // The parser is looked up by raldaDex.CacheKey, so the column choices depend on
            // whatever the configuration holds under that key.
            columnParser = ((ConfigParser)config).Entries[raldaDex.CacheKey];
            ResetForm();
            // A null list means a new, empty selection; otherwise the earlier lines are parsed
            // back into the controls.
            if (lines != null)
            {
                LoadFunction(lines);
            }
        }
        internal List<string> GetFunction()
        {
            return functionLines;
        }
        /// <summary>
        /// Shared click handler for the cancel, help and OK buttons. It tells them apart by the Tag
        /// strings that InitializeComponent assigns: Messages[709], [724] and [726] respectively.
        /// </summary>
        private void ActionButton_Click(System.Object sender, System.EventArgs e)
        {
            string tag;
            tag = ((Control)sender).Tag.ToString();
            if (tag.Equals(AnalyticsPanel.Messages[709]))
            {
                // The cancel button also has DialogResult.Cancel set, so a caller that shows the
                // form as a dialog sees Cancel.
                this.Close();
                return;
            } else if (tag.Equals(AnalyticsPanel.Messages[724]))
            {
                ExportRequest helpForm;
                // Opens the help window modelessly and passes it the ExportStatus from the
                // configuration. The selection dialog stays open behind it.
                helpForm = new ExportRequest(AnalyticsPanel.Messages[1217], (string)((ConfigParser)config).ExportStatus);
                helpForm.Show();
                return;
            } else if (tag.Equals(AnalyticsPanel.Messages[726]))
            {
                ApplySelection();
            }
        }
        /// <summary>
        /// Serialises the form into functionLines in this order: header line, one mode line,
        /// optional option lines, one line per condition in list order, and a closing line.
        /// </summary>
        private void ApplySelection()
        {
            functionLines = new List<string>();
            functionLines.Add(AnalyticsPanel.Messages[1218]);
            // With no conditions, only the header line is kept and DialogResult is not set, so the
            // form stays open.
            if (((ListBox)conditionsListBox).Items.Count == 0)
            {
                return;
            }
            if (((RadioButton)firstModeRadioButton).Checked)
            {
                // The prefixes written here (Messages[1219] to [1223]) are the ones LoadFunction
                // matches when it reads the lines back.
                functionLines.Add(AnalyticsPanel.Messages[1219]);
            } else
            {
                functionLines.Add(AnalyticsPanel.Messages[1220]);
            }
            if (((CheckBox)firstOptionCheckBox).Checked)
            {
                functionLines.Add(AnalyticsPanel.Messages[1221]);
            }
            if (((CheckBox)secondOptionCheckBox).Checked)
            {
                functionLines.Add(AnalyticsPanel.Messages[1222]);
            }
            foreach (object item in ((ListBox)conditionsListBox).Items)
            {
                // Each condition is stored with its leading and trailing whitespace removed, after
                // the per-condition prefix.
                functionLines.Add(AnalyticsPanel.Messages[1223] + item.ToString().Trim());
            }
            functionLines.Add(AnalyticsPanel.Messages[1224]);
            // Setting DialogResult to OK closes the form when it was shown as a dialog.
            DialogResult = DialogResult.OK;
        }
        /// <summary>
        /// Restores the controls from previously produced lines. Each line is matched
        /// case-insensitively against the prefixes in this order, and the first match wins. Lines
        /// matching no prefix, such as the header and closing lines, are ignored.
        /// </summary>
        private void LoadFunction(List<string> lines)
        {
            selectedIndexes = new List<int>();
            string condition;
            foreach (string line in lines)
            {
                if (line.StartsWith(AnalyticsPanel.Messages[1219], StringComparison.OrdinalIgnoreCase))
                {
                    ((RadioButton)firstModeRadioButton).Checked = true;
                } else if (line.StartsWith(AnalyticsPanel.Messages[1220], StringComparison.OrdinalIgnoreCase))
                {
                    ((RadioButton)secondModeRadioButton).Checked = true;
                } else if (line.StartsWith(AnalyticsPanel.Messages[1221], StringComparison.OrdinalIgnoreCase))
                {
                    ((CheckBox)firstOptionCheckBox).Checked = true;
                } else if (line.StartsWith(AnalyticsPanel.Messages[1222], StringComparison.OrdinalIgnoreCase))
                {
                    ((CheckBox)secondOptionCheckBox).Checked = true;
                } else if (line.StartsWith(AnalyticsPanel.Messages[1223], StringComparison.OrdinalIgnoreCase))
                {
                    // Keeps the text after the first Messages[157]. If that text is absent,
                    // IndexOf gives -1, the +1 makes it 0, and the whole line is kept.
                    condition = line.Substring(line.IndexOf(AnalyticsPanel.Messages[157]) + 1);
                    // A condition beginning with Messages[559] gets Messages[0] put in front of it
                    // before it is listed.
                    if (condition.StartsWith(AnalyticsPanel.Messages[559]))
                    {
                        condition = AnalyticsPanel.Messages[0] + condition;
                    }
                    ((ListBox)conditionsListBox).Items.Add(condition);
                }
            }
            // Clears any earlier output, so reopening without pressing OK yields an empty
            // function.
            functionLines = new List<string>();
            // CanApply returns true unconditionally, so the OK button ends up enabled here and in
            // each other caller.
            if (CanApply())
            {
                ((Control)okButton).Enabled = true;
                return;
            }
            ((Control)okButton).Enabled = false;
        }
        /// <summary>
        /// Empties the condition list and refills the column combo box.
        /// </summary>
        private void ResetForm()
        {
            ((ListBox)conditionsListBox).Items.Clear();
            LoadColumns();
        }
        /// <summary>
        /// Fills the column combo box with one entry per parsed column, written as
        /// raldaDex.GetColumnName(i), then Messages[0], then the column's value, and selects the
        /// first entry.
        /// </summary>
        private void LoadColumns()
        {
            Dictionary<int, string> columns;
            ((ComboBox)columnComboBox).Items.Clear();
            if (columnParser == null)
            {
                return;
            }
            columns = ((ColumnParser)columnParser).GetColumns();
            // Items.Insert(i, ...) requires the keys to come in ascending order starting at 0 with
            // no gaps. Otherwise the index is past the end of the list and Insert throws.
            foreach (int i in columns.Keys)
            {
                ((ComboBox)columnComboBox).Items.Insert(i, raldaDex.GetColumnName(i) + AnalyticsPanel.Messages[0] + columns[i]);
            }
            // Setting SelectedIndex raises SelectedIndexChanged, which loads the operator list for
            // the first column.
            if (((ComboBox)columnComboBox).Items.Count > 0)
            {
                ((ListControl)columnComboBox).SelectedIndex = 0;
            }
        }
        /// <summary>
        /// Owner-draws each condition in black text. A selected row is drawn on yellow instead of
        /// the system highlight.
        /// </summary>
        private void ConditionsListBox_DrawItem(System.Object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            if (e.Index < 0)
            {
                return;
            }
            if ((e.State & System.Windows.Forms.DrawItemState.Selected) == System.Windows.Forms.DrawItemState.Selected)
            {
                // Clears the Selected bit with XOR and supplies Yellow as the back colour, so
                // DrawBackground paints yellow rather than the highlight colour.
                e = new System.Windows.Forms.DrawItemEventArgs(e.Graphics, e.Font, e.Bounds, e.Index, e.State ^ System.Windows.Forms.DrawItemState.Selected, e.ForeColor, Color.Yellow);
            }
            e.DrawBackground();
            e.Graphics.DrawString(((ListBox)conditionsListBox).Items[e.Index].ToString(), e.Font, Brushes.Black, (RectangleF)e.Bounds, StringFormat.GenericDefault);
            e.DrawFocusRectangle();
        }
        /// <summary>
        /// Rebuilds the operator list for the type of the chosen column. Type 1 offers five
        /// operators and enables optionCheckBox. Types 2 and 3 offer their own five or six
        /// operators and disable and clear optionCheckBox. The first operator is then selected.
        /// </summary>
        private void ColumnComboBox_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            int selectedIndex;
            int columnType;
            string[] firstSet;
            string[] secondSet;
            string[] thirdSet;
            // Nothing happens while the combo box or the parser has no columns, or while the
            // parser is null.
            if (((ComboBox)columnComboBox).Items.Count <= 0 || columnParser == null || ((ColumnParser)columnParser).GetCount() <= 0)
            {
                return;
            }
            selectedIndex = ((ListControl)columnComboBox).SelectedIndex;
            // The combo box index is passed straight to GetColumnType, which relies on the combo
            // box order matching the parser's column indexes, as LoadColumns sets up.
            columnType = ((ColumnParser)columnParser).GetColumnType(selectedIndex);
            if (columnType == 1)
            {
                ((Control)optionCheckBox).Enabled = true;
                ((ComboBox)operatorComboBox).Items.Clear();
                firstSet = new string[5] {AnalyticsPanel.Messages[365], AnalyticsPanel.Messages[366], AnalyticsPanel.Messages[367], AnalyticsPanel.Messages[368], AnalyticsPanel.Messages[369]};
                foreach (string operatorText in firstSet)
                {
                    ((ComboBox)operatorComboBox).Items.Add(operatorText);
                }
            } else if (columnType == 2)
            {
                ((Control)optionCheckBox).Enabled = false;
                ((CheckBox)optionCheckBox).Checked = false;
                ((ComboBox)operatorComboBox).Items.Clear();
                secondSet = new string[6] {AnalyticsPanel.Messages[365], AnalyticsPanel.Messages[375], AnalyticsPanel.Messages[376], AnalyticsPanel.Messages[377], AnalyticsPanel.Messages[378], AnalyticsPanel.Messages[379]};
                foreach (string operatorText in secondSet)
                {
                    ((ComboBox)operatorComboBox).Items.Add(operatorText);
                }
            } else if (columnType == 3)
            {
                ((Control)optionCheckBox).Enabled = false;
                ((CheckBox)optionCheckBox).Checked = false;
                ((ComboBox)operatorComboBox).Items.Clear();
                thirdSet = new string[5] {AnalyticsPanel.Messages[365], AnalyticsPanel.Messages[380], AnalyticsPanel.Messages[381], AnalyticsPanel.Messages[382], AnalyticsPanel.Messages[383]};
                foreach (string operatorText in thirdSet)
                {
                    ((ComboBox)operatorComboBox).Items.Add(operatorText);
                }
            }
            ((ListControl)operatorComboBox).SelectedIndex = 0;
        }
        private Boolean CanApply()
        {
            return true;
        }
        /// <summary>
        /// Removes the selected condition, if one is selected, and then refreshes the OK button
        /// state.
        /// </summary>
        private void RemoveButton_Click(System.Object sender, System.EventArgs e)
        {
            int selectedIndex;
            selectedIndex = ((ListControl)conditionsListBox).SelectedIndex;
            if (selectedIndex > -1)
            {
                ((ListBox)conditionsListBox).Items.RemoveAt(selectedIndex);
            }
            if (CanApply())
            {
                ((Control)okButton).Enabled = true;
                return;
            }
            ((Control)okButton).Enabled = false;
        }
        /// <summary>
        /// Moves the selected condition one place up and keeps it selected. The first row, or no
        /// selection, is left as it is.
        /// </summary>
        private void MoveUpButton_Click(System.Object sender, System.EventArgs e)
        {
            int selectedIndex;
            object selectedItem;
            int newIndex;
            selectedIndex = ((ListControl)conditionsListBox).SelectedIndex;
            if (selectedIndex > 0)
            {
                newIndex = selectedIndex - 1;
                // The item is removed and reinserted because ListBox items cannot be swapped in
                // place. With identical strings in the list, Remove drops the first match rather
                // than necessarily the selected row.
                selectedItem = ((ListBox)conditionsListBox).SelectedItem;
                ((ListBox)conditionsListBox).Items.Remove(selectedItem);
                ((ListBox)conditionsListBox).Items.Insert(newIndex, selectedItem);
                ((ListBox)conditionsListBox).SetSelected(newIndex, true);
            }
            if (CanApply())
            {
                ((Control)okButton).Enabled = true;
                return;
            }
            ((Control)okButton).Enabled = false;
        }
        /// <summary>
        /// Moves the selected condition one place down. The upper bound stops the last row from
        /// moving past the end.
        /// </summary>
        private void MoveDownButton_Click(System.Object sender, System.EventArgs e)
        {
            int selectedIndex;
            object selectedItem;
            int newIndex;
            selectedIndex = ((ListControl)conditionsListBox).SelectedIndex;
            if (selectedIndex > -1 && selectedIndex < ((ListBox)conditionsListBox).Items.Count - 1)
            {
                newIndex = selectedIndex + 1;
                selectedItem = ((ListBox)conditionsListBox).SelectedItem;
                ((ListBox)conditionsListBox).Items.Remove(selectedItem);
                ((ListBox)conditionsListBox).Items.Insert(newIndex, selectedItem);
                ((ListBox)conditionsListBox).SetSelected(newIndex, true);
            }
            if (CanApply())
            {
                ((Control)okButton).Enabled = true;
                return;
            }
            ((Control)okButton).Enabled = false;
        }
        /// <summary>
        /// Builds one condition from the column, operator and value controls and appends it. For a
        /// combo box item made of name part N, Messages[0] and value part V, a checked
        /// useNamesCheckBox takes V and an unchecked one takes N.
        /// </summary>
        private void AddButton_Click(System.Object sender, System.EventArgs e)
        {
            StringBuilder condition;
            string column;
            column = ((Control)columnComboBox).Text;
            if (((CheckBox)useNamesCheckBox).Checked)
            {
                column = column.Substring(column.IndexOf(AnalyticsPanel.Messages[0]) + 1);
            } else
            {
                column = column.Substring(0, column.IndexOf(AnalyticsPanel.Messages[0]));
            }
            condition = new StringBuilder();
            condition.Append(column);
            // Fields are joined by Messages[0], the marker and Messages[0], giving column,
            // separator, operator, separator, value.
            condition.Append(AnalyticsPanel.Messages[0]).Append(marker).Append(AnalyticsPanel.Messages[0]);
            condition.Append(((Control)operatorComboBox).Text);
            condition.Append(AnalyticsPanel.Messages[0]).Append(marker).Append(AnalyticsPanel.Messages[0]);
            condition.Append(((Control)valueTextBox).Text);
            // When names are not used, an extra Messages[356] field is appended. When
            // optionCheckBox is ticked, a Messages[357] field is added after that.
            if (!((CheckBox)useNamesCheckBox).Checked)
            {
                condition.Append(AnalyticsPanel.Messages[0]).Append(marker).Append(AnalyticsPanel.Messages[0]);
                condition.Append(AnalyticsPanel.Messages[356]);
            }
            if (((CheckBox)optionCheckBox).Checked)
            {
                condition.Append(AnalyticsPanel.Messages[0]).Append(marker).Append(AnalyticsPanel.Messages[0]);
                condition.Append(AnalyticsPanel.Messages[357]);
            }
            // Every condition after the first gets the Messages[1225] prefix, so the first row
            // never carries a joining prefix.
            if (((ListBox)conditionsListBox).Items.Count > 0)
            {
                ((ListBox)conditionsListBox).Items.Add(AnalyticsPanel.Messages[1225] + condition.ToString());
            } else
            {
                ((ListBox)conditionsListBox).Items.Add(condition.ToString());
            }
            ((Control)conditionsListBox).Refresh();
        }
        /// <summary>
        /// Same construction as AddButton_Click. The only difference is that later rows are
        /// prefixed with Messages[560] instead of Messages[1225].
        /// </summary>
        private void AddAlternativeButton_Click(System.Object sender, System.EventArgs e)
        {
            StringBuilder condition;
            string column;
            column = ((Control)columnComboBox).Text;
            if (((CheckBox)useNamesCheckBox).Checked)
            {
                column = column.Substring(column.IndexOf(AnalyticsPanel.Messages[0]) + 1);
            } else
            {
                column = column.Substring(0, column.IndexOf(AnalyticsPanel.Messages[0]));
            }
            condition = new StringBuilder();
            condition.Append(column);
            condition.Append(AnalyticsPanel.Messages[0]).Append(marker).Append(AnalyticsPanel.Messages[0]);
            condition.Append(((Control)operatorComboBox).Text);
            condition.Append(AnalyticsPanel.Messages[0]).Append(marker).Append(AnalyticsPanel.Messages[0]);
            condition.Append(((Control)valueTextBox).Text);
            if (!((CheckBox)useNamesCheckBox).Checked)
            {
                condition.Append(AnalyticsPanel.Messages[0]).Append(marker).Append(AnalyticsPanel.Messages[0]);
                condition.Append(AnalyticsPanel.Messages[356]);
            }
            if (((CheckBox)optionCheckBox).Checked)
            {
                condition.Append(AnalyticsPanel.Messages[0]).Append(marker).Append(AnalyticsPanel.Messages[0]);
                condition.Append(AnalyticsPanel.Messages[357]);
            }
            if (((ListBox)conditionsListBox).Items.Count > 0)
            {
                ((ListBox)conditionsListBox).Items.Add(AnalyticsPanel.Messages[560] + condition.ToString());
            } else
            {
                ((ListBox)conditionsListBox).Items.Add(condition.ToString());
            }
            ((Control)conditionsListBox).Refresh();
        }
        /// <summary>
        /// Owner-draws column entries as two parts split at the first Messages[0]. The colours swap
        /// with useNamesCheckBox: when it is checked, the first part is LimeGreen and the second
        /// black, and the reverse when it is unchecked.
        /// </summary>
        private void ColumnComboBox_DrawItem(System.Object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            string item;
            int separatorIndex;
            string columnPart;
            string namePart;
            System.Drawing.Rectangle bounds;
            if (e.Index < 0)
            {
                return;
            }
            e.DrawBackground();
            item = ((ComboBox)columnComboBox).Items[e.Index].ToString();
            separatorIndex = item.IndexOf(AnalyticsPanel.Messages[0]);
            // The split is used only when the separator is neither the first nor the last
            // character. Otherwise the whole item is drawn in black.
            if (separatorIndex > 0 && separatorIndex < item.Length - 1)
            {
                columnPart = item.Substring(0, separatorIndex);
                namePart = item.Substring(separatorIndex + 1);
                e.Graphics.DrawString(columnPart, e.Font, ((CheckBox)useNamesCheckBox).Checked ? Brushes.LimeGreen : Brushes.Black, (RectangleF)e.Bounds, StringFormat.GenericDefault);
                bounds = e.Bounds;
                // The second part starts after the measured width of the first part plus the
                // separator, cast down to whole pixels.
                bounds.X = bounds.X + (int)e.Graphics.MeasureString(columnPart + AnalyticsPanel.Messages[0], e.Font).Width;
                e.Graphics.DrawString(namePart, e.Font, ((CheckBox)useNamesCheckBox).Checked ? Brushes.Black : Brushes.LimeGreen, (RectangleF)bounds, StringFormat.GenericDefault);
            } else
            {
                e.Graphics.DrawString(item, e.Font, Brushes.Black, (RectangleF)e.Bounds, StringFormat.GenericDefault);
            }
            e.DrawFocusRectangle();
        }
        /// <summary>
        /// Repaints the combo box so that ColumnComboBox_DrawItem applies the swapped colours.
        /// </summary>
        private void UseNamesCheckBox_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            ((Control)columnComboBox).Refresh();
        }
        /// <summary>
        /// Widens the drop-down list to fit the widest item before it opens. The width only grows
        /// from the current DropDownWidth and never shrinks.
        /// </summary>
        private void ColumnComboBox_DropDown(System.Object sender, System.EventArgs e)
        {
            ComboBox comboBox;
            int width;
            Graphics graphics;
            Font font;
            int scrollBarWidth;
            int itemWidth;
            comboBox = (ComboBox)sender;
            width = comboBox.DropDownWidth;
            graphics = comboBox.CreateGraphics();
            font = comboBox.Font;
            // Room for a vertical scroll bar is added only when there are more items than the list
            // shows at once.
            if (comboBox.Items.Count > comboBox.MaxDropDownItems)
            {
                scrollBarWidth = SystemInformation.VerticalScrollBarWidth;
            } else
            {
                scrollBarWidth = 0;
            }
            foreach (string item in ((ComboBox)sender).Items)
            {
                itemWidth = (int)graphics.MeasureString(item, font).Width + scrollBarWidth;
                if (width < itemWidth)
                {
                    width = itemWidth;
                }
            }
            comboBox.DropDownWidth = width;
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                ((IDisposable)components).Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Creates and lays out the controls with layout suspended until every control is added.
        /// Both list controls are set to OwnerDrawFixed, which is what makes their DrawItem
        /// handlers run. The OK, help and cancel buttons share ActionButton_Click and are told
        /// apart by their Tag strings. OK and cancel also serve as the form's AcceptButton and
        /// CancelButton, so Enter and Esc trigger them.
        /// </summary>
        private void InitializeComponent()
        {
            mainTabPage = new TabPage();
            conditionGroupBox = new GroupBox();
            useNamesCheckBox = new CheckBox();
            columnLabel = new Label();
            columnComboBox = new ComboBox();
            operatorComboBox = new ComboBox();
            operatorLabel = new Label();
            valueLabel = new Label();
            valueTextBox = new TextBox();
            optionCheckBox = new CheckBox();
            firstModeRadioButton = new RadioButton();
            secondModeRadioButton = new RadioButton();
            addAlternativeButton = new Button();
            moveDownButton = new Button();
            moveUpButton = new Button();
            removeButton = new Button();
            addButton = new Button();
            conditionsListBox = new ListBox();
            descriptionLabel = new Label();
            headerPanel = new Panel();
            headerTextLabel = new Label();
            headerTitleLabel = new Label();
            secondOptionCheckBox = new CheckBox();
            firstOptionCheckBox = new CheckBox();
            sectionLabel = new Label();
            okButton = new Button();
            helpButton = new Button();
            cancelButton = new Button();
            tabControl = new TabControl();
            ((Control)mainTabPage).SuspendLayout();
            ((Control)conditionGroupBox).SuspendLayout();
            ((Control)headerPanel).SuspendLayout();
            ((Control)tabControl).SuspendLayout();
            this.SuspendLayout();
            // mainTabPage
            ((Control)mainTabPage).Controls.Add((Control)conditionGroupBox);
            ((Control)mainTabPage).Controls.Add((Control)firstModeRadioButton);
            ((Control)mainTabPage).Controls.Add((Control)secondModeRadioButton);
            ((Control)mainTabPage).Controls.Add((Control)addAlternativeButton);
            ((Control)mainTabPage).Controls.Add((Control)moveDownButton);
            ((Control)mainTabPage).Controls.Add((Control)moveUpButton);
            ((Control)mainTabPage).Controls.Add((Control)removeButton);
            ((Control)mainTabPage).Controls.Add((Control)addButton);
            ((Control)mainTabPage).Controls.Add((Control)conditionsListBox);
            ((Control)mainTabPage).Controls.Add((Control)descriptionLabel);
            ((Control)mainTabPage).Controls.Add((Control)headerPanel);
            ((Control)mainTabPage).Controls.Add((Control)secondOptionCheckBox);
            ((Control)mainTabPage).Controls.Add((Control)firstOptionCheckBox);
            ((Control)mainTabPage).Controls.Add((Control)sectionLabel);
            ((Control)mainTabPage).Controls.Add((Control)okButton);
            ((Control)mainTabPage).Controls.Add((Control)helpButton);
            ((Control)mainTabPage).Controls.Add((Control)cancelButton);
            ((Control)mainTabPage).ForeColor = Color.Silver;
            ((TabPage)mainTabPage).Location = new Point(4, 4);
            ((Control)mainTabPage).Name = AnalyticsPanel.Messages[733];
            ((Control)mainTabPage).Padding = new Padding(3);
            ((Control)mainTabPage).Size = new Size(576, 416);
            ((TabPage)mainTabPage).TabIndex = 99;
            ((Control)mainTabPage).Text = AnalyticsPanel.Messages[733];
            ((TabPage)mainTabPage).UseVisualStyleBackColor = true;
            // conditionGroupBox
            ((Control)conditionGroupBox).BackColor = Color.Gainsboro;
            ((Control)conditionGroupBox).Controls.Add((Control)useNamesCheckBox);
            ((Control)conditionGroupBox).Controls.Add((Control)columnLabel);
            ((Control)conditionGroupBox).Controls.Add((Control)columnComboBox);
            ((Control)conditionGroupBox).Controls.Add((Control)operatorComboBox);
            ((Control)conditionGroupBox).Controls.Add((Control)operatorLabel);
            ((Control)conditionGroupBox).Controls.Add((Control)valueLabel);
            ((Control)conditionGroupBox).Controls.Add((Control)valueTextBox);
            ((Control)conditionGroupBox).Controls.Add((Control)optionCheckBox);
            ((Control)conditionGroupBox).Font = new Font(AnalyticsPanel.Messages[456], 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            ((Control)conditionGroupBox).ForeColor = Color.Black;
            ((Control)conditionGroupBox).Location = new Point(23, 122);
            ((Control)conditionGroupBox).Name = AnalyticsPanel.Messages[1226];
            ((Control)conditionGroupBox).Size = new Size(533, 88);
            ((Control)conditionGroupBox).TabIndex = 124;
            ((GroupBox)conditionGroupBox).TabStop = false;
            ((Control)conditionGroupBox).Text = AnalyticsPanel.Messages[1227];
            // useNamesCheckBox
            ((Control)useNamesCheckBox).AutoSize = true;
            ((Control)useNamesCheckBox).Font = new Font(AnalyticsPanel.Messages[456], 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            ((Control)useNamesCheckBox).ForeColor = Color.Black;
            ((Control)useNamesCheckBox).Location = new Point(74, 29);
            ((Control)useNamesCheckBox).Name = AnalyticsPanel.Messages[918];
            ((Control)useNamesCheckBox).Size = new Size(83, 20);
            ((Control)useNamesCheckBox).TabIndex = 121;
            ((Control)useNamesCheckBox).Text = AnalyticsPanel.Messages[791];
            ((ButtonBase)useNamesCheckBox).UseVisualStyleBackColor = true;
            ((CheckBox)useNamesCheckBox).CheckedChanged += new EventHandler(UseNamesCheckBox_CheckedChanged);
            // columnLabel
            ((Control)columnLabel).AutoSize = true;
            ((Control)columnLabel).Font = new Font(AnalyticsPanel.Messages[456], 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            ((Control)columnLabel).ForeColor = Color.Black;
            ((Control)columnLabel).Location = new Point(19, 30);
            ((Control)columnLabel).Name = AnalyticsPanel.Messages[779];
            ((Control)columnLabel).Size = new Size(53, 16);
            ((Control)columnLabel).TabIndex = 113;
            ((Control)columnLabel).Text = AnalyticsPanel.Messages[880];
            // columnComboBox
            ((ComboBox)columnComboBox).DrawMode = DrawMode.OwnerDrawFixed;
            ((ComboBox)columnComboBox).DropDownStyle = ComboBoxStyle.DropDownList;
            ((Control)columnComboBox).Font = new Font(AnalyticsPanel.Messages[1228], 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            ((Control)columnComboBox).ForeColor = Color.Black;
            ((ListControl)columnComboBox).FormattingEnabled = true;
            ((Control)columnComboBox).Location = new Point(22, 52);
            ((Control)columnComboBox).Name = AnalyticsPanel.Messages[1229];
            ((Control)columnComboBox).Size = new Size(193, 22);
            ((Control)columnComboBox).TabIndex = 111;
            ((ComboBox)columnComboBox).DrawItem += new DrawItemEventHandler(ColumnComboBox_DrawItem);
            ((ComboBox)columnComboBox).DropDown += new EventHandler(ColumnComboBox_DropDown);
            ((ComboBox)columnComboBox).SelectedIndexChanged += new EventHandler(ColumnComboBox_SelectedIndexChanged);
            // operatorComboBox
            ((Control)operatorComboBox).Font = new Font(AnalyticsPanel.Messages[456], 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            ((Control)operatorComboBox).ForeColor = Color.Black;
            ((ListControl)operatorComboBox).FormattingEnabled = true;
            ((Control)operatorComboBox).Location = new Point(221, 51);
            ((Control)operatorComboBox).Name = AnalyticsPanel.Messages[1230];
            ((Control)operatorComboBox).Size = new Size(141, 23);
            ((Control)operatorComboBox).TabIndex = 112;
            // operatorLabel
            ((Control)operatorLabel).AutoSize = true;
            ((Control)operatorLabel).Font = new Font(AnalyticsPanel.Messages[456], 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            ((Control)operatorLabel).ForeColor = Color.Black;
            ((Control)operatorLabel).Location = new Point(218, 30);
            ((Control)operatorLabel).Name = AnalyticsPanel.Messages[782];
            ((Control)operatorLabel).Size = new Size(50, 16);
            ((Control)operatorLabel).TabIndex = 114;
            ((Control)operatorLabel).Text = AnalyticsPanel.Messages[1231];
            // valueLabel
            ((Control)valueLabel).AutoSize = true;
            ((Control)valueLabel).Font = new Font(AnalyticsPanel.Messages[456], 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            ((Control)valueLabel).ForeColor = Color.Black;
            ((Control)valueLabel).Location = new Point(365, 30);
            ((Control)valueLabel).Name = AnalyticsPanel.Messages[774];
            ((Control)valueLabel).Size = new Size(43, 16);
            ((Control)valueLabel).TabIndex = 115;
            ((Control)valueLabel).Text = AnalyticsPanel.Messages[1232];
            // valueTextBox
            ((Control)valueTextBox).Location = new Point(368, 51);
            ((Control)valueTextBox).Name = AnalyticsPanel.Messages[1233];
            ((Control)valueTextBox).Size = new Size(159, 22);
            ((Control)valueTextBox).TabIndex = 120;
            // optionCheckBox
            ((Control)optionCheckBox).AutoSize = true;
            ((Control)optionCheckBox).Font = new Font(AnalyticsPanel.Messages[456], 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            ((Control)optionCheckBox).ForeColor = Color.Black;
            ((Control)optionCheckBox).Location = new Point(414, 29);
            ((Control)optionCheckBox).Margin = new Padding(3, 3, 3, 0);
            ((Control)optionCheckBox).Name = AnalyticsPanel.Messages[1234];
            ((Control)optionCheckBox).Size = new Size(115, 20);
            ((Control)optionCheckBox).TabIndex = 108;
            ((Control)optionCheckBox).Text = AnalyticsPanel.Messages[1235];
            ((ButtonBase)optionCheckBox).UseVisualStyleBackColor = true;
            // firstModeRadioButton
            ((Control)firstModeRadioButton).AutoSize = true;
            ((RadioButton)firstModeRadioButton).Checked = true;
            ((Control)firstModeRadioButton).Font = new Font(AnalyticsPanel.Messages[456], 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            ((Control)firstModeRadioButton).ForeColor = Color.Black;
            ((Control)firstModeRadioButton).Location = new Point(24, 245);
            ((Control)firstModeRadioButton).Name = AnalyticsPanel.Messages[1236];
            ((Control)firstModeRadioButton).Size = new Size(112, 20);
            ((Control)firstModeRadioButton).TabIndex = 68;
            ((RadioButton)firstModeRadioButton).TabStop = true;
            ((Control)firstModeRadioButton).Text = AnalyticsPanel.Messages[1237];
            ((ButtonBase)firstModeRadioButton).UseVisualStyleBackColor = true;
            // secondModeRadioButton
            ((Control)secondModeRadioButton).AutoSize = true;
            ((Control)secondModeRadioButton).Font = new Font(AnalyticsPanel.Messages[456], 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            ((Control)secondModeRadioButton).ForeColor = Color.Black;
            ((Control)secondModeRadioButton).Location = new Point(24, 270);
            ((Control)secondModeRadioButton).Name = AnalyticsPanel.Messages[1238];
            ((Control)secondModeRadioButton).Size = new Size(132, 20);
            ((Control)secondModeRadioButton).TabIndex = 67;
            ((Control)secondModeRadioButton).Text = AnalyticsPanel.Messages[1239];
            ((ButtonBase)secondModeRadioButton).UseVisualStyleBackColor = true;
            // addAlternativeButton
            ((Control)addAlternativeButton).Font = new Font(AnalyticsPanel.Messages[456], 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            ((Control)addAlternativeButton).ForeColor = Color.Black;
            ((Control)addAlternativeButton).Location = new Point(278, 220);
            ((Control)addAlternativeButton).Name = AnalyticsPanel.Messages[1240];
            ((Control)addAlternativeButton).Size = new Size(110, 23);
            ((Control)addAlternativeButton).TabIndex = 122;
            ((Control)addAlternativeButton).Tag = AnalyticsPanel.Messages[1241];
            ((Control)addAlternativeButton).Text = AnalyticsPanel.Messages[1242];
            ((ButtonBase)addAlternativeButton).UseVisualStyleBackColor = true;
            ((Control)addAlternativeButton).Click += new EventHandler(AddAlternativeButton_Click);
            // moveDownButton
            ((Control)moveDownButton).Font = new Font(AnalyticsPanel.Messages[456], 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            ((Control)moveDownButton).ForeColor = Color.Black;
            ((ButtonBase)moveDownButton).Image = PririTia.Properties.Resources.ae_down_icon;
            ((Control)moveDownButton).Location = new Point(525, 220);
            ((Control)moveDownButton).Name = AnalyticsPanel.Messages[996];
            ((Control)moveDownButton).Size = new Size(31, 23);
            ((Control)moveDownButton).TabIndex = 119;
            ((Control)moveDownButton).Tag = AnalyticsPanel.Messages[1243];
            ((ButtonBase)moveDownButton).UseVisualStyleBackColor = true;
            ((Control)moveDownButton).Click += new EventHandler(MoveDownButton_Click);
            // moveUpButton
            ((Control)moveUpButton).Font = new Font(AnalyticsPanel.Messages[456], 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            ((Control)moveUpButton).ForeColor = Color.Black;
            ((ButtonBase)moveUpButton).Image = PririTia.Properties.Resources.ae_up_icon;
            ((Control)moveUpButton).Location = new Point(488, 220);
            ((Control)moveUpButton).Name = AnalyticsPanel.Messages[788];
            ((Control)moveUpButton).Size = new Size(31, 23);
            ((Control)moveUpButton).TabIndex = 118;
            ((Control)moveUpButton).Tag = AnalyticsPanel.Messages[1244];
            ((ButtonBase)moveUpButton).UseVisualStyleBackColor = true;
            ((Control)moveUpButton).Click += new EventHandler(MoveUpButton_Click);
            // removeButton
            ((Control)removeButton).Font = new Font(AnalyticsPanel.Messages[456], 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            ((Control)removeButton).ForeColor = Color.Black;
            ((Control)removeButton).Location = new Point(394, 220);
            ((Control)removeButton).Name = AnalyticsPanel.Messages[927];
            ((Control)removeButton).Size = new Size(60, 23);
            ((Control)removeButton).TabIndex = 117;
            ((Control)removeButton).Tag = AnalyticsPanel.Messages[1245];
            ((Control)removeButton).Text = AnalyticsPanel.Messages[1246];
            ((ButtonBase)removeButton).UseVisualStyleBackColor = true;
            ((Control)removeButton).Click += new EventHandler(RemoveButton_Click);
            // addButton
            ((Control)addButton).Font = new Font(AnalyticsPanel.Messages[456], 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            ((Control)addButton).ForeColor = Color.Black;
            ((Control)addButton).Location = new Point(162, 220);
            ((Control)addButton).Name = AnalyticsPanel.Messages[994];
            ((Control)addButton).Size = new Size(110, 23);
            ((Control)addButton).TabIndex = 116;
            ((Control)addButton).Tag = AnalyticsPanel.Messages[1247];
            ((Control)addButton).Text = AnalyticsPanel.Messages[1248];
            ((ButtonBase)addButton).UseVisualStyleBackColor = true;
            ((Control)addButton).Click += new EventHandler(AddButton_Click);
            // conditionsListBox
            ((Control)conditionsListBox).BackColor = Color.White;
            ((ListBox)conditionsListBox).DrawMode = DrawMode.OwnerDrawFixed;
            ((ListControl)conditionsListBox).FormattingEnabled = true;
            ((ListBox)conditionsListBox).ItemHeight = 16;
            ((Control)conditionsListBox).Location = new Point(162, 249);
            ((Control)conditionsListBox).Name = AnalyticsPanel.Messages[717];
            ((Control)conditionsListBox).Size = new Size(394, 132);
            ((Control)conditionsListBox).TabIndex = 105;
            ((ListBox)conditionsListBox).DrawItem += new DrawItemEventHandler(ConditionsListBox_DrawItem);
            // descriptionLabel
            ((Control)descriptionLabel).BackColor = Color.Transparent;
            ((Control)descriptionLabel).Font = new Font(AnalyticsPanel.Messages[456], 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            ((Control)descriptionLabel).ForeColor = Color.ForestGreen;
            ((Control)descriptionLabel).Location = new Point(20, 68);
            ((Control)descriptionLabel).Margin = new Padding(20, 10, 20, 0);
            ((Control)descriptionLabel).Name = AnalyticsPanel.Messages[734];
            ((Control)descriptionLabel).Size = new Size(536, 34);
            ((Control)descriptionLabel).TabIndex = 104;
            ((Control)descriptionLabel).Text = AnalyticsPanel.Messages[1249] + AnalyticsPanel.Messages[1250] + AnalyticsPanel.Messages[1251];
            // headerPanel
            ((Control)headerPanel).BackColor = Color.FromArgb(192, 255, 192);
            ((Control)headerPanel).Controls.Add((Control)headerTextLabel);
            ((Control)headerPanel).Controls.Add((Control)headerTitleLabel);
            ((Control)headerPanel).Dock = DockStyle.Top;
            ((Control)headerPanel).Font = new Font(AnalyticsPanel.Messages[456], 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            ((Control)headerPanel).Location = new Point(3, 3);
            ((Control)headerPanel).Margin = new Padding(0);
            ((Control)headerPanel).Name = AnalyticsPanel.Messages[737];
            ((Control)headerPanel).Padding = new Padding(10);
            ((Control)headerPanel).Size = new Size(570, 55);
            ((Control)headerPanel).TabIndex = 103;
            // headerTextLabel
            ((Control)headerTextLabel).BackColor = Color.Transparent;
            ((Control)headerTextLabel).Font = new Font(AnalyticsPanel.Messages[456], 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            ((Control)headerTextLabel).ForeColor = Color.Black;
            ((Control)headerTextLabel).Location = new Point(146, 10);
            ((Control)headerTextLabel).Margin = new Padding(0);
            ((Control)headerTextLabel).Name = AnalyticsPanel.Messages[738];
            ((Control)headerTextLabel).Size = new Size(414, 34);
            ((Control)headerTextLabel).TabIndex = 100;
            ((Control)headerTextLabel).Text = AnalyticsPanel.Messages[1252] + AnalyticsPanel.Messages[1253];
            // headerTitleLabel
            ((Control)headerTitleLabel).BackColor = Color.Transparent;
            ((Control)headerTitleLabel).Font = new Font(AnalyticsPanel.Messages[456], 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            ((Control)headerTitleLabel).ForeColor = Color.Black;
            ((Control)headerTitleLabel).Location = new Point(1, 1);
            ((Control)headerTitleLabel).Margin = new Padding(10);
            ((Control)headerTitleLabel).Name = AnalyticsPanel.Messages[741];
            ((Control)headerTitleLabel).Size = new Size(135, 53);
            ((Control)headerTitleLabel).TabIndex = 99;
            ((Control)headerTitleLabel).Text = AnalyticsPanel.Messages[8];
            ((Label)headerTitleLabel).TextAlign = ContentAlignment.MiddleCenter;
            // secondOptionCheckBox
            ((Control)secondOptionCheckBox).Font = new Font(AnalyticsPanel.Messages[456], 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            ((Control)secondOptionCheckBox).ForeColor = Color.Black;
            ((Control)secondOptionCheckBox).Location = new Point(23, 340);
            ((Control)secondOptionCheckBox).Margin = new Padding(3, 3, 3, 0);
            ((Control)secondOptionCheckBox).Name = AnalyticsPanel.Messages[1115];
            ((Control)secondOptionCheckBox).Size = new Size(122, 37);
            ((Control)secondOptionCheckBox).TabIndex = 82;
            ((Control)secondOptionCheckBox).Text = AnalyticsPanel.Messages[1254];
            ((ButtonBase)secondOptionCheckBox).UseVisualStyleBackColor = true;
            // firstOptionCheckBox
            ((Control)firstOptionCheckBox).Font = new Font(AnalyticsPanel.Messages[456], 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            ((Control)firstOptionCheckBox).ForeColor = Color.Black;
            ((Control)firstOptionCheckBox).Location = new Point(24, 302);
            ((Control)firstOptionCheckBox).Name = AnalyticsPanel.Messages[792];
            ((Control)firstOptionCheckBox).Size = new Size(131, 37);
            ((Control)firstOptionCheckBox).TabIndex = 81;
            ((Control)firstOptionCheckBox).Text = AnalyticsPanel.Messages[1255];
            ((ButtonBase)firstOptionCheckBox).UseVisualStyleBackColor = true;
            // sectionLabel
            ((Control)sectionLabel).AutoSize = true;
            ((Control)sectionLabel).Font = new Font(AnalyticsPanel.Messages[456], 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            ((Control)sectionLabel).ForeColor = Color.Black;
            ((Control)sectionLabel).Location = new Point(178, 14);
            ((Control)sectionLabel).Margin = new Padding(25, 25, 25, 0);
            ((Control)sectionLabel).Name = AnalyticsPanel.Messages[1256];
            ((Control)sectionLabel).Size = new Size(181, 16);
            ((Control)sectionLabel).TabIndex = 25;
            ((Control)sectionLabel).Text = AnalyticsPanel.Messages[1257];
            // okButton
            ((Control)okButton).Font = new Font(AnalyticsPanel.Messages[456], 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            ((Control)okButton).ForeColor = Color.Black;
            ((Control)okButton).Location = new Point(493, 387);
            ((Control)okButton).Name = AnalyticsPanel.Messages[914];
            ((Control)okButton).Size = new Size(75, 23);
            ((Control)okButton).TabIndex = 0;
            ((Control)okButton).Tag = AnalyticsPanel.Messages[726];
            ((Control)okButton).Text = AnalyticsPanel.Messages[726];
            ((ButtonBase)okButton).UseVisualStyleBackColor = true;
            ((Control)okButton).Click += new EventHandler(ActionButton_Click);
            // helpButton
            ((Control)helpButton).Font = new Font(AnalyticsPanel.Messages[456], 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            ((Control)helpButton).ForeColor = Color.Black;
            ((Control)helpButton).Location = new Point(8, 387);
            ((Control)helpButton).Name = AnalyticsPanel.Messages[745];
            ((Control)helpButton).Size = new Size(75, 23);
            ((Control)helpButton).TabIndex = 6;
            ((Control)helpButton).Tag = AnalyticsPanel.Messages[724];
            ((Control)helpButton).Text = AnalyticsPanel.Messages[724];
            ((ButtonBase)helpButton).UseVisualStyleBackColor = true;
            ((Control)helpButton).Click += new EventHandler(ActionButton_Click);
            // cancelButton
            ((Button)cancelButton).DialogResult = DialogResult.Cancel;
            ((Control)cancelButton).Font = new Font(AnalyticsPanel.Messages[456], 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            ((Control)cancelButton).ForeColor = Color.Black;
            ((Control)cancelButton).Location = new Point(331, 387);
            ((Control)cancelButton).Name = AnalyticsPanel.Messages[915];
            ((Control)cancelButton).Size = new Size(75, 23);
            ((Control)cancelButton).TabIndex = 9;
            ((Control)cancelButton).Tag = AnalyticsPanel.Messages[709];
            ((Control)cancelButton).Text = AnalyticsPanel.Messages[709];
            ((ButtonBase)cancelButton).UseVisualStyleBackColor = true;
            ((Control)cancelButton).Click += new EventHandler(ActionButton_Click);
            // tabControl
            ((TabControl)tabControl).Alignment = TabAlignment.Bottom;
            ((Control)tabControl).Controls.Add((Control)mainTabPage);
            ((Control)tabControl).Dock = DockStyle.Top;
            ((Control)tabControl).Location = new Point(0, 0);
            ((TabControl)tabControl).Multiline = true;
            ((Control)tabControl).Name = AnalyticsPanel.Messages[748];
            ((TabControl)tabControl).SelectedIndex = 0;
            ((Control)tabControl).Size = new Size(584, 444);
            ((Control)tabControl).TabIndex = 2;
            // SelectionForm
            this.AcceptButton = (IButtonControl)okButton;
            this.AutoScaleMode = AutoScaleMode.None;
            this.CancelButton = (IButtonControl)cancelButton;
            this.ClientSize = new Size(584, 458);
            this.Controls.Add((Control)tabControl);
            this.Font = new Font(AnalyticsPanel.Messages[456], 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = Color.DimGray;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Margin = new Padding(4);
            this.Name = AnalyticsPanel.Messages[1258];
            this.Text = AnalyticsPanel.Messages[750];
            ((Control)mainTabPage).ResumeLayout(false);
            ((Control)mainTabPage).PerformLayout();
            ((Control)conditionGroupBox).ResumeLayout(false);
            ((Control)conditionGroupBox).PerformLayout();
            ((Control)headerPanel).ResumeLayout(false);
            ((Control)tabControl).ResumeLayout(false);
            this.ResumeLayout(false);
        }
        /// <summary>
        /// Holds the late-bound call site the constructor uses to read from ActiveSheet.
        /// </summary>
        private static class CallSiteCache
        {
            /// <summary>
            /// Null until the first SelectionForm is constructed; shared by all instances after
            /// that.
            /// </summary>
            public static CallSite<Func<CallSite, object, object>> GetMemberSite;
        }
    }
}
