/*
 * Code-behind for a Xamarin.Forms content view compiled from XAML; its only code is a constructor
 * that loads that markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using NORRATEC.Mvvm.Xamarin.MarkupExtensions;
using SolbeLio.CoreModule.Resources;
using SolbeLio.CoreModule.Toolbox;
using XamarinStyles = SolbeLio.Xamarin.Forms.CoreModule.Toolbox.Styles;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.OrderSummary.CheckoutPayments
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CheckoutPaymentAccountChargeComponent : ContentView
    {
        public CheckoutPaymentAccountChargeComponent()
        {
            // Creates the controls declared in the paired XAML file; skipping it leaves the view
            // empty.
            InitializeComponent();
        }
    }
}
