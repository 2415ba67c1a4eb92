/*
 * Shows a Lottie animation for one onboarding page that stays idle until it is told to start.
 * Binding IntroductionPage loads that page's animation. Setting BeginAnimation to true switches on
 * AutoPlay and plays the animation.
 */
using Lottie.Forms;
using NORRATEC.Mvvm.Xamarin.Extensions;
using SolbeLio.CoreModule.Models;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.CoreModule.Components.Onboarding
{
    public class OnboardingAnimationControl : AnimationView
    {
        public static readonly BindableProperty BeginAnimationProperty =
            BindablePropertyExtensions.CreateBindableProperty<OnboardingAnimationControl, bool>(
                    nameof(BeginAnimation),
                    changedAction: tuple => tuple.control.OnBeginAnimationChanged()
                );

        public static readonly BindableProperty IntroductionPageProperty =
            BindablePropertyExtensions.CreateBindableProperty<OnboardingAnimationControl, SolbeLioIntroductionPage>(
                    nameof(IntroductionPage),
                    changedAction: tuple => tuple.control.OnIntroductionPageChanged(tuple.newValue)
                );

        public bool BeginAnimation
        {
            get => (bool) GetValue(BeginAnimationProperty);
            set => SetValue(BeginAnimationProperty, value);
        }

        public SolbeLioIntroductionPage IntroductionPage
        {
            get => (SolbeLioIntroductionPage) GetValue(IntroductionPageProperty);
            set => SetValue(IntroductionPageProperty, value);
        }

        public OnboardingAnimationControl()
        {
            // Start with autoplay off, so assigning the page's animation only loads it and does
            // not play it.
            this.AutoPlay = false;
        }

        private void OnBeginAnimationChanged()
        {
            // Only a change to true acts here. Setting it back to false returns without stopping
            // or resetting playback.
            if (!this.BeginAnimation)
            {
                return;
            }

            // AutoPlay stays true after this, because nothing in this class sets it back to false.
            this.AutoPlay = true;
            this.PlayAnimation();
        }

        private void OnIntroductionPageChanged(SolbeLioIntroductionPage introductionPage)
        {
            // A null page keeps whatever animation was loaded before.
            if (introductionPage is null)
            {
                return;
            }

            this.Animation = introductionPage.Animation;
        }
    }
}
