// Stand-in for the phone's start of each brand: the brand's own MauiProgram, with what the phone adds to it.
namespace PhoneHost;

public sealed class SelmeTraOnPhone : SelmeTra.Maui.MauiProgram
{
    protected override MauiAppBuilder ConfigureAppBuilder(MauiAppBuilder builder) => PhoneApp.ConfigureAppBuilder(base.ConfigureAppBuilder(builder));

    protected override MauiApp ConfigureApp(MauiApp app) => PhoneApp.ConfigureApp(base.ConfigureApp(app));
}

public sealed class LorbeBexOnPhone : LorbeBex.Maui.MauiProgram
{
    protected override MauiAppBuilder ConfigureAppBuilder(MauiAppBuilder builder) => PhoneApp.ConfigureAppBuilder(base.ConfigureAppBuilder(builder));

    protected override MauiApp ConfigureApp(MauiApp app) => PhoneApp.ConfigureApp(base.ConfigureApp(app));
}
