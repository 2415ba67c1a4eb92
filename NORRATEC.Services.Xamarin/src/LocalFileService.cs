/*
 * Stores files under the app data directory in a folder named after the DirectoryType value, with
 * an optional subdirectory, creating folders on demand. Both write overloads resolve the path
 * through the same helper, overwrite any existing file and return its full path; the stream
 * overload first buffers the whole stream in memory. A separate method provides a Databases folder
 * for database files.
 */
using System.IO;
using System.Threading.Tasks;
using CacheService.Abstraction;
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Enums;
using Xamarin.Essentials;

namespace NORRATEC.Services.Xamarin
{
    public class LocalFileService : ILocalFileService,  IDatabaseFilePathResolver
    {
        public string GetDatabasesFolderPath()
        {
            var databasesFolderPath = Path.Combine(FileSystem.AppDataDirectory,"Databases");

            // CreateDirectory does nothing when the folder exists, so calling this repeatedly is
            // fine.
            Directory.CreateDirectory(databasesFolderPath);

            return databasesFolderPath;
        }

        public async Task<string> CreateOrUpdateFileAsync(string fileName, Stream fileContentStream, DirectoryType directoryType, string? subdirectory = null)
        {
            var localFilePath = GetLocalFilePath(fileName, directoryType, subdirectory);

            var fileContent = GetBytesFromStream(fileContentStream);

            // FileMode.Create truncates an existing file, so shorter content leaves no old bytes
            // at the end.
            using var fileStream = File.Open(localFilePath, FileMode.Create);
            await fileStream.WriteAsync(fileContent, 0, fileContent.Length);

            return localFilePath;
        }

        public async Task<string> CreateOrUpdateFileAsync(string fileName, byte[] fileContent, DirectoryType directoryType, string? subdirectory = null)
        {
            var localFilePath = GetLocalFilePath(fileName, directoryType, subdirectory);

            using var fileStream = File.Open(localFilePath, FileMode.Create);
            await fileStream.WriteAsync(fileContent, 0, fileContent.Length);

            return localFilePath;
        }

        public void DeleteFile(string localFilePath)
        {
            if (File.Exists(localFilePath))
            {
                File.Delete(localFilePath);
            }
        }

        public string GetPath(string fileName, DirectoryType directoryType, string? subdirectory = null)
        {
            return GetLocalFilePath(fileName, directoryType, subdirectory);
        }

        private static byte[] GetBytesFromStream(Stream fileContentStream)
        {
            using var streamReader = new MemoryStream();
            // Copies from the stream's current position to its end; the caller's stream is not
            // disposed here.
            fileContentStream.CopyTo(streamReader);
            return streamReader.ToArray();
        }

        private static string GetLocalFilePath(string fileName, DirectoryType directoryType, string? subdirectory = null)
        {
            // The enum value's ToString gives the folder name, and a null subdirectory adds
            // nothing, so the result is AppDataDirectory, then that folder, then fileName.
            var directoryPath = Path.Combine(FileSystem.AppDataDirectory, directoryType.ToString(), subdirectory ?? string.Empty);

            Directory.CreateDirectory(directoryPath);

            return Path.Combine(directoryPath, fileName);
        }
    }
}
