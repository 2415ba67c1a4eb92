/*
 * Exposes a command and its parameter as bindable properties of a view, so a parent can supply
 * both through bindings; the view's layout comes from the XAML that the constructor loads.
 */
using System.Windows.Input;
using NORRATEC.Mvvm.Maui.Extensions;

namespace SolbeLio.Maui.ProfileModule.Components;

public partial class NoPastOrdersComponent : ContentView
{
    public static readonly BindableProperty StartOrderCommandProperty = BindablePropertyExtensions.CreateBindableProperty<NoPastOrdersComponent, ICommand>(nameof(NoPastOrdersComponent.StartOrderCommand), null, BindingMode.OneWay);
    public ICommand StartOrderCommand
    {
        // Casts the stored value, so a stored value that is not an ICommand throws here.
        get => (ICommand)GetValue(StartOrderCommandProperty);
        set => SetValue(StartOrderCommandProperty, value);
    }

    public static readonly BindableProperty StartOrderCommandParameterProperty = BindablePropertyExtensions.CreateBindableProperty<NoPastOrdersComponent, object>(nameof(NoPastOrdersComponent.StartOrderCommandParameter), null, BindingMode.OneWay);
    public object StartOrderCommandParameter
    {
        // Typed as object, so any value is held and returned without a cast.
        get => GetValue(StartOrderCommandParameterProperty);
        set => SetValue(StartOrderCommandParameterProperty, value);
    }

    public NoPastOrdersComponent()
    {
        // Builds the XAML-defined children.
        InitializeComponent();
    }
}
