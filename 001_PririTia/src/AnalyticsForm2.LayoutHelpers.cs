namespace PririTia {
    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Resources;
    using System.Runtime.CompilerServices;
    using System.Runtime.Versioning;
    using System.Text;
    using System.Windows.Forms;
    using ExcelDna.Integration;
    using Microsoft.CSharp.RuntimeBinder;
    internal partial class AnalyticsForm2 : System.Windows.Forms.Form {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Drawing.Image GetDownIcon() {
            return PririTia.Properties.Resources.ae_down_icon;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Drawing.Image GetDeleteIcon() {
            return PririTia.Properties.Resources.ae_delete;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddTextChangedHandler(object c, object e) {
            ((Control)(c)).TextChanged += ((EventHandler)(e));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Drawing.Color GetTransparentColor() {
            return System.Drawing.Color.Transparent;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetResourceString(object c, object e) {
            // GetString returns null when the key is missing, so callers must handle a null
            // result.
            return ((System.Resources.ResourceManager)(c)).GetString(((string)(e)));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRadioChecked(object c, bool e) {
            ((RadioButton)(c)).Checked = e;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRadioTabStop(object c, bool e) {
            ((RadioButton)(c)).TabStop = e;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlTag(object c, object e) {
            ((Control)(c)).Tag = e;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetButtonDialogResult(object c, System.Windows.Forms.DialogResult e) {
            ((System.Windows.Forms.Button)(c)).DialogResult = e;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Drawing.Color CreateColor(int c, int e, int g) {
            // Alpha is always 255, and each part must be 0 to 255 or FromArgb throws. For example,
            // (105, 105, 105) gives an opaque gray.
            return System.Drawing.Color.FromArgb(c, e, g);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDock(object c, DockStyle e) {
            ((Control)(c)).Dock = e;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLabelTextAlign(object c, ContentAlignment e) {
            ((Label)(c)).TextAlign = e;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTabAlignment(object c, TabAlignment e) {
            ((TabControl)(c)).Alignment = e;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTabMultiline(object c, bool e) {
            ((TabControl)(c)).Multiline = e;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAutoScaleMode(object c, AutoScaleMode e) {
            ((System.Windows.Forms.ContainerControl)(c)).AutoScaleMode = e;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCancelButton(object c, object e) {
            ((Form)(c)).CancelButton = ((IButtonControl)(e));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetClientSize(object c, System.Drawing.Size e) {
            ((Form)(c)).ClientSize = ((System.Drawing.Size)(e));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetControls2(object c) {
            // This is the live child collection, so changes to it add or remove controls.
            return ((Control)(c)).Controls;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Drawing.Color GetDimGrayColor() {
            return System.Drawing.Color.DimGray;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFormBorderStyle(object c, FormBorderStyle e) {
            ((Form)(c)).FormBorderStyle = e;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFormMargin(object c, System.Windows.Forms.Padding e) {
            ((Form)(c)).Margin = ((System.Windows.Forms.Padding)(e));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlName(object c, object e) {
            ((Control)(c)).Name = ((string)(e));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResumeControlLayout(object c, bool e) {
            ((Control)(c)).ResumeLayout(e);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PerformControlLayout(object c) {
            ((Control)(c)).PerformLayout();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResumeControlLayoutDirect(object c, bool e) {
            ((Control)(c)).ResumeLayout(e);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RunStartupInitialization() {
            global::Startup.Bootstrapper.Initialize();
        }
        private static class DynamicCallSites {
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, string>> StringCallSite;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> ObjectCallSite;
            [MethodImpl(MethodImplOptions.NoInlining)]
            static DynamicCallSites() {
                InitializeCallSites();
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void InitializeCallSites() {
                global::Startup.Bootstrapper.Initialize();
            }
        }
    }
}
