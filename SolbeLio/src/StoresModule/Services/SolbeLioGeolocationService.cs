/*
 * Looks up addresses through Google Places and the Geocoding API. It returns autocomplete
 * suggestions for typed text, full details for a chosen suggestion, and the address found for a
 * position. Each public method runs its private worker through the base class's SecureRunAsync,
 * and the workers send requests with SendRequestAsync. The API key is added afterwards by the
 * Places and Geocoding authenticators, which pick requests by the hosts of the two base-URL
 * constants. Unsuccessful responses, cancellation and empty replies yield an empty list or null.
 */
using System.Globalization;
using ApiService.Core.Abstractions;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using Flurl;
using SolbeLio.StoresModule.Interfaces;
using SolbeLio.StoresModule.Models;
using SolbeLio.StoresModule.Models.Google;
using SolbeLio.StoresModule.Models.Google.DTO.Geocoding;
using SolbeLio.StoresModule.Models.Google.DTO.Places;
using NORRATEC.Interfaces.Models;
using NORRATEC.Services.Subjects;
using SolbeLio.CoreModule.Interfaces;
using MITAREL.Agnostics.Abstractions.Extensions;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Common.Abstractions.Interfaces;

namespace SolbeLio.StoresModule.Services;

public class SolbeLioGeolocationService : BaseService, ISolbeLioGeolocationService
{
    /// <summary>
    /// The authenticators also read these URLs to derive the host they match. Changing either one
    /// changes which requests receive a key.
    /// </summary>
    public const string PlacesBaseUrl = "https://places.googleapis.com/v1/places";
    public const string GeocodingBaseUrl = "https://maps.googleapis.com/maps/api/geocode/json";

    private readonly PositionChangedSubject _positionChangedSubject;
    private readonly ISolbeLioInstanceSettings _instanceSettings;

    public SolbeLioGeolocationService(
        IMitarelLogger logger,
        IMitarelInternetConnectionHelper internetConnectionHelper,
        IRequestHandler requestHandler,
        PositionChangedSubject positionChangedSubject, ISolbeLioInstanceSettings instanceSettings)
        : base(logger, internetConnectionHelper, requestHandler)
    {
        _positionChangedSubject = positionChangedSubject;
        _instanceSettings = instanceSettings;
    }

    public async Task<IEnumerable<RegionSearchModel>> AutocompleteAddressAsync(string query,
        CancellationToken cancellationToken)
    {
        return await SecureRunAsync(
            () => InternalAutocompleteAddressAsync(query, cancellationToken),
            null!
        );
    }

    public async Task<RegionSearchModel?> GetLocationDetailsAsync(RegionSearchModel region,
        CancellationToken cancellationToken)
    {
        return await SecureRunAsync(
            () => InternalGetLocationDetailsAsync(region, cancellationToken),
            null!
        );
    }

    public async Task<RegionSearchModel?> ReverseGeocodingAsync(NorratecPosition position, CancellationToken cancellationToken)
    {
        return await SecureRunAsync(
            () => InternalReverseGeocodingAsync(position, cancellationToken),
            null!
        );
    }

    private async Task<IEnumerable<RegionSearchModel>> InternalAutocompleteAddressAsync(string query,
        CancellationToken cancellationToken)
    {
        // A null or empty query returns an empty list without sending any request.
        if (string.IsNullOrEmpty(query))
        {
            return [];
        }

        // Uses the last published position or, if none exists yet, the default map centre from
        // instance settings. The builder gets this position together with the store country code,
        // the search radius and the unit system.
        var position = _positionChangedSubject.Value ??
            new NorratecPosition(_instanceSettings.DefaultMapLatitude, _instanceSettings.DefaultMapLongitude);
        
        var response = await SendRequestAsync(GetAutocompleteAddressRequestInfo(
            GooglePlacesAutocompleteRequestBuilder.Create(query, [_instanceSettings.StoreCountryIso2Code], position,
                _instanceSettings.RegionSearchRadius, _instanceSettings.IsMetricSystem)
        ));

        // Cancellation is checked here, after the reply has arrived, and turns any reply into an
        // empty list.
        if (cancellationToken.IsCancellationRequested || !response.IsSuccess ||
            response.Response?.Suggestions is null || response.Response.Suggestions.IsNullOrEmpty())
        {
            return [];
        }

        // Suggestions without a PlacePrediction are dropped. The query is lazy, so the models are
        // built only when the caller enumerates the result, and again on each enumeration.
        return response.Response.Suggestions
            .Where(suggestion => suggestion.PlacePrediction is not null)
            .Select(suggestion => new RegionSearchModel(suggestion.PlacePrediction!));
    }

    private async Task<RegionSearchModel?> InternalGetLocationDetailsAsync(RegionSearchModel region,
        CancellationToken cancellationToken)
    {
        var response = await SendRequestAsync(
            GetLocationDetailsRequestInfo(region.PlaceId),
            cancellationToken
        );

        if (cancellationToken.IsCancellationRequested || !response.IsSuccess || response.Response is null)
        {
            return null;
        }

        // SetDetails is called on the region that was passed in, and that same instance is
        // returned rather than a new one.
        region.SetDetails(response.Response);

        return region;
    }
    
    private async Task<RegionSearchModel?> InternalReverseGeocodingAsync(NorratecPosition position,
        CancellationToken cancellationToken)
    {
        var response = await SendRequestAsync(
            GetReverseGeocodingRequestInfo(position),
            cancellationToken
        );

        if (cancellationToken.IsCancellationRequested || !response.IsSuccess)
        {
            return null;
        }

        // Only the first geocoding result is used. A missing response, a missing result list or an
        // empty list all give null.
        var result = response.Response?.Results?.FirstOrDefault();
        
        if (result is null)
        {
            return null;
        }

        return new RegionSearchModel(result);
    }
    
    /// <summary>
    /// POSTs to the Places base URL with ":autocomplete" appended as a path segment, which is the
    /// marker the Places authenticator checks before leaving out its field mask.
    /// </summary>
    private static PostRequestInfo<GooglePlacesAutocompleteResponse> GetAutocompleteAddressRequestInfo(GooglePlacesAutocompleteRequest request)
    {
        return new PostRequestInfo<GooglePlacesAutocompleteResponse>(
            PlacesBaseUrl.AppendPathSegment(":autocomplete"),
            request
        );
    }

    /// <summary>
    /// GETs the place ID as a path segment under the Places base URL. Because the path has no
    /// ":autocomplete", this request receives the field-mask header.
    /// </summary>
    private static GetRequestInfo<GooglePlacesPlaceDetailsResponse> GetLocationDetailsRequestInfo(string placeId)
    {
        return new GetRequestInfo<GooglePlacesPlaceDetailsResponse>(
            PlacesBaseUrl.AppendPathSegment(placeId)
        );
    }

    private static GetRequestInfo<GoogleReverseGeocodingResponse> GetReverseGeocodingRequestInfo(NorratecPosition position)
    {
        // The invariant culture keeps the decimal point a dot on every device culture. For
        // example, 52.52 and 13.405 give latlng=52.52,13.405 instead of comma decimals that would
        // clash with the comma separating the two coordinates.
        return new GetRequestInfo<GoogleReverseGeocodingResponse>(
            GeocodingBaseUrl.AppendQueryParam(
                string.Format(CultureInfo.InvariantCulture, "latlng={0},{1}", position.Latitude, position.Longitude))
        );
    }
}
