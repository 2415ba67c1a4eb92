using StrongInject;
using SolbeLio.Maui.OrderingModule.Popups;
using SolbeLio.OrderingModule.Interfaces;
using SolbeLio.OrderingModule.ViewModels;
using SolbeLio.OrderingModule.Services;
using SolbeLio.OrderingModule.Subjects;
using SolbeLio.OrderingModule.Models;
using NORRATEC.Mvvm;
using SolbeLio.OrderingModule.ViewModels.ComponentViewModels;
using SolbeLio.OrderingModule.Assignments;
using SolbeLio.OrderingModule.BusinessLogic;

namespace SolbeLio.Maui.CoreModule.Modules.IContainers;

/// <summary>
/// What a container that imports SolbeLioOrderingModule must build: every service the module hands on to
/// Microsoft DI in its RegisterServices.
/// </summary>
public interface ISolbeLioOrderingContainer :
    IContainer<ISolbeLioReorderingService>,
    IContainer<SolbeLioCurrentOrder>,
    IContainer<SelectedPaymentMethodSubject>,
    IContainer<FavouriteProductsSubject>,
    IContainer<FavouriteMenuFlowsSubject>,
    IContainer<SolbeLioOnlineMenusSubject>,
    IContainer<TableOrderingSubject>,
    IContainer<ProductToDisplaySubject>,
    IContainer<OrderViewModel>,
    IContainer<OrderConfigPopup>,
    IContainer<OrderConfigViewModel>,
    IContainer<RewardsListPopup>,
    IContainer<RewardsListViewModel>,
    IContainer<AddPromoCodePopup>,
    IContainer<AddPromoCodeViewModel>,
    IContainer<ChoosePaymentMethodPopup>,
    IContainer<ChoosePaymentMethodViewModel>,
    IContainer<OrderSummaryPopup>,
    IContainer<OrderSummaryViewModel>,
    IContainer<MenuFlowPopup>,
    IContainer<MenuFlowViewModel>,
    IContainer<ProductPopup>,
    IContainer<ProductViewModel>,
    IContainer<SpecialInstructionsPopup>,
    IContainer<SpecialInstructionsViewModel>,
    IContainer<MenuFlowProductCustomisationPopup>,
    IContainer<MenuFlowProductCustomisationViewModel>,
    IContainer<MenuFlowMultiSelectPopup>,
    IContainer<MenuFlowMultiSelectViewModel>,
    IContainer<AccountChargePinPopup>,
    IContainer<AccountChargePinViewModel>,
    IContainer<AccountChargeSetPinPopup>,
    IContainer<AccountChargeSetPinViewModel>,
    IContainer<AccountChargeForgotPinPopup>,
    IContainer<AccountChargeForgotPinViewModel>,
    IContainer<DeliveryAddressSelectorComponentViewModel>,
    IContainer<LocationConfigComponentViewModel>,
    IContainer<SelectPickUpTimeComponentViewModel>,
    IContainer<ISolbeLioMenuFlowService>,
    IContainer<ISolbeLioProductService>,
    IContainer<ISolbeLioMenuFlowBusinessLogic>,
    IContainer<FavouriteMenuFlowsAssignment>,
    IContainer<DeleteFavouriteMenuFlowAssignment>,
    IContainer<AddFavouriteMenuFlowAssignment>,
    IContainer<FavouriteProductsAssignment>,
    IContainer<DeleteFavouriteProductAssignment>,
    IContainer<AddFavouriteProductAssignment>,
    IContainer<SolbeLioOnlineMenusAssignment>,
    IContainer<ISolbeLioFavoritesService>,
    IContainer<ISolbeLioUpsellService>,
    IContainer<UpsellMenuFlowPopup>,
    IContainer<UpsellMenuFlowViewModel>,
    IContainer<ConfirmSecurityCodePopup>,
    IContainer<ConfirmSecurityCodePopupViewModel>,
    IContainer<GuestDataComponentViewModel>,
    IContainer<DeliveryAddressSelectorPopup>,
    IContainer<DeliveryAddressSelectorViewModel>
{
}
