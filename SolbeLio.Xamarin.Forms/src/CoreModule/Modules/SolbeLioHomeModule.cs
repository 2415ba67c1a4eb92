/*
 * Declares, through StrongInject attributes alone, the home screen's popups and view models and
 * the table-ordering start service; SolbeLioCoreModule merges them into the core container with
 * RegisterModule. None of them gives a Scope, so each gets one instance per resolution.
 * TableOrderingStartOrderService is the only one exposed through an interface, so consumers must
 * request ITableOrderingStartOrderService rather than the class.
 */
using StrongInject;
using SolbeLio.HomeModule.Interfaces;
using SolbeLio.HomeModule.Services;
using SolbeLio.HomeModule.ViewModels;
using SolbeLio.Xamarin.Forms.HomeModule.Popups;

namespace SolbeLio.Xamarin.Forms.CoreModule.Modules
{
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
    public class SolbeLioHomeModule
    {
        /// <summary>
        /// The constructor does nothing: the registrations take effect through the class
        /// attributes, and the class has no base type or members.
        /// </summary>
        public SolbeLioHomeModule()
        {
        }
    }
}
