/*
 * Cached record of one nutritional preference, holding only its id. Unlike the other cached
 * models, its parameterless constructor is public and carries no Obsolete mark, so calling it
 * raises no compiler warning.
 */
using SolbeLio.CoreModule.Models;

namespace SolbeLio.CoreModule.Cache
{
    public class CacheableSolbeLioMemberNutritionalPreferenceModel: CacheableItem
    {
        public int NutritionalPreferenceId { get; set; }

        public CacheableSolbeLioMemberNutritionalPreferenceModel() { }

        public CacheableSolbeLioMemberNutritionalPreferenceModel(
            SolbeLioMemberNutritionalPreferenceModel memberNutritionalPreference)
        {
            NutritionalPreferenceId = memberNutritionalPreference.NutritionalPreferenceId;
        }
    }
}
