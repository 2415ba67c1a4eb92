/*
 * Multi-binding converter that returns true when every bound value equals the first one. It
 * compares through the null-aware IsEqual helper.
 */
namespace SolbeLio.Xamarin.Forms.CoreModule.Converters
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;
    using global::Xamarin.CommunityToolkit.Extensions.Internals;
    using global::Xamarin.Forms;

    [SuppressMessage("ReSharper", "AvoidSpecificTypeInValueConverter")]
    public class EqualsMultiConverter : MultiValueConverterExtension, IMultiValueConverter
    {
        #region IMultiValueConverter

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // A null array gives false, while an empty array gives true because All holds
            // trivially. For example, [3, 3, 3] gives true and [3, null] gives false.
            return values?.All(element => IsEqual(values.First(), element)) ?? false;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException("One way converter");
        }

        #endregion

        #region helpers

        /// <summary>
        /// Null matches only null. Otherwise the first value's own Equals decides, so a boxed int 3
        /// does not equal a boxed long 3.
        /// </summary>
        private static bool IsEqual(object first, object second)
        {
            if (first == null)
            {
                return second == null;
            }

            return first.Equals(second);
        }

        #endregion
    }
}
