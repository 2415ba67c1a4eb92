/*
 * Registers two bindable command properties, so a parent view can bind the actions that increase
 * or decrease an ingredient's quantity onto this expander container.
 */
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls;
using SolbeLio.CoreModule.Interfaces.Models;
using SolbeLio.OrderingModule.Models.Product;

namespace SolbeLio.Maui.OrderingModule.Components.Product;

public partial class ProductIngredientExpanderContainer : ContentView
{
    /// <summary>
    /// The default is null until a binding supplies a command that takes the tapped ingredient
    /// model.
    /// </summary>
    public static readonly BindableProperty IncreaseIngredientQuantityCommandProperty = BindableProperty.Create(
      nameof(IncreaseIngredientQuantityCommand),
      typeof(RelayCommand<IIngredientTappedModel>),
      typeof(ProductIngredientExpanderContainer),
      null);

    /// <summary>
    /// It is registered the same way as the increase property, and only the name differs.
    /// </summary>
    public static readonly BindableProperty DecreaseIngredientQuantityCommandProperty = BindableProperty.Create(
      nameof(DecreaseIngredientQuantityCommand),
      typeof(RelayCommand<IIngredientTappedModel>),
      typeof(ProductIngredientExpanderContainer),
      null);
}
