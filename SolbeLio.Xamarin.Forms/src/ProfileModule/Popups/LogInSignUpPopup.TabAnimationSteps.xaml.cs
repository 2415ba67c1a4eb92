/*
 * Switches the popup between its log-in and sign-up tabs through small step methods, each writing
 * one value onto shared XAML elements: the indicator's X offset, a tab's opacity or X offset, its
 * visibility, or the label styles. The steps form two mirrored sets, one toward log in and one
 * toward sign up. Each step that takes a double just assigns that value, so the caller sets ranges
 * and easing.
 */
using System;

using SolbeLio.ProfileModule.ViewModels;
using SolbeLio.Xamarin.Forms.CoreModule.BaseObjects;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;

namespace SolbeLio.Xamarin.Forms.ProfileModule.Popups
{
	public partial class LogInSignUpPopup : SolbeLioPopup<LogInSignUpViewModel>, IDisposable
	{
		private void MoveIndicatorToLogIn(double value)
		{
			SelectedTabIndicator.TranslationX = value;
		}

		private void FadeSignUpTabOut(double value)
		{
			SignUpTab.Opacity = value;
		}

		/// <summary>
		/// Run this before the log-in fade and slide, because they have no visible effect while
		/// IsVisible is false.
		/// </summary>
		private void ShowLogInTab()
		{
			LogInTab.IsVisible = true;
			LogInTabLabel.Style = Styles.LogInSignUpTabComponent.SelectedTextStyle;
			SignUpTabLabel.Style = Styles.LogInSignUpTabComponent.TextStyle;
		}

		private void FadeLogInTabIn(double value)
		{
			LogInTab.Opacity = value;
		}

		private void SlideSignUpTabOut(double value)
		{
			SignUpTab.TranslationX = value;
		}

		private void SlideLogInTabIn(double value)
		{
			LogInTab.TranslationX = value;
		}

		/// <summary>
		/// Ignores both arguments, so the tab is hidden even when cancelled is true.
		/// </summary>
		private void HideSignUpTab(double value, bool cancelled)
		{
			SignUpTab.IsVisible = false;
		}

		private void MoveIndicatorToSignUp(double value)
		{
			SelectedTabIndicator.TranslationX = value;
		}

		private void FadeLogInTabOut(double value)
		{
			LogInTab.Opacity = value;
		}

		private void ShowSignUpTab()
		{
			SignUpTab.IsVisible = true;
			SignUpTabLabel.Style = Styles.LogInSignUpTabComponent.SelectedTextStyle;
			LogInTabLabel.Style = Styles.LogInSignUpTabComponent.TextStyle;
		}

		private void FadeSignUpTabIn(double value)
		{
			SignUpTab.Opacity = value;
		}

		private void SlideLogInTabOut(double value)
		{
			LogInTab.TranslationX = value;
		}

		private void SlideSignUpTabIn(double value)
		{
			SignUpTab.TranslationX = value;
		}

		private void HideLogInTab(double value, bool cancelled)
		{
			LogInTab.IsVisible = false;
		}
	}
}
