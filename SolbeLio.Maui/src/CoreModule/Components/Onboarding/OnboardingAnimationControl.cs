/*
 * Plays an onboarding Lottie animation only on demand. The constructor switches off automatic
 * playback. Setting IntroductionPage loads that page's animation file as the source, and setting
 * BeginAnimation to true starts it. The two properties act independently, so the page should be
 * set before BeginAnimation becomes true, or Start runs on whatever source is already loaded.
 */
using NORRATEC.Mvvm.Maui.Extensions;
using SkiaSharp.Extended.UI.Controls;
using SolbeLio.CoreModule.Models;
using SolbeLio.Maui.CoreModule.Components.BaseComponents;
using static NORRATEC.Mvvm.Maui.Extensions.BindablePropertyExtensions;

namespace SolbeLio.Maui.CoreModule.Components.Onboarding;

public class OnboardingAnimationControl : SolbeLioLottieView
{
    #region Fields and properties

    public bool BeginAnimation
    {
        get => (bool)GetValue(BeginAnimationProperty);
        set => SetValue(BeginAnimationProperty, value);
    }

    public SolbeLioIntroductionPage IntroductionPage
    {
        get => (SolbeLioIntroductionPage)GetValue(IntroductionPageProperty);
        set => SetValue(IntroductionPageProperty, value);
    }

    public static readonly BindableProperty BeginAnimationProperty = CreateBindableProperty<OnboardingAnimationControl, bool>(
        view => view.BeginAnimation,
        false,
        BindingMode.OneWay,
        null,
        (tuple) =>
        {
            tuple.View.OnBeginAnimationChanged();
        });

    public static readonly BindableProperty IntroductionPageProperty = CreateBindableProperty<OnboardingAnimationControl, SolbeLioIntroductionPage>(
        nameof(IntroductionPage),
        null,
        BindingMode.OneWay,
        null,
        (tuple) =>
        {
            tuple.View.OnIntroductionPageChanged(tuple.NewValue);
        });

    #endregion

    public OnboardingAnimationControl()
    {
        // With this off, assigning a Source does not start playback by itself, and BeginAnimation
        // decides when it runs.
        IsAnimationEnabled = false;
    }

    private void OnBeginAnimationChanged()
    {
        // Only a change to true acts here; changing it to false does not stop an animation that is
        // already running.
        if (!BeginAnimation)
            return;

        this.Start();
    }

    private void OnIntroductionPageChanged(SolbeLioIntroductionPage introductionPage)
    {
        // A null page keeps the previous animation source in place.
        if (introductionPage is null)
            return;

        // The page's Animation value is used as a file path for the Lottie source.
        Source = new SKFileLottieImageSource
        {
            File = introductionPage.Animation
        };
    }
}
