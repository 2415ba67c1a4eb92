/*
 * A reusable MAUI content view that receives a guest data view model through a bindable property,
 * so a parent page can bind one in, and loads its XAML layout when constructed.
 */
using NORRATEC.Mvvm.Maui.Extensions;
using Microsoft.Maui.Controls;
using SolbeLio.OrderingModule.ViewModels.ComponentViewModels;

namespace SolbeLio.Maui.CoreModule.Components;

public partial class GuestDataComponent : ContentView
{
    #region DependencyProperties

    /// <summary>
    /// Null by default; one-way binding pushes values from the source into this view only.
    /// </summary>
    public static readonly BindableProperty GuestDataComponentViewModelProperty = BindablePropertyExtensions.CreateBindableProperty<GuestDataComponent, GuestDataComponentViewModel>(view => view.GuestDataComponentViewModel, null, BindingMode.OneWay);

    #endregion

    #region Properties

    /// <summary>
    /// Wraps GetValue and SetValue so direct assignments and bindings share one stored value.
    /// </summary>
    public GuestDataComponentViewModel GuestDataComponentViewModel
    {
        get => (GuestDataComponentViewModel)GetValue(GuestDataComponentViewModelProperty);
        set => SetValue(GuestDataComponentViewModelProperty, value);
    }

    #endregion

    public GuestDataComponent()
    {
        InitializeComponent();
    }
}
