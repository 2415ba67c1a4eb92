using System.Reflection;
using MITAREL.Agnostics.Abstractions.Interfaces;

namespace MITAREL.Agnostics.Helpers;

/// <summary>
/// Reads the version of the app's entry assembly; platforms that know the installed version
/// override GetAppVersion.
/// </summary>
public class DefaultAppVersionProvider : IAppVersionProvider
{
    public virtual string GetAppVersion()
    {
        var assembly = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();

        return assembly.GetName().Version?.ToString() ?? string.Empty;
    }
}
