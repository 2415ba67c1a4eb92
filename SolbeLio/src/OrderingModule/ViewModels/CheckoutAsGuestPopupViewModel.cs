/*
 * Popup view model for the guest checkout choice. The CheckoutAsGuestPopupResult bound through
 * SelectOptionCommand is returned as the popup result when the popup closes.
 */
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.Interfaces;
using SolbeLio.CoreModule.BaseObjects;
using SolbeLio.CoreModule.Enums;

namespace SolbeLio.OrderingModule.ViewModels
{
    public class CheckoutAsGuestPopupViewModel : SolbeLioPopupViewModelBase<CheckoutAsGuestPopupResult>
    {
        public ICommand SelectOptionCommand { get; }

        public CheckoutAsGuestPopupViewModel(IAppNavigationService navigationService, IPopupService popupService) : base(navigationService, popupService)
        {
            SelectOptionCommand = new RelayCommand<CheckoutAsGuestPopupResult>(OnSelectOptionCommand);
        }

        /// <summary>
        /// Dismissing the popup without choosing counts as choosing ContinueAsGuest, so the caller
        /// still receives a concrete result.
        /// </summary>
        protected override void OnClosePopupCommand()
        {
            OnSelectOptionCommand(CheckoutAsGuestPopupResult.ContinueAsGuest);
        }

        private void OnSelectOptionCommand(CheckoutAsGuestPopupResult parameter)
        {
            ClosePopup(parameter);
        }
    }
}
