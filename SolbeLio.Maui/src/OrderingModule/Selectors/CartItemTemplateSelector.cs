/*
 * Picks the cart row template from the cart item's type: plain products, menu flows and menu flow
 * rewards each get their own template, which is assigned from XAML.
 */
using System;
using BusinessLogic.Core.Enums;
using BusinessLogic.Core.Interfaces;
using SolbeLio.OrderingModule.Models.MenuFlow;
using Microsoft.Maui.Controls;

namespace SolbeLio.Maui.OrderingModule.Selectors;

public class CartItemTemplateSelector : DataTemplateSelector
{
    public DataTemplate MenuFlowTemplate { get; set; } = null!;
    public DataTemplate ProductTemplate { get; set; } = null!;
    public DataTemplate MenuFlowRewardTemplate { get; set; } = null!;
    
    /// <summary>
    /// Expects an INorratecCartItem; any other item type throws InvalidCastException.
    /// </summary>
    protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
    {
        INorratecCartItem cartItem = (INorratecCartItem)item;

        // Any type value outside these three throws ArgumentOutOfRangeException. A template
        // property that was never assigned is returned as null.
        return cartItem.Type switch
        {
            NorratecCartItemType.Product => ProductTemplate,
            NorratecCartItemType.MenuFlow => MenuFlowTemplate,
            NorratecCartItemType.MenuFlowReward => MenuFlowRewardTemplate,
            _ => throw new ArgumentOutOfRangeException(nameof(cartItem.Type), $"{cartItem.Type} is not supported."),
        };
    }
}
