namespace SolbeLio.CoreModule.Enums;

/// <summary>
/// Barcode is 0, the default; the choice comes from ISolbeLioInstanceSettings.MemberBarcodeFormat.
/// </summary>
public enum MemberBarcodeFormat
{
    Barcode = 0,
    QrCode = 1
}
