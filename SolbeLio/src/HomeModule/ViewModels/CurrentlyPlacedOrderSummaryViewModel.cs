/*
 * Summarises the currently placed order in a popup by mirroring two subjects, the placed order and
 * the member, into bindable properties that raise change notifications. Commands open directions
 * to the order's location in maps, start a seat QR scan to change seat, and open a link in an
 * external browser. Display flags are read once from instance settings. The subject subscriptions
 * stay active until Dispose releases them.
 */
using System;
using System.Reactive.Disposables;
using System.Threading.Tasks;
using System.Windows.Input;
using BusinessLogic.Core.Extensions;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Interfaces;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Subjects;

namespace SolbeLio.HomeModule.ViewModels;

public sealed class CurrentlyPlacedOrderSummaryViewModel : NorratecPopupViewModelBase, IDisposable
{
    /// <summary>
    /// Holds both subject subscriptions and is disposed only through Dispose.
    /// </summary>
    private readonly CompositeDisposable _disposable;
    private readonly IMapService _mapService;
    private readonly ITableOrderingService _tableOrderingService;
    private readonly CurrentlyPlacedOrderSubject _currentlyPlacedOrderSubject;
    private readonly SolbeLioMemberSubject _solbeLioMemberSubject;
    private readonly IExternalBrowserService _externalBrowserService;
    
    private bool _isDisposed;

    private SolbeLioMember _member;
    private CurrentlyPlacedOrder _currentlyPlacedOrder;

    public CurrentlyPlacedOrderSummaryViewModel(IAppNavigationService navigationService,
                                                IPopupService popupService,
                                                CurrentlyPlacedOrderSubject currentlyPlacedOrderSubject,
                                                IMapService mapService,
                                                ITableOrderingService tableOrderingService,
                                                ISolbeLioInstanceSettings instanceSettings,
                                                SolbeLioMemberSubject solbeLioMemberSubject,
                                                IExternalBrowserService externalBrowserService) : base(navigationService, popupService)
    {
        _currentlyPlacedOrderSubject = currentlyPlacedOrderSubject;
        _mapService = mapService;
        _tableOrderingService = tableOrderingService;
        _solbeLioMemberSubject = solbeLioMemberSubject;
        _externalBrowserService = externalBrowserService;
        
        _disposable = [];

        GetDirectionsCommand = new AsyncRelayCommand(OnGetDirectionsCommandAsync);
        ChangeSeatCommand = new AsyncRelayCommand(OnChangeSeatCommandAsync);
        OpenExternalBrowserCommand = new AsyncRelayCommand<string>(OnOpenExternalLinkCommandAsync);

        // Read once at construction into get-only properties, so later settings changes are not
        // reflected.
        IsUsingStepProgressBar = instanceSettings.IsUsingStepProgressBar;
        HideOrderTracker = instanceSettings.HideOrderTracker;

        SubscribeToObservables();
    }

    public SolbeLioMember Member
    {
        get => _member;
        private set => SetProperty(ref _member, value);
    }

    public CurrentlyPlacedOrder CurrentlyPlacedOrder
    {
        get => _currentlyPlacedOrder;
        private set => SetProperty(ref _currentlyPlacedOrder, value);
    }
    
    public ICommand GetDirectionsCommand { get; }

    public ICommand ChangeSeatCommand { get; }
    
    public ICommand OpenExternalBrowserCommand { get; }

    public bool IsUsingStepProgressBar { get; }
    
    public bool HideOrderTracker { get; }
    
    private void SubscribeToObservables()
    {
        // Each emitted order replaces CurrentlyPlacedOrder, and SetProperty notifies the view.
        _currentlyPlacedOrderSubject.Subscribe(currentlyPlacedOrder =>
        {
            CurrentlyPlacedOrder = currentlyPlacedOrder;
        }).DisposeWith(_disposable);

        _solbeLioMemberSubject.Subscribe(member =>
        {
            Member = member;
        }).DisposeWith(_disposable);
    }

    private async Task OnGetDirectionsCommandAsync()
    {
        // Directions are built from the placed order's location through ToOpenMapArgs.
        await _mapService.OpenMapsAsync(CurrentlyPlacedOrder.Location.ToOpenMapArgs());
    }

    private async Task OnChangeSeatCommandAsync()
    {
        // The change-seat type tells the scan flow that the seat applies to an order that has
        // already been placed.
        await _tableOrderingService.TryScanSeatQrCodeAsync(TableOrderingType.ChangeSeatInPlacedOrder);
    }
    
    /// <summary>
    /// The URL comes from the command parameter and is passed on unchanged.
    /// </summary>
    private async Task OnOpenExternalLinkCommandAsync(string url)
    {
        await _externalBrowserService.OpenAsync(url);
    }
    
    /// <summary>
    /// The flag makes repeated calls do nothing; subscriptions are disposed only when called with
    /// disposing set to true.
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
        }

        _isDisposed = true;
    }
    
    public void Dispose()
    {
        // Ends both subscriptions, so later emissions from the subjects no longer update this view
        // model.
        Dispose(true);
    }
}
