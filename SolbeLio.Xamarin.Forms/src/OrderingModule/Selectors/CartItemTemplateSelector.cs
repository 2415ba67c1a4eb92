/*
 * Picks the layout for each cart row from the item's Type, giving each of the four cart item kinds
 * its own template property. The framework calls OnSelectTemplate once per item, so mixed product,
 * menu-flow and reward entries can share one list.
 */
using System;
using BusinessLogic.Core.Enums;
using BusinessLogic.Core.Interfaces;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Selectors
{
    public class CartItemTemplateSelector : DataTemplateSelector
    {
        public DataTemplate MenuFlowTemplate { get; set; }
        public DataTemplate ProductTemplate { get; set; }
        public DataTemplate ProductRewardTemplate { get; set; }
        public DataTemplate MenuFlowRewardTemplate { get; set; }
        
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // This is a hard cast, so the bound list must hold only INorratecCartItem objects.
            var cartItem = (INorratecCartItem) item;
            
            // If a template property is left unset, its case returns null. A Type outside the four
            // listed values throws ArgumentOutOfRangeException with the value in its message.
            switch (cartItem.Type)
            {
                case NorratecCartItemType.Product:
                    return ProductTemplate;
                case NorratecCartItemType.MenuFlow:
                    return MenuFlowTemplate;
                case NorratecCartItemType.ProductReward:
                    return ProductRewardTemplate;
                case NorratecCartItemType.MenuFlowReward:
                    return MenuFlowRewardTemplate;
                default:
                    throw new ArgumentOutOfRangeException(nameof(cartItem.Type),
                        $"{cartItem.Type} is not supported.");
            }
        }
    }
}
