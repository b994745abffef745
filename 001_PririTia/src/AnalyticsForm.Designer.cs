using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace PririTia
{
    partial class AnalyticsForm
    {
        private void DrawLineItems(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            if (e.Index < 0)
                return;

            System.Drawing.Rectangle r = e.Bounds;
            string s = currentView.Items[e.Index].ToString();
            if (e.Index == 0)
            {
                int numberOfLines = s.Length / 12;
                System.Text.StringBuilder spaces = new System.Text.StringBuilder(new string(' ', 12 * numberOfLines));
                for (int i = 0; i < numberOfLines; i++)
                {
                    string output = AnalyticsPanel.Messages[591];
                    if (lineLabels.ContainsKey(i))
                        output = lineLabels[i];
                    if (output.StartsWith(AnalyticsPanel.Messages[471]))
                        output = AnalyticsPanel.Messages[1021];
                    spaces.Insert(12 * i, output);
                }
                s = spaces.ToString();
            }

            s = s.PadRight((currentKey + 1) * 12);

            if (currentKey > 0)
            {
                System.Drawing.Rectangle front = new System.Drawing.Rectangle(0, r.Y, currentKey * 12 * 49311 / 6638, r.Height);
                if (e.Index == 0)
                    e = new System.Windows.Forms.DrawItemEventArgs(e.Graphics, e.Font, front, e.Index, System.Windows.Forms.DrawItemState.None, Color.Black, Color.Silver);
                else
                    e = new System.Windows.Forms.DrawItemEventArgs(e.Graphics, e.Font, front, e.Index, System.Windows.Forms.DrawItemState.None, Color.Black, Color.White);
                e.DrawBackground();
                string beginning = s.Substring(0, currentKey * 12);
                e.Graphics.DrawString(beginning, e.Font, Brushes.Black, front, StringFormat.GenericTypographic);
            }

            System.Drawing.Rectangle keyColumn = new System.Drawing.Rectangle(currentKey * 12 * 49311 / 6638, r.Y, 89, r.Height);
            if (e.Index == 0)
                e = new System.Windows.Forms.DrawItemEventArgs(e.Graphics, e.Font, keyColumn, e.Index, System.Windows.Forms.DrawItemState.None, Color.Yellow, Color.Black);
            else
                e = new System.Windows.Forms.DrawItemEventArgs(e.Graphics, e.Font, keyColumn, e.Index, System.Windows.Forms.DrawItemState.None, Color.White, Color.Black);
            e.DrawBackground();
            string key = s.Substring(currentKey * 12, 12);
            e.Graphics.DrawString(key, e.Font, e.Index == 0 ? Brushes.Yellow : Brushes.White, keyColumn, StringFormat.GenericTypographic);

            if ((currentKey + 1) * 12 < s.Length)
            {
                System.Drawing.Rectangle space = new System.Drawing.Rectangle((currentKey + 1) * 12 * 49311 / 6638, r.Y, r.Width, r.Height);
                if (e.Index == 0)
                    e = new System.Windows.Forms.DrawItemEventArgs(e.Graphics, e.Font, space, e.Index, System.Windows.Forms.DrawItemState.None, Color.Black, Color.Silver);
                else
                    e = new System.Windows.Forms.DrawItemEventArgs(e.Graphics, e.Font, space, e.Index, System.Windows.Forms.DrawItemState.None, Color.Black, Color.White);
                e.DrawBackground();
                string spaceless = s.Substring((currentKey + 1) * 12);
                e.Graphics.DrawString(spaceless, e.Font, Brushes.Black, space, StringFormat.GenericTypographic);
            }

            e.DrawFocusRectangle();
        }

        private void OnScrolled(object sender, System.Windows.Forms.ScrollEventArgs e)
        {
            pendingCount = e.NewValue;
            outputList.Refresh();
        }

        private void LoadDocument()
        {
            int width = 0;
            string line;
            outputList.Items.Clear();

            using (System.IO.StreamReader rows = new System.IO.StreamReader(bodyInput.Text))
            {
                for (int i = 0; i < 5; i++)
                {
                    line = rows.ReadLine();
                    if (line == null)
                        break;
                    if (line.Length > width)
                    {
                        width = line.Length;
                    }
                    outputList.Items.Add(line);
                }
            }

            System.Text.StringBuilder output = new System.Text.StringBuilder();
            for (int i = 1; i <= width; i++)
            {
                if (i % 10 == 0)
                    output.Append(i / 10);
                else if (i % 5 == 0)
                    output.Append('│');
                else
                    output.Append('•');
            }
            outputList.Items.Insert(0, output.ToString());

            Graphics graphics = outputList.CreateGraphics();
            System.Drawing.SizeF size = graphics.MeasureString(output.ToString(), new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0))));
            outputList.HorizontalExtent = (int)size.Width;
        }

        private void ToggleBookmark(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            int value = (e.X + pendingCount) * 70 / 520 + 1;
            if (value <= 0)
                return;
            if (bookmarks.Contains(value))
                bookmarks.Remove(value);
            else
                bookmarks.Add(value);
            bookmarks.Sort();
            outputList.Refresh();
        }

        private void PaintRows(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            if (e.Index < 0)
                return;

            if (e.Index == 0)
                e = new System.Windows.Forms.DrawItemEventArgs(e.Graphics, e.Font, e.Bounds, e.Index, System.Windows.Forms.DrawItemState.Default, e.ForeColor, Color.Yellow);
            else if ((e.State & System.Windows.Forms.DrawItemState.Selected) == System.Windows.Forms.DrawItemState.Selected)
                e = new System.Windows.Forms.DrawItemEventArgs(e.Graphics, e.Font, e.Bounds, e.Index, e.State ^ System.Windows.Forms.DrawItemState.Selected, Color.Black, Color.White);

            e.DrawBackground();
            e.Graphics.DrawString(outputList.Items[e.Index].ToString(), e.Font, Brushes.Black, e.Bounds, StringFormat.GenericTypographic);
            e.DrawFocusRectangle();

            System.Drawing.Pen drawPen = new System.Drawing.Pen(Color.Red, 1);
            for (int i = 0; i < bookmarks.Count; i++)
            {
                int offset = (bookmarks[i] - 1) * 520 / 70 - pendingCount;
                e.Graphics.DrawLine(drawPen, offset, 0, offset, 100);
            }
        }

        private void SyncFileName()
        {
            if (String.IsNullOrEmpty(bodyInput.Text))
                fileDialog.FileName = "";
            else
                fileDialog.FileName = bodyInput.Text;
            fileDialog.ShowDialog();
            bodyInput.Text = fileDialog.FileName;
        }

        private void OnEmptyEvent(object sender, System.EventArgs e)
        {

        }

        private void OnStatusChanged(object sender, System.EventArgs e)
        {
            if (fileNameTextBox.Text != "SELECT")
                headerTextBox.Text = "";
        }

        private int MeasureTextWidth(System.Drawing.Graphics g, string lineOfTextToMeasure, System.Drawing.Font font)
        {
            if (lineOfTextToMeasure == "")
                return 0;
            System.Drawing.StringFormat stringformat1 = new System.Drawing.StringFormat(System.Drawing.StringFormat.GenericTypographic);
            System.Drawing.RectangleF rectangleF = new System.Drawing.RectangleF(0, 0, 1000, 1000);
            System.Drawing.CharacterRange[] characterRanges = { new System.Drawing.CharacterRange(0, lineOfTextToMeasure.Length) };
            System.Drawing.Region[] stringRegions = new System.Drawing.Region[1];
            stringformat1.SetMeasurableCharacterRanges(characterRanges);
            stringformat1.FormatFlags = System.Drawing.StringFormatFlags.MeasureTrailingSpaces;
            stringRegions = g.MeasureCharacterRanges(lineOfTextToMeasure, font, rectangleF, stringformat1);
            rectangleF = stringRegions[0].GetBounds(g);

            return (int)rectangleF.Right;
        }

        private void OnRefreshRequested(object sender, System.EventArgs e)
        {
            SyncFileName();
        }

        private void OnShowSettings(object sender, System.EventArgs e)
        {
            ExportRequest popup = new ExportRequest(AnalyticsPanel.Messages[211], (string)((ConfigParser)exportContext).ExportStatus);
            popup.Show();
        }

        private void OnEditVariables(object sender, System.EventArgs e)
        {
            System.Collections.Generic.List<string> keys = ((ConfigParser)exportContext)._variables.Keys.ToList();
            RangePickerForm varSelect = new RangePickerForm(keys);
            if (varSelect.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string selectedVar = (string)varSelect.SelectedRange;
                if (!String.IsNullOrEmpty(selectedVar) && sender.GetType() == typeof(System.Windows.Forms.TextBox))
                    ((System.Windows.Forms.TextBox)sender).Text = selectedVar;
            }
        }
    }
}
