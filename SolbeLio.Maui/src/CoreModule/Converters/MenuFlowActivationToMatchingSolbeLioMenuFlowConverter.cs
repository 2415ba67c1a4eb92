/*
 * Multi-binding converter that finds the cart menu flow matching an activation. It takes the first
 * activation and the first cart-item sequence from the bound values, in any order. It then returns
 * the first SolbeLioMenuFlow whose Id equals the activation's MenuFlowId, and returns null when
 * the activation or the cart is missing.
 */
using System.Globalization;
using ApiService.DTO.OnlineOrder;
using BusinessLogic.Core.Interfaces;
using BusinessLogic.Core.Models.MenuFlow;
using CommunityToolkit.Maui.Converters;
using CommunityToolkit.Maui.Extensions;
using Microsoft.Maui.Controls.Xaml;
using SolbeLio.OrderingModule.Models.MenuFlow;

namespace SolbeLio.Maui.CoreModule.Converters;

[AcceptEmptyServiceProvider]
public class MenuFlowActivationToMatchingSolbeLioMenuFlowConverter : MultiValueConverterExtension, ICommunityToolkitMultiValueConverter
{
    public object? Convert(object?[]? values, Type targetType, object? parameter, CultureInfo culture)
    {
        // When values is null, the null-conditional stops the chain and the result is null.
        OnlineOrderMenuFlowActivation? menuFlowActivation = values
                                                            ?.OfType<OnlineOrderMenuFlowActivation>()
                                                            .FirstOrDefault();

        if (menuFlowActivation == null)
        {
            return null;
        }
        
        // IEnumerable<T> is covariant, so a collection typed with a more specific cart item type
        // also matches.
        var cartItems = values
                        ?.OfType<IEnumerable<INorratecCartItem>>()
                        .FirstOrDefault();
        
        if (cartItems == null)
        {
            return null;
        }

        // Only cart entries of type SolbeLioMenuFlow are considered. Returns null when no menu
        // flow has the activation's MenuFlowId.
        return cartItems
               .OfType<SolbeLioMenuFlow>()
               .FirstOrDefault(menuFlow => menuFlow.Id == menuFlowActivation.MenuFlowId);
    }

    /// <summary>
    /// Only the forward direction is supported.
    /// </summary>
    public object?[]? ConvertBack(object? value, Type?[] targetTypes, object? parameter, CultureInfo culture) =>
        throw new NotImplementedException("One way converter");
}
