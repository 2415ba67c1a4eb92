using CommunityToolkit.Maui.Converters;
using SolbeLio.Maui.CoreModule.Components.Buttons;
using SolbeLio.Maui.OrderingModule.Components.DeliveryProviders;
using SolbeLio.Maui.OrderingModule.Components.OrderSummary;
using SolbeLio.Maui.OrderingModule.Components.OrderSummary.CheckoutPayments;
using SolbeLio.Maui.OrderingModule.Components.Tips;
using SolbeLio.OrderingModule.Enums;
using SolbeLio.OrderingModule.ViewModels;
using SolbeLio.OrderingModule.ViewModels.ComponentViewModels;

namespace SolbeLio.Maui.OrderingModule.Popups.OrderSummaryPopupComponents;

public partial class OrderSummaryCheckoutView : ContentView
{
	public OrderSummaryCheckoutView()
	{
		InitializeComponent();
	}

    /// <summary>
    /// Scrolls the checkout scroll view to the top with animation
    /// </summary>
    public async Task ScrollToStartAsync()
    {
        // Skipped when already at the top, so callers awaiting this do not pay the settle delay
        // for nothing.
        if (CheckoutScrollView.ScrollY > 0)
        {
            await CheckoutScrollView.ScrollToAsync(0, 0, animated: true);

            // Small delay to ensure smooth animation completion
            await Task.Delay(100);
        }
    }


    /// <summary>
    /// Sets the bottom padding for both confirm buttons
    /// </summary>
    public void SetBottomPadding(double bottomPadding)
    {
        // Both buttons share Grid.Row 1 and only one shows at a time, chosen by the selected
        // payment type, so both need the same padding to avoid a jump when the payment method
        // changes.
        ConfirmAndPayButton.AdditionalBottomPadding = bottomPadding;
        PlatformPayButton.SetAdditionalBottomPadding(bottomPadding);
    }

    /// <summary>
    /// Resets the scroll position to the beginning
    /// </summary>
    public void ResetToStart()
    {
        if (CheckoutScrollView.ScrollY > 0)
        {
            // Jumps without animation, unlike ScrollToStartAsync, so the reset is immediate.
            _ = CheckoutScrollView.ScrollToAsync(0, 0, animated: false);
        }
    }
}
