using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PririTia
{
    /// <summary>
    /// The button handlers the designer wires to the data and list tabs. The data tab edits the
    /// column list (LeftEditor): up, down and delete buttons, and OpenItem, which gives the selected
    /// columns the output name typed in SourceBox ("column♦output", as ApplyCommands loads it). The
    /// list tab edits the output list (RightEditor) the same way, with TargetBox, SaveItem (add),
    /// summaryPanel (replace) and optionsGroupBox (fill from the data tab). Changing the order or
    /// the set of columns sets StopRequested, as ReloadEntries does, so BuildResultList writes the
    /// column order line.
    /// </summary>
    internal partial class AnalyticsForm2
    {
        #region data tab

        private void ShiftCellsRight(object sender, EventArgs e)
        {
            if (MoveSelected(LeftEditor, -1))
            {
                StopRequested = true;
            }
        }

        private void ShiftCellsLeft(object sender, EventArgs e)
        {
            if (MoveSelected(LeftEditor, 1))
            {
                StopRequested = true;
            }
        }

        private void RemoveEmptyEntries(object sender, EventArgs e)
        {
            if (RemoveSelected(LeftEditor))
            {
                StopRequested = true;
            }
        }

        /// <summary>
        /// Gives each selected column the output name in SourceBox; an empty name takes the
        /// column back to its own name.
        /// </summary>
        private void ParseRow(object sender, EventArgs e)
        {
            AcceptButton = RefreshItem;
            ColumnParser parser = ((ConfigParser)source).Entries[ConfigParser.CacheKey];
            Dictionary<int, string> outputs = parser.Outputs();
            List<int> selected = new List<int>();
            foreach (int index in LeftEditor.SelectedIndices)
            {
                selected.Add(index);
            }
            foreach (int index in selected)
            {
                string item = LeftEditor.Items[index].ToString();
                string column = item;
                if (item.Contains(Delimiter))
                {
                    column = item.Substring(0, item.IndexOf(Delimiter));
                }
                else if (item.Contains(AnalyticsPanel.Messages[0]))
                {
                    column = item.Substring(0, item.IndexOf(AnalyticsPanel.Messages[0]));
                }
                if (string.IsNullOrEmpty(SourceBox.Text))
                {
                    int position = raldaDex._492(column);
                    LeftEditor.Items[index] = outputs.TryGetValue(position, out string name) ? column + AnalyticsPanel.Messages[0] + name : column;
                }
                else
                {
                    LeftEditor.Items[index] = column + Delimiter + SourceBox.Text;
                }
            }
            LeftEditor.Refresh();
        }

        /// <summary>Typing a name makes Enter apply it.</summary>
        private void OnOpenClicked(object sender, EventArgs e)
        {
            AcceptButton = OpenItem;
        }

        #endregion

        #region list tab

        private void ReindexRows(object sender, EventArgs e)
        {
            MoveSelected(RightEditor, -1);
        }

        private void InsertGapCells(object sender, EventArgs e)
        {
            MoveSelected(RightEditor, 1);
        }

        private void ClearTrailingCells(object sender, EventArgs e)
        {
            RemoveSelected(RightEditor);
        }

        /// <summary>Adds the name in TargetBox to the output list, marked when no column gives it.</summary>
        private void WriteCellValue(object sender, EventArgs e)
        {
            AcceptButton = RefreshItem;
            if (string.IsNullOrEmpty(TargetBox.Text))
            {
                return;
            }
            RightEditor.Items.Add(OutputEntry(TargetBox.Text));
            TargetBox.Text = string.Empty;
            RightEditor.Refresh();
        }

        /// <summary>Puts the name in TargetBox in place of the selected output.</summary>
        private void ApplyFilter(object sender, EventArgs e)
        {
            AcceptButton = RefreshItem;
            if (string.IsNullOrEmpty(TargetBox.Text) || RightEditor.SelectedIndex < 0)
            {
                return;
            }
            RightEditor.Items[RightEditor.SelectedIndex] = OutputEntry(TargetBox.Text);
            RightEditor.Refresh();
        }

        /// <summary>Fills the output list with the outputs of the data tab's columns, in their order.</summary>
        private void SplitRowIntoList(object sender, EventArgs e)
        {
            AcceptButton = RefreshItem;
            RightEditor.Items.Clear();
            foreach (object entry in LeftEditor.Items)
            {
                string item = entry.ToString();
                if (item.Contains(Delimiter))
                {
                    item = item.Substring(item.IndexOf(Delimiter) + 1);
                }
                else if (item.Contains(AnalyticsPanel.Messages[0]))
                {
                    item = item.Substring(item.IndexOf(AnalyticsPanel.Messages[0]) + 1);
                }
                RightEditor.Items.Add(item);
            }
            RightEditor.Refresh();
        }

        /// <summary>Typing a name makes Enter add it.</summary>
        private void OnSaveClicked(object sender, EventArgs e)
        {
            AcceptButton = SaveItem;
        }

        /// <summary>
        /// A name as the output list holds it: as typed when a column gives that output, else with
        /// the leading marker (the rule ApplyCommands loads saved outputs by).
        /// </summary>
        private string OutputEntry(string name)
        {
            foreach (object entry in LeftEditor.Items)
            {
                string item = entry.ToString();
                if (item.Contains(AnalyticsPanel.Messages[0]))
                {
                    item = item.Substring(item.IndexOf(AnalyticsPanel.Messages[0]) + 1);
                }
                if (item == name)
                {
                    return name;
                }
            }
            return Delimiter + name;
        }

        #endregion

        /// <summary>
        /// Moves the selected entries one place up (-1) or down (1), keeping them selected. Returns
        /// false when nothing is selected or an entry is already at that end.
        /// </summary>
        private bool MoveSelected(ListBox list, int step)
        {
            AcceptButton = RefreshItem;
            List<int> selected = new List<int>();
            foreach (int index in list.SelectedIndices)
            {
                selected.Add(index);
            }
            if (selected.Count == 0 || (step < 0 && selected[0] == 0) || (step > 0 && selected[selected.Count - 1] == list.Items.Count - 1))
            {
                return false;
            }
            if (step > 0)
            {
                selected.Reverse();
            }
            list.BeginUpdate();
            foreach (int index in selected)
            {
                object item = list.Items[index];
                list.Items.RemoveAt(index);
                list.Items.Insert(index + step, item);
            }
            list.ClearSelected();
            foreach (int index in selected)
            {
                list.SetSelected(index + step, true);
            }
            list.EndUpdate();
            return true;
        }

        /// <summary>Removes the selected entries; false when nothing is selected.</summary>
        private bool RemoveSelected(ListBox list)
        {
            AcceptButton = RefreshItem;
            if (list.SelectedIndices.Count == 0)
            {
                return false;
            }
            for (int i = list.SelectedIndices.Count - 1; i >= 0; i--)
            {
                list.Items.RemoveAt(list.SelectedIndices[i]);
            }
            list.Refresh();
            return true;
        }
    }
}
