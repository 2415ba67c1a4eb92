/*
 * A MAUI header view for a menu flow page that mirrors the bound page model's open, completed and
 * enabled states with fading animations. When the binding context becomes a
 * SolbeLioMenuFlowPageModel, it subscribes to property-change observables for IsOpen, IsCompleted,
 * IsEnabled and SelectedProducts, then applies the model's current state directly without
 * animation. The subscriptions and every committed animation are added to one CompositeDisposable,
 * which is cleared on each rebinding and disposed with the view. On Android only, a tap recognizer
 * on MainGrid runs HeaderTappedCommand with the page model as its parameter, once both are
 * available.
 */
using System;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows.Input;
using SolbeLio.CoreModule.Resources;
using SolbeLio.OrderingModule.Models.MenuFlow;
using BusinessLogic.Core.Models.MenuFlow;
using NORRATEC.Mvvm.Maui.Extensions;
using Microsoft.Maui.Devices;
using SolbeLio.Maui.CoreModule.Components.BaseComponents;
using SolbeLio.Maui.CoreModule.Extensions;
using static SolbeLio.Maui.CoreModule.Toolbox.Styles;
using ToolboxStyles = SolbeLio.Maui.CoreModule.Toolbox.Styles;
using MITAREL.Core.Abstractions;
using MITAREL.Core.Extensions;

namespace SolbeLio.Maui.OrderingModule.Components.MenuFlow;

public partial class MenuFlowPageHeader : ContentView, IDisposable
{
    /// <summary>
    /// The change callback retries adding the tap recognizer, so the command may arrive before or
    /// after the binding context and the recognizer is still added when the second of the two is
    /// set.
    /// </summary>
    public static readonly BindableProperty HeaderTappedCommandProperty =
        BindablePropertyExtensions.CreateBindableProperty<MenuFlowPageHeader,
            ICommand>(
            host => host.HeaderTappedCommand,
            default,
            BindingMode.OneWay,
            default,
            tuple => tuple.Item1.OnHeaderTappedCommandChanged(),
            default,
            default,
            default);
    
    /// <summary>
    /// Milliseconds between animation frames; with the 300 ms duration below, each animation runs
    /// about 19 frames.
    /// </summary>
    private const uint AnimationRate = 16;
    private const uint AnimationDuration = 300; // Milliseconds
    
    /// <summary>
    /// Holds the observable subscriptions and the committed animations. Clear disposes them but
    /// leaves the container usable for the next model, while Dispose ends it for good.
    /// </summary>
    private readonly CompositeDisposable _disposable = new();
    private bool _isDisposed;
    
    /// <summary>
    /// Opacity of the whole header while the model is not enabled, used both for the initial state
    /// and as the fade target.
    /// </summary>
    public static double DisabledOpacity => 0.3d;
    
    private SolbeLioMenuFlowPageModel? PageModel => BindingContext as SolbeLioMenuFlowPageModel;
    
    public ICommand HeaderTappedCommand
    {
        get => (ICommand)GetValue(HeaderTappedCommandProperty);
        set => SetValue(HeaderTappedCommandProperty, value);
    }
    
    public MenuFlowPageHeader()
    {
        InitializeComponent();
    }
    
    /// <summary>
    /// PageModel is read without a null check, so this must only run while a
    /// SolbeLioMenuFlowPageModel is bound.
    /// </summary>
    public void SubscribeToObservables()
    {
        // Clearing first stops repeated calls, such as one per rebinding, from stacking duplicate
        // subscriptions on an earlier model.
        _disposable.Clear();
        // IsOpen has no DistinctUntilChanged, so every change notification replays the expand or
        // collapse animation. The value is read from the currently bound model on a background
        // scheduler, not taken from the event.
        PageModel.GetPropertyChangedObservable(nameof(PageModel.IsOpen))
            .ObserveOn(Scheduler.Default)
            .Select(_ => PageModel.IsOpen)
            .Subscribe(isOpen => MitarelCoreStatics.AsyncHelper.FireAndForget(() => OnIsOpenChanged(isOpen)))
            .DisposeWith(_disposable);

        // Repeated IsCompleted values are dropped, so the colour transition runs only when the
        // value actually flips.
        PageModel.GetPropertyChangedObservable(nameof(PageModel.IsCompleted))
            .ObserveOn(Scheduler.Default)
            .Select(_ => PageModel.IsCompleted)
            .DistinctUntilChanged()
            .Subscribe(isPageCompleted => MitarelCoreStatics.AsyncHelper.FireAndForget(() => OnPageIsCompletedChanged(isPageCompleted)))
            .DisposeWith(_disposable);
        
        // This handler is queued to the main thread because it sets InputTransparent and Opacity
        // on the view.
        PageModel.GetPropertyChangedObservable(nameof(PageModel.IsEnabled))
            .ObserveOn(Scheduler.Default)
            .Select(_ => PageModel.IsEnabled)
            .DistinctUntilChanged()
            .Subscribe(isEnabled => MitarelCoreStatics.Dispatcher.BeginInvokeOnMainThread(() => OnIsEnabledChanged(isEnabled)))
            .DisposeWith(_disposable);
        
        // Any SelectedProducts notification, whatever its value, remeasures the collapsed view
        // with unconstrained size on the view's dispatcher.
        PageModel.GetPropertyChangedObservable(nameof(PageModel.SelectedProducts))
            .ObserveOn(Scheduler.Default)
            .Subscribe(_ => Dispatcher.Dispatch(() =>
            {
                var measured = CollapsedHeaderView.Measure(double.PositiveInfinity, double.PositiveInfinity);
                var newHeaderHeight = measured.Height * 2;
                // Doubled heights above 61 are not applied: a measured height of 28 gives 56 and
                // is set, while 31 gives 62 and HeightRequest keeps its previous value.
                if (newHeaderHeight > 61d)
                    return;
                CollapsedHeaderView.HeightRequest = newHeaderHeight;
            }))
            .DisposeWith(_disposable);
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();
        // Any other context, including null, drops the subscriptions for the last model and
        // returns early.
        if (BindingContext is not SolbeLioMenuFlowPageModel page)
        {
            _disposable.Clear();
            return;
        }

        // Subscriptions are set up first, then the current state is applied directly, without
        // animation.
        SubscribeToObservables();
        OnPageChanged(page);
    }

    private void OnHeaderTappedCommandChanged() => TryAddHeaderGestureRecognizer();

    private void TryAddHeaderGestureRecognizer()
    {
        // At most one recognizer is ever added, since any existing gesture recognizer on MainGrid
        // blocks this. It also needs Android, a bound page model and a non-null command.
        if (DeviceInfo.Platform != DevicePlatform.Android ||
            MainGrid.GestureRecognizers.Any() ||
            PageModel is null ||
            HeaderTappedCommand is null)
            return;
        
        // The command parameter is the model bound at the moment the recognizer is created.
        MainGrid.GestureRecognizers.Add(new TapGestureRecognizer
        {
            Command = HeaderTappedCommand,
            CommandParameter = PageModel,
        });
    }

    private void OnPageChanged(SolbeLioMenuFlowPageModel pageModel)
    {
        if (pageModel is null)
            return;

        // The model's IsEnabled dims the whole header and stops it taking input.
        InputTransparent = !pageModel.IsEnabled;
        Opacity = pageModel.IsEnabled ? 1 : DisabledOpacity;

        // This checks the view's own IsEnabled, not the model's. The opacities show the collapsed
        // view when the model is closed and the expanded view when it is open, and the input flags
        // match the end states the animations in OnIsOpenChanged leave.
        if (IsEnabled)
        {
            CollapsedHeaderView.InputTransparent = !pageModel.IsOpen;
            CollapsedHeaderView.Opacity = !pageModel.IsOpen ? 1 : 0;
            ExpandedHeaderView.InputTransparent = pageModel.IsOpen;
            ExpandedHeaderView.Opacity = pageModel.IsOpen ? 1 : 0;    
        }
        
        // The model's OrderId is placed into the resource format string.
        PageIndicatorLabel.Text =
            string.Format(TextResources.MenuFlowPageContainerIndicatorStringFormatText, pageModel.OrderId);
        // These completed/normal colour pairs are the same targets that OnPageIsCompletedChanged
        // animates towards.
        PageIndicatorLabel.TextColor = pageModel.IsCompleted
            ? ToolboxStyles.MenuFlowPageContainer.ExpandedHeaderPageIndicatorCompletedTextColor
            : ToolboxStyles.MenuFlowPageContainer.ExpandedHeaderPageIndicatorTextColor;
        ExpandedHeaderPageIndicator.BackgroundColor = pageModel.IsCompleted
            ? ToolboxStyles.MenuFlowPageContainer.ExpandedHeaderPageIndicatorCompletedBackgroundColor
            : ToolboxStyles.MenuFlowPageContainer.ExpandedHeaderPageIndicatorBackgroundColor;
        ExpandedHeaderSelectionIndicator.BackgroundColor = pageModel.IsCompleted
            ? ToolboxStyles.MenuFlowPageContainer.ExpandedHeaderSelectionIndicatorCompletedBackgroundColor
            : ToolboxStyles.MenuFlowPageContainer.ExpandedHeaderSelectionIndicatorBackgroundColor;
        // The count and the tick indicator are shown one at a time, switched by IsCompleted.
        ExpandedHeaderSelectionCountIndicator.Opacity = pageModel.IsCompleted ? 0 : 1;
        ExpandedHeaderSelectionTickIndicator.Opacity = pageModel.IsCompleted ? 1 : 0;
        
        // Marks the last SolbeLioMenuFlowProduct in AvailableProducts. A null list or a list with
        // no such product changes nothing, and no other product's flag is reset.
        var lastProduct = pageModel.AvailableProducts?.OfType<SolbeLioMenuFlowProduct>().LastOrDefault();
        if (lastProduct is not null)
            lastProduct.IsLastOnPage = true;
        
        TryAddHeaderGestureRecognizer();
    }

    /// <summary>
    /// Ignored while the view itself is disabled. The outgoing view fades from its current opacity
    /// to 0 in the first half of the timeline and the incoming one fades in during the second, so
    /// each fade takes 150 of the 300 ms.
    /// </summary>
    private void OnIsOpenChanged(bool isOpened)
    {
        if (!IsEnabled)
            return;
        
        if (isOpened)
        {
            // Starting each fade from the current opacity lets a change that arrives mid-animation
            // continue from where the views are.
            var animation = new Animation();
            animation.Add(0, 0.5, new Animation(
                callback: v => CollapsedHeaderView.Opacity = v,
                start: CollapsedHeaderView.Opacity,
                end: 0,
                finished: () => ExpandedHeaderView.InputTransparent = true));
            animation.Add(0.5, 1, new Animation(
                callback: v => ExpandedHeaderView.Opacity = v,
                start: ExpandedHeaderView.Opacity,
                end: 1));
            // Once the whole animation ends, the collapsed view's input flag is set, completing
            // the input state for the open header.
            animation.DisposeWith(_disposable).Commit(this, "ExpanderHeaderAnimation", AnimationRate,
                AnimationDuration, finished: (_, _) => { CollapsedHeaderView.InputTransparent = false; });    
        }
        else
        {
            // Mirror image of the branch above: the expanded view fades out and the collapsed view
            // fades in.
            var animation = new Animation();
            animation.Add(0, 0.5, new Animation(
                callback: v => ExpandedHeaderView.Opacity = v,
                start: ExpandedHeaderView.Opacity,
                end: 0,
                finished: () => CollapsedHeaderView.InputTransparent = true));
            animation.Add(0.5, 1, new Animation(
                callback: v => CollapsedHeaderView.Opacity = v,
                start: CollapsedHeaderView.Opacity,
                end: 1));
            animation.DisposeWith(_disposable).Commit(this, "ExpanderHeaderAnimation", AnimationRate,
                AnimationDuration, finished: (_, _) => { ExpandedHeaderView.InputTransparent = false; });
        }
        
    }
    
    /// <summary>
    /// Input is switched at once, while opacity fades from its current value to 1 or to
    /// DisabledOpacity over 300 ms.
    /// </summary>
    private void OnIsEnabledChanged(bool isEnabled)
    {
        InputTransparent = !isEnabled;
        var animation = isEnabled
            ? new Animation(callback: v => Opacity = v, start: Opacity, end: 1)
            : new Animation(callback: v => Opacity = v, start: Opacity, end: DisabledOpacity);
        
        animation.DisposeWith(_disposable).Commit(this, "IsEnabledChangedAnimation", AnimationRate, AnimationDuration);
    }

    /// <summary>
    /// The three colours change over the whole timeline. The count indicator fades out during the
    /// first half and the tick fades in during the second, so the two indicators never overlap.
    /// </summary>
    private void OnPageIsCompletedChanged(bool isPageCompleted)
    {
        if (isPageCompleted)
        {
            var animation = new Animation();
            animation.Add(0, 1, new Animation(ExpandedHeaderPageIndicator.GetBackgroundColorToAnimationCallback(
                ToolboxStyles.MenuFlowPageContainer.ExpandedHeaderPageIndicatorCompletedBackgroundColor, "#00000000"), 0, 1));
            animation.Add(0, 1, new Animation(ExpandedHeaderSelectionIndicator.GetBackgroundColorToAnimationCallback(
                ToolboxStyles.MenuFlowPageContainer.ExpandedHeaderSelectionIndicatorCompletedBackgroundColor, "#00000000"), 0, 1));
            animation.Add(0, 1, new Animation(PageIndicatorLabel.TextColorToCallback(
                ToolboxStyles.MenuFlowPageContainer.ExpandedHeaderPageIndicatorCompletedTextColor), 0, 1));
            animation.Add(0, 0.5, new Animation(callback: v => ExpandedHeaderSelectionCountIndicator.Opacity = v,
                start: ExpandedHeaderSelectionCountIndicator.Opacity, end: 0));
            animation.Add(0.5, 1, new Animation(callback: v => ExpandedHeaderSelectionTickIndicator.Opacity = v,
                start: ExpandedHeaderSelectionTickIndicator.Opacity, end: 1));
            animation.DisposeWith(_disposable).Commit(this, "PageCompletedAnimation", AnimationRate, AnimationDuration);    
        }
        else
        {
            // Reverses the completed look: normal colours, with the tick fading out before the
            // count fades back in.
            var animation = new Animation();
            animation.Add(0, 1, new Animation(ExpandedHeaderPageIndicator.GetBackgroundColorToAnimationCallback(
                ToolboxStyles.MenuFlowPageContainer.ExpandedHeaderPageIndicatorBackgroundColor, "#00000000"), 0, 1));
            animation.Add(0, 1, new Animation(ExpandedHeaderSelectionIndicator.GetBackgroundColorToAnimationCallback(
                ToolboxStyles.MenuFlowPageContainer.ExpandedHeaderSelectionIndicatorBackgroundColor, "#00000000"), 0, 1));
            animation.Add(0, 1, new Animation(PageIndicatorLabel.TextColorToCallback(
                ToolboxStyles.MenuFlowPageContainer.ExpandedHeaderPageIndicatorTextColor), 0, 1));
            animation.Add(0, 0.5, new Animation(callback: v => ExpandedHeaderSelectionTickIndicator.Opacity = v,
                start: ExpandedHeaderSelectionTickIndicator.Opacity, end: 0));
            animation.Add(0.5, 1, new Animation(callback: v => ExpandedHeaderSelectionCountIndicator.Opacity = v,
                start: ExpandedHeaderSelectionCountIndicator.Opacity, end: 1));
            animation.DisposeWith(_disposable).Commit(this, "PageCompletedAnimation", AnimationRate, AnimationDuration);
        }
    }
    
    /// <summary>
    /// Only the managed container is released, and only when disposing; the flag makes later calls
    /// do nothing.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (_isDisposed)
            return;

        if (disposing) _disposable.Dispose();
        _isDisposed = true;
    }
    
    /// <summary>
    /// Disposing the container ends all subscriptions and animations; later DisposeWith calls on it
    /// get nothing running.
    /// </summary>
    public void Dispose()
    {
        Dispose(disposing: true);
        GC.SuppressFinalize(this);
    }
}
