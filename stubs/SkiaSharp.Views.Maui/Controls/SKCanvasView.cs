// Stand-in for SkiaSharp.Views.Maui: a view drawn with SkiaSharp.
using SkiaSharp.Views.Maui;

namespace SkiaSharp.Views.Maui.Controls;

/// <summary>
/// InvalidateSurface, and every new size, paints the view: a raster surface of the view's size in
/// pixels (device-independent size times the display density) is handed to OnPaintSurface, which
/// raises PaintSurface. A view without a size yet is not painted.
/// </summary>
public class SKCanvasView : View
{
    public event EventHandler<SKPaintSurfaceEventArgs>? PaintSurface;

    public void InvalidateSurface()
    {
        if (Width <= 0 || Height <= 0)
        {
            return;
        }

        var density = DeviceDisplay.Current.MainDisplayInfo.Density;
        var info = new SKImageInfo((int)Math.Ceiling(Width * density), (int)Math.Ceiling(Height * density));
        using var surface = SKSurface.Create(info);
        OnPaintSurface(new SKPaintSurfaceEventArgs(surface, info));
    }

    protected virtual void OnPaintSurface(SKPaintSurfaceEventArgs e) => PaintSurface?.Invoke(this, e);

    protected override void OnSizeAllocated(double width, double height)
    {
        base.OnSizeAllocated(width, height);
        InvalidateSurface();
    }
}
