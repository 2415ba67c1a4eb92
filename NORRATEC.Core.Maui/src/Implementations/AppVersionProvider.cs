/*
 * Reports the app version from MAUI's AppInfo.VersionString, and falls back to the base provider's
 * value when that string is null or empty.
 */
using Microsoft.Maui.ApplicationModel;
using MITAREL.Agnostics.Abstractions.Extensions;
using MITAREL.Agnostics.Helpers;

namespace NORRATEC.Core.Maui.Implementations;

public class AppVersionProvider : DefaultAppVersionProvider
{
    public override string GetAppVersion()
    {
        if (AppInfo.VersionString.IsNullOrEmpty())
        {
            return base.GetAppVersion();
        }

        return AppInfo.VersionString;
    }
}
