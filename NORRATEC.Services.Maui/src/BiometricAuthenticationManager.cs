/*
 * Manages opt-in biometric authentication. It detects what the device offers through the
 * fingerprint plugin, keeps the enabled flag in the settings manager and runs the system prompt.
 * Public methods check the stored flag and the device capability before calling
 * AuthenticateBiometricInternalAsync. That method shows the prompt on the main thread, records the
 * time of the last success and publishes each prompt outcome to the shared finished subject.
 * Callers passing respectReuseTimeout get a recent success reused instead of a new prompt, and a
 * failed authentication can start the configured lockout in the background.
 */
using NORRATEC.Interfaces;
using System.Threading.Tasks;
using System;
using System.Reactive.Linq;
using NORRATEC.Services.Subjects;
using Plugin.Fingerprint;
using Plugin.Fingerprint.Abstractions;
using NORRATEC.Interfaces.Enums;
using MITAREL.Core.Abstractions.Interfaces;
using MITAREL.Core.Abstractions.Enums;
using NORRATEC.Interfaces.Models;
using System.Reactive;

namespace NORRATEC.Services.Maui
{
    public sealed class BiometricAuthenticationManager : IBiometricAuthenticationManager
    {
        private readonly IBiometricAuthenticationManagerConfig _biometricAuthenticationManagerConfig;
        private readonly ISettingsManager _settingsManager;
        private readonly IAsyncHelper _asyncHelper;
        private readonly IMitarelDispatcher _dispatcher;
        private readonly BiometricAuthenticationFinishedSubject _authenticationFinishedSubject;
        /// <summary>
        /// Time of the last successful prompt in UTC; it starts at DateTime.MinValue, so the reuse
        /// window cannot apply before the first success.
        /// </summary>
        private DateTime _lastBiometricAuthenticationTimeStamp;

        public BiometricAuthenticationManager(ISettingsManager settingsManager, IBiometricAuthenticationManagerConfig biometricAuthenticationManagerConfig, BiometricAuthenticationFinishedSubject authenticationFinishedSubject, IAsyncHelper asyncHelper, IMitarelDispatcher dispatcher)
        {
            _settingsManager = settingsManager;
            _biometricAuthenticationManagerConfig = biometricAuthenticationManagerConfig;
            _authenticationFinishedSubject = authenticationFinishedSubject;
            _asyncHelper = asyncHelper;
            _dispatcher = dispatcher;
        }

        public async Task<DeviceAuthenticationType> GetAuthenticationTypeAsync()
        {
            FingerprintAvailability availability = await CrossFingerprint.Current.GetAvailabilityAsync();
            if (availability == FingerprintAvailability.Available)
            {
                AuthenticationType authtype = await CrossFingerprint.Current.GetAuthenticationTypeAsync();

                // An available authentication type other than face or fingerprint falls through to
                // the second availability check below.
                if (authtype == AuthenticationType.Face) return DeviceAuthenticationType.FaceRecognition;
                else if (authtype == AuthenticationType.Fingerprint) return DeviceAuthenticationType.Fingerprint;
            }

            //whether no biometric capability or no biometric enrolled, check if fingerprint reader is available
            availability = await CrossFingerprint.Current.GetAvailabilityAsync(allowAlternativeAuthentication: true);
            return availability == FingerprintAvailability.Available ? DeviceAuthenticationType.FingerprintReaderAvailable : DeviceAuthenticationType.None;
        }

        public async Task<bool> TryTurnBiometricAuthenticationOnAsync()
        {
            // Already enabled counts as success without re-checking the device or prompting.
            if (_settingsManager.IsBiometricAuthenticationEnabled)
            {
                return _settingsManager.IsBiometricAuthenticationEnabled;
            }

            DeviceAuthenticationType authenticationType = await GetAuthenticationTypeAsync();
            if (authenticationType == DeviceAuthenticationType.None)
            {
                return false;
            }

            // Enabling needs one successful prompt, with the reuse timeout ignored; the prompt
            // result becomes the stored setting, so a failed or cancelled prompt leaves it off.
            _settingsManager.IsBiometricAuthenticationEnabled = await AuthenticateBiometricInternalAsync(false);
            return _settingsManager.IsBiometricAuthenticationEnabled;
        }

        public void TurnBiometricAuthenticationOff()
        {
            if (!_settingsManager.IsBiometricAuthenticationEnabled)
            {
                return;
            }

            _settingsManager.IsBiometricAuthenticationEnabled = false;
        }

        /// <summary>
        /// Authenticates biometric (or biometric like, such as fingerprint reader).
        /// Onscreen UI are shown along with the authentication request
        /// </summary>
        public async Task<bool> AuthenticateBiometricAsync(bool lockoutIfFail = true, bool respectReuseTimeout = false)
        {
            // Returns false without prompting when the user has not opted in or the device no
            // longer offers any authentication type.
            if (!await IsBiometricAuthenticationEnabledAsync())
            {
                return false;
            }

            bool authenticated = await AuthenticateBiometricInternalAsync(respectReuseTimeout);

            if (lockoutIfFail && !authenticated)
            {
                // The lockout runs in the background; the failure result is returned without
                // waiting for it.
                _asyncHelper.FireTaskAndForget(async () => await _biometricAuthenticationManagerConfig.TurnLockoutOnAsync());
            }

            return authenticated;
        }

        public async Task<bool> IsBiometricAuthenticationEnabledAsync()
        {
            bool isEnabled = _settingsManager.IsBiometricAuthenticationEnabled;
            if (isEnabled)
            {
                DeviceAuthenticationType authenticationType = await GetAuthenticationTypeAsync();
                isEnabled = authenticationType != DeviceAuthenticationType.None;
            }

            return isEnabled;
        }

        private async Task<bool> AuthenticateBiometricInternalAsync(bool respectReuseTimeout)
        {
            // Example: with a five-minute timeout and a success three minutes ago, the method
            // returns true at once, shows no prompt and publishes nothing to the subject.
            if (respectReuseTimeout && DateTime.UtcNow - _lastBiometricAuthenticationTimeStamp <= _biometricAuthenticationManagerConfig.AuthenticationTimeout)
            {
                return true;
            }

            // Allowing alternative authentication lets a device credential stand in for
            // biometrics, matching the second availability check in GetAuthenticationTypeAsync.
            AuthenticationRequestConfiguration request = new(_biometricAuthenticationManagerConfig.AuthenticationPromptTitle, _biometricAuthenticationManagerConfig.AuthenticationPromptReason)
            {
                ConfirmationRequired = false,
                AllowAlternativeAuthentication = true
            };

            // The prompt is UI, so it is started through the dispatcher on the main thread even
            // when this method runs on a background task.
            FingerprintAuthenticationResult authenticationResult = await _dispatcher.InvokeOnMainThreadAsync(async () => await CrossFingerprint.Current.AuthenticateAsync(request));

            if (authenticationResult.Authenticated)
            {
                _lastBiometricAuthenticationTimeStamp = DateTime.UtcNow;
            }

            // Successes and failures are both published, so subscribers see every prompt that
            // actually ran.
            _authenticationFinishedSubject.OnNext(new BiometricAuthenticationResult(authenticationResult.Authenticated));
            return authenticationResult.Authenticated;
        }
    }
}
