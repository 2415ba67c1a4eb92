/*
 * Exposes a credit card as a bindable property on a view whose layout comes from XAML loaded in
 * the constructor.
 */
using NORRATEC.Mvvm.Xamarin.Extensions;
using SolbeLio.CoreModule.Models.PaymentMethods;
using SolbeLio.CoreModule.Resources;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.OrderSummary.CheckoutPayments
{
	public partial class CheckoutPaymentCreditCardComponent : ContentView
	{
		/// <summary>
		/// Registered as CreditCard with a null default and one-way binding.
		/// </summary>
		public static readonly BindableProperty CreditCardProperty = BindablePropertyExtensions.CreateBindableProperty<CheckoutPaymentCreditCardComponent, SolbeLioCreditCard>("CreditCard", null, BindingMode.OneWay);
		public SolbeLioCreditCard CreditCard
		{
			// Reads the bindable store, not a field, so bound values show here.
			get => (SolbeLioCreditCard)GetValue(CreditCardProperty);
			set => SetValue(CreditCardProperty, value);
		}

		public CheckoutPaymentCreditCardComponent()
		{
			// Loads the XAML layout.
			InitializeComponent();
		}
	}
}
