/*
 * Result-less variant of the swipe-to-dismiss popup. The view model's ClosePopup closes the page
 * with a null result. Back presses go through ClosePopupCommand when allowed and are always marked
 * handled.
 */
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Interfaces;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Maui.Abstractions;

namespace SolbeLio.Maui.CoreModule.BaseObjects;

public abstract class SolbeLioSwipeToDismissPopupPage<TViewModel>
    : SolbeLioSwipeToDismissPopupBase<TViewModel, object>
    where TViewModel : NorratecPopupViewModelBase, INorratecPopupViewModel
{
    protected SolbeLioSwipeToDismissPopupPage(TViewModel viewModel, IDeviceSpecificService deviceSpecificService)
        : base(viewModel, deviceSpecificService)
    {
    }

    /// <summary>
    /// Adapts the parameterless ClosePopup to the page's close handler.
    /// </summary>
    protected override void SetClosePopup() => ViewModel.ClosePopup = () => OnPopupViewModelClose(null);

    protected override bool OnBackButtonPressed()
    {
        if (ShouldBeClosedOnBackButtonPressed)
            ViewModel.ClosePopupCommand.Execute(null);
        return true;
    }
}
