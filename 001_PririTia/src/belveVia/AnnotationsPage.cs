using System.Collections.Generic;

namespace PririTia.belveVia
{
    /// <summary>One page of a property's reporting-data annotations as the service returns it.</summary>
    public class AnnotationsPage
    {
        public List<ReportingDataAnnotation> reportingDataAnnotations { get; set; }
        public string nextPageToken { get; set; }
    }
}
