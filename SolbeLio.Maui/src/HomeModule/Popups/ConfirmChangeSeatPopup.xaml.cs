using NORRATEC.Interfaces;
using SolbeLio.Maui.CoreModule.BaseObjects;
using SolbeLio.HomeModule.ViewModels;

namespace SolbeLio.Maui.HomeModule.Popups;

/// <summary>
/// A MAUI Popup asking the user to confirm a new seat, bound to the provided ViewModel.
/// </summary>
public partial class ConfirmChangeSeatPopup :
    SolbeLioPopup<ConfirmChangeSeatViewModel, SolbeLio.HomeModule.NavigationModels.ConfirmChangeSeatResultModel>
{
    #region --Data Members--

    /// <summary>
    /// Establishes which element to apply bottom margin for safe zone.
    /// </summary>
    protected override View BottomElementToApplySafeArea => ConfirmButton;

    #endregion

    #region --Constructor--

    /// <summary>
    /// Instantiates a new instance of the <see cref="ConfirmChangeSeatPopup"/>.
    /// </summary>
    public ConfirmChangeSeatPopup(
        ConfirmChangeSeatViewModel viewModel,
        IDeviceSpecificService deviceSpecificService)
        : base(viewModel, deviceSpecificService)
    {
        // InitializeComponent is what assigns the ConfirmButton field from its x:Name, so
        // BottomElementToApplySafeArea returns null until this line runs. Any code that reads it
        // before this point, including the base constructor, gets no element to apply the
        // safe-area margin to.
        InitializeComponent();
    }
    #endregion
}
