/*
 * Maps an order status to its localized display text for a one-way binding. Received,
 * SentToKitchen, InProgress, WrappingUp and Ready each have their own resource string. Any other
 * value throws instead of returning DefaultConvertReturnValue.
 */
using System.Globalization;
using CommunityToolkit.Maui.Converters;
using SolbeLio.CommonModule.Enums;
using SolbeLio.CoreModule.Resources;

namespace SolbeLio.Maui.HomeModule.Converters;

[AcceptEmptyServiceProvider]
public class OrderStatusToStringConverter : BaseConverterOneWay<OrderStatus, string>
{
    public override string DefaultConvertReturnValue { get; set; } = default!;

    public override string ConvertFrom(OrderStatus orderStatus, CultureInfo? culture)
    {
        // The exception leaves the converter, so every OrderStatus value shown in the UI needs its
        // own arm here.
        return orderStatus switch
        {
            OrderStatus.Received => TextResources.OrderStatusReceivedText,
            OrderStatus.SentToKitchen => TextResources.OrderStatusSentToKitchenText,
            OrderStatus.InProgress => TextResources.OrderStatusInProgressText,
            OrderStatus.WrappingUp => TextResources.OrderStatusWrappingUpText,
            OrderStatus.Ready => TextResources.OrderStatusReadyText,
            _ => throw new ArgumentException($"Unknown order status: {orderStatus}"),
        };
    }
}
