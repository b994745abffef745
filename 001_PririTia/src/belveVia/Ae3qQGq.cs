using System.Collections.Generic;

namespace PririTia.belveVia
{
    /// <summary>One page of a property's reporting-data annotations as the service returns it.</summary>
    public class Ae3qQGq
    {
        public List<AeQxK3z> reportingDataAnnotations { get; set; }
        public string nextPageToken { get; set; }
    }
}
