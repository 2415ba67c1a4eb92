// Stand-in for Microsoft.Maui.Controls.Maps: the app builder's call that sets the maps up.
namespace Microsoft.Maui.Controls.Hosting;

public static class AppHostBuilderExtensions
{
    /// <summary>
    /// On a phone this adds the native map handler; this machine has no map to hand the view to, so
    /// the Map view stands by itself and the builder is returned as it is.
    /// </summary>
    public static MauiAppBuilder UseMauiMaps(this MauiAppBuilder builder) => builder;
}
