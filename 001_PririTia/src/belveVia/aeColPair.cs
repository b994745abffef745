namespace PririTia.belveVia
{
    /// <summary>One column of a report preview row: the metric's header and its value.</summary>
    public class aeColPair
    {
        public string aeColMetricHeader { get; set; }
        public string aeColMetricValue { get; set; }
    }
}
