/*
 * Declares the bindable properties through which a parent page passes this product customisation
 * view its product, dietary tags, visibility flags and the commands for sizing, ingredients,
 * sections, extras and special instructions. The product property is the only one given a change
 * callback, which hands both the previous and the new product to OnProductChanged. Every other
 * property only holds the value that the view's own bindings read.
 */
using System.Collections.Generic;
using System.Windows.Input;
using ApiService.DTO.Dietary;
using BusinessLogic.Core.Models.Product;
using CommunityToolkit.Maui.Markup;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Maui.Extensions;
using Microsoft.Maui.Controls.Xaml;
using SolbeLio.CoreModule.Interfaces.Models;
using SolbeLio.OrderingModule.Models.Product;
using SolbeLio.OrderingModule.ViewModels;

namespace SolbeLio.Maui.OrderingModule.Components.Product;

public partial class ProductCustomisationContainer : ContentView
{
    /// <summary>
    /// The callback receives a tuple of the view instance and the old and new values, so
    /// OnProductChanged can compare the previous product with the replacement. The previous product
    /// may be null, for example when a product is first assigned.
    /// </summary>
    public static readonly BindableProperty ProductProperty =
        BindablePropertyExtensions.CreateBindableProperty<ProductCustomisationContainer, SolbeLioProduct?>(c => c.Product,
            propertyChanged: tuple => tuple.View.OnProductChanged(tuple.OldValue, tuple.NewValue));

    public static readonly BindableProperty DietaryTagsProperty =
        BindablePropertyExtensions.CreateBindableProperty<ProductCustomisationContainer, IEnumerable<DietaryTag>?>(c => c.DietaryTags);

    /// <summary>
    /// The add and clear special-instruction commands are separate properties, so a parent can bind
    /// different handlers to each action.
    /// </summary>
    public static readonly BindableProperty AddSpecialInstructionsCommandProperty =
        BindablePropertyExtensions.CreateBindableProperty<ProductCustomisationContainer, ICommand?>(c => c.AddSpecialInstructionsCommand);
    
    public static readonly BindableProperty ClearSpecialInstructionsCommandProperty =
        BindablePropertyExtensions.CreateBindableProperty<ProductCustomisationContainer, ICommand?>(c => c.ClearSpecialInstructionsCommand);

    public static readonly BindableProperty IsSpecialInstructionsVisibleProperty =
        BindablePropertyExtensions.CreateBindableProperty<ProductCustomisationContainer, bool>(c => c.IsSpecialInstructionsVisible);

    public static readonly BindableProperty ShouldShowAverageDailyIntakeProperty =
        BindablePropertyExtensions.CreateBindableProperty<ProductCustomisationContainer, bool>(c => c.ShouldShowAverageDailyIntake);

    public static readonly BindableProperty SelectSizingCommandProperty =
        BindablePropertyExtensions.CreateBindableProperty<ProductCustomisationContainer, ICommand?>(c => c.SelectSizingCommand);

    /// <summary>
    /// This property is built from the ShowSizingOptions accessor, even though the field is named
    /// HideSizingOptionsProperty.
    /// </summary>
    public static readonly BindableProperty HideSizingOptionsProperty =
        BindablePropertyExtensions.CreateBindableProperty<ProductCustomisationContainer, bool>(c => c.ShowSizingOptions);

    /// <summary>
    /// Both field names refer to the same BindableProperty instance, so a binding made through
    /// either name reads and writes one shared value.
    /// </summary>
    public static readonly BindableProperty ShowSizingOptionsProperty = HideSizingOptionsProperty;

    /// <summary>
    /// The three ingredient commands are typed as RelayCommand taking a nullable
    /// IIngredientTappedModel, not as a plain ICommand, so the bound command must have that exact
    /// type.
    /// </summary>
    public static readonly BindableProperty IncreaseIngredientQuantityCommandProperty =
        BindablePropertyExtensions.CreateBindableProperty<ProductCustomisationContainer, RelayCommand<IIngredientTappedModel?>?>(c => c.IncreaseIngredientQuantityCommand);
    
    public static readonly BindableProperty DecreaseIngredientQuantityCommandProperty =
        BindablePropertyExtensions.CreateBindableProperty<ProductCustomisationContainer, RelayCommand<IIngredientTappedModel?>?>(c => c.DecreaseIngredientQuantityCommand);
    
    public static readonly BindableProperty ToggleIngredientCommandProperty =
        BindablePropertyExtensions.CreateBindableProperty<ProductCustomisationContainer, RelayCommand<IIngredientTappedModel?>?>(c => c.ToggleIngredientCommand);

    /// <summary>
    /// Sections and extras each have their own clear command, so either group can be reset without
    /// touching the other.
    /// </summary>
    public static readonly BindableProperty ClearSectionsCommandProperty =
        BindablePropertyExtensions.CreateBindableProperty<ProductCustomisationContainer, ICommand?>(c => c.ClearSectionsCommand);

    public static readonly BindableProperty ClearExtrasCommandProperty =
        BindablePropertyExtensions.CreateBindableProperty<ProductCustomisationContainer, ICommand?>(c => c.ClearExtrasCommand);

    public static readonly BindableProperty SectionTappedCommandProperty =
        BindablePropertyExtensions.CreateBindableProperty<ProductCustomisationContainer, ICommand?>(c => c.SectionTappedCommand);

}
