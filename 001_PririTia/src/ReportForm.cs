/*
 * Event handlers for a form that edits column entries stored as delimited lines in columnList.
 * BuildReport fills outputControl with choices based on a kind looked up in sourceData for the
 * selected target. ApplySettingsText splits the selected line into the target, output and suffix
 * combos and the two check states, and WriteDelimitedLine joins them back into the same item, so
 * the two must agree on field order and flag text. DrawListItem paints target entries in two
 * colours, and MeasureComboItem widens a combo's dropdown to fit its items.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace PririTia {
    internal partial class ReportForm : Form {
        private void BuildReport(object sender, EventArgs e) {
            if (targetCollection.Items.Count <= 0) {
                return;
            }
            if (sourceData == null) {
                return;
            }
            if (sourceData.Count <= 0) {
                return;
            }
            int selectedIndex = targetCollection.SelectedIndex;
            // The kind is read at the target's list position, so sourceData is indexed in step
            // with targetCollection.Items. Kind 1 offers four output choices; kinds 2 and 3 offer
            // only the first and clear and disable actionButton; any other kind leaves
            // outputControl's items unchanged.
            var kind = sourceData[selectedIndex];
            switch (kind) {
                case 1:
                    actionButton.Enabled = true;
                    outputControl.Items.Clear();
                    string[] array = new string[4];
                    array[0] = AnalyticsPanel.Messages[360];
                    array[1] = AnalyticsPanel.Messages[361];
                    array[2] = AnalyticsPanel.Messages[362];
                    array[3] = AnalyticsPanel.Messages[363];
                    foreach (string option in array) {
                        outputControl.Items.Add(option);
                    }
                    break;
                case 2:
                case 3:
                    actionButton.Enabled = false;
                    actionButton.Checked = false;
                    outputControl.Items.Clear();
                    outputControl.Items.Add(AnalyticsPanel.Messages[360]);
                    break;
            }
            // After case 1, 2 or 3 outputControl holds at least one item, so index 0 exists.
            outputControl.SelectedIndex = 0;
            // A suffix is defaulted to index 1 only when none is chosen, so an earlier choice is
            // kept.
            if (suffixSetting.SelectedIndex == -1) {
                suffixSetting.SelectedIndex = 1;
            }
        }
        private void OnSelectionNoop(object sender, EventArgs e) { }
        private void OnRefreshNoop(object sender, EventArgs e) { }
        private void OnPrimaryAction(object sender, EventArgs e) { RebuildColumnMap(); }
        private void OnSecondaryAction(object sender, EventArgs e) { RebuildColumnMap(); }
        private void ApplySettingsText(object sender, EventArgs e) {
            if (columnList.SelectedIndex <= -1) {
                return;
            }
            // The part count and fourth field decide the checks, matching what WriteDelimitedLine
            // appends: five parts means both flags were written (unlocked, action on); four parts
            // with message 356 means unlocked only; four with 357 means action only; anything else
            // means locked with action off.
            string[] parts = columnList.Text.Split(new char[] { listMarker });
            if (parts.Length > 4) {
                isLockedFlag.Checked = false;
                actionButton.Checked = true;
            }
            else if (parts.Length > 3 && parts[3].Trim() == AnalyticsPanel.Messages[356]) {
                isLockedFlag.Checked = false;
                actionButton.Checked = false;
            }
            else if (parts.Length > 3 && parts[3].Trim() == AnalyticsPanel.Messages[357]) {
                isLockedFlag.Checked = true;
                actionButton.Checked = true;
            }
            else {
                isLockedFlag.Checked = true;
                actionButton.Checked = false;
            }
            // Lines with fewer than three parts update only the check states.
            if (parts.Length > 2) {
                targetCollection.Text = parts[0].Trim();
                outputControl.Text = parts[1].Trim();
                suffixSetting.Text = parts[2].Trim();
            }
        }
        private void WriteDelimitedLine(object sender, EventArgs e) {
            int selectedIndex = columnList.SelectedIndex;
            if (selectedIndex <= -1) {
                return;
            }
            string target = targetCollection.Text;
            string output = outputControl.Text;
            string suffix = suffixSetting.Text;
            bool notLocked = !isLockedFlag.Checked;
            bool actionChecked = actionButton.Checked;
            // Fields are joined as target, then quoteChar + listMarker + quoteChar before each
            // later field. For target A, output B, suffix C with the lock off and action on, the
            // line is A, q, m, q, B, q, m, q, C, then message 356 and message 357, each also
            // preceded by q, m, q.
            StringBuilder line = new StringBuilder(target);
            line.Append(quoteChar).Append(listMarker).Append(quoteChar).Append(output);
            line.Append(quoteChar).Append(listMarker).Append(quoteChar).Append(suffix);
            if (notLocked) {
                line.Append(quoteChar).Append(listMarker).Append(quoteChar).Append(AnalyticsPanel.Messages[356]);
            }
            if (actionChecked) {
                line.Append(quoteChar).Append(listMarker).Append(quoteChar).Append(AnalyticsPanel.Messages[357]);
            }
            // The edited text replaces the selected item in place, and Refresh repaints the list.
            columnList.Items[selectedIndex] = line.ToString();
            columnList.Refresh();
        }
        private void DrawListItem(object sender, DrawItemEventArgs e) {
            if (e.Index < 0) {
                return;
            }
            e.DrawBackground();
            // The text always comes from targetCollection at the drawn index, whichever control
            // raised the event.
            string text = targetCollection.Items[e.Index].ToString();
            int separatorIndex = text.IndexOf(AnalyticsPanel.Messages[0]);
            // One-colour black text is used when the separator is missing (IndexOf gives -1),
            // first or last, or when the text starts with message 267 or 268.
            if (separatorIndex <= 0
                || separatorIndex >= text.Length - 1
                || text.StartsWith(AnalyticsPanel.Messages[267])
                || text.StartsWith(AnalyticsPanel.Messages[268])) {
                e.Graphics.DrawString(text, e.Font, Brushes.Black, e.Bounds, StringFormat.GenericDefault);
            }
            else {
                string head = text.Substring(0, separatorIndex);
                // The tail skips exactly one character after the separator position.
                string tail = text.Substring(separatorIndex + 1);
                // The head is green while isLockedFlag is checked and the tail is green while it
                // is not, so one part is always highlighted.
                e.Graphics.DrawString(head, e.Font, isLockedFlag.Checked ? Brushes.LimeGreen : Brushes.Black, e.Bounds, StringFormat.GenericDefault);
                Rectangle tailBounds = e.Bounds;
                // The tail starts after the measured width of the head plus the separator, leaving
                // the separator's space blank.
                tailBounds.X = tailBounds.X + (int)e.Graphics.MeasureString(head + AnalyticsPanel.Messages[0], e.Font).Width;
                e.Graphics.DrawString(tail, e.Font, isLockedFlag.Checked ? Brushes.Black : Brushes.LimeGreen, tailBounds, StringFormat.GenericDefault);
            }
            e.DrawFocusRectangle();
        }
        private void ResetTargetCombo(object sender, EventArgs e) {
            targetCollection.Refresh();
        }
        /// <summary>
        /// The dropdown only grows: with width 100, scrollbar width 17 and an item measuring 120.6,
        /// the width becomes 120 + 17 = 137.
        /// </summary>
        private void MeasureComboItem(object sender, EventArgs e) {
            ComboBox comboBox = (ComboBox)sender;
            int width = comboBox.DropDownWidth;
            Graphics graphics = comboBox.CreateGraphics();
            Font font = comboBox.Font;
            // The scrollbar allowance is added only when items exceed MaxDropDownItems, since only
            // then does a scrollbar appear.
            int scrollBarWidth = comboBox.Items.Count > comboBox.MaxDropDownItems ? SystemInformation.VerticalScrollBarWidth : 0;
            foreach (string item in ((ComboBox)sender).Items) {
                SizeF size = graphics.MeasureString(item, font);
                int itemWidth = (int)size.Width + scrollBarWidth;
                if (width < itemWidth) {
                    width = itemWidth;
                }
            }
            comboBox.DropDownWidth = width;
        }
        protected override void Dispose(bool disposing) {
            // Designer components are disposed only on an explicit Dispose call, not from the
            // finalizer path.
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
