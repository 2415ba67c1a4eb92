/*
 * A menu-flow product tile that restyles itself and shows or hides a grid of extra buttons
 * according to the bound product's quantity. Assigning Product sets the selected look at once and
 * subscribes to that product's Quantity changes, which later fade the grid in or out. CanAddMore
 * fades the add button, but only when HasAddMoreButton is true. Subscriptions and animations are
 * collected in composite disposables that Dispose releases together.
 */
using System.Windows.Input;
using BusinessLogic.Core;
using MITAREL.Core.Extensions;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using NORRATEC.Mvvm.Maui.Extensions;
using SolbeLio.Maui.CoreModule.Extensions;
using SolbeLio.Maui.CoreModule.Toolbox;
using BusinessLogic.Core.Models.MenuFlow;
using SolbeLio.OrderingModule.Models.MenuFlow;
using MITAREL.Core.Abstractions;

namespace SolbeLio.Maui.OrderingModule.Components.MenuFlow;

public sealed partial class MenuFlowProductGridTile : IDisposable
{
    private readonly CompositeDisposable _disposable;
    /// <summary>
    /// Holds only the current product's subscription; cleared whenever a new product is assigned.
    /// </summary>
    private readonly CompositeDisposable _productCompositeDisposable;
    private bool _disposed;

    public MenuFlowProductGridTile()
    {
        InitializeComponent();

        _disposable = new();
        _productCompositeDisposable = new();
        // Nesting the per-product container inside the main one lets a single Dispose release
        // both.
        _disposable.Add(_productCompositeDisposable);
    }

    public static readonly BindableProperty HasAddMoreButtonProperty = BindablePropertyExtensions.CreateBindableProperty<MenuFlowProductGridTile, bool>(nameof(HasAddMoreButton), false, BindingMode.TwoWay);

    public static readonly BindableProperty AddMoreCommandProperty = BindablePropertyExtensions.CreateBindableProperty<MenuFlowProductGridTile, ICommand>(nameof(AddMoreCommand), null, BindingMode.TwoWay);

    public static readonly BindableProperty RemoveButtonCommandProperty = BindablePropertyExtensions.CreateBindableProperty<MenuFlowProductGridTile, ICommand>(nameof(RemoveButtonCommand), null, BindingMode.TwoWay);

    /// <summary>
    /// The change callback forwards tuple.Item3 from the property-change tuple to OnProductChanged.
    /// </summary>
    public static readonly BindableProperty ProductProperty = BindablePropertyExtensions.CreateBindableProperty<MenuFlowProductGridTile, SolbeLioMenuFlowProduct>(
        nameof(Product),
        null,
        BindingMode.TwoWay,
        default,
        (tuple) => tuple.Item1.OnProductChanged(tuple.Item3)
    );

    public static readonly BindableProperty TappedCommandProperty = BindablePropertyExtensions.CreateBindableProperty<MenuFlowProductGridTile, ICommand>(nameof(TappedCommand), null, BindingMode.TwoWay);


    public static readonly BindableProperty CanAddMoreProperty = BindablePropertyExtensions.CreateBindableProperty<MenuFlowProductGridTile, bool>(
        nameof(CanAddMore),
        false,
        BindingMode.TwoWay,
        default,
        (tuple) => tuple.Item1.OnCanAddMoreChanged(tuple.Item3)
        );

    public SolbeLioMenuFlowProduct Product
    {
        get => (SolbeLioMenuFlowProduct)GetValue(ProductProperty);
        set => SetValue(ProductProperty, value);
    }

    public bool HasAddMoreButton
    {
        get => (bool)GetValue(HasAddMoreButtonProperty);
        set => SetValue(HasAddMoreButtonProperty, value);
    }

    public ICommand AddMoreCommand
    {
        get => (ICommand)GetValue(AddMoreCommandProperty);
        set => SetValue(AddMoreCommandProperty, value);
    }

    public ICommand RemoveButtonCommand
    {
        get => (ICommand)GetValue(RemoveButtonCommandProperty);
        set => SetValue(RemoveButtonCommandProperty, value);
    }

    public ICommand TappedCommand
    {
        get => (ICommand)GetValue(TappedCommandProperty);
        set => SetValue(TappedCommandProperty, value);
    }

    public bool CanAddMore
    {
        get => (bool)GetValue(CanAddMoreProperty);
        set => SetValue(CanAddMoreProperty, value);
    }

    private void OnProductChanged(SolbeLioMenuFlowProduct product)
    {
        // A null product returns early, so the previous subscription and visuals stay as they
        // were.
        if (product == null) return;

        // Drops the subscription to the previous product, so that product's later changes no
        // longer drive this tile.
        _productCompositeDisposable.Clear();
        // The initial state is applied without animation; the subscription below only reacts to
        // later Quantity changes.
        SwitchSelection(product.Quantity > 0);

        if (product.Quantity > 0)
        {
            AdvancedButtonsGrid.IsVisible = true;
            AdvancedButtonsGrid.Opacity = 1;
        }
        else
        {
            AdvancedButtonsGrid.IsVisible = false;
            AdvancedButtonsGrid.Opacity = 0;
        }

        // DistinctUntilChanged skips notifications that repeat the last seen quantity, so 2 then 2
        // triggers one update, not two.
        product.GetPropertyChangedObservable(nameof(product.Quantity))
            .Select(_ => product.Quantity)
            .DistinctUntilChanged()
            .SubscribeOn(Scheduler.Default)
            .Subscribe(quantity => MitarelCoreStatics.AsyncHelper.FireAndForget(() => OnProductQuantityChanged(quantity)))
            .DisposeWith(_productCompositeDisposable);
    }

    private void OnProductQuantityChanged(int count)
    {
        if (count > 0)
        {
            SwitchSelection(true);
            AdvancedButtonsGrid.IsVisible = true;
            // Animating from the current opacity lets a reversed fade continue smoothly. Both
            // branches commit under the same name on this owner, so a new fade replaces a running
            // one. It runs at a 16 ms rate for 200 ms.
            new Animation(v => AdvancedButtonsGrid.Opacity = v, AdvancedButtonsGrid.Opacity, 1)
                .DisposeWith(_disposable)
                .Commit(this, "advancedButtonsGridAnimation", 16, 200);
        }
        else
        {
            SwitchSelection(false);
            // IsVisible is cleared only in the finished callback, after opacity reaches 0, so the
            // fade-out stays visible.
            new Animation(v => AdvancedButtonsGrid.Opacity = v, AdvancedButtonsGrid.Opacity, 0, null, () => AdvancedButtonsGrid.IsVisible = false)
                .DisposeWith(_disposable)
                .Commit(this, "advancedButtonsGridAnimation", 16, 200);
        }
    }

    private void OnCanAddMoreChanged(bool canAddMore)
    {
        // Tiles without an add-more button ignore CanAddMore changes entirely.
        if (!HasAddMoreButton) return;

        Animation animation = new();

        if (canAddMore)
        {
            // The button is made visible before fading in; hiding happens only after its fade-out
            // finishes.
            AddButton.IsVisible = true;
            animation.Add(0, 1, new Animation(v => AddButton.Opacity = v, AddButton.Opacity, 1));
        }
        else
        {
            animation.Add(0, 1, new Animation(v => AddButton.Opacity = v, AddButton.Opacity, 0, null, () => AddButton.IsVisible = false));
        }

        animation
            .DisposeWith(_disposable)
            .Commit(this, "canAddChangedAnimation", 16, 300);

    }

    private void SwitchSelection(bool isSelected)
    {
        RootBorderView.Shadow = isSelected ? Styles.MenuFlowProductTile.CardShadow : Styles.NoShadow;

        RootBorderView.Stroke = isSelected ? Styles.MenuFlowProductTile.SelectedBorderColor : Styles.MenuFlowProductTile.DefaultBorderColor;
        // Unselected tiles get a dashed 2-on, 2-off border with offset 1; selected tiles get a
        // solid border with offset 0.
        RootBorderView.StrokeDashArray = isSelected ? [] : [2, 2];
        RootBorderView.StrokeDashOffset = isSelected ? 0 : 1;
        RootBorderView.ForceUpdateStroke();
    }

    private void Dispose(bool disposing)
    {
        // Repeated calls return here, so the containers are disposed at most once.
        if (_disposed) return;

        if (disposing)
        {
            // Disposing the main container also disposes the nested per-product container added in
            // the constructor.
            _disposable.Dispose();
        }

        _disposed = true;
    }

    public void Dispose()
    {
        Dispose(true);
    }

}
