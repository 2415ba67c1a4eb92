/*
 * Byte-backed barcode symbologies, numbered 0 for CodeQR through 6 for DataBar.
 */
namespace ApiService.DTO.Enums
{
    public enum BarcodeImageSymbology : byte
    {
        CodeQR,
        Code11WithChecksum,
        Code11WithoutChecksum,
        Code39WithChecksum,
        Code39WithoutChecksum,
        Code128,
        DataBar
    }
}
