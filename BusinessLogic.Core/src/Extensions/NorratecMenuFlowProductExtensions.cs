/*
 * Maps selected menu flow products to online-order item DTOs, copying the page id, PLU, name,
 * description, unit price, quantity and total price.
 */
using ApiService.DTO.OnlineOrder;
using BusinessLogic.Core.Models.MenuFlow;
using System.Collections.Generic;
using System.Linq;

namespace BusinessLogic.Core.Extensions;

public static class NorratecMenuFlowProductExtensions
{
    public static IEnumerable<OnlineOrderMenuFlowItem> ToOnlineOrderMenuFlowItems(this IEnumerable<NorratecMenuFlowProduct> menuFlowProducts)
    {
        // Select is lazy, so new items are created each time the result is enumerated.
        return menuFlowProducts.Select(menuFlowProduct => menuFlowProduct.ToOnlineOrderMenuFlowItem());
    }
    
    private static OnlineOrderMenuFlowItem ToOnlineOrderMenuFlowItem(this NorratecMenuFlowProduct menuFlowProduct)
    {
        // IngredientsChanges is null unless the product can be customized and has
        // ProductWithIngredients. In that case, the changes are computed from those ingredients.
        return new OnlineOrderMenuFlowItem
        {
            MenuFlowPageId = menuFlowProduct.ParentPageId,
            PLU = menuFlowProduct.Plu,
            DisplayName = menuFlowProduct.Name,
            DisplayDescription = menuFlowProduct.Description,
            UnitPrice = menuFlowProduct.Price,
            Quantity = menuFlowProduct.Quantity,
            Value = menuFlowProduct.TotalPrice,
            IngredientsChanges = menuFlowProduct.CanCustomize ? menuFlowProduct.ProductWithIngredients?.GetOnlineOrderItemIngredientsChanges() : null
        };
    }
}
