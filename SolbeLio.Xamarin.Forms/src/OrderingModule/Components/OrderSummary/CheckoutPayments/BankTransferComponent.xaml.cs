/*
 * Code-behind for a Xamarin.Forms content view whose layout comes entirely from its XAML, compiled
 * at build time; the code adds no behavior.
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
    public partial class BankTransferComponent : ContentView
    {
        public BankTransferComponent()
        {
            // Builds the controls declared in the XAML; without this call the view shows nothing.
            InitializeComponent();
        }
    }
}
