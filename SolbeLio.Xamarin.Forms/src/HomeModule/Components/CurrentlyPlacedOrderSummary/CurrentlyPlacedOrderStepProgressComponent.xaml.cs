/*
 * A Xamarin.Forms view that takes a CurrentlyPlacedOrder through one bindable property so that its
 * XAML layout can bind to that order.
 */
using Xamarin.Forms;
using NORRATEC.Mvvm.Xamarin.Extensions;
using SolbeLio.CoreModule.Models;

namespace SolbeLio.Xamarin.Forms.HomeModule.Components.CurrentlyPlacedOrderSummary;

public partial class CurrentlyPlacedOrderStepProgressComponent : ContentView
{
    
    /// <summary>
    /// One-way binding: values flow from the binding source into the view and are not pushed back;
    /// the default is the type's default value.
    /// </summary>
    public static readonly BindableProperty CurrentlyPlacedOrderProperty = BindablePropertyExtensions.CreateBindableProperty<CurrentlyPlacedOrderStepProgressComponent, CurrentlyPlacedOrder>(
        (CurrentlyPlacedOrderStepProgressComponent view) => view.CurrentlyPlacedOrder,
        default(CurrentlyPlacedOrder),
        BindingMode.OneWay
    );

    /// <summary>
    /// Reads and writes go through GetValue and SetValue so that bindings on the property stay in
    /// step with this wrapper.
    /// </summary>
    public CurrentlyPlacedOrder CurrentlyPlacedOrder
    {
        get => (CurrentlyPlacedOrder) GetValue(CurrentlyPlacedOrderProperty);
        set => SetValue(CurrentlyPlacedOrderProperty, value);
    }
    
    public CurrentlyPlacedOrderStepProgressComponent()
    {
        // Loads the XAML markup; the child elements exist only after this call.
        InitializeComponent();
    }
}
