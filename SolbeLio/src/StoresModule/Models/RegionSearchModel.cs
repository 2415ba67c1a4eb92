/*
 * Region search entry built in one of two ways. An autocomplete prediction gives the place names
 * but no position or address until SetDetails fills them from a place details reply. A reverse
 * geocoding result sets the position and the address at once but leaves MainText and SecondaryText
 * null.
 */
using NORRATEC.Interfaces.Models;
using SolbeLio.StoresModule.Models.Google.DTO.Geocoding;
using SolbeLio.StoresModule.Models.Google.DTO.Places;

namespace SolbeLio.StoresModule.Models;

public class RegionSearchModel
{
    public NorratecPosition Position { get; private set; }
    public string FormattedAddress { get; private set; }
    public string PlaceId { get; }
    public string MainText { get; }
    public string SecondaryText { get; }

    public RegionSearchModel(GooglePlacePrediction place)
    {
        PlaceId = place.PlaceId;
        // A missing structured format or text becomes an empty string, which the fallback in
        // SetDetails relies on.
        MainText = place.StructuredFormat?.MainText?.Text ?? string.Empty;
        SecondaryText = place.StructuredFormat?.SecondaryText?.Text ?? string.Empty;
    }

    public RegionSearchModel(GoogleReverseGeocodingResult result) 
    {
        PlaceId = result.PlaceId;
        FormattedAddress = result.FormattedAddress;
        Position = new NorratecPosition(result.Geometry.Location.Latitude, result.Geometry.Location.Longitude);
    }

    public void SetDetails(GooglePlacesPlaceDetailsResponse details)
    {
        Position = new NorratecPosition(details.Location.Latitude, details.Location.Longitude);
        // When details carry no formatted address, MainText "Paris" and SecondaryText "France"
        // give "Paris, France", while an empty SecondaryText gives just "Paris".
        FormattedAddress = string.IsNullOrEmpty(details.FormattedAddress)
            ? string.IsNullOrEmpty(SecondaryText) ? MainText : $"{MainText}, {SecondaryText}"
            : details.FormattedAddress;
    }
}
