/*
 * Builds the one-line description shown under a cart item. A product lists its chosen size, when
 * it has sizing options, followed by its ingredient additions. A menu flow, or the menu flow
 * inside a menu flow reward, delegates to GetMenuFlowDescription. Every part is joined with ", ".
 */
using ApiService.DTO.OnlineOrder;

using BusinessLogic.Core.Extensions;
using BusinessLogic.Core.Interfaces;
using BusinessLogic.Core.Models.Rewards;

using CommunityToolkit.Maui.Converters;

using System;
using System.Collections.Generic;
using System.Linq;

using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Resources;
using SolbeLio.OrderingModule.Extensions;
using SolbeLio.OrderingModule.Models.MenuFlow;
using SolbeLio.OrderingModule.Models.Product;

using DataTransferObject = ApiService.DTO;

namespace SolbeLio.Maui.OrderingModule.Converters;

[Microsoft.Maui.Controls.Xaml.AcceptEmptyServiceProvider]
public class CartItemToCartItemDescriptionConverter : BaseConverterOneWay<INorratecCartItem, string>
{
    public override string DefaultConvertReturnValue { get; set; }

    public override string ConvertFrom(INorratecCartItem value, System.Globalization.CultureInfo culture)
    {
        if (value is null)
        {
            return string.Empty;
        }

        // Any other cart item type throws ArgumentOutOfRangeException rather than falling back to
        // DefaultConvertReturnValue.
        return value switch
        {
            SolbeLioProduct product => string.Join(", ", GetProductDescription(product)),
            SolbeLioMenuFlow menuFlow => menuFlow.GetMenuFlowDescription(separator: ", "),
            NorratecMenuFlowReward menuFlowReward => ((SolbeLioMenuFlow)menuFlowReward.MenuFlow).GetMenuFlowDescription(separator: ", "),
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, $"{value.GetType().FullName} is not supported.")
        };
    }

    private static IEnumerable<string> GetProductDescription(SolbeLioProduct product)
    {
        if (product.HasSizingOptions is false)
        {
            return [.. product.GetOnlineOrderItemIngredientAdditions().Select(addition => FormatNameWithQuantity(addition.IngredientName, addition.Qty))];
        }

        // Example: size "Large " with a single "Cheese" addition of quantity 2 yields "Large" and
        // "2 x Cheese", which the caller joins as "Large, 2 x Cheese".
        return
        [
            product.SelectedSizingOption.Name.Trim(),
            .. product.GetOnlineOrderItemIngredientAdditions().Select(addition => FormatNameWithQuantity(addition.IngredientName, addition.Qty))
        ];
    }

    /// <summary>
    /// Quantities of 1 or less show the bare trimmed name; only larger ones get a prefix such as "3
    /// x ", formatted with no decimal places.
    /// </summary>
    private static string FormatNameWithQuantity(string name, decimal quantity)
        => quantity > 1
            ? $"{quantity:0} x {name.Trim()}"
            : name.Trim();
}
