/*
 * Typed-output variant of the swipe-to-dismiss popup. Back presses run the view model's
 * ClosePopupCommand when closing on back is allowed. They are always reported as handled, so the
 * platform never closes the page on its own.
 */
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Interfaces;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Maui.Abstractions;

namespace SolbeLio.Maui.CoreModule.BaseObjects;

public abstract class SolbeLioSwipeToDismissPopupPage<TViewModel, TOutput>
    : SolbeLioSwipeToDismissPopupBase<TViewModel, TOutput>
    where TViewModel : NorratecPopupViewModelBase<TOutput>, INorratecPopupViewModel<TOutput>
{
    protected SolbeLioSwipeToDismissPopupPage(TViewModel viewModel, IDeviceSpecificService deviceSpecificService)
        : base(viewModel, deviceSpecificService)
    {
    }

    protected override bool OnBackButtonPressed()
    {
        if (ShouldBeClosedOnBackButtonPressed)
            ViewModel.ClosePopupCommand.Execute(null);
        return true;
    }
}
