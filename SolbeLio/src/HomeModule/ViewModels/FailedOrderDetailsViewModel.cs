using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Extensions;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using SolbeLio.CoreModule.Models;
using SolbeLio.OrderingModule.ViewModels;

namespace SolbeLio.HomeModule.ViewModels;

/// <summary>
/// View model for order details that were not placed.
/// Allows to view the order and reorder it.
/// </summary>
public class FailedOrderDetailsViewModel : NorratecPopupViewModelBase, IInitializeWith<CurrentlyPlacedOrder>
{
    private CurrentlyPlacedOrder _order;
    private decimal _discount;
    private decimal _tip;
    private decimal _total;

    /// <summary>
    /// Gets the command that will trigger order placement again.
    /// </summary>
    public ICommand OrderNowCommand { get; }

    /// <summary>
    /// Gets the order model passed to the view model.
    /// </summary>
    public CurrentlyPlacedOrder Order
    {
        get => _order;
        private set
        {
            // SetProperty runs AfterOrderChanged only when the new order differs from the current
            // one, so assigning the same instance again leaves Tip, Discount and Total as they
            // were.
            SetProperty(ref _order, value, AfterOrderChanged);
        }
    }

    /// <summary>
    /// Gets the discount amount in dollars that needs to be subtracted 
    /// from subtotal to get the final amount of the order.
    /// </summary>
    public decimal Discount
    {
        get => _discount;
        private set => SetProperty(ref _discount, value);
    }

    /// <summary>
    /// Gets the tip amount that needs to be added to the order.
    /// </summary>
    public decimal Tip
    {
        get => _tip;
        private set => SetProperty(ref _tip, value);
    }

    /// <summary>
    /// Gets the total amount of the order including tip.
    /// </summary>
    public decimal Total
    {
        get => _total;
        private set => SetProperty(ref _total, value);
    }

    private void AfterOrderChanged()
    {
        // Order and its OnlineOrder are dereferenced without null checks, so a null order passed
        // to InitializeAsync fails here instead of clearing the amounts.
        Tip = Order.OnlineOrder.GetTip();
        Discount = Order.OnlineOrder.GetDiscountDollars();
        Total = Order.OnlineOrder.GetTotalWithTip();
    }

    public FailedOrderDetailsViewModel(
        IAppNavigationService navigationService,
        IPopupService popupService) : base(navigationService, popupService)
	{
        OrderNowCommand = new AsyncRelayCommand(OnOrderNowCommandAsync);
    }

    /// <summary>
    /// Prepares the view model and sets the order off <paramref name="navigationData"/>.
    /// </summary>
    /// <param name="navigationData">An instance of <see cref="CurrentlyPlacedOrder"/>
    /// model which needs to be set to Order.</param>
    public Task InitializeAsync(CurrentlyPlacedOrder navigationData)
    {
        // Setting Order through the property, not the field, is what fills Tip, Discount and Total
        // before the popup is shown.
        Order = navigationData;
        return Task.CompletedTask;
    }

    // closes the popup and navigates to the order page to
    // attempt to re-order
    private async Task OnOrderNowCommandAsync()
    {
        // The popup is closed before navigating so the ordering screen does not open underneath
        // it; the order itself is not handed to OrderViewModel.
        ClosePopup();

        await _navigationService.NavigateToAsync<OrderViewModel>();
    }
}
