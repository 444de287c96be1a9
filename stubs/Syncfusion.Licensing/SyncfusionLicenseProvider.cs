// Stands in for Syncfusion.Licensing's SyncfusionLicenseProvider. The controls are paid for and
// not served here, and no key is valid: this licence check accepts none, so a call registers and
// unlocks nothing.
namespace Syncfusion.Licensing
{
    public static class SyncfusionLicenseProvider
    {
        public static void RegisterLicense(string licenseKey)
        {
        }
    }
}
