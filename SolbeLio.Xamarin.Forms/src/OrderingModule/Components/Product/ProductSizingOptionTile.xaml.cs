/*
 * A tile that shows one sizing option, fading a selection badge in or out as the option's
 * IsSelected value changes. Setting SizingOption drops any earlier subscription, applies the
 * option's current state at once, then subscribes to later IsSelected changes. When each fade
 * finishes, the root view gets a shadow if the option is selected and loses it otherwise. The
 * subscriptions are handed to a DisposeOnUnloadBehavior together with a callback that re-runs the
 * setup for the current option.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows.Input;
using NORRATEC.Extensions;
using NORRATEC.Mvvm.Xamarin.Behaviors;
using SolbeLio.OrderingModule.Models.Product;
using SolbeLio.Xamarin.Forms.CoreModule.Helpers;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.Product;

public partial class ProductSizingOptionTile : ContentView
{
        public static readonly BindableProperty SizingOptionProperty =
            BindableProperty.Create(
                nameof(SizingOption),
                typeof(SolbeLioSizingOption),
                typeof(ProductSizingOptionTile),
                defaultValue: default(SolbeLioSizingOption),
                defaultBindingMode: BindingMode.OneWay,
                propertyChanged: (bindable, _, newValue) =>
                {
                    ((ProductSizingOptionTile) bindable).OnSizingOptionChanged((SolbeLioSizingOption?) newValue);
                });

        public static readonly BindableProperty TappedCommandProperty =
            BindableProperty.Create(
                nameof(TappedCommand),
                typeof(ICommand),
                typeof(ProductSizingOptionTile),
                defaultValue: default(ICommand),
                defaultBindingMode: BindingMode.OneWay);

    /// <summary>
    /// Holds the IsSelected subscription for the current option, so switching options stops updates
    /// from the previous one.
    /// </summary>
    private readonly CompositeDisposable _sizingOptionDisposable;

    public SolbeLioSizingOption? SizingOption
    {
        get { return (SolbeLioSizingOption?)GetValue(SizingOptionProperty); }
        set { SetValue(SizingOptionProperty, value); }
    }

    public ICommand? TappedCommand
    {
        get { return (ICommand?)GetValue(TappedCommandProperty); }
        set { SetValue(TappedCommandProperty, value); }
    }
    
    public DashPattern BorderDashPattern { get; } = PancakeBorderDashHelper.GetDashPattern(1);

    public ProductSizingOptionTile()
    {
        InitializeComponent();
        _sizingOptionDisposable = new CompositeDisposable();

        Content.Behaviors.Add(new DisposeOnUnloadBehavior(_sizingOptionDisposable, () =>
        {
            OnSizingOptionChanged(SizingOption);
        }));
    }

    private void OnSizingOptionChanged(SolbeLioSizingOption? sizingOption)
    {
        // Clear disposes and removes the old subscriptions but leaves the container usable, so the
        // new subscription below can still be added.
        _sizingOptionDisposable.Clear();

        if (sizingOption is not null)
        {
            OnIsSelectedChanged(sizingOption.IsSelected);
        }

        // Each change notification is mapped to a fresh read of IsSelected, so the handler always
        // gets the current value.
        SizingOption
            ?.GetPropertyChangedObservable(nameof(SizingOption.IsSelected))
            .Select(_ => SizingOption.IsSelected)
            .Subscribe(OnIsSelectedChanged)
            .DisposeWith(_sizingOptionDisposable);
    }

    private void OnIsSelectedChanged(bool isSelected)
    {
        var animate = new Animation();

        if (isSelected)
        {
            // Starting from the current opacity lets an interrupted fade carry on smoothly instead
            // of jumping.
            animate.Add(0, 1, new Animation(v => SelectionBadge.Opacity = v, SelectionBadge.Opacity, 1));
        }
        else
        {
            animate.Add(0, 1, new Animation(v => SelectionBadge.Opacity = v, SelectionBadge.Opacity, 0));
        }

        // Reusing the name "SelectionAnimation" replaces a fade that is still running; it runs in
        // 16 ms steps for 300 ms.
        animate.Commit(this, "SelectionAnimation", 16, 300,
            finished: (d, b) =>
            {
                HandleBackgroundOpacity(isSelected);
            });
    }
    
    private void HandleBackgroundOpacity(bool isSelected)
    {
        if (!isSelected)
        {
            RootPancakeView.Shadow = null;
            return;
        }

        RootPancakeView.Shadow = Styles.Shadow2;
    }
}
