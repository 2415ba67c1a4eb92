using StrongInject;
using SolbeLio.HomeModule.Interfaces;
using SolbeLio.HomeModule.Services;
using SolbeLio.HomeModule.ViewModels;
using SolbeLio.Maui.HomeModule.Popups;

namespace SolbeLio.Maui.CoreModule.Modules.IContainers;

/// <summary>
/// What a container that imports SolbeLioHomeModule must build: every service the module hands on to
/// Microsoft DI in its RegisterServices.
/// </summary>
public interface ISolbeLioHomeContainer :
    IContainer<HomeViewModel>,
    IContainer<PromotionPopup>,
    IContainer<PromotionViewModel>,
    IContainer<UpdateEmailAddressPopup>,
    IContainer<UpdateEmailAddressViewModel>,
    IContainer<MemberCardPopup>,
    IContainer<MemberCardViewModel>,
    IContainer<CurrentlyPlacedOrderSummaryPopup>,
    IContainer<CurrentlyPlacedOrderSummaryViewModel>,
    IContainer<AllPromotionsPopup>,
    IContainer<AllPromotionsViewModel>,
    IContainer<CallOutPopup>,
    IContainer<CallOutViewModel>,
    IContainer<TableOrderingScannerPopup>,
    IContainer<SeatOrderingScannerPopup>,
    IContainer<TableOrderingScannerViewModel>,
    IContainer<SeatOrderingScannerViewModel>,
    IContainer<ConfirmChangeSeatPopup>,
    IContainer<ConfirmChangeSeatViewModel>,
    IContainer<LatestOrderPopup>,
    IContainer<LatestOrderViewModel>,
    IContainer<ITableOrderingStartOrderService>,
    IContainer<FailedOrderDetailsViewModel>,
    IContainer<FailedOrderDetailsPopup>,
    IContainer<ArrivalInfoPopup>,
    IContainer<ArrivalInfoViewModel>,
    IContainer<ArrivalInfoDetailScannerPopup>,
    IContainer<ArrivalInfoDetailScannerViewModel>
{
}
