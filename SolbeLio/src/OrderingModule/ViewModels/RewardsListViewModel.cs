/*
 * Lists the user's active rewards in a popup and redeems the one the user picks. The constructor
 * subscribes to the rewards service's active-reward stream and replaces the whole list on each
 * emission, so the list reflects the latest snapshot rather than accumulating. Redeeming awaits
 * the service and then closes the popup. The subscription is held in a composite disposable that
 * Dispose releases.
 */
using System;
using System.Reactive.Disposables;
using System.Threading.Tasks;
using System.Windows.Input;
using BusinessLogic.Core.Models.Rewards;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using MITAREL.Agnostics.Collections.Concurrent;
using MITAREL.Core.Collections.Concurrent;
using SolbeLio.RewardsModule.Interfaces;

namespace SolbeLio.OrderingModule.ViewModels;

public class RewardsListViewModel : NorratecPopupViewModelBase, IDisposable
{
    #region Fields

    private readonly CompositeDisposable _disposable;
    private readonly ISolbeLioRewardsService _solbeLioRewardsService;

    private bool _isDisposed;

    #endregion // Fields

    #region Properties

    /// <summary>
    /// Created once and never reassigned; its contents are replaced in place, so bindings keep the
    /// same instance.
    /// </summary>
    public ConcurrentObservableList<NorratecRewardBase> Rewards { get; }

    #endregion // Properties

    #region Commands

    public ICommand AddRewardCommand { get; }

    #endregion // Commands

    #region Constructor & Dispose

    public RewardsListViewModel(IAppNavigationService navigationService, IPopupService popupService,
                                ISolbeLioRewardsService solbeLioRewardsService) : base(
        navigationService, popupService)
    {
        _solbeLioRewardsService = solbeLioRewardsService;

        _disposable = new CompositeDisposable();
        Rewards = new ConcurrentObservableList<NorratecRewardBase>();

        // Concurrent executions are not allowed, so only one redemption can run at a time before
        // the popup closes.
        AddRewardCommand = new AsyncRelayCommand<NorratecRewardBase>(OnAddRewardCommandAsync,
            AsyncRelayCommandOptions.None);

        SubscribeToObservables();
    }

    private void SubscribeToObservables()
    {
        // The stream is tied to the base class's cancellation token, and the subscription is added
        // to _disposable so Dispose ends it.
        _solbeLioRewardsService.ObserveActiveRewards(_cancellationToken)
            .Subscribe(rewards => Rewards.ReplaceWith(rewards))
            .DisposeWith(_disposable);
    }

    private async Task OnAddRewardCommandAsync(NorratecRewardBase reward)
    {
        // ClosePopup runs only after redemption completes without an exception; if it throws, the
        // popup stays open.
        await _solbeLioRewardsService.RedeemRewardAsync(reward, _cancellationToken);

        ClosePopup();
    }

    #endregion // Constructor & Dispose

    #region IDisposable

    private void Dispose(bool disposing)
    {
        // The guard makes repeated Dispose calls no-ops.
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
        // Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
        Dispose(disposing: true);
    }

    #endregion // IDisposable
}
