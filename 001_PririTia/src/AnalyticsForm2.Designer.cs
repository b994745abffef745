namespace PririTia
{
    partial class AnalyticsForm2
    {
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AnalyticsForm2));
            this.notesTextBox = new System.Windows.Forms.TabPage();
            this.mainTabControl = new System.Windows.Forms.TabControl();
            this.dataTab = new System.Windows.Forms.TabPage();
            this.LeftEditor = new System.Windows.Forms.ListBox();
            this.availableLabel = new System.Windows.Forms.Label();
            this.previewLabel = new System.Windows.Forms.Label();
            this.refreshButton = new System.Windows.Forms.Button();
            this.previewTextBox = new System.Windows.Forms.Label();
            this.saveButton = new System.Windows.Forms.Button();
            this.availableCountLabel = new System.Windows.Forms.Label();
            this.clearButton2 = new System.Windows.Forms.Button();
            this.headerCheckBox = new System.Windows.Forms.Label();
            this.clearButton = new System.Windows.Forms.Button();
            this.totalsCheckBox = new System.Windows.Forms.Label();
            this.OpenItem = new System.Windows.Forms.Button();
            this.filterComboBox = new System.Windows.Forms.Button();
            this.SourceBox = new System.Windows.Forms.TextBox();
            this.listTab = new System.Windows.Forms.TabPage();
            this.selectAllCheckBox = new System.Windows.Forms.CheckBox();
            this.RightEditor = new System.Windows.Forms.ListBox();
            this.pagesTextBox = new System.Windows.Forms.Label();
            this.pagesLabel = new System.Windows.Forms.Label();
            this.optionsGroupBox = new System.Windows.Forms.Button();
            this.optionsLabel = new System.Windows.Forms.Label();
            this.deleteButton = new System.Windows.Forms.Button();
            this.outputLabel = new System.Windows.Forms.Label();
            this.editButton = new System.Windows.Forms.Button();
            this.outputButton = new System.Windows.Forms.Label();
            this.browseButton = new System.Windows.Forms.Button();
            this.browseLabel = new System.Windows.Forms.Label();
            this.SaveItem = new System.Windows.Forms.Button();
            this.summaryPanel = new System.Windows.Forms.Button();
            this.TargetBox = new System.Windows.Forms.TextBox();
            this.settingsTab = new System.Windows.Forms.TabPage();
            this.helpLabel = new System.Windows.Forms.Label();
            this.settingsLabel = new System.Windows.Forms.Label();
            this.pagesTab = new System.Windows.Forms.TabPage();
            this.singleRadioButton = new System.Windows.Forms.RadioButton();
            this.fullRadioButton = new System.Windows.Forms.RadioButton();
            this.partialRadioButton = new System.Windows.Forms.RadioButton();
            this.modeLabel = new System.Windows.Forms.Label();
            this.commandListBox = new System.Windows.Forms.ListBox();
            this.commandLabel = new System.Windows.Forms.Label();
            this.sortComboBox = new System.Windows.Forms.Label();
            this.RefreshItem = new System.Windows.Forms.Button();
            this.statusLabel = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.rangeTextBox = new System.Windows.Forms.Panel();
            this.rangeLabel = new System.Windows.Forms.Label();
            this.columnsLabel = new System.Windows.Forms.Label();
            this.cancelButton = new System.Windows.Forms.TabControl();
            this.notesTextBox.SuspendLayout();
            this.mainTabControl.SuspendLayout();
            this.dataTab.SuspendLayout();
            this.listTab.SuspendLayout();
            this.settingsTab.SuspendLayout();
            this.pagesTab.SuspendLayout();
            this.rangeTextBox.SuspendLayout();
            this.cancelButton.SuspendLayout();
            this.SuspendLayout();
            // 
            // notesTextBox
            // 
            this.notesTextBox.Controls.Add(this.mainTabControl);
            this.notesTextBox.Controls.Add(this.sortComboBox);
            this.notesTextBox.Controls.Add(this.RefreshItem);
            this.notesTextBox.Controls.Add(this.statusLabel);
            this.notesTextBox.Controls.Add(this.okButton);
            this.notesTextBox.Controls.Add(this.rangeTextBox);
            this.notesTextBox.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.notesTextBox.ForeColor = System.Drawing.Color.Silver;
            this.notesTextBox.Location = new System.Drawing.Point(4, 4);
            this.notesTextBox.Name = AnalyticsPanel.Messages[733];
            this.notesTextBox.Padding = new System.Windows.Forms.Padding(3);
            this.notesTextBox.Size = new System.Drawing.Size(576, 416);
            this.notesTextBox.TabIndex = 99;
            this.notesTextBox.Text = AnalyticsPanel.Messages[733];
            this.notesTextBox.UseVisualStyleBackColor = true;
            // 
            // mainTabControl
            // 
            this.mainTabControl.Controls.Add(this.dataTab);
            this.mainTabControl.Controls.Add(this.listTab);
            this.mainTabControl.Controls.Add(this.settingsTab);
            this.mainTabControl.Controls.Add(this.pagesTab);
            this.mainTabControl.Location = new System.Drawing.Point(23, 114);
            this.mainTabControl.Name = AnalyticsPanel.Messages[770];
            this.mainTabControl.SelectedIndex = 0;
            this.mainTabControl.Size = new System.Drawing.Size(533, 267);
            this.mainTabControl.TabIndex = 105;
            // 
            // dataTab
            // 
            this.dataTab.Controls.Add(this.LeftEditor);
            this.dataTab.Controls.Add(this.availableLabel);
            this.dataTab.Controls.Add(this.previewLabel);
            this.dataTab.Controls.Add(this.refreshButton);
            this.dataTab.Controls.Add(this.previewTextBox);
            this.dataTab.Controls.Add(this.saveButton);
            this.dataTab.Controls.Add(this.availableCountLabel);
            this.dataTab.Controls.Add(this.clearButton2);
            this.dataTab.Controls.Add(this.headerCheckBox);
            this.dataTab.Controls.Add(this.clearButton);
            this.dataTab.Controls.Add(this.totalsCheckBox);
            this.dataTab.Controls.Add(this.OpenItem);
            this.dataTab.Controls.Add(this.filterComboBox);
            this.dataTab.Controls.Add(this.SourceBox);
            this.dataTab.Location = new System.Drawing.Point(4, 25);
            this.dataTab.Name = AnalyticsPanel.Messages[771];
            this.dataTab.Padding = new System.Windows.Forms.Padding(3);
            this.dataTab.Size = new System.Drawing.Size(525, 238);
            this.dataTab.TabIndex = 0;
            this.dataTab.Text = AnalyticsPanel.Messages[772];
            this.dataTab.UseVisualStyleBackColor = true;
            // 
            // LeftEditor
            // 
            this.LeftEditor.BackColor = System.Drawing.Color.White;
            this.LeftEditor.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.LeftEditor.FormattingEnabled = true;
            this.LeftEditor.HorizontalScrollbar = true;
            this.LeftEditor.ItemHeight = 16;
            this.LeftEditor.Location = new System.Drawing.Point(6, 6);
            this.LeftEditor.Name = AnalyticsPanel.Messages[717];
            this.LeftEditor.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.LeftEditor.Size = new System.Drawing.Size(185, 228);
            this.LeftEditor.TabIndex = 28;
            this.LeftEditor.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.PaintListItem);
            this.LeftEditor.SelectedIndexChanged += new System.EventHandler(this.UpdateToolbarStates);
            // 
            // availableLabel
            // 
            this.availableLabel.AutoSize = true;
            this.availableLabel.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.availableLabel.ForeColor = System.Drawing.Color.Black;
            this.availableLabel.Location = new System.Drawing.Point(197, 6);
            this.availableLabel.Name = AnalyticsPanel.Messages[711];
            this.availableLabel.Size = new System.Drawing.Size(107, 16);
            this.availableLabel.TabIndex = 24;
            this.availableLabel.Text = AnalyticsPanel.Messages[773];
            // 
            // previewLabel
            // 
            this.previewLabel.AutoSize = true;
            this.previewLabel.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.previewLabel.ForeColor = System.Drawing.Color.ForestGreen;
            this.previewLabel.Location = new System.Drawing.Point(281, 215);
            this.previewLabel.Name = AnalyticsPanel.Messages[774];
            this.previewLabel.Size = new System.Drawing.Size(113, 16);
            this.previewLabel.TabIndex = 17;
            this.previewLabel.Text = AnalyticsPanel.Messages[775];
            // 
            // refreshButton
            // 
            this.refreshButton.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.refreshButton.ForeColor = System.Drawing.Color.Black;
            this.refreshButton.Location = new System.Drawing.Point(197, 182);
            this.refreshButton.Name = AnalyticsPanel.Messages[719];
            this.refreshButton.Size = new System.Drawing.Size(78, 23);
            this.refreshButton.TabIndex = 31;
            this.refreshButton.Text = AnalyticsPanel.Messages[776];
            this.refreshButton.UseVisualStyleBackColor = true;
            this.refreshButton.Click += new System.EventHandler(this.ReloadEntries);
            // 
            // previewTextBox
            // 
            this.previewTextBox.AutoSize = true;
            this.previewTextBox.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.previewTextBox.ForeColor = System.Drawing.Color.ForestGreen;
            this.previewTextBox.Location = new System.Drawing.Point(281, 186);
            this.previewTextBox.Name = AnalyticsPanel.Messages[713];
            this.previewTextBox.Size = new System.Drawing.Size(149, 16);
            this.previewTextBox.TabIndex = 17;
            this.previewTextBox.Text = AnalyticsPanel.Messages[777];
            // 
            // saveButton
            // 
            this.saveButton.BackgroundImage = GetUpIcon();
            this.saveButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.saveButton.Enabled = false;
            this.saveButton.ForeColor = System.Drawing.Color.Black;
            this.saveButton.Location = new System.Drawing.Point(200, 25);
            this.saveButton.Margin = new System.Windows.Forms.Padding(1);
            this.saveButton.Name = AnalyticsPanel.Messages[778];
            this.saveButton.Size = new System.Drawing.Size(30, 30);
            this.saveButton.TabIndex = 32;
            this.saveButton.UseVisualStyleBackColor = true;
            this.saveButton.Click += new System.EventHandler(this.ShiftCellsRight);
            // 
            // availableCountLabel
            // 
            this.availableCountLabel.AutoSize = true;
            this.availableCountLabel.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.availableCountLabel.ForeColor = System.Drawing.Color.ForestGreen;
            this.availableCountLabel.Location = new System.Drawing.Point(236, 64);
            this.availableCountLabel.Name = AnalyticsPanel.Messages[779];
            this.availableCountLabel.Size = new System.Drawing.Size(161, 16);
            this.availableCountLabel.TabIndex = 17;
            this.availableCountLabel.Text = AnalyticsPanel.Messages[780];
            // 
            // clearButton2
            // 
            this.clearButton2.BackgroundImage = GetDownIcon();
            this.clearButton2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.clearButton2.Enabled = false;
            this.clearButton2.ForeColor = System.Drawing.Color.Black;
            this.clearButton2.Location = new System.Drawing.Point(200, 89);
            this.clearButton2.Margin = new System.Windows.Forms.Padding(1);
            this.clearButton2.Name = AnalyticsPanel.Messages[781];
            this.clearButton2.Size = new System.Drawing.Size(30, 30);
            this.clearButton2.TabIndex = 33;
            this.clearButton2.UseVisualStyleBackColor = true;
            this.clearButton2.Click += new System.EventHandler(this.ShiftCellsLeft);
            // 
            // headerCheckBox
            // 
            this.headerCheckBox.AutoSize = true;
            this.headerCheckBox.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.headerCheckBox.ForeColor = System.Drawing.Color.ForestGreen;
            this.headerCheckBox.Location = new System.Drawing.Point(236, 96);
            this.headerCheckBox.Name = AnalyticsPanel.Messages[782];
            this.headerCheckBox.Size = new System.Drawing.Size(132, 16);
            this.headerCheckBox.TabIndex = 17;
            this.headerCheckBox.Text = AnalyticsPanel.Messages[783];
            // 
            // clearButton
            // 
            this.clearButton.BackgroundImage = GetDeleteIcon();
            this.clearButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.clearButton.ForeColor = System.Drawing.Color.Black;
            this.clearButton.Location = new System.Drawing.Point(200, 57);
            this.clearButton.Margin = new System.Windows.Forms.Padding(1);
            this.clearButton.Name = AnalyticsPanel.Messages[718];
            this.clearButton.Size = new System.Drawing.Size(30, 30);
            this.clearButton.TabIndex = 33;
            this.clearButton.UseVisualStyleBackColor = true;
            this.clearButton.Click += new System.EventHandler(this.RemoveEmptyEntries);
            // 
            // totalsCheckBox
            // 
            this.totalsCheckBox.AutoSize = true;
            this.totalsCheckBox.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.totalsCheckBox.ForeColor = System.Drawing.Color.ForestGreen;
            this.totalsCheckBox.Location = new System.Drawing.Point(236, 33);
            this.totalsCheckBox.Name = AnalyticsPanel.Messages[784];
            this.totalsCheckBox.Size = new System.Drawing.Size(115, 16);
            this.totalsCheckBox.TabIndex = 17;
            this.totalsCheckBox.Text = AnalyticsPanel.Messages[785];
            // 
            // OpenItem
            // 
            this.OpenItem.Enabled = false;
            this.OpenItem.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.OpenItem.ForeColor = System.Drawing.Color.Black;
            this.OpenItem.Location = new System.Drawing.Point(197, 153);
            this.OpenItem.Name = AnalyticsPanel.Messages[786];
            this.OpenItem.Size = new System.Drawing.Size(78, 23);
            this.OpenItem.TabIndex = 34;
            this.OpenItem.Text = AnalyticsPanel.Messages[787];
            this.OpenItem.UseVisualStyleBackColor = true;
            this.OpenItem.Click += new System.EventHandler(this.ParseRow);
            // 
            // filterComboBox
            // 
            this.filterComboBox.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.filterComboBox.ForeColor = System.Drawing.Color.Black;
            this.filterComboBox.Location = new System.Drawing.Point(197, 211);
            this.filterComboBox.Name = AnalyticsPanel.Messages[788];
            this.filterComboBox.Size = new System.Drawing.Size(78, 23);
            this.filterComboBox.TabIndex = 36;
            this.filterComboBox.Text = AnalyticsPanel.Messages[789];
            this.filterComboBox.UseVisualStyleBackColor = true;
            this.filterComboBox.Click += new System.EventHandler(this.OnDataCleared);
            // 
            // SourceBox
            // 
            this.SourceBox.Location = new System.Drawing.Point(281, 153);
            this.SourceBox.Name = AnalyticsPanel.Messages[710];
            this.SourceBox.Size = new System.Drawing.Size(168, 22);
            this.SourceBox.TabIndex = 35;
            this.SourceBox.TextChanged += new System.EventHandler(this.OnOpenClicked);
            // 
            // listTab
            // 
            this.listTab.Controls.Add(this.selectAllCheckBox);
            this.listTab.Controls.Add(this.RightEditor);
            this.listTab.Controls.Add(this.pagesTextBox);
            this.listTab.Controls.Add(this.pagesLabel);
            this.listTab.Controls.Add(this.optionsGroupBox);
            this.listTab.Controls.Add(this.optionsLabel);
            this.listTab.Controls.Add(this.deleteButton);
            this.listTab.Controls.Add(this.outputLabel);
            this.listTab.Controls.Add(this.editButton);
            this.listTab.Controls.Add(this.outputButton);
            this.listTab.Controls.Add(this.browseButton);
            this.listTab.Controls.Add(this.browseLabel);
            this.listTab.Controls.Add(this.SaveItem);
            this.listTab.Controls.Add(this.summaryPanel);
            this.listTab.Controls.Add(this.TargetBox);
            this.listTab.Location = new System.Drawing.Point(4, 25);
            this.listTab.Name = AnalyticsPanel.Messages[790];
            this.listTab.Padding = new System.Windows.Forms.Padding(3);
            this.listTab.Size = new System.Drawing.Size(525, 238);
            this.listTab.TabIndex = 1;
            this.listTab.Text = AnalyticsPanel.Messages[791];
            this.listTab.UseVisualStyleBackColor = true;
            // 
            // selectAllCheckBox
            // 
            this.selectAllCheckBox.AutoSize = true;
            this.selectAllCheckBox.ForeColor = System.Drawing.Color.Black;
            this.selectAllCheckBox.Location = new System.Drawing.Point(200, 127);
            this.selectAllCheckBox.Name = AnalyticsPanel.Messages[792];
            this.selectAllCheckBox.Size = new System.Drawing.Size(200, 20);
            this.selectAllCheckBox.TabIndex = 51;
            this.selectAllCheckBox.Text = AnalyticsPanel.Messages[793];
            this.selectAllCheckBox.UseVisualStyleBackColor = true;
            // 
            // RightEditor
            // 
            this.RightEditor.BackColor = System.Drawing.Color.White;
            this.RightEditor.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.RightEditor.FormattingEnabled = true;
            this.RightEditor.HorizontalScrollbar = true;
            this.RightEditor.ItemHeight = 16;
            this.RightEditor.Location = new System.Drawing.Point(6, 6);
            this.RightEditor.Name = AnalyticsPanel.Messages[794];
            this.RightEditor.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.RightEditor.Size = new System.Drawing.Size(185, 228);
            this.RightEditor.TabIndex = 43;
            this.RightEditor.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.PaintWrappedItem);
            this.RightEditor.SelectedIndexChanged += new System.EventHandler(this.UpdateCommandButtons);
            // 
            // pagesTextBox
            // 
            this.pagesTextBox.AutoSize = true;
            this.pagesTextBox.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pagesTextBox.ForeColor = System.Drawing.Color.Black;
            this.pagesTextBox.Location = new System.Drawing.Point(197, 6);
            this.pagesTextBox.Name = AnalyticsPanel.Messages[795];
            this.pagesTextBox.Size = new System.Drawing.Size(107, 16);
            this.pagesTextBox.TabIndex = 42;
            this.pagesTextBox.Text = AnalyticsPanel.Messages[773];
            // 
            // pagesLabel
            // 
            this.pagesLabel.AutoSize = true;
            this.pagesLabel.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pagesLabel.ForeColor = System.Drawing.Color.ForestGreen;
            this.pagesLabel.Location = new System.Drawing.Point(281, 215);
            this.pagesLabel.Name = AnalyticsPanel.Messages[796];
            this.pagesLabel.Size = new System.Drawing.Size(113, 16);
            this.pagesLabel.TabIndex = 37;
            this.pagesLabel.Text = AnalyticsPanel.Messages[775];
            // 
            // optionsGroupBox
            // 
            this.optionsGroupBox.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.optionsGroupBox.ForeColor = System.Drawing.Color.Black;
            this.optionsGroupBox.Location = new System.Drawing.Point(197, 182);
            this.optionsGroupBox.Name = AnalyticsPanel.Messages[797];
            this.optionsGroupBox.Size = new System.Drawing.Size(78, 23);
            this.optionsGroupBox.TabIndex = 44;
            this.optionsGroupBox.Text = AnalyticsPanel.Messages[776];
            this.optionsGroupBox.UseVisualStyleBackColor = true;
            this.optionsGroupBox.Click += new System.EventHandler(this.SplitRowIntoList);
            // 
            // optionsLabel
            // 
            this.optionsLabel.AutoSize = true;
            this.optionsLabel.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.optionsLabel.ForeColor = System.Drawing.Color.ForestGreen;
            this.optionsLabel.Location = new System.Drawing.Point(281, 186);
            this.optionsLabel.Name = AnalyticsPanel.Messages[743];
            this.optionsLabel.Size = new System.Drawing.Size(149, 16);
            this.optionsLabel.TabIndex = 38;
            this.optionsLabel.Text = AnalyticsPanel.Messages[777];
            // 
            // deleteButton
            // 
            this.deleteButton.BackgroundImage = GetUpIcon();
            this.deleteButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.deleteButton.Enabled = false;
            this.deleteButton.ForeColor = System.Drawing.Color.Black;
            this.deleteButton.Location = new System.Drawing.Point(200, 25);
            this.deleteButton.Margin = new System.Windows.Forms.Padding(1);
            this.deleteButton.Name = AnalyticsPanel.Messages[798];
            this.deleteButton.Size = new System.Drawing.Size(30, 30);
            this.deleteButton.TabIndex = 45;
            this.deleteButton.UseVisualStyleBackColor = true;
            this.deleteButton.Click += new System.EventHandler(this.ReindexRows);
            // 
            // outputLabel
            // 
            this.outputLabel.AutoSize = true;
            this.outputLabel.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.outputLabel.ForeColor = System.Drawing.Color.ForestGreen;
            this.outputLabel.Location = new System.Drawing.Point(236, 64);
            this.outputLabel.Name = AnalyticsPanel.Messages[799];
            this.outputLabel.Size = new System.Drawing.Size(161, 16);
            this.outputLabel.TabIndex = 39;
            this.outputLabel.Text = AnalyticsPanel.Messages[780];
            // 
            // editButton
            // 
            this.editButton.BackgroundImage = GetDownIcon();
            this.editButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.editButton.Enabled = false;
            this.editButton.ForeColor = System.Drawing.Color.Black;
            this.editButton.Location = new System.Drawing.Point(200, 89);
            this.editButton.Margin = new System.Windows.Forms.Padding(1);
            this.editButton.Name = AnalyticsPanel.Messages[800];
            this.editButton.Size = new System.Drawing.Size(30, 30);
            this.editButton.TabIndex = 46;
            this.editButton.UseVisualStyleBackColor = true;
            this.editButton.Click += new System.EventHandler(this.InsertGapCells);
            // 
            // outputButton
            // 
            this.outputButton.AutoSize = true;
            this.outputButton.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.outputButton.ForeColor = System.Drawing.Color.ForestGreen;
            this.outputButton.Location = new System.Drawing.Point(236, 96);
            this.outputButton.Name = AnalyticsPanel.Messages[801];
            this.outputButton.Size = new System.Drawing.Size(132, 16);
            this.outputButton.TabIndex = 40;
            this.outputButton.Text = AnalyticsPanel.Messages[783];
            // 
            // browseButton
            // 
            this.browseButton.BackgroundImage = GetDeleteIcon();
            this.browseButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.browseButton.ForeColor = System.Drawing.Color.Black;
            this.browseButton.Location = new System.Drawing.Point(200, 57);
            this.browseButton.Margin = new System.Windows.Forms.Padding(1);
            this.browseButton.Name = AnalyticsPanel.Messages[802];
            this.browseButton.Size = new System.Drawing.Size(30, 30);
            this.browseButton.TabIndex = 47;
            this.browseButton.UseVisualStyleBackColor = true;
            this.browseButton.Click += new System.EventHandler(this.ClearTrailingCells);
            // 
            // browseLabel
            // 
            this.browseLabel.AutoSize = true;
            this.browseLabel.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseLabel.ForeColor = System.Drawing.Color.ForestGreen;
            this.browseLabel.Location = new System.Drawing.Point(236, 33);
            this.browseLabel.Name = AnalyticsPanel.Messages[803];
            this.browseLabel.Size = new System.Drawing.Size(115, 16);
            this.browseLabel.TabIndex = 41;
            this.browseLabel.Text = AnalyticsPanel.Messages[785];
            // 
            // SaveItem
            // 
            this.SaveItem.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SaveItem.ForeColor = System.Drawing.Color.Black;
            this.SaveItem.Location = new System.Drawing.Point(197, 153);
            this.SaveItem.Name = AnalyticsPanel.Messages[804];
            this.SaveItem.Size = new System.Drawing.Size(78, 23);
            this.SaveItem.TabIndex = 48;
            this.SaveItem.Text = AnalyticsPanel.Messages[805];
            this.SaveItem.UseVisualStyleBackColor = true;
            this.SaveItem.Click += new System.EventHandler(this.WriteCellValue);
            // 
            // summaryPanel
            // 
            this.summaryPanel.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.summaryPanel.ForeColor = System.Drawing.Color.Black;
            this.summaryPanel.Location = new System.Drawing.Point(197, 211);
            this.summaryPanel.Name = AnalyticsPanel.Messages[806];
            this.summaryPanel.Size = new System.Drawing.Size(78, 23);
            this.summaryPanel.TabIndex = 50;
            this.summaryPanel.Text = AnalyticsPanel.Messages[789];
            this.summaryPanel.UseVisualStyleBackColor = true;
            this.summaryPanel.Click += new System.EventHandler(this.ApplyFilter);
            // 
            // TargetBox
            // 
            this.TargetBox.Location = new System.Drawing.Point(281, 153);
            this.TargetBox.Name = AnalyticsPanel.Messages[807];
            this.TargetBox.Size = new System.Drawing.Size(168, 22);
            this.TargetBox.TabIndex = 49;
            this.TargetBox.TextChanged += new System.EventHandler(this.OnSaveClicked);
            // 
            // settingsTab
            // 
            this.settingsTab.Controls.Add(this.helpLabel);
            this.settingsTab.Controls.Add(this.settingsLabel);
            this.settingsTab.Location = new System.Drawing.Point(4, 25);
            this.settingsTab.Name = AnalyticsPanel.Messages[808];
            this.settingsTab.Padding = new System.Windows.Forms.Padding(3);
            this.settingsTab.Size = new System.Drawing.Size(525, 238);
            this.settingsTab.TabIndex = 2;
            this.settingsTab.Text = AnalyticsPanel.Messages[809];
            this.settingsTab.UseVisualStyleBackColor = true;
            // 
            // helpLabel
            // 
            this.helpLabel.AutoSize = true;
            this.helpLabel.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.helpLabel.ForeColor = System.Drawing.Color.Black;
            this.helpLabel.Location = new System.Drawing.Point(23, 16);
            this.helpLabel.Name = AnalyticsPanel.Messages[810];
            this.helpLabel.Size = new System.Drawing.Size(208, 16);
            this.helpLabel.TabIndex = 106;
            this.helpLabel.Text = AnalyticsPanel.Messages[811];
            // 
            // settingsLabel
            // 
            this.settingsLabel.BackColor = System.Drawing.Color.Transparent;
            this.settingsLabel.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.settingsLabel.ForeColor = System.Drawing.Color.ForestGreen;
            this.settingsLabel.Location = new System.Drawing.Point(23, 42);
            this.settingsLabel.Margin = new System.Windows.Forms.Padding(20, 10, 20, 0);
            this.settingsLabel.Name = AnalyticsPanel.Messages[812];
            this.settingsLabel.Size = new System.Drawing.Size(479, 193);
            this.settingsLabel.TabIndex = 105;
            this.settingsLabel.Text = resources.GetString(AnalyticsPanel.Messages[813]);
            // 
            // pagesTab
            // 
            this.pagesTab.Controls.Add(this.singleRadioButton);
            this.pagesTab.Controls.Add(this.fullRadioButton);
            this.pagesTab.Controls.Add(this.partialRadioButton);
            this.pagesTab.Controls.Add(this.modeLabel);
            this.pagesTab.Controls.Add(this.commandListBox);
            this.pagesTab.Controls.Add(this.commandLabel);
            this.pagesTab.Location = new System.Drawing.Point(4, 25);
            this.pagesTab.Name = AnalyticsPanel.Messages[814];
            this.pagesTab.Padding = new System.Windows.Forms.Padding(3);
            this.pagesTab.Size = new System.Drawing.Size(525, 238);
            this.pagesTab.TabIndex = 3;
            this.pagesTab.Text = AnalyticsPanel.Messages[815];
            this.pagesTab.UseVisualStyleBackColor = true;
            // 
            // singleRadioButton
            // 
            this.singleRadioButton.AutoSize = true;
            this.singleRadioButton.ForeColor = System.Drawing.Color.Black;
            this.singleRadioButton.Location = new System.Drawing.Point(197, 86);
            this.singleRadioButton.Name = AnalyticsPanel.Messages[816];
            this.singleRadioButton.Size = new System.Drawing.Size(117, 20);
            this.singleRadioButton.TabIndex = 49;
            this.singleRadioButton.Text = AnalyticsPanel.Messages[817];
            this.singleRadioButton.UseVisualStyleBackColor = true;
            // 
            // fullRadioButton
            // 
            this.fullRadioButton.AutoSize = true;
            this.fullRadioButton.ForeColor = System.Drawing.Color.Black;
            this.fullRadioButton.Location = new System.Drawing.Point(197, 60);
            this.fullRadioButton.Name = AnalyticsPanel.Messages[818];
            this.fullRadioButton.Size = new System.Drawing.Size(103, 20);
            this.fullRadioButton.TabIndex = 48;
            this.fullRadioButton.Text = AnalyticsPanel.Messages[819];
            this.fullRadioButton.UseVisualStyleBackColor = true;
            // 
            // partialRadioButton
            // 
            this.partialRadioButton.AutoSize = true;
            this.partialRadioButton.Checked = true;
            this.partialRadioButton.ForeColor = System.Drawing.Color.Black;
            this.partialRadioButton.Location = new System.Drawing.Point(197, 34);
            this.partialRadioButton.Name = AnalyticsPanel.Messages[820];
            this.partialRadioButton.Size = new System.Drawing.Size(117, 20);
            this.partialRadioButton.TabIndex = 47;
            this.partialRadioButton.TabStop = true;
            this.partialRadioButton.Text = AnalyticsPanel.Messages[821];
            this.partialRadioButton.UseVisualStyleBackColor = true;
            // 
            // modeLabel
            // 
            this.modeLabel.ForeColor = System.Drawing.Color.ForestGreen;
            this.modeLabel.Location = new System.Drawing.Point(197, 119);
            this.modeLabel.Name = AnalyticsPanel.Messages[822];
            this.modeLabel.Size = new System.Drawing.Size(322, 112);
            this.modeLabel.TabIndex = 46;
            this.modeLabel.Text = resources.GetString(AnalyticsPanel.Messages[823]);
            // 
            // commandListBox
            // 
            this.commandListBox.BackColor = System.Drawing.Color.White;
            this.commandListBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.commandListBox.FormattingEnabled = true;
            this.commandListBox.HorizontalScrollbar = true;
            this.commandListBox.ItemHeight = 16;
            this.commandListBox.Location = new System.Drawing.Point(3, 6);
            this.commandListBox.Name = AnalyticsPanel.Messages[824];
            this.commandListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.commandListBox.Size = new System.Drawing.Size(185, 228);
            this.commandListBox.TabIndex = 45;
            this.commandListBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.PaintHighlightedItem);
            // 
            // commandLabel
            // 
            this.commandLabel.AutoSize = true;
            this.commandLabel.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.commandLabel.ForeColor = System.Drawing.Color.Black;
            this.commandLabel.Location = new System.Drawing.Point(194, 6);
            this.commandLabel.Name = AnalyticsPanel.Messages[825];
            this.commandLabel.Size = new System.Drawing.Size(115, 16);
            this.commandLabel.TabIndex = 44;
            this.commandLabel.Text = AnalyticsPanel.Messages[826];
            // 
            // sortComboBox
            // 
            this.sortComboBox.BackColor = System.Drawing.Color.Transparent;
            this.sortComboBox.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sortComboBox.ForeColor = System.Drawing.Color.ForestGreen;
            this.sortComboBox.Location = new System.Drawing.Point(20, 68);
            this.sortComboBox.Margin = new System.Windows.Forms.Padding(20, 10, 20, 0);
            this.sortComboBox.Name = AnalyticsPanel.Messages[734];
            this.sortComboBox.Size = new System.Drawing.Size(536, 34);
            this.sortComboBox.TabIndex = 104;
            this.sortComboBox.Text = string.Concat(AnalyticsPanel.Messages[827], AnalyticsPanel.Messages[828], AnalyticsPanel.Messages[61]);
            // 
            // RefreshItem
            // 
            this.RefreshItem.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RefreshItem.ForeColor = System.Drawing.Color.Black;
            this.RefreshItem.Location = new System.Drawing.Point(493, 387);
            this.RefreshItem.Name = AnalyticsPanel.Messages[746];
            this.RefreshItem.Size = new System.Drawing.Size(75, 23);
            this.RefreshItem.TabIndex = 0;
            this.RefreshItem.Tag = AnalyticsPanel.Messages[726];
            this.RefreshItem.Text = AnalyticsPanel.Messages[726];
            this.RefreshItem.UseVisualStyleBackColor = true;
            this.RefreshItem.Click += new System.EventHandler(this.HandleCommandClick);
            // 
            // statusLabel
            // 
            this.statusLabel.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.statusLabel.ForeColor = System.Drawing.Color.Black;
            this.statusLabel.Location = new System.Drawing.Point(8, 387);
            this.statusLabel.Name = AnalyticsPanel.Messages[745];
            this.statusLabel.Size = new System.Drawing.Size(75, 23);
            this.statusLabel.TabIndex = 7;
            this.statusLabel.Tag = AnalyticsPanel.Messages[724];
            this.statusLabel.Text = AnalyticsPanel.Messages[724];
            this.statusLabel.UseVisualStyleBackColor = true;
            this.statusLabel.Click += new System.EventHandler(this.HandleCommandClick);
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.okButton.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.okButton.ForeColor = System.Drawing.Color.Black;
            this.okButton.Location = new System.Drawing.Point(412, 387);
            this.okButton.Name = AnalyticsPanel.Messages[747];
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 5;
            this.okButton.Tag = AnalyticsPanel.Messages[709];
            this.okButton.Text = AnalyticsPanel.Messages[709];
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.HandleCommandClick);
            // 
            // rangeTextBox
            // 
            this.rangeTextBox.BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
            this.rangeTextBox.Controls.Add(this.rangeLabel);
            this.rangeTextBox.Controls.Add(this.columnsLabel);
            this.rangeTextBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.rangeTextBox.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rangeTextBox.Location = new System.Drawing.Point(3, 3);
            this.rangeTextBox.Margin = new System.Windows.Forms.Padding(0);
            this.rangeTextBox.Name = AnalyticsPanel.Messages[737];
            this.rangeTextBox.Padding = new System.Windows.Forms.Padding(10);
            this.rangeTextBox.Size = new System.Drawing.Size(570, 55);
            this.rangeTextBox.TabIndex = 103;
            // 
            // rangeLabel
            // 
            this.rangeLabel.BackColor = System.Drawing.Color.Transparent;
            this.rangeLabel.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rangeLabel.ForeColor = System.Drawing.Color.Black;
            this.rangeLabel.Location = new System.Drawing.Point(146, 10);
            this.rangeLabel.Margin = new System.Windows.Forms.Padding(0);
            this.rangeLabel.Name = AnalyticsPanel.Messages[738];
            this.rangeLabel.Size = new System.Drawing.Size(414, 34);
            this.rangeLabel.TabIndex = 100;
            this.rangeLabel.Text = AnalyticsPanel.Messages[829];
            // 
            // columnsLabel
            // 
            this.columnsLabel.BackColor = System.Drawing.Color.Transparent;
            this.columnsLabel.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.columnsLabel.ForeColor = System.Drawing.Color.Black;
            this.columnsLabel.Location = new System.Drawing.Point(1, 1);
            this.columnsLabel.Margin = new System.Windows.Forms.Padding(10);
            this.columnsLabel.Name = AnalyticsPanel.Messages[741];
            this.columnsLabel.Size = new System.Drawing.Size(135, 53);
            this.columnsLabel.TabIndex = 99;
            this.columnsLabel.Text = AnalyticsPanel.Messages[830];
            this.columnsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cancelButton
            // 
            this.cancelButton.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.cancelButton.Controls.Add(this.notesTextBox);
            this.cancelButton.Dock = System.Windows.Forms.DockStyle.Top;
            this.cancelButton.Location = new System.Drawing.Point(0, 0);
            this.cancelButton.Multiline = true;
            this.cancelButton.Name = AnalyticsPanel.Messages[748];
            this.cancelButton.SelectedIndex = 0;
            this.cancelButton.Size = new System.Drawing.Size(584, 444);
            this.cancelButton.TabIndex = 2;
            // 
            // AnalyticsForm2
            // 
            this.AcceptButton = this.RefreshItem;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.okButton;
            this.ClientSize = new System.Drawing.Size(584, 458);
            this.Controls.Add(this.cancelButton);
            this.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.DimGray;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = AnalyticsPanel.Messages[831];
            this.Text = AnalyticsPanel.Messages[750];
            this.notesTextBox.ResumeLayout(false);
            this.mainTabControl.ResumeLayout(false);
            this.dataTab.ResumeLayout(false);
            this.dataTab.PerformLayout();
            this.listTab.ResumeLayout(false);
            this.listTab.PerformLayout();
            this.settingsTab.ResumeLayout(false);
            this.settingsTab.PerformLayout();
            this.pagesTab.ResumeLayout(false);
            this.pagesTab.PerformLayout();
            this.rangeTextBox.ResumeLayout(false);
            this.cancelButton.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
