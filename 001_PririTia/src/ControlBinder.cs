/*
 * Runs an Excel-hosted Windows Forms dialog that lists the columns supplied by a ColumnParser and
 * turns the list into text lines for the caller. Each list item is a label, the delimiter
 * AnalyticsPanel.Messages[0] and a column name, and may be followed by the separator character and
 * further text. The constructor fills the list from the settings object and can then re-apply
 * lines saved earlier, so lines built by LoadItems can be passed back in through
 * ApplySavedSelections. Button clicks are routed by their Tag, and an owner-draw handler colours
 * each item's parts according to the header check box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ExcelDna.Integration;
using Excel = Microsoft.Office.Interop.Excel;

namespace PririTia
{
    partial class ControlBinder : Form
    {
        /// <summary>
        /// Taken from Excel-DNA's host application in the constructor and used to read the active
        /// workbook and sheet names.
        /// </summary>
        internal Excel.Application app;
        /// <summary>
        /// Holds the constructor's settings argument and is cast to ConfigParser at each use.
        /// </summary>
        object reportContext;

        /// <summary>
        /// Null until LoadItems builds it or ApplySavedSelections resets it to an empty list.
        /// </summary>
        List<string> results;
        object workbookName;
        object activeSheetName;

        List<int> selectedIndices = new List<int>();
        /// <summary>
        /// Set to '♦' in the constructor; items containing it are exported, and it splits the
        /// column name from the trailing text.
        /// </summary>
        char separator;

        IContainer components;
        object columnListBox;
        TabPage refreshAction;
        object resultsGrid;
        object filterBox;
        TabControl targetListBox;
        ListBox sheetListBox;
        object headerCheckBox;
        object inputValue;
        object titleLabel;
        object previewBox;
        object statusLabel;
        object columnWidthBox;
        object rowCountBox;
        object pathBox;
        object exportButton;
        object saveButton;
        object resetButton;
        object cancelButton;
        object copyButton;
        object pasteButton;
        object sortButton;
        object headerEnabled;
        object footerEnabled;
        object optionsGroupBox;
        object detailLines;
        object lastRowBox;
        object firstColumnBox;
        object formatBox;
        object delimiterBox;
        object quoteBox;
        object columnWidths;
        object headerRowBox;
        object skipRowBox;
        object pageCount;
        object emptyAsNullCheck;
        object autoFitCheck;
        object freezeCheck;
        object filterCheck;
        object sumCheck;
        object averageCheck;
        object countCheck;
        object columnAlphaLabel;
        object columnBetaLabel;
        object columnGammaLabel;
        object columnDeltaLabel;
        object columnEpsilonLabel;
        object columnZetaLabel;
        object columnEtaLabel;
        object columnThetaBox;
        object columnIotaBox;
        object columnKappaBox;
        object columnLambdaBox;
        object columnMuBox;
        object columnNuBox;
        object columnXiBox;
        object columnOmicronBox;
        object keepLeadingSpace;
        object rowBetaBox;
        object rowGammaBox;
        object thresholdBox;
        object limitBox;
        object minimumBox;
        object maximumBox;
        object sourceCombo;
        object targetCombo;
        object modeCombo;
        object separatorCombo;
        object closeRequested;
        object currencyCombo;
        object dateFormatCombo;
        object timeFormatCombo;
        object footerText;
        object isFirstPage;
        object pageBreakAfter;
        object rule3Box;
        object rule4Box;
        object rule5Box;
        object rule6Box;
        object columnCount;
        object prefixText;
        object highlightRows;
        /// <summary>
        /// Chooses which part of each item is drawn green and which header line LoadItems writes.
        /// </summary>
        CheckBox includeHeaderCheck;
        object autoCaps;
        object hasPageNumbers;
        object rule12Box;
        object rule13Box;
        object keepEmpty;
        object rule15Box;
        object printOnce;
        object alignRight;

        internal ControlBinder(ConfigParser settings, List<string> savedSelections)
        {
            app = (Excel.Application)ExcelDnaUtil.Application;
            separator = '♦';
            InitializeComponent();
            // Works out to 235 + 184 + 30 = 449 pixels.
            Height = 235 + 23 * 8+30;
            workbookName = app.ActiveWorkbook.Name;
            activeSheetName = (string)app.ActiveSheet.Name;
            reportContext = settings;
            // The list must be filled first, because ApplySavedSelections only replaces items that
            // already exist.
            RebuildSelectionList();
            if (savedSelections != null)
            {
                ApplySavedSelections(savedSelections);
            }
        }

        /// <summary>
        /// Returns the lines from LoadItems, an empty list after ApplySavedSelections alone, or
        /// null if neither has run.
        /// </summary>
        internal List<string> GetFunction()
        {
            return results;
        }

        void OnRunClicked(object sender, EventArgs e)
        {
            // Every control wired to this handler needs a Tag, since ToString is called on it; a
            // Tag matching no branch does nothing.
            string action = ((Control)sender).Tag.ToString();

            if (action == AnalyticsPanel.Messages[709])
            {
                Close();
            }
            else if (action == AnalyticsPanel.Messages[724])
            {
                var request = new ExportRequest(AnalyticsPanel.Messages[1046], (string)((ConfigParser)reportContext).ExportStatus);
                request.Show();
            }
            else if (action == AnalyticsPanel.Messages[832] && sheetListBox.SelectedIndex > -1)
            {
                // This branch also requires a selected item in the list.
                ParseSettings();
            }
            else if (action == AnalyticsPanel.Messages[1047])
            {
                targetListBox.SelectedTab = refreshAction;
            }
            else if (action == AnalyticsPanel.Messages[1048])
            {
                // Same tab switch as the previous branch, preceded by BuildOutput.
                BuildOutput();
                targetListBox.SelectedTab = refreshAction;
            }
            else if (action == AnalyticsPanel.Messages[726])
            {
                LoadItems();
            }
        }

        void LoadItems()
        {
            // With no items nothing is built, results keeps its earlier value and the dialog stays
            // open.
            if (sheetListBox.Items.Count == 0)
            {
                return;
            }
            results = new List<string>();
            // When unchecked, the Messages[753] line is written, which ApplySavedSelections reads
            // to clear the check box again.
            if (includeHeaderCheck.Checked)
            {
                results.Add(AnalyticsPanel.Messages[1050]);
            }
            else
            {
                results.Add(AnalyticsPanel.Messages[1049]);
                results.Add(AnalyticsPanel.Messages[753]);
            }
            // Each exported item gets the Messages[1051] prefix that ApplySavedSelections looks
            // for.
            foreach (string c in sheetListBox.Items)
            {
                if (c.Contains(separator))
                {
                    results.Add(AnalyticsPanel.Messages[1051] + c);
                }
            }
            results.Add(AnalyticsPanel.Messages[1052]);
            // Setting DialogResult closes a form shown modally, so the caller can then read
            // GetFunction.
            DialogResult = DialogResult.OK;
        }

        void ApplySavedSelections(List<string> savedSelections)
        {
            // The box starts checked and the state is read line by line, so a Messages[753] line
            // only affects entries after it, as LoadItems orders them.
            selectedIndices = new List<int>();
            includeHeaderCheck.Checked = true;
            foreach (string c in savedSelections)
            {
                if (c.StartsWith(AnalyticsPanel.Messages[753], System.StringComparison.OrdinalIgnoreCase))
                {
                    includeHeaderCheck.Checked = false;
                }
                else if (c.StartsWith(AnalyticsPanel.Messages[1051], System.StringComparison.OrdinalIgnoreCase))
                {
                    // The entry starts one character past the first Messages[157]; if that is
                    // absent, IndexOf gives -1 and the whole line is used.
                    var entry = c.Substring(c.IndexOf(AnalyticsPanel.Messages[157]) + 1);
                    if (!includeHeaderCheck.Checked)
                    {
                        // Unchecked: match by label, using the text up to and including the one
                        // character at the first delimiter position, and replace the first item
                        // that starts with it.
                        var prefix = entry.Substring(0, entry.IndexOf(AnalyticsPanel.Messages[0]) + 1);
                        for (var n = 0; n < sheetListBox.Items.Count; n++)
                        {
                            if (sheetListBox.Items[n].ToString().StartsWith(prefix))
                            {
                                sheetListBox.Items[n] = entry;
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Checked: match by column name, from just after the delimiter to two
                        // characters before the separator; with the delimiter at 3 and the
                        // separator at 10 this is Substring(4, 5), indices 4 to 8.
                        var columnName = entry.Substring(entry.IndexOf(AnalyticsPanel.Messages[0]) + 1, entry.IndexOf(separator) - entry.IndexOf(AnalyticsPanel.Messages[0]) - 2);
                        for (var n = 0; n < sheetListBox.Items.Count; n++)
                        {
                            var item = sheetListBox.Items[n].ToString();
                            // Only the first item whose text after the delimiter equals the name
                            // is replaced; entries matching no item are dropped.
                            if (item.Substring(item.IndexOf(AnalyticsPanel.Messages[0]) + 1).Equals(columnName))
                            {
                                sheetListBox.Items[n] = entry;
                                break;
                            }
                        }
                    }
                }
            }
            results = new List<string>();
        }

        void RebuildSelectionList()
        {
            // raldaDex.CacheKey selects which parser of the settings supplies the columns.
            ColumnParser parser = ((ConfigParser)reportContext).Entries[raldaDex.CacheKey];
            sheetListBox.Items.Clear();
            // The names are read before Reload, so the list shows the columns as they were before
            // reloading.
            var columns = parser.GetColumnNames();
            parser.Reload();
            for (var index = 0; index < columns.Count; index++)
            {
                // The label for each position comes from GetEntryByIndex.
                string item = GetEntryByIndex(index) + AnalyticsPanel.Messages[0] + columns[index];
                sheetListBox.Items.Add(item);
            }
            selectedIndices.Clear();
        }

        void OnDrawListItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index < 0)
            {
                return;
            }
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                // The XOR removes the selected flag and the back colour is swapped, so
                // DrawBackground paints GetHighlightColor instead of the system highlight.
                e = new DrawItemEventArgs(e.Graphics, e.Font, e.Bounds, e.Index, e.State ^ DrawItemState.Selected, e.ForeColor, GetHighlightColor());
            }
            e.DrawBackground();

            string text = sheetListBox.Items[e.Index].ToString();
            Size textSize = TextRenderer.MeasureText(text, sheetListBox.Font);
            int width = textSize.Width;
            // HorizontalExtent only grows, to the widest item drawn so far, so horizontal
            // scrolling reaches long entries.
            if (width > sheetListBox.HorizontalExtent)
            {
                sheetListBox.HorizontalExtent = width;
            }

            int labelEnd = text.IndexOf(AnalyticsPanel.Messages[0]);
            int separatorIndex = text.IndexOf(separator);
            // With no delimiter, or one at the first or last position, the text is drawn in black
            // as one piece.
            if (labelEnd <= 0 || labelEnd >= text.Length - 1)
            {
                e.Graphics.DrawString(text, e.Font, Brushes.Black, e.Bounds, StringFormat.GenericDefault);
            }
            else if (separatorIndex <= 0)
            {
                string label = text.Substring(0, labelEnd);
                string columnName = text.Substring(labelEnd + 1);
                e.Graphics.DrawString(label, e.Font, includeHeaderCheck.Checked ? Brushes.LimeGreen : Brushes.Black, e.Bounds, StringFormat.GenericDefault);
                Rectangle bounds = e.Bounds;
                // The name is offset by the measured width of the label plus the delimiter.
                bounds.X += (int)e.Graphics.MeasureString(label + AnalyticsPanel.Messages[0], e.Font).Width;
                e.Graphics.DrawString(columnName, e.Font, includeHeaderCheck.Checked ? Brushes.Black : Brushes.LimeGreen, bounds, StringFormat.GenericDefault);
            }
            else
            {
                string label = text.Substring(0, labelEnd);
                // Uses the same -2 length as ApplySavedSelections, and the trailing part keeps the
                // separator itself.
                string columnName = text.Substring(labelEnd + 1, separatorIndex - labelEnd - 2);
                string order = text.Substring(separatorIndex);
                e.Graphics.DrawString(label, e.Font, includeHeaderCheck.Checked ? Brushes.LimeGreen : Brushes.Black, e.Bounds, StringFormat.GenericDefault);
                Rectangle bounds = e.Bounds;
                bounds.X += (int)e.Graphics.MeasureString(label + AnalyticsPanel.Messages[0], e.Font).Width;
                e.Graphics.DrawString(columnName, e.Font, includeHeaderCheck.Checked ? Brushes.Black : Brushes.LimeGreen, bounds, StringFormat.GenericDefault);
                bounds.X += (int)e.Graphics.MeasureString(columnName + AnalyticsPanel.Messages[0], e.Font).Width;
                // The trailing part is drawn in black in either check box state.
                e.Graphics.DrawString(order, e.Font, Brushes.Black, bounds, StringFormat.GenericDefault);
            }
            e.DrawFocusRectangle();
        }

        void OnRefreshClicked(object sender, EventArgs e)
        {
            // Forces a repaint so the item colours follow the current check box state.
            sheetListBox.Refresh();
        }
    }
}
