/*
 * Shows a product from a ProductViewModel and drives the popup's header transition from the scroll
 * position. The constructor sizes the small header's top row to the device's top safe-area inset,
 * records the root container's starting top margin, then subscribes to the view model's Product
 * and to the scroll view's Scrolled event, tying both subscriptions to one CompositeDisposable.
 * Setting a product fades the bottom button in. Scrolling switches between a big header with a
 * close button and a small header, blending margins and opacities in between. Dispose releases the
 * subscriptions.
 */
using System.Reactive.Disposables;
using System.Reactive.Linq;

using CommunityToolkit.Mvvm.Input;

using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Models;

using Microsoft.Maui.Controls.Shapes;

using ReactiveUI;

using SolbeLio.CoreModule.Interfaces.Models;
using SolbeLio.Maui.CoreModule.BaseObjects;
using SolbeLio.Maui.OrderingModule.Components.Product;
using SolbeLio.OrderingModule.Enums;
using SolbeLio.OrderingModule.ViewModels;

namespace SolbeLio.Maui.OrderingModule.Popups;

public partial class ProductPopup : SolbeLioPopup<ProductViewModel>
{
    #region Constants

    /// <summary>
    /// Scroll positions in device units: below 6 the big header is restored, and from 6 to 150 the
    /// top margin is moved into padding.
    /// </summary>
    private const int ScrollAnimationOffset = 6;
    private const int ScrollAnimationEndPositionY = 150;
    private const int CloseButtonOpacityAnimationEndPositionY = 24;
    private const int BigHeaderOpacityAnimationStartPositionY = 16;
    private const int SmallHeaderOpacityAnimationStartPositionY = 76;
    private const int SmallHeaderOpacityAnimationEndPositionY = 136;
    #endregion

    #region Private properties

    private readonly CompositeDisposable _disposable;
    private readonly double _defaultPageTopMargin;
    private bool _isDisposed;
    #endregion

    #region Protected properties
    protected override View BottomElementToApplySafeArea => BottomButton;
    #endregion

    #region Public properties

    public static uint FadeOutShimmerAnimationDuration => 500;

    #endregion

    #region Constructor
    public ProductPopup(ProductViewModel viewModel, IDeviceSpecificService deviceSpecificService) : base(viewModel, deviceSpecificService)
    {
        InitializeComponent();
        NorratecThickness safeAreaInsets = deviceSpecificService.GetSafeAreaInsets();
        SmallHeaderGrid.RowDefinitions[0].Height = new GridLength(safeAreaInsets.Top);

        _disposable = [];
        // Read before subscribing, because the scroll handlers and both reset methods scale this
        // captured margin.
        _defaultPageTopMargin = RootContainer.Margin.Top;
        SubscribeToObservables();
    }
    #endregion

    #region Protected methods

    protected override async Task OnAppearingAnimationEndAsync()
    {
        await base.OnAppearingAnimationEndAsync();
        // Tells the view model the popup is visible only after the base appearing animation has
        // finished.
        ViewModel.PopupShownSubject.OnNext(true);
    }

    #endregion

    #region Private methods

    private void SubscribeToObservables()
    {
        ViewModel.WhenAnyValue(viewModel => viewModel.Product)
                    .Subscribe(OnProductSet)
                    .DisposeWith(_disposable);

        Observable.FromEventPattern<EventHandler<ScrolledEventArgs>, ScrolledEventArgs>(ev => MainScrollView.Scrolled += ev, ev => MainScrollView.Scrolled -= ev)
                    .Select(x => x.EventArgs.ScrollY)
                    .Subscribe(OnMainScrollViewScrolled)
                    .DisposeWith(_disposable);
    }

    private void OnProductSet(SolbeLio.OrderingModule.Models.Product.SolbeLioProduct product)
    {
        // Half the shimmer fade-out, 500 / 2 = 250 ms; the animation starts from the button's
        // current opacity and ticks every 16 ms.
        uint duration = FadeOutShimmerAnimationDuration / 2;
        if (product is null)
        {
            // A null product hides the button at once, with no animation.
            BottomButton.Opacity = 0;
            return;
        }
        // Create a new animation to fade-in a bottom button
        new Animation(v => BottomButton.Opacity = v, BottomButton.Opacity, 1)
            .DisposeWith(_disposable)
            .Commit(this, "BottomButtonAnimation", 16, duration, Easing.Linear);
    }

    private void OnMainScrollViewScrolled(double scrollY)
    {
        // Near the top the state snaps to the big header instead of interpolating tiny offsets.
        if (scrollY < ScrollAnimationOffset)
        {
            ResetToBigHeader();
            return;
        }

        // Past this point the small header state is set directly, so intermediate values are not
        // computed.
        if (scrollY > CustomisationComponent.HeaderHeight - SmallHeader.Height)
        {
            ResetToSmallHeader();
            return;
        }

        //Phase 1: Page-top margin from 6 to 150
        AnimateScrollState(scrollY);
    }

    /// <summary>
    /// Between the two snap points, each element is set from scrollY. For example, at scrollY 15
    /// the close button opacity is (24 - 15) / 18 = 0.5.
    /// </summary>
    private void AnimateScrollState(double scrollY)
    {
        // NOTE: fade out a close button only when < 24
        if (scrollY <= CloseButtonOpacityAnimationEndPositionY)
        {
            // NOTE: 18 = CloseButtonOpacityAnimationEndPositionY - ScrollAnimationOffset
            CloseButtonContainer.Opacity = (CloseButtonOpacityAnimationEndPositionY - scrollY) / 18;
        }
        else if (scrollY > CloseButtonOpacityAnimationEndPositionY)
        {
            // The close button stays hidden for every position past 24.
            CloseButtonContainer.Opacity = 0;
        }

        if (scrollY > BigHeaderOpacityAnimationStartPositionY)
        {
            // The offset passed is shifted by the small header's height and starts counting from
            // 16.
            CustomisationComponent.AnimateProductHeaderByScrollOffset(scrollY + SmallHeader.Height - BigHeaderOpacityAnimationStartPositionY);
        }

        if (scrollY >= SmallHeaderOpacityAnimationStartPositionY)
        {
            //NOTE: make it visbile but transparent
            SmallHeader.IsVisible = true;
            // Fades in over 60 units: at 106 the opacity is (106 - 76) / 60 = 0.5, and it reaches
            // 1 at 136.
            SmallHeader.Opacity = (scrollY - SmallHeaderOpacityAnimationStartPositionY) / 60;
        }

        // The factor is 0 at 6 and 1 at 150; at 78 it is 72 / 144 = 0.5.
        double scaleFactor = (scrollY - ScrollAnimationOffset) / (ScrollAnimationEndPositionY - ScrollAnimationOffset);
        double gridScaleFactor = 1 - scaleFactor;
        // Margin and padding together always equal the default margin, so the content keeps its
        // height while the space moves inside the grid.
        RootContainer.Margin = new Thickness(0, _defaultPageTopMargin * gridScaleFactor, 0, 0);
        MainGridView.Padding = new Thickness(0, _defaultPageTopMargin * scaleFactor, 0, 0);

    }

    /// <summary>
    /// Applies the end values of the interpolation: the margin is fully moved to padding and only
    /// the small header is shown.
    /// </summary>
    private void ResetToSmallHeader()
    {
        RootContainer.Margin = new Thickness(0, 0, 0, 0);
        MainGridView.Padding = new Thickness(0, _defaultPageTopMargin, 0, 0);
        CloseButtonContainer.Opacity = 0;
        CustomisationComponent.SetProductHeaderOpacity(0);
        SmallHeader.Opacity = 1;
        SmallHeader.IsVisible = true;
    }

    private void ResetToBigHeader()
    {
        // Restores the start values: the full margin, no padding, and the close button and big
        // header fully opaque.
        RootContainer.Margin = new Thickness(0, _defaultPageTopMargin, 0, 0);
        MainGridView.Padding = new Thickness(0, 0, 0, 0);
        CloseButtonContainer.Opacity = 1;
        CustomisationComponent.SetProductHeaderOpacity(1);
        SmallHeader.Opacity = 0;
        SmallHeader.IsVisible = false;
    }

    #endregion

    #region IDisposable

    protected override void Dispose(bool disposing)
    {
        // The flag makes later calls skip disposing the subscriptions again, but base.Dispose
        // still runs on every call.
        if(!_isDisposed)
        {
            _isDisposed = true;
            if (disposing)
            {
                _disposable.Dispose();
            }
        }

        base.Dispose(disposing);
    }
    #endregion
}
