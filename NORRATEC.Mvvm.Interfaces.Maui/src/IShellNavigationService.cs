using NORRATEC.Mvvm.Interfaces;

namespace NORRATEC.Mvvm.Interfaces.Maui;

/// <summary>
/// Navigation inside the app's shell: pages are found by their view model type through the page
/// resolver and reached by their registered routes.
/// </summary>
public interface IShellNavigationService
{
    /// <summary>
    /// Sets the shell as the application's main page; it can be done only once.
    /// </summary>
    void InitializeNavigation<TPage>(TPage page)
        where TPage : Page, new();

    Task NavigateToAsync<TViewModel, TParam>(TParam initializeParameter, string? customRoute = null)
        where TViewModel : class, IShellViewModelBase, IInitializeWith<TParam>;

    Task NavigateToAsync<TViewModel>(string? customRoute = null)
        where TViewModel : class, IShellViewModelBase;

    /// <summary>
    /// Navigates, then disposes the page that was shown before.
    /// </summary>
    Task NavigateToAndClearAsync<TViewModel>(string? customRoute = null)
        where TViewModel : class, IShellViewModelBase;

    Task GoBackAsync(string? customRoute = null);

    /// <summary>
    /// Removes every page above the root one.
    /// </summary>
    Task ClearStackAsync();
}
