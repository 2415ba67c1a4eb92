/*
 * Shows a PIN-setting popup bound to its view model; it hands the view model and device service to
 * the base popup, maps the base's safe-area and overlap hooks to named XAML elements, and focuses
 * the PIN entry once the appearing animation ends.
 */
using SolbeLio.Xamarin.Forms.CoreModule.BaseObjects;
using NORRATEC.Interfaces.Xamarin;
using SolbeLio.OrderingModule.ViewModels;
using Xamarin.Forms.Xaml;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AccountChargeSetPinPopup : SolbeLioPopup<AccountChargeSetPinViewModel>
    {
        public AccountChargeSetPinPopup
        (
            AccountChargeSetPinViewModel viewModel,
            IDeviceSpecificServiceXamarin deviceSpecificService
        )
            : base(viewModel, deviceSpecificService)
        {
            // The named elements returned by the overrides below stay null until this runs.
            InitializeComponent();
        }

        protected override global::Xamarin.Forms.Layout TopElementToApplySafeArea => HeaderView;
        /// <summary>
        /// The same button serves as both the bottom safe-area element and the overlapping element.
        /// </summary>
        protected override global::Xamarin.Forms.Layout BottomElementToApplySafeArea => ResetPasswordButton;
        protected override global::Xamarin.Forms.VisualElement OverlappingElement => ResetPasswordButton;
        protected override global::Xamarin.Forms.Layout OverlappableContainer => MainContentContainer;

        protected override void OnAppearingAnimationEnd()
        {
            base.OnAppearingAnimationEnd();
            // Runs only after the base handler.
            PinEntry.FocusEntry();
        }
    }
}
