/*
 * Image helpers that hand stream lookup to EmbeddedResourceHelper; MatchImageExtension is one of
 * the two filters that helper uses to decide which resources it caches.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace NORRATEC.Mvvm.Tools
{
    public static class ImageTools
    {
        #region Public Static Methods
        #region Method: ConvertEmbeddedImageToBytesAsync(...)
        /// <summary>
        /// Returns null both for a missing resource and for any exception, including cancellation
        /// and an uninitialized helper, so callers cannot tell these causes apart. The buffer is
        /// sized from stream.Length, so the stream returned by the helper must report a length.
        /// </summary>
        public static async Task<byte[]> ConvertEmbeddedImageToBytesAsync(string resourceName, Assembly assembly = null, CancellationToken cancellationToken = default)
        {
            try
            {
                Stream stream = GetImageStreamFromEmbeddedResource(resourceName, assembly);

                if (stream is null) return null;

                var imageBytesAvailable = new byte[stream.Length];
                await stream.ReadAsync(imageBytesAvailable, 0, imageBytesAvailable.Length, cancellationToken);

                return imageBytesAvailable;
            }
            catch
            {
                return null;
            }
        }
        #endregion
        #region Method: GetImageStreamFromEmbeddedResource(...)
        public static Stream GetImageStreamFromEmbeddedResource(string embeddedResourceId, Assembly assembly = null) => EmbeddedResourceHelper.GetStreamFromEmbeddedResource(embeddedResourceId, assembly);
        #endregion

        #region Method: MatchImageExtension(...)
        /// <summary>
        /// Only .png counts, compared without regard to case, so "Logo.PNG" matches.
        /// </summary>
        public static bool MatchImageExtension(string resourceName)
        {
            return resourceName.EndsWith(".png", StringComparison.OrdinalIgnoreCase);
        }
        #endregion

        #endregion
    }
}
