/*
 * Draws a scan-frame overlay on a Skia canvas: a backdrop-coloured mask with a transparent square
 * cut out of its centre, plus brand-coloured corner brackets around that square. IsScanning
 * selects the drawing, and changing it requests a repaint. When IsScanning is false the whole
 * surface is filled with the backdrop instead. All sizes are given in device-independent units and
 * scaled by the main display density each time the surface is painted.
 */
using Microsoft.Maui.Controls;
using SolbeLio.Maui.CoreModule.Toolbox;
using NORRATEC.Mvvm.Maui.Extensions;
using Microsoft.Maui.Devices;
using SkiaSharp;
using SkiaSharp.Views.Maui;
using SkiaSharp.Views.Maui.Controls;
using Colors = SolbeLio.Maui.CoreModule.Toolbox.Colors;
namespace SolbeLio.Maui.HomeModule.Components.TableOrdering
{
    public class ScanOverlay : SKCanvasView
    {
        /// <summary>
        /// Defaults to true, so a new overlay shows the cut-out frame; every change calls
        /// InvalidateSurface so OnPaintSurface runs again with the new value.
        /// </summary>
        public static readonly BindableProperty IsScanningProperty = BindablePropertyExtensions.CreateBindableProperty<ScanOverlay, bool>(view => view.IsScanning, true, propertyChanged: static tuple => tuple.Item1.InvalidateSurface());

        public bool IsScanning
        {
            get => (bool)GetValue(IsScanningProperty);
            set => SetValue(IsScanningProperty, value);
        }

        protected override void OnPaintSurface(SKPaintSurfaceEventArgs e)
        {
            base.OnPaintSurface(e);
            var info = e.Info;
            var canvas = e.Surface.Canvas;
            // Not scanning: a solid backdrop covers everything and no frame or brackets are drawn.
            if (!IsScanning)
            {
                canvas.Clear(Colors.SurfaceBackdrop.ToSKColor());
                return;
            }
            // Clearing to transparent first matters because the even-odd path below never paints
            // the hole, so the hole keeps this transparent value.
            canvas.Clear(SKColors.Transparent);
            DrawScanningOverlay(info, canvas);
        }

        static void DrawScanningOverlay(SKImageInfo info, SKCanvas canvas)
        {
            float density = (float)DeviceDisplay.MainDisplayInfo.Density;
            // Multiplying by density turns units into surface pixels, e.g. density 2 gives a 466
            // px frame, 60 px brackets and a 10 px stroke.
            float frameSize = 233f * density;
            float cornerSize = 30f * density;
            float strokeWidth = 5f * density;

            SKColor borderColor = Colors.BrandPrimary.ToSKColor();

            // Centres the frame: on a 1080x1920 surface with a 466 px frame, frameX = (1080-466)/2
            // = 307 and frameY = (1920-466)/2 = 727.
            float frameX = (info.Width - frameSize) / 2f;
            float frameY = (info.Height - frameSize) / 2f;
            float right = frameX + frameSize;
            float bottom = frameY + frameSize;

            // Fill the surface backdrop while inverting the scan area.
            using var backgroundPaint = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                Color = Colors.SurfaceBackdrop.ToSKColor()
            };

            using var backgroundPath = new SKPath();
            backgroundPath.AddRect(new SKRect(0, 0, info.Width, info.Height));
            backgroundPath.AddRect(new SKRect(frameX, frameY, right, bottom));
            // Under EvenOdd the area inside both rectangles counts as outside the path, so only
            // the region around the frame is filled.
            backgroundPath.FillType = SKPathFillType.EvenOdd;

            canvas.DrawPath(backgroundPath, backgroundPaint);

            // The stroke is centred on the frame edge, so half its width falls inside the
            // transparent square; round caps soften the ends and the point where each bracket's
            // two lines meet.
            using var borderPaint = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                Color = borderColor,
                StrokeWidth = strokeWidth,
                StrokeCap = SKStrokeCap.Round,
                IsAntialias = true
            };

            void DrawRoundedCorner(float x1, float y1, float x2, float y2) =>
                canvas.DrawLine(x1, y1, x2, y2, borderPaint);

            // Each corner gets one horizontal and one vertical line of cornerSize, both starting
            // at the corner point and pointing along the frame edges: top-left, top-right,
            // bottom-left, bottom-right.
            DrawRoundedCorner(frameX, frameY, frameX + cornerSize, frameY);
            DrawRoundedCorner(frameX, frameY, frameX, frameY + cornerSize);

            DrawRoundedCorner(right, frameY, right - cornerSize, frameY);
            DrawRoundedCorner(right, frameY, right, frameY + cornerSize);

            DrawRoundedCorner(frameX, bottom, frameX + cornerSize, bottom);
            DrawRoundedCorner(frameX, bottom, frameX, bottom - cornerSize);

            DrawRoundedCorner(right, bottom, right - cornerSize, bottom);
            DrawRoundedCorner(right, bottom, right, bottom - cornerSize);
        }
    }
}
