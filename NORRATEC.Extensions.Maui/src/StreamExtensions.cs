using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using MITAREL.Agnostics.Extensions;

namespace NORRATEC.Extensions.Maui;

public static class StreamExtensions
{
    /// <summary>
    /// Function to generate a <see cref="StreamImageSource"/>.
    /// </summary>
    /// <param name="streamFunc">Function that generates a <see cref="Stream"/>.</param>
    /// <returns>Returns <see cref="StreamImageSource"/> based on the generated <see cref="Stream"/>.</returns>
    public static StreamImageSource? ToStreamImageSource(Func<Stream?>? streamFunc)
    {
        // The factory runs now, at the call, not when the image is loaded.
        return ToStreamImageSource(streamFunc?.Invoke());
    }

    /// <summary>
    /// Function to generate a <see cref="StreamImageSource"/>.
    /// </summary>
    /// <param name="stream">A <see cref="Stream"/> that contains image data.</param>
    /// <returns>Returns <see cref="StreamImageSource"/> based on asynchronously generated <see cref="Stream"/>.</returns>
    public static StreamImageSource? ToStreamImageSource(this Stream? stream)
    {
        // The same stream instance is handed over every time the source asks for it.
        return ToStreamImageSource(_ => Task.FromResult<Stream?>(stream));
    }

    /// <summary>
    /// Function to generate a <see cref="StreamImageSource"/>.
    /// </summary>
    /// <param name="streamFunc">Function that generates a <see cref="MemoryStream"/> asynchronously.</param>
    /// <returns>Returns <see cref="StreamImageSource"/> based on asynchronously generated <see cref="Stream"/>.</returns>
    public static StreamImageSource? ToStreamImageSource(Func<CancellationToken, Task<MemoryStream?>>? streamFunc)
    {
        // A null factory or a cancelled token gives a null stream.
        return ToStreamImageSource(ct => AsStreamAsync(streamFunc, ct));
    }

    /// <summary>
    /// Function to generate a <see cref="StreamImageSource"/>.
    /// </summary>
    /// <param name="streamFunc">Function that generates a <see cref="Stream"/> asynchronously.</param>
    /// <returns>Returns <see cref="StreamImageSource"/> based on asynchronously generated <see cref="Stream"/>.</returns>
    public static StreamImageSource? ToStreamImageSource(Func<CancellationToken, Task<Stream?>>? streamFunc)
    {
        // ImageSource.FromStream decides when the delegate runs and passes it the cancellation
        // token.
        return (StreamImageSource?)ImageSource.FromStream(ct => ToStreamAsync(streamFunc, ct));
    }

    /// <summary>
    /// Helper function to copy image streams to a memory stream to avoid streams being disposed of and unusable when copied to Ui thread.
    /// </summary>
    /// <param name="streamFunc">Function that generates a <see cref="Stream"/> asynchronously.</param>
    /// <param name="cancellationToken">A cancellation token to cancel the operation with.</param>
    /// <returns>Returns <see cref="StreamImageSource"/> based on asynchronously generated <see cref="MemoryStream"/>.</returns>
    private static async Task<Stream?> ToStreamAsync(Func<CancellationToken, Task<Stream?>>? streamFunc, CancellationToken cancellationToken)
    {
        if (streamFunc == null)
        {
            // A null factory gives no stream, so no image data is produced.
            return null;
        }

        // Both awaits pass the same token. The image receives a memory copy, not the stream the
        // factory returned.
        return await (await streamFunc.Invoke(cancellationToken)).CopyToMemoryStreamAsync(cancellationToken);
    }

    /// <summary>
    /// Helper function to copy image streams to a memory stream to avoid streams being disposed of and unusable when copied to Ui thread.
    /// </summary>
    /// <param name="streamFunc">Function that generates a <see cref="MemoryStream"/> asynchronously.</param>
    /// <param name="cancellationToken">A cancellation token to cancel the operation with.</param>
    /// <returns>Returns <see cref="StreamImageSource"/> based on asynchronously generated <see cref="MemoryStream"/>.</returns>
    private static async Task<Stream?> AsStreamAsync(Func<CancellationToken, Task<MemoryStream?>>? streamFunc, CancellationToken cancellationToken)
    {
        // Once cancellation is requested, the factory is not called at all.
        if (streamFunc == null || cancellationToken.IsCancellationRequested)
        {
            return null;
        }

        // A memory stream is returned as it is, with no second copy.
        return await streamFunc.Invoke(cancellationToken);
    }
}
