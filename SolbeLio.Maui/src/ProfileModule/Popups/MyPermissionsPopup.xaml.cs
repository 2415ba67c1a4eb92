/*
 * Shows the permissions view model in a popup, handing its header and main grid to the base popup
 * for top and bottom safe-area handling.
 */
using NORRATEC.Interfaces;

namespace SolbeLio.Maui.ProfileModule.Popups;

using SolbeLio.Maui.CoreModule.BaseObjects;

using SolbeLio.ProfileModule.ViewModels;

using Microsoft.Maui.Controls;

public partial class MyPermissionsPopup : SolbeLioPopup<MyPermissionViewModel>
{
    protected override View TopElementToApplySafeArea => HeaderView;
    protected override View BottomElementToApplySafeArea => MainGrid;
    
    public MyPermissionsPopup(MyPermissionViewModel viewModel, IDeviceSpecificService deviceSpecificService) : base(viewModel, deviceSpecificService)
    {
        // Builds the XAML elements, so HeaderView and MainGrid stay null until this runs.
        InitializeComponent();
    }
}
