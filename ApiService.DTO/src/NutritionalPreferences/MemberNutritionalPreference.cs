/*
 * Links one member to one nutritional preference by their int ids.
 */
namespace ApiService.DTO.NutritionalPreferences;

public class MemberNutritionalPreference
{
    public int Id { get; set; }
    public int NutritionalPreferenceId { get; set; }
    public int MemberId { get; set; }
}
