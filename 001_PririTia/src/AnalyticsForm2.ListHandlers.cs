/*
 * Owner-draw and state handlers for three list boxes on the analytics form. The paint handlers
 * fill a selected row yellow instead of the system highlight, grow each box's horizontal scroll
 * extent to its widest row, and color row text by whether it contains the delimiter or the first
 * entry of AnalyticsPanel.Messages. The selection handlers enable or disable button groups by
 * whether the matching list has a selection. The reload and clear handlers reverse or rebuild the
 * left list and set or reset StopRequested, and every non-paint handler makes RefreshItem the
 * form's accept button.
 */
using ExcelDna.Integration;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace PririTia
{
	internal partial class AnalyticsForm2 : Form
	{

		/// <summary>
		/// Draws one LeftEditor row; the delimiter split is tested before the Messages[0] split, so
		/// a row containing both is colored by the delimiter rule.
		/// </summary>
		private void PaintListItem(object sender, DrawItemEventArgs e)
		{
			// Index is -1 when the box paints with no items, so there is no row to draw.
			if (e.Index < 0)
			{
				return;
			}

			if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
			{
				// Clearing the Selected bit makes DrawBackground fill with the supplied yellow
				// back color rather than the system highlight color.
				e = new DrawItemEventArgs(e.Graphics, e.Font, e.Bounds, e.Index, e.State ^ DrawItemState.Selected, e.ForeColor, Color.Yellow);
			}

			e.DrawBackground();

			string value = this.LeftEditor.Items[e.Index].ToString();
			Size size = TextRenderer.MeasureText(value, this.LeftEditor.Font);
			int g = size.Width;
			// HorizontalExtent only ever grows here, so the scroll range stays at the widest row
			// drawn so far, even after that row is removed.
			if (g > this.LeftEditor.HorizontalExtent)
			{
				this.LeftEditor.HorizontalExtent = g;
			}

			int n = value.IndexOf(AnalyticsPanel.Messages[0]);
			int o = value.IndexOf(this.Delimiter);

			// Both bounds require text on each side: for a 5-character value with the delimiter at
			// index 2, p holds characters 0–1 and s holds 3–4. A delimiter at the first or last
			// position falls through to the next test.
			if (o > 0 && o < value.Length - 1)
			{
				string p = value.Substring(0, o);
				string s = value.Substring(o + 1);
				e.Graphics.DrawString(p, e.Font, Brushes.Black, e.Bounds, StringFormat.GenericDefault);
				Rectangle v = e.Bounds;
				// The suffix is drawn starting where the prefix followed by Messages[0] would end,
				// measured in the item font.
				v.X = v.X + (int)e.Graphics.MeasureString(p + AnalyticsPanel.Messages[0], e.Font).Width;
				e.Graphics.DrawString(s, e.Font, Brushes.OrangeRed, v, StringFormat.GenericDefault);
			}
			else if (n > 0 && n < value.Length - 1)
			{
				string x = value.Substring(0, n);
				// The suffix starts one character past the match position.
				string y = value.Substring(n + 1);
				e.Graphics.DrawString(x, e.Font, Brushes.Black, e.Bounds, StringFormat.GenericDefault);
				Rectangle ae = e.Bounds;
				ae.X = ae.X + (int)e.Graphics.MeasureString(x + AnalyticsPanel.Messages[0], e.Font).Width;
				e.Graphics.DrawString(y, e.Font, Brushes.LimeGreen, ae, StringFormat.GenericDefault);
			}
			else
			{
				e.Graphics.DrawString(value, e.Font, Brushes.Black, e.Bounds, StringFormat.GenericDefault);
			}

			e.DrawFocusRectangle();
		}

		private void UpdateToolbarStates(object sender, EventArgs e)
		{
			// Resetting the accept button means Enter triggers RefreshItem after this selection
			// change.
			this.AcceptButton = this.RefreshItem;

			// These four buttons stay enabled only while at least one LeftEditor row is selected.
			if (this.LeftEditor.SelectedItems.Count > 0)
			{
				this.saveButton.Enabled = true;
				this.clearButton2.Enabled = true;
				this.OpenItem.Enabled = true;
				this.clearButton.Enabled = true;
			}
			else
			{
				this.saveButton.Enabled = false;
				this.clearButton2.Enabled = false;
				this.OpenItem.Enabled = false;
				this.clearButton.Enabled = false;
			}
		}

		private void PaintWrappedItem(object sender, DrawItemEventArgs e)
		{
			if (e.Index < 0)
			{
				return;
			}

			if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
			{
				e = new DrawItemEventArgs(e.Graphics, e.Font, e.Bounds, e.Index, e.State ^ DrawItemState.Selected, e.ForeColor, Color.Yellow);
			}

			e.DrawBackground();

			string value = this.RightEditor.Items[e.Index].ToString();
			Size size = TextRenderer.MeasureText(value, this.RightEditor.Font);
			int g = size.Width;
			if (g > this.RightEditor.HorizontalExtent)
			{
				this.RightEditor.HorizontalExtent = g;
			}

			// Unlike the split painters, any occurrence of the delimiter, even at an edge, colors
			// the whole row orange-red.
			if (value.Contains(this.Delimiter))
			{
				e.Graphics.DrawString(value, e.Font, Brushes.OrangeRed, e.Bounds, StringFormat.GenericDefault);
			}
			else
			{
				e.Graphics.DrawString(value, e.Font, Brushes.Black, e.Bounds, StringFormat.GenericDefault);
			}

			e.DrawFocusRectangle();
		}

		private void UpdateCommandButtons(object sender, EventArgs e)
		{
			this.AcceptButton = this.RefreshItem;

			// These three buttons stay enabled only while at least one RightEditor row is
			// selected.
			if (this.RightEditor.SelectedItems.Count > 0)
			{
				this.deleteButton.Enabled = true;
				this.editButton.Enabled = true;
				this.browseButton.Enabled = true;
			}
			else
			{
				this.deleteButton.Enabled = false;
				this.editButton.Enabled = false;
				this.browseButton.Enabled = false;
			}
		}

		/// <summary>
		/// Same selection fill, extent growth and coloring rules as PaintListItem, applied to
		/// commandListBox.
		/// </summary>
		private void PaintHighlightedItem(object sender, DrawItemEventArgs e)
		{
			if (e.Index < 0)
			{
				return;
			}

			if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
			{
				e = new DrawItemEventArgs(e.Graphics, e.Font, e.Bounds, e.Index, e.State ^ DrawItemState.Selected, e.ForeColor, Color.Yellow);
			}

			e.DrawBackground();

			string value = this.commandListBox.Items[e.Index].ToString();
			Size size = TextRenderer.MeasureText(value, this.commandListBox.Font);
			int g = size.Width;
			if (g > this.commandListBox.HorizontalExtent)
			{
				this.commandListBox.HorizontalExtent = g;
			}

			int n = value.IndexOf(AnalyticsPanel.Messages[0]);
			int o = value.IndexOf(this.Delimiter);

			if (o > 0 && o < value.Length - 1)
			{
				string p = value.Substring(0, o);
				string s = value.Substring(o + 1);
				e.Graphics.DrawString(p, e.Font, Brushes.Black, e.Bounds, StringFormat.GenericDefault);
				Rectangle bounds = e.Bounds;
				bounds.X = bounds.X + (int)e.Graphics.MeasureString(p + AnalyticsPanel.Messages[0], e.Font).Width;
				e.Graphics.DrawString(s, e.Font, Brushes.OrangeRed, bounds, StringFormat.GenericDefault);
			}
			else if (n > 0 && n < value.Length - 1)
			{
				string x = value.Substring(0, n);
				string y = value.Substring(n + 1);
				e.Graphics.DrawString(x, e.Font, Brushes.Black, e.Bounds, StringFormat.GenericDefault);
				Rectangle ae = e.Bounds;
				ae.X = ae.X + (int)e.Graphics.MeasureString(x + AnalyticsPanel.Messages[0], e.Font).Width;
				e.Graphics.DrawString(y, e.Font, Brushes.LimeGreen, ae, StringFormat.GenericDefault);
			}
			else
			{
				e.Graphics.DrawString(value, e.Font, Brushes.Black, e.Bounds, StringFormat.GenericDefault);
			}

			e.DrawFocusRectangle();
		}

		private void ReloadEntries(object sender, EventArgs e)
		{
			this.AcceptButton = this.RefreshItem;

			// Items are copied as strings before Clear discards them, so the list holds strings
			// afterwards whatever type it held before.
			System.Collections.Generic.List<String> c = new System.Collections.Generic.List<String>();
			for (int g = 0; g < this.LeftEditor.Items.Count; g++)
			{
				c.Add(this.LeftEditor.Items[g].ToString());
			}

			this.LeftEditor.Items.Clear();

			// Re-adding from the last index reverses the order: rows A, B, C become C, B, A.
			for (int n = c.Count - 1; n >= 0; n--)
			{
				this.LeftEditor.Items.Add(c[n]);
			}

			this.LeftEditor.Refresh();
			// Set after the reversal; OnDataCleared sets it back to false.
			this.StopRequested = true;
		}

		private void OnDataCleared(object sender, EventArgs e)
		{
			this.AcceptButton = this.RefreshItem;
			// The lists are rebuilt before StopRequested is reset.
			this.RefreshLists();
			this.StopRequested = false;
		}

	}
}
