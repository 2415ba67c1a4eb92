/*
 * Registers on the given page resolver which view model goes with each shell page and each popup
 * in the app. Each call pairs a view type with a view model type through its two type arguments.
 * The shell pages come first, then the popups from the home, ordering, profile, rewards, stores
 * and core modules. The method only records these pairs and returns nothing, so the resolver knows
 * them only after it has run.
 */
using SolbeLio.Maui.CoreModule.Pages;
using SolbeLio.Maui.HomeModule.Pages;
using SolbeLio.Maui.OrderingModule.Pages;
using SolbeLio.Maui.ProfileModule.Pages;
using SolbeLio.Maui.RewardsModule.Pages;
using SolbeLio.Maui.OrderingModule.Popups;
using SolbeLio.OrderingModule.ViewModels;
using SolbeLio.Maui.ProfileModule.Popups;
using SolbeLio.ProfileModule.ViewModels;
using SolbeLio.Maui.HomeModule.Popups;
using SolbeLio.HomeModule.ViewModels;
using SolbeLio.CoreModule.ViewModels;
using SolbeLio.Maui.CoreModule.Popups;
using SolbeLio.RewardsModule.ViewModels;
using SolbeLio.Maui.RewardsModule.Popups;
using NORRATEC.Mvvm.Interfaces.Maui;
using SolbeLio.StoresModule.ViewModels;
using SolbeLio.Maui.StoresModule.Popups;

namespace SolbeLio.Maui.CoreModule.Initializers;

public static class PageMappingsInitializer
{
    /// <summary>
    /// The method is static, keeps no reference to pageResolver and holds no state of its own; each
    /// call writes straight into the resolver.
    /// </summary>
    public static void RegisterPageMappings(IPageResolver pageResolver)
	{
		// Shell page mappings: the five top-level pages, the splash screen among them, each tied
		// to its own view model.
		pageResolver.RegisterShellPageMapping<HomePage, HomeViewModel>();
		pageResolver.RegisterShellPageMapping<OrderPage, OrderViewModel>();
		pageResolver.RegisterShellPageMapping<ProfilePage, ProfileViewModel>();
		pageResolver.RegisterShellPageMapping<RewardsPage, RewardsViewModel>();
		pageResolver.RegisterShellPageMapping<SplashScreenPage, SplashScreenViewModel>();
		
		// Popup mappings follow. Pairing goes by type arguments, not by name, so a view model name
		// need not mirror its popup, as with MyPermissionsPopup and MyPermissionViewModel further
		// down.
		pageResolver.RegisterPopupMapping<AccountChargeForgotPinPopup, AccountChargeForgotPinViewModel>();
		pageResolver.RegisterPopupMapping<AccountChargePinPopup, AccountChargePinViewModel>();
		pageResolver.RegisterPopupMapping<AccountChargeSetPinPopup, AccountChargeSetPinViewModel>();
		pageResolver.RegisterPopupMapping<AccountDetailsPopup, AccountDetailsViewModel>();
		pageResolver.RegisterPopupMapping<AccountSettingsPopup, AccountSettingsViewModel>();
		pageResolver.RegisterPopupMapping<AddPromoCodePopup, AddPromoCodeViewModel>();
		pageResolver.RegisterPopupMapping<AllPromotionsPopup, AllPromotionsViewModel>();
		pageResolver.RegisterPopupMapping<CallOutPopup, CallOutViewModel>();
		pageResolver.RegisterPopupMapping<CartExpiredPopup, CartExpiredViewModel>();
		pageResolver.RegisterPopupMapping<ChangePasswordPopup, ChangePasswordViewModel>();
		pageResolver.RegisterPopupMapping<ChoosePaymentMethodPopup, ChoosePaymentMethodViewModel>();
		pageResolver.RegisterPopupMapping<ConfirmChangeSeatPopup, ConfirmChangeSeatViewModel>();
		pageResolver.RegisterPopupMapping<ContactUsPopup, ContactUsViewModel>();
		pageResolver.RegisterPopupMapping<CurrentlyPlacedOrderSummaryPopup, CurrentlyPlacedOrderSummaryViewModel>();
		pageResolver.RegisterPopupMapping<DeleteAccountPopup, DeleteAccountViewModel>();
		pageResolver.RegisterPopupMapping<ForgotPasswordPopup, ForgotPasswordViewModel>();
		// GenericPopup pairs with GenericPopupViewModel, which keeps the Popup part of the name,
		// unlike most view models here.
		pageResolver.RegisterPopupMapping<GenericPopup, GenericPopupViewModel>();
		pageResolver.RegisterPopupMapping<InternalBrowserPopup, InternalBrowserViewModel>();
		pageResolver.RegisterPopupMapping<LatestOrderPopup, LatestOrderViewModel>();
		pageResolver.RegisterPopupMapping<LogInSignUpPopup, LogInSignUpViewModel>();
		pageResolver.RegisterPopupMapping<MemberCardPopup, MemberCardViewModel>();
		pageResolver.RegisterPopupMapping<MenuFlowMultiSelectPopup, MenuFlowMultiSelectViewModel>();
		pageResolver.RegisterPopupMapping<MenuFlowPopup, MenuFlowViewModel>();
		pageResolver.RegisterPopupMapping<MenuFlowProductCustomisationPopup, MenuFlowProductCustomisationViewModel>();
		pageResolver.RegisterPopupMapping<MyCardsPopup, MyCardsViewModel>();
		pageResolver.RegisterPopupMapping<CountrySelectorPopup, CountrySelectorViewModel>();
		pageResolver.RegisterPopupMapping<MyPermissionsPopup, MyPermissionViewModel>();
		pageResolver.RegisterPopupMapping<NutritionalInformationPopup, NutritionalInformationViewModel>();
		pageResolver.RegisterPopupMapping<OrderConfigPopup, OrderConfigViewModel>();
		pageResolver.RegisterPopupMapping<OrderFeedbackPopup, OrderFeedbackViewModel>();
		pageResolver.RegisterPopupMapping<OrderSummaryPopup, OrderSummaryViewModel>();
		pageResolver.RegisterPopupMapping<PastOrdersPopup, PastOrdersViewModel>();
		pageResolver.RegisterPopupMapping<ProductPopup, ProductViewModel>();
		pageResolver.RegisterPopupMapping<PromotionPopup, PromotionViewModel>();
		pageResolver.RegisterPopupMapping<RegistrationSuccessfulPopup, RegistrationSuccessfulViewModel>();
		pageResolver.RegisterPopupMapping<ResetPasswordEmailSentPopup, ResetPasswordEmailSentViewModel>();
		pageResolver.RegisterPopupMapping<RewardMenuFlowPopup, RewardMenuFlowViewModel>();
		pageResolver.RegisterPopupMapping<RewardPopup, RewardViewModel>();
		pageResolver.RegisterPopupMapping<RewardsListPopup, RewardsListViewModel>();
		pageResolver.RegisterPopupMapping<SpecialInstructionsPopup, SpecialInstructionsViewModel>();
		pageResolver.RegisterPopupMapping<StoreDetailsPopup, StoreDetailsViewModel>();
		pageResolver.RegisterPopupMapping<StoresPopup, StoresViewModel>();
		pageResolver.RegisterPopupMapping<TableOrderingScannerPopup, TableOrderingScannerViewModel>();
		pageResolver.RegisterPopupMapping<SeatOrderingScannerPopup, SeatOrderingScannerViewModel>();
		pageResolver.RegisterPopupMapping<ToasterPopup, ToasterViewModel>();
		pageResolver.RegisterPopupMapping<UpdateEmailAddressPopup, UpdateEmailAddressViewModel>();
		pageResolver.RegisterPopupMapping<ChangeStorePopup, ChangeStoreViewModel>();
		pageResolver.RegisterPopupMapping<UpsellMenuFlowPopup, UpsellMenuFlowViewModel>();
		// ConfirmSecurityCodePopup likewise pairs with a view model that keeps Popup in its name.
		pageResolver.RegisterPopupMapping<ConfirmSecurityCodePopup, ConfirmSecurityCodePopupViewModel>();
		pageResolver.RegisterPopupMapping<FailedOrderDetailsPopup, FailedOrderDetailsViewModel>();
		pageResolver.RegisterPopupMapping<TopUpWithGiftCardPopup, TopUpWithGiftCardViewModel>();
		pageResolver.RegisterPopupMapping<TopUpWithCreditCardPopup, TopUpWithCreditCardViewModel>();
		pageResolver.RegisterPopupMapping<ForceUpdatePopup, ForceUpdateViewModel>();
		pageResolver.RegisterPopupMapping<MyAddressesPopup, MyAddressesViewModel>();
		pageResolver.RegisterPopupMapping<ActivateVoucherPopup, ActivateVoucherViewModel>();
		pageResolver.RegisterPopupMapping<DeliveryAddressSelectorPopup, DeliveryAddressSelectorViewModel>();
		pageResolver.RegisterPopupMapping<ArrivalInfoPopup, ArrivalInfoViewModel>();
		pageResolver.RegisterPopupMapping<ArrivalInfoDetailScannerPopup, ArrivalInfoDetailScannerViewModel>();
		// A popup that has no line in this method gets no mapping from it, so each new popup needs
		// its own RegisterPopupMapping call with its view model.
		pageResolver.RegisterPopupMapping<RegionSearchPopup, RegionSearchViewModel>();
	}
}
