/*
 * Shows a popup with a log-in tab and a sign-up tab. Within each tab, the user moves between a
 * method-choice view and a lazily loaded inner form, and every switch uses cross-fade-and-slide
 * animations. Tab taps go through ChangeTabAsync. The mobile-number tiles go through
 * ChangeToInnerViewAsync, and the back icon goes through BackFromInnerViewAsync followed by a
 * view-model reset. CurrentTab and the two per-tab inner flags derive IsInnerView, which a
 * reactive subscription watches to swap the header's close icon for a back icon. The subscription
 * and every committed animation are added to one composite disposable that Dispose releases.
 */
using System.Reactive.Disposables;
using System.Reactive.Linq;
using CommunityToolkit.Maui.Views;
using NORRATEC.Interfaces;
using NORRATEC.Mvvm.Maui.Commands;
using NORRATEC.Mvvm.Maui.Extensions;
using ReactiveUI;
using SolbeLio.Maui.CoreModule.BaseObjects;
using SolbeLio.Maui.CoreModule.Extensions;
using static SolbeLio.Maui.CoreModule.Toolbox.Styles;
using SolbeLio.Maui.ProfileModule.Components;
using SolbeLio.ProfileModule.Enums;
using SolbeLio.ProfileModule.ViewModels;
using Colors = Microsoft.Maui.Graphics.Colors;
using Font = Microsoft.Maui.Font;

namespace SolbeLio.Maui.ProfileModule.Popups;

public partial  class LogInSignUpPopup : SolbeLioPopup<LogInSignUpViewModel>
{
    /// <summary>
    /// Handle name shared by ChangeToInnerViewAsync and BackFromInnerViewAsync, so entering and
    /// leaving an inner view commit under the same name on this popup.
    /// </summary>
    private const string ChangeInnerViewAnimationName = "ChangeInnerViewAnimation";
    /// <summary>
    /// Duration in milliseconds for all tab, inner-view and header-icon animations. Most of them
    /// spend the first half (0 to 0.5) fading out and the second half (0.5 to 1) fading in.
    /// </summary>
    private const uint   ChangeViewAnimationDuration  = 300;

    /// <summary>
    /// Holds the IsInnerView subscription and each animation built here; it is disposed once, in
    /// Dispose.
    /// </summary>
    private readonly System.Reactive.Disposables.CompositeDisposable _disposable;

    private bool _isDisposed = false;

    /// <summary>
    /// Inner-view flags are kept per tab, so each tab remembers whether it was showing its inner
    /// form when the user switches away and back.
    /// </summary>
    private bool _isInnerLogInView;

    private bool                        _isInnerSignUpView;
    private LogInSignUpTab _currentTab;

    protected override View TopElementToApplySafeArea => HeaderView;

    protected override View BottomElementToApplySafeArea => MainGrid;

    /// <summary>
    /// The setter raises a change for IsInnerView rather than for itself, because IsInnerView is
    /// the property the subscription observes.
    /// </summary>
    private bool IsInnerLogInView
    {
        get => _isInnerLogInView;
        set
        {
            _isInnerLogInView = value;
            OnPropertyChanged(nameof(IsInnerView));
        }
    }

    private bool IsInnerSignUpView
    {
        get => _isInnerSignUpView;
        set
        {
            _isInnerSignUpView = value;
            OnPropertyChanged(nameof(IsInnerView));
        }
    }

    /// <summary>
    /// The setter also notifies IsInnerView, because the flag it reads depends on the tab. Example:
    /// log-in inner true, sign-up inner false; switching to SignUp turns IsInnerView from true to
    /// false, so the header goes back to the close icon.
    /// </summary>
    public LogInSignUpTab CurrentTab
    {
        get => _currentTab;
        private set
        {
            _currentTab = value;
            OnPropertyChanged(nameof(CurrentTab));
            OnPropertyChanged(nameof(IsInnerView));
        }
    }

    /// <summary>
    /// Any tab value other than LogIn or SignUp throws instead of yielding a flag.
    /// </summary>
    private bool IsInnerView => CurrentTab switch
    {
        LogInSignUpTab.LogIn  => IsInnerLogInView,
        LogInSignUpTab.SignUp => IsInnerSignUpView,
        _                     => throw new ArgumentOutOfRangeException(nameof(CurrentTab), CurrentTab, null)
    };

    /// <summary>
    /// Horizontal offset used to slide outgoing content 10 units aside while incoming content
    /// returns to a translation of 0.
    /// </summary>
    public double ContentTranslationX => 10;

    /// <summary>
    /// Named elements exist only after InitializeComponent, so commands are wired after it. Both
    /// tab recognizers share one command instance, which receives the target tab as its parameter.
    /// _disposable must be created before SubscribeToObservables, which adds to it.
    /// </summary>
    public LogInSignUpPopup(LogInSignUpViewModel viewModel, IDeviceSpecificService deviceSpecificService) : base(viewModel, deviceSpecificService)
    {
        InitializeComponent();

        LogInTabGestureRecognizer.Command  = SignUpTabGestureRecognizer.Command = new SingleExecutionAsyncCommand<LogInSignUpTab>(ChangeTabAsync);
        LogInMobileNumberTile.Command      = new SingleExecutionAsyncCommand(OnLogInByMobileNumberCommandAsync);
        SignUpMobileNumberTile.Command     = new SingleExecutionAsyncCommand(OnSignUpByMobileNumberCommandAsync);
        GoBackIcon.Command                 = new SingleExecutionAsyncCommand(OnGoBackCommandAsync);

        _disposable = [];

        SubscribeToObservables();
    }

    /// <summary>
    /// Preloads the sign-up subview once the popup has finished appearing. The log-in subview is
    /// loaded on first use instead.
    /// </summary>
    protected override async Task OnAppearingAnimationEndAsync()
    {
        await base.OnAppearingAnimationEndAsync();

        await LazySignUpSubview.LoadViewAsync();
    }

    /// <summary>
    /// Sizes the tab indicator from the popup's Width at the start of the appearing animation and
    /// selects the view model's initial tab.
    /// </summary>
    protected override async Task OnAppearingAnimationBeginAsync()
    {
        await base.OnAppearingAnimationBeginAsync();

        await InitializeTabIndicatorAsync(Width);
    }

    /// <summary>
    /// IsInnerView changes are moved off the caller's thread and then dispatched back to the main
    /// thread to run the header animation. DistinctUntilChanged drops repeats, such as a tab switch
    /// where both tabs share the same inner-flag value.
    /// </summary>
    private void SubscribeToObservables()
    {
        this.WhenAnyValue(x => x.IsInnerView)
            .ObserveOn(System.Reactive.Concurrency.Scheduler.Default)
            .DistinctUntilChanged()
            .Subscribe(isInnerView => MITAREL.Core.Abstractions.MitarelCoreStatics.Dispatcher.BeginInvokeOnMainThread(() => OnIsInnerViewChanged(isInnerView)))
            .DisposeWith(_disposable);
    }

    private async Task InitializeTabIndicatorAsync(double width)
    {
        // Half the popup width minus the indicator's horizontal margins; for a width of 400 with
        // margins of 8 on each side this gives 200 - 16 = 184.
        SelectedTabIndicator.WidthRequest = width / 2 - SelectedTabIndicator.Margin.HorizontalThickness;

        // Also positions the indicator, since ChangeTabAsync animates its translation to 0 or
        // Width / 2.
        await ChangeTabAsync(ViewModel.InitialTab);
    }
    
    private async Task OnSignUpByMobileNumberCommandAsync()
    {
        // Loads the sign-up form on demand if the preload after appearing has not run yet.
        if (LazySignUpSubview.HasLazyViewLoaded == false)
            await LazySignUpSubview.LoadViewAsync();

        // Set before the transition so the header icon swap runs alongside the content animation.
        IsInnerSignUpView = true;

        await ChangeToInnerViewAsync(SignUpTypeView, LazySignUpSubview);
    }

    private async Task OnLogInByMobileNumberCommandAsync()
    {
        if (LazyLoginSubview.HasLazyViewLoaded == false)
            await LazyLoginSubview.LoadViewAsync();

        IsInnerLogInView = true;

        await ChangeToInnerViewAsync(LogInTypeView, LazyLoginSubview);
    }

    private async Task OnGoBackCommandAsync()
    {
        // Any tab other than LogIn is handled as SignUp. The flag is cleared first so the header
        // swaps back at once, while the view-model reset waits until the inner form has been
        // hidden.
        if (CurrentTab == LogInSignUpTab.LogIn)
        {
            IsInnerLogInView = false;

            await BackFromInnerViewAsync(LogInTypeView, LazyLoginSubview, () =>
                                                                          {
                                                                              ViewModel.ResetLogIn();
                                                                          });
        }
        else
        {
            IsInnerSignUpView = false;

            await BackFromInnerViewAsync(SignUpTypeView, LazySignUpSubview, () =>
                                                                            {
                                                                                ViewModel.ResetSignUp();
                                                                            });
        }
    }

    /// <summary>
    /// The header runs one of two mirrored sequences: the first half fades the current icon out
    /// and, at its end, makes the other icon visible; the second half fades that icon in; the
    /// finished callback hides the faded icon. Both branches use the same handle name.
    /// </summary>
    private void OnIsInnerViewChanged(bool isInnerView)
    {
        if (isInnerView)
        {
            var animation = new Animation();
            animation.Add(0, 0.5,
                     new Animation(v => CloseIcon.Opacity = v, CloseIcon.Opacity, 0, null,
                                   () => GoBackIcon.IsVisible = true));
            animation.Add(0.5, 1,
                     new Animation(v => GoBackIcon.Opacity = v, GoBackIcon.Opacity, 1, null, null));
            animation
                .DisposeWith(_disposable)
                .Commit(this, "HeaderImageAnimation", 16, ChangeViewAnimationDuration, null,
                        (_, _) => { CloseIcon.IsVisible = false; });
        }
        else
        {
            var animation = new Animation();
            animation.Add(0, 0.5,
                                new Animation(v => GoBackIcon.Opacity = v, GoBackIcon.Opacity, 0, null,
                                              () => CloseIcon.IsVisible = true));
            animation.Add(0.5, 1,
                                new Animation(v => CloseIcon.Opacity = v, CloseIcon.Opacity, 1, null, null));
            animation
                           .DisposeWith(_disposable)
                           .Commit(this, "HeaderImageAnimation", 16, ChangeViewAnimationDuration, null,
                                   (_, _) => GoBackIcon.IsVisible = false);
        }
    }
    
    private async Task ChangeTabAsync(LogInSignUpTab selectedTab)
    {
        // Selecting the tab already shown does nothing, so tapping the active tab starts no
        // animation.
        if (CurrentTab == selectedTab)
            return;

        switch (selectedTab)
        {
            case LogInSignUpTab.LogIn:
            {
                var animation = new Animation();

                // The indicator moves to 0 for log-in or Width / 2 for sign-up, and the label
                // colours blend over the full duration.
                animation.Add(0, 1, new Animation(v => SelectedTabIndicator.TranslationX = v, SelectedTabIndicator.TranslationX, 0, null, null));
                animation.Add(0, 1, new Animation(LogInTabLabel.TextColorToCallback(LogInSignUpTabComponent.SelectedTextColor), 0, 1, null, null));
                animation.Add(0, 1, new Animation(SignUpTabLabel.TextColorToCallback(LogInSignUpTabComponent.TextColor), 0, 1, null, null));
                // When the outgoing tab's fade-out ends at the midpoint, the incoming tab is made
                // visible and the label styles swap. The outgoing tab is hidden only when the
                // whole animation finishes.
                animation.Add(0, 0.5,
                              new Animation(v => SignUpTab.Opacity = v, SignUpTab.Opacity, 0, null,
                                            () =>
                                            {
                                                LogInTab.IsVisible = true;

                                                LogInTabLabel.Style =
                                                    LogInSignUpTabComponent.SelectedTextStyle;

                                                SignUpTabLabel.Style =
                                                    LogInSignUpTabComponent.TextStyle;
                                            }));
                animation.Add(0.5, 1,
                              new Animation(v => LogInTab.Opacity = v, LogInTab.Opacity, 1, null, null));
                // On switching to log-in, the sign-up content slides to -10 (left); on switching
                // to sign-up, the log-in content slides to +10 (right). The incoming tab slides
                // back to 0.
                animation.Add(0, 0.5,
                              new Animation(v => SignUpTab.TranslationX = v, SignUpTab.TranslationX,
                                            -ContentTranslationX, null, null));

                animation.Add(0.5, 1, new Animation(v => LogInTab.TranslationX = v, LogInTab.TranslationX, 0,
                                                    null,
                                                    null));

                await animation.DisposeWith(_disposable)
                               .CommitAsync(this, "ChangeTabAnimation", 16, ChangeViewAnimationDuration,
                                            Easing.SinIn,
                                            (_, _) => { SignUpTab.IsVisible = false; });
                break;
            }
            case LogInSignUpTab.SignUp:
            {
                var animation = new Animation();

                // Mirror of the log-in case, with the indicator target at half the popup width.
                animation.Add(0, 1, new Animation(v => SelectedTabIndicator.TranslationX = v, SelectedTabIndicator.TranslationX, Width / 2, null, null));
                animation.Add(0, 1, new Animation(SignUpTabLabel.TextColorToCallback(LogInSignUpTabComponent.SelectedTextColor), 0, 1, null, null));
                animation.Add(0, 1, new Animation(LogInTabLabel.TextColorToCallback(LogInSignUpTabComponent.TextColor), 0, 1, null, null));
                animation.Add(0, 0.5,
                              new Animation(v => LogInTab.Opacity = v, LogInTab.Opacity, 0, null,
                                            () =>
                                            {
                                                SignUpTab.IsVisible = true;

                                                SignUpTabLabel.Style =
                                                    LogInSignUpTabComponent.SelectedTextStyle;

                                                LogInTabLabel.Style =
                                                    LogInSignUpTabComponent.TextStyle;
                                            }));
                animation.Add(0.5, 1,
                              new Animation(v => SignUpTab.Opacity = v, SignUpTab.Opacity, 1, null, null));
                animation.Add(0, 0.5, new Animation(v => LogInTab.TranslationX = v, LogInTab.TranslationX, ContentTranslationX, null, null));

                animation.Add(0.5, 1,
                              new Animation(v => SignUpTab.TranslationX = v, SignUpTab.TranslationX, 0,
                                            null,
                                            null));

                await animation.DisposeWith(_disposable)
                               .CommitAsync(this, "ChangeTabAnimation", 16, ChangeViewAnimationDuration,
                                            Easing.SinIn,
                                            (_, _) => { LogInTab.IsVisible = false; });
                break;
            }
            default:
            {
                throw new ArgumentOutOfRangeException(nameof(selectedTab), selectedTab, null);
            }
        }

        // Assigned only after the animation completes, so the IsInnerView notification and any
        // header swap follow the tab change rather than overlap it.
        CurrentTab = selectedTab;
    }

    /// <summary>
    /// The method-choice view fades out and slides to -10. At the midpoint the inner view becomes
    /// visible, then fades in and slides to 0 from wherever it was left. After a previous back
    /// transition that position is +10, so the inner view enters from the right.
    /// </summary>
    private async Task ChangeToInnerViewAsync(VisualElement view, VisualElement innerView)
    {
        var animation = new Animation();
        animation.Add(0, 0.5,
                      new Animation(v => view.Opacity = v, view.Opacity, 0, null,
                                    () => innerView.IsVisible = true));
        animation.Add(0.5, 1,
                      new Animation(v => innerView.Opacity = v, innerView.Opacity, 1, null, null));

        animation.Add(0, 0.5,
                      new Animation(v => view.TranslationX = v, view.TranslationX, -ContentTranslationX,
                                    null, null));

        animation.Add(0.5, 1,
                      new Animation(v => innerView.TranslationX = v, innerView.TranslationX, 0, null,
                                    null));

        await animation.DisposeWith(_disposable)
                       .CommitAsync(this, ChangeInnerViewAnimationName, 16, ChangeViewAnimationDuration,
                                    Easing.SinIn,
                                    (_, _) => { view.IsVisible = false; });
    }

    /// <summary>
    /// Reverse of ChangeToInnerViewAsync: the inner view fades out and slides to +10 while the
    /// method-choice view returns to full opacity and a translation of 0.
    /// </summary>
    private async Task BackFromInnerViewAsync(VisualElement view, VisualElement innerView,
                                              Action finishedAnimationAction)
    {
        var animation = new Animation();

        animation.Add(0, 0.5,
                      new Animation(v => innerView.Opacity = v, innerView.Opacity, 0, null,
                                    () => view.IsVisible = true));
        animation.Add(0.5, 1,
                      new Animation(v => view.Opacity = v, view.Opacity, 1, null, null));

        animation.Add(0, 0.5,
                      new Animation(v => innerView.TranslationX = v, innerView.TranslationX,
                                    ContentTranslationX,
                                    null, null));

        animation.Add(0.5, 1,
                      new Animation(v => view.TranslationX = v, view.TranslationX, 0, null, null));

        await animation.DisposeWith(_disposable)
                       .CommitAsync(this, ChangeInnerViewAnimationName, 16, ChangeViewAnimationDuration,
                                    Easing.SinIn,
                                    (_, _) =>
                                    {
                                        // The caller's action runs only after the inner view is
                                        // hidden, so the form resets while it is no longer
                                        // visible.
                                        innerView.IsVisible = false;
                                        finishedAnimationAction();
                                    });
    }

    protected override void Dispose(bool disposing)
    {
        // The guard releases the subscription and animations only on the first call; base.Dispose
        // still runs on every call.
        if (!_isDisposed)
        {
            _isDisposed = true;

            if (disposing)
            {
                _disposable.Dispose();
            }
        }

        base.Dispose(disposing);
    }
}
