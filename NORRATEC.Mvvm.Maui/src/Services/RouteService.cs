using System.Collections.Concurrent;
using NORRATEC.Mvvm.Interfaces;

namespace NORRATEC.Mvvm.Maui.Services;

/// <summary>
/// The shell routes of the pages: shell navigation asks it for the route of a page type.
/// </summary>
public class RouteService : IRouteService
{
    private readonly ConcurrentDictionary<Type, string> _routes = new();

    /// <summary>
    /// Without a route the page's type name is its route. An absolute route ("//Page") names a page
    /// the shell already holds; registerShellRoute also registers the route with the shell, for
    /// pages pushed on top.
    /// </summary>
    public void RegisterRoute<TPage>(string? route = null, bool registerShellRoute = false)
        where TPage : INorratecShellPage<IShellViewModelBase>
    {
        route ??= typeof(TPage).Name;
        _routes[typeof(TPage)] = route;

        if (registerShellRoute)
        {
            Routing.RegisterRoute(route, typeof(TPage));
        }
    }

    /// <summary>
    /// Null when the page type has no route.
    /// </summary>
    public string GetRoute(Type pageType) => _routes.GetValueOrDefault(pageType)!;
}
