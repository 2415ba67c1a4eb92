/*
 * Lays out the home tab page: it pads the header and the guest order popup for the iOS safe area,
 * keeps the main scroll content's bottom padding clear of whichever bottom element is showing, and
 * fades a background overlay as the popup slides. The constructor subscribes to property changes
 * on the order-now button and the popup, and every subscription goes into one CompositeDisposable
 * that Dispose releases. Padding updates always start from the content's original padding, so the
 * extra bottom space never stacks up.
 */
using System.Reactive.Disposables;
using System.Reactive.Linq;
using ApiService.DTO.Member;
using CommunityToolkit.Maui.Converters;
using ReactiveUI;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.CoreModule.Resources;
using SolbeLio.Maui.CoreModule.BaseObjects;
using SolbeLio.Maui.CoreModule.Toolbox;
using SolbeLio.Maui.HomeModule.Components.CurrentlyPlacedOrderSummary;
using SolbeLio.Maui.HomeModule.Components.TableOrdering;
using MITAREL.Core.Abstractions;
using SolbeLio.HomeModule.ViewModels;
using MITAREL.Core.Extensions;

namespace SolbeLio.Maui.HomeModule.Pages;

public partial class HomePage : SolbeLioTabPage<HomeViewModel>
{
    private readonly CompositeDisposable _disposable;

    /// <summary>
    /// Null until the first padding update, which stores the padding set in XAML here; every later
    /// update and reset builds on this value.
    /// </summary>
    private Thickness? _defaultMainScrollViewContentPadding;

    private bool _isDisposed;

    public HomePage()
    {
        InitializeComponent();

        _disposable = new CompositeDisposable();

        // Only on iOS is the header pushed below the top inset, and the popup's top margin grows
        // by the same amount so both stay out of the system area.
        if (DeviceInfo.Current.Platform == DevicePlatform.iOS)
        {
            var safeAreaInsets = _deviceSpecificService.GetSafeAreaInsets();

            HeaderBorderView.Padding = new Thickness(0, safeAreaInsets.Top, 0, 0);

            GuestOrderPopup.Margin = new Thickness(
                GuestOrderPopup.Margin.Left,
                GuestOrderPopup.Margin.Top + safeAreaInsets.Top,
                GuestOrderPopup.Margin.Right,
                GuestOrderPopup.Margin.Bottom);
        }

        SubscribeToObservables();
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();

        // Every time the page appears, its scroll position goes back to the top without animation;
        // the task is not awaited, so OnAppearing returns at once.
        MitarelCoreStatics.AsyncHelper.FireTaskAndForget(
            () => ContentScrollView.ScrollToAsync(0, 0, false),
            callerName: nameof(OnAppearing));
    }

    private void SubscribeToObservables()
    {
        GuestOrderPopup
            .WhenAnyValue(currentlyPlacedOrderSummaryComponent => currentlyPlacedOrderSummaryComponent.IsVisible)
            .Subscribe(OnGuestOrderPopupVisibleChanged)
            .DisposeWith(_disposable);

        GuestOrderPopup
            .WhenAnyValue(currentlyPlacedOrderSummaryComponent => currentlyPlacedOrderSummaryComponent.TranslationY)
            .Subscribe(OnGuestOrderPopupTranslationYChanged)
            .DisposeWith(_disposable);

        // Any of these changes triggers a padding update. FirstAsync lets through only the first
        // height change with a positive height, so the button's measured size is picked up once it
        // is laid out.
        var dataChangedObservable = OrderNowButton.GetPropertyChangedObservable(nameof(OrderNowButton.IsVisible))
            .Merge(OrderNowButton.GetPropertyChangedObservable(nameof(OrderNowButton.Height)).FirstAsync(_ => OrderNowButton.Height > 0))
            .Merge(GuestOrderPopup.GetPropertyChangedObservable(nameof(GuestOrderPopup.IsVisible))
                .Merge(GuestOrderPopup.GetPropertyChangedObservable(nameof(GuestOrderPopup.HeaderSize))));

        dataChangedObservable
            .Subscribe(_ =>
            {
                UpdateMainScrollViewContentPadding();
            })
            .DisposeWith(_disposable);
    }

    private void UpdateMainScrollViewContentPadding()
    {
        _defaultMainScrollViewContentPadding ??= MainScrollViewContent.Padding;

        var bottomPadding = _defaultMainScrollViewContentPadding.Value.Bottom;

        // When the order-now button is visible it wins over the popup, so at most one of the two
        // adds space. For example, a 50 high button with a 10 top and 10 bottom margin adds 70.
        if (OrderNowButton.IsVisible)
        {
            bottomPadding += OrderNowButton.Height + OrderNowButton.Margin.VerticalThickness;
        }
        else if (GuestOrderPopup.IsVisible)
        {
            bottomPadding += GuestOrderPopup.HeaderSize.Height;
        }

        MainScrollViewContent.Padding = new Thickness(
            _defaultMainScrollViewContentPadding.Value.Left,
            _defaultMainScrollViewContentPadding.Value.Top,
            _defaultMainScrollViewContentPadding.Value.Right,
            bottomPadding);
    }

    private void OnGuestOrderPopupTranslationYChanged(double translationY)
    {
        // Overlay opacity is one minus the popup's share of its full slide. With MaxTranslationY
        // 400 and translationY 100, the share is 0.25 and the overlay opacity is 0.75.
        if (translationY >= GuestOrderPopup.MaxTranslationY)
        {
            GuestOrderPopupBackgroundOverlay.Opacity = 0;
            GuestOrderPopupBackgroundOverlay.IsVisible = false;
        }
        else if (translationY < GuestOrderPopup.MaxTranslationY && translationY > 0)
        {
            var opacity = translationY / GuestOrderPopup.MaxTranslationY;

            GuestOrderPopupBackgroundOverlay.Opacity = 0 + (1 - opacity);
            GuestOrderPopupBackgroundOverlay.IsVisible = true;
        }
        else if (translationY <= 0)
        {
            GuestOrderPopupBackgroundOverlay.Opacity = 1;
            GuestOrderPopupBackgroundOverlay.IsVisible = true;
        }
    }

    private void OnGuestOrderPopupVisibleChanged(bool isVisible)
    {
        if (!isVisible)
        {
            GuestOrderPopupBackgroundOverlay.Opacity = 0;
            GuestOrderPopupBackgroundOverlay.IsVisible = false;

            // The padding is only reset if a padding update has already stored the original value.
            if (_defaultMainScrollViewContentPadding is not null)
            {
                MainScrollViewContent.Padding = _defaultMainScrollViewContentPadding.Value;
            }
        }
    }

    protected override void Dispose(bool disposing)
    {
        // The flag stops the subscriptions from being disposed twice, but the base Dispose is
        // still called on every call.
        if (_isDisposed == false)
        {
            _isDisposed = true;

            if (disposing)
            {
                _disposable.Dispose();
            }
        }
        
        base.Dispose(disposing);
    }
}
