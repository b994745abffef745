namespace PririTia.alleLix
{
    /// <summary>
    /// The JSON decoder the Search Console connector checks responses with (an object comes back
    /// as a Hashtable); it is PririTia.Json under the connector's name.
    /// </summary>
    internal static class Ae1v0y0qz
    {
        internal static object AexB2qy(string json) => Json.JsonDecode(json);
    }
}
