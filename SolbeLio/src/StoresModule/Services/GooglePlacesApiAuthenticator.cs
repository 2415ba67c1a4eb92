/*
 * Authenticates Flurl requests to the Google Places host by sending the Maps API key in the
 * X-Goog-Api-Key header, and passes requests to other hosts through unchanged. Requests whose URL
 * lacks ":autocomplete" also get a field mask, so only formattedAddress and location are asked
 * for.
 */
using ApiService.Core.Interfaces;
using ApiService.Services.Subjects;
using Flurl;
using Flurl.Http;

namespace SolbeLio.StoresModule.Services;

public class GooglePlacesApiAuthenticator : IAuthenticator
{
    private readonly LoyaltyAppSubject _loyaltyAppSubject;
    
    public string Host { get; } = new Url(SolbeLioGeolocationService.PlacesBaseUrl).Host;

    public GooglePlacesApiAuthenticator(LoyaltyAppSubject loyaltyAppSubject)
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

        var apiKeyHeader = new KeyValuePair<string, string>("X-Goog-Api-Key", apiKey);
        
        var headers = new List<KeyValuePair<string, string>>
        {
            apiKeyHeader,
        };

        // The autocomplete POST built by SolbeLioGeolocationService carries ":autocomplete" in its
        // path and gets no mask, while the place-details GET does get one.
        if (!request.Url.ToString().Contains(":autocomplete"))
        {
            headers.Add(new KeyValuePair<string, string>("X-Goog-FieldMask", "formattedAddress,location"));
        }

        request.WithHeaders(headers);

        return Task.FromResult(request);
    }
}
