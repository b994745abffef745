/*
 * Wraps single Windows Forms, string, collection and drawing operations as static methods of the
 * form. Most take their targets as plain object, cast them to the concrete type and make exactly
 * one framework call, so callers can reach list boxes, tab pages, buttons and owner-draw events
 * through uniform signatures. Every method is marked NoInlining, so each stays a real call instead
 * of being folded into its caller. The static constructor runs a startup routine once, before any
 * of these helpers or instance members of the form are first used. A wrong argument type makes the
 * cast throw InvalidCastException, and a null target makes the member access throw
 * NullReferenceException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using System.Runtime.CompilerServices;
namespace PririTia
{
    internal partial class AnalyticsForm2 : Form
    {
        /// <summary>
        /// The runtime runs a static constructor at most once per application domain, before the
        /// first static member access or the first instance is created. Any exception thrown by the
        /// startup routine surfaces as TypeInitializationException, and the type then stays
        /// unusable.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static AnalyticsForm2()
        {
            RunStartupInitialization();
        }

        /// <summary>
        /// Tag is whatever object was stored on the control, so the result may be null or of any
        /// type; callers must cast it themselves.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetControlTag(object control)
        {
            return ((Control)control).Tag;
        }

        /// <summary>
        /// Uses ordinal, case-sensitive string equality. A null first argument throws, while a null
        /// second argument simply yields false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StringsEqual(object first, object second)
        {
            return ((string)first).Equals((string)second);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloseForm(object form)
        {
            ((Form)form).Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ShowControl(object control)
        {
            ((Control)control).Show();
        }

        /// <summary>
        /// Returns a constant through a real, non-inlined call, so a caller's branch is decided at
        /// run time rather than folded away at compile time.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ReturnTrue()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ReturnFalse()
        {
            return false;
        }

        /// <summary>
        /// SelectedTab is null when the tab control has no pages.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSelectedTab(object tabControl)
        {
            return ((TabControl)tabControl).SelectedTab;
        }

        /// <summary>
        /// Returns the live item collection, not a snapshot: later adds, inserts and removals
        /// through the other helpers show up in this same object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetListItems(object listBox)
        {
            return ((ListBox)listBox).Items;
        }

        /// <summary>
        /// The index must lie in 0 to Count - 1; otherwise the collection throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetItemAt(object items, int index)
        {
            return ((ListBox.ObjectCollection)items)[index];
        }

        /// <summary>
        /// Replaces every occurrence and returns a new string. For example, "a/b/c" with '/' and
        /// '\\' becomes "a\\b\\c"; the input string itself is unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReplaceChar(object text, char oldChar, char newChar)
        {
            return ((string)text).Replace(oldChar, newChar);
        }

        /// <summary>
        /// string.Concat treats a null argument as an empty string, so ConcatStrings(null, "x")
        /// returns "x" rather than throwing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatStrings(object first, object second)
        {
            return string.Concat((string)first, (string)second);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetBuilderLength(object builder)
        {
            return ((StringBuilder)builder).Length;
        }

        /// <summary>
        /// Returns the same builder so calls can be chained; a null text appends nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AppendText(object builder, object text)
        {
            return ((StringBuilder)builder).Append((string)text);
        }

        /// <summary>
        /// Returns the first zero-based position of the character, or -1 when it is absent. For
        /// "key=value" and '=' the result is 3.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int IndexOfChar(object text, char value)
        {
            return ((string)text).IndexOf(value);
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException unless startIndex + length is at most the string
        /// length. For "key=value", start 0 and length 3 gives "key".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SubstringRange(object text, int startIndex, int length)
        {
            return ((string)text).Substring(startIndex, length);
        }

        /// <summary>
        /// An empty value always counts as contained, so ContainsText(s, "") is true for any
        /// non-null s.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ContainsText(object text, object value)
        {
            return ((string)text).Contains((string)value);
        }

        /// <summary>
        /// Uses culture-sensitive comparison, unlike IndexOfChar, and returns 0 for an empty value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int IndexOfText(object text, object value)
        {
            return ((string)text).IndexOf((string)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetItemCount(object items)
        {
            return ((ListBox.ObjectCollection)items).Count;
        }

        /// <summary>
        /// startIndex may equal the length, which yields an empty string. For "key=value",
        /// IndexOfChar gives 3, and starting at 4 returns "value".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SubstringFrom(object text, int startIndex)
        {
            return ((string)text).Substring(startIndex);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsCheckBoxChecked(object checkBox)
        {
            return ((CheckBox)checkBox).Checked;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsRadioChecked(object radioButton)
        {
            return ((RadioButton)radioButton).Checked;
        }

        /// <summary>
        /// Returns the live collection of selected positions, which is empty in SelectionMode.None
        /// and holds at most one entry in SelectionMode.One.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSelectedIndices(object listBox)
        {
            return ((ListBox)listBox).SelectedIndices;
        }

        /// <summary>
        /// These helpers walk a selection without foreach: get the enumerator, call
        /// MoveEnumeratorNext until it returns false, read GetEnumeratorCurrent after each true
        /// result, then DisposeObject if the enumerator is disposable.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSelectedIndexEnumerator(object indices)
        {
            return ((ListBox.SelectedIndexCollection)indices).GetEnumerator();
        }

        /// <summary>
        /// Current is boxed; for a selected-index enumerator it holds an int. Reading it before the
        /// first MoveNext or after MoveNext returns false is invalid.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEnumeratorCurrent(object enumerator)
        {
            return ((IEnumerator)enumerator).Current;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MoveEnumeratorNext(object enumerator)
        {
            return ((IEnumerator)enumerator).MoveNext();
        }

        /// <summary>
        /// Throws InvalidCastException if the object does not implement IDisposable, so callers
        /// must check before passing enumerators that may not be disposable.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeObject(object disposable)
        {
            ((IDisposable)disposable).Dispose();
        }

        /// <summary>
        /// For a form shown with ShowDialog, setting any value other than None closes the dialog
        /// and becomes ShowDialog's return value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDialogResult(object form, DialogResult result)
        {
            ((Form)form).DialogResult = result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearItems(object items)
        {
            ((ListBox.ObjectCollection)items).Clear();
        }

        /// <summary>
        /// Passes the index straight to raldaDex._487 and returns its result as an object without
        /// any cast or check.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object LoadCoreItem(int index)
        {
            return raldaDex._487(index);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatThreeStrings(object first, object second, object third)
        {
            return string.Concat((string)first, (string)second, (string)third);
        }

        /// <summary>
        /// Returns the zero-based position at which the item was stored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int AddItem(object items, object item)
        {
            return ((ListBox.ObjectCollection)items).Add(item);
        }

        /// <summary>
        /// The cast succeeds only for a Dictionary&lt;int, string&gt;; a dictionary with other key
        /// or value types throws InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetDictionaryCount(object dictionary)
        {
            return ((Dictionary<int, string>)dictionary).Count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearIntList(object list)
        {
            ((List<int>)list).Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RefreshControl(object control)
        {
            ((Control)control).Refresh();
        }

        /// <summary>
        /// Index is -1 when the list box is empty and the control still raises DrawItem, so
        /// owner-draw handlers must check it before reading items.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetDrawItemIndex(object args)
        {
            return ((DrawItemEventArgs)args).Index;
        }

        /// <summary>
        /// State is a flags value; test it for DrawItemState.Selected with a bitwise AND rather
        /// than equality, since focus and other flags may be set as well.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DrawItemState GetDrawItemState(object args)
        {
            return ((DrawItemEventArgs)args).State;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDrawGraphics(object args)
        {
            return ((DrawItemEventArgs)args).Graphics;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDrawFont(object args)
        {
            return ((DrawItemEventArgs)args).Font;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Rectangle GetDrawBounds(object args)
        {
            return ((DrawItemEventArgs)args).Bounds;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetDrawForeColor(object args)
        {
            return ((DrawItemEventArgs)args).ForeColor;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetYellowColor()
        {
            return Color.Yellow;
        }

        /// <summary>
        /// Fills Bounds with the selection-aware background colour; an owner-draw handler calls
        /// this before drawing its text so the text sits on top.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DrawItemBackground(object args)
        {
            ((DrawItemEventArgs)args).DrawBackground();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetControlFont(object control)
        {
            return ((Control)control).Font;
        }

        /// <summary>
        /// Measures with GDI through TextRenderer. MeasureTextF below uses GDI+
        /// Graphics.MeasureString, and the two usually give slightly different widths for the same
        /// text and font.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Size MeasureTextSize(object text, object font)
        {
            return TextRenderer.MeasureText((string)text, (Font)font);
        }

        /// <summary>
        /// HorizontalExtent only has an effect while HorizontalScrollbar is true; it sets the
        /// scrollable width in pixels.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetHorizontalExtent(object listBox)
        {
            return ((ListBox)listBox).HorizontalExtent;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetHorizontalExtent(object listBox, int extent)
        {
            ((ListBox)listBox).HorizontalExtent = extent;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetStringLength(object text)
        {
            return ((string)text).Length;
        }

        /// <summary>
        /// Brushes.Black and the other Brushes members are shared system brushes and must not be
        /// disposed by callers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBlackBrush()
        {
            return Brushes.Black;
        }

        /// <summary>
        /// Relies on the implicit Rectangle to RectangleF conversion; integer coordinates carry
        /// over exactly, so {2, 3, 100, 16} becomes {2.0, 3.0, 100.0, 16.0}.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RectangleF ToRectangleF(Rectangle rectangle)
        {
            return rectangle;
        }

        /// <summary>
        /// GenericDefault returns a new StringFormat on each access.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetGenericStringFormat()
        {
            return StringFormat.GenericDefault;
        }

        /// <summary>
        /// Draws the text inside the layout rectangle, wrapping and clipping as the format allows.
        /// All four object arguments must already be of the cast types.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DrawTextString(object graphics, object text, object font, object brush, RectangleF layout, object format)
        {
            ((Graphics)graphics).DrawString((string)text, (Font)font, (Brush)brush, layout, (StringFormat)format);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static SizeF MeasureTextF(object graphics, object text, object font)
        {
            return ((Graphics)graphics).MeasureString((string)text, (Font)font);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetOrangeRedBrush()
        {
            return Brushes.OrangeRed;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLimeGreenBrush()
        {
            return Brushes.LimeGreen;
        }

        /// <summary>
        /// DrawFocusRectangle draws only when the item's state includes focus, so it can be called
        /// unconditionally at the end of a DrawItem handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DrawItemFocusRect(object args)
        {
            ((DrawItemEventArgs)args).DrawFocusRectangle();
        }

        /// <summary>
        /// Pressing Enter on the form then clicks this button; the argument must implement
        /// IButtonControl.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAcceptButton(object form, object button)
        {
            ((Form)form).AcceptButton = (IButtonControl)button;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSelectedItems(object listBox)
        {
            return ((ListBox)listBox).SelectedItems;
        }

        /// <summary>
        /// In multi-selection modes this can exceed 1; GetSelectedObjectAt accepts indices 0 to
        /// this count - 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetSelectedObjectCount(object selectedItems)
        {
            return ((ListBox.SelectedObjectCollection)selectedItems).Count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlEnabled(object control, bool enabled)
        {
            ((Control)control).Enabled = enabled;
        }

        /// <summary>
        /// The cast succeeds only for a List&lt;string&gt;.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetStringListCount(object list)
        {
            return ((List<string>)list).Count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetControlText(object control)
        {
            return ((Control)control).Text;
        }

        /// <summary>
        /// Removes leading and trailing white space only; inner spaces remain, so "  a b  " becomes
        /// "a b".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object TrimString(object text)
        {
            return ((string)text).Trim();
        }

        /// <summary>
        /// Returns -1 when nothing is selected; with several selected items it returns the lowest
        /// selected index.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetSelectedIndex(object listControl)
        {
            return ((ListControl)listControl).SelectedIndex;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AppendChar(object builder, char value)
        {
            return ((StringBuilder)builder).Append(value);
        }

        /// <summary>
        /// Replacing an item in place keeps the item count and the positions of all other items.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetItemAt(object items, int index, object item)
        {
            ((ListBox.ObjectCollection)items)[index] = item;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlText(object control, object text)
        {
            ((Control)control).Text = (string)text;
        }

        /// <summary>
        /// Stops repainting until EndListUpdate runs; each call must be paired with one
        /// EndListUpdate on the same list box, or the list stays frozen on screen.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void BeginListUpdate(object listBox)
        {
            ((ListBox)listBox).BeginUpdate();
        }

        /// <summary>
        /// Maps a position within the selection to a position within all items. With items 2 and 5
        /// selected, index 1 returns 5.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetSelectedIndexAt(object indices, int index)
        {
            return ((ListBox.SelectedIndexCollection)indices)[index];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSelectedObjectAt(object selectedItems, int index)
        {
            return ((ListBox.SelectedObjectCollection)selectedItems)[index];
        }

        /// <summary>
        /// Shifts the item at index and all later items down by one. An index equal to the item
        /// count appends to the end.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InsertItemAt(object items, int index, object item)
        {
            ((ListBox.ObjectCollection)items).Insert(index, item);
        }

        /// <summary>
        /// Shifts later items up by one, so a loop that removes several positions must go from the
        /// highest index to the lowest to stay correct.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RemoveItemAt(object items, int index)
        {
            ((ListBox.ObjectCollection)items).RemoveAt(index);
        }

        /// <summary>
        /// Selects the first item equal to the given object; an object not in the list leaves
        /// nothing newly selected.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSelectedItem(object listBox, object item)
        {
            ((ListBox)listBox).SelectedItem = item;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void EndListUpdate(object listBox)
        {
            ((ListBox)listBox).EndUpdate();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetSelectedIndexCount(object indices)
        {
            return ((ListBox.SelectedIndexCollection)indices).Count;
        }

        /// <summary>
        /// The object overload calls ToString on each argument and treats null as empty, so
        /// ConcatObjects(3, "x") returns "3x".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatObjects(object first, object second)
        {
            return string.Concat(first, second);
        }

        /// <summary>
        /// Calls the form's protected Dispose(bool) directly; true releases managed components and
        /// child controls as well.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeForm(object form, bool disposing)
        {
            ((AnalyticsForm2)form).Dispose(disposing);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Type GetTypeFromHandle(RuntimeTypeHandle handle)
        {
            return Type.GetTypeFromHandle(handle);
        }

        /// <summary>
        /// SuspendPanelLayout below has an identical body. Each suspend must later be balanced by a
        /// ResumeLayout, or pending layout is never applied.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SuspendControlLayout(object control)
        {
            ((Control)control).SuspendLayout();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SuspendPanelLayout(object control)
        {
            ((Control)control).SuspendLayout();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetControls(object control)
        {
            return ((Control)control).Controls;
        }

        /// <summary>
        /// A control has only one parent, so adding it here removes it from any collection it was
        /// previously in.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddControl(object controls, object control)
        {
            ((Control.ControlCollection)controls).Add((Control)control);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlFont(object control, object font)
        {
            ((Control)control).Font = (Font)font;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetSilverColor()
        {
            return Color.Silver;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetForeColor(object control, Color color)
        {
            ((Control)control).ForeColor = color;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTabPageLocation(object tabPage, Point location)
        {
            ((TabPage)tabPage).Location = location;
        }

        /// <summary>
        /// Name is only the designer identifier used for lookups such as Controls.Find; it is not
        /// shown to the user.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlName2(object control, object name)
        {
            ((Control)control).Name = (string)name;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlPadding(object control, Padding padding)
        {
            ((Control)control).Padding = padding;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlSize(object control, Size size)
        {
            ((Control)control).Size = size;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTabPageIndex(object tabPage, int tabIndex)
        {
            ((TabPage)tabPage).TabIndex = tabIndex;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTabPageVisualStyle(object tabPage, bool useVisualStyle)
        {
            ((TabPage)tabPage).UseVisualStyleBackColor = useVisualStyle;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlLocation(object control, Point location)
        {
            ((Control)control).Location = location;
        }

        /// <summary>
        /// Setting the index also raises the tab control's selection events; it must lie within the
        /// page range.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTabSelectedIndex(object tabControl, int index)
        {
            ((TabControl)tabControl).SelectedIndex = index;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlTabIndex(object control, int tabIndex)
        {
            ((Control)control).TabIndex = tabIndex;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetWhiteColor()
        {
            return Color.White;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetBackColor(object control, Color color)
        {
            ((Control)control).BackColor = color;
        }

        /// <summary>
        /// DrawItem handlers added through AddDrawItemHandler are raised only when this is
        /// OwnerDrawFixed or OwnerDrawVariable.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetListDrawMode(object listBox, DrawMode mode)
        {
            ((ListBox)listBox).DrawMode = mode;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFormattingEnabled(object listControl, bool enabled)
        {
            ((ListControl)listControl).FormattingEnabled = enabled;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetHorizontalScrollbar(object listBox, bool visible)
        {
            ((ListBox)listBox).HorizontalScrollbar = visible;
        }

        /// <summary>
        /// ItemHeight applies in OwnerDrawFixed mode; in OwnerDrawVariable mode heights come from
        /// MeasureItem instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetItemHeight(object listBox, int height)
        {
            ((ListBox)listBox).ItemHeight = height;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSelectionMode(object listBox, SelectionMode mode)
        {
            ((ListBox)listBox).SelectionMode = mode;
        }

        /// <summary>
        /// Subscribing the same handler twice makes it run twice per event, so each handler should
        /// be added only once per list box.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddDrawItemHandler(object listBox, object handler)
        {
            ((ListBox)listBox).DrawItem += (DrawItemEventHandler)handler;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddSelectedIndexChangedHandler(object listBox, object handler)
        {
            ((ListBox)listBox).SelectedIndexChanged += (EventHandler)handler;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAutoSize(object control, bool autoSize)
        {
            ((Control)control).AutoSize = autoSize;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetBlackColor()
        {
            return Color.Black;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetForestGreenColor()
        {
            return Color.ForestGreen;
        }

        /// <summary>
        /// False lets the BackColor set through SetBackColor show instead of the theme's button
        /// colour.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetButtonVisualStyle(object button, bool useVisualStyle)
        {
            ((ButtonBase)button).UseVisualStyleBackColor = useVisualStyle;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddClickHandler(object control, object handler)
        {
            ((Control)control).Click += (EventHandler)handler;
        }

        /// <summary>
        /// Reads the image from the project's generated resource class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Drawing.Image GetUpIcon()
        {
            return PririTia.Properties.Resources.ae_up_icon;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetBackgroundImage(object control, object image)
        {
            ((Control)control).BackgroundImage = (Image)image;
        }

        /// <summary>
        /// Controls how the background image fills the control, for example Stretch, Zoom or
        /// Center.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetBackgroundImageLayout(object control, ImageLayout layout)
        {
            ((Control)control).BackgroundImageLayout = layout;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlMargin(object control, Padding margin)
        {
            ((Control)control).Margin = margin;
        }
    }
}
