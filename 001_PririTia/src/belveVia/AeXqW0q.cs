namespace PririTia.belveVia
{
    /// <summary>
    /// One dimension or metric of a property's metadata: API name, display name, description,
    /// kind (dimension or metric), category, custom-definition flag and the deprecated names it
    /// replaces (joined by the connector's separator).
    /// </summary>
    internal class AeXqW0q
    {
        internal string Ae5vj7v6q;
        internal string Aevwy1q;
        internal string description;
        internal string AeB3x3yw;
        internal string Ae4k0wGq;
        internal string AeJvKW;
        internal string AeJ8qyj;

        public AeXqW0q()
        {
        }

        public AeXqW0q(string apiName, string uiName, string description, string kind, string category, string deprecatedNames)
        {
            Ae5vj7v6q = apiName;
            Aevwy1q = uiName;
            this.description = description;
            AeB3x3yw = kind;
            Ae4k0wGq = category;
            AeJ8qyj = deprecatedNames;
        }
    }
}
