/*
 * Popup view model for scanning table codes, in one of three modes set at initialization: starting
 * a new order, changing the seat of the current order, or changing the seat of an already placed
 * order. Each scan's text goes through the link parser. Failed parses and codes that lack a row or
 * seat number are ignored. A usable code sets IsAnalyzing to false while the handler for the
 * current mode runs, and the handler closes the popup with a result type on success. After a
 * failed attempt on a popup that is still open, IsAnalyzing is set back to true. Seat changes must
 * be confirmed in a second popup before they update either the current order or the placed-order
 * subject. A closed store leads to a generic popup that can close this popup or start an order
 * through the order config helper.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Models.TableOrdering;
using SolbeLio.CoreModule.NavigationModels;
using SolbeLio.CoreModule.Subjects;
using SolbeLio.HomeModule.Enums;
using SolbeLio.HomeModule.Interfaces;
using SolbeLio.HomeModule.Models;
using SolbeLio.HomeModule.NavigationModels;
using SolbeLio.OrderingModule.Models;
using BusinessLogic.Core.Models;
using BusinessLogic.Interfaces;

namespace SolbeLio.HomeModule.ViewModels
{
    public class SeatOrderingScannerViewModel : NorratecPopupViewModelBase<TableOrderingScannerResultModel>, IInitializeWith<TableOrderingScannerNavigationModel>
    {
        private readonly ITableOrderingStartOrderService _tableOrderingStartOrderService;
        private readonly SolbeLioCurrentOrder _solbeLioCurrentOrder;
        private readonly IGenericPopupService _genericPopupService;
        private readonly CurrentlyPlacedOrderSubject _currentlyPlacedOrderSubject;
        private readonly PreselectedOnlineMenuSubject _preselectedOnlineMenuSubject;
        private readonly ITableOrderingLinkParser _tableOrderingLinkParser;
        private readonly IOrderConfigHelper _orderConfigHelper;

        /// <summary>
        /// Set from the navigation data in InitializeAsync; it selects which handler processes a
        /// scan.
        /// </summary>
        private TableOrderingType _tableOrderingType;

        private bool _isAnalyzing;
        public bool IsAnalyzing
        {
            get => _isAnalyzing;
            private set => SetProperty(ref _isAnalyzing, value);
        }

        public ICommand ScanResultCommand { get; }

        public SeatOrderingScannerViewModel(IAppNavigationService navigationService,
            IPopupService popupService,
            ITableOrderingStartOrderService tableOrderingStartOrderService,
            SolbeLioCurrentOrder solbeLioCurrentOrder,
            IGenericPopupService genericPopupService,
            CurrentlyPlacedOrderSubject currentlyPlacedOrderSubject,
            PreselectedOnlineMenuSubject preselectedOnlineMenuSubject,
            ITableOrderingLinkParser tableOrderingLinkParser,
            IOrderConfigHelper orderConfigHelper)
            : base(navigationService, popupService)
        {
            _tableOrderingStartOrderService = tableOrderingStartOrderService;
            _solbeLioCurrentOrder = solbeLioCurrentOrder;
            _genericPopupService = genericPopupService;
            _currentlyPlacedOrderSubject = currentlyPlacedOrderSubject;
            _preselectedOnlineMenuSubject = preselectedOnlineMenuSubject;
            _tableOrderingLinkParser = tableOrderingLinkParser;
            _orderConfigHelper = orderConfigHelper;

            // Starts as true, so the popup is in the analyzing state as soon as it opens.
            IsAnalyzing = true;

            ScanResultCommand = new AsyncRelayCommand<ScanResult>(OnScanResultCommandAsync);
        }

        public async Task InitializeAsync(TableOrderingScannerNavigationModel navigationmodel)
        {
            _tableOrderingType = navigationmodel.TableOrderingType;

            // Checked up front so this mode fails at initialization instead of on the first scan;
            // TryChangeSeatInPlacedOrderAsync reads the placed order's location without a null
            // check.
            if (_tableOrderingType == TableOrderingType.ChangeSeatInPlacedOrder)
            {
                //In this case we always need already placed order to be set and to have SelectedSeatPosition set
                if (_currentlyPlacedOrderSubject.Value?.SelectedSeatPosition == null)
                {
                    throw new Exception("ChangeSeatInPlacedOrder cannot be done without already placed order and without SelectedSeatPosition set");
                }
            }

            await Task.CompletedTask;
        }

        private async Task OnScanResultCommandAsync(ScanResult scanResult)
        {
            var result = _tableOrderingLinkParser.Parse(scanResult.Text);
            // Rejected scans return before IsAnalyzing changes, so it stays true and the next scan
            // is handled the same way.
            if (result.IsFailure
                || result.Data != null && (result.Data.SeatNo == null || result.Data.RowNo == null))
            {
                return;
            }
                
            IsAnalyzing = false;

            // Each handler returns true only after it has closed the popup with a result. False
            // can still follow a close, as in the store-closed path.
            bool success = _tableOrderingType switch
            {
                TableOrderingType.StartOrder => await TryStartNewOrderAsync(result.Data),
                TableOrderingType.ChangeSeat => await TryChangeSeatAsync(result.Data),
                TableOrderingType.ChangeSeatInPlacedOrder => await TryChangeSeatInPlacedOrderAsync(result.Data),
                _ => throw new ArgumentOutOfRangeException(nameof(_tableOrderingType), $"{_tableOrderingType} is not supported.")
            };

            // Skipped when the popup is already closing, for example after OnStoreClosedAsync
            // closed it while the handler returned false. Otherwise a failed attempt sets
            // IsAnalyzing back to true.
            if (!IsPopupClosing)
            {
                IsAnalyzing = !success;
            }
        }

        private async Task<bool> TryStartNewOrderAsync(BusinessLogic.Interfaces.Models.TableOrderingStartOrderModel startOrderModel)
        {
            var startOrderResponse = await _tableOrderingStartOrderService.TryStartNewOrderAsync(startOrderModel);

            // Responses other than OrderStarted and StoreClosed fall through to false with the
            // popup left open.
            switch (startOrderResponse)
            {
                case TableOrderingStartOrderResponse.OrderStarted:
                    ClosePopup(new TableOrderingScannerResultModel(TableOrderingScannerResultType.OrderStarted));
                    return true;
                case TableOrderingStartOrderResponse.StoreClosed:
                    // Returns false even when OnStoreClosedAsync started an order and closed the
                    // popup; the caller's IsPopupClosing check covers that case.
                    await OnStoreClosedAsync();
                    break;
            }

            return false;
        }

        private async Task<bool> TryChangeSeatAsync(BusinessLogic.Interfaces.Models.TableOrderingStartOrderModel tableOrderingQrCodeResult)
        {
            // The code must match the current order's location and order type. For example, a code
            // for location 5 scanned while the current order is at location 3 is rejected, and
            // IsAnalyzing goes back to true.
            if (!_solbeLioCurrentOrder.IsSet
                || _solbeLioCurrentOrder.Location.LocationNo != tableOrderingQrCodeResult.LocationNo
                || _solbeLioCurrentOrder.OrderType.Id != tableOrderingQrCodeResult.OrderTypeId)
            {
                return false;
            }

            // Row and seat are nullable on the model, so they are checked here before .Value is
            // read.
            if (!tableOrderingQrCodeResult.RowNo.HasValue || !tableOrderingQrCodeResult.SeatNo.HasValue)
            {
                return false;
            }

            var newTable = new NorratecSeatPositionModel(tableOrderingQrCodeResult.RowNo.Value,
                                                    tableOrderingQrCodeResult.SeatNo.Value);

            // A second popup asks the user to confirm the new seat; declining leaves the order
            // unchanged and returns false.
            ConfirmChangeSeatResultModel result =
                await _popupService.ShowPopupAsync<ConfirmChangeSeatViewModel, ConfirmChangeSeatNavigationModel,
                    ConfirmChangeSeatResultModel>(new ConfirmChangeSeatNavigationModel(newTable));

            if (!result.IsConfirmed)
            {
                return false;
            }

            // The seat is updated only after confirmation, keyed by the scanned order type id,
            // which the check above made equal to the current order's type.
            _solbeLioCurrentOrder.UpdateSeatPosition(tableOrderingQrCodeResult.OrderTypeId, newTable);

            //when choosing new seat position, the scanned code can also provide some preselected online menu
            if (tableOrderingQrCodeResult.OnlineMenuId.HasValue)
            {
                //If OnlineMenuId doesn't have value then IsVirtualBrandOnlineMenu is not a value, but we need to check again because it's nullable
                if (tableOrderingQrCodeResult.IsVirtualBrandOnlineMenu.HasValue)
                {
                    // Publishes a preselected menu only when both the menu id and the
                    // virtual-brand flag are present; a code with an id but no flag publishes
                    // nothing.
                    _preselectedOnlineMenuSubject.OnNext(new PreselectedOnlineMenuModel(tableOrderingQrCodeResult.OnlineMenuId.Value, tableOrderingQrCodeResult.IsVirtualBrandOnlineMenu.Value));
                }
            }

            ClosePopup(new TableOrderingScannerResultModel(TableOrderingScannerResultType.SeatChanged));
            return true;
        }

        private async Task<bool> TryChangeSeatInPlacedOrderAsync(BusinessLogic.Interfaces.Models.TableOrderingStartOrderModel tableOrderingQrCodeResult)
        {
            // InitializeAsync checked that this value and its seat position were set; the
            // subject's value is read again here at scan time.
            CurrentlyPlacedOrder currentlyPlacedOrder = _currentlyPlacedOrderSubject.Value;

            // Only the location is compared in this mode; unlike TryChangeSeatAsync, the order
            // type is not checked.
            if (currentlyPlacedOrder.Location.LocationNo != tableOrderingQrCodeResult.LocationNo)
            {
                return false;
            }

            if (!tableOrderingQrCodeResult.RowNo.HasValue || !tableOrderingQrCodeResult.SeatNo.HasValue)
            {
                return false;
            }

            var newTable = new NorratecSeatPositionModel(tableOrderingQrCodeResult.RowNo.Value, tableOrderingQrCodeResult.SeatNo.Value);

            ConfirmChangeSeatResultModel result =
                await _popupService.ShowPopupAsync<ConfirmChangeSeatViewModel, ConfirmChangeSeatNavigationModel,
                    ConfirmChangeSeatResultModel>(new ConfirmChangeSeatNavigationModel(newTable));

            if (!result.IsConfirmed)
            {
                return false;
            }

            // The placed order is changed in place and then re-emitted, so subscribers to the
            // subject receive the new seat.
            currentlyPlacedOrder.SelectedSeatPosition = newTable;
            _currentlyPlacedOrderSubject.OnNext(currentlyPlacedOrder);

            ClosePopup(new TableOrderingScannerResultModel(TableOrderingScannerResultType.SeatChanged));
            return true;
        }

        private async Task OnStoreClosedAsync()
        {
            var genericPopupResult = await _genericPopupService.ShowGenericPopupAsync(GenericPopupType.StoreClosed);

            // Any result other than Accept closes the popup with a None result, ending the scan
            // flow.
            if (genericPopupResult != GenericPopupResult.Accept)
            {
                ClosePopup(new TableOrderingScannerResultModel(TableOrderingScannerResultType.None));
                return;
            }

            // Passes the default order config. If no order is started, the popup stays open and
            // the caller sets IsAnalyzing back to true.
            var orderStarted = await _orderConfigHelper.StartOrderAsync(orderConfig: default);

            if (orderStarted)
            {
                ClosePopup(new TableOrderingScannerResultModel(TableOrderingScannerResultType.OrderStarted));
            }
        }
    }
}
