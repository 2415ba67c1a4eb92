/*
 * A content view that loads its layout from XAML and exposes a bindable HasAppeared flag, which
 * defaults to false and binds one-way.
 */
using CommunityToolkit.Maui;
using NORRATEC.Mvvm.Maui.Extensions;
using System.Linq.Expressions;

namespace SolbeLio.Maui.OrderingModule.Components.OrderConfig;

public sealed partial class LocationConfigComponent : ContentView
{
    public static readonly BindableProperty HasAppearedProperty =
        BindablePropertyExtensions.CreateBindableProperty<LocationConfigComponent, bool>(
            (view => view.HasAppeared),
            false,
            BindingMode.OneWay);

    public bool HasAppeared
    {
        // Reads the bindable store, so bound values show here.
        get => (bool)GetValue(HasAppearedProperty);
        set => SetValue(HasAppearedProperty, value);
    }
   
    public LocationConfigComponent()
    {
        // Builds the XAML-declared children.
        InitializeComponent();
    }
}
