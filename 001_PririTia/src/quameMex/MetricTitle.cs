namespace PririTia.quameMex
{
    /// <summary>
    /// A metric title: the metric the API names Ae7vXK9y is shown as Ae8k3gWq.
    /// </summary>
    internal class MetricTitle
    {
        internal string Ae7vXK9y { get; set; }

        internal string Ae8k3gWq { get; set; }
    }
}
