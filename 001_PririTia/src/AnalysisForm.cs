/*
 * Collects settings from a Windows Forms dialog inside an Excel-DNA add-in and turns them into a
 * list of text lines for the caller. The constructor records the active workbook and sheet names
 * and keeps the passed ConfigParser. It then fills the controls and, when earlier lines are
 * supplied, applies them. One click handler reads each control's Tag and either closes the form,
 * switches tabs, opens an ExportRequest window, or runs BuildResultLines. That method rebuilds
 * pendingLines from the checked radio buttons and text fields, ends it with a fixed closing line
 * and sets DialogResult to OK, after which the caller reads the lines through GetFunction.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ExcelDna.Integration;
using Excel = Microsoft.Office.Interop.Excel;

namespace PririTia
{
    internal partial class AnalysisForm : Form
    {
        /// <summary>
        /// Stored as object, so each use below casts it again to Excel._Application before reading
        /// the active workbook or sheet.
        /// </summary>
        internal object app = (Excel.Application)ExcelDnaUtil.Application;

        /// <summary>
        /// Holds the ConfigParser given to the constructor; OnActionClick casts it back to
        /// ConfigParser to read ExportStatus, so it must keep that type.
        /// </summary>
        private object dataSource;

        /// <summary>
        /// Output of BuildResultLines, which replaces it with a new list on each run, so lines from
        /// an earlier click never carry over.
        /// </summary>
        private List<string> pendingLines;

        /// <summary>
        /// Captured once when the form opens, so switching workbooks in Excel later does not change
        /// it.
        /// </summary>
        private string workbookName;

        private string activeSheetName;

        private List<int> selectedIndices = new List<int>();

        private bool isApplying = false;

        /// <summary>
        /// Designer-managed container for components that are disposed along with the form.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private TabPage generalTab;

        private Label tableName;

        private Label sectionName;

        private TabControl mainTabs;

        private ListBox itemList;

        private Label totalCount;

        private TextBox valueOne;

        private Label rowOffset;

        private TextBox stepBox;

        private RadioButton flagOne;

        private TextBox fontBox;

        private RadioButton flagTwo;

        private TextBox minBox;

        private RadioButton flagThree;

        private Label titleLabel;

        private TextBox valueFour;

        private RadioButton firstModeRadio;

        private Label columnOffset;

        private Label cellFormat;

        private TextBox noteText;

        private TextBox prefixText;

        private TextBox suffixText;

        private TextBox heightBox;

        private TextBox colorBox;

        private TextBox maxBox;

        private Label extraCount;

        private TextBox keywordBox;

        private TextBox keywordText;

        private RadioButton fifthModeRadio;

        private Panel detailPanel;

        private CheckBox emptyMarker;

        private TabPage headerTwo;

        private Label detailOne;

        private Label detailTwo;

        private Label detailThree;

        private Label detailFour;

        private Label rowCount;

        private Label columnCount;

        private TabPage advancedTab;

        private Label detailFive;

        private Label detailSix;

        private Label detailSeven;

        private Label detailEight;

        private Label detailNine;

        private Label detailTen;

        private Label detailEleven;

        private RadioButton enabledRadio;

        private RadioButton altModeRadio;

        private Label detailTwelve;

        private Label detailThirteen;

        private Label detailFourteen;

        private Label detailFifteen;

        private Label detailSixteen;

        private TextBox sourceName;

        private Label labelTwo;

        private Label detailSeventeen;

        private Label detailEighteen;

        private Label labelThree;

        private RadioButton altOptionOneRadio;

        private Label labelFour;

        private Button exportButton;

        private Label detailNineteen;

        private Label detailTwenty;

        private RadioButton flagNine;

        private Button clearButton;

        private TextBox captionBox;

        private Label detailTwentyOne;

        private Label detailTwentyTwo;

        private Label noteLabel;

        private Label detailTwentyThree;

        private ComboBox axisCombo;

        private RadioButton flagTen;

        private CheckBox alignmentOption;

        private Label detailTwentyFour;

        private Label labelNine;

        private Label detailTwentyFive;

        private TextBox footerBox;

        private Label detailTwentySix;

        private Label labelEleven;

        private Button closeButton;

        private Label detailTwentySeven;

        private RadioButton altOptionTwoRadio;

        private Label detailTwentyEight;

        internal AnalysisForm(ConfigParser aeRecords, List<string> functionList)
        {
            InitializeComponent();
            // Set after InitializeComponent, so this fixed height overrides the size from the
            // designer.
            Height = 449;
            workbookName = ((Excel._Application)app).ActiveWorkbook.Name;
            // Read through dynamic because the interop ActiveSheet property is typed as object.
            activeSheetName = (string)((dynamic)((Excel._Application)app).ActiveSheet).Name;
            dataSource = aeRecords;
            // Runs after dataSource is assigned, so anything it reads from the parser is already
            // in place.
            RefreshControls();
            // Earlier lines are optional; with null the form keeps the state RefreshControls gave
            // it.
            if (functionList != null)
            {
                ApplySettingLines(functionList);
            }
        }
        /// <summary>
        /// Returns the same list object BuildResultLines filled, not a copy, so the caller should
        /// read it after the dialog ends with OK.
        /// </summary>
        internal List<string> GetFunction()
        {
            return pendingLines;
        }
        private void OnActionClick(object sender, EventArgs e)
        {
            // One handler serves several controls, told apart by their Tag text compared with
            // entries of the shared message table; each wired control needs a Tag set.
            string text = ((Control)sender).Tag.ToString();
            // Closing this way builds no lines, so pendingLines keeps whatever it held before.
            if (text == AnalyticsPanel.Messages[709])
            {
                Close();
            }
            else if (text == AnalyticsPanel.Messages[832])
            {
                // The same action opens the advanced tab when altModeRadio is checked and the
                // general tab otherwise.
                if (altModeRadio.Checked)
                {
                    mainTabs.SelectedTab = advancedTab;
                }
                else
                {
                    mainTabs.SelectedTab = generalTab;
                }
            }
            else if (text == AnalyticsPanel.Messages[833])
            {
                // The three export actions differ only in the first message passed; each opens a
                // separate ExportRequest window with Show, which does not block this form.
                var request = new ExportRequest(AnalyticsPanel.Messages[834], (string)((ConfigParser)dataSource).ExportStatus);
                request.Show();
            }
            else if (text == AnalyticsPanel.Messages[835])
            {
                var request = new ExportRequest(AnalyticsPanel.Messages[836], (string)((ConfigParser)dataSource).ExportStatus);
                request.Show();
            }
            else if (text == AnalyticsPanel.Messages[837])
            {
                var request = new ExportRequest(AnalyticsPanel.Messages[838], (string)((ConfigParser)dataSource).ExportStatus);
                request.Show();
            }
            else if (text == AnalyticsPanel.Messages[839])
            {
                mainTabs.SelectedTab = headerTwo;
            }
            else if (text == AnalyticsPanel.Messages[726])
            {
                BuildResultLines();
            }
        }
        private void BuildResultLines()
        {
            // Splits combined texts into a part before and a part after; IndexOf below always
            // finds the first occurrence.
            string separator = AnalyticsPanel.Messages[0];
            string text;
            pendingLines = new List<string>();
            // Two output formats: an alternate one built from the advanced-tab fields, and an
            // ordinary one built from the general fields and the selected list items.
            if (altModeRadio.Checked)
            {
                // The header carries noteLabel's text, which the chosen sub-block repeats after
                // its own marker line.
                pendingLines.Add(AnalyticsPanel.Messages[840] + noteLabel.Text);
                // Only the first checked of these four radios counts; if none is checked, just the
                // header and the optional line below are written.
                if (altOptionOneRadio.Checked)
                {
                    pendingLines.Add(AnalyticsPanel.Messages[841]);
                    pendingLines.Add(AnalyticsPanel.Messages[842] + noteLabel.Text);
                    text = labelThree.Text;
                    // Keeps the text before the first separator; for a separator at index 3 in a
                    // 7-character text, Substring(0, 3) keeps characters 0 to 2.
                    pendingLines.Add(AnalyticsPanel.Messages[843] + text.Substring(0, text.IndexOf(separator)));
                    text = labelTwo.Text;
                    // When checked, the part after the separator is taken instead: Substring(3 +
                    // 1) on that same text keeps characters 4 to 6, skipping exactly one character
                    // at the separator position.
                    if (alignmentOption.Checked)
                    {
                        pendingLines.Add(AnalyticsPanel.Messages[844] + text.Substring(text.IndexOf(separator) + 1));
                    }
                    else
                    {
                        pendingLines.Add(AnalyticsPanel.Messages[845] + text.Substring(0, text.IndexOf(separator)));
                    }
                    pendingLines.Add(AnalyticsPanel.Messages[846] + sourceName.Text);
                }
                else if (altOptionTwoRadio.Checked)
                {
                    // Same shape as the previous block, with a different marker line, different
                    // source controls and a different last line.
                    pendingLines.Add(AnalyticsPanel.Messages[847]);
                    pendingLines.Add(AnalyticsPanel.Messages[842] + noteLabel.Text);
                    text = footerBox.Text;
                    pendingLines.Add(AnalyticsPanel.Messages[843] + text.Substring(0, text.IndexOf(separator)));
                    text = closeButton.Text;
                    if (alignmentOption.Checked)
                    {
                        pendingLines.Add(AnalyticsPanel.Messages[844] + text.Substring(text.IndexOf(separator) + 1));
                    }
                    else
                    {
                        pendingLines.Add(AnalyticsPanel.Messages[845] + text.Substring(0, text.IndexOf(separator)));
                    }
                    pendingLines.Add(AnalyticsPanel.Messages[848] + labelEleven.Text);
                }
                else if (flagTen.Checked)
                {
                    // These two modes write two split values, each switched by alignmentOption
                    // between its before or after part and between two message prefixes.
                    pendingLines.Add(AnalyticsPanel.Messages[849]);
                    pendingLines.Add(AnalyticsPanel.Messages[842] + noteLabel.Text);
                    text = axisCombo.Text;
                    pendingLines.Add(AnalyticsPanel.Messages[850] + text.Substring(0, text.IndexOf(separator)));
                    text = captionBox.Text;
                    if (alignmentOption.Checked)
                    {
                        pendingLines.Add(AnalyticsPanel.Messages[844] + text.Substring(text.IndexOf(separator) + 1));
                    }
                    else
                    {
                        pendingLines.Add(AnalyticsPanel.Messages[845] + text.Substring(0, text.IndexOf(separator)));
                    }
                    text = clearButton.Text;
                    if (alignmentOption.Checked)
                    {
                        pendingLines.Add(AnalyticsPanel.Messages[851] + text.Substring(text.IndexOf(separator) + 1));
                    }
                    else
                    {
                        pendingLines.Add(AnalyticsPanel.Messages[852] + text.Substring(0, text.IndexOf(separator)));
                    }
                }
                else if (flagNine.Checked)
                {
                    pendingLines.Add(AnalyticsPanel.Messages[853]);
                    pendingLines.Add(AnalyticsPanel.Messages[842] + noteLabel.Text);
                    text = labelNine.Text;
                    pendingLines.Add(AnalyticsPanel.Messages[854] + text.Substring(0, text.IndexOf(separator)));
                    text = exportButton.Text;
                    if (alignmentOption.Checked)
                    {
                        pendingLines.Add(AnalyticsPanel.Messages[844] + text.Substring(text.IndexOf(separator) + 1));
                    }
                    else
                    {
                        pendingLines.Add(AnalyticsPanel.Messages[845] + text.Substring(0, text.IndexOf(separator)));
                    }
                    text = labelFour.Text;
                    if (alignmentOption.Checked)
                    {
                        pendingLines.Add(AnalyticsPanel.Messages[851] + text.Substring(text.IndexOf(separator) + 1));
                    }
                    else
                    {
                        pendingLines.Add(AnalyticsPanel.Messages[852] + text.Substring(0, text.IndexOf(separator)));
                    }
                }
                // Added only when alignmentOption is unchecked, after the mode lines.
                if (!alignmentOption.Checked)
                {
                    pendingLines.Add(AnalyticsPanel.Messages[753]);
                }
            }
            else
            {
                // The ordinary format's header has no appended value.
                pendingLines.Add(AnalyticsPanel.Messages[855]);
                if (firstModeRadio.Checked)
                {
                    pendingLines.Add(AnalyticsPanel.Messages[856]);
                    pendingLines.Add(AnalyticsPanel.Messages[857] + valueFour.Text);
                    // An empty title is replaced with a default message and written back to the
                    // control, so the form shows the value that went into the output.
                    if (titleLabel.Text.Length == 0)
                    {
                        titleLabel.Text = AnalyticsPanel.Messages[90];
                    }
                    pendingLines.Add(AnalyticsPanel.Messages[858] + titleLabel.Text);
                }
                else if (flagThree.Checked)
                {
                    pendingLines.Add(AnalyticsPanel.Messages[859]);
                    pendingLines.Add(AnalyticsPanel.Messages[860] + minBox.Text);
                    pendingLines.Add(AnalyticsPanel.Messages[861] + maxBox.Text);
                }
                else if (flagOne.Checked)
                {
                    pendingLines.Add(AnalyticsPanel.Messages[862]);
                    pendingLines.Add(AnalyticsPanel.Messages[863] + stepBox.Text);
                    pendingLines.Add(AnalyticsPanel.Messages[864] + colorBox.Text);
                }
                else if (flagTwo.Checked)
                {
                    pendingLines.Add(AnalyticsPanel.Messages[865]);
                    // Same defaulting as the title above: the control itself is updated before its
                    // text is written.
                    if (fontBox.Text.Length == 0)
                    {
                        fontBox.Text = AnalyticsPanel.Messages[90];
                    }
                    pendingLines.Add(AnalyticsPanel.Messages[866] + fontBox.Text);
                    pendingLines.Add(AnalyticsPanel.Messages[867] + valueOne.Text);
                    pendingLines.Add(AnalyticsPanel.Messages[868] + heightBox.Text);
                }
                else if (fifthModeRadio.Checked)
                {
                    pendingLines.Add(AnalyticsPanel.Messages[869]);
                    pendingLines.Add(AnalyticsPanel.Messages[870] + keywordText.Text);
                    pendingLines.Add(AnalyticsPanel.Messages[871] + keywordBox.Text);
                    pendingLines.Add(AnalyticsPanel.Messages[872] + detailPanel.Text);
                }
                // emptyMarker plays the role alignmentOption plays above: unchecked adds this line
                // and keeps the part before the separator of each item, checked keeps the part
                // after.
                if (!emptyMarker.Checked)
                {
                    pendingLines.Add(AnalyticsPanel.Messages[753]);
                }
                // Walks only the selected items; with no selection no item lines are written.
                foreach (int index in itemList.SelectedIndices)
                {
                    string item = itemList.Items[index].ToString();
                    if (emptyMarker.Checked)
                    {
                        // Items without the separator are written whole.
                        if (item.Contains(separator))
                        {
                            item = item.Substring(item.IndexOf(separator) + 1);
                        }
                        // Each item line gets one of two prefixes, chosen by the same checkbox
                        // that chose which part to keep.
                        pendingLines.Add(AnalyticsPanel.Messages[873] + item);
                    }
                    else
                    {
                        if (item.Contains(separator))
                        {
                            item = item.Substring(0, item.IndexOf(separator));
                        }
                        pendingLines.Add(AnalyticsPanel.Messages[767] + item);
                    }
                }
            }
            // The closing line is always appended, whichever mode ran.
            pendingLines.Add(AnalyticsPanel.Messages[874]);
            // Setting DialogResult closes a form shown with ShowDialog and reports OK to the
            // caller, which then reads GetFunction.
            DialogResult = DialogResult.OK;
        }
    }
}
