/*
 * Opens the QR scanner popups for table and seat ordering, after checking that the feature is
 * enabled and asking for camera permission. Table scanning falls back to manual entry when the
 * camera cannot be used, while seat scanning returns a None result instead. Both methods throw
 * when their feature is off, but they log later errors and return default.
 */
using ApiService.Services.Subjects;
using NORRATEC.Interfaces.Enums;
using NORRATEC.Mvvm.Interfaces;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.NavigationModels;
using SolbeLio.HomeModule.NavigationModels;
using SolbeLio.HomeModule.ViewModels;
using MITAREL.Agnostics.Abstractions.Interfaces;

namespace SolbeLio.CoreModule.Services
{
    public sealed class TableOrderingService : ITableOrderingService
    {
        private readonly ICameraPermissionService _cameraPermissionService;
        private readonly IPopupService _popupService;
        private readonly IMitarelLogger _logger;
        private readonly ISolbeLioInstanceSettings _solbeLioInstanceSettings;
        private readonly ApiInfoSubject _apiInfoSubject;

        public TableOrderingService(
            ICameraPermissionService cameraPermissionService,
            IPopupService popupService,
            IMitarelLogger logger,
            ISolbeLioInstanceSettings solbeLioInstanceSettings,
            ApiInfoSubject apiInfoSubject)
        {
            _cameraPermissionService = cameraPermissionService;
            _popupService = popupService;
            _logger = logger;
            _solbeLioInstanceSettings = solbeLioInstanceSettings;
            _apiInfoSubject = apiInfoSubject;
        }

        public async Task<TableOrderingScannerResultModel> TryScanTableQrCodeAsync(
            TableOrderingType tableOrderingType,
            SolbeLioLocationModel orderingLocation,
            int? selectedOrderTypeId = null,
            bool isEnteringManually = false)
        {
            // This check sits outside the try, so a disabled feature reaches the caller as an
            // exception instead of being logged and turned into default.
            if (!_apiInfoSubject.Value.HasFeature(Feature.TableOrdering))
            {
                throw new Exception("Table Ordering is disabled for this application");
            }

            try
            {
                // Permission is requested only when scanning was asked for. A refusal switches the
                // popup to manual entry rather than ending the flow, and passing
                // isEnteringManually as true skips the permission prompt.
                if (!isEnteringManually && !await _cameraPermissionService.CheckAndRequestCameraPermissionAsync())
                {
                    isEnteringManually = true;
                }

                return await _popupService.ShowPopupAsync<TableOrderingScannerViewModel, TableOrderingScannerNavigationModel, TableOrderingScannerResultModel>(
                    new TableOrderingScannerNavigationModel(
                        tableOrderingType,
                        isEnteringManually,
                        orderingLocation,
                        selectedOrderTypeId));
            }
            catch (Exception e)
            {
                _logger.Error(e);
                // Errors from the permission check or the popup are logged and produce
                // default(TableOrderingScannerResultModel), unlike the explicit None result that
                // TryScanSeatQrCodeAsync returns on refusal.
                return default;
            }
        }

        public async Task<TableOrderingScannerResultModel> TryScanSeatQrCodeAsync(
            TableOrderingType tableOrderingType)
        {
            // Seat ordering is gated by instance settings rather than the API feature flags and,
            // like the table check, throws outside the try.
            if (!_solbeLioInstanceSettings.IsToSeatOrderingEnabled)
            {
                throw new Exception("Seat Ordering is disabled for this application");
            }

            try
            {
                // Seat scanning has no manual mode: without camera permission it returns a result
                // typed None and does not open the popup.
                if (!await _cameraPermissionService.CheckAndRequestCameraPermissionAsync())
                {
                    return new TableOrderingScannerResultModel(TableOrderingScannerResultType.None);
                }

                // Manual entry is always false here and neither location nor order type is passed,
                // so the navigation model carries only the ordering type.
                return await _popupService.ShowPopupAsync<SeatOrderingScannerViewModel, TableOrderingScannerNavigationModel, TableOrderingScannerResultModel>(
                    new TableOrderingScannerNavigationModel(tableOrderingType, false, null, null));
            }
            catch (Exception e)
            {
                _logger.Error(e);
                return default;
            }
        }
    }
}
