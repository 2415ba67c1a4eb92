/*
 * One-way binding converter that cuts a location's virtual brand list down to a short preview.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolbeLio.CoreModule.Models;
using System.Globalization;
using Xamarin.CommunityToolkit.Extensions.Internals;
using Xamarin.Forms;


namespace SolbeLio.Xamarin.Forms.StoresModule.Converters
{
    public class LocationVirtualBrandsToVirtualBrandsPreviewConverter : ValueConverterExtension, IValueConverter
    {
        /// <summary>
        /// Take(3) is lazy and yields fewer items for shorter lists; null or any other value passes
        /// through unchanged.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is IEnumerable<SolbeLioVirtualBrand> virtualBrands ? virtualBrands.Take(3) : value;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            => throw new NotImplementedException();
    }
}
