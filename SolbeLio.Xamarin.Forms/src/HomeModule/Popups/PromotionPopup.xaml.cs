/*
 * Code-behind for a popup typed by PromotionViewModel and PromotionResultModel; it hands both
 * dependencies to the SolbeLioPopup base, then builds its XAML layout.
 */
using SolbeLio.Xamarin.Forms.CoreModule.BaseObjects;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using NORRATEC.Interfaces.Xamarin;
using SolbeLio.HomeModule.ViewModels;
using SolbeLio.HomeModule.Enums;
using SolbeLio.HomeModule.NavigationModels;
using SolbeLio.Xamarin.Forms.CoreModule.Components.Buttons;

namespace SolbeLio.Xamarin.Forms.HomeModule.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PromotionPopup : SolbeLioPopup<PromotionViewModel, PromotionResultModel>
    {
        /// <summary>
        /// Tells the base popup to apply bottom safe-area spacing to BottomButton.
        /// </summary>
        protected override Layout BottomElementToApplySafeArea => BottomButton;

        public PromotionPopup(PromotionViewModel viewModel, IDeviceSpecificServiceXamarin deviceSpecificService) : base(viewModel, deviceSpecificService)
        {
            // Runs after the base constructor has received the view model and device service.
            InitializeComponent();
        }
    }
}
