/*
 * Turns several kinds of stream source into a StreamImageSource. Each overload ends in the one
 * that takes a cancellable Task<Stream> factory. On each load that overload runs the factory
 * through AsyncHelper.ExecuteDeferredTaskOnMainThreadAsync and passes the stream it gets to
 * CopyToMemoryStreamAsync before handing the result to Forms.
 */
namespace NORRATEC.Extensions.Xamarin
{
    using System;
    using System.IO;
    using System.Threading.Tasks;
    using NORRATEC.Extensions.Xamarin.Fundamentals;
    using global::Xamarin.Forms;

    public static class StreamExtensions
    {
        public static StreamImageSource ToStreamImageSource(Func<Stream> streamFunc)
        {
            // The factory is invoked once, right away, and the stream it returns is captured for
            // every later load.
            return ToStreamImageSource(streamFunc?.Invoke());
        }

        public static StreamImageSource ToStreamImageSource(this Stream stream)
        {
#pragma warning disable 1998
            return ToStreamImageSource(async ct => stream);
#pragma warning restore 1998
        }

        public static StreamImageSource ToStreamImageSource(Func<System.Threading.CancellationToken, Task<MemoryStream>> streamFunc)
        {
            // Adapts a MemoryStream factory to the Stream signature. AsStreamAsync only upcasts,
            // and the general overload still passes the result through CopyToMemoryStreamAsync.
            return ToStreamImageSource(async ct => await AsStreamAsync(streamFunc, ct));
        }

        public static StreamImageSource ToStreamImageSource(Func<System.Threading.CancellationToken, Task<Stream>> streamFunc)
        {
            Func<System.Threading.CancellationToken, Task<Stream>>
                isfunc =
                    async ct => await AsyncHelper.ExecuteDeferredTaskOnMainThreadAsync(async () => await ToStreamAsync(streamFunc, ct));

            // ImageSource.FromStream with a cancellable factory returns a StreamImageSource, so
            // the cast holds; Forms calls isfunc when it loads the image.
            return (StreamImageSource)ImageSource.FromStream(isfunc);
        }

        private static async Task<Stream> ToStreamAsync(Func<System.Threading.CancellationToken, Task<Stream>> streamFunc, System.Threading.CancellationToken cancellationToken)
        {
            // A null factory gives a null stream instead of an exception.
            if (streamFunc == null)
            {
                return null;
            }

            var stream = await streamFunc.Invoke(cancellationToken);
            return await stream.CopyToMemoryStreamAsync(cancellationToken);
        }

        /// <summary>
        /// Follows the same null rule as ToStreamAsync and returns a non-null result unchanged.
        /// </summary>
        private static async Task<Stream> AsStreamAsync(Func<System.Threading.CancellationToken, Task<MemoryStream>> streamFunc, System.Threading.CancellationToken cancellationToken)
        {
            if (streamFunc == null)
            {
                return null;
            }

            var stream = await streamFunc.Invoke(cancellationToken);
            return stream;
        }
    }
}
