/*
 * Keeps a dimming overlay and the scroll content's bottom padding in step with the guest order
 * popup on the home tab. On iOS, the constructor pushes the header and popup below the safe-area
 * top inset. It then subscribes to the popup's visibility, vertical translation and header size.
 * Every subscription goes into one CompositeDisposable that Dispose releases.
 */
using System;
using System.Reactive.Disposables;
using NORRATEC.Extensions;
using NORRATEC.Extensions.Fundamentals;
using ReactiveUI;
using SolbeLio.CoreModule.Models;
using SolbeLio.HomeModule.ViewModels;
using SolbeLio.Xamarin.Forms.CoreModule.BaseObjects;
using SolbeLio.Xamarin.Forms.HomeModule.Components.CurrentlyPlacedOrderSummary;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.HomeModule.Pages;

public partial class HomePage : SolbeLioTabPage<HomeViewModel>, IDisposable
{
    /// <summary>
    /// Holds all three popup subscriptions; disposing it stops all popup tracking.
    /// </summary>
    private readonly CompositeDisposable _disposable;
    /// <summary>
    /// Null until the first header-size change, then the content padding as it stood before any
    /// header adjustment.
    /// </summary>
    private Thickness? _defaultMainScrollViewContentPadding;
    private bool _isDisposed;

    public HomePage()
    {
        InitializeComponent();
        _disposable = new CompositeDisposable();

        if (Device.RuntimePlatform == Device.iOS)
        {
            var safeAreaInsets = _deviceSpecificService.GetSafeAreaInsets();
            HeaderPancakeView.Padding = new Thickness(0, safeAreaInsets.Top, 0, 0);
            // Adds the inset to the popup's existing top margin rather than replacing it.
            GuestOrderPopup.Margin = new Thickness(GuestOrderPopup.Margin.Left, GuestOrderPopup.Margin.Top + safeAreaInsets.Top, GuestOrderPopup.Margin.Right, GuestOrderPopup.Margin.Bottom);
        }

        SubscribeToObservables();
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        // Scrolls back to the top without animation on every appearance; the task is not awaited.
        AsyncHelper.FireTaskAndForget(() => ContentScrollView.ScrollToAsync(0, 0, false));
    }

    private void SubscribeToObservables()
    {
        GuestOrderPopup
            .WhenAnyValue(x => x.IsVisible)
            .Subscribe(OnGuestOrderPopupVisibleChanged)
            .DisposeWith(_disposable);

        GuestOrderPopup
            .WhenAnyValue(x => x.TranslationY)
            .Subscribe(OnGuestOrderPopupTranslationYChanged)
            .DisposeWith(_disposable);

        GuestOrderPopup.GetPropertyChangedObservable(nameof(GuestCurrentlyPlacedOrderSummaryComponent.HeaderSize))
                       .Subscribe(_ => GuestOrderPopupHeaderSizeChanged())
                       .DisposeWith(_disposable);
    }

    private void OnGuestOrderPopupTranslationYChanged(double translationY)
    {
        // Overlay opacity falls linearly as the popup slides down: with MaxTranslationY 400 and
        // translationY 100, percent is 0.25 and opacity 0.75. At or past the maximum the overlay
        // is hidden; at 0 or below it is fully opaque.
        if (translationY >= GuestOrderPopup.MaxTranslationY)
        {
            GuestOrderPopupBackgroundOverlay.Opacity = 0;
            GuestOrderPopupBackgroundOverlay.IsVisible = false;
        }

        else if (translationY < GuestOrderPopup.MaxTranslationY && translationY > 0)
        {
            var percent = (translationY / GuestOrderPopup.MaxTranslationY);
            GuestOrderPopupBackgroundOverlay.Opacity = 0 + (1 - percent);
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
        // Only hiding is handled here; when the popup shows, the translation handler sets the
        // overlay.
        if (!isVisible)
        {
            GuestOrderPopupBackgroundOverlay.Opacity = 0;
            GuestOrderPopupBackgroundOverlay.IsVisible = false;

            if (_defaultMainScrollViewContentPadding.HasValue)
            {
                MainScrollViewContent.Padding = _defaultMainScrollViewContentPadding.Value;
            }
        }
    }

    private void GuestOrderPopupHeaderSizeChanged()
    {
        // The original padding is captured once, so repeated header changes add HeaderSize.Height
        // to the original bottom (10 + 60 = 70) instead of piling up.
        var defaultPaddingValue = _defaultMainScrollViewContentPadding.GetValueOrDefault();
        if (!_defaultMainScrollViewContentPadding.HasValue)
        {
            defaultPaddingValue = MainScrollViewContent.Padding;
            _defaultMainScrollViewContentPadding = defaultPaddingValue;
        }

        MainScrollViewContent.Padding = new Thickness(defaultPaddingValue.Left, defaultPaddingValue.Top, defaultPaddingValue.Right, defaultPaddingValue.Bottom + GuestOrderPopup.HeaderSize.Height);
    }

    protected virtual void Dispose(bool disposing)
    {
        // Repeated calls do nothing after the first.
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
        Dispose(disposing: true);
        GC.SuppressFinalize(this);
    }
}
