/*
 * Cart view code-behind that scrolls its list back to the top and forwards bottom padding to its
 * checkout button.
 */
using Microsoft.Maui.Controls;
namespace SolbeLio.Maui.OrderingModule.Popups.OrderSummaryPopupComponents;

public partial class OrderSummaryCartView : ContentView
{
    public OrderSummaryCartView()
    {
        InitializeComponent();
    }

    public async Task TryScrollToStartAsync(bool animated = true)
    {
        // When already at the top, it returns at once, skipping the scroll and delay.
        if(CartScrollView.ScrollY > 0)
        {
            await CartScrollView.ScrollToAsync(0, 0, animated);
            await Task.Delay(100);
        }
    }
    
    public void SetBottomPadding(double bottomPadding)
    {
        CheckoutButton.AdditionalBottomPadding = bottomPadding;
    }
}
