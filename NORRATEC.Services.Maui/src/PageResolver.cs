/*
 * Keeps three lookups keyed by view model type: page factories, popup factory wrappers that build
 * popups through the service container, and shell page types. Registration adds entries, and every
 * resolve method goes through one shared helper that throws when a view model has no mapping.
 */
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Maui;
using NORRATEC.Mvvm.Interfaces.Maui.Abstractions;
using NORRATEC.Mvvm.Interfaces.Maui.Models;
using Microsoft.Maui.Controls;
using MITAREL.DependencyInjection.Abstractions.Interfaces;

namespace NORRATEC.Services.Maui;

public class PageResolver : IPageResolver
{
    private readonly IMitarelServiceContainer _mitarelServiceContainer;
    /// <summary>
    /// Each value is a factory, so ResolvePage returns whatever page the factory builds on that
    /// particular call.
    /// </summary>
    private readonly Dictionary<Type, Func<Page>> _registeredPageMappings;
    private readonly Dictionary<Type, PopupFactoryWrapper> _registeredPopupMappings;
    private readonly Dictionary<Type, Type> _registeredShellPageMappings;

    public PageResolver(IMitarelServiceContainer mitarelServiceContainer)
    {
        _mitarelServiceContainer = mitarelServiceContainer;
        _registeredPageMappings = new Dictionary<Type, Func<Page>>();
        _registeredPopupMappings = new Dictionary<Type, PopupFactoryWrapper>();
        _registeredShellPageMappings = new Dictionary<Type, Type>();
    }

    public void RegisterShellPageMapping<TPage, TViewModel>()
        where TPage : Page
        where TViewModel : class, IShellViewModelBase
    {
        // Dictionary.Add throws on a second registration for the same view model type, so each
        // shell view model maps to exactly one page type.
        _registeredShellPageMappings.Add(typeof(TViewModel), typeof(TPage));
    }

    public void RegisterPopupMapping<TPopup, TViewModel>()
        where TPopup : NorratecPopupPageBase
        where TViewModel : class, IViewModelBase
    {
        // Popups are built by the service container, which supplies their view model and services;
        // each CreatePopup call resolves a new one. Add throws on a second mapping of the view model.
        _registeredPopupMappings.Add(typeof(TViewModel),
            new PopupFactoryWrapper(typeof(TPopup), () => _mitarelServiceContainer.ResolveService<TPopup>()));
    }

    public Page ResolvePage<TViewModel>() where TViewModel : class, IViewModelBase
    {
        var resolvedPage = Resolve<TViewModel, Func<Page>>(_registeredPageMappings);
        // The factory runs on every resolve, so each navigation to the same view model gets its
        // own call of the factory.
        return resolvedPage();
    }

    public Type ResolveShellPageType<TViewModel>() where TViewModel : class, IShellViewModelBase
    {
        return Resolve<TViewModel, Type>(_registeredShellPageMappings);
    }

    public PopupFactoryWrapper GetPopupWrapper<TViewModel>() where TViewModel : class, IViewModelBase
    {
        var popupFactoryWrapper = Resolve<TViewModel, PopupFactoryWrapper>(_registeredPopupMappings);

        return popupFactoryWrapper;
    }

    public static TValue Resolve<TViewModel, TValue>(Dictionary<Type, TValue> mappings)
        where TViewModel : class
        where TValue : class
    {
        var mapNotRegisteredExceptionMessage = $"Map for {typeof(TViewModel).FullName} was not registered";

        // The lookup uses the exact generic type argument, so a mapping registered for a base view
        // model type is not found for a derived one.
        if (!mappings.TryGetValue(typeof(TViewModel), out var popupFactoryWrapper))
        {
            throw new Exception(mapNotRegisteredExceptionMessage);
        }

        return popupFactoryWrapper;
    }
}
