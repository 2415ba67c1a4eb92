/*
 * Turns a decoded table-ordering code into a started order. It resolves the location, either
 * passed in or looked up by number, and checks that the location can take orders now. It then
 * finds the matching order type and starts the shared current order with either a table number or
 * a row/seat pair. Finally, it may publish a preselected online menu. A failed check returns its
 * own response before the current order or menu subject is touched.
 */
using System.Linq;
using System.Threading.Tasks;
using BusinessLogic.Core.Models;
using SolbeLio.HomeModule.Enums;
using SolbeLio.HomeModule.Interfaces;
using BusinessLogic.Interfaces.Models;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Models.TableOrdering;
using SolbeLio.CoreModule.Subjects;
using SolbeLio.OrderingModule.Models;
using SolbeLio.StoresModule.Interfaces;

namespace SolbeLio.HomeModule.Services;

public class TableOrderingStartOrderService : ITableOrderingStartOrderService
{
    private readonly ISolbeLioLocationService _solbeLioLocationService;
    private readonly PreselectedOnlineMenuSubject _preselectedOnlineMenuSubject;
    private readonly SolbeLioCurrentOrder _currentOrder;

    public TableOrderingStartOrderService(ISolbeLioLocationService solbeLioLocationService,
        PreselectedOnlineMenuSubject preselectedOnlineMenuSubject, SolbeLioCurrentOrder currentOrder)
    {
        _solbeLioLocationService = solbeLioLocationService;
        _preselectedOnlineMenuSubject = preselectedOnlineMenuSubject;
        _currentOrder = currentOrder;
    }

    public async Task<TableOrderingStartOrderResponse> TryStartNewOrderAsync(
        TableOrderingStartOrderModel tableOrderingQrCodeResult, SolbeLioLocationModel? scannedLocation = null)
    {
        // A caller-supplied location skips the lookup. Otherwise all locations are fetched without
        // cancellation and matched on LocationNo; no match gives InvalidLocation.
        if (scannedLocation is null)
        {
            var locations = await _solbeLioLocationService.GetLocationsAsync(CancellationToken.None);
            scannedLocation = locations.FirstOrDefault(location => location.LocationNo == tableOrderingQrCodeResult.LocationNo);
            if (scannedLocation is null)
                return TableOrderingStartOrderResponse.InvalidLocation;
        }

        // This check runs before the order type lookup. A closed location therefore reports
        // StoreClosed even when the order type id would also fail.
        if (!scannedLocation.CanOrderNow)
            return TableOrderingStartOrderResponse.StoreClosed;

        // Only order types of type NorratecOrderTypeModel are matched against the scanned id.
        var orderType = scannedLocation
            .OrderTypes
            .OfType<NorratecOrderTypeModel>()
            .FirstOrDefault(orderType => orderType.Id == tableOrderingQrCodeResult.OrderTypeId);

        if (orderType is null)
            return TableOrderingStartOrderResponse.InvalidOrderType;

        // TableNo takes precedence: when a table number and a row/seat pair are both present, only
        // the table is used. If neither is complete, StartOrder is not called and execution
        // continues to the menu step.
        if (tableOrderingQrCodeResult.TableNo is { } tableNo)
        {
            _currentOrder.StartOrder(scannedLocation, orderType, tableNo);
        }
        else if (tableOrderingQrCodeResult is
                 { RowNo: not null, SeatNo: not null })
        {
            _currentOrder.StartOrder(scannedLocation, orderType, seatPosition: new NorratecSeatPositionModel(tableOrderingQrCodeResult.RowNo.Value, tableOrderingQrCodeResult.SeatNo.Value));
        }

        // Both menu fields must be non-null. The menu is pushed to the subject only after any
        // StartOrder call has run.
        if (tableOrderingQrCodeResult.OnlineMenuId is not null &&
            tableOrderingQrCodeResult.IsVirtualBrandOnlineMenu is not null)
        {
            _preselectedOnlineMenuSubject.OnNext(new PreselectedOnlineMenuModel(tableOrderingQrCodeResult.OnlineMenuId.Value,
                tableOrderingQrCodeResult.IsVirtualBrandOnlineMenu.Value));
        }

        return TableOrderingStartOrderResponse.OrderStarted;
    }
}
