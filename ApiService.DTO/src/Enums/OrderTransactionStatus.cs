/*
 * Order transaction outcome; Success is 0, so a default value reads as success.
 */
namespace ApiService.DTO.Enums
{
    public enum OrderTransactionStatus
    {
        Success,
        InProgress,
        Failed
    }
}
