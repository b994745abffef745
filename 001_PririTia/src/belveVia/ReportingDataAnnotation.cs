namespace PririTia.belveVia
{
    /// <summary>
    /// A reporting-data annotation of a Google Analytics property, read from the service's JSON
    /// (the property names are the service's field names): a date or a date range, title,
    /// description and colour. AeJwwx marks an annotation the report leaves out; its JSON name
    /// is not in the source, so deserializing leaves it false.
    /// </summary>
    public class ReportingDataAnnotation
    {
        public AnnotationDateRange annotationDateRange { get; set; }
        public AnnotationDate annotationDate { get; set; }
        public string title { get; set; }
        public string description { get; set; }
        public string color { get; set; }
        public bool AeJwwx { get; set; }

        public class AnnotationDate
        {
            public int year { get; set; }
            public int month { get; set; }
            public int day { get; set; }
        }

        public class AnnotationDateRange
        {
            public AnnotationDate startDate { get; set; }
            public AnnotationDate endDate { get; set; }
        }
    }
}
