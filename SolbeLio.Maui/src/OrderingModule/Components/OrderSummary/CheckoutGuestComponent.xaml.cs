/*
 * Hosts a guest data view model through one bindable property, so a parent view can pass the model
 * in by binding. The constructor only loads the XAML layout.
 */
using NORRATEC.Mvvm.Maui.Extensions;
using SolbeLio.OrderingModule.ViewModels.ComponentViewModels;

namespace SolbeLio.Maui.OrderingModule.Components.OrderSummary;

public partial class CheckoutGuestComponent
{
    /// <summary>
    /// Registered from a property expression, with an explicit null default.
    /// </summary>
    public static readonly BindableProperty GuestDataComponentViewModelProperty = BindablePropertyExtensions
        .CreateBindableProperty<CheckoutGuestComponent, GuestDataComponentViewModel?>(
            view => view.GuestDataComponentViewModel, null
        );

    public GuestDataComponentViewModel? GuestDataComponentViewModel
    {
        get => (GuestDataComponentViewModel)GetValue(GuestDataComponentViewModelProperty);
        set => SetValue(GuestDataComponentViewModelProperty, value);
    }

    public CheckoutGuestComponent()
    {
        InitializeComponent();
    }
}
