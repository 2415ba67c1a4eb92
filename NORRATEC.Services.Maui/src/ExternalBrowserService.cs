/*
 * Opens absolute URLs in the system-preferred browser on the main thread, optionally tinting the
 * browser controls, and logs any failure instead of rethrowing it.
 */
using NORRATEC.Interfaces;
using MITAREL.Core.Abstractions.Interfaces;
using Microsoft.Maui.ApplicationModel;
using MITAREL.Agnostics.Abstractions.Interfaces;
using System.Threading.Tasks;
using System;
using System.Drawing;
using Color = System.Drawing.Color;

namespace NORRATEC.Services.Maui
{
    public class ExternalBrowserService : IExternalBrowserService
    {
        private readonly IMitarelDispatcher _dispatcher;
        private readonly IMitarelLogger _logger;

        public ExternalBrowserService(IMitarelDispatcher dispatcher, IMitarelLogger logger)
        {
            _dispatcher = dispatcher;
            _logger = logger;
        }

        public virtual async Task OpenAsync(string url, Color? controlColor = null)
        {
            try
            {
                // Relative or malformed URLs are ignored silently.
                if (!Uri.TryCreate(url, UriKind.Absolute, out Uri? uri))
                {
                    return;
                }
                // The optional System.Drawing color is copied channel by channel (R, G, B, A) into
                // a MAUI color; with no color the browser keeps its default tint.
                await _dispatcher.InvokeOnMainThreadAsync(async () => await Browser.Default.OpenAsync(uri, new BrowserLaunchOptions()
                {
                    LaunchMode = BrowserLaunchMode.SystemPreferred,
                    PreferredControlColor = controlColor.HasValue
                        ? new Microsoft.Maui.Graphics.Color(controlColor.Value.R, controlColor.Value.G, controlColor.Value.B, controlColor.Value.A)
                        : null
                }));
            }
            catch (Exception exception)
            {
                _logger.Error(exception);
            }
        }
    }
}
