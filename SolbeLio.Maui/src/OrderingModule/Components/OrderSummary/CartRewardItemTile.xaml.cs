/*
 * Exposes a cart item and two optional commands as bindable properties, so a containing view can
 * set them through data binding. Each CLR property only reads or writes its static
 * BindableProperty, so the value lives in the bindable object's property store.
 */
using System.Windows.Input;
using BusinessLogic.Core.Interfaces;
using NORRATEC.Mvvm.Maui.Extensions;

namespace SolbeLio.Maui.OrderingModule.Components.OrderSummary;

public partial class CartRewardItemTile
{
    /// <summary>
    /// Registered by property name alone, with no default value passed.
    /// </summary>
    public static readonly BindableProperty ItemProperty = BindablePropertyExtensions
        .CreateBindableProperty<CartRewardItemTile, INorratecCartItem?>(
            nameof(Item));

    /// <summary>
    /// Nullable, so the tile can be used with no tap command bound.
    /// </summary>
    public static readonly BindableProperty ItemTappedCommandProperty = BindablePropertyExtensions
       .CreateBindableProperty<CartRewardItemTile, ICommand?>(
           nameof(ItemTappedCommand));

    public static readonly BindableProperty RemoveCommandProperty = BindablePropertyExtensions
       .CreateBindableProperty<CartRewardItemTile, ICommand?>(
           nameof(RemoveCommand));

    public CartRewardItemTile()
    {
        InitializeComponent();
    }

    public INorratecCartItem? Item
    {
        get => (INorratecCartItem?)GetValue(ItemProperty);
        set => SetValue(ItemProperty, value);
    }

    public ICommand? ItemTappedCommand
    {
        get => (ICommand?)GetValue(ItemTappedCommandProperty);
        set => SetValue(ItemTappedCommandProperty, value);
    }

    public ICommand? RemoveCommand
    {
        get => (ICommand?)GetValue(RemoveCommandProperty);
        set => SetValue(RemoveCommandProperty, value);
    }
}
