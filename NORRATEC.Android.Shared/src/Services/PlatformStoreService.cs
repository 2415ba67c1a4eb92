/*
 * Finds the app's newest version on its Google Play listing and opens that listing. The version
 * check downloads the listing page for the running package through a request handler resolved at
 * construction. It then takes the first version-like text the regex finds. Opening prefers the
 * Play Store app and falls back to the web page when no app can handle the store link.
 */
using NORRATEC.Interfaces;
using ApiService.Core.Models;
using Flurl;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Core.Interfaces;
using NORRATEC.Extensions;
using NORRATEC.Logging.Abstractions;
using Android.Content;
using Xamarin.Essentials;

namespace NORRATEC.Android.Shared.Services
{
    public class PlatformStoreService : IPlatformStoreService
    {
        private readonly IRequestHandler _requestHandler;
        private readonly ILogger _logger;
        private readonly Regex _versionRegex;

        public PlatformStoreService()
        {
            _requestHandler = NORRATEC.Extensions.Fundamentals.ServiceProvider.ResolveService<IRequestHandler>();
            _logger = NORRATEC.Extensions.Fundamentals.Logger;
            // Matches a double quote followed by three dot-separated digit runs, such as "2.14.0
            // inside the page markup.
            _versionRegex = new Regex(@"""\d+\.\d+\.\d+", RegexOptions.Compiled);
        }

        public async Task<System.Version> GetLatestStoreVersionAsync(string storeCountryIso2Code, CancellationToken cancellationToken)
        {
            try
            {
                var requestInfo = new GetRequestInfo<string>(new Url($"https://play.google.com/store/apps/details?id={AppInfo.PackageName}"));
                var result = await _requestHandler.ExecuteRawAsync(requestInfo, cancellationToken);

                // Cancellation, an empty page, no match and any exception all yield null rather
                // than throwing.
                if (cancellationToken.IsCancellationRequested || result.Response.IsNullOrEmpty())
                {
                    return null;
                }

                var matches = _versionRegex.Matches(result.Response);

                if (matches.IsNullOrEmpty())
                {
                    return null;
                }

                // Only the first match is used; removing the leading quote leaves text such as
                // 2.14.0, which parses to Version 2.14.0.
                var version = matches[0].Value.Replace("\"", string.Empty);

                return new System.Version(version);
            }
            catch (System.Exception exception)
            {
                _logger.Log(exception, methodName: nameof(GetLatestStoreVersionAsync));
            }

            return null;
        }

        public async Task OpenStoreAsync(string storeCountryIso2Code)
        {
            try
            {
                using var intent = new Intent(Intent.ActionView, global::Android.Net.Uri.Parse($"market://details?id=" + AppInfo.PackageName));
                // Limiting the intent to the Play Store package makes a missing store app raise
                // ActivityNotFoundException instead of offering other apps.
                intent.SetPackage("com.android.vending");
                // NewTask is required because the activity is started from the application context
                // rather than from an activity.
                intent.SetFlags(ActivityFlags.NewTask);
                global::Android.App.Application.Context.StartActivity(intent);
            }
            catch (ActivityNotFoundException)
            {
                // The fallback web link opens in any app that handles the URL.
                using var intent = new Intent(Intent.ActionView, global::Android.Net.Uri.Parse($"https://play.google.com/store/apps/details?id=" + AppInfo.PackageName));
                intent.SetFlags(ActivityFlags.NewTask);
                global::Android.App.Application.Context.StartActivity(intent);
            }
            catch (System.Exception exception)
            {
                _logger.Log(exception, methodName: nameof(OpenStoreAsync));
            }
            finally
            {
                await Task.CompletedTask;
            }
        }
    }
}
