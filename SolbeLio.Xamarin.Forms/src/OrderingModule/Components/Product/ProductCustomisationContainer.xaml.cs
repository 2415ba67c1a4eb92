/*
 * Exposes the inputs of a product customisation view as bindable properties. A page can pass in a
 * product, its dietary tags, display flags, and the commands the view invokes for sizing,
 * ingredient quantities, toggles, special instructions and clearing sections or extras. Each
 * property reads and writes through GetValue and SetValue instead of a field, so values set from
 * XAML bindings and from code share one store and raise Xamarin.Forms property-change
 * notifications. The view keeps no state of its own and runs no command logic; it only relays what
 * is bound to it.
 */
using System.Collections.Generic;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using SolbeLio.CoreModule.Interfaces.Models;
using SolbeLio.OrderingModule.Models.Product;
using ApiService.DTO.Dietary;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.Product
{
    public partial class ProductCustomisationContainer : ContentView
    {
        /// <summary>
        /// SolbeLioProduct is a reference type, so a stored null casts to null here rather than
        /// throwing.
        /// </summary>
        public SolbeLioProduct Product
        {
            get => (SolbeLioProduct)GetValue(ProductProperty);
            set => SetValue(ProductProperty, value);
        }

        public IEnumerable<DietaryTag> DietaryTags
        {
            get => (IEnumerable<DietaryTag>)GetValue(DietaryTagsProperty);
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

        public bool IsSpecialInstructionsVisible
        {
            // Unboxing to bool requires the stored value to be a bool; a null stored value throws
            // instead of reading as false.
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
        /// Because this is typed as RelayCommand and not ICommand, reading it throws
        /// InvalidCastException if the bound command is any other ICommand type.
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
    }
}
