namespace PririTia.belveVia
{
    /// <summary>One property of a Google Analytics account: its id and display name.</summary>
    internal class AeXqWX
    {
        internal string Ae2v6qZZ;
        internal string AeXw8by;
    }
}
