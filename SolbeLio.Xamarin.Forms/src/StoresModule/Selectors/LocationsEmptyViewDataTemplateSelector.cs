/*
 * Picks the empty-view template for a location list from a LocationListEmptyReason flags value,
 * testing the flags in a fixed priority order and falling back to NoReasonTemplate.
 */
using SolbeLio.StoresModule.Enums;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.StoresModule.Selectors
{
    public class LocationsEmptyViewDataTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// These templates are set from outside, and any that is left unassigned makes its case
        /// return null.
        /// </summary>
        public DataTemplate LocationServicesDisabledTemplate { get; set; }
        public DataTemplate NoLocationsFoundTemplate { get; set; }
        public DataTemplate NoFavoritesTemplate { get; set; }
        public DataTemplate UserSignedOutTemplate { get; set; }
        public DataTemplate NoReasonTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            LocationListEmptyReason flags;

            // Any item that is not a LocationListEmptyReason, null included, gets
            // NoReasonTemplate.
            if (item is LocationListEmptyReason locationListEmptyReason)
            {
                flags = locationListEmptyReason;
            }
            else
            {
                return NoReasonTemplate;
            }

            // The checks run in priority order and the first set flag wins, so UserSignedOut
            // combined with NoFavoritesFound yields UserSignedOutTemplate.
            if (flags.HasFlagFast(LocationListEmptyReason.UserSignedOut))
            {
                return UserSignedOutTemplate;
            }
            
            if (flags.HasFlagFast(LocationListEmptyReason.NoFavoritesFound))
            {
                return NoFavoritesTemplate;
            }
            
            if (flags.HasFlagFast(LocationListEmptyReason.LocationServicesDisabled))
            {
                return LocationServicesDisabledTemplate;
            }
            
            if (flags.HasFlagFast(LocationListEmptyReason.NoLocationsFoundInTheArea))
            {
                return NoLocationsFoundTemplate;
            }

            // Reached when none of the four tested flags is set.
            return NoReasonTemplate;
        }
    }
}
