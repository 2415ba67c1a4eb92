using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.NavigationModels;

namespace SolbeLio.CoreModule.Interfaces.Services;

/// <summary>
/// There are two entry points: table codes go through TryScanTableQrCodeAsync, and seat codes with
/// the "-X" suffix go through TryScanSeatQrCodeAsync. Either may show a popup instead of starting
/// an order.
/// </summary>
public interface ITableOrderingService
{
    /// <summary>
    /// Validate scanned QR Code and base on result, start an order or display valid <see cref="GenericPopupType"/>
    /// </summary>
    /// <param name="tableOrderingType">Indicates table ordering type</param>
    /// <param name="orderingLocation">Concerns <see cref="TableOrderingType.ChangeSeat"/> and case when ordering was entered manually</param>
    /// <param name="selectedOrderTypeId">Concerns <see cref="TableOrderingType.ChangeSeat"/> and case when ordering was entered manually</param>
    /// <param name="isEnteringManually">Indicates if the ordering was manually entered by the user. Optional</param>
    Task<TableOrderingScannerResultModel> TryScanTableQrCodeAsync(TableOrderingType tableOrderingType, SolbeLioLocationModel orderingLocation, int? selectedOrderTypeId = null, bool isEnteringManually = false);

    /// <summary>
    /// Validate scanned QR Code on valid table ordering seat (code with "-X" suffix) and base on result, start an order or display valid <see cref="GenericPopupType"/>
    /// </summary>
    Task<TableOrderingScannerResultModel> TryScanSeatQrCodeAsync(TableOrderingType tableOrderingType);
}
