/*
 * Animates the popup's switch between its log-in and sign-up tabs, then records the new tab.
 * ChangeTab builds one composite animation for each direction. The tab indicator slides and the
 * label colors cross-fade over the whole run. The outgoing tab fades and slides away in the first
 * half, and the incoming tab fades and slides in during the second half. CurrentTab changes only
 * after the awaited animation ends.
 */
using System;
using System.Threading.Tasks;
using NORRATEC.Framework.Forms.Interfaces;
using NORRATEC.Mvvm.Xamarin.Extensions;
using SolbeLio.ProfileModule.Enums;
using SolbeLio.ProfileModule.Interfaces;
using SolbeLio.ProfileModule.ViewModels;
using SolbeLio.Xamarin.Forms.CoreModule.BaseObjects;
using SolbeLio.Xamarin.Forms.CoreModule.Extensions;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox.Styles;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.ProfileModule.Popups
{
	[XamlFilePath("ProfileModule/Popups/LogInSignUpPopup.xaml")]
	public partial class LogInSignUpPopup : SolbeLioPopup<LogInSignUpViewModel>, IDisposable
	{
		private async Task ChangeTab(LogInSignUpTab selectedTab)
		{
			// Asking for the tab already shown returns at once, so nothing replays from the
			// current position.
			if (CurrentTab == selectedTab)
				return;

			switch (selectedTab)
			{
				case LogInSignUpTab.LogIn:
					var logInAnimation = new Animation();

					// The indicator returns to 0 for log-in, while sign-up moves it to Width / 2,
					// so it marks the left or right half.
					logInAnimation.Add(0, 1, new Animation(v => SelectedTabIndicator.TranslationX = v, SelectedTabIndicator.TranslationX, 0));
					logInAnimation.Add(0, 1, new Animation(LogInTabLabel.TextColorToCallback(LogInSignUpTabComponent.SelectedTextColor)));
					logInAnimation.Add(0, 1, new Animation(SignUpTabLabel.TextColorToCallback(LogInSignUpTabComponent.TextColor)));
					// At the midpoint the outgoing tab is fully transparent, so this callback
					// shows the incoming tab and swaps the label styles then.
					logInAnimation.Add(0, 0.5, new Animation(v => SignUpTab.Opacity = v, SignUpTab.Opacity, 0, finished: () =>
					{
						LogInTab.IsVisible = true;
						LogInTabLabel.Style = LogInSignUpTabComponent.SelectedTextStyle;
						SignUpTabLabel.Style = LogInSignUpTabComponent.TextStyle;
					}));

					logInAnimation.Add(0.5, 1, new Animation(v => LogInTab.Opacity = v, LogInTab.Opacity, 1));

					// The outgoing sign-up content slides to -ContentTranslationX; the sign-up
					// case mirrors this with +ContentTranslationX.
					logInAnimation.Add(0, 0.5, new Animation(v => SignUpTab.TranslationX = v, SignUpTab.TranslationX, -ContentTranslationX));
					logInAnimation.Add(0.5, 1, new Animation(v => LogInTab.TranslationX = v, LogInTab.TranslationX, 0));

					// The outgoing tab is hidden only when the whole animation finishes.
					await logInAnimation.CommitAsync(this, "ChangeTabAnimation", length: ChangeViewAnimationDuration, easing: Easing.SinIn, finished: (_, _) => SignUpTab.IsVisible = false);
					break;
				case LogInSignUpTab.SignUp:
					var signUpAnimation = new Animation();

					signUpAnimation.Add(0, 1, new Animation(v => SelectedTabIndicator.TranslationX = v, SelectedTabIndicator.TranslationX, Width / 2));
					signUpAnimation.Add(0, 1, new Animation(SignUpTabLabel.TextColorToCallback(LogInSignUpTabComponent.SelectedTextColor)));
					signUpAnimation.Add(0, 1, new Animation(LogInTabLabel.TextColorToCallback(LogInSignUpTabComponent.TextColor)));
					signUpAnimation.Add(0, 0.5, new Animation(v => LogInTab.Opacity = v, LogInTab.Opacity, 0, finished: () =>
					{
						SignUpTab.IsVisible = true;
						SignUpTabLabel.Style = LogInSignUpTabComponent.SelectedTextStyle;
						LogInTabLabel.Style = LogInSignUpTabComponent.TextStyle;
					}));

					signUpAnimation.Add(0.5, 1, new Animation(v => SignUpTab.Opacity = v, SignUpTab.Opacity, 1));

					signUpAnimation.Add(0, 0.5, new Animation(v => LogInTab.TranslationX = v, LogInTab.TranslationX, ContentTranslationX));
					signUpAnimation.Add(0.5, 1, new Animation(v => SignUpTab.TranslationX = v, SignUpTab.TranslationX, 0));

					await signUpAnimation.CommitAsync(this, "ChangeTabAnimation", length: ChangeViewAnimationDuration, easing: Easing.SinIn, finished: (_, _) => LogInTab.IsVisible = false);
					break;
				default:
					// Any other enum value throws here, leaving CurrentTab unchanged.
					throw new ArgumentOutOfRangeException(nameof(selectedTab), selectedTab, null);
			}

			CurrentTab = selectedTab;
		}
	}
}
