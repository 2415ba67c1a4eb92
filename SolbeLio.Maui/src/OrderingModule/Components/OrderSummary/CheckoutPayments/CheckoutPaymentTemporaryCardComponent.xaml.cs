/*
 * A checkout view holding a nullable temporary credit card in a bindable property, for its XAML
 * markup to bind to.
 */
using NORRATEC.Mvvm.Maui.Extensions;
using SolbeLio.CoreModule.Models.PaymentMethods;
using SolbeLio.CoreModule.Resources;

namespace SolbeLio.Maui.OrderingModule.Components.OrderSummary.CheckoutPayments;

public partial class CheckoutPaymentTemporaryCardComponent : ContentView
{
    /// <summary>
    /// The default is null, and one-way mode means values flow from the binding source into the
    /// view, never back.
    /// </summary>
    public static readonly BindableProperty TemporaryCreditCardProperty = BindablePropertyExtensions.CreateBindableProperty<CheckoutPaymentTemporaryCardComponent, SolbeLioTemporaryCreditCard?>("TemporaryCreditCard", null, BindingMode.OneWay);

    public SolbeLioTemporaryCreditCard? TemporaryCreditCard
    {
        get => (SolbeLioTemporaryCreditCard?)GetValue(TemporaryCreditCardProperty);
        set => SetValue(TemporaryCreditCardProperty, value);
    }

    public CheckoutPaymentTemporaryCardComponent()
    {
        // Loads the paired XAML markup, which builds the view's child elements.
        InitializeComponent();
    }

}
