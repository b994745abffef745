namespace PririTia
{
    using ExcelDna.Integration;
    using Excel = Microsoft.Office.Interop.Excel;

    partial class RangeSelectionForm
    {
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tab_main = new System.Windows.Forms.TabPage();
            this.cbo_value = new System.Windows.Forms.ComboBox();
            this.highlight4 = new System.Windows.Forms.CheckBox();
            this.direct = new System.Windows.Forms.CheckBox();
            this.highlight3 = new System.Windows.Forms.CheckBox();
            this.cmd_Help = new System.Windows.Forms.Button();
            this.highlight2 = new System.Windows.Forms.CheckBox();
            this.highlight1 = new System.Windows.Forms.CheckBox();
            this.cmd_selectMainRange = new System.Windows.Forms.Button();
            this.lbl_range = new System.Windows.Forms.Label();
            this.txt_response = new System.Windows.Forms.TextBox();
            this.txt_type2 = new System.Windows.Forms.RadioButton();
            this.opt_xyz = new System.Windows.Forms.RadioButton();
            this.lbl_response = new System.Windows.Forms.Label();
            this.pnl_location = new System.Windows.Forms.Panel();
            this.lbl_Header = new System.Windows.Forms.Label();
            this.lbl_header1 = new System.Windows.Forms.Label();
            this.txt_type = new System.Windows.Forms.TextBox();
            this.lbl_type = new System.Windows.Forms.Label();
            this.cmd_OK = new System.Windows.Forms.Button();
            this.cmd_Cancel = new System.Windows.Forms.Button();
            this.chk_option = new System.Windows.Forms.CheckBox();
            this.pnl_mode = new System.Windows.Forms.GroupBox();
            this.tabControl1.SuspendLayout();
            this.tab_main.SuspendLayout();
            this.pnl_location.SuspendLayout();
            this.pnl_mode.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.tabControl1.Controls.Add(this.tab_main);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Multiline = true;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(584, 444);
            this.tabControl1.TabIndex = 2;
            this.tabControl1.TabStop = false;
            // 
            // tab_main
            // 
            this.tab_main.Controls.Add(this.pnl_mode);
            this.tab_main.Controls.Add(this.direct);
            this.tab_main.Controls.Add(this.highlight3);
            this.tab_main.Controls.Add(this.cmd_Help);
            this.tab_main.Controls.Add(this.highlight2);
            this.tab_main.Controls.Add(this.highlight1);
            this.tab_main.Controls.Add(this.cmd_selectMainRange);
            this.tab_main.Controls.Add(this.lbl_range);
            this.tab_main.Controls.Add(this.txt_response);
            this.tab_main.Controls.Add(this.txt_type2);
            this.tab_main.Controls.Add(this.opt_xyz);
            this.tab_main.Controls.Add(this.lbl_response);
            this.tab_main.Controls.Add(this.pnl_location);
            this.tab_main.Controls.Add(this.txt_type);
            this.tab_main.Controls.Add(this.lbl_type);
            this.tab_main.Controls.Add(this.cmd_OK);
            this.tab_main.Controls.Add(this.cmd_Cancel);
            this.tab_main.ForeColor = System.Drawing.Color.Silver;
            this.tab_main.Location = new System.Drawing.Point(4, 4);
            this.tab_main.Name = "tab_main";
            this.tab_main.Padding = new System.Windows.Forms.Padding(3);
            this.tab_main.Size = new System.Drawing.Size(576, 416);
            this.tab_main.TabIndex = 99;
            this.tab_main.Text = "tab_main";
            this.tab_main.UseVisualStyleBackColor = true;
            // 
            // cbo_value
            // 
            this.cbo_value.FormattingEnabled = true;
            this.cbo_value.Items.AddRange(new object[] {
            AnalyticsPanel.Messages[61],
            AnalyticsPanel.Messages[1846],
            AnalyticsPanel.Messages[1847],
            AnalyticsPanel.Messages[1848],
            AnalyticsPanel.Messages[1849],
            AnalyticsPanel.Messages[1850],
            AnalyticsPanel.Messages[1851],
            AnalyticsPanel.Messages[1852],
            AnalyticsPanel.Messages[1853],
            AnalyticsPanel.Messages[1854],
            AnalyticsPanel.Messages[1855],
            AnalyticsPanel.Messages[1856],
            AnalyticsPanel.Messages[1857],
            AnalyticsPanel.Messages[1858],
            AnalyticsPanel.Messages[1859],
            AnalyticsPanel.Messages[1860],
            AnalyticsPanel.Messages[1861],
            AnalyticsPanel.Messages[1862],
            AnalyticsPanel.Messages[1863],
            AnalyticsPanel.Messages[1864],
            AnalyticsPanel.Messages[1865],
            AnalyticsPanel.Messages[1866],
            AnalyticsPanel.Messages[1867],
            AnalyticsPanel.Messages[1868],
            AnalyticsPanel.Messages[1869],
            AnalyticsPanel.Messages[1870],
            AnalyticsPanel.Messages[1871],
            AnalyticsPanel.Messages[1872],
            AnalyticsPanel.Messages[1873],
            AnalyticsPanel.Messages[1874],
            AnalyticsPanel.Messages[1875],
            AnalyticsPanel.Messages[1876],
            AnalyticsPanel.Messages[1877],
            AnalyticsPanel.Messages[1878],
            AnalyticsPanel.Messages[1879],
            AnalyticsPanel.Messages[1880],
            AnalyticsPanel.Messages[1881],
            AnalyticsPanel.Messages[1882],
            AnalyticsPanel.Messages[1883],
            AnalyticsPanel.Messages[1884],
            AnalyticsPanel.Messages[1885],
            AnalyticsPanel.Messages[1886],
            AnalyticsPanel.Messages[1887],
            AnalyticsPanel.Messages[1888],
            AnalyticsPanel.Messages[1889],
            AnalyticsPanel.Messages[1890],
            AnalyticsPanel.Messages[1891],
            AnalyticsPanel.Messages[1892],
            AnalyticsPanel.Messages[1893],
            AnalyticsPanel.Messages[1894],
            AnalyticsPanel.Messages[1895],
            AnalyticsPanel.Messages[1896],
            AnalyticsPanel.Messages[1897],
            AnalyticsPanel.Messages[1898],
            AnalyticsPanel.Messages[1899],
            AnalyticsPanel.Messages[1900],
            AnalyticsPanel.Messages[1901],
            AnalyticsPanel.Messages[1902],
            AnalyticsPanel.Messages[1903],
            AnalyticsPanel.Messages[1904],
            AnalyticsPanel.Messages[1905]});
            this.cbo_value.Location = new System.Drawing.Point(42, 43);
            this.cbo_value.Name = AnalyticsPanel.Messages[910];
            this.cbo_value.Size = new System.Drawing.Size(148, 23);
            this.cbo_value.TabIndex = 126;
            this.cbo_value.Text = AnalyticsPanel.Messages[1868];
            // 
            // highlight4
            // 
            this.highlight4.AutoSize = true;
            this.highlight4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.highlight4.ForeColor = System.Drawing.Color.Black;
            this.highlight4.Location = new System.Drawing.Point(16, 20);
            this.highlight4.Name = "highlight4";
            this.highlight4.Size = new System.Drawing.Size(174, 20);
            this.highlight4.TabIndex = 125;
            this.highlight4.Text = "Red  >";
            this.highlight4.UseVisualStyleBackColor = true;
            this.highlight4.CheckedChanged += new System.EventHandler(this.highlight4_CheckedChanged);
            // 
            // direct
            // 
            this.direct.AutoSize = true;
            this.direct.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.direct.ForeColor = System.Drawing.Color.Black;
            this.direct.Location = new System.Drawing.Point(66, 341);
            this.direct.Name = "direct";
            this.direct.Size = new System.Drawing.Size(226, 20);
            this.direct.TabIndex = 124;
            this.direct.Text = "Direct  =";
            this.direct.UseVisualStyleBackColor = true;
            // 
            // highlight3
            // 
            this.highlight3.AutoSize = true;
            this.highlight3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.highlight3.ForeColor = System.Drawing.Color.Black;
            this.highlight3.Location = new System.Drawing.Point(66, 289);
            this.highlight3.Name = "highlight3";
            this.highlight3.Size = new System.Drawing.Size(184, 20);
            this.highlight3.TabIndex = 123;
            this.highlight3.Text = "Highlighted  ";
            this.highlight3.UseVisualStyleBackColor = true;
            // 
            // cmd_Help
            // 
            this.cmd_Help.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmd_Help.ForeColor = System.Drawing.Color.Black;
            this.cmd_Help.Location = new System.Drawing.Point(8, 387);
            this.cmd_Help.Name = AnalyticsPanel.Messages[995];
            this.cmd_Help.Size = new System.Drawing.Size(75, 23);
            this.cmd_Help.TabIndex = 122;
            this.cmd_Help.Tag = AnalyticsPanel.Messages[724];
            this.cmd_Help.Text = AnalyticsPanel.Messages[724];
            this.cmd_Help.UseVisualStyleBackColor = true;
            this.cmd_Help.Click += new System.EventHandler(this.Button_Click);
            // 
            // highlight2
            // 
            this.highlight2.AutoSize = true;
            this.highlight2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.highlight2.ForeColor = System.Drawing.Color.Black;
            this.highlight2.Location = new System.Drawing.Point(66, 315);
            this.highlight2.Name = "highlight2";
            this.highlight2.Size = new System.Drawing.Size(246, 20);
            this.highlight2.TabIndex = 110;
            this.highlight2.Text = "Selected";
            this.highlight2.UseVisualStyleBackColor = true;
            // 
            // highlight1
            // 
            this.highlight1.AutoSize = true;
            this.highlight1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.highlight1.ForeColor = System.Drawing.Color.Black;
            this.highlight1.Location = new System.Drawing.Point(66, 263);
            this.highlight1.Name = "highlight1";
            this.highlight1.Size = new System.Drawing.Size(158, 20);
            this.highlight1.TabIndex = 109;
            this.highlight1.Text = "Filtered";
            this.highlight1.UseVisualStyleBackColor = true;
            this.highlight1.CheckedChanged += new System.EventHandler(this.highlight1_CheckedChanged);
            // 
            // cmd_selectMainRange
            // 
            this.cmd_selectMainRange.BackgroundImage = ((System.Drawing.Image)(PririTia.Properties.Resources.top_left_expand_icon_16));
            this.cmd_selectMainRange.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.cmd_selectMainRange.Location = new System.Drawing.Point(390, 204);
            this.cmd_selectMainRange.Name = "cmd_selectMainRange";
            this.cmd_selectMainRange.Size = new System.Drawing.Size(24, 24);
            this.cmd_selectMainRange.TabIndex = 108;
            this.cmd_selectMainRange.UseVisualStyleBackColor = true;
            this.cmd_selectMainRange.Click += new System.EventHandler(this.cmd_selectMainRange_Click);
            // 
            // lbl_range
            // 
            this.lbl_range.AutoSize = true;
            this.lbl_range.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_range.ForeColor = System.Drawing.Color.Black;
            this.lbl_range.Location = new System.Drawing.Point(197, 209);
            this.lbl_range.Name = AnalyticsPanel.Messages[711];
            this.lbl_range.Size = new System.Drawing.Size(87, 16);
            this.lbl_range.TabIndex = 107;
            this.lbl_range.Text = AnalyticsPanel.Messages[1911];
            // 
            // txt_response
            // 
            this.txt_response.Location = new System.Drawing.Point(290, 206);
            this.txt_response.Name = "txt_response";
            this.txt_response.Size = new System.Drawing.Size(100, 21);
            this.txt_response.TabIndex = 106;
            this.txt_response.TextChanged += new System.EventHandler(this.txt_response_TextChanged);
            // 
            // txt_type2
            // 
            this.txt_type2.AutoSize = true;
            this.txt_type2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txt_type2.ForeColor = System.Drawing.Color.Black;
            this.txt_type2.Location = new System.Drawing.Point(179, 181);
            this.txt_type2.Name = "txt_type2";
            this.txt_type2.Size = new System.Drawing.Size(146, 20);
            this.txt_type2.TabIndex = 105;
            this.txt_type2.Text = "Current Selection will highlight children in the current selection (entire or sub" +
    " table)";
            this.txt_type2.UseVisualStyleBackColor = true;
            // 
            // opt_xyz
            // 
            this.opt_xyz.AutoSize = true;
            this.opt_xyz.Checked = true;
            this.opt_xyz.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.opt_xyz.ForeColor = System.Drawing.Color.Black;
            this.opt_xyz.Location = new System.Drawing.Point(179, 155);
            this.opt_xyz.Name = "opt_xyz";
            this.opt_xyz.Size = new System.Drawing.Size(178, 20);
            this.opt_xyz.TabIndex = 105;
            this.opt_xyz.TabStop = true;
            this.opt_xyz.Text = "XyzY";
            this.opt_xyz.UseVisualStyleBackColor = true;
            // 
            // lbl_response
            // 
            this.lbl_response.BackColor = System.Drawing.Color.Transparent;
            this.lbl_response.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_response.ForeColor = System.Drawing.Color.ForestGreen;
            this.lbl_response.Location = new System.Drawing.Point(20, 68);
            this.lbl_response.Margin = new System.Windows.Forms.Padding(20, 10, 20, 0);
            this.lbl_response.Name = "lbl_response";
            this.lbl_response.Size = new System.Drawing.Size(536, 34);
            this.lbl_response.TabIndex = 104;
            this.lbl_response.Text = "To exclude certain values of the response variable Y, enter those values in the t" +
    "ext box below. Multiple values can be separated by a comma.";
            // 
            // pnl_location
            // 
            this.pnl_location.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.pnl_location.Controls.Add(this.lbl_Header);
            this.pnl_location.Controls.Add(this.lbl_header1);
            this.pnl_location.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnl_location.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pnl_location.Location = new System.Drawing.Point(3, 3);
            this.pnl_location.Margin = new System.Windows.Forms.Padding(0);
            this.pnl_location.Name = "pnl_location";
            this.pnl_location.Padding = new System.Windows.Forms.Padding(10);
            this.pnl_location.Size = new System.Drawing.Size(570, 55);
            this.pnl_location.TabIndex = 103;
            // 
            // lbl_Header
            // 
            this.lbl_Header.BackColor = System.Drawing.Color.Transparent;
            this.lbl_Header.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Header.ForeColor = System.Drawing.Color.Black;
            this.lbl_Header.Location = new System.Drawing.Point(146, 10);
            this.lbl_Header.Margin = new System.Windows.Forms.Padding(0);
            this.lbl_Header.Name = "lbl_Header";
            this.lbl_Header.Size = new System.Drawing.Size(414, 34);
            this.lbl_Header.TabIndex = 100;
            this.lbl_Header.Text = "Location";
            // 
            // lbl_header1
            // 
            this.lbl_header1.BackColor = System.Drawing.Color.Transparent;
            this.lbl_header1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_header1.ForeColor = System.Drawing.Color.Black;
            this.lbl_header1.Location = new System.Drawing.Point(1, 1);
            this.lbl_header1.Margin = new System.Windows.Forms.Padding(10);
            this.lbl_header1.Name = "lbl_header1";
            this.lbl_header1.Size = new System.Drawing.Size(135, 53);
            this.lbl_header1.TabIndex = 99;
            this.lbl_header1.Text = "Original data file Range";
            this.lbl_header1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txt_type
            // 
            this.txt_type.Location = new System.Drawing.Point(179, 128);
            this.txt_type.Name = "txt_type";
            this.txt_type.Size = new System.Drawing.Size(261, 21);
            this.txt_type.TabIndex = 0;
            // 
            // lbl_type
            // 
            this.lbl_type.AutoSize = true;
            this.lbl_type.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_type.ForeColor = System.Drawing.Color.Black;
            this.lbl_type.Location = new System.Drawing.Point(83, 131);
            this.lbl_type.Margin = new System.Windows.Forms.Padding(3);
            this.lbl_type.Name = AnalyticsPanel.Messages[801];
            this.lbl_type.Size = new System.Drawing.Size(90, 16);
            this.lbl_type.TabIndex = 99;
            this.lbl_type.Text = AnalyticsPanel.Messages[1510];
            // 
            // cmd_OK
            // 
            this.cmd_OK.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmd_OK.ForeColor = System.Drawing.Color.Black;
            this.cmd_OK.Location = new System.Drawing.Point(493, 387);
            this.cmd_OK.Name = "cmd_OK";
            this.cmd_OK.Size = new System.Drawing.Size(75, 23);
            this.cmd_OK.TabIndex = 1;
            this.cmd_OK.Tag = "OK";
            this.cmd_OK.Text = "OK";
            this.cmd_OK.UseVisualStyleBackColor = true;
            this.cmd_OK.Click += new System.EventHandler(this.Button_Click);
            // 
            // cmd_Cancel
            // 
            this.cmd_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmd_Cancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmd_Cancel.ForeColor = System.Drawing.Color.Black;
            this.cmd_Cancel.Location = new System.Drawing.Point(331, 387);
            this.cmd_Cancel.Name = "cmd_Cancel";
            this.cmd_Cancel.Size = new System.Drawing.Size(75, 23);
            this.cmd_Cancel.TabIndex = 3;
            this.cmd_Cancel.Tag = "Cancel";
            this.cmd_Cancel.Text = "Cancel";
            this.cmd_Cancel.UseVisualStyleBackColor = true;
            this.cmd_Cancel.Click += new System.EventHandler(this.Button_Click);
            // 
            // chk_option
            // 
            this.chk_option.AutoSize = true;
            this.chk_option.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chk_option.ForeColor = System.Drawing.Color.Black;
            this.chk_option.Location = new System.Drawing.Point(82, 72);
            this.chk_option.Name = AnalyticsPanel.Messages[1920];
            this.chk_option.Size = new System.Drawing.Size(108, 20);
            this.chk_option.TabIndex = 127;
            this.chk_option.Text = AnalyticsPanel.Messages[1921];
            this.chk_option.UseVisualStyleBackColor = true;
            // 
            // pnl_mode
            // 
            this.pnl_mode.Controls.Add(this.chk_option);
            this.pnl_mode.Controls.Add(this.cbo_value);
            this.pnl_mode.Controls.Add(this.highlight4);
            this.pnl_mode.Location = new System.Drawing.Point(331, 263);
            this.pnl_mode.Name = "pnl_mode";
            this.pnl_mode.Size = new System.Drawing.Size(208, 105);
            this.pnl_mode.TabIndex = 128;
            this.pnl_mode.TabStop = false;
            this.pnl_mode.Text = "Modes";
            // 
            // RangeSelectionForm
            // 
            this.AcceptButton = this.cmd_OK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.cmd_Cancel;
            this.ClientSize = new System.Drawing.Size(584, 468);
            this.Controls.Add(this.tabControl1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.DimGray;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "Children";
            this.Text = " Select Children";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RangeSelectionForm_FormClosing);
            this.tabControl1.ResumeLayout(false);
            this.tab_main.ResumeLayout(false);
            this.tab_main.PerformLayout();
            this.pnl_location.ResumeLayout(false);
            this.pnl_mode.ResumeLayout(false);
            this.pnl_mode.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tab_main;
        private System.Windows.Forms.ComboBox cbo_value;
        private System.Windows.Forms.CheckBox highlight4;
        private System.Windows.Forms.CheckBox direct;
        private System.Windows.Forms.CheckBox highlight3;
        private System.Windows.Forms.Button cmd_Help;
        private System.Windows.Forms.CheckBox highlight2;
        private System.Windows.Forms.CheckBox highlight1;
        private System.Windows.Forms.Button cmd_selectMainRange;
        private System.Windows.Forms.Label lbl_range;
        private System.Windows.Forms.TextBox txt_response;
        private System.Windows.Forms.RadioButton txt_type2;
        private System.Windows.Forms.RadioButton opt_xyz;
        private System.Windows.Forms.Label lbl_response;
        private System.Windows.Forms.Panel pnl_location;
        private System.Windows.Forms.Label lbl_Header;
        private System.Windows.Forms.Label lbl_header1;
        private System.Windows.Forms.TextBox txt_type;
        private System.Windows.Forms.Label lbl_type;
        private System.Windows.Forms.Button cmd_OK;
        private System.Windows.Forms.Button cmd_Cancel;
        private System.Windows.Forms.CheckBox chk_option;
        private System.Windows.Forms.GroupBox pnl_mode;
    }
}
