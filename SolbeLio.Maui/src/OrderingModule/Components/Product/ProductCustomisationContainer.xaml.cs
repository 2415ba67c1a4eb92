/*
 * Exposes the inputs of a product customisation view as bindable properties, so a page or view
 * model can bind the product, the dietary tags, the visibility flags and the commands for sizing,
 * sections, ingredients, extras and special instructions. Each property is a thin wrapper: the
 * getter casts the result of GetValue for its property identifier, and the setter passes the value
 * to SetValue. XAML bindings and assignments from code therefore share one stored value and raise
 * the same change notifications.
 */
using System.Collections.Generic;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls;
using SolbeLio.CoreModule.Interfaces.Models;

namespace SolbeLio.Maui.OrderingModule.Components.Product;

public partial class ProductCustomisationContainer : ContentView
{
    /// <summary>
    /// The cast throws InvalidCastException if the bound value is not a SolbeLioProduct, while null
    /// passes through.
    /// </summary>
    public SolbeLio.OrderingModule.Models.Product.SolbeLioProduct Product
    {
        get => (SolbeLio.OrderingModule.Models.Product.SolbeLioProduct)GetValue(ProductProperty);
        set => SetValue(ProductProperty, value);
    }

    /// <summary>
    /// Any enumerable of DietaryTag works here, and a null value casts to null.
    /// </summary>
    public IEnumerable<ApiService.DTO.Dietary.DietaryTag> DietaryTags
    {
        get => (IEnumerable<ApiService.DTO.Dietary.DietaryTag>)GetValue(DietaryTagsProperty);
        set => SetValue(DietaryTagsProperty, value);
    }

    public ICommand AddSpecialInstructionsCommand
    {
        get => (ICommand)GetValue(AddSpecialInstructionsCommandProperty);
        set => SetValue(AddSpecialInstructionsCommandProperty, value);
    }

    public ICommand ClearSpecialInstructionsCommand
    {
        get => (ICommand)GetValue(ClearSpecialInstructionsCommandProperty);
        set => SetValue(ClearSpecialInstructionsCommandProperty, value);
    }

    /// <summary>
    /// The unboxing cast throws if the stored value is null, so this flag needs a bool value.
    /// </summary>
    public bool IsSpecialInstructionsVisible
    {
        get => (bool)GetValue(IsSpecialInstructionsVisibleProperty);
        set => SetValue(IsSpecialInstructionsVisibleProperty, value);
    }

    public bool ShouldShowAverageDailyIntake
    {
        get => (bool)GetValue(ShouldShowAverageDailyIntakeProperty);
        set => SetValue(ShouldShowAverageDailyIntakeProperty, value);
    }

    public ICommand SelectSizingCommand
    {
        get => (ICommand)GetValue(SelectSizingCommandProperty);
        set => SetValue(SelectSizingCommandProperty, value);
    }

    public bool ShowSizingOptions
    {
        get => (bool)GetValue(HideSizingOptionsProperty);
        set => SetValue(HideSizingOptionsProperty, value);
    }

    /// <summary>
    /// This is typed as the toolkit's RelayCommand rather than ICommand, so binding a command of
    /// another ICommand type makes the getter's cast fail.
    /// </summary>
    public RelayCommand<IIngredientTappedModel> IncreaseIngredientQuantityCommand
    {
        get => (RelayCommand<IIngredientTappedModel>)GetValue(IncreaseIngredientQuantityCommandProperty);
        set => SetValue(IncreaseIngredientQuantityCommandProperty, value);
    }

    public RelayCommand<IIngredientTappedModel> DecreaseIngredientQuantityCommand
    {
        get => (RelayCommand<IIngredientTappedModel>)GetValue(DecreaseIngredientQuantityCommandProperty);
        set => SetValue(DecreaseIngredientQuantityCommandProperty, value);
    }

    public RelayCommand<IIngredientTappedModel> ToggleIngredientCommand
    {
        get => (RelayCommand<IIngredientTappedModel>)GetValue(ToggleIngredientCommandProperty);
        set => SetValue(ToggleIngredientCommandProperty, value);
    }

    public ICommand ClearSectionsCommand
    {
        get => (ICommand)GetValue(ClearSectionsCommandProperty);
        set => SetValue(ClearSectionsCommandProperty, value);
    }

    public ICommand ClearExtrasCommand
    {
        get => (ICommand)GetValue(ClearExtrasCommandProperty);
        set => SetValue(ClearExtrasCommandProperty, value);
    }

    /// <summary>
    /// This stays a plain ICommand, so any command implementation can be bound here.
    /// </summary>
    public ICommand SectionTappedCommand
    {
        get => (ICommand)GetValue(SectionTappedCommandProperty);
        set => SetValue(SectionTappedCommandProperty, value);
    }
}
