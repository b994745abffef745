namespace PririTia
{
    /// <summary>
    /// The package record of one connector (aeCore.AeqQK9b): product and version identify it to
    /// the licence check, License holds the licence entry for it (empty when the connector needs
    /// none).
    /// </summary>
    internal class AekkbX
    {
        internal string Product { get; set; }
        internal string Version { get; set; }
        internal string License { get; set; }
    }
}
