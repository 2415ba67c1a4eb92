/*
 * Byte-backed image kinds numbered 1 (Default) to 10 (MenuItem), so default(ImageType) is 0, not
 * Default.
 */
namespace ApiService.DTO.Enums
{
    public enum ImageType : byte
    {
        Default = 1,
        ForList,
        ForDetails,
        ForWeb,
        ForMobile,
        Original,
        Photo,
        AppPromotion,
        Column2,
        MenuItem
    }
}
