/*
 * Popup page that adjusts the change-email button's bottom padding to the on-screen keyboard. On
 * Android, the constructor reads the device safe-area insets and runs the bottom safe-area step.
 * When the keyboard appears, the button's extra padding is cleared. When the keyboard hides, the
 * safe-area step runs again.
 */
using NORRATEC.Interfaces.Xamarin;
using NORRATEC.Mvvm.Xamarin.BaseObjects;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.HomeModule.ViewModels;
using Xamarin.Forms;
namespace SolbeLio.Xamarin.Forms.HomeModule.Popups
{
    public partial class UpdateEmailAddressPopup : SwipeToDismissNorratecPopupPage<UpdateEmailAddressViewModel>, IKeyboardVisibility
    {
        private readonly Thickness _safeArea;

        public UpdateEmailAddressPopup(UpdateEmailAddressViewModel viewModel, IDeviceSpecificServiceXamarin deviceSpecificService) : base(viewModel)
        {
            InitializeComponent();
            // On other platforms _safeArea keeps its default Thickness and the safe-area step is
            // skipped here.
            if (global::Xamarin.Forms.Device.RuntimePlatform == global::Xamarin.Forms.Device.Android)
            {
                _safeArea = deviceSpecificService.GetSafeAreaInsets();
                TurnBottomElementSafeAreaOn();
            }
        }

        public void OnDidKeyboardAppeared()
        {
            // Keyboard-show handler. Clearing the padding keeps the button next to the keyboard.
            ChangeEmailButton.AdditionalBottomPadding = 0d;
        }

        public void OnDidKeyboardDisappeared()
        {
            // This runs on every platform, including ones where the constructor skipped this step.
            TurnBottomElementSafeAreaOn();
        }
    }
}
