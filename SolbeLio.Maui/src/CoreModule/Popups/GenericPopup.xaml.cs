using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.ViewModels;
using static SolbeLio.Maui.CoreModule.Toolbox.Styles;
using NORRATEC.Mvvm.Maui.BaseObjects;
using CommunityToolkit.Maui.Views;


namespace SolbeLio.Maui.CoreModule.Popups;

// Generic informational popup hosting an image or animation, texts and action buttons bound to the ViewModel.
// Partial class completed by the XAML compiler with generated InitializeComponent and named elements.
public partial class GenericPopup : SwipeToDismissNorratecPopupPage<GenericPopupViewModel, GenericPopupResult>
{
	public GenericPopup(GenericPopupViewModel viewModel)
		: base(viewModel)
	{
		// Builds the XAML tree; buttons with null or empty texts stay hidden, and
		// IsRightSideAcceptButton swaps the accept and decline columns.
		InitializeComponent();
	}

}
