// Stand-in for ZXing.Net.Maui: how a barcode reader decodes camera frames.
namespace ZXing.Net.Maui;

public class BarcodeReaderOptions
{
    /// <summary>
    /// The symbologies to look for.
    /// </summary>
    public BarcodeFormat Formats { get; set; }

    /// <summary>
    /// Spend more time per frame to find codes that are hard to read.
    /// </summary>
    public bool TryHarder { get; set; }

    /// <summary>
    /// Report every code found in a frame rather than the first one.
    /// </summary>
    public bool Multiple { get; set; }
}
