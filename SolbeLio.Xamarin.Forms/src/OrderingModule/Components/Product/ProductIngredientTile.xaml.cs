/*
 * A Xamarin.Forms tile for one product ingredient, with bindable properties for the ingredient,
 * quantity, add availability, display mode, three ingredient commands and the model passed to
 * them. Tapping the tile runs the bound toggle command with that model, if the command allows it.
 * A quantity change turns the tile's shadow on or off and, in Advanced mode, fades the advanced
 * buttons grid in or out. A CanAdd change fades the add button content the same way, with each
 * animation lasting 300 ms.
 */
using CommunityToolkit.Mvvm.Input;

using NORRATEC.Mvvm.Xamarin.Extensions;

using SolbeLio.CoreModule.Interfaces.Models;
using SolbeLio.OrderingModule.Enums;
using SolbeLio.OrderingModule.Models.Interfaces;
using SolbeLio.Xamarin.Forms.CoreModule.Helpers;

using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.Product
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProductIngredientTile
    {
        /// <summary>
        /// Has no change callback, so setting it starts no animation here.
        /// </summary>
        public static readonly BindableProperty IngredientProperty =
            BindablePropertyExtensions.CreateBindableProperty<ProductIngredientTile, ISolbeLioIngredient>(
                view => view.Ingredient, null, BindingMode.OneWay, null, null, null, null, null);

        /// <summary>
        /// A change hands the tile and the tuple's third item to OnQuantityChanged, which drives
        /// the selection shadow and the advanced buttons.
        /// </summary>
        public static readonly BindableProperty QuantityProperty =
            BindablePropertyExtensions.CreateBindableProperty<ProductIngredientTile, int>(
                view => view.Quantity, 0, BindingMode.OneWay, null,
                tuple => tuple.Item1.OnQuantityChanged(tuple.Item3),
                null, null, null
            );

        /// <summary>
        /// A change goes through OnCanAddPropertyChanged to fade the add button content in or out.
        /// </summary>
        public static readonly BindableProperty CanAddProperty =
            BindablePropertyExtensions.CreateBindableProperty<ProductIngredientTile, bool>(
                view => view.CanAdd, false, BindingMode.OneWay, null,
                tuple => tuple.Item1.OnCanAddPropertyChanged(tuple.Item3),
                null, null, null
            );

        /// <summary>
        /// This code reads it only inside OnQuantityChanged, so changing the mode on its own
        /// neither shows nor hides the advanced buttons grid until Quantity changes again.
        /// </summary>
        public static readonly BindableProperty TileModeProperty =
            BindablePropertyExtensions.CreateBindableProperty<ProductIngredientTile, ProductIngredientTileMode>(
                view => view.TileMode, default, BindingMode.OneWay, null, null, null, null, null);

        public static readonly BindableProperty IncreaseIngredientQuantityCommandProperty =
            BindablePropertyExtensions.CreateBindableProperty<ProductIngredientTile, RelayCommand<IIngredientTappedModel>>(view =>
                view.IncreaseIngredientQuantityCommand, null, BindingMode.OneWay, null, null, null, null, null);

        public static readonly BindableProperty DecreaseIngredientQuantityCommandProperty =
            BindablePropertyExtensions.CreateBindableProperty<ProductIngredientTile, RelayCommand<IIngredientTappedModel>>(view =>
                view.DecreaseIngredientQuantityCommand, null, BindingMode.OneWay, null, null, null, null, null);

        /// <summary>
        /// Run by the tile's own tap handler, with ProductIngredientTappedModel as its parameter.
        /// </summary>
        public static readonly BindableProperty ToggleIngredientCommandProperty =
            BindablePropertyExtensions.CreateBindableProperty<ProductIngredientTile, RelayCommand<IIngredientTappedModel>>(
                view => view.ToggleIngredientCommand, null, BindingMode.OneWay, null, null, null, null, null);

        /// <summary>
        /// The parameter this code passes to CanExecute and Execute on ToggleIngredientCommand.
        /// </summary>
        public static readonly BindableProperty ProductIngredientTappedModelProperty =
            BindablePropertyExtensions.CreateBindableProperty<ProductIngredientTile, IIngredientTappedModel>(
                view => view.ProductIngredientTappedModel, null, BindingMode.OneWay, null, null, null, null, null);

        public int Quantity
        {
            get => (int)GetValue(QuantityProperty);
            set => SetValue(QuantityProperty, value);
        }

        public ISolbeLioIngredient Ingredient
        {
            get => (ISolbeLioIngredient)GetValue(IngredientProperty);
            set => SetValue(IngredientProperty, value);
        }

        public ProductIngredientTileMode TileMode
        {
            get => (ProductIngredientTileMode)GetValue(TileModeProperty);
            set => SetValue(TileModeProperty, value);
        }

        public bool CanAdd
        {
            get => (bool)GetValue(CanAddProperty);
            set => SetValue(CanAddProperty, value);
        }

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

        public IIngredientTappedModel ProductIngredientTappedModel
        {
            get => (IIngredientTappedModel)GetValue(ProductIngredientTappedModelProperty);
            set => SetValue(ProductIngredientTappedModelProperty, value);
        }

        /// <summary>
        /// Computed once per tile when it is constructed, so it never changes later.
        /// </summary>
        public DashPattern BorderDashPattern { get; } = PancakeBorderDashHelper.GetDashPattern(1);

        public ProductIngredientTile()
        {
            InitializeComponent();

            // Must come after InitializeComponent, because the gesture recognizer is created by
            // the XAML and does not exist before that call.
            ToggleIngredientGestureRecognizer.Command = new RelayCommand(OnToggleIngredientCommand);
        }

        private void OnToggleIngredientCommand()
        {
            // Checking CanExecute first means a command that refuses the current model is skipped
            // without an error.
            if (ToggleIngredientCommand.CanExecute(ProductIngredientTappedModel))
            {
                ToggleIngredientCommand.Execute(ProductIngredientTappedModel);
            }
        }

        private void OnQuantityChanged(int quantity)
        {
            // One parent animation is built, and at most one child is added depending on the
            // branch, so one Commit call covers both cases.
            var animation = new Animation();

            // Any positive count selects the tile. For example, 2 selects it, while 0 or a
            // negative value deselects it.
            if (quantity > 0)
            {
                SwitchSelection(true);

                if (TileMode == ProductIngredientTileMode.Advanced)
                {
                    // The grid is made visible before the fade starts so the fade-in can be seen.
                    // The fade starts from the grid's current opacity, not from 0.
                    AdvancedModeButtonsGridView.IsVisible = true;

                    animation.Add(
                        0,
                        1,
                        new Animation(v => AdvancedModeButtonsGridView.Opacity = v, AdvancedModeButtonsGridView.Opacity, 1)
                    );
                }
            }
            else
            {
                SwitchSelection(false);

                if (TileMode == ProductIngredientTileMode.Advanced)
                {
                    // Fades from the current opacity to 0, and only on finishing sets IsVisible to
                    // false, so the grid stays visible for the whole fade.
                    animation.Add(
                        0,
                        1,
                        new Animation(v => AdvancedModeButtonsGridView.Opacity = v,
                            AdvancedModeButtonsGridView.Opacity, 0, null,
                            () => AdvancedModeButtonsGridView.IsVisible = false)
                    );
                }
            }

            // Runs at a 16 ms frame rate for 300 ms. Outside Advanced mode the parent animation
            // has no children, so committing it changes nothing on screen.
            animation.Commit(this, "IsSelectedChangedAnimation", 16, 300);
        }

        private void OnCanAddPropertyChanged(bool canAdd)
        {
            var animation = new Animation();

            if (canAdd)
            {
                // The content is shown before the fade-in so the fade can be seen, mirroring the
                // advanced buttons in OnQuantityChanged.
                AddButtonContent.IsVisible = true;

                animation.Add(
                    0,
                    1,
                    new Animation(v => AddButtonContent.Opacity = v,
                        AddButtonContent.Opacity, 1, null)
                );
            }
            else
            {
                // Hiding happens in the finished callback, after the opacity has reached 0, so the
                // content does not vanish before it fades.
                animation.Add(
                    0,
                    1,
                    new Animation(v => AddButtonContent.Opacity = v, AddButtonContent.Opacity,
                        0, null, () => AddButtonContent.IsVisible = false)
                );
            }

            animation.Commit(this, "canAddChangedAnimation", 16, 300);
        }

        /// <summary>
        /// A selected tile gets the shared Shadow2 style, and a deselected tile gets no shadow at
        /// all.
        /// </summary>
        private void SwitchSelection(bool isSelected) =>
            RootPancakeView.Shadow = isSelected
                ? CoreModule.Toolbox.Styles.Shadow2
                : null;

    }
}
