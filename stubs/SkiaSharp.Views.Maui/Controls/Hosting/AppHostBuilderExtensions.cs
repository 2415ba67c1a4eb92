// Stand-in for SkiaSharp.Views.Maui: the builder hook of the SkiaSharp views.
namespace SkiaSharp.Views.Maui.Controls.Hosting;

public static class AppHostBuilderExtensions
{
    /// <summary>
    /// The real package registers the platform handlers of its views here. The stand-in views
    /// paint without a handler, so the builder is handed back as it is.
    /// </summary>
    public static MauiAppBuilder UseSkiaSharp(this MauiAppBuilder builder) => builder;
}
