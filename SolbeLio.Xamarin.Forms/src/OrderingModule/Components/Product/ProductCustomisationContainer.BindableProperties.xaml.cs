/*
 * Declares the bindable properties of the product customisation view so a page can supply the
 * product, its dietary tags, display flags and the commands for special instructions, sizing,
 * ingredients, sections and extras. Each field is built by the same helper from a lambda that
 * picks the matching instance property and a default value, so a binding set on a field is read
 * back through that property.
 */
using ApiService.DTO.Dietary;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.Xamarin.Extensions;
using System.Collections.Generic;
using System.Windows.Input;
using SolbeLio.CoreModule.Interfaces.Models;
using SolbeLio.OrderingModule.Models.Product;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.Product
{
    public partial class ProductCustomisationContainer : ContentView
    {
        /// <summary>
        /// Defaults to null, so until a page binds a product the view has none to show.
        /// </summary>
        public static readonly BindableProperty ProductProperty = BindablePropertyExtensions.CreateBindableProperty<ProductCustomisationContainer, SolbeLioProduct?>(
            view => view.Product, null);

        public static readonly BindableProperty DietaryTagsProperty = BindablePropertyExtensions.CreateBindableProperty<ProductCustomisationContainer, IEnumerable<DietaryTag>>(
            view => view.DietaryTags, null);

        public static readonly BindableProperty AddSpecialInstructionsCommandProperty = BindablePropertyExtensions.CreateBindableProperty<ProductCustomisationContainer, ICommand>(
            view => view.AddSpecialInstructionsCommand, null);

        public static readonly BindableProperty ClearSpecialInstructionsCommandProperty = BindablePropertyExtensions.CreateBindableProperty<ProductCustomisationContainer, ICommand>(
            view => view.ClearSpecialInstructionsCommand, null);

        /// <summary>
        /// Defaults to false, so the special instructions area is off unless a binding turns it on.
        /// </summary>
        public static readonly BindableProperty IsSpecialInstructionsVisibleProperty = BindablePropertyExtensions.CreateBindableProperty<ProductCustomisationContainer, bool>(
            view => view.IsSpecialInstructionsVisible, false);

        /// <summary>
        /// Defaults to false, so average daily intake stays off unless bound to true.
        /// </summary>
        public static readonly BindableProperty ShouldShowAverageDailyIntakeProperty = BindablePropertyExtensions.CreateBindableProperty<ProductCustomisationContainer, bool>(
            view => view.ShouldShowAverageDailyIntake, false);

        public static readonly BindableProperty SelectSizingCommandProperty = BindablePropertyExtensions.CreateBindableProperty<ProductCustomisationContainer, ICommand>(
            view => view.SelectSizingCommand, null);

        /// <summary>
        /// Registered through the ShowSizingOptions selector with a false default, so this field
        /// stores the show value rather than a separate hide value.
        /// </summary>
        public static readonly BindableProperty HideSizingOptionsProperty = BindablePropertyExtensions.CreateBindableProperty<ProductCustomisationContainer, bool>(
            view => view.ShowSizingOptions, false);

        /// <summary>
        /// Holds the very same BindableProperty instance as the field above, so binding either name
        /// reads and writes one shared value.
        /// </summary>
        public static readonly BindableProperty ShowSizingOptionsProperty = HideSizingOptionsProperty;

        /// <summary>
        /// Typed as a RelayCommand over IIngredientTappedModel rather than ICommand, so the bound
        /// value must be that exact command type; the two ingredient properties that follow are
        /// typed the same way.
        /// </summary>
        public static readonly BindableProperty IncreaseIngredientQuantityCommandProperty = BindablePropertyExtensions.CreateBindableProperty<ProductCustomisationContainer, RelayCommand<IIngredientTappedModel>>(
            view => view.IncreaseIngredientQuantityCommand, null);

        public static readonly BindableProperty DecreaseIngredientQuantityCommandProperty = BindablePropertyExtensions.CreateBindableProperty<ProductCustomisationContainer, RelayCommand<IIngredientTappedModel>>(
            view => view.DecreaseIngredientQuantityCommand, null);

        public static readonly BindableProperty ToggleIngredientCommandProperty = BindablePropertyExtensions.CreateBindableProperty<ProductCustomisationContainer, RelayCommand<IIngredientTappedModel>>(
            view => view.ToggleIngredientCommand, null);

        public static readonly BindableProperty ClearSectionsCommandProperty = BindablePropertyExtensions.CreateBindableProperty<ProductCustomisationContainer, ICommand>(
            view => view.ClearSectionsCommand, null);

        public static readonly BindableProperty ClearExtrasCommandProperty = BindablePropertyExtensions.CreateBindableProperty<ProductCustomisationContainer, ICommand>(
            view => view.ClearExtrasCommand, null);
    }
}
