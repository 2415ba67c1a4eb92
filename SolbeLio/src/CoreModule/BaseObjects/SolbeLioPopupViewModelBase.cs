/*
 * Two abstract popup view model bases, one untyped and one generic over a result type, each build
 * a ClosePopupCommand in the constructor that calls a virtual handler to close the popup. The
 * generic base closes with default(T) as the result.
 */
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;

namespace SolbeLio.CoreModule.BaseObjects;

public abstract class SolbeLioPopupViewModelBase : NorratecPopupViewModelBase
{
    public ICommand ClosePopupCommand { get; }

    protected SolbeLioPopupViewModelBase(IAppNavigationService navigationService, IPopupService popupService) :
        base(navigationService, popupService)
    {
        this.ClosePopupCommand = new RelayCommand(this.OnClosePopupCommand);
    }

    /// <summary>
    /// Overrides run in place of this handler, so an override that skips the base call leaves the
    /// popup open.
    /// </summary>
    protected virtual void OnClosePopupCommand()
    {
        ClosePopup();
    }
}

public abstract class SolbeLioPopupViewModelBase<T> : NorratecPopupViewModelBase<T>
{
    public ICommand ClosePopupCommand { get; }

    protected SolbeLioPopupViewModelBase(IAppNavigationService navigationService, IPopupService popupService) :
        base(navigationService, popupService)
    {
        ClosePopupCommand = new RelayCommand(this.OnClosePopupCommand);
    }

    protected virtual void OnClosePopupCommand()
    {
        // Closing through the command returns default(T), so callers see the same result as an
        // explicit default.
        ClosePopup(default);
    }
}
