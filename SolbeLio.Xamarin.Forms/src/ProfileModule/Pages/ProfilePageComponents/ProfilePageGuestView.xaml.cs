/*
 * Code-behind for a XAML-defined ContentView whose constructor only loads its compiled markup and
 * adds no behavior of its own.
 */
using SolbeLio.ProfileModule.ViewModels;
using SolbeLio.CoreModule.Resources;
using SolbeLio.CoreModule.Toolbox;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SolbeLio.Xamarin.Forms.CoreModule.Components.Buttons;
using Specific = Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace SolbeLio.Xamarin.Forms.ProfileModule.Pages.ProfilePageComponents
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ProfilePageGuestView : ContentView
	{
		public ProfilePageGuestView()
		{
			// Builds the elements declared in the XAML; named elements stay null until this call
			// runs.
			InitializeComponent();
		}
	}
}
