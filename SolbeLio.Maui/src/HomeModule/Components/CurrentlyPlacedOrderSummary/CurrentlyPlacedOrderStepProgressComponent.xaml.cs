/*
 * Holds one nullable placed-order value as a bindable property, so the view's XAML layout can bind
 * to it.
 */
using SolbeLio.Maui.CoreModule.Components.BaseComponents;
using SolbeLio.CoreModule.Resources;
using SolbeLio.Maui.HomeModule.Converters;
using NORRATEC.Mvvm.Maui.Extensions;

namespace SolbeLio.Maui.HomeModule.Components.CurrentlyPlacedOrderSummary;

public partial class CurrentlyPlacedOrderStepProgressComponent :
    ContentView
{
    /// <summary>
    /// Defaults to null and binds one way, so the order flows in from the binding source but is
    /// never written back.
    /// </summary>
    public static readonly BindableProperty CurrentlyPlacedOrderProperty =
        BindablePropertyExtensions.CreateBindableProperty<CurrentlyPlacedOrderStepProgressComponent, SolbeLio.CoreModule.Models.CurrentlyPlacedOrder?>(
            view => view.CurrentlyPlacedOrder,
            null,
            BindingMode.OneWay);

    public CurrentlyPlacedOrderStepProgressComponent()
    {
        // Builds the XAML-defined children, which must exist before any binding to them takes
        // effect.
        InitializeComponent();
    }

    public SolbeLio.CoreModule.Models.CurrentlyPlacedOrder? CurrentlyPlacedOrder
    {
        // Reads the value stored in the bindable property, so values set by bindings are seen
        // here.
        get => (SolbeLio.CoreModule.Models.CurrentlyPlacedOrder?)this.GetValue(
            CurrentlyPlacedOrderProperty);
        set => this.SetValue(CurrentlyPlacedOrderProperty, value);
    }
}
