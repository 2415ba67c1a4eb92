/*
 * Popup for the forgot-PIN flow of an account charge, bound to its view model and result model; it
 * names the XAML views the base popup should use for safe-area padding and for the overlapping
 * reset button.
 */
using NORRATEC.Interfaces.Xamarin;
using SolbeLio.CoreModule.Resources;
using SolbeLio.OrderingModule.ViewModels;
using SolbeLio.OrderingModule.NavigationModels;
using SolbeLio.Xamarin.Forms.CoreModule.BaseObjects;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;
using SolbeLio.Xamarin.Forms.CoreModule.Resources;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Popups
{
    public partial class AccountChargeForgotPinPopup : SolbeLioPopup<AccountChargeForgotPinViewModel, AccountChargeForgotPinResultModel>
    {
        protected override Layout TopElementToApplySafeArea => HeaderView;

        /// <summary>
        /// The reset button is both the bottom safe-area element and the overlapping element below.
        /// </summary>
        protected override Layout BottomElementToApplySafeArea => ResetPinButton;

        protected override VisualElement OverlappingElement => ResetPinButton;

        protected override Layout OverlappableContainer => MainContentContainer;

        public AccountChargeForgotPinPopup(AccountChargeForgotPinViewModel viewModel, IDeviceSpecificServiceXamarin deviceSpecificService) : base(viewModel, deviceSpecificService)
        {
            // Creates the named views, such as HeaderView and ResetPinButton, that the overridden
            // properties return.
            InitializeComponent();
        }
    }
}
