/*
 * Code-behind for a Xamarin.Forms content view whose layout is declared in paired XAML markup.
 */
namespace SolbeLio.Xamarin.Forms.OrderingModule.Popups.OrderSummaryPopupComponents
{
    public partial class OrderSummaryCartViewUpsells : global::Xamarin.Forms.ContentView
    {
        public OrderSummaryCartViewUpsells()
        {
            // Builds the XAML-declared children; they are unavailable until this runs.
            InitializeComponent();
        }
    }
}
