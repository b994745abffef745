/*
 * Static helpers that take controls, forms and handlers typed as object, cast each to the WinForms
 * type it needs, and then set one property, attach one event handler or run one layout call. A
 * caller can therefore set up the form's tabs, combo boxes, buttons and layout without naming
 * those types itself. If an argument is not the expected type, the cast throws
 * InvalidCastException.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PririTia
{
    internal partial class AnalysisForm : Form
    {
        /// <summary>
        /// A null control passes the cast but throws NullReferenceException when the property is
        /// set. The same holds for every helper here.
        /// </summary>
        internal static void SetTabAlignment(object control, TabAlignment value)
        {
            ((TabControl)control).Alignment = value;
        }

        internal static void SetTabMultiline(object control, bool value)
        {
            ((TabControl)control).Multiline = value;
        }

        internal static void SetTabSelectedIndex(object control, int value)
        {
            ((TabControl)control).SelectedIndex = value;
        }

        internal static Color GetLightYellowColor()
        {
            return Color.LightYellow;
        }

        internal static void SetComboDrawMode(object control, DrawMode value)
        {
            ((ComboBox)control).DrawMode = value;
        }

        internal static void SetComboDropDownStyle(object control, ComboBoxStyle value)
        {
            ((ComboBox)control).DropDownStyle = value;
        }

        /// <summary>
        /// The handler must already be a DrawItemEventHandler. WinForms raises DrawItem only when
        /// the combo's DrawMode is owner-drawn, so this pairs with SetComboDrawMode.
        /// </summary>
        internal static void AddComboDrawItemHandler(object control, object handler)
        {
            ((ComboBox)control).DrawItem += (DrawItemEventHandler)handler;
        }

        internal static void AddComboDropDownHandler(object control, object handler)
        {
            ((ComboBox)control).DropDown += (EventHandler)handler;
        }

        internal static void AddControlTextChangedHandler(object control, object handler)
        {
            ((Control)control).TextChanged += (EventHandler)handler;
        }

        /// <summary>
        /// The button must implement IButtonControl. WinForms then clicks it when Enter is pressed
        /// on the form, and CancelButton below does the same for Escape.
        /// </summary>
        internal static void SetFormAcceptButton(object form, object button)
        {
            ((Form)form).AcceptButton = (IButtonControl)button;
        }

        internal static void SetAutoScaleMode(object control, AutoScaleMode value)
        {
            ((ContainerControl)control).AutoScaleMode = value;
        }

        internal static void SetFormCancelButton(object form, object button)
        {
            ((Form)form).CancelButton = (IButtonControl)button;
        }

        internal static void SetFormClientSize(object form, Size value)
        {
            ((Form)form).ClientSize = value;
        }

        /// <summary>
        /// Returns the ControlCollection as object, so callers cast it back before adding children.
        /// </summary>
        internal static object GetControls(object control)
        {
            return ((Control)control).Controls;
        }

        internal static Color GetDimGrayColor()
        {
            return Color.DimGray;
        }

        internal static void SetFormBorderStyle(object form, FormBorderStyle value)
        {
            ((Form)form).FormBorderStyle = value;
        }

        internal static void SetFormMargin(object form, Padding value)
        {
            ((Form)form).Margin = value;
        }

        internal static void SetControlName(object control, object name)
        {
            ((Control)control).Name = (string)name;
        }

        /// <summary>
        /// Closes an earlier SuspendLayout. Passing true applies the layout requests held back
        /// while suspended right away.
        /// </summary>
        internal static void ResumeControlLayout(object control, bool performLayout)
        {
            ((Control)control).ResumeLayout(performLayout);
        }

        internal static void PerformControlLayout(object control)
        {
            ((Control)control).PerformLayout();
        }

        /// <summary>
        /// Calls ResumeLayout with the given flag, the same call as ResumeControlLayout.
        /// </summary>
        internal static void ResumeControlLayoutWithFlag(object control, bool performLayout)
        {
            ((Control)control).ResumeLayout(performLayout);
        }
    }
}
