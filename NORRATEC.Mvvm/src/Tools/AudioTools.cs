/*
 * Audio helpers that hand stream lookup to EmbeddedResourceHelper; the extension check here is
 * also one of the filters that decide which resources that helper caches.
 */
using System;
using System.IO;
using System.Reflection;

namespace NORRATEC.Mvvm.Tools
{
    public static class AudioTools
    {
        #region Public Methods
        public static Stream GetAudioStreamFromEmbeddedResource(string embeddedResourceId, Assembly assembly = null) => EmbeddedResourceHelper.GetStreamFromEmbeddedResource(embeddedResourceId, assembly);

        #region Method: MatchAudioExtension(...)
        /// <summary>
        /// The check ignores case, so "Alert.MP3" matches; .mp3 is the only extension recognized.
        /// </summary>
        public static bool MatchAudioExtension(string resourceName)
        {
            return resourceName.EndsWith(".mp3", StringComparison.OrdinalIgnoreCase);
        }
        #endregion

        #endregion

    }
}
