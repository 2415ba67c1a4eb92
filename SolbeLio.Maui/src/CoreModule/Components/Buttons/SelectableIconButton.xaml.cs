/*
 * A two-state icon button: bindable properties hold a glyph and a color for the unselected and
 * selected states. Whenever one of these changes, or IsSelected changes, the IconImage element is
 * redrawn with the pair that matches the current selection. ToggleIsSelectedCommand flips
 * IsSelected. Because IsSelected binds two-way, the new state also flows back to a bound source.
 * Size is passed straight through to IconImage.
 */
using NORRATEC.Mvvm;

using System.Windows.Input;
using Microsoft.Maui.Graphics;
using NORRATEC.Mvvm.Maui.Extensions;
using SolbeLio.Maui.CoreModule.Components.BaseComponents;
using SolbeLio.CoreModule.Resources.Fonts;
using NORRATEC.Mvvm.Maui.Commands;
using Microsoft.Maui.Controls.Shapes;

namespace SolbeLio.Maui.CoreModule.Components.Buttons;

public partial class SelectableIconButton
{
    public SelectableIconButton()
    {
        // The command is built before InitializeComponent because the property is get-only and
        // raises no change notification. XAML bindings to it that resolve during initialization
        // would otherwise read null and keep that value.
        ToggleIsSelectedCommand = new Command(ToggleIsSelected);
        InitializeComponent();
    }

    public ICommand ToggleIsSelectedCommand { get; }

    public ICommand Command
    {
        get => (ICommand)GetValue(CommandProperty);
        set => SetValue(CommandProperty, value);
    }

    public object CommandParameter
    {
        get => GetValue(CommandParameterProperty);
        set => SetValue(CommandParameterProperty, value);
    }

    public TaskIcon Icon
    {
        get => (TaskIcon)GetValue(IconProperty);
        set => SetValue(IconProperty, value);
    }

    public TaskIcon SelectedIcon
    {
        get => (TaskIcon)GetValue(SelectedIconProperty);
        set => SetValue(SelectedIconProperty, value);
    }

    public Color Color
    {
        get => (Color)GetValue(ColorProperty);
        set => SetValue(ColorProperty, value);
    }

    public Color SelectedIconColor
    {
        get => (Color)GetValue(SelectedIconColorProperty);
        set => SetValue(SelectedIconColorProperty, value);
    }
    public bool IsSelected
    {
        get => (bool)GetValue(IsSelectedProperty);
        set => SetValue(IsSelectedProperty, value);
    }

    public double Size
    {
        get => (double)GetValue(SizeProperty);
        set => SetValue(SizeProperty, value);
    }

    public static readonly BindableProperty CommandProperty =
        BindablePropertyExtensions.CreateBindableProperty<SelectableIconButton, ICommand>(
            "Command"
        );

    public static readonly BindableProperty CommandParameterProperty =
        BindablePropertyExtensions.CreateBindableProperty<SelectableIconButton, object>(
            "CommandParameter"
        );

    /// <summary>
    /// Each of the icon, color and selection callbacks re-runs ToggleIcon on the owning view
    /// (b.View) instead of applying only the changed value. The visible glyph and color depend on
    /// both the state values and IsSelected.
    /// </summary>
    public static readonly BindableProperty IconProperty =
        BindablePropertyExtensions.CreateBindableProperty<SelectableIconButton, TaskIcon>(
            nameof(Icon)
            , propertyChanged: b => b.View.ToggleIcon());

    public static readonly BindableProperty SelectedIconProperty =
        BindablePropertyExtensions.CreateBindableProperty<SelectableIconButton, TaskIcon>(
            nameof(SelectedIcon)
            , propertyChanged: b => b.View.ToggleIcon());

    public static readonly BindableProperty ColorProperty =
        BindablePropertyExtensions.CreateBindableProperty<SelectableIconButton, Color>(
            nameof(Color)
            , propertyChanged: b => b.View.ToggleIcon());

    public static readonly BindableProperty SelectedIconColorProperty =
        BindablePropertyExtensions.CreateBindableProperty<SelectableIconButton, Color>(
            nameof(SelectedIconColor)
            , propertyChanged: b => b.View.ToggleIcon());

    /// <summary>
    /// Two-way, so a flip made by ToggleIsSelected is written back to the bound source as well as
    /// redrawing the icon.
    /// </summary>
    public static readonly BindableProperty IsSelectedProperty =
        BindablePropertyExtensions.CreateTwoWayBindableProperty<SelectableIconButton, bool>(
            nameof(IsSelected)
            , propertyChanged: b => b.View.ToggleIcon());

    /// <summary>
    /// Size skips ToggleIcon and copies the new value directly onto IconImage.Size.
    /// </summary>
    public static readonly BindableProperty SizeProperty =
        BindablePropertyExtensions.CreateBindableProperty<SelectableIconButton, double>(
            nameof(Size)
            , propertyChanged: b => b.View.IconImage.Size = b.NewValue);

    #region methods

    private void ToggleIsSelected()
    {
        IsSelected = !IsSelected;
    }

    /// <summary>
    /// ToggleIcon reads every property fresh, so the order in which they are set does not matter.
    /// For example, with IsSelected true the glyph becomes SelectedIcon and the color
    /// SelectedIconColor. With IsSelected false they become Icon and Color.
    /// </summary>
    private void ToggleIcon()
    {
        IconImage.FontGlyph =
            IsSelected ?
            SelectedIcon :
            Icon;

        IconImage.Color =
            IsSelected ?
            SelectedIconColor :
            Color;
    }

    #endregion
}
