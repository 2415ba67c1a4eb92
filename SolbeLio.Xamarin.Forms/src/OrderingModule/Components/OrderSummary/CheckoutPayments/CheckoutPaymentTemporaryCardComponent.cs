/*
 * A XAML-backed view that takes a temporary credit card through a bindable property, so a parent
 * page can bind a card into it; the constructor loads the view's XAML layout.
 */
using NORRATEC.Mvvm.Xamarin.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SolbeLio.CoreModule.Models.PaymentMethods;
using SolbeLio.Xamarin.Forms.CoreModule.Converters;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;
using SolbeLio.CoreModule.Resources;
namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.OrderSummary.CheckoutPayments
{
    public partial class CheckoutPaymentTemporaryCardComponent : global::Xamarin.Forms.ContentView
    {
        /// <summary>
        /// The name matches the CLR wrapper below, the default is the card type's default value,
        /// and OneWay mode sends values only from the binding source into this view; no change
        /// callback is registered.
        /// </summary>
        public static readonly global::Xamarin.Forms.BindableProperty TemporaryCreditCardProperty = BindablePropertyExtensions.CreateBindableProperty<SolbeLio.Xamarin.Forms.OrderingModule.Components.OrderSummary.CheckoutPayments.CheckoutPaymentTemporaryCardComponent, SolbeLio.CoreModule.Models.PaymentMethods.SolbeLioTemporaryCreditCard>("TemporaryCreditCard", default(SolbeLio.CoreModule.Models.PaymentMethods.SolbeLioTemporaryCreditCard), defaultBindingMode: BindingMode.OneWay, propertyChanged: default);

        public SolbeLio.CoreModule.Models.PaymentMethods.SolbeLioTemporaryCreditCard TemporaryCreditCard
        {
            get
            {
                // Returns the registered default until a value is set or bound.
                return ((SolbeLio.CoreModule.Models.PaymentMethods.SolbeLioTemporaryCreditCard)GetValue(TemporaryCreditCardProperty));
            }
            set
            {
                SetValue(TemporaryCreditCardProperty, value);
            }
        }

        public CheckoutPaymentTemporaryCardComponent()
        {
            // Must run before any element named in the XAML is used.
            InitializeComponent();
        }
    }
}
