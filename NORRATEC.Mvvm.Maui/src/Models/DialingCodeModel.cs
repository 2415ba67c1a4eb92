namespace NORRATEC.Mvvm.Maui.Models;

/// <summary>
/// A country the app allows, as the dialing code picker shows it: its dialing code and flag.
/// </summary>
public class DialingCodeModel
{
    public DialingCodeModel(int countryId, int dialingCode, string flagSvgPath, bool isDefault)
    {
        CountryId = countryId;
        DialingCode = dialingCode;
        FlagSvgPath = flagSvgPath;
        IsDefault = isDefault;
    }

    public int CountryId { get; }

    public int DialingCode { get; }

    public string FlagSvgPath { get; }

    public bool IsDefault { get; }

    /// <summary>
    /// The picker shows each item as its text: the dialing code, e.g. "+61".
    /// </summary>
    public override string ToString() => $"+{DialingCode}";
}
