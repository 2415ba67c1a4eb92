using Syncfusion.Maui.Buttons;
using Syncfusion.Maui.Expander;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.Maui.CoreModule.BaseObjects;
using SolbeLio.HomeModule.ViewModels;
using NORRATEC.Interfaces;

namespace SolbeLio.Maui.HomeModule.Popups;

/// <summary>
/// UpdateEmailAddressPopup
/// </summary>
public partial class UpdateEmailAddressPopup : SolbeLioSwipeToDismissPopupPage<UpdateEmailAddressViewModel>, IKeyboardVisibility
{
	/// <summary>
	/// Initializes a new instance of the <see cref="UpdateEmailAddressPopup" /> class.
	/// </summary>
	/// <param name="viewModel">The view model.</param>
	/// <param name="deviceSpecificService">The device specific service.</param>
	public UpdateEmailAddressPopup(UpdateEmailAddressViewModel viewModel, IDeviceSpecificService deviceSpecificService) : base(viewModel, deviceSpecificService)
	{
		// Builds the XAML tree, which binds the entry and button to the view model. The base
		// constructor runs first, so the view model passed in is in place before any binding
		// resolves.
		InitializeComponent();
	}
}
