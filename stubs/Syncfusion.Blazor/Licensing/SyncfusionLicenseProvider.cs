// Stands in for Syncfusion's licence registration (Syncfusion.Licensing; paid, not served). The
// key is kept as given and nothing reads it: no component here checks a Syncfusion licence, and
// this is no licence check of the add-in itself.
namespace Syncfusion.Licensing
{
    public static class SyncfusionLicenseProvider
    {
        private static readonly List<string> registered = new List<string>();

        public static void RegisterLicense(string licenseKey)
        {
            lock (registered)
                registered.Add(licenseKey);
        }
    }
}
