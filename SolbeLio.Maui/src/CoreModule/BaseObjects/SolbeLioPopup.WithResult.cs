/*
 * Popup base for view models with a typed result. The view model's ClosePopup delegate is wired to
 * the page's close handler, and the back button goes through ClosePopupCommand.
 */
using NORRATEC.Mvvm.Interfaces.Maui.Abstractions;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Interfaces;

namespace SolbeLio.Maui.CoreModule.BaseObjects;

public abstract class SolbeLioPopup<TViewModel, T> : SolbeLioPopupBase<TViewModel, T>
    where TViewModel : NorratecPopupViewModelBase<T>
{
    protected SolbeLioPopup(TViewModel viewModel, IDeviceSpecificService deviceSpecificService)
        : base(viewModel, deviceSpecificService)
    {
    }

    protected override void SetClosePopup()
    {
        ViewModel.ClosePopup = OnPopupViewModelClose;
    }

    protected override bool OnBackButtonPressed()
    {
        if (ShouldBeClosedOnBackButtonPressed)
            ViewModel.ClosePopupCommand.Execute(null);

        // Returning true marks back as handled, so the platform never closes the popup by itself,
        // even when closing on back is off.
        return true;
    }
}
