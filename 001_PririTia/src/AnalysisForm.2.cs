/*
 * Drives the owner-drawn combo list, list selection buttons and a group of four option radios on
 * the analysis form. Combo items whose text contains the separator string are drawn in two
 * colours, and the alignment check box decides which half is green. The change and validation
 * handlers for the include, sort, group and total inputs check their matching radio unless
 * `isApplying` is set. The four Reset, Update, Sync and Refresh handlers then clear the other
 * three radios, so only one stays checked.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace PririTia
{
  partial class AnalysisForm : Form
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void DrawComboItem(object sender, DrawItemEventArgs e)
    {
      // A negative index happens when the combo box asks to draw with no item, for example while
      // it is empty, so nothing is painted.
      if (GetDrawItemIndex(e) < 0)
        return;
      DrawItemBackground(e);
      string text = GetComboItemAt(GetComboItems((ComboBox)sender), GetDrawItemIndex(e)).ToString();
      // Splitting only happens when the separator is neither at the start nor the last character,
      // so both halves are non-empty.
      int separator = IndexOfText(text, AnalyticsPanel.Messages[0]);
      if (separator > 0 && separator < GetStringLength(text) - 1)
      {
        var head = (string)SubstringRange(text, 0, separator);
        // The tail starts one character past the match start. For a match at index 2 in a
        // five-character text, the head is characters 0 to 1 and the tail is characters 3 to 4.
        var tail = (string)SubstringFrom(text, separator + 1);
        // The head and tail brushes are swapped by the same check box test, so the two halves are
        // always drawn in opposite colours.
        DrawTextString(GetDrawItemGraphics(e), head, GetDrawItemFont(e), IsCheckBoxChecked(alignmentOption) ? GetLimeGreenBrush() : GetDefaultTextBrush(), ToRectangleF(GetDrawItemBounds(e)), GetGenericStringFormat());
        Rectangle bounds = GetDrawItemBounds(e);
        // The tail is shifted right by the measured width of the head plus the separator, so it
        // starts just after the separator's position.
        bounds.X = bounds.X + (int)MeasureTextSize(GetDrawItemGraphics(e), ConcatTwo(head, AnalyticsPanel.Messages[0]), GetDrawItemFont(e)).Width;
        DrawTextString(GetDrawItemGraphics(e), tail, GetDrawItemFont(e), IsCheckBoxChecked(alignmentOption) ? GetDefaultTextBrush() : GetLimeGreenBrush(), ToRectangleF(bounds), GetGenericStringFormat());
      }
      else
      {
        DrawTextString(GetDrawItemGraphics(e), text, GetDrawItemFont(e), GetDefaultTextBrush(), ToRectangleF(GetDrawItemBounds(e)), GetGenericStringFormat());
      }
      // Drawn last so the focus cue sits on top of the text.
      DrawItemFocusRectangle(e);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void DisableToolbarButtons(object sender, EventArgs e)
    {
      // Each of the six controls is only refreshed here. Their enabled state is not changed.
      RefreshControl(captionBox);
      RefreshControl(clearButton);
      RefreshControl(labelFour);
      RefreshControl(exportButton);
      RefreshControl(labelTwo);
      RefreshControl(closeButton);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void RefreshItemList(object sender, EventArgs e)
    {
      int index = 0;
      while (index < GetListBoxItemCount(GetListBoxItems(itemList)))
      {
        // The item count is read again on every pass, so the loop stops correctly if the list
        // changes while items are being selected.
        SetListItemSelected(itemList, index, true);
        index++;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void ExportItems(object sender, EventArgs e)
    {
      // Only the selection is cleared. The items themselves stay in the list.
      ClearListSelectedItems(GetListBoxSelectedItems(itemList));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnShownPlaceholder(object sender, EventArgs e)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnResizePlaceholder(object sender, EventArgs e)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnActivatedPlaceholder(object sender, EventArgs e)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnPaintPlaceholder(object sender, EventArgs e)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnClosedPlaceholder(object sender, EventArgs e)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void ApplyAlignmentSettings(object sender, EventArgs e)
    {
      // Returns early when `keywordText` has no selected entry.
      if (GetListSelectedIndex(keywordText) <= -1)
        return;

      // Matching this text limits `detailPanel` to the single `Messages[419]` choice.
      if (StringEquality(GetControlText(keywordText), AnalyticsPanel.Messages[876]))
      {
        ClearComboItems(GetComboItems(detailPanel));
        AddComboItem(GetComboItems(detailPanel), AnalyticsPanel.Messages[419]);
      }
      else if (GetComboItemCount(GetComboItems(keywordBox)) < 8)
      {
        ClearComboItems(GetComboItems(detailPanel));
        AddComboItem(GetComboItems(detailPanel), AnalyticsPanel.Messages[418]);
        AddComboItem(GetComboItems(detailPanel), AnalyticsPanel.Messages[419]);
        AddComboItem(GetComboItems(detailPanel), AnalyticsPanel.Messages[423]);
        AddComboItem(GetComboItems(detailPanel), AnalyticsPanel.Messages[424]);
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnIncludeCheckedChanged(object sender, EventArgs e)
    {
      // The `isApplying` check lets code set these inputs without changing which radio is
      // selected. The same check is used in every handler down to `OnTotalChanged`.
      if (!isApplying)
        SetRadioChecked(altOptionOneRadio, true);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnIncludeValidated(object sender, EventArgs e)
    {
      if (!isApplying)
        SetRadioChecked(altOptionOneRadio, true);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnSortChanged(object sender, EventArgs e)
    {
      // Sort inputs map to `flagTen`, group inputs to `flagNine`, include inputs to
      // `altOptionOneRadio` and total to `altOptionTwoRadio`.
      if (!isApplying)
        SetRadioChecked(flagTen, true);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnSortValidated(object sender, EventArgs e)
    {
      if (!isApplying)
        SetRadioChecked(flagTen, true);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnSortEnabledChanged(object sender, EventArgs e)
    {
      if (!isApplying)
        SetRadioChecked(flagTen, true);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnGroupChanged(object sender, EventArgs e)
    {
      if (!isApplying)
        SetRadioChecked(flagNine, true);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnGroupValidated(object sender, EventArgs e)
    {
      if (!isApplying)
        SetRadioChecked(flagNine, true);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnGroupEnabledChanged(object sender, EventArgs e)
    {
      if (!isApplying)
        SetRadioChecked(flagNine, true);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnIncludeEnabledChanged(object sender, EventArgs e)
    {
      if (!isApplying)
        SetRadioChecked(altOptionOneRadio, true);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnTotalChanged(object sender, EventArgs e)
    {
      if (!isApplying)
        SetRadioChecked(altOptionTwoRadio, true);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void ResetSelectionStates(object sender, EventArgs e)
    {
      // Acts only when the radio has become checked. When it is unchecked, the other three radios
      // are left as they are.
      if (IsRadioChecked(altOptionOneRadio))
      {
        SetRadioChecked(flagTen, false);
        SetRadioChecked(flagNine, false);
        SetRadioChecked(altOptionTwoRadio, false);
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void UpdateCheckStates(object sender, EventArgs e)
    {
      if (IsRadioChecked(altOptionTwoRadio))
      {
        SetRadioChecked(flagTen, false);
        SetRadioChecked(flagNine, false);
        SetRadioChecked(altOptionOneRadio, false);
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void SyncCheckBoxStates(object sender, EventArgs e)
    {
      if (IsRadioChecked(flagTen))
      {
        SetRadioChecked(altOptionOneRadio, false);
        SetRadioChecked(flagNine, false);
        SetRadioChecked(altOptionTwoRadio, false);
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void RefreshCheckStates(object sender, EventArgs e)
    {
      if (IsRadioChecked(flagNine))
      {
        SetRadioChecked(flagTen, false);
        SetRadioChecked(altOptionOneRadio, false);
        SetRadioChecked(altOptionTwoRadio, false);
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void Dispose(bool disposing)
    {
      // `components` is null when no designer components were created, so it is disposed only when
      // present and only on an explicit dispose.
      if (disposing && components != null)
      {
        DisposeObject(components);
      }

      base.Dispose(disposing);
    }
  }
}
