/*
 * Gives static helper classes one shared provider that can only be set once, plus a Get helper
 * that chooses between a direct factory, that provider and a fallback. Setting the provider again
 * to the same instance does nothing, but setting a different one throws.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.Extensions.DependencyInjection;
using MITAREL.Agnostics.Abstractions.Extensions;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.DependencyInjection.Abstractions.Interfaces;

namespace MITAREL.DependencyInjection.Abstractions.Basics;

public abstract class StaticsBase : IMitarelInitializable
{
    private static IMitarelServiceProvider _serviceProvider;
    public static IMitarelServiceProvider ServiceProvider 
    { 
        get => _serviceProvider; 
        set
        {
            // Checking by reference lets repeated setup with the same provider pass quietly while
            // still rejecting a replacement.
            if (_serviceProvider != null)
            {
                if(!ReferenceEquals(_serviceProvider, value))
                    throw new InvalidOperationException("ServiceProvider is already set");
                
                return;
            }

            _serviceProvider = value;
        }
    }

    /// <summary>
    /// Internal Initialization just incase you need to set anything up before any usage.
    /// <para>Unlike ServiceProvider, this can be set multiple times</para>
    /// </summary>
    private bool HasBeenInitialized { set; get; }
    
    public virtual void Initialize()
    {
        HasBeenInitialized = true;
    }

    protected static T Get<T>(Func<T> nonServiceProviderAction, Func<T> fallbackAction = null, [CallerMemberName] string callerMemberName = null) where T : class
    {
        try
        {
            // The fallback is taken up front only when there is neither a factory nor a provider,
            // so GetInstance is not called on a null provider.
            if (fallbackAction != null && nonServiceProviderAction == null && ServiceProvider == null)
                return fallbackAction.Invoke().Guard(callerMemberName);
            
            // When a factory is given, the provider is never consulted.
            return nonServiceProviderAction != null ? nonServiceProviderAction.Invoke().Guard(callerMemberName) 
                : ServiceProvider.GetInstance<T>().Guard(callerMemberName);
        }
        catch when (fallbackAction != null)
        {
            // Any exception raised in the try block leads here if a fallback exists; without a
            // fallback it propagates to the caller.
            return fallbackAction.Invoke().Guard(callerMemberName);
        }
    }
}
