/*
 * Links a nutritional preference id to a universal tag id, with its own Id.
 */
namespace ApiService.DTO.NutritionalPreferences;

public class NutritionalPreferenceUniversalTag
{
    public int Id { get; set; }
    public int NutritionalPreferenceId { get; set; }
    public int UniversalTagId { get; set; }
}
