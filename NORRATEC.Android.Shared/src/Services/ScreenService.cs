/*
 * Reads and sets the screen brightness of the current activity's window, logging any exception
 * instead of throwing it.
 */
using System;
using NORRATEC.Interfaces;
using Xamarin.Essentials;
using Platform = Xamarin.Forms.Platform.Android.Platform;

namespace NORRATEC.Android.Shared.Services
{
    public sealed class ScreenService : IScreenService
    {
        private readonly NORRATEC.Logging.Abstractions.ILogger _logger;

        public ScreenService()
        {
            _logger = NORRATEC.Extensions.Fundamentals.Logger;
        }

        public float? GetBrightness()
        {
            try
            {
                // Null comes back when there is no current activity, window or attributes.
                return Xamarin.Essentials.Platform.CurrentActivity?.Window?.Attributes?.ScreenBrightness;
            }
            catch (Exception exception)
            {
                _logger.Log(exception, methodName: nameof(GetBrightness));
                return default;
            }
        }

        public void SetBrightness(float brightness)
        {
            try
            {
                // A missing current activity throws here, and the catch below logs it.
                var window = Xamarin.Essentials.Platform.CurrentActivity.Window;

                // Without attributes there is nothing to copy, so the call does nothing.
                if (window?.Attributes == null)
                {
                    return;
                }

                // A copy of the attributes is changed and assigned back, because the window
                // applies new settings when Attributes is set.
                using var attributes = new global::Android.Views.WindowManagerLayoutParams();
                attributes.CopyFrom(window.Attributes);
                attributes.ScreenBrightness = brightness;
                window.Attributes = attributes;
            }
            catch (Exception exception)
            {
                _logger.Log(exception, methodName: nameof(SetBrightness));
            }
        }
    }
}
