using NORRATEC.Mvvm.Interfaces;

namespace NORRATEC.Mvvm.Interfaces.Maui.Abstractions;

/// <summary>
/// A page pushed on the navigation stack, bound to the view model it is created with.
/// </summary>
public abstract class NorratecPage<TViewModel> : ContentPage, INorratecPage<TViewModel>
    where TViewModel : class, IViewModelBase
{
    protected NorratecPage(TViewModel viewModel)
    {
        BindingContext = viewModel;
    }

    public TViewModel ViewModel => (TViewModel)BindingContext;
}
