/*
 * Wraps Xamarin.Forms Device and Xamarin.Essentials calls behind IPlatformService, so callers get
 * the platform type, version tracking, email, phone dialer, timers and the app settings screen
 * without using those APIs directly.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Enums;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace NORRATEC.Services.Xamarin
{
    public class PlatformService : IPlatformService
    {
        /// <summary>
        /// Any platform other than iOS is reported as Android.
        /// </summary>
        public RuntimePlatformType RuntimePlatform => Device.RuntimePlatform == Device.iOS ? RuntimePlatformType.iOS : RuntimePlatformType.Android;

        public bool IsFirstLaunchEver => VersionTracking.IsFirstLaunchEver;

        public string CurrentVersion => VersionTracking.CurrentVersion;

        /// <summary>
        /// Every exception from composing is swallowed, so the caller gets no signal when composing
        /// fails.
        /// </summary>
        public async Task ComposeEmailAsync(string emailAddress)
        {
            try
            {
                await Email.ComposeAsync(new EmailMessage
                {
                    To = new List<string> { emailAddress }
                });
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Exceptions from the dialer are swallowed in the same way, so a failed call attempt
        /// returns normally.
        /// </summary>
        public void MakePhoneCall(string phoneNumber)
        {
            try
            {
                PhoneDialer.Open(phoneNumber);
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Device.StartTimer keeps calling callback once per interval for as long as it returns
        /// true.
        /// </summary>
        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Device.StartTimer(interval, callback);
        }

        public void ShowSettingsUI()
        {
            AppInfo.ShowSettingsUI();
        }
    }
}
