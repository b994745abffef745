/*
 * Lets the user pick a data source and the columns it shares with a base entry, then turns those
 * choices into a list of text lines, or reads such lines back into the controls. The constructor
 * reads the active workbook and sheet through the Excel application object. It then calls
 * LoadSheetNames to fill the combo box with prefixed stored entries and worksheet names. Choosing
 * an item runs OnSheetSelected, which lists the matching columns. OK runs BuildFunction, whose
 * lines GetFunction returns. RestoreFunction parses earlier lines, and savedSelection carries the
 * column indexes from the column lines to the line that applies them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using ExcelDna.Integration;
using Microsoft.CSharp.RuntimeBinder;

namespace PririTia
{
    /// <summary> Window for choosing a stored data set or worksheet and the columns it shares with the base data </summary>
    internal class PageSelectorForm : Form
    {
        /// <summary>
        /// The Excel application object from ExcelDna, used late-bound so the active workbook and
        /// its worksheets are reached without compile-time types.
        /// </summary>
        internal dynamic app;
        ConfigParser config;
        /// <summary>
        /// Stays null until BuildFunction succeeds or RestoreFunction runs, so GetFunction returns
        /// null after Cancel on a new function.
        /// </summary>
        List<string> functionLines = null;
        /// <summary>
        /// Captured from the active workbook and sheet once, when the window opens.
        /// </summary>
        dynamic workbookName;
        dynamic activeSheetValue;
        /// <summary>
        /// Column indexes gathered from column lines in RestoreFunction. OnSheetSelected clears it,
        /// because the indexes point into the list as it was filled.
        /// </summary>
        List<int> savedSelection = null;

        /// <summary> Constructor for the window. Fills the choices and restores an existing function if one is given. </summary>
        internal PageSelectorForm(ConfigParser config, List<string> existingFunction = null)
        {
            app = ExcelDnaUtil.Application;
            savedSelection = new List<int>();
            InitializeComponent();
            this.Height = 449;

            workbookName = app.ActiveWorkbook.Name;
            // The member name comes from RuntimeNames at run time. The cast throws if the member's
            // value is not a string or null.
            activeSheetValue = (string)GetMemberByName((object)app.ActiveSheet, Runtime2.RuntimeNames.eHJNYN113(12160));

            this.config = config;

            // Must run before RestoreFunction, because restoring searches these items, and
            // selecting one fires OnSheetSelected to fill the column list that column lines are
            // matched against.
            LoadSheetNames();

            if (existingFunction != null)
            {
                RestoreFunction(existingFunction);
            }
            else
            {
                // Index 0 is chosen only when the list holds an item; an empty list stays
                // without a selection.
                if (sheetComboBox.Items.Count > 0)
                    sheetComboBox.SelectedIndex = 0;
            }
        }

        /// <summary> Returns the completed function lines </summary>
        internal List<string> GetFunction()
        {
            return functionLines;
        }

        private void OnButtonClick(object sender, EventArgs e)
        {
            // Buttons are told apart by their Tag text, which InitializeComponent sets to the same
            // Messages entries compared here.
            string tag = ((Control)sender).Tag.ToString();

            if (tag.Equals(AnalyticsPanel.Messages[709]))
            {
                // "Cancel" button
                this.Close();
            }
            else if (tag.Equals(AnalyticsPanel.Messages[724]))
            {
                // Shown non-modally, so this window stays usable while it is open.
                ExportRequest request = new ExportRequest(AnalyticsPanel.Messages[1306], (string)config.ExportStatus);
                request.Show();
            }
            else if (tag.Equals(AnalyticsPanel.Messages[726]))
            {
                // "OK" button
                BuildFunction();
            }
        }

        /// <summary>
        /// Clears first so repeated calls do not duplicate items. Each item carries a prefix naming
        /// its kind, e.g. entry "Sales" becomes Messages[727] + "Sales", and later code strips that
        /// prefix to find the source.
        /// </summary>
        internal void LoadSheetNames()
        {
            sheetComboBox.Items.Clear();

            foreach (string name in config.Entries.Keys)
            {
                // The base entry is left out because every other source's columns are compared
                // against it.
                if (!name.Equals(raldaDex._554))
                    sheetComboBox.Items.Add(AnalyticsPanel.Messages[727] + name);
            }

            // When this key is absent, only stored entries are listed; when present, its value
            // must be a List<string>.
            if (config._variables.ContainsKey(raldaDex._452))
            {
                foreach (string sheet in (List<string>)config._variables[raldaDex._452])
                {
                    sheetComboBox.Items.Add(AnalyticsPanel.Messages[728] + sheet);
                }
            }

            this.Refresh();
        }

        /// <summary>
        /// With no column selected it returns at once, leaving functionLines and DialogResult
        /// unchanged, so the dialog stays open. Lines are written as a header, a source line, one
        /// line per selected column, optional flag lines, an optional option line, and a closing
        /// line.
        /// </summary>
        void BuildFunction()
        {
            if (columnListBox.SelectedItems.Count == 0)
                return;

            functionLines = new List<string>();

            functionLines.Add(AnalyticsPanel.Messages[1307] + sheetComboBox.Text);

            string selection = sheetComboBox.Text;
            // Text that matches neither prefix, such as typed text, produces no source line.
            if (selection.StartsWith(AnalyticsPanel.Messages[727]))
                functionLines.Add(AnalyticsPanel.Messages[730] + selection.Substring(AnalyticsPanel.Messages[727].Length));
            else if (selection.StartsWith(AnalyticsPanel.Messages[728]))
                functionLines.Add(AnalyticsPanel.Messages[731] + selection.Substring(AnalyticsPanel.Messages[728].Length));

            foreach (object item in columnListBox.SelectedItems)
            {
                string column = item.ToString();
                functionLines.Add(AnalyticsPanel.Messages[873] + column);
            }

            if (upperCheckBox.Checked)
                functionLines.Add(AnalyticsPanel.Messages[1001]);

            if (lowerCheckBox.Checked)
                functionLines.Add(AnalyticsPanel.Messages[1002]);

            // Only the upper option writes a line; its absence is read back by RestoreFunction as
            // the lower option.
            if (upperRadioButton.Checked)
            {
                functionLines.Add(AnalyticsPanel.Messages[1308]);
            }

            functionLines.Add(AnalyticsPanel.Messages[1309]);

            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Each value is the text after the first Messages[157] separator. If the separator is
        /// missing, IndexOf gives -1 and +1 gives 0, so the whole line is taken.
        /// </summary>
        private void RestoreFunction(List<string> existingFunction)
        {
            savedSelection = new List<int>();

            // Default set first, because only the upper option is stored as a line.
            lowerRadioButton.Checked = true;

            foreach (string line in existingFunction)
            {
                if (line.StartsWith(AnalyticsPanel.Messages[730], StringComparison.OrdinalIgnoreCase))
                {
                    string name = line.Substring(line.IndexOf(AnalyticsPanel.Messages[157]) + 1);

                    for (int i = 0; i < sheetComboBox.Items.Count; i++)
                    {
                        if (sheetComboBox.Items[i].ToString() == (AnalyticsPanel.Messages[727] + name))
                        {
                            // Setting the index fires OnSheetSelected, which refills the column
                            // list and clears savedSelection, so the source line must precede the
                            // column lines.
                            sheetComboBox.SelectedIndex = i;
                            break;
                        }
                    }
                }
                else if (line.StartsWith(AnalyticsPanel.Messages[731], StringComparison.OrdinalIgnoreCase))
                {
                    string sheet = line.Substring(line.IndexOf(AnalyticsPanel.Messages[157]) + 1);
                    for (int i = 0; i < sheetComboBox.Items.Count; i++)
                    {
                        if (sheetComboBox.Items[i].ToString() == (AnalyticsPanel.Messages[728] + sheet))
                        {
                            sheetComboBox.SelectedIndex = i;
                            break;
                        }
                    }
                }
                else if (line.StartsWith(AnalyticsPanel.Messages[873], StringComparison.OrdinalIgnoreCase))
                {
                    string column = line.Substring(line.IndexOf(AnalyticsPanel.Messages[157]) + 1);

                    // Matching is exact and case-sensitive. Only the first match is kept, and a
                    // column absent from the list is dropped without notice.
                    for (int i = 0; i < columnListBox.Items.Count; i++)
                    {
                        string item = columnListBox.Items[i].ToString();

                        if (item.Equals(column))
                        {
                            savedSelection.Add(i);
                            break;
                        }
                    }
                }
                else if (line.StartsWith(AnalyticsPanel.Messages[1001], StringComparison.OrdinalIgnoreCase))
                {
                    upperCheckBox.Checked = true;
                }
                else if (line.StartsWith(AnalyticsPanel.Messages[1002], StringComparison.OrdinalIgnoreCase))
                {
                    lowerCheckBox.Checked = true;
                }
                else if (line.StartsWith(AnalyticsPanel.Messages[1308], StringComparison.OrdinalIgnoreCase))
                {
                    upperRadioButton.Checked = true;
                }
                else if (line.StartsWith(AnalyticsPanel.Messages[65], StringComparison.OrdinalIgnoreCase))
                {
                    // Selections are applied only when this line is met; saved lines without it
                    // leave every column unselected.
                    foreach (int index in savedSelection)
                    {
                        columnListBox.SetSelected(index, true);
                    }
                }
            }

            // After restoring, GetFunction returns an empty list, not null, until BuildFunction
            // runs.
            functionLines = new List<string>();
        }

        /// <summary>
        /// Finds the worksheet in the active workbook by exact name and reads its used range as
        /// values. Returns null when no sheet matches, when the values are null, or when a
        /// late-bound check on them, using member names from RuntimeNames, comes out false.
        /// </summary>
        ColumnParser ReadSheet(string sheetName)
        {
            foreach (Microsoft.Office.Interop.Excel.Worksheet sheet in app.ActiveWorkbook.Worksheets)
            {
                if (sheet.Name == sheetName)
                {
                    Microsoft.Office.Interop.Excel.Range usedRange = sheet.UsedRange;
                    dynamic values = usedRange.get_Value(System.Reflection.Missing.Value);

                    if (values == null || !GetMemberByName(InvokeMemberByName(values, Runtime2.RuntimeNames.eHJNYN113(12190)), Runtime2.RuntimeNames.eHJNYN113(12172)))
                        return null;

                    return new ColumnParser(values, true);
                }
            }

            return null;
        }

        /// <summary>
        /// Fills the column list with base column names that also occur in the chosen source.
        /// Example: base {0:"Date", 1:"Qty"} and other {0:"Qty"} lists only "Qty". The inner break
        /// adds a name at most once per base key, but a name repeated under two base keys appears
        /// twice.
        /// </summary>
        private void OnSheetSelected(object sender, EventArgs e)
        {
            ColumnParser baseEntry = config.Entries[raldaDex._554];

            ListBox.ObjectCollection items = columnListBox.Items;
            items.Clear();

            Dictionary<int, string> baseColumns = baseEntry.CopyColumnNames();

            string selection = sheetComboBox.Text;
            ColumnParser other = null;
            if (selection.StartsWith(AnalyticsPanel.Messages[727]))
            {
                other = config.Entries[selection.Substring(AnalyticsPanel.Messages[727].Length)];
            }
            else if (selection.StartsWith(AnalyticsPanel.Messages[728]))
            {
                other = ReadSheet(selection.Substring(AnalyticsPanel.Messages[728].Length));
            }

            // An unknown prefix or an unreadable sheet leaves the list empty, since it was already
            // cleared.
            if (other == null)
                return;

            Dictionary<int, string> otherColumns = other.CopyColumnNames();

            foreach (int key in baseColumns.Keys)
            {
                foreach (int otherKey in otherColumns.Keys)
                {
                    if (baseColumns[key] == otherColumns[otherKey])
                    {
                        items.Add(baseColumns[key]);
                        break;
                    }
                }
            }

            savedSelection.Clear();

            columnListBox.Refresh();
        }

        /// <summary>
        /// Draws selected items on a yellow background instead of the system highlight. The XOR
        /// removes the Selected flag, which is known to be set, so DrawBackground uses the given
        /// back colour; text is always black.
        /// </summary>
        private void OnDrawColumnItem(object sender, DrawItemEventArgs e)
        {
            // Index is -1 when there is no item to draw, as in an empty list.
            if (e.Index >= 0)
            {
                if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
                    e = new DrawItemEventArgs(e.Graphics, e.Font, e.Bounds, e.Index, (e.State ^ DrawItemState.Selected), e.ForeColor, Color.Yellow);

                e.DrawBackground();

                string text = columnListBox.Items[e.Index].ToString();

                e.Graphics.DrawString(text, e.Font, Brushes.Black, ((RectangleF)e.Bounds), StringFormat.GenericDefault);

                e.DrawFocusRectangle();
            }
        }

        private void OnShown(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Widens the drop-down to fit its widest item and never narrows it. Example: the widest
        /// item measures 180 px, 12 items exceed MaxDropDownItems of 8, and a 17 px scroll bar
        /// gives 197 px.
        /// </summary>
        private void OnDropDown(object sender, EventArgs e)
        {
            ComboBox combo = (ComboBox)sender;

            int width = combo.DropDownWidth;
            Graphics graphics = combo.CreateGraphics();

            Font font = combo.Font;

            int scrollBarWidth = (combo.Items.Count > combo.MaxDropDownItems) ? SystemInformation.VerticalScrollBarWidth : 0;

            foreach (string item in combo.Items)
            {
                SizeF size = graphics.MeasureString(item, font);
                int newWidth = (int)size.Width + scrollBarWidth;

                if (width < newWidth)
                {
                    width = newWidth;
                }
            }
            combo.DropDownWidth = width;
        }

        /// <summary>
        /// Reads a property whose name is known only at run time, through the C# dynamic binder. It
        /// works like target.Name on a dynamic value, with PageSelectorForm as the access context.
        /// </summary>
        private static object GetMemberByName(object target, string memberName)
        {
            CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(
                Binder.GetMember(CSharpBinderFlags.None, memberName, typeof(PageSelectorForm),
                    new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            return site.Target(site, target);
        }

        /// <summary>
        /// Calls a parameterless method by runtime name. The single argument info describes the
        /// target itself, not a method argument.
        /// </summary>
        private static object InvokeMemberByName(object target, string memberName)
        {
            CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(
                Binder.InvokeMember(CSharpBinderFlags.None, memberName, null, typeof(PageSelectorForm),
                    new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            return site.Target(site, target);
        }

        /// <summary> Required designer variable. </summary>
        private IContainer components = null;

        /// <summary> Clean up any resources being used. </summary>
        protected override void Dispose(bool disposing)
        {
            // Only managed resources in components are released when disposing is true.
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> Windows Form Designer Support.
        /// Do not modify the contents of this method with the code editor. </summary>
        private void InitializeComponent()
        {
            tabPage = new TabPage();
            instructionsLabel = new Label();
            lowerCheckBox = new CheckBox();
            upperCheckBox = new CheckBox();
            lowerRadioButton = new RadioButton();
            upperRadioButton = new RadioButton();
            columnListBox = new ListBox();
            columnsLabel = new Label();
            sheetComboBox = new ComboBox();
            sheetLabel = new Label();
            infoButton = new Button();
            okButton = new Button();
            cancelButton = new Button();
            headerPanel = new Panel();
            headerDescriptionLabel = new Label();
            headerTitleLabel = new Label();
            tabControl = new TabControl();
            tabPage.SuspendLayout();
            headerPanel.SuspendLayout();
            tabControl.SuspendLayout();
            SuspendLayout();
            // 
            // tabPage
            // 
            tabPage.Controls.Add(this.instructionsLabel);
            tabPage.Controls.Add(this.lowerCheckBox);
            tabPage.Controls.Add(this.upperCheckBox);
            tabPage.Controls.Add(this.lowerRadioButton);
            tabPage.Controls.Add(this.upperRadioButton);
            tabPage.Controls.Add(this.columnListBox);
            tabPage.Controls.Add(this.columnsLabel);
            tabPage.Controls.Add(this.sheetComboBox);
            tabPage.Controls.Add(this.sheetLabel);
            tabPage.Controls.Add(this.infoButton);
            tabPage.Controls.Add(this.okButton);
            tabPage.Controls.Add(this.cancelButton);
            tabPage.Controls.Add(this.headerPanel);
            tabPage.ForeColor = Color.Silver;
            tabPage.Location = new Point(4, 4);
            tabPage.Name = AnalyticsPanel.Messages[733];
            tabPage.Padding = new Padding(3);
            tabPage.Size = new Size(576, 416);
            tabPage.TabIndex = 99;
            tabPage.Text = AnalyticsPanel.Messages[733];
            tabPage.UseVisualStyleBackColor = true;
            // 
            // instructionsLabel
            // 
            instructionsLabel.BackColor = Color.Transparent;
            instructionsLabel.Font = new Font(AnalyticsPanel.Messages[456], 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            instructionsLabel.ForeColor = Color.ForestGreen;
            instructionsLabel.Location = new Point(20, 68);
            instructionsLabel.Margin = new Padding(20, 10, 20, 0);
            instructionsLabel.Name = AnalyticsPanel.Messages[734];
            instructionsLabel.Size = new Size(536, 34);
            instructionsLabel.TabIndex = 104;
            instructionsLabel.Text = AnalyticsPanel.Messages[1310] + AnalyticsPanel.Messages[1311];
            // 
            // lowerCheckBox
            // 
            lowerCheckBox.AutoSize = true;
            lowerCheckBox.Font = new Font(AnalyticsPanel.Messages[456], 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            lowerCheckBox.ForeColor = Color.Black;
            lowerCheckBox.Location = new Point(62, 208);
            lowerCheckBox.Name = AnalyticsPanel.Messages[1013];
            lowerCheckBox.Size = new Size(113, 20);
            lowerCheckBox.TabIndex = 39;
            lowerCheckBox.Text = AnalyticsPanel.Messages[1014];
            lowerCheckBox.UseVisualStyleBackColor = true;
            // 
            // upperCheckBox
            // 
            upperCheckBox.AutoSize = true;
            upperCheckBox.Font = new Font(AnalyticsPanel.Messages[456], 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            upperCheckBox.ForeColor = Color.Black;
            upperCheckBox.Location = new Point(62, 182);
            upperCheckBox.Name = AnalyticsPanel.Messages[1015];
            upperCheckBox.Size = new Size(98, 20);
            upperCheckBox.TabIndex = 40;
            upperCheckBox.Text = AnalyticsPanel.Messages[1016];
            upperCheckBox.UseVisualStyleBackColor = true;
            // 
            // lowerRadioButton
            // 
            lowerRadioButton.AutoSize = true;
            lowerRadioButton.Font = new Font(AnalyticsPanel.Messages[456], 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            lowerRadioButton.ForeColor = Color.Black;
            lowerRadioButton.Location = new Point(62, 282);
            lowerRadioButton.Name = AnalyticsPanel.Messages[818];
            lowerRadioButton.Size = new Size(166, 20);
            lowerRadioButton.TabIndex = 23;
            lowerRadioButton.Text = AnalyticsPanel.Messages[1312];
            lowerRadioButton.UseVisualStyleBackColor = true;
            // 
            // upperRadioButton
            // 
            upperRadioButton.AutoSize = true;
            upperRadioButton.Checked = true;
            upperRadioButton.Font = new Font(AnalyticsPanel.Messages[456], 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            upperRadioButton.ForeColor = Color.Black;
            upperRadioButton.Location = new Point(62, 257);
            upperRadioButton.Name = AnalyticsPanel.Messages[820];
            upperRadioButton.Size = new Size(146, 20);
            upperRadioButton.TabIndex = 21;
            upperRadioButton.TabStop = true;
            upperRadioButton.Text = AnalyticsPanel.Messages[1313];
            upperRadioButton.UseVisualStyleBackColor = true;
            // 
            // columnListBox
            // 
            columnListBox.BackColor = Color.White;
            columnListBox.DrawMode = DrawMode.OwnerDrawFixed;
            columnListBox.FormattingEnabled = true;
            columnListBox.HorizontalScrollbar = true;
            columnListBox.ItemHeight = 16;
            columnListBox.Location = new Point(369, 133);
            columnListBox.Name = AnalyticsPanel.Messages[717];
            columnListBox.SelectionMode = SelectionMode.MultiExtended;
            columnListBox.Size = new Size(185, 244);
            columnListBox.TabIndex = 19;
            columnListBox.DrawItem += new DrawItemEventHandler(OnDrawColumnItem);
            // 
            // columnsLabel
            // 
            columnsLabel.AutoSize = true;
            columnsLabel.Font = new Font(AnalyticsPanel.Messages[456], 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            columnsLabel.ForeColor = Color.Black;
            columnsLabel.Location = new Point(366, 114);
            columnsLabel.Name = AnalyticsPanel.Messages[711];
            columnsLabel.Size = new Size(145, 16);
            columnsLabel.TabIndex = 18;
            columnsLabel.Text = AnalyticsPanel.Messages[1027];
            // 
            // sheetComboBox
            // 
            sheetComboBox.FormattingEnabled = true;
            sheetComboBox.Location = new Point(23, 136);
            sheetComboBox.Name = AnalyticsPanel.Messages[742];
            sheetComboBox.Size = new Size(206, 23);
            sheetComboBox.TabIndex = 0;
            sheetComboBox.DropDown += new EventHandler(OnDropDown);
            sheetComboBox.SelectedIndexChanged += new EventHandler(OnSheetSelected);
            // 
            // sheetLabel
            // 
            sheetLabel.AutoSize = true;
            sheetLabel.Font = new Font(AnalyticsPanel.Messages[456], 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            sheetLabel.ForeColor = Color.Black;
            sheetLabel.Location = new Point(20, 114);
            sheetLabel.Margin = new Padding(25, 25, 25, 0);
            sheetLabel.Name = AnalyticsPanel.Messages[743];
            sheetLabel.Size = new Size(128, 16);
            sheetLabel.TabIndex = 6;
            sheetLabel.Text = AnalyticsPanel.Messages[1314];
            // 
            // infoButton
            // 
            infoButton.Font = new Font(AnalyticsPanel.Messages[456], 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            infoButton.ForeColor = Color.Black;
            infoButton.Location = new Point(8, 387);
            infoButton.Name = AnalyticsPanel.Messages[745];
            infoButton.Size = new Size(75, 23);
            infoButton.TabIndex = 4;
            infoButton.Tag = AnalyticsPanel.Messages[724];
            infoButton.Text = AnalyticsPanel.Messages[724];
            infoButton.UseVisualStyleBackColor = true;
            infoButton.Click += new EventHandler(OnButtonClick);
            // 
            // okButton
            // 
            okButton.Font = new Font(AnalyticsPanel.Messages[456], 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            okButton.ForeColor = Color.Black;
            okButton.Location = new Point(493, 387);
            okButton.Name = AnalyticsPanel.Messages[914];
            okButton.Size = new Size(75, 23);
            okButton.TabIndex = 0;
            okButton.Tag = AnalyticsPanel.Messages[726];
            okButton.Text = AnalyticsPanel.Messages[726];
            okButton.UseVisualStyleBackColor = true;
            okButton.Click += new EventHandler(OnButtonClick);
            // 
            // cancelButton
            // 
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Font = new Font(AnalyticsPanel.Messages[456], 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            cancelButton.ForeColor = Color.Black;
            cancelButton.Location = new Point(331, 387);
            cancelButton.Name = AnalyticsPanel.Messages[915];
            cancelButton.Size = new Size(75, 23);
            cancelButton.TabIndex = 5;
            cancelButton.Tag = AnalyticsPanel.Messages[709];
            cancelButton.Text = AnalyticsPanel.Messages[709];
            cancelButton.UseVisualStyleBackColor = true;
            cancelButton.Click += new EventHandler(OnButtonClick);
            // 
            // headerPanel
            // 
            headerPanel.BackColor = Color.FromArgb(192, 255, 192);
            headerPanel.Controls.Add(this.headerDescriptionLabel);
            headerPanel.Controls.Add(this.headerTitleLabel);
            headerPanel.Dock = DockStyle.Top;
            headerPanel.Font = new Font(AnalyticsPanel.Messages[456], 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            headerPanel.Location = new Point(3, 3);
            headerPanel.Margin = new Padding(0);
            headerPanel.Name = AnalyticsPanel.Messages[737];
            headerPanel.Padding = new Padding(10);
            headerPanel.Size = new Size(570, 55);
            headerPanel.TabIndex = 103;
            // 
            // headerDescriptionLabel
            // 
            headerDescriptionLabel.BackColor = Color.Transparent;
            headerDescriptionLabel.Font = new Font(AnalyticsPanel.Messages[456], 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            headerDescriptionLabel.ForeColor = Color.Black;
            headerDescriptionLabel.Location = new Point(146, 10);
            headerDescriptionLabel.Margin = new Padding(0);
            headerDescriptionLabel.Name = AnalyticsPanel.Messages[738];
            headerDescriptionLabel.Size = new Size(414, 34);
            headerDescriptionLabel.TabIndex = 100;
            headerDescriptionLabel.Text = AnalyticsPanel.Messages[1315];
            // 
            // headerTitleLabel
            // 
            headerTitleLabel.BackColor = Color.Transparent;
            headerTitleLabel.Font = new Font(AnalyticsPanel.Messages[456], 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            headerTitleLabel.ForeColor = Color.Black;
            headerTitleLabel.Location = new Point(1, 1);
            headerTitleLabel.Margin = new Padding(10);
            headerTitleLabel.Name = AnalyticsPanel.Messages[741];
            headerTitleLabel.Size = new Size(135, 53);
            headerTitleLabel.TabIndex = 99;
            headerTitleLabel.Text = AnalyticsPanel.Messages[11];
            headerTitleLabel.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // tabControl
            // 
            tabControl.Alignment = TabAlignment.Bottom;
            tabControl.Controls.Add(this.tabPage);
            tabControl.Dock = DockStyle.Top;
            tabControl.Location = new Point(0, 0);
            tabControl.Multiline = true;
            tabControl.Name = AnalyticsPanel.Messages[748];
            tabControl.SelectedIndex = 0;
            tabControl.Size = new Size(584, 444);
            tabControl.TabIndex = 2;
            // 
            // PageSelectorForm
            // 
            AcceptButton = this.okButton;
            AutoScaleMode = AutoScaleMode.None;
            CancelButton = this.cancelButton;
            ClientSize = new Size(584, 458);
            Controls.Add(this.tabControl);
            Font = new Font(AnalyticsPanel.Messages[456], 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            ForeColor = Color.DimGray;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Margin = new Padding(4);
            Name = AnalyticsPanel.Messages[1316];
            Text = AnalyticsPanel.Messages[750];
            Shown += new EventHandler(OnShown);
            tabPage.ResumeLayout(false);
            tabPage.PerformLayout();
            headerPanel.ResumeLayout(false);
            tabControl.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Created in InitializeComponent. columnListBox is owner-drawn and multi-select, and
        /// sheetComboBox raises OnSheetSelected and OnDropDown.
        /// </summary>
        private TabPage tabPage;
        private RadioButton lowerRadioButton;
        private ListBox columnListBox;
        private Label columnsLabel;
        private ComboBox sheetComboBox;
        private Label sheetLabel;
        private Button infoButton;
        private Button okButton;
        private Button cancelButton;
        private TabControl tabControl;
        private RadioButton upperRadioButton;
        private CheckBox lowerCheckBox;
        private CheckBox upperCheckBox;
        private Label instructionsLabel;
        private Panel headerPanel;
        private Label headerDescriptionLabel;
        private Label headerTitleLabel;
    }
}
