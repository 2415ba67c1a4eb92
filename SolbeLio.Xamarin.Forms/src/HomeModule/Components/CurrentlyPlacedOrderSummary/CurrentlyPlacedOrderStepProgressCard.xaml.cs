/*
 * Code-behind for a card that shows one placed order and offers a details command, both exposed as
 * one-way bindable properties whose CLR wrappers read and write the bindable property store.
 */
using System.Windows.Input;
using NORRATEC.Mvvm.Xamarin.Extensions;
using SolbeLio.CoreModule.Models;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.HomeModule.Components.CurrentlyPlacedOrderSummary;

public partial class CurrentlyPlacedOrderStepProgressCard
{
    /// <summary>
    /// Defaults to null, so the card has no order until a binding or setter supplies one; OneWay
    /// sends changes only from the source to the card.
    /// </summary>
    public static readonly BindableProperty CurrentlyPlacedOrderProperty = BindablePropertyExtensions.CreateBindableProperty<CurrentlyPlacedOrderStepProgressCard, CurrentlyPlacedOrder>(view => view.CurrentlyPlacedOrder, null, BindingMode.OneWay);
    public static readonly BindableProperty DetailsCommandProperty = BindablePropertyExtensions.CreateBindableProperty<CurrentlyPlacedOrderStepProgressCard, ICommand>(view => view.DetailsCommand, null, BindingMode.OneWay);

    public CurrentlyPlacedOrder CurrentlyPlacedOrder
    {
        // Returns null while the property is unset.
        get => (CurrentlyPlacedOrder)GetValue(CurrentlyPlacedOrderProperty);
        set => SetValue(CurrentlyPlacedOrderProperty, value);
    }

    public ICommand DetailsCommand
    {
        get => (ICommand)GetValue(DetailsCommandProperty);
        set => SetValue(DetailsCommandProperty, value);
    }

    public CurrentlyPlacedOrderStepProgressCard()
    {
        // Builds the elements declared in the paired XAML, which must happen before they are used.
        InitializeComponent();
    }
}
