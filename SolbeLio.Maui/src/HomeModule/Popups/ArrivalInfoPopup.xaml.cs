/*
 * Code-behind for a popup that switches between an arrival-areas view and an arrival-details view
 * when its view model raises StateChange. Each switch runs on the main thread. The first switch
 * sets the starting visibility directly. Every switch then cross-fades and slides the two
 * components under one named animation. Subscriptions and animations are collected in one
 * CompositeDisposable, which the popup releases when it is disposed.
 */
using System.Reactive.Disposables;
using NORRATEC.Interfaces;
using NORRATEC.Mvvm.BaseObjects;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using ReactiveUI;
using SolbeLio.HomeModule.Enums;
using MITAREL.Core.Abstractions.Enums;
using MITAREL.Core.Abstractions.Interfaces;
using SolbeLio.Maui.CoreModule.BaseObjects;
using SolbeLio.HomeModule.NavigationModels;
using SolbeLio.HomeModule.ViewModels;

namespace SolbeLio.Maui.HomeModule.Popups;

public partial class ArrivalInfoPopup
    : SolbeLioPopup<ArrivalInfoViewModel, ArrivalInfoResultModel>
{
    /// <summary>
    /// Every switch commits under this one name on this popup, so MAUI aborts a running switch when
    /// a new one starts. The aborted animation's finished callback then receives cancelled = true.
    /// </summary>
    private const string ChangeViewAnimationName = "ChangeViewAnimation";
    /// <summary>
    /// The switch lasts 300 ms in total, so each half of it, fade-out then fade-in, takes 150 ms.
    /// </summary>
    private const uint ChangeViewAnimationDuration = 300;

    /// <summary>
    /// Horizontal offset in device-independent units. The outgoing component slides 10 units out:
    /// to -10 when details are shown, to +10 when areas return. The incoming component slides back
    /// to 0.
    /// </summary>
    public static int ContentTranslationX => 10;

    private readonly IMitarelDispatcher _dispatcher;
    private readonly IAsyncHelper _asyncHelper;
    private readonly CompositeDisposable _disposable;
    
    private bool _isDisposed;
    /// <summary>
    /// Stays false until the first state arrives, so PrepareViews runs exactly once.
    /// </summary>
    private bool _isInitialViewPrepared;

    protected override View BottomElementToApplySafeArea => BottomButton;
    protected override View OverlappableContainer => DetailsComponent;
    protected override VisualElement OverlappingElement => BottomButton;
    protected override View TopElementToApplySafeArea => HeaderView;

    public ArrivalInfoPopup(
        ArrivalInfoViewModel viewModel,
        IDeviceSpecificService deviceSpecificService,
        IMitarelDispatcher dispatcher,
        IAsyncHelper asyncHelper)
        : base(viewModel, deviceSpecificService)
    {
        _dispatcher = dispatcher;
        _asyncHelper = asyncHelper;
        InitializeComponent();
        _disposable = new CompositeDisposable();
        SubscribeToObservables();
    }

    private void SubscribeToObservables()
    {
        // The handler does not touch views directly. It marshals to the main thread because the
        // interaction may be raised from another thread.
        ViewModel.StateChange
            .RegisterHandler(interaction =>
            {
                _dispatcher.BeginInvokeOnMainThread(() =>
                {
                    ChangePageState(interaction.Input);
                });
            })
            .DisposeWith(_disposable);
    }

    private void ChangePageState(ArrivalInfoPopupState state)
    {
        // On the first state there is no earlier layout to animate from, so visibility is set
        // outright before the animation.
        if (!_isInitialViewPrepared)
        {
            PrepareViews(state);
        }

        AnimateStateChange(state);
    }
    
    private void AnimateStateChange(ArrivalInfoPopupState state)
    {
        // Resets the scroll position to the top without animating, so the incoming view starts at
        // its beginning. It is fire-and-forget and is not awaited.
        _asyncHelper.FireTaskAndForget(
            () => ScrollViewContent.ScrollToAsync(0, 0, false),
            AsyncMode.Raw);

        if (state == ArrivalInfoPopupState.ArrivalDetails)
        {
            // Both targets must be visible before the fade starts, or the fade-in would be
            // invisible.
            DetailsComponent.IsVisible = true;
            BackButtonContent.IsVisible = true;

            // Child animations use progress ranges of the parent. From 0 to 0.5 the areas fade and
            // slide out. From 0.5 to 1 the details and the back button fade and slide in. Each
            // starts from its current value, so an interrupted switch continues from where it
            // stopped.
            var animation = new Animation();

            // details content animation
            animation.Add(
                0,
                .5,
                new Animation(
                    v => AreaComponent.Opacity = v,
                    AreaComponent.Opacity,
                    0));

            animation.Add(
                .5,
                1,
                new Animation(
                    v => DetailsComponent.Opacity = v,
                    DetailsComponent.Opacity,
                    1));

            animation.Add(
                0,
                .5,
                new Animation(
                    v => AreaComponent.TranslationX = v,
                    AreaComponent.TranslationX,
                    -ContentTranslationX));

            animation.Add(
                .5,
                1,
                new Animation(
                    v => DetailsComponent.TranslationX = v,
                    DetailsComponent.TranslationX,
                    0));

            // back button animation
            animation.Add(
                .5,
                1,
                new Animation(
                    v => BackButtonContent.Opacity = v,
                    BackButtonContent.Opacity,
                    1));

            // Tying the animation to the composite disposable releases it together with the popup.
            animation
                .DisposeWith(_disposable)
                .Commit(this, ChangeViewAnimationName, length: ChangeViewAnimationDuration, easing: Easing.SinIn,
                    finished: (_, cancelled) =>
                    {
                        // If a newer switch aborted this one, AreaComponent must stay visible
                        // because the newer switch may be bringing it back.
                        if (!cancelled)
                        {
                            AreaComponent.IsVisible = false;
                        }
                    });
        }
        else
        {
            // Mirrors the details branch. The areas become visible first, the details and back
            // button fade out in the first half, and the areas return in the second half.
            AreaComponent.IsVisible = true;

            var animation = new Animation();

            // areas content animation
            animation.Add(
                0,
                .5,
                new Animation(
                    v => DetailsComponent.Opacity = v,
                    DetailsComponent.Opacity,
                    0));

            animation.Add(
                .5,
                1,
                new Animation(
                    v => AreaComponent.Opacity = v,
                    AreaComponent.Opacity,
                    1));

            animation.Add(
                0,
                .5,
                new Animation(
                    v => DetailsComponent.TranslationX = v,
                    DetailsComponent.TranslationX,
                    ContentTranslationX));

            animation.Add(
                .5,
                1,
                new Animation(
                    v => AreaComponent.TranslationX = v,
                    AreaComponent.TranslationX,
                    0));

            // back button animation
            animation.Add(
                0,
                .5,
                new Animation(
                    v => BackButtonContent.Opacity = v,
                    BackButtonContent.Opacity,
                    0));

            animation
                .DisposeWith(_disposable)
                .Commit(this, ChangeViewAnimationName, length: ChangeViewAnimationDuration, easing: Easing.SinIn,
                    finished: (_, cancelled) =>
                    {
                        // A cancelled run means a newer switch has taken over. Hiding the details
                        // here would blank the view that switch is showing.
                        if (cancelled)
                        {
                            return;
                        }

                        DetailsComponent.IsVisible = false;
                        BackButtonContent.IsVisible = false;
                    });
        }
    }
    
    /// <summary>
    /// Any state other than ArrivalAreas is treated as showing the details.
    /// </summary>
    private void PrepareViews(ArrivalInfoPopupState state)
    {
        if (state == ArrivalInfoPopupState.ArrivalAreas)
        {
            AreaComponent.IsVisible = true;
            DetailsComponent.IsVisible = false;
        }
        else
        {
            AreaComponent.IsVisible = false;
            DetailsComponent.IsVisible = true;
        }

        _isInitialViewPrepared = true;
    }
    
    /// <summary>
    /// The _isDisposed guard stops a repeated Dispose from disposing the composite twice. The base
    /// call still runs on every invocation.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (!_isDisposed)
        {
            _isDisposed = true;

            if (disposing)
            {
                // Disposing the composite unregisters the StateChange handler and releases the
                // committed animations.
                _disposable.Dispose();
            }
        }

        base.Dispose(disposing);
    }
}
