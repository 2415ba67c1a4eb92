/*
 * Code-behind for a XAML component that takes a credit card from its binding context through a
 * one-way bindable property for its markup to show.
 */
using System.CodeDom.Compiler;
using NORRATEC.Mvvm.Maui.Extensions;
using SolbeLio.CoreModule.Models.PaymentMethods;
using SolbeLio.CoreModule.Resources;
using SolbeLio.Maui.CommonModule.Components;
using SolbeLio.Maui.CoreModule.Converters;
using SolbeLio.Maui.CoreModule.Toolbox;

namespace SolbeLio.Maui.OrderingModule.Components.OrderSummary.CheckoutPayments;

public partial class CheckoutPaymentCreditCardComponent
{
	/// <summary>
	/// Defaults to null and binds one way, so the card flows from the source into the component,
	/// never back.
	/// </summary>
	public static readonly BindableProperty CreditCardProperty = BindablePropertyExtensions.CreateBindableProperty<CheckoutPaymentCreditCardComponent, SolbeLioCreditCard>(nameof(CreditCard), null, BindingMode.OneWay);

	public CheckoutPaymentCreditCardComponent()
	{
		InitializeComponent();
	}

	public SolbeLioCreditCard CreditCard
	{
		// Returns null until a card is bound or set.
		get => (SolbeLioCreditCard)GetValue(CreditCardProperty);
		set => SetValue(CreditCardProperty, value);
	}
}
