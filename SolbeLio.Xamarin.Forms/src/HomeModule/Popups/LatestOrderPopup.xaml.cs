/*
 * Popup for the latest order, built on SolbeLioPopup with LatestOrderViewModel and
 * LatestOrderResultModel; it sets HeaderView as the base class's top safe-area element and, on
 * Android, pads the order details by the bottom inset.
 */
using NORRATEC.Interfaces.Xamarin;
using SolbeLio.HomeModule.ViewModels;
using SolbeLio.Xamarin.Forms.CoreModule.BaseObjects;
using SolbeLio.HomeModule.NavigationModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.HomeModule.Popups
{
    public sealed partial class LatestOrderPopup : SolbeLioPopup<LatestOrderViewModel, LatestOrderResultModel>
    {
        protected override Layout TopElementToApplySafeArea => HeaderView;

        public LatestOrderPopup(LatestOrderViewModel viewModel,
                                IDeviceSpecificServiceXamarin deviceSpecificService) : base(viewModel, deviceSpecificService)
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates OrderDetailsView; _safeArea is
            // inherited from the base popup.
            if (Device.RuntimePlatform == Device.Android) OrderDetailsView.AdditionalBottomPadding = _safeArea.Bottom;
        }
    }
}
