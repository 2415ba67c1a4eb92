using SolbeLio.StoresModule.Enums;

namespace SolbeLio.Maui.StoresModule.Selectors;

/// <summary>
/// Selects the DataTemplate shown when the locations list is empty, based on the reason it is empty.
/// </summary>
public class LocationsEmptyViewDataTemplateSelector : DataTemplateSelector
{
    /// <summary>
    /// The DataTemplate used when location services are disabled.
    /// </summary>
    public DataTemplate? LocationServicesDisabledTemplate { get; set; }

    /// <summary>
    /// The DataTemplate used when there are no locations found around us.
    /// </summary>
    public DataTemplate? NoLocationsFoundTemplate { get; set; }

    /// <summary>
    /// The DataTemplate used when there are no favorite locations.
    /// </summary>
    public DataTemplate? NoFavoritesTemplate { get; set; }

    /// <summary>
    /// The DataTemplate used when the user is not signed in.
    /// </summary>
    public DataTemplate? UserSignedOutTemplate { get; set; }

    /// <summary>
    /// The DataTemplate used when we have an unexpected situation.
    /// </summary>
    public DataTemplate? NoReasonTemplate { get; set; }

    protected override DataTemplate? OnSelectTemplate(object item, BindableObject container)
    {
        // Any item that is not the enum, including null, falls back to the generic template.
        if (item is not LocationListEmptyReason emptyReason)
        {
            return NoReasonTemplate;
        }

        // The reason is a flag set and several flags can be set at once; checks run in priority
        // order, so signed out wins over no favorites, which wins over location services off,
        // which wins over nothing found nearby.
        if (emptyReason.HasFlagFast(LocationListEmptyReason.UserSignedOut))
        {
            return UserSignedOutTemplate;
        }

        if (emptyReason.HasFlagFast(LocationListEmptyReason.NoFavorites))
        {
            return NoFavoritesTemplate;
        }

        if (emptyReason.HasFlagFast(LocationListEmptyReason.LocationServicesDisabled))
        {
            return LocationServicesDisabledTemplate;
        }

        if (emptyReason.HasFlagFast(LocationListEmptyReason.NoStoresFound))
        {
            return NoLocationsFoundTemplate;
        }

        return NoReasonTemplate;
    }
}
