/*
 * Popup page that passes its ChangeStoreViewModel to the swipe-to-dismiss base page, then loads
 * its XAML layout.
 */
using NORRATEC.Mvvm.Xamarin.BaseObjects;
using SolbeLio.StoresModule.ViewModels;
using SolbeLio.ProfileModule.NavigationModels;

namespace SolbeLio.Xamarin.Forms.StoresModule.Popups
{
	public partial class ChangeStorePopup : SwipeToDismissNorratecPopupPage<ChangeStoreViewModel, ChangeLocationResultModel>
	{
		public ChangeStorePopup(ChangeStoreViewModel viewModel) : base(viewModel)
		{
			// Runs after the base constructor has already received the view model.
			InitializeComponent();
		}
	}
}
