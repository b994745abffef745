namespace PririTia.cyraRa
{
    partial class WizardContactReports
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose (bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent ()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.label6 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.button15 = new System.Windows.Forms.Button();
            this.textBoxAccount = new System.Windows.Forms.TextBox();
            this.label38 = new System.Windows.Forms.Label();
            this.comboBoxAccount = new System.Windows.Forms.ComboBox();
            this.radioButtonUnsubs = new System.Windows.Forms.RadioButton();
            this.radioButtonSends = new System.Windows.Forms.RadioButton();
            this.radioButtonOpens = new System.Windows.Forms.RadioButton();
            this.radioButtonForwards = new System.Windows.Forms.RadioButton();
            this.radioButtonClicks = new System.Windows.Forms.RadioButton();
            this.radioButtonBounces = new System.Windows.Forms.RadioButton();
            this.radioButtonSummary = new System.Windows.Forms.RadioButton();
            this.radioButtonSummaryCampaign = new System.Windows.Forms.RadioButton();
            this.RadioButtonContactActivites = new System.Windows.Forms.RadioButton();
            this.tabControl2 = new System.Windows.Forms.TabControl();
            this.opt1 = new System.Windows.Forms.TabPage();
            this.label7 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.button3 = new System.Windows.Forms.Button();
            this.groupBoxStart = new System.Windows.Forms.GroupBox();
            this.radioButtonDuration = new System.Windows.Forms.RadioButton();
            this.buttonStart = new System.Windows.Forms.Button();
            this.radioButtonStartValue = new System.Windows.Forms.RadioButton();
            this.radioButtonStartAt = new System.Windows.Forms.RadioButton();
            this.checkBoxStart = new System.Windows.Forms.CheckBox();
            this.radioButtonStartDate = new System.Windows.Forms.RadioButton();
            this.comboBoxStart = new System.Windows.Forms.ComboBox();
            this.comboBoxDuration = new System.Windows.Forms.ComboBox();
            this.textBoxDuration = new System.Windows.Forms.TextBox();
            this.textBoxStartValue = new System.Windows.Forms.TextBox();
            this.dateTimePickerStart = new System.Windows.Forms.DateTimePicker();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxLimit1 = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.textBoxContactId1 = new System.Windows.Forms.TextBox();
            this.opt2 = new System.Windows.Forms.TabPage();
            this.label8 = new System.Windows.Forms.Label();
            this.button7 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxContactId2 = new System.Windows.Forms.TextBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.button4 = new System.Windows.Forms.Button();
            this.button5 = new System.Windows.Forms.Button();
            this.button6 = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabControl2.SuspendLayout();
            this.opt1.SuspendLayout();
            this.groupBoxStart.SuspendLayout();
            this.opt2.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Multiline = true;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(784, 544);
            this.tabControl1.TabIndex = 2;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.label6);
            this.tabPage3.Controls.Add(this.label20);
            this.tabPage3.Controls.Add(this.button15);
            this.tabPage3.Controls.Add(this.textBoxAccount);
            this.tabPage3.Controls.Add(this.label38);
            this.tabPage3.Controls.Add(this.comboBoxAccount);
            this.tabPage3.Controls.Add(this.radioButtonUnsubs);
            this.tabPage3.Controls.Add(this.radioButtonSends);
            this.tabPage3.Controls.Add(this.radioButtonOpens);
            this.tabPage3.Controls.Add(this.radioButtonForwards);
            this.tabPage3.Controls.Add(this.radioButtonClicks);
            this.tabPage3.Controls.Add(this.radioButtonBounces);
            this.tabPage3.Controls.Add(this.radioButtonSummary);
            this.tabPage3.Controls.Add(this.radioButtonSummaryCampaign);
            this.tabPage3.Controls.Add(this.RadioButtonContactActivites);
            this.tabPage3.Controls.Add(this.tabControl2);
            this.tabPage3.Controls.Add(this.panel2);
            this.tabPage3.Controls.Add(this.button4);
            this.tabPage3.Controls.Add(this.button5);
            this.tabPage3.Controls.Add(this.button6);
            this.tabPage3.Location = new System.Drawing.Point(4, 4);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(776, 518);
            this.tabPage3.TabIndex = 101;
            this.tabPage3.Text = "tabPage3";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.ForeColor = System.Drawing.Color.ForestGreen;
            this.label6.Location = new System.Drawing.Point(386, 73);
            this.label6.Margin = new System.Windows.Forms.Padding(20, 10, 20, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(361, 59);
            this.label6.TabIndex = 304;
            this.label6.Text = "Select an Account, use an PririTia [range name], \r\nor click the button to use a value in a worksheet cell.";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.BackColor = System.Drawing.Color.Transparent;
            this.label20.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label20.ForeColor = System.Drawing.Color.ForestGreen;
            this.label20.Location = new System.Drawing.Point(29, 101);
            this.label20.Margin = new System.Windows.Forms.Padding(20, 10, 20, 0);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(114, 15);
            this.label20.TabIndex = 303;
            this.label20.Text = "Select above or use";
            // 
            // button15
            // 
            this.button15.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.button15.Image = global::PririTia.Properties.Resources.top_left_expand_icon_16;
            this.button15.Location = new System.Drawing.Point(332, 96);
            this.button15.Margin = new System.Windows.Forms.Padding(0);
            this.button15.Name = "button15";
            this.button15.Size = new System.Drawing.Size(24, 24);
            this.button15.TabIndex = 298;
            this.button15.Tag = "textBox4";
            this.button15.UseVisualStyleBackColor = true;
            this.button15.Click += new System.EventHandler(this.buttonReferenceRange1_Click);
            // 
            // textBoxAccount
            // 
            this.textBoxAccount.Location = new System.Drawing.Point(152, 98);
            this.textBoxAccount.Name = "textBox4";
            this.textBoxAccount.Size = new System.Drawing.Size(177, 20);
            this.textBoxAccount.TabIndex = 297;
            this.textBoxAccount.TextChanged += new System.EventHandler(this.textBoxAccount_TextChanged);
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label38.ForeColor = System.Drawing.Color.Black;
            this.label38.Location = new System.Drawing.Point(78, 73);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(57, 15);
            this.label38.TabIndex = 262;
            this.label38.Text = "Account";
            // 
            // comboBoxAccount
            // 
            this.comboBoxAccount.FormattingEnabled = true;
            this.comboBoxAccount.Location = new System.Drawing.Point(152, 70);
            this.comboBoxAccount.Name = "comboAccounts";
            this.comboBoxAccount.Size = new System.Drawing.Size(206, 21);
            this.comboBoxAccount.TabIndex = 261;
            this.comboBoxAccount.SelectedIndexChanged += new System.EventHandler(this.comboBoxAccount_SelectedIndexChanged);
            // 
            // radioButtonUnsubs
            // 
            this.radioButtonUnsubs.AutoSize = true;
            this.radioButtonUnsubs.ForeColor = System.Drawing.Color.Black;
            this.radioButtonUnsubs.Location = new System.Drawing.Point(600, 185);
            this.radioButtonUnsubs.Name = "radioButton9";
            this.radioButtonUnsubs.Size = new System.Drawing.Size(87, 17);
            this.radioButtonUnsubs.TabIndex = 260;
            this.radioButtonUnsubs.TabStop = true;
            this.radioButtonUnsubs.Text = "unsubscribes";
            this.radioButtonUnsubs.UseVisualStyleBackColor = true;
            this.radioButtonUnsubs.CheckedChanged += new System.EventHandler(this.radioButtonUnsubs_CheckedChanged);
            // 
            // radioButtonSends
            // 
            this.radioButtonSends.AutoSize = true;
            this.radioButtonSends.ForeColor = System.Drawing.Color.Black;
            this.radioButtonSends.Location = new System.Drawing.Point(599, 160);
            this.radioButtonSends.Name = "radioButton8";
            this.radioButtonSends.Size = new System.Drawing.Size(53, 17);
            this.radioButtonSends.TabIndex = 259;
            this.radioButtonSends.TabStop = true;
            this.radioButtonSends.Text = "sends";
            this.radioButtonSends.UseVisualStyleBackColor = true;
            this.radioButtonSends.CheckedChanged += new System.EventHandler(this.radioButtonSends_CheckedChanged);
            // 
            // radioButtonOpens
            // 
            this.radioButtonOpens.AutoSize = true;
            this.radioButtonOpens.ForeColor = System.Drawing.Color.Black;
            this.radioButtonOpens.Location = new System.Drawing.Point(599, 135);
            this.radioButtonOpens.Name = "radioButton7";
            this.radioButtonOpens.Size = new System.Drawing.Size(54, 17);
            this.radioButtonOpens.TabIndex = 258;
            this.radioButtonOpens.TabStop = true;
            this.radioButtonOpens.Text = "opens";
            this.radioButtonOpens.UseVisualStyleBackColor = true;
            this.radioButtonOpens.CheckedChanged += new System.EventHandler(this.radioButtonOpens_CheckedChanged);
            // 
            // radioButtonForwards
            // 
            this.radioButtonForwards.AutoSize = true;
            this.radioButtonForwards.ForeColor = System.Drawing.Color.Black;
            this.radioButtonForwards.Location = new System.Drawing.Point(349, 185);
            this.radioButtonForwards.Name = "radioButton6";
            this.radioButtonForwards.Size = new System.Drawing.Size(65, 17);
            this.radioButtonForwards.TabIndex = 257;
            this.radioButtonForwards.TabStop = true;
            this.radioButtonForwards.Text = "forwards";
            this.radioButtonForwards.UseVisualStyleBackColor = true;
            this.radioButtonForwards.CheckedChanged += new System.EventHandler(this.radioButtonForwards_CheckedChanged);
            // 
            // radioButtonClicks
            // 
            this.radioButtonClicks.AutoSize = true;
            this.radioButtonClicks.ForeColor = System.Drawing.Color.Black;
            this.radioButtonClicks.Location = new System.Drawing.Point(349, 160);
            this.radioButtonClicks.Name = "radioButton5";
            this.radioButtonClicks.Size = new System.Drawing.Size(52, 17);
            this.radioButtonClicks.TabIndex = 256;
            this.radioButtonClicks.TabStop = true;
            this.radioButtonClicks.Text = "clicks";
            this.radioButtonClicks.UseVisualStyleBackColor = true;
            this.radioButtonClicks.CheckedChanged += new System.EventHandler(this.radioButtonClicks_CheckedChanged);
            // 
            // radioButtonBounces
            // 
            this.radioButtonBounces.AutoSize = true;
            this.radioButtonBounces.ForeColor = System.Drawing.Color.Black;
            this.radioButtonBounces.Location = new System.Drawing.Point(349, 135);
            this.radioButtonBounces.Name = "radioButton4";
            this.radioButtonBounces.Size = new System.Drawing.Size(66, 17);
            this.radioButtonBounces.TabIndex = 255;
            this.radioButtonBounces.TabStop = true;
            this.radioButtonBounces.Text = "bounces";
            this.radioButtonBounces.UseVisualStyleBackColor = true;
            this.radioButtonBounces.CheckedChanged += new System.EventHandler(this.radioButtonBounces_CheckedChanged);
            // 
            // radioButtonSummary
            // 
            this.radioButtonSummary.AutoSize = true;
            this.radioButtonSummary.ForeColor = System.Drawing.Color.Black;
            this.radioButtonSummary.Location = new System.Drawing.Point(65, 185);
            this.radioButtonSummary.Name = "radioButton3";
            this.radioButtonSummary.Size = new System.Drawing.Size(66, 17);
            this.radioButtonSummary.TabIndex = 254;
            this.radioButtonSummary.TabStop = true;
            this.radioButtonSummary.Text = "summary";
            this.radioButtonSummary.UseVisualStyleBackColor = true;
            this.radioButtonSummary.CheckedChanged += new System.EventHandler(this.radioButtonSummary_CheckedChanged);
            // 
            // radioButtonSummaryCampaign
            // 
            this.radioButtonSummaryCampaign.AutoSize = true;
            this.radioButtonSummaryCampaign.ForeColor = System.Drawing.Color.Black;
            this.radioButtonSummaryCampaign.Location = new System.Drawing.Point(65, 160);
            this.radioButtonSummaryCampaign.Name = "radioButton2";
            this.radioButtonSummaryCampaign.Size = new System.Drawing.Size(129, 17);
            this.radioButtonSummaryCampaign.TabIndex = 253;
            this.radioButtonSummaryCampaign.TabStop = true;
            this.radioButtonSummaryCampaign.Text = "summary by campaign";
            this.radioButtonSummaryCampaign.UseVisualStyleBackColor = true;
            this.radioButtonSummaryCampaign.CheckedChanged += new System.EventHandler(this.radioButtonSummaryCampaign_CheckedChanged);
            // 
            // RadioButtonContactActivites
            // 
            this.RadioButtonContactActivites.AutoSize = true;
            this.RadioButtonContactActivites.ForeColor = System.Drawing.Color.Black;
            this.RadioButtonContactActivites.Location = new System.Drawing.Point(65, 135);
            this.RadioButtonContactActivites.Name = "radioButton1";
            this.RadioButtonContactActivites.Size = new System.Drawing.Size(105, 17);
            this.RadioButtonContactActivites.TabIndex = 252;
            this.RadioButtonContactActivites.TabStop = true;
            this.RadioButtonContactActivites.Text = "contact activities";
            this.RadioButtonContactActivites.UseVisualStyleBackColor = true;
            this.RadioButtonContactActivites.CheckedChanged += new System.EventHandler(this.radioButtonContactActivites_CheckedChanged);
            // 
            // tabControl2
            // 
            this.tabControl2.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.tabControl2.Controls.Add(this.opt1);
            this.tabControl2.Controls.Add(this.opt2);
            this.tabControl2.ItemSize = new System.Drawing.Size(20, 20);
            this.tabControl2.Location = new System.Drawing.Point(28, 218);
            this.tabControl2.Multiline = true;
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.Padding = new System.Drawing.Point(0, 0);
            this.tabControl2.SelectedIndex = 0;
            this.tabControl2.Size = new System.Drawing.Size(723, 263);
            this.tabControl2.TabIndex = 196;
            // 
            // opt1
            // 
            this.opt1.Controls.Add(this.label7);
            this.opt1.Controls.Add(this.label2);
            this.opt1.Controls.Add(this.button3);
            this.opt1.Controls.Add(this.groupBoxStart);
            this.opt1.Controls.Add(this.label1);
            this.opt1.Controls.Add(this.textBoxLimit1);
            this.opt1.Controls.Add(this.button1);
            this.opt1.Controls.Add(this.label9);
            this.opt1.Controls.Add(this.textBoxContactId1);
            this.opt1.ForeColor = System.Drawing.Color.Black;
            this.opt1.Location = new System.Drawing.Point(4, 4);
            this.opt1.Name = "opt1";
            this.opt1.Padding = new System.Windows.Forms.Padding(3);
            this.opt1.Size = new System.Drawing.Size(715, 235);
            this.opt1.TabIndex = 0;
            this.opt1.Text = "1";
            this.opt1.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.ForeColor = System.Drawing.Color.ForestGreen;
            this.label7.Location = new System.Drawing.Point(352, 31);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(39, 13);
            this.label7.TabIndex = 334;
            this.label7.Text = "lookup";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(30, 58);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(24, 13);
            this.label2.TabIndex = 333;
            this.label2.Text = "limit";
            // 
            // button3
            // 
            this.button3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.button3.Image = global::PririTia.Properties.Resources.top_left_expand_icon_16;
            this.button3.Location = new System.Drawing.Point(303, 26);
            this.button3.Margin = new System.Windows.Forms.Padding(0);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(24, 24);
            this.button3.TabIndex = 332;
            this.button3.Tag = "textBox3";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.buttonReferenceRange1_Click);
            // 
            // groupBoxStart
            // 
            this.groupBoxStart.Controls.Add(this.radioButtonDuration);
            this.groupBoxStart.Controls.Add(this.buttonStart);
            this.groupBoxStart.Controls.Add(this.radioButtonStartValue);
            this.groupBoxStart.Controls.Add(this.radioButtonStartAt);
            this.groupBoxStart.Controls.Add(this.checkBoxStart);
            this.groupBoxStart.Controls.Add(this.radioButtonStartDate);
            this.groupBoxStart.Controls.Add(this.comboBoxStart);
            this.groupBoxStart.Controls.Add(this.comboBoxDuration);
            this.groupBoxStart.Controls.Add(this.textBoxDuration);
            this.groupBoxStart.Controls.Add(this.textBoxStartValue);
            this.groupBoxStart.Controls.Add(this.dateTimePickerStart);
            this.groupBoxStart.Location = new System.Drawing.Point(33, 82);
            this.groupBoxStart.Name = "groupBoxStart";
            this.groupBoxStart.Size = new System.Drawing.Size(415, 117);
            this.groupBoxStart.TabIndex = 332;
            this.groupBoxStart.TabStop = false;
            this.groupBoxStart.Text = "modified_since";
            // 
            // radioButtonDuration
            // 
            this.radioButtonDuration.AutoSize = true;
            this.radioButtonDuration.ForeColor = System.Drawing.Color.Black;
            this.radioButtonDuration.Location = new System.Drawing.Point(67, 81);
            this.radioButtonDuration.Name = "radioButtonDuration";
            this.radioButtonDuration.Size = new System.Drawing.Size(63, 17);
            this.radioButtonDuration.TabIndex = 331;
            this.radioButtonDuration.Text = "duration";
            this.radioButtonDuration.UseVisualStyleBackColor = true;
            this.radioButtonDuration.CheckedChanged += new System.EventHandler(this.radioButtonDuration_CheckedChanged);
            // 
            // buttonStart
            // 
            this.buttonStart.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonStart.Image = global::PririTia.Properties.Resources.top_left_expand_icon_16;
            this.buttonStart.Location = new System.Drawing.Point(381, 40);
            this.buttonStart.Margin = new System.Windows.Forms.Padding(0);
            this.buttonStart.Name = "buttonStart";
            this.buttonStart.Size = new System.Drawing.Size(24, 24);
            this.buttonStart.TabIndex = 171;
            this.buttonStart.Tag = "textBoxStartValue";
            this.buttonStart.UseVisualStyleBackColor = true;
            this.buttonStart.Click += new System.EventHandler(this.buttonReferenceRange1_Click);
            // 
            // radioButtonStartValue
            // 
            this.radioButtonStartValue.AutoSize = true;
            this.radioButtonStartValue.ForeColor = System.Drawing.Color.Black;
            this.radioButtonStartValue.Location = new System.Drawing.Point(300, 19);
            this.radioButtonStartValue.Name = "radioButtonStartValue";
            this.radioButtonStartValue.Size = new System.Drawing.Size(80, 17);
            this.radioButtonStartValue.TabIndex = 170;
            this.radioButtonStartValue.Text = "start (value)";
            this.radioButtonStartValue.UseVisualStyleBackColor = true;
            this.radioButtonStartValue.CheckedChanged += new System.EventHandler(this.radioButtonStartValue_CheckedChanged);
            // 
            // radioButtonStartAt
            // 
            this.radioButtonStartAt.AutoSize = true;
            this.radioButtonStartAt.ForeColor = System.Drawing.Color.Black;
            this.radioButtonStartAt.Location = new System.Drawing.Point(182, 19);
            this.radioButtonStartAt.Name = "radioButtonStartAt";
            this.radioButtonStartAt.Size = new System.Drawing.Size(57, 17);
            this.radioButtonStartAt.TabIndex = 169;
            this.radioButtonStartAt.Text = "start of";
            this.radioButtonStartAt.UseVisualStyleBackColor = true;
            this.radioButtonStartAt.CheckedChanged += new System.EventHandler(this.radioButtonStartAt_CheckedChanged);
            // 
            // checkBoxStart
            // 
            this.checkBoxStart.AutoSize = true;
            this.checkBoxStart.ForeColor = System.Drawing.Color.Black;
            this.checkBoxStart.Location = new System.Drawing.Point(6, 20);
            this.checkBoxStart.Name = "checkBoxStart";
            this.checkBoxStart.Size = new System.Drawing.Size(51, 17);
            this.checkBoxStart.TabIndex = 330;
            this.checkBoxStart.Text = "since";
            this.checkBoxStart.UseVisualStyleBackColor = true;
            // 
            // radioButtonStartDate
            // 
            this.radioButtonStartDate.AutoSize = true;
            this.radioButtonStartDate.Checked = true;
            this.radioButtonStartDate.ForeColor = System.Drawing.Color.Black;
            this.radioButtonStartDate.Location = new System.Drawing.Point(67, 19);
            this.radioButtonStartDate.Name = "radioButtonStartDate";
            this.radioButtonStartDate.Size = new System.Drawing.Size(69, 17);
            this.radioButtonStartDate.TabIndex = 168;
            this.radioButtonStartDate.TabStop = true;
            this.radioButtonStartDate.Text = "start date";
            this.radioButtonStartDate.UseVisualStyleBackColor = true;
            this.radioButtonStartDate.CheckedChanged += new System.EventHandler(this.radioButtonStartDate_CheckedChanged);
            // 
            // comboBoxStart
            // 
            this.comboBoxStart.FormattingEnabled = true;
            this.comboBoxStart.Items.AddRange(new object[] {
            "Today",
            "Yesterday",
            "This Week",
            "This ISOweek",
            "This Month",
            "This Quarter",
            "This Year",
            "Last Week",
            "Last ISOweek",
            "Last Month",
            "Last Quarter",
            "Last Year"});
            this.comboBoxStart.Location = new System.Drawing.Point(182, 42);
            this.comboBoxStart.Name = "comboBoxStart";
            this.comboBoxStart.Size = new System.Drawing.Size(109, 21);
            this.comboBoxStart.TabIndex = 79;
            this.comboBoxStart.Text = "This Month";
            this.comboBoxStart.SelectedIndexChanged += new System.EventHandler(this.comboBoxStart_SelectedIndexChanged);
            // 
            // comboBoxDuration
            // 
            this.comboBoxDuration.FormattingEnabled = true;
            this.comboBoxDuration.Items.AddRange(new object[] {
            "days",
            "weeks",
            "months",
            "quarters",
            "years"});
            this.comboBoxDuration.Location = new System.Drawing.Point(258, 80);
            this.comboBoxDuration.Name = "comboBoxDuration";
            this.comboBoxDuration.Size = new System.Drawing.Size(105, 21);
            this.comboBoxDuration.TabIndex = 328;
            this.comboBoxDuration.Text = "months";
            this.comboBoxDuration.SelectedIndexChanged += new System.EventHandler(this.comboBoxDuration_SelectedIndexChanged);
            // 
            // textBoxDuration
            // 
            this.textBoxDuration.Location = new System.Drawing.Point(143, 80);
            this.textBoxDuration.Name = "textBoxDuration";
            this.textBoxDuration.Size = new System.Drawing.Size(109, 20);
            this.textBoxDuration.TabIndex = 327;
            this.textBoxDuration.Text = "1";
            this.textBoxDuration.TextChanged += new System.EventHandler(this.textBoxDuration_TextChanged);
            // 
            // textBoxStartValue
            // 
            this.textBoxStartValue.Location = new System.Drawing.Point(297, 42);
            this.textBoxStartValue.Name = "textBoxStartValue";
            this.textBoxStartValue.Size = new System.Drawing.Size(78, 20);
            this.textBoxStartValue.TabIndex = 74;
            this.textBoxStartValue.TextChanged += new System.EventHandler(this.textBoxStartValue_TextChanged);
            // 
            // dateTimePickerStart
            // 
            this.dateTimePickerStart.CustomFormat = "yyyy-MM-dd";
            this.dateTimePickerStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerStart.Location = new System.Drawing.Point(67, 44);
            this.dateTimePickerStart.Name = "dateTimePickerStart";
            this.dateTimePickerStart.Size = new System.Drawing.Size(109, 20);
            this.dateTimePickerStart.TabIndex = 65;
            this.dateTimePickerStart.ValueChanged += new System.EventHandler(this.dateTimePickerStart_ValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.ForestGreen;
            this.label1.Location = new System.Drawing.Point(221, 58);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(69, 13);
            this.label1.TabIndex = 17;
            this.label1.Text = "Enter 0 for all";
            // 
            // textBoxLimit1
            // 
            this.textBoxLimit1.Location = new System.Drawing.Point(100, 55);
            this.textBoxLimit1.Name = "textBox1";
            this.textBoxLimit1.Size = new System.Drawing.Size(115, 20);
            this.textBoxLimit1.TabIndex = 16;
            this.textBoxLimit1.Text = "0";
            // 
            // button1
            // 
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1.ForeColor = System.Drawing.Color.Transparent;
            this.button1.Image = global::PririTia.Properties.Resources.export_icon_16;
            this.button1.Location = new System.Drawing.Point(330, 25);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(21, 21);
            this.button1.TabIndex = 14;
            this.button1.Tag = "textBox3";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.ExportButtonX_Click);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.ForeColor = System.Drawing.Color.Black;
            this.label9.Location = new System.Drawing.Point(30, 31);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(52, 13);
            this.label9.TabIndex = 13;
            this.label9.Text = "contactId";
            // 
            // textBoxContactId1
            // 
            this.textBoxContactId1.Location = new System.Drawing.Point(100, 28);
            this.textBoxContactId1.Name = "textBox3";
            this.textBoxContactId1.Size = new System.Drawing.Size(200, 20);
            this.textBoxContactId1.TabIndex = 12;
            // 
            // opt2
            // 
            this.opt2.Controls.Add(this.label8);
            this.opt2.Controls.Add(this.button7);
            this.opt2.Controls.Add(this.button2);
            this.opt2.Controls.Add(this.label3);
            this.opt2.Controls.Add(this.textBoxContactId2);
            this.opt2.Location = new System.Drawing.Point(4, 4);
            this.opt2.Name = "opt2";
            this.opt2.Padding = new System.Windows.Forms.Padding(3);
            this.opt2.Size = new System.Drawing.Size(715, 235);
            this.opt2.TabIndex = 1;
            this.opt2.Text = "2";
            this.opt2.UseVisualStyleBackColor = true;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.ForeColor = System.Drawing.Color.ForestGreen;
            this.label8.Location = new System.Drawing.Point(351, 31);
            this.label8.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(39, 13);
            this.label8.TabIndex = 335;
            this.label8.Text = "lookup";
            // 
            // button7
            // 
            this.button7.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.button7.Image = global::PririTia.Properties.Resources.top_left_expand_icon_16;
            this.button7.Location = new System.Drawing.Point(303, 26);
            this.button7.Margin = new System.Windows.Forms.Padding(0);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(24, 24);
            this.button7.TabIndex = 333;
            this.button7.Tag = "textBox2";
            this.button7.UseVisualStyleBackColor = true;
            this.button7.Click += new System.EventHandler(this.buttonReferenceRange1_Click);
            // 
            // button2
            // 
            this.button2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button2.ForeColor = System.Drawing.Color.Transparent;
            this.button2.Image = global::PririTia.Properties.Resources.export_icon_16;
            this.button2.Location = new System.Drawing.Point(330, 25);
            this.button2.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(21, 21);
            this.button2.TabIndex = 17;
            this.button2.Tag = "textBox2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.ExportButtonX_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Location = new System.Drawing.Point(30, 31);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(52, 13);
            this.label3.TabIndex = 16;
            this.label3.Text = "contactId";
            // 
            // textBoxContactId2
            // 
            this.textBoxContactId2.Location = new System.Drawing.Point(100, 28);
            this.textBoxContactId2.Name = "textBox2";
            this.textBoxContactId2.Size = new System.Drawing.Size(200, 20);
            this.textBoxContactId2.TabIndex = 15;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.panel2.Controls.Add(this.label4);
            this.panel2.Controls.Add(this.label5);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(3, 3);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(10);
            this.panel2.Size = new System.Drawing.Size(770, 55);
            this.panel2.TabIndex = 113;
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.Location = new System.Drawing.Point(146, 10);
            this.label4.Margin = new System.Windows.Forms.Padding(0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(602, 34);
            this.label4.TabIndex = 101;
            this.label4.Text = "Make a query to the Constant Contact API about your account, returning the results into a table.";
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.Color.Black;
            this.label5.Location = new System.Drawing.Point(1, 1);
            this.label5.Margin = new System.Windows.Forms.Padding(10);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(135, 53);
            this.label5.TabIndex = 99;
            this.label5.Text = "Contact\r\nReports";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // button4
            // 
            this.button4.BackColor = System.Drawing.SystemColors.Control;
            this.button4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button4.ForeColor = System.Drawing.Color.Black;
            this.button4.Location = new System.Drawing.Point(8, 487);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(75, 23);
            this.button4.TabIndex = 112;
            this.button4.Tag = "Help";
            this.button4.Text = "Help";
            this.button4.UseVisualStyleBackColor = false;
            this.button4.Click += new System.EventHandler(this.onClick);
            // 
            // button5
            // 
            this.button5.BackColor = System.Drawing.SystemColors.Control;
            this.button5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button5.ForeColor = System.Drawing.Color.Black;
            this.button5.Location = new System.Drawing.Point(612, 487);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(75, 23);
            this.button5.TabIndex = 2;
            this.button5.Tag = "Finish";
            this.button5.Text = "OK";
            this.button5.UseVisualStyleBackColor = false;
            this.button5.Click += new System.EventHandler(this.onClick);
            // 
            // button6
            // 
            this.button6.BackColor = System.Drawing.SystemColors.Control;
            this.button6.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button6.ForeColor = System.Drawing.Color.Black;
            this.button6.Location = new System.Drawing.Point(693, 487);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(75, 23);
            this.button6.TabIndex = 111;
            this.button6.Tag = "Cancel";
            this.button6.Text = "Cancel";
            this.button6.UseVisualStyleBackColor = false;
            this.button6.Click += new System.EventHandler(this.onClick);
            // 
            // WizardContactReports
            // 
            this.AcceptButton = this.button5;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 526);
            this.Controls.Add(this.tabControl1);
            this.ForeColor = System.Drawing.Color.Black;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "WizardContactReports";
            this.Text = "PririTia Wizard";
            this.Load += new System.EventHandler(this.WizardContactReports_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.tabControl2.ResumeLayout(false);
            this.opt1.ResumeLayout(false);
            this.opt1.PerformLayout();
            this.groupBoxStart.ResumeLayout(false);
            this.groupBoxStart.PerformLayout();
            this.opt2.ResumeLayout(false);
            this.opt2.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.Button button6;
        private System.Windows.Forms.TabControl tabControl2;
        private System.Windows.Forms.TabPage opt1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.RadioButton radioButtonSends;
        private System.Windows.Forms.RadioButton radioButtonOpens;
        private System.Windows.Forms.RadioButton radioButtonForwards;
        private System.Windows.Forms.RadioButton radioButtonClicks;
        private System.Windows.Forms.RadioButton radioButtonBounces;
        private System.Windows.Forms.RadioButton radioButtonSummary;
        private System.Windows.Forms.RadioButton radioButtonSummaryCampaign;
        private System.Windows.Forms.RadioButton RadioButtonContactActivites;
        private System.Windows.Forms.RadioButton radioButtonUnsubs;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox textBoxContactId1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxLimit1;
        private System.Windows.Forms.TabPage opt2;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBoxContactId2;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.ComboBox comboBoxAccount;
        private System.Windows.Forms.GroupBox groupBoxStart;
        private System.Windows.Forms.RadioButton radioButtonDuration;
        private System.Windows.Forms.Button buttonStart;
        private System.Windows.Forms.RadioButton radioButtonStartValue;
        private System.Windows.Forms.RadioButton radioButtonStartAt;
        private System.Windows.Forms.CheckBox checkBoxStart;
        private System.Windows.Forms.RadioButton radioButtonStartDate;
        private System.Windows.Forms.ComboBox comboBoxStart;
        private System.Windows.Forms.ComboBox comboBoxDuration;
        private System.Windows.Forms.TextBox textBoxDuration;
        private System.Windows.Forms.TextBox textBoxStartValue;
        private System.Windows.Forms.DateTimePicker dateTimePickerStart;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button15;
        private System.Windows.Forms.TextBox textBoxAccount;
        private System.Windows.Forms.Button button7;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label6;
    }
}
