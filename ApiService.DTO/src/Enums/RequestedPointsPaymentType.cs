/*
 * Requested points payment; None is 1, so the default is MaxPointsPayment (0).
 */
namespace ApiService.DTO.Enums
{
    public enum RequestedPointsPaymentType
    {
        MaxPointsPayment,
        None,
        ApplyByValue,
    }
}
