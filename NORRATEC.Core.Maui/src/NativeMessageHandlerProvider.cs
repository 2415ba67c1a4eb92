/*
 * Builds the HTTP message handler for native API calls. It always creates an Android handler,
 * whatever the platform. Cookies are turned off, automatic redirects are disabled and GZip/Deflate
 * decompression is enabled, each only where the handler supports that setting.
 */
using ApiService.Core.Interfaces;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Handlers;
using System.Net;

namespace NORRATEC.Core.Maui
{
    public class NativeMessageHandlerProvider : INativeMessageHandlerProvider
    {
        public HttpMessageHandler CreateMessageHandler() =>
            CreateAndroidHandler();

        private HttpMessageHandler CreateAndroidHandler()
        {
            var handler = new Xamarin.Android.Net.AndroidMessageHandler();

            // Some handlers reject the cookie setting. In that case the exception is swallowed and
            // the handler keeps its default cookie behaviour.
            try
            {
                handler.UseCookies = false;
            }
            catch (PlatformNotSupportedException)
            {
            }

            if (handler.SupportsRedirectConfiguration)
            {
                // Redirect responses come back to the caller as they are, instead of being
                // followed.
                handler.AllowAutoRedirect = false;
            }

            if (handler.SupportsAutomaticDecompression)
            {
                handler.AutomaticDecompression = DecompressionMethods.GZip |
                    DecompressionMethods.Deflate;
            }

            return handler;
        }
    }
}
