/*
 * Shows a toast notification either as a shell toaster or as a popup. An explicit type picks the
 * route. Without one, the popup route is used whenever any popup is open on the Mopups stack, and
 * otherwise the shell toaster. Shell toasts are fired and forgotten, so the call returns before
 * they finish, while popup toasts are awaited.
 */
using Mopups.Interfaces;
using SolbeLio.CommonModule.Enums;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.NavigationModels;
using NORRATEC.Mvvm.Interfaces;
using SolbeLio.CoreModule.ViewModels;

namespace SolbeLio.Maui.CoreModule.Services;

public sealed class NotificationToasterManager(
	IPopupNavigation popupNavigation,
	IPopupService popupService,
	MITAREL.Core.Abstractions.Interfaces.IAsyncHelper asyncHelper) 
	: INotificationToasterManager
{
	public async Task ShowNotificationAsync(
		ToasterState state,
		string messageTitle,
		string? messageDescription = null,
		NotificationToasterType? type = null)
	{
		if (type is not null)
		{
			switch (type.Value)
			{
				case NotificationToasterType.Shell:
					ShowShellNotification(state, messageTitle, messageDescription);
					break;
				case NotificationToasterType.Popup:
					await ShowGlobalNotificationAsync(state, messageTitle, messageDescription);
					break;
				default:
					// Any other value, such as an undefined enum cast, throws instead of falling
					// back to the stack check.
					throw new ArgumentOutOfRangeException(nameof(type.Value), $"{type.Value} is not supported.");
			}

			return;
		}

		if (popupNavigation.PopupStack.Any())
			await ShowGlobalNotificationAsync(state, messageTitle, messageDescription);
		else
			ShowShellNotification(state, messageTitle, messageDescription);
	}

	void ShowShellNotification(
		ToasterState state,
		string messageTitle,
		string? messageDescription)
	{
		// If the main page is not a SolbeLioShell, nothing is shown and no error is raised.
		if (Application.Current.MainPage is SolbeLioShell solbeLioShell)
			asyncHelper.FireAndForget(() => solbeLioShell.ShowTemporaryNotificationToaster(state, messageTitle, messageDescription));
	}

	async Task ShowGlobalNotificationAsync(
		ToasterState state,
		string messageTitle,
		string? messageDescription)
	{
		// The navigation model carries the state, title and description to the ToasterViewModel.
		await popupService.ShowPopupAsync<ToasterViewModel, ToasterNavigationModel>(
			new ToasterNavigationModel(state, messageTitle, messageDescription));
	}
}
