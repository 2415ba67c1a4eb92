/*
 * Shows the cart inside an order summary popup and drives the header's transition from the scroll
 * position. Once the view gets a parent it listens for scroll and content-size changes. Scroll
 * events pass the offset and the maximum scroll distance to the Header. When the content fits
 * without scrolling, the header is reset with (0, 0). Header must be assigned before these events
 * fire.
 */
using BusinessLogic.Core.Interfaces;
using NORRATEC.Extensions.Collections.Concurrent;
using System.Threading.Tasks;
using SolbeLio.OrderingModule.ViewModels;
using SolbeLio.Xamarin.Forms.OrderingModule.Components.OrderSummary;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Popups.OrderSummaryPopupComponents;

public partial class OrderSummaryCartView : ContentView
{
    /// <summary>
    /// Captures the original padding on the first SetTopPadding call, so repeated calls offset from
    /// it instead of piling up.
    /// </summary>
    private Thickness? _defaultScrollViewContentPadding;

    public OrderSummaryHeaderComponent Header { get; set; }

    public OrderSummaryCartView()
    {
        InitializeComponent();
    }

    public async Task TryScrollToStartAsync(bool animated = true)
    {
        if (CartScrollView.ScrollY > 0)
        {
            await CartScrollView.ScrollToAsync(0, 0, animated);
            await Task.Delay(100);
        }
    }

    public void SetTopPadding(double topPadding)
    {
        _defaultScrollViewContentPadding ??= ScrollViewContent.Padding;
        ScrollViewContent.Padding = new Thickness(
            _defaultScrollViewContentPadding.Value.Left,
            _defaultScrollViewContentPadding.Value.Top + topPadding,
            _defaultScrollViewContentPadding.Value.Right,
            _defaultScrollViewContentPadding.Value.Bottom);
    }

    public void SetBottomPadding(double bottomPadding)
    {
        CheckoutButton.AdditionalBottomPadding = bottomPadding;
    }

    protected override void OnParentSet()
    {
        base.OnParentSet();
        CartScrollView.Scrolled += OnCartScrollViewScrolled;
        ScrollViewContent.SizeChanged += OnScrollViewContentSizeChanged;
    }

    private void OnCartScrollViewScrolled(object sender, ScrolledEventArgs e)
    {
        // Example: content height 900 with 40 vertical padding in a 600-high scroll view gives
        // 260.
        var maxScrollY = ScrollViewContent.Height - ScrollViewContent.Padding.VerticalThickness - CartScrollView.Height;

        if (maxScrollY > 0)
        {
            Header.CartScrollViewTransition(e.ScrollY, maxScrollY);
        }
    }

    private void OnScrollViewContentSizeChanged(object sender, System.EventArgs e)
    {
        // Waits until both views are laid out, and leaves content that still overflows to the
        // scroll handler.
        if (Header.Height <= 0 ||
            CartScrollView.Height <= 0 ||
            ScrollViewContent.Height - ScrollViewContent.Padding.VerticalThickness - CartScrollView.Height > 0)
        {
            return;
        }

        Header.CartScrollViewTransition(0, 0);
    }
}
