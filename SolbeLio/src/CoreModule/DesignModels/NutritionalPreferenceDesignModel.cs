/*
 * Wraps a nutritional preference for selection, reading its Id and customer-friendly name live
 * from the wrapped object and exposing its dietary tag ids as long values.
 */
using System.Collections.Generic;
using System.Linq;
using ApiService.DTO.NutritionalPreferences;
using MITAREL.Agnostics.BaseObjects;

namespace SolbeLio.CoreModule.DesignModels
{
    public class NutritionalPreferenceDesignModel : NotifyPropertyChanged
    {
        private bool _isSelected;

        public NutritionalPreferenceDesignModel(NutritionalPreference nutritionalPreference)
        {
            Preference = nutritionalPreference;
            // A null DietaryTags list becomes an empty sequence, so DietaryTagIds is never null;
            // Select is deferred, so the ids are read from that list each time they are
            // enumerated.
            DietaryTagIds = nutritionalPreference.DietaryTags?.Select(dietaryTag => (long)dietaryTag.DietaryTagId) ?? Enumerable.Empty<long>();
        }

        public NutritionalPreference Preference { get; }

        public int NutritionalPreferenceId => Preference.Id;

        public string Name => Preference.CustomerFriendlyName;

        public IEnumerable<long> DietaryTagIds { get; }

        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }
    }
}
