/*
 * Reports whether an OnlineOrderMenuFlowActivation cannot be paid with points. The result is true
 * when its item list is missing or any item lacks a PointsCost.
 */
namespace SolbeLio.Xamarin.Forms.CoreModule.Converters;

using System;
using System.Globalization;
using System.Linq;
using ApiService.DTO.OnlineOrder;
using global::Xamarin.CommunityToolkit.Extensions.Internals;
using global::Xamarin.Forms;

public class IsMenuFlowActivationNotRedeemableByPointsConverter : ValueConverterExtension, IValueConverter
{
    #region Public methods

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        OnlineOrderMenuFlowActivation menuFlowActivation = value as OnlineOrderMenuFlowActivation;
        if (menuFlowActivation is null)
        {
            // A null or wrong-typed value counts as redeemable and returns false.
            return false;
        }

        var itemsPointsCost = menuFlowActivation.MenuFlowItems;

        // An empty item list has no item without a cost, so it returns false.
        return itemsPointsCost is null || itemsPointsCost.Any(item => item.PointsCost is null);
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException("One way converter");
    }

    #endregion
}
