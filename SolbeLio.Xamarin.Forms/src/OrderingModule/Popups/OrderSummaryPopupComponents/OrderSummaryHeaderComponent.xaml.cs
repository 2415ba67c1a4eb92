// <summary>
// Represents the HeaderComponent UI.
// </summary>

using System;
using SolbeLio.OrderingModule.Enums;
using SolbeLio.Xamarin.Forms.OrderingModule.EventArguments;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Popups.OrderSummaryPopupComponents
{
    [XamlFilePath("OrderingModule/Popups/OrderSummaryPopupComponents/OrderSummaryHeaderComponent.xaml")]
    public partial class OrderSummaryHeaderComponent : ContentView
    {
        #region Fields
        private double _defaultCartViewHeaderHeight;
        private bool _isLargeHeaderDisplayed = true;
        #endregion

        #region Events
        /// <summary>
        /// Event fires when the cart view header in the header component is resized.
        /// </summary>
        public event EventHandler<SizeChangedEventArgs> CartViewHeaderSizeChanged;

        /// <summary>
        /// Event fires when the checkout view header in the header component is resized.
        /// </summary>
        public event EventHandler<SizeChangedEventArgs> CheckoutViewHeaderSizeChanged;
        #endregion

        /// <summary>
        /// Default constructor
        /// </summary>
        public OrderSummaryHeaderComponent()
        {
            InitializeComponent();
        }

        protected override void OnParentSet()
        {
            base.OnParentSet();

            // The default cart header height is captured only once, on the first nonzero size.
            // Later changes keep the original maximum for the scroll collapse.
            HeaderContentWithCartButtons.SizeChanged += OnHeaderContentSizeChanged;
            CheckoutViewHeader.SizeChanged += OnCheckoutViewHeaderSizeChanged;
        }

        /// <summary>
        /// Transitions the header elements when the cart page scrolls.
        /// </summary>
        /// <param name="scrollY">The y-axis value of the scroll view.</param>
        /// <param name="scrollRange">The maximum height available for the scroll view.</param>
        public void CartScrollViewTransition(double scrollY, double scrollRange)
        {
            // Includes the label's vertical margin, because the compact header must hold the
            // label's whole margin box.
            double smallHeaderHeight = CartViewSmallHeaderContent.Height + CartViewSmallHeaderContent.Margin.VerticalThickness;

            // Distance the header shrinks before it reaches its compact size. For example, a
            // default height of 120 and a small header of 40 give 80.
            double distanceFromSmallHeader = _defaultCartViewHeaderHeight - smallHeaderHeight;

            // Animates only when scrolled down and the content can scroll at least that far.
            // Otherwise the header stays at full height, so short content never leaves it half
            // collapsed.
            if (scrollY > 0 && scrollRange >= distanceFromSmallHeader)
            {
                // Fraction of the collapse distance scrolled. With the numbers above, scrollY 40
                // gives 0.5.
                double percentageScrolled = scrollY / distanceFromSmallHeader;

                // The fifth-power easing keeps both layers nearly transparent mid-scroll. At 0.5
                // each opacity is 0.5^5 = 0.03125, so the large and small content never show
                // strongly at once.
                CartViewLargeHeaderContent.Opacity = EaseInQuint(1 - percentageScrolled);
                CartViewSmallHeaderContent.Opacity = EaseInQuint(percentageScrolled);

                // Height follows the scroll one-to-one but is clamped at the small header height.
                // At scrollY 40 it is 80; at scrollY 100 it stays at 40.
                if (_defaultCartViewHeaderHeight - scrollY >= smallHeaderHeight)
                {
                    CartViewHeader.HeightRequest = _defaultCartViewHeaderHeight - scrollY;
                }
                else
                {
                    CartViewHeader.HeightRequest = smallHeaderHeight;
                }
            }
            else
            {
                // Resets to the full layout at the top, or when the content is too short to
                // collapse.
                CartViewHeader.HeightRequest = _defaultCartViewHeaderHeight;
                CartViewLargeHeaderContent.Opacity = 1;
                CartViewSmallHeaderContent.Opacity = 0;
            }
        }

        /// <summary>
        /// Transitions the header elements when the checkout page scrolls.
        /// </summary>
        /// <param name="scrollY">The y-axis value of the scroll view.</param>
        /// <param name="scrollRange">The maximum height available for the scroll view.</param>
        public void CheckoutScrollViewTransition(double scrollY, double scrollRange)
        {
            if (scrollY <= 0)
            {
                // Changes only on a switch between large and small. Repeated scroll events in the
                // same state skip the layout churn of reassigning margins.
                if (_isLargeHeaderDisplayed) return;

                // These values restore the XAML defaults of the large checkout layout.
                CheckoutViewHeader.Margin = new Thickness(25, 12, 0, 17);
                CheckoutViewSmallHeaderChevron.Margin = new Thickness(0, 28, 0, 0);
                CheckoutViewSmallHeaderLabel.Margin = new Thickness(0, 28, 0, 0);
                CheckoutViewHeaderClose.Padding = new Thickness(25, 13);
                CheckoutViewHeaderClose.VerticalOptions = LayoutOptions.Start;
                _isLargeHeaderDisplayed = true;
            }
            else
            {
                if (!_isLargeHeaderDisplayed) return;

                // In the compact layout the chevron and title drop their top offset, and the close
                // button centres vertically.
                CheckoutViewHeaderClose.Padding = new Thickness(25, 0);
                CheckoutViewSmallHeaderChevron.Margin = new Thickness(0);
                CheckoutViewSmallHeaderLabel.Margin = new Thickness(0);
                CheckoutViewHeader.Margin = new Thickness(25, 22, 0, 22);
                CheckoutViewHeaderClose.VerticalOptions = LayoutOptions.Center;
                _isLargeHeaderDisplayed = false;
            }
        }

        /// <summary>
        /// Gets the animation for when the header view changes from a cart view to a checkout view or from a checkout view to a cart view.
        /// </summary>
        /// <param name="state">The cart popup state.</param>
        /// <returns>Returns the change view animation.</returns>
        /// <exception cref="ArgumentOutOfRangeException">Thrown when the state is neither cart nor checkout.</exception>
        public Animation GetChangeViewAnimation(OrderSummaryPopupState state)
        {
            switch (state)
            {
                case OrderSummaryPopupState.Cart:
                    // Made visible before the animation runs so the cart header can fade in. The
                    // checkout header is hidden only when the fade-in finishes.
                    CartViewHeader.IsVisible = true;

                    // The first half fades the old header out; the second half grows the cart
                    // header from the checkout height and fades it in.
                    var cartViewAnimation = new Animation();

                    // Transition checkout header out.
                    cartViewAnimation.Add(0, 0.5, new Animation(v => CheckoutViewHeader.Opacity = v, CheckoutViewHeader.Opacity, 0));

                    // Transition cart header to higher height based off new height of checkout header
                    cartViewAnimation.Add(0.5, 1, new Animation(v => CartViewHeader.HeightRequest = v, CheckoutViewHeader.Height, _defaultCartViewHeaderHeight));

                    // Transition cart header in.
                    cartViewAnimation.Add(0.5, 1, new Animation(v => CartViewHeader.Opacity = v, CartViewHeader.Opacity, 1, null, () => CheckoutViewHeader.IsVisible = false));

                    // Transition cart header buttons in.
                    cartViewAnimation.Add(0.5, 1, new Animation(v => CartButtons.Opacity = v, CartButtons.Opacity, 1, Easing.SinOut));
                    cartViewAnimation.Add(0.5, 1, new Animation(v => CartButtons.TranslationX = v, CartButtons.TranslationX, 0, Easing.SinOut));

                    return cartViewAnimation;
                case OrderSummaryPopupState.Checkout:
                    // Shown first so it can fade in during the second half. The cart header is
                    // hidden after its height reaches the checkout height.
                    CheckoutViewHeader.IsVisible = true;

                    var checkoutViewAnimation = new Animation();

                    // Transition cart header out.
                    checkoutViewAnimation.Add(0, 0.5, new Animation(v => CartViewHeader.Opacity = v, CartViewHeader.Opacity, 0));

                    // Transition cart header to match checkout header height.
                    checkoutViewAnimation.Add(0, 0.5, new Animation(v => CartViewHeader.HeightRequest = v, CartViewHeader.Height, CheckoutViewHeader.Height, null, () => CartViewHeader.IsVisible = false));

                    // Transition cart header buttons out.
                    checkoutViewAnimation.Add(0, 0.5, new Animation(v => CartButtons.Opacity = v, CartButtons.Opacity, 0, Easing.SinOut));
                    // Buttons slide 50 left while fading. The cart transition slides them back to
                    // 0.
                    checkoutViewAnimation.Add(0, 0.5, new Animation(v => CartButtons.TranslationX = v, CartButtons.TranslationX, -50, Easing.SinOut));

                    // Transition checkout header in.
                    checkoutViewAnimation.Add(0.5, 1, new Animation(v => CheckoutViewHeader.Opacity = v, CheckoutViewHeader.Opacity, 1));

                    return checkoutViewAnimation;
                default:
                    // Only the Cart and Checkout states have a transition.
                    throw new ArgumentOutOfRangeException(nameof(state), $"{state} is not supported.");
            }
        }

        #region Private Methods
        private void OnCheckoutViewHeaderSizeChanged(object sender, EventArgs e)
        {
            // Ignores size events before layout has given the grid a real height.
            if (sender is Grid { Height: > 0 })
            {
                CheckoutViewHeaderSizeChanged?.Invoke(this, new SizeChangedEventArgs(CheckoutViewHeader.Width, CheckoutViewHeader.Height));
            }
        }

        private void OnHeaderContentSizeChanged(object sender, EventArgs e)
        {
            // Skips zero-height layout passes so the default height is not captured as 0.
            if (!(((StackLayout)sender).Height > 0)) return;

            // Sets the max height once the view fully loads.
            _defaultCartViewHeaderHeight = _defaultCartViewHeaderHeight > 0 ? _defaultCartViewHeaderHeight : CartViewHeader.Height;

            // The reported height covers the header, its margin and the cart buttons below it, so
            // the container can size around the whole cart header.
            CartViewHeaderSizeChanged?.Invoke(this, new SizeChangedEventArgs(CartViewHeader.Width, CartViewHeader.Height + CartButtons.Height + CartViewHeader.Margin.VerticalThickness));
        }

        private static double EaseInQuint(double value)
        {
            return Math.Pow(value, 5);
        }
        #endregion
    }
}
