/*
 * Multi-binding converter that finds, among the cart items, the SolbeLioMenuFlow whose Id equals
 * the activation's MenuFlowId. Both inputs are picked by type as the first match in the values
 * array, so their binding order does not matter.
 */
namespace SolbeLio.Xamarin.Forms.CoreModule.Converters;

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using ApiService.DTO.OnlineOrder;
using BusinessLogic.Core.Interfaces;
using global::Xamarin.CommunityToolkit.Extensions.Internals;
using global::Xamarin.Forms;
using SolbeLio.OrderingModule.Models.MenuFlow;

[SuppressMessage("ReSharper", "AvoidSpecificTypeInValueConverter")]
public class MenuFlowActivationToMatchingSolbeLioMenuFlowConverter : MultiValueConverterExtension, IMultiValueConverter
{
    #region Public methods

    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        var menuFlowActivation = values?.OfType<OnlineOrderMenuFlowActivation>().FirstOrDefault();
        if (menuFlowActivation is null)
        {
            // Without an activation there is nothing to match, so no flow is returned.
            return null;
        }

        // Because IEnumerable is covariant, a bound sequence of a more specific reference type of
        // cart item also matches here.
        var cartItems = values?.OfType<IEnumerable<INorratecCartItem>>()
           .FirstOrDefault();
        if (cartItems is null)
        {
            // A missing cart gives null, the same result as finding no matching flow.
            return null;
        }

        // Only SolbeLioMenuFlow cart items are searched. Returns null when no flow has the
        // activation's MenuFlowId.
        return cartItems.OfType<SolbeLioMenuFlow>()
           .FirstOrDefault(menuFlow => menuFlow.Id == menuFlowActivation.MenuFlowId);
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException("One way converter");
    }

    #endregion
}
