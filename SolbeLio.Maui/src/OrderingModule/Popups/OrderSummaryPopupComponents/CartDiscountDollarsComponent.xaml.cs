/*
 * Code-behind for a content view whose constructor only loads its XAML layout.
 */
using SolbeLio.OrderingModule.ViewModels;

namespace SolbeLio.Maui.OrderingModule.Popups.OrderSummaryPopupComponents;

public partial class CartDiscountDollarsComponent : ContentView
{
	public CartDiscountDollarsComponent()
	{
		InitializeComponent();
	}
}
