/*
 * Reads the latest published version of this app from Google Play and opens its store listing. The
 * version is scraped from the public store page for this package: the HTML is fetched through the
 * injected request handler, and the first quoted three-part version number in it is parsed.
 * Opening the store tries the Play Store app first and falls back to the web listing. Failures are
 * logged and give null or no action.
 */
using System;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Views;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using NORRATEC.Interfaces;
using Microsoft.Maui.ApplicationModel;
using MITAREL.Agnostics.Abstractions.Extensions;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Agnostics.Abstractions.Logging;
using MITAREL.DependencyInjection.Abstractions;

namespace NORRATEC.Services.Maui;

public class PlatformStoreService : IPlatformStoreService
{
    private readonly IRequestHandler _requestHandler;
    private readonly Regex _versionRegex;

    public Task<Version> GetLatestStoreVersionAsync(string storeCountryIso2Code, CancellationToken cancellationToken)
    {
        return PlatformGetLatestStoreVersionAsync(storeCountryIso2Code, cancellationToken);
    }

    public Task OpenStoreAsync(string storeCountryIso2Code)
    {
        return PlatformOpenStoreAsync(storeCountryIso2Code);
    }

    public PlatformStoreService()
    {
        _requestHandler = MitarelServiceProvider.Get<IRequestHandler>();
        _versionRegex = new Regex("\"\\d+\\.\\d+\\.\\d+", RegexOptions.Compiled);
    }

    public async Task<Version> PlatformGetLatestStoreVersionAsync(string storeCountryIso2Code, CancellationToken cancellationToken)
    {
        try
        {
            var googlePlayStoreUrl = $"https://play.google.com/store/apps/details?id={AppInfo.PackageName}";
            var getRequestInfo = new GetRequestInfo<string>(googlePlayStoreUrl);
            var serviceResult = await _requestHandler.ExecuteRawAsync(getRequestInfo, cancellationToken);

            // A cancelled request or an empty page gives null instead of an error.
            if (cancellationToken.IsCancellationRequested || serviceResult.Response.IsNullOrEmpty())
            {
                return null;
            }

            var versionMatch = _versionRegex.Matches(serviceResult.Response);
            // Only the first match counts. Its leading quote is removed before parsing, so the
            // resulting Version has exactly three components.
            return versionMatch.IsNullOrEmpty() ? null : new Version(versionMatch[0].Value.Replace("\"", string.Empty));
        }
        catch (Exception exception)
        {
            MitarelStaticLogger.Error(exception);
            return null;
        }
    }

    public async Task PlatformOpenStoreAsync(string storeCountryIso2Code)
    {
        try
        {
            using var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse($"market://details?id={AppInfo.PackageName}"));
            // Restricts the intent to the Play Store package. If that app is missing,
            // StartActivity throws ActivityNotFoundException and the catch below opens the same
            // listing over https.
            intent.SetPackage("com.android.vending");
            // NewTask is needed because the activity is started from the application context, not
            // from an activity.
            intent.SetFlags(ActivityFlags.NewTask);
            Application.Context.StartActivity(intent);
        }
        catch (ActivityNotFoundException)
        {
            using var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse($"https://play.google.com/store/apps/details?id={AppInfo.PackageName}"));
            intent.SetFlags(ActivityFlags.NewTask);
            Application.Context.StartActivity(intent);
        }
        catch (Exception exception)
        {
            MitarelStaticLogger.Error(exception);
        }
        finally
        {
            await Task.CompletedTask;
        }
    }

}
