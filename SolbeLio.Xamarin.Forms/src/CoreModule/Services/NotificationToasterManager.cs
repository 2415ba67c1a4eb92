/*
 * Shows a short notification message either as a toaster on the shell page or as a popup through
 * the popup service. The caller can force the target with the optional type. Without a type, the
 * choice depends on the popup navigation stack: if any popup is open, the message is shown as a
 * popup, otherwise on the shell. Shell toasters are fired without awaiting, while popup toasters
 * are awaited through the popup service.
 */
using System;
using System.Threading.Tasks;
using NORRATEC.Extensions;
using NORRATEC.Extensions.Enums;
using NORRATEC.Extensions.Helpers;
using NORRATEC.Mvvm.Interfaces;
using Rg.Plugins.Popup.Contracts;
using Xamarin.Forms;
using SolbeLio.CommonModule.Enums;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.NavigationModels;
using SolbeLio.CoreModule.ViewModels;
using SolbeLio.Xamarin.Forms.CoreModule;

namespace SolbeLio.Xamarin.Forms.CoreModule.Services
{
    /// <summary>
    /// Service managing top notifications.
    /// </summary>
    public sealed class NotificationToasterManager : INotificationToasterManager
    {
        /// <summary>
        /// Read only to find out whether any popup is currently on the stack.
        /// </summary>
        private readonly IPopupNavigation _popupNavigation;
        private readonly IPopupService _popupService;
        private readonly AsyncHelper _asyncHelper;

        /// <summary>
        /// <see cref="NotificationToasterManager"/> constructor.
        /// </summary>
        /// <param name="popupNavigation">The <see cref="IPopupNavigation"/> used to manage navigation stack.</param>
        /// <param name="popupService">The <see cref="IPopupService"/> to show popups.</param>
        /// <param name="asyncHelper">The <see cref="AsyncHelper"/> to fire and forget actions.</param>
        public NotificationToasterManager(IPopupNavigation popupNavigation, IPopupService popupService, AsyncHelper asyncHelper)
        {
            _popupNavigation = popupNavigation;
            _popupService = popupService;
            _asyncHelper = asyncHelper;
        }

        /// <inherit-doc/>
        public async Task ShowNotificationAsync(ToasterState state, string message, NotificationToasterType? type = null)
        {
            // An explicit type overrides the popup stack check below.
            if (type is not null)
            {
                switch (type)
                {
                    case NotificationToasterType.Shell:
                        ShowShellNotification(state, message);
                        break;
                    case NotificationToasterType.Global:
                        await ShowGlobalNotificationAsync(state, message);
                        break;
                    default:
                        // Reached only by a NotificationToasterType value that matches neither
                        // case, such as an integer cast to the enum.
                        throw new ArgumentOutOfRangeException(nameof(type.Value), $"{type.Value} is not supported.");
                }
                return;
            }

            var isPopupOpened = _popupNavigation.PopupStack.Any();
            // With a popup open, the toaster is added to the popup stack instead of appearing on
            // the shell beneath the open popup.
            if (isPopupOpened)
            {
                await ShowGlobalNotificationAsync(state, message);
                return;
            }

            ShowShellNotification(state, message);
        }

        private void ShowShellNotification(ToasterState state, string message)
        {
            // If the main page is not a SolbeLioShell, nothing is shown and no error is raised.
            var mainPage = Application.Current.MainPage;
            if (mainPage is SolbeLioShell solbeLioShell)
            {
                // The toaster call is handed to the helper without awaiting, with
                // AsyncMode.OnlyOneActionAllowed, so ShowNotificationAsync can return before the
                // toaster finishes.
                _asyncHelper.FireAndForget(() => solbeLioShell.ShowTemporaryNotificationToaster(state, message), default, AsyncMode.OnlyOneActionAllowed);
            }
        }

        private async Task ShowGlobalNotificationAsync(ToasterState state, string message)
        {
            // Wraps state and message in a ToasterNavigationModel and opens the ToasterViewModel
            // popup with it.
            await _popupService
                .ShowPopupAsync<ToasterViewModel, ToasterNavigationModel>(new ToasterNavigationModel(state, message));
        }
    }
}
