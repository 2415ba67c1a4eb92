/*
 * Shows a popup for entering a promo code, focusing the code entry once its appearing animation
 * finishes. On Android it reads the device's bottom safe-area inset as the popup starts appearing
 * and gives it to the add button as extra bottom padding. It clears that padding while the
 * keyboard is shown and restores the stored inset when the keyboard hides.
 */
using NORRATEC.Interfaces.Xamarin;
using NORRATEC.Mvvm.Xamarin.BaseObjects;
using NORRATEC.Mvvm.Xamarin.Extensions;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.OrderingModule.NavigationModels;
using SolbeLio.OrderingModule.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddPromoCodePopup : SwipeToDismissNorratecPopupPage<AddPromoCodeViewModel,
        AddPromoCodeResultModel>,
        IKeyboardVisibility
    {
        private readonly IDeviceSpecificServiceXamarin _deviceSpecificService;

        /// <summary>
        /// Only set on Android; elsewhere it stays a zero Thickness, so restoring padding yields 0.
        /// </summary>
        private Thickness _safeArea;

        public AddPromoCodePopup(AddPromoCodeViewModel viewModel,
            IDeviceSpecificServiceXamarin deviceSpecificService) : base(viewModel)
        {
            _deviceSpecificService = deviceSpecificService;
            InitializeComponent();
        }
        
        public void OnDidKeyboardAppeared()
        {
            AddPromotionButton.AdditionalBottomPadding = 0;
        }

        public void OnDidKeyboardDisappeared()
        {
            TurnBottomElementSafeAreaOn();
        }

        protected override void OnAppearingAnimationBegin()
        {
            base.OnAppearingAnimationBegin();

            // Non-Android platforms return here and never read the insets.
            if (Device.RuntimePlatform != Device.Android)
                return;

            _safeArea = _deviceSpecificService.GetSafeAreaInsets();
            TurnBottomElementSafeAreaOn();
        }

        protected override void OnAppearingAnimationEnd()
        {
            base.OnAppearingAnimationEnd();
         
            // Runs after the begin override, so on Android the button padding is already set when
            // focus is taken.
            PromoCodeEntry.FocusEntry();
        }

        private void TurnBottomElementSafeAreaOn()
        {
            AddPromotionButton.AdditionalBottomPadding = _safeArea.Bottom;
        }
    }
}
