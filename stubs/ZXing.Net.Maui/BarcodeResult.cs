// Stand-in for ZXing.Net.Maui: one barcode read from a camera frame.
namespace ZXing.Net.Maui;

public class BarcodeResult
{
    public BarcodeResult(string value)
    {
        Value = value;
    }

    /// <summary>
    /// The text the barcode encodes.
    /// </summary>
    public string Value { get; }
}
