/*
 * Declares the bindable properties behind the container's CLR wrappers, each created through
 * BindablePropertyExtensions from a property selector. Two of them react to changes: a new
 * ProductSection calls OnSectionChanged, which drops the old IsOpen subscription and subscribes to
 * the new section, and a new Description calls OnDescriptionChanged, which cross-fades the label
 * text. The remaining properties carry no change callback, so setting them only stores the value
 * for bindings and for the code that reads them.
 */
using System.Windows.Input;
using NORRATEC.Mvvm.Maui.Extensions;
using SolbeLio.CoreModule.Interfaces.Models;
using SolbeLio.OrderingModule.Models.Product;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls;

namespace SolbeLio.Maui.OrderingModule.Components.Product
{
    public partial class ProductIngredientExpanderContainer : ContentView
    {
        /// <summary>
        /// A new section moves the expansion subscription to it (OnSectionChanged).
        /// </summary>
        public static readonly BindableProperty ProductSectionProperty =
            BindablePropertyExtensions.CreateBindableProperty<ProductIngredientExpanderContainer, SolbeLioProductSection?>(
                view => view.ProductSection,
                propertyChanged: args => args.Item1.OnSectionChanged());

        /// <summary>
        /// Has no change callback, so a new title just updates whatever binds to it.
        /// </summary>
        public static readonly BindableProperty TitleProperty =
            BindablePropertyExtensions.CreateBindableProperty<ProductIngredientExpanderContainer, string>(
                view => view.Title);

        /// <summary>
        /// OnDescriptionChanged receives the new value whenever Description is set.
        /// </summary>
        public static readonly BindableProperty DescriptionProperty =
            BindablePropertyExtensions.CreateBindableProperty<ProductIngredientExpanderContainer, string>(
                view => view.Description,
                defaultValue: null,
                propertyChanged: args => args.Item1.OnDescriptionChanged(args.Item3));

        /// <summary>
        /// Read when the section opens to decide whether the counter shows; a change while open
        /// does not alter the counter's visibility until the next open.
        /// </summary>
        public static readonly BindableProperty MaxCountProperty =
            BindablePropertyExtensions.CreateBindableProperty<ProductIngredientExpanderContainer, int>(
                view => view.MaxCount);

        /// <summary>
        /// Stores the selection count with no callback, so nothing in the container reacts when it
        /// changes.
        /// </summary>
        public static readonly BindableProperty SelectedCountProperty =
            BindablePropertyExtensions.CreateBindableProperty<ProductIngredientExpanderContainer, int>(
                view => view.SelectedCount);

        /// <summary>
        /// Is typed as RelayCommand over IIngredientTappedModel, so a binding must supply that type
        /// and not a plain ICommand.
        /// </summary>
        public static readonly BindableProperty ToggleIngredientCommandProperty =
            BindablePropertyExtensions.CreateBindableProperty<ProductIngredientExpanderContainer, RelayCommand<IIngredientTappedModel>?>(
                view => view.ToggleIngredientCommand);

        /// <summary>
        /// This parameter stands apart from the per-ingredient commands, which take their
        /// IIngredientTappedModel when each is executed.
        /// </summary>
        public static readonly BindableProperty ToggleIngredientCommandParameterProperty =
            BindablePropertyExtensions.CreateBindableProperty<ProductIngredientExpanderContainer, IIngredientTappedModel?>(
                view => view.ToggleIngredientCommandParameter);

        /// <summary>
        /// This command takes a whole SolbeLioProductSection, not a single ingredient.
        /// </summary>
        public static readonly BindableProperty ClearSectionsCommandProperty =
            BindablePropertyExtensions.CreateBindableProperty<ProductIngredientExpanderContainer, RelayCommand<SolbeLioProductSection>?>(
                view => view.ClearSectionsCommand);

        /// <summary>
        /// Is typed as a plain ICommand, unlike the container's other commands, so any command
        /// implementation can be bound.
        /// </summary>
        public static readonly BindableProperty SectionTappedCommandProperty =
            BindablePropertyExtensions.CreateBindableProperty<ProductIngredientExpanderContainer, ICommand?>(
                view => view.SectionTappedCommand);
    }
}
