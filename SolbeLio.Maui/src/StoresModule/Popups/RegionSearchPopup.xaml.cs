/*
 * Declares a popup whose generic base pairs a RegionSearchViewModel with a
 * RegionSearchResultModel, adding only XAML setup.
 */
using SolbeLio.Maui.CoreModule.BaseObjects;
using SolbeLio.StoresModule.ViewModels;
using SolbeLio.StoresModule.NavigationModels;
using NORRATEC.Interfaces;

namespace SolbeLio.Maui.StoresModule.Popups;

public partial class RegionSearchPopup : SolbeLioPopup<RegionSearchViewModel, RegionSearchResultModel>
{
    public RegionSearchPopup(RegionSearchViewModel viewModel, IDeviceSpecificService deviceSpecificService)
        : base(viewModel, deviceSpecificService)
    {
        // Builds the controls declared in the matching XAML file, after the base constructor has
        // already received the view model and device service.
        InitializeComponent();
    }
}
