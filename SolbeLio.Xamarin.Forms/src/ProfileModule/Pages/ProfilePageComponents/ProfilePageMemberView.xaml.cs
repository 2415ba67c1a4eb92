using NORRATEC.Extensions.Fundamentals;
using NORRATEC.Interfaces.Xamarin;
using SolbeLio.Xamarin.Forms.CoreModule.Components.Wallet;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;
using SolbeLio.Xamarin.Forms.ProfileModule.Components;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.ProfileModule.Pages.ProfilePageComponents
{
	public partial class ProfilePageMemberView : ContentView
	{
		/// <summary>
		/// Initializes a new member page in order to handle the data for the member profile.
		/// </summary>
		public ProfilePageMemberView()
		{
			// InitializeComponent must run first so the named HeaderView field exists before its
			// padding is set.
			InitializeComponent();

			// Only iOS needs the header pushed below the safe area; other platforms keep the
			// default top padding.
			if (Device.RuntimePlatform == Device.iOS)
			{
				IDeviceSpecificServiceXamarin deviceService = ServiceProvider.ResolveService<IDeviceSpecificServiceXamarin>();
				Thickness safeInsets = deviceService.GetSafeAreaInsets();
				HeaderView.AdditionalTopPadding = safeInsets.Top;
			}
		}
	}
}
