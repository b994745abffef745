using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
namespace PririTia
{
    internal partial class ControlBinder : System.Windows.Forms.Form
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void BuildOutput()
        {
            string tabName = (string)GetControlName(GetSelectedTab(inputValue));
            System.Text.StringBuilder builder = new StringBuilder();
            // The active tab is matched by its name against the message table. A tab matching none
            // of these names leaves the builder empty.
            if (tabName == AnalyticsPanel.Messages[1063])
            {
                // The prefix is written only when at least one of the four boxes is checked, so
                // with none checked this tab adds nothing.
                if (IsCheckBoxChecked(optionsGroupBox) || IsCheckBoxChecked(footerEnabled) || IsCheckBoxChecked(headerEnabled) || IsCheckBoxChecked(firstColumnBox))
                    builder.Append(AnalyticsPanel.Messages[0]).Append(separator).Append(AnalyticsPanel.Messages[1064]);
                if (IsCheckBoxChecked(optionsGroupBox))
                    builder.Append(AnalyticsPanel.Messages[1065]);
                if (IsCheckBoxChecked(footerEnabled))
                    builder.Append(AnalyticsPanel.Messages[1066]);
                if (IsCheckBoxChecked(headerEnabled))
                    builder.Append(AnalyticsPanel.Messages[1067]);
                // The first-column option is written only when detailLines has text. A checked box
                // with empty text is ignored.
                if (IsCheckBoxChecked(firstColumnBox) && GetStringLength(GetControlText(detailLines)) > 0)
                    builder.Append(AnalyticsPanel.Messages[1068]).Append(GetControlText(detailLines));
            }
            else if (tabName == AnalyticsPanel.Messages[1069])
            {
                // This tab always writes its prefix, even when neither option button is checked.
                builder.Append(AnalyticsPanel.Messages[0]).Append(separator).Append(AnalyticsPanel.Messages[1070]);
                if (IsRadioButtonChecked(pageBreakAfter))
                    builder.Append(AnalyticsPanel.Messages[1071]).Append(GetControlText(footerText));
                if (IsRadioButtonChecked(isFirstPage))
                    builder.Append(AnalyticsPanel.Messages[1072]);
            }
            else if (tabName == AnalyticsPanel.Messages[1073])
            {
                // Nothing is written without column widths. The trailing option is optional, and
                // hasPageNumbers takes precedence over autoCaps.
                if (GetStringLength(GetControlText(columnWidths)) > 0)
                {
                    builder.Append(AnalyticsPanel.Messages[0]).Append(separator).Append(AnalyticsPanel.Messages[1074]).Append(GetControlText(columnWidths));
                    if (IsRadioButtonChecked(hasPageNumbers))
                        builder.Append(AnalyticsPanel.Messages[1075]);
                    else if (IsRadioButtonChecked(autoCaps))
                        builder.Append(AnalyticsPanel.Messages[1076]);
                }
            }
            else if (tabName == AnalyticsPanel.Messages[1077])
            {
                // Both a filter text and a pageCount selection are required. If either is missing,
                // the tab adds nothing.
                if (GetStringLength(GetControlText(filterCheck)) > 0 && GetSelectedIndex(pageCount) > -1)
                {
                    builder.Append(AnalyticsPanel.Messages[0]).Append(separator).Append(AnalyticsPanel.Messages[1078]).Append(GetControlText(pageCount));
                    builder.Append(AnalyticsPanel.Messages[522]).Append(GetControlText(filterCheck));
                }
            }
            else if (tabName == AnalyticsPanel.Messages[1079])
            {
                // Only the first checked button in this chain is used. A checked
                // columnEpsilonLabel with no countCheck selection falls through to the later
                // buttons.
                if (IsRadioButtonChecked(columnEpsilonLabel) && GetSelectedIndex(countCheck) > -1)
                    builder.Append(AnalyticsPanel.Messages[0]).Append(separator).Append(AnalyticsPanel.Messages[1080]).Append(GetControlText(countCheck));
                else if (IsRadioButtonChecked(columnDeltaLabel))
                    builder.Append(AnalyticsPanel.Messages[0]).Append(separator).Append(AnalyticsPanel.Messages[1081]);
                else if (IsRadioButtonChecked(columnGammaLabel))
                    builder.Append(AnalyticsPanel.Messages[0]).Append(separator).Append(AnalyticsPanel.Messages[1082]);
                else if (IsRadioButtonChecked(columnBetaLabel))
                    builder.Append(AnalyticsPanel.Messages[0]).Append(separator).Append(AnalyticsPanel.Messages[1083]);
                else if (IsRadioButtonChecked(columnAlphaLabel))
                    builder.Append(AnalyticsPanel.Messages[0]).Append(separator).Append(AnalyticsPanel.Messages[1084]);
            }
            else if (tabName == AnalyticsPanel.Messages[1085])
            {
                if (IsRadioButtonChecked(columnEtaLabel))
                    builder.Append(AnalyticsPanel.Messages[0]).Append(separator).Append(AnalyticsPanel.Messages[1086]);
                else if (IsRadioButtonChecked(columnZetaLabel) && GetSelectedIndex(columnCount) > -1)
                    builder.Append(AnalyticsPanel.Messages[0]).Append(separator).Append(AnalyticsPanel.Messages[1087]).Append(GetControlText(columnCount));
                else if (IsRadioButtonChecked(rule6Box))
                    builder.Append(AnalyticsPanel.Messages[0]).Append(separator).Append(AnalyticsPanel.Messages[1088]).Append(GetControlText(rule5Box));
            }
            else if (tabName == AnalyticsPanel.Messages[1089])
            {
                if (GetStringLength(GetControlText(columnLambdaBox)) > 0)
                {
                    builder.Append(AnalyticsPanel.Messages[0]).Append(separator).Append(AnalyticsPanel.Messages[1090]).Append(GetControlText(columnLambdaBox));
                    // Uses the same two suffixes as the column-width tab, chosen by this tab's own
                    // buttons.
                    if (IsRadioButtonChecked(keepEmpty))
                        builder.Append(AnalyticsPanel.Messages[1075]);
                    else if (IsRadioButtonChecked(rule13Box))
                        builder.Append(AnalyticsPanel.Messages[1076]);
                }
            }
            else if (tabName == AnalyticsPanel.Messages[1091])
            {
                if (IsRadioButtonChecked(columnOmicronBox))
                    builder.Append(AnalyticsPanel.Messages[0]).Append(separator).Append(AnalyticsPanel.Messages[1092]);
                else if (IsRadioButtonChecked(columnXiBox) && GetSelectedIndex(columnNuBox) > -1)
                    builder.Append(AnalyticsPanel.Messages[0]).Append(separator).Append(AnalyticsPanel.Messages[1093]).Append(GetControlText(columnNuBox));
                else if (IsRadioButtonChecked(highlightRows))
                    builder.Append(AnalyticsPanel.Messages[0]).Append(separator).Append(AnalyticsPanel.Messages[1094]).Append(GetControlText(prefixText));
            }
            else if (tabName == AnalyticsPanel.Messages[1095])
            {
                if (IsRadioButtonChecked(keepLeadingSpace))
                    builder.Append(AnalyticsPanel.Messages[0]).Append(separator).Append(AnalyticsPanel.Messages[1096]);
                else if (IsRadioButtonChecked(rowGammaBox))
                    builder.Append(AnalyticsPanel.Messages[0]).Append(separator).Append(AnalyticsPanel.Messages[1097]);
                else if (IsRadioButtonChecked(rowBetaBox))
                    builder.Append(AnalyticsPanel.Messages[0]).Append(separator).Append(AnalyticsPanel.Messages[1098]);
                else if (IsRadioButtonChecked(alignRight))
                    builder.Append(AnalyticsPanel.Messages[0]).Append(separator).Append(AnalyticsPanel.Messages[1099]);
                else if (IsRadioButtonChecked(printOnce))
                    builder.Append(AnalyticsPanel.Messages[0]).Append(separator).Append(AnalyticsPanel.Messages[1100]);
            }
            // The built string is stored only when a sheet list entry is selected; otherwise it is
            // discarded and closeRequested keeps its state. An empty builder still replaces the
            // entry's old options, which clears them.
            if (GetSelectedIndex(sheetListBox) > -1)
            {
                string item = GetListBoxItemAt(GetListBoxItems(sheetListBox), GetSelectedIndex(sheetListBox)).ToString();
                if (Enumerable.Contains<char>((System.Collections.Generic.IEnumerable<char>) item, separator))
                    item = (string)GetSubstring(item, 0, FindCharIndex(item, separator) - 1);
                SetListBoxItemAt(GetListBoxItems(sheetListBox), GetSelectedIndex(sheetListBox), ConcatTwoStrings(item, builder.ToString()));
                SetControlEnabled(closeRequested, true);
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnLoaded(object sender,System.EventArgs e)
        {
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnShown(object sender,System.EventArgs e)
        {
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnToggleChanged(object sender,System.EventArgs e)
        {
            // currencyCombo is usable only while a sheet list entry is selected.
            if (GetSelectedIndex(sheetListBox) > -1)
                SetControlEnabled(currencyCombo, true);
            else
                SetControlEnabled(currencyCombo, false);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnExportSummary(object sender,System.EventArgs e)
        {
            ExportRequest form = new ExportRequest(AnalyticsPanel.Messages[211], (string)((ConfigParser)this.reportContext).ExportStatus);
            ShowControl(form);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnExportDetails(object sender,System.EventArgs e)
        {
            ExportRequest form = new ExportRequest(AnalyticsPanel.Messages[1101], (string)((ConfigParser)this.reportContext).ExportStatus);
            ShowControl(form);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnExportCopy(object sender,System.EventArgs e)
        {
            ExportRequest form = new ExportRequest(AnalyticsPanel.Messages[211], (string)((ConfigParser)this.reportContext).ExportStatus);
            ShowControl(form);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void MeasureComboItems(object sender,System.EventArgs e)
        {
            ComboBox comboBox = (ComboBox)sender;
            // Starts from the current drop-down width, so the list can only grow here, never
            // shrink.
            int width = GetDropDownWidth(comboBox);
            System.Drawing.Graphics graphics = (System.Drawing.Graphics)CreateControlGraphics(comboBox);
            Font font = (Font)GetControlFont(comboBox);
            int scrollBarWidth = 0;
            // A scroll bar appears only when there are more items than MaxDropDownItems, and it
            // takes width from the list. Its width is added only then.
            if (GetComboBoxItemCount(GetComboBoxItems(comboBox)) > GetMaxDropDownItems(comboBox))
                scrollBarWidth = GetVerticalScrollBarWidth();
            System.Collections.IEnumerator enumerator = (System.Collections.IEnumerator)GetComboBoxItemsEnumerator(GetComboBoxItems(comboBox));
            try
            {
                while (MoveToNextItem(enumerator))
                {
                    string text = (string)GetCurrentItem(enumerator);
                    SizeF size = MeasureTextString(graphics, text, font);
                    // The cast truncates the measured width. For example, 120.7 px of text plus a
                    // 17 px scroll bar gives 137.
                    int itemWidth = (int)size.Width + scrollBarWidth;
                    if (width < itemWidth)
                        width = itemWidth;
                }
            }
            finally
            {
                // The enumerator may or may not implement IDisposable. Disposing it in finally
                // releases it even if measuring throws.
                System.IDisposable disposable = enumerator as System.IDisposable;
                if (disposable != null)
                    DisposeObject(disposable);
            }
            SetDropDownWidth(comboBox, width);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // Child components are released only on an explicit dispose, not when called from a
            // finalizer.
            if (disposing && components != null)
                DisposeObject(components);
            base.Dispose(disposing);
        }
    }
}
