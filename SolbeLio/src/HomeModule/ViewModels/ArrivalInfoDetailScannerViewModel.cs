/*
 * Runs a barcode-scanner popup that closes with the first non-empty scanned text. InitializeAsync
 * checks camera permission, which also sets the scanner state through the permission setter, and
 * only then subscribes to app lifecycle events. Every later Resumed event repeats the check, so a
 * permission granted in system settings takes effect when the user comes back. The settings
 * command opens those system settings. Disposing ends the lifecycle subscription.
 */
using CompositeDisposable = System.Reactive.Disposables.CompositeDisposable;
using System.Reactive.Linq;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Interfaces;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Enums;
using NORRATEC.Mvvm.Subjects;
using System.Windows.Input;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.HomeModule.Models;
using SolbeLio.HomeModule.NavigationModels;
using MITAREL.Agnostics.Abstractions.Extensions;
using MITAREL.Core.Extensions;

namespace SolbeLio.HomeModule.ViewModels;

public sealed class ArrivalInfoDetailScannerViewModel : NorratecPopupViewModelBase<ArrivalInfoDetailScannerResultModel>, IInitialize, IDisposable
{
    /// <summary>
    /// Holds the lifecycle subscription created in InitializeAsync.
    /// </summary>
    private readonly CompositeDisposable _disposable = [];

    private readonly ApplicationLifecycleSubject _applicationLifecycleSubject;
    private readonly ICameraPermissionService _cameraPermissionService;
    private readonly IPlatformService _platformService;

    private bool _isDisposed;

    #region Properties

    private bool _hasCameraPermission;
    public bool HasCameraPermission
    {
        get => _hasCameraPermission;
        // ScannerState follows the permission: Scanning when granted, None when denied.
        private set => SetProperty(ref _hasCameraPermission, value, () => ScannerState = HasCameraPermission ? ScannerState.Scanning : ScannerState.None);
    }

    private ScannerState _scannerState;
    public ScannerState ScannerState
    {
        get => _scannerState;
        private set => SetProperty(ref _scannerState, value);
    }

    #endregion

    #region Commands

    public ICommand ScanResultCommand { get; }

    public ICommand AppSettingsCommand { get; }

    #endregion

    public ArrivalInfoDetailScannerViewModel(
        IAppNavigationService navigationService,
        IPopupService popupService,
        ApplicationLifecycleSubject applicationLifecycleSubject,
        ICameraPermissionService cameraPermissionService,
        IPlatformService platformService) : base(navigationService, popupService)
    {
        _applicationLifecycleSubject = applicationLifecycleSubject;
        _cameraPermissionService = cameraPermissionService;
        _platformService = platformService;

        ScanResultCommand = new RelayCommand<ScanResult>(OnScanResultCommand);
        AppSettingsCommand = new RelayCommand(OnAppSettingsCommand);
    }

    public async Task InitializeAsync()
    {
        // The first check is awaited before subscribing, so ScannerState reflects the current
        // permission before any resume can trigger another check.
        await CheckCameraPermissionsAsync();
        // Only Resumed events pass the filter, and each one runs a new permission check; the
        // subscription lives until Dispose.
        _applicationLifecycleSubject.Where(lifecycle => lifecycle is ApplicationLifecycle.Resumed).SubscribeTask((_, _) => CheckCameraPermissionsAsync()).DisposeWith(_disposable);
    }

    private async Task CheckCameraPermissionsAsync()
    {
        // The result is assigned through the property setter, so a change in permission also moves
        // ScannerState between Scanning and None.
        HasCameraPermission = await _cameraPermissionService.CheckAndRequestCameraPermissionAsync();
    }

    private void OnScanResultCommand(ScanResult scanResult)
    {
        // A null or empty result is ignored, so the popup stays open and the scanner keeps the
        // Scanning state.
        if (scanResult.Text.IsNullOrEmpty())
        {
            return;
        }

        // The state is set to Scanned before the popup closes, with the scanned text as its
        // result.
        ScannerState = ScannerState.Scanned;
        ClosePopup(new ArrivalInfoDetailScannerResultModel(scanResult.Text));
    }

    private void OnAppSettingsCommand()
    {
        // The Resumed subscription re-checks permission when the user comes back from these
        // settings.
        _platformService.ShowApplicationSystemSettingsUI();
    }

    private void Dispose(bool disposing)
    {
        // Guards against disposing the subscription twice.
        if (_isDisposed)
        {
            return;
        }

        if (disposing)
        {
            _disposable.Dispose();
        }

        _isDisposed = true;
    }

    public void Dispose()
    {
        Dispose(disposing: true);
    }
}
