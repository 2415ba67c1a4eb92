/*
 * Code-behind for a control that shows one online menu. Binding a new OnlineMenuModel runs
 * OnOnlineMenuModelChanged, which derives visibility, name, brand flag, brand colour and logo from
 * the model and raises PropertyChanged for each, so bindings in the control's markup stay in step.
 * The two command properties are only stored here for bindings to use.
 */
using System.Windows.Input;
using NORRATEC.Mvvm.Maui.Extensions;
using SolbeLio.CoreModule.Resources;
using SolbeLio.Maui.CoreModule.Extensions;
using SolbeLio.Maui.CoreModule.Toolbox;
using SolbeLio.OrderingModule.Models.OnlineMenu;
using Grid = Microsoft.Maui.Controls.Grid;

namespace SolbeLio.Maui.OrderingModule.Components.OrderPage;

public partial class VirtualBrandOnlineMenuContainer
{
    #region Bindable Properties

    /// <summary>
    /// The change callback takes the control from args.Item1 and passes args.Item3 to
    /// OnOnlineMenuModelChanged, so each new model re-derives every brand property below.
    /// </summary>
    public static readonly BindableProperty OnlineMenuModelProperty =
        BindablePropertyExtensions.CreateBindableProperty<VirtualBrandOnlineMenuContainer, OnlineMenuModel>(nameof(OnlineMenuModel), null, BindingMode.OneWay,
            defaultValueCreator: null,
            propertyChanged: args => args.Item1.OnOnlineMenuModelChanged(args.Item3));

    /// <summary>
    /// Stored only; nothing in this class executes this command.
    /// </summary>
    public static readonly BindableProperty PageSelectedCommandProperty = BindablePropertyExtensions.CreateBindableProperty<VirtualBrandOnlineMenuContainer, ICommand>(nameof(PageSelectedCommand), null, BindingMode.OneWay,
        defaultValueCreator: null);

    public static readonly BindableProperty SeeAllButtonCommandProperty = BindablePropertyExtensions.CreateBindableProperty<VirtualBrandOnlineMenuContainer, ICommand>(nameof(SeeAllButtonCommand), null, BindingMode.OneWay,
        defaultValueCreator: null);

    #endregion

    #region Private fields

    /// <summary>
    /// Plain fields, not bindable properties, so they can only be changed through the setters
    /// below, which notify bindings.
    /// </summary>
    private bool _isVirtualBrand;
    private Color _virtualBrandColor;
    private Uri _virtualBrandLogo;
    private string _name;

    #endregion

    #region Properties

    public OnlineMenuModel OnlineMenuModel
    {
        get => (OnlineMenuModel)GetValue(OnlineMenuModelProperty);
        set => SetValue(OnlineMenuModelProperty, value);
    }

    public ICommand SeeAllButtonCommand
    {
        get => (ICommand)GetValue(SeeAllButtonCommandProperty);
        set => SetValue(SeeAllButtonCommandProperty, value);
    }

    public ICommand PageSelectedCommand
    {
        get => (ICommand)GetValue(PageSelectedCommandProperty);
        set => SetValue(PageSelectedCommandProperty, value);
    }

    public bool IsVirtualBrand
    {
        get => _isVirtualBrand;
        set
        {
            // An unchanged value returns early, so bindings are not refreshed for repeated
            // assignments.
            if (value == _isVirtualBrand) return;
            _isVirtualBrand = value;
            OnPropertyChanged();
        }
    }

    public Color VirtualBrandColor
    {
        get => _virtualBrandColor;
        set
        {
            // The static Equals also handles null on either side, which the clearing branch below
            // relies on.
            if (Equals(value, _virtualBrandColor)) return;
            _virtualBrandColor = value;
            OnPropertyChanged();
        }
    }

    public Uri VirtualBrandLogo
    {
        get => _virtualBrandLogo;
        set
        {
            if (Equals(value, _virtualBrandLogo)) return;
            _virtualBrandLogo = value;
            OnPropertyChanged();
        }
    }

    public string Name
    {
        get => _name;
        set
        {
            if (value == _name) return;
            _name = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Builds a new Thickness on each read: 5 left and right, 4 top and bottom.
    /// </summary>
    public Thickness PageTilePadding => new(5, 4);

    #endregion

    #region Constructor

    public VirtualBrandOnlineMenuContainer()
    {
        InitializeComponent();
    }

    #endregion

    #region Private methods

    private void OnOnlineMenuModelChanged(OnlineMenuModel onlineMenu)
    {
        // The control hides itself when no model is bound or the model has no pages.
        IsVisible = onlineMenu != null && onlineMenu.Pages.Any();
        // A null model gives an empty name instead of null.
        Name = onlineMenu?.Name ?? "";

        // Only the brand fields are written here; when a later model is not a
        // VirtualBrandOnlineMenuModel, IsVirtualBrand, colour and logo are cleared,
        // so the bar and badge are hidden.
        if (onlineMenu is VirtualBrandOnlineMenuModel virtualOnlineMenu)
        {
            IsVirtualBrand = true;

            // The null-conditional call leaves the colour null when the model has no colour set.
            VirtualBrandColor = virtualOnlineMenu.VirtualBrandColor?.ToMauiColor();
            VirtualBrandLogo = virtualOnlineMenu.Logo;
        }
        else
        {
            IsVirtualBrand = false;
            VirtualBrandColor = null;
            VirtualBrandLogo = null;
        }
    }

    #endregion
}
