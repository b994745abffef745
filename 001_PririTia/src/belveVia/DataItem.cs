namespace PririTia.belveVia
{
    /// <summary>A row of the report page's field list, picked by its Id.</summary>
    public class DataItem
    {
        public string Id { get; set; }
    }
}
