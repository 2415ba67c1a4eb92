/*
 * A content view whose constructor only builds its layout from the paired XAML markup.
 */
namespace SolbeLio.Maui.OrderingModule.Popups.OrderSummaryPopupComponents;

public partial class CartMemberDiscountDollarsComponent : ContentView
{
    public CartMemberDiscountDollarsComponent()
	{
		InitializeComponent();
	}
}
