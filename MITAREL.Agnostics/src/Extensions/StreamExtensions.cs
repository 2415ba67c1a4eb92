namespace MITAREL.Agnostics.Extensions;

public static class StreamExtensions
{
    /// <summary>
    /// Reads the rest of the stream into memory; the copy is positioned at its start.
    /// </summary>
    public static MemoryStream CopyToMemoryStream(this Stream stream)
    {
        var memoryStream = new MemoryStream();
        stream.CopyTo(memoryStream);
        memoryStream.Position = 0;
        return memoryStream;
    }

    /// <summary>
    /// Reads the rest of the stream into memory; the copy is positioned at its start. No stream
    /// gives no copy.
    /// </summary>
    public static async Task<MemoryStream?> CopyToMemoryStreamAsync(this Stream? stream, CancellationToken cancellationToken = default)
    {
        if (stream is null)
        {
            return null;
        }

        var memoryStream = new MemoryStream();
        await stream.CopyToAsync(memoryStream, cancellationToken);
        memoryStream.Position = 0;
        return memoryStream;
    }
}
