/*
 * Code-behind for a scanner popup pairing TableOrderingScannerViewModel with a
 * TableOrderingScannerResultModel result; it matches SeatOrderingScannerPopup except for the view
 * model type.
 */
using CommunityToolkit.Maui.Core.Extensions;
using NORRATEC.Interfaces;
using Microsoft.Maui.Controls;
using SolbeLio.CoreModule.NavigationModels;
using SolbeLio.HomeModule.ViewModels;
using SolbeLio.Maui.CoreModule.BaseObjects;
using SolbeLio.Maui.HomeModule.Components.TableOrdering;

namespace SolbeLio.Maui.HomeModule.Popups;

public partial class TableOrderingScannerPopup : SolbeLioPopup<TableOrderingScannerViewModel, TableOrderingScannerResultModel>
{
    protected override View BottomElementToApplySafeArea => this.MainGrid;

    public TableOrderingScannerPopup(TableOrderingScannerViewModel viewModel, IDeviceSpecificService deviceSpecificService)
        : base(viewModel, deviceSpecificService)
    {
        // Runs after the base constructor, so MainGrid stays null until this call assigns the
        // XAML-named fields.
        this.InitializeComponent();
    }
}
