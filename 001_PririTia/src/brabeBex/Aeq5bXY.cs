namespace PririTia.brabeBex
{
    /// <summary>
    /// The JSON decoder the Google Ads connector reads the field metadata with: the add-in's
    /// decoder of that name (zenvoLor.Aeq5bXY), which gives objects as JsonObjectMap&lt;string, object&gt;.
    /// </summary>
    internal static class Aeq5bXY
    {
        internal static object AexBq8b(string json) => zenvoLor.Aeq5bXY.JsonDecode(json);
    }
}
