namespace PririTia.zaldeTix
{
    /// <summary>
    /// One entry of the YouTube Analytics report page's report list: a report of the catalog with
    /// its id, display name and group. The page's markup lists the entries as report definitions
    /// (grouped by Category, shown by Name, valued by Id), so an option is one.
    /// </summary>
    public class Option : ReportDefinition
    {
        public Option(string id, string name, string category)
        {
            Id = id;
            Name = name;
            Category = category;
        }
    }
}
