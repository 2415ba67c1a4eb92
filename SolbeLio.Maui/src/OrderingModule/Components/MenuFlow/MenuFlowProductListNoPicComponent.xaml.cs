/*
 * A reusable MAUI view for one menu-flow product row: a parent page binds a product model, two
 * display flags and add/remove commands onto it. Each value lives in the BindableObject property
 * store through GetValue/SetValue rather than in a field, so bindings, styles and the view's own
 * markup all read and write the same value.
 */
namespace SolbeLio.Maui.OrderingModule.Components.MenuFlow;

using NORRATEC.Mvvm.Maui.Extensions;
using SolbeLio.OrderingModule.Models.MenuFlow;
using static SolbeLio.Maui.CoreModule.Toolbox.Styles;

public partial class MenuFlowProductListNoPicComponent : ContentView
{
    #region Constructors

    public MenuFlowProductListNoPicComponent()
    {
        // Builds the view's visual tree from its XAML half; it must run before any named element
        // is used.
        InitializeComponent();
    }

    #endregion

    #region BindableProperties

    /// <summary>
    /// Each property is registered with its owner and value type, and takes its name from nameof,
    /// so renaming the CLR wrapper keeps the registration in step.
    /// </summary>
    public static readonly BindableProperty MenuFlowProductModelProperty =
        BindablePropertyExtensions.CreateBindableProperty<MenuFlowProductListNoPicComponent, SolbeLioMenuFlowProduct>(
            nameof(MenuFlowProductModel));

    public static readonly BindableProperty HideDividerProperty =
        BindablePropertyExtensions.CreateBindableProperty<MenuFlowProductListNoPicComponent, bool>(nameof(HideDivider));

    public static readonly BindableProperty CanAddMoreProperty =
        BindablePropertyExtensions.CreateBindableProperty<MenuFlowProductListNoPicComponent, bool>(nameof(CanAddMore));

    /// <summary>
    /// Both commands are nullable, so a parent may leave either unset.
    /// </summary>
    public static readonly BindableProperty AddButtonCommandProperty =
        BindablePropertyExtensions.CreateBindableProperty<MenuFlowProductListNoPicComponent, System.Windows.Input.ICommand?>(nameof(AddButtonCommand));

    public static readonly BindableProperty RemoveButtonCommandProperty =
        BindablePropertyExtensions.CreateBindableProperty<MenuFlowProductListNoPicComponent, System.Windows.Input.ICommand?>(nameof(RemoveButtonCommand));

    #endregion

    #region Public Properties

    public SolbeLioMenuFlowProduct MenuFlowProductModel
    {
        // The stored object is cast directly, so a bound value of another type throws
        // InvalidCastException here.
        get => (SolbeLioMenuFlowProduct)GetValue(MenuFlowProductModelProperty);
        set => SetValue(MenuFlowProductModelProperty, value);
    }

    public bool CanAddMore
    {
        get => (bool)GetValue(CanAddMoreProperty);
        set => SetValue(CanAddMoreProperty, value);
    }

    public bool HideDivider
    {
        get => (bool)GetValue(HideDividerProperty);
        set => SetValue(HideDividerProperty, value);
    }

    public System.Windows.Input.ICommand? AddButtonCommand
    {
        get => (System.Windows.Input.ICommand?)GetValue(AddButtonCommandProperty); 
        set => SetValue(AddButtonCommandProperty, value);
    }
    
    public System.Windows.Input.ICommand? RemoveButtonCommand
    {
        get => (System.Windows.Input.ICommand?)GetValue(RemoveButtonCommandProperty); 
        set => SetValue(RemoveButtonCommandProperty, value);
    }

    #endregion
}
