/*
 * Code-behind for a popup typed to RegistrationSuccessfulViewModel: the constructor passes the
 * view model and device service to the generic popup base, then loads the build-time-compiled XAML
 * layout.
 */
using CommunityToolkit.Maui.Views;
using SolbeLio.Maui.CoreModule.BaseObjects;
using SolbeLio.ProfileModule.ViewModels;
using NORRATEC.Interfaces;
using Microsoft.Maui.Controls.Xaml;

namespace SolbeLio.Maui.ProfileModule.Popups;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class RegistrationSuccessfulPopup : SolbeLioPopup<RegistrationSuccessfulViewModel>
{
    public RegistrationSuccessfulPopup(RegistrationSuccessfulViewModel viewModel, IDeviceSpecificService deviceSpecificService) : base(viewModel, deviceSpecificService)
    {
        // Builds the controls declared in the paired XAML, after the base constructor has already
        // received both arguments.
        InitializeComponent();
    }
}
