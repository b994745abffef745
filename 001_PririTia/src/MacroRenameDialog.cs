namespace PririTia
{
    /// <summary>
    /// The pane's macro rename dialog (WorkbookPane opens it with the macro's name, or null for a new
    /// one, and reads the name back through MacroName after OK). It is the rename dialog RenameDialog,
    /// which another version of the pane opens, under the names this pane uses.
    /// </summary>
    internal class MacroRenameDialog : RenameDialog
    {
        internal MacroRenameDialog(string macroName) : base(macroName)
        {
        }

        /// <summary>The name as typed (RenameDialog.EnteredName).</summary>
        internal string MacroName() => EnteredName();
    }
}
