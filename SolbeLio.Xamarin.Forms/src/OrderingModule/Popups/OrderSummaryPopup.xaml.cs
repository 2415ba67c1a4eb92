/*
 * Runs a swipe-to-dismiss popup that switches between a cart view and a lazily loaded checkout
 * view. When the view model raises a state-change interaction, the popup answers with a combined
 * slide and fade animation between the two views. Header size changes keep each view's top padding
 * below the header. In checkout, a back press returns to the cart instead of closing the popup.
 * Constructor subscriptions live in one composite disposable that Dispose releases, and header
 * handlers are attached in OnParentSet and detached in OnDisappearing.
 */
using System;
using System.Reactive;
using System.Reactive.Disposables;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using NORRATEC.Extensions;
using NORRATEC.Extensions.Enums;
using NORRATEC.Extensions.Fundamentals;
using ReactiveUI;
using NORRATEC.Interfaces.Xamarin;
using NORRATEC.Mvvm.Interfaces.Xamarin;
using SolbeLio.CoreModule.Models;
using SolbeLio.OrderingModule.Enums;
using SolbeLio.OrderingModule.ViewModels;
using SolbeLio.Xamarin.Forms.CoreModule.BaseObjects;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;
using SolbeLio.Xamarin.Forms.OrderingModule.EventArguments;
using Task = System.Threading.Tasks.Task;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Popups
{
    public partial class OrderSummaryPopup : SolbeLioSwipeToDismissPopupPage<OrderSummaryViewModel>, IDisposable
    {
        /// <summary>
        /// Holds the interaction handler and the property subscription made in
        /// SubscribeToObservables, so disposing it ends both.
        /// </summary>
        private readonly CompositeDisposable _disposable;
        private bool _isDisposed;

        public OrderSummaryPopup(
            OrderSummaryViewModel viewModel,
            IDeviceSpecificServiceXamarin deviceSpecificService)
            : base(viewModel, deviceSpecificService)
        {
            InitializeComponent();

            _disposable = new CompositeDisposable();

            if (Device.RuntimePlatform == Device.Android)
            {
                CartViewContent.SetBottomPadding(_safeArea.Bottom);
            }

            // Must run after _disposable is created, because each subscription is added to it.
            SubscribeToObservables();
        }

        protected override bool OnBackButtonPressed()
        {
            // In checkout, the view model steps back to the cart, and other states use the base
            // handling. Returning true marks every press as handled, so the system back action
            // never runs on its own here.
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

        protected override void OnParentSet()
        {
            base.OnParentSet();

            HeaderComponent.CartViewHeaderSizeChanged += OnCartViewHeaderSizeChanged;
            HeaderComponent.CheckoutViewHeaderSizeChanged += OnCheckoutViewHeaderSizeChanged;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            HeaderComponent.CartViewHeaderSizeChanged -= OnCartViewHeaderSizeChanged;
            HeaderComponent.CheckoutViewHeaderSizeChanged -= OnCheckoutViewHeaderSizeChanged;
        }

        protected override async Task OnAppearingAnimationEndAsync()
        {
            await base.OnAppearingAnimationEndAsync();

            // The checkout view loads at most once, after the appearing animation, and only when
            // the current order has a location.
            if (LazyCheckoutView.IsLoaded || ViewModel.CurrentOrder.Location is null)
            {
                return;
            }

            await LazyCheckoutView.LoadViewAsync();

            if (Device.RuntimePlatform == Device.Android)
            {
                // The bottom padding is applied after loading, since the view's content exists
                // only from that point.
                LazyCheckoutView.SetBottomPadding(_safeArea.Bottom);
            }
        }

        private void SubscribeToObservables()
        {
            // Each requested state runs its animation fire-and-forget, so the handler returns
            // without awaiting the transition.
            ViewModel.StateChange
                .RegisterHandler(
                    interaction => 
                        AsyncHelper.FireTaskAndForget(() => ChangePopupStateAsync(interaction.Input)))
                .DisposeWith(_disposable);

            // Swiping to dismiss is blocked while an order is being submitted and allowed again
            // once IsSubmittingOrder turns false.
            ViewModel.GetPropertyChangedObservable(nameof(ViewModel.IsSubmittingOrder))
                .Subscribe(_ => IsSwipeToDismissEnabled = !ViewModel.IsSubmittingOrder)
                .DisposeWith(_disposable);
        }

        private void OnCheckoutViewHeaderSizeChanged(object sender, SizeChangedEventArgs eventArgs)
        {
            // Header sizes reported before the lazy view loads are not applied or stored.
            if (LazyCheckoutView.IsLoaded)
            {
                LazyCheckoutView.SetTopPadding(eventArgs.Size.Height);
            }
        }

        private void OnCartViewHeaderSizeChanged(object sender, SizeChangedEventArgs eventArgs)
        {
            CartViewContent.SetTopPadding(eventArgs.Size.Height);
        }

        /// <summary>
        /// Both cases follow the same plan. The outgoing view scrolls to its start and the incoming
        /// view is shown. Over 600 ms, the header change takes the first 60% (0–360 ms). The
        /// outgoing view fades to 0 and slides 50 units during the first half (0–300 ms). The
        /// incoming view slides to 0 and fades to 1 during the second half (300–600 ms).
        /// </summary>
        private async Task ChangePopupStateAsync(OrderSummaryPopupState state)
        {
            switch (state)
            {
                case OrderSummaryPopupState.Cart:
                    await LazyCheckoutView.TryScrollToStartAsync();

                    CartViewContent.IsVisible = true;

                    var toCartAnimation = new Animation();
                    toCartAnimation.Add(0, 0.6, HeaderComponent.GetChangeViewAnimation(state));
                    toCartAnimation.Add(0, 0.5, new Animation(v => LazyCheckoutView.Opacity = v, LazyCheckoutView.Opacity, 0, Easing.SinOut));
                    toCartAnimation.Add(0, 0.5, new Animation(v => LazyCheckoutView.TranslationX = v, LazyCheckoutView.TranslationX, 50, Easing.SinOut));
                    // The cart enters from -50, the mirror of checkout's +50 entry.
                    toCartAnimation.Add(0.5, 1, new Animation(v => CartViewContent.TranslationX = v, -50, 0, Easing.SinOut));
                    toCartAnimation.Add(0.5, 1, new Animation(v => CartViewContent.Opacity = v, CartViewContent.Opacity, 1, Easing.SinOut));

                    // Both cases commit under the same name on this page, so a new state change
                    // replaces one still running. The replaced animation finishes as cancelled,
                    // which leaves its outgoing view visible.
                    toCartAnimation.Commit(
                        this,
                        "ChangeStateAnimation",
                        length: 600,
                        finished: (_, cancelled) =>
                        {
                            if (!cancelled)
                            {
                                LazyCheckoutView.IsVisible = false;
                            }
                        });

                    break;

                case OrderSummaryPopupState.Checkout:
                    await CartViewContent.TryScrollToStartAsync(ignoreMarginValidation: true);

                    LazyCheckoutView.IsVisible = true;

                    var toCheckoutAnimation = new Animation();
                    toCheckoutAnimation.Add(0, 0.6, HeaderComponent.GetChangeViewAnimation(state));
                    toCheckoutAnimation.Add(0, 0.5, new Animation(v => CartViewContent.Opacity = v, CartViewContent.Opacity, 0, Easing.SinOut));
                    toCheckoutAnimation.Add(0, 0.5, new Animation(v => CartViewContent.TranslationX = v, CartViewContent.TranslationX, -50, Easing.SinOut));
                    toCheckoutAnimation.Add(0.5, 1, new Animation(v => LazyCheckoutView.TranslationX = v, 50, 0, Easing.SinOut));
                    toCheckoutAnimation.Add(0.5, 1, new Animation
                    (
                        v => LazyCheckoutView.Opacity = v,
                        LazyCheckoutView.Opacity,
                        1,
                        Easing.SinOut,
                        () => LazyCheckoutView.InputTransparent = false
                    ));

                    toCheckoutAnimation.Commit(
                        this,
                        "ChangeStateAnimation",
                        length: 600,
                        finished: (_, cancelled) =>
                        {
                            if (!cancelled)
                            {
                                CartViewContent.IsVisible = false;
                            }
                        });

                    break;

                default:
                    // Because the call is fire-and-forget, this exception is raised inside that
                    // task and does not reach the view model.
                    throw new ArgumentOutOfRangeException(nameof(state),
                        $"{state} is not supported.");
            }

            await Task.CompletedTask;
        }

        /// <summary>
        /// A repeated call returns early, so the subscriptions are disposed at most once.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (_isDisposed)
            {
                return;
            }

            if (disposing)
            {
                _disposable.Dispose();
            }

            _isDisposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
        }
    }
}
