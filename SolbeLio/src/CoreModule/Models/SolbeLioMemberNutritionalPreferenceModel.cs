/*
 * Wraps one nutritional preference id in an immutable object; the constructor stores it as given,
 * with no range check.
 */
using ApiService.DTO.Member;
using SolbeLio.CoreModule.Cache;

namespace SolbeLio.CoreModule.Models
{
    public class SolbeLioMemberNutritionalPreferenceModel
    {
        public int NutritionalPreferenceId { get; }

        public SolbeLioMemberNutritionalPreferenceModel(int nutritionalPreferenceId)
        {
            NutritionalPreferenceId = nutritionalPreferenceId;
        }
    }
}
