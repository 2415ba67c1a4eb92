/*
 * Reports a free product's availability: its id, product id, exclusion state and optional stock
 * amount.
 */
using ApiService.DTO.Enums;

namespace ApiService.DTO.Member;

public class MemberFreeProductBaseAvailabilityModel
{
    /// <summary>
    /// This is an int here but long in MemberFreeProductModel, so converting from that one needs an
    /// explicit cast.
    /// </summary>
    public int FreeProductId { get; set; }
    public long ProductId { get; set; }
    public ProductExclusionState State { get; set; }
    public double? StockAmount { get; set; }
}
