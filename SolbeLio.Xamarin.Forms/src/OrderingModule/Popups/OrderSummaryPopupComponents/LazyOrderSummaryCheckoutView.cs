/*
 * Defers building the order summary checkout view until LoadViewAsync runs, then passes it the
 * stored Header and forwards padding and scroll calls to it.
 */
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.UI.Views;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Popups.OrderSummaryPopupComponents
{
    public class LazyOrderSummaryCheckoutView : LazyView<OrderSummaryCheckoutView>
    {
        private OrderSummaryCheckoutView OrderSummaryCheckoutView => Content as OrderSummaryCheckoutView;

        public OrderSummaryHeaderComponent Header { get; set; }

        public override async ValueTask LoadViewAsync()
        {
            await base.LoadViewAsync();

            // Header is copied once, after the base call creates Content, so setting Header later
            // does not reach the loaded view.
            OrderSummaryCheckoutView.Header = Header;
        }

        public void SetTopPadding(double topPadding)
        {
            OrderSummaryCheckoutView.SetTopPadding(topPadding);
        }

        public void SetBottomPadding(double bottom)
        {
            OrderSummaryCheckoutView.SetBottomPadding(bottom);
        }

        public async Task TryScrollToStartAsync()
        {
            // Scrolling is skipped while the content has not been created yet.
            if (IsLoaded)
                await OrderSummaryCheckoutView.ScrollToStartAsync();
        }
    }
}
