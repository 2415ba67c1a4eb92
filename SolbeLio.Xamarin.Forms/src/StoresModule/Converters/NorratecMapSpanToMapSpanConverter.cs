/*
 * Two-way binding converter between the library's NorratecMapSpan and the Xamarin.Forms.Maps
 * MapSpan, delegating to the ToMapSpan and ToNorratecMapSpan extension methods.
 */
using System;
using System.Globalization;
using NORRATEC.Extensions.Xamarin;
using NORRATEC.Interfaces.Models;
using Xamarin.CommunityToolkit.Extensions.Internals;
using Xamarin.Forms;
using Xamarin.Forms.Maps;

namespace SolbeLio.Xamarin.Forms.StoresModule.Converters
{
    public class NorratecMapSpanToMapSpanConverter : ValueConverterExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null or a value of any other type is returned as is, so mismatched bindings get
            // their input back.
            if (value is not NorratecMapSpan mapSpan)
            {
                return value;
            }

            return mapSpan.ToMapSpan();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The same pass-through rule applies here for anything that is not a MapSpan.
            if (value is not MapSpan mapSpan)
            {
                return value;
            }

            return mapSpan.ToNorratecMapSpan();
        }
    }
}
