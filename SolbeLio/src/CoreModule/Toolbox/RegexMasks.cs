using System.Text.RegularExpressions;

namespace SolbeLio.CoreModule.Toolbox;

/// <summary>
/// Patterns the validators and view models check user input against.
/// </summary>
public static class RegexMasks
{
    public static Regex EmailValidationRegex { get; } = new(@"^([\w\.\-]+)@([\w\-]+)((\.(\w){2,})+)$", RegexOptions.Compiled);

    /// <summary>
    /// ASCII digits only; the allowed length is checked separately against the selected country.
    /// </summary>
    public static Regex MobileNumberValidationRegex { get; } = new(@"^[0-9]+$", RegexOptions.Compiled);

    /// <summary>
    /// The colour forms FromHex reads: #RGB, #ARGB, #RRGGBB and #AARRGGBB.
    /// </summary>
    public static Regex HexColorRegex { get; } = new(@"^#([0-9A-Fa-f]{3,4}|[0-9A-Fa-f]{6}|[0-9A-Fa-f]{8})$", RegexOptions.Compiled);

    public static Regex AtLeastOneLowercaseCharacterRegex { get; } = new(@"[a-z]", RegexOptions.Compiled);

    public static Regex AtLeastOneUppercaseCharacterRegex { get; } = new(@"[A-Z]", RegexOptions.Compiled);

    public static Regex AtLeastOneSpecialCharacterRegex { get; } = new(@"[!@#$/&%.*^()_+=\[{\]};:<>|?,-]", RegexOptions.Compiled);
}
