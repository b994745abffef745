// Stands in for Excel-DNA (ExcelDna.Integration.CustomUI): task panes. They hold their title, content, visibility and width; nothing is shown.
namespace ExcelDna.Integration.CustomUI
{
    /// <summary>The pane's members as Excel exposes them (the add-in casts a pane to it to hide it).</summary>
    public interface ICustomTaskPane
    {
        string Title { get; }
        bool Visible { get; set; }
        int Width { get; set; }
    }

    public class CustomTaskPane : ICustomTaskPane
    {
        internal CustomTaskPane(object contentControl, string title)
        {
            ContentControl = contentControl;
            Title = title;
        }

        /// <summary>The control the pane hosts.</summary>
        public object ContentControl { get; }

        public string Title { get; }

        /// <summary>A new pane is hidden until the add-in shows it.</summary>
        public bool Visible { get; set; }

        public int Width { get; set; }
    }

    public static class CustomTaskPaneFactory
    {
        /// <summary>Creates a hidden pane hosting <paramref name="control"/> under <paramref name="title"/>.</summary>
        public static CustomTaskPane CreateCustomTaskPane(object control, string title)
        {
            return new CustomTaskPane(control, title);
        }
    }
}
