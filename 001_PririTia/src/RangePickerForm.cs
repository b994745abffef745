/*
 * Shows a dialog that lists range names so the user can pick one. The constructor turns each name
 * into display text: names that start with GroupPrefix are wrapped in braces, and all other names
 * in square brackets. SelectedRange later reads back that display text. OK, Cancel and a
 * double-click on the list each set the form's DialogResult and then close it, so a caller reads
 * SelectedRange after the dialog returns. The static helpers at the end each cast an untyped
 * object to the WinForms type they need and apply a single call or property.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PririTia
{
    public partial class RangePickerForm : Form
    {
        static RangePickerForm()
        {
            GroupPrefix = "$";
        }

        /// <summary>
        /// The static constructor sets this to "$" before any instance exists; changing it changes
        /// how later instances sort names into braces or brackets.
        /// </summary>
        internal static string GroupPrefix;

        public RangePickerForm(List<string> ranges)
        {
            InitializeComponent();

            foreach (var c in ranges)
            {
                // Substring(1) drops exactly one leading character, so with the "$" prefix
                // "$Totals" becomes "{Totals}", while "A1:B2" becomes "[A1:B2]"; a null entry in
                // ranges throws NullReferenceException here.
                if (c.StartsWith(GroupPrefix))
                    lstRanges.Items.Add('{' + c.Substring(1) + '}');
                else
                    lstRanges.Items.Add('[' + c + ']');
            }
        }

        /// <summary>
        /// Returns the decorated display text, braces or brackets included, not the name originally
        /// passed in, and returns null when no item is selected.
        /// </summary>
        public string SelectedRange()
        {
            if (GetListSelectedIndex(lstRanges) > -1)
                return GetListSelectedItem(lstRanges).ToString();
            else
                return null;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            SetDialogResult(this, DialogResult.Cancel);
            CloseForm(this);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            SetDialogResult(this, DialogResult.OK);
            CloseForm(this);
        }

        /// <summary>
        /// Accepts the dialog the same way OK does; OK and a double-click can both close the form
        /// with no item selected, so SelectedRange may still return null.
        /// </summary>
        private void lstRanges_DoubleClick(object sender, EventArgs e)
        {
            SetDialogResult(this, DialogResult.OK);
            CloseForm(this);
        }

        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only when disposing is true, that is, on an
            // explicit Dispose call rather than from a finalizer.
            if (disposing && components != null)
                DisposeObject(components);

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {

            this.lstRanges = new System.Windows.Forms.ListBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.lblContextName = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // lstRanges
            this.lstRanges.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lstRanges.FormattingEnabled = true;
            this.lstRanges.Location = new System.Drawing.Point(0, 69);
            this.lstRanges.Name = "listBox1";
            this.lstRanges.Size = new System.Drawing.Size(202, 342);
            this.lstRanges.TabIndex = 0;
            this.lstRanges.DoubleClick += new System.EventHandler(this.lstRanges_DoubleClick);
            // btnCancel
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(12, 38);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(86, 25);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // btnOK
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(104, 38);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(86, 25);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // lblContextName
            this.lblContextName.Location = new System.Drawing.Point(12, 5);
            this.lblContextName.Name = "lblContextName";
            this.lblContextName.Size = new System.Drawing.Size(178, 30);
            this.lblContextName.TabIndex = 3;
            this.lblContextName.Text = "Context: ";
            // RangePickerForm
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(202, 411);
            this.Controls.Add(this.lblContextName);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lstRanges);
            this.Name = "Form1";
            this.Text = "Scenario";
            this.ResumeLayout(false);

        }

        ListBox lstRanges;
        Button btnCancel;
        Button btnOK;
        Label lblContextName;

        /// <summary>
        /// Each helper casts its argument to the expected WinForms type and throws
        /// InvalidCastException for any other type; a SelectedIndex of -1 means nothing is
        /// selected.
        /// </summary>
        internal static int GetListSelectedIndex(object c) => ((ListControl)c).SelectedIndex;

        internal static object GetListSelectedItem(object c) => ((ListBox)c).SelectedItem;

        internal static void SetDialogResult(object c, DialogResult value) => ((Form)c).DialogResult = value;

        internal static void CloseForm(object c) => ((Form)c).Close();

        internal static void DisposeObject(object c) => ((IDisposable)c).Dispose();

        internal static void SuspendControlLayout(object c) => ((Control)c).SuspendLayout();

        internal static void SetDock(object c, DockStyle value) => ((Control)c).Dock = value;

        internal static void SetFormattingEnabled(object c, bool value) => ((ListControl)c).FormattingEnabled = value;

        internal static void SetLocation(object c, Point location) => ((Control)c).Location = location;

        internal static void SetName(object c, object name) => ((Control)c).Name = (string)name;

        internal static void SetSize(object c, Size size) => ((Control)c).Size = size;

        internal static void SetTabIndex(object c, int index) => ((Control)c).TabIndex = index;

        internal static void AddDoubleClickHandler(object c, object handler) => ((Control)c).DoubleClick += (EventHandler)handler;

        internal static void SetButtonDialogResult(object c, DialogResult value) => ((Button)c).DialogResult = value;

        internal static void SetText(object c, object text) => ((Control)c).Text = (string)text;

        internal static void SetUseVisualStyleBackColor(object c, bool value) => ((ButtonBase)c).UseVisualStyleBackColor = value;

        internal static void AddClickHandler(object c, object handler) => ((Control)c).Click += (EventHandler)handler;

        internal static void SetAutoScaleDimensions(object c, SizeF dimensions) => ((ContainerControl)c).AutoScaleDimensions = dimensions;

        internal static void SetAutoScaleMode(object c, AutoScaleMode mode) => ((ContainerControl)c).AutoScaleMode = mode;

        internal static void SetClientSize(object c, Size size) => ((Form)c).ClientSize = size;

        internal static object GetControls(object c) => ((Control)c).Controls;

        internal static void AddControl(object c, object control) => ((Control.ControlCollection)c).Add((Control)control);

        internal static void SetFormName(object c, object name) => ((Control)c).Name = (string)name;

        internal static void ResumeControlLayout(object c, bool performLayout) => ((Control)c).ResumeLayout(performLayout);
    }
}
