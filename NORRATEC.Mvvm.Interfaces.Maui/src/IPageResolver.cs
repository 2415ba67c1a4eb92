using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Maui.Abstractions;
using NORRATEC.Mvvm.Interfaces.Maui.Models;

namespace NORRATEC.Mvvm.Interfaces.Maui;

/// <summary>
/// Maps view model types to the pages and popups that show them.
/// </summary>
public interface IPageResolver
{
    void RegisterShellPageMapping<TPage, TViewModel>()
        where TPage : Page
        where TViewModel : class, IShellViewModelBase;

    void RegisterPopupMapping<TPopup, TViewModel>()
        where TPopup : NorratecPopupPageBase
        where TViewModel : class, IViewModelBase;

    /// <summary>
    /// Creates a new page for the view model type on each call.
    /// </summary>
    Page ResolvePage<TViewModel>()
        where TViewModel : class, IViewModelBase;

    Type ResolveShellPageType<TViewModel>()
        where TViewModel : class, IShellViewModelBase;

    PopupFactoryWrapper GetPopupWrapper<TViewModel>()
        where TViewModel : class, IViewModelBase;
}
