/*
 * Preset tip values; by default percentages show and TipType is Amount.
 */
namespace SolbeLio.CoreModule.Models.Tipping;

public record TipConfig(IEnumerable<decimal> PredefinedTipValues, bool HidePercentValue = false, TipType TipType = TipType.Amount)
{ }
