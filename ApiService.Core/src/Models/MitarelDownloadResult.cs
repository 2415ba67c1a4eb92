/*
 * Holds a downloaded body fully in memory, together with its URL. The only way to create one is
 * FromUrlStreamAsync, which opens the source stream through the given delegate, copies it into a
 * private MemoryStream and disposes the source. Callers reach the data through UseDataStream,
 * which rewinds before each use, so every action starts reading at byte zero no matter how far an
 * earlier action read.
 */
using ApiService.Common.Interfaces;
using Flurl;
using System;
using System.IO;
using System.Threading.Tasks;

namespace ApiService.Core.Models
{
    public sealed class MitarelDownloadResult : IMitarelDownloadResult, IDisposable
    {
        private readonly MemoryStream _dataStream;
        private bool _isDisposed;

        public Uri Url { get; }

        private MitarelDownloadResult(Url url)
        {
            // Flurl's Url is converted to a System.Uri, so Url exposes the standard type.
            Url = new Uri(url);
            _dataStream = new MemoryStream();
        }

        public void UseDataStream(Action<MemoryStream> streamAction)
        {
            // Rewinding here makes each action see the whole buffer, even after the copy or an
            // earlier action has left the position at the end.
            _dataStream.Seek(0, SeekOrigin.Begin);
            streamAction.Invoke(_dataStream);
        }

        public T UseDataStream<T>(Func<MemoryStream, T> streamAction)
        {
            _dataStream.Seek(0, SeekOrigin.Begin);
            return streamAction.Invoke(_dataStream);
        }

        public static async Task<MitarelDownloadResult> FromUrlStreamAsync(Url url, Func<Task<Stream>> streamTask)
        {
            var result = new MitarelDownloadResult(url);
            await result.SetDataStreamAsync(streamTask);

            return result;
        }

        private async Task SetDataStreamAsync(Func<Task<Stream>> streamTask)
        {
            // await using disposes the source stream, such as a network response stream, as soon
            // as the copy finishes, while the in-memory copy stays open.
            await using var stream = await streamTask.Invoke();
            await stream.CopyToAsync(_dataStream);
        }

        private void Dispose(bool disposing)
        {
            if (_isDisposed)
            {
                return;
            }

            // Only the managed MemoryStream is released. There is no finalizer, so Dispose always
            // passes true.
            if (disposing)
            {
                _dataStream?.Dispose();
            }

            _isDisposed = true;
        }

        /// <summary>
        /// Calling Dispose more than once is harmless, because the _isDisposed flag makes every
        /// call after the first return at once.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }
    }
}
