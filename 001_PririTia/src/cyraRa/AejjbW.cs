/*
 * Windows Forms dialog, hosted in Excel through Excel-DNA, that turns the user's choices into the
 * argument lines of a contact step and can also read such lines back into its controls. The
 * constructor fills the account list and, when given existing lines, calls LoadFunction to restore
 * the controls. Each operation radio button swaps the single visible option page in tabControl2
 * and records its tag in selectedTab. The OK button, tagged Finish, calls BuildFunction.
 * BuildFunction rebuilds connector.ArgumentLines from selectedTab and the matching controls, then
 * sets DialogResult to OK, and the caller reads the lines through GetFunction. Global
 * substitutions are stored in the shared Connector.Pane.StepSettings, and the source-table lists
 * are filled from Connector.Pane.NamedTables.
 */
using ExcelDna.Integration;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Application = Microsoft.Office.Interop.Excel.Application;
using Range = Microsoft.Office.Interop.Excel.Range;

namespace PririTia.cyraRa
{
    /// <summary>
    /// The modal result is only filled in when BuildFunction reaches its end. Cancel, or a declined
    /// delete confirmation, leaves DialogResult unset to OK.
    /// </summary>
    class AejjbW : Form
    {
        // GUI for loading a contact

        #region "Global Variables"
        private Connector connector;
        private IContainer components;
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
        private RadioButton radioButton5;
        private RadioButton radioButton4;
        private RadioButton radioButton3;
        private RadioButton radioButton2;
        private TextBox textBox2;
        private ComboBox comboBox1;
        private Label label1;
        private TextBox textBox1;
        private TabPage opt2;
        private Label label3;
        private ComboBox comboBox2;
        private Label label7;
        private Label label8;
        private ComboBox comboBox3;
        private TabPage opt3;
        private TabPage opt4;
        private ComboBox comboBox4;
        private Label label12;
        private Label label13;
        private ComboBox comboBox5;
        private Label label38;
        private ComboBox comboAccounts;
        private Label label2;
        private ComboBox comboBox6;
        private Label label9;
        private Label label14;
        private Label label10;
        private Label label11;
        private TabPage opt5;
        private Button button1;
        private Label label15;
        private TextBox textBox3;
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
        private Button button2;
        private Button button15;
        private Label label6;
        private Label label16;
        private Label label19;
        private Label label18;
        private CheckBox checkBox4;
        private Label label17;
        private Label label20;
        private TextBox textBox4;
        /// <summary>
        /// Starts as Strings.PathSeparator and is replaced by one of the tabPageContact strings
        /// when an operation radio button fires. BuildFunction writes it, after
        /// Strings.AccountsAPI, as the first argument line.
        /// </summary>
        private String selectedTab = Strings.PathSeparator;

        #endregion
        #region "Constructor & Minimal Functions"

        /// <summary>
        /// The controls must exist before anything touches them. Checking radioButton1 fires its
        /// CheckedChanged handler, which shows opt1 and sets selectedTab. Accounts are filled
        /// before LoadFunction so that a saved account can override the default selection.
        /// </summary>
        internal AejjbW(Connector ae, List<String> function)
        {
            connector = ae;
            InitializeComponent();
            radioButton1.Checked = true;
            List<String> accounts = ConstantContactAccounts.GetAccountNames();
            FillAccounts(accounts);
            // A null or empty list keeps the defaults: get contacts, the default account, and the
            // designer values.
            if (function != null && function.Count > 0)
            {
                LoadFunction(function);
            }

        }

        /// <summary>
        /// Builds the controls and closes straight away, with connector left null.
        /// </summary>
        internal AejjbW()
        {
            // this allows the wizard to be embedded for help display
            InitializeComponent();
            Close();
        }

        /// <summary>
        /// After a successful BuildFunction this is the newly built list, not the lines passed to
        /// the constructor.
        /// </summary>
        internal List<String> GetFunction()
        {
            return connector.ArgumentLines;
        }

        /// <summary>
        /// Removes every page and adds back only tp, so tc shows one option page at a time. The
        /// removed pages stay referenced by their fields, so their controls keep their values when
        /// shown again. Removal runs from the last index down so the remaining indices don't shift.
        /// </summary>
        void tab(TabControl tc, TabPage tp)
        {
            for (int i = tc.TabPages.Count - 1; i >= 0; i--)
            {
                tc.TabPages.RemoveAt(i);
            }
            tc.Controls.Add(tp);
            tp.Text = Strings.Table_name;
        }

        void Button_Click(object sender, EventArgs e)
        {
            // Dispatches on the sender's Tag string. A control without a Tag would throw here.
            String tag = ((Control)sender).Tag.ToString();
            if (tag.Equals("Cancel"))
            {
                this.Close();
                return;
            }
            if (tag.Equals("Help"))
            {
                const string helpId = "TDGDWscMQG4ytIGASkmVL5xB8XQI0TaBRuvhtrXUnBi6OfLP8TSGgAVlD6G2oW565OnFczu2iJN_k0MK";
                raldaDex.OpenUrl("https://help.priritia.example/function/" + helpId + raldaDex.Aevjqx);
            }
            else if (tag.Equals("tabPageContactAction"))
            {
                selectedTab = Strings.PathSeparator;
            }
            else if (tag.StartsWith("tabPage") || tag.Equals("Finish"))
            {
                BuildFunction(tag);
            }
        }

        void BuildFunction(String tag)
        {
            // A fresh list on each call, so pressing OK again after a declined delete doesn't
            // append to the earlier lines.
            connector.ArgumentLines = new List<String>();
            String name = selectedTab;
            // Keeps the text before the first separator and from the last separator onward,
            // dropping the middle. With separator S, "aSbSc" becomes "a" + "Sc" = "aSc".
            if (name.Contains(ConstantContactAccounts.AekGs))
            {
                name = name.Substring(0, name.IndexOf(ConstantContactAccounts.AekGs)) + name.Substring(name.LastIndexOf(ConstantContactAccounts.AekGs));
            }
            connector.ArgumentLines.Add(Strings.AccountsAPI + name);
            // A range or substitution in textBox4 takes precedence over the combo. When used, it
            // is preceded by an extra marker line.
            if (!String.IsNullOrEmpty(textBox4.Text))
            {
                connector.ArgumentLines.Add(ConstantContactAccounts.Ae5q6j8);
                connector.ArgumentLines.Add(ConstantContactAccounts.AeVv2B + textBox4.Text);
            }
            else
            {
                connector.ArgumentLines.Add(ConstantContactAccounts.AeVv2B + comboAccounts.Text);
            }
            // Only the first checked operation adds its lines. If none is checked, the list holds
            // just the function line, the account lines and the closing empty string.
            if (radioButton1.Checked)
            {
                connector.ArgumentLines.Add(Strings.account_id);
                connector.Ae2xV6y9w(Strings.q, checkBox4, textBox2);
                connector.Aev1xB7x("limit", textBox1);
                // The four start radio buttons share groupBoxStart, so at most one is checked and
                // only that option's arguments are written. If the since box is unchecked, none
                // are.
                if (checkBoxStart.Checked)
                {
                    if (radioButtonStartDate.Checked)
                    {
                        connector.AeVx2b7z("modified_since", dateTimePickerStart);
                    }
                    else if (radioButtonStartAt.Checked)
                    {
                        connector.AevzZ5q("start_of", comboBoxStart);
                    }
                    else if (radioButtonStartValue.Checked)
                    {
                        connector.Aev1xB7x("offset_value", textBoxStartValue);
                    }
                    else if (radioButtonDuration.Checked)
                    {
                        connector.Aev1xB7x("offset_duration", textBoxDuration);
                        connector.AevzZ5q("offset_unit", comboBoxDuration);
                    }
                }
                // Written after the start option, so status is always the last argument of a
                // get-contacts block.
                connector.AevzZ5q("status", comboBox1);
            }
            else if (radioButton2.Checked)
            {
                connector.ArgumentLines.Add(Strings.y);
                connector.AevzZ5q("action_by", comboBox2);
                connector.AevzZ5q("import_source", comboBox3);
            }
            else if (radioButton3.Checked)
            {
                connector.ArgumentLines.Add(ConstantContactAccounts.AexG9w);
                connector.Aev1xB7x("line_item_id", textBox3);
            }
            else if (radioButton4.Checked)
            {
                connector.ArgumentLines.Add(ConstantContactAccounts.Aek3s0);
                connector.AevzZ5q("action_by", comboBox5);
                connector.AevzZ5q("import_source", comboBox4);
            }
            else if (radioButton5.Checked)
            {
                // radioButton5 is hidden and disabled in the designer, so this branch is only
                // reached when LoadFunction checks it. Any dialog result other than "OK" returns
                // before DialogResult is set, leaving the form open with a partly built list.
                if (raldaDex.Ae5vj1jK.Ae6jWK6x("Delete row[s]", "Please confirm that you want to delete these contacts.") == "OK")
                {
                    connector.ArgumentLines.Add(ConstantContactAccounts.AeMyKM);
                    connector.AevzZ5q("import_source", comboBox6);
                }
                else
                {
                    return;
                }
            }
            // Closes every block with Strings.empty_string, including the empty case.
            connector.ArgumentLines.Add(Strings.empty_string);
            DialogResult = DialogResult.OK;
        }

        void LoadFunction(List<String> function)
        {
            // First pass: only lines starting with Strings.dollarSubstitution are used here, and
            // they go into the shared StepSettings rather than into controls.
            foreach (string ss in function)
            {
                if (ss.StartsWith(Strings.dollarSubstitution))
                {
                    String rest = ss.Substring(Strings.dollarSubstitution.Length);
                    // If rest has no Strings.NOP, IndexOf gives -1 and Substring throws. The value
                    // starts one character after the first NOP, so "k" NOP "v" NOP "w" gives key
                    // "k" and value "v" NOP "w".
                    String key = rest.Substring(0, rest.IndexOf(Strings.NOP));
                    String value = rest.Substring(rest.IndexOf(Strings.NOP) + 1);
                    // Repeated keys accumulate. The first value is stored as a string, the second
                    // turns it into a two-item List<String>, and later ones are appended to a
                    // copy. If the existing value is of any other type, the new value is dropped.
                    if (Connector.Pane.StepSettings.ContainsKey(key))
                    {
                        Object existing = Connector.Pane.StepSettings[key];
                        if (existing.GetType() == typeof(String))
                        {
                            List<String> values = new List<String>();
                            values.Add((String)existing);
                            values.Add(value);
                            Connector.Pane.StepSettings.Remove(key);
                            Connector.Pane.StepSettings.Add(key, values);
                        }
                        else if (existing.GetType() == typeof(List<String>))
                        {
                            List<String> values = new List<String>((List<String>)existing);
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
            // so we have global variable substitutions
            // now do the defaults

            if (connector.HasSetting(ConstantContactAccounts.AejrWs))
            {
                textBox4.Text = connector.GetSetting("i");
            }
            else
            {
                comboAccounts.Text = connector.GetSetting("i");
            }
            // try to figure out which contact function it is i.e. tag
            String functionTag = connector.GetSetting("q");
            if (functionTag == Strings.tabPageContactAction)
            {
                radioButton1.Checked = true;
                connector.Ae9xxQJ(Strings.q, checkBox4, textBox2);
                connector.Aevz4kQ("limit", textBox1);
                // Each non-empty start setting checks the since box and its own radio button. If
                // several are present, the last one processed keeps the radio selection, in the
                // order date, start of, value, duration.
                if (!String.IsNullOrEmpty(connector.GetSetting("modified_since")))
                {
                    checkBoxStart.Checked = true;
                    radioButtonStartDate.Checked = true;
                    connector.AeXz9b1k("modified_since", dateTimePickerStart, Strings.yyyy_MM_dd);
                }

                if (!String.IsNullOrEmpty(connector.GetSetting("start_of")))
                {
                    checkBoxStart.Checked = true;
                    radioButtonStartAt.Checked = true;
                    connector.AekBKk("start_of", comboBoxStart);
                }
                if (!String.IsNullOrEmpty(connector.GetSetting("offset_value")))
                {
                    checkBoxStart.Checked = true;
                    radioButtonStartValue.Checked = true;
                    connector.Aevz4kQ("offset_value", textBoxStartValue);
                }
                if (!String.IsNullOrEmpty(connector.GetSetting("offset_duration")))
                {
                    checkBoxStart.Checked = true;
                    radioButtonDuration.Checked = true;
                    connector.Aevz4kQ("offset_duration", textBoxDuration);
                    connector.AekBKk("offset_unit", comboBoxDuration);
                }
                connector.AekBKk("status", comboBox1);
            }
            else if (functionTag == Strings.tabPageContactAdd)
            {
                radioButton2.Checked = true;
                connector.AekBKk("action_by", comboBox2);
                connector.AekBKk("import_source", comboBox3);
            }
            else if (functionTag == Strings.tabPageContactGet)
            {
                radioButton3.Checked = true;
                connector.Aevz4kQ("line_item_id", textBox3);
            }
            else if (functionTag == Strings.tabPageContactUpdate)
            {
                radioButton4.Checked = true;
                connector.AekBKk("action_by", comboBox5);
                connector.AekBKk("import_source", comboBox4);
            }
            else if (functionTag == Strings.tabPageContactDelete)
            {
                radioButton5.Checked = true;
                connector.AekBKk("import_source", comboBox6);
            }
            function = new List<String>();
        }

        /// <summary>
        /// Sorts the caller's list in place. Index 0 is always Strings.noAccount, so the default
        /// selection, index 1, is the first sorted account. An entry with a leading '*' is added
        /// without the star and becomes the selection; if several are starred, the last wins. For
        /// example, sorted ["x", "*y"] gives items noAccount, x, y with index 2 selected. An empty
        /// list leaves the combo empty with nothing selected.
        /// </summary>
        void FillAccounts(List<String> accounts)
        {
            // fill in the account ids so it's convenient
            comboAccounts.Items.Clear();
            if (accounts.Count > 0)
            {
                accounts.Sort();
                comboAccounts.Items.Add(Strings.noAccount);
                int selected = 1;
                foreach (string item in accounts)
                {
                    if (item.StartsWith('*'))
                    {
                        comboAccounts.Items.Add(item.Substring(1));
                        selected = comboAccounts.Items.Count - 1;
                    }
                    else
                    {
                        comboAccounts.Items.Add(item);
                    }
                }
                if (accounts.Count > 0)
                {
                    comboAccounts.SelectedIndex = selected;
                }
            }
        }

        /// <summary>
        /// Fills the source-table combos from the NamedTables keys. The key "ᴁ Current Table" is
        /// shown as Strings.CURRENT_TABLE, and every other key is prefixed with Strings.id.
        /// </summary>
        internal void AejB4j8b()
        {
            comboBox1.Items.Clear();
            foreach (String table in Connector.Pane.NamedTables.Keys)
            {
                if (table.Equals("ᴁ Current Table"))
                {
                    comboBox3.Items.Add(Strings.CURRENT_TABLE);
                    comboBox4.Items.Add(Strings.CURRENT_TABLE);
                    comboBox6.Items.Add(Strings.CURRENT_TABLE);
                }
                else
                {
                    comboBox3.Items.Add(Strings.id + table);
                    comboBox4.Items.Add(Strings.id + table);
                    comboBox6.Items.Add(Strings.id + table);
                }
            }
        }

        void ButtonLookup_Click(object sender, EventArgs e)
        {
            ((Button)sender).Enabled = false;
            // The range box wins over the combo, as in BuildFunction. isRange tells the lookup
            // dialog which of the two it received.
            bool isRange = false;
            string account = Strings.Col;
            if (!String.IsNullOrEmpty(textBox4.Text))
            {
                isRange = true;
                account = textBox4.Text;
            }
            else
            {
                account = comboAccounts.Text;
            }
            AeJybK lookup = new AeJybK(connector, account, isRange);

            // The button stays disabled while the modal lookup is open and is re-enabled
            // afterwards.
            lookup.ShowDialog();
            if (lookup.DialogResult == DialogResult.OK)
            {
                var id = lookup.SelectedId();
                if (!String.IsNullOrEmpty(id) && sender.GetType() == typeof(TextBox))
                {
                    ((TextBox)sender).Text = id;
                }
                else if (sender is Button)
                {
                    // The button's Tag names the target control. Controls.Find with true searches
                    // all nested controls, so button1's Tag, textBox3, is found inside opt5. If no
                    // control has that name, found[0] throws.
                    string target = ((Button)sender).Tag.ToString();
                    Control[] found = Controls.Find(target, true);
                    found[0].Text = id;
                }
            }
            ((Button)sender).Enabled = true;
        }

        /// <summary>
        /// Runs on both checking and unchecking without testing Checked. The final page and
        /// selectedTab come from whichever handler runs last.
        /// </summary>
        void RadioGetContacts_CheckedChanged(object sender, EventArgs e)
        {
            tab(tabControl2, opt1);
            selectedTab = Strings.tabPageContactAction;
        }

        void RadioAddContact_CheckedChanged(object sender, EventArgs e)
        {
            tab(tabControl2, opt2);
            selectedTab = Strings.tabPageContactAdd;
            // The source lists are refreshed only when add is chosen, though the update and delete
            // combos share them.
            FillSourceTables();
        }

        void FillSourceTables()
        {
            // Clears all three combos first, so repeated calls don't duplicate entries. Keys
            // starting with "ᴁ" are left out.
            comboBox3.Items.Clear();
            comboBox4.Items.Clear();
            comboBox6.Items.Clear();
            // only allow active tables, i.e. those that have not already been loaded
            foreach (String table in Connector.Pane.NamedTables.Keys)
            {
                if (!table.StartsWith("ᴁ"))
                {
                    comboBox3.Items.Add(table);
                    comboBox4.Items.Add(table);
                    comboBox6.Items.Add(table);
                }

            }
        }

        void RadioGetContact_CheckedChanged(object sender, EventArgs e)
        {
            tab(tabControl2, opt5);
            selectedTab = Strings.tabPageContactGet;
        }

        void RadioUpdateContact_CheckedChanged(object sender, EventArgs e)
        {
            tab(tabControl2, opt4);
            selectedTab = Strings.tabPageContactUpdate;
        }

        void RadioDeleteContact_CheckedChanged(object sender, EventArgs e)
        {
            tab(tabControl2, opt3);
            selectedTab = Strings.tabPageContactDelete;
        }

        void Empty_Click(object sender, EventArgs e)
        {

        }

        // these are used to set off the 'Mark Since' checkbox if we actually use the little thingy

        void DateTimePickerStart_ValueChanged(object sender, EventArgs e)
        {
            // A programmatic value change, such as from LoadFunction, raises this as well, not
            // only a user edit.
            radioButtonStartDate.Checked = true;
            checkBoxStart.Checked = true;
        }

        void ComboBoxStart_SelectedIndexChanged(object sender, EventArgs e)
        {
            radioButtonStartAt.Checked = true;
            checkBoxStart.Checked = true;
        }

        void ComboBoxDuration_SelectedIndexChanged(object sender, EventArgs e)
        {
            radioButtonDuration.Checked = true;
            checkBoxStart.Checked = true;
        }

        void TextBoxStartValue_TextChanged(object sender, EventArgs e)
        {
            radioButtonStartValue.Checked = true;
            checkBoxStart.Checked = true;
        }

        void TextBoxDuration_TextChanged(object sender, EventArgs e)
        {
            radioButtonDuration.Checked = true;
            checkBoxStart.Checked = true;
        }

        void ButtonSelectCell_Click(Object sender, EventArgs e)
        {
            // Kept so the workbook that was active before browsing can be reactivated afterwards.
            Microsoft.Office.Interop.Excel.Application app = (Application)ExcelDnaUtil.Application;
            _Workbook workbook = app.ActiveWorkbook;
            string title = Strings.Column_Name;
            string prompt = Strings.DragAColumnName;
            // hide while they browse
            Point location = Location;
            // Moves the form far off-screen so it doesn't cover the sheet during selection. The
            // finally block puts it back even if the input box throws.
            Location = new Point(-20_000, -20_000);
            string address = string.Empty;
            Range range = null;
            try
            {
                // Type 8 makes Excel's input box return a cell reference. On cancel it returns a
                // non-Range value, so the cast gives null and nothing is written.
                range = app.InputBox(prompt, title, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, 8) as Range;
                if (range != null)
                {
                    // Relative A1 style, with no dollar signs. Any text from the AexjB separator
                    // onward is then cut, keeping only the first part.
                    address = range.get_Address(false, false, XlReferenceStyle.xlA1);

                    if (address.Contains(ConstantContactAccounts.AexjB))
                    {
                        // multiple columns possible
                        address = address.Substring(0, address.IndexOf(ConstantContactAccounts.AexjB));
                    }
                    if (sender is Button)
                    {
                        string target = ((Button)sender).Tag.ToString();
                        Control[] found = Controls.Find(target, true);
                        // The target control is named by the button's Tag, as in
                        // ButtonLookup_Click. The text is Strings.LeftBracket, then the sheet
                        // name, then Strings.lbl_0, then the address.
                        found[0].Text = Strings.LeftBracket + range.Worksheet.Name + Strings.lbl_0 + address;
                    }
                }
            }
            catch
            {
            }
            finally
            {
                Location = location;
            }
            try
            {
                // The user may have switched workbooks while browsing. A failure here is ignored,
                // like any failure while picking the cell.
                workbook.Activate();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Disable the account selection when a substitution is entered instead
        /// </summary>
        void TextBoxAccount_TextChanged(object sender, EventArgs e)
        {
            // While the range box has text, BuildFunction ignores the combo, so the combo is
            // disabled to match.
            if (String.IsNullOrEmpty(textBox4.Text))
            {
                comboAccounts.Enabled = true;
            }
            else
            {
                comboAccounts.Enabled = false;
            }
        }

        void RadioStartDate_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonStartDate.Checked)
            {
                checkBoxStart.Checked = true;
            }
        }

        void RadioStartAt_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonStartAt.Checked)
            {
                checkBoxStart.Checked = true;
            }
        }

        void RadioStartValue_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonStartValue.Checked)
            {
                checkBoxStart.Checked = true;
            }
        }

        void RadioDuration_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonDuration.Checked)
            {
                checkBoxStart.Checked = true;
            }
        }

        void TextBoxEmail_TextChanged(object sender, EventArgs e)
        {
            // Only ever turns the email box on; clearing the text leaves it checked.
            if (!String.IsNullOrEmpty(textBox2.Text))
            {
                checkBox4.Checked = true;
            }
        }

        #endregion

        #region "Windows Control"

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Creates and lays out every control and wires its handlers. Buttons tagged with a control
        /// name feed Controls.Find in the lookup and select-cell handlers. The update and delete
        /// radio buttons start hidden and disabled, so those pages appear only through
        /// LoadFunction.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AejjbW));
            tabControl1 = new TabControl();
            tabPage3 = new TabPage();
            label20 = new Label();
            button15 = new Button();
            textBox4 = new TextBox();
            label6 = new Label();
            label38 = new Label();
            comboAccounts = new ComboBox();
            radioButton5 = new RadioButton();
            radioButton4 = new RadioButton();
            radioButton3 = new RadioButton();
            radioButton2 = new RadioButton();
            radioButton1 = new RadioButton();
            tabControl2 = new TabControl();
            opt1 = new TabPage();
            label19 = new Label();
            label18 = new Label();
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
            textBox2 = new TextBox();
            checkBox4 = new CheckBox();
            comboBox1 = new ComboBox();
            label1 = new Label();
            textBox1 = new TextBox();
            opt2 = new TabPage();
            label2 = new Label();
            label7 = new Label();
            label8 = new Label();
            comboBox3 = new ComboBox();
            label3 = new Label();
            comboBox2 = new ComboBox();
            opt3 = new TabPage();
            label16 = new Label();
            comboBox6 = new ComboBox();
            label9 = new Label();
            label14 = new Label();
            opt4 = new TabPage();
            label10 = new Label();
            label11 = new Label();
            comboBox4 = new ComboBox();
            label12 = new Label();
            label13 = new Label();
            comboBox5 = new ComboBox();
            opt5 = new TabPage();
            label17 = new Label();
            button2 = new Button();
            button1 = new Button();
            label15 = new Label();
            textBox3 = new TextBox();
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
            groupBoxStart.SuspendLayout();
            opt2.SuspendLayout();
            opt3.SuspendLayout();
            opt4.SuspendLayout();
            opt5.SuspendLayout();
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
            tabPage3.Controls.Add(label20);
            tabPage3.Controls.Add(button15);
            tabPage3.Controls.Add(textBox4);
            tabPage3.Controls.Add(label6);
            tabPage3.Controls.Add(label38);
            tabPage3.Controls.Add(comboAccounts);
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
            // label20
            // 
            label20.AutoSize = true;
            label20.BackColor = Color.Transparent;
            label20.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label20.ForeColor = Color.ForestGreen;
            label20.Location = new Point(29, 100);
            label20.Margin = new Padding(20, 10, 20, 0);
            label20.Name = "label20";
            label20.Size = new Size(114, 15);
            label20.TabIndex = 302;
            label20.Text = "Select above or use";
            // 
            // button15
            // 
            button15.BackgroundImageLayout = ImageLayout.Center;
            button15.Image = Properties.Resources.top_left_expand_icon_16;
            button15.Location = new Point(328, 95);
            button15.Margin = new Padding(0);
            button15.Name = "button15";
            button15.Size = new Size(24, 24);
            button15.TabIndex = 301;
            button15.Tag = "textBox4";
            button15.UseVisualStyleBackColor = true;
            button15.Click += ButtonSelectCell_Click;
            // 
            // textBox4
            // 
            textBox4.Location = new Point(146, 97);
            textBox4.Name = "textBox4";
            textBox4.Size = new Size(179, 20);
            textBox4.TabIndex = 300;
            textBox4.TextChanged += TextBoxAccount_TextChanged;
            // 
            // label6
            // 
            label6.BackColor = Color.Transparent;
            label6.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label6.ForeColor = Color.ForestGreen;
            label6.Location = new Point(386, 71);
            label6.Margin = new Padding(20, 10, 20, 0);
            label6.Name = "label6";
            label6.Size = new Size(361, 59);
            label6.TabIndex = 299;
            label6.Text = "Select an Account, use an PririTia [range name], \r\nor click the button to use a value in a worksheet cell.";
            // 
            // label38
            // 
            label38.AutoSize = true;
            label38.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label38.ForeColor = Color.Black;
            label38.Location = new Point(77, 71);
            label38.Name = "label38";
            label38.Size = new Size(57, 15);
            label38.TabIndex = 253;
            label38.Text = "Account";
            // 
            // comboAccounts
            // 
            comboAccounts.FormattingEnabled = true;
            comboAccounts.Location = new Point(146, 68);
            comboAccounts.Name = "comboAccounts";
            comboAccounts.Size = new Size(206, 21);
            comboAccounts.TabIndex = 252;
            // 
            // radioButton5
            // 
            radioButton5.AutoSize = true;
            radioButton5.Enabled = false;
            radioButton5.ForeColor = Color.DarkRed;
            radioButton5.Location = new Point(646, 167);
            radioButton5.Name = "radioButton5";
            radioButton5.Size = new Size(93, 17);
            radioButton5.TabIndex = 248;
            radioButton5.TabStop = true;
            radioButton5.Text = "delete contact";
            radioButton5.UseVisualStyleBackColor = true;
            radioButton5.Visible = false;
            radioButton5.CheckedChanged += RadioDeleteContact_CheckedChanged;
            // 
            // radioButton4
            // 
            radioButton4.AutoSize = true;
            radioButton4.Enabled = false;
            radioButton4.ForeColor = Color.OrangeRed;
            radioButton4.Location = new Point(531, 167);
            radioButton4.Name = "radioButton4";
            radioButton4.Size = new Size(97, 17);
            radioButton4.TabIndex = 247;
            radioButton4.TabStop = true;
            radioButton4.Text = "update contact";
            radioButton4.UseVisualStyleBackColor = true;
            radioButton4.Visible = false;
            radioButton4.CheckedChanged += RadioUpdateContact_CheckedChanged;
            // 
            // radioButton3
            // 
            radioButton3.AutoSize = true;
            radioButton3.ForeColor = Color.Black;
            radioButton3.Location = new Point(330, 133);
            radioButton3.Name = "radioButton3";
            radioButton3.Size = new Size(79, 17);
            radioButton3.TabIndex = 246;
            radioButton3.TabStop = true;
            radioButton3.Text = "get contact";
            radioButton3.UseVisualStyleBackColor = true;
            radioButton3.CheckedChanged += RadioGetContact_CheckedChanged;
            // 
            // radioButton2
            // 
            radioButton2.AutoSize = true;
            radioButton2.ForeColor = Color.DarkGreen;
            radioButton2.Location = new Point(587, 133);
            radioButton2.Name = "radioButton2";
            radioButton2.Size = new Size(82, 17);
            radioButton2.TabIndex = 245;
            radioButton2.TabStop = true;
            radioButton2.Text = "add contact";
            radioButton2.UseVisualStyleBackColor = true;
            radioButton2.CheckedChanged += RadioAddContact_CheckedChanged;
            // 
            // radioButton1
            // 
            radioButton1.AutoSize = true;
            radioButton1.ForeColor = Color.Black;
            radioButton1.Location = new Point(67, 133);
            radioButton1.Name = "radioButton1";
            radioButton1.Size = new Size(84, 17);
            radioButton1.TabIndex = 244;
            radioButton1.TabStop = true;
            radioButton1.Text = "get contacts";
            radioButton1.UseVisualStyleBackColor = true;
            radioButton1.CheckedChanged += RadioGetContacts_CheckedChanged;
            // 
            // tabControl2
            // 
            tabControl2.Alignment = TabAlignment.Bottom;
            tabControl2.Controls.Add(opt1);
            tabControl2.Controls.Add(opt2);
            tabControl2.Controls.Add(opt3);
            tabControl2.Controls.Add(opt4);
            tabControl2.Controls.Add(opt5);
            tabControl2.ItemSize = new Size(20, 20);
            tabControl2.Location = new Point(28, 192);
            tabControl2.Multiline = true;
            tabControl2.Name = "tabControl2";
            tabControl2.Padding = new Point(0, 0);
            tabControl2.SelectedIndex = 0;
            tabControl2.Size = new Size(723, 289);
            tabControl2.TabIndex = 196;
            // 
            // opt1
            // 
            opt1.Controls.Add(label19);
            opt1.Controls.Add(label18);
            opt1.Controls.Add(groupBoxStart);
            opt1.Controls.Add(textBox2);
            opt1.Controls.Add(checkBox4);
            opt1.Controls.Add(comboBox1);
            opt1.Controls.Add(label1);
            opt1.Controls.Add(textBox1);
            opt1.ForeColor = Color.Black;
            opt1.Location = new Point(4, 4);
            opt1.Name = "opt1";
            opt1.Padding = new Padding(3);
            opt1.Size = new Size(715, 261);
            opt1.TabIndex = 0;
            opt1.Text = "1";
            opt1.UseVisualStyleBackColor = true;
            // 
            // label19
            // 
            label19.AutoSize = true;
            label19.Location = new Point(36, 28);
            label19.Name = "label19";
            label19.Size = new Size(35, 13);
            label19.TabIndex = 333;
            label19.Text = "status";
            // 
            // label18
            // 
            label18.AutoSize = true;
            label18.Location = new Point(36, 57);
            label18.Name = "label18";
            label18.Size = new Size(24, 13);
            label18.TabIndex = 333;
            label18.Text = "limit";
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
            groupBoxStart.Location = new Point(33, 112);
            groupBoxStart.Name = "groupBoxStart";
            groupBoxStart.Size = new Size(415, 117);
            groupBoxStart.TabIndex = 332;
            groupBoxStart.TabStop = false;
            groupBoxStart.Text = "modified_since";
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
            radioButtonDuration.CheckedChanged += RadioDuration_CheckedChanged;
            // 
            // buttonStart
            // 
            buttonStart.BackgroundImageLayout = ImageLayout.Center;
            buttonStart.Image = Properties.Resources.top_left_expand_icon_16;
            buttonStart.Location = new Point(381, 40);
            buttonStart.Margin = new Padding(0);
            buttonStart.Name = "buttonStart";
            buttonStart.Size = new Size(24, 24);
            buttonStart.TabIndex = 171;
            buttonStart.Tag = "textBoxStartValue";
            buttonStart.UseVisualStyleBackColor = true;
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
            radioButtonStartValue.CheckedChanged += RadioStartValue_CheckedChanged;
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
            radioButtonStartAt.CheckedChanged += RadioStartAt_CheckedChanged;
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
            radioButtonStartDate.CheckedChanged += RadioStartDate_CheckedChanged;
            // 
            // comboBoxStart
            // 
            comboBoxStart.FormattingEnabled = true;
            comboBoxStart.Items.AddRange(new object[] { "Today", "Yesterday", "This Week", "This ISOweek", "This Month", "This Quarter", "This Year", "Last Week", "Last ISOweek", "Last Month", "Last Quarter", "Last Year" });
            comboBoxStart.Location = new Point(182, 42);
            comboBoxStart.Name = "comboBoxStart";
            comboBoxStart.Size = new Size(109, 21);
            comboBoxStart.TabIndex = 79;
            comboBoxStart.Text = "This Month";
            comboBoxStart.SelectedIndexChanged += ComboBoxStart_SelectedIndexChanged;
            // 
            // comboBoxDuration
            // 
            comboBoxDuration.FormattingEnabled = true;
            comboBoxDuration.Items.AddRange(new object[] { "days", "weeks", "months", "quarters", "years" });
            comboBoxDuration.Location = new Point(258, 80);
            comboBoxDuration.Name = "comboBoxDuration";
            comboBoxDuration.Size = new Size(105, 21);
            comboBoxDuration.TabIndex = 328;
            comboBoxDuration.Text = "months";
            comboBoxDuration.SelectedIndexChanged += ComboBoxDuration_SelectedIndexChanged;
            // 
            // textBoxDuration
            // 
            textBoxDuration.Location = new Point(143, 80);
            textBoxDuration.Name = "textBoxDuration";
            textBoxDuration.Size = new Size(109, 20);
            textBoxDuration.TabIndex = 327;
            textBoxDuration.Text = "1";
            textBoxDuration.TextChanged += TextBoxDuration_TextChanged;
            // 
            // textBoxStartValue
            // 
            textBoxStartValue.Location = new Point(297, 42);
            textBoxStartValue.Name = "textBoxStartValue";
            textBoxStartValue.Size = new Size(78, 20);
            textBoxStartValue.TabIndex = 74;
            textBoxStartValue.TextChanged += TextBoxStartValue_TextChanged;
            // 
            // dateTimePickerStart
            // 
            dateTimePickerStart.CustomFormat = "yyyy-MM-dd";
            dateTimePickerStart.Format = DateTimePickerFormat.Custom;
            dateTimePickerStart.Location = new Point(67, 44);
            dateTimePickerStart.Name = "dateTimePickerStart";
            dateTimePickerStart.Size = new Size(109, 20);
            dateTimePickerStart.TabIndex = 65;
            dateTimePickerStart.ValueChanged += DateTimePickerStart_ValueChanged;
            // 
            // textBox2
            // 
            textBox2.Location = new Point(120, 81);
            textBox2.Name = "textBox2";
            textBox2.Size = new Size(150, 20);
            textBox2.TabIndex = 17;
            textBox2.TextChanged += TextBoxEmail_TextChanged;
            // 
            // checkBox4
            // 
            checkBox4.AutoSize = true;
            checkBox4.Location = new Point(39, 83);
            checkBox4.Name = "checkBox4";
            checkBox4.Size = new Size(50, 17);
            checkBox4.TabIndex = 16;
            checkBox4.Text = "email";
            checkBox4.UseVisualStyleBackColor = true;
            // 
            // comboBox1
            // 
            comboBox1.FormattingEnabled = true;
            comboBox1.Items.AddRange(new object[] { "ALL", "ACTIVE", "UNCONFIRMED", "OPTOUT", "REMOVED" });
            comboBox1.Location = new Point(120, 25);
            comboBox1.Name = "comboBox1";
            comboBox1.Size = new Size(150, 21);
            comboBox1.TabIndex = 15;
            comboBox1.Text = "ALL";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.ForeColor = Color.ForestGreen;
            label1.Location = new Point(272, 57);
            label1.Name = "label1";
            label1.Size = new Size(69, 13);
            label1.TabIndex = 10;
            label1.Text = "Enter 0 for all";
            // 
            // textBox1
            // 
            textBox1.Location = new Point(120, 54);
            textBox1.Name = "textBox1";
            textBox1.Size = new Size(150, 20);
            textBox1.TabIndex = 9;
            textBox1.Text = "0";
            // 
            // opt2
            // 
            opt2.BackColor = Color.Transparent;
            opt2.Controls.Add(label2);
            opt2.Controls.Add(label7);
            opt2.Controls.Add(label8);
            opt2.Controls.Add(comboBox3);
            opt2.Controls.Add(label3);
            opt2.Controls.Add(comboBox2);
            opt2.Location = new Point(4, 4);
            opt2.Name = "opt2";
            opt2.Padding = new Padding(3);
            opt2.Size = new Size(715, 261);
            opt2.TabIndex = 1;
            opt2.Text = "2";
            // 
            // label2
            // 
            label2.BackColor = Color.Transparent;
            label2.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label2.ForeColor = Color.ForestGreen;
            label2.Location = new Point(30, 66);
            label2.Margin = new Padding(12);
            label2.Name = "label2";
            label2.Size = new Size(269, 160);
            label2.TabIndex = 301;
            label2.Text = resources.GetString("label2.Text");
            // 
            // label7
            // 
            label7.BackColor = Color.Transparent;
            label7.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label7.ForeColor = Color.ForestGreen;
            label7.Location = new Point(360, 66);
            label7.Margin = new Padding(12);
            label7.Name = "label7";
            label7.Size = new Size(333, 180);
            label7.TabIndex = 300;
            label7.Text = resources.GetString("label7.Text");
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.ForeColor = Color.Black;
            label8.Location = new Point(357, 31);
            label8.Name = "label8";
            label8.Size = new Size(80, 13);
            label8.TabIndex = 299;
            label8.Text = "Source of data:";
            // 
            // comboBox3
            // 
            comboBox3.FormattingEnabled = true;
            comboBox3.Location = new Point(452, 28);
            comboBox3.Name = "comboBox3";
            comboBox3.Size = new Size(241, 21);
            comboBox3.TabIndex = 298;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.ForeColor = Color.Black;
            label3.Location = new Point(30, 31);
            label3.Name = "label3";
            label3.Size = new Size(53, 13);
            label3.TabIndex = 17;
            label3.Text = "action_by";
            // 
            // comboBox2
            // 
            comboBox2.FormattingEnabled = true;
            comboBox2.Items.AddRange(new object[] { "ACTION_BY_OWNER", "ACTION_BY_VISITOR" });
            comboBox2.Location = new Point(95, 28);
            comboBox2.Name = "comboBox2";
            comboBox2.Size = new Size(204, 21);
            comboBox2.TabIndex = 16;
            comboBox2.Text = "ACTION_BY_OWNER";
            // 
            // opt3
            // 
            opt3.BackColor = Color.MistyRose;
            opt3.Controls.Add(label16);
            opt3.Controls.Add(comboBox6);
            opt3.Controls.Add(label9);
            opt3.Controls.Add(label14);
            opt3.Location = new Point(4, 4);
            opt3.Name = "opt3";
            opt3.Padding = new Padding(3);
            opt3.Size = new Size(715, 261);
            opt3.TabIndex = 2;
            opt3.Text = "3";
            // 
            // label16
            // 
            label16.BackColor = Color.Transparent;
            label16.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label16.ForeColor = Color.ForestGreen;
            label16.Location = new Point(15, 66);
            label16.Margin = new Padding(12);
            label16.Name = "label16";
            label16.Size = new Size(333, 169);
            label16.TabIndex = 308;
            label16.Text = resources.GetString("label16.Text");
            // 
            // comboBox6
            // 
            comboBox6.FormattingEnabled = true;
            comboBox6.Location = new Point(452, 28);
            comboBox6.Name = "comboBox6";
            comboBox6.Size = new Size(241, 21);
            comboBox6.TabIndex = 307;
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.ForeColor = Color.Black;
            label9.Location = new Point(357, 31);
            label9.Name = "label9";
            label9.Size = new Size(80, 13);
            label9.TabIndex = 306;
            label9.Text = "Source of data:";
            // 
            // label14
            // 
            label14.BackColor = Color.Transparent;
            label14.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label14.ForeColor = Color.ForestGreen;
            label14.Location = new Point(360, 66);
            label14.Margin = new Padding(12);
            label14.Name = "label14";
            label14.Size = new Size(333, 169);
            label14.TabIndex = 302;
            label14.Text = "The following columns must be in the referenced table:\r\nid - the contact ids of the contact to be deleted\r\n\r\nAll other columns will be ignored.";
            // 
            // opt4
            // 
            opt4.BackColor = Color.MistyRose;
            opt4.Controls.Add(label10);
            opt4.Controls.Add(label11);
            opt4.Controls.Add(comboBox4);
            opt4.Controls.Add(label12);
            opt4.Controls.Add(label13);
            opt4.Controls.Add(comboBox5);
            opt4.Location = new Point(4, 4);
            opt4.Name = "opt4";
            opt4.Padding = new Padding(3);
            opt4.Size = new Size(715, 261);
            opt4.TabIndex = 3;
            opt4.Text = "4";
            // 
            // label10
            // 
            label10.BackColor = Color.Transparent;
            label10.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label10.ForeColor = Color.ForestGreen;
            label10.Location = new Point(30, 66);
            label10.Margin = new Padding(12);
            label10.Name = "label10";
            label10.Size = new Size(269, 160);
            label10.TabIndex = 307;
            label10.Text = resources.GetString("label10.Text");
            // 
            // label11
            // 
            label11.BackColor = Color.Transparent;
            label11.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label11.ForeColor = Color.ForestGreen;
            label11.Location = new Point(360, 66);
            label11.Margin = new Padding(12);
            label11.Name = "label11";
            label11.Size = new Size(333, 169);
            label11.TabIndex = 306;
            label11.Text = resources.GetString("label11.Text");
            // 
            // comboBox4
            // 
            comboBox4.FormattingEnabled = true;
            comboBox4.Location = new Point(452, 28);
            comboBox4.Name = "comboBox4";
            comboBox4.Size = new Size(241, 21);
            comboBox4.TabIndex = 305;
            // 
            // label12
            // 
            label12.AutoSize = true;
            label12.ForeColor = Color.Black;
            label12.Location = new Point(357, 31);
            label12.Name = "label12";
            label12.Size = new Size(80, 13);
            label12.TabIndex = 303;
            label12.Text = "Source of data:";
            // 
            // label13
            // 
            label13.AutoSize = true;
            label13.ForeColor = Color.Black;
            label13.Location = new Point(32, 31);
            label13.Name = "label13";
            label13.Size = new Size(53, 13);
            label13.TabIndex = 302;
            label13.Text = "action_by";
            // 
            // comboBox5
            // 
            comboBox5.FormattingEnabled = true;
            comboBox5.Items.AddRange(new object[] { "ACTION_BY_OWNER", "ACTION_BY_VISITOR" });
            comboBox5.Location = new Point(120, 28);
            comboBox5.Name = "comboBox5";
            comboBox5.Size = new Size(177, 21);
            comboBox5.TabIndex = 301;
            comboBox5.Text = "ACTION_BY_OWNER";
            // 
            // opt5
            // 
            opt5.Controls.Add(label17);
            opt5.Controls.Add(button2);
            opt5.Controls.Add(button1);
            opt5.Controls.Add(label15);
            opt5.Controls.Add(textBox3);
            opt5.Location = new Point(4, 4);
            opt5.Name = "opt5";
            opt5.Padding = new Padding(3);
            opt5.Size = new Size(715, 261);
            opt5.TabIndex = 4;
            opt5.Text = "5";
            opt5.UseVisualStyleBackColor = true;
            // 
            // label17
            // 
            label17.AutoSize = true;
            label17.ForeColor = Color.ForestGreen;
            label17.Location = new Point(375, 31);
            label17.Margin = new Padding(0, 0, 3, 0);
            label17.Name = "label17";
            label17.Size = new Size(39, 13);
            label17.TabIndex = 306;
            label17.Text = "lookup";
            // 
            // button2
            // 
            button2.BackgroundImageLayout = ImageLayout.Center;
            button2.Image = Properties.Resources.top_left_expand_icon_16;
            button2.Location = new Point(323, 26);
            button2.Margin = new Padding(0);
            button2.Name = "button2";
            button2.Size = new Size(24, 24);
            button2.TabIndex = 305;
            button2.Tag = "textBox3";
            button2.UseVisualStyleBackColor = true;
            button2.Click += ButtonSelectCell_Click;
            // 
            // button1
            // 
            button1.FlatStyle = FlatStyle.Flat;
            button1.ForeColor = Color.Transparent;
            button1.Image = Properties.Resources.export_icon_16;
            button1.Location = new Point(350, 27);
            button1.Margin = new Padding(3, 3, 0, 3);
            button1.Name = "button1";
            button1.Size = new Size(25, 23);
            button1.TabIndex = 304;
            button1.Tag = "textBox3";
            button1.UseVisualStyleBackColor = true;
            button1.Click += ButtonLookup_Click;
            // 
            // label15
            // 
            label15.AutoSize = true;
            label15.ForeColor = Color.Black;
            label15.Location = new Point(32, 31);
            label15.Name = "label15";
            label15.Size = new Size(54, 13);
            label15.TabIndex = 303;
            label15.Text = "contact id";
            // 
            // textBox3
            // 
            textBox3.Location = new Point(120, 28);
            textBox3.Name = "textBox3";
            textBox3.Size = new Size(200, 20);
            textBox3.TabIndex = 0;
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
            label4.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label4.ForeColor = Color.Black;
            label4.Location = new Point(146, 10);
            label4.Margin = new Padding(0);
            label4.Name = "label4";
            label4.Size = new Size(602, 34);
            label4.TabIndex = 101;
            label4.Text = "Make a query to the Constant Contact API about your contacts, returning the results into a table.";
            // 
            // label5
            // 
            label5.BackColor = Color.Transparent;
            label5.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label5.ForeColor = Color.Black;
            label5.Location = new Point(1, 1);
            label5.Margin = new Padding(10);
            label5.Name = "label5";
            label5.Size = new Size(135, 53);
            label5.TabIndex = 99;
            label5.Text = "Contacts";
            label5.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // button4
            // 
            button4.BackColor = SystemColors.Control;
            button4.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            button4.ForeColor = Color.Black;
            button4.Location = new Point(8, 487);
            button4.Name = "button4";
            button4.Size = new Size(75, 23);
            button4.TabIndex = 112;
            button4.Tag = "Help";
            button4.Text = "Help";
            button4.UseVisualStyleBackColor = false;
            button4.Click += Button_Click;
            // 
            // button5
            // 
            button5.BackColor = SystemColors.Control;
            button5.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            button5.ForeColor = Color.Black;
            button5.Location = new Point(612, 487);
            button5.Name = "button5";
            button5.Size = new Size(75, 23);
            button5.TabIndex = 2;
            button5.Tag = "Finish";
            button5.Text = "OK";
            button5.UseVisualStyleBackColor = false;
            button5.Click += Button_Click;
            // 
            // button6
            // 
            button6.BackColor = SystemColors.Control;
            button6.DialogResult = DialogResult.Cancel;
            button6.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            button6.ForeColor = Color.Black;
            button6.Location = new Point(693, 487);
            button6.Name = "button6";
            button6.Size = new Size(75, 23);
            button6.TabIndex = 111;
            button6.Tag = "Cancel";
            button6.Text = "Cancel";
            button6.UseVisualStyleBackColor = false;
            button6.Click += Button_Click;
            // 
            // WizardContactEntry
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(784, 527);
            Controls.Add(tabControl1);
            ForeColor = Color.Black;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Margin = new Padding(4);
            Name = "WizardContactEntry";
            Text = "PririTia Wizard";
            AcceptButton = button5;
            tabControl1.ResumeLayout(false);
            tabPage3.ResumeLayout(false);
            tabPage3.PerformLayout();
            tabControl2.ResumeLayout(false);
            opt1.ResumeLayout(false);
            opt1.PerformLayout();
            groupBoxStart.ResumeLayout(false);
            groupBoxStart.PerformLayout();
            opt2.ResumeLayout(false);
            opt2.PerformLayout();
            opt3.ResumeLayout(false);
            opt3.PerformLayout();
            opt4.ResumeLayout(false);
            opt4.PerformLayout();
            opt5.ResumeLayout(false);
            opt5.PerformLayout();
            panel2.ResumeLayout(false);
            ResumeLayout(false);
        }
    }

}
