using MITAREL.PersistentStorage.Abstractions;
using NORRATEC.Interfaces;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Maui;
using NORRATEC.Services.Maui;
using StrongInject;
using SolbeLio.CoreModule.ApiServices;
using SolbeLio.CoreModule.Assignments;
using SolbeLio.CoreModule.BackgroundManagers;
using SolbeLio.CoreModule.Helpers;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Services;
using SolbeLio.CoreModule.Subjects;
using SolbeLio.CoreModule.Validators;
using SolbeLio.CoreModule.ViewModels;
using SolbeLio.CoreModule.ViewModels.ComponentViewModels;
using SolbeLio.CoreModule.Workers;
using SolbeLio.Maui.CoreModule.Popups;
using SolbeLio.Maui.CoreModule.Services;
using SolbeLio.Maui.CoreModule.Workers;
using Microsoft.Maui.Controls;

namespace SolbeLio.Maui.CoreModule.Modules.IContainers;

/// <summary>
/// What a container that imports SolbeLioCoreModule must build: every service the module hands on to
/// Microsoft DI in its RegisterServices.
/// </summary>
public interface ISolbeLioCoreContainer :
    IContainer<ISolbeLioAppSettingsService>,
    IContainer<ISolbeLioAuthService>,
    IContainer<ISolbeLioLoyaltyAppService>,
    IContainer<ISolbeLioMemberService>,
    IContainer<ISolbeLioLogInService>,
    IContainer<ISolbeLioSignUpService>,
    IContainer<ISolbeLioPaymentService>,
    IContainer<ISolbeLioPromotionService>,
    IContainer<ISolbeLioImageService>,
    IContainer<IGenericPopupService>,
    IContainer<IAppNavigationService>,
    IContainer<IPageResolver>,
    IContainer<IOrderConfigHelper>,
    IContainer<SolbeLioShellViewModel>,
    IContainer<SplashScreenViewModel>,
    IContainer<GenericPopup>,
    IContainer<GenericPopupViewModel>,
    IContainer<OrderFeedbackPopup>,
    IContainer<OrderFeedbackViewModel>,
    IContainer<INotificationToasterManager>,
    IContainer<ICameraPermissionService>,
    IContainer<ITableOrderingService>,
    IContainer<MobileNumberValidator>,
    IContainer<PasswordValidator>,
    IContainer<ToasterPopup>,
    IContainer<ToasterViewModel>,
    IContainer<InternalBrowserPopup>,
    IContainer<InternalBrowserViewModel>,
    IContainer<SolbeLioPaymentMethodsSubject>,
    IContainer<ISolbeLioOrderingService>,
    IContainer<ISolbeLioSignWithAppleService>,
    IContainer<ISolbeLioAccountChargeService>,
    IContainer<ForceUpdateViewModel>,
    IContainer<ForceUpdatePopup>,
    IContainer<CartExpiredViewModel>,
    IContainer<CartExpiredPopup>,
    IContainer<TopUpWithGiftCardPopup>,
    IContainer<TopUpWithGiftCardViewModel>,
    IContainer<TopUpWithCreditCardPopup>,
    IContainer<TopUpWithCreditCardViewModel>,
    IContainer<CountrySelectorPopup>,
    IContainer<CountrySelectorViewModel>,
    IContainer<SelectedVirtualBrandSubject>,
    IContainer<CurrentlyPlacedOrderSubject>,
    IContainer<DefaultPaymentMethodTypeSubject>,
    IContainer<SolbeLioAppSettingsSubject>,
    IContainer<SolbeLioMemberSubject>,
    IContainer<SolbeLioPromotionsSubject>,
    IContainer<PastOrdersSubject>,
    IContainer<SolbeLioVirtualBrandsSubject>,
    IContainer<SolbeLioLoyaltyProgramsSubject>,
    IContainer<SolbeLioRedeemablePointsSubject>,
    IContainer<SolbeLioMemberDiscountDollarsSubject>,
    IContainer<LatestOrderSubject>,
    IContainer<PreselectedOnlineMenuSubject>,
    IContainer<SolbeLioNutritionalPreferencesSubject>,
    IContainer<ContactReasonsSubject>,
    IContainer<ISolbeLioSurveyService>,
    IContainer<SolbeLioWalletBalanceSubject>,
    IContainer<SolbeLioMemberAddressesSubject>,
    IContainer<RecentDeliveryAddressesSubject>,
    IContainer<SolbeLioOrderTypesSubject>,
    IContainer<ISolbeLioAccountProviderService>,
    IContainer<NearbyAddressComponentViewModel>,
    IContainer<LatestOrderAssignment>,
    IContainer<LoyaltyProgramsAssignment>,
    IContainer<SolbeLioRedeemablePointsAssignment>,
    IContainer<SolbeLioMemberDiscountDollarsAssignment>,
    IContainer<MemberAssignment>,
    IContainer<PastOrdersAssignment>,
    IContainer<PromotionAssignment>,
    IContainer<SolbeLioNutritionalPreferencesAssignment>,
    IContainer<VirtualBrandAssignment>,
    IContainer<ContactReasonsAssignment>,
    IContainer<MemberDeliveryAddressesAssignment>,
    IContainer<SolbeLioWalletBalanceAssignment>,
    IContainer<SolbeLioOrderTypesAssignment>,
    IContainer<ISolbeLioOrderQueueService>
{
}
