/*
 * Groups nutritional preferences under a customer-facing name, description and filter name.
 * Preferences starts null via null! until it is assigned.
 */
namespace ApiService.DTO.NutritionalPreferences;

public class NutritionalPreferenceSetting
{
    public int Id { get; set; }
    public string? CustomerFriendlyName { get; set; }
    public string? CustomerFriendlyDescription { get; set; }
    public string? CustomerFriendlyFilterName { get; set; }
    public IReadOnlyList<NutritionalPreference> Preferences { get; set; } = null!;
}
