/*
 * Drives a login/sign-up popup with two tabs, each of which can switch from a type-selection view
 * to an inner mobile-number view with a cross-fade and slide animation. Taps on the tiles lazily
 * load the inner subview, set a per-tab inner flag and animate into it; the go-back tap reverses
 * this for the current tab and resets that tab's view model state afterwards. The two inner flags
 * and the current tab together feed the computed IsInnerView, which a reactive subscription
 * watches to swap the header's close and back icons. The tab indicator is sized and the initial
 * tab selected once the popup first gets a positive width. Disposal ends both subscriptions.
 */
using System;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using NORRATEC.Extensions;
using NORRATEC.Interfaces.Xamarin;
using NORRATEC.Mvvm.Xamarin.Commands;
using NORRATEC.Mvvm.Xamarin.Extensions;
using ReactiveUI;
using SolbeLio.ProfileModule.Enums;
using SolbeLio.ProfileModule.ViewModels;
using SolbeLio.Xamarin.Forms.CoreModule.BaseObjects;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.ProfileModule.Popups
{
    public partial class LogInSignUpPopup : SolbeLioPopup<LogInSignUpViewModel>, IDisposable
    {
        /// <summary>
        /// Shared by ChangeToInnerViewAsync and BackFromInnerViewAsync, so both transitions run
        /// under one animation name on this popup.
        /// </summary>
        private const string ChangeInnerViewAnimationName = "ChangeInnerViewAnimation";
        private const uint ChangeViewAnimationDuration = 300;
        /// <summary>
        /// Holds both subscriptions made in SubscribeToObservables, released in Dispose.
        /// </summary>
        private readonly CompositeDisposable _disposable;
        private bool _isDisposed;
        /// <summary>
        /// Each tab keeps its own inner-view flag, so switching tabs can land on a tab that is
        /// still showing its inner view.
        /// </summary>
        private bool _isInnerLogInView;
        private bool _isInnerSignUpView;
        private LogInSignUpTab _currentTab;

        protected override Layout TopElementToApplySafeArea => HeaderView;
        protected override Layout BottomElementToApplySafeArea => MainGrid;

        private bool IsInnerLogInView
        {
            get => _isInnerLogInView;
            set
            {
                // IsInnerView is computed rather than stored, so every setter that feeds it must
                // raise its change notification, or the WhenAnyValue subscription never sees the
                // new value.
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

        public LogInSignUpTab CurrentTab
        {
            get => _currentTab;
            private set
            {
                // Changing the tab also notifies IsInnerView, because the tab picks which of the
                // two inner flags it reads.
                _currentTab = value;
                OnPropertyChanged(nameof(CurrentTab));
                OnPropertyChanged(nameof(IsInnerView));
            }
        }

        /// <summary>
        /// Reads the flag of the current tab; any tab value other than LogIn or SignUp throws.
        /// </summary>
        private bool IsInnerView =>
            CurrentTab switch
            {
                LogInSignUpTab.LogIn => IsInnerLogInView,
                LogInSignUpTab.SignUp => IsInnerSignUpView,
                _ => throw new ArgumentOutOfRangeException(nameof(CurrentTab), CurrentTab, null)
            };

        /// <summary>
        /// Horizontal slide distance in units: an outgoing type view moves to -10 and an outgoing
        /// inner view to +10.
        /// </summary>
        public int ContentTranslationX => 10;

        public LogInSignUpPopup(LogInSignUpViewModel viewModel, IDeviceSpecificServiceXamarin deviceSpecificService) : base(viewModel, deviceSpecificService)
        {
            InitializeComponent();

            // Both tab recognizers share one command instance whose parameter is the tab.
            LogInTabGestureRecognizer.Command = SignUpTabGestureRecognizer.Command = new SingleExecutionAsyncCommand<LogInSignUpTab>(ChangeTabAsync);
            LogInMobileNumberTile.Command = new SingleExecutionAsyncCommand(OnLogInByMobileNumberCommandAsync);
            SignUpMobileNumberTile.Command = new SingleExecutionAsyncCommand(OnSignUpByMobileNumberCommandAsync);
            GoBackTapGestureRecognizer.Command = new SingleExecutionAsyncCommand(OnGoBackCommandAsync);

            // Created after the commands and before SubscribeToObservables, which adds the
            // subscriptions to it.
            _disposable = new CompositeDisposable();
            SubscribeToObservables();
        }

        /// <summary>
        /// Load additional views when PopupPage appearing transaction does end.
        /// </summary>
        protected override async Task OnAppearingAnimationEndAsync()
        {
            await base.OnAppearingAnimationEndAsync();
            // The sign-up subview is preloaded here, so the IsLoaded check in
            // OnSignUpByMobileNumberCommandAsync only loads it when the tile is tapped before this
            // point.
            await LazySignUpSubview.LoadViewAsync();
        }

        private void SubscribeToObservables()
        {
            // DistinctUntilChanged skips repeated values, so switching between two tabs that are
            // both inner, or both not inner, does not replay the header animation.
            this.WhenAnyValue(x => x.IsInnerView)
                .ObserveOn(Scheduler.Default)
                .DistinctUntilChanged()
                .Subscribe(OnIsInnerViewChanged)
                .DisposeWith(_disposable);

            // FirstAsync takes only the first positive width and then completes, so the indicator
            // sizing and initial tab selection run once; for a width of 400 and a horizontal
            // margin of 16, the indicator gets 400 / 2 - 16 = 184.
            this.WhenAnyValue(x => x.Width)
                .FirstAsync(width => width > 0)
                .SubscribeOn(Scheduler.Default)
                .SubscribeTask(async (width, _) =>
                {
                    SelectedTabIndicator.WidthRequest = width / 2 - SelectedTabIndicator.Margin.HorizontalThickness;
                    await ChangeTabAsync(ViewModel.InitialTab);
                })
                .DisposeWith(_disposable);
        }

        private async Task OnSignUpByMobileNumberCommandAsync()
        {
            // Loading before the flag and the animation ensures the inner view exists before it is
            // made visible.
            if (!LazySignUpSubview.IsLoaded)
            {
                await LazySignUpSubview.LoadViewAsync();
            }

            // Setting the flag first starts the header icon swap alongside the content transition.
            IsInnerSignUpView = true;
            await ChangeToInnerViewAsync(SignUpTypeView, LazySignUpSubview);
        }

        private async Task OnLogInByMobileNumberCommandAsync()
        {
            if (!LazyLoginSubview.IsLoaded)
            {
                await LazyLoginSubview.LoadViewAsync();
            }

            IsInnerLogInView = true;
            await ChangeToInnerViewAsync(LogInTypeView, LazyLoginSubview);
        }

        private async Task OnGoBackCommandAsync()
        {
            // Any tab other than LogIn is handled as SignUp here.
            if (CurrentTab == LogInSignUpTab.LogIn)
            {
                IsInnerLogInView = false;
                // The reset runs only from the animation's finished callback, after the inner view
                // is hidden.
                await BackFromInnerViewAsync(LogInTypeView, LazyLoginSubview, () => ViewModel.ResetLogIn());
            }
            else
            {
                IsInnerSignUpView = false;
                await BackFromInnerViewAsync(SignUpTypeView, LazySignUpSubview, () => ViewModel.ResetSignUp());
            }
        }

        private void OnIsInnerViewChanged(bool isInnerView)
        {
            // Passed as the Commit rate, the frame interval in milliseconds, not a frame count.
            const int steps = 16;

            // Each branch cross-fades the icons: the first half fades the outgoing icon from its
            // current opacity to 0 and then shows the incoming icon, and the second half fades the
            // incoming icon to 1; with 300 ms each half takes 150 ms.
            if (isInnerView)
            {
                var headerImageAnimation = new Animation();
                headerImageAnimation.Add(
                    0,
                    0.5,
                    new Animation(
                        v => CloseIcon.Opacity = v,
                        CloseIcon.Opacity,
                        0,
                        finished: () => GoBackIcon.IsVisible = true
                    ));
                headerImageAnimation.Add(
                    0.5,
                    1,
                    new Animation(
                        v => GoBackIcon.Opacity = v,
                        GoBackIcon.Opacity,
                        1
                    ));
                // The outgoing icon is hidden only when the whole animation finishes, so it stays
                // in the layout while fading.
                headerImageAnimation.Commit(
                    this,
                    "HeaderImageAnimation",
                    steps,
                    ChangeViewAnimationDuration,
                    finished: (_, _) => CloseIcon.IsVisible = false);
                return;
            }

            {
                var headerImageAnimation = new Animation();
                headerImageAnimation.Add(
                    0,
                    0.5,
                    new Animation(
                        v => GoBackIcon.Opacity = v,
                        GoBackIcon.Opacity,
                        0,
                        finished: () => CloseIcon.IsVisible = true
                    ));
                headerImageAnimation.Add(
                    0.5,
                    1,
                    new Animation(
                        v => CloseIcon.Opacity = v,
                        CloseIcon.Opacity,
                        1
                    ));
                headerImageAnimation.Commit(
                    this,
                    "HeaderImageAnimation",
                    steps,
                    ChangeViewAnimationDuration,
                    finished: (_, _) => GoBackIcon.IsVisible = false);
            }
        }

        /// <summary>
        /// Fades and slides the outer view to opacity 0 and -10 in the first half, shows the inner
        /// view at the midpoint, then fades it to 1 and slides it from its current offset to 0;
        /// after a previous BackFromInnerViewAsync that offset is +10, so the inner view enters
        /// from the right.
        /// </summary>
        private async Task ChangeToInnerViewAsync(VisualElement view, VisualElement innerView)
        {
            const uint animationDuration = 300;
            const int steps = 16;
            var animation = new Animation();
            animation.Add(
                0,
                0.5,
                new Animation(
                    v => view.Opacity = v,
                    view.Opacity,
                    0,
                    finished: () => innerView.IsVisible = true
                ));
            animation.Add(
                0.5,
                1,
                new Animation(
                    v => innerView.Opacity = v,
                    innerView.Opacity,
                    1
                ));
            animation.Add(
                0,
                0.5,
                new Animation(
                    v => view.TranslationX = v,
                    view.TranslationX,
                    -ContentTranslationX
                ));
            animation.Add(
                0.5,
                1,
                new Animation(
                    v => innerView.TranslationX = v,
                    innerView.TranslationX,
                    0
                ));
            // Easing applies to the whole 300 ms animation; the outer view is hidden only in the
            // final callback.
            await animation.CommitAsync(this, ChangeInnerViewAnimationName, steps, animationDuration, Easing.SinIn, (_, _) => view.IsVisible = false);
        }

        /// <summary>
        /// Mirrors ChangeToInnerViewAsync: the inner view fades out and slides to +10, the outer
        /// view appears at the midpoint and slides from -10 back to 0.
        /// </summary>
        private async Task BackFromInnerViewAsync(VisualElement view, VisualElement innerView, Action finishedAnimationAction)
        {
            const uint animationDuration = 300;
            const int steps = 16;
            var animation = new Animation();
            animation.Add(
                0,
                0.5,
                new Animation(
                    v => innerView.Opacity = v,
                    innerView.Opacity,
                    0,
                    finished: () => view.IsVisible = true
                ));
            animation.Add(
                0.5,
                1,
                new Animation(
                    v => view.Opacity = v,
                    view.Opacity,
                    1
                ));
            animation.Add(
                0,
                0.5,
                new Animation(
                    v => innerView.TranslationX = v,
                    innerView.TranslationX,
                    ContentTranslationX
                ));
            animation.Add(
                0.5,
                1,
                new Animation(
                    v => view.TranslationX = v,
                    view.TranslationX,
                    0
                ));
            await animation.CommitAsync(this, ChangeInnerViewAnimationName, steps, animationDuration, Easing.SinIn, (_, _) =>
            {
                // Hiding comes before the callback, so the reset action runs on a view that is no
                // longer visible.
                innerView.IsVisible = false;
                finishedAnimationAction.Invoke();
            });
        }

        private void Dispose(bool disposing)
        {
            // A repeated Dispose call returns here and does nothing.
            if (_isDisposed)
            {
                return;
            }

            if (disposing)
            {
                _disposable.Dispose();
            }

            // Set even when disposing is false, marking the object done either way.
            _isDisposed = true;
        }

        /// <inheritdoc />
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
            Dispose(disposing: true);
        }
    }
}
