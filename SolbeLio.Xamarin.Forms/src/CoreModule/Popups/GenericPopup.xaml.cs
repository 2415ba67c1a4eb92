/*
 * Code-behind for a popup page, typed by its base with GenericPopupViewModel and
 * GenericPopupResult, whose XAML is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using NORRATEC.Mvvm.Xamarin.BaseObjects;
using SolbeLio.CoreModule.ViewModels;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.CoreModule.BaseObjects;

namespace SolbeLio.Xamarin.Forms.CoreModule.Popups
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class GenericPopup : SwipeToDismissNorratecPopupPage<GenericPopupViewModel, GenericPopupResult>
	{
		public GenericPopup(GenericPopupViewModel viewModel) : base(viewModel)
		{
			// Builds the XAML-defined controls; this runs after the base constructor has received
			// the view model.
			InitializeComponent();
		}
	}
}
