namespace MITAREL.PersistentStorage.Abstractions;

/// <summary>
/// Where the app keeps its database files on the device.
/// </summary>
public interface IDatabaseFilePathResolver
{
    /// <summary>
    /// The folder for database files; it exists when this returns.
    /// </summary>
    string GetDatabasesFolderPath();
}
