/*
 * Builds a version label from the tracked app version plus the core module assembly version.
 */
using System.Reflection;
using System.Text;
using Microsoft.Maui.ApplicationModel;
using SolbeLio.Maui.CoreModule.Modules;

namespace SolbeLio.Maui.CoreModule.Helpers;

public static class AppVersionHelper
{
    public static string GetAppVersion()
    {
        StringBuilder appVersion = new StringBuilder(VersionTracking.CurrentVersion ?? "");
        var version = Assembly.GetAssembly(typeof(SolbeLioCoreModule))?.GetName().Version;
        appVersion.Append($" ({version?.Major}.{version?.Minor}.{version?.Build})");
        return appVersion.ToString();
    }
}
