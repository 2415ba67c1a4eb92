/*
 * Registers page types under routes and looks up a route by page type.
 */
using System;

namespace NORRATEC.Mvvm.Interfaces
{
    public interface IRouteService
    {
        void RegisterRoute<TPage>(string route = null, bool registerShellRoute = false)
            where TPage : INorratecShellPage<IShellViewModelBase>;

        string GetRoute(Type pageType);
    }
}
