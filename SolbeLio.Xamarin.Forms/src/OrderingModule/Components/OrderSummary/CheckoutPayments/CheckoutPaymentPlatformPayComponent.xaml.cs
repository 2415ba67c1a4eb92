/*
 * Code-behind that builds its XAML-defined view, with the markup compiled at build time.
 */
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.OrderSummary.CheckoutPayments
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CheckoutPaymentPlatformPayComponent
    {
        public CheckoutPaymentPlatformPayComponent()
        {
            // Creates the child elements declared in the XAML; they do not exist before this call.
            InitializeComponent();
        }
    }
}
