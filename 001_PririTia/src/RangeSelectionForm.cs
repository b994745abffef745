/*
 * Lets the user pick a location and a set of options inside Excel, then hands them back as a list
 * of strings. The constructor captures the Excel application and the names of the active workbook
 * and sheet. It then fills the controls from an earlier list through loadParameter. OK calls
 * saveParameter, which rebuilds the list that GetFunction returns. Closing the form by any route
 * reactivates the captured workbook and sheet. The two CheckedChanged handlers keep highlight1 and
 * highlight4 from being checked together.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ExcelDna.Integration;
using Excel = Microsoft.Office.Interop.Excel;

namespace PririTia
{
    internal partial class RangeSelectionForm : Form
    {
        internal Excel.Application app;
        private ConfigParser parser;
        private string wb;
        private string ws;

        internal RangeSelectionForm(ConfigParser parser, List<string> parameter)
        {
            app = (Excel.Application)ExcelDnaUtil.Application;
            InitializeComponent();
            // Set after InitializeComponent, so this height overrides the size the designer code
            // gives the form.
            this.Height = 449;
            // The workbook and sheet are stored by name only, so FormClosing can look them up
            // again later.
            wb = app.ActiveWorkbook.Name;
            ws = (app.ActiveSheet).Name;
            this.parser = parser;
            opt_xyz.Checked = true;
            // This runs after InitializeComponent because loadParameter writes into controls that
            // must already exist.
            if (parameter != null) { loadParameter(parameter); }
        }

        /// <summary>
        /// Returns null until saveParameter or loadParameter has assigned the list.
        /// </summary>
        internal List<string> GetFunction() { return result; }

        private void Button_Click(object sender, EventArgs e)
        {
            // Dispatch uses each button's Tag rather than its Text, so every button wired to this
            // handler needs a non-null Tag.
            String strTag = ((Control)sender).Tag.ToString();
            if (strTag.Equals("Cancel"))
            {
                this.Close();
            }
            else if (strTag.Equals(AnalyticsPanel.Messages[724]))
            {
                // Show rather than ShowDialog, so the help window stays open beside this form.
                ExportRequest request = new ExportRequest(AnalyticsPanel.Messages[1834], (string)parser.ExportStatus);
                request.Show();
            }
            else if (strTag.Equals("OK"))
            {
                saveParameter();
            }
        }

        #region faActionResult
        private List<string> result;
        #endregion
        private void saveParameter()
        {
            // Entry order: two entries carrying txt_type's text under different prefixes, the
            // optional response values, one entry per checked flag, and Messages[59] always last.
            result = new List<string>();
            result.Add(AnalyticsPanel.Messages[1835] + txt_type.Text);
            result.Add(AnalyticsPanel.Messages[731] + txt_type.Text);

            // The response text is written only when the txt_type2 option is selected and the text
            // box is not empty.
            if (txt_type2.Checked && !string.IsNullOrEmpty(txt_response.Text)) { result.Add(AnalyticsPanel.Messages[1483] + txt_response.Text); }

            if (highlight1.Checked) { result.Add(AnalyticsPanel.Messages[1429]); }
            if (highlight2.Checked) { result.Add(AnalyticsPanel.Messages[1430]); }
            if (highlight3.Checked) { result.Add(AnalyticsPanel.Messages[1836]); }
            if (direct.Checked) { result.Add(AnalyticsPanel.Messages[1837]); }
            // cbo_value and chk_option are recorded only while highlight4 is checked.
            if (highlight4.Checked)
            {
                result.Add(AnalyticsPanel.Messages[1838]);
                result.Add(AnalyticsPanel.Messages[1839] + cbo_value.Text);
                if (chk_option.Checked) { result.Add(AnalyticsPanel.Messages[1840]); }
            }
            result.Add(AnalyticsPanel.Messages[59]);

            // Setting DialogResult on a form shown with ShowDialog closes it, so OK needs no
            // explicit Close.
            this.DialogResult = DialogResult.OK;
        }

        private void loadParameter(List<string> parameter)
        {
            // Each entry is tested against the prefixes in order, and only the first match is
            // applied.
            foreach (String par in parameter)
            {
                if (par.StartsWith(AnalyticsPanel.Messages[731], StringComparison.OrdinalIgnoreCase))
                {
                    // The value is whatever follows the first Messages[157] separator. If the
                    // separator is absent, IndexOf gives -1, so Substring(0) keeps the whole
                    // entry.
                    txt_type.Text = par.Substring(par.IndexOf(AnalyticsPanel.Messages[157])+1);
                }
                else if (par.StartsWith(AnalyticsPanel.Messages[1483], StringComparison.OrdinalIgnoreCase))
                {
                    txt_response.Text = par.Substring(par.IndexOf(AnalyticsPanel.Messages[157])+1);
                    txt_type2.Checked = true;
                }
                else if (par.StartsWith(AnalyticsPanel.Messages[1488], StringComparison.OrdinalIgnoreCase))
                {
                    highlight1.Checked = true;
                }
                else if (par.StartsWith(AnalyticsPanel.Messages[1489], StringComparison.OrdinalIgnoreCase))
                {
                    highlight2.Checked = true;
                }
                else if (par.StartsWith(AnalyticsPanel.Messages[1841], StringComparison.OrdinalIgnoreCase))
                {
                    highlight3.Checked = true;
                }
                else if (par.StartsWith(AnalyticsPanel.Messages[1842], StringComparison.OrdinalIgnoreCase))
                {
                    direct.Checked = true;
                }
                else if (par.StartsWith(AnalyticsPanel.Messages[1843], StringComparison.OrdinalIgnoreCase))
                {
                    highlight4.Checked = true;
                }
                else if (par.StartsWith(AnalyticsPanel.Messages[1844], StringComparison.OrdinalIgnoreCase))
                {
                    chk_option.Checked = true;
                }
                else if (par.StartsWith(AnalyticsPanel.Messages[1839], StringComparison.OrdinalIgnoreCase))
                {
                    cbo_value.Text = par.Substring(par.IndexOf(AnalyticsPanel.Messages[157])+1);
                    // A stored combo value also turns on highlight4, even when no separate
                    // highlight4 entry is present.
                    highlight4.Checked = true;
                }
            }
            // The list is reset to empty, so GetFunction returns no stale parameters if the user
            // cancels.
            result = new List<string>();
        }

        private void cmd_selectMainRange_Click(object sender, EventArgs e)
        {
            String prompt = "Select the location to place the plot";
            String title = "Choosing Location ...";
            Excel.Range newRange = null;
            Point origin = this.Location;

            try
            {
                // The form is moved far off screen so it does not cover the cells while the user
                // picks a range. The finally block restores its position.
                this.Location = new Point(-20000, -20000);
                // With Type 8 the input box returns a Range. Cancelling returns no Range, so the
                // as cast yields null and nothing changes.
                newRange = app.InputBox(prompt, title, Type: 8) as Excel.Range;
                if (newRange != null)
                {
                    string newAddress = newRange.get_Address(false, false, Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing);
                    if (newAddress.Contains("!"))
                    {
                        // Keeps only the text before the first "!".
                        newAddress = newAddress.Substring(0, newAddress.IndexOf("!"));
                    }
                    // This assignment also raises txt_response_TextChanged.
                    txt_response.Text = newAddress;
                    txt_type.Text = newRange.Worksheet.Name;
                    txt_type2.Checked = true;
                }
            }
            catch { }
            finally
            {
                this.Location = origin;
                raldaDex.ReleaseComObject(newRange);
            }
        }
        private void txt_response_TextChanged(object sender, EventArgs e)
        {
            // Any edit to the response text selects the txt_type2 option, which saveParameter
            // requires before it writes that text.
            txt_type2.Checked = true;
        }

        private void highlight1_CheckedChanged(object sender, EventArgs e)
        {
            if (highlight1.Checked)
            {
                // Unchecking highlight4 here raises highlight4_CheckedChanged, which re-enables
                // highlight1; highlight1 is already enabled, so the calls do not loop.
                highlight4.Checked = false;
                highlight4.Enabled = false;
                cbo_value.Enabled = false;
            }
            else
            {
                highlight4.Enabled = true;
                cbo_value.Enabled = true;
            }
        }

        private void highlight4_CheckedChanged(object sender, EventArgs e)
        {
            if (highlight4.Checked)
            {
                highlight1.Checked = false;
                highlight1.Enabled = false;
            }
            else
            {
                highlight1.Enabled = true;
            }
        }

        private void RangeSelectionForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            Excel.Workbook wb;
            Excel.Worksheet ws;
            // The locals shadow the string fields. this.wb and this.ws are the names captured in
            // the constructor, so the original sheet is reselected on OK, Cancel or any other
            // close.
            wb = app.Workbooks[this.wb];
            ((Excel._Workbook)wb).Activate();
            ws = wb.Sheets[this.ws];
            ws.Select();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
