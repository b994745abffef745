namespace PririTia.Properties
{
    using System.Drawing;

    /// <summary>
    /// The add-in's image resources, read by the WinForms editors and the Constant Contact dialogs.
    /// The images themselves are not in the source: each is a blank 16 x 16 image, and every read
    /// gives a new image object, as a resource read does.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap top_left_expand_icon_16 => Blank();

        internal static Bitmap export_icon_16 => Blank();

        internal static Bitmap ae_up_icon => Blank();

        internal static Bitmap ae_down_icon => Blank();

        internal static Bitmap ae_delete => Blank();

        private static Bitmap Blank()
        {
            return new Bitmap(16, 16);
        }
    }
}
