namespace PririTia.belveVia
{
    /// <summary>
    /// The JSON decoder the Data API reply is read with (objects come back as Hashtable, numbers
    /// as double); it is PririTia.Json under the connector's name.
    /// </summary>
    internal static class AevYzg
    {
        internal static object AeXbQv(string json) => Json.JsonDecode(json);
    }
}
