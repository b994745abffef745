/*
 * Dialog that lets the user pick one contact-list query function, fill in its options, and turn
 * the choices into a list of parameter lines stored on a shared Connector. The constructor fills
 * the account combo, and when an existing function's lines are passed in, loadForm parses them and
 * sets the matching radio buttons and fields. Each function radio button records its constant in
 * selectedFunction and makes one page the only visible page of tabControl2. On OK, makeFunction
 * rebuilds aeWizardForm.passedFunction from selectedFunction, the target and the chosen function's
 * options, then sets DialogResult so the caller can read the list back through GetFunction. Lookup
 * buttons fill the textbox named in their Tag, either from a worksheet range pick or from a second
 * wizard.
 */
using PririTia;
using PririTia.aeForm;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PririTia.cyraRa
{
    class WizardContactLists : Form
    {
        /// <summary>
        /// Connector shared with the caller; makeFunction replaces its passedFunction list, and
        /// option values are written and read only through its helper methods.
        /// </summary>
        Connector aeWizardForm;
        /// <summary>
        /// Constant of the chosen function, set by the function radio handlers; it is used as the
        /// source reference, the output-sheet suffix and the help page name.
        /// </summary>
        string selectedFunction = "";

        #region Construct

        /// <summary>
        /// Order matters: controls exist only after InitializeComponent, and checking radioButton1
        /// fires radioButtonGetLists_CheckedChanged, which sets selectedFunction and shows opt5 as
        /// the default; loadForm then overrides that default from thisFunction. A null or empty
        /// list leaves the form on the default function.
        /// </summary>
        internal WizardContactLists( Connector ae, List<string> thisFunction )
        {
            aeWizardForm = ae;
            InitializeComponent();
            radioButton1.Checked = true;
            label11.Visible = false;
            label12.Visible = false;
            label13.Visible = false;
            label14.Visible = false;
            // populateAccounts sorts this list in place.
            List<string> accounts = aeAccounts.aeGetNames();
            populateAccounts( accounts );
            if ( thisFunction != null && thisFunction.Count > 0 )
            {
                loadForm( thisFunction );
            }
        }

        internal WizardContactLists()
        {
            InitializeComponent();
            Close();
        }

        /// <summary>
        /// Reads the connector field that makeFunction filled, so it is meaningful only after the
        /// dialog closed through Finish or Next.
        /// </summary>
        internal List<string> GetFunction()
        {
            return aeWizardForm.passedFunction;
        }

        #endregion

        /// <summary>
        /// Leaves tp as the only page of tc. Pages are removed from the last index down so each
        /// RemoveAt(i) still refers to an existing page; tp is then added back and given a fixed
        /// caption.
        /// </summary>
        private void tab( TabControl tc, TabPage tp )
        {
            // remove all pages in the tabPage
            for ( int i = tc.TabPages.Count - 1; i >= 0; i-- )
            {
                tc.TabPages.RemoveAt( i );
            }
            tc.Controls.Add( tp );
            tp.Text = "Connect to API";
        }

        #region Main buttons

        /// <summary>
        /// Dispatch is on Tag, not Text: button5 shows "OK" but is tagged "Finish". Cancel closes
        /// the form, Help opens the page for selectedFunction (or a generic name when none is set),
        /// and Finish or any tag starting with "Next" builds the function.
        /// </summary>
        private void newMainButton_Click( object sender, EventArgs e )
        {
            string buttonName = ( (Control)sender ).Tag.ToString();
            if ( buttonName.Equals( "Cancel" ) )
            {
                Close();
            }
            else if ( buttonName.Equals( "Help" ) )
            {
                string b = "function";
                if ( !String.IsNullOrEmpty( this.selectedFunction ) )
                {
                    b = this.selectedFunction;
                }
                raldaDex.aeOpenURL( "https://help.priritia.com/function/" + b + raldaDex.aeqt );
            }
            else if ( buttonName.Equals( "Finish" ) )
            {
                makeFunction( buttonName );
            }
            else if ( buttonName.StartsWith( "Next" ) )
            {
                makeFunction( buttonName );
            }
        }
        #endregion

        #region function instance

        /// <summary>
        /// Builds the parameter list in a fixed order: the source line, the target, the
        /// output-sheet line, the option key/values of the chosen function through the connector's
        /// aeKeyValue helpers, and finally the AeJxp line. Setting DialogResult on the modal form
        /// closes it with OK.
        /// </summary>
        private void makeFunction( string tag )
        {
            // A new list replaces any earlier result instead of appending to it.
            aeWizardForm.passedFunction = new List<string>();

            string sourceGuidRef = selectedFunction;
            // Keeps the text before the first "_JSON" plus everything from the last one. Example:
            // "A_JSON_B_JSON_C" becomes "A" + "_JSON_C" = "A_JSON_C"; with a single occurrence,
            // "X_JSON" stays "X_JSON".
            if ( sourceGuidRef.Contains( "_JSON" ) )
            {
                sourceGuidRef = sourceGuidRef.Substring( 0, sourceGuidRef.IndexOf( "_JSON" ) )
                              + sourceGuidRef.Substring( sourceGuidRef.LastIndexOf( "_JSON" ) );
            }
            aeWizardForm.passedFunction.Add( Globals.EqualsString + sourceGuidRef );

            // A cell or name in textBox5 takes precedence over the account and adds the context
            // marker line first; textBoxTarget_TextChanged disables the combo in the same case.
            if ( !String.IsNullOrEmpty( textBox5.Text ) )
            {
                aeWizardForm.passedFunction.Add( Connector.Constants.AeProcessContext );
                aeWizardForm.passedFunction.Add( Connector.Constants.AeTargetRange + textBox5.Text );
            }
            else
            {
                aeWizardForm.passedFunction.Add( Connector.Constants.AeTargetRange + comboAccounts.Text );
            }

            // Uses the untrimmed selectedFunction, not sourceGuidRef.
            aeWizardForm.passedFunction.Add( Connector.Constants.AeProcessOutputSheet + selectedFunction );

            // Only one branch runs. radioButton1 and radioButton6 share the since options on opt5,
            // which are written only when checkBoxStart is ticked and then only for the checked
            // start radio; the duration choice writes both the amount and the unit.
            if ( radioButton1.Checked )
            {
                if ( checkBoxStart.Checked )
                {
                    if ( radioButtonStartDate.Checked )
                    {
                        aeWizardForm.aeKeyValueBuildDate( Connector.Constants.AeMsReq, dateTimePickerStart );
                    }
                    else if ( radioButtonStartAt.Checked )
                    {
                        aeWizardForm.aeKeyValueCombo( Connector.Constants.AeMsLu, comboBoxStart );
                    }
                    else if ( radioButtonStartValue.Checked )
                    {
                        aeWizardForm.aeKeyValueBuild( Connector.Constants.AeMsS, textBoxStartValue );
                    }
                    else if ( radioButtonDuration.Checked )
                    {
                        aeWizardForm.aeKeyValueBuild( Connector.Constants.AeMsD, textBoxDuration );
                        aeWizardForm.aeKeyValueCombo( Connector.Constants.AeMsU, comboBoxDuration );
                    }
                }
            }
            else if ( radioButton2.Checked )
            {
                aeWizardForm.aeKeyValueCombo( Connector.Constants.AeCcBy, comboBox3 );
            }
            else if ( radioButton3.Checked )
            {
                aeWizardForm.aeKeyValueBuild( Connector.Constants.AeCfgsList, textBox3 );
            }
            else if ( radioButton4.Checked )
            {
                aeWizardForm.aeKeyValueBuild( Connector.Constants.AeCfgsList, textBox1 );
                aeWizardForm.aeKeyValueCombo( Connector.Constants.AeCcBy, comboBox1 );
            }
            else if ( radioButton6.Checked )
            {
                // The members function also writes the list id and the limit from textBox4, whose
                // label says 0 means all.
                aeWizardForm.aeKeyValueBuild( Connector.Constants.AeCfgsList, textBox2 );
                aeWizardForm.aeKeyValueBuild( Connector.Constants.AeMsLi, textBox4 );

                if ( checkBoxStart.Checked )
                {
                    if ( radioButtonStartDate.Checked )
                    {
                        aeWizardForm.aeKeyValueBuildDate( Connector.Constants.AeMsReq, dateTimePickerStart );
                    }
                    else if ( radioButtonStartAt.Checked )
                    {
                        aeWizardForm.aeKeyValueCombo( Connector.Constants.AeMsLu, comboBoxStart );
                    }
                    else if ( radioButtonStartValue.Checked )
                    {
                        aeWizardForm.aeKeyValueBuild( Connector.Constants.AeMsS, textBoxStartValue );
                    }
                    else if ( radioButtonDuration.Checked )
                    {
                        aeWizardForm.aeKeyValueBuild( Connector.Constants.AeMsD, textBoxDuration );
                        aeWizardForm.aeKeyValueCombo( Connector.Constants.AeMsU, comboBoxDuration );
                    }
                }
            }

            aeWizardForm.passedFunction.Add( Connector.Constants.AeJxp );
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        /// <summary>
        /// Two phases. First, every line starting with aeTag is split into a key and a value and
        /// stored in Connector.aeParameters.aeValues. Only after all lines are stored do the
        /// lookups below set the account or target, pick the function radio, and load its option
        /// controls.
        /// </summary>
        private void loadForm( List<string> thisFunction )
        {
            foreach ( string line in thisFunction )
            {
                if ( line.StartsWith( Connector.aeParameters.aeTag ) )
                {
                    var p1 = line.Substring( Connector.aeParameters.aeTag.Length );
                    // The key is the text before the first AeCD and the value is the text after
                    // it, skipping one character. A tagged line without AeCD gives IndexOf -1, and
                    // Substring(0, -1) throws.
                    var p2 = p1.Substring( 0, p1.IndexOf( Connector.Constants.AeCD ) );
                    var p3 = p1.Substring( p1.IndexOf( Connector.Constants.AeCD ) + 1 );
                    var p4 = Connector.aeParameters.aeValues.ContainsKey( p2 );
                    if ( p4 )
                    {
                        // is it a string or a list
                        object p5 = Connector.aeParameters.aeValues[ p2 ];
                        if ( p5.GetType() == typeof( string ) )
                        {
                            var newList = new List<string>();
                            newList.Add( (string)p5 );
                            newList.Add( p3 );
                            Connector.aeParameters.aeValues.Remove( p2 );
                            Connector.aeParameters.aeValues.Add( p2, newList );
                        }
                        else if ( p5.GetType() == typeof( List<string> ) )
                        {
                            var newList = new List<string>( ( ( (List<string>)p5 )
                                                                  .ToArray() ) );
                            newList.Add( p3 );
                            Connector.aeParameters.aeValues.Remove( p2 );
                            Connector.aeParameters.aeValues.Add( p2, newList );
                        }
                    }
                    else
                    {
                        Connector.aeParameters.aeValues.Add( p2, p3 );
                    }
                }
            }

            // With the AeRange key present, the stored context goes into textBox5, which disables
            // the account combo through its TextChanged handler; otherwise it is shown as the
            // account name.
            if ( aeWizardForm.aeHasKey( Connector.Constants.AeRange ) )
            {
                textBox5.Text = aeWizardForm.aeGetValue( Connector.Constants.AeProcessContext );
            }
            else
            {
                comboAccounts.Text = aeWizardForm.aeGetValue( Connector.Constants.AeProcessContext );
            }

            // The stored function constant selects the radio; checking it fires its handler, which
            // sets selectedFunction and the page. An unmatched value leaves the constructor's
            // default.
            var p6 = aeWizardForm.aeGetValue( Connector.Constants.AeMs1 );
            if ( p6 == Connector.Constants.AeGETContactLists )
            {
                radioButton1.Checked = true;

                // Each non-empty since key ticks checkBoxStart and checks its radio. The radios in
                // groupBoxStart exclude each other, so if several keys are stored, the last one
                // checked (duration) remains selected.
                if ( !String.IsNullOrEmpty( aeWizardForm.aeGetValue( Connector.Constants.AeMsReq ) ) )
                {
                    checkBoxStart.Checked = true;
                    radioButtonStartDate.Checked = true;
                    aeWizardForm.aeLoadDate( Connector.Constants.AeMsReq, dateTimePickerStart, Connector.Constants.AeMsFr );
                }
                if ( !String.IsNullOrEmpty( aeWizardForm.aeGetValue( Connector.Constants.AeMsLu ) ) )
                {
                    checkBoxStart.Checked = true;
                    radioButtonStartAt.Checked = true;
                    aeWizardForm.aeLoadCombo( Connector.Constants.AeMsLu, comboBoxStart );
                }
                if ( !String.IsNullOrEmpty( aeWizardForm.aeGetValue( Connector.Constants.AeMsS ) ) )
                {
                    checkBoxStart.Checked = true;
                    radioButtonStartValue.Checked = true;
                    aeWizardForm.aeLoadText( Connector.Constants.AeMsS, textBoxStartValue );
                }
                if ( !String.IsNullOrEmpty( aeWizardForm.aeGetValue( Connector.Constants.AeMsD ) ) )
                {
                    checkBoxStart.Checked = true;
                    radioButtonDuration.Checked = true;
                    aeWizardForm.aeLoadText( Connector.Constants.AeMsD, textBoxDuration );
                    aeWizardForm.aeLoadCombo( Connector.Constants.AeMsU, comboBoxDuration );
                }
            }
            else if ( p6 == Connector.Constants.AePOSTContactLists )
            {
                radioButton2.Checked = true;
                aeWizardForm.aeLoadCombo( Connector.Constants.AeCcBy, comboBox3 );
            }
            else if ( p6 == Connector.Constants.AeContactListsListGet )
            {
                radioButton3.Checked = true;
                aeWizardForm.aeLoadText( Connector.Constants.AeCfgsList, textBox3 );
            }
            else if ( p6 == Connector.Constants.AeCurrentListMembers )
            {
                radioButton4.Checked = true;
                aeWizardForm.aeLoadText( Connector.Constants.AeCfgsList, textBox1 );
                aeWizardForm.aeLoadCombo( Connector.Constants.AeCcBy, comboBox1 );
            }
            else if ( p6 == Connector.Constants.AeContactListMembers )
            {
                radioButton6.Checked = true;
                aeWizardForm.aeLoadText( Connector.Constants.AeCfgsList, textBox2 );
                aeWizardForm.aeLoadText( Connector.Constants.AeMsLi, textBox4 );

                if ( !String.IsNullOrEmpty( aeWizardForm.aeGetValue( Connector.Constants.AeMsReq ) ) )
                {
                    checkBoxStart.Checked = true;
                    radioButtonStartDate.Checked = true;
                    aeWizardForm.aeLoadDate( Connector.Constants.AeMsReq, dateTimePickerStart, Connector.Constants.AeMsFr );
                }
                if ( !String.IsNullOrEmpty( aeWizardForm.aeGetValue( Connector.Constants.AeMsLu ) ) )
                {
                    checkBoxStart.Checked = true;
                    radioButtonStartAt.Checked = true;
                    aeWizardForm.aeLoadCombo( Connector.Constants.AeMsLu, comboBoxStart );
                }
                if ( !String.IsNullOrEmpty( aeWizardForm.aeGetValue( Connector.Constants.AeMsS ) ) )
                {
                    checkBoxStart.Checked = true;
                    radioButtonStartValue.Checked = true;
                    aeWizardForm.aeLoadText( Connector.Constants.AeMsS, textBoxStartValue );
                }
                if ( !String.IsNullOrEmpty( aeWizardForm.aeGetValue( Connector.Constants.AeMsD ) ) )
                {
                    checkBoxStart.Checked = true;
                    radioButtonDuration.Checked = true;
                    aeWizardForm.aeLoadText( Connector.Constants.AeMsD, textBoxDuration );
                    aeWizardForm.aeLoadCombo( Connector.Constants.AeMsU, comboBoxDuration );
                }
            }
        }

        /// <summary>
        /// The combo gets a blank first entry, then the names in sorted order. A name starting with
        /// '*' is shown without the star and becomes the selection; if several are starred, the
        /// last one wins. Without a star, index 1 (the first real name) is selected. Example: if a
        /// starred name lands at index 3, index 3 is selected. An empty list leaves the combo
        /// empty.
        /// </summary>
        private void populateAccounts( List<string> accounts )
        {
            comboAccounts.Items.Clear();
            if ( accounts.Count > 0 )
            {
                accounts.Sort();
                comboAccounts.Items.Add( "" );
                int preferred = 1;
                foreach ( string n in accounts )
                {
                    if ( n.StartsWith( '*' ) )
                    {
                        comboAccounts.Items.Add( n.Substring( 1 ) );
                        preferred = comboAccounts.Items.Count - 1;
                    }
                    else
                    {
                        comboAccounts.Items.Add( n );
                    }
                }
                if ( accounts.Count > 0 )
                {
                    comboAccounts.SelectedIndex = preferred;
                }
            }
        }

        private void dropDownButton_Click( object sender, EventArgs e )
        {
            ( (Button)sender ).Enabled = false;

            // The second wizard receives textBox5's text with isSelection true, or else the
            // account name with isSelection false.
            bool isSelection = false;
            string defineName = "textBox1";
            if ( !String.IsNullOrEmpty( textBox5.Text ) )
            {
                isSelection = true;
                defineName = textBox5.Text;
            }
            else
            {
                defineName = comboAccounts.Text;
            }

            // ShowDialog blocks until that wizard closes; the button stays disabled meanwhile, so
            // it cannot open a second copy.
            WizardRefCompute r = new WizardRefCompute( aeWizardForm, defineName, isSelection );
            r.ShowDialog();
            if ( r.DialogResult == System.Windows.Forms.DialogResult.OK )
            {
                string id = r.SelectedId();
                if ( !String.IsNullOrEmpty( id ) && sender.GetType() == typeof( TextBox ) )
                {
                    ( (TextBox)sender ).Text = id;
                }
                else if ( sender is Button )
                {
                    // The button's Tag names the control to fill, for example button1 targets
                    // textBox3. Find searches child controls recursively across the tab pages, and
                    // c[0] requires a control with that name to exist.
                    var s = ( ( (Button)sender ).Tag ).ToString();
                    var c = this.Controls.Find( s, true );
                    c[ 0 ].Text = id;
                }
            }

            ( (Button)sender ).Enabled = true;
        }

        #endregion

        #region primary function

        /// <summary>
        /// Get lists shares opt5 with get list members but hides the list id, limit and lookup
        /// controls that only the members function writes.
        /// </summary>
        private void radioButtonGetLists_CheckedChanged( object sender, EventArgs e )
        {
            if ( radioButton1.Checked )
            {
                selectedFunction = Connector.Constants.AeGETContactLists;
                tab( tabControl2, opt5 );
                label11.Visible = false;
                label12.Visible = false;
                label13.Visible = false;
                label14.Visible = false;
                textBox2.Visible = false;
                textBox4.Visible = false;
                button7.Visible = false;
                button3.Visible = false;
            }
        }

        private void radioButtonAddList_CheckedChanged( object sender, EventArgs e )
        {
            if ( radioButton2.Checked )
            {
                selectedFunction = Connector.Constants.AePOSTContactLists;
                tab( tabControl2, opt2 );
            }
        }

        private void radioButtonGetList_CheckedChanged( object sender, EventArgs e )
        {
            if ( radioButton3.Checked )
            {
                selectedFunction = Connector.Constants.AeContactListsListGet;
                tab( tabControl2, opt3 );
            }
        }

        private void radioButtonUpdateList_CheckedChanged( object sender, EventArgs e )
        {
            if ( radioButton4.Checked )
            {
                selectedFunction = Connector.Constants.AeCurrentListMembers;
                tab( tabControl2, opt4 );
            }
        }

        /// <summary>
        /// Shows the list id, limit and lookup controls that the get lists handler hides on the
        /// shared opt5 page.
        /// </summary>
        private void radioButtonGetMembers_CheckedChanged( object sender, EventArgs e )
        {
            if ( radioButton6.Checked )
            {
                selectedFunction = Connector.Constants.AeContactListMembers;
                tab( tabControl2, opt5 );
                label11.Visible = true;
                label12.Visible = true;
                label13.Visible = true;
                label14.Visible = true;
                textBox2.Visible = true;
                textBox4.Visible = true;
                button7.Visible = true;
                button3.Visible = true;
            }
        }

        #endregion

        #region Date Of Activity

        private void checkBoxStart_CheckedChanged( object sender, EventArgs e )
        {
        }

        /// <summary>
        /// Editing any since control checks its radio and ticks checkBoxStart, so makeFunction
        /// includes that option without a separate click.
        /// </summary>
        private void startDateSelected( object sender, EventArgs e )
        {
            radioButtonStartDate.Checked = true;
            checkBoxStart.Checked = true;
        }

        private void comboBoxStartSelected( object sender, EventArgs e )
        {
            radioButtonStartAt.Checked = true;
            checkBoxStart.Checked = true;
        }

        private void durationUnitSelected( object sender, EventArgs e )
        {
            radioButtonDuration.Checked = true;
            checkBoxStart.Checked = true;
        }

        private void textBoxStartValueSelected( object sender, EventArgs e )
        {
            radioButtonStartValue.Checked = true;
            checkBoxStart.Checked = true;
        }

        private void durationSelected( object sender, EventArgs e )
        {
            radioButtonDuration.Checked = true;
            checkBoxStart.Checked = true;
        }
        #endregion

        #region Lookup

        /// <summary>
        /// Lets the user pick a cell range in the workbook and writes a sheet-qualified address
        /// into the control named by the button's Tag. The workbook active at the start is
        /// reactivated afterwards.
        /// </summary>
        private void lookup_Click( object sender, EventArgs e )
        {
            Microsoft.Office.Interop.Excel.Application xla = (Microsoft.Office.Interop.Excel.Application)ExcelDna.Integration.ExcelDnaUtil.Application;
            Microsoft.Office.Interop.Excel.Workbook  wb = xla.ActiveWorkbook;
            string boxMsg = Connector.Constants.AeWWo;
            string boxTitle = Connector.Constants.AeWWz;
            var point = Location;
            // Moves the form far off-screen while the range picker is open, so the sheet can be
            // seen; finally restores the position even when the pick throws.
            Location = new System.Drawing.Point( -20000, -20000 );

            string result = "";
            Microsoft.Office.Interop.Excel.Range dataRange = null;

            try
            {
                // Type 8 makes InputBox return a Range; on cancel it returns a non-Range value,
                // the as-cast gives null, and nothing is written.
                dataRange = xla.InputBox( boxMsg, boxTitle, System.Type.Missing, System.Type.Missing, System.Type.Missing,
                                   System.Type.Missing, System.Type.Missing, 8 ) as Microsoft.Office.Interop.Excel.Range;
                if ( dataRange != null )
                {
                    // Relative A1 style without dollar signs, for example "B2:C5".
                    result = dataRange.get_Address( false, false, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1 );
                    if ( result.Contains( Connector.Constants.AeCede ) )
                    {
                        result = result.Substring( 0, result.IndexOf( Connector.Constants.AeCede ) );
                    }

                    if ( sender is Button )
                    {
                        var tag = ( ( (Button)sender ).Tag ).ToString();
                        var found = Controls.Find( tag, true );
                        // Result is "[" + sheet name + AeCD + address; for example, sheet Data
                        // with address B2 gives "[Data" followed by AeCD and "B2".
                        found[ 0 ].Text = "[" + dataRange.Worksheet.Name + Connector.Constants.AeCD + result;
                    }
                }
            }
            catch { }
            finally
            {
                Location = point;
            }

            try
            {
                // Returns focus to the workbook captured before the pick; any failure here is
                // ignored.
                wb.Activate();
            }
            catch { }
        }

        /// <summary>
        /// Text in textBox5 overrides the account, so the combo is disabled while textBox5 has text
        /// and is enabled again when it is cleared.
        /// </summary>
        private void textBoxTarget_TextChanged( object sender, EventArgs e )
        {
            if ( String.IsNullOrEmpty( textBox5.Text ) )
            {
                comboAccounts.Enabled = true;
            }
            else
            {
                comboAccounts.Enabled = false;
            }
        }
        #endregion

        #region (check boxes and drop down changes)

        /// <summary>
        /// Checking a since radio ticks checkBoxStart. Unchecking a radio, which happens when
        /// another radio in the group is checked, leaves the box as it is.
        /// </summary>
        private void radioButtonStartDate_CheckedChanged( object sender, EventArgs e )
        {
            if ( radioButtonStartDate.Checked )
            {
                checkBoxStart.Checked = true;
            }
        }

        private void radioButtonStartAt_CheckedChanged( object sender, EventArgs e )
        {
            if ( radioButtonStartAt.Checked )
            {
                checkBoxStart.Checked = true;
            }
        }

        private void radioButtonStartValue_CheckedChanged( object sender, EventArgs e )
        {
            if ( radioButtonStartValue.Checked )
            {
                checkBoxStart.Checked = true;
            }
        }

        private void radioButtonDuration_CheckedChanged( object sender, EventArgs e )
        {
            if ( radioButtonDuration.Checked )
            {
                checkBoxStart.Checked = true;
            }
        }

        private void textBoxLimit_TextChanged( object sender, EventArgs e )
        {
        }

        #endregion

        #region Windows Form Designer generated code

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
        private RadioButton radioButton6;
        private RadioButton radioButton4;
        private RadioButton radioButton3;
        private TabPage opt2;
        private TabPage opt3;
        private Label label7;
        private Label label8;
        private ComboBox comboBox3;
        private Button button1;
        private Label label9;
        private TextBox textBox3;
        private TabPage opt4;
        private Label label3;
        private Label label10;
        private ComboBox comboBox1;
        private Button button2;
        private Label label1;
        private TextBox textBox1;
        /// <summary>
        /// Shared options page for get lists and get list members; the radio handlers toggle which
        /// of its controls are visible.
        /// </summary>
        private TabPage opt5;
        private Button button3;
        private TextBox textBox2;
        private TextBox textBox4;
        private Label label38;
        private ComboBox comboAccounts;
        private Button button7;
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
        private Button button15;
        /// <summary>
        /// Cell reference or name target; when it has text, it replaces the account in makeFunction
        /// and dropDownButton_Click.
        /// </summary>
        private TextBox textBox5;
        private Button button9;
        private Button button8;
        private Label label2;
        private Label label20;
        private Label label6;
        private Label label14;
        private Label label13;
        private Label label12;
        private Label label11;

        protected override void Dispose( bool disposing )
        {
            if ( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Button Tags carry the name of the control they fill, for example button9 and button1
        /// both target textBox3, and the main buttons' Tags drive newMainButton_Click. Default Text
        /// and Checked values are set before their handlers are attached, so values such as
        /// textBoxDuration "1" do not trigger the since handlers during construction.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( WizardContactLists ) );
            this.tabControl1 = new TabControl();
            this.tabPage3 = new TabPage();
            this.label6 = new Label();
            this.label20 = new Label();
            this.button15 = new Button();
            this.textBox5 = new TextBox();
            this.label38 = new Label();
            this.comboAccounts = new ComboBox();
            this.radioButton6 = new RadioButton();
            this.radioButton4 = new RadioButton();
            this.radioButton3 = new RadioButton();
            this.radioButton2 = new RadioButton();
            this.radioButton1 = new RadioButton();
            this.tabControl2 = new TabControl();
            this.opt1 = new TabPage();
            this.opt2 = new TabPage();
            this.label7 = new Label();
            this.label8 = new Label();
            this.comboBox3 = new ComboBox();
            this.opt3 = new TabPage();
            this.label2 = new Label();
            this.button9 = new Button();
            this.button1 = new Button();
            this.label9 = new Label();
            this.textBox3 = new TextBox();
            this.opt4 = new TabPage();
            this.button8 = new Button();
            this.label3 = new Label();
            this.label10 = new Label();
            this.comboBox1 = new ComboBox();
            this.label1 = new Label();
            this.textBox1 = new TextBox();
            this.button2 = new Button();
            this.opt5 = new TabPage();
            this.label14 = new Label();
            this.label13 = new Label();
            this.label12 = new Label();
            this.button7 = new Button();
            this.groupBoxStart = new GroupBox();
            this.radioButtonDuration = new RadioButton();
            this.buttonStart = new Button();
            this.radioButtonStartValue = new RadioButton();
            this.radioButtonStartAt = new RadioButton();
            this.checkBoxStart = new CheckBox();
            this.radioButtonStartDate = new RadioButton();
            this.comboBoxStart = new ComboBox();
            this.comboBoxDuration = new ComboBox();
            this.textBoxDuration = new TextBox();
            this.textBoxStartValue = new TextBox();
            this.dateTimePickerStart = new DateTimePicker();
            this.textBox4 = new TextBox();
            this.label11 = new Label();
            this.textBox2 = new TextBox();
            this.button3 = new Button();
            this.panel2 = new Panel();
            this.label4 = new Label();
            this.label5 = new Label();
            this.button4 = new Button();
            this.button5 = new Button();
            this.button6 = new Button();
            this.tabControl1.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabControl2.SuspendLayout();
            this.opt2.SuspendLayout();
            this.opt3.SuspendLayout();
            this.opt4.SuspendLayout();
            this.opt5.SuspendLayout();
            this.groupBoxStart.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            //
            // tabControl1
            //
            this.tabControl1.Alignment = TabAlignment.Bottom;
            this.tabControl1.Controls.Add( this.tabPage3 );
            this.tabControl1.Dock = DockStyle.Top;
            this.tabControl1.Location = new Point( 0, 0 );
            this.tabControl1.Multiline = true;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size( 784, 544 );
            this.tabControl1.TabIndex = 2;
            //
            // tabPage3
            //
            this.tabPage3.Controls.Add( this.label6 );
            this.tabPage3.Controls.Add( this.label20 );
            this.tabPage3.Controls.Add( this.button15 );
            this.tabPage3.Controls.Add( this.textBox5 );
            this.tabPage3.Controls.Add( this.label38 );
            this.tabPage3.Controls.Add( this.comboAccounts );
            this.tabPage3.Controls.Add( this.radioButton6 );
            this.tabPage3.Controls.Add( this.radioButton4 );
            this.tabPage3.Controls.Add( this.radioButton3 );
            this.tabPage3.Controls.Add( this.radioButton2 );
            this.tabPage3.Controls.Add( this.radioButton1 );
            this.tabPage3.Controls.Add( this.tabControl2 );
            this.tabPage3.Controls.Add( this.panel2 );
            this.tabPage3.Controls.Add( this.button4 );
            this.tabPage3.Controls.Add( this.button5 );
            this.tabPage3.Controls.Add( this.button6 );
            this.tabPage3.Location = new Point( 4, 4 );
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new Padding( 3 );
            this.tabPage3.Size = new Size( 776, 518 );
            this.tabPage3.TabIndex = 101;
            this.tabPage3.Text = "tabPage3";
            this.tabPage3.UseVisualStyleBackColor = true;
            //
            // label6
            //
            this.label6.BackColor = Color.Transparent;
            this.label6.Font = new Font( "Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.label6.ForeColor = Color.ForestGreen;
            this.label6.Location = new Point( 386, 73 );
            this.label6.Margin = new Padding( 20, 10, 20, 0 );
            this.label6.Name = "label6";
            this.label6.Size = new Size( 361, 59 );
            this.label6.TabIndex = 304;
            this.label6.Text = "Select an Account, use an PririTia [range name], \r\nor click the button to use a value in a worksheet cell.";
            //
            // label20
            //
            this.label20.AutoSize = true;
            this.label20.BackColor = Color.Transparent;
            this.label20.Font = new Font( "Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.label20.ForeColor = Color.ForestGreen;
            this.label20.Location = new Point( 29, 101 );
            this.label20.Margin = new Padding( 20, 10, 20, 0 );
            this.label20.Name = "label20";
            this.label20.Size = new Size( 114, 15 );
            this.label20.TabIndex = 303;
            this.label20.Text = "Select above or use";
            //
            // button15
            //
            this.button15.BackgroundImageLayout = ImageLayout.Center;
            this.button15.Image = PririTia.Properties.Resources.top_left_expand_icon_16;
            this.button15.Location = new Point( 334, 96 );
            this.button15.Margin = new Padding( 0 );
            this.button15.Name = "button15";
            this.button15.Size = new Size( 24, 24 );
            this.button15.TabIndex = 301;
            this.button15.Tag = "textBox5";
            this.button15.UseVisualStyleBackColor = true;
            this.button15.Click += new EventHandler( this.lookup_Click );
            //
            // textBox5
            //
            this.textBox5.Location = new Point( 152, 98 );
            this.textBox5.Name = "textBox5";
            this.textBox5.Size = new Size( 179, 20 );
            this.textBox5.TabIndex = 300;
            this.textBox5.TextChanged += new EventHandler( this.textBoxTarget_TextChanged );
            //
            // label38
            //
            this.label38.AutoSize = true;
            this.label38.Font = new Font( "Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.label38.ForeColor = Color.Black;
            this.label38.Location = new Point( 80, 73 );
            this.label38.Name = "label38";
            this.label38.Size = new Size( 57, 15 );
            this.label38.TabIndex = 253;
            this.label38.Text = "Account";
            //
            // comboAccounts
            //
            this.comboAccounts.FormattingEnabled = true;
            this.comboAccounts.Location = new Point( 152, 70 );
            this.comboAccounts.Name = "comboAccounts";
            this.comboAccounts.Size = new Size( 206, 21 );
            this.comboAccounts.TabIndex = 252;
            //
            // radioButton6
            //
            this.radioButton6.AutoSize = true;
            this.radioButton6.ForeColor = Color.Black;
            this.radioButton6.Location = new Point( 581, 142 );
            this.radioButton6.Name = "radioButton6";
            this.radioButton6.Size = new Size( 100, 17 );
            this.radioButton6.TabIndex = 249;
            this.radioButton6.TabStop = true;
            this.radioButton6.Text = "get list members";
            this.radioButton6.UseVisualStyleBackColor = true;
            this.radioButton6.CheckedChanged += new EventHandler( this.radioButtonGetMembers_CheckedChanged );
            //
            // radioButton4
            //
            this.radioButton4.AutoSize = true;
            this.radioButton4.Enabled = false;
            this.radioButton4.ForeColor = Color.OrangeRed;
            this.radioButton4.Location = new Point( 666, 186 );
            this.radioButton4.Name = "radioButton4";
            this.radioButton4.Size = new Size( 73, 17 );
            this.radioButton4.TabIndex = 247;
            this.radioButton4.TabStop = true;
            this.radioButton4.Text = "update list";
            this.radioButton4.UseVisualStyleBackColor = true;
            this.radioButton4.Visible = false;
            this.radioButton4.CheckedChanged += new EventHandler( this.radioButtonUpdateList_CheckedChanged );
            //
            // radioButton3
            //
            this.radioButton3.AutoSize = true;
            this.radioButton3.ForeColor = Color.Black;
            this.radioButton3.Location = new Point( 325, 142 );
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Size = new Size( 55, 17 );
            this.radioButton3.TabIndex = 246;
            this.radioButton3.TabStop = true;
            this.radioButton3.Text = "get list";
            this.radioButton3.UseVisualStyleBackColor = true;
            this.radioButton3.CheckedChanged += new EventHandler( this.radioButtonGetList_CheckedChanged );
            //
            // radioButton2
            //
            this.radioButton2.AutoSize = true;
            this.radioButton2.Enabled = false;
            this.radioButton2.ForeColor = Color.DarkGreen;
            this.radioButton2.Location = new Point( 596, 186 );
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new Size( 58, 17 );
            this.radioButton2.TabIndex = 245;
            this.radioButton2.TabStop = true;
            this.radioButton2.Text = "add list";
            this.radioButton2.UseVisualStyleBackColor = true;
            this.radioButton2.Visible = false;
            this.radioButton2.CheckedChanged += new EventHandler( this.radioButtonAddList_CheckedChanged );
            //
            // radioButton1
            //
            this.radioButton1.AutoSize = true;
            this.radioButton1.ForeColor = Color.Black;
            this.radioButton1.Location = new Point( 63, 142 );
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new Size( 60, 17 );
            this.radioButton1.TabIndex = 244;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "get lists";
            this.radioButton1.UseVisualStyleBackColor = true;
            this.radioButton1.CheckedChanged += new EventHandler( this.radioButtonGetLists_CheckedChanged );
            //
            // tabControl2
            //
            this.tabControl2.Alignment = TabAlignment.Bottom;
            this.tabControl2.Controls.Add( this.opt1 );
            this.tabControl2.Controls.Add( this.opt2 );
            this.tabControl2.Controls.Add( this.opt3 );
            this.tabControl2.Controls.Add( this.opt4 );
            this.tabControl2.Controls.Add( this.opt5 );
            this.tabControl2.ItemSize = new Size( 20, 20 );
            this.tabControl2.Location = new Point( 28, 211 );
            this.tabControl2.Multiline = true;
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.Padding = new Point( 0, 0 );
            this.tabControl2.SelectedIndex = 0;
            this.tabControl2.Size = new Size( 723, 270 );
            this.tabControl2.TabIndex = 196;
            //
            // opt1
            //
            this.opt1.ForeColor = Color.Black;
            this.opt1.Location = new Point( 4, 4 );
            this.opt1.Name = "opt1";
            this.opt1.Padding = new Padding( 3 );
            this.opt1.Size = new Size( 715, 242 );
            this.opt1.TabIndex = 0;
            this.opt1.Text = "1";
            this.opt1.UseVisualStyleBackColor = true;
            //
            // opt2
            //
            this.opt2.BackColor = Color.MistyRose;
            this.opt2.Controls.Add( this.label7 );
            this.opt2.Controls.Add( this.label8 );
            this.opt2.Controls.Add( this.comboBox3 );
            this.opt2.Location = new Point( 4, 4 );
            this.opt2.Name = "opt2";
            this.opt2.Padding = new Padding( 3 );
            this.opt2.Size = new Size( 715, 242 );
            this.opt2.TabIndex = 1;
            this.opt2.Text = "2";
            //
            // label7
            //
            this.label7.BackColor = Color.Transparent;
            this.label7.Font = new Font( "Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.label7.ForeColor = Color.ForestGreen;
            this.label7.Location = new Point( 363, 60 );
            this.label7.Margin = new Padding( 12 );
            this.label7.Name = "label7";
            this.label7.Size = new Size( 333, 169 );
            this.label7.TabIndex = 303;
            this.label7.Text = resources.GetString( "label7.Text" );
            //
            // label8
            //
            this.label8.AutoSize = true;
            this.label8.ForeColor = Color.Black;
            this.label8.Location = new Point( 360, 25 );
            this.label8.Name = "label8";
            this.label8.Size = new Size( 80, 13 );
            this.label8.TabIndex = 302;
            this.label8.Text = "Source of data:";
            //
            // comboBox3
            //
            this.comboBox3.FormattingEnabled = true;
            this.comboBox3.Location = new Point( 455, 22 );
            this.comboBox3.Name = "comboBox3";
            this.comboBox3.Size = new Size( 241, 21 );
            this.comboBox3.TabIndex = 301;
            //
            // opt3
            //
            this.opt3.Controls.Add( this.label2 );
            this.opt3.Controls.Add( this.button9 );
            this.opt3.Controls.Add( this.button1 );
            this.opt3.Controls.Add( this.label9 );
            this.opt3.Controls.Add( this.textBox3 );
            this.opt3.Location = new Point( 4, 4 );
            this.opt3.Name = "opt3";
            this.opt3.Padding = new Padding( 3 );
            this.opt3.Size = new Size( 715, 242 );
            this.opt3.TabIndex = 2;
            this.opt3.Text = "3";
            this.opt3.UseVisualStyleBackColor = true;
            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.ForeColor = Color.ForestGreen;
            this.label2.Location = new Point( 345, 31 );
            this.label2.Margin = new Padding( 0 );
            this.label2.Name = "label2";
            this.label2.Size = new Size( 39, 13 );
            this.label2.TabIndex = 334;
            this.label2.Text = "lookup";
            //
            // button9
            //
            this.button9.BackgroundImageLayout = ImageLayout.Center;
            this.button9.Image = PririTia.Properties.Resources.top_left_expand_icon_16;
            this.button9.Location = new Point( 297, 26 );
            this.button9.Margin = new Padding( 0 );
            this.button9.Name = "button9";
            this.button9.Size = new Size( 24, 24 );
            this.button9.TabIndex = 333;
            this.button9.Tag = "textBox3";
            this.button9.UseVisualStyleBackColor = true;
            this.button9.Click += new EventHandler( this.lookup_Click );
            //
            // button1
            //
            this.button1.FlatStyle = FlatStyle.Flat;
            this.button1.ForeColor = Color.Transparent;
            this.button1.Image = PririTia.Properties.Resources.export_icon_16;
            this.button1.Location = new Point( 324, 25 );
            this.button1.Margin = new Padding( 3, 3, 0, 3 );
            this.button1.Name = "button1";
            this.button1.Size = new Size( 21, 21 );
            this.button1.TabIndex = 304;
            this.button1.Tag = "textBox3";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler( this.dropDownButton_Click );
            //
            // label9
            //
            this.label9.AutoSize = true;
            this.label9.ForeColor = Color.Black;
            this.label9.Location = new Point( 28, 31 );
            this.label9.Name = "label9";
            this.label9.Size = new Size( 30, 13 );
            this.label9.TabIndex = 303;
            this.label9.Text = "list id";
            //
            // textBox3
            //
            this.textBox3.Location = new Point( 94, 28 );
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new Size( 200, 20 );
            this.textBox3.TabIndex = 302;
            //
            // opt4
            //
            this.opt4.BackColor = Color.MistyRose;
            this.opt4.Controls.Add( this.button8 );
            this.opt4.Controls.Add( this.label3 );
            this.opt4.Controls.Add( this.label10 );
            this.opt4.Controls.Add( this.comboBox1 );
            this.opt4.Controls.Add( this.label1 );
            this.opt4.Controls.Add( this.textBox1 );
            this.opt4.Controls.Add( this.button2 );
            this.opt4.Location = new Point( 4, 4 );
            this.opt4.Name = "opt4";
            this.opt4.Padding = new Padding( 3 );
            this.opt4.Size = new Size( 715, 242 );
            this.opt4.TabIndex = 3;
            this.opt4.Text = "4";
            //
            // button8
            //
            this.button8.BackgroundImageLayout = ImageLayout.Center;
            this.button8.Image = PririTia.Properties.Resources.top_left_expand_icon_16;
            this.button8.Location = new Point( 297, 26 );
            this.button8.Margin = new Padding( 0 );
            this.button8.Name = "button8";
            this.button8.Size = new Size( 24, 24 );
            this.button8.TabIndex = 333;
            this.button8.Tag = "textBox1";
            this.button8.UseVisualStyleBackColor = true;
            this.button8.Click += new EventHandler( this.lookup_Click );
            //
            // label3
            //
            this.label3.BackColor = Color.Transparent;
            this.label3.Font = new Font( "Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.label3.ForeColor = Color.ForestGreen;
            this.label3.Location = new Point( 364, 61 );
            this.label3.Margin = new Padding( 12 );
            this.label3.Name = "label3";
            this.label3.Size = new Size( 333, 169 );
            this.label3.TabIndex = 310;
            this.label3.Text = resources.GetString( "label3.Text" );
            //
            // label10
            //
            this.label10.AutoSize = true;
            this.label10.ForeColor = Color.Black;
            this.label10.Location = new Point( 361, 26 );
            this.label10.Name = "label10";
            this.label10.Size = new Size( 80, 13 );
            this.label10.TabIndex = 309;
            this.label10.Text = "Source of data:";
            //
            // comboBox1
            //
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new Point( 456, 23 );
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new Size( 241, 21 );
            this.comboBox1.TabIndex = 308;
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.ForeColor = Color.Black;
            this.label1.Location = new Point( 28, 31 );
            this.label1.Name = "label1";
            this.label1.Size = new Size( 30, 13 );
            this.label1.TabIndex = 306;
            this.label1.Text = "list id";
            //
            // textBox1
            //
            this.textBox1.Location = new Point( 94, 28 );
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size( 200, 20 );
            this.textBox1.TabIndex = 305;
            //
            // button2
            //
            this.button2.FlatStyle = FlatStyle.Flat;
            this.button2.ForeColor = Color.Transparent;
            this.button2.Image = PririTia.Properties.Resources.export_icon_16;
            this.button2.Location = new Point( 324, 25 );
            this.button2.Name = "button2";
            this.button2.Size = new Size( 21, 21 );
            this.button2.TabIndex = 307;
            this.button2.Tag = "textBox1";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new EventHandler( this.dropDownButton_Click );
            //
            // opt5
            //
            this.opt5.Controls.Add( this.label14 );
            this.opt5.Controls.Add( this.label13 );
            this.opt5.Controls.Add( this.label12 );
            this.opt5.Controls.Add( this.button7 );
            this.opt5.Controls.Add( this.groupBoxStart );
            this.opt5.Controls.Add( this.textBox4 );
            this.opt5.Controls.Add( this.label11 );
            this.opt5.Controls.Add( this.textBox2 );
            this.opt5.Controls.Add( this.button3 );
            this.opt5.Location = new Point( 4, 4 );
            this.opt5.Name = "opt5";
            this.opt5.Padding = new Padding( 3 );
            this.opt5.Size = new Size( 715, 242 );
            this.opt5.TabIndex = 4;
            this.opt5.Text = "5";
            this.opt5.UseVisualStyleBackColor = true;
            //
            // label14
            //
            this.label14.AutoSize = true;
            this.label14.ForeColor = Color.ForestGreen;
            this.label14.Location = new Point( 215, 58 );
            this.label14.Name = "label14";
            this.label14.Size = new Size( 69, 13 );
            this.label14.TabIndex = 337;
            this.label14.Text = "Enter 0 for all";
            //
            // label13
            //
            this.label13.AutoSize = true;
            this.label13.ForeColor = Color.Black;
            this.label13.Location = new Point( 30, 58 );
            this.label13.Name = "label13";
            this.label13.Size = new Size( 24, 13 );
            this.label13.TabIndex = 336;
            this.label13.Text = "limit";
            //
            // label12
            //
            this.label12.AutoSize = true;
            this.label12.ForeColor = Color.ForestGreen;
            this.label12.Location = new Point( 347, 31 );
            this.label12.Margin = new Padding( 0 );
            this.label12.Name = "label12";
            this.label12.Size = new Size( 39, 13 );
            this.label12.TabIndex = 335;
            this.label12.Text = "lookup";
            //
            // button7
            //
            this.button7.BackgroundImageLayout = ImageLayout.Center;
            this.button7.Image = PririTia.Properties.Resources.top_left_expand_icon_16;
            this.button7.Location = new Point( 297, 26 );
            this.button7.Margin = new Padding( 0 );
            this.button7.Name = "button7";
            this.button7.Size = new Size( 24, 24 );
            this.button7.TabIndex = 332;
            this.button7.Tag = "textBox2";
            this.button7.UseVisualStyleBackColor = true;
            this.button7.Click += new EventHandler( this.lookup_Click );
            //
            // groupBoxStart
            //
            this.groupBoxStart.Controls.Add( this.radioButtonDuration );
            this.groupBoxStart.Controls.Add( this.buttonStart );
            this.groupBoxStart.Controls.Add( this.radioButtonStartValue );
            this.groupBoxStart.Controls.Add( this.radioButtonStartAt );
            this.groupBoxStart.Controls.Add( this.checkBoxStart );
            this.groupBoxStart.Controls.Add( this.radioButtonStartDate );
            this.groupBoxStart.Controls.Add( this.comboBoxStart );
            this.groupBoxStart.Controls.Add( this.comboBoxDuration );
            this.groupBoxStart.Controls.Add( this.textBoxDuration );
            this.groupBoxStart.Controls.Add( this.textBoxStartValue );
            this.groupBoxStart.Controls.Add( this.dateTimePickerStart );
            this.groupBoxStart.Location = new Point( 27, 82 );
            this.groupBoxStart.Name = "groupBoxStart";
            this.groupBoxStart.Size = new Size( 415, 117 );
            this.groupBoxStart.TabIndex = 333;
            this.groupBoxStart.TabStop = false;
            this.groupBoxStart.Text = "modified_since";
            //
            // radioButtonDuration
            //
            this.radioButtonDuration.AutoSize = true;
            this.radioButtonDuration.ForeColor = Color.Black;
            this.radioButtonDuration.Location = new Point( 67, 81 );
            this.radioButtonDuration.Name = "radioButtonDuration";
            this.radioButtonDuration.Size = new Size( 63, 17 );
            this.radioButtonDuration.TabIndex = 331;
            this.radioButtonDuration.Text = "duration";
            this.radioButtonDuration.UseVisualStyleBackColor = true;
            this.radioButtonDuration.CheckedChanged += new EventHandler( this.radioButtonDuration_CheckedChanged );
            //
            // buttonStart
            //
            this.buttonStart.BackgroundImageLayout = ImageLayout.Center;
            this.buttonStart.Image = PririTia.Properties.Resources.top_left_expand_icon_16;
            this.buttonStart.Location = new Point( 381, 40 );
            this.buttonStart.Margin = new Padding( 0 );
            this.buttonStart.Name = "buttonStart";
            this.buttonStart.Size = new Size( 24, 24 );
            this.buttonStart.TabIndex = 171;
            this.buttonStart.Tag = "textBoxStartValue";
            this.buttonStart.UseVisualStyleBackColor = true;
            this.buttonStart.Click += new EventHandler( this.lookup_Click );
            //
            // radioButtonStartValue
            //
            this.radioButtonStartValue.AutoSize = true;
            this.radioButtonStartValue.ForeColor = Color.Black;
            this.radioButtonStartValue.Location = new Point( 300, 19 );
            this.radioButtonStartValue.Name = "radioButtonStartValue";
            this.radioButtonStartValue.Size = new Size( 80, 17 );
            this.radioButtonStartValue.TabIndex = 170;
            this.radioButtonStartValue.Text = "start (value)";
            this.radioButtonStartValue.UseVisualStyleBackColor = true;
            this.radioButtonStartValue.CheckedChanged += new EventHandler( this.radioButtonStartValue_CheckedChanged );
            //
            // radioButtonStartAt
            //
            this.radioButtonStartAt.AutoSize = true;
            this.radioButtonStartAt.ForeColor = Color.Black;
            this.radioButtonStartAt.Location = new Point( 182, 19 );
            this.radioButtonStartAt.Name = "radioButtonStartAt";
            this.radioButtonStartAt.Size = new Size( 57, 17 );
            this.radioButtonStartAt.TabIndex = 169;
            this.radioButtonStartAt.Text = "start of";
            this.radioButtonStartAt.UseVisualStyleBackColor = true;
            this.radioButtonStartAt.CheckedChanged += new EventHandler( this.radioButtonStartAt_CheckedChanged );
            //
            // checkBoxStart
            //
            this.checkBoxStart.AutoSize = true;
            this.checkBoxStart.ForeColor = Color.Black;
            this.checkBoxStart.Location = new Point( 6, 20 );
            this.checkBoxStart.Name = "checkBoxStart";
            this.checkBoxStart.Size = new Size( 51, 17 );
            this.checkBoxStart.TabIndex = 330;
            this.checkBoxStart.Text = "since";
            this.checkBoxStart.UseVisualStyleBackColor = true;
            //
            // radioButtonStartDate
            //
            this.radioButtonStartDate.AutoSize = true;
            this.radioButtonStartDate.Checked = true;
            this.radioButtonStartDate.ForeColor = Color.Black;
            this.radioButtonStartDate.Location = new Point( 67, 19 );
            this.radioButtonStartDate.Name = "radioButtonStartDate";
            this.radioButtonStartDate.Size = new Size( 69, 17 );
            this.radioButtonStartDate.TabIndex = 168;
            this.radioButtonStartDate.TabStop = true;
            this.radioButtonStartDate.Text = "start date";
            this.radioButtonStartDate.UseVisualStyleBackColor = true;
            this.radioButtonStartDate.CheckedChanged += new EventHandler( this.radioButtonStartDate_CheckedChanged );
            //
            // comboBoxStart
            //
            this.comboBoxStart.FormattingEnabled = true;
            this.comboBoxStart.Items.AddRange( new object[] {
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
                "Last Year"} );
            this.comboBoxStart.Location = new Point( 182, 42 );
            this.comboBoxStart.Name = "comboBoxStart";
            this.comboBoxStart.Size = new Size( 109, 21 );
            this.comboBoxStart.TabIndex = 79;
            this.comboBoxStart.Text = "This Month";
            this.comboBoxStart.SelectedIndexChanged += new EventHandler( this.comboBoxStartSelected );
            //
            // comboBoxDuration
            //
            this.comboBoxDuration.FormattingEnabled = true;
            this.comboBoxDuration.Items.AddRange( new object[] {
                "days",
                "weeks",
                "months",
                "quarters",
                "years"} );
            this.comboBoxDuration.Location = new Point( 258, 80 );
            this.comboBoxDuration.Name = "comboBoxDuration";
            this.comboBoxDuration.Size = new Size( 105, 21 );
            this.comboBoxDuration.TabIndex = 328;
            this.comboBoxDuration.Text = "months";
            this.comboBoxDuration.SelectedIndexChanged += new EventHandler( this.durationSelected );
            //
            // textBoxDuration
            //
            this.textBoxDuration.Location = new Point( 143, 80 );
            this.textBoxDuration.Name = "textBoxDuration";
            this.textBoxDuration.Size = new Size( 109, 20 );
            this.textBoxDuration.TabIndex = 327;
            this.textBoxDuration.Text = "1";
            this.textBoxDuration.TextChanged += new EventHandler( this.durationSelected );
            //
            // textBoxStartValue
            //
            this.textBoxStartValue.Location = new Point( 297, 42 );
            this.textBoxStartValue.Name = "textBoxStartValue";
            this.textBoxStartValue.Size = new Size( 78, 20 );
            this.textBoxStartValue.TabIndex = 74;
            this.textBoxStartValue.TextChanged += new EventHandler( this.textBoxStartValueSelected );
            //
            // dateTimePickerStart
            //
            this.dateTimePickerStart.CustomFormat = "yyyy-MM-dd";
            this.dateTimePickerStart.Format = DateTimePickerFormat.Custom;
            this.dateTimePickerStart.Location = new Point( 67, 44 );
            this.dateTimePickerStart.Name = "dateTimePickerStart";
            this.dateTimePickerStart.Size = new Size( 109, 20 );
            this.dateTimePickerStart.TabIndex = 65;
            this.dateTimePickerStart.ValueChanged += new EventHandler( this.startDateSelected );
            //
            // textBox4
            //
            this.textBox4.Location = new Point( 94, 55 );
            this.textBox4.Name = "textBox4";
            this.textBox4.Size = new Size( 115, 20 );
            this.textBox4.TabIndex = 312;
            this.textBox4.Text = "0";
            this.textBox4.TextChanged += new EventHandler( this.textBoxLimit_TextChanged );
            //
            // label11
            //
            this.label11.AutoSize = true;
            this.label11.ForeColor = Color.Black;
            this.label11.Location = new Point( 28, 31 );
            this.label11.Name = "label11";
            this.label11.Size = new Size( 30, 13 );
            this.label11.TabIndex = 309;
            this.label11.Text = "list id";
            //
            // textBox2
            //
            this.textBox2.Location = new Point( 94, 28 );
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new Size( 200, 20 );
            this.textBox2.TabIndex = 308;
            //
            // button3
            //
            this.button3.FlatStyle = FlatStyle.Flat;
            this.button3.ForeColor = Color.Transparent;
            this.button3.Image = PririTia.Properties.Resources.export_icon_16;
            this.button3.Location = new Point( 324, 25 );
            this.button3.Name = "button3";
            this.button3.Size = new Size( 21, 21 );
            this.button3.TabIndex = 310;
            this.button3.Tag = "textBox2";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new EventHandler( this.dropDownButton_Click );
            //
            // panel2
            //
            this.panel2.BackColor = Color.FromArgb( ( (int)( ( (byte)( 192 ) ) ) ), ( (int)( ( (byte)( 255 ) ) ) ), ( (int)( ( (byte)( 192 ) ) ) ) );
            this.panel2.Controls.Add( this.label4 );
            this.panel2.Controls.Add( this.label5 );
            this.panel2.Dock = DockStyle.Top;
            this.panel2.Location = new Point( 3, 3 );
            this.panel2.Margin = new Padding( 0 );
            this.panel2.Name = "panel2";
            this.panel2.Padding = new Padding( 10 );
            this.panel2.Size = new Size( 770, 55 );
            this.panel2.TabIndex = 113;
            //
            // label4
            //
            this.label4.BackColor = Color.Transparent;
            this.label4.Font = new Font( "Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.label4.ForeColor = Color.Black;
            this.label4.Location = new Point( 146, 10 );
            this.label4.Margin = new Padding( 0 );
            this.label4.Name = "label4";
            this.label4.Size = new Size( 602, 34 );
            this.label4.TabIndex = 101;
            this.label4.Text = "Make a query to the Constant Contact API about your account, returning the results into a table.";
            //
            // label5
            //
            this.label5.BackColor = Color.Transparent;
            this.label5.Font = new Font( "Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.label5.ForeColor = Color.Black;
            this.label5.Location = new Point( 1, 1 );
            this.label5.Margin = new Padding( 10 );
            this.label5.Name = "label5";
            this.label5.Size = new Size( 135, 53 );
            this.label5.TabIndex = 99;
            this.label5.Text = "Contact Lists";
            this.label5.TextAlign = ContentAlignment.MiddleCenter;
            //
            // button4
            //
            this.button4.BackColor = SystemColors.Control;
            this.button4.Font = new Font( "Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.button4.ForeColor = Color.Black;
            this.button4.Location = new Point( 8, 487 );
            this.button4.Name = "button4";
            this.button4.Size = new Size( 75, 23 );
            this.button4.TabIndex = 112;
            this.button4.Tag = "Help";
            this.button4.Text = "Help";
            this.button4.UseVisualStyleBackColor = false;
            this.button4.Click += new EventHandler( this.newMainButton_Click );
            //
            // button5
            //
            this.button5.BackColor = SystemColors.Control;
            this.button5.Font = new Font( "Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.button5.ForeColor = Color.Black;
            this.button5.Location = new Point( 612, 487 );
            this.button5.Name = "button5";
            this.button5.Size = new Size( 75, 23 );
            this.button5.TabIndex = 2;
            this.button5.Tag = "Finish";
            this.button5.Text = "OK";
            this.button5.UseVisualStyleBackColor = false;
            this.button5.Click += new EventHandler( this.newMainButton_Click );
            //
            // button6
            //
            this.button6.BackColor = SystemColors.Control;
            this.button6.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button6.Font = new Font( "Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.button6.ForeColor = Color.Black;
            this.button6.Location = new Point( 693, 487 );
            this.button6.Name = "button6";
            this.button6.Size = new Size( 75, 23 );
            this.button6.TabIndex = 111;
            this.button6.Tag = "Cancel";
            this.button6.Text = "Cancel";
            this.button6.UseVisualStyleBackColor = false;
            this.button6.Click += new EventHandler( this.newMainButton_Click );
            //
            // WizardContactLists
            //
            this.AcceptButton = this.button5;
            this.AutoScaleDimensions = new SizeF( 6F, 13F );
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size( 784, 527 );
            this.Controls.Add( this.tabControl1 );
            this.ForeColor = Color.Black;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Margin = new Padding( 4 );
            this.Name = "WizardContactLists";
            this.Text = "PririTia Wizard";
            this.tabControl1.ResumeLayout( false );
            this.tabPage3.ResumeLayout( false );
            this.tabPage3.PerformLayout();
            this.tabControl2.ResumeLayout( false );
            this.opt2.ResumeLayout( false );
            this.opt2.PerformLayout();
            this.opt3.ResumeLayout( false );
            this.opt3.PerformLayout();
            this.opt4.ResumeLayout( false );
            this.opt4.PerformLayout();
            this.opt5.ResumeLayout( false );
            this.opt5.PerformLayout();
            this.groupBoxStart.ResumeLayout( false );
            this.groupBoxStart.PerformLayout();
            this.panel2.ResumeLayout( false );
            this.ResumeLayout( false );
        }

        #endregion
    }
}
