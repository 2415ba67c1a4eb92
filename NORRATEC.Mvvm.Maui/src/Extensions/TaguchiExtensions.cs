using Microsoft.Maui.Controls;

namespace NORRATEC.Mvvm.Maui.Extensions;

using ApiService.DTO.OnlineOrder;
using NORRATEC.Interfaces.Models.TaguchiModels;

public static class TaguchiExtensions
{
    /// <summary>
    /// Map TaguchiProduct Model from OnlineOrderItemModel
    /// </summary>
    /// <param name="source">OnlineOrderItemModels</param>
    public static IEnumerable<TaguchiProductModel> ToTaguchiProductModelEnumerable(this IEnumerable<OnlineOrderItemModel> source) {
        // A null Value maps to 0. ToList copies the items right away, so later changes to source
        // are not seen. Every item is tagged Product.
        return source.Select(x => new TaguchiProductModel(x.PLU, x.Value ?? 0, x.Quantity, TaguchiCartItemType.Product)).ToList();
    }
    
    /// <summary>
    /// Map TaguchiProduct Model from OnlineOrderMenuFlowActivation
    /// </summary>
    /// <param name="source">OnlineOrderMenuFlowActivations</param>
    public static IEnumerable<TaguchiProductModel> ToTaguchiProductModelEnumerable(this IEnumerable<OnlineOrderMenuFlowActivation> source) {
        // The MenuFlowId is used as the product identifier and TotalValue as the value. Every item
        // is tagged MenuFlow.
        return source.Select(x => new TaguchiProductModel(x.MenuFlowId, x.TotalValue, x.Quantity, TaguchiCartItemType.MenuFlow)).ToList();
    }
}
