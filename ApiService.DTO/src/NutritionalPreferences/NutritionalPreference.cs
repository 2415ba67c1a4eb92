/*
 * One nutritional preference with its name, filter mode string and creating clerk, plus read-only
 * lists of the universal and dietary tags linked to it.
 */
namespace ApiService.DTO.NutritionalPreferences;

public class NutritionalPreference
{
    public int Id { get; set; }
    public string? CustomerFriendlyName { get; set; }
    public string? FilterMode { get; set; }
    public int CreatedByClerkId { get; set; }
    /// <summary>
    /// Both lists start null via null!, despite their non-nullable types, until they are assigned.
    /// </summary>
    public IReadOnlyList<NutritionalPreferenceUniversalTag> Tags { get; set; } = null!;
    public IReadOnlyList<NutritionalPreferenceDietaryTag> DietaryTags { get; set; } = null!;
}
