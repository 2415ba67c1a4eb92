/*
 * Keeps a single PIN in Xamarin.Essentials SecureStorage. A value still stored in Preferences is
 * moved into SecureStorage by whichever access reads it first. Every read goes through ReadPin.
 * TrySetPin writes only when no PIN exists, and RemovePin clears both stores. All storage calls
 * block on their tasks and so run synchronously.
 */
using NORRATEC.Logging.Abstractions;
using Xamarin.Essentials;
using SolbeLio.CoreModule.Extensions;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Resources;

namespace SolbeLio.Xamarin.Forms.CoreModule.Services
{
    public class SolbeLioAccountChargeService : ISolbeLioAccountChargeService
    {
        private const string PinKey = "PinKey";
        private readonly ILogger _logger;
        /// <summary>
        /// Each access reads storage again; no value is cached.
        /// </summary>
        public bool IsPinSet => ReadPin() is not null;

        public string Pin
        {
            get
            {
                // A missing PIN comes back as an empty string, so use IsPinSet to tell an unset
                // PIN from a set one.
                return ReadPin() ?? string.Empty;
            }
        }

        private static string ReadPin()
        {
            var pin = SecureStorage.GetAsync(PinKey).GetAwaiter().GetResult();
            // A PIN found only in Preferences is copied into SecureStorage and deleted from
            // Preferences, so later reads find it in SecureStorage directly.
            if (pin is null && Preferences.ContainsKey(PinKey))
            {
                pin = Preferences.Get(PinKey, string.Empty);
                SecureStorage.SetAsync(PinKey, pin).GetAwaiter().GetResult();
                Preferences.Remove(PinKey);
            }

            return pin;
        }

        public SolbeLioAccountChargeService(ILogger logger)
        {
            _logger = logger;
        }

        public bool TrySetPin(string pin)
        {
            try
            {
                // An existing PIN is never overwritten; to replace it, call RemovePin first.
                if (IsPinSet)
                {
                    return false;
                }

                SecureStorage.SetAsync(PinKey, pin).GetAwaiter().GetResult();
                
                return true;
            }
            catch (System.Exception exception)
            {
                // A storage failure is logged and returns false, the same result as when a PIN
                // already exists.
                _logger.Log(exception);
                return false;
            }
        }

        public void RemovePin()
        {
            try
            {
                if (IsPinSet)
                {
                    SecureStorage.Remove(PinKey);
                    Preferences.Remove(PinKey);
                }
            }
            catch (System.Exception exception)
            {
                // Errors are logged and swallowed, so RemovePin never throws to the caller.
                _logger.Log(exception);
            }
        }
    }
}
