/*
 * Registers the profile and account screens with StrongInject: the profile view model plus each
 * account popup and its view model. All of them use the default scope, so every resolution creates
 * a fresh instance and none of them is shared.
 */
using StrongInject;
using SolbeLio.Xamarin.Forms.ProfileModule.Popups;
using SolbeLio.ProfileModule.ViewModels;
using SolbeLio.Xamarin.Forms.StoresModule.Popups;
using SolbeLio.StoresModule.ViewModels;

namespace SolbeLio.Xamarin.Forms.CoreModule.Modules
{
    /// <summary>
    /// The class body is empty because StrongInject uses only these attributes. The
    /// ChangeStorePopup and ChangeStoreViewModel pair is registered here rather than in the stores
    /// module, so this is the place to change it.
    /// </summary>
    [Register(typeof(ProfileViewModel))]
    [Register(typeof(AccountDetailsPopup))]
    [Register(typeof(AccountDetailsViewModel))]
    [Register(typeof(ChangePasswordPopup))]
    [Register(typeof(ChangePasswordViewModel))]
    [Register(typeof(DeleteAccountPopup))]
    [Register(typeof(DeleteAccountViewModel))]
    [Register(typeof(ForgotPasswordPopup))]
    [Register(typeof(ForgotPasswordViewModel))]
    [Register(typeof(MyCardsPopup))]
    [Register(typeof(MyCardsViewModel))]
    [Register(typeof(MyPermissionsPopup))]
    [Register(typeof(MyPermissionViewModel))]
    [Register(typeof(NutritionalInformationPopup))]
    [Register(typeof(NutritionalInformationViewModel))]
    [Register(typeof(PastOrdersPopup))]
    [Register(typeof(PastOrdersViewModel))]
    [Register(typeof(RegistrationSuccessfulPopup))]
    [Register(typeof(RegistrationSuccessfulViewModel))]
    [Register(typeof(ResetPasswordEmailSentPopup))]
    [Register(typeof(ResetPasswordEmailSentViewModel))]
    [Register(typeof(LogInSignUpPopup))]
    [Register(typeof(LogInSignUpViewModel))]
    [Register(typeof(AccountSettingsPopup))]
    [Register(typeof(AccountSettingsViewModel))]
    [Register(typeof(ContactUsPopup))]
    [Register(typeof(ContactUsViewModel))]
    [Register(typeof(ChangeStorePopup))]
    [Register(typeof(ChangeStoreViewModel))]
    public class SolbeLioProfileModule
    {
    }
}
