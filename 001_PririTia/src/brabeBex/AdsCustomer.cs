namespace PririTia.brabeBex
{
    /// <summary>
    /// One Google Ads customer reachable from a profile: its id, name, the login customer id to
    /// send with requests for it, and its client, level and manager columns.
    /// </summary>
    internal class AdsCustomer
    {
        internal string id;
        internal string name;
        internal string loginCustomerId;
        internal string clientCustomer;
        internal string level;
        internal string Aeb6zzk;
        internal string manager;
    }
}
