// Stand-in for CommunityToolkit.Maui: the builder hook that turns the toolkit on.
namespace CommunityToolkit.Maui;

public static class AppBuilderExtensions
{
    /// <summary>
    /// The real toolkit registers platform handlers and services here. The stand-in's converters,
    /// behaviors and views need no handler or service, so the builder is handed back as it is.
    /// </summary>
    public static MauiAppBuilder UseMauiCommunityToolkit(this MauiAppBuilder builder) => builder;
}
