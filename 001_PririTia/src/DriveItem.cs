namespace PririTia
{
    /// <summary>
    /// An item of a Google Drive account as GoogleDrive.ListAllFiles and ListAllFolders read it
    /// (the Google Sheets editors list it by folder): its id, name, first parent and mime type,
    /// and the full path ListAllFiles fills in from the root.
    /// </summary>
    internal class DriveItem
    {
        internal DriveItem()
        {
        }

        /// <summary>
        /// An item of the full listing. The listing's fifth field (a flag every file carries, and
        /// the root item true) is read by nothing.
        /// </summary>
        internal DriveItem(string id, string name, string parent, string mimeType, bool flag)
        {
            Id = id;
            Name = name;
            Parent = parent;
            MimeType = mimeType;
        }

        internal string Id { get; set; }

        internal string Name { get; set; }

        /// <summary>The id of the folder the item is in.</summary>
        internal string Parent { get; set; }

        /// <summary>The mime type (a folder's tells it apart from the spreadsheets).</summary>
        internal string MimeType { get; set; }

        /// <summary>The path from the root, null until ListAllFiles reaches the item.</summary>
        internal string FullName { get; set; }
    }
}
