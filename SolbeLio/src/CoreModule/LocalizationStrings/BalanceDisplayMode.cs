namespace SolbeLio.CoreModule.LocalizationStrings;

/// <summary>
/// Localization keys of <see cref="SolbeLio.CoreModule.Enums.BalanceDisplayMode"/>.
/// </summary>
public static class BalanceDisplayMode
{
    public const string PointsKey = "BalanceDisplayModePoints";
    public const string CurrencyKey = "BalanceDisplayModeCurrency";
}
