/*
 * One-way binding converter that turns a CreditCardType into the ImageSource of its card logo by
 * calling the ToImageSource extension. Any other value is handed back unchanged.
 */
namespace SolbeLio.Xamarin.Forms.CoreModule.Converters
{
    using System;
    using System.Globalization;
    using global::Xamarin.CommunityToolkit.Extensions.Internals;
    using global::Xamarin.Forms;
    using SolbeLio.Xamarin.Forms.CoreModule.Extensions;

    public class CreditCardTypeToImageConverter : ValueConverterExtension, IValueConverter
    {
        #region IValueConverter

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is ApiService.DTO.Enums.CreditCardType creditCardType)
            {
                return creditCardType.ToImageSource();
            }

            // Values that are not a CreditCardType, including null, are passed through rather than
            // replaced by an empty image.
            return value;
        }

        /// <inheritdoc />
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException("One way converter");
        }

        #endregion
    }
}
