/*
 * Switches this popup between its log-in and sign-up tabs. Both tab commands call
 * LogInSignUpTabTap, which stores the chosen tab on the view model, slides the selection
 * indicator, restyles both tab labels and then calls AnimateToggleTab. That method flips and fades
 * the two content views so that the chosen one ends fully opaque.
 */
using System;
using System.Windows.Input;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using SolbeLio.CoreModule.AppController;
using SolbeLio.CoreModule.Resources;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.ProfileModule.Enums;
using SolbeLio.ProfileModule.ViewModels;
using SolbeLio.Xamarin.Forms.CoreModule.BaseObjects;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CommonResources = NORRATEC.Common.CoreModule.Resources.TextResources;

namespace SolbeLio.Xamarin.Forms.ProfileModule.Popups
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class LogInSignUpPopup : SolbeLioPopup<LogInSignUpViewModel>, IDisposable
	{
        #region Commands

        public ICommand LogInTabTapCommand => new Command<LogInSignUpTab>((tab) =>
        {
            LogInSignUpTabTap(LogInSignUpTab.LogIn);
        });

        public ICommand SignUpTabTapCommand => new Command<LogInSignUpTab>((tab) =>
        {
            LogInSignUpTabTap(LogInSignUpTab.SignUp);
        });

        #endregion

        #region Methods

        public void LogInSignUpTabTap(LogInSignUpTab tab)
        {
            // Without a view model, the tab is not recorded and no visuals change.
            if (ViewModel == null)
                return;

            ViewModel.CurrentTab = tab;

            var styles = Styles.LogInSignUpTabComponent;
            bool isLogInTab = tab == LogInSignUpTab.LogIn;

            // The log-in tab sends the indicator back to X 0; the sign-up tab moves it by the
            // shared UI constant. Each direction uses its own easing.
            SelectedTabIndicator.TranslateTo(isLogInTab ? 0 : UiConstants.LogInSignUpSelectedIndicatorTranslationX, 0, easing: isLogInTab ? Easing.SpringOut : Easing.CubicOut);

            // The two labels always get opposite styles, so exactly one looks selected.
            LogInTabLabel.Style = isLogInTab ? styles.SelectedTextStyle : styles.TextStyle;
            LogInTabLabel.TextColor = isLogInTab ? styles.SelectedTextColor : styles.TextColor;

            SignUpTabLabel.Style = !isLogInTab ? styles.SelectedTextStyle : styles.TextStyle;
            SignUpTabLabel.TextColor = !isLogInTab ? styles.SelectedTextColor : styles.TextColor;

            AnimateToggleTab(isLogInTab);
        }

        public void OpenMobileNumberLoginComponent()
        {

        }

        public void AnimateToggleTab(bool isLogInTab)
        {
            LogInTypeView.AnimateFlipX(!isLogInTab);
            SignUpTypeView.AnimateFlipX(isLogInTab);

            // Opacity ends at 1 for the chosen view and 0 for the other.
            LogInTypeView.FadeTo(isLogInTab ? 1 : 0);
            SignUpTypeView.FadeTo(isLogInTab ? 0 : 1);
        }

        #endregion
    }
}
