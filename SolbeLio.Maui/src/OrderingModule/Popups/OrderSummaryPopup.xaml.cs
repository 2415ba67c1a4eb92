/*
 * Swipe-to-dismiss popup that switches between a cart view and a checkout view by cross-animating
 * them whenever its view model raises a state change. The constructor registers three
 * subscriptions in one CompositeDisposable. The first is a StateChange handler that starts the
 * animation. The second turns off swipe dismissal while an order is submitting. The third, on
 * Android only, pads the checkout view when an order is set. The appearing and disappearing
 * animation hooks record whether the popup is closing and pass the lifecycle on to the view model,
 * and Dispose releases the subscriptions and the committed animations.
 */
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using SolbeLio.Maui.CoreModule.BaseObjects;
using SolbeLio.Maui.OrderingModule.Popups.OrderSummaryPopupComponents;
using SolbeLio.OrderingModule.Enums;
using SolbeLio.OrderingModule.ViewModels;
using NORRATEC.Interfaces;
using MITAREL.Core.Abstractions.Enums;
using MITAREL.Core.Abstractions.Interfaces;
using MITAREL.Core.Extensions;

namespace SolbeLio.Maui.OrderingModule.Popups;

public partial class OrderSummaryPopup : SolbeLioSwipeToDismissPopupPage<OrderSummaryViewModel>
{
    private readonly IAsyncHelper _asyncHelper;
    private readonly CompositeDisposable _disposable;
    private bool _isDisposed;
    private bool _isDisappearing;

    public override bool ShouldReusePopup { get; } = true;

    public OrderSummaryPopup(
        OrderSummaryViewModel viewModel,
        IDeviceSpecificService deviceSpecificService,
        IAsyncHelper asyncHelper) : base(viewModel, deviceSpecificService)
    {
        _asyncHelper = asyncHelper;
        InitializeComponent();
        // The container must exist before SubscribeToObservables, because every subscription and
        // animation is added to it through DisposeWith.
        _disposable = new CompositeDisposable();
        SubscribeToObservables();
    }

    /// <summary>
    /// In the checkout state, the back button steps back to the cart through the view model instead
    /// of closing the popup. Returning true marks the press as handled in both cases.
    /// </summary>
    protected override bool OnBackButtonPressed()
    {
        if (ViewModel.State == OrderSummaryPopupState.Checkout)
        {
            ViewModel.CheckoutGoBackCommand.Execute(null);
        }
        else
        {
            base.OnBackButtonPressed();
        }

        return true;
    }

    protected override async Task OnAppearingAnimationEndAsync()
    {
        _isDisappearing = false;
        await base.OnAppearingAnimationEndAsync();
        // The view model is notified only after the appear animation has finished. With
        // ConfigureAwaitFalse, its work does not resume on the captured context.
        _asyncHelper.FireTaskAndForget(ViewModel.OnAppearedAsync,
            AsyncMode.ConfigureAwaitFalse);
    }

    protected override async Task OnDisappearingAnimationEndAsync()
    {
        // This is set before the base animation completes, so a switch to the cart while closing
        // resets the checkout view at once instead of scrolling it.
        _isDisappearing = true;
        await base.OnDisappearingAnimationEndAsync();
        ViewModel?.OnDisappearing();
    }

    private void SubscribeToObservables()
    {
        ViewModel.StateChange.RegisterHandler(
            interaction =>
            {
                // The handler returns immediately. The animation runs fire-and-forget with
                // ConfigureAwaitTrue, so its view updates resume on the captured context.
                _asyncHelper.FireTaskAndForget(() =>
                    ChangePopupStateAsync(interaction.Input), AsyncMode.ConfigureAwaitTrue);
            })
            .DisposeWith(_disposable);

        ViewModel.GetPropertyChangedObservable(nameof(OrderSummaryViewModel.IsSubmittingOrder))
            .Subscribe(_ => IsSwipeToDismissEnabled = !ViewModel.IsSubmittingOrder)
            .DisposeWith(_disposable);

        // On Android, the checkout view gets a bottom padding equal to the safe-area bottom inset
        // while an order is set, and zero otherwise.
        ViewModel.CurrentOrder.GetPropertyChangedObservable(nameof(OrderSummaryViewModel.CurrentOrder.IsSet))
            .Where(_ => DeviceInfo.Current.Platform == DevicePlatform.Android)
            .Subscribe(_ => CheckoutView.SetBottomPadding(
                ViewModel.CurrentOrder.IsSet ? _safeArea.Bottom : 0))
            .DisposeWith(_disposable);
    }

    private async Task ChangePopupStateAsync(OrderSummaryPopupState state)
    {
        switch (state)
        {
            case OrderSummaryPopupState.Cart:
                // While the popup is closing, the checkout view is reset directly rather than
                // through an awaited scroll.
                if (_isDisappearing)
                {
                    CheckoutView.ResetToStart();
                }
                else
                {
                    await CheckoutView.ScrollToStartAsync();
                }
                CartViewContent.IsVisible = true;
                
                // With a length of 600 ms, the header animates over 0–360 ms. The checkout view
                // fades out and slides 50 to the right over 0–300 ms. The cart then slides in from
                // -50 to 0 and fades in over 300–600 ms.
                var toCartAnimation = new Animation();
                toCartAnimation.Add(0, 0.6, HeaderComponent.GetChangeViewAnimation(state));
                toCartAnimation.Add(0, 0.5,
                    new Animation(v => CheckoutView.Opacity = v, CheckoutView.Opacity, 0, Easing.SinOut));
                toCartAnimation.Add(0, 0.5,
                    new Animation(v => CheckoutView.TranslationX = v, CheckoutView.TranslationX, 50, Easing.SinOut));
                toCartAnimation.Add(0.5, 1,
                    new Animation(v => CartViewContent.TranslationX = v, -50, 0, Easing.SinOut));
                toCartAnimation.Add(0.5, 1,
                    new Animation(v => CartViewContent.Opacity = v, CartViewContent.Opacity, 1, Easing.SinOut));

                // Both branches commit under the same name on this page. If a run is cancelled,
                // the outgoing view is left visible, because it is hidden only when the run
                // completes.
                toCartAnimation.DisposeWith(_disposable).Commit(this, "ChangeStateAnimation", length: 600,
                    finished: (_, cancelled) =>
                    {
                        if (!cancelled)
                        {
                            CheckoutView.IsVisible = false;
                        }
                    });
                break;
            case OrderSummaryPopupState.Checkout:
                await CartViewContent.TryScrollToStartAsync(true);
                CheckoutView.IsVisible = true;

                var toCheckoutAnimation = new Animation();
                toCheckoutAnimation.Add(0, 0.6, HeaderComponent.GetChangeViewAnimation(state));
                toCheckoutAnimation.Add(0, 0.5,
                    new Animation(v => CartViewContent.Opacity = v, CartViewContent.Opacity, 0, Easing.SinOut));
                toCheckoutAnimation.Add(0, 0.5,
                    new Animation(v => CartViewContent.TranslationX = v, CartViewContent.TranslationX, -50,
                        Easing.SinOut));
                toCheckoutAnimation.Add(0.5, 1,
                    new Animation(v => CheckoutView.TranslationX = v, 50, 0, Easing.SinOut));
                // Input to the checkout view is re-enabled only when its fade-in finishes, so it
                // cannot be tapped while half shown.
                toCheckoutAnimation.Add(0.5, 1,
                    new Animation(v => CheckoutView.Opacity = v, CheckoutView.Opacity, 1, Easing.SinOut,
                        () => CheckoutView.InputTransparent = false));

                toCheckoutAnimation.DisposeWith(_disposable).Commit(this, "ChangeStateAnimation", length: 600,
                    finished: (_, cancelled) =>
                    {
                        if (!cancelled)
                        {
                            CartViewContent.IsVisible = false;
                        }
                    });
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(state), $"{state} is not supported.");
        }

        await Task.CompletedTask;
    }

    protected override void Dispose(bool disposing)
    {
        if (!_isDisposed)
        {
            // The flag makes repeated Dispose calls release the container only once, while
            // base.Dispose still runs on every call.
            _isDisposed = true;

            if (disposing)  
            {
                _disposable.Dispose();
            }
        }

        base.Dispose(disposing);
    }
}
