/*
 * Joins the names of menu flow products into one string separated by ", ".
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SolbeLio.OrderingModule.Models.MenuFlow;
using Xamarin.CommunityToolkit.Extensions.Internals;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Converters
{
    public class SolbeLioMenuFlowProductsToNamesStringConverter : ValueConverterExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Anything that is not a product sequence, null included, gives an empty string, and
            // so does an empty sequence. Names are joined without trimming.
            if (!(value is IEnumerable<SolbeLioMenuFlowProduct> products))
                return string.Empty;

            return string.Join(", ", products.Select(x => x.Name));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new System.NotImplementedException("One way converter");
        }
    }
}
