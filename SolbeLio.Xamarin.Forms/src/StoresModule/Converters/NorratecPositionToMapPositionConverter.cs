/*
 * Two-way binding converter between NorratecPosition and the Xamarin.Forms.Maps Position,
 * delegating to the ToMapPosition and ToNorratecPosition extension methods.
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
    public class NorratecPositionToMapPositionConverter : ValueConverterExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Values that are not a NorratecPosition, including null, pass through unchanged.
            if (value is not NorratecPosition norratecPosition)
            {
                return value;
            }

            return norratecPosition.ToMapPosition();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Position is a struct, so this match fails for null and a null value is returned as
            // null.
            if (value is not Position position)
            {
                return value;
            }

            return position.ToNorratecPosition();
        }
    }
}
