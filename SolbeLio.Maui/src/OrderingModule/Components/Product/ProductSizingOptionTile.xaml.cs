/*
 * Shows a sizing option as a tile whose badge fades in or out and whose border shadow follows the
 * option's IsSelected flag. Setting SizingOption, or the callback given to the behavior, runs
 * OnSizingOptionChanged. That method drops earlier subscriptions, applies the current state and
 * listens for IsSelected changes. Each change animates the badge, then swaps the shadow.
 */
using static Microsoft.Maui.Controls.Grid;
using System.Reactive.Linq;
using System.Windows.Input;
using System.Reactive.Disposables;
using SolbeLio.Maui.CoreModule.Toolbox;
using SolbeLio.OrderingModule.Models.Product;
using NORRATEC.Mvvm.Maui.Extensions;
using MITAREL.Core.Extensions;
using NORRATEC.Mvvm.Maui.Behaviors;

namespace SolbeLio.Maui.OrderingModule.Components.Product;

public partial class ProductSizingOptionTile
{
    #region Fields

    /// <summary>
    /// Holds the IsSelected subscription; it is cleared on every rewire so only one option drives
    /// the tile.
    /// </summary>
    private readonly CompositeDisposable _sizingOptionDisposable;

    #endregion // Fields

    #region Constructors

    public ProductSizingOptionTile()
    {
        // Initialization
        InitializeComponent();

        _sizingOptionDisposable = new();
        // The behavior gets this same disposable and a callback that rewires to whatever
        // SizingOption is set when it runs.
        Content.Behaviors.Add(new DisposeOnUnloadBehavior(_sizingOptionDisposable, () => OnSizingOptionChanged(SizingOption)));
    }

    #endregion // Constructors

    #region Methods

    private void OnSizingOptionChanged(SolbeLioSizingOption? sizingOption)
    {
        // Without this, a previously bound option would keep animating the badge.
        _sizingOptionDisposable.Clear();

        if (sizingOption is not null)
        {
            OnIsSelectedChanged(sizingOption.IsSelected);
        }

        if (SizingOption is { } so)
        {
            // Reads the property rather than the parameter, so the value comes from the option
            // bound when the notification arrives.
            so.GetPropertyChangedObservable(nameof(so.IsSelected)).Select(_ => SizingOption!.IsSelected)
                .Subscribe(OnIsSelectedChanged)
                .DisposeWith(_sizingOptionDisposable);
        }
    }

    private void OnIsSelectedChanged(bool isSelected)
    {
        var selectionBadgAnimation = new Animation();
        if (isSelected)
        {
            selectionBadgAnimation.Add(0, 1, new Animation(v => SelectionBadge.Opacity = v, SelectionBadge.Opacity, 1));
        }
        else
        {
            selectionBadgAnimation.Add(0, 1, new Animation(v => SelectionBadge.Opacity = v, SelectionBadge.Opacity, 0));
        }

        // Steps every 16 ms for 300 ms, and the shadow changes only after the fade ends. For
        // example, deselecting fades opacity from 1 to 0 and then sets NoShadow.
        selectionBadgAnimation.Commit(this, "SelectionAnimation", 16, 300, null, (v, c) => HandleBackgroundOpacity(isSelected));
    }

    private void HandleBackgroundOpacity(bool isSelected)
    {
        if (isSelected)
        {
            RootBorderView.Shadow = Styles.Shadow2;
        }
        else
        {
            RootBorderView.Shadow = Styles.NoShadow;
        }
    }

    #endregion // Methods

    #region Properties

    public SolbeLioSizingOption? SizingOption
    {
        get => (SolbeLioSizingOption?)GetValue(SizingOptionProperty);
        set => SetValue(SizingOptionProperty, value);
    }

    /// <summary>
    /// The change callback passes the tuple's third item to OnSizingOptionChanged on the tile in
    /// its first item.
    /// </summary>
    public static readonly BindableProperty SizingOptionProperty = BindablePropertyExtensions.CreateBindableProperty<ProductSizingOptionTile, SolbeLioSizingOption?>(nameof(SizingOption), null, BindingMode.OneWay, null, static tuple => tuple.Item1.OnSizingOptionChanged(tuple.Item3));

    public ICommand? TappedCommand
    {
        get => (ICommand?)GetValue(TappedCommandProperty);
        set => SetValue(TappedCommandProperty, value);
    }

    public static readonly BindableProperty TappedCommandProperty = BindablePropertyExtensions.CreateBindableProperty<ProductSizingOptionTile, ICommand?>(nameof(TappedCommand), null, BindingMode.OneWay);

    #endregion // Properties
}
