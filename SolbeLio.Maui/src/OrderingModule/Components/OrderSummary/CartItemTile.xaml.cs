/*
 * Defines a cart line tile as a reusable view whose behaviour comes from outside through bindable
 * properties. There are five command slots: toggling a favourite, tapping the item, lowering the
 * quantity, raising it, and removing an item reward. A bool flag says whether favourites can be
 * added. Each property is registered through the same helper, which takes a lambda that selects
 * the CLR wrapper. The wrappers only read and write through GetValue and SetValue, so values from
 * bindings and from code share one store.
 */
using BusinessLogic.Core.Interfaces;
using BusinessLogic.Core.Models.Product;
using BusinessLogic.Core.Models.Rewards;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using System.Linq.Expressions;
using System.Windows.Input;
using static SolbeLio.Maui.CoreModule.Toolbox.Styles;
using SolbeLio.OrderingModule.Models.Product;
using NorratecBindablePropertyExtensions = NORRATEC.Mvvm.Maui.Extensions.BindablePropertyExtensions;

namespace SolbeLio.Maui.OrderingModule.Components.OrderSummary;
public partial class CartItemTile : ContentView
{
    /// <summary>
    /// Every registration here uses TwoWay mode, so a value assigned on the tile is pushed back to
    /// the bound source. The five trailing nulls are passed positionally to the helper.
    /// </summary>
    public static readonly BindableProperty ToggleFavouriteCommandProperty = NorratecBindablePropertyExtensions.CreateBindableProperty<CartItemTile, ICommand>(
        view => view.ToggleFavouriteCommand,
        defaultValue: null,
        defaultBindingMode: BindingMode.TwoWay,
        null, null, null, null, null);

    public ICommand ToggleFavouriteCommand
    {
        // Reads null until a command is bound or assigned.
        get { return (ICommand)GetValue(ToggleFavouriteCommandProperty); }
        set { SetValue(ToggleFavouriteCommandProperty, value); }
    }

    public static readonly BindableProperty ItemTappedCommandProperty = NorratecBindablePropertyExtensions.CreateBindableProperty<CartItemTile, ICommand>(
        view => view.ItemTappedCommand,
        defaultValue: null,
        defaultBindingMode: BindingMode.TwoWay,
        null, null, null, null, null);

    public ICommand ItemTappedCommand
    {
        get { return (ICommand)GetValue(ItemTappedCommandProperty); }
        set { SetValue(ItemTappedCommandProperty, value); }
    }

    /// <summary>
    /// Defaults to false, so this reads false unless a binding or the setter supplies true.
    /// </summary>
    public static readonly BindableProperty CanAddToFavoritesProperty = NorratecBindablePropertyExtensions.CreateBindableProperty<CartItemTile, bool>(
        view => view.CanAddToFavorites,
        defaultValue: false,
        defaultBindingMode: BindingMode.TwoWay,
        null, null, null, null, null);

    public bool CanAddToFavorites
    {
        get { return (bool)GetValue(CanAddToFavoritesProperty); }
        set { SetValue(CanAddToFavoritesProperty, value); }
    }

    /// <summary>
    /// Decrease and increase are separate slots, so a parent can bind different commands to each or
    /// leave either one null.
    /// </summary>
    public static readonly BindableProperty DecreaseQuantityCommandProperty = NorratecBindablePropertyExtensions.CreateBindableProperty<CartItemTile, ICommand>(
        view => view.DecreaseQuantityCommand,
        defaultValue: null,
        defaultBindingMode: BindingMode.TwoWay,
        null, null, null, null, null);

    public ICommand DecreaseQuantityCommand
    {
        get { return (ICommand)GetValue(DecreaseQuantityCommandProperty); }
        set { SetValue(DecreaseQuantityCommandProperty, value); }
    }

    public static readonly BindableProperty IncreaseQuantityCommandProperty = NorratecBindablePropertyExtensions.CreateBindableProperty<CartItemTile, ICommand>(
        view => view.IncreaseQuantityCommand,
        defaultValue: null,
        defaultBindingMode: BindingMode.TwoWay,
        null, null, null, null, null);

    public ICommand IncreaseQuantityCommand
    {
        get { return (ICommand)GetValue(IncreaseQuantityCommandProperty); }
        set { SetValue(IncreaseQuantityCommandProperty, value); }
    }

    /// <summary>
    /// Same pattern as the other command slots, with a null default and TwoWay mode.
    /// </summary>
    public static readonly BindableProperty RemoveItemRewardCommandProperty = NorratecBindablePropertyExtensions.CreateBindableProperty<CartItemTile, ICommand>(
        view => view.RemoveItemRewardCommand,
        defaultValue: null,
        defaultBindingMode: BindingMode.TwoWay,
        null, null, null, null, null);

    public ICommand RemoveItemRewardCommand
    {
        get { return (ICommand)GetValue(RemoveItemRewardCommandProperty); }
        set { SetValue(RemoveItemRewardCommandProperty, value); }
    }

    public CartItemTile()
    {
        // Builds the tile's generated content from its partial class.
        InitializeComponent();
    }
}
