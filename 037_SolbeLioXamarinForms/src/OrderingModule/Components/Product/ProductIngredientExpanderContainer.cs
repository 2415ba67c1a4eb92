using NORRATEC.Mvvm.Xamarin.Extensions;
using SolbeLio.CoreModule.Interfaces.Models;
using SolbeLio.OrderingModule.Models.Product;
using CommunityToolkit.Mvvm.Input;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.Product
{
    public partial class ProductIngredientExpanderContainer : ContentView
    {
        public static readonly BindableProperty ProductSectionProperty =
            BindablePropertyExtensions.CreateBindableProperty<ProductIngredientExpanderContainer, SolbeLioProductSection?>(
                view => view.ProductSection);

        public static readonly BindableProperty TitleProperty =
            BindablePropertyExtensions.CreateBindableProperty<ProductIngredientExpanderContainer, string>(
                view => view.Title);

        /// <summary>
        /// This is the only property here with a change callback; OnDescriptionChanged receives the
        /// new value whenever Description is set.
        /// </summary>
        public static readonly BindableProperty DescriptionProperty =
            BindablePropertyExtensions.CreateBindableProperty<ProductIngredientExpanderContainer, string>(
                view => view.Description,
                defaultValue: null,
                propertyChanged: args => args.Item1.OnDescriptionChanged(args.Item3));

        public static readonly BindableProperty MaxCountProperty =
            BindablePropertyExtensions.CreateBindableProperty<ProductIngredientExpanderContainer, int>(
                view => view.MaxCount);

        public static readonly BindableProperty SelectedCountProperty =
            BindablePropertyExtensions.CreateBindableProperty<ProductIngredientExpanderContainer, int>(
                view => view.SelectedCount);

        public static readonly BindableProperty IsExpandedProperty =
            BindablePropertyExtensions.CreateBindableProperty<ProductIngredientExpanderContainer, bool>(
                view => view.IsExpanded);

        public static readonly BindableProperty IncreaseIngredientQuantityCommandProperty =
            BindablePropertyExtensions.CreateBindableProperty<ProductIngredientExpanderContainer, RelayCommand<IIngredientTappedModel>?>(
                view => view.IncreaseIngredientQuantityCommand);

        public static readonly BindableProperty DecreaseIngredientQuantityCommandProperty =
            BindablePropertyExtensions.CreateBindableProperty<ProductIngredientExpanderContainer, RelayCommand<IIngredientTappedModel>?>(
                view => view.DecreaseIngredientQuantityCommand);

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

        private View CreateIngredientsLayout()
        {
            // Horizontal margins match on both sides and there is no bottom margin, so the spacing
            // below is left to whatever follows the row.
            var layout = new FlexLayout
            {
                Margin = new Thickness(20, 13, 20, 0),
                AlignContent = FlexAlignContent.Start,
                AlignItems = FlexAlignItems.Center
            };
            // The path is resolved against the layout's inherited BindingContext, not the
            // ProductSection property, so this only fills when that context exposes an Ingredients
            // collection; otherwise the binding fails silently and the row stays empty.
            layout.SetBinding(BindableLayout.ItemsSourceProperty, nameof(SolbeLioProductSection.Ingredients));
            layout.Direction = FlexDirection.Row;
            layout.JustifyContent = FlexJustify.Start;
            // Without wrapping, a row direction puts every ingredient on one line and pushes the
            // overflow off-screen instead of starting new lines.
            layout.Wrap = FlexWrap.Wrap;
            // Each item in Ingredients gets its own view from CreateIngredientItemView, rebuilt
            // whenever the bound collection is replaced or raises change notifications.
            BindableLayout.SetItemTemplate(layout, new DataTemplate(CreateIngredientItemView));
            return layout;
        }
    }
}
