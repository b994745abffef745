namespace PririTia
{

    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using ExcelDna.Integration;

    internal class ReportPickerForm : Form
    {
        internal object app;
        private ConfigParser config;
        private List<string> function;
        private string workbookName;
        private string sheetName;

        private List<int> columnOrder = new List<int>();
        private List<int> comparedColumns = new List<int>();
        private object components = null;
        private TabPage seriesTabPage;
        private TabControl tabs;
        private Panel headerPanel;
        private Label optionLabel;
        private TextBox optionTextBox;
        private ComboBox optionComboBox;
        private Button removeSeriesButton;
        private Button addSeriesButton;
        private ListBox seriesList;
        private ListBox columnsList;
        private Label columnsLabel;
        private Button infoButton;
        private Button okButton;
        private Button closeButton;
        private Label instructionsLabel;
        private Label headerLabel;
        private Label titleLabel;
        private CheckBox firstOptionCheckBox;
        private CheckBox secondOptionCheckBox;
        private Label seriesListLabel;
        private TextBox titleTextBox;
        private Label titleTextLabel;
        private CheckBox headersCheckBox;

        internal ReportPickerForm(ConfigParser config, List<string> savedFunction)
        {
            app = (Microsoft.Office.Interop.Excel.Application)ExcelDnaUtil.Application;
            InitializeComponent();
            Height = 449;
            workbookName = ((Microsoft.Office.Interop.Excel._Application)app).ActiveWorkbook.Name;
            sheetName = (string)((dynamic)((Microsoft.Office.Interop.Excel._Application)app).ActiveSheet).Name;
            this.config = config;
            LoadColumns();
            if (savedFunction != null)
                LoadFunction(savedFunction);
            UpdateOkButton();
        }

        internal List<string> GetFunction()
        {
            return function;
        }

        #region Eventhandling

        private void OnButtonClick(object sender, EventArgs e)
        {
            string tag = ((Control)sender).Tag.ToString();
            if (tag.Equals(AnalyticsPanel.Messages[709]))
            {
                Close();
            }
            else if (tag.Equals(AnalyticsPanel.Messages[724]))
            {
                ExportRequest request = new ExportRequest(AnalyticsPanel.Messages[1283], (string)config.ExportStatus);
                request.Show();
            }
            else if (tag.Equals(AnalyticsPanel.Messages[726]))
            {
                BuildFunction();
            }
        }

        private void BuildFunction()
        {
            function = new List<string>();
            function.Add(AnalyticsPanel.Messages[1284]);
            if (!headersCheckBox.Checked)
                function.Add(AnalyticsPanel.Messages[753]);

            if (firstOptionCheckBox.Checked)
                function.Add(AnalyticsPanel.Messages[1285]);

            if (secondOptionCheckBox.Checked)
                function.Add(AnalyticsPanel.Messages[1286]);

            function.Add(AnalyticsPanel.Messages[842] + titleTextBox.Text);
            function.Add(AnalyticsPanel.Messages[1287] + optionComboBox.Text);
            if (optionTextBox.Enabled)
                function.Add(AnalyticsPanel.Messages[1288] + optionTextBox.Text);

            int index = 0;
            while (index < seriesList.Items.Count)
            {
                string series = seriesList.Items[index].ToString();
                function.Add(AnalyticsPanel.Messages[1289] + series);
                index++;
            }
            function.Add(AnalyticsPanel.Messages[1290]);
            DialogResult = DialogResult.OK;
        }

        private void LoadFunction(List<string> savedFunction)
        {
            columnOrder = new List<int>();
            headersCheckBox.Checked = true;
            string separator = AnalyticsPanel.Messages[0];
            foreach (string line in savedFunction)
            {
                if (line.StartsWith(AnalyticsPanel.Messages[753], StringComparison.OrdinalIgnoreCase))
                    headersCheckBox.Checked = false;
                else if (line.StartsWith(AnalyticsPanel.Messages[1285], StringComparison.OrdinalIgnoreCase))
                    firstOptionCheckBox.Checked = true;
                else if (line.StartsWith(AnalyticsPanel.Messages[1286], StringComparison.OrdinalIgnoreCase))
                    secondOptionCheckBox.Checked = true;
                else if (line.StartsWith(AnalyticsPanel.Messages[842], StringComparison.OrdinalIgnoreCase))
                    titleTextBox.Text = line.Substring(line.IndexOf(AnalyticsPanel.Messages[157]) + 1);
                else if (line.StartsWith(AnalyticsPanel.Messages[1287], StringComparison.OrdinalIgnoreCase))
                    optionComboBox.Text = line.Substring(line.IndexOf(AnalyticsPanel.Messages[157]) + 1);
                else if (line.StartsWith(AnalyticsPanel.Messages[1288], StringComparison.OrdinalIgnoreCase))
                    optionTextBox.Text = line.Substring(line.IndexOf(AnalyticsPanel.Messages[157]) + 1);
                else if (line.StartsWith(AnalyticsPanel.Messages[1289], StringComparison.OrdinalIgnoreCase))
                {
                    string series = line.Substring(line.IndexOf(AnalyticsPanel.Messages[157]) + 1);
                    string key = series;
                    if (!headersCheckBox.Checked)
                    {
                        if (key.Contains(separator))
                            key = key.Substring(0, key.IndexOf(separator));
                    }
                    else if (key.Contains(separator))
                        key = key.Substring(key.IndexOf(separator) + 1);

                    foreach (object item in columnsList.Items)
                    {
                        string itemKey = item.ToString();
                        if (!headersCheckBox.Checked)
                        {
                            if (itemKey.Contains(separator))
                                itemKey = itemKey.Substring(0, itemKey.IndexOf(separator));
                        }
                        else if (itemKey.Contains(separator))
                            itemKey = itemKey.Substring(itemKey.IndexOf(separator) + 1);

                        if (itemKey == key)
                        {
                            if (item.ToString() != series)
                                series = item.ToString();
                            break;
                        }
                    }
                    seriesList.Items.Add(series);
                }
            }
            function = new List<string>();
        }

        private void LoadColumns()
        {
            ColumnParser columns = config.Entries[raldaDex._554];
            columnsList.Items.Clear();
            Dictionary<int, string> headers = columns.CopyColumnNames();
            int index = 0;
            while (index < headers.Count)
            {
                string header;
                if (headers.TryGetValue(index, out header))
                    columnsList.Items.Add(raldaDex._487(index) + AnalyticsPanel.Messages[0] + header);
                else
                    columnsList.Items.Add(raldaDex._487(index));
                index++;
            }
            columnsList.Refresh();
            columnOrder.Clear();
        }

        private void OnColumnsDrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index < 0)
                return;

            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
                e = new DrawItemEventArgs(e.Graphics, e.Font, e.Bounds, e.Index,
                                          e.State ^ DrawItemState.Selected, e.ForeColor,
                                          Color.Yellow);
            e.DrawBackground();

            string text = columnsList.Items[e.Index].ToString();
            int width = TextRenderer.MeasureText(text, columnsList.Font).Width;
            if (width > columnsList.HorizontalExtent)
                columnsList.HorizontalExtent = width;

            string separator = AnalyticsPanel.Messages[0];
            int position = text.IndexOf(separator);
            if (position > 0 && position < text.Length - 1)
            {
                string column = text.Substring(0, position);
                string header = text.Substring(position + 1);
                e.Graphics.DrawString(column, e.Font,
                                      headersCheckBox.Checked ? Brushes.LimeGreen : Brushes.Black, e.Bounds,
                                      StringFormat.GenericDefault);
                Rectangle headerBounds = e.Bounds;
                headerBounds.X = headerBounds.X + (int)e.Graphics.MeasureString(column + separator, e.Font).Width;
                e.Graphics.DrawString(header, e.Font,
                                      headersCheckBox.Checked ? Brushes.Black : Brushes.LimeGreen, headerBounds,
                                      StringFormat.GenericDefault);
            }
            else
            {
                e.Graphics.DrawString(text, e.Font, Brushes.Black, e.Bounds, StringFormat.GenericDefault);
            }
            e.DrawFocusRectangle();
        }

        private void OnHeadersCheckedChanged(object sender, EventArgs e)
        {
            columnsList.Refresh();
            seriesList.Refresh();
        }

        private void OnSeriesDrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index < 0)
                return;

            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
                e = new DrawItemEventArgs(e.Graphics, e.Font, e.Bounds, e.Index,
                                          e.State ^ DrawItemState.Selected, e.ForeColor,
                                          Color.Yellow);
            e.DrawBackground();

            string text = seriesList.Items[e.Index].ToString();
            int width = TextRenderer.MeasureText(text, seriesList.Font).Width;
            if (width > seriesList.HorizontalExtent)
                seriesList.HorizontalExtent = width;

            string separator = AnalyticsPanel.Messages[0];
            int position = text.IndexOf(separator);
            if (position > 0 && position < text.Length - 1)
            {
                string column = text.Substring(0, position);
                string header = text.Substring(position + 1);
                e.Graphics.DrawString(column, e.Font,
                                      headersCheckBox.Checked ? Brushes.LimeGreen : Brushes.Black, e.Bounds,
                                      StringFormat.GenericDefault);
                Rectangle headerBounds = e.Bounds;
                headerBounds.X = headerBounds.X + (int)e.Graphics.MeasureString(column + separator, e.Font).Width;
                e.Graphics.DrawString(header, e.Font,
                                      headersCheckBox.Checked ? Brushes.Black : Brushes.LimeGreen, headerBounds,
                                      StringFormat.GenericDefault);
            }
            else
            {
                e.Graphics.DrawString(text, e.Font, Brushes.Black, e.Bounds, StringFormat.GenericDefault);
            }
            e.DrawFocusRectangle();
        }

        #endregion  Eventhandling

        private void OnOptionSelectedIndexChanged(object sender, EventArgs e)
        {
            if (optionComboBox.Text == AnalyticsPanel.Messages[163])
                optionTextBox.Enabled = true;
            else
                optionTextBox.Enabled = false;
            UpdateOkButton();
        }

        private void OnAddSeriesClick(object sender, EventArgs e)
        {
            foreach (object item in columnsList.SelectedItems)
                seriesList.Items.Add(item);
            seriesList.Refresh();
            UpdateOkButton();
        }

        private void OnRemoveSeriesClick(object sender, EventArgs e)
        {
            if (seriesList.SelectedIndex >= 0)
                seriesList.Items.RemoveAt(seriesList.SelectedIndex);
            seriesList.Refresh();
            UpdateOkButton();
        }

        private void UpdateOkButton()
        {
            bool enabled = true;
            if (seriesList.Items.Count == 0)
                enabled = false;
            if (optionComboBox.Text.Length == 0)
                enabled = false;
            if (optionComboBox.Text == AnalyticsPanel.Messages[163] && optionTextBox.Text.Length == 0)
                enabled = false;

            okButton.Enabled = enabled;
        }

        private void OnOptionTextChanged(object sender, EventArgs e)
        {
            UpdateOkButton();
        }

        /// <summary>
        /// Add Series
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnColumnsDoubleClick(object sender, EventArgs e)
        {
            object s = columnsList.SelectedItem;
            if (s != null)
                seriesList.Items.Add(s);
            seriesList.Refresh();
            UpdateOkButton();
        }

        /// <summary>
        /// Remove Series
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSeriesDoubleClick(object sender, EventArgs e)
        {
            if (seriesList.SelectedIndex >= 0)
                seriesList.Items.RemoveAt(seriesList.SelectedIndex);
            seriesList.Refresh();
            UpdateOkButton();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                ((IDisposable)components).Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            seriesTabPage = new TabPage();
            headersCheckBox = new CheckBox();
            titleTextBox = new TextBox();
            secondOptionCheckBox = new CheckBox();
            firstOptionCheckBox = new CheckBox();
            optionTextBox = new TextBox();
            optionComboBox = new ComboBox();
            removeSeriesButton = new Button();
            addSeriesButton = new Button();
            seriesList = new ListBox();
            columnsList = new ListBox();
            columnsLabel = new Label();
            infoButton = new Button();
            okButton = new Button();
            closeButton = new Button();
            instructionsLabel = new Label();
            headerPanel = new Panel();
            headerLabel = new Label();
            titleLabel = new Label();
            titleTextLabel = new Label();
            seriesListLabel = new Label();
            optionLabel = new Label();
            tabs = new TabControl();
            seriesTabPage.SuspendLayout();
            headerPanel.SuspendLayout();
            tabs.SuspendLayout();
            SuspendLayout();
            //
            //seriesTabPage
            //
            seriesTabPage.Controls.Add(headersCheckBox);
            seriesTabPage.Controls.Add(titleTextBox);
            seriesTabPage.Controls.Add(secondOptionCheckBox);
            seriesTabPage.Controls.Add(firstOptionCheckBox);
            seriesTabPage.Controls.Add(optionTextBox);
            seriesTabPage.Controls.Add(optionComboBox);
            seriesTabPage.Controls.Add(removeSeriesButton);
            seriesTabPage.Controls.Add(addSeriesButton);
            seriesTabPage.Controls.Add(seriesList);
            seriesTabPage.Controls.Add(columnsList);
            seriesTabPage.Controls.Add(columnsLabel);
            seriesTabPage.Controls.Add(infoButton);
            seriesTabPage.Controls.Add(okButton);
            seriesTabPage.Controls.Add(closeButton);
            seriesTabPage.Controls.Add(instructionsLabel);
            seriesTabPage.Controls.Add(headerPanel);
            seriesTabPage.Controls.Add(titleTextLabel);
            seriesTabPage.Controls.Add(seriesListLabel);
            seriesTabPage.Controls.Add(optionLabel);
            seriesTabPage.ForeColor = Color.Silver;
            seriesTabPage.Location = new Point(4, 4);
            seriesTabPage.Name = AnalyticsPanel.Messages[733];
            seriesTabPage.Padding = new Padding(3);
            seriesTabPage.Size = new Size(576, 416);
            seriesTabPage.TabIndex = 99;
            seriesTabPage.Text = AnalyticsPanel.Messages[733];
            seriesTabPage.UseVisualStyleBackColor = true;
            //
            //headersCheckBox
            //
            headersCheckBox.AutoSize = true;
            headersCheckBox.Font = new Font(AnalyticsPanel.Messages[456], 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            headersCheckBox.ForeColor = Color.Black;
            headersCheckBox.Location = new Point(127, 120);
            headersCheckBox.Name = AnalyticsPanel.Messages[918];
            headersCheckBox.Size = new Size(83, 20);
            headersCheckBox.TabIndex = 134;
            headersCheckBox.Text = AnalyticsPanel.Messages[791];
            headersCheckBox.UseVisualStyleBackColor = true;
            headersCheckBox.CheckedChanged += new EventHandler(OnHeadersCheckedChanged);
            //
            //titleTextBox
            //
            titleTextBox.Location = new Point(354, 139);
            titleTextBox.Name = AnalyticsPanel.Messages[710];
            titleTextBox.Size = new Size(202, 21);
            titleTextBox.TabIndex = 132;
            //
            //secondOptionCheckBox
            //
            secondOptionCheckBox.AutoSize = true;
            secondOptionCheckBox.Font = new Font(AnalyticsPanel.Messages[456], 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            secondOptionCheckBox.ForeColor = Color.Black;
            secondOptionCheckBox.Location = new Point(354, 363);
            secondOptionCheckBox.Name = AnalyticsPanel.Messages[1115];
            secondOptionCheckBox.Size = new Size(157, 20);
            secondOptionCheckBox.TabIndex = 131;
            secondOptionCheckBox.Text = AnalyticsPanel.Messages[1291];
            secondOptionCheckBox.UseVisualStyleBackColor = true;
            //
            //firstOptionCheckBox
            //
            firstOptionCheckBox.AutoSize = true;
            firstOptionCheckBox.Font = new Font(AnalyticsPanel.Messages[456], 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            firstOptionCheckBox.ForeColor = Color.Black;
            firstOptionCheckBox.Location = new Point(23, 363);
            firstOptionCheckBox.Name = AnalyticsPanel.Messages[792];
            firstOptionCheckBox.Size = new Size(179, 20);
            firstOptionCheckBox.TabIndex = 130;
            firstOptionCheckBox.Text = AnalyticsPanel.Messages[1292];
            firstOptionCheckBox.UseVisualStyleBackColor = true;
            //
            //optionTextBox
            //
            optionTextBox.Location = new Point(508, 336);
            optionTextBox.Name = AnalyticsPanel.Messages[981];
            optionTextBox.Size = new Size(48, 21);
            optionTextBox.TabIndex = 127;
            optionTextBox.TextChanged += new EventHandler(OnOptionTextChanged);
            //
            //optionComboBox
            //
            optionComboBox.FormattingEnabled = true;
            optionComboBox.Items.AddRange(new object[] {
                AnalyticsPanel.Messages[165],
                AnalyticsPanel.Messages[166],
                AnalyticsPanel.Messages[168],
                AnalyticsPanel.Messages[169],
                AnalyticsPanel.Messages[171],
                AnalyticsPanel.Messages[172],
                AnalyticsPanel.Messages[163]});
            optionComboBox.Location = new Point(354, 334);
            optionComboBox.Name = AnalyticsPanel.Messages[906];
            optionComboBox.Size = new Size(148, 23);
            optionComboBox.TabIndex = 126;
            optionComboBox.Text = AnalyticsPanel.Messages[165];
            optionComboBox.SelectedIndexChanged += new EventHandler(OnOptionSelectedIndexChanged);
            //
            //removeSeriesButton
            //
            removeSeriesButton.ForeColor = Color.Black;
            removeSeriesButton.Location = new Point(261, 243);
            removeSeriesButton.Name = AnalyticsPanel.Messages[927];
            removeSeriesButton.Size = new Size(42, 23);
            removeSeriesButton.TabIndex = 124;
            removeSeriesButton.Text = AnalyticsPanel.Messages[1293];
            removeSeriesButton.UseVisualStyleBackColor = true;
            removeSeriesButton.Click += new EventHandler(OnRemoveSeriesClick);
            //
            //addSeriesButton
            //
            addSeriesButton.ForeColor = Color.Black;
            addSeriesButton.Location = new Point(261, 215);
            addSeriesButton.Name = AnalyticsPanel.Messages[788];
            addSeriesButton.Size = new Size(42, 23);
            addSeriesButton.TabIndex = 123;
            addSeriesButton.Text = AnalyticsPanel.Messages[1294];
            addSeriesButton.UseVisualStyleBackColor = true;
            addSeriesButton.Click += new EventHandler(OnAddSeriesClick);
            //
            //seriesList
            //
            seriesList.BackColor = Color.White;
            seriesList.DrawMode = DrawMode.OwnerDrawFixed;
            seriesList.FormattingEnabled = true;
            seriesList.HorizontalScrollbar = true;
            seriesList.ItemHeight = 16;
            seriesList.Location = new Point(354, 181);
            seriesList.Name = AnalyticsPanel.Messages[824];
            seriesList.SelectionMode = SelectionMode.MultiExtended;
            seriesList.Size = new Size(202, 132);
            seriesList.TabIndex = 122;
            seriesList.DrawItem += new DrawItemEventHandler(OnSeriesDrawItem);
            seriesList.DoubleClick += new EventHandler(OnSeriesDoubleClick);
            //
            //columnsList
            //
            columnsList.BackColor = Color.White;
            columnsList.DrawMode = DrawMode.OwnerDrawFixed;
            columnsList.FormattingEnabled = true;
            columnsList.HorizontalScrollbar = true;
            columnsList.ItemHeight = 16;
            columnsList.Location = new Point(23, 141);
            columnsList.Name = AnalyticsPanel.Messages[717];
            columnsList.SelectionMode = SelectionMode.MultiExtended;
            columnsList.Size = new Size(187, 212);
            columnsList.TabIndex = 121;
            columnsList.DrawItem += new DrawItemEventHandler(OnColumnsDrawItem);
            columnsList.DoubleClick += new EventHandler(OnColumnsDoubleClick);
            //
            //columnsLabel
            //
            columnsLabel.AutoSize = true;
            columnsLabel.Font = new Font(AnalyticsPanel.Messages[456], 9.75f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            columnsLabel.ForeColor = Color.Black;
            columnsLabel.Location = new Point(20, 121);
            columnsLabel.Name = AnalyticsPanel.Messages[944];
            columnsLabel.Size = new Size(101, 16);
            columnsLabel.TabIndex = 120;
            columnsLabel.Text = AnalyticsPanel.Messages[913];
            //
            //infoButton
            //
            infoButton.Font = new Font(AnalyticsPanel.Messages[456], 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            infoButton.ForeColor = Color.Black;
            infoButton.Location = new Point(8, 387);
            infoButton.Name = AnalyticsPanel.Messages[1295];
            infoButton.Size = new Size(75, 23);
            infoButton.TabIndex = 118;
            infoButton.Tag = AnalyticsPanel.Messages[724];
            infoButton.Text = AnalyticsPanel.Messages[724];
            infoButton.UseVisualStyleBackColor = true;
            infoButton.Click += new EventHandler(OnButtonClick);
            //
            //okButton
            //
            okButton.Font = new Font(AnalyticsPanel.Messages[456], 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            okButton.ForeColor = Color.Black;
            okButton.Location = new Point(493, 387);
            okButton.Name = AnalyticsPanel.Messages[1296];
            okButton.Size = new Size(75, 23);
            okButton.TabIndex = 0;
            okButton.Tag = AnalyticsPanel.Messages[726];
            okButton.Text = AnalyticsPanel.Messages[726];
            okButton.UseVisualStyleBackColor = true;
            okButton.Click += new EventHandler(OnButtonClick);
            //
            //closeButton
            //
            closeButton.Font = new Font(AnalyticsPanel.Messages[456], 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            closeButton.ForeColor = Color.Black;
            closeButton.Location = new Point(331, 387);
            closeButton.Name = AnalyticsPanel.Messages[996];
            closeButton.Size = new Size(75, 23);
            closeButton.TabIndex = 117;
            closeButton.Tag = AnalyticsPanel.Messages[709];
            closeButton.Text = AnalyticsPanel.Messages[709];
            closeButton.UseVisualStyleBackColor = true;
            closeButton.Click += new EventHandler(OnButtonClick);
            //
            //instructionsLabel
            //
            instructionsLabel.BackColor = Color.Transparent;
            instructionsLabel.Font = new Font(AnalyticsPanel.Messages[456], 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            instructionsLabel.ForeColor = Color.ForestGreen;
            instructionsLabel.Location = new Point(20, 68);
            instructionsLabel.Margin = new Padding(20, 10, 20, 0);
            instructionsLabel.Name = AnalyticsPanel.Messages[734];
            instructionsLabel.Size = new Size(536, 34);
            instructionsLabel.TabIndex = 104;
            instructionsLabel.Text = AnalyticsPanel.Messages[1297] + AnalyticsPanel.Messages[1298] + AnalyticsPanel.Messages[1299];
            //
            //headerPanel
            //
            headerPanel.BackColor = Color.FromArgb(192, 255, 192);
            headerPanel.Controls.Add(headerLabel);
            headerPanel.Controls.Add(titleLabel);
            headerPanel.Dock = DockStyle.Top;
            headerPanel.Font = new Font(AnalyticsPanel.Messages[456], 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            headerPanel.Location = new Point(3, 3);
            headerPanel.Margin = new Padding(0);
            headerPanel.Name = AnalyticsPanel.Messages[737];
            headerPanel.Padding = new Padding(10);
            headerPanel.Size = new Size(570, 55);
            headerPanel.TabIndex = 103;
            //
            //headerLabel
            //
            headerLabel.BackColor = Color.Transparent;
            headerLabel.Font = new Font(AnalyticsPanel.Messages[456], 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            headerLabel.ForeColor = Color.Black;
            headerLabel.Location = new Point(146, 10);
            headerLabel.Margin = new Padding(0);
            headerLabel.Name = AnalyticsPanel.Messages[738];
            headerLabel.Size = new Size(414, 34);
            headerLabel.TabIndex = 100;
            headerLabel.Text = AnalyticsPanel.Messages[1300] + AnalyticsPanel.Messages[1301];
            //
            //titleLabel
            //
            titleLabel.BackColor = Color.Transparent;
            titleLabel.Font = new Font(AnalyticsPanel.Messages[456], 9.75f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            titleLabel.ForeColor = Color.Black;
            titleLabel.Location = new Point(1, 1);
            titleLabel.Margin = new Padding(10);
            titleLabel.Name = AnalyticsPanel.Messages[741];
            titleLabel.Size = new Size(135, 53);
            titleLabel.TabIndex = 99;
            titleLabel.Text = AnalyticsPanel.Messages[10];
            titleLabel.TextAlign = ContentAlignment.MiddleCenter;
            //
            //titleTextLabel
            //
            titleTextLabel.AutoSize = true;
            titleTextLabel.Font = new Font(AnalyticsPanel.Messages[456], 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            titleTextLabel.ForeColor = Color.Black;
            titleTextLabel.Location = new Point(351, 121);
            titleTextLabel.Name = AnalyticsPanel.Messages[713];
            titleTextLabel.Size = new Size(121, 16);
            titleTextLabel.TabIndex = 133;
            titleTextLabel.Text = AnalyticsPanel.Messages[1302];
            //
            //seriesListLabel
            //
            seriesListLabel.AutoSize = true;
            seriesListLabel.Font = new Font(AnalyticsPanel.Messages[456], 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            seriesListLabel.ForeColor = Color.Black;
            seriesListLabel.Location = new Point(351, 163);
            seriesListLabel.Name = AnalyticsPanel.Messages[711];
            seriesListLabel.Size = new Size(133, 16);
            seriesListLabel.TabIndex = 133;
            seriesListLabel.Text = AnalyticsPanel.Messages[1303];
            //
            //optionLabel
            //
            optionLabel.AutoSize = true;
            optionLabel.Font = new Font(AnalyticsPanel.Messages[456], 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            optionLabel.ForeColor = Color.Black;
            optionLabel.Location = new Point(351, 316);
            optionLabel.Name = AnalyticsPanel.Messages[774];
            optionLabel.Size = new Size(100, 16);
            optionLabel.TabIndex = 128;
            optionLabel.Text = AnalyticsPanel.Messages[1304];
            //
            //tabs
            //
            tabs.Alignment = TabAlignment.Bottom;
            tabs.Controls.Add(seriesTabPage);
            tabs.Dock = DockStyle.Top;
            tabs.Location = new Point(0, 0);
            tabs.Multiline = true;
            tabs.Name = AnalyticsPanel.Messages[748];
            tabs.SelectedIndex = 0;
            tabs.Size = new Size(584, 444);
            tabs.TabIndex = 2;
            //
            //ReportPickerForm
            //
            AutoScaleMode = AutoScaleMode.None;
            ClientSize = new Size(584, 458);
            Controls.Add(tabs);
            Font = new Font(AnalyticsPanel.Messages[456], 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            ForeColor = Color.DimGray;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Margin = new Padding(4);
            Name = AnalyticsPanel.Messages[1305];
            Text = AnalyticsPanel.Messages[750];
            seriesTabPage.ResumeLayout(false);
            seriesTabPage.PerformLayout();
            headerPanel.ResumeLayout(false);
            tabs.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

    }
}
