/*
 * Popup that takes a CountrySelectorViewModel and yields a CountrySelectionResultModel, passing
 * the view model and device service to its SolbeLioPopup base.
 */
namespace SolbeLio.Maui.CoreModule.Popups;

using SolbeLio.CoreModule.ViewModels;
using SolbeLio.CoreModule.NavigationModels;
using SolbeLio.Maui.CoreModule.BaseObjects;
using SolbeLio.Maui.CoreModule.Toolbox;

public partial class CountrySelectorPopup : SolbeLioPopup<CountrySelectorViewModel, CountrySelectionResultModel>
{
#pragma warning disable
    /// <summary>
    /// Hands the base class the collection view from the XAML as its bottom element for safe-area
    /// handling.
    /// </summary>
    protected override View? BottomElementToApplySafeArea => this.CountriesCollectionView;
#pragma warning restore

    public CountrySelectorPopup(
        CountrySelectorViewModel viewModel, 
        NORRATEC.Interfaces.IDeviceSpecificService deviceSpecificService)
        : base(viewModel, deviceSpecificService)
    {
        // Builds the XAML-defined elements; CountriesCollectionView stays null until this runs.
        this.InitializeComponent();
    }
}
