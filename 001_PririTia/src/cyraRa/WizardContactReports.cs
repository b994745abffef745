/*
 * A modal WinForms dialog for an Excel add-in that lets the user pick a contact report, an account
 * and report options, then turns them into a list of strings stored on a Connector. The report
 * radio buttons set wizardSelection and swap in a single options page: opt1 for the per-contact
 * reports, with contactId, a "since" filter and a limit, or opt2 for the two summary reports, with
 * only a contactId. OK runs BuildFunction, which writes a command entry, the account entries, the
 * report key, the options and an end marker into connector.Function and closes the dialog;
 * GetFunction hands that list back. When an earlier list is passed to the constructor,
 * RestoreFunction merges its key/value pairs into the connector's working arguments and puts them
 * back into the controls. Helper buttons fill a field from a worksheet cell through Excel's range
 * input box, or from an id picked in a ConnectorWizard, and find the target field through the
 * button's Tag.
 */
using AeWizardBase;
using PririTia;
using ExcelDna.Integration;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace PririTia.cyraRa
{
    /// <summary>
    /// Wizard for the Constant Contact addin.
    /// </summary>
    internal partial class WizardContactReports : System.Windows.Forms.Form
    {
        /// <summary>
        /// The connector passed in by the caller. BuildFunction writes the finished argument list
        /// into its Function property, GetFunction reads that list back, and the Nix/Restore
        /// helpers write and read single arguments through it.
        /// </summary>
        private Connector connector;
        /// <summary>
        /// Report key set by the report radio buttons, e.g. "bounces" or "contact_summary". It
        /// names the command in BuildFunction, is written as the report= argument, and picks the
        /// help page.
        /// </summary>
        private string wizardSelection = "";

        /// <summary>
        /// function is an earlier argument list to load into the controls; with null or an empty
        /// list the dialog starts from its defaults.
        /// </summary>
        internal WizardContactReports (Connector cnr, List<string> function)
        {
            connector = cnr;

            InitializeComponent();

            // Setting Checked from false fires radioButtonContactActivites_CheckedChanged, so
            // wizardSelection starts as "contact_activities" and opt1 is shown before any restore
            // runs.
            RadioButtonContactActivites.Checked = true;

            // The account combo is filled before RestoreFunction runs, so a restored account0
            // value can replace the default selection made by ResetAccountList.
            List<string> accounts = AxlsFuncs.rangeNames();
            ResetAccountList(accounts);

            if (function != null && function.Count > 0)
            {
                RestoreFunction(function);
            }
        }

        /// <summary>
        /// This constructor is used only by the wizard control in the design
        /// view and will not be called by PririTia.
        /// </summary>
        internal WizardContactReports ()
        {
            InitializeComponent();
            Close();
        }

        /// <summary>
        /// The list holds the wizard's result only once BuildFunction has run, which happens when
        /// OK is pressed.
        /// </summary>
        internal List<string> GetFunction ()
        {
            return connector.Function;
        }

        /// <summary>
        /// Leaves exactly one page in tc. Every page is removed, counting down so RemoveAt never
        /// skips one, then tp is added back with an empty caption. The removed pages stay
        /// referenced by the opt1 and opt2 fields, so a later call can add them again.
        /// </summary>
        private void tab (TabControl tc, TabPage tp)
        {
            // remove all tab pages
            for (int i = tc.TabPages.Count - 1; i >= 0;  i--)
            {
                tc.TabPages.RemoveAt(i);
            }
            // add the active one
            tc.Controls.Add(tp);
            tp.Text = "";
        }

        // handle buttons
        private void onClick (object sender, EventArgs e)
        {
            // Dispatches on the Tag text set in the designer: "Cancel", "Help" or "Finish". A
            // button with any other tag does nothing here.
            string tag = ((Button)sender).Tag.ToString();

            // Cancel closes the dialog without running BuildFunction, so connector.Function is not
            // rebuilt.
            if (tag.Equals("Cancel"))
            {
                Close();
                return;
            }

            if (tag.Equals("Help"))
            {
				// The help page is named after the current report key, with a general
				// contact-reports page as the fallback when no report is selected.
				string location = "contactreports";

                if (!string.IsNullOrEmpty(wizardSelection))
                {
                    location = wizardSelection;
                }

                raldaDex.Goto("https://help.priritia.com/function/" + location + raldaDex.HelpUrlSuffix);

                return;
            }

            if (tag.StartsWith("Finish"))
            {
                // BuildFunction ends by setting DialogResult to OK, which closes the dialog.
                BuildFunction();
                return;
            }
        }

        /// <summary>
        /// Do the conversion of the settings into a function list
        /// </summary>
        private void BuildFunction ()
        {
            // A fresh list is started on each call, so pressing OK again never appends to an
            // earlier result.
            connector.Function = new List<string>();

            // create wizzard command from selection
            string cmd = wizardSelection;
            // Keeps at most the last two underscore-separated parts of the report key.
            // "contact_activities" has its last "_" at index 7 and none before it, so cmd becomes
            // "_activities". "contact_summary_by_campaign" has its last "_" at 18, and the text
            // before that still holds one, so n moves to 15 and cmd becomes "_by_campaign".
            // "bounces" has no "_", so n stays 0 and cmd is unchanged.
            int n = 0;
            if (cmd.Contains("_"))
            {
                n = cmd.LastIndexOf("_");

                // check if there are more than one "_", there can only be one
                string trimString = cmd.Substring(0, n);
                if (trimString.Contains("_"))
                {
                    n = trimString.LastIndexOf("_");
                }
            }
            cmd = cmd.Substring(n);

            // The command entry always comes first, e.g. "=AEIQ_activities" or "=AEIQbounces", and
            // "=END" closes the list.
            connector.Function.Add("=AEIQ" + cmd);

            // Text typed in the account box wins over the combo box. The extra apikey0=null entry
            // marks this case, so RestoreFunction knows to put account0 back into the text box
            // rather than the combo.
            if (!string.IsNullOrEmpty(textBoxAccount.Text))
            {
                connector.Function.Add("apikey0=null");
                connector.Function.Add("account0=" + textBoxAccount.Text);
            }
            else
            {
                connector.Function.Add("account0=" + comboBoxAccount.Text);
            }

            // The full report key is stored next to the shortened command, so RestoreFunction can
            // select the matching radio button again.
            connector.Function.Add("report=" + wizardSelection);

            // parse function arguments for selected params
            if (RadioButtonContactActivites.Checked || radioButtonOpens.Checked ||
                radioButtonClicks.Checked || radioButtonForwards.Checked ||
                radioButtonBounces.Checked || radioButtonSends.Checked ||
                radioButtonUnsubs.Checked)
            {
                // put contactId first
                connector.NixOrReplaceArg("contactId", textBoxContactId1);
                // modified_since is written only when "since" is ticked, and its form depends on
                // the start mode chosen in groupBoxStart. Those four radio buttons form their own
                // group, separate from the report buttons on tabPage3.
                if (checkBoxStart.Checked)
                {
                    if (radioButtonStartDate.Checked)
                    {
                        connector.NixOrReplaceArgAsDate("modified_since", dateTimePickerStart);
                    }
                    else if (radioButtonStartAt.Checked)
                    {
                        connector.NixOrReplaceArgComboBox("modified_since", comboBoxStart);
                    }
                    else if (radioButtonStartValue.Checked)
                    {
                        connector.NixOrReplaceArg("modified_since", textBoxStartValue);
                    }
                    else if (radioButtonDuration.Checked)
                    {
                        // In duration mode, modified_since carries the count from textBoxDuration
                        // and a separate duration argument carries the unit, e.g. "1" and
                        // "months". SavedStartMode relies on that duration argument to recognise
                        // this mode.
                        connector.NixOrReplaceArg("modified_since", textBoxDuration);
                        connector.NixOrReplaceArgComboBox("duration", comboBoxDuration);
                    }
                }
                // limit starts as "0" in the designer, which the form's hint text describes as
                // returning all rows.
                connector.NixOrReplaceArg("limit", textBoxLimit1);
            }
            else if (radioButtonSummary.Checked || radioButtonSummaryCampaign.Checked)
            {
                // The two summary reports use opt2, whose only input is its own contactId box, so
                // no since or limit arguments are written for them.
                connector.NixOrReplaceArg("contactId", textBoxContactId2);
            }

            connector.Function.Add("=END");            
            // Setting DialogResult on a modal form closes it and gives OK to the code that called
            // ShowDialog.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Works in two passes. First, every entry that starts with "=" is split into a key and a
        /// value and merged into Connector.Current.workingArgs. Then the connector's getters and
        /// Restore helpers read those arguments back into the matching controls.
        /// </summary>
        private void RestoreFunction (List<string> args)
        {
            foreach (string s in args)
            {
                if (s.StartsWith("="))
                {
                    // Strips the leading "=" and splits at the first remaining "=". So "=limit=10"
                    // gives key "limit" and value "10", and "=a=b=c" gives key "a" and value
                    // "b=c".
                    string arg = s.Substring("=".Length);
                    string key = arg.Substring(0, arg.IndexOf("="));
                    string value = arg.Substring(arg.IndexOf("=") + 1);

                    // A repeated key becomes a list. The first repeat replaces the stored string
                    // with a two-item list, and later repeats copy that list and append, so the
                    // values keep their order. A stored value of any other type is left as it is.
                    if (Connector.Current.workingArgs.ContainsKey(key))
                    {
                        object obj = Connector.Current.workingArgs[key];

                        if (obj.GetType() == typeof(string))
                        {
                            List<string> x = new List<string>();
                            x.Add((string)obj);
                            x.Add(value);
                            Connector.Current.workingArgs.Remove(key);
                            Connector.Current.workingArgs.Add(key, x);
                        }
                        else if (obj.GetType() == typeof(List<string>))
                        {
                            List<string> x = new List<string>((List<string>)obj);
                            x.Add(value);
                            Connector.Current.workingArgs.Remove(key);
                            Connector.Current.workingArgs.Add(key, x);
                        }
                    }
                    else
                    {                        
                        Connector.Current.workingArgs.Add(key, value);
                    }
                }
            }

            // set stuff first
            if (connector.hasArg("apikey0"))
            {
                // The apikey0 marker written by BuildFunction decides whether account0 goes into
                // the text box or the combo box.
                textBoxAccount.Text = connector.getStringArg("account0");
            }
            else
            {
                comboBoxAccount.Text = connector.getStringArg("account0");
            }

            // figure out what report we're doing now and select option
            string setting = connector.getStringArg("report");
            // Each report key written by BuildFunction checks its radio button. That fires the
            // button's handler, which swaps in the right options page before the stored values are
            // put into that page's controls.
            if (setting == "contact_activities")
            {
                RadioButtonContactActivites.Checked = true;
                connector.RestoreArg("contactId", textBoxContactId1);
                // Each check tests the mode that modified_since was saved in, so only the
                // matching branch runs and its radio button stays selected.
                if (SavedStartMode() == "date")
                {
                    checkBoxStart.Checked = true;
                    radioButtonStartDate.Checked = true;
                    // RestoreArgAsDate is given the same "yyyy-MM-dd" pattern that SavedStartMode
                    // uses to recognise a date.
                    connector.RestoreArgAsDate("modified_since", dateTimePickerStart, "yyyy-MM-dd");
                }
                if (SavedStartMode() == "at")
                {
                    checkBoxStart.Checked = true;
                    radioButtonStartAt.Checked = true;
                    connector.RestoreArgComboBox("modified_since", comboBoxStart);
                }
                if (SavedStartMode() == "value")
                {
                    checkBoxStart.Checked = true;
                    radioButtonStartValue.Checked = true;
                    connector.RestoreArg("modified_since", textBoxStartValue);
                }
                if (SavedStartMode() == "duration")
                {
                    checkBoxStart.Checked = true;
                    radioButtonDuration.Checked = true;
                    // Changing textBoxDuration's text also fires textBoxDuration_TextChanged,
                    // which selects the same duration mode, so the handler and these lines agree.
                    connector.RestoreArg("modified_since", textBoxDuration);
                    connector.RestoreArgComboBox("duration", comboBoxDuration);
                }

                // limit is restored for every report that uses opt1; the summary reports below
                // restore only contactId, into textBoxContactId2.
                connector.RestoreArg("limit", textBoxLimit1);
            }

            if (setting == "contact_summary")
            {
                radioButtonSummary.Checked = true;
                connector.RestoreArg("contactId", textBoxContactId2);
            }

            if (setting == "contact_summary_by_campaign")
            {
                radioButtonSummaryCampaign.Checked = true;
                connector.RestoreArg("contactId", textBoxContactId2);
            }

            // bounces and the four reports after it repeat the contact_activities steps with their
            // own radio button. A report key that matches none of these blocks leaves the contact
            // activities selection made in the constructor.
            if (setting == "bounces")
            {
                radioButtonBounces.Checked = true;
                connector.RestoreArg("contactId", textBoxContactId1);
                if (SavedStartMode() == "date")
                {
                    checkBoxStart.Checked = true;
                    radioButtonStartDate.Checked = true;
                    connector.RestoreArgAsDate("modified_since", dateTimePickerStart, "yyyy-MM-dd");
                }
                if (SavedStartMode() == "at")
                {
                    checkBoxStart.Checked = true;
                    radioButtonStartAt.Checked = true;
                    connector.RestoreArgComboBox("modified_since", comboBoxStart);
                }
                if (SavedStartMode() == "value")
                {
                    checkBoxStart.Checked = true;
                    radioButtonStartValue.Checked = true;
                    connector.RestoreArg("modified_since", textBoxStartValue);
                }
                if (SavedStartMode() == "duration")
                {
                    checkBoxStart.Checked = true;
                    radioButtonDuration.Checked = true;
                    connector.RestoreArg("modified_since", textBoxDuration);
                    connector.RestoreArgComboBox("duration", comboBoxDuration);
                }

                connector.RestoreArg("limit", textBoxLimit1);
            }

            if (setting == "clicks")
            {
                radioButtonClicks.Checked = true;
                connector.RestoreArg("contactId", textBoxContactId1);
                if (SavedStartMode() == "date")
                {
                    checkBoxStart.Checked = true;
                    radioButtonStartDate.Checked = true;
                    connector.RestoreArgAsDate("modified_since", dateTimePickerStart, "yyyy-MM-dd");
                }
                if (SavedStartMode() == "at")
                {
                    checkBoxStart.Checked = true;
                    radioButtonStartAt.Checked = true;
                    connector.RestoreArgComboBox("modified_since", comboBoxStart);
                }
                if (SavedStartMode() == "value")
                {
                    checkBoxStart.Checked = true;
                    radioButtonStartValue.Checked = true;
                    connector.RestoreArg("modified_since", textBoxStartValue);
                }
                if (SavedStartMode() == "duration")
                {
                    checkBoxStart.Checked = true;
                    radioButtonDuration.Checked = true;
                    connector.RestoreArg("modified_since", textBoxDuration);
                    connector.RestoreArgComboBox("duration", comboBoxDuration);
                }

                connector.RestoreArg("limit", textBoxLimit1);
            }

            if (setting == "forwards")
            {
                radioButtonForwards.Checked = true;
                connector.RestoreArg("contactId", textBoxContactId1);
                if (SavedStartMode() == "date")
                {
                    checkBoxStart.Checked = true;
                    radioButtonStartDate.Checked = true;
                    connector.RestoreArgAsDate("modified_since", dateTimePickerStart, "yyyy-MM-dd");
                }
                if (SavedStartMode() == "at")
                {
                    checkBoxStart.Checked = true;
                    radioButtonStartAt.Checked = true;
                    connector.RestoreArgComboBox("modified_since", comboBoxStart);
                }
                if (SavedStartMode() == "value")
                {
                    checkBoxStart.Checked = true;
                    radioButtonStartValue.Checked = true;
                    connector.RestoreArg("modified_since", textBoxStartValue);
                }
                if (SavedStartMode() == "duration")
                {
                    checkBoxStart.Checked = true;
                    radioButtonDuration.Checked = true;
                    connector.RestoreArg("modified_since", textBoxDuration);
                    connector.RestoreArgComboBox("duration", comboBoxDuration);
                }

                connector.RestoreArg("limit", textBoxLimit1);
            }

            if (setting == "opens")
            {
                radioButtonOpens.Checked = true;
                connector.RestoreArg("contactId", textBoxContactId1);
                if (SavedStartMode() == "date")
                {
                    checkBoxStart.Checked = true;
                    radioButtonStartDate.Checked = true;
                    connector.RestoreArgAsDate("modified_since", dateTimePickerStart, "yyyy-MM-dd");
                }
                if (SavedStartMode() == "at")
                {
                    checkBoxStart.Checked = true;
                    radioButtonStartAt.Checked = true;
                    connector.RestoreArgComboBox("modified_since", comboBoxStart);
                }
                if (SavedStartMode() == "value")
                {
                    checkBoxStart.Checked = true;
                    radioButtonStartValue.Checked = true;
                    connector.RestoreArg("modified_since", textBoxStartValue);
                }
                if (SavedStartMode() == "duration")
                {
                    checkBoxStart.Checked = true;
                    radioButtonDuration.Checked = true;
                    connector.RestoreArg("modified_since", textBoxDuration);
                    connector.RestoreArgComboBox("duration", comboBoxDuration);
                }

                connector.RestoreArg("limit", textBoxLimit1);
            }

            if (setting == "sends")
            {
                radioButtonSends.Checked = true;
                connector.RestoreArg("contactId", textBoxContactId1);
                if (SavedStartMode() == "date")
                {
                    checkBoxStart.Checked = true;
                    radioButtonStartDate.Checked = true;
                    connector.RestoreArgAsDate("modified_since", dateTimePickerStart, "yyyy-MM-dd");
                }
                if (SavedStartMode() == "at")
                {
                    checkBoxStart.Checked = true;
                    radioButtonStartAt.Checked = true;
                    connector.RestoreArgComboBox("modified_since", comboBoxStart);
                }
                if (SavedStartMode() == "value")
                {
                    checkBoxStart.Checked = true;
                    radioButtonStartValue.Checked = true;
                    connector.RestoreArg("modified_since", textBoxStartValue);
                }
                if (SavedStartMode() == "duration")
                {
                    checkBoxStart.Checked = true;
                    radioButtonDuration.Checked = true;
                    connector.RestoreArg("modified_since", textBoxDuration);
                    connector.RestoreArgComboBox("duration", comboBoxDuration);
                }

                connector.RestoreArg("limit", textBoxLimit1);
            }

            // "unsubscribes" is the key set by radioButtonUnsubs_CheckedChanged.
            if (setting == "unsubscribes")
            {
                radioButtonUnsubs.Checked = true;
                connector.RestoreArg("contactId", textBoxContactId1);
                if (SavedStartMode() == "date")
                {
                    checkBoxStart.Checked = true;
                    radioButtonStartDate.Checked = true;
                    connector.RestoreArgAsDate("modified_since", dateTimePickerStart, "yyyy-MM-dd");
                }
                if (SavedStartMode() == "at")
                {
                    checkBoxStart.Checked = true;
                    radioButtonStartAt.Checked = true;
                    connector.RestoreArgComboBox("modified_since", comboBoxStart);
                }
                if (SavedStartMode() == "value")
                {
                    checkBoxStart.Checked = true;
                    radioButtonStartValue.Checked = true;
                    connector.RestoreArg("modified_since", textBoxStartValue);
                }
                if (SavedStartMode() == "duration")
                {
                    checkBoxStart.Checked = true;
                    radioButtonDuration.Checked = true;
                    connector.RestoreArg("modified_since", textBoxDuration);
                    connector.RestoreArgComboBox("duration", comboBoxDuration);
                }

                connector.RestoreArg("limit", textBoxLimit1);
            }
        }

        /// <summary>
        /// Tells which start mode a saved modified_since came from, or "" when it is absent.
        /// </summary>
        private string SavedStartMode ()
        {
            // The checks run in a fixed order, and the first match decides the mode.
            string value = connector.getStringArg("modified_since");
            if (string.IsNullOrEmpty(value))
            {
                return "";
            }
            // duration is tested before the date format because in duration mode modified_since
            // holds a count rather than a date.
            if (connector.hasArg("duration"))
            {
                return "duration";
            }
            DateTime date;
            // Parsing with the invariant culture and an exact pattern keeps the result independent
            // of the user's locale. A value like "This Month" fails here and falls through to the
            // item check.
            if (DateTime.TryParseExact(value, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
            {
                return "date";
            }
            if (comboBoxStart.Items.Contains(value))
            {
                return "at";
            }
            // Anything else, such as a cell reference "[Sheet1@B2]" written by
            // buttonReferenceRange1_Click, counts as a typed start value.
            return "value";
        }

        /// <summary>
        /// Nothing is added for an empty list. Otherwise "[Select...]" takes index 0 and the sorted
        /// names follow. A name starting with '*' is added without the star and becomes the
        /// selection, and if several are starred the last one wins. With no starred name, the first
        /// sorted name, at index 1, is selected.
        /// </summary>
        private void ResetAccountList (List<String> accounts)
        {
            comboBoxAccount.Items.Clear();

            if (accounts.Count > 0)
            {
                // List.Sort reorders the caller's list in place.
                accounts.Sort();
                comboBoxAccount.Items.Add("[Select...]");

                int index = 1;
                foreach (string s in accounts)
                {
                    if (s.StartsWith('*'))
                    {
                        comboBoxAccount.Items.Add(s.Substring(1));
                        index = comboBoxAccount.Items.Count - 1;
                    }
                    else
                    {
                        comboBoxAccount.Items.Add(s);
                    }
                }

                if (accounts.Count > 0)
                {
                    comboBoxAccount.SelectedIndex = index;
                }
            }
        }

        private void ExportButtonX_Click (object sender, EventArgs e)
        {
            // Opens ConnectorWizard for the chosen account and copies the id it returns into the
            // control whose Name is this button's Tag. For example, button1's Tag "textBox3" is
            // the Name of textBoxContactId1, and button2's "textBox2" is the Name of
            // textBoxContactId2.
            Button button = (Button)sender;

            // start up the function wizard
            button.Enabled = false;
            bool fromConnectionList = false;
            string account = "API_KEY_PLACEHOLDER";
            // As in BuildFunction, typed account text wins over the combo box, and which source
            // was used is passed on as fromConnectionList.
            if (!string.IsNullOrEmpty(textBoxAccount.Text))
            {
                fromConnectionList = true;
                account = textBoxAccount.Text;
            }
            else
            {
                account = comboBoxAccount.Text;
            }

            ConnectorWizard cw = new ConnectorWizard(connector, account, fromConnectionList);
            cw.ShowDialog();
            if (cw.DialogResult == DialogResult.OK)
            {
                // get the selected contact ID
                string result = cw.SelectedId();
                if (!string.IsNullOrEmpty(result) && sender.GetType() == typeof(TextBox))
                {
                    ((TextBox)sender).Text = result;
                }
                else if (sender is Button)
                {
                    // this handles all the range select buttons
                    string button1tag = ((Button)sender).Tag.ToString();
                    // Controls.Find searches by Name through all nested controls, so the Tag must
                    // match a control's designer Name, not its field name.
                    Control control = Controls.Find(button1tag, true)[0];
                    control.Text = result;
                }
            }

            // The button is enabled again after the modal wizard closes, whether or not an id was
            // chosen.
            button.Enabled = true;
        }

        /// <summary>
        /// Each report handler records its report key and shows opt1, or opt2 for the two summary
        /// reports. These handlers do not test Checked, so they also run when their button is
        /// cleared by another one.
        /// </summary>
        private void radioButtonContactActivites_CheckedChanged (object sender, EventArgs e)
        {
            wizardSelection = "contact_activities";
            tab(tabControl2, opt1);
        }

        /// <summary>
        /// Both summary reports share opt2, whose only input is a contactId.
        /// </summary>
        private void radioButtonSummary_CheckedChanged (object sender, EventArgs e)
        {
            wizardSelection = "contact_summary";
            tab(tabControl2, opt2);
        }

        private void radioButtonSummaryCampaign_CheckedChanged (object sender, EventArgs e)
        {
            wizardSelection = "contact_summary_by_campaign";
            tab(tabControl2, opt2);
        }

        private void radioButtonBounces_CheckedChanged (object sender, EventArgs e)
        {
            wizardSelection = "bounces";
            tab(tabControl2, opt1);
        }

        private void radioButtonClicks_CheckedChanged (object sender, EventArgs e)
        {
            wizardSelection = "clicks";
            tab(tabControl2, opt1);
        }

        private void radioButtonForwards_CheckedChanged (object sender, EventArgs e)
        {
            wizardSelection = "forwards";
            tab(tabControl2, opt1);
        }

        private void radioButtonOpens_CheckedChanged (object sender, EventArgs e)
        {
            wizardSelection = "opens";
            tab(tabControl2, opt1);
        }

        private void radioButtonSends_CheckedChanged (object sender, EventArgs e)
        {
            wizardSelection = "sends";
            tab(tabControl2, opt1);
        }

        private void radioButtonUnsubs_CheckedChanged (object sender, EventArgs e)
        {
            wizardSelection = "unsubscribes";
            tab(tabControl2, opt1);
        }

        /// <summary>
        /// Editing any start control selects its own mode and ticks "since", so BuildFunction will
        /// write the value. The designer attaches these handlers after setting the initial
        /// defaults, so loading the form does not tick "since", but values put back by
        /// RestoreFunction do fire them.
        /// </summary>
        private void dateTimePickerStart_ValueChanged (object sender, EventArgs e)
        {
            radioButtonStartDate.Checked = true;
            checkBoxStart.Checked = true;
        }

        private void comboBoxStart_SelectedIndexChanged (object sender, EventArgs e)
        {
            radioButtonStartAt.Checked = true;
            checkBoxStart.Checked = true;
        }

        private void comboBoxDuration_SelectedIndexChanged (object sender, EventArgs e)
        {
            radioButtonDuration.Checked = true;
            checkBoxStart.Checked = true;
        }

        private void textBoxStartValue_TextChanged (object sender, EventArgs e)
        {
            radioButtonStartValue.Checked = true;
            checkBoxStart.Checked = true;
        }

        private void textBoxDuration_TextChanged (object sender, EventArgs e)
        {
            radioButtonDuration.Checked = true;
            checkBoxStart.Checked = true;
        }

        private void buttonReferenceRange1_Click (object sender, EventArgs e)
        {
            // Lets the user point at a worksheet cell and writes it as "[Sheet@Address]" into the
            // control whose Name is the button's Tag. For example, buttonStart fills
            // textBoxStartValue, and button15 fills textBoxAccount, whose Name is "textBox4".
            Microsoft.Office.Interop.Excel.Application xlApp = (Microsoft.Office.Interop.Excel.Application)ExcelDnaUtil.Application;
            Excel.Workbook xwb = xlApp.ActiveWorkbook;

            string msg = "Enter a cell reference as the value for this field.";
            string title = "Select Cell with Constant Contact Value";

            Point currentLoc = Location;
            // The dialog is moved far off screen rather than hidden while Excel's input box is
            // open, so the sheet is free to click. The finally block puts it back even when the
            // input box throws.
            Location = new System.Drawing.Point(-20000, -20000);

            string address = string.Empty;

            try
            {
                // With type 8, Excel's InputBox returns a Range. On cancel it returns False, which
                // the as-cast turns into null, so the field is left unchanged.
                Excel.Range selection = xlApp.InputBox(msg, title, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, 8) as Excel.Range;

                if (selection != null)
                {
                    // The address is in relative A1 form without dollar signs. For a multi-cell
                    // pick such as "B2:C5", only the first cell "B2" is kept, giving e.g.
                    // "[Sheet1@B2]".
                    address = selection.get_Address(false, false, Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing);
                    if (address.Contains(":"))
                    {
                        address = address.Substring(0, address.IndexOf(":"));
                    }

                    if (sender is Button)
                    {
                        string button1tag = ((Button)sender).Tag.ToString();
                        Control control = Controls.Find(button1tag, true)[0];
                        control.Text = "[" + selection.Worksheet.Name + "@" + address + "]";
                    }
                }
            }
            catch
            {

            }
            finally
            {
                // return window to its original spot no matter what
                Location = currentLoc;
            }

            // reset focus to excel
            try
            {
                // Activating the workbook hands focus back to Excel; any failure here is ignored.
                xwb.Activate();
            }
            catch { }
        }

        private void comboBoxAccount_SelectedIndexChanged (object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The account text box overrides the combo. The combo is disabled while text is present,
        /// matching the order BuildFunction and ExportButtonX_Click use to choose the account.
        /// </summary>
        private void textBoxAccount_TextChanged (object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(textBoxAccount.Text))
            {
                comboBoxAccount.Enabled = true;
            }
            else
            {
                comboBoxAccount.Enabled = false;
            }
        }

        /// <summary>
        /// Unlike the report handlers, these start-mode handlers act only when their button becomes
        /// checked, and they tick "since" so the chosen mode is written out.
        /// </summary>
        private void radioButtonStartDate_CheckedChanged (object sender, EventArgs e)
        {
            if (radioButtonStartDate.Checked)
            {
                checkBoxStart.Checked = true;
            }
        }

        private void radioButtonStartAt_CheckedChanged (object sender, EventArgs e)
        {
            if (radioButtonStartAt.Checked)
            {
                checkBoxStart.Checked = true;
            }
        }

        private void radioButtonStartValue_CheckedChanged (object sender, EventArgs e)
        {
            if (radioButtonStartValue.Checked)
            {
                checkBoxStart.Checked = true;
            }
        }

        private void radioButtonDuration_CheckedChanged (object sender, EventArgs e)
        {
            if (radioButtonDuration.Checked)
            {
                checkBoxStart.Checked = true;
            }
        }

        private void WizardContactReports_Load (object sender, EventArgs e)
        {

        }
    }
}
