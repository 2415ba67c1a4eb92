/*
 * Code-behind for a popup whose generic base receives the view model and device service; this
 * class only loads its XAML and names the layout for bottom safe-area handling.
 */
using SolbeLio.HomeModule.ViewModels;

using NORRATEC.Interfaces.Xamarin;

using SolbeLio.Xamarin.Forms.CoreModule.BaseObjects;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.HomeModule.Popups
{
    public partial class CurrentlyPlacedOrderSummaryPopup : SolbeLioPopup<CurrentlyPlacedOrderSummaryViewModel>
    {
        /// <summary>
        /// The base class uses this layout for its bottom safe-area adjustment.
        /// </summary>
        protected override Layout BottomElementToApplySafeArea => ContentPancakeView;

        public CurrentlyPlacedOrderSummaryPopup(CurrentlyPlacedOrderSummaryViewModel viewModel, IDeviceSpecificServiceXamarin deviceSpecificService) : base(viewModel, deviceSpecificService)
        {
            // Loads the XAML; named elements are only set after this call.
            InitializeComponent();
        }
    }
}
