/*
 * Local payment outcome; Void is 0 and the default.
 */
namespace ApiService.DTO.Enums
{
    public enum LocalPaymentState
    {
        Void,
        Approved,
        Refused
    }
}
