/*
 * Answers whether a cart row's quantity may be raised. Only a SolbeLioProduct with an
 * UpsellMenuFlowId yields false.
 */
using BusinessLogic.Core.Interfaces;
using BusinessLogic.Core.Models.Product;
using CommunityToolkit.Maui.Converters;
using System.Globalization;
using SolbeLio.OrderingModule.Models.Product;

namespace SolbeLio.Maui.OrderingModule.Converters;

public class CartItemToCanIncreaseQuantityConverter
    : BaseConverterOneWay<INorratecCartItem, bool>
{
    public override bool ConvertFrom(INorratecCartItem value, CultureInfo culture) => value is not SolbeLioProduct { UpsellMenuFlowId: not null };

    /// <summary>
    /// Never assigned here, so it stays false.
    /// </summary>
    public override bool DefaultConvertReturnValue { get; set; }
}
