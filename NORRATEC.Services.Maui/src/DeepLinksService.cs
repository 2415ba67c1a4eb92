/*
 * Opens links on Android by launching a view intent from the current activity. One overload
 * retries with a fallback link, and the other reports success as a bool.
 */
using Android.Content;
using Android.Net;
using NORRATEC.Interfaces;
using Microsoft.Maui.ApplicationModel;
using System;
using System.Threading.Tasks;
using MITAREL.Agnostics.Abstractions.Interfaces;


namespace NORRATEC.Services.Maui
{
    public class DeepLinksService : IDeepLinksService
    {
        private readonly IMitarelLogger _logger;

        public Task OpenAsync(string deepLink, string fallbackLink)
        {
            return PlatformOpenAsync(deepLink, fallbackLink);
        }

        public Task<bool> OpenAsync(string deepLink)
        {
            return PlatformOpenAsync(deepLink);
        }

        public DeepLinksService(IMitarelLogger logger)
        {
            _logger = logger;
        }

        #region Platform Specific Functions

        /// <summary>
        /// Only ActivityNotFoundException, raised when no installed app handles the deep link,
        /// switches to the fallback. The fallback goes through the bool overload, so its own
        /// failures are logged and its result discarded, while other errors from the first attempt
        /// reach the caller.
        /// </summary>
        public async Task PlatformOpenAsync(string deepLink, string fallbackLink)
        {
            try
            {
                OpenLink(deepLink);
            }
            catch (ActivityNotFoundException)
            {
                await PlatformOpenAsync(fallbackLink);
            }
        }

        public Task<bool> PlatformOpenAsync(string deepLink)
        {
            // Completes synchronously; opened is true whenever OpenLink returns without throwing,
            // and any exception is logged and turned into false.
            bool opened;
            try
            {
                OpenLink(deepLink);
                opened = true;
            }
            catch (Exception exception)
            {
                opened = false;
                _logger.Error(exception);
            }
            return Task.FromResult(opened);
        }

        private static void OpenLink(string link)
        {
            Android.Net.Uri deepLinkIntent = Android.Net.Uri.Parse(link);

            using (Intent LaunchStoreIntent = new(Intent.ActionView, deepLinkIntent))
            {
                Platform.CurrentActivity?.StartActivity(LaunchStoreIntent);
            }
        }
        #endregion
    }
}
