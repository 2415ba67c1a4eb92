/*
 * Code-behind for a popup that shows an ArrivalInfoDetailScannerViewModel and produces an
 * ArrivalInfoDetailScannerResultModel. It only builds the XAML content and hands HeaderView to the
 * base class as its top safe-area element.
 */
using NORRATEC.Interfaces;
using NORRATEC.Mvvm.BaseObjects;
using SolbeLio.CoreModule.Enums;
using SolbeLio.Maui.CoreModule.BaseObjects;
using SolbeLio.HomeModule.NavigationModels;
using SolbeLio.HomeModule.ViewModels;

namespace SolbeLio.Maui.HomeModule.Popups;

public partial class ArrivalInfoDetailScannerPopup
    : SolbeLioPopup<ArrivalInfoDetailScannerViewModel, ArrivalInfoDetailScannerResultModel>
{
    /// <summary>
    /// HeaderView is created by the XAML loader in InitializeComponent, so this getter returns null
    /// if the base reads it before the constructor body runs.
    /// </summary>
    protected override View TopElementToApplySafeArea => HeaderView;

    public ArrivalInfoDetailScannerPopup(
        ArrivalInfoDetailScannerViewModel viewModel,
        IDeviceSpecificService deviceSpecificService)
        : base(viewModel, deviceSpecificService)
    {
        InitializeComponent();
    }
}
