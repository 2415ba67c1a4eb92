/*
 * Code-behind for a XAML-defined content view; the constructor builds its visual tree from
 * compiled markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.OrderSummary.CheckoutPayments
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PayPalComponent : ContentView
    {
        public PayPalComponent()
        {
            // Loads the compiled XAML; without this call the view shows nothing.
            InitializeComponent();
        }
    }
}
