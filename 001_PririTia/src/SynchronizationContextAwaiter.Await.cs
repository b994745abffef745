namespace PririTia
{
    /// <summary>
    /// Lets code await the awaiter AsyncHelpers.GetAwaiter returns
    /// ("await AsyncHelpers.GetAwaiter(context)"), as the report pages do.
    /// </summary>
    public static class SynchronizationContextAwaiterExtensions
    {
        public static SynchronizationContextAwaiter GetAwaiter(this SynchronizationContextAwaiter awaiter)
        {
            return awaiter;
        }
    }
}
