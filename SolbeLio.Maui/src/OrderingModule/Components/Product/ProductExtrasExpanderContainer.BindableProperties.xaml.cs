/*
 * Declares the bindable properties of a MAUI expander view: an expansion flag, commands for
 * raising or lowering ingredient quantities and clearing extras, and the extras section to show.
 * Changing Extras forwards to OnExtrasChanged, and two helpers set the opacity of named child
 * elements.
 */
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.Maui.Extensions;
using SolbeLio.CoreModule.Interfaces.Models;
using SolbeLio.Maui.CommonModule.Components;
using static SolbeLio.Maui.CoreModule.Toolbox.Styles;
using SolbeLio.OrderingModule.Models.Product;

namespace SolbeLio.Maui.OrderingModule.Components.Product;

public partial class ProductExtrasExpanderContainer : ContentView
{
    /// <summary>
    /// Defaults to false until a binding or caller sets it.
    /// </summary>
    public static readonly BindableProperty IsExpandedProperty = BindablePropertyExtensions.CreateBindableProperty<ProductExtrasExpanderContainer, bool>(
        view => view.IsExpanded,
        false);
    /// <summary>
    /// Typed as RelayCommand of IIngredientTappedModel, so a binding must supply that concrete
    /// command type, unlike ClearExtrasCommand, which takes any ICommand.
    /// </summary>
    public static readonly BindableProperty IncreaseIngredientQuantityCommandProperty = BindablePropertyExtensions.CreateBindableProperty<ProductExtrasExpanderContainer, RelayCommand<IIngredientTappedModel>>(
        view => view.IncreaseIngredientQuantityCommand);
    public static readonly BindableProperty DecreaseIngredientQuantityCommandProperty = BindablePropertyExtensions.CreateBindableProperty<ProductExtrasExpanderContainer, RelayCommand<IIngredientTappedModel>>(
        view => view.DecreaseIngredientQuantityCommand);
    public static readonly BindableProperty ClearExtrasCommandProperty = BindablePropertyExtensions.CreateBindableProperty<ProductExtrasExpanderContainer, ICommand>(
        view => view.ClearExtrasCommand);
    /// <summary>
    /// On change, the first tuple item (this view) gets OnExtrasChanged called with the third tuple
    /// item.
    /// </summary>
    public static readonly BindableProperty ExtrasProperty = BindablePropertyExtensions.CreateBindableProperty<ProductExtrasExpanderContainer, SolbeLioProductExtraSection>(
        view => view.Extras,
        propertyChanged: tuple => tuple.Item1.OnExtrasChanged(tuple.Item3));

    /// <summary>
    /// MAUI clamps Opacity to the range 0 to 1, so values outside it have no further effect.
    /// </summary>
    private void SetCounterLabelOpacity(double value)
    {
        CounterLabel.Opacity = value;
    }

    private void SetExpanderContentOpacity(double value)
    {
        ExpanderContent.Opacity = value;
    }
}
