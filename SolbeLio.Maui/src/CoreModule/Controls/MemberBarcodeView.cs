using NORRATEC.Mvvm.Maui.Extensions;
using SolbeLio.CoreModule.Enums;
using ZXing;
using ZXing.Common;

namespace SolbeLio.Maui.CoreModule.Controls;

/// <summary>
/// Draws the member's card number as a CODE 39 barcode, or as a QR code when BarcodeFormat says so,
/// scaled to the view's size.
/// </summary>
public class MemberBarcodeView : GraphicsView, IDrawable
{
    public static readonly BindableProperty BarcodeFormatProperty = BindablePropertyExtensions.CreateBindableProperty<MemberBarcodeView, MemberBarcodeFormat>(
        view => view.BarcodeFormat,
        propertyChanged: tuple => tuple.View.UpdateMatrix());

    public static readonly BindableProperty ValueProperty = BindablePropertyExtensions.CreateBindableProperty<MemberBarcodeView, string?>(
        view => view.Value,
        propertyChanged: tuple => tuple.View.UpdateMatrix());

    private BitMatrix? _matrix;

    public MemberBarcodeFormat BarcodeFormat
    {
        get => (MemberBarcodeFormat)GetValue(BarcodeFormatProperty);
        set => SetValue(BarcodeFormatProperty, value);
    }

    public string? Value
    {
        get => (string?)GetValue(ValueProperty);
        set => SetValue(ValueProperty, value);
    }

    public MemberBarcodeView()
    {
        Drawable = this;
    }

    private void UpdateMatrix()
    {
        _matrix = null;

        if (!string.IsNullOrEmpty(Value))
        {
            var format = BarcodeFormat == MemberBarcodeFormat.QrCode ? ZXing.BarcodeFormat.QR_CODE : ZXing.BarcodeFormat.CODE_39;
            var hints = new Dictionary<EncodeHintType, object> { [EncodeHintType.MARGIN] = 0 };

            try
            {
                // The smallest size the writer allows: one module per cell, scaled when drawn.
                _matrix = new MultiFormatWriter().encode(Value, format, 1, 1, hints);
            }
            catch (ArgumentException)
            {
                // A value the symbology cannot hold (CODE 39 takes digits, capitals and a few
                // symbols) draws nothing.
            }
        }

        Invalidate();
    }

    public void Draw(ICanvas canvas, RectF dirtyRect)
    {
        if (_matrix is null)
        {
            return;
        }

        // A one-dimensional code has a single row: each bar then takes the full height.
        var cellWidth = dirtyRect.Width / _matrix.Width;
        var cellHeight = dirtyRect.Height / _matrix.Height;

        canvas.FillColor = Microsoft.Maui.Graphics.Colors.Black;

        for (var y = 0; y < _matrix.Height; y++)
        {
            for (var x = 0; x < _matrix.Width; x++)
            {
                if (_matrix[x, y])
                {
                    canvas.FillRectangle(dirtyRect.X + x * cellWidth, dirtyRect.Y + y * cellHeight, cellWidth, cellHeight);
                }
            }
        }
    }
}
