/*
 * Shows a dialog over the active Excel sheet where the user composes a destination expression and
 * a parameter, then returns them as a list of text parts. The constructor reads column names from
 * the configuration and fills an owner-drawn list. Picking a list item inserts a column reference
 * at the caret position last remembered in the destination box. When existing parts are passed in,
 * their destination and parameter values are copied into the text boxes. OK builds a fresh
 * four-part list that the caller reads through GetFunction once the dialog returns.
 */
using ExcelDna.Integration;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PririTia
{
    internal class SheetSelectionForm : Form
    {
        internal Microsoft.Office.Interop.Excel.Application app;
        private ConfigParser config;
        /// <summary>
        /// Stays null until LoadFunction or BuildFunction runs, so GetFunction returns null after a
        /// cancel when no parts were passed in, and an empty list after a cancel when parts were
        /// passed in.
        /// </summary>
        private List<string> functionParts;
        private string workbookName;
        private string sheetName;
        private List<int> selectedIndexes;
        /// <summary>
        /// Insertion point in txtDest for column references. It starts at 0, is captured when
        /// txtDest loses focus, and is shifted by one when OnDestTextChanged adds the prefix.
        /// </summary>
        private int cursorPosition;
        private IContainer components = null;
        private TabPage tabPage;
        private Button btnOK;
        private Button btnStatus;
        private Button btnCancel;
        private TabControl tabControl;
        private ListBox lstColumns;
        private Label lblFormulaTip;
        private TextBox txtDest;
        private Label lblListTip;
        private Label lblColumns;
        private Label lblDest;
        private Label lblSheetTip;
        private Panel pnlHeader;
        private Label lblHeaderTip;
        private Label lblHeader;
        private TextBox txtParam;
        private Label lblParam;
        private CheckBox chkUseHeader;

        /// <summary>
        /// InitializeComponent must run before LoadColumns and LoadFunction, which fill its
        /// controls, and config must be set before LoadColumns reads it.
        /// </summary>
        internal SheetSelectionForm(ConfigParser parser, List<string> function)
        {
            app = (Microsoft.Office.Interop.Excel.Application)ExcelDnaUtil.Application;
            selectedIndexes = new List<int>();
            InitializeComponent();
            this.Height = 449;
            workbookName = app.ActiveWorkbook.Name;
            sheetName = app.ActiveSheet.Name;
            config = parser;
            LoadColumns();
            if (function != null)
                LoadFunction(function);
        }
        internal List<string> GetFunction()
        {
            return functionParts;
        }
        private void OnButtonClick(object sender, EventArgs e)
        {
            // Buttons are told apart by their Tag, which InitializeComponent sets to the same
            // Messages entry as their text.
            string c = ((Control)sender).Tag.ToString();
            if (c == AnalyticsPanel.Messages[709])
            {
                this.Close();
            }
            else if (c == AnalyticsPanel.Messages[724])
            {
                ExportRequest statusForm = new ExportRequest(AnalyticsPanel.Messages[156], (string)config.ExportStatus);
                statusForm.Show();
            }
            else if (c == AnalyticsPanel.Messages[726])
            {
                BuildFunction();
            }
        }
        private void BuildFunction()
        {
            functionParts = new List<string>();
            functionParts.Add(AnalyticsPanel.Messages[1259]);
            functionParts.Add(AnalyticsPanel.Messages[1260] + txtDest.Text);
            functionParts.Add(AnalyticsPanel.Messages[842] + txtParam.Text);
            functionParts.Add(AnalyticsPanel.Messages[1261]);
            // Setting DialogResult closes the form when it is shown modally, and it lets the
            // caller know the parts are ready.
            this.DialogResult = DialogResult.OK;
        }
        private void LoadFunction(List<string> function)
        {
            foreach (string part in function)
            {
                if (part.StartsWith(AnalyticsPanel.Messages[1260], StringComparison.OrdinalIgnoreCase))
                {
                    // The value is everything after the first occurrence of Messages[157]. If that
                    // is not found, IndexOf gives -1, so Substring(0) keeps the whole part, prefix
                    // included.
                    string dest = part.Substring(part.IndexOf(AnalyticsPanel.Messages[157]) + 1);
                    txtDest.Text = dest;
                }
                else if (part.StartsWith(AnalyticsPanel.Messages[842], StringComparison.OrdinalIgnoreCase))
                {
                    string param = part.Substring(part.IndexOf(AnalyticsPanel.Messages[157]) + 1);
                    txtParam.Text = param;
                }
            }
            // Cleared so that a cancel after loading returns an empty list rather than the parts
            // passed in.
            functionParts = new List<string>();
        }
        private void LoadColumns()
        {
            ColumnParser columnParser;
            Dictionary<int, string> columns;
            int index;
            string item;
            columnParser = config.Entries[raldaDex._554];
            lstColumns.Items.Clear();
            columns = columnParser.CopyColumnNames();
            columnParser.CopyColumnKinds();
            // Assumes the dictionary keys run from 0 to Count-1; a gap would throw on lookup.
            for (index = 0; index < columns.Count; index++)
            {
                // Each item is a label from raldaDex._487, the Messages[0] separator, then the
                // column name. OnDrawColumnItem and OnColumnSelected split items on that
                // separator.
                item = raldaDex._487(index) + AnalyticsPanel.Messages[0] + columns[index];
                lstColumns.Items.Add(item);
            }
            selectedIndexes.Clear();
        }
        private void OnDrawColumnItem(object sender, DrawItemEventArgs e)
        {
            String text;
            int separator, width;
            Rectangle bounds;
            Size textSize;

            if (e.Index < 0)
                return;
            // The Selected flag is removed, and the background is rebuilt as yellow instead of the
            // system highlight colour.
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
                e = new DrawItemEventArgs(e.Graphics, e.Font, e.Bounds, e.Index, e.State ^ DrawItemState.Selected, e.ForeColor, Color.Yellow);
            e.DrawBackground();
            text = lstColumns.Items[e.Index].ToString();
            textSize = TextRenderer.MeasureText(text, lstColumns.Font);
            width = textSize.Width;
            // HorizontalExtent only grows, so the horizontal scrollbar covers the widest item
            // drawn so far.
            if (width > lstColumns.HorizontalExtent)
                lstColumns.HorizontalExtent = width;
            separator = text.IndexOf(AnalyticsPanel.Messages[0]);
            // Text is split only when the separator sits after the first character and before the
            // last one. Otherwise the item is drawn whole in black.
            if (separator > 0 && separator < text.Length - 1)
            {
                String label = text.Substring(0, separator);
                String name = text.Substring(separator + 1);
                // The checkbox swaps the colours: checked gives a green label and a black name,
                // unchecked gives the reverse.
                e.Graphics.DrawString(label, e.Font, chkUseHeader.Checked ? Brushes.LimeGreen : Brushes.Black, (RectangleF)e.Bounds, StringFormat.GenericDefault);
                bounds = e.Bounds;
                bounds.X += (int)e.Graphics.MeasureString(label + AnalyticsPanel.Messages[0], e.Font).Width;
                e.Graphics.DrawString(name, e.Font, chkUseHeader.Checked ? Brushes.Black : Brushes.LimeGreen, (RectangleF)bounds, StringFormat.GenericDefault);
            }
            else
            {
                e.Graphics.DrawString(text, e.Font, Brushes.Black, (RectangleF)e.Bounds, StringFormat.GenericDefault);
            }
            e.DrawFocusRectangle();
        }
        private void OnColumnSelected(object sender, EventArgs e)
        {
            string text;
            int separator;
            text = lstColumns.Text;
            separator = text.IndexOf(AnalyticsPanel.Messages[0]);
            // Checked inserts the name part after replacing four substrings and wrapping it in
            // Messages[292] and [293]. Unchecked inserts the label part wrapped in Messages[1262]
            // and [293]. If the separator is at index 0 or missing, the whole item text is used.
            if (chkUseHeader.Checked)
            {
                if (separator > 0)
                    text = text.Substring(separator + 1);
                text = text.Replace(AnalyticsPanel.Messages[322], AnalyticsPanel.Messages[1263]);
                text = text.Replace(AnalyticsPanel.Messages[292], AnalyticsPanel.Messages[1264]);
                text = text.Replace(AnalyticsPanel.Messages[293], AnalyticsPanel.Messages[1265]);
                text = text.Replace(AnalyticsPanel.Messages[1132], AnalyticsPanel.Messages[1266]);
                text = AnalyticsPanel.Messages[292] + text + AnalyticsPanel.Messages[293];
            }
            else
            {
                if (separator > 0)
                    text = text.Substring(0, separator);
                text = AnalyticsPanel.Messages[1262] + text + AnalyticsPanel.Messages[293];
            }
            // Clicking the list has already fired txtDest's Leave event, so cursorPosition holds
            // the caret from before the click. The caret is then placed just after the inserted
            // text.
            txtDest.Text = txtDest.Text.Insert(cursorPosition, text);
            txtDest.Select();
            txtDest.Focus();
            txtDest.SelectionStart = cursorPosition + text.Length;
            txtDest.SelectionLength = 0;
        }
        private void OnDestTextChanged(object sender, EventArgs e)
        {
            // Setting Text raises TextChanged again, but the text then starts with the prefix, so
            // the handler does not loop.
            if (!txtDest.Text.StartsWith(AnalyticsPanel.Messages[157]))
            {
                txtDest.Text = AnalyticsPanel.Messages[157] + txtDest.Text;
                cursorPosition += 1;
            }
        }
        private void OnDestLeave(object sender, EventArgs e)
        {

            cursorPosition = txtDest.SelectionStart;
        }
        private void OnUseHeaderChanged(object sender, EventArgs e)
        {
            // Repainting the list lets the colour choice in OnDrawColumnItem follow the checkbox.
            lstColumns.Refresh();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// The list is OwnerDrawFixed, so every item is painted by OnDrawColumnItem. AcceptButton
        /// and CancelButton map Enter and Escape to OK and Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabPage = new System.Windows.Forms.TabPage();
            this.chkUseHeader = new System.Windows.Forms.CheckBox();
            this.txtParam = new System.Windows.Forms.TextBox();
            this.lblSheetTip = new System.Windows.Forms.Label();
            this.lblFormulaTip = new System.Windows.Forms.Label();
            this.txtDest = new System.Windows.Forms.TextBox();
            this.lblListTip = new System.Windows.Forms.Label();
            this.lblColumns = new System.Windows.Forms.Label();
            this.lstColumns = new System.Windows.Forms.ListBox();
            this.lblParam = new System.Windows.Forms.Label();
            this.lblDest = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnStatus = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.lblHeaderTip = new System.Windows.Forms.Label();
            this.lblHeader = new System.Windows.Forms.Label();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPage.SuspendLayout();
            this.pnlHeader.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.SuspendLayout();
            this.tabPage.Controls.Add(this.chkUseHeader);
            this.tabPage.Controls.Add(this.txtParam);
            this.tabPage.Controls.Add(this.lblSheetTip);
            this.tabPage.Controls.Add(this.lblFormulaTip);
            this.tabPage.Controls.Add(this.txtDest);
            this.tabPage.Controls.Add(this.lblListTip);
            this.tabPage.Controls.Add(this.lblColumns);
            this.tabPage.Controls.Add(this.lstColumns);
            this.tabPage.Controls.Add(this.lblParam);
            this.tabPage.Controls.Add(this.lblDest);
            this.tabPage.Controls.Add(this.btnOK);
            this.tabPage.Controls.Add(this.btnStatus);
            this.tabPage.Controls.Add(this.btnCancel);
            this.tabPage.Controls.Add(this.pnlHeader);
            this.tabPage.ForeColor = System.Drawing.Color.Silver;
            this.tabPage.Location = new System.Drawing.Point(4, 4);
            this.tabPage.Name = AnalyticsPanel.Messages[733];
            this.tabPage.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage.Size = new System.Drawing.Size(576, 416);
            this.tabPage.TabIndex = 99;
            this.tabPage.Text = AnalyticsPanel.Messages[733];
            this.tabPage.UseVisualStyleBackColor = true;
            this.chkUseHeader.AutoSize = true;
            this.chkUseHeader.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkUseHeader.ForeColor = System.Drawing.Color.Black;
            this.chkUseHeader.Location = new System.Drawing.Point(470, 110);
            this.chkUseHeader.Name = AnalyticsPanel.Messages[918];
            this.chkUseHeader.Size = new System.Drawing.Size(83, 20);
            this.chkUseHeader.TabIndex = 107;
            this.chkUseHeader.Text = AnalyticsPanel.Messages[791];
            this.chkUseHeader.UseVisualStyleBackColor = true;
            this.chkUseHeader.CheckedChanged += new System.EventHandler(OnUseHeaderChanged);
            this.txtParam.Location = new System.Drawing.Point(20, 130);
            this.txtParam.Name = AnalyticsPanel.Messages[1267];
            this.txtParam.Size = new System.Drawing.Size(177, 21);
            this.txtParam.TabIndex = 106;
            this.lblSheetTip.BackColor = System.Drawing.Color.Transparent;
            this.lblSheetTip.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSheetTip.ForeColor = System.Drawing.Color.ForestGreen;
            this.lblSheetTip.Location = new System.Drawing.Point(17, 68);
            this.lblSheetTip.Margin = new System.Windows.Forms.Padding(20, 10, 20, 0);
            this.lblSheetTip.Name = AnalyticsPanel.Messages[734];
            this.lblSheetTip.Size = new System.Drawing.Size(536, 34);
            this.lblSheetTip.TabIndex = 104;
            this.lblSheetTip.Text = AnalyticsPanel.Messages[1268] + AnalyticsPanel.Messages[1269] + AnalyticsPanel.Messages[1270];
            this.lblFormulaTip.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFormulaTip.ForeColor = System.Drawing.Color.Black;
            this.lblFormulaTip.Location = new System.Drawing.Point(17, 189);
            this.lblFormulaTip.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.lblFormulaTip.Name = AnalyticsPanel.Messages[784];
            this.lblFormulaTip.Size = new System.Drawing.Size(319, 38);
            this.lblFormulaTip.TabIndex = 49;
            this.lblFormulaTip.Text = AnalyticsPanel.Messages[1271] + AnalyticsPanel.Messages[1272];
            this.txtDest.Location = new System.Drawing.Point(20, 230);
            this.txtDest.Multiline = true;
            this.txtDest.Name = AnalyticsPanel.Messages[1273];
            this.txtDest.Size = new System.Drawing.Size(316, 70);
            this.txtDest.TabIndex = 48;
            this.txtDest.TextChanged += new System.EventHandler(OnDestTextChanged);
            this.txtDest.Leave += new System.EventHandler(OnDestLeave);
            this.lblListTip.ForeColor = System.Drawing.Color.ForestGreen;
            this.lblListTip.Location = new System.Drawing.Point(17, 303);
            this.lblListTip.Name = AnalyticsPanel.Messages[711];
            this.lblListTip.Size = new System.Drawing.Size(319, 63);
            this.lblListTip.TabIndex = 47;
            this.lblListTip.Text = AnalyticsPanel.Messages[1274] + AnalyticsPanel.Messages[1275];
            this.lblColumns.AutoSize = true;
            this.lblColumns.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblColumns.ForeColor = System.Drawing.Color.Black;
            this.lblColumns.Location = new System.Drawing.Point(366, 111);
            this.lblColumns.Name = AnalyticsPanel.Messages[1276];
            this.lblColumns.Size = new System.Drawing.Size(97, 16);
            this.lblColumns.TabIndex = 47;
            this.lblColumns.Text = AnalyticsPanel.Messages[1277];
            this.lblColumns.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lstColumns.BackColor = System.Drawing.Color.White;
            this.lstColumns.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.lstColumns.FormattingEnabled = true;
            this.lstColumns.HorizontalScrollbar = true;
            this.lstColumns.ItemHeight = 16;
            this.lstColumns.Location = new System.Drawing.Point(369, 130);
            this.lstColumns.Name = AnalyticsPanel.Messages[717];
            this.lstColumns.Size = new System.Drawing.Size(185, 244);
            this.lstColumns.TabIndex = 0;
            this.lstColumns.DrawItem += new DrawItemEventHandler(OnDrawColumnItem);
            this.lstColumns.SelectedIndexChanged += new System.EventHandler(OnColumnSelected);
            this.lblParam.AutoSize = true;
            this.lblParam.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblParam.ForeColor = System.Drawing.Color.Black;
            this.lblParam.Location = new System.Drawing.Point(17, 111);
            this.lblParam.Name = AnalyticsPanel.Messages[774];
            this.lblParam.Size = new System.Drawing.Size(180, 16);
            this.lblParam.TabIndex = 24;
            this.lblParam.Text = AnalyticsPanel.Messages[1278];
            this.lblDest.AutoSize = true;
            this.lblDest.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDest.ForeColor = System.Drawing.Color.Black;
            this.lblDest.Location = new System.Drawing.Point(17, 170);
            this.lblDest.Name = AnalyticsPanel.Messages[713];
            this.lblDest.Size = new System.Drawing.Size(218, 16);
            this.lblDest.TabIndex = 24;
            this.lblDest.Text = AnalyticsPanel.Messages[1279];
            this.btnOK.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOK.ForeColor = System.Drawing.Color.Black;
            this.btnOK.Location = new System.Drawing.Point(493, 387);
            this.btnOK.Name = AnalyticsPanel.Messages[914];
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 10;
            this.btnOK.Tag = AnalyticsPanel.Messages[726];
            this.btnOK.Text = AnalyticsPanel.Messages[726];
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(OnButtonClick);
            this.btnStatus.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnStatus.ForeColor = System.Drawing.Color.Black;
            this.btnStatus.Location = new System.Drawing.Point(6, 387);
            this.btnStatus.Name = AnalyticsPanel.Messages[833];
            this.btnStatus.Size = new System.Drawing.Size(75, 23);
            this.btnStatus.TabIndex = 6;
            this.btnStatus.Tag = AnalyticsPanel.Messages[724];
            this.btnStatus.Text = AnalyticsPanel.Messages[724];
            this.btnStatus.UseVisualStyleBackColor = true;
            this.btnStatus.Click += new System.EventHandler(OnButtonClick);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.ForeColor = System.Drawing.Color.Black;
            this.btnCancel.Location = new System.Drawing.Point(331, 387);
            this.btnCancel.Name = AnalyticsPanel.Messages[915];
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Tag = AnalyticsPanel.Messages[709];
            this.btnCancel.Text = AnalyticsPanel.Messages[709];
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(OnButtonClick);
            this.pnlHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.pnlHeader.Controls.Add(this.lblHeaderTip);
            this.pnlHeader.Controls.Add(this.lblHeader);
            this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHeader.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pnlHeader.Location = new System.Drawing.Point(3, 3);
            this.pnlHeader.Margin = new System.Windows.Forms.Padding(0);
            this.pnlHeader.Name = AnalyticsPanel.Messages[737];
            this.pnlHeader.Padding = new System.Windows.Forms.Padding(10);
            this.pnlHeader.Size = new System.Drawing.Size(570, 55);
            this.pnlHeader.TabIndex = 103;
            this.lblHeaderTip.BackColor = System.Drawing.Color.Transparent;
            this.lblHeaderTip.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeaderTip.ForeColor = System.Drawing.Color.Black;
            this.lblHeaderTip.Location = new System.Drawing.Point(146, 10);
            this.lblHeaderTip.Margin = new System.Windows.Forms.Padding(0);
            this.lblHeaderTip.Name = AnalyticsPanel.Messages[738];
            this.lblHeaderTip.Size = new System.Drawing.Size(414, 34);
            this.lblHeaderTip.TabIndex = 100;
            this.lblHeaderTip.Text = AnalyticsPanel.Messages[1280] + AnalyticsPanel.Messages[1281];
            this.lblHeader.BackColor = System.Drawing.Color.Transparent;
            this.lblHeader.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeader.ForeColor = System.Drawing.Color.Black;
            this.lblHeader.Location = new System.Drawing.Point(1, 1);
            this.lblHeader.Margin = new System.Windows.Forms.Padding(10);
            this.lblHeader.Name = AnalyticsPanel.Messages[741];
            this.lblHeader.Size = new System.Drawing.Size(135, 53);
            this.lblHeader.TabIndex = 99;
            this.lblHeader.Text = AnalyticsPanel.Messages[9];
            this.lblHeader.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.tabControl.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.tabControl.Controls.Add(this.tabPage);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Multiline = true;
            this.tabControl.Name = AnalyticsPanel.Messages[748];
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(584, 444);
            this.tabControl.TabIndex = 2;
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(584, 458);
            this.Controls.Add(this.tabControl);
            this.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.DimGray;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = AnalyticsPanel.Messages[1282];
            this.Text = AnalyticsPanel.Messages[750];
            this.tabPage.ResumeLayout(false);
            this.tabPage.PerformLayout();
            this.pnlHeader.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
