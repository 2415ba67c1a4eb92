/*
 * Links a nutritional preference id to a dietary tag id, with its own Id.
 */
namespace ApiService.DTO.NutritionalPreferences;

public class NutritionalPreferenceDietaryTag
{
    public int Id { get; set; }
    public int NutritionalPreferenceId { get; set; }
    public int DietaryTagId { get; set; }
}
