// Stand-in for ZXing.Net.Maui: the barcodes found in one camera frame.
namespace ZXing.Net.Maui;

public class BarcodeDetectionEventArgs : EventArgs
{
    public BarcodeDetectionEventArgs(BarcodeResult[] results)
    {
        Results = results;
    }

    public BarcodeResult[] Results { get; }
}
