/*
 * Describes how StrongInject builds the ordering feature's objects and then exposes each of them
 * to Microsoft.Extensions.DependencyInjection. The Register attributes on the module class tell
 * StrongInject how to construct each type, with which lifetime and under which service types.
 * RegisterServices then casts the container to IContainer<T> once per type and adds a Microsoft DI
 * registration that hands resolution back to that container. Types marked SingleInstance are
 * shared state: the current order, selected payment method, favourites, online menus, table
 * ordering and product-to-display objects are reused by every object the same container builds.
 * Popups, view models, assignments and services that have no scope are built again on each
 * resolution.
 */
using StrongInject;
using StrongInject.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;

using SolbeLio.Maui.OrderingModule.Popups;
using SolbeLio.OrderingModule.Interfaces;
using SolbeLio.OrderingModule.ViewModels;
using SolbeLio.OrderingModule.Services;
using SolbeLio.OrderingModule.Subjects;
using SolbeLio.OrderingModule.Models;
using NORRATEC.Mvvm;

using MITAREL.DependencyInjection.Abstractions.Basics;
using SolbeLio.OrderingModule.ViewModels.ComponentViewModels;
using SolbeLio.OrderingModule.Assignments;
using SolbeLio.OrderingModule.BusinessLogic;
using SolbeLio.Maui.CoreModule.Modules.IContainers;

namespace SolbeLio.Maui.CoreModule.Modules
{
    // When registerAs is given, StrongInject registers the type only under the listed types. The
    // module itself is therefore available as IMicrosoftDIConfigurator and not as
    // SolbeLioOrderingModule. Entries without registerAs are registered under their own class.
    // Entries without a scope use StrongInject's default per-resolution lifetime.
    [Register(typeof(SolbeLioOrderingModule), Scope.SingleInstance, registerAs: new Type[] {
        typeof(MITAREL.DependencyInjection.Abstractions.Interfaces.IMicrosoftDIConfigurator)})]
    [Register(typeof(SolbeLioReorderingService), Scope.SingleInstance, registerAs: new Type[] {
        typeof(ISolbeLioReorderingService)})]
    [Register(typeof(SolbeLioCurrentOrder), Scope.SingleInstance)]
    [Register(typeof(SelectedPaymentMethodSubject), Scope.SingleInstance)]
    [Register(typeof(FavouriteProductsSubject), Scope.SingleInstance, registerAs: new Type[] {
        typeof(FavouriteProductsSubject),
        typeof(MITAREL.PersistentStorage.Abstractions.IClearCache)})]
    [Register(typeof(FavouriteMenuFlowsSubject), Scope.SingleInstance, registerAs: new Type[] {
        typeof(FavouriteMenuFlowsSubject),
        typeof(MITAREL.PersistentStorage.Abstractions.IClearCache)})]
    [Register(typeof(SolbeLioOnlineMenusSubject), Scope.SingleInstance)]
    [Register(typeof(TableOrderingSubject), Scope.SingleInstance)]

    [Register(typeof(ProductToDisplaySubject), Scope.SingleInstance)]
    [Register(typeof(OrderViewModel))]
    [Register(typeof(OrderConfigPopup))]
    [Register(typeof(OrderConfigViewModel))]

    [Register(typeof(RewardsListPopup))]
    [Register(typeof(RewardsListViewModel))]

    [Register(typeof(AddPromoCodePopup))]
    [Register(typeof(AddPromoCodeViewModel))]

    [Register(typeof(ChoosePaymentMethodPopup))]
    [Register(typeof(ChoosePaymentMethodViewModel))]

    [Register(typeof(OrderSummaryPopup))]
    [Register(typeof(OrderSummaryViewModel))]

    [Register(typeof(MenuFlowPopup))]
    [Register(typeof(MenuFlowViewModel))]

    [Register(typeof(ProductPopup))]
    [Register(typeof(ProductViewModel))]

    [Register(typeof(SpecialInstructionsPopup))]
    [Register(typeof(SpecialInstructionsViewModel))]

    [Register(typeof(MenuFlowProductCustomisationPopup))]
    [Register(typeof(MenuFlowProductCustomisationViewModel))]

    [Register(typeof(MenuFlowMultiSelectPopup))]
    [Register(typeof(MenuFlowMultiSelectViewModel))]

    [Register(typeof(AccountChargePinPopup))]
    [Register(typeof(AccountChargePinViewModel))]

    [Register(typeof(AccountChargeSetPinPopup))]
    [Register(typeof(AccountChargeSetPinViewModel))]

    [Register(typeof(AccountChargeForgotPinPopup))]
    [Register(typeof(AccountChargeForgotPinViewModel))]

    [Register(typeof(DeliveryAddressSelectorComponentViewModel))]
    [Register(typeof(LocationConfigComponentViewModel))]
    [Register(typeof(SelectPickUpTimeComponentViewModel))]

    [Register(typeof(SolbeLioMenuFlowService), registerAs: new Type[] {
        typeof(ISolbeLioMenuFlowService)})]

    [Register(typeof(SolbeLioProductService), registerAs: new Type[] {
        typeof(ISolbeLioProductService)})]

    [Register(typeof(SolbeLioMenuFlowBusinessLogic), registerAs: new Type[] {
        typeof(ISolbeLioMenuFlowBusinessLogic)})]

    [Register(typeof(FavouriteMenuFlowsAssignment))]
    [Register(typeof(DeleteFavouriteMenuFlowAssignment))]
    [Register(typeof(AddFavouriteMenuFlowAssignment))]
    [Register(typeof(FavouriteProductsAssignment))]
    [Register(typeof(DeleteFavouriteProductAssignment))]
    [Register(typeof(AddFavouriteProductAssignment))]
    [Register(typeof(SolbeLioOnlineMenusAssignment))]

    [Register(typeof(SolbeLioFavoritesService), registerAs: new Type[] {
        typeof(ISolbeLioFavoritesService)})]

    [Register(typeof(CancelOrderService), registerAs: new Type[] {
        typeof(ICancelOrderService)})]

    [Register(typeof(SolbeLioUpsellService), registerAs: new Type[] {
        typeof(ISolbeLioUpsellService)})]

    [Register(typeof(UpsellMenuFlowPopup))]
    [Register(typeof(UpsellMenuFlowViewModel))]

    [Register(typeof(ConfirmSecurityCodePopup))]
    [Register(typeof(ConfirmSecurityCodePopupViewModel))]

    [Register(typeof(GuestDataComponentViewModel))]

    [Register(typeof(DeliveryAddressSelectorPopup))]
    [Register(typeof(DeliveryAddressSelectorViewModel))]

    public class SolbeLioOrderingModule : MicrosoftDIConfigurator<ISolbeLioOrderingContainer>
    {
        // Every type added here must also carry a Register attribute above and be implemented by
        // ISolbeLioOrderingContainer as IContainer<T>. If either is missing, the cast throws
        // InvalidCastException at startup. The lifetime chosen here should match the attribute's
        // scope. Adding a per-resolution type as a singleton would pin one instance for the whole
        // session. Adding a single-instance type as transient only re-asks the container, which
        // still returns the shared object.
        public override void RegisterServices(IServiceCollection services, ISolbeLioOrderingContainer container)
        {
            // Exposed by its interface only. Asking Microsoft DI for SolbeLioReorderingService
            // directly will not resolve.
            services.AddSingletonServiceUsingContainer((IContainer<ISolbeLioReorderingService>)container);
            // A Microsoft DI singleton backed by a SingleInstance StrongInject registration.
            // Microsoft DI caches the first object it gets from the container, and the container
            // returns its own single instance. Both systems therefore hand out the same
            // SolbeLioCurrentOrder, including to view models the container builds for the
            // transient entries below.
            services.AddSingletonServiceUsingContainer((IContainer<SolbeLioCurrentOrder>)container);
            services.AddSingletonServiceUsingContainer((IContainer<SelectedPaymentMethodSubject>)container);
            // FavouriteProductsSubject and, on the next line, FavouriteMenuFlowsSubject are also
            // registered with StrongInject as IClearCache. Only their concrete classes are bridged
            // here, so Microsoft DI consumers must ask for them by class. Lookups for IClearCache
            // are answered only inside the StrongInject container.
            services.AddSingletonServiceUsingContainer((IContainer<FavouriteProductsSubject>)container);
            services.AddSingletonServiceUsingContainer((IContainer<FavouriteMenuFlowsSubject>)container);
            services.AddSingletonServiceUsingContainer((IContainer<SolbeLioOnlineMenusSubject>)container);
            services.AddSingletonServiceUsingContainer((IContainer<TableOrderingSubject>)container);
            services.AddSingletonServiceUsingContainer((IContainer<ProductToDisplaySubject>)container);
            // From here on every bridge is transient, so each Microsoft DI request goes back to
            // the container. Two requests for OrderViewModel give two different view models. Any
            // SingleInstance dependency they take, such as SolbeLioCurrentOrder, is still the one
            // shared object.
            services.AddTransientServiceUsingContainer((IContainer<OrderViewModel>)container);
            // Each popup and its view model are separate entries. Resolving OrderConfigPopup and
            // then OrderConfigViewModel gives two independent objects. If the popup takes a view
            // model in its constructor, that instance is a different one from any view model
            // resolved on its own.
            services.AddTransientServiceUsingContainer((IContainer<OrderConfigPopup>)container);
            services.AddTransientServiceUsingContainer((IContainer<OrderConfigViewModel>)container);

            services.AddTransientServiceUsingContainer((IContainer<RewardsListPopup>)container);
            services.AddTransientServiceUsingContainer((IContainer<RewardsListViewModel>)container);

            services.AddTransientServiceUsingContainer((IContainer<AddPromoCodePopup>)container);
            services.AddTransientServiceUsingContainer((IContainer<AddPromoCodeViewModel>)container);

            services.AddTransientServiceUsingContainer((IContainer<ChoosePaymentMethodPopup>)container);
            services.AddTransientServiceUsingContainer((IContainer<ChoosePaymentMethodViewModel>)container);

            services.AddTransientServiceUsingContainer((IContainer<OrderSummaryPopup>)container);
            services.AddTransientServiceUsingContainer((IContainer<OrderSummaryViewModel>)container);

            services.AddTransientServiceUsingContainer((IContainer<MenuFlowPopup>)container);
            services.AddTransientServiceUsingContainer((IContainer<MenuFlowViewModel>)container);

            services.AddTransientServiceUsingContainer((IContainer<ProductPopup>)container);
            services.AddTransientServiceUsingContainer((IContainer<ProductViewModel>)container);

            services.AddTransientServiceUsingContainer((IContainer<SpecialInstructionsPopup>)container);
            services.AddTransientServiceUsingContainer((IContainer<SpecialInstructionsViewModel>)container);

            services.AddTransientServiceUsingContainer((IContainer<MenuFlowProductCustomisationPopup>)container);
            services.AddTransientServiceUsingContainer((IContainer<MenuFlowProductCustomisationViewModel>)container);

            services.AddTransientServiceUsingContainer((IContainer<MenuFlowMultiSelectPopup>)container);
            services.AddTransientServiceUsingContainer((IContainer<MenuFlowMultiSelectViewModel>)container);

            services.AddTransientServiceUsingContainer((IContainer<AccountChargePinPopup>)container);
            services.AddTransientServiceUsingContainer((IContainer<AccountChargePinViewModel>)container);

            services.AddTransientServiceUsingContainer((IContainer<AccountChargeSetPinPopup>)container);
            services.AddTransientServiceUsingContainer((IContainer<AccountChargeSetPinViewModel>)container);

            services.AddTransientServiceUsingContainer((IContainer<AccountChargeForgotPinPopup>)container);
            services.AddTransientServiceUsingContainer((IContainer<AccountChargeForgotPinViewModel>)container);

            // These component view models have no popup partner in this module. Like the pairs
            // above, each one is built anew on every request.
            services.AddTransientServiceUsingContainer((IContainer<DeliveryAddressSelectorComponentViewModel>)container);
            services.AddTransientServiceUsingContainer((IContainer<LocationConfigComponentViewModel>)container);
            services.AddTransientServiceUsingContainer((IContainer<SelectPickUpTimeComponentViewModel>)container);

            // These three are bridged by interface only, matching their registerAs lists. Asking
            // Microsoft DI for SolbeLioMenuFlowService, SolbeLioProductService or
            // SolbeLioMenuFlowBusinessLogic by class will not resolve. Because they have no scope,
            // each consumer receives its own service object.
            services.AddTransientServiceUsingContainer((IContainer<ISolbeLioMenuFlowService>)container);
            services.AddTransientServiceUsingContainer((IContainer<ISolbeLioProductService>)container);
            services.AddTransientServiceUsingContainer((IContainer<ISolbeLioMenuFlowBusinessLogic>)container);

            // Assignments are registered under their concrete classes with no interface, so
            // consumers must depend on the exact class. Every resolve constructs a new assignment.
            // The favourites subjects such an assignment may depend on remain the shared
            // singletons above.
            services.AddTransientServiceUsingContainer((IContainer<FavouriteMenuFlowsAssignment>)container);
            services.AddTransientServiceUsingContainer((IContainer<DeleteFavouriteMenuFlowAssignment>)container);
            services.AddTransientServiceUsingContainer((IContainer<AddFavouriteMenuFlowAssignment>)container);
            services.AddTransientServiceUsingContainer((IContainer<FavouriteProductsAssignment>)container);
            services.AddTransientServiceUsingContainer((IContainer<DeleteFavouriteProductAssignment>)container);
            services.AddTransientServiceUsingContainer((IContainer<AddFavouriteProductAssignment>)container);
            services.AddTransientServiceUsingContainer((IContainer<SolbeLioOnlineMenusAssignment>)container);

            // Bridged by interface only. The StrongInject registration for
            // ISolbeLioFavoritesService has no scope, so each consumer gets a fresh
            // SolbeLioFavoritesService.
            services.AddTransientServiceUsingContainer((IContainer<ISolbeLioFavoritesService>)container);

            // Same shape as the favourites service: interface-only and per resolution. The
            // concrete SolbeLioUpsellService is not reachable by class.
            services.AddTransientServiceUsingContainer((IContainer<ISolbeLioUpsellService>)container);

            // The upsell popup and view model follow the same separate-pair rule as the other
            // popups. Resolving them one after the other gives unrelated instances.
            services.AddTransientServiceUsingContainer((IContainer<UpsellMenuFlowPopup>)container);
            services.AddTransientServiceUsingContainer((IContainer<UpsellMenuFlowViewModel>)container);

            // Unlike the other pairs, this view model's class name contains Popup. The
            // IContainer<T> cast must use that exact name, or the cast fails at startup.
            services.AddTransientServiceUsingContainer((IContainer<ConfirmSecurityCodePopup>)container);
            services.AddTransientServiceUsingContainer((IContainer<ConfirmSecurityCodePopupViewModel>)container);

            // This component view model is bridged on its own as a transient, like the other
            // component view models.
            services.AddTransientServiceUsingContainer((IContainer<GuestDataComponentViewModel>)container);

            // DeliveryAddressSelectorPopup and DeliveryAddressSelectorViewModel are distinct from
            // DeliveryAddressSelectorComponentViewModel registered earlier. All three are separate
            // registrations of different classes, each built anew on request.
            services.AddTransientServiceUsingContainer((IContainer<DeliveryAddressSelectorPopup>)container);
            services.AddTransientServiceUsingContainer((IContainer<DeliveryAddressSelectorViewModel>)container);
        }
    }
}
