/*
 * Popup pairing a RewardMenuFlowViewModel with a MenuFlowResultModel result type, whose layout
 * comes from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using SolbeLio.Xamarin.Forms.CoreModule.BaseObjects;
using SolbeLio.OrderingModule.NavigationModels;
using SolbeLio.RewardsModule.ViewModels;

using NORRATEC.Interfaces.Xamarin;

namespace SolbeLio.Xamarin.Forms.RewardsModule.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RewardMenuFlowPopup : SolbeLioPopup<RewardMenuFlowViewModel, MenuFlowResultModel>
    {
        /// <summary>
        /// Hands the base popup the XAML-declared BottomButton as the layout that gets bottom
        /// safe-area handling.
        /// </summary>
        protected override Layout BottomElementToApplySafeArea => BottomButton;

        public RewardMenuFlowPopup(RewardMenuFlowViewModel viewModel, IDeviceSpecificServiceXamarin deviceSpecificService) : base(viewModel, deviceSpecificService)
        {
            // Runs after the base constructor, so BottomButton stays unassigned until this call
            // returns.
            InitializeComponent();
        }
    }
}
