/*
 * Carries a sequence of nutritional preference ids for one update.
 */
namespace ApiService.DTO.NutritionalPreferences;

public class MemberNutritionalPreferencesUpdateModel
{
    public IEnumerable<int> MemberNutritionalPreferences { get; set; }
}
