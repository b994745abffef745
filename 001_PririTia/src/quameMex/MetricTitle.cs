namespace PririTia.quameMex
{
    /// <summary>
    /// A metric title: the metric the API names MetricName is shown as Title.
    /// </summary>
    internal class MetricTitle
    {
        internal string MetricName { get; set; }

        internal string Title { get; set; }
    }
}
