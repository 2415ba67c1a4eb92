/*
 * Uses the fingerprint plugin to report which biometric method the device offers, to switch
 * biometric login on or off through a stored setting, and to prompt the user. The enabled flag
 * lives in the settings manager. The time of the last successful prompt is kept in memory, so
 * callers can skip a new prompt within the configured timeout. Every real prompt runs on the main
 * thread through the dispatcher, and its result is published to the finished subject whether it
 * succeeded or not.
 */
using System.Threading.Tasks;
using Plugin.Fingerprint;
using Plugin.Fingerprint.Abstractions;
using NORRATEC.Interfaces;
using System;
using NORRATEC.Extensions.Helpers;
using NORRATEC.Extensions.Interfaces;
using NORRATEC.Services.Xamarin.Subjects;
using NORRATEC.Extensions.Enums;
using NORRATEC.Interfaces.Enums;

namespace NORRATEC.Services.Xamarin
{
	public sealed class BiometricAuthenticationManager : IBiometricAuthenticationManager
	{
		private readonly IBiometricAuthenticationManagerConfig _biometricAuthenticationManagerConfig;
		private readonly ISettingsManager _settingsManager;
		private readonly AsyncHelper _asyncHelper;
		private readonly INorratecDispatcher _dispatcher;
		private readonly BiometricAuthenticationFinishedSubject _authenticationFinishedSubject;

		/// <summary>
		/// Holds default(DateTime) until the first successful prompt, so before then the elapsed
		/// time checked in AuthenticateBiometricInternalAsync is very large.
		/// </summary>
		private DateTime _lastBiometricAuthenticationTimeStamp;

		public BiometricAuthenticationManager(
			ISettingsManager settingsManager,
			IBiometricAuthenticationManagerConfig biometricAuthenticationManagerConfig,
			BiometricAuthenticationFinishedSubject authenticationFinishedSubject,
			AsyncHelper asyncHelper,
			INorratecDispatcher dispatcher)
		{
			_settingsManager = settingsManager;
			_biometricAuthenticationManagerConfig = biometricAuthenticationManagerConfig;
			_authenticationFinishedSubject = authenticationFinishedSubject;
			_asyncHelper = asyncHelper;
			_dispatcher = dispatcher;
		}

		public async Task<DeviceAuthenticationType> GetAuthenticationTypeAsync()
		{
			var biometricAvailability = await CrossFingerprint.Current.GetAvailabilityAsync();

			if (biometricAvailability == FingerprintAvailability.Available)
			{
				var authenticationType = await CrossFingerprint.Current.GetAuthenticationTypeAsync();

				// A device that reports Available but neither Face nor Fingerprint falls through
				// to the second availability check below.
				if (authenticationType == AuthenticationType.Face)
				{
					return DeviceAuthenticationType.FacialRecognition;
				}

				if (authenticationType == AuthenticationType.Fingerprint)
				{
					return DeviceAuthenticationType.Fingerprint;
				}
			}

			// Passing true also counts alternative authentication such as a device passcode. If
			// that is available the result is NotRecognized rather than NotAvailable.
			var anyAvailability = await CrossFingerprint.Current.GetAvailabilityAsync(true);

			return anyAvailability == FingerprintAvailability.Available
				? DeviceAuthenticationType.NotRecognized
				: DeviceAuthenticationType.NotAvailable;
		}

		public async Task<bool> TryTurnBiometricAuthenticationOnAsync()
		{
			// If it is already enabled, this returns true without prompting.
			if (_settingsManager.IsBiometricAuthenticationEnabled)
			{
				return _settingsManager.IsBiometricAuthenticationEnabled;
			}

			var authenticationType = await GetAuthenticationTypeAsync();

			if (authenticationType == DeviceAuthenticationType.NotAvailable)
			{
				return false;
			}

			// Passing false ignores the reuse window, so enabling always needs a fresh successful
			// prompt. The stored flag becomes the prompt's result, including when the type is
			// NotRecognized.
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

		public async Task<bool> AuthenticateBiometricAsync(bool lockoutIfFail = true, bool respectReuseTimeout = false)
		{
			// When disabled or unavailable, this returns false without prompting and without
			// starting a lockout.
			if (!await IsBiometricAuthenticationEnabledAsync())
			{
				return false;
			}

			var authenticated = await AuthenticateBiometricInternalAsync(respectReuseTimeout);

			if (lockoutIfFail && !authenticated)
			{
				// The lockout is fired without awaiting, so the false result returns without
				// waiting for the lockout to finish.
				_asyncHelper.FireTaskAndForget(async () => { await _biometricAuthenticationManagerConfig.TurnLockoutOnAsync(); }, AsyncMode.Parallel);
			}

			return authenticated;
		}

		public async Task<bool> IsBiometricAuthenticationEnabledAsync()
		{
			var result = _settingsManager.IsBiometricAuthenticationEnabled;

			if (result)
			{
				var authenticationType = await GetAuthenticationTypeAsync();

				result = authenticationType != DeviceAuthenticationType.NotAvailable;
			}

			return result;
		}

		private async Task<bool> AuthenticateBiometricInternalAsync(bool respectReuseTimeout)
		{
			// Example: with a 30-second timeout and a success at time t, a call at t+20s returns
			// true with no prompt, no timestamp update and no event on the subject.
			if (respectReuseTimeout && DateTime.UtcNow - _lastBiometricAuthenticationTimeStamp <= _biometricAuthenticationManagerConfig.AuthenticationTimeout)
			{
				return true;
			}

			var request = new AuthenticationRequestConfiguration(_biometricAuthenticationManagerConfig.AuthenticationPromptTitle, _biometricAuthenticationManagerConfig.AuthenticationPromptReason)
			{
				ConfirmationRequired = false,
				AllowAlternativeAuthentication = true
			};

			var result = await _dispatcher.InvokeOnMainThreadAsync(async () =>
				await CrossFingerprint.Current.AuthenticateAsync(request));

			if (result.Authenticated)
			{
				_lastBiometricAuthenticationTimeStamp = DateTime.UtcNow;
			}

			_authenticationFinishedSubject.OnNext(result);

			return result.Authenticated;
		}
	}
}
