namespace PririTia.belveVia
{
    /// <summary>
    /// One dimension or metric of a property's metadata: API name, display name, description,
    /// kind (dimension or metric), category, custom-definition flag and the deprecated names it
    /// replaces (joined by the connector's separator).
    /// </summary>
    internal class MetadataField
    {
        internal string ApiName;
        internal string UiName;
        internal string description;
        internal string Kind;
        internal string Category;
        internal string CustomDefinition;
        internal string DeprecatedNames;

        public MetadataField()
        {
        }

        public MetadataField(string apiName, string uiName, string description, string kind, string category, string deprecatedNames)
        {
            ApiName = apiName;
            UiName = uiName;
            this.description = description;
            Kind = kind;
            Category = category;
            DeprecatedNames = deprecatedNames;
        }
    }
}
