/*
 * Tells an IPageResolver which view model goes with each page and popup view, pairing them by
 * type. The one static method makes 5 shell page registrations followed by 51 popup registrations,
 * each naming the view type first and its view model type second. The class keeps no state of its
 * own, and everything it records lives in the resolver passed in, so the method has to run on that
 * resolver before any of these views is looked up through it.
 */
using NORRATEC.Mvvm.Interfaces.Xamarin;
using SolbeLio.Xamarin.Forms.CoreModule.Pages;
using SolbeLio.CoreModule.ViewModels;
using SolbeLio.Xamarin.Forms.CoreModule.Popups;
using SolbeLio.HomeModule.ViewModels;
using SolbeLio.Xamarin.Forms.HomeModule.Pages;
using SolbeLio.Xamarin.Forms.HomeModule.Popups;
using SolbeLio.ProfileModule.ViewModels;
using SolbeLio.Xamarin.Forms.ProfileModule.Pages;
using SolbeLio.Xamarin.Forms.ProfileModule.Popups;
using SolbeLio.RewardsModule.ViewModels;
using SolbeLio.Xamarin.Forms.RewardsModule.Pages;
using SolbeLio.Xamarin.Forms.RewardsModule.Popups;
using SolbeLio.OrderingModule.ViewModels;
using SolbeLio.Xamarin.Forms.OrderingModule.Pages;
using SolbeLio.Xamarin.Forms.OrderingModule.Popups;
using SolbeLio.Xamarin.Forms.StoresModule.Popups;
using SolbeLio.StoresModule.ViewModels;

namespace SolbeLio.Xamarin.Forms.CoreModule.Initializers
{
    /// <summary>
    /// Static holder for the one registration routine. It has no fields, so calling it again just
    /// repeats the same calls on whatever resolver is passed.
    /// </summary>
    public static class PageMappingsInitializer
    {
        /// <summary>
        /// Runs every registration in a fixed sequence on the given resolver. There is no null
        /// check, so a null pageResolver fails with a NullReferenceException on the first call and
        /// nothing is recorded. The types named here are the same popup and view model types that
        /// the StrongInject module classes register, for example OrderConfigPopup with
        /// OrderConfigViewModel in the ordering module. Nothing in this code checks that the two
        /// lists match, so they have to be kept in step by hand.
        /// </summary>
        public static void RegisterPageMappings(IPageResolver pageResolver)
        {

            // Shell mappings cover the five top-level pages, each paired with the view model of
            // the same stem name, such as HomePage with HomeViewModel.
            pageResolver.RegisterShellPageMapping<HomePage, HomeViewModel>();
            pageResolver.RegisterShellPageMapping<OrderPage, OrderViewModel>();
            pageResolver.RegisterShellPageMapping<ProfilePage, ProfileViewModel>();
            pageResolver.RegisterShellPageMapping<RewardsPage, RewardsViewModel>();
            pageResolver.RegisterShellPageMapping<SplashScreenPage, SplashScreenViewModel>();

            // Popup mappings. Pairing comes from the explicit type arguments, not from names:
            // MyPermissionsPopup goes with MyPermissionViewModel, and GenericPopup,
            // CheckoutAsGuestPopup and ConfirmSecurityCodePopup go with view models whose names
            // keep the Popup suffix. Check both arguments when copying a line.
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
            pageResolver.RegisterPopupMapping<GenericPopup, GenericPopupViewModel>();
            pageResolver.RegisterPopupMapping<InternalBrowserPopup, InternalBrowserViewModel>();
            pageResolver.RegisterPopupMapping<LatestOrderPopup, LatestOrderViewModel>();
            pageResolver.RegisterPopupMapping<LogInSignUpPopup, LogInSignUpViewModel>();
            pageResolver.RegisterPopupMapping<MemberCardPopup, MemberCardViewModel>();
            pageResolver.RegisterPopupMapping<MenuFlowMultiSelectPopup, MenuFlowMultiSelectViewModel>();
            pageResolver.RegisterPopupMapping<MenuFlowPopup, MenuFlowViewModel>();
            pageResolver.RegisterPopupMapping<MenuFlowProductCustomisationPopup, MenuFlowProductCustomisationViewModel>();
            pageResolver.RegisterPopupMapping<MyCardsPopup, MyCardsViewModel>();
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
            pageResolver.RegisterPopupMapping<RewardProductPopup, RewardProductViewModel>();
            pageResolver.RegisterPopupMapping<RewardsListPopup, RewardsListViewModel>();
            pageResolver.RegisterPopupMapping<SpecialInstructionsPopup, SpecialInstructionsViewModel>();
            pageResolver.RegisterPopupMapping<StoreDetailsPopup, StoreDetailsViewModel>();
            pageResolver.RegisterPopupMapping<StoresPopup, StoresViewModel>();
            pageResolver.RegisterPopupMapping<TableOrderingScannerPopup, TableOrderingScannerViewModel>();
            pageResolver.RegisterPopupMapping<ToasterPopup, ToasterViewModel>();
            pageResolver.RegisterPopupMapping<UpdateEmailAddressPopup, UpdateEmailAddressViewModel>();
            // From here on the entries are not in alphabetical order, so search the whole list
            // before adding a pair, to avoid mapping the same view twice.
            pageResolver.RegisterPopupMapping<ChangeStorePopup, ChangeStoreViewModel>();
            pageResolver.RegisterPopupMapping<CheckoutAsGuestPopup, CheckoutAsGuestPopupViewModel>();
            pageResolver.RegisterPopupMapping<UpsellMenuFlowPopup, UpsellMenuFlowViewModel>();
            pageResolver.RegisterPopupMapping<ConfirmSecurityCodePopup, ConfirmSecurityCodePopupViewModel>();
            pageResolver.RegisterPopupMapping<FailedOrderDetailsPopup, FailedOrderDetailsViewModel>();
            pageResolver.RegisterPopupMapping<ForceUpdatePopup, ForceUpdateViewModel>();
        }

    }
}
