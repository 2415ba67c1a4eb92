/*
 * Builds the app's core dependency graph in two layers. The attributes set out what a StrongInject
 * container holds: services bound to their interfaces, popups and view models by class, shared
 * subjects and background workers as single instances, and feature modules whose registrations are
 * merged in. RegisterServices then forwards a chosen set of those registrations into a Microsoft
 * DI IServiceCollection. Each forwarded entry resolves through the StrongInject container, so both
 * containers hand out objects built by one graph. The module registers itself as
 * IMicrosoftDIConfigurator, so the container can supply the configurator that runs this forwarding
 * step.
 */
using MITAREL.PersistentStorage.Abstractions;
using NORRATEC.Interfaces;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Maui;
using NORRATEC.Services.Maui;
using Microsoft.Extensions.DependencyInjection;
using StrongInject;
using StrongInject.Extensions.DependencyInjection;
using MITAREL.DependencyInjection.Abstractions.Basics;
using MITAREL.DependencyInjection.Abstractions.Interfaces;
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
using SolbeLio.Maui.CoreModule.Modules.IContainers;
using SolbeLio.Maui.CoreModule.Popups;
using SolbeLio.Maui.CoreModule.Services;
using SolbeLio.Maui.CoreModule.Workers;
using Microsoft.Maui.Controls;

namespace SolbeLio.Maui.CoreModule.Modules
{

    // RegisterModule copies another module's registrations into this one, so
    // NorratecDependenciesModule and the five feature modules below end up in the same container.
    // A Register that lists interfaces after the type exposes that type only as those interfaces,
    // not as its own class, unless the class is listed too, as the subjects do. A Register with no
    // Scope gets StrongInject's default of one instance per resolution, shared only within that
    // one resolved object graph.
    [RegisterModule(typeof(NorratecDependenciesModule))]
    [Register(typeof(SolbeLioCoreModule), Scope.SingleInstance, typeof(IMicrosoftDIConfigurator))]
    [Register(typeof(SolbeLioAppSettingsService), typeof(ISolbeLioAppSettingsService))]
    [Register(typeof(SolbeLioAuthService), typeof(ISolbeLioAuthService))]
    [Register(typeof(SolbeLioLoyaltyAppService), typeof(ISolbeLioLoyaltyAppService))]
    [Register(typeof(SolbeLioMemberService), typeof(ISolbeLioMemberService))]
    [Register(typeof(SolbeLioLogInService), typeof(ISolbeLioLogInService))]
    [Register(typeof(SolbeLioSignUpService), typeof(ISolbeLioSignUpService))]
    [Register(typeof(SolbeLioPaymentService), typeof(ISolbeLioPaymentService))]
    [Register(typeof(SolbeLioPromotionService), typeof(ISolbeLioPromotionService))]
    [Register(typeof(SolbeLioImageService), typeof(ISolbeLioImageService))]
    [Register(typeof(GenericPopupService), Scope.SingleInstance, typeof(IGenericPopupService))]
    [Register(typeof(SolbeLioNavigationService), Scope.SingleInstance, typeof(IAppNavigationService))]
    [Register(typeof(PageResolver), Scope.SingleInstance, typeof(IPageResolver))]
    [Register(typeof(OrderConfigHelper), typeof(IOrderConfigHelper))]
    [RegisterModule(typeof(SolbeLioHomeModule))]
    [RegisterModule(typeof(SolbeLioOrderingModule))]
    [RegisterModule(typeof(SolbeLioRewardsModule))]
    [RegisterModule(typeof(SolbeLioProfileModule))]
    [RegisterModule(typeof(SolbeLioStoresModule))]
    [Register(typeof(SolbeLioShellViewModel))]
    [Register(typeof(SplashScreenViewModel))]

    [Register(typeof(GenericPopup))]
    [Register(typeof(GenericPopupViewModel))]

    [Register(typeof(OrderFeedbackPopup))]
    [Register(typeof(OrderFeedbackViewModel))]

    [Register(typeof(NotificationToasterManager), typeof(INotificationToasterManager))]
    [Register(typeof(CameraPermissionService), typeof(ICameraPermissionService))]
    [Register(typeof(TableOrderingService), typeof(ITableOrderingService))]
    [Register(typeof(MobileNumberValidator))]
    [Register(typeof(PasswordValidator))]

    [Register(typeof(ToasterPopup))]
    [Register(typeof(ToasterViewModel))]

    [Register(typeof(InternalBrowserPopup))]
    [Register(typeof(InternalBrowserViewModel))]

    //Subjects
    [Register(typeof(SolbeLioPaymentMethodsSubject), Scope.SingleInstance)]
    [Register(typeof(SolbeLioOrderingService), typeof(ISolbeLioOrderingService))]
    [Register(typeof(SolbeLioSignWithAppleService), typeof(ISolbeLioSignWithAppleService))]

    [Register(typeof(SolbeLioAccountChargeService), typeof(ISolbeLioAccountChargeService))]
    [Register(typeof(ForceUpdateViewModel))]
    [Register(typeof(ForceUpdatePopup))]
    [Register(typeof(CartExpiredViewModel))]
    [Register(typeof(CartExpiredPopup))]
    [Register(typeof(TopUpWithGiftCardPopup))]
    [Register(typeof(TopUpWithGiftCardViewModel))]
    [Register(typeof(TopUpWithCreditCardPopup))]
    [Register(typeof(TopUpWithCreditCardViewModel))]
    [Register(typeof(CountrySelectorPopup))]
    [Register(typeof(CountrySelectorViewModel))]
    [Register(typeof(SelectedVirtualBrandSubject), Scope.SingleInstance)]

    [Register(typeof(CurrentlyPlacedOrderSubject), Scope.SingleInstance,
         typeof(CurrentlyPlacedOrderSubject), typeof(IClearCache))]

    [Register(typeof(DefaultPaymentMethodTypeSubject), Scope.SingleInstance,
        typeof(DefaultPaymentMethodTypeSubject), typeof(IClearCache))]

    [Register(typeof(SolbeLioAppSettingsSubject), Scope.SingleInstance,
       typeof(SolbeLioAppSettingsSubject))]

    [Register(typeof(SolbeLioMemberSubject), Scope.SingleInstance,
        typeof(SolbeLioMemberSubject), typeof(IClearCache))]

    [Register(typeof(SolbeLioPromotionsSubject), Scope.SingleInstance,
         typeof(SolbeLioPromotionsSubject), typeof(IClearCache))]

    [Register(typeof(PastOrdersSubject), Scope.SingleInstance,
         typeof(PastOrdersSubject), typeof(IClearCache))]

    [Register(typeof(SolbeLioVirtualBrandsSubject), Scope.SingleInstance,
         typeof(SolbeLioVirtualBrandsSubject), typeof(IClearCache))]

    [Register(typeof(SolbeLioLoyaltyProgramsSubject), Scope.SingleInstance,
         typeof(SolbeLioLoyaltyProgramsSubject), typeof(IClearCache))]

    [Register(typeof(SolbeLioRedeemablePointsSubject), Scope.SingleInstance,
        typeof(SolbeLioRedeemablePointsSubject), typeof(IClearCache))]

    [Register(typeof(SolbeLioMemberDiscountDollarsSubject), Scope.SingleInstance,
        typeof(SolbeLioMemberDiscountDollarsSubject), typeof(IClearCache))]

    [Register(typeof(LatestOrderSubject), Scope.SingleInstance,
        typeof(LatestOrderSubject), typeof(IClearCache))]

    [Register(typeof(PreselectedOnlineMenuSubject), Scope.SingleInstance,
        typeof(PreselectedOnlineMenuSubject))]

    [Register(typeof(SolbeLioNutritionalPreferencesSubject), Scope.SingleInstance,
        typeof(SolbeLioNutritionalPreferencesSubject), typeof(IClearCache))]
    [Register(typeof(ContactReasonsSubject), Scope.SingleInstance,
        typeof(ContactReasonsSubject))]
    [Register(typeof(SolbeLioSurveyService), typeof(ISolbeLioSurveyService))]
    [Register(typeof(SolbeLioWalletBalanceSubject), Scope.SingleInstance,
        typeof(SolbeLioWalletBalanceSubject), typeof(IClearCache))]
    [Register(typeof(SolbeLioMemberAddressesSubject), Scope.SingleInstance,
        typeof(SolbeLioMemberAddressesSubject), typeof(IClearCache))]
    [Register(typeof(RecentDeliveryAddressesSubject), Scope.SingleInstance,
        typeof(RecentDeliveryAddressesSubject), typeof(IClearCache))]
    [Register(typeof(SolbeLioOrderTypesSubject), Scope.SingleInstance,
        typeof(SolbeLioOrderTypesSubject), typeof(IClearCache))]
    [Register(typeof(SolbeLioAccountProviderService), typeof(ISolbeLioAccountProviderService))]
    [Register(typeof(NearbyAddressComponentViewModel))]

    //Assignments
    [Register(typeof(LatestOrderAssignment))]
    [Register(typeof(LoyaltyProgramsAssignment))]
    [Register(typeof(SolbeLioRedeemablePointsAssignment))]
    [Register(typeof(SolbeLioMemberDiscountDollarsAssignment))]

    [Register(typeof(MemberAssignment))]
    [Register(typeof(PastOrdersAssignment), Scope.SingleInstance)]
    [Register(typeof(PromotionAssignment))]
    [Register(typeof(SolbeLioNutritionalPreferencesAssignment))]
    [Register(typeof(VirtualBrandAssignment))]
    [Register(typeof(ContactReasonsAssignment))]
    [Register(typeof(MemberDeliveryAddressesAssignment))]
    [Register(typeof(SolbeLioWalletBalanceAssignment))]
    [Register(typeof(SolbeLioOrderTypesAssignment))]

    //Workers
    [Register(typeof(CurrentOrderTimeoutBackgroundWorker), Scope.SingleInstance, typeof(IBackgroundWorker))]
    [Register(typeof(ForceUpdateBackgroundWorker), Scope.SingleInstance, typeof(IBackgroundWorker))]
    [Register(typeof(CurrentOrderStoreClosedBackgroundWorker), Scope.SingleInstance, typeof(IBackgroundWorker))]
    [Register(typeof(CustomerSurveyBackgroundWorker), Scope.SingleInstance, typeof(IBackgroundWorker))]

    [Register(typeof(LocationsBackgroundManager), Scope.SingleInstance, typeof(IBackgroundWorker))]
    [Register(typeof(MemberBackgroundManager), Scope.SingleInstance, typeof(IBackgroundWorker))]
    [Register(typeof(CurrentlyPlacedOrderBackgroundManager), Scope.SingleInstance, typeof(IBackgroundWorker))]
    [Register(typeof(PastOrdersBackgroundManager), Scope.SingleInstance, typeof(IBackgroundWorker))]
    [Register(typeof(AnalyticsEventsBackgroundManager), Scope.SingleInstance, typeof(IBackgroundWorker))]
    [Register(typeof(PromotionsBackgroundManager), Scope.SingleInstance, typeof(IBackgroundWorker))]
    [Register(typeof(OrderStartedBackgroundManager), Scope.SingleInstance, typeof(IBackgroundWorker))]
    [Register(typeof(SolbeLioOrderQueueService), typeof(ISolbeLioOrderQueueService))]
    public class SolbeLioCoreModule : MicrosoftDIConfigurator<ISolbeLioCoreContainer>
    {
        // With Scope.SingleInstance the container calls this factory once and reuses its result,
        // so the DependencyService lookup happens the first time ILiveActivityHandler is needed,
        // not once for each consumer.
        [Factory(Scope.SingleInstance)]
        public static ILiveActivityHandler LiveActivityHandlerFactory()
        {
            // Resolved through the MAUI DependencyService rather than StrongInject, so
            // the implementation comes from the platform project; if none is registered there,
            // this factory's result is whatever DependencyService.Get returns.
            return DependencyService.Get<ILiveActivityHandler>();
        }

        /// <summary>
        /// Hands the registrations above to Microsoft DI with the lifetime of their scope: single
        /// instances as singletons, the rest transient. A type registered under an interface is
        /// exposed by that interface; a subject also registered as IClearCache is exposed by its
        /// own type (the IClearCache alias stays in the StrongInject container). The background
        /// workers and managers are resolved as IBackgroundWorker[] from the StrongInject container
        /// only, so they are not added here.
        /// </summary>
        public override void RegisterServices(IServiceCollection services, ISolbeLioCoreContainer container)
        {
            // A transient entry asks the container for a new object on every Microsoft DI
            // resolution. The type argument must be the interface, because the attribute registers
            // SolbeLioAppSettingsService only as ISolbeLioAppSettingsService. The helper takes the
            // container as a container of that exact type, so naming a type the container does not
            // offer fails to compile.
            services.AddTransientServiceUsingContainer<ISolbeLioAppSettingsService>(container);
            services.AddTransientServiceUsingContainer<ISolbeLioAuthService>(container);
            services.AddTransientServiceUsingContainer<ISolbeLioLoyaltyAppService>(container);
            services.AddTransientServiceUsingContainer<ISolbeLioMemberService>(container);
            services.AddTransientServiceUsingContainer<ISolbeLioLogInService>(container);
            services.AddTransientServiceUsingContainer<ISolbeLioSignUpService>(container);
            services.AddTransientServiceUsingContainer<ISolbeLioPaymentService>(container);
            services.AddTransientServiceUsingContainer<ISolbeLioPromotionService>(container);
            services.AddTransientServiceUsingContainer<ISolbeLioImageService>(container);
            // These three are SingleInstance in StrongInject, so they are added as singletons. The
            // object Microsoft DI returns is the container's single instance, the same one
            // StrongInject injects everywhere else.
            services.AddSingletonServiceUsingContainer<IGenericPopupService>(container);
            services.AddSingletonServiceUsingContainer<IAppNavigationService>(container);
            services.AddSingletonServiceUsingContainer<IPageResolver>(container);
            services.AddTransientServiceUsingContainer<IOrderConfigHelper>(container);
            // The shell and splash view models are registered with no interface, so they are
            // requested by their class. Here and below, each entry's lifetime matches the Scope of
            // its attribute: singleton for SingleInstance, transient where no scope is given.
            services.AddTransientServiceUsingContainer<SolbeLioShellViewModel>(container);
            services.AddTransientServiceUsingContainer<SplashScreenViewModel>(container);

            // Popup and view model are separate transient entries, so each resolution yields a new
            // one of each and nothing in this method pairs them; the same holds for the popup
            // pairs that follow.
            services.AddTransientServiceUsingContainer<GenericPopup>(container);
            services.AddTransientServiceUsingContainer<GenericPopupViewModel>(container);

            services.AddTransientServiceUsingContainer<OrderFeedbackPopup>(container);
            services.AddTransientServiceUsingContainer<OrderFeedbackViewModel>(container);

            // The toaster manager is transient, so two consumers get two managers, and state held
            // by one is not seen by the other through DI.
            services.AddTransientServiceUsingContainer<INotificationToasterManager>(container);
            services.AddTransientServiceUsingContainer<ICameraPermissionService>(container);
            services.AddTransientServiceUsingContainer<ITableOrderingService>(container);
            // The validators are registered by class with no interface, so consumers ask for
            // MobileNumberValidator and PasswordValidator directly.
            services.AddTransientServiceUsingContainer<MobileNumberValidator>(container);
            services.AddTransientServiceUsingContainer<PasswordValidator>(container);

            services.AddTransientServiceUsingContainer<ToasterPopup>(container);
            services.AddTransientServiceUsingContainer<ToasterViewModel>(container);

            services.AddTransientServiceUsingContainer<InternalBrowserPopup>(container);
            services.AddTransientServiceUsingContainer<InternalBrowserViewModel>(container);

            // This subject is a single instance registered without a list of types. It is
            // therefore exposed only as its own class and is not among the IClearCache
            // registrations.
            services.AddSingletonServiceUsingContainer<SolbeLioPaymentMethodsSubject>(container);
            // These go back to transient interface registrations; as with the earlier services,
            // asking Microsoft DI for the implementing classes instead of the interfaces finds no
            // registration.
            services.AddTransientServiceUsingContainer<ISolbeLioOrderingService>(container);
            services.AddTransientServiceUsingContainer<ISolbeLioSignWithAppleService>(container);

            services.AddTransientServiceUsingContainer<ISolbeLioAccountChargeService>(container);
            services.AddTransientServiceUsingContainer<ForceUpdateViewModel>(container);
            services.AddTransientServiceUsingContainer<ForceUpdatePopup>(container);
            services.AddTransientServiceUsingContainer<CartExpiredViewModel>(container);
            services.AddTransientServiceUsingContainer<CartExpiredPopup>(container);
            services.AddTransientServiceUsingContainer<TopUpWithGiftCardPopup>(container);
            services.AddTransientServiceUsingContainer<TopUpWithGiftCardViewModel>(container);
            services.AddTransientServiceUsingContainer<TopUpWithCreditCardPopup>(container);
            services.AddTransientServiceUsingContainer<TopUpWithCreditCardViewModel>(container);
            services.AddTransientServiceUsingContainer<CountrySelectorPopup>(container);
            services.AddTransientServiceUsingContainer<CountrySelectorViewModel>(container);
            // SelectedVirtualBrandSubject is likewise a single instance exposed only as its own
            // class, so every consumer of either container reaches the same object.
            services.AddSingletonServiceUsingContainer<SelectedVirtualBrandSubject>(container);

            // Each subject from here on is a StrongInject single instance. The object Microsoft DI
            // hands out is therefore the same one StrongInject passes to anything that resolves
            // IClearCache, so clearing through that interface changes what Microsoft DI consumers
            // see.
            services.AddSingletonServiceUsingContainer<CurrentlyPlacedOrderSubject>(container);
            services.AddSingletonServiceUsingContainer<DefaultPaymentMethodTypeSubject>(container);
            services.AddSingletonServiceUsingContainer<SolbeLioAppSettingsSubject>(container);
            services.AddSingletonServiceUsingContainer<SolbeLioMemberSubject>(container);
            services.AddSingletonServiceUsingContainer<SolbeLioPromotionsSubject>(container);
            services.AddSingletonServiceUsingContainer<PastOrdersSubject>(container);
            services.AddSingletonServiceUsingContainer<SolbeLioVirtualBrandsSubject>(container);
            services.AddSingletonServiceUsingContainer<SolbeLioLoyaltyProgramsSubject>(container);
            services.AddSingletonServiceUsingContainer<SolbeLioRedeemablePointsSubject>(container);
            services.AddSingletonServiceUsingContainer<SolbeLioMemberDiscountDollarsSubject>(container);
            services.AddSingletonServiceUsingContainer<LatestOrderSubject>(container);
            // PreselectedOnlineMenuSubject, like SolbeLioAppSettingsSubject and
            // ContactReasonsSubject, lists only its own type. It is not part of what the container
            // supplies for IClearCache.
            services.AddSingletonServiceUsingContainer<PreselectedOnlineMenuSubject>(container);
            services.AddSingletonServiceUsingContainer<SolbeLioNutritionalPreferencesSubject>(container);
            services.AddSingletonServiceUsingContainer<ContactReasonsSubject>(container);
            // The survey service sits among the subjects but is transient, which matches its
            // attribute, since that gives no scope.
            services.AddTransientServiceUsingContainer<ISolbeLioSurveyService>(container);
            services.AddSingletonServiceUsingContainer<SolbeLioWalletBalanceSubject>(container);
            services.AddSingletonServiceUsingContainer<SolbeLioMemberAddressesSubject>(container);
            services.AddSingletonServiceUsingContainer<RecentDeliveryAddressesSubject>(container);
            services.AddSingletonServiceUsingContainer<SolbeLioOrderTypesSubject>(container);
            services.AddTransientServiceUsingContainer<ISolbeLioAccountProviderService>(container);
            // NearbyAddressComponentViewModel is a transient class registration, so each component
            // that requests it gets its own view model.
            services.AddTransientServiceUsingContainer<NearbyAddressComponentViewModel>(container);

            // Assignments are registered by class. All but PastOrdersAssignment are transient, so
            // each request builds a fresh one.
            services.AddTransientServiceUsingContainer<LatestOrderAssignment>(container);
            services.AddTransientServiceUsingContainer<LoyaltyProgramsAssignment>(container);
            services.AddTransientServiceUsingContainer<SolbeLioRedeemablePointsAssignment>(container);
            services.AddTransientServiceUsingContainer<SolbeLioMemberDiscountDollarsAssignment>(container);

            services.AddTransientServiceUsingContainer<MemberAssignment>(container);
            // PastOrdersAssignment is the one SingleInstance assignment, so Microsoft DI and
            // StrongInject share a single object for the container's lifetime.
            services.AddSingletonServiceUsingContainer<PastOrdersAssignment>(container);
            services.AddTransientServiceUsingContainer<PromotionAssignment>(container);
            services.AddTransientServiceUsingContainer<SolbeLioNutritionalPreferencesAssignment>(container);
            services.AddTransientServiceUsingContainer<VirtualBrandAssignment>(container);
            services.AddTransientServiceUsingContainer<ContactReasonsAssignment>(container);
            services.AddTransientServiceUsingContainer<MemberDeliveryAddressesAssignment>(container);
            services.AddTransientServiceUsingContainer<SolbeLioWalletBalanceAssignment>(container);
            services.AddTransientServiceUsingContainer<SolbeLioOrderTypesAssignment>(container);

            // The order queue service is transient and exposed only as ISolbeLioOrderQueueService.
            // Each type in this method is added once, so the order of these calls does not change
            // what Microsoft DI resolves.
            services.AddTransientServiceUsingContainer<ISolbeLioOrderQueueService>(container);
        }
    }
}
