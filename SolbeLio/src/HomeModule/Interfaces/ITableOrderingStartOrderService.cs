/*
 * Tries to start an order from a table ordering model, with an optional scanned location, and
 * reports the outcome as an enum value.
 */
using BusinessLogic.Interfaces.Models;
using SolbeLio.CoreModule.Models;
using SolbeLio.HomeModule.Enums;

namespace SolbeLio.HomeModule.Interfaces;

public interface ITableOrderingStartOrderService
{
    Task<TableOrderingStartOrderResponse> TryStartNewOrderAsync(TableOrderingStartOrderModel tableOrderingQrCodeResult, SolbeLioLocationModel? scannedLocation = null);
}
