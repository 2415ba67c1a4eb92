/*
 * Code-behind for a content view whose layout lives entirely in its XAML markup and which adds no
 * behavior of its own.
 */
using Microsoft.Maui.Controls;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.CoreModule.Resources;
using SolbeLio.Maui.CoreModule.Components;
using Microsoft.Maui.Layouts;


namespace SolbeLio.Maui.OrderingModule.Components.OrderSummary.CheckoutPayments;

public partial class BankTransferComponent : ContentView
{
    public BankTransferComponent()
    {
        // Builds the controls declared in the paired XAML; any x:Name fields stay null until this
        // call runs.
        InitializeComponent();
    }
}
