/*
 * A popup for entering special instructions, which keeps its button clear of the Android bottom
 * safe-area inset. When the popup starts to appear, the inset is read and stored, then applied as
 * extra bottom padding on the button. Keyboard callbacks zero that padding while the keyboard is
 * shown and restore the stored value when it hides.
 */
using NORRATEC.Interfaces.Xamarin;
using NORRATEC.Mvvm.Xamarin.BaseObjects;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.OrderingModule.NavigationModels;
using SolbeLio.OrderingModule.ViewModels;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Popups
{
    public partial class SpecialInstructionsPopup : SwipeToDismissNorratecPopupPage<SpecialInstructionsViewModel, SpecialInstructionsResultModel>,
                                                    IKeyboardVisibility
    {
        private readonly IDeviceSpecificServiceXamarin _deviceSpecificService;

        /// <summary>
        /// Holds the default zero thickness until an Android appearance stores real insets, so
        /// elsewhere restoring after the keyboard sets padding to 0.
        /// </summary>
        private Thickness _safeArea;

        public SpecialInstructionsPopup(SpecialInstructionsViewModel viewModel,
                                        IDeviceSpecificServiceXamarin deviceSpecificService)
            : base(viewModel)
        {
            _deviceSpecificService = deviceSpecificService;
            InitializeComponent();
        }

        public void OnDidKeyboardAppeared()
        {
            // Only the padding is cleared; _safeArea keeps the inset so the disappear callback can
            // restore it.
            AddSpecialInstructionsButton.AdditionalBottomPadding = 0;
        }

        public void OnDidKeyboardDisappeared()
        {
            TurnBottomElementSafeAreaOn();
        }

        protected override void OnAppearingAnimationBegin()
        {
            base.OnAppearingAnimationBegin();

            // With no device service, the null-conditional yields null and no inset is stored or
            // applied.
            var safeArea = _deviceSpecificService?.GetSafeAreaInsets();
            if (safeArea.HasValue && Device.RuntimePlatform == Device.Android)
            {
                _safeArea = safeArea.Value;
                TurnBottomElementSafeAreaOn();
            }
        }

        private void TurnBottomElementSafeAreaOn()
        {
            AddSpecialInstructionsButton.AdditionalBottomPadding = _safeArea.Bottom;
        }
    }
}
