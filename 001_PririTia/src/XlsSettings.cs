namespace PririTia
{
    /// <summary>
    /// Where the licence server answers. Its address is not in the source (hidden like the string tables),
    /// so it is empty and no licence request can be sent.
    /// </summary>
    internal static class XlsSettings
    {
        internal static string HubExecAddress = string.Empty;
    }
}
