// Stand-in for ZXing.Net.Maui: a camera view that reads barcodes.
namespace ZXing.Net.Maui.Controls;

/// <summary>
/// The camera hands each frame to ProcessFrame (on this machine the phone stand-in does, with a
/// picture of the code to scan). While IsDetecting, the frame is decoded with ZXing.Net for the
/// Options' formats, and the codes found are raised with BarcodesDetected.
/// </summary>
public class CameraBarcodeReaderView : View
{
    public static readonly BindableProperty IsDetectingProperty =
        BindableProperty.Create(nameof(IsDetecting), typeof(bool), typeof(CameraBarcodeReaderView), true);

    public static readonly BindableProperty OptionsProperty =
        BindableProperty.Create(nameof(Options), typeof(BarcodeReaderOptions), typeof(CameraBarcodeReaderView),
            defaultValueCreator: _ => new BarcodeReaderOptions());

    public event EventHandler<BarcodeDetectionEventArgs>? BarcodesDetected;

    public bool IsDetecting
    {
        get => (bool)GetValue(IsDetectingProperty);
        set => SetValue(IsDetectingProperty, value);
    }

    public BarcodeReaderOptions Options
    {
        get => (BarcodeReaderOptions)GetValue(OptionsProperty);
        set => SetValue(OptionsProperty, value);
    }

    /// <summary>
    /// One camera frame of width by height pixels, 4 bytes each in blue, green, red, alpha order.
    /// </summary>
    public void ProcessFrame(byte[] bgraPixels, int width, int height)
    {
        if (!IsDetecting)
        {
            return;
        }

        var options = Options;
        var reader = new BarcodeReaderGeneric
        {
            AutoRotate = true,
            Options = new ZXing.Common.DecodingOptions
            {
                TryHarder = options.TryHarder,
                PossibleFormats = ToZXingFormats(options.Formats)
            }
        };
        var source = new RGBLuminanceSource(bgraPixels, width, height, RGBLuminanceSource.BitmapFormat.BGRA32);

        var found = options.Multiple
            ? reader.DecodeMultiple(source) ?? []
            : reader.Decode(source) is { } single ? [single] : [];

        if (found.Length > 0)
        {
            BarcodesDetected?.Invoke(this, new BarcodeDetectionEventArgs(found.Select(result => new BarcodeResult(result.Text)).ToArray()));
        }
    }

    private static List<ZXing.BarcodeFormat> ToZXingFormats(BarcodeFormat formats)
    {
        var zxingFormats = new List<ZXing.BarcodeFormat>();
        if (formats.HasFlag(BarcodeFormat.QrCode))
        {
            zxingFormats.Add(ZXing.BarcodeFormat.QR_CODE);
        }

        return zxingFormats;
    }
}
