/*
 * Declares how StrongInject builds the ordering screens, their services and their shared state
 * objects, using attributes on an empty class. Popups, view models, assignments and most services
 * use the default scope, so each resolution gets a new instance. The current order, the subjects
 * and the reordering service are single instances that every consumer within the container shares.
 * Services are exposed only through their interfaces, and the two favourite subjects are also
 * exposed as IClearCache.
 */
using StrongInject;
using CacheService.Abstraction;
using SolbeLio.OrderingModule.ViewModels;
using SolbeLio.Xamarin.Forms.OrderingModule.Popups;
using SolbeLio.OrderingModule.Services;
using SolbeLio.OrderingModule.Interfaces;
using SolbeLio.OrderingModule.Models;
using SolbeLio.OrderingModule.Subjects;
using SolbeLio.OrderingModule.Assignments;

namespace SolbeLio.Xamarin.Forms.CoreModule.Modules
{
    // Attribute order carries no meaning, because StrongInject reads the whole set at compile time
    // when a container imports this class as a module. When service types are listed, the
    // implementation is registered only as those types. That is why FavouriteProductsSubject and
    // FavouriteMenuFlowsSubject name themselves as well as IClearCache, and why
    // SolbeLioMenuFlowService and the other services can be injected only by interface.
    // SolbeLioReorderingService is a single instance while the other services are not, so any
    // state it holds outlives a single screen.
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
    [Register(typeof(SolbeLioMenuFlowService), typeof(ISolbeLioMenuFlowService))]
    [Register(typeof(SolbeLioProductService), typeof(ISolbeLioProductService))]
    [Register(typeof(SolbeLioOnlineMenuService), typeof(ISolbeLioOnlineMenuService))]
    [Register(typeof(SolbeLioReorderingService), Scope.SingleInstance, typeof(ISolbeLioReorderingService))]
    [Register(typeof(SolbeLioCurrentOrder), Scope.SingleInstance)]
    [Register(typeof(SelectedPaymentMethodSubject), Scope.SingleInstance)]
    [Register(typeof(FavouriteProductsSubject), Scope.SingleInstance, typeof(FavouriteProductsSubject), typeof(IClearCache))]
    [Register(typeof(FavouriteMenuFlowsSubject), Scope.SingleInstance, typeof(FavouriteMenuFlowsSubject), typeof(IClearCache))]
    [Register(typeof(TableOrderingSubject), Scope.SingleInstance)]
    [Register(typeof(ProductToDisplaySubject), Scope.SingleInstance)]
    [Register(typeof(ReorderingSubject), Scope.SingleInstance)]
    [Register(typeof(FavouriteMenuFlowsAssignment))]
    [Register(typeof(DeleteFavouriteMenuFlowAssignment))]
    [Register(typeof(AddFavouriteMenuFlowAssignment))]
    [Register(typeof(FavouriteProductsAssignment))]
    [Register(typeof(DeleteFavouriteProductAssignment))]
    [Register(typeof(AddFavouriteProductAssignment))]
    [Register(typeof(SolbeLioFavoritesService), typeof(ISolbeLioFavoritesService))]
    [Register(typeof(CheckoutAsGuestPopup))]
    [Register(typeof(CheckoutAsGuestPopupViewModel))]
    [Register(typeof(SolbeLioUpsellService), typeof(ISolbeLioUpsellService))]
    [Register(typeof(UpsellMenuFlowPopup))]
    [Register(typeof(UpsellMenuFlowViewModel))]
    [Register(typeof(ConfirmSecurityCodePopup))]
    [Register(typeof(ConfirmSecurityCodePopupViewModel))]
    public class SolbeLioOrderingModule
    {
    }
}
