/*
 * Opens a location in a maps app. It builds a Google Maps search link and an Apple Maps link from
 * the same arguments, checks which of the two links the launcher can open, and launches one of
 * them. When both can open, an action sheet lets the user choose, and cancelling opens neither.
 * Failures anywhere in the flow are logged and not rethrown.
 */
using NORRATEC.Services.Enums;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using NORRATEC.Interfaces.Models;
using NORRATEC.Interfaces;
using MITAREL.Agnostics.Abstractions.Interfaces;
using Mopups.Pages;
using Mopups.Interfaces;
using Flurl;

namespace NORRATEC.Services.Maui;

public class MapService : IMapService
{
    #region Fields

    /// <summary>
    /// The base links serve both as the targets probed by CanOpenAsync and as the starting points
    /// of the built links.
    /// </summary>
    private const string GoogleMapsBaseLink = "https://www.google.com/maps/search/?api=1";
    private const string AppleMapsBaseLink = "http://maps.apple.com/";
    private readonly IMitarelLogger _logger;
    private readonly IPopupNavigation _popupNavigation;

    #endregion

    #region Protected Properties

    /// <summary>
    /// The action sheet result is compared with these same strings, so an override changes both the
    /// button label and how the answer is read. If both texts are equal, the answer is always read
    /// as Google Maps.
    /// </summary>
    protected virtual string GoogleMapsText => "Open in Google Maps";
    protected virtual string AppleMapsText => "Open in Maps";
    protected virtual string CancelText => "Cancel";

    #endregion

    #region Ctor

    public MapService(IMitarelLogger logger, IPopupNavigation popupNavigation)
    {
        _logger = logger;
        _popupNavigation = popupNavigation;
    }

    #endregion

    #region Private methods

    private static async Task<bool> IsGoogleMapsAvailableAsync()
    {
        var hasRouteSupport = await Launcher.CanOpenAsync(GoogleMapsBaseLink);
        return hasRouteSupport;
    }

    private static async Task<bool> IsAppleMapsAvailableAsync()
    {
        var hasRouteSupport = await Launcher.CanOpenAsync(AppleMapsBaseLink);
        return hasRouteSupport;
    }

    private static string GetAppleMapsLink(OpenMapArgs openMapArgs)
    {
        var url = new Url(AppleMapsBaseLink);

        if (!string.IsNullOrEmpty(openMapArgs.Address))
        {
            url.SetQueryParam("q", openMapArgs.Address);
        }

        // ll is always set, even when an address is given as q. The coordinates are formatted with
        // the invariant culture, so the decimal separator is always a dot.
        url.SetQueryParam("ll", FormattableString.Invariant($"{openMapArgs.Position.Latitude},{openMapArgs.Position.Longitude}"));

        return url.ToString();
    }

    private static string GetGoogleMapsLink(OpenMapArgs openMapArgs)
    {
        // The address wins over the coordinates. For example, with no address and position 51.5,
        // -0.12, the query becomes 51.5,-0.12.
        var query = !string.IsNullOrEmpty(openMapArgs.Address)
            ? openMapArgs.Address
            : FormattableString.Invariant($"{openMapArgs.Position.Latitude},{openMapArgs.Position.Longitude}");

        var url = new Url(GoogleMapsBaseLink);
        url.SetQueryParam("query", query);

        return url.ToString();
    }

    #endregion

    #region Public methods

    public async Task OpenMapsAsync(OpenMapArgs openMapArgs)
    {
        try
        {
            var appleMapsLink = GetAppleMapsLink(openMapArgs);
            var googleMapsLink = GetGoogleMapsLink(openMapArgs);
            var openGoogleMaps = await IsGoogleMapsAvailableAsync();
            var openAppleMaps = await IsAppleMapsAvailableAsync();

            // When only one app can open the link, it is opened without asking. When neither can,
            // nothing opens and no error is raised.
            if (openAppleMaps && openGoogleMaps)
            {
                var mapsAnswer = await DisplayActionSheetAsync();

                openAppleMaps = mapsAnswer == MapsAnswer.AppleMaps;
                openGoogleMaps = mapsAnswer == MapsAnswer.GoogleMaps;
            }

            // After the sheet, at most one flag is true. Cancel leaves both false, so nothing
            // opens.
            if (openGoogleMaps)
            {
                await Launcher.OpenAsync(googleMapsLink);
            }
            else if (openAppleMaps)
            {
                await Launcher.OpenAsync(appleMapsLink);
            }
        }
        catch (Exception exception)
        {
            _logger.Error(exception);
        }
    }

    private async Task<MapsAnswer> DisplayActionSheetAsync()
    {
        // With no popup open and no main page, the exception thrown here is caught and logged by
        // OpenMapsAsync.
        var page = _popupNavigation.PopupStack.LastOrDefault() ?? Application.Current?.MainPage ?? throw new InvalidOperationException("Page to display action sheet is null");
        var result = await page.DisplayActionSheet(null, CancelText, null, GoogleMapsText, AppleMapsText);
        // Any other result, including the cancel text, maps to Cancel.
        return result == GoogleMapsText ? MapsAnswer.GoogleMaps : result == AppleMapsText ? MapsAnswer.AppleMaps : MapsAnswer.Cancel;
    }

    #endregion
}
