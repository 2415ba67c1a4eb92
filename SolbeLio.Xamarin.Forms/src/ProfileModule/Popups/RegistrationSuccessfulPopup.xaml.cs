/*
 * Code-behind for a compiled-XAML popup that hands its view model and device-specific service to
 * the generic SolbeLioPopup base, then builds its XAML-defined controls.
 */
using NORRATEC.Interfaces.Xamarin;

using SolbeLio.CoreModule.Resources;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.ProfileModule.ViewModels;
using SolbeLio.Xamarin.Forms.CoreModule.BaseObjects;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;

using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.ProfileModule.Popups;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class RegistrationSuccessfulPopup : SolbeLioPopup<RegistrationSuccessfulViewModel>
{
	/// <summary>
	/// Both dependencies go straight to the base constructor, which runs before the body.
	/// </summary>
	public RegistrationSuccessfulPopup
	(
		RegistrationSuccessfulViewModel viewModel,
		IDeviceSpecificServiceXamarin deviceSpecificService
	)
		: base(viewModel, deviceSpecificService)
	{
		// Loads the controls declared in the paired XAML file; without this call the popup shows
		// nothing.
		InitializeComponent();
	}
}
