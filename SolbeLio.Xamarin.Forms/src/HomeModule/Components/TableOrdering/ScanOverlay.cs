/*
 * Draws a scanner overlay with SkiaSharp. While IsScanning is true it paints an opaque backdrop
 * over the whole surface except a centred rounded square outlined in the brand colour; otherwise
 * it paints the backdrop alone. Reticle sizes are in device-independent units and are multiplied
 * by the display density, because the canvas is measured in pixels.
 */
using NORRATEC.Mvvm.Xamarin.Extensions;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;
using SolbeLio.Xamarin.Forms.HomeModule.Components.TableOrdering;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.HomeModule.Components.TableOrdering
{
    public class ScanOverlay : SKCanvasView
    {
        private const float centralReticleSize = 233f;
        private const float centralReticleRadius = 10f;
        private const float centralReticleBorderThickness = 3f;

        /// <summary>
        /// Default true; any change invalidates the surface so OnPaintSurface redraws in the new
        /// mode.
        /// </summary>
        public static readonly BindableProperty IsScanningProperty = BindablePropertyExtensions.CreateBindableProperty((ScanOverlay view) => view.IsScanning, true, BindingMode.OneWay, propertyChanged: tuple =>
        {
            tuple.Item1.InvalidateSurface();
        });

        public bool IsScanning
        {
            get => (bool)GetValue(IsScanningProperty);
            set => SetValue(IsScanningProperty, value);
        }

        protected override void OnPaintSurface(SKPaintSurfaceEventArgs e)
        {
            base.OnPaintSurface(e);

            SKImageInfo info = e.Info;
            SKSurface surface = e.Surface;
            SKCanvas canvas = surface.Canvas;

            if (!IsScanning)
            {
                canvas.Clear(Colors.SurfaceBackdrop.ToSKColor());
                return;
            }

            // clear the surface
            canvas.Clear(SKColors.Transparent);

            // The transparent clear beforehand lets the cut-out show whatever lies beneath this
            // view.
            DrawScanningOverlay(info, canvas);
        }

        private static void DrawScanningOverlay(SKImageInfo info, SKCanvas canvas)
        {
            float density = (float)DeviceDisplay.MainDisplayInfo.Density;

            // Stroke
            using var strokePaint = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                Color = Colors.BrandPrimary.ToSKColor(),
                StrokeWidth = centralReticleBorderThickness * density,
            };

            // Centered rect
            float x = (info.Width - centralReticleSize * density) / 2f;
            // Example: density 3 on a 1080 x 1920 surface gives a 699-pixel square at x 190.5, y
            // 610.5, with corner radius 30 and stroke width 9.
            float y = (info.Height - centralReticleSize * density) / 2f;
            float xw = x + centralReticleSize * density;
            float yh = y + centralReticleSize * density;

            using var bgPath = new SKPath();
            bgPath.AddRoundRect(new SKRect(x, y, xw, yh), centralReticleRadius * density, centralReticleRadius * density);

            // Draw the transparent hole with stroke
            canvas.DrawPath(bgPath, strokePaint);

            // Clip out the inside of the round rect
            canvas.ClipPath(bgPath, SKClipOperation.Difference, false);

            // The path is cleared and reused for the whole-surface rectangle.
            bgPath.Reset();
            bgPath.AddRect(new SKRect(0, 0, info.Width, info.Height), SKPathDirection.Clockwise);

            // Keep the clip within the whole surface, leaving the round rect cut out
            canvas.ClipPath(bgPath, SKClipOperation.Intersect, false);

            // DrawPaint fills the entire current clip, which is everything outside the rounded
            // square.
            using var bgPaint = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                Color = Colors.SurfaceBackdrop.ToSKColor()
            };

            // Draw the background with the hole
            canvas.DrawPaint(bgPaint);

        }
    }
}
