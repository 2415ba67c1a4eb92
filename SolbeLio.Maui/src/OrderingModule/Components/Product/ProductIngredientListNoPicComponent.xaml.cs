/*
 * Defines a reusable view for one ingredient row that has no picture, whose XAML layout is
 * compiled at build time. It exposes bindable properties: the ingredient, a flag for whether more
 * can be added, whether this is the last row, an increase command, a decrease command and a
 * tapped-ingredient model whose type matches those commands' parameter type. A parent page fills
 * these through bindings, and the constructor only loads the XAML.
 */
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.Maui.Extensions;
using SolbeLio.CoreModule.Interfaces.Models;
using SolbeLio.OrderingModule.Models.Interfaces;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace SolbeLio.Maui.OrderingModule.Components.Product
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProductIngredientListNoPicComponent : ContentView
    {
        #region Bindable Properties

        /// <summary>
        /// Each getter casts the stored value, so SetValue is the only place values enter and any
        /// code should go through the wrapper property or the BindableProperty field.
        /// </summary>
        public static readonly BindableProperty IngredientProperty = BindablePropertyExtensions
            .CreateBindableProperty<ProductIngredientListNoPicComponent, ISolbeLioIngredient>(nameof(Ingredient));

        public ISolbeLioIngredient Ingredient
        {
            get => (ISolbeLioIngredient)GetValue(IngredientProperty);
            set => SetValue(IngredientProperty, value);
        }

        public static readonly BindableProperty CanAddMoreProperty = BindablePropertyExtensions
            .CreateBindableProperty<ProductIngredientListNoPicComponent, bool>(nameof(CanAddMore));

        public bool CanAddMore
        {
            get => (bool)GetValue(CanAddMoreProperty);
            set => SetValue(CanAddMoreProperty, value);
        }

        /// <summary>
        /// The property is typed as RelayCommand&lt;IIngredientTappedModel&gt; rather than
        /// ICommand, so a binding must supply that exact command type.
        /// </summary>
        public static readonly BindableProperty IncreaseIngredientQuantityCommandProperty = BindablePropertyExtensions
            .CreateBindableProperty<ProductIngredientListNoPicComponent, RelayCommand<IIngredientTappedModel>>(nameof(IncreaseIngredientQuantityCommand));

        public RelayCommand<IIngredientTappedModel> IncreaseIngredientQuantityCommand
        {
            get => (RelayCommand<IIngredientTappedModel>)GetValue(IncreaseIngredientQuantityCommandProperty);
            set => SetValue(IncreaseIngredientQuantityCommandProperty, value);
        }

        /// <summary>
        /// Stored independently of Ingredient, so the two can differ unless the parent binds them
        /// consistently.
        /// </summary>
        public static readonly BindableProperty IngredientTappedModelProperty = BindablePropertyExtensions
            .CreateBindableProperty<ProductIngredientListNoPicComponent, IIngredientTappedModel>(nameof(IngredientTappedModel));

        public IIngredientTappedModel IngredientTappedModel
        {
            get => (IIngredientTappedModel)GetValue(IngredientTappedModelProperty);
            set => SetValue(IngredientTappedModelProperty, value);
        }

        public static readonly BindableProperty DecreaseIngredientQuantityCommandProperty = BindablePropertyExtensions
            .CreateBindableProperty<ProductIngredientListNoPicComponent, RelayCommand<IIngredientTappedModel>>(nameof(DecreaseIngredientQuantityCommand));

        public RelayCommand<IIngredientTappedModel> DecreaseIngredientQuantityCommand
        {
            get => (RelayCommand<IIngredientTappedModel>)GetValue(DecreaseIngredientQuantityCommandProperty);
            set => SetValue(DecreaseIngredientQuantityCommandProperty, value);
        }

        /// <summary>
        /// Not bindable: a get-only collection created once per instance with the two entries 2 and
        /// 2, and editing it raises no property-changed notification.
        /// </summary>
        public DoubleCollection BorderDashPattern { get; } = [2, 2];

        /// <summary>
        /// Set for the last ingredient of the list, whose row has no divider below it.
        /// </summary>
        public static readonly BindableProperty IsLastProperty = BindablePropertyExtensions
            .CreateBindableProperty<ProductIngredientListNoPicComponent, bool>(nameof(IsLast));

        public bool IsLast
        {
            get => (bool)GetValue(IsLastProperty);
            set => SetValue(IsLastProperty, value);
        }
        
        #endregion
        
        public ProductIngredientListNoPicComponent()
        {
            // Builds the compiled XAML tree, so elements named there are usable only after this
            // call returns.
            InitializeComponent();
        }
    }
}
