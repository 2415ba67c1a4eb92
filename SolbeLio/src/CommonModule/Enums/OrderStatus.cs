/*
 * Defines an order's stages, numbered from Received (0) to Ready (4). Each member's
 * LocalizationKey attribute ties it to a key in SolbeLioStrings.OrderStatus.
 */
using ApiService.Common.Interfaces.Abstractions;

namespace SolbeLio.CommonModule.Enums;

public enum OrderStatus
{
    [LocalizationKey(SolbeLioStrings.OrderStatus.ReceivedKey)]
    Received = 0,

    [LocalizationKey(SolbeLioStrings.OrderStatus.SentToKitchenKey)]
    SentToKitchen = 1,

    [LocalizationKey(SolbeLioStrings.OrderStatus.InProgressKey)]
    InProgress = 2,

    [LocalizationKey(SolbeLioStrings.OrderStatus.WrappingUpKey)]
    WrappingUp = 3,

    [LocalizationKey(SolbeLioStrings.OrderStatus.ReadyKey)]
    Ready = 4
}
