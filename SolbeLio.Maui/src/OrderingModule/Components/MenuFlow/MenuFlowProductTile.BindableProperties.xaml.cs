/*
 * Registers the bindable properties of the menu-flow product tile, each through the shared
 * extension helper with two-way binding. Product and CanAddMore forward each change to a handler
 * on the tile, passing the third element of the change tuple.
 */
using System.Windows.Input;
using NORRATEC.Mvvm.Maui.Extensions;

using SolbeLio.OrderingModule.Models.MenuFlow;

using Microsoft.Maui.Controls;

namespace SolbeLio.Maui.OrderingModule.Components.MenuFlow;

public partial class MenuFlowProductTile : ContentView
{
    /// <summary>
    /// Starts as false, so it stays false until a binding or caller sets it.
    /// </summary>
    public static readonly BindableProperty HasAddMoreButtonProperty = BindablePropertyExtensions.CreateBindableProperty<MenuFlowProductTile, bool>(nameof(HasAddMoreButton), false, BindingMode.TwoWay);
    
    /// <summary>
    /// The command properties below default to null until bound.
    /// </summary>
    public static readonly BindableProperty AddMoreCommandProperty = BindablePropertyExtensions.CreateBindableProperty<MenuFlowProductTile, ICommand>(nameof(AddMoreCommand), default, BindingMode.TwoWay);
    
    public static readonly BindableProperty RemoveButtonCommandProperty = BindablePropertyExtensions.CreateBindableProperty<MenuFlowProductTile, ICommand>(nameof(RemoveButtonCommand), default, BindingMode.TwoWay);
    
    /// <summary>
    /// The change tuple's first element is the tile itself, so each tile handles its own product
    /// change.
    /// </summary>
    public static readonly BindableProperty ProductProperty = BindablePropertyExtensions.CreateBindableProperty<MenuFlowProductTile, SolbeLioMenuFlowProduct>(nameof(Product), default, BindingMode.TwoWay, propertyChanged: tuple => tuple.Item1.OnProductChanged(tuple.Item3));

    public static readonly BindableProperty TappedCommandProperty = BindablePropertyExtensions.CreateBindableProperty<MenuFlowProductTile, ICommand>(nameof(TappedCommand), default, BindingMode.TwoWay);
    
    /// <summary>
    /// Uses the same callback pattern as Product, sending the third tuple element to
    /// OnCanAddMoreChanged.
    /// </summary>
    public static readonly BindableProperty CanAddMoreProperty = BindablePropertyExtensions.CreateBindableProperty<MenuFlowProductTile, bool>(nameof(CanAddMore), false, BindingMode.TwoWay, propertyChanged: tuple => tuple.Item1.OnCanAddMoreChanged(tuple.Item3));
}
