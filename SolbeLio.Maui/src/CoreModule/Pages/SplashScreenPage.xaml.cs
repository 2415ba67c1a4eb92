/*
 * Runs a splash screen that plays an optional branded animation and sound, then turns into the
 * start of onboarding. The constructor wires the start button, swaps in a brand-supplied animation
 * view when one exists and, on Android, shifts the logo by the safe-area insets. While the page is
 * shown, it subscribes to view-model property-change streams. A switch of State to Onboarding
 * fades in the start button and close icon. IsLastStep resizes and relabels the skip button, and
 * CurrentPageIndex moves the page indicator. Subscriptions and animations share one
 * CompositeDisposable, which is cleared when the page disappears and disposed with the page.
 */
using System.Diagnostics.CodeAnalysis;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using CommunityToolkit.Maui.Behaviors;
using CommunityToolkit.Maui.Converters;
using NORRATEC.Common;
using NORRATEC.Extensions.Maui;
using NORRATEC.Interfaces;
using NORRATEC.Mvvm.Interfaces.Maui.Abstractions;
using NORRATEC.Mvvm.Maui.Commands;
using NORRATEC.Mvvm.Maui.Extensions;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.ViewModels;
using SolbeLio.Maui.CoreModule.Components.Onboarding;
using SolbeLio.Maui.CoreModule.Interfaces;
using MITAREL.Core.Abstractions;
using MITAREL.Core.Abstractions.Enums;
using MITAREL.Core.Abstractions.Interfaces;
using MITAREL.Core.Extensions;
using MITAREL.DependencyInjection.Abstractions;
using SolbeLio.CoreModule.Toolbox;
using CoreStyles = SolbeLio.Maui.CoreModule.Toolbox.Styles;
using SolbeLio.CoreModule.Resources;
using SolbeLio.Maui.CoreModule.Components.BaseComponents;

namespace SolbeLio.Maui.CoreModule.Pages;

[SuppressMessage("ReSharper", "RedundantNameQualifier")]
public partial class SplashScreenPage : NorratecShellPage<SplashScreenViewModel>
{
    private readonly CompositeDisposable _disposable = new();
    /// <summary>
    /// Makes Dispose act only once, so _disposable is disposed a single time even if Dispose is
    /// called again.
    /// </summary>
    private bool _isDisposed;
    protected readonly IDeviceSpecificService _deviceSpecificService;
    private readonly IMitarelDispatcher _dispatcher;
    
    private bool _isAnimationPlaying;
    public bool IsAnimationPlaying
    {
        get => _isAnimationPlaying;
        private set
        {
            // Setting the same value raises no PropertyChanged. The only setter call is the true
            // assignment in the start button's finished callback, so the value never returns to
            // false here.
            if (value == _isAnimationPlaying) return;
            _isAnimationPlaying = value;
            OnPropertyChanged();
        }
    }
    
    public SplashScreenPage(IDeviceSpecificService deviceSpecificService, IMitarelDispatcher dispatcher)
    {
        _deviceSpecificService = deviceSpecificService;
        _dispatcher = dispatcher;

        // When no provider is registered this is null, and the animation control keeps the content
        // it gets from InitializeComponent.
        var builder = MitarelServiceProvider.GetOrDefault<IBrandOverriddenItemsProvider>();
        
        InitializeComponent();
        
        InitialViewButton.Command = new SingleExecutionAsyncCommand(OnInitialViewButtonCommandAsync);
        
        // Must run after InitializeComponent, because InitialViewAnimationControl exists only once
        // the XAML has loaded.
        if (builder != null) InitialViewAnimationControl.Content = builder.GetSplashScreenAnimationView();
        
        // The sound plays only for a non-empty path, and the null-conditional call skips it when
        // no player is resolved.
        if(!string.IsNullOrEmpty(AudioPaths.SplashScreenAudioPath))
            MitarelServiceProvider.Get<IAudioPlayer>()?.Play(AudioPaths.SplashScreenAudioPath);
        
        if(DeviceInfo.Platform == DevicePlatform.Android)
            OffsetLogoPosition();
    }
    
    protected override void OnAppearing()
    {
        base.OnAppearing();
        SubscribeToObservables();
    }
    
    protected override void OnDisappearing()
    {
        base.OnDisappearing();
        // Clear disposes every subscription and animation added so far but leaves the container
        // usable, so the next OnAppearing can add new ones; Dispose would not allow that.
        _disposable.Clear();
    }
    
    private void SubscribeToObservables()
    {
        // Only the first transition into Onboarding counts, because FirstAsync
        // completes after one match. If the page disappears and reappears, the subscription is
        // rebuilt and fires again once that state is raised again.
        ViewModel.GetPropertyChangedObservable(nameof(ViewModel.State))
            .Select(_ => ViewModel.State)
            .FirstAsync(state => state == SplashScreenState.Onboarding)
            .Subscribe(_ => MitarelCoreStatics.AsyncHelper.FireAndForget(ShowOnboarding))
            .DisposeWith(_disposable);

        // Throttle passes on a value only after 50 ms without another change, so a burst of
        // changes yields one resize using the last value.
        ViewModel.GetPropertyChangedObservable(nameof(ViewModel.IsLastStep))
            .Select(_ => ViewModel.IsLastStep)
            .Throttle(TimeSpan.FromMilliseconds(50)) 
            .Subscribe(AnimateSkipButtonSizeChange)
            .DisposeWith(_disposable);
        
        ViewModel.GetPropertyChangedObservable(nameof(ViewModel.CurrentPageIndex))
            .Select(_ => ViewModel.CurrentPageIndex)
            .Throttle(TimeSpan.FromMilliseconds(50)) 
            .Subscribe(position => _dispatcher.BeginInvokeOnMainThread(() => Indicator.Position = position))
            .DisposeWith(_disposable);
    }

    private void AnimateSkipButtonSizeChange(bool isLastStep)
    {
        // Animates the width from its current value to 125 on the last step or 119 otherwise, over
        // 100 ms. The label switches to Done or Skip only in the finished callback, after the
        // resize ends.
        new Animation
            {
                {
                    0, 1,
                    new Animation(
                        callback: v => SkipButton.WidthRequest = v,
                        start: SkipButton.WidthRequest,
                        end: isLastStep ? 125 : 119)
                }
            }.DisposeWith(_disposable)
            .Commit(
                owner: this,
                name: "SkipButtonSizeChangeAnimation",
                length: 100,
                finished: (_, _) => SkipButton.Text = isLastStep ? TextResources.OnboardingStepsViewButtonDoneText
                    : TextResources.OnboardingStepsViewButtonSkipText);
    }
    
    private void ShowOnboarding()
    {
        // The buttons are made visible first, so their opacity fades in the second half of the
        // animation can be seen.
        InitialViewButton.IsVisible = true;
        CloseIconButton.IsVisible = true;
        
        new Animation
            {
                // Hide the animation control
                {
                    // The child ranges split the 250 ms parent in two: about 125 ms fading the
                    // animation control out from its current opacity, then about 125 ms fading
                    // both buttons in together.
                    0, 0.5, new Animation(
                        callback: v => InitialViewAnimationControl.Opacity = v,
                        start: InitialViewAnimationControl.Opacity,
                        end: 0,
                        finished: () => InitialViewAnimationControl.IsVisible = false)
                },

                // Fade in the "Let's Begin" button
                {
                    0.5, 1, new Animation(
                        callback: v => InitialViewButton.Opacity = v,
                        start: InitialViewButton.Opacity,
                        end: 1)
                },

                // Fade in the CloseIconButton
                {
                    0.5, 1, new Animation(
                        callback: v => CloseIconButton.Opacity = v,
                        start: CloseIconButton.Opacity,
                        end: 1)
                }
            }.DisposeWith(_disposable)
            .Commit(
                owner: this,
                name: "ShowOnboardingAnimation",
                length: 250);
    }
    
    private async Task OnInitialViewButtonCommandAsync()
    {
        // All three child animations use the range 0.5–1 of 300 ms. Nothing changes for the first
        // 150 ms, then the buttons cross-fade over the last 150 ms.
        CloseButtonControl.IsVisible = true;
        
        await new Animation
        {
            // Fade out the "Let's Begin" button
            {
                0.5, 1, new Animation(
                    callback: v => InitialViewButton.Opacity = v,
                    start: InitialViewButton.Opacity,
                    end: 0)
            },
            
            // Fade out the CloseIconButton
            {
                0.5, 1, new Animation(
                    callback: v => CloseIconButton.Opacity = v,
                    start: CloseIconButton.Opacity,
                    end: 0)
            },

            // Fade in the close button
            {
                0.5, 1, new Animation(
                    callback: v => CloseButtonControl.Opacity = v,
                    start: CloseButtonControl.Opacity,
                    end: 1)
            }
        }.DisposeWith(_disposable)
            .CommitAsync(
                owner: this,
                name: "InitialViewAnimation",
                length: 300,
                finished: (_, _) =>
                {
                    // These run only after the fade completes, and the awaited command returns
                    // only after that.
                    IsAnimationPlaying = true;
                    OnboardingInitialView.IsVisible = false;
                    CloseIconButton.IsVisible = false;
                });
    }

    private void OffsetLogoPosition()
    {
        var thickness = _deviceSpecificService.GetSafeAreaInsets().ToThickness();
        // Example: insets left 0, right 0, top 48, bottom 24 give offsetX 0 and offsetY (24 − 48)
        // / 2 = −12, moving the image up 12 units.
        var offsetX = (thickness.Right - thickness.Left) / 2;
        var offsetY = (thickness.Bottom - thickness.Top) / 2;
        SplashImage.TranslationX = offsetX;
        SplashImage.TranslationY = offsetY;
    }

    protected override void Dispose(bool disposing)
    {
        if (!_isDisposed)
        {
            // The flag is set before disposing, so a call made during disposal skips this block.
            _isDisposed = true;

            if (disposing)
            {
                // Managed resources are released only on the disposing path.
                _disposable.Dispose();
            }
        }

        // The base class is called on every call, including repeated ones.
        base.Dispose(disposing);
    }
}
