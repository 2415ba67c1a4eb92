// Stand-in for Syncfusion.Licensing: the licence registration, which licenses nothing.
namespace Syncfusion.Licensing;

public static class SyncfusionLicenseProvider
{
    /// <summary>
    /// This stand-in holds no licence check and makes no licence: every key counts as unlicensed,
    /// so registering one changes nothing.
    /// </summary>
    public static void RegisterLicense(string licenseKey)
    {
    }
}
