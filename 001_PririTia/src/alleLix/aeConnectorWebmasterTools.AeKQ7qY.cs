namespace PririTia.aeConnectorWebmasterTools
{
    /// <summary>
    /// The Search Console account store (alleLix.AeKQ7qY) under the connector's namespace name, as the add-in's request
    /// helper (aeCore.Utility.cs) reaches it to mask its key in request logs; its members are alleLix.AeKQ7qY's.
    /// </summary>
    internal class AeKQ7qY : PririTia.alleLix.AeKQ7qY
    {
    }
}
