/*
 * Returns the path of a Databases folder inside the MAUI app data directory, creating it on every
 * call; Directory.CreateDirectory leaves an existing folder as it is.
 */
using Microsoft.Maui.Storage;
using System.IO;
using MITAREL.PersistentStorage.Abstractions;

namespace NORRATEC.Services.Maui
{
    public class DatabaseFilePathResolver : IDatabaseFilePathResolver
    {
        public string GetDatabasesFolderPath()
        {
            var databasesFolderPath = Path.Combine(FileSystem.AppDataDirectory, "Databases");
            Directory.CreateDirectory(databasesFolderPath);

            return databasesFolderPath;
        }
    }
}
