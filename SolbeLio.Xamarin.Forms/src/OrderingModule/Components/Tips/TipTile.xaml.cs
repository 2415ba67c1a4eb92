/*
 * Defines a reusable tip tile view whose layout comes from its paired XAML file and whose data
 * comes in through bindable properties: the tipping option to show, a command and parameter for
 * toggling it, and a flag for hiding percentage values.
 */
using System.Windows.Input;
using SolbeLio.OrderingModule.Models;
using SolbeLio.Xamarin.Forms.CoreModule.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.Tips;

public partial class TipTile : ContentView
{
    /// <summary>
    /// Each lambda selects the CLR property that wraps the field, which ties the bindable name to
    /// that wrapper.
    /// </summary>
    public static readonly BindableProperty TippingOptionProperty =
        NORRATEC.Mvvm.Xamarin.Extensions.BindablePropertyExtensions.CreateBindableProperty<TipTile, SolbeLioTippingOption>(view => view.TippingOption);

    public static readonly BindableProperty ToggleTippingOptionCommandProperty =
        NORRATEC.Mvvm.Xamarin.Extensions.BindablePropertyExtensions.CreateBindableProperty<TipTile, ICommand>(view => view.ToggleTippingOptionCommand);

    public static readonly BindableProperty ToggleTippingOptionCommandParameterProperty =
        NORRATEC.Mvvm.Xamarin.Extensions.BindablePropertyExtensions.CreateBindableProperty<TipTile, object>(view => view.ToggleTippingOptionCommandParameter);

    public static readonly BindableProperty HidePercentageValuesProperty =
        NORRATEC.Mvvm.Xamarin.Extensions.BindablePropertyExtensions.CreateBindableProperty<TipTile, bool>(view => view.HidePercentageValues);

    public TipTile()
    {
        // Builds the view tree declared in the XAML file.
        InitializeComponent();
    }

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

    public object ToggleTippingOptionCommandParameter
    {
        // Stored as object without a cast, so any bound value reaches the command unchanged.
        get => GetValue(ToggleTippingOptionCommandParameterProperty);
        set => SetValue(ToggleTippingOptionCommandParameterProperty, value);
    }

    public bool HidePercentageValues
    {
        get => (bool)GetValue(HidePercentageValuesProperty);
        set => SetValue(HidePercentageValuesProperty, value);
    }

    /// <summary>
    /// Plain get-only property evaluated once per tile at construction, so bindings cannot change
    /// it later.
    /// </summary>
    public DashPattern BorderDashPattern { get; } = PancakeBorderDashHelper.GetDashPattern(2);
}
