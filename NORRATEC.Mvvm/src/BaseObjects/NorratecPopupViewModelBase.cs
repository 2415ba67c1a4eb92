/*
 * Typed counterpart of the non-generic popup base: ClosePopup takes a TOutput, and the close
 * command gates on HasPopupAppeared in the same way.
 */
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.Interfaces;
using System;

namespace NORRATEC.Mvvm.BaseObjects
{
	public abstract class NorratecPopupViewModelBase<TOutput> : ViewModelBase, INorratecPopupViewModel<TOutput>
	{
		public bool IsPopupClosing { get; set; }

		public bool HasPopupAppeared { get; set; }

		public Action<TOutput> ClosePopup { get; set; }

		public System.Windows.Input.ICommand ClosePopupCommand { get; }

		protected NorratecPopupViewModelBase(IAppNavigationService navigationService, IPopupService popupService) : base(navigationService, popupService)
		{
			ClosePopupCommand = new RelayCommand(OnClosePopupCommand, () => HasPopupAppeared);
		}

		protected virtual void OnClosePopupCommand()
		{
			// Closing through the command hands back default(TOutput), for example null for a
			// reference type or 0 for int. Derived classes pass a real result by calling
			// ClosePopup themselves.
			ClosePopup(default);
		}
	}
}
