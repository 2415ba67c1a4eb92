/*
 * Base for platform map launchers: OpenMapsAsync awaits the platform-specific
 * PlatformOpenMapsAsync and logs any exception instead of rethrowing, so a failed launch still
 * completes the returned task normally.
 */
using System;
using System.Threading.Tasks;
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Models;
using NORRATEC.Logging.Abstractions;
using NORRATEC.Extensions;

namespace NORRATEC.Services.Xamarin.Abstractions
{
    public abstract class MapServiceBase : IMapService
    {
        protected MapServiceBase()
        {
            // The logger is read once from the static Fundamentals.Logger when a subclass is
            // constructed.
            _logger = Fundamentals.Logger;
        }

        private readonly ILogger _logger;

        public async Task OpenMapsAsync(OpenMapArgs openMapArgs)
        {
            try
            {
                await PlatformOpenMapsAsync(openMapArgs);
            }
            catch (Exception e)
            {
                _logger.Log(e);
            }
        }

        protected abstract Task PlatformOpenMapsAsync(OpenMapArgs openMapArgs);
        protected abstract string GetGoogleMapsLink(OpenMapArgs openMapArgs);
        protected abstract bool IsGoogleMapsAvailable();
        protected abstract bool IsAppleMapsAvailable();
    }
}
