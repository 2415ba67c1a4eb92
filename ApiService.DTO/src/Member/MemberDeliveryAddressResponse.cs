/*
 * Reports success as a flag, with an optional error message string.
 */
namespace ApiService.DTO.Member;

public class MemberDeliveryAddressResponse
{
    public bool IsSuccess { get; set; }
    public string? ErrorMessage { get; set; }
}
