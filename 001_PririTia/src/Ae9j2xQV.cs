namespace PririTia
{
    /// <summary>
    /// The pane's macro rename dialog (WorkbookPane opens it with the macro's name, or null for a new
    /// one, and reads the name back through Ae1jwqx after OK). It is the rename dialog Aej7jxb,
    /// which another version of the pane opens, under the names this pane uses.
    /// </summary>
    internal class Ae9j2xQV : Aej7jxb
    {
        internal Ae9j2xQV(string macroName) : base(macroName)
        {
        }

        /// <summary>The name as typed (Aej7jxb.AeJy9zj).</summary>
        internal string Ae1jwqx() => AeJy9zj();
    }
}
