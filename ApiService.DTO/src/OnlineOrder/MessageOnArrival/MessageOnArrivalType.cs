/*
 * How an on-arrival value is captured: typed, scanned, or either.
 */
namespace ApiService.DTO.OnlineOrder.MessageOnArrival
{
    public enum MessageOnArrivalType
    {
        EnterText, 
        EnterNumber,
        ScanValue,
        ScanOrEnterNumericValue,
        ScanOrEnterTextValue
    }
}
