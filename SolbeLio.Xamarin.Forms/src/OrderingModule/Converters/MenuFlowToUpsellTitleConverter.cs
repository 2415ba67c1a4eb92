/*
 * Chooses an upsell title for a menu flow. The first page with non-empty upsell text supplies a
 * template, and FormatText fills its name and price placeholders from the menu flow. A flow where
 * no page has such text falls back to its own name.
 */
using System;
using System.Globalization;
using System.Linq;
using BusinessLogic.Core.Interfaces;
using NORRATEC.Extensions;
using NORRATEC.Extensions.Helpers;
using SolbeLio.CoreModule.Helpers;
using SolbeLio.CoreModule.Resources;
using SolbeLio.OrderingModule.Models.MenuFlow;
using Xamarin.CommunityToolkit.Extensions.Internals;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Converters
{
    public class MenuFlowToUpsellTitleConverter : ValueConverterExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Values that are not menu flows pass through unchanged.
            if (!(value is SolbeLioMenuFlow menuFlow))
                return value;

            var upsellPageText = menuFlow
                .Pages
                .Select(page => page.UpsellText)
                .FirstOrDefault(text => !string.IsNullOrEmpty(text));

            return upsellPageText != null
                ? FormatText(upsellPageText, menuFlow)
                : menuFlow.Name;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new System.NotImplementedException("One way converter");
        }

        /// <summary>
        /// Each placeholder is replaced as plain text wherever it appears. The total price is
        /// passed through the shared price format before it is inserted.
        /// </summary>
        private static string FormatText(string pageText, INorratecCartItem menuFlow)
        {
            return pageText
                .Replace(TextResources.UpsellProductNamePlaceholder, menuFlow.Name)
                .Replace(TextResources.UpsellPricePlaceholder,
                    string.Format(TextResources.PriceFormattedText, menuFlow.TotalPrice));
        }
    }
}
