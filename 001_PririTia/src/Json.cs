namespace PririTia
{
    /// <summary>JSON text of values the add-in writes into request bodies by hand.</summary>
    internal static partial class Json
    {
        /// <summary>The value as JSON text (a string comes back quoted and escaped).</summary>
        internal static string JsonEncode(object value) => System.Text.Json.JsonSerializer.Serialize(value);
    }
}
