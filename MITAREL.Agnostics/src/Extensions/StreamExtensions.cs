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
}
