/*
 * Wraps an extra ingredient in a ProductExtraIngredientTappedModel, and only in the forward
 * direction.
 */
using System.Globalization;
using CommunityToolkit.Maui.Converters;
using CommunityToolkit.Maui.Extensions;
using Microsoft.Maui.Controls.Xaml;
using SolbeLio.CoreModule.Models;
using SolbeLio.OrderingModule.Models.Product;

namespace SolbeLio.Maui.CoreModule.Converters;

[AcceptEmptyServiceProvider]
public class SelectIngredientToProductExtraIngredientTappedModel : ValueConverterExtension, ICommunityToolkitValueConverter
{
    /// <summary>
    /// Both defaults are null, which matches what Convert returns for input of the wrong type.
    /// </summary>
    public object? DefaultConvertReturnValue { get; }
    public object? DefaultConvertBackReturnValue { get; }

    /// <summary>
    /// The declared input and output types correspond to the type test and the model built in
    /// Convert.
    /// </summary>
    public Type FromType { get; } = typeof(SolbeLioProductExtraIngredient);
    public Type ToType { get; } = typeof(ProductExtraIngredientTappedModel);
    
    /// <summary>
    /// Any input that is not a SolbeLioProductExtraIngredient, including null, gives null. Each
    /// call builds a new tapped model.
    /// </summary>
    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) =>
        value is not SolbeLioProductExtraIngredient extraIngredient
            ? null
            : new ProductExtraIngredientTappedModel(extraIngredient);

    /// <summary>
    /// Converting back always throws.
    /// </summary>
    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) =>
        throw new NotImplementedException("One way converter");
}
