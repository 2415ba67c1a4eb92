/*
 * Tells an ingredient list item whether it is the last ingredient, using a multi-binding that
 * holds the ingredient list and the ingredient itself, each found by type.
 */
using BusinessLogic.Core.Models.Product;

using CommunityToolkit.Maui.Converters;
using CommunityToolkit.Maui.Extensions;

using DynamicData;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using MITAREL.Agnostics.Abstractions.Extensions;

namespace SolbeLio.Maui.OrderingModule.Converters;

public class ProductIngredientListNoPicComponentIngredientIsLastConverter : MultiValueConverterExtension, ICommunityToolkitMultiValueConverter
{
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        if (values.IsNullOrEmpty())
        {
            return false;
        }

        var product = values.OfType<IReadOnlyList<NorratecProductIngredient>>().FirstOrDefault();
        var productItem = values.OfType<NorratecProductIngredient>().FirstOrDefault();

        // A missing list or item, or an empty list, gives false instead of an index comparison.
        if (product.IsNullOrEmpty() || productItem is null)
        {
            return false;
        }

        // With three ingredients, only the one at index 2 (Count - 1) returns true.
        return ListEx.IndexOf(product, productItem) == product.Count - 1;
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
