/*
 * Holds one menu-flow product, a flag saying whether more may be added, and four commands that
 * each take that product, all as one-way bindable properties so a parent view can bind its own
 * state and handlers into each item. Each CLR property only reads or writes its backing
 * BindableProperty through GetValue and SetValue, so a binding and a direct assignment share one
 * stored value.
 */
namespace SolbeLio.Maui.OrderingModule.Components.MenuFlow;

using CommunityToolkit.Mvvm.Input;

using NORRATEC.Mvvm.Maui.Commands;
using NORRATEC.Mvvm.Maui.Extensions;

using SolbeLio.OrderingModule.Models.MenuFlow;

public partial class MenuFlowMultiSelectItemComponent : ContentView
{
    /// <summary>
    /// Registered through a generic extension keyed on this view type; Product holds its type's
    /// default value until a binding or assignment supplies one.
    /// </summary>
    public static readonly BindableProperty ProductProperty =
        BindablePropertyExtensions.CreateBindableProperty<MenuFlowMultiSelectItemComponent, SolbeLioMenuFlowProduct>(
            nameof(Product),
            default,
            BindingMode.OneWay);

    /// <summary>
    /// Defaults to false until the parent binds or sets a value.
    /// </summary>
    public static readonly BindableProperty CanAddMoreProperty =
        BindablePropertyExtensions.CreateBindableProperty<MenuFlowMultiSelectItemComponent, bool>(
            nameof(CanAddMore),
            default,
            BindingMode.OneWay);

    /// <summary>
    /// Commands are typed on the product, so each bound command receives a SolbeLioMenuFlowProduct
    /// argument; OneWay means the view never writes a command back to its binding source.
    /// </summary>
    public static readonly BindableProperty IncreaseProductQuantityCommandProperty =
        BindablePropertyExtensions.CreateBindableProperty<MenuFlowMultiSelectItemComponent, RelayCommand<SolbeLioMenuFlowProduct>>(
            nameof(IncreaseProductQuantityCommand),
            default,
            BindingMode.OneWay);

    public static readonly BindableProperty DecreaseProductQuantityCommandProperty =
        BindablePropertyExtensions.CreateBindableProperty<MenuFlowMultiSelectItemComponent, RelayCommand<SolbeLioMenuFlowProduct>>(
            nameof(DecreaseProductQuantityCommand),
            default,
            BindingMode.OneWay);

    public static readonly BindableProperty RemoveProductCommandProperty =
        BindablePropertyExtensions.CreateBindableProperty<MenuFlowMultiSelectItemComponent, RelayCommand<SolbeLioMenuFlowProduct>>(
            nameof(RemoveProductCommand),
            default,
            BindingMode.OneWay);

    /// <summary>
    /// Edit is typed as SingleExecutionAsyncCommand rather than RelayCommand like the other three,
    /// so a parent must supply that command type.
    /// </summary>
    public static readonly BindableProperty EditCommandProperty =
        BindablePropertyExtensions.CreateBindableProperty<MenuFlowMultiSelectItemComponent, SingleExecutionAsyncCommand<SolbeLioMenuFlowProduct>>(
            nameof(EditCommand),
            default,
            BindingMode.OneWay);
            
     public MenuFlowMultiSelectItemComponent()
    {
        // Builds the XAML-declared layout; bindable values live in the property store.
        this.InitializeComponent();
    }

    public SolbeLioMenuFlowProduct Product
    {
        get => (SolbeLioMenuFlowProduct)this.GetValue(ProductProperty);
        set => this.SetValue(ProductProperty, value);
    }

    public bool CanAddMore
    {
        // Unboxing is safe because the registered default is false, never null.
        get => (bool)this.GetValue(CanAddMoreProperty);
        set => this.SetValue(CanAddMoreProperty, value);
    }

    public RelayCommand<SolbeLioMenuFlowProduct> IncreaseProductQuantityCommand
    {
        get => (RelayCommand<SolbeLioMenuFlowProduct>)this.GetValue(IncreaseProductQuantityCommandProperty);
        set => this.SetValue(IncreaseProductQuantityCommandProperty, value);
    }

    public RelayCommand<SolbeLioMenuFlowProduct> DecreaseProductQuantityCommand
    {
        get => (RelayCommand<SolbeLioMenuFlowProduct>)this.GetValue(DecreaseProductQuantityCommandProperty);
        set => this.SetValue(DecreaseProductQuantityCommandProperty, value);
    }

    public RelayCommand<SolbeLioMenuFlowProduct> RemoveProductCommand
    {
        get => (RelayCommand<SolbeLioMenuFlowProduct>)this.GetValue(RemoveProductCommandProperty);
        set => this.SetValue(RemoveProductCommandProperty, value);
    }
    
    public SingleExecutionAsyncCommand<SolbeLioMenuFlowProduct> EditCommand
    {
        // The getter casts to the exact command type registered above.
        get => (SingleExecutionAsyncCommand<SolbeLioMenuFlowProduct>)this.GetValue(EditCommandProperty);
        set => this.SetValue(EditCommandProperty, value);
    }
}
