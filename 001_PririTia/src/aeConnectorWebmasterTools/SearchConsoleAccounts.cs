namespace PririTia.aeConnectorWebmasterTools
{
    /// <summary>
    /// The Search Console account store (alleLix.SearchConsoleAccounts) under the connector's namespace name, as the add-in's request
    /// helper (aeCore.Utility.cs) reaches it to mask its key in request logs; its members are alleLix.SearchConsoleAccounts's.
    /// </summary>
    internal class SearchConsoleAccounts : PririTia.alleLix.SearchConsoleAccounts
    {
    }
}
