/*
 * Popup view model for the member card that keeps Member current by subscribing to the member
 * subject and offers a command to add a wallet pass. The points tile, barcode format and both
 * feature flags are read once in the constructor and do not follow later settings or API info
 * changes. The wallet pass option is enabled only when the API info lists the feature and the
 * platform service reports it as available. Adding a pass sets IsLoading around the platform call
 * and shows an error toaster only for the Error result. Dispose ends the member subscription, and
 * only the first call has any effect.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Enums;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using SolbeLio.CommonModule.Enums;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Resources;
using SolbeLio.CoreModule.Subjects;
using ApiService.Services.Subjects;
using MITAREL.Core.Abstractions.Interfaces;

namespace SolbeLio.HomeModule.ViewModels
{
    public sealed class MemberCardViewModel : NorratecPopupViewModelBase, IDisposable
    {
        /// <summary>
        /// Handle returned by subscribing to the member subject; released in Dispose(bool) so the
        /// subject stops updating this view model.
        /// </summary>
        private readonly IDisposable _memberChangedSubscription;
        private readonly IPlatformWalletPassService _platformWalletPassService;
        private readonly IAsyncHelper _asyncHelper;
        private readonly INotificationToasterManager _notificationToasterManager;

        /// <summary>
        /// Set after the first Dispose so repeated calls return early.
        /// </summary>
        private bool _isDisposed;

        private SolbeLioMember _member;
        public SolbeLioMember Member
        {
            get => _member;
            private set => SetProperty(ref _member, value);
        }

        private bool _isLoading;
        /// <summary>
        /// True only while the wallet pass platform call is awaited.
        /// </summary>
        public bool IsLoading
        {
            get => _isLoading;
            private set => SetProperty(ref _isLoading, value);
        }

        public bool ShowPointsTile { get; }
        public MemberBarcodeFormat BarcodeFormat { get; }

        public bool IsDiscountDollarsEnabled { get; }

        public bool IsWalletPassFeatureEnabled { get; }
        public ICommand AddWalletPassCommand { get; }

        public MemberCardViewModel(IAppNavigationService navigationService,
            IPopupService popupService,
            SolbeLioMemberSubject memberSubject,
            ISolbeLioInstanceSettings solbeLioInstanceSettings,
            ApiInfoSubject apiInfoSubject,
            IPlatformWalletPassService platformWalletPassService,
            IAsyncHelper asyncHelper,
            INotificationToasterManager notificationToasterManager)
            : base(navigationService, popupService)
        {
            _platformWalletPassService = platformWalletPassService;
            _asyncHelper = asyncHelper;
            _notificationToasterManager = notificationToasterManager;

            ShowPointsTile = solbeLioInstanceSettings.ShowPointsAccountBalanceOnMemberCard;
            BarcodeFormat = solbeLioInstanceSettings.MemberBarcodeFormat;

            // Every value the subject emits replaces Member, and SetProperty raises the change
            // notification for the bound card.
            _memberChangedSubscription = memberSubject.Subscribe(member =>
            {
                Member = member;
            });

            // Reads the API info subject's value once; a feature turned on later does not enable
            // the discount dollars display.
            IsDiscountDollarsEnabled = apiInfoSubject.Value.HasFeature(Feature.DiscountDollars);
            // Both conditions must hold: for example, if the API lists wallet passes but the
            // platform service reports them unavailable, the feature stays off.
            IsWalletPassFeatureEnabled = apiInfoSubject.Value.HasFeature(Feature.WalletPasses)
                && _platformWalletPassService.IsWalletPassFeatureAvailable;
            AddWalletPassCommand = new AsyncRelayCommand(OnAddWalletPassCommandAsync);
        }

        private async Task OnAddWalletPassCommandAsync()
        {
            IsLoading = true;

            // Passes the base class cancellation token to the platform call. Only the Error result
            // produces a toaster, and any other result finishes silently.
            var result = await _platformWalletPassService.AddWalletPassAsync(_cancellationToken);

            if (result == AddToPlatformWalletResult.Error)
            {
                _asyncHelper.FireTaskAndForget(() =>
                    _notificationToasterManager.ShowNotificationAsync(ToasterState.Error, TextResources.GenericErrorText));
            }

            IsLoading = false;
        }

        private void Dispose(bool disposing)
        {
            if (_isDisposed)
            {
                return;
            }

            // Only managed state is released; the class has no finalizer, so this method is only
            // reached with disposing set to true.
            if (disposing)
            {
                _memberChangedSubscription.Dispose();
            }

            _isDisposed = true;
        }

        /// <summary>
        /// Public entry point; it forwards to the guarded Dispose(bool) with disposing set to true.
        /// </summary>
        public void Dispose()
        {
            Dispose(disposing: true);
        }
    }
}
