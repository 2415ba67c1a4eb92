/*
 * Keeps a product-extras expander in step with its bound data by showing its content area only
 * when the extras section has ingredients. It shows a clear button only while some are selected.
 * Setting Extras or ClearExtrasCommand runs a change callback, and both paths end in the instance
 * method that sets the clear button's visibility and whether it takes input.
 */
using System.Windows.Input;
using CommunityToolkit.Maui.Converters;
using SolbeLio.CommonModule.Commands;
using SolbeLio.CoreModule.Resources;
using SolbeLio.Maui.CoreModule.Components.Buttons;
using SolbeLio.Maui.CoreModule.Converters;
using SolbeLio.Maui.OrderingModule.Selectors;
using SolbeLio.OrderingModule.Models.Product;

namespace SolbeLio.Maui.OrderingModule.Components.Product;

public partial class ProductExtrasExpanderContainer
{
    /// <summary>
    /// Each new Extras value runs ShowExtrasView, which sets the content area and then the clear
    /// button.
    /// </summary>
    public static readonly BindableProperty ExtrasProperty=BindableProperty.Create(
    nameof(Extras),
    typeof(SolbeLioProductExtraSection),
    typeof(ProductExtrasExpanderContainer),
    propertyChanged:ShowExtrasView);

    public SolbeLioProductExtraSection Extras
    {
        get=>(SolbeLioProductExtraSection)GetValue(ExtrasProperty);
        set=>SetValue(ExtrasProperty,value);
    }

    /// <summary>
    /// Has no change callback, so setting it updates nothing in this class.
    /// </summary>
    public static readonly BindableProperty IsExpandedProperty=BindableProperty.Create(
    nameof(IsExpanded),
    typeof(bool),
    typeof(ProductExtrasExpanderContainer));

    public bool IsExpanded
    {
        get=>(bool)GetValue(IsExpandedProperty);
        set=>SetValue(IsExpandedProperty,value);
    }

    /// <summary>
    /// Swapping the command re-checks the clear button, because its input state depends on the
    /// command.
    /// </summary>
    public static readonly BindableProperty ClearExtrasCommandProperty=BindableProperty.Create(
    nameof(ClearExtrasCommand),
    typeof(ICommand),
    typeof(ProductExtrasExpanderContainer),
    propertyChanged:SetClearButtonVisibility);

    public ICommand ClearExtrasCommand
    {
        get=>(ICommand)GetValue(ClearExtrasCommandProperty);
        set=>SetValue(ClearExtrasCommandProperty,value);
    }

    public ProductExtrasExpanderContainer()=>
    InitializeComponent();

    static void SetClearButtonVisibility(BindableObject bindable,object? oldValue,object? newValue)
    {
        var instance=(ProductExtrasExpanderContainer)bindable;
        instance.SetClearButtonVisibility();
    }

    static void ShowExtrasView(BindableObject bindable,object? oldValue,object? newValue)
    {
        var instance=(ProductExtrasExpanderContainer)bindable;
        instance.ExpanderContent.IsVisible=instance.Extras.Ingredients.Any();
        // A hidden content area also ignores input, so an empty ingredient list takes no taps.
        instance.ExpanderContent.InputTransparent=!instance.ExpanderContent.IsVisible;
        instance.SetClearButtonVisibility();
    }

    void SetClearButtonVisibility()
    {
        // With a null command neither branch runs, and the button keeps whatever state it had.
        if(ClearExtrasCommand is AsyncCommand clearExtrasCommand)
        {
            // Needs both the flag and a count above zero. A null Extras fails the pattern, so the
            // button hides.
            ClearButton.IsVisible=Extras is{AtLeastOneSelected:true} and{SelectedIngredientsCount:>0};
            ClearButton.InputTransparent=!clearExtrasCommand.CanExecuteExecution;
        }
        else if(ClearExtrasCommand is not null)
        {
            ClearButton.IsVisible=Extras is{AtLeastOneSelected:true} and{SelectedIngredientsCount:>0}&&ClearExtrasCommand is not null;
            // Other commands are asked CanExecute with a null parameter.
            ClearButton.InputTransparent=!ClearExtrasCommand.CanExecute(null);
        }
    }
}
