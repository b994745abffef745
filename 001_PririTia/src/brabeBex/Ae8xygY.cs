namespace PririTia.brabeBex
{
    /// <summary>
    /// One Google Ads customer reachable from a profile: its id, name, the login customer id to
    /// send with requests for it, and its client, level and manager columns.
    /// </summary>
    internal class Ae8xygY
    {
        internal string id;
        internal string AeJ0yYz;
        internal string AeK8b0vb;
        internal string AexvqY;
        internal string AeVqgv;
        internal string Aeb6zzk;
        internal string AeV9kqy;
    }
}
