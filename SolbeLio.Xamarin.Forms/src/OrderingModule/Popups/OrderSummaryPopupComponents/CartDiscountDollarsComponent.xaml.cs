/*
 * Code-behind for a XAML-defined content view whose markup is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Popups.OrderSummaryPopupComponents
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CartDiscountDollarsComponent : ContentView
    {
        public CartDiscountDollarsComponent()
        {
            // Builds the views declared in the paired XAML; named elements stay null before this
            // call.
            InitializeComponent();
        }
    }
}
