/*
 * Base for popup view models that close without returning a value. ClosePopupCommand calls the
 * ClosePopup delegate, and its can-execute check lets it run only once HasPopupAppeared is true.
 */
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.Interfaces;
using System;

namespace NORRATEC.Mvvm.BaseObjects
{
	public abstract class NorratecPopupViewModelBase : ViewModelBase, INorratecPopupViewModel
	{
		public bool IsPopupClosing { get; set; }

		public bool HasPopupAppeared { get; set; }

		public Action ClosePopup { get; set; }

		public System.Windows.Input.ICommand ClosePopupCommand { get; }

		protected NorratecPopupViewModelBase(IAppNavigationService navigationService, IPopupService popupService) : base(navigationService, popupService)
		{
			ClosePopupCommand = new RelayCommand(OnClosePopupCommand, () => HasPopupAppeared);
		}

		protected virtual void OnClosePopupCommand()
		{
			// ClosePopup is called with no null check, so it must be assigned before the command
			// can run.
			ClosePopup();
		}
	}
}
