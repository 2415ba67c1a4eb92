/*
 * Builds a Places autocomplete request limited to region-type places in the given countries and
 * biased toward a circle around the user's position. The radius arrives in kilometres or miles,
 * depending on isMetricSystem, and is converted to metres before it is set on the circle.
 */
using System.Collections.Generic;
using NORRATEC.Extensions;
using NORRATEC.Interfaces.Models;
using SolbeLio.StoresModule.Models.Google.DTO.Places;

namespace SolbeLio.StoresModule.Models.Google;

public static class GooglePlacesAutocompleteRequestBuilder
{
    private const string Type = "(regions)";

    public static GooglePlacesAutocompleteRequest Create(string input, IEnumerable<string> countries, NorratecPosition userPosition, int radius, bool isMetricSystem)
    {
        // The countries sequence is copied into a new list, so later changes to the caller's
        // collection do not reach the request. A null sequence makes the List constructor throw.
        var autocompleteRequest = new GooglePlacesAutocompleteRequest
        {
            Input = input,
            IncludedPrimaryTypes = new[] { Type },
            IncludedRegionCodes = new List<string>(countries),
            LocationBias = new GoogleLocationArea
            {
                Circle = new GoogleCircle
                {
                    Radius = SetRadiusToMeters(radius, isMetricSystem),
                    Center = new GoogleLocation
                    {
                        Latitude = userPosition.Latitude,
                        Longitude = userPosition.Longitude,
                    }
                }
            }
        };

        return autocompleteRequest;
    }

    private static double SetRadiusToMeters(int radius, bool isMetricSystem)
    {
        if (isMetricSystem)
        {
            // Metric input is kilometres, so a radius of 5 becomes 5000 metres.
            return radius * 1000;
        }
        return NorratecUnitConverters.MilesToMeters(radius);
    }
}
