/*
 * Backs a tipping-option tile whose XAML binds to the option, a toggle command with its parameter,
 * and a flag for hiding percentage values. Each value sits in a bindable property, so the host
 * page sets them through bindings and the CLR wrappers only read and write the property store.
 */
using NORRATEC.Mvvm.Maui.Extensions;
using System.Windows.Input;
using SolbeLio.OrderingModule.Models;

namespace SolbeLio.Maui.OrderingModule.Components.Tips;

public partial class TipTile : ContentView
{
    public SolbeLioTippingOption TippingOption
    {
        get => (SolbeLioTippingOption)GetValue(TippingOptionProperty);
        set => SetValue(TippingOptionProperty, value);
    }

    public ICommand ToggleTippingOptionCommand
    {
        get => (ICommand)GetValue(ToggleTippingOptionCommandProperty);
        set => SetValue(ToggleTippingOptionCommandProperty, value);
    }

    /// <summary>
    /// Typed as object, so the host can bind any value as the argument for the toggle command.
    /// </summary>
    public object ToggleTippingOptionCommandParameter
    {
        get => GetValue(ToggleTippingOptionCommandParameterProperty);
        set => SetValue(ToggleTippingOptionCommandParameterProperty, value);
    }

    /// <summary>
    /// Reads false unless set, because the property is registered with false as its default, which
    /// keeps the cast to bool from meeting null.
    /// </summary>
    public bool HidePercentageValues
    {
        get => (bool)GetValue(HidePercentageValuesProperty);
        set => SetValue(HidePercentageValuesProperty, value);
    }

    /// <summary>
    /// Registered through a lambda that selects the wrapper property instead of nameof, with a null
    /// default and two-way binding.
    /// </summary>
    public static readonly BindableProperty TippingOptionProperty = BindablePropertyExtensions.CreateBindableProperty<TipTile, SolbeLioTippingOption>(view => view.TippingOption, null, BindingMode.TwoWay);
    public static readonly BindableProperty ToggleTippingOptionCommandProperty = BindablePropertyExtensions.CreateBindableProperty<TipTile, ICommand>(view => view.ToggleTippingOptionCommand, null, BindingMode.TwoWay);
    public static readonly BindableProperty ToggleTippingOptionCommandParameterProperty = BindablePropertyExtensions.CreateBindableProperty<TipTile, object>(view => view.ToggleTippingOptionCommandParameter, null, BindingMode.TwoWay);
    public static readonly BindableProperty HidePercentageValuesProperty = BindablePropertyExtensions.CreateBindableProperty<TipTile, bool>(view => view.HidePercentageValues, false, BindingMode.TwoWay);
    public TipTile()
    {
        InitializeComponent();
    }

}
