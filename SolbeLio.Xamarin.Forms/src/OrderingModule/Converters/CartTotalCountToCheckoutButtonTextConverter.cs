/*
 * Turns the cart's total item count into checkout button text, choosing separate resource strings
 * for zero, one and more items.
 */
using System;
using System.Globalization;
using SolbeLio.CoreModule.Resources;
using Xamarin.CommunityToolkit.Extensions.Internals;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Converters
{
    public class CartTotalCountToCheckoutButtonTextConverter : ValueConverterExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is int totalCount)
            {
                // Counts above one fall into the last arm, which inserts the count into the format
                // string, and so do negative counts. Values that are not ints give an empty
                // string.
                var text = totalCount switch
                {
                    0 => TextResources.CartPopupCheckoutButtonNoItemsText,
                    1 => TextResources.CartPopupCheckoutButtonOneItemText,
                    _ => string.Format(TextResources.CartPopupCheckoutButtonMoreItemsText, totalCount)
                };
                return text;
            }

            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException("One way converter");
        }
    }
}
