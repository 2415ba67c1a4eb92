/*
 * Code-behind for a XAML-defined content view with no logic beyond the generated markup loading in
 * its constructor.
 */
using Microsoft.Maui.Controls;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.CoreModule.Resources;
using SolbeLio.Maui.CoreModule.Components;
using Microsoft.Maui.Layouts;


namespace SolbeLio.Maui.OrderingModule.Components.OrderSummary.CheckoutPayments;

public partial class CheckoutPaymentAccountChargeComponent : ContentView
{
    public CheckoutPaymentAccountChargeComponent()
    {
        // Generated from the paired XAML, this creates the view's child elements and must run
        // before any named element is touched.
        InitializeComponent();
    }
}
