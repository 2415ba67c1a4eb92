/*
 * Registers the profile screens, and several store and address screens, in two containers. The
 * Register attributes declare each type to the StrongInject container behind
 * ISolbeLioProfileContainer. RegisterServices then exposes the same types to a Microsoft
 * IServiceCollection by resolving them from that container. The module itself is registered once,
 * as a single instance, under IMicrosoftDIConfigurator, so code that gathers configurators can
 * call RegisterServices with the service collection and the container. Each type passed to
 * RegisterServices must be resolvable by that container, so a new popup or view model needs both a
 * Register attribute and a matching call here.
 */
using Microsoft.Extensions.DependencyInjection;
using StrongInject;
using StrongInject.Extensions.DependencyInjection;
using SolbeLio.Maui.CoreModule.Modules.IContainers;
using SolbeLio.Maui.ProfileModule.Popups;
using SolbeLio.Maui.StoresModule.Popups;
using SolbeLio.ProfileModule.ViewModels;
using SolbeLio.ProfileModule.ViewModels.ComponentViewModels;
using SolbeLio.StoresModule.ViewModels;
using MITAREL.DependencyInjection.Abstractions.Basics;
using MITAREL.DependencyInjection.Abstractions.Interfaces;

namespace SolbeLio.Maui.CoreModule.Modules;

/// <summary>
/// Provides a module for registering profile related dependency injection configurations for the SolbeLio application.
/// </summary>
[Register(typeof(SolbeLioProfileModule), Scope.SingleInstance, typeof(IMicrosoftDIConfigurator))]
//PROFILE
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
//STORE
[Register(typeof(ChangeStorePopup))]
[Register(typeof(ChangeStoreViewModel))]
[Register(typeof(MyAddressesPopup))]
[Register(typeof(MyAddressesViewModel))]
[Register(typeof(AddNewAddressComponentViewModel))]
public class SolbeLioProfileModule : MicrosoftDIConfigurator<ISolbeLioProfileContainer>
{
    /// <summary>
    /// Registers the necessary services and dependencies with the microsoft DI container for the SolbeLio application.
    /// </summary>
    public override void RegisterServices(IServiceCollection services, ISolbeLioProfileContainer container)
    {
        //PROFILE
        services.AddTransientServiceUsingContainer<ProfileViewModel>(container);
        // Popups and their view models are registered in pairs. Their Register attributes give no
        // scope, so StrongInject builds a new instance on each resolution. The transient
        // registration asks the container again whenever Microsoft DI resolves the type, so each
        // resolution gets its own popup or view model object.
        services.AddTransientServiceUsingContainer<AccountDetailsPopup>(container);
        services.AddTransientServiceUsingContainer<AccountDetailsViewModel>(container);
        services.AddTransientServiceUsingContainer<ChangePasswordPopup>(container);
        services.AddTransientServiceUsingContainer<ChangePasswordViewModel>(container);
        services.AddTransientServiceUsingContainer<DeleteAccountPopup>(container);
        services.AddTransientServiceUsingContainer<DeleteAccountViewModel>(container);
        services.AddTransientServiceUsingContainer<ForgotPasswordPopup>(container);
        services.AddTransientServiceUsingContainer<ForgotPasswordViewModel>(container);
        services.AddTransientServiceUsingContainer<MyCardsPopup>(container);
        services.AddTransientServiceUsingContainer<MyCardsViewModel>(container);
        services.AddTransientServiceUsingContainer<MyPermissionsPopup>(container);
        services.AddTransientServiceUsingContainer<MyPermissionViewModel>(container);
        services.AddTransientServiceUsingContainer<NutritionalInformationPopup>(container);
        services.AddTransientServiceUsingContainer<NutritionalInformationViewModel>(container);
        services.AddTransientServiceUsingContainer<PastOrdersPopup>(container);
        services.AddTransientServiceUsingContainer<PastOrdersViewModel>(container);
        services.AddTransientServiceUsingContainer<RegistrationSuccessfulPopup>(container);
        services.AddTransientServiceUsingContainer<RegistrationSuccessfulViewModel>(container);
        services.AddTransientServiceUsingContainer<ResetPasswordEmailSentPopup>(container);
        services.AddTransientServiceUsingContainer<ResetPasswordEmailSentViewModel>(container);
        services.AddTransientServiceUsingContainer<LogInSignUpPopup>(container);
        services.AddTransientServiceUsingContainer<LogInSignUpViewModel>(container);
        services.AddTransientServiceUsingContainer<AccountSettingsPopup>(container);
        services.AddTransientServiceUsingContainer<AccountSettingsViewModel>(container);
        services.AddTransientServiceUsingContainer<ContactUsPopup>(container);
        services.AddTransientServiceUsingContainer<ContactUsViewModel>(container);
        //STORE
        services.AddTransientServiceUsingContainer<ChangeStorePopup>(container);
        // These store and address types come from the stores namespaces but are declared on this
        // class and resolved through the profile container. Their Register attributes must stay
        // here for these calls to work, even if the same types are also registered elsewhere.
        services.AddTransientServiceUsingContainer<ChangeStoreViewModel>(container);
        services.AddTransientServiceUsingContainer<MyAddressesPopup>(container);
        services.AddTransientServiceUsingContainer<MyAddressesViewModel>(container);
        // The component view model is registered the same way as the screens. A view that needs it
        // takes it from Microsoft DI and gets a fresh instance on each resolution.
        services.AddTransientServiceUsingContainer<AddNewAddressComponentViewModel>(container);
    }
}
