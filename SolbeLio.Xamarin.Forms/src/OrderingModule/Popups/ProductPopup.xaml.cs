/*
 * A product popup that fades in its bottom button once the view model holds a product and reshapes
 * its header as the main scroll view scrolls. The constructor sizes the small header's top row to
 * the device safe-area inset, records the root container's starting top margin, then subscribes to
 * product changes and scroll offsets. Both subscriptions are held in one CompositeDisposable that
 * Dispose releases. Scroll offsets fall into three bands: near the top restores the big header,
 * past the product header pins the small header, and offsets in between are interpolated.
 */
using System;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ReactiveUI;
using SolbeLio.Xamarin.Forms.OrderingModule.Components.Product;
using Xamarin.Forms;
using SolbeLio.OrderingModule.ViewModels;
using SolbeLio.Xamarin.Forms.CoreModule.BaseObjects;
using NORRATEC.Interfaces.Xamarin;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Popups
{

    /// <summary>
    /// A popup that appears on a product tile.
    /// </summary>
    public partial class ProductPopup : SolbeLioPopup<ProductViewModel>, IDisposable
    {
        protected override Layout BottomElementToApplySafeArea => BottomButton;

        public static uint FadeOutShimmerAnimationDuration => 500;

        private const int ScrollAnimationOffset = 6;
        private const int ScrollAnimationEndPositionY = 150;
        private const int CloseButtonOpacityAnimationEndPositionY = 24;
        private const int BigHeaderOpacityAnimationStartPositionY = 16;
        private const int SmallHeaderOpacityAnimationStartPositionY = 76;
        private const int SmallHeaderOpacityAnimationEndPositionY = 136;
        private readonly CompositeDisposable _disposable;
        /// <summary>
        /// Baseline top margin from the XAML layout, used both to interpolate the margin while
        /// scrolling and to restore it at the top.
        /// </summary>
        private readonly double _defaultPageTopMargin;
        private bool _isDisposed;

        public ProductPopup(ProductViewModel viewModel, IDeviceSpecificServiceXamarin deviceSpecificService) : base(viewModel, deviceSpecificService)
        {
            InitializeComponent();

            var safeAreaInsets = deviceSpecificService.GetSafeAreaInsets();
            // Row 0 is as tall as the top safe-area inset, so the small header's content starts
            // below that inset.
            SmallHeaderGrid.RowDefinitions[0].Height = new GridLength(safeAreaInsets.Top);

            _disposable = new CompositeDisposable();
            // Read before subscribing, because the scroll handlers overwrite RootContainer.Margin
            // and the original value would otherwise be lost.
            _defaultPageTopMargin = RootContainer.Margin.Top;
            SubscribeToObservables();
        }

        protected override async Task OnAppearingAnimationEndAsync()
        {
            await base.OnAppearingAnimationEndAsync();
            // Raised only after the base appearing animation has completed.
            ViewModel.PopupShownSubject.OnNext(true);
        }

        private void SubscribeToObservables()
        {

            ViewModel
                .WhenAnyValue(viewModel => viewModel.Product)
                .Subscribe(OnProductSet)
                .DisposeWith(_disposable);

            Observable
                .FromEventPattern<EventHandler<ScrolledEventArgs>, ScrolledEventArgs>(ev => MainScrollView.Scrolled += ev, ev => MainScrollView.Scrolled -= ev)
                .Select(x => x.EventArgs.ScrollY)
                .Subscribe(OnMainScrollViewScrolled)
                .DisposeWith(_disposable);
        }

        private void OnProductSet(SolbeLio.OrderingModule.Models.Product.SolbeLioProduct product)
        {
            // Integer division of the uint duration: 500 / 2 gives 250 ms.
            var animationDuration = FadeOutShimmerAnimationDuration / 2;

            if (product == null)
            {
                // A null product hides the button at once, with no animation.
                BottomButton.Opacity = 0;
                return;
            }

            // Starts from the button's current opacity rather than 0, so a partly faded button
            // continues from where it is; frames run every 16 ms.
            var bottomButtonAnimation = new Animation(v => BottomButton.Opacity = v, BottomButton.Opacity, 1);
            bottomButtonAnimation.Commit(this, "BottomButtonAnimation", length: animationDuration, easing: Easing.Linear, rate: 16);
        }

        private void OnMainScrollViewScrolled(double scrollY)
        {
            // For example, with a header height of 300 and a small header 60 tall, offsets below 6
            // restore the big header, offsets above 240 pin the small header, and offsets from 6
            // to 240 are interpolated.
            if (scrollY < ScrollAnimationOffset)
            {
                //Scrolled to the top.
                ResetToBigHeader();
            }
            else if (scrollY > CustomisationComponent.HeaderHeight - SmallHeader.Height)
            {
                //Scrolled past the product header.
                ResetToSmallHeader();
            }
            else //Scrolled within the product header.
            {
                AnimateScrollState(scrollY);
            }
        }

        private void AnimateScrollState(double scrollY)
        {

            if (scrollY <= CloseButtonOpacityAnimationEndPositionY)
            {
                // Opacity is (24 - y) / 18. At y = 6 it is 1, at y = 15 it is 0.5, and at y = 24
                // it is 0.
                CloseButtonContainer.Opacity = (CloseButtonOpacityAnimationEndPositionY - scrollY) / (ScrollAnimationOffset * 3);
            }
            else if (scrollY > CloseButtonOpacityAnimationEndPositionY)
            {
                CloseButtonContainer.Opacity = 0;
            }

            //Product header opacity animation.
            if (scrollY > BigHeaderOpacityAnimationStartPositionY)
            {
                // The offset passed on is shifted by the small header's height. At y = 16 with a
                // 60-tall small header, 60 is passed.
                CustomisationComponent.AnimateProductHeaderByScrollOffset(scrollY + SmallHeader.Height - BigHeaderOpacityAnimationStartPositionY);
            }

            //Small header animation.
            if (scrollY >= SmallHeaderOpacityAnimationStartPositionY)
            {
                SmallHeader.IsVisible = true;
                // Fades from 0 at y = 76 to 1 at y = 136. At y = 106 it is 0.5.
                SmallHeader.Opacity = (scrollY - SmallHeaderOpacityAnimationStartPositionY) / (SmallHeaderOpacityAnimationEndPositionY - SmallHeaderOpacityAnimationStartPositionY);
            }

            //1 at 150 (end of animation) -> 0 at 6 (start of animation)
            var topRoundedCornersAnimationPercentage = (scrollY - ScrollAnimationOffset) / (ScrollAnimationEndPositionY - ScrollAnimationOffset);
            // At y = 78 the percentage is 0.5, so half of the default margin moves from
            // RootContainer's margin into MainGridView's padding. The sum of margin and padding
            // stays equal to the default margin.
            var inverseTopRoundedCornersAnimationPercentage = 1 - topRoundedCornersAnimationPercentage;
            RootContainer.Margin = new Thickness(0, _defaultPageTopMargin * inverseTopRoundedCornersAnimationPercentage, 0, 0);
            MainGridView.Padding = new Thickness(0, _defaultPageTopMargin * topRoundedCornersAnimationPercentage, 0, 0);
        }

        private void ResetToSmallHeader()
        {
            // Sets the final small-header state directly, so a fast scroll that skips the
            // interpolation band still ends fully switched.
            CustomisationComponent.SetProductHeaderOpacity(0);
            SmallHeader.Opacity = 1;
            SmallHeader.IsVisible = true;
        }

        private void ResetToBigHeader()
        {
            // Restores each header, margin and padding value that AnimateScrollState changes.
            RootContainer.Margin = new Thickness(0, _defaultPageTopMargin, 0, 0);
            MainGridView.Padding = new Thickness();
            CloseButtonContainer.Opacity = 1;
            CustomisationComponent.SetProductHeaderOpacity(1);
            SmallHeader.Opacity = 0;
            SmallHeader.IsVisible = false;
        }

        /// <summary>
        /// Repeated calls are ignored once _isDisposed is set, so the subscriptions are released
        /// only once.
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
        /// <summary>
        /// Ends both subscriptions, so no further product or scroll events reach this popup.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }
    }
}
