/*
 * Maps view model types to the pages, shell page types and popup wrappers that display them, using
 * three dictionaries keyed by the view model's Type. Every lookup goes through the shared Resolve
 * helper, which throws a plain Exception naming the view model when no mapping exists.
 */
using System;
using System.Collections.Generic;
using NORRATEC.DependencyInjection.Abstractions;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Xamarin;
using NORRATEC.Mvvm.Interfaces.Xamarin.Abstractions;
using NORRATEC.Mvvm.Interfaces.Xamarin.Models;
using Xamarin.Forms;

namespace NORRATEC.Services.Xamarin
{
    public class PageResolver : IPageResolver
    {
        /// <summary>
        /// Stores factories rather than pages, so ResolvePage invokes the factory on every call.
        /// </summary>
        private readonly Dictionary<Type, Func<Page>> _registeredPageMappings;
        private readonly Dictionary<Type, PopupFactoryWrapper> _registeredPopupMappings;
        private readonly Dictionary<Type, Type> _registeredShellPageMappings;
        private readonly INorratecServiceProvider _norratecServiceProvider;

        public PageResolver(INorratecServiceProvider norratecServiceProvider)
        {
            _norratecServiceProvider = norratecServiceProvider;
            _registeredPageMappings = new Dictionary<Type, Func<Page>>();
            _registeredPopupMappings = new Dictionary<Type, PopupFactoryWrapper>();
            _registeredShellPageMappings = new Dictionary<Type, Type>();
        }

        public void RegisterShellPageMapping<TPage, TViewModel>()
            where TPage : Page
            where TViewModel : class, IShellViewModelBase
        {
            // Dictionary.Add throws ArgumentException if the view model type is already mapped, so
            // each view model can map to only one shell page.
            _registeredShellPageMappings.Add(typeof(TViewModel), typeof(TPage));
        }

        public Page ResolvePage<TViewModel>()
            where TViewModel : class, IViewModelBase
        {
            // The factory is invoked right after the lookup, so an unregistered view model throws
            // before any page is built.
            return Resolve<TViewModel, Func<Page>>(_registeredPageMappings)();
        }

        public Type ResolveShellPageType<TViewModel>()
            where TViewModel : class, IShellViewModelBase
        {
            return Resolve<TViewModel, Type>(_registeredShellPageMappings);
        }

        public PopupFactoryWrapper GetPopupWrapper<TViewModel>()
            where TViewModel : class, IViewModelBase
        {
            return Resolve<TViewModel, PopupFactoryWrapper>(_registeredPopupMappings);
        }

        public static TValue Resolve<TViewModel, TValue>(Dictionary<Type, TValue> mappings)
            where TValue : class
            where TViewModel : class
        {
            // Example: an unregistered LoginViewModel in namespace App produces "Map for
            // App.LoginViewModel was not registered".
            var exceptionText = $"Map for {typeof(TViewModel).FullName} was not registered";
            if (!mappings.TryGetValue(typeof(TViewModel), out TValue value))
            {
                throw new Exception(exceptionText);
            }

            return value;
        }
    }
}
