/*
 * Code-behind for a content view that loads its XAML layout and exposes a single decimal bindable
 * property, PointsToBeAccrued, which a parent page or template can bind a value into.
 */
using SolbeLio.CoreModule.Resources;
using SolbeLio.Maui.CoreModule.Toolbox;
using SolbeLio.OrderingModule.ViewModels;

namespace SolbeLio.Maui.OrderingModule.Popups.OrderSummaryPopupComponents;

public partial class CartGuestDiscountDollarsComponent : ContentView
{
    /// <summary>
    /// Defaults to zero and binds one way from source to view, and no change callback is registered
    /// here.
    /// </summary>
    public static readonly BindableProperty PointsToBeAccruedProperty = NORRATEC.Mvvm.Maui.Extensions.BindablePropertyExtensions.CreateBindableProperty<CartGuestDiscountDollarsComponent, decimal>(
       view => view.PointsToBeAccrued,
       decimal.Zero,
       propertyChanged: null,
       defaultBindingMode: BindingMode.OneWay);

    public decimal PointsToBeAccrued
    {
        get => (decimal)GetValue(PointsToBeAccruedProperty);
        set => SetValue(PointsToBeAccruedProperty, value);
    }

	public CartGuestDiscountDollarsComponent()
	{
		InitializeComponent();
    }
}
