/*
 * Popup page for AllPromotionsViewModel, typed on PromotionResultModel, which passes its
 * dependencies to the SolbeLioPopup base and names its top and bottom safe-area layouts.
 */
namespace SolbeLio.Xamarin.Forms.HomeModule.Popups
{
	public partial class AllPromotionsPopup : global::SolbeLio.Xamarin.Forms.CoreModule.BaseObjects.SolbeLioPopup<global::SolbeLio.HomeModule.ViewModels.AllPromotionsViewModel, global::SolbeLio.HomeModule.NavigationModels.PromotionResultModel>
	{
		protected override global::Xamarin.Forms.Layout TopElementToApplySafeArea => this.HeaderPancakeView;
	
		protected override global::Xamarin.Forms.Layout BottomElementToApplySafeArea => this.PromotionsRefreshView;
	
		public AllPromotionsPopup(global::SolbeLio.HomeModule.ViewModels.AllPromotionsViewModel viewModel, global::NORRATEC.Interfaces.Xamarin.IDeviceSpecificServiceXamarin deviceSpecificService) : 
				base(viewModel, deviceSpecificService)
		{
			// Builds the XAML-declared elements, including HeaderPancakeView and
			// PromotionsRefreshView returned by the overrides above, which stay null until this
			// runs.
			this.InitializeComponent();
		}
	}
}
