using StrongInject;
using SolbeLio.Maui.ProfileModule.Popups;
using SolbeLio.Maui.StoresModule.Popups;
using SolbeLio.ProfileModule.ViewModels;
using SolbeLio.ProfileModule.ViewModels.ComponentViewModels;
using SolbeLio.StoresModule.ViewModels;

namespace SolbeLio.Maui.CoreModule.Modules.IContainers;

/// <summary>
/// What a container that imports SolbeLioProfileModule must build: every service the module hands on to
/// Microsoft DI in its RegisterServices.
/// </summary>
public interface ISolbeLioProfileContainer :
    IContainer<ProfileViewModel>,
    IContainer<AccountDetailsPopup>,
    IContainer<AccountDetailsViewModel>,
    IContainer<ChangePasswordPopup>,
    IContainer<ChangePasswordViewModel>,
    IContainer<DeleteAccountPopup>,
    IContainer<DeleteAccountViewModel>,
    IContainer<ForgotPasswordPopup>,
    IContainer<ForgotPasswordViewModel>,
    IContainer<MyCardsPopup>,
    IContainer<MyCardsViewModel>,
    IContainer<MyPermissionsPopup>,
    IContainer<MyPermissionViewModel>,
    IContainer<NutritionalInformationPopup>,
    IContainer<NutritionalInformationViewModel>,
    IContainer<PastOrdersPopup>,
    IContainer<PastOrdersViewModel>,
    IContainer<RegistrationSuccessfulPopup>,
    IContainer<RegistrationSuccessfulViewModel>,
    IContainer<ResetPasswordEmailSentPopup>,
    IContainer<ResetPasswordEmailSentViewModel>,
    IContainer<LogInSignUpPopup>,
    IContainer<LogInSignUpViewModel>,
    IContainer<AccountSettingsPopup>,
    IContainer<AccountSettingsViewModel>,
    IContainer<ContactUsPopup>,
    IContainer<ContactUsViewModel>,
    IContainer<ChangeStorePopup>,
    IContainer<ChangeStoreViewModel>,
    IContainer<MyAddressesPopup>,
    IContainer<MyAddressesViewModel>,
    IContainer<AddNewAddressComponentViewModel>
{
}
