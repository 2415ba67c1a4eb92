/*
 * Code-behind for a Xamarin.Forms content view whose layout is declared in its XAML; the class
 * adds no behaviour of its own.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.CoreModule.Resources;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;
using Xamarin.Forms.PancakeView;
using SolbeLio.OrderingModule.ViewModels;
using SolbeLio.CoreModule.Models.PaymentMethods;
using SolbeLio.Xamarin.Forms.OrderingModule.Components.OrderSummary.CheckoutPayments;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Popups.OrderSummaryPopupComponents
{
    public partial class CheckoutPaymentsComponent : ContentView
    {
        public CheckoutPaymentsComponent()
        {
            // Builds the elements declared in the XAML; named elements stay null until this runs,
            // so code using them must follow it.
            InitializeComponent();
        }
    }
}
