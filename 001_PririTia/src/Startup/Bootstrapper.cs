using System.Runtime.CompilerServices;

namespace Startup
{
    /// <summary>
    /// The start-up hook AnalyticsForm2's static constructor and its dynamic call sites run before
    /// their first use: it readies the hidden-name runtime (PririTia.Runtime2.RuntimeNames) those
    /// call sites take their member names from.
    /// </summary>
    internal static class Bootstrapper
    {
        internal static void Initialize()
        {
            RuntimeHelpers.RunClassConstructor(typeof(PririTia.Runtime2.RuntimeNames).TypeHandle);
        }
    }
}
