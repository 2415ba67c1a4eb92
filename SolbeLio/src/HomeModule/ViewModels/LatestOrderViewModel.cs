/*
 * Popup view model that shows one past order passed in through navigation and offers two actions:
 * ordering it again and emailing its receipt. InitializeAsync must run before either command,
 * because both read LatestOrder and it is only set there. Ordering again closes the popup with a
 * true result and then hands the order to the reordering service. The receipt command asks the
 * ordering service to send the email for the order's online order id and reports the outcome in a
 * popup toaster that is not awaited. Member and the location-description flag are read once at
 * construction and do not follow later changes.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using SolbeLio.CommonModule.Enums;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Resources;
using SolbeLio.CoreModule.Subjects;
using SolbeLio.HomeModule.NavigationModels;
using SolbeLio.OrderingModule.Interfaces;
using MITAREL.Core.Abstractions.Interfaces;

namespace SolbeLio.HomeModule.ViewModels
{
    public sealed class LatestOrderViewModel : NorratecPopupViewModelBase<LatestOrderResultModel>, IInitializeWith<LatestOrderNavigationModel>
    {
        private readonly ISolbeLioOrderingService _solbeLioOrderingService;
        private readonly IAsyncHelper _asyncHelper;
        private readonly INotificationToasterManager _notificationToasterManager;
        private readonly ISolbeLioReorderingService _solbeLioReorderingService;

        /// <summary>
        /// Null until InitializeAsync assigns it from the navigation data.
        /// </summary>
        private PastOrderModel _latestOrder;

        /// <summary>
        /// Copied once from the instance settings in the constructor.
        /// </summary>
        public bool IsLocationDescriptionVisible { get; }

        public SolbeLioMember Member { get; }

        public PastOrderModel LatestOrder
        {
            get => _latestOrder;
            private set => SetProperty(ref _latestOrder, value);
        }

        public ICommand OrderAgainCommand { get; }

        public ICommand EmailReceiptCommand { get; }

        public LatestOrderViewModel(IAppNavigationService navigationService,
            IPopupService popupService,
            ISolbeLioInstanceSettings instanceSettings,
            ISolbeLioOrderingService solbeLioOrderingService,
            IAsyncHelper asyncHelper,
            INotificationToasterManager notificationToasterManager,
            SolbeLioMemberSubject memberSubject,
            ISolbeLioReorderingService solbeLioReorderingService)
            : base(navigationService, popupService)
        {
            _solbeLioOrderingService = solbeLioOrderingService;
            _asyncHelper = asyncHelper;
            _notificationToasterManager = notificationToasterManager;
            _solbeLioReorderingService = solbeLioReorderingService;

            IsLocationDescriptionVisible = instanceSettings.IsLocationDescriptionVisible;
            // Takes the subject's current value at construction time; there is no subscription, so
            // a later member change is not reflected here.
            Member = memberSubject.Value;

            OrderAgainCommand = new AsyncRelayCommand(OnOrderPastOrderAgainAsync);
            EmailReceiptCommand = new AsyncRelayCommand(OnEmailReceiptCommandAsync);
        }

        public async Task InitializeAsync(LatestOrderNavigationModel navigationData)
        {
            LatestOrder = navigationData.LatestOrder;

            // Awaits an already completed task only to satisfy the async signature; no real
            // asynchronous work happens.
            await Task.CompletedTask;
        }

        private async Task OnOrderPastOrderAgainAsync()
        {
            // The popup is closed with a true result before reordering is awaited, so ReorderAsync
            // runs while the popup is already closing.
            ClosePopup(new LatestOrderResultModel(true));

            await _solbeLioReorderingService.ReorderAsync(LatestOrder);
        }

        private async Task OnEmailReceiptCommandAsync()
        {
            // The service's bool picks the toaster: true shows the receipt-sent success text and
            // false shows the generic error. Either toaster is fired and forgotten, so the command
            // finishes without waiting for the notification.
            if (await _solbeLioOrderingService.SendOnlineOrderReceiptEmailAsync(LatestOrder.OnlineOrder.Id))
            {
                _asyncHelper.FireTaskAndForget(() =>
                    _notificationToasterManager.ShowNotificationAsync(ToasterState.Success, TextResources.PastOrderReceiptSentText, type: NotificationToasterType.Popup));
            }
            else
            {
                _asyncHelper.FireTaskAndForget(() =>
                    _notificationToasterManager.ShowNotificationAsync(ToasterState.Error, TextResources.GenericErrorText, type: NotificationToasterType.Popup));
            }
        }
    }
}
