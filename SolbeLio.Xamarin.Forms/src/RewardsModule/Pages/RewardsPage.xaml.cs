/*
 * Builds the rewards tab page from its markup and, on iOS, pads the header's top by the device's
 * safe-area inset.
 */
namespace SolbeLio.Xamarin.Forms.RewardsModule.Pages {
	public partial class RewardsPage : SolbeLio.Xamarin.Forms.CoreModule.BaseObjects.SolbeLioTabPage<SolbeLio.RewardsModule.ViewModels.RewardsViewModel> {
		public RewardsPage()
		{
			InitializeComponent();

			// On other platforms this constructor leaves the header padding untouched.
			if (global::Xamarin.Forms.Device.RuntimePlatform == "iOS")
			{
				var safeArea = _deviceSpecificService.GetSafeAreaInsets();

				HeaderPancakeView.Padding = new global::Xamarin.Forms.Thickness(0, safeArea.Top, 0, 0);
			}
		}
	}
}
