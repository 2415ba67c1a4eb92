/*
 * Code-behind for a scanner popup whose SeatOrderingScannerViewModel yields a
 * TableOrderingScannerResultModel, the same result type TableOrderingScannerPopup uses.
 */
using NORRATEC.Interfaces;
using Microsoft.Maui.Controls;
using SolbeLio.CoreModule.NavigationModels;
using SolbeLio.HomeModule.ViewModels;
using SolbeLio.Maui.CoreModule.BaseObjects;

namespace SolbeLio.Maui.HomeModule.Popups;

public partial class SeatOrderingScannerPopup : SolbeLioPopup<SeatOrderingScannerViewModel, TableOrderingScannerResultModel>
{
    /// <summary>
    /// The whole MainGrid, not a single button, is handed to the base as the bottom element.
    /// </summary>
    protected override View BottomElementToApplySafeArea => this.MainGrid;

    public SeatOrderingScannerPopup(SeatOrderingScannerViewModel viewModel, IDeviceSpecificService deviceSpecificService)
        : base(viewModel, deviceSpecificService)
    {
        this.InitializeComponent();
    }
}
