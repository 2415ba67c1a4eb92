namespace MITAREL.Agnostics.Abstractions.Interfaces;

/// <summary>
/// The version of the running app, as reported with errors and logs.
/// </summary>
public interface IAppVersionProvider
{
    string GetAppVersion();
}
