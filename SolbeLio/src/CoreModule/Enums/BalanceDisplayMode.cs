/*
 * Chooses whether a balance shows as points or currency. Each member's LocalizationKey attribute
 * ties it to a localization key, and Points is the implicit 0.
 */
using ApiService.Common.Interfaces.Abstractions;
using Common = SolbeLio.CoreModule.LocalizationStrings;

namespace SolbeLio.CoreModule.Enums;

public enum BalanceDisplayMode
{
    [LocalizationKey(Common.BalanceDisplayMode.PointsKey)]
    Points,

    [LocalizationKey(Common.BalanceDisplayMode.CurrencyKey)]
    Currency
}
