/*
 * Holds shared, compiled regular expressions for checking email-shaped text and digit-only
 * strings.
 */
using System.Text.RegularExpressions;

namespace NORRATEC.Mvvm.Maui.Constants;

public static class ValidationConstants
{
    public static Regex EmailValidationRegex = new(@"^([\w\.\-]+)@([\w\-]+)((\.(\w){2,})+)$", RegexOptions.Compiled);
    public static Regex NumberRegex = new(@"^[0-9]+$", RegexOptions.Compiled);
}
