/*
 * Adds the Google Maps API key as a "key" query parameter to outgoing Flurl requests aimed at the
 * geocoding host. Requests to any other host pass through untouched. The key is read afresh from
 * the current LoyaltyAppSubject value on every call.
 */
using ApiService.Core.Interfaces;
using ApiService.Services.Subjects;
using Flurl;
using Flurl.Http;

namespace SolbeLio.StoresModule.Services;

public class GoogleGeocodingApiAuthenticator : IAuthenticator
{
    private readonly LoyaltyAppSubject _loyaltyAppSubject;
    
    public string Host { get; } = new Url(SolbeLioGeolocationService.GeocodingBaseUrl).Host;

    public GoogleGeocodingApiAuthenticator(LoyaltyAppSubject loyaltyAppSubject)
    {
        _loyaltyAppSubject = loyaltyAppSubject;
    }

    public Task<IFlurlRequest> AuthenticateAsync(IFlurlRequest request, string? serializedData = null)
    {
        if (!request.Url.Host.Equals(Host, StringComparison.InvariantCultureIgnoreCase))
        {
            return Task.FromResult(request);
        }
        
        var apiKey = _loyaltyAppSubject.Value?.AppSettings.GoogleMapsApiKey;
            
        // Throws both when the subject holds no value yet and when the configured key is null or
        // empty.
        if (string.IsNullOrEmpty(apiKey))
        {
            throw new InvalidOperationException("Google Places API key is not configured.");
        }

        request.AppendQueryParam("key", apiKey);
        
        return Task.FromResult(request);
    }
}
