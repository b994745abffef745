namespace PririTia {
    partial class ExportOptionsForm {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.tabPage = new System.Windows.Forms.TabPage();
            this.checkUnique = new System.Windows.Forms.CheckBox();
            this.checkDescending = new System.Windows.Forms.CheckBox();
            this.labelFilters = new System.Windows.Forms.Label();
            this.labelWhere = new System.Windows.Forms.Label();
            this.labelSortBy = new System.Windows.Forms.Label();
            this.comboWhere = new System.Windows.Forms.ComboBox();
            this.comboSortBy = new System.Windows.Forms.ComboBox();
            this.labelHint = new System.Windows.Forms.Label();
            this.listDetails = new System.Windows.Forms.ListBox();
            this.labelDetails = new System.Windows.Forms.Label();
            this.comboDatabase = new System.Windows.Forms.ComboBox();
            this.labelFunction = new System.Windows.Forms.Label();
            this.buttonStatus = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.panelHeader = new System.Windows.Forms.Panel();
            this.labelDescription = new System.Windows.Forms.Label();
            this.labelTitle = new System.Windows.Forms.Label();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPage.SuspendLayout();
            this.panelHeader.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabPage
            // 
            this.tabPage.Controls.Add(this.checkUnique);
            this.tabPage.Controls.Add(this.checkDescending);
            this.tabPage.Controls.Add(this.labelFilters);
            this.tabPage.Controls.Add(this.labelWhere);
            this.tabPage.Controls.Add(this.labelSortBy);
            this.tabPage.Controls.Add(this.comboWhere);
            this.tabPage.Controls.Add(this.comboSortBy);
            this.tabPage.Controls.Add(this.labelHint);
            this.tabPage.Controls.Add(this.listDetails);
            this.tabPage.Controls.Add(this.labelDetails);
            this.tabPage.Controls.Add(this.comboDatabase);
            this.tabPage.Controls.Add(this.labelFunction);
            this.tabPage.Controls.Add(this.buttonStatus);
            this.tabPage.Controls.Add(this.buttonOk);
            this.tabPage.Controls.Add(this.buttonCancel);
            this.tabPage.Controls.Add(this.panelHeader);
            this.tabPage.ForeColor = System.Drawing.Color.Silver;
            this.tabPage.Location = new System.Drawing.Point(4, 4);
            this.tabPage.Name = AnalyticsPanel.Messages[733];
            this.tabPage.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage.Size = new System.Drawing.Size(576, 416);
            this.tabPage.TabIndex = 99;
            this.tabPage.Text = AnalyticsPanel.Messages[733];
            this.tabPage.UseVisualStyleBackColor = true;
            // 
            // checkUnique
            // 
            this.checkUnique.AutoSize = true;
            this.checkUnique.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkUnique.ForeColor = System.Drawing.Color.Black;
            this.checkUnique.Location = new System.Drawing.Point(166, 182);
            this.checkUnique.Name = AnalyticsPanel.Messages[1013];
            this.checkUnique.Size = new System.Drawing.Size(113, 20);
            this.checkUnique.TabIndex = 113;
            this.checkUnique.Text = AnalyticsPanel.Messages[1014];
            this.checkUnique.UseVisualStyleBackColor = true;
            // 
            // checkDescending
            // 
            this.checkDescending.AutoSize = true;
            this.checkDescending.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkDescending.ForeColor = System.Drawing.Color.Black;
            this.checkDescending.Location = new System.Drawing.Point(62, 182);
            this.checkDescending.Name = AnalyticsPanel.Messages[1015];
            this.checkDescending.Size = new System.Drawing.Size(98, 20);
            this.checkDescending.TabIndex = 114;
            this.checkDescending.Text = AnalyticsPanel.Messages[1016];
            this.checkDescending.UseVisualStyleBackColor = true;
            // 
            // labelFilters
            // 
            this.labelFilters.AutoSize = true;
            this.labelFilters.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelFilters.ForeColor = System.Drawing.Color.Black;
            this.labelFilters.Location = new System.Drawing.Point(59, 243);
            this.labelFilters.Name = AnalyticsPanel.Messages[784];
            this.labelFilters.Size = new System.Drawing.Size(132, 16);
            this.labelFilters.TabIndex = 112;
            this.labelFilters.Text = AnalyticsPanel.Messages[1035];
            // 
            // labelWhere
            // 
            this.labelWhere.AutoSize = true;
            this.labelWhere.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelWhere.ForeColor = System.Drawing.Color.Black;
            this.labelWhere.Location = new System.Drawing.Point(57, 274);
            this.labelWhere.Name = AnalyticsPanel.Messages[713];
            this.labelWhere.Size = new System.Drawing.Size(56, 16);
            this.labelWhere.TabIndex = 109;
            this.labelWhere.Text = AnalyticsPanel.Messages[470];
            // 
            // labelSortBy
            // 
            this.labelSortBy.AutoSize = true;
            this.labelSortBy.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSortBy.ForeColor = System.Drawing.Color.Black;
            this.labelSortBy.Location = new System.Drawing.Point(57, 304);
            this.labelSortBy.Name = AnalyticsPanel.Messages[795];
            this.labelSortBy.Size = new System.Drawing.Size(37, 16);
            this.labelSortBy.TabIndex = 110;
            this.labelSortBy.Text = AnalyticsPanel.Messages[1021];
            // 
            // comboWhere
            // 
            this.comboWhere.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboWhere.ForeColor = System.Drawing.Color.Black;
            this.comboWhere.FormattingEnabled = true;
            this.comboWhere.Items.AddRange(new object[] {
            AnalyticsPanel.Messages[1036],
            AnalyticsPanel.Messages[1037],
            AnalyticsPanel.Messages[1038],
            AnalyticsPanel.Messages[1039]});
            this.comboWhere.Location = new System.Drawing.Point(119, 301);
            this.comboWhere.Name = AnalyticsPanel.Messages[1024];
            this.comboWhere.Size = new System.Drawing.Size(160, 24);
            this.comboWhere.TabIndex = 107;
            this.comboWhere.Text = AnalyticsPanel.Messages[1039];
            // 
            // comboSortBy
            // 
            this.comboSortBy.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboSortBy.ForeColor = System.Drawing.Color.Black;
            this.comboSortBy.FormattingEnabled = true;
            this.comboSortBy.Items.AddRange(new object[] {
            AnalyticsPanel.Messages[899],
            AnalyticsPanel.Messages[433],
            AnalyticsPanel.Messages[901],
            AnalyticsPanel.Messages[900]});
            this.comboSortBy.Location = new System.Drawing.Point(119, 271);
            this.comboSortBy.Name = AnalyticsPanel.Messages[1026];
            this.comboSortBy.Size = new System.Drawing.Size(160, 24);
            this.comboSortBy.TabIndex = 108;
            this.comboSortBy.Text = AnalyticsPanel.Messages[899];
            // 
            // labelHint
            // 
            this.labelHint.BackColor = System.Drawing.Color.Transparent;
            this.labelHint.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHint.ForeColor = System.Drawing.Color.ForestGreen;
            this.labelHint.Location = new System.Drawing.Point(20, 68);
            this.labelHint.Margin = new System.Windows.Forms.Padding(20, 10, 20, 0);
            this.labelHint.Name = AnalyticsPanel.Messages[734];
            this.labelHint.Size = new System.Drawing.Size(536, 34);
            this.labelHint.TabIndex = 104;
            this.labelHint.Text = AnalyticsPanel.Messages[1040] + AnalyticsPanel.Messages[1041] + AnalyticsPanel.Messages[1042];
            // 
            // listDetails
            // 
            this.listDetails.BackColor = System.Drawing.Color.White;
            this.listDetails.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.listDetails.FormattingEnabled = true;
            this.listDetails.HorizontalScrollbar = true;
            this.listDetails.ItemHeight = 16;
            this.listDetails.Location = new System.Drawing.Point(369, 133);
            this.listDetails.Name = AnalyticsPanel.Messages[717];
            this.listDetails.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listDetails.Size = new System.Drawing.Size(185, 244);
            this.listDetails.TabIndex = 19;
            this.listDetails.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.listDetails_DrawItem);
            // 
            // labelDetails
            // 
            this.labelDetails.AutoSize = true;
            this.labelDetails.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDetails.ForeColor = System.Drawing.Color.Black;
            this.labelDetails.Location = new System.Drawing.Point(366, 114);
            this.labelDetails.Name = AnalyticsPanel.Messages[711];
            this.labelDetails.Size = new System.Drawing.Size(145, 16);
            this.labelDetails.TabIndex = 18;
            this.labelDetails.Text = AnalyticsPanel.Messages[1027];
            // 
            // comboDatabase
            // 
            this.comboDatabase.FormattingEnabled = true;
            this.comboDatabase.Location = new System.Drawing.Point(23, 136);
            this.comboDatabase.Name = AnalyticsPanel.Messages[742];
            this.comboDatabase.Size = new System.Drawing.Size(206, 23);
            this.comboDatabase.TabIndex = 0;
            this.comboDatabase.DropDown += new System.EventHandler(this.comboDatabase_DropDown);
            this.comboDatabase.SelectedIndexChanged += new System.EventHandler(this.comboDatabase_SelectedIndexChanged);
            // 
            // labelFunction
            // 
            this.labelFunction.AutoSize = true;
            this.labelFunction.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelFunction.ForeColor = System.Drawing.Color.Black;
            this.labelFunction.Location = new System.Drawing.Point(20, 114);
            this.labelFunction.Margin = new System.Windows.Forms.Padding(25, 25, 25, 0);
            this.labelFunction.Name = AnalyticsPanel.Messages[743];
            this.labelFunction.Size = new System.Drawing.Size(137, 16);
            this.labelFunction.TabIndex = 6;
            this.labelFunction.Text = AnalyticsPanel.Messages[1043];
            // 
            // buttonStatus
            // 
            this.buttonStatus.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonStatus.ForeColor = System.Drawing.Color.Black;
            this.buttonStatus.Location = new System.Drawing.Point(8, 387);
            this.buttonStatus.Name = AnalyticsPanel.Messages[745];
            this.buttonStatus.Size = new System.Drawing.Size(75, 23);
            this.buttonStatus.TabIndex = 4;
            this.buttonStatus.Tag = AnalyticsPanel.Messages[724];
            this.buttonStatus.Text = AnalyticsPanel.Messages[724];
            this.buttonStatus.UseVisualStyleBackColor = true;
            this.buttonStatus.Click += new System.EventHandler(this.button_Click);
            // 
            // buttonOk
            // 
            this.buttonOk.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonOk.ForeColor = System.Drawing.Color.Black;
            this.buttonOk.Location = new System.Drawing.Point(493, 387);
            this.buttonOk.Name = AnalyticsPanel.Messages[914];
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 7;
            this.buttonOk.Tag = AnalyticsPanel.Messages[726];
            this.buttonOk.Text = AnalyticsPanel.Messages[726];
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.button_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCancel.ForeColor = System.Drawing.Color.Black;
            this.buttonCancel.Location = new System.Drawing.Point(331, 387);
            this.buttonCancel.Name = AnalyticsPanel.Messages[915];
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Tag = AnalyticsPanel.Messages[709];
            this.buttonCancel.Text = AnalyticsPanel.Messages[709];
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.button_Click);
            // 
            // panelHeader
            // 
            this.panelHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.panelHeader.Controls.Add(this.labelDescription);
            this.panelHeader.Controls.Add(this.labelTitle);
            this.panelHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelHeader.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelHeader.Location = new System.Drawing.Point(3, 3);
            this.panelHeader.Margin = new System.Windows.Forms.Padding(0);
            this.panelHeader.Name = AnalyticsPanel.Messages[737];
            this.panelHeader.Padding = new System.Windows.Forms.Padding(10);
            this.panelHeader.Size = new System.Drawing.Size(570, 55);
            this.panelHeader.TabIndex = 103;
            // 
            // labelDescription
            // 
            this.labelDescription.BackColor = System.Drawing.Color.Transparent;
            this.labelDescription.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDescription.ForeColor = System.Drawing.Color.Black;
            this.labelDescription.Location = new System.Drawing.Point(146, 10);
            this.labelDescription.Margin = new System.Windows.Forms.Padding(0);
            this.labelDescription.Name = AnalyticsPanel.Messages[738];
            this.labelDescription.Size = new System.Drawing.Size(414, 34);
            this.labelDescription.TabIndex = 100;
            this.labelDescription.Text = AnalyticsPanel.Messages[1044];
            // 
            // labelTitle
            // 
            this.labelTitle.BackColor = System.Drawing.Color.Transparent;
            this.labelTitle.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTitle.ForeColor = System.Drawing.Color.Black;
            this.labelTitle.Location = new System.Drawing.Point(1, 1);
            this.labelTitle.Margin = new System.Windows.Forms.Padding(10);
            this.labelTitle.Name = AnalyticsPanel.Messages[741];
            this.labelTitle.Size = new System.Drawing.Size(135, 53);
            this.labelTitle.TabIndex = 99;
            this.labelTitle.Text = AnalyticsPanel.Messages[5];
            this.labelTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tabControl
            // 
            this.tabControl.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.tabControl.Controls.Add(this.tabPage);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Multiline = true;
            this.tabControl.Name = AnalyticsPanel.Messages[748];
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(584, 444);
            this.tabControl.TabIndex = 2;
            // 
            // ExportOptionsForm
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(584, 458);
            this.Controls.Add(this.tabControl);
            this.Font = new System.Drawing.Font(AnalyticsPanel.Messages[456], 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.DimGray;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = AnalyticsPanel.Messages[1045];
            this.Text = AnalyticsPanel.Messages[750];
            this.Shown += new System.EventHandler(this.ExportOptionsForm_Shown);
            this.tabPage.ResumeLayout(false);
            this.tabPage.PerformLayout();
            this.panelHeader.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabPage;
        private System.Windows.Forms.Panel panelHeader;
        private System.Windows.Forms.Label labelDescription;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.Label labelHint;
        private System.Windows.Forms.Label labelFunction;
        private System.Windows.Forms.ComboBox comboDatabase;
        private System.Windows.Forms.Label labelDetails;
        private System.Windows.Forms.ListBox listDetails;
        private System.Windows.Forms.Label labelFilters;
        private System.Windows.Forms.Label labelWhere;
        private System.Windows.Forms.ComboBox comboWhere;
        private System.Windows.Forms.Label labelSortBy;
        private System.Windows.Forms.ComboBox comboSortBy;
        private System.Windows.Forms.CheckBox checkDescending;
        private System.Windows.Forms.CheckBox checkUnique;
        private System.Windows.Forms.Button buttonStatus;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCancel;
    }
}
