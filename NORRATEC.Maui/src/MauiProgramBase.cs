using MITAREL.DependencyInjection.Abstractions;
using MITAREL.DependencyInjection.Abstractions.Interfaces;
using StrongInject;

namespace NORRATEC.Maui;

/// <summary>
/// Builds the app: the StrongInject container <typeparamref name="TContainer"/> holds the services
/// (and hands those Microsoft DI needs to the builder's service collection), and
/// <typeparamref name="TApp"/> is the application MAUI shows.
/// </summary>
public abstract class MauiProgramBase<TApp, TContainer>
    where TApp : Application
    where TContainer : class, IDisposable, IContainer<IMitarelServiceContainer>, new()
{
    /// <summary>
    /// The platform calls it once at start.
    /// </summary>
    public MauiApp CreateMauiApp()
    {
        var builder = ConfigureAppBuilder(MauiApp.CreateBuilder());

        return ConfigureApp(builder.Build());
    }

    /// <summary>
    /// Derived programs add their own setup (fonts, handlers, more services) after the base's.
    /// </summary>
    protected virtual MauiAppBuilder ConfigureAppBuilder(MauiAppBuilder builder)
    {
        builder.UseMauiApp<TApp>();

        // The container's configurators register its services in the builder's collection, where
        // MAUI finds the application's dependencies.
        MitarelServiceProvider.Initialize<TContainer>(builder.Services);

        return builder;
    }

    /// <summary>
    /// Runs on the built app before the platform creates the application.
    /// </summary>
    protected virtual MauiApp ConfigureApp(MauiApp app)
    {
        return app;
    }
}
