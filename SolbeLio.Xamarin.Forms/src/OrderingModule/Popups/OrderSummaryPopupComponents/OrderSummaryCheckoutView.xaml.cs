/*
 * Hosts the checkout content of the order summary popup in a scroll view, lets callers shift its
 * padding and reset its scroll, and passes the scroll position with its maximum to Header, which
 * must be assigned before the content is scrolled.
 */
using System.Threading.Tasks;
using SolbeLio.Xamarin.Forms.CoreModule.Components.Buttons;
using SolbeLio.Xamarin.Forms.OrderingModule.Components.OrderSummary;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Popups.OrderSummaryPopupComponents
{
    public partial class OrderSummaryCheckoutView : ContentView
    {
        /// <summary>
        /// Null until the first SetTopPadding call, then holds the padding the content had before
        /// any change.
        /// </summary>
        private Thickness? _defaultScrollViewContentPadding;


        public OrderSummaryHeaderComponent Header { get; set; }


        public OrderSummaryCheckoutView()
        {
            InitializeComponent();
        }


        public async Task ScrollToStartAsync()
        {
            if (CheckoutScrollView.ScrollY > 0)
            {
                await CheckoutScrollView.ScrollToAsync(0, 0, true);
                // Callers awaiting this resume 100 ms after the animated scroll completes, and
                // return immediately when already at the top.
                await Task.Delay(100);
            }
        }


        public void SetTopPadding(double topPadding)
        {
            // Captured only once, so padding never accumulates: with a default top of 16, calls
            // with 40 then 60 give 56 then 76.
            _defaultScrollViewContentPadding ??= ScrollViewContent.Padding;

            ScrollViewContent.Padding = new Thickness(
                _defaultScrollViewContentPadding.Value.Left,
                _defaultScrollViewContentPadding.Value.Top + topPadding,
                _defaultScrollViewContentPadding.Value.Right,
                _defaultScrollViewContentPadding.Value.Bottom);
        }


        public void SetBottomPadding(double bottomPadding)
        {
            ConfirmAndPayButton.AdditionalBottomPadding = bottomPadding;
            PlatformPayButton.SetAdditionalBottomPadding(bottomPadding);
        }


        protected override void OnParentSet()
        {
            base.OnParentSet();
            CheckoutScrollView.Scrolled += OnCartScrollViewScrolled;
        }


        private void OnCartScrollViewScrolled(object sender, ScrolledEventArgs e)
        {
            // Furthest possible scroll offset, measured without the content's vertical padding.
            double checkoutScrollViewMaxScrollY =
                ScrollViewContent.Height
                - ScrollViewContent.Padding.VerticalThickness
                - CheckoutScrollView.Height;

            // Zero or negative means the content fits, so Header gets no transition.
            if (checkoutScrollViewMaxScrollY > 0)
            {
                Header.CheckoutScrollViewTransition(e.ScrollY, checkoutScrollViewMaxScrollY);
            }
        }
    }
}
