/*
 * Drives the popup that shows a whole menu flow (a meal made of pages of product choices) and adds
 * it to the cart, saves an edit of it, or offers an upsell before adding. `InitializeAsync` takes
 * one of two paths. With an existing menu flow, the flow is held as pending and copied into place
 * each time the popup reports it is shown. Without one, the flow is fetched from an online menu
 * item. Two subscriptions on `PopupShownSubject` tie the shown state to the loaded flow: one
 * copies in the pending flow, and the other runs a one-time configuration check. Adding may first
 * show an upsell offer and then a nested `MenuFlowViewModel` popup for the upsell flow, before
 * both flows are placed in the cart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using ApiService.DTO.Dietary;
using ApiService.DTO.Energy;
using ApiService.DTO.Enums;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Models;
using SolbeLio.CommonModule.Enums;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.OrderingModule.Enums;
using SolbeLio.OrderingModule.Extensions;
using SolbeLio.OrderingModule.Interfaces;
using SolbeLio.OrderingModule.Models;
using SolbeLio.OrderingModule.Models.MenuFlow;
using SolbeLio.OrderingModule.Models.OnlineMenu;
using SolbeLio.OrderingModule.NavigationModels;
using MITAREL.Agnostics.Extensions;
using MITAREL.Analytics.Abstractions.Interfaces;
using MITAREL.Analytics.Abstractions.Models.Events;
using MITAREL.Core.Abstractions.Enums;
using MITAREL.Core.Abstractions.Interfaces;
using MITAREL.Core.Abstractions.Subjects;

namespace SolbeLio.OrderingModule.ViewModels;

public sealed class MenuFlowViewModel : MenuFlowCustomisationViewModelBase,
    IInitializeWith<MenuFlowNavigationModel>, IDisposable
{
    private readonly CompositeDisposable _disposable;
    private readonly IAsyncHelper _asyncHelper;
    private readonly SolbeLioCurrentOrder _currentOrder;
    private readonly MitarelSubject<SolbeLioMenuFlow> _menuFlowSetSubject;
    private readonly INotificationToasterManager _notificationToasterManager;
    private readonly IMitarelAnalyticsService _norratecAnalyticsService;
    private readonly ISolbeLioInstanceSettings _solbeLioInstanceSettings;
    private readonly ISolbeLioMenuFlowBusinessLogic _menuFlowBusinessLogic;
    private readonly MITAREL.Agnostics.Abstractions.Interfaces.IMitarelLogger _logger;
    private bool _isDisposed;
    /// <summary>
    /// `_originalMenuFlow` is the cart item passed in for editing, which `ReplaceItemWith` swaps
    /// for the edited copy. `_pendingMenuFlow` is the same object, waiting for the popup to be
    /// shown.
    /// </summary>
    private SolbeLioMenuFlow? _originalMenuFlow;
    private SolbeLioMenuFlow? _pendingMenuFlow;
    /// <summary>
    /// This is set only when the preloaded upsell is available. While it is null, including while
    /// the preload is still running, `ShouldShowUpsellAsync` returns false and no upsell is
    /// offered.
    /// </summary>
    private SolbeLioMenuFlow? _upsellMenuFlow;
    private IReadOnlyList<DietaryTag> _dietaryTags;
    private NorratecImageSource _image;
    private string _name;
    private string _description;
    private EnergyModel _energyModel;

    public MitarelSubject<bool> PopupShownSubject { get; }

    public IReadOnlyList<DietaryTag> DietaryTags
    {
        get => _dietaryTags;
        private set => SetProperty(ref _dietaryTags, value);
    }

    public NorratecImageSource Image
    {
        get => _image;
        private set => SetProperty(ref _image, value);
    }

    public string Name
    {
        get => _name;
        private set => SetProperty(ref _name, value);
    }

    public string Description
    {
        get => _description;
        private set => SetProperty(ref _description, value);
    }

    public EnergyModel EnergyModel
    {
        get => _energyModel;
        private set => SetProperty(ref _energyModel, value);
    }

    public ICommand AddToOrderCommand { get; }
    public ICommand SaveEditedMenuFlowCommand { get; }

    public MenuFlowViewModel(IAppNavigationService navigationService,
        IPopupService popupService,
        IAsyncHelper asyncHelper,
        SolbeLioCurrentOrder currentOrder,
        ISolbeLioInstanceSettings instanceSettings,
        INotificationToasterManager notificationToasterManager,
        IMitarelAnalyticsService norratecAnalyticsService,
        ISolbeLioInstanceSettings solbeLioInstanceSettings,
        ISolbeLioMenuFlowBusinessLogic menuFlowBusinessLogic,
        MITAREL.Agnostics.Abstractions.Interfaces.IMitarelLogger logger) : base(
        navigationService, popupService, instanceSettings)
    {
        _asyncHelper = asyncHelper;
        _currentOrder = currentOrder;
        _notificationToasterManager = notificationToasterManager;
        _norratecAnalyticsService = norratecAnalyticsService;
        _solbeLioInstanceSettings = solbeLioInstanceSettings;
        _menuFlowBusinessLogic = menuFlowBusinessLogic;
        _logger = logger;
        _disposable = new CompositeDisposable();
        _menuFlowSetSubject = new MitarelSubject<SolbeLioMenuFlow>();
        PopupShownSubject = new MitarelSubject<bool>();

        _disposable.Add(_menuFlowSetSubject);
        _disposable.Add(PopupShownSubject);

        // Both commands are enabled only when `MenuFlow.IsCompleted` is true.
        AddToOrderCommand = new AsyncRelayCommand(OnAddToOrderCommandAsync, () => MenuFlow.IsCompleted);
        SaveEditedMenuFlowCommand = new RelayCommand(OnSaveEditedMenuFlowCommandCommand, () => MenuFlow.IsCompleted);

        SubscribeToObservables();
    }

    public async Task InitializeAsync(MenuFlowNavigationModel menuFlowNavigationModel)
    {
        if (menuFlowNavigationModel.MenuFlow != null)
        {
            // A flow passed in is not set immediately. `SetMenuFlow` only stages it, and the
            // second subscription installs a copy when the popup is shown.
            SetMenuFlow(menuFlowNavigationModel.MenuFlow, menuFlowNavigationModel.Mode);
        }
        else
        {
            await GetMenuFlowAsync(menuFlowNavigationModel.SolbeLioOnlineMenuItemModel);
        }
    }

    private void SubscribeToObservables()
    {
        // `FirstAsync` takes only the first moment when a flow is set and the popup is shown, so
        // the configuration check and the property notification happen once per view model.
        _menuFlowSetSubject
            .CombineLatest(PopupShownSubject, (menuFlow, isPopupShown) => menuFlow != null && isPopupShown)
            .FirstAsync(latest => latest)
            .Subscribe(_ => OnPopupShown())
            .DisposeWith(_disposable);

        // Each emission of `PopupShownSubject`, true or false, installs a fresh `Copy(false)` of
        // the pending flow while one is staged. Edits therefore never touch the cart item
        // directly.
        PopupShownSubject
            .Where(_ => _pendingMenuFlow != null)
            .Subscribe(_ => InternalSetMenuFlow(_pendingMenuFlow!.Copy(false)))
            .DisposeWith(_disposable);
    }

    private void OnPopupShown()
    {
        if (!IsMenuFlowConfigurationCorrect())
        {
            return;
        }

        // The `MenuFlow` change is raised through `FireAndForget` rather than inline, so it is not
        // raised inside the subscription callback that triggered it.
        _asyncHelper.FireAndForget(() => OnPropertyChanged(nameof(MenuFlow)), cancellationToken: CancellationToken.None);
    }

    private void SetMenuFlow(SolbeLioMenuFlow menuFlow, ItemPopupMode mode)
    {
        _pendingMenuFlow = menuFlow;
        // The header properties come from the flow straight away. `DietaryTags` falls back to an
        // empty list so bindings never get null.
        Mode = mode;
        Image = menuFlow.Image;
        Name = menuFlow.Name;
        Description = menuFlow.Description;
        EnergyModel = menuFlow.EnergyModel;
        DietaryTags = menuFlow.DietaryTags ?? new List<DietaryTag>().AsReadOnly();
        _originalMenuFlow = menuFlow;
    }

    private async Task GetMenuFlowAsync(SolbeLioOnlineMenuItemModel solbeLioOnlineMenuItemModel)
    {
        // The header is filled from the menu item before the fetch, so the popup has content while
        // the flow loads. The mode is always `New` on this path.
        Mode = ItemPopupMode.New;
        Name = solbeLioOnlineMenuItemModel.ProductName;
        Description = solbeLioOnlineMenuItemModel.Description;
        EnergyModel = solbeLioOnlineMenuItemModel.EnergyModel;
        DietaryTags = solbeLioOnlineMenuItemModel.DietaryTags?.ToReadOnlyList() ?? (IReadOnlyList<DietaryTag>)new List<DietaryTag>().AsReadOnly();
        Image = solbeLioOnlineMenuItemModel.Image;
        
        var menuFlow = await _menuFlowBusinessLogic.GetMenuFlowAsync(solbeLioOnlineMenuItemModel, _currentOrder.Location.LocationNo, _cancellationToken, _currentOrder.OrderType?.Id);
        // After cancellation the result is ignored and the popup is left as it is.
        if (_cancellationToken.IsCancellationRequested)
        {
            return;
        }

        if (menuFlow == null)
        {
            // A flow that could not be loaded closes the popup with no result and shows the
            // generic error toast.
            ClosePopup(default);
            _asyncHelper.FireTaskAndForget(() => 
                _notificationToasterManager.ShowNotificationAsync(ToasterState.Error, SolbeLio.CoreModule.Resources.TextResources.GenericErrorText));
            return;
        }

        InternalSetMenuFlow(menuFlow);
        // This is set after `InternalSetMenuFlow`, so it changes the same object that was just
        // installed.
        menuFlow.Quantity = 1;
        
        // A view-item analytics event is logged with the flow's total price, the instance currency
        // and the flow as a single item.
        _norratecAnalyticsService.LogEvent(new ViewItemMitarelAnalyticsEvent(MenuFlow.TotalPrice, _solbeLioInstanceSettings.CurrencyCode,
            MenuFlow.ToNorratecAnalyticsEventItemModel(_currentOrder.Location.LocationNo).Yield()));
    }

    private async Task PreloadUpsellAsync(int upsellId)
    {
        var upsellMenuFlow = await _menuFlowBusinessLogic.GetMenuFlowAsync(upsellId, _currentOrder.Location.LocationNo, _cancellationToken, _currentOrder.OrderType?.Id);
        // Null results and flows in any state other than `Available` are dropped, leaving
        // `_upsellMenuFlow` unchanged.
        if (upsellMenuFlow?.AvailabilityState != ProductExclusionState.Available)
        {
            return;
        }

        _upsellMenuFlow = upsellMenuFlow;
    }

    private void InternalSetMenuFlow(SolbeLioMenuFlow menuFlow)
    {
        _menuFlow = menuFlow;
        _menuFlowSetSubject.OnNext(_menuFlow);

        var upsellMenuFlowId = menuFlow.UpsellMenuFlowId;
        // The upsell is preloaded in the background, so the offer is ready by the time the user
        // adds to order.
        if (upsellMenuFlowId != null)
        {
            _asyncHelper.FireTaskAndForget(() => PreloadUpsellAsync(upsellMenuFlowId.Value));
        }
    }

    private async Task OnAddToOrderCommandAsync()
    {
        var shouldShowUpsell = await ShouldShowUpsellAsync();
        if (!shouldShowUpsell)
        {
            AddMenuFlowToCartAndClosePopup();
            return;
        }

        // Once accepted, the upsell is customised in a nested `MenuFlowViewModel`, which adds it
        // to the cart itself and returns it in `AddedToCartMenuFlow`.
        var upsellResult =
            await _popupService.ShowPopupAsync<MenuFlowViewModel, MenuFlowNavigationModel, MenuFlowResultModel>(
                new MenuFlowNavigationModel(_upsellMenuFlow!, ItemPopupMode.New));

        if (upsellResult.AddedToCartMenuFlow != null)
        {
            // The added upsell is linked to this flow, so `AddMenuFlowToCartAndClosePopup` places
            // this flow relative to it in the cart.
            MenuFlow.UpsellMenuFlow = upsellResult.AddedToCartMenuFlow;
        }

        AddMenuFlowToCartAndClosePopup();

        // If the upsell went into the cart but this flow did not, the upsell is taken out again
        // and the error toast is shown.
        if (upsellResult.AddedToCartMenuFlow != null && !_currentOrder.Cart.Items.Contains(MenuFlow))
        {
            _currentOrder.Cart.Remove(upsellResult.AddedToCartMenuFlow);
            _asyncHelper.FireTaskAndForget(() =>
                _notificationToasterManager.ShowNotificationAsync(ToasterState.Error, SolbeLio.CoreModule.Resources.TextResources.GenericErrorText));
        }
    }

    private void AddMenuFlowToCartAndClosePopup()
    {
        // With no linked upsell, `null` is passed as the position. Otherwise the upsell's index is
        // used: index 3 gives 3, and both 0 and -1 (not found) give 0.
        int? index = null;
        if (MenuFlow.UpsellMenuFlow != null)
        {
            var upsellMenuFlowIndex = _currentOrder.Cart.Items.IndexOf(MenuFlow.UpsellMenuFlow);
            index = upsellMenuFlowIndex > 0 ? upsellMenuFlowIndex : 0;
        }

        _currentOrder.Cart.Add(MenuFlow, index);
        // The result carries this flow, which a parent `MenuFlowViewModel` reads as
        // `AddedToCartMenuFlow`.
        ClosePopup(new MenuFlowResultModel(MenuFlow));
        ClosePages();
    }

    private async Task<bool> ShouldShowUpsellAsync()
    {
        if (_upsellMenuFlow == null)
        {
            return false;
        }

        var result =
            await _popupService.ShowPopupAsync<UpsellMenuFlowViewModel, MenuFlowUpsellNavigationModel, MenuFlowUpsellResultModel>(new MenuFlowUpsellNavigationModel(_upsellMenuFlow));

        return result.IsAccepted;
    }

    private void OnSaveEditedMenuFlowCommandCommand()
    {
        // The staged original cart item is replaced by the edited copy.
        _currentOrder.Cart.ReplaceItemWith(_originalMenuFlow, MenuFlow);
        ClosePopup(default);
        ClosePages();
    }

    private void ClosePages()
    {
        // Every visible page of the flow just placed in the cart is marked closed.
        foreach (var page in MenuFlow.SolbeLioVisiblePages)
        {
            page.IsOpen = false;
        }
    }

    private bool IsMenuFlowConfigurationCorrect()
    {
        // A page hidden from the kiosk cannot be filled in by the user. If any such page is
        // incomplete, the flow can never complete, so the popup closes with a warning log and an
        // error toast.
        var isConfigurationCorrect = !MenuFlow.Pages.Any(page => page.HideFromKiosk && !page.IsCompleted);

        if (!isConfigurationCorrect)
        {
            _logger.Warning($"At least one hidden page is not completed. MenuFlowId: {MenuFlow.Id}");
            ClosePopup(default);

            _asyncHelper.FireTaskAndForget(() => _notificationToasterManager.ShowNotificationAsync(ToasterState.Error,
                SolbeLio.CoreModule.Resources.TextResources.GenericErrorText));
        }

        return isConfigurationCorrect;
    }
    
    private void Dispose(bool disposing)
    {
        // Disposing the composite ends both subscriptions and both subjects. The flag makes a
        // repeat call do nothing.
        if (_isDisposed) return;
        if (disposing) _disposable.Dispose();
        _isDisposed = true;
    }

    public void Dispose()
    {
        Dispose(true);
    }
}
