/*
 * Code-behind for a popup bound to AccountSettingsViewModel that passes its view model and device
 * service to the generic popup base and names the XAML elements that get top and bottom safe-area
 * handling.
 */
using System.CodeDom.Compiler;
using SolbeLio.Maui.ProfileModule.Components;
using Microsoft.Maui.Controls.Xaml;
using SolbeLio.Maui.CoreModule.BaseObjects;
using SolbeLio.ProfileModule.ViewModels;
using NORRATEC.Interfaces;
using ApiService.Core.Authentication.Enums;

namespace SolbeLio.Maui.ProfileModule.Popups;

public partial class AccountSettingsPopup : SolbeLioPopup<AccountSettingsViewModel>
{
    protected override View TopElementToApplySafeArea => HeaderView;

    protected override View BottomElementToApplySafeArea => MainGrid;

    public AccountSettingsPopup(AccountSettingsViewModel viewModel, IDeviceSpecificService deviceSpecificService) : base(viewModel, deviceSpecificService)
    {
        // Builds the XAML tree and assigns the HeaderView and MainGrid fields used by the
        // overrides.
        InitializeComponent();
    }
}
