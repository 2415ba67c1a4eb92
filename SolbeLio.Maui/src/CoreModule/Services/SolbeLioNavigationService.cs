/*
 * Implements IAppNavigationService over shell navigation. Route-based navigation, going back and
 * stack clearing forward directly to the injected IShellNavigationService and return its results.
 * Both NavigateByPageAsync overloads throw NotImplementedException with a fixed message that says
 * the default navigation is not used.
 */
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Maui;

namespace SolbeLio.Maui.CoreModule.Services;

public class SolbeLioNavigationService : IAppNavigationService
{
    private const string DefaultNavigationNotUsedExceptionMessage = "Default Xamarin navigation is not used in SolbeLio App";
    /// <summary>
    /// The only state is this shell service, injected once and shared by every forwarding call.
    /// </summary>
    private readonly IShellNavigationService _shellNavigationService;

    public SolbeLioNavigationService(IShellNavigationService shellNavigationService)
    {
        _shellNavigationService = shellNavigationService;
    }

    /// <summary>
    /// The initialization parameter and optional custom route pass through unchanged; the generic
    /// constraint makes the target view model accept a TParam.
    /// </summary>
    public async Task NavigateToAsync<TViewModel, TParam>(TParam? initializeParameter = default, string? customRoute = null) where TViewModel : class, IShellViewModelBase, IInitializeWith<TParam>
    {
        await _shellNavigationService.NavigateToAsync<TViewModel, TParam>(initializeParameter, customRoute);
    }

    public async Task NavigateToAsync<TViewModel>(string? customRoute = null) where TViewModel : class, IShellViewModelBase
    {
        await _shellNavigationService.NavigateToAsync<TViewModel>(customRoute);
    }

    public async Task NavigateToAndClearAsync<TViewModel>(string? customRoute = null) where TViewModel : class, IShellViewModelBase
    {
        await _shellNavigationService.NavigateToAndClearAsync<TViewModel>(customRoute);
    }

    public async Task GoBackAsync(string customRoute)
    {
        await _shellNavigationService.GoBackAsync(customRoute);
    }

    /// <summary>
    /// The parameterless overload passes a null route, so how it goes back is decided by the shell
    /// service.
    /// </summary>
    public async Task GoBackAsync()
    {
        await _shellNavigationService.GoBackAsync(null);
    }

    public Task NavigateByPageAsync<TViewModel>() where TViewModel : class, IViewModelBase
    {
        throw new NotImplementedException(DefaultNavigationNotUsedExceptionMessage);
    }

    public Task NavigateByPageAsync<TViewModel, TParam>(TParam? initializeParameter = default) where TViewModel : class, IViewModelBase, IInitializeWith<TParam>
    {
        throw new NotImplementedException(DefaultNavigationNotUsedExceptionMessage);
    }

    public Task ClearStackAsync()
    {
        // The shell task is returned directly instead of awaited, so exceptions surface when the
        // caller awaits it.
        return _shellNavigationService.ClearStackAsync();
    }
}
