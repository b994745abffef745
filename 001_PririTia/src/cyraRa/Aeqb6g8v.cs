/*
 * A dialog that collects options for a campaign report query and turns them into a list of
 * argument lines on a Connector. The constructor builds the controls, maps each report-type radio
 * button to a page of input controls and the settings they feed, fills the account list, and, when
 * arguments are passed in, parses them back into the controls. Picking a report radio button swaps
 * the visible options page; the small buttons either open a picker dialog or an Excel range prompt
 * and write the result into the text box named by their Tag. OK runs Finish, which rebuilds
 * connector.ArgumentLines from the checked report type, and callers read the result with
 * GetFunction.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ExcelDna.Integration;
using Excel = Microsoft.Office.Interop.Excel;

namespace PririTia.cyraRa
{
    // The Connection Wizard form (which takes the user through the different options when they
    // want to create a new connection to Constant Contact. A constructor returns a dialog box.

    internal class Aeqb6g8v : Form
    {
        private Connector connector; // object containing the data provider that we are connecting to
        private System.ComponentModel.IContainer components;
        private TabControl tabControl1;
        private TabPage tabPage3;
        private Panel panel2;
        private Label label5;
        private Button button4;
        private Button button5;
        private Button button6;
        private TabControl tabControl2;
        private TabPage opt1;
        private Label label4;
        private RadioButton radioButton1;
        private RadioButton radioButton2;
        private RadioButton radioButton3;
        private RadioButton radioButton4;
        private RadioButton radioButton8;
        private RadioButton radioButton7;
        private RadioButton radioButton6;
        private RadioButton radioButton5;
        private Button button2;
        private Label label8;
        private TextBox textBox3;
        private TabPage opt3;
        private Label label15;
        private TextBox textBox4;
        private Label label2;
        private TextBox textBox1;
        private Button button1;
        private Label label14;
        private TextBox textBox2;
        private Label label16;
        private Label label18;
        private Label label38;
        private ComboBox comboAccounts;
        private Label label7;
        private Label label10;
        private GroupBox groupBoxStart;
        private RadioButton radioButtonDuration;
        private Button buttonStart;
        private RadioButton radioButtonStartValue;
        private RadioButton radioButtonStartAt;
        private CheckBox checkBoxStart;
        private RadioButton radioButtonStartDate;
        private ComboBox comboBoxStart;
        private ComboBox comboBoxDuration;
        private TextBox textBoxDuration;
        private TextBox textBoxStartValue;
        private DateTimePicker dateTimePickerStart;
        private Button button3;
        private Button button7;
        private Button button15;
        private TextBox textBox5;
        private Label label1;
        private Label label20;
        private Label label6;
        /// <summary>
        /// Set by the report radio handler and cleared by the Forward tag; Finish works from the
        /// checked radio button, not from this field.
        /// </summary>
        private string selectedReportType = "";

        // key is reportType
        private Dictionary<string, AeKW5vb> reportTypes = new Dictionary<string, AeKW5vb>();

        /// <summary>
        /// Order matters: InitReportTypes must run before radioButton1 is checked, because that
        /// fires radioButtonReport_CheckedChanged, which looks the button up in reportTypes to show
        /// the summary page. Passed-in arguments are loaded last, so a stored report type and
        /// account overwrite these defaults.
        /// </summary>
        internal Aeqb6g8v(Connector ae, List<string> arguments)
        {
            connector = ae;

            InitializeComponent();
            InitReportTypes();
            
            radioButton1.Checked = true;

            List<string> accounts = ConstantContactAccounts.GetAccountNames();
            FillAccounts(accounts);

            if (arguments != null && arguments.Count > 0)
            {
                // LoadArguments reads the arguments from connector.ArgumentLines, so they are stored
                // there before the call.
                connector.ArgumentLines = arguments;
                LoadArguments();
            }
        }

        /// <summary>
        /// Builds the controls and calls Close straight away, without loading report types or
        /// accounts.
        /// </summary>
        internal Aeqb6g8v()
        {
            InitializeComponent();
            Close();
        }

        /// <summary>
        /// After a successful Finish this is the built argument list; after LoadArguments alone it
        /// is the empty list that LoadArguments leaves behind.
        /// </summary>
        internal List<string> GetFunction()
        {
            return connector.ArgumentLines;
        }

        /// <summary>
        /// Removes every page from tc and adds back only tp with a blank caption, so just one
        /// options page is ever visible. Removed pages stay alive through reportTypes and can be
        /// shown again later.
        /// </summary>
        private void tab(TabControl tc, TabPage tp)
        {
            for (int i = tc.TabPages.Count - 1; i >= 0; i--)
                tc.TabPages.RemoveAt(i);

            tc.Controls.Add(tp);
            tp.Text = "";
        }

        /// <summary>
        /// Dispatches on the sender's Tag string. Cancel closes the form (button6 also carries
        /// DialogResult.Cancel); Help opens the help page; Forward only clears selectedReportType;
        /// any tag starting with Page, or Finish (the OK button, which is also the AcceptButton for
        /// Enter), goes to Finish.
        /// </summary>
        private void button_Click(object sender, EventArgs e)
        {
            string tag = ((Control)sender).Tag.ToString();
            if (tag.Equals("Cancel"))
            {
                Close();
                return;
            }
            if (tag.Equals("Help"))
            {
                string url = "campaign-reports";
                raldaDex.OpenUrl("https://help.priritia.com/function/" + url + raldaDex.Aevjqx);
                return;
            }
            if (tag.Equals("Forward"))
            {
                selectedReportType = "";
                return;
            }
            if (tag.StartsWith("Page") || tag.Equals("Finish"))
            {
                Finish(tag);
            }
        }

        /// <summary>
        /// Each report type maps to its radio button, its options page and a list of entries. Each
        /// entry pairs a setting key with the control that holds its value and, for the start
        /// options, a list of the checkBoxStart checkbox and the matching radio button that go with
        /// that key.
        /// </summary>
        private void InitReportTypes()
        {
            // key is reportType in string
            // value is a KeyValuePair in the form of Connection String Option key and the corresponding type for form control

            // ReportType : Identifier (one of the following summary, bounces, clicks, forwards, opens, sends, unsubscribes)
            List<Ae8xY6gg> ls = new List<Ae8xY6gg>();
            // The summary page reads its campaign id from textBox3 under the key link_id.
            ls.Add(new("link_id", null, textBox3));
            reportTypes.Add("summary", new(radioButton1, opt1, ls));

            // ReportType : created_since  (one of created_since or start)
            ls = new List<Ae8xY6gg>();
            // This one list object and the opt3 page are shared by bounces, clicks, forwards,
            // opens, sends and unsubscribes, so a change to any entry here affects all six report
            // types.
            ls.Add(new("link_id", null, textBox2));
            // created_since and start use the same date picker and the same checkbox/radio pair.
            ls.Add(new("created_since", new List<object>() { checkBoxStart, radioButtonStartDate }, dateTimePickerStart));
            ls.Add(new("start", new List<object>() { checkBoxStart, radioButtonStartDate }, dateTimePickerStart));
            ls.Add(new("start_at", new List<object>() { checkBoxStart, radioButtonStartAt }, comboBoxStart));
            ls.Add(new("start_value", new List<object>() { checkBoxStart, radioButtonStartValue }, textBoxStartValue));
            ls.Add(new("duration", new List<object>() { checkBoxStart, radioButtonDuration }, textBoxDuration));
            ls.Add(new("duration_unit", new List<object>() { checkBoxStart, radioButtonDuration }, comboBoxDuration));

            // ReportType : limit
            ls.Add(new("limit", null, textBox1));

            // It is not required to set the value for Label, Group panel, and Button Browse

            reportTypes.Add("bounces", new(radioButton2, opt3, ls));
            reportTypes.Add("clicks", new(radioButton3, opt3, ls));
            reportTypes.Add("forwards", new(radioButton4, opt3, ls));
            reportTypes.Add("opens", new(radioButton5, opt3, ls));
            reportTypes.Add("sends", new(radioButton6, opt3, ls));
            reportTypes.Add("unsubscribes", new(radioButton7, opt3, ls));

            // ReportType : activityid
            ls = new List<Ae8xY6gg>();
            // click-linkid gets its own list: the same keys as the shared list plus activityid,
            // which is read from textBox4, a box shown only for this report type.
            ls.Add(new("link_id", null, textBox2));
            ls.Add(new("activityid", null, textBox4));
            ls.Add(new("created_since", new List<object>() { checkBoxStart, radioButtonStartDate }, dateTimePickerStart));
            ls.Add(new("start", new List<object>() { checkBoxStart, radioButtonStartDate }, dateTimePickerStart));
            ls.Add(new("start_at", new List<object>() { checkBoxStart, radioButtonStartAt }, comboBoxStart));
            ls.Add(new("start_value", new List<object>() { checkBoxStart, radioButtonStartValue }, textBoxStartValue));
            ls.Add(new("duration", new List<object>() { checkBoxStart, radioButtonDuration }, textBoxDuration));
            ls.Add(new("duration_unit", new List<object>() { checkBoxStart, radioButtonDuration }, comboBoxDuration));
            ls.Add(new("limit", null, textBox1));
            reportTypes.Add("click-linkid", new(radioButton8, opt3, ls));
        }

        /// <summary>
        /// Builds the argument list in a fixed order. It starts with "CampaignReports", then the
        /// account, then "/" plus the report type, then whatever AddArgument appends per argument,
        /// and ends with "#Defaults".
        /// </summary>
        private void Finish(string tag)
        {
            // A fresh list replaces whatever was there, including the partial list left by an
            // earlier failed attempt.
            connector.ArgumentLines = new();
            connector.ArgumentLines.Add("CampaignReports");

            // A typed account (a range name or a cell reference) is written as the key line
            // account_id followed by its value; a combo selection adds only the value line. For
            // example, with the combo showing Acct and the summary report checked, the list
            // becomes CampaignReports, =Acct, /summary, then the lines that AddArgument adds, then
            // #Defaults.
            if(!string.IsNullOrEmpty(textBox5.Text))
            {
                connector.ArgumentLines.Add("account_id");
                connector.ArgumentLines.Add("=" + textBox5.Text);
            }
            else
            {
                connector.ArgumentLines.Add("=" + comboAccounts.Text);
            }

            // All eight report radio buttons sit on tabPage3, so at most one is checked; the break
            // stops at the first match. If none is checked, no slash line is written and only the
            // account and #Defaults follow the header.
            foreach (string reportType in reportTypes.Keys)
            {
                AeKW5vb option = reportTypes[reportType];
                if (option.AeXKVX.Checked)
                {
                    connector.ArgumentLines.Add("/" + reportType);
                    foreach (Ae8xY6gg argument in option.Aexy5y3k)
                    {
                        string key = argument.AexQ1yJ;
                        object o = argument.AeJg8qB;
                        object control = argument.AeXQYq;
                        if (!connector.AddArgument(key, o, control))
                        {
                            raldaDex.Ae5vj1jK.Ae6jWK6x("Cannot process the argument for " + key);
                            // Returning here skips setting DialogResult, so the dialog stays open.
                            // The partly built list is left in ArgumentLines.
                            return;
                        }
                    }
                    break;
                }
            }

            connector.ArgumentLines.Add("#Defaults");
            DialogResult = DialogResult.OK;
        }

        private void LoadArguments()
        {
            // Runs on the connector before any lines are parsed.
            connector.Aeqwb2x();

            foreach (string o in connector.ArgumentLines)
            {
                // Only lines that start with the prefix are read. The key is the text between the
                // prefix and the first separator, and the value starts one character past the
                // separator's position.
                if (o.StartsWith(raldaDex.g[173]))
                {
                    string keyAndValue = o.Substring(raldaDex.g[173].Length);
                    string key = keyAndValue.Substring(0, keyAndValue.IndexOf(raldaDex.g[174]));
                    string value = keyAndValue.Substring(keyAndValue.IndexOf(raldaDex.g[174]) + 1);
                    // Repeated keys accumulate. Values 1, 2 and 3 for the same key are stored
                    // first as the string 1, then as the list [1, 2], then as [1, 2, 3]. The list
                    // is copied before appending and the entry is replaced.
                    if (Connector.Pane.StepSettings.ContainsKey(key))
                    {
                        Object existing = Connector.Pane.StepSettings[key];
                        if (existing.GetType() == typeof(string))
                        {
                            List<string> values = new List<string>();
                            values.Add((string)existing);
                            values.Add(value);
                            Connector.Pane.StepSettings.Remove(key);
                            Connector.Pane.StepSettings.Add(key, values);
                        }
                        else if (existing.GetType() == typeof(List<string>))
                        {
                            List<string> values = new((List<string>)existing);
                            values.Add(value);
                            Connector.Pane.StepSettings.Remove(key);
                            Connector.Pane.StepSettings.Add(key, values);
                        }
                    }
                    else
                    {
                        Connector.Pane.StepSettings.Add(key, value);
                    }
                }
            }

            // if reportType exists, assign value, else default summary is returned
            string reportType = connector.GetSetting("reportType");
            // If the report type is missing or unknown, the summary radio and page set in the
            // constructor stay as they are.
            if (reportTypes.ContainsKey(reportType))
            {
                AeKW5vb option = reportTypes[reportType];

                option.AeXKVX.Checked = true;
                tab(tabControl2, option.AebQ7x9y);

                foreach (Ae8xY6gg argument in option.Aexy5y3k)
                {
                    string key = argument.AexQ1yJ;
                    Object o = argument.AeJg8qB;
                    Object control = argument.AeXQYq;

                    // Called to validate values and assign them to forms
                    connector.Ae4v8kQk(key, o, control);
                }
            }

            // For Account Id, use AccountCombo List, or Type source via account_id
            if (connector.HasSetting(raldaDex.g[581]))
            {
                // Both branches read the same setting; the presence check only decides the
                // destination. Filling textBox5 also disables the combo through
                // textBox5_TextChanged.
                textBox5.Text = connector.GetSetting(raldaDex.g[580]);
            }
            else
            {
                comboAccounts.Text = connector.GetSetting(raldaDex.g[580]);
            }

            // Keep an empty list rather than null so the wizard pages need no null checks
            connector.ArgumentLines = new();
        }


        /// <summary>
        /// Leaves the combo empty, with no selection, when there are no accounts. Otherwise item 0
        /// is a blank entry and the default selection is index 1, the first account. A name
        /// starting with an asterisk is added without it and becomes the selection, and the last
        /// such name wins. For example, a, *b, c gives items blank, a, b, c with index 2 selected.
        /// </summary>
        private void FillAccounts(List<string> accounts)
        {
            comboAccounts.Items.Clear();
            if (accounts.Count > 0)
            {
                accounts.Sort();
                comboAccounts.Items.Add("");   // Just in case users want to cancel the selection
                int selectedIndex = 1;
                foreach (string o in accounts)
                {
                    // The current account selected on CC website, or Active Account on AE website.
                    if (o.StartsWith('*'))
                    {
                        comboAccounts.Items.Add(o.Substring(1));
                        selectedIndex = comboAccounts.Items.Count - 1;
                    }
                    else
                    {
                        comboAccounts.Items.Add(o);
                    }
                }

                if (accounts.Count > 0)
                {
                    comboAccounts.SelectedIndex = selectedIndex;
                }
            }
        }
        
        /// <summary>
        /// The button is disabled while the modal picker is open and enabled again afterwards. A
        /// typed account in textBox5 takes precedence over the combo and is passed with isRange set
        /// to true.
        /// </summary>
        private void buttonBrowse_Click (object sender, EventArgs e)
        {
            ((Button)sender).Enabled = false;

            bool isRange = false;
            string account = raldaDex.g[182];
            if(!string.IsNullOrEmpty(textBox5.Text))
            {
                isRange = true;
                account = textBox5.Text;
            }
            else
            {
                account = comboAccounts.Text;
            }

            Ae5jGbZ browser = new(connector, account, isRange);
            browser.ShowDialog();
            if (browser.DialogResult == DialogResult.OK)
            {
                string selectedId = browser.SelectedId();
                if (!string.IsNullOrEmpty(selectedId) && sender.GetType() == typeof(TextBox))
                {
                    ((TextBox)sender).Text = selectedId;
                }
                else if (sender is Button)
                {
                    // On OK the picked id goes into the control named by the clicked button's Tag,
                    // searched across all nested controls; for example, button2 targets textBox3
                    // and button1 targets textBox2.
                    string target = ((Button)sender).Tag.ToString();
                    Controls.Find(target, true)[0].Text = selectedId;
                }
            }

            ((Button)sender).Enabled = true;
        }

        private void radioButtonReport_CheckedChanged (object sender, EventArgs e)
        {
            // CheckedChanged fires for the button being unchecked as well, so only the newly
            // checked one is handled. It shows that type's page and records its key.
            if (sender.GetType() == typeof(RadioButton) && ((RadioButton)sender).Checked)
            {
                foreach (string reportType in reportTypes.Keys)
                {
                    AeKW5vb option = reportTypes[reportType];
                    if ((RadioButton)sender == option.AeXKVX)
                    {
                        tab(tabControl2, option.AebQ7x9y);
                        selectedReportType = reportType;
                        break;
                    }
                }

                // The click-linkid choice reveals the extra textBox4 input and its label and swaps
                // the hint text. Every other report type hides them again.
                if ((RadioButton)sender == radioButton8)
                {
                    label15.Visible = true;
                    textBox4.Visible = true;
                    label18.Text = "activityid and/or link_id are required" + Environment.NewLine
                                   + "for click-linkid report";
                }
                else
                {
                    label15.Visible = false;
                    textBox4.Visible = false;
                    label18.Text = "One of created_since or start is required\r\nEnter 0 for limit to return all records.";
                }
            }
        }

        /// <summary>
        /// Editing any start input selects its matching radio button and ticks checkBoxStart, so a
        /// changed value is the one that counts. The designer sets the default values before it
        /// attaches these handlers, so those defaults do not tick the box; any later change of
        /// value does.
        /// </summary>
        private void dateTimePickerStart_ValueChanged(object sender, EventArgs e)
        {
            radioButtonStartDate.Checked = true;
            checkBoxStart.Checked = true;
        }

        private void comboBoxStart_SelectedIndexChanged(object sender, EventArgs e)
        {
            radioButtonStartAt.Checked = true;
            checkBoxStart.Checked = true;
        }

        private void comboBoxDuration_SelectedIndexChanged(object sender, EventArgs e)
        {
            radioButtonDuration.Checked = true;
            checkBoxStart.Checked = true;
        }

        private void textBoxStartValue_TextChanged(object sender, EventArgs e)
        {
            radioButtonStartValue.Checked = true;
            checkBoxStart.Checked = true;
        }

        private void textBoxDuration_TextChanged(object sender, EventArgs e)
        {
            radioButtonDuration.Checked = true;
            checkBoxStart.Checked = true;
        }

        /// <summary>
        /// Shows Excel's InputBox with type 8, which returns a Range, and writes a sheet-qualified
        /// reference of its top-left cell into the text box named by the button's Tag.
        /// </summary>
        private void buttonSelectCell_Click(object sender, EventArgs e)
        {
            Microsoft.Office.Interop.Excel.Application excelApp = (Microsoft.Office.Interop.Excel.Application)ExcelDnaUtil.Application;
            Excel.Workbook workbook = excelApp.ActiveWorkbook;

            string prompt = "Select a cell";
            string title = "Range Selection";

            Point location = this.Location;
            // The dialog is moved far off screen while the prompt is open, and the finally block
            // restores its position even if the prompt throws.
            this.Location = new Point(-20000, -20000);

            string address = string.Empty;
            Microsoft.Office.Interop.Excel.Range range = null;
            try
            {
                range = excelApp.InputBox(prompt, title,
                                      Type.Missing, Type.Missing, Type.Missing,
                                      Type.Missing, Type.Missing, 8) as Microsoft.Office.Interop.Excel.Range;
                if (range != null)
                {
                    // The default is the relative address without $ to indicate absolute address.
                    address = range.get_Address(false, false, Excel.XlReferenceStyle.xlA1);
                    // A multi-cell selection is cut to its first cell, so B3:D5 becomes B3 and the
                    // text becomes 'Sheet1'!B3 for a sheet named Sheet1.
                    if (address.Contains(":"))
                    {
                        address = address.Substring(0, address.IndexOf(":"));
                    }

                    // Write the sheet-qualified cell reference into the text box named by the button's tag
                    if (sender is Button)
                    {
                        string target = ((Button)sender).Tag.ToString();
                        Controls.Find(target, true)[0].Text = "'" + range.Worksheet.Name + "'!" + address;
                    }
                }
            }
            catch
            {
                // Cancel button is clicked
            }
            finally
            {
                this.Location = location;
            }

            try
            {
                // Reactivates the workbook that was active when the button was clicked; any
                // failure here is ignored.
                workbook.Activate();
            }
            catch
            {
            }
        }

        /// <summary>
        /// While an account is typed into textBox5 the combo is disabled; clearing the text enables
        /// it again. Finish and the picker also read textBox5 before the combo.
        /// </summary>
        private void textBox5_TextChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(textBox5.Text))
            {
                comboAccounts.Enabled = true;
            }
            else
            {
                comboAccounts.Enabled = false;
            }
        }

        /// <summary>
        /// These four handlers tick checkBoxStart whenever their radio button becomes checked;
        /// unchecking one leaves the box as it is.
        /// </summary>
        private void radioButtonStartDate_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonStartDate.Checked)
            {
                checkBoxStart.Checked = true;
            }
        }

        private void radioButtonStartAt_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonStartAt.Checked)
            {
                checkBoxStart.Checked = true;
            }
        }

        private void radioButtonStartValue_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonStartValue.Checked)
            {
                checkBoxStart.Checked = true;
            }
        }

        private void radioButtonDuration_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonDuration.Checked)
            {
                checkBoxStart.Checked = true;
            }
        }

        /// <summary>
        /// Disposes the designer container when one exists, then runs the base Form cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both options pages are added here, but the tab method later leaves only one of them on
        /// tabControl2. The button Tags name the text boxes that the picker and cell-selection
        /// handlers write into.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Aeqb6g8v));
            tabControl1 = new TabControl();
            tabPage3 = new TabPage();
            label6 = new Label();
            label20 = new Label();
            button15 = new Button();
            textBox5 = new TextBox();
            label38 = new Label();
            comboAccounts = new ComboBox();
            radioButton8 = new RadioButton();
            radioButton7 = new RadioButton();
            radioButton6 = new RadioButton();
            radioButton5 = new RadioButton();
            radioButton4 = new RadioButton();
            radioButton3 = new RadioButton();
            radioButton2 = new RadioButton();
            radioButton1 = new RadioButton();
            tabControl2 = new TabControl();
            opt1 = new TabPage();
            button7 = new Button();
            label7 = new Label();
            label16 = new Label();
            button2 = new Button();
            label8 = new Label();
            textBox3 = new TextBox();
            opt3 = new TabPage();
            label1 = new Label();
            button3 = new Button();
            groupBoxStart = new GroupBox();
            radioButtonDuration = new RadioButton();
            buttonStart = new Button();
            radioButtonStartValue = new RadioButton();
            radioButtonStartAt = new RadioButton();
            checkBoxStart = new CheckBox();
            radioButtonStartDate = new RadioButton();
            comboBoxStart = new ComboBox();
            comboBoxDuration = new ComboBox();
            textBoxDuration = new TextBox();
            textBoxStartValue = new TextBox();
            dateTimePickerStart = new DateTimePicker();
            label10 = new Label();
            label18 = new Label();
            label15 = new Label();
            textBox4 = new TextBox();
            label2 = new Label();
            textBox1 = new TextBox();
            button1 = new Button();
            label14 = new Label();
            textBox2 = new TextBox();
            panel2 = new Panel();
            label4 = new Label();
            label5 = new Label();
            button4 = new Button();
            button5 = new Button();
            button6 = new Button();
            tabControl1.SuspendLayout();
            tabPage3.SuspendLayout();
            tabControl2.SuspendLayout();
            opt1.SuspendLayout();
            opt3.SuspendLayout();
            groupBoxStart.SuspendLayout();
            panel2.SuspendLayout();
            SuspendLayout();
            // 
            // tabControl1
            // 
            tabControl1.Alignment = TabAlignment.Bottom;
            tabControl1.Controls.Add(tabPage3);
            tabControl1.Dock = DockStyle.Top;
            tabControl1.Location = new Point(0, 0);
            tabControl1.Multiline = true;
            tabControl1.Name = "tabControl1";
            tabControl1.SelectedIndex = 0;
            tabControl1.Size = new Size(784, 544);
            tabControl1.TabIndex = 2;
            // 
            // tabPage3
            // 
            tabPage3.Controls.Add(label6);
            tabPage3.Controls.Add(label20);
            tabPage3.Controls.Add(button15);
            tabPage3.Controls.Add(textBox5);
            tabPage3.Controls.Add(label38);
            tabPage3.Controls.Add(comboAccounts);
            tabPage3.Controls.Add(radioButton8);
            tabPage3.Controls.Add(radioButton7);
            tabPage3.Controls.Add(radioButton6);
            tabPage3.Controls.Add(radioButton5);
            tabPage3.Controls.Add(radioButton4);
            tabPage3.Controls.Add(radioButton3);
            tabPage3.Controls.Add(radioButton2);
            tabPage3.Controls.Add(radioButton1);
            tabPage3.Controls.Add(tabControl2);
            tabPage3.Controls.Add(panel2);
            tabPage3.Controls.Add(button4);
            tabPage3.Controls.Add(button5);
            tabPage3.Controls.Add(button6);
            tabPage3.Location = new Point(4, 4);
            tabPage3.Name = "tabPage3";
            tabPage3.Padding = new Padding(3);
            tabPage3.Size = new Size(776, 518);
            tabPage3.TabIndex = 101;
            tabPage3.Text = "tabPage3";
            tabPage3.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            label6.BackColor = Color.Transparent;
            label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label6.ForeColor = Color.ForestGreen;
            label6.Location = new Point(386, 74);
            label6.Margin = new Padding(20, 10, 20, 0);
            label6.Name = "label6";
            label6.Size = new Size(361, 59);
            label6.TabIndex = 304;
            label6.Text = "Select an Account, use an PririTia [range name], \r\nor click the button to use a value in a worksheet cell.";
            // 
            // label20
            // 
            label20.AutoSize = true;
            label20.BackColor = Color.Transparent;
            label20.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label20.ForeColor = Color.ForestGreen;
            label20.Location = new Point(29, 102);
            label20.Margin = new Padding(20, 10, 20, 0);
            label20.Name = "label20";
            label20.Size = new Size(114, 15);
            label20.TabIndex = 303;
            label20.Text = "Select above or use";
            // 
            // button15
            // 
            button15.BackgroundImageLayout = ImageLayout.Center;
            button15.Image = global::PririTia.Properties.Resources.top_left_expand_icon_16;
            button15.Location = new Point(334, 97);
            button15.Margin = new Padding(0);
            button15.Name = "button15";
            button15.Size = new Size(24, 24);
            button15.TabIndex = 301;
            button15.Tag = "textBox5";
            button15.UseVisualStyleBackColor = true;
            button15.Click += new EventHandler(buttonSelectCell_Click);
            // 
            // textBox5
            // 
            textBox5.Location = new Point(152, 99);
            textBox5.Name = "textBox5";
            textBox5.Size = new Size(179, 20);
            textBox5.TabIndex = 300;
            textBox5.TextChanged += new EventHandler(textBox5_TextChanged);
            // 
            // label38
            // 
            label38.AutoSize = true;
            label38.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label38.ForeColor = Color.Black;
            label38.Location = new Point(83, 74);
            label38.Name = "label38";
            label38.Size = new Size(57, 15);
            label38.TabIndex = 253;
            label38.Text = "Account";
            // 
            // comboAccounts
            // 
            comboAccounts.FormattingEnabled = true;
            comboAccounts.Location = new Point(152, 71);
            comboAccounts.Name = "comboAccounts";
            comboAccounts.Size = new Size(206, 21);
            comboAccounts.TabIndex = 252;
            // 
            // radioButton8
            // 
            radioButton8.AutoSize = true;
            radioButton8.ForeColor = Color.Black;
            radioButton8.Location = new Point(249, 159);
            radioButton8.Name = "radioButton8";
            radioButton8.Size = new Size(74, 17);
            radioButton8.TabIndex = 251;
            radioButton8.TabStop = true;
            radioButton8.Text = "click-linkid";
            radioButton8.UseVisualStyleBackColor = true;
            radioButton8.CheckedChanged += new EventHandler(radioButtonReport_CheckedChanged);
            // 
            // radioButton7
            // 
            radioButton7.AutoSize = true;
            radioButton7.ForeColor = Color.Black;
            radioButton7.Location = new Point(610, 159);
            radioButton7.Name = "radioButton7";
            radioButton7.Size = new Size(87, 17);
            radioButton7.TabIndex = 250;
            radioButton7.TabStop = true;
            radioButton7.Text = "unsubscribes";
            radioButton7.UseVisualStyleBackColor = true;
            radioButton7.CheckedChanged += new EventHandler(radioButtonReport_CheckedChanged);
            // 
            // radioButton6
            // 
            radioButton6.AutoSize = true;
            radioButton6.ForeColor = Color.Black;
            radioButton6.Location = new Point(610, 134);
            radioButton6.Name = "radioButton6";
            radioButton6.Size = new Size(53, 17);
            radioButton6.TabIndex = 249;
            radioButton6.TabStop = true;
            radioButton6.Text = "sends";
            radioButton6.UseVisualStyleBackColor = true;
            radioButton6.CheckedChanged += new EventHandler(radioButtonReport_CheckedChanged);
            // 
            // radioButton5
            // 
            radioButton5.AutoSize = true;
            radioButton5.ForeColor = Color.Black;
            radioButton5.Location = new Point(441, 159);
            radioButton5.Name = "radioButton5";
            radioButton5.Size = new Size(54, 17);
            radioButton5.TabIndex = 248;
            radioButton5.TabStop = true;
            radioButton5.Text = "opens";
            radioButton5.UseVisualStyleBackColor = true;
            radioButton5.CheckedChanged += new EventHandler(radioButtonReport_CheckedChanged);
            // 
            // radioButton4
            // 
            radioButton4.AutoSize = true;
            radioButton4.ForeColor = Color.Black;
            radioButton4.Location = new Point(441, 134);
            radioButton4.Name = "radioButton4";
            radioButton4.Size = new Size(65, 17);
            radioButton4.TabIndex = 247;
            radioButton4.TabStop = true;
            radioButton4.Text = "forwards";
            radioButton4.UseVisualStyleBackColor = true;
            radioButton4.CheckedChanged += new EventHandler(radioButtonReport_CheckedChanged);
            // 
            // radioButton3
            // 
            radioButton3.AutoSize = true;
            radioButton3.ForeColor = Color.Black;
            radioButton3.Location = new Point(249, 134);
            radioButton3.Name = "radioButton3";
            radioButton3.Size = new Size(52, 17);
            radioButton3.TabIndex = 246;
            radioButton3.TabStop = true;
            radioButton3.Text = "clicks";
            radioButton3.UseVisualStyleBackColor = true;
            radioButton3.CheckedChanged += new EventHandler(radioButtonReport_CheckedChanged);
            // 
            // radioButton2
            // 
            radioButton2.AutoSize = true;
            radioButton2.ForeColor = Color.Black;
            radioButton2.Location = new Point(67, 159);
            radioButton2.Name = "radioButton2";
            radioButton2.Size = new Size(66, 17);
            radioButton2.TabIndex = 245;
            radioButton2.TabStop = true;
            radioButton2.Text = "bounces";
            radioButton2.UseVisualStyleBackColor = true;
            radioButton2.CheckedChanged += new EventHandler(radioButtonReport_CheckedChanged);
            // 
            // radioButton1
            // 
            radioButton1.AutoSize = true;
            radioButton1.ForeColor = Color.Black;
            radioButton1.Location = new Point(67, 134);
            radioButton1.Name = "radioButton1";
            radioButton1.Size = new Size(66, 17);
            radioButton1.TabIndex = 244;
            radioButton1.TabStop = true;
            radioButton1.Text = "summary";
            radioButton1.UseVisualStyleBackColor = true;
            radioButton1.CheckedChanged += new EventHandler(radioButtonReport_CheckedChanged);
            // 
            // tabControl2
            // 
            tabControl2.Alignment = TabAlignment.Bottom;
            tabControl2.Controls.Add(opt1);
            tabControl2.Controls.Add(opt3);
            tabControl2.ItemSize = new Size(20, 20);
            tabControl2.Location = new Point(28, 195);
            tabControl2.Multiline = true;
            tabControl2.Name = "tabControl2";
            tabControl2.Padding = new Point(0, 0);
            tabControl2.SelectedIndex = 0;
            tabControl2.Size = new Size(723, 286);
            tabControl2.TabIndex = 196;
            // 
            // opt1
            // 
            opt1.Controls.Add(button7);
            opt1.Controls.Add(label7);
            opt1.Controls.Add(label16);
            opt1.Controls.Add(button2);
            opt1.Controls.Add(label8);
            opt1.Controls.Add(textBox3);
            opt1.ForeColor = Color.Black;
            opt1.Location = new Point(4, 4);
            opt1.Name = "opt1";
            opt1.Padding = new Padding(3);
            opt1.Size = new Size(715, 258);
            opt1.TabIndex = 0;
            opt1.Text = "1";
            opt1.UseVisualStyleBackColor = true;
            // 
            // button7
            // 
            button7.BackgroundImageLayout = ImageLayout.Center;
            button7.Image = global::PririTia.Properties.Resources.top_left_expand_icon_16;
            button7.Location = new Point(280, 26);
            button7.Margin = new Padding(0);
            button7.Name = "button7";
            button7.Size = new Size(24, 24);
            button7.TabIndex = 333;
            button7.Tag = "textBox3";
            button7.UseVisualStyleBackColor = true;
            button7.Click += new EventHandler(buttonSelectCell_Click);
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.BackColor = Color.Transparent;
            label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label7.ForeColor = Color.ForestGreen;
            label7.Location = new Point(334, 31);
            label7.Margin = new Padding(20, 10, 20, 0);
            label7.Name = "label7";
            label7.Size = new Size(212, 15);
            label7.TabIndex = 181;
            label7.Text = "Enter * for most recent sent campaign";
            // 
            // label16
            // 
            label16.BackColor = Color.Transparent;
            label16.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label16.ForeColor = Color.ForestGreen;
            label16.Location = new Point(32, 171);
            label16.Margin = new Padding(20, 10, 20, 0);
            label16.Name = "label16";
            label16.Size = new Size(644, 71);
            label16.TabIndex = 179;
            label16.Text = resources.GetString("label16.Text");
            // 
            // button2
            // 
            button2.FlatStyle = FlatStyle.Flat;
            button2.ForeColor = Color.Transparent;
            button2.Image = global::PririTia.Properties.Resources.export_icon_16;
            button2.Location = new Point(307, 26);
            button2.Name = "button2";
            button2.Size = new Size(21, 21);
            button2.TabIndex = 17;
            button2.Tag = "textBox3";
            button2.UseVisualStyleBackColor = true;
            button2.Click += new EventHandler(buttonBrowse_Click);
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.ForeColor = Color.Black;
            label8.Location = new Point(32, 31);
            label8.Name = "label8";
            label8.Size = new Size(64, 13);
            label8.TabIndex = 16;
            label8.Text = "campaign id";
            // 
            // textBox3
            // 
            textBox3.Location = new Point(127, 28);
            textBox3.Name = "textBox3";
            textBox3.Size = new Size(150, 20);
            textBox3.TabIndex = 15;
            // 
            // opt3
            // 
            opt3.Controls.Add(label1);
            opt3.Controls.Add(button3);
            opt3.Controls.Add(groupBoxStart);
            opt3.Controls.Add(label10);
            opt3.Controls.Add(label18);
            opt3.Controls.Add(label15);
            opt3.Controls.Add(textBox4);
            opt3.Controls.Add(label2);
            opt3.Controls.Add(textBox1);
            opt3.Controls.Add(button1);
            opt3.Controls.Add(label14);
            opt3.Controls.Add(textBox2);
            opt3.Location = new Point(4, 4);
            opt3.Name = "opt3";
            opt3.Padding = new Padding(3);
            opt3.Size = new Size(715, 258);
            opt3.TabIndex = 2;
            opt3.Text = "3";
            opt3.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.ForeColor = Color.Black;
            label1.Location = new Point(32, 85);
            label1.Name = "label1";
            label1.Size = new Size(24, 13);
            label1.TabIndex = 333;
            label1.Text = "limit";
            // 
            // button3
            // 
            button3.BackgroundImageLayout = ImageLayout.Center;
            button3.Image = global::PririTia.Properties.Resources.top_left_expand_icon_16;
            button3.Location = new Point(280, 26);
            button3.Margin = new Padding(0);
            button3.Name = "button3";
            button3.Size = new Size(24, 24);
            button3.TabIndex = 332;
            button3.Tag = "textBox2";
            button3.UseVisualStyleBackColor = true;
            button3.Click += new EventHandler(buttonSelectCell_Click);
            // 
            // groupBoxStart
            // 
            groupBoxStart.Controls.Add(radioButtonDuration);
            groupBoxStart.Controls.Add(buttonStart);
            groupBoxStart.Controls.Add(radioButtonStartValue);
            groupBoxStart.Controls.Add(radioButtonStartAt);
            groupBoxStart.Controls.Add(checkBoxStart);
            groupBoxStart.Controls.Add(radioButtonStartDate);
            groupBoxStart.Controls.Add(comboBoxStart);
            groupBoxStart.Controls.Add(comboBoxDuration);
            groupBoxStart.Controls.Add(textBoxDuration);
            groupBoxStart.Controls.Add(textBoxStartValue);
            groupBoxStart.Controls.Add(dateTimePickerStart);
            groupBoxStart.Location = new Point(35, 109);
            groupBoxStart.Name = "groupBoxStart";
            groupBoxStart.Size = new Size(415, 117);
            groupBoxStart.TabIndex = 332;
            groupBoxStart.TabStop = false;
            groupBoxStart.Text = "created_since";
            // 
            // radioButtonDuration
            // 
            radioButtonDuration.AutoSize = true;
            radioButtonDuration.ForeColor = Color.Black;
            radioButtonDuration.Location = new Point(67, 81);
            radioButtonDuration.Name = "radioButtonDuration";
            radioButtonDuration.Size = new Size(63, 17);
            radioButtonDuration.TabIndex = 331;
            radioButtonDuration.Text = "duration";
            radioButtonDuration.UseVisualStyleBackColor = true;
            radioButtonDuration.CheckedChanged += new EventHandler(radioButtonDuration_CheckedChanged);
            // 
            // buttonStart
            // 
            buttonStart.BackgroundImageLayout = ImageLayout.Center;
            buttonStart.Image = global::PririTia.Properties.Resources.top_left_expand_icon_16;
            buttonStart.Location = new Point(381, 40);
            buttonStart.Margin = new Padding(0);
            buttonStart.Name = "buttonStart";
            buttonStart.Size = new Size(24, 24);
            buttonStart.TabIndex = 171;
            buttonStart.Tag = "textBoxStartValue";
            buttonStart.UseVisualStyleBackColor = true;
            buttonStart.Click += new EventHandler(buttonSelectCell_Click);
            // 
            // radioButtonStartValue
            // 
            radioButtonStartValue.AutoSize = true;
            radioButtonStartValue.ForeColor = Color.Black;
            radioButtonStartValue.Location = new Point(300, 19);
            radioButtonStartValue.Name = "radioButtonStartValue";
            radioButtonStartValue.Size = new Size(80, 17);
            radioButtonStartValue.TabIndex = 170;
            radioButtonStartValue.Text = "start (value)";
            radioButtonStartValue.UseVisualStyleBackColor = true;
            radioButtonStartValue.CheckedChanged += new EventHandler(radioButtonStartValue_CheckedChanged);
            // 
            // radioButtonStartAt
            // 
            radioButtonStartAt.AutoSize = true;
            radioButtonStartAt.ForeColor = Color.Black;
            radioButtonStartAt.Location = new Point(182, 19);
            radioButtonStartAt.Name = "radioButtonStartAt";
            radioButtonStartAt.Size = new Size(57, 17);
            radioButtonStartAt.TabIndex = 169;
            radioButtonStartAt.Text = "start of";
            radioButtonStartAt.UseVisualStyleBackColor = true;
            radioButtonStartAt.CheckedChanged += new EventHandler(radioButtonStartAt_CheckedChanged);
            // 
            // checkBoxStart
            // 
            checkBoxStart.AutoSize = true;
            checkBoxStart.ForeColor = Color.Black;
            checkBoxStart.Location = new Point(6, 20);
            checkBoxStart.Name = "checkBoxStart";
            checkBoxStart.Size = new Size(51, 17);
            checkBoxStart.TabIndex = 330;
            checkBoxStart.Text = "since";
            checkBoxStart.UseVisualStyleBackColor = true;
            // 
            // radioButtonStartDate
            // 
            radioButtonStartDate.AutoSize = true;
            radioButtonStartDate.Checked = true;
            radioButtonStartDate.ForeColor = Color.Black;
            radioButtonStartDate.Location = new Point(67, 19);
            radioButtonStartDate.Name = "radioButtonStartDate";
            radioButtonStartDate.Size = new Size(69, 17);
            radioButtonStartDate.TabIndex = 168;
            radioButtonStartDate.TabStop = true;
            radioButtonStartDate.Text = "start date";
            radioButtonStartDate.UseVisualStyleBackColor = true;
            radioButtonStartDate.CheckedChanged += new EventHandler(radioButtonStartDate_CheckedChanged);
            // 
            // comboBoxStart
            // 
            comboBoxStart.FormattingEnabled = true;
            comboBoxStart.Items.AddRange(new object[] {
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
            comboBoxStart.Location = new Point(182, 42);
            comboBoxStart.Name = "comboBoxStart";
            comboBoxStart.Size = new Size(109, 21);
            comboBoxStart.TabIndex = 79;
            comboBoxStart.Text = "This Month";
            comboBoxStart.SelectedIndexChanged += new EventHandler(comboBoxStart_SelectedIndexChanged);
            // 
            // comboBoxDuration
            // 
            comboBoxDuration.FormattingEnabled = true;
            comboBoxDuration.Items.AddRange(new object[] {
            "days",
            "weeks",
            "months",
            "quarters",
            "years"});
            comboBoxDuration.Location = new Point(258, 80);
            comboBoxDuration.Name = "comboBoxDuration";
            comboBoxDuration.Size = new Size(105, 21);
            comboBoxDuration.TabIndex = 328;
            comboBoxDuration.Text = "months";
            comboBoxDuration.SelectedIndexChanged += new EventHandler(comboBoxDuration_SelectedIndexChanged);
            // 
            // textBoxDuration
            // 
            textBoxDuration.Location = new Point(143, 80);
            textBoxDuration.Name = "textBoxDuration";
            textBoxDuration.Size = new Size(109, 20);
            textBoxDuration.TabIndex = 327;
            textBoxDuration.Text = "1";
            textBoxDuration.TextChanged += new EventHandler(textBoxDuration_TextChanged);
            // 
            // textBoxStartValue
            // 
            textBoxStartValue.Location = new Point(297, 42);
            textBoxStartValue.Name = "textBoxStartValue";
            textBoxStartValue.Size = new Size(78, 20);
            textBoxStartValue.TabIndex = 74;
            textBoxStartValue.TextChanged += new EventHandler(textBoxStartValue_TextChanged);
            // 
            // dateTimePickerStart
            // 
            dateTimePickerStart.CustomFormat = "yyyy-MM-dd";
            dateTimePickerStart.Format = DateTimePickerFormat.Custom;
            dateTimePickerStart.Location = new Point(67, 44);
            dateTimePickerStart.Name = "dateTimePickerStart";
            dateTimePickerStart.Size = new Size(109, 20);
            dateTimePickerStart.TabIndex = 65;
            dateTimePickerStart.ValueChanged += new EventHandler(dateTimePickerStart_ValueChanged);
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.BackColor = Color.Transparent;
            label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label10.ForeColor = Color.ForestGreen;
            label10.Location = new Point(335, 32);
            label10.Margin = new Padding(20, 10, 20, 0);
            label10.Name = "label10";
            label10.Size = new Size(212, 15);
            label10.TabIndex = 184;
            label10.Text = "Enter * for most recent sent campaign";
            // 
            // label18
            // 
            label18.BackColor = Color.Transparent;
            label18.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label18.ForeColor = Color.ForestGreen;
            label18.Location = new Point(473, 109);
            label18.Margin = new Padding(20, 10, 20, 0);
            label18.Name = "label18";
            label18.Size = new Size(222, 133);
            label18.TabIndex = 181;
            label18.Text = resources.GetString("label18.Text");
            // 
            // label15
            // 
            label15.AutoSize = true;
            label15.ForeColor = Color.Black;
            label15.Location = new Point(32, 58);
            label15.Name = "label15";
            label15.Size = new Size(34, 13);
            label15.TabIndex = 44;
            label15.Text = "link id";
            // 
            // textBox4
            // 
            textBox4.Location = new Point(127, 55);
            textBox4.Name = "textBox4";
            textBox4.Size = new Size(150, 20);
            textBox4.TabIndex = 43;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.ForeColor = Color.ForestGreen;
            label2.Location = new Point(283, 85);
            label2.Name = "label2";
            label2.Size = new Size(69, 13);
            label2.TabIndex = 42;
            label2.Text = "Enter 0 for all";
            // 
            // textBox1
            // 
            textBox1.Location = new Point(127, 82);
            textBox1.Name = "textBox1";
            textBox1.Size = new Size(150, 20);
            textBox1.TabIndex = 37;
            textBox1.Text = "0";
            // 
            // button1
            // 
            button1.FlatStyle = FlatStyle.Flat;
            button1.ForeColor = Color.Transparent;
            button1.Image = global::PririTia.Properties.Resources.export_icon_16;
            button1.Location = new Point(307, 26);
            button1.Name = "button1";
            button1.Size = new Size(21, 21);
            button1.TabIndex = 36;
            button1.Tag = "textBox2";
            button1.UseVisualStyleBackColor = true;
            button1.Click += new EventHandler(buttonBrowse_Click);
            // 
            // label14
            // 
            label14.AutoSize = true;
            label14.ForeColor = Color.Black;
            label14.Location = new Point(32, 31);
            label14.Name = "label14";
            label14.Size = new Size(64, 13);
            label14.TabIndex = 35;
            label14.Text = "campaign id";
            // 
            // textBox2
            // 
            textBox2.Location = new Point(127, 28);
            textBox2.Name = "textBox2";
            textBox2.Size = new Size(150, 20);
            textBox2.TabIndex = 34;
            // 
            // panel2
            // 
            panel2.BackColor = Color.FromArgb(192, 255, 192);
            panel2.Controls.Add(label4);
            panel2.Controls.Add(label5);
            panel2.Dock = DockStyle.Top;
            panel2.Location = new Point(3, 3);
            panel2.Margin = new Padding(0);
            panel2.Name = "panel2";
            panel2.Padding = new Padding(10);
            panel2.Size = new Size(770, 55);
            panel2.TabIndex = 113;
            // 
            // label4
            // 
            label4.BackColor = Color.Transparent;
            label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label4.ForeColor = Color.Black;
            label4.Location = new Point(146, 10);
            label4.Margin = new Padding(0);
            label4.Name = "label4";
            label4.Size = new Size(602, 34);
            label4.TabIndex = 101;
            label4.Text = "Make a query to the Constant Contact API about your account, returning the results into a table.";
            // 
            // label5
            // 
            label5.BackColor = Color.Transparent;
            label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label5.ForeColor = Color.Black;
            label5.Location = new Point(1, 1);
            label5.Margin = new Padding(10);
            label5.Name = "label5";
            label5.Size = new Size(135, 53);
            label5.TabIndex = 99;
            label5.Text = "Campaign Reports";
            label5.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // button4
            // 
            button4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            button4.ForeColor = Color.Black;
            button4.Location = new Point(8, 487);
            button4.Name = "button4";
            button4.Size = new Size(75, 23);
            button4.TabIndex = 112;
            button4.Tag = "Help";
            button4.Text = "Help";
            button4.UseVisualStyleBackColor = true;
            button4.Click += new EventHandler(button_Click);
            // 
            // button5
            // 
            button5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            button5.ForeColor = Color.Black;
            button5.Location = new Point(612, 487);
            button5.Name = "button5";
            button5.Size = new Size(75, 23);
            button5.TabIndex = 2;
            button5.Tag = "Finish";
            button5.Text = "OK";
            button5.UseVisualStyleBackColor = true;
            button5.Click += new EventHandler(button_Click);
            // 
            // button6
            // 
            button6.DialogResult = DialogResult.Cancel;
            button6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            button6.ForeColor = Color.Black;
            button6.Location = new Point(693, 487);
            button6.Name = "button6";
            button6.Size = new Size(75, 23);
            button6.TabIndex = 111;
            button6.Tag = "Cancel";
            button6.Text = "Cancel";
            button6.UseVisualStyleBackColor = true;
            button6.Click += new EventHandler(button_Click);
            // 
            // Aeqb6g8v
            // 
            AcceptButton = button5;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(784, 525);
            Controls.Add(tabControl1);
            ForeColor = Color.Black;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Margin = new Padding(4);
            Name = "WizardCampaignReports";
            Text = "PririTia Wizard";
            tabControl1.ResumeLayout(false);
            tabPage3.ResumeLayout(false);
            tabPage3.PerformLayout();
            tabControl2.ResumeLayout(false);
            opt1.ResumeLayout(false);
            opt1.PerformLayout();
            opt3.ResumeLayout(false);
            opt3.PerformLayout();
            groupBoxStart.ResumeLayout(false);
            groupBoxStart.PerformLayout();
            panel2.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
