// Stand-in for ZXing.Net.Maui: the builder hook of the barcode reader view.
namespace ZXing.Net.Maui.Controls;

public static class AppHostBuilderExtensions
{
    /// <summary>
    /// The real package registers the camera handler here. The stand-in reader gets its frames
    /// from the phone stand-in and needs no handler, so the builder is handed back as it is.
    /// </summary>
    public static MauiAppBuilder UseBarcodeReader(this MauiAppBuilder builder) => builder;
}
