/*
 * Voucher kinds with explicit values; UNAVAILABLE is 0 and the default.
 */
namespace ApiService.DTO.Enums
{
    public enum VoucherTypeEnum
    {
        UNAVAILABLE = 0,
        MENUFLOW = 1,
        ADDPRODUCTS = 2,
        FREEVALUE = 3,
        BUYONEGETONEFREE = 4,
        DISCOUNT = 5
    }
}
