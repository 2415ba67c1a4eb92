/*
 * Seat-change confirmation popup that loads its XAML layout, hands its view model and device
 * service to the base popup, and exposes its confirm button.
 */
using NORRATEC.Interfaces.Xamarin;
using SolbeLio.HomeModule.ViewModels;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.HomeModule.Popups
{
	public partial class ConfirmChangeSeatPopup
	{
		public ConfirmChangeSeatPopup(ConfirmChangeSeatViewModel viewModel,
			IDeviceSpecificServiceXamarin deviceSpecificService)
			: base(viewModel,
				   deviceSpecificService)
		{
			InitializeComponent();
		}

		/// <summary>
		/// The confirm button from the XAML is the bottom element the base popup adjusts for the
		/// device safe area.
		/// </summary>
		protected override Layout BottomElementToApplySafeArea => ConfirmButton;
	}
}
