// Stand-in for Syncfusion.Maui.Core: the builder hook of the Syncfusion controls.
namespace Syncfusion.Maui.Core.Hosting;

public static class AppHostBuilderExtensions
{
    /// <summary>
    /// The real package registers the platform handlers of its controls here. The stand-in
    /// controls are built from MAUI views and need none, so the builder is handed back as it is.
    /// </summary>
    public static MauiAppBuilder ConfigureSyncfusionCore(this MauiAppBuilder builder) => builder;
}
