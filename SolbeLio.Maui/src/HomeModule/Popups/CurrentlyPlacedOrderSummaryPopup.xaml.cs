using NORRATEC.Interfaces;

using SolbeLio.Maui.CoreModule.BaseObjects;
using SolbeLio.HomeModule.ViewModels;

namespace SolbeLio.Maui.HomeModule.Popups;

/// <summary>
/// A MAUI Popup summarising the currently placed order, bound to the provided ViewModel.
/// </summary>
public partial class CurrentlyPlacedOrderSummaryPopup : SolbeLioPopup<CurrentlyPlacedOrderSummaryViewModel>
{
    #region --Data Members--

    /// <summary>
    /// Establishes which element to apply bottom margin for safe zone.
    /// </summary>
    protected override View BottomElementToApplySafeArea => ContentBorderView;

    #endregion

    #region --Constructor--

    /// <summary>
    /// Instantiates a new instance of the <see cref="CurrentlyPlacedOrderSummaryPopup"/>.
    /// </summary>
    public CurrentlyPlacedOrderSummaryPopup(
        CurrentlyPlacedOrderSummaryViewModel viewModel,
        IDeviceSpecificService deviceSpecificService)
        : base(viewModel, deviceSpecificService)
    {
        // ContentBorderView is assigned here from its x:Name, so BottomElementToApplySafeArea is
        // null before this call. The XAML also declares InvertedBoolConverter in Resources ahead
        // of the OrderTrackerView that looks it up, because StaticResource resolves while the XAML
        // is loaded.
        InitializeComponent();
    }
    #endregion
}
