/*
 * The splash page's code-behind builds the button command in the constructor, optionally swaps in
 * a brand-provided animation view, and plays a splash sound when a path is set. OnAppearing
 * subscribes to view model property changes and OnDisappearing clears them, so each appearance
 * starts fresh subscriptions. When State changes to SplashAnimationFinished, the animation control
 * fades out and the initial button and close control fade in. IsLastStep changes resize the skip
 * button, and tapping the initial button fades the onboarding view out, then sets
 * IsAnimationPlaying.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.Xamarin.Forms.CoreModule.Interfaces;
using NORRATEC.Extensions;
using NORRATEC.Extensions.Fundamentals;
using NORRATEC.Interfaces;
using NORRATEC.Mvvm.Interfaces.Xamarin.Abstractions;
using NORRATEC.Mvvm.Xamarin.Commands;
using NORRATEC.Mvvm.Xamarin.Extensions;
using Xamarin.Forms;
using SolbeLio.CoreModule.ViewModels;

namespace SolbeLio.Xamarin.Forms.CoreModule.Pages
{
    public partial class SplashScreenPage : NorratecShellPage<SplashScreenViewModel>
    {
        /// <summary>
        /// Holds the subscriptions made in SubscribeToObservables; it is cleared rather than
        /// disposed on disappearing, so it can take new subscriptions on the next appearance.
        /// </summary>
        private readonly CompositeDisposable _disposable;

        private bool _isAnimationPlaying;

        public bool IsAnimationPlaying
        {
            get => _isAnimationPlaying;
            private set
            {
                // Assigning the same value returns early, so PropertyChanged is raised only on a
                // real change.
                if (value == _isAnimationPlaying)
                {
                    return;
                }

                _isAnimationPlaying = value;
                OnPropertyChanged();
            }
        }

        public SplashScreenPage()
        {
            _disposable = new CompositeDisposable();

            // When no provider resolves, the animation content defined in XAML is left in place.
            var elementsStylesProvider = ServiceProvider.ResolveOrDefault<IBrandOverriddenItemsProvider>();

            InitializeComponent();

            InitialViewButton.Command = new SingleExecutionAsyncCommand(OnInitialViewButtonCommandAsync);
            if (elementsStylesProvider is not null)
            {
                InitialViewAnimationControl.Content = (View)elementsStylesProvider.GetSplashScreenAnimationView();
            }

            // The `?.` skips playback when no IAudioPlayer resolves.
            if (!string.IsNullOrEmpty(AudioPaths.SplashScreenAudioPath))
            {
                ServiceProvider.ResolveService<IAudioPlayer>()?.Play(AudioPaths.SplashScreenAudioPath);
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            SubscribeToObservables();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            _disposable.Clear();
        }

        private void SubscribeToObservables()
        {
            // Only changes raised after subscribing are seen, since the current State is not read
            // on subscribe; FirstAsync ends the subscription after the first matching value, so
            // onboarding is shown once per appearance at most.
            ViewModel
                .GetPropertyChangedObservable(nameof(ViewModel.State))
                .Select(_ => ViewModel.State)
                .FirstAsync(state => state == SplashScreenState.SplashAnimationFinished)
                .Subscribe(
                    _ =>
                    {
                        AsyncHelper.FireAndForget(ShowOnboarding);
                    })
                .DisposeWith(_disposable);

            ViewModel
                .GetPropertyChangedObservable(nameof(ViewModel.IsLastStep))
                .Select(_ => ViewModel.IsLastStep)
                .Subscribe(AnimateSkipButtonSizeChange)
                .DisposeWith(_disposable);
        }

        private void AnimateSkipButtonSizeChange(bool isLastStep)
        {
            // Animates the width from its current value to 125 on the last step, or to 119
            // otherwise, over 100 ms at a 16 ms frame rate.
            new Animation()
            {
                {
                    0, 1,
                    new Animation(
                        v => SkipButton.WidthRequest = v,
                        SkipButton.WidthRequest,
                        isLastStep ? 125 : 119)
                }
            }.Commit(
                this,
                "SkipButtonSizeChangeAnimation",
                16,
                100);
        }

        private void ShowOnboarding()
        {
            // Both controls are made visible before the animation so that their fade-in can be
            // seen.
            InitialViewButton.IsVisible = true;
            CloseButtonControl.IsVisible = true;

            new Animation()
            {
                {
                    // In the 250 ms animation, the first half (0 to 125 ms) fades the animation
                    // control to 0 and hides it when that child finishes; the second half fades
                    // both buttons to opacity 1.
                    0, 0.5,
                    new Animation(
                        v => InitialViewAnimationControl.Opacity = v,
                        InitialViewAnimationControl.Opacity,
                        0,
                        null,
                        () => InitialViewAnimationControl.IsVisible = false)
                },
                {
                    0.5, 1,
                    new Animation(
                        v => InitialViewButton.Opacity = v,
                        InitialViewButton.Opacity,
                        1)
                },
                {
                    0.5, 1,
                    new Animation(
                        v => CloseButtonControl.Opacity = v,
                        CloseButtonControl.Opacity,
                        1)
                }
            }.Commit(
                this,
                "ShowOnboardingAnimation",
                16,
                250);
        }

        private async Task OnInitialViewButtonCommandAsync()
        {
            // Fades the onboarding view to 0 over 300 ms; the finished callback hides it and sets
            // IsAnimationPlaying, which notifies bindings.
            await new Animation(v => OnboardingInitialView.Opacity = v, OnboardingInitialView.Opacity, 0, null, null)
                .CommitAsync(
                    this,
                    "InitialViewAnimation",
                    16,
                    300,
                    null,
                    (_, _) =>
                    {
                        IsAnimationPlaying = true;
                        OnboardingInitialView.IsVisible = false;
                    });
        }
    }
}
