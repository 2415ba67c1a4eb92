using NORRATEC.Interfaces;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces.Maui.Abstractions;

namespace SolbeLio.Maui.CoreModule.BaseObjects;

/// <summary>
/// Popup base for view models without a result, closing through ClosePopupCommand on back when
/// allowed.
/// </summary>
public abstract class SolbeLioPopup<TViewModel> : SolbeLioPopupBase<TViewModel, object>
    where TViewModel : NorratecPopupViewModelBase
{
    protected SolbeLioPopup(TViewModel viewModel, IDeviceSpecificService deviceSpecificService)
        : base(viewModel, deviceSpecificService)
    {
    }

    protected override void SetClosePopup()
    {
        // The view model's parameterless ClosePopup is adapted to the page's close handler by
        // passing a null result.
        ViewModel.ClosePopup = () => OnPopupViewModelClose(null);
    }

    protected override bool OnBackButtonPressed()
    {
        if (ShouldBeClosedOnBackButtonPressed)
            ViewModel.ClosePopupCommand.Execute(null);

        // Back is always reported handled, so only the command can close the popup.
        return true;
    }
}
