/*
 * Shows the member's past orders in a popup and keeps that list in step with the shared
 * past-orders subject. The constructor subscribes to the past-orders and member subjects. It then
 * starts a background refresh if the newest cached order differs from the latest known order.
 * Load-more and refresh both go through the ordering service, and the subject subscription carries
 * the results back into PastOrders. A refresh cancels any pending load-more through a shared token
 * source. The start-order and reorder commands close the popup with a result type that the opening
 * view model acts on.
 */
using System;
using System.Linq;
using System.Reactive.Disposables;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using SolbeLio.CommonModule.Enums;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Resources;
using SolbeLio.CoreModule.Subjects;
using SolbeLio.OrderingModule.Interfaces;
using SolbeLio.ProfileModule.NavigationModels;
using MITAREL.Core.Collections.Concurrent;
using MITAREL.Core.Abstractions.Enums;
using MITAREL.Core.Abstractions.Interfaces;
using SolbeLio.CoreModule.Enums;

namespace SolbeLio.ProfileModule.ViewModels;

/// <summary>
/// Popup view model whose close result is a PastOrdersResultModel. It owns the subject
/// subscriptions and the load-more token source, so it must be disposed.
/// </summary>
public sealed class PastOrdersViewModel : NorratecPopupViewModelBase<PastOrdersResultModel>, IInitializeWith<PastOrdersNavigationModel>, IDisposable
{
    #region Fields
    private readonly CompositeDisposable _disposable;
    private readonly ISolbeLioOrderingService _solbeLioOrderingService;
    private readonly PastOrdersSubject _pastOrdersSubject;
    private readonly IAsyncHelper _asyncHelper;
    private readonly INotificationToasterManager _notificationToasterManager;
    private readonly SolbeLioMemberSubject _solbeLioMemberSubject;
    private readonly ISolbeLioReorderingService _reorderingService;
    private bool _isDisposed;
    /// <summary>
    /// Null until the first load-more. Each load-more replaces it, and a refresh cancels whichever
    /// one is current.
    /// </summary>
    private CancellationTokenSource? _loadMoreCancellationTokenSource;
    private SolbeLioMember? _member;
    private PastOrderModel? _selectedPastOrder;
    private bool _isRefreshing;
    #endregion

    #region Properties
    /// <summary>
    /// Replaced as a whole on every past-orders emission, ordered newest id first.
    /// </summary>
    public ConcurrentObservableList<PastOrderModel> PastOrders { get; }

    public bool IsLocationDescriptionVisible { get; }
    
    public SolbeLioMember Member
    {
        // _member is assigned only from the member subject subscription, so this returns null
        // until that subject has emitted.
        get => _member!;
        private set => SetProperty(ref _member, value);
    }
    
    public PastOrderModel? SelectedPastOrder
    {
        get => _selectedPastOrder;
        set => SetProperty(ref _selectedPastOrder, value);
    }

    public bool IsRefreshing
    {
        get => _isRefreshing;
        set => SetProperty(ref _isRefreshing, value);
    }
    #endregion

    #region Commands
    public ICommand PastOrderDetailsCommand { get; }

    public ICommand OrderAgainCommand { get; }
    public ICommand StartOrderCommand { get; }

    public ICommand EmailReceiptCommand { get; }

    public ICommand LoadMoreOrdersCommand { get; }

    public ICommand RefreshCommand { get; }
    #endregion

    #region Constructors

    public PastOrdersViewModel(IAppNavigationService navigationService, IPopupService popupService, ISolbeLioOrderingService solbeLioOrderingService, 
        IAsyncHelper asyncHelper, INotificationToasterManager notificationToasterManager, PastOrdersSubject pastOrdersSubject, LatestOrderSubject latestOrderSubject, 
        ISolbeLioInstanceSettings instanceSettings, SolbeLioMemberSubject solbeLioMemberSubject, ISolbeLioReorderingService reorderingService) : base(navigationService, popupService)
    {
         _solbeLioOrderingService = solbeLioOrderingService;
        _pastOrdersSubject = pastOrdersSubject;
        _solbeLioMemberSubject = solbeLioMemberSubject;
        _reorderingService = reorderingService;
        _asyncHelper = asyncHelper;
        _notificationToasterManager = notificationToasterManager;

        IsLocationDescriptionVisible = instanceSettings.IsLocationDescriptionVisible;

        PastOrderDetailsCommand = new RelayCommand<PastOrderModel>(OnPastOrderDetailsCommand);
        OrderAgainCommand = new AsyncRelayCommand<PastOrderModel>(OnOrderPastOrderAgainAsync);
        StartOrderCommand = new RelayCommand(OnStartOrderCommand);
        EmailReceiptCommand = new AsyncRelayCommand(OnEmailReceiptCommandAsync);

        // Load-more is refused while IsRefreshing is true, so paging does not overlap a
        // pull-to-refresh.
        bool CanExecuteLoadMoreOrders() => !IsRefreshing;
        LoadMoreOrdersCommand = new AsyncRelayCommand(OnLoadMoreOrdersCommandAsync, CanExecuteLoadMoreOrders);
        // Concurrent executions are allowed, so a user refresh can start while the constructor's
        // background refresh is still running.
        RefreshCommand = new AsyncRelayCommand(OnRefreshCommandAsync, AsyncRelayCommandOptions.AllowConcurrentExecutions);

        PastOrders = new ConcurrentObservableList<PastOrderModel>();

        _disposable = new CompositeDisposable();
        SubscribeToObservables();

        // Casting to int? makes Max return null for an empty list instead of throwing. For
        // example, a cached newest id of 41 against a latest order id of 42 triggers a refresh. An
        // empty list with no latest order compares null to null, so no refresh starts.
        if (_pastOrdersSubject.Value.Max(order => (int?)order.OnlineOrder.Id) != latestOrderSubject.Value?.OnlineOrder.Id)
        {
            // Pass an asynchronous operation as the first parameter.
            _asyncHelper.FireTaskAndForget(OnRefreshCommandAsync);
        }
    }

    #endregion

    #region NORRATEC.Mvvm.Common

    public async Task InitializeAsync(PastOrdersNavigationModel navigationData)
    {
        SelectedPastOrder = navigationData.PastOrder;
        // Awaited only to satisfy the async signature; selecting the order needs no asynchronous
        // work.
        await Task.CompletedTask;
    }

    #endregion


    #region Methods
    private void SubscribeToObservables()
    {
        // Each emission replaces the whole list rather than merging into it, and the order is
        // descending by online order id.
        _pastOrdersSubject
             .Subscribe(pastOrders => PastOrders.ReplaceWith(pastOrders.OrderByDescending(order => order.OnlineOrder.Id)))
             .DisposeWith(_disposable);

        _solbeLioMemberSubject
            .Subscribe(member => Member = member)
            .DisposeWith(_disposable);

    }

    private async Task OnLoadMoreOrdersCommandAsync()
    {
        // The previous source is disposed without being cancelled, so an earlier load-more is no
        // longer reachable by a later refresh.
        _loadMoreCancellationTokenSource?.Dispose();
        _loadMoreCancellationTokenSource = new CancellationTokenSource();
        await _solbeLioOrderingService.GetMorePastOrdersAsync(_loadMoreCancellationTokenSource.Token);
    }

    private async Task OnRefreshCommandAsync()
    {
        if (_loadMoreCancellationTokenSource is not null)
        {
            // Cancel all other pending tasks to prevent the "optimistic update" from updating the list if the refresh is done before the optimistic update
            await _loadMoreCancellationTokenSource.CancelAsync();
        }

        // CancellationToken.None keeps the refresh itself from being cancelled. IsRefreshing is
        // cleared only after the service call returns.
        await _solbeLioOrderingService.RefreshPastOrdersAsync(CancellationToken.None);

        IsRefreshing = false;
    }

    private void OnPastOrderDetailsCommand(PastOrderModel selectedPastOrderModel)
    {
        SelectedPastOrder = selectedPastOrderModel;
    }

    private void OnStartOrderCommand()
    {
        // ProfileViewModel reads this result type and navigates to ordering.
        ClosePopup(new PastOrdersResultModel(Enums.PastOrdersResultType.StartOrder));
    }

    private async Task OnOrderPastOrderAgainAsync(PastOrderModel selectedPastOrder)
    {
        // The popup closes before the reorder starts, so the reorder runs after this view is gone.
        ClosePopup(new PastOrdersResultModel(Enums.PastOrdersResultType.Reorder));

        await _reorderingService.ReorderAsync(selectedPastOrder);
    }

    private async Task OnEmailReceiptCommandAsync()
    {
        // The boolean returned by the service chooses between the success toaster and the error
        // toaster. The toaster is fired and forgotten, so the command does not wait for it to
        // finish.
        if (await _solbeLioOrderingService.SendOnlineOrderReceiptEmailAsync(SelectedPastOrder!.OnlineOrder.Id))
        {
            _asyncHelper.FireTaskAndForget(() => _notificationToasterManager.ShowNotificationAsync(ToasterState.Success, TextResources.PastOrderReceiptSentText, type: NotificationToasterType.Popup));
        }
        else
        {
            _asyncHelper.FireTaskAndForget(() => _notificationToasterManager.ShowNotificationAsync(ToasterState.Error, TextResources.GenericErrorText, type: NotificationToasterType.Popup));
        }
    }

    /// <summary>
    /// Guarded by _isDisposed, so a second call does nothing. Subscriptions and the token source
    /// are released only when disposing is true.
    /// </summary>
    private void Dispose(bool disposing)
    {
        if (_isDisposed)
        {
            return;
        }

        if (disposing)
        {
            _disposable.Dispose();
            _loadMoreCancellationTokenSource?.Dispose();
        }

        _isDisposed = true;
    }
    #endregion

    #region IDisposable
    public void Dispose()
    {
        Dispose(true);
    }
    #endregion
}
