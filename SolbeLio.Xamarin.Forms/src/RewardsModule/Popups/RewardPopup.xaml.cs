/*
 * Binds a RewardViewModel to a popup whose layout comes from the companion XAML, typed with
 * RewardPopupResultModel as its result, and names the redeem button as the bottom element for
 * safe-area handling.
 */
using NORRATEC.Interfaces.Xamarin;
using SolbeLio.CoreModule.BaseObjects;
using SolbeLio.RewardsModule.NavigationModels;
using SolbeLio.RewardsModule.ViewModels;
using SolbeLio.Xamarin.Forms.CoreModule.BaseObjects;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;
using Layout = global::Xamarin.Forms.Layout;

namespace SolbeLio.Xamarin.Forms.RewardsModule.Popups;

public partial class RewardPopup : SolbeLioPopup<RewardViewModel, RewardPopupResultModel>
{
    /// <summary>
    /// RedeemButton is declared in the XAML and is set only once InitializeComponent has run.
    /// </summary>
    protected override Layout BottomElementToApplySafeArea
    {
        get
        {
            return RedeemButton;
        }
    }

    public RewardPopup(RewardViewModel viewModel, IDeviceSpecificServiceXamarin deviceSpecificService) : base(viewModel, deviceSpecificService)
    {
        // Builds the XAML tree and assigns the named elements such as RedeemButton.
        InitializeComponent();
    }
}
