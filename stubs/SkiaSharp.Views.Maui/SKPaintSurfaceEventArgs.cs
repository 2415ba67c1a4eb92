// Stand-in for SkiaSharp.Views.Maui: the surface a canvas view is asked to paint.
namespace SkiaSharp.Views.Maui;

public class SKPaintSurfaceEventArgs : EventArgs
{
    public SKPaintSurfaceEventArgs(SKSurface surface, SKImageInfo info)
    {
        Surface = surface;
        Info = info;
    }

    public SKSurface Surface { get; }

    /// <summary>
    /// The surface's size in pixels and its colour format.
    /// </summary>
    public SKImageInfo Info { get; }
}
