/*
 * Maps an OrderStatus value to its text resource for display, in one direction only; input that is
 * not an OrderStatus gives an empty string.
 */
using System;
using System.Globalization;
using SolbeLio.CommonModule.Enums;
using SolbeLio.CoreModule.Resources;
using Xamarin.CommunityToolkit.Extensions.Internals;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.HomeModule.Converters
{
    public class OrderStatusToStringConverter : ValueConverterExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a boxed OrderStatus passes this check; null, strings and plain integers fall
            // through to an empty string.
            if (value is not OrderStatus orderStatus)
                return string.Empty;

          // Five statuses have text, and any other value, such as an integer cast to OrderStatus
          // that matches none of them, throws an ArgumentException naming it.
          return  orderStatus switch
            {
                OrderStatus.Received => TextResources.OrderStatusReceivedText,
                OrderStatus.SentToKitchen => TextResources.OrderStatusSentToKitchenText,
                OrderStatus.InProgress => TextResources.OrderStatusInProgressText,
                OrderStatus.WrappingUp => TextResources.OrderStatusWrappingUpText,
                OrderStatus.Ready => TextResources.OrderStatusReadyText,
                _ => throw new ArgumentException($"Unknown order status: {orderStatus}")
            };
        }

        /// <summary>
        /// Reverse conversion is not supported: any call throws InvalidOperationException.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new InvalidOperationException("One way converter");
    }
}
