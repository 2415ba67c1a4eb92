// Stand-in for ZXing.Net.Maui: the barcode symbologies a reader looks for.
namespace ZXing.Net.Maui;

[Flags]
public enum BarcodeFormat
{
    QrCode = 1
}
