using MITAREL.Agnostics.Extensions;
using MITAREL.PersistentStorage.Abstractions;

namespace NORRATEC.Extensions.Maui;

public static class MitarelCachedFileExtensions
{
    /// <summary>
    /// A copy of the cached file's content in memory, so the image keeps it after the file is
    /// closed.
    /// </summary>
    public static async Task<MemoryStream?> GetDataStreamAsync(this IMitarelCachedFile file, CancellationToken cancellationToken)
    {
        await using var stream = file.OpenRead();

        return await stream.CopyToMemoryStreamAsync(cancellationToken);
    }
}
