/*
 * Stops the same popup from being shown twice at once. Each popup type, plus a hash of its
 * serialized parameter, maps to a PopupInfo whose semaphore is taken without waiting when a show
 * is requested. The push and pop notifications report flow changes. Popping releases the entry
 * whose PopupPage is that page, so callers must store the page with SetPopupPage for the lock to
 * be freed.
 */
using NORRATEC.Extensions;
using NORRATEC.Extensions.Enums;
using NORRATEC.Extensions.Flow;
using NORRATEC.Extensions.Helpers;
using NORRATEC.Logging.Abstractions;
using NORRATEC.Logging.Abstractions.Enums;
using NORRATEC.Logging.Abstractions.Models;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces.Xamarin.Abstractions;
using NORRATEC.Services.Helpers;
using Rg.Plugins.Popup.Pages;
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace NORRATEC.Services.Xamarin.Helpers
{
    public class PopupSemaphoresProvider
    {
        public PopupSemaphoresProvider(ILogger logger,
                                       INavigationFlowSubject navigationFlowSubject,
                                       AsyncHelper asyncHelper)
        {
            _logger = logger;
            _navigationFlowSubject = navigationFlowSubject;
            _asyncHelper = asyncHelper;
            _popupInfos = new ConcurrentDictionary<string, PopupInfo>();
        }

        private readonly ILogger _logger;
        private readonly INavigationFlowSubject _navigationFlowSubject;
        private readonly AsyncHelper _asyncHelper;
        private readonly ConcurrentDictionary<string, PopupInfo> _popupInfos;

        public async Task<Result<PopupInfo, Error>> ShouldShowPopupAsync(Type popupType, object? initializeParameter = null)
        {
            // Types marked to allow parallel instances skip locking and get a result carrying a
            // null PopupInfo, so callers must handle null.
            if (popupType.GetCustomAttributes(true).OfType<MultipleParallelInstancesAttribute>().Any())
            {
                return (PopupInfo)null!;
            }

            var popupInfo = GetPopupInfo(popupType, initializeParameter);
            // A zero timeout makes WaitAsync return false at once when the slot is taken, instead
            // of queuing.
            var navigationSuccessful = await popupInfo.Semaphore.WaitAsync(TimeSpan.Zero);
            if (!navigationSuccessful)
            {
                var log = new StringBuilder($"There is already shown matching popup page {popupType.FullName}");
                if (initializeParameter != null)
                {
                    var parameterString = initializeParameter.SafeSerializeObject();
                    log.AppendLine(parameterString);
                }

                _logger.LogInfo(log.ToString());

                return Result<PopupInfo, Error>.Failure;
            }

            return popupInfo;
        }

        public void OnPopupPushed<TPopup>(TPopup popupPage) where TPopup : NorratecPopupPageBase
        {
            _navigationFlowSubject.OnNext(new FlowChange(popupPage.GetType(), Flow.Forward));
            if (popupPage.BindingContext is ViewModelCommonBase viewModel)
            {
                // The view model's OnNavigatedAsync runs unawaited, so this method returns before
                // it finishes.
                _asyncHelper.FireTaskAndForget(async () => await viewModel.OnNavigatedAsync());
            }
        }

        public void OnPopupPopped<TPopup>(TPopup popupPage) where TPopup : NorratecPopupPageBase
        {
            _navigationFlowSubject.OnNext(new FlowChange(popupPage.GetType(), Flow.Backward));
            TryReleasePage(popupPage);
        }

        private void TryReleasePage(PopupPage page)
        {
            // SingleOrDefault throws if two entries hold the same page, and with no match nothing
            // is released.
            var matchingPopupInfo = _popupInfos.Values.SingleOrDefault(info => ReferenceEquals(page, info.PopupPage));
            matchingPopupInfo?.TryReleasePageLock();
        }

        private PopupInfo GetPopupInfo(Type popupType, object? initializeParameter)
        {
            var key = GetSemaphoreKey(popupType, initializeParameter);
            // An existing entry for the key is returned and the newly built PopupInfo is
            // discarded.
            var semaphore = _popupInfos.GetOrAdd(key, new PopupInfo(key));
            return semaphore;
        }

        private static string GetSemaphoreKey(Type popupType, object? initializeParameter)
        {
            // Example: type My.Popup without a parameter gives the key My.Popup, and with one it
            // gives My.Popup_ followed by the hash, so equal serialized parameters share one lock.
            var key = popupType.FullName!;

            if (initializeParameter != null)
            {
                var parameterHash = initializeParameter.SafeSerializeObject().ComputeMd5Hash();
                key += $"_{parameterHash}";
            }

            return key;
        }
    }
}
