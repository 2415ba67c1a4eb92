/*
 * Picks the order type icon from a multi-binding of a selection flag and an order type category.
 * OrderAndCollect maps to the OrderConfigDeliveryOrderType icons and every other category to the
 * OrderConfigOrderType icons, each in a selected and an unselected form.
 */
using ApiService.DTO.Enums;

using CommunityToolkit.Maui.Converters;
using CommunityToolkit.Maui.Extensions;

using System;

using SolbeLio.CoreModule.Toolbox;

namespace SolbeLio.Maui.OrderingModule.Converters;

[Microsoft.Maui.Controls.Xaml.AcceptEmptyServiceProvider]
public class OrderTypeToIconConverter : MultiValueConverterExtension, ICommunityToolkitMultiValueConverter
{
    public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        // The list pattern matches only exactly two values, a bool first and an OrderTypeCategory
        // second; anything else returns null.
        if (values is [bool isSelected, OrderTypeCategory orderTypeCategory])
        {
            return (isSelected, orderTypeCategory) switch
            {
                (true, OrderTypeCategory.OrderAndCollect) => SvgPaths.OrderConfigDeliveryOrderTypeSelectedIcon,
                (false, OrderTypeCategory.OrderAndCollect) => SvgPaths.OrderConfigDeliveryOrderTypeIcon,
                (true, _) => SvgPaths.OrderConfigOrderTypeSelectedIcon,
                (false, _) => SvgPaths.OrderConfigOrderTypeIcon,
            };
        }

        return default;
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        => throw new NotImplementedException("One way converter");
}
