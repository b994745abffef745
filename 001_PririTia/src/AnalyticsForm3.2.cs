/*
 * Fills the form's column-selection controls from the ColumnParser that the host ConfigParser
 * holds under raldaDex.CacheKey, and keeps them in step. Each entry is shown as its index, the
 * Messages[0] separator, then the column name. The handlers split that text at the separator and
 * pass the prefix through ResolveCoreIndex to look up a column type code. That code decides which
 * panels are visible and which header labels are offered. FunctionList is owner-drawn with the
 * name part in a second colour, and two handlers shift its selected items by one place.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PririTia
{
    internal partial class AnalyticsForm3 : System.Windows.Forms.Form
    {
        private void BuildPageList()
        {
            // Both combos are cleared first so that repeated calls rebuild the lists instead of
            // appending duplicates.
            ClearComboBoxItems(GetComboBoxItems(TitleText));
            ClearComboBoxItems(GetComboBoxItems(itemsCombo));
            ColumnParser parser = ((ConfigParser)Host).Entries[raldaDex.CacheKey];
            Dictionary<int, string> names = parser.GetColumnNames();
            parser.GetColumnTypes();
            // The loop reads names[index] for every index from 0 to Count-1, so the dictionary's
            // keys must be exactly 0..Count-1. A gap throws KeyNotFoundException, unlike
            // PopulatePageList, which tolerates gaps.
            for (int index = 0; index < GetDictionaryCount(names); index++)
            {
                string label = (string)ConcatThreeStrings(GetCoreObject(index), AnalyticsPanel.Messages[0], names[index]);
                AddComboBoxItem(GetComboBoxItems(TitleText), label);
                AddComboBoxItem(GetComboBoxItems(itemsCombo), label);
            }
            // Selecting index 0 only when items exist avoids an out-of-range selection on an empty
            // column set.
            if (GetComboBoxItemCount(GetComboBoxItems(TitleText)) > 0)
            {
                SetListSelectedIndex(TitleText, 0);
                SetListSelectedIndex(itemsCombo, 0);
            }
            RefreshControl(TitleText);
            RefreshControl(itemsCombo);
            ClearIntList(SelectedIndices);
        }

        private void OnStateChanged(object sender, System.EventArgs e)
        {
            // Reacts to the TitleText selection by showing either FooterPanel or PrefixText,
            // depending on whether the selected column's type code is 3.
            ColumnParser parser = ((ConfigParser)Host).Entries[raldaDex.CacheKey];
            Dictionary<int, int> types = parser.GetColumnTypes();
            string text = (string)GetControlText(TitleText);
            // Text without the separator cannot be mapped to a column, so the visibility is left
            // unchanged.
            if (!StringContains(text, AnalyticsPanel.Messages[0]))
            {
                return;
            }
            // Keeps only the part before the first separator. For example, a label built from
            // index 4 yields the prefix produced by GetCoreObject(4), which ResolveCoreIndex turns
            // back into a key of types.
            text = (string)SubstringRange(text, 0, StringIndexOf(text, AnalyticsPanel.Messages[0]));
            if (types[ResolveCoreIndex(text)] != 3)
            {
                // For any code other than 3, ShowGridCheck is also unchecked, so no grid choice
                // remains set while FooterPanel is hidden.
                SetCheckBoxChecked(ShowGridCheck, false);
                SetControlVisible(FooterPanel, false);
                SetControlVisible(PrefixText, true);
            }
            else
            {
                SetControlVisible(FooterPanel, true);
                SetControlVisible(PrefixText, false);
            }
        }

        /// <summary>
        /// Rebuilds headerCombo from the type code of the column chosen in itemsCombo.
        /// </summary>
        private void BuildHeaderLabels(object sender, System.EventArgs e)
        {
            ColumnParser parser = ((ConfigParser)Host).Entries[raldaDex.CacheKey];
            Dictionary<int, int> types = parser.GetColumnTypes();
            string text = (string)GetControlText(itemsCombo);
            if (!StringContains(text, AnalyticsPanel.Messages[0]))
            {
                return;
            }
            text = (string)SubstringRange(text, 0, StringIndexOf(text, AnalyticsPanel.Messages[0]));
            ClearComboBoxItems(GetComboBoxItems(headerCombo));

            string[] labels;
            // Codes 1, 2 and 3 give seven, nine and six labels. Any other code leaves headerCombo
            // empty and nothing is selected.
            if (types[ResolveCoreIndex(text)] == 1)
            {
                labels = new string[7];
                labels[0] = AnalyticsPanel.Messages[411];
                labels[1] = AnalyticsPanel.Messages[413];
                labels[2] = AnalyticsPanel.Messages[416];
                labels[3] = AnalyticsPanel.Messages[417];
                labels[4] = AnalyticsPanel.Messages[1022];
                labels[5] = AnalyticsPanel.Messages[420];
                labels[6] = AnalyticsPanel.Messages[421];
            }
            else if (types[ResolveCoreIndex(text)] == 2)
            {
                labels = new string[9];
                labels[0] = AnalyticsPanel.Messages[267];
                labels[1] = AnalyticsPanel.Messages[268];
                labels[2] = AnalyticsPanel.Messages[418];
                labels[3] = AnalyticsPanel.Messages[419];
                labels[4] = AnalyticsPanel.Messages[420];
                labels[5] = AnalyticsPanel.Messages[421];
                labels[6] = AnalyticsPanel.Messages[422];
                labels[7] = AnalyticsPanel.Messages[423];
                labels[8] = AnalyticsPanel.Messages[424];
            }
            else if (types[ResolveCoreIndex(text)] == 3)
            {
                labels = new string[6];
                labels[0] = AnalyticsPanel.Messages[411];
                labels[1] = AnalyticsPanel.Messages[413];
                labels[2] = AnalyticsPanel.Messages[425];
                labels[3] = AnalyticsPanel.Messages[426];
                labels[4] = AnalyticsPanel.Messages[420];
                labels[5] = AnalyticsPanel.Messages[421];
            }
            else
            {
                labels = new string[0];
            }

            foreach (string label in labels)
            {
                AddComboBoxItem(GetComboBoxItems(headerCombo), label);
            }
            // The guard matters for the empty-array case, where selecting index 0 would be out of
            // range.
            if (GetComboBoxItemCount(GetComboBoxItems(headerCombo)) > 0)
            {
                SetListSelectedIndex(headerCombo, 0);
            }
        }

        private void OnValidateInput(object sender, System.EventArgs e)
        {
            // When StartText holds anything other than Messages[183], EndText is overwritten with
            // Messages[61]. When it matches, EndText keeps its value.
            if (StringsNotEqual(GetControlText(StartText), AnalyticsPanel.Messages[183]))
            {
                SetControlText(EndText, AnalyticsPanel.Messages[61]);
            }
        }

        private void OnNormalizeInput(object sender, System.EventArgs e)
        {
            // Puts StartText back to Messages[183] whenever it differs, so the value compared in
            // OnValidateInput is restored.
            if (StringsNotEqual(GetControlText(StartText), AnalyticsPanel.Messages[183]))
            {
                SetControlText(StartText, AnalyticsPanel.Messages[183]);
            }
        }

        private void PopulatePageList()
        {
            ColumnParser parser = ((ConfigParser)Host).Entries[raldaDex.CacheKey];
            ClearListBoxItems(GetListBoxItems(FunctionList));
            Dictionary<int, string> names = parser.GetColumnNames();
            for (int index = 0; index < GetDictionaryCount(names); index++)
            {
                string name;
                // TryGetValue lets missing keys show as the bare index, without a name or
                // separator. OnDrawPageItem then draws such entries in a single colour.
                if (!names.TryGetValue(index, out name))
                {
                    AddListBoxItem(GetListBoxItems(FunctionList), GetCoreObject(index));
                }
                else
                {
                    AddListBoxItem(GetListBoxItems(FunctionList), ConcatThreeStrings(GetCoreObject(index), AnalyticsPanel.Messages[0], name));
                }
            }
            RefreshControl(FunctionList);
        }

        private void OnDrawPageItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            // A negative index is raised for an empty list, and there is no item to draw.
            if (GetDrawItemIndex(e) < 0)
            {
                return;
            }
            if ((GetDrawItemState(e) & System.Windows.Forms.DrawItemState.Selected) == System.Windows.Forms.DrawItemState.Selected)
            {
                // Selected items get rebuilt event args with the Selected bit cleared by XOR and
                // GetHighlightColor as back colour. DrawItemBackground then paints that colour
                // instead of the standard selection fill.
                e = new System.Windows.Forms.DrawItemEventArgs((System.Drawing.Graphics)GetDrawItemGraphics(e), (System.Drawing.Font)GetDrawItemFont(e), GetDrawItemBounds(e), GetDrawItemIndex(e), GetDrawItemState(e) ^ System.Windows.Forms.DrawItemState.Selected, GetDrawItemForeColor(e), GetHighlightColor());
            }
            DrawItemBackground(e);

            string text = GetListBoxItemAt(GetListBoxItems(FunctionList), GetDrawItemIndex(e)).ToString();
            System.Drawing.Size size = MeasureTextSize(text, GetControlFont(FunctionList));
            int width = size.Width;
            // HorizontalExtent only grows, to the widest item drawn so far, so the list can scroll
            // sideways to long entries.
            if (width > GetListBoxHorizontalExtent(FunctionList))
            {
                SetListBoxHorizontalExtent(FunctionList, width);
            }

            int separator = StringIndexOf(text, AnalyticsPanel.Messages[0]);
            // A separator that is missing (-1), first (0) or in the last position leaves no head
            // or tail to split, so the whole text is drawn in black.
            if (separator <= 0 || separator >= GetStringLength(text) - 1)
            {
                DrawTextString(GetDrawItemGraphics(e), text, GetDrawItemFont(e), GetBlackBrush(), ToRectangleF(GetDrawItemBounds(e)), GetGenericStringFormat());
            }
            else
            {
                string head = (string)SubstringRange(text, 0, separator);
                string tail = (string)SubstringFrom(text, separator + 1);
                DrawTextString(GetDrawItemGraphics(e), head, GetDrawItemFont(e), GetBlackBrush(), ToRectangleF(GetDrawItemBounds(e)), GetGenericStringFormat());
                System.Drawing.Rectangle tailBounds = GetDrawItemBounds(e);
                // The tail starts after the measured width of the head plus the separator, so the
                // green name follows the black prefix on the same line.
                tailBounds.X = tailBounds.X + (int)MeasureStringSize(GetDrawItemGraphics(e), ConcatStrings(head, AnalyticsPanel.Messages[0]), GetDrawItemFont(e)).Width;
                DrawTextString(GetDrawItemGraphics(e), tail, GetDrawItemFont(e), GetLimeGreenBrush(), ToRectangleF(tailBounds), GetGenericStringFormat());
            }
            DrawItemFocusRectangle(e);
        }

        private void UpdateButtonStates(object sender, System.EventArgs e)
        {
            // The two boxes are enabled only while at least one FunctionList item is selected.
            if (GetSelectedItemCount(GetSelectedListItems(FunctionList)) > 0)
            {
                SetControlEnabled(WeightBox, true);
                SetControlEnabled(ThresholdBox, true);
            }
            else
            {
                SetControlEnabled(WeightBox, false);
                SetControlEnabled(ThresholdBox, false);
            }
        }

        /// <summary>
        /// Moves each selected item one place toward index 0. For a selection at 3, the item is
        /// inserted at 2, the original shifts to 4 and is removed there, leaving the item at 2.
        /// </summary>
        private void OnMoveItemDown(object sender, System.EventArgs e)
        {
            BeginListUpdate(FunctionList);
            int count = GetSelectedItemCount(GetSelectedListItems(FunctionList));
            for (int index = 0; index < count; index++)
            {
                // Selections are walked in ascending order, and the first one at index 0 stops the
                // loop, because it cannot move higher.
                if (GetSelectedIndexAt(GetSelectedListIndices(FunctionList), index) <= 0)
                {
                    break;
                }
                int target = GetSelectedIndexAt(GetSelectedListIndices(FunctionList), index) - 1;
                InsertListBoxItem(GetListBoxItems(FunctionList), target, GetSelectedItemAt(GetSelectedListItems(FunctionList), index));
                RemoveListBoxItemAt(GetListBoxItems(FunctionList), target + 2);
                SetListSelectedItem(FunctionList, GetListBoxItemAt(GetListBoxItems(FunctionList), target));
            }
            EndListUpdate(FunctionList);
        }

        /// <summary>
        /// Moves each selected item one place toward the end. For a selection at 3, the item is
        /// inserted at 5, the original stays at 3 and is removed, leaving the item at 4, which
        /// target - 1 selects.
        /// </summary>
        private void OnMoveItemUp(object sender, System.EventArgs e)
        {
            BeginListUpdate(FunctionList);
            int count = GetSelectedItemCount(GetSelectedListItems(FunctionList));
            // Selections are walked from last to first. The loop stops when one already sits on
            // the final index, because it cannot move further down.
            for (int index = count - 1; index >= 0; index--)
            {
                if (GetSelectedIndexAt(GetSelectedListIndices(FunctionList), index) >= GetListBoxItemCount(GetListBoxItems(FunctionList)) - 1)
                {
                    break;
                }
                int target = GetSelectedIndexAt(GetSelectedListIndices(FunctionList), index) + 2;
                InsertListBoxItem(GetListBoxItems(FunctionList), target, GetSelectedItemAt(GetSelectedListItems(FunctionList), index));
                RemoveListBoxItemAt(GetListBoxItems(FunctionList), target - 2);
                SetListSelectedItem(FunctionList, GetListBoxItemAt(GetListBoxItems(FunctionList), target - 1));
            }
            EndListUpdate(FunctionList);
        }
    }
}
