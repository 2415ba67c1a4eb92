/*
 * Shows a popup listing promotions and reports back whether the user chose to start an order. The
 * constructor subscribes to the promotion service's stream, so every collection it pushes replaces
 * Promotions, sorted by Id with the highest first. The refresh command only asks the service to
 * force a reload and then clears IsRefreshing; it does not assign Promotions itself. Clicking a
 * promotion opens a nested popup, and this popup closes only if that nested popup asks to start an
 * order. Disposing ends the subscription.
 */
using System.Reactive.Disposables;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using System.Windows.Input;
using MITAREL.Core.Extensions;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.HomeModule.NavigationModels;
using SolbeLio.OrderingModule.Models;
using MITAREL.Agnostics.Extensions;

namespace SolbeLio.HomeModule.ViewModels;

public sealed class AllPromotionsViewModel : NorratecPopupViewModelBase<PromotionResultModel>, IDisposable
{
    /// <summary>
    /// Holds the promotion subscription so Dispose can end it.
    /// </summary>
    private readonly CompositeDisposable _disposable;
    private readonly ISolbeLioPromotionService _promotionService;
    private bool _isDisposed;

    #region Properties

    private IEnumerable<SolbeLioPromotion> _promotions;
    public IEnumerable<SolbeLioPromotion> Promotions
    {
        get => _promotions;
        private set => SetProperty(ref _promotions, value);
    }

    private bool _isRefreshing;
    public bool IsRefreshing
    {
        get => _isRefreshing;
        set => SetProperty(ref _isRefreshing, value);
    }

    #endregion

    #region Commands

    public ICommand RefreshCommand { get; }

    public ICommand PromotionClickedCommand { get; }

    #endregion

    public AllPromotionsViewModel(
        IAppNavigationService navigationService,
        IPopupService popupService,
        ISolbeLioPromotionService promotionService) : base(navigationService, popupService)
    {
        _promotionService = promotionService;

        _disposable = new CompositeDisposable();

        // AllowConcurrentExecutions lets the command start again while an earlier refresh is still
        // awaiting the service.
        RefreshCommand = new AsyncRelayCommand(OnRefreshCommandAsync, AsyncRelayCommandOptions.AllowConcurrentExecutions);
        PromotionClickedCommand = new AsyncRelayCommand<SolbeLioPromotion>(OnPromotionClickedCommandAsync);

        // Starts as an empty sequence, so bindings never see null before the first push arrives.
        Promotions = Enumerable.Empty<SolbeLioPromotion>();

        SubscribeToObservables();
    }

    private void SubscribeToObservables()
    {
        _promotionService.GetPromotions(_cancellationToken)
            .Subscribe((IReadOnlyCollection<SolbeLioPromotion> promotions) =>
            {
                // Each push is sorted and copied into a list; for example, Ids 3, 9 and 5 are
                // shown as 9, 5, 3.
                Promotions = promotions.OrderByDescending(x => x.Id).ToList();
            }).DisposeWith(_disposable);
    }

    private async Task OnPromotionClickedCommandAsync(SolbeLioPromotion model)
    {
        var result = await _popupService.ShowPopupAsync<PromotionViewModel, PromotionNavigationModel, PromotionResultModel>(new PromotionNavigationModel(model));

        // If the nested popup does not ask to start an order, this popup stays open on the list.
        if (result.ShouldStartOrder)
        {
            ClosePopup(new PromotionResultModel(true));
        }
    }

    private async Task OnRefreshCommandAsync()
    {
        // Only the forced reload is awaited here; any new list is expected through the
        // subscription set up in the constructor.
        await _promotionService.GetPromotionsAsync(_cancellationToken, forceRefresh: true);

        // This is the only place the view model sets IsRefreshing, and only to false, once the
        // forced reload completes.
        IsRefreshing = false;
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
