/*
 * A .NET MAUI tile that shows one product ingredient and binds its ingredient, quantity, display
 * mode, add flag, tap model and three relay commands that take an IIngredientTappedModel. Changes
 * to Quantity and CanAdd start 300 ms fade animations. A positive quantity adds a shadow highlight
 * and, in Advanced mode, fades in the button grid. Zero or less removes the highlight and fades
 * the grid out. Tapping the tile forwards ProductIngredientTappedModel to ToggleIngredientCommand.
 */
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.Maui.Extensions;
using SolbeLio.CoreModule.Interfaces.Models;
using SolbeLio.OrderingModule.Enums;
using SolbeLio.OrderingModule.Models.Interfaces;

namespace SolbeLio.Maui.OrderingModule.Components.Product;

public partial class ProductIngredientTile
{
    public static readonly BindableProperty IngredientProperty = BindablePropertyExtensions.CreateBindableProperty<ProductIngredientTile, ISolbeLioIngredient>(
        view => view.Ingredient,
        defaultValue: null,
        defaultBindingMode: BindingMode.TwoWay);

    /// <summary>
    /// The change callback sends each new quantity to OnQuantityChanged, which updates the
    /// highlight and the Advanced-mode buttons.
    /// </summary>
    public static readonly BindableProperty QuantityProperty = BindablePropertyExtensions.CreateBindableProperty<ProductIngredientTile, int>(
        view => view.Quantity,
        defaultValue: 0,
        defaultBindingMode: BindingMode.TwoWay,
        propertyChanged: (tuple) => tuple.View.OnQuantityChanged(tuple.NewValue));

    /// <summary>
    /// The change callback sends each new flag to OnCanAddPropertyChanged, which fades the add
    /// button content in or out.
    /// </summary>
    public static readonly BindableProperty CanAddProperty = BindablePropertyExtensions.CreateBindableProperty<ProductIngredientTile, bool>(
        view => view.CanAdd,
        defaultValue: false,
        defaultBindingMode: BindingMode.TwoWay,
        propertyChanged: (tuple) => tuple.View.OnCanAddPropertyChanged(tuple.NewValue));

    /// <summary>
    /// TileMode has no change callback and is only read when Quantity changes, so switching the
    /// mode alone does not show or hide the button grid.
    /// </summary>
    public static readonly BindableProperty TileModeProperty = BindablePropertyExtensions.CreateBindableProperty<ProductIngredientTile, ProductIngredientTileMode>(
        view => view.TileMode,
        default(ProductIngredientTileMode),
        defaultBindingMode: BindingMode.TwoWay);

    /// <summary>
    /// This class only holds the increase and decrease commands for bindings and never invokes them
    /// itself.
    /// </summary>
    public static readonly BindableProperty IncreaseIngredientQuantityCommandProperty = BindablePropertyExtensions.CreateBindableProperty<ProductIngredientTile, RelayCommand<IIngredientTappedModel>>(
        view => view.IncreaseIngredientQuantityCommand,
        defaultValue: null,
        defaultBindingMode: BindingMode.TwoWay);

    public static readonly BindableProperty DecreaseIngredientQuantityCommandProperty = BindablePropertyExtensions.CreateBindableProperty<ProductIngredientTile, RelayCommand<IIngredientTappedModel>>(
        view => view.DecreaseIngredientQuantityCommand,
        defaultValue: null,
        defaultBindingMode: BindingMode.TwoWay);

    public static readonly BindableProperty ToggleIngredientCommandProperty = BindablePropertyExtensions.CreateBindableProperty<ProductIngredientTile, RelayCommand<IIngredientTappedModel>>(
        view => view.ToggleIngredientCommand,
        defaultValue: null,
        defaultBindingMode: BindingMode.TwoWay);

    /// <summary>
    /// This model is passed as the parameter when the tap runs ToggleIngredientCommand.
    /// </summary>
    public static readonly BindableProperty ProductIngredientTappedModelProperty = BindablePropertyExtensions.CreateBindableProperty<ProductIngredientTile, IIngredientTappedModel>(
        view => view.ProductIngredientTappedModel,
        defaultValue: null,
        defaultBindingMode: BindingMode.TwoWay);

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

    public ProductIngredientTile()
    {
        InitializeComponent();

        // A parameterless command wraps the bound one, so the tap parameter is whatever
        // ProductIngredientTappedModel holds at the moment of the tap.
        ToggleIngredientGestureRecognizer.Command = new RelayCommand(OnToggleIngredientCommand);
    }

    private void OnToggleIngredientCommand()
    {
        // ToggleIngredientCommand is dereferenced here, so it must be bound before the first tap.
        // CanExecute is checked with the same model that Execute receives.
        if (ToggleIngredientCommand.CanExecute(ProductIngredientTappedModel))
            ToggleIngredientCommand.Execute(ProductIngredientTappedModel);
    }

    private void OnQuantityChanged(int quantity)
    {
        // One parent animation collects the optional child. In Basic mode it stays empty and is
        // still committed.
        var animation = new Animation();
        
        // A quantity of 2 selects the tile, while 0 or a negative value deselects it.
        if (quantity > 0)
        {
            SwitchSelection(isSelected: true);

            if (TileMode == ProductIngredientTileMode.Advanced)
            {
                // The grid is made visible before the fade so the rising opacity can be seen. The
                // fade starts from the current opacity, so an interrupted fade-out reverses
                // smoothly.
                AdvancedModeButtonsGridView.IsVisible = true;

                animation.Add(0, 1, new Animation(v => AdvancedModeButtonsGridView.Opacity = v, AdvancedModeButtonsGridView.Opacity, 1));
            }
        }
        else
        {
            SwitchSelection(isSelected: false);
            
            if (TileMode == ProductIngredientTileMode.Advanced)
            {
                // The grid is hidden only in the finished callback, so it stays visible while it
                // fades to 0.
                animation.Add(0, 1, new Animation(v => AdvancedModeButtonsGridView.Opacity = v, AdvancedModeButtonsGridView.Opacity, 0, finished: () =>
                {
                    AdvancedModeButtonsGridView.IsVisible = false;
                }));
            }
        }

        // In MAUI, committing under the same name on this view aborts a running animation of that
        // name. It runs 300 ms with 16 ms steps, about 19 frames.
        animation.Commit(this, "IsSelectedChangedAnimation", length: 300, rate: 16);
    }

    private void OnCanAddPropertyChanged(bool canAdd)
    {
        var animation = new Animation();

        if (canAdd)
        {
            AddButtonContent.IsVisible = true;

            animation.Add(0, 1, new Animation(v => AddButtonContent.Opacity = v, AddButtonContent.Opacity, 1));
        }
        else
        {
            animation.Add(0, 1, new Animation(v => AddButtonContent.Opacity = v, AddButtonContent.Opacity, 0, finished: () =>
            {
                AddButtonContent.IsVisible = false;
            }));
        }

        // A separate animation name keeps this fade from cancelling the quantity animation.
        animation.Commit(this, "canAddChangedAnimation", length: 300, rate: 16);
    }

    /// <summary>
    /// Deselection sets a zero-opacity Shadow rather than clearing it, and selection applies the
    /// shared Shadow2 style.
    /// </summary>
    private void SwitchSelection(bool isSelected)
    {
        if (!isSelected)
        {
            RootBorderView.Shadow = new Shadow
            {
                Opacity = 0.0f
            };
            return;
        }

        RootBorderView.Shadow = SolbeLio.Maui.CoreModule.Toolbox.Styles.Shadow2;
    }
}
