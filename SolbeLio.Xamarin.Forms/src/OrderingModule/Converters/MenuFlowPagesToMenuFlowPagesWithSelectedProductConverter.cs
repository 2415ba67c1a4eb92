/*
 * Filters a sequence of menu-flow pages down to those with at least one selected product, so bound
 * lists skip pages with nothing chosen.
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
    public class MenuFlowPagesToMenuFlowPagesWithSelectedProductConverter : ValueConverterExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The Where result is lazy and is evaluated again each time it is enumerated. Any
            // other value, null included, passes through unchanged.
            if (value is IEnumerable<SolbeLioMenuFlowPageModel> pages)
                return pages.Where(page => page.SelectedProducts.Any());

            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new System.NotImplementedException("One way converter");
        }
    }
}
