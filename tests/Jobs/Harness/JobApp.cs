using System.Reflection;
using PhoneHost;

namespace Tests.Jobs.Harness;

/// <summary>
/// One brand app for a test class (IClassFixture): a fresh API stand-in and the brand's MauiProgram,
/// as the phone stand-in starts it, on a phone with fresh data pointed at that stand-in.
/// </summary>
public abstract class JobApp : IAsyncLifetime
{
    public ApiStandIn Api { get; private set; } = null!;

    public JobPhone Phone { get; private set; } = null!;

    protected abstract Assembly AppAssembly { get; }

    protected abstract MauiApp CreateMauiApp();

    /// <summary>Changes (JSON) laid over the API stand-in's seed for this app, none by default.</summary>
    protected virtual string? SeedChanges => null;

    /// <summary>Added to the API stand-in's command line (e.g. --seed with the class's own data).</summary>
    protected virtual string[] ApiArguments => [];

    public async Task InitializeAsync()
    {
        Api = await ApiStandIn.StartAsync(SeedChanges, ApiArguments);
        Phone = await JobPhone.StartAsync(CreateMauiApp, AppAssembly, Api.AppUrl);
        Phone.ApiOutput = () => Api.Output;
    }

    /// <summary>
    /// From the app's first start to its home page: the introduction pages (shown on a first start)
    /// are closed with their cross.
    /// </summary>
    public async Task ToHomeAsync()
    {
        if (!(await Phone.WaitUntil("the introduction or the home page", screen => screen.Contains("light_cross") || screen.Contains("== HomePage =="))).Contains("== HomePage =="))
        {
            await Phone.Tap("light_cross");
        }

        await Phone.WaitFor("== HomePage ==");
    }

    public Task DisposeAsync()
    {
        Phone?.Dispose();
        Api?.Dispose();
        return Task.CompletedTask;
    }
}

public sealed class SelmeTraApp : JobApp
{
    protected override Assembly AppAssembly => typeof(global::SelmeTra.Maui.MauiProgram).Assembly;

    protected override MauiApp CreateMauiApp() => new SelmeTraOnPhone().CreateMauiApp();
}

public sealed class LorbeBexApp : JobApp
{
    protected override Assembly AppAssembly => typeof(global::LorbeBex.Maui.MauiProgram).Assembly;

    protected override MauiApp CreateMauiApp() => new LorbeBexOnPhone().CreateMauiApp();
}
