/*
 * Popup page typed to ResetPasswordEmailSentViewModel that passes its view model and device
 * service to the generic base, then loads its XAML layout.
 */
using NORRATEC.Interfaces.Xamarin;
using SolbeLio.ProfileModule.ViewModels;
using SolbeLio.Xamarin.Forms.CoreModule.BaseObjects;

namespace SolbeLio.Xamarin.Forms.ProfileModule.Popups
{
    public partial class ResetPasswordEmailSentPopup : SolbeLioPopup<ResetPasswordEmailSentViewModel>
    {
        public ResetPasswordEmailSentPopup(ResetPasswordEmailSentViewModel viewModel,
                                           IDeviceSpecificServiceXamarin deviceSpecificService)
            : base(viewModel, deviceSpecificService)
        {
            // Runs after the base constructor has received both dependencies.
            InitializeComponent();
        }
    }
}
