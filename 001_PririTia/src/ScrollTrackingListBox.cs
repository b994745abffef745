using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace PririTia
{
    /// <summary>
    /// A list box that reports its horizontal scrolling, which ListBox itself does not: SelectionForm2
    /// keeps the scroll position so that a click on its preview maps to the right column.
    /// </summary>
    internal class ScrollTrackingListBox : ListBox
    {
        private const int WM_HSCROLL = 0x0114;
        private const int SB_HORZ = 0;

        /// <summary>Raised after the list scrolled horizontally, with the new scroll position.</summary>
        internal event ScrollEventHandler HorizontalScrolled;

        [DllImport("user32.dll")]
        private static extern int GetScrollPos(IntPtr hWnd, int nBar);

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == WM_HSCROLL)
            {
                ScrollEventType type = (ScrollEventType)(m.WParam.ToInt64() & 0xFFFF);
                HorizontalScrolled?.Invoke(this, new ScrollEventArgs(type, GetScrollPos(Handle, SB_HORZ), ScrollOrientation.HorizontalScroll));
            }
        }
    }
}
