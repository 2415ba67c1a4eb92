/*
 * A MAUI content view with no logic beyond its XAML markup.
 */
namespace SolbeLio.Maui.OrderingModule.Popups.OrderSummaryPopupComponents;

public partial class CheckoutPaymentsComponent : ContentView
{
    public CheckoutPaymentsComponent()
    {
        // Builds the child controls declared in the paired XAML.
        InitializeComponent();
    }
}
