/*
 * Wires the home screen's popups, their view models and the table-ordering start-order service
 * into dependency injection. The attributes register each type in the StrongInject container
 * behind ISolbeLioHomeContainer. RegisterServices then adds a transient service-collection entry
 * for each of those types, resolved through that container, so both lists must change together
 * when a popup or view model is added or removed.
 */
using Microsoft.Extensions.DependencyInjection;
using StrongInject;
using StrongInject.Extensions.DependencyInjection;
using SolbeLio.HomeModule.Interfaces;
using SolbeLio.HomeModule.Services;
using SolbeLio.HomeModule.ViewModels;
using SolbeLio.Maui.CoreModule.Modules.IContainers;
using SolbeLio.Maui.HomeModule.Popups;
using MITAREL.DependencyInjection.Abstractions.Basics;
using MITAREL.DependencyInjection.Abstractions.Interfaces;

namespace SolbeLio.Maui.CoreModule.Modules;

/// <summary>
/// Registering the module as IMicrosoftDIConfigurator lets the container hand it out as a
/// configurator. The other attributes use StrongInject's default scope, so each resolution builds a
/// new instance, which matches the transient lifetime used in RegisterServices.
/// </summary>
[Register(typeof(SolbeLioHomeModule), Scope.SingleInstance, typeof(IMicrosoftDIConfigurator))]
[Register(typeof(HomeViewModel))]
[Register(typeof(PromotionPopup))]
[Register(typeof(PromotionViewModel))]
[Register(typeof(UpdateEmailAddressPopup))]
[Register(typeof(UpdateEmailAddressViewModel))]
[Register(typeof(MemberCardPopup))]
[Register(typeof(MemberCardViewModel))]
[Register(typeof(CurrentlyPlacedOrderSummaryPopup))]
[Register(typeof(CurrentlyPlacedOrderSummaryViewModel))]
[Register(typeof(AllPromotionsPopup))]
[Register(typeof(AllPromotionsViewModel))]
[Register(typeof(CallOutPopup))]
[Register(typeof(CallOutViewModel))]
[Register(typeof(TableOrderingScannerPopup))]
[Register(typeof(SeatOrderingScannerPopup))]
[Register(typeof(TableOrderingScannerViewModel))]
[Register(typeof(SeatOrderingScannerViewModel))]
[Register(typeof(ConfirmChangeSeatPopup))]
[Register(typeof(ConfirmChangeSeatViewModel))]
[Register(typeof(LatestOrderPopup))]
[Register(typeof(LatestOrderViewModel))]
[Register(typeof(TableOrderingStartOrderService), typeof(ITableOrderingStartOrderService))]
[Register(typeof(FailedOrderDetailsViewModel))]
[Register(typeof(FailedOrderDetailsPopup))]
[Register(typeof(ArrivalInfoPopup))]
[Register(typeof(ArrivalInfoViewModel))]
[Register(typeof(ArrivalInfoDetailScannerPopup))]
[Register(typeof(ArrivalInfoDetailScannerViewModel))]
public class SolbeLioHomeModule : MicrosoftDIConfigurator<ISolbeLioHomeContainer>
{
    /// <summary>
    /// Every type registered above except the module itself appears here exactly once, 28 entries
    /// in all. The generic argument decides which container registration the factory resolves.
    /// </summary>
    public override void RegisterServices(IServiceCollection services, ISolbeLioHomeContainer container)
    {
        // Register transient services (one instance per injection) using the provided container.
        services.AddTransientServiceUsingContainer<HomeViewModel>(container);
        // Popups and view models are exposed under their own concrete class, so callers request
        // PromotionPopup itself rather than an interface.
        services.AddTransientServiceUsingContainer<PromotionPopup>(container);
        services.AddTransientServiceUsingContainer<PromotionViewModel>(container);
        services.AddTransientServiceUsingContainer<UpdateEmailAddressPopup>(container);
        services.AddTransientServiceUsingContainer<UpdateEmailAddressViewModel>(container);
        services.AddTransientServiceUsingContainer<MemberCardPopup>(container);
        services.AddTransientServiceUsingContainer<MemberCardViewModel>(container);
        services.AddTransientServiceUsingContainer<CurrentlyPlacedOrderSummaryPopup>(container);
        services.AddTransientServiceUsingContainer<CurrentlyPlacedOrderSummaryViewModel>(container);
        services.AddTransientServiceUsingContainer<AllPromotionsPopup>(container);
        services.AddTransientServiceUsingContainer<AllPromotionsViewModel>(container);
        services.AddTransientServiceUsingContainer<CallOutPopup>(container);
        services.AddTransientServiceUsingContainer<CallOutViewModel>(container);
        // The table and seat scanners are separate types with separate entries, so each popup and
        // view model must be requested by its exact class.
        services.AddTransientServiceUsingContainer<TableOrderingScannerPopup>(container);
        services.AddTransientServiceUsingContainer<SeatOrderingScannerPopup>(container);
        services.AddTransientServiceUsingContainer<TableOrderingScannerViewModel>(container);
        services.AddTransientServiceUsingContainer<SeatOrderingScannerViewModel>(container);
        services.AddTransientServiceUsingContainer<ConfirmChangeSeatPopup>(container);
        services.AddTransientServiceUsingContainer<ConfirmChangeSeatViewModel>(container);
        services.AddTransientServiceUsingContainer<LatestOrderPopup>(container);
        services.AddTransientServiceUsingContainer<LatestOrderViewModel>(container);
        // This is the only interface in the list, because the attribute registers
        // TableOrderingStartOrderService under ITableOrderingStartOrderService alone. Requesting
        // the concrete class would not match this entry.
        services.AddTransientServiceUsingContainer<ITableOrderingStartOrderService>(container);
        services.AddTransientServiceUsingContainer<FailedOrderDetailsViewModel>(container);
        services.AddTransientServiceUsingContainer<FailedOrderDetailsPopup>(container);
        services.AddTransientServiceUsingContainer<ArrivalInfoPopup>(container);
        services.AddTransientServiceUsingContainer<ArrivalInfoViewModel>(container);
        services.AddTransientServiceUsingContainer<ArrivalInfoDetailScannerPopup>(container);
        // A type registered in the attributes but left out of this list can still be injected
        // inside the container, but it cannot be resolved from the service collection.
        services.AddTransientServiceUsingContainer<ArrivalInfoDetailScannerViewModel>(container);
    }
}
